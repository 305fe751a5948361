/*
 * Handles cash deposits and withdrawals. DoPayIn and DoPayOut share PayInOut, which sends the sum
 * under MoneyIn or MoneyOut, and both then return fresh register data. GetSum, used by Total for
 * cheques, sets the sign of a document total.
 */
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;
using System;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;
namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        public CashRegisterResult DoPayIn(PayInTask task, IUser cashier, IViewManager viewManager)
        {
            PayInOut(task.Id, task.Sum, TransactionType.MoneyIn);
            return GetCashRegisterData();
        }
        public CashRegisterResult DoPayOut(PayOutTask task, IUser cashier, IViewManager viewManager)
        {
            PayInOut(task.Id, task.Sum, TransactionType.MoneyOut);
            return GetCashRegisterData();
        }
        private void PayInOut(Guid? id, decimal sum, TransactionType transactionType)
        {
            // A task without an id gets a fresh GUID as its document id; the sum is sent unsigned
            // in both directions.
            var transactionId = id ?? Guid.NewGuid();
            _transactionOperation.DoPayIn(transactionId.ToString(), sum, transactionType);
        }

        private decimal GetSum(decimal sum, TransactionType transactionType)
        {
            // Only Return is negated, e.g. 15 becomes -15.
            if (transactionType == TransactionType.Return)
            {
                sum = -sum;
            }

            return sum;
        }
    }
}
