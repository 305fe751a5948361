using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Device.Tasks;
using Resto.Front.Api.FiskalPROCashRegisterPlugin.Resources;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension
{
    internal static class ChequeSaleExtension
    {
        /// <summary>
        /// Given to the merged line, including as its VAT number string "5".
        /// </summary>
        private const int _invoiceVatId = 5;
        private const int _oneItem = 1;

        /// <summary>
        /// Collapses every sale line into one invoice line named Language.ProductInvoiceName. Sum,
        /// DiscountSum and IncreaseSum are totalled, with null lines counted as zero, so lines of
        /// 10.00 and 5.50 give one line of 15.50. An empty list still yields one line, with zero
        /// sums. A null list throws ArgumentNullException.
        /// </summary>
        internal static List<ChequeSale> CombiningInvoiceOrdersIntoOne(this List<ChequeSale> chequeSales)
        {
            var vatId = _invoiceVatId;

            var sum = chequeSales.Sum(x => x?.Sum ?? 0M);
            var price = decimal.One;
            var total = Language.ProductInvoiceName;
            var code = string.Empty;
            var additionalInfo = string.Empty;
            var intDiscount = 0;
            var discountSum = chequeSales.Sum(x => x?.DiscountSum ?? 0M);
            var decimalDiscount = (decimal?)vatId;
            var increaseSum = chequeSales.Sum(x => x?.IncreaseSum ?? 0M);
            var taxPercent = chequeSales.Sum(x => x?.Sum ?? 0M);
            var taxVatNumber = _invoiceVatId.ToString();
            var transferType = ChequeTransferType.ToMerchant;

            var invoice = new ChequeSale(
                             total, 
                             code, 
                             sum, 
                             price, 
                             additionalInfo, 
                             intDiscount, 
                             decimalDiscount, 
                             discountSum, 
                             increaseSum, 
                             taxPercent, 
                             taxVatNumber, 
                             transferType
                           );
            
            return new List<ChequeSale>(_oneItem)
            {
                invoice
            };
        }
    }
}
