/*
 * Builds the payment lines for a cheque from a ChequeTask. Each card payment becomes one entry,
 * and cash, when present, is appended last, reduced by any overpayment so that it records the
 * amount kept rather than the amount tendered. Properties have private setters and are filled only
 * through the JSON constructor or the static Create factories.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Enums;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Interfaces;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Models;

internal class Payment
{
    [JsonProperty("NamePayment")]
    internal string NamePayment { get; private set; }

    [JsonProperty("TypePayment")]
    internal short TypePayment { get; private set; }
    
    [JsonProperty("Sum")]
    internal decimal Sum { get; private set; }

    [JsonConstructor]
    protected Payment(string namePayment, short typePayment, decimal sum)
    {
        NamePayment = namePayment;
        TypePayment = typePayment;
        Sum = sum;
    }

    internal static Payment Create(string namePayment, short typePayment, decimal sum) => new(namePayment, typePayment, sum);
    
    /// <summary>
    /// Card entries keep the order of CardPayments. A cash entry, when added, is always the last
    /// element.
    /// </summary>
    internal static IEnumerable<Payment> Create(ChequeTask chequeTask)
    {
        var payments = new List<Payment>();

        var cashPayment = chequeTask.CashPayment;
        // ConsiderationSum is counted together with the card sums as money already covering the
        // total, but no entry of its own is produced for it.
        var cardPaymentsSum = chequeTask.ConsiderationSum + chequeTask.CardPayments.Sum(x => x.Sum);

        foreach (var cardPayment in chequeTask.CardPayments)
        {
            // A register id that is missing or not a short falls back to the card type.
            if (!short.TryParse(cardPayment.PaymentRegisterId, out var paymentRegisterId))
            {
                paymentRegisterId = (short)PaymentMode.Card;
            }
            payments.Add(Create(cardPayment.Name, paymentRegisterId, cardPayment.Sum));
        }

        // With zero or negative cash the result holds only the card entries, and is empty if there
        // are none.
        if (!(chequeTask.CashPayment > 0))
            return payments;
        
        var paymentAmount = cashPayment + cardPaymentsSum;
            
        // Example: ResultSum 80, cash 100, no cards and no consideration gives paymentAmount 100
        // and sumForReturn 20, so cash is recorded as 80.
        if (paymentAmount > chequeTask.ResultSum)
        {
            var sumForReturn = paymentAmount - chequeTask.ResultSum;
            cashPayment -= sumForReturn;
        }
            
        payments.Add(Create(Language.Cash, (short)PaymentMode.Cash, cashPayment));
        
        return payments;
    }
}
