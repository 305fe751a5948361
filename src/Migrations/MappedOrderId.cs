/*
 * Adds a nullable Guid column MappedOrderId to Receipts, so existing rows get no value. Down
 * removes the column along with its data.
 */
using System.Data.Entity.Migrations;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Migrations
{
    public partial class MappedOrderId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Receipts", "MappedOrderId", c => c.Guid());
        }

        public override void Down()
        {
            DropColumn("dbo.Receipts", "MappedOrderId");
        }
    }
}
