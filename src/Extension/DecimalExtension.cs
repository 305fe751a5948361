/*
 * Formats decimals with the invariant culture, so the decimal separator is always a dot, and
 * writes a missing nullable value as "0".
 */
using System;
using System.Globalization;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension
{
    internal static class DecimalExtension
    {
        internal static string InvariantValue(this Decimal? value)
        {
            if (value.HasValue)
                return value.Value.InvariantValue();

            return "0";
        }

        internal static string InvariantValue(this Decimal value)
        {
            // For example, 12.5m becomes "12.5" whatever the machine culture is.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
