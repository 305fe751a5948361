/*
 * Runs a fiscal sale, refund or invoice on the device. DoCheque first asks the retry check whether
 * an earlier attempt of the same task already reached the device; if it did, DoCheque only returns
 * the register data. Otherwise it picks the transaction type and hands off to DoFiscalCheque or
 * DoFiscalInvoice. Those call the steps here in a fixed order: OpenFiscalReceipt, ProceedSales,
 * Total, ProcessPayments, ProcessDiscount and EndFiscalOperation, all driving one open transaction
 * on the shared transaction operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Models;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.UI;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.Devices;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {

        public CashRegisterResult DoCheque(ChequeTask chequeTask,
            IViewManager viewManager,
            IOperationDataContext context,
            IOperationService operationService)
        {
            _log.StartMethod();
            if (IsChequeOperationSuccessful(chequeTask, context))
            {
                return GetCashRegisterData();
            }

            // Logs the terminal state before a new document is opened.
            _fiskalProCheckOperation.TerminalStatusLog();
            // The task id becomes the document id; a task without one gets a fresh random GUID.
            var transactionId = chequeTask.Id?.ToString() ??
                                    Guid.NewGuid().ToString();

            if (chequeTask.IsRefund)
            {
                // A refund replaces that id with the one stored for the order's receipt, and
                // ProceedSales then uses it as the refund reference on each line.
                transactionId = _storage.GetReceiptByOrderId(chequeTask.OrderId).ChequeTaskId;
                // An order with no saved invoice is returned as an ordinary Return; an invoiced
                // order is reversed with StornoInvoice.
                if (!_storage.IsInvoiceExistByOrderId(chequeTask.OrderId))
                {
                    return DoFiscalCheque(chequeTask, TransactionType.Return, transactionId);
                }
                else
                {
                    return DoFiscalInvoice(chequeTask, TransactionType.StornoInvoice, transactionId);
                }
            }

            // Only the Recommended and Auto e-invoice types produce an invoice; any other value
            // prints an ordinary sales document.
            if (!IsInvoice(chequeTask.EInvoiceType))
                return DoFiscalCheque(chequeTask, TransactionType.SalesDocument, transactionId);

            return DoFiscalInvoice(chequeTask, TransactionType.Invoice, transactionId);
        }

        public void OpenFiscalReceipt(string chequeTaskId, Guid orderId, TransactionType transactionType)
        {
            _log.StartMethod($"chequeTaskId:{chequeTaskId}, transactionType {transactionType}");

            // The document id is set before the transaction opens.
            _transactionOperation.InitializationDocumentId(chequeTaskId);

            // A reference invoice is added only for Invoice and StornoInvoice, and only when the
            // order id is not Guid.Empty; it is written before OpenTransaction.
            var isReferenceInvoiceId = orderId != Guid.Empty &&
                                       transactionType is TransactionType.Invoice
                                                       or TransactionType.StornoInvoice;
            if (isReferenceInvoiceId)
            {
                _transactionOperation.AddReferenceInvoice(orderId.ToShortString());
            }

            _transactionOperation.OpenTransaction(transactionType);
            _log.FinishMethod();
        }

        public void ProceedSales(string transactionId,
            List<ChequeSale> sales,
            TransactionType transactionType)
        {
            _log.StartMethod("sales is", sales);
            // Only a Return passes the transaction id as the refund card reference on every line;
            // all other types pass an empty string.
            string refundCardReference = transactionType == TransactionType.Return ? transactionId : string.Empty;

            foreach (var sale in sales)
            {
                // Validation runs per sale inside the loop, so the lines before an invalid one are
                // already in the open transaction when the exception leaves.
                if (!_saleValidator.IsValid(sale, out string message))
                {
                    throw new PaymentActionFailedException(message, false);
                }

                var barcode = GetBarcode(sale.ProductId);
                // The line is sent at its gross value, e.g. price 2.50 × amount 3 = 7.50. Discount
                // and increase are passed separately, each as zero when null.
                var totalPriceWithoutDiscount = CalculateTotalPriceWithoutDiscount(sale);
                // TaxId must be integer text, since int.Parse throws FormatException otherwise.
                var idTaxDepartment = int.Parse(sale.TaxId);
                _transactionOperation.AddItem(transactionType,
                    totalPriceWithoutDiscount, sale.DiscountSum ?? decimal.Zero,
                    sale.IncreaseSum ?? decimal.Zero,
                    sale.Name, (decimal)sale.Amount, idTaxDepartment, sale.MeasuringUnit?.Name ?? String.Empty,
                    barcode, sale.Codes?.ToString() ?? String.Empty, refundCardReference);
            }

            _log.FinishMethod();
        }
        /// <summary>
        /// Price and Amount are read with .Value, so a sale lacking either throws
        /// InvalidOperationException.
        /// </summary>
        private static decimal CalculateTotalPriceWithoutDiscount(ChequeSale sale)
        {
            return sale.Price.Value * sale.Amount.Value;
        }

        public void ProcessDiscount(ChequeTask chequeTask)
        {
            _log.StartMethod();
            // A null or zero cheque discount adds nothing; in the zero case the method returns
            // before the finish log is written.
            if (chequeTask.DiscountSum != null)
            {
                if (chequeTask.DiscountSum == decimal.Zero)
                {
                    return;
                }

                _log.DebugInfo("chequeTask.DiscountSum is", chequeTask.DiscountSum);
                // The discount is passed as a positive amount for every transaction type, unlike
                // the total.
                _transactionOperation.AddDiscount("Discount", chequeTask.DiscountSum.Value);
            }
            _log.FinishMethod();
        }

        public void Total(decimal total, TransactionType transactionType)
        {
            _log.StartMethod("total is", total);
            // GetSum negates the total only for Return, e.g. 20 becomes -20; StornoInvoice and
            // every other type keep the sign.
            var totalWithSign = GetSum(total, transactionType);
            _transactionOperation.AddTotal(totalWithSign);
            _log.FinishMethod();
        }

        public void ProcessPayments(ChequeTask chequeTask,
            TransactionType transactionType,
            string refundCardReference = "")
        {
            _log.StartMethod();
            var payments = Payment.Create(chequeTask);
            _log.DebugInfo("payments is", payments);

            // The whole prepayment sum is added to the first payment only and then zeroed. For
            // example, card 30 and cash 10 with a prepayment of 5 send 35 and 10. With no
            // payments, the prepayment is added to none of them.
            var prePaymentSum = chequeTask.PrepaymentSum;
            foreach (var payment in payments)
            {
                _transactionOperation.AddPayment(typePayment: payment.TypePayment,
                    sum: payment.Sum + prePaymentSum,
                    transactionType: transactionType,
                    namePayment: payment.NamePayment,
                    refundCardReference);
                prePaymentSum = decimal.Zero;
            }

            // A nonzero prepayment is also listed line by line from the order, after the regular
            // payments and before ClosePayment.
            if (chequeTask.PrepaymentSum != decimal.Zero)
                ProcessPrePayments(chequeTask.OrderId);

            // ClosePayment runs on every call, after all payments and prepayments have been added.
            _transactionOperation.ClosePayment();
            _log.FinishMethod();
        }

        private void ProcessPrePayments(Guid orderId)
        {
            _log.StartMethod();
            // The order is fetched again by its id through the operation service, and
            // PrePayment.Create builds the lines from it.
            var prePayments = PrePayment.Create(_pluginContext.OperationService.TryGetOrderById(orderId));
            _log.DebugInfo("prePayments is", prePayments);

            foreach (var prePayment in prePayments)
            {
               _transactionOperation.AddPrePayment(
                typePayment: prePayment.TypePayment,
                sum: prePayment.Sum,
                namePayment: prePayment.NamePayment);
            }
            _log.FinishMethod();
        }

        public string EndFiscalOperation()
        {
            _log.StartMethod();
            // Closes the open transaction and returns the device UID. The callers store this UID
            // with the receipt, or use the transaction id instead when it is empty.
            var uid = _transactionOperation.CloseTransaction();
            _log.FinishMethod($"UID is {uid}");
            return uid;
        }

        private bool IsInvoice(EInvoiceType eInvoiceType)
        {
            return eInvoiceType is EInvoiceType.Recommended or EInvoiceType.Auto;
        }

        private string GetBarcode(Guid productId)
        {
            var product = _pluginContext.OperationService.TryGetProductById(productId);

            // Only the first barcode container is used; a missing product, no containers or an
            // empty barcode all give an empty string.
            var containerBarcode = product?.BarcodeContainers.FirstOrDefault()?.Barcode;

            if (!string.IsNullOrEmpty(containerBarcode))
                return containerBarcode;

            return string.Empty;
        }
    }
}
