/*
 * Builds a numeric reference of at most ten digits from a Guid by keeping, in order, only the
 * decimal digits of its 32-character hex form.
 */
using System;
using System.Text;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension
{
    internal static class GuidExtensions
    {
        private const int _maxReferenceNumberLength = 10;

        internal static string ToShortString(this Guid guid)
        {
            var str = guid.ToString("N");
            var builder = new StringBuilder(_maxReferenceNumberLength);
            foreach (var ch in str)
            {
                // Hex letters a–f give -1 and are skipped, so "3fa85f64…" yields "38564…". A Guid
                // with fewer than ten digits gives a shorter string.
                var num = (int)Char.GetNumericValue(ch);
                if (num >= 0)
                    builder.Append(num);
                if (builder.Length >= _maxReferenceNumberLength)
                    break;
            }
            return builder.ToString();
        }
    }
}
