/*
 * Tests that run cheques through a test till: the host calls the plug-in, which drives a simulated
 * device. Each test then checks the commands the device received, the documents it closed, its
 * drawer totals and what the plug-in's storage holds. Cheque and Line build the task. Sale also
 * registers the order and its cash prepayment with the host, since the plug-in reads the order
 * from there. xUnit makes a new instance for each test, so every test starts with its own till,
 * storage and product, and Dispose releases the till.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FrontHost;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Project;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.Storages;
using Xunit;

namespace FiskalPRO.Tests
{
    public class ChequeTests : IDisposable
    {
        private readonly Till _till = new();
        private readonly Storage _storage = new(new PluginContextWrapper());
        private readonly Guid _product = Guid.NewGuid();

        public ChequeTests()
        {
            // The product gets two barcodes, yet the expected print of a sale shows only the
            // first, 8590000000011.
            _till.Plugin.Host.Operations.Products[_product] = new HostProduct { Id = _product, Barcodes = { "8590000000011", "8590000000028" } };
        }

        private List<string> Received => _till.Device.Received;

        /// <summary>
        /// A fresh context stands for a new operation, and passing the same context again stands
        /// for a retry of it. pastOrderId is what a refund uses to find the stored receipt.
        /// </summary>
        private void DoCheque(ChequeTask cheque, Guid? pastOrderId = null, OperationDataContext context = null) =>
            _till.Plugin.Host.DoCheque(_till.Register, cheque, pastOrderId, context ?? new OperationDataContext());

        /// <summary>
        /// Each call makes a new Id and OrderId, so two cheques never share an order unless a test
        /// sets one. Card payments are added afterwards to CardPayments.
        /// </summary>
        private static ChequeTask Cheque(decimal sum, decimal cash, params ChequeSale[] sales) => new()
        {
            Id = Guid.NewGuid(), OrderId = Guid.NewGuid(), ResultSum = sum, CashPayment = cash, Sales = sales.ToList()
        };

        /// <summary>
        /// Sum is price times amount, for example 2.5 × 2 = 5 for Espresso. TaxId defaults to "1",
        /// and null models a line without one.
        /// </summary>
        private static ChequeSale Line(string name, decimal price, decimal amount, string taxId = "1") => new()
        {
            Name = name, Price = price, Amount = amount, Sum = price * amount, TaxId = taxId
        };

        /// <summary>
        /// A sale of 39 after its discounts, 4 of it prepaid in cash: a card of 12 and cash of 30 with
        /// 3 back; the prepayment is added to the first payment and listed as a deposit.
        /// </summary>
        private ChequeTask Sale()
        {
            var espresso = Line("Espresso", 2.5m, 2);
            espresso.ProductId = _product;
            espresso.MeasuringUnit = new MeasuringUnit { Name = "pcs" };
            espresso.Codes = "ESP-1";
            var steak = Line("Steak", 40, 1, "2");
            steak.DiscountSum = 3;
            steak.IncreaseSum = 1;
            var sale = Cheque(39, 30, espresso, steak);
            sale.DiscountSum = 2;
            sale.PrepaymentSum = 4;
            sale.CardPayments.Add(new ChequeCardPayment { Name = "Visa", Sum = 12, PaymentRegisterId = "2" });
            _till.Plugin.Host.Operations.Orders[sale.OrderId] = new HostOrder
            {
                Id = sale.OrderId, Prepayments = { new HostPrepayment { Kind = PaymentTypeKind.Cash, Sum = 4 } }
            };
            return sale;
        }

        /// <summary>
        /// The device's code page has no Cyrillic: the neutral resource texts reach it as '?'.
        /// </summary>
        private static string OnTheWire(string text) =>
            System.Text.Encoding.GetEncoding(1250).GetString(System.Text.Encoding.GetEncoding(1250).GetBytes(text));

        /// <summary>
        /// Traced: the card's 12 plus the prepaid 4 gives FPAYA16. Cash is 39 − 12 = 27 (30 given,
        /// 3 back), giving FPAYA27. The deposit shows as a −4 line after the payments, and the
        /// order discount of 2 comes last.
        /// </summary>
        [Fact]
        public void SaleIsPrintedAndItsReceiptIdStored()
        {
            var sale = Sale();

            DoCheque(sale);

            // Single also proves that exactly one document was closed for the order.
            var document = _till.Device.Closed.Single();
            Assert.Equal(new[] { "FITEMA5.0", "FITEMTEspresso", "FITEMUpcs", "FITEMB8590000000011", "FITEMIESP-1", "FITEMQ2", "FITEMV1",
                    "FITEMA40", "FITEMTSteak", "FITEMQ1", "FITEMV2", $"FIDIST{Language.Discount}", "FIDISA3", "FIDISV2",
                    "FITEMA1", $"FITEMT{Language.Increase}", "FITEMQ1", "FITEMV1", "FTOTA39",
                    "FPAYRVisa", "FPAYI2", "FPAYA16", $"FPAYR{Language.Cash}", "FPAYI1", "FPAYA27",
                    "FITEMA-4", $"FITEMT{Language.DepositRefund}", "FITEMQ-1", "FITEMHOZ", "FITEMV1", "FPAYE", "FDDISTDiscount", "FDDISA2" }
                    .Select(OnTheWire),
                document.Lines);
            // Drawer slot 1 holds the card's 16, and slot 0 holds 27 less the 4 of deposit.
            Assert.Equal((23m, 16m), (_till.Device.Drawer[0], _till.Device.Drawer[1]));
            // The plug-in stores the device's receipt id under the order id, which is what a later
            // refund looks up.
            Assert.Equal(document.ReceiptId, _storage.GetReceiptByOrderId(sale.OrderId).ChequeTaskId);
        }

        [Fact]
        public void RetryWithTheSameContextIsNotPrintedTwice()
        {
            var cheque = Cheque(4, 4, Line("Tea", 4, 1));
            var context = new OperationDataContext();
            var paidByCard = Cheque(10, 5, Line("Cake", 10, 1));
            paidByCard.CardPayments.Add(new ChequeCardPayment { Name = "Visa", Sum = 6, PaymentRegisterId = "2" });
            var cardContext = new OperationDataContext();
            var prepaid = Sale();
            var prepaidContext = new OperationDataContext();

            DoCheque(cheque, context: context);
            DoCheque(cheque, context: context);
            DoCheque(paidByCard, context: cardContext);
            DoCheque(paidByCard, context: cardContext);
            DoCheque(prepaid, context: prepaidContext);
            DoCheque(prepaid, context: prepaidContext);

            // Six calls open only three documents, one per distinct context, so every retry is
            // recognised.
            Assert.Equal(3, Received.Count(c => c.StartsWith("FTOPEN")));
            // Each cheque counts once. Cash is 4 for the tea, 4 for the cake (10 less the card's
            // 6) and 23 for the prepaid sale, 31 in all. Card is 6 + 16 = 22.
            Assert.Equal((31m, 22m), (_till.Device.Drawer[0], _till.Device.Drawer[1]));
        }

        [Fact]
        public void RefundRefersToTheStoredReceipt()
        {
            var sale = Sale();
            DoCheque(sale);
            var receiptId = _till.Device.Closed.Single().ReceiptId;
            var refund = Cheque(5, 5, Line("Espresso", 2.5m, 2));
            refund.IsRefund = true;

            // The refund's own order is never stored. It reaches the sale's receipt only through
            // pastOrderId.
            DoCheque(refund, pastOrderId: sale.OrderId);

            var document = _till.Device.Closed.Last();
            // Type 2 is the refund document, and Uid ties it to the sale's receipt.
            Assert.Equal(2, document.Type);
            Assert.Equal(receiptId, document.Uid);
            // Amount and quantity turn negative, and the FITEMO line names the original receipt
            // id.
            Assert.Equal(new[] { "FITEMA-5.0", "FITEMTEspresso", "FITEMHV", $"FITEMO{receiptId}", "FITEMQ-2", "FITEMV1", "FTOTA-5" },
                document.Lines.Take(7));
            // The sale left 23 in slot 0, and the cash refund of 5 takes it to 18.
            Assert.Equal(18m, _till.Device.Drawer[0]);
        }

        [Fact]
        public void InvoiceIsOneLineWithTheCustomerAndItsRefundAStornoInvoice()
        {
            var invoice = Cheque(60, 60, Line("Catering", 40, 1), Line("Drinks", 10, 2, "2"));
            invoice.EInvoiceType = EInvoiceType.Recommended;
            invoice.CustomerDetailsInfo = new OrganizationDetailsInfo { Name = "Kaviaren s.r.o.", Address = "Hlavna 1" };

            DoCheque(invoice);

            var document = _till.Device.Closed.Single();
            // Type 3 with the order's short id as reference marks the invoice.
            Assert.Equal((3, invoice.OrderId.ToShortString()), (document.Type, document.Reference));
            // 40 + 10 × 2 = 60 is printed as a single item, whatever the cheque's lines.
            Assert.Single(document.Lines, l => l.StartsWith("FITEMT"));
            Assert.Contains("FITEMA60", document.Lines);
            Assert.Contains("FTHEADName: Kaviaren s.r.o.", document.Lines);
            Assert.Contains("FTHEADAddress: Hlavna 1", document.Lines);
            Assert.True(_storage.IsInvoiceExistByOrderId(invoice.OrderId));

            var storno = Cheque(60, 60, Line("Catering", 40, 1), Line("Drinks", 10, 2, "2"));
            storno.IsRefund = true;
            storno.CustomerDetailsInfo = invoice.CustomerDetailsInfo;
            DoCheque(storno, pastOrderId: invoice.OrderId);

            // The storno of the invoice is type 4 and refers to the invoice's receipt id.
            Assert.Equal(4, _till.Device.Closed.Last().Type);
            Assert.Equal(document.ReceiptId, _till.Device.Closed.Last().Uid);
            // 60 paid in and 60 paid back leave slot 0 at 0.
            Assert.Equal(0m, _till.Device.Drawer[0]);
        }

        [Fact]
        public void LineWithoutTaxIdIsRefusedAndNothingStoredAndTheNextSaleCloses()
        {
            var cheque = Cheque(3, 3, Line("Water", 3, 1, taxId: null));

            // The cheque is refused before anything is stored or closed, as the next asserts show.
            var error = Assert.Throws<PaymentActionFailedException>(() => DoCheque(cheque));

            Assert.Equal(Language.SaleTaxIdMissing, error.Message);
            Assert.Null(_storage.GetReceiptByOrderId(cheque.OrderId));

            var sale = Cheque(4, 4, Line("Tea", 4, 1));
            DoCheque(sale);

            // Single shows the refused cheque closed no document on the device, so the next sale
            // closes normally and is stored.
            Assert.Equal(_till.Device.Closed.Single().ReceiptId, _storage.GetReceiptByOrderId(sale.OrderId).ChequeTaskId);
        }

        public void Dispose() => _till.Dispose();
    }
}
