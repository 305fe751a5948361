/*
 * Checks that receipts saved through Storage can be found by order id and through a
 * past-to-current order mapping. It does this both on the current database and on one built by the
 * earlier migrations and then initialized again.
 */
using System;
using System.Data.Entity.Migrations;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Migrations;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Storages;
using Xunit;

namespace FiskalPRO.Tests
{
    /// <summary>
    /// The class fixture loads the plug-in once for these tests, before any test instance uses
    /// Storage.
    /// </summary>
    public class StorageTests : IClassFixture<PluginFixture>
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own Storage.
        /// </summary>
        private readonly Storage _storage = new(new PluginContextWrapper());

        [Fact]
        public void ReceiptIsFoundByItsOrderAndByTheMappedOrder()
        {
            AssertReceiptsKept();
        }

        [Fact]
        public void DatabaseOfTheEarlierMigrationsIsBroughtToReceiptsColumns()
        {
            using (new PluginDbContext())
            {
                // Migrates the shared database to the MappedOrderId migration, giving the earlier
                // schema that the initializer must then bring forward.
                new DbMigrator(new Configuration()).Update("MappedOrderId");
            }
            using (var context = new PluginDbContext())
            {
                // As a new start of the plug-in would on that database.
                context.Database.Initialize(force: true);
            }

            AssertReceiptsKept();
        }

        private void AssertReceiptsKept()
        {
            // Fresh GUIDs keep rows left on the shared database by other tests from matching.
            var sale = Guid.NewGuid();
            var invoice = Guid.NewGuid();
            var refund = Guid.NewGuid();
            _storage.SaveReceipt(sale, "R-1", false, string.Empty);
            _storage.SaveReceipt(invoice, "R-2", true, "Customer");

            // The refund's id maps to the sale, so lookups by refund resolve to R-1.
            _storage.MapPastOrderIdToCurrent(refund, sale);

            Assert.Equal("R-1", _storage.GetReceiptByOrderId(sale).ChequeTaskId);
            Assert.Equal("R-1", _storage.GetReceiptByOrderId(refund).ChequeTaskId);
            // The sale was saved with false, so the refund mapped to it shows no invoice, while
            // the invoice order saved with true does.
            Assert.False(_storage.IsInvoiceExistByOrderId(refund));
            Assert.True(_storage.IsInvoiceExistByOrderId(invoice));
        }
    }
}
