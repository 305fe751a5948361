/*
 * Keeps a repeated cheque task from printing twice. On the first attempt the operation's custom
 * data is empty, so the device's combined income total is saved there and the cheque proceeds. On
 * a later attempt the saved total is compared with the current one; a change equal to the cheque's
 * payments means the earlier attempt went through. The saved baseline is not replaced after the
 * first attempt, so each retry measures from the state before the first try.
 */
using System;
using System.Linq;
using Resto.Front.Api.Data.Device.Results;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.Devices;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Models;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Service.CashRegister
{
    internal sealed partial class FiskalPROCashRegister
    {
        private bool IsChequeOperationSuccessful(ChequeTask chequeTask, IOperationDataContext operationDataContext)
        {
            VerifierState stateBefore = GetStateBefore(operationDataContext);
            VerifierState currentState = GetCurrentState();

            if (stateBefore != null)
            {
                if (IsChequeOperationSuccessful(chequeTask, stateBefore, currentState))
                {
                    _log.DebugInfo($"Checking success for operation {chequeTask.Id}, previous operation attempt successful.");
                    return true;
                }

                _log.DebugInfo($"Checking success for operation {chequeTask.Id}, previous operation attempt unsuccessful, continuing.");
            }
            else
            {
                _log.DebugInfo($"stateBefore == null, setting customData for operation {chequeTask.Id}");
                // The current total is saved only when none exists, and the method then reports
                // failure, so the cheque is printed.
                operationDataContext.SetCustomData(VerifierState.SerializeState(currentState));
            }

            return false;
        }

        private bool IsChequeOperationSuccessful(ChequeTask chequeTask, VerifierState stateBefore, VerifierState currentState)
        {
            decimal expectedCashSumDiff = chequeTask.CashPayment;
            // Expected change in the total: the payments sent, all cards plus the cash left after
            // change, e.g. cash 12 with 2 back and cards 5 + 5 give 20. A refund expects -20.
            decimal expectedTotalIncomeSumDiff = Payment.Create(chequeTask).Sum(item => item.Sum);
            if (chequeTask.IsRefund)
            {
                expectedCashSumDiff = -expectedCashSumDiff;
                expectedTotalIncomeSumDiff = -expectedTotalIncomeSumDiff;
            }


            return IsChequeOperationSuccessful(stateBefore, currentState, expectedCashSumDiff,
                expectedTotalIncomeSumDiff);
        }

        private bool IsChequeOperationSuccessful(VerifierState stateBefore, VerifierState currentState,
            decimal expectedCashSumDiff, decimal expectedTotalIncomeSumDiff)
        {
            // A missing total on either side counts as success; otherwise the change must match
            // exactly. For example, saved 100 and now 120 with 20 expected gives true, so the
            // cheque is not printed again. Now 100 gives a change of 0, so the result is false and
            // DoCheque prints it.
            if (!currentState.TotalIncomeSum.HasValue || !stateBefore.TotalIncomeSum.HasValue ||
                currentState.TotalIncomeSum - stateBefore.TotalIncomeSum == expectedTotalIncomeSumDiff)
            {
                if (currentState.TotalIncomeSum.HasValue && stateBefore.TotalIncomeSum.HasValue)
                {
                    // On a match where both totals are present, the expected and actual changes
                    // are logged.
                    _log.DebugInfo(
                        $"Total income sum deviation: expected diff: {expectedTotalIncomeSumDiff}, but actual diff is: {currentState.TotalIncomeSum.Value - stateBefore.TotalIncomeSum.Value}");
                }
                return true;
            }

            return false;
        }

        private VerifierState GetCurrentState()
        {
            // Every payment field of the drawer counts, since a cheque's cards are booked beside its
            // cash.
            TotalCashResult total = _transactionOperation.GetTotal();
            var totalIncomeSum = total.CashAmount + total.CardAmount + total.VoucherAmount + total.CoinAmount4 +
                                 total.CurrencyAmount5 + total.CurrencyAmount6 + total.CurrencyAmount7 +
                                 total.CurrencyAmount8 + total.CoinAmount9 + total.CurrencyAmount10;
            return new VerifierState() { TotalIncomeSum = totalIncomeSum};
        }

        private static VerifierState GetStateBefore(IOperationDataContext operationDataContext)
        {
            // Null or empty custom data means there was no earlier attempt, which is signalled by
            // returning null.
            if (String.IsNullOrEmpty(operationDataContext.GetCustomData()))
            {
                return null;
            }

            return VerifierState.DeserializeState(operationDataContext.GetCustomData());
        }
    }
}
