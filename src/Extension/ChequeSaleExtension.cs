/*
 * Collapses a list of cheque sale lines into one merged line carrying the localized invoice
 * product name, quantity one, an empty code and guest name, section 0 and transfer to merchant,
 * and returns it as a one-element list.
 */
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension
{
    internal static class ChequeSaleExtension
    {
        /// <summary>
        /// Given to the merged line as its VAT, and as the string "5" its tax id.
        /// </summary>
        private const int _invoiceVatId = 5;
        private const int _oneItem = 1;

        internal static List<ChequeSale> CombiningInvoiceOrdersIntoOne(this List<ChequeSale> chequeSales)
        {
            // Null entries count as zero, and price and sum are both the total of the line sums.
            // For example, sums 10 and 15.5 give price 25.5, sum 25.5 and amount 1.
            var price = chequeSales.Sum(x => x?.Sum ?? 0M);
            var amount = decimal.One;
            var name = Language.ProductInvoiceName;
            var code = string.Empty;
            var guestName = string.Empty;
            var section = 0;
            // Discounts and increases are totalled the same way. An empty list still yields one
            // line, with every total at 0.
            var discountSum = chequeSales.Sum(x => x?.DiscountSum ?? 0M);
            decimal? vat = _invoiceVatId;
            var increaseSum = chequeSales.Sum(x => x?.IncreaseSum ?? 0M);
            var sum = chequeSales.Sum(x => x?.Sum ?? 0M);
            var taxId = _invoiceVatId.ToString();
            var transferType = ChequeTransferType.ToMerchant;

            var invoice = new ChequeSale(
                             name, 
                             code, 
                             price, 
                             amount, 
                             guestName, 
                             section, 
                             vat, 
                             discountSum, 
                             increaseSum, 
                             sum, 
                             taxId, 
                             transferType
                           );
            
            // The capacity is one because the result always holds exactly the merged line.
            return new List<ChequeSale>(_oneItem)
            {
                invoice
            };
        }
    }
}
