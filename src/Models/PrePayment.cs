/*
 * Turns the prepay payments of an order into payment entries, each named with the localized
 * deposit refund text and carrying the payment sum and a numeric type.
 */
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Models
{
    internal class PrePayment : Payment
    {
        private const short DefaultTypePayment = 1;

        /// <summary>
        /// The constructor is protected, so outside code builds instances through Create.
        /// </summary>
        protected PrePayment(string namePayment, short typePayment, decimal sum)
            : base(namePayment, typePayment, sum)
        {
        }

        internal static PrePayment Create(string namePayment, short typePayment, decimal sum)
        {
            return new PrePayment(namePayment, typePayment, sum);
        }

        internal static IEnumerable<PrePayment> Create(IOrder order)
        {
            // A null order, or an order whose Payments is null, yields an empty sequence.
            if (order == null)
                return new PrePayment[0];

            var prePayments = new List<PrePayment>();
            var payments = order.Payments?.Where(x => x.IsPrepay);

            foreach (var payment in payments ?? new IPaymentItem[0])
            {
                // The kind's name is parsed as PaymentTypeKind. On success its numeric value is
                // used, and otherwise the type falls back to 1.
                var typePayment =
                    !System.Enum.TryParse(payment.Type.Kind.ToString(), out PaymentTypeKind paymentTypeKind)
                    ? DefaultTypePayment
                    : (short)paymentTypeKind;

                prePayments.Add(Create(Language.DepositRefund, typePayment, payment.Sum));
            }

            return prePayments;
        }
    }
}
