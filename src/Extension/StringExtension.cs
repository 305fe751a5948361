/*
 * Cuts strings into pieces of at most 40 characters and picks one row out of newline-separated
 * text. SplitLongStrings applies SplitWord pass after pass until no piece exceeds the limit, while
 * GetClosedUID returns a fixed row of the text.
 */
using System.Collections.Generic;
using System.Linq;

namespace Resto.Front.Api.FiskalPROCashRegisterPlugin.Extension
{
    internal static class StringExtension
    {
        internal const int MAX_LENGTH_STRING = 40;
        private const int UID = 5;
        private const int OKP = 4;

        internal static IEnumerable<string> SplitLongStrings(this IEnumerable<string> strings)
        {
            var splitWords = new List<string>();
            foreach (var word in strings)
            {
                if (word.Length > MAX_LENGTH_STRING)
                {
                    // Without the limit, the split gives the first 40 characters and the whole
                    // remainder, which may still be too long.
                    SplitWord(word, false, out var firstWord, out var secondWord);
                    splitWords.Add(firstWord);
                    splitWords.Add(secondWord);
                }
                else
                {
                    splitWords.Add(word);
                }
            }
            strings = splitWords;

            // The recursion handles long remainders. A 100-character string becomes 40+60 on the
            // first pass and 40+40+20 on the second, while a string of exactly 40 characters is
            // kept whole.
            if (strings.Any(x => x.Length > MAX_LENGTH_STRING))
            {
                strings = strings.SplitLongStrings();
            }

            return strings;

        }

        internal static void SplitWord(string word, bool limitSecondWordLength, out string firstWord, out string secondWord)
        {
            firstWord = word;
            secondWord = string.Empty;
            if (firstWord.Length <= MAX_LENGTH_STRING) return;

            var secondWordLength = word.Length - MAX_LENGTH_STRING;

            // With the limit on, anything beyond 80 characters is dropped. A 100-character word
            // gives two 40-character parts and loses its last 20.
            if (secondWordLength > MAX_LENGTH_STRING && limitSecondWordLength)
                secondWordLength = MAX_LENGTH_STRING;

            firstWord = word.Substring(0, MAX_LENGTH_STRING);
            secondWord = word.Substring(MAX_LENGTH_STRING, secondWordLength);
        }

        internal static string GetClosedUID(this string info, ILog log)
        {
            try
            {
                // Rows are split on '\n' only, so CRLF text keeps a trailing '\r' on each row. Row
                // UID is preferred when present and non-empty, otherwise row OKP, otherwise an
                // empty string.
                var rows = info.Split('\n');
                if (rows.Length > UID && !string.IsNullOrEmpty(rows[UID]))
                    return rows[UID];
                if (rows.Length > OKP)
                    return rows[OKP];

                return string.Empty;
            }
            catch (System.Exception ex)
            {
                // Any exception, including a null info, is logged and turned into an empty result.
                log?.DebugError("Unable to get UID", ex);
                return string.Empty;
            }
        }
    }
}
