/*
 * Parses an array of text fields into ten decimal amounts plus a trailing string kept as is.
 * Create converts the first ten fields with the invariant culture and hands them to a private
 * constructor, so instances come only from such an array and cannot change afterwards.
 */
using System.Globalization;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Models
{
    internal class TotalCashResult
    {
        public decimal CashAmount { get; private set; }
        public decimal CardAmount { get; private set; }
        public decimal VoucherAmount { get; private set; }
        /// <summary>
        /// A numeric suffix gives the field's one-based position, so CoinAmount4 comes from data[3]
        /// and CurrencyAmount10 from data[9].
        /// </summary>
        public decimal CoinAmount4 { get; private set; }
        public decimal CurrencyAmount5 { get; private set; }
        public decimal CurrencyAmount6 { get; private set; }
        public decimal CurrencyAmount7 { get; private set; }
        public decimal CurrencyAmount8 { get; private set; }
        public decimal CoinAmount9 { get; private set; }
        public decimal CurrencyAmount10 { get; private set; }
        public string ZDataLRC { get; private set; }

        private TotalCashResult(decimal cashAmount,
                                decimal cardAmount,
                                decimal voucherAmount,
                                decimal coinAmount4,
                                decimal currencyAmount5,
                                decimal currencyAmount6,
                                decimal currencyAmount7,
                                decimal currencyAmount8,
                                decimal coinAmount9,
                                decimal currencyAmount10,
                                string zDataLRC)
        {
            CashAmount = cashAmount;
            CardAmount = cardAmount;
            VoucherAmount = voucherAmount;
            CoinAmount4 = coinAmount4;
            CurrencyAmount5 = currencyAmount5;
            CurrencyAmount6 = currencyAmount6;
            CurrencyAmount7 = currencyAmount7;
            CurrencyAmount8 = currencyAmount8;
            CoinAmount9 = coinAmount9;
            CurrencyAmount10 = currencyAmount10;
            ZDataLRC = zDataLRC;
        }

        /// <summary>
        /// The array needs at least eleven elements, since a shorter one throws
        /// IndexOutOfRangeException. Extra elements are ignored.
        /// </summary>
        internal static TotalCashResult Create(string[] data)
        {
            // The invariant culture reads "12.50" as 12.50 on any machine. A comma counts as a
            // group separator there, so "12,50" parses as 1250, and a null field converts to 0.
            var cashAmount = System.Convert.ToDecimal(data[0], CultureInfo.InvariantCulture);
            var cardAmount = System.Convert.ToDecimal(data[1], CultureInfo.InvariantCulture);
            var voucherAmount = System.Convert.ToDecimal(data[2], CultureInfo.InvariantCulture);
            var coinAmount4 = System.Convert.ToDecimal(data[3], CultureInfo.InvariantCulture);
            var currencyAmount5 = System.Convert.ToDecimal(data[4], CultureInfo.InvariantCulture);
            var currencyAmount6 = System.Convert.ToDecimal(data[5], CultureInfo.InvariantCulture);
            var currencyAmount7 = System.Convert.ToDecimal(data[6], CultureInfo.InvariantCulture);
            var currencyAmount8 = System.Convert.ToDecimal(data[7], CultureInfo.InvariantCulture);
            var coinAmount9 = System.Convert.ToDecimal(data[8], CultureInfo.InvariantCulture);
            var currencyAmount10 = System.Convert.ToDecimal(data[9], CultureInfo.InvariantCulture);
            // The last field is stored verbatim and is not checked or parsed.
            var zDataLRC = data[10];

            return new TotalCashResult(
                cashAmount,
                cardAmount,
                voucherAmount,
                coinAmount4,
                currencyAmount5,
                currencyAmount6,
                currencyAmount7,
                currencyAmount8,
                coinAmount9,
                currencyAmount10,
                zDataLRC);
        }
    }
}
