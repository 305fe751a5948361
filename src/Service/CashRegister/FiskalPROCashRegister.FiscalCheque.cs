/*
 * Prints a sales document or a return on the device as one transaction, in the order open, sales,
 * total, payments, discount, close. For a sale it then records the receipt against the order, so a
 * later refund can find it.
 */
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Models;
using System;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        private CashRegisterResult DoFiscalCheque(ChequeTask chequeTask, TransactionType transactionType, string transactionId)
        {
            _log.StartMethod();
            try
            {
                OpenFiscalReceipt(transactionId, chequeTask.OrderId, transactionType);
                ProceedSales(transactionId, chequeTask.Sales, transactionType);
                Total(chequeTask.ResultSum, transactionType);
                ProcessPayments(chequeTask, transactionType, "");
                ProcessDiscount(chequeTask);
                string uid = EndFiscalOperation();
                CashRegisterResult cashRegisterResult = GetCashRegisterData();

                // Refunds are not saved. A sale stores the device UID, or the transaction id when
                // the UID is empty, with the invoice flag false.
                if (!chequeTask.IsRefund)
                {
                    _storage.SaveReceipt(chequeTask.OrderId, string.IsNullOrEmpty(uid) ? transactionId : uid, false, string.Empty);
                }

                _log.FinishMethod();
                return cashRegisterResult;
            }

            catch (Exception ex)
            {
                // Any failure, including a sale validation error, is logged and rethrown as
                // PaymentActionFailedException carrying only the message.
                _log.DebugError("ERROR:", ex);
                throw new PaymentActionFailedException(ex.Message, false);
            }
        }
    }
}
