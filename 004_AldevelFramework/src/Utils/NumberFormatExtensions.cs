/*
 * Formats numbers for display with the current UI culture, and shortens integers with K or M
 * suffixes to about three significant figures. Every path goes through FormatWithCurrentUiCulture,
 * so separators and grouping follow CultureInfo.CurrentUICulture rather than CurrentCulture.
 */
using System;
using System.Globalization;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils
{
    public static class NumberFormatExtensions
    {
        private const string SI_THOUSAND_ABBREVIATION = "K";
        private const string SI_MILLION_ABBREVIATION = "M";
        private const string NO_DECIMAL_NUMBER_FORMAT = "n0";
        private const string TWO_DECIMAL_NUMBER_FORMAT = "n2";
        private const int ONE_BILLION = 1000 * 1000 * 1000;
        private const int ONE_MILLION = 1000 * 1000;
        private const int ONE_THOUSAND = 1000;
        private const int NUMBER_OF_SIGNIFICANT_FIGURES = 3;

        public static string FormatWithCurrentUiCulture(this double p_NumberToFormat, string p_Format)
        {
            Precondition.NotEmpty(p_Format, () => p_Format);

            return p_NumberToFormat.ToString(p_Format, CultureInfo.CurrentUICulture);
        }

        public static string FormatUsingSiSuffixAbbreviation(this int p_NumberToFormat)
        {
            string formattedNumber;

            // Thresholds run from the largest down, so each value lands in only the first band it
            // reaches.
            if (p_NumberToFormat >= ONE_BILLION)
            {
                // Billions stay in millions with no decimals: 2,000,000,000 becomes "2,000M" under
                // en-US.
                var millionsValue = p_NumberToFormat / (double) (ONE_THOUSAND * ONE_THOUSAND);
                formattedNumber = millionsValue.FormatWithCurrentUiCulture(NO_DECIMAL_NUMBER_FORMAT) + SI_MILLION_ABBREVIATION;
            }
            else if (p_NumberToFormat >= ONE_MILLION)
            {
                formattedNumber = ThreeSignificantDigitsDivision(p_NumberToFormat, (ONE_THOUSAND * ONE_THOUSAND), SI_MILLION_ABBREVIATION);
            }
            else if (p_NumberToFormat >= ONE_THOUSAND)
            {
                formattedNumber = ThreeSignificantDigitsDivision(p_NumberToFormat, ONE_THOUSAND, SI_THOUSAND_ABBREVIATION);
            }
            else
            {
                // Below 1000 the number is shown whole, for example 999 as "999".
                formattedNumber = ((double) p_NumberToFormat).FormatWithCurrentUiCulture(NO_DECIMAL_NUMBER_FORMAT);
            }

            return formattedNumber;
        }

        private static string ThreeSignificantDigitsDivision(int p_Dividend, int p_Divisor, string p_SiSuffix)
        {
            // Example under en-US: 12,300 / 1000 = 12.3, formatted "12.30", cut to "12.3", giving
            // "12.3K".
            var dividendValue = p_Dividend / (double) p_Divisor;

            return (GetFirstThreeSignificantDigits(dividendValue.FormatWithCurrentUiCulture(TWO_DECIMAL_NUMBER_FORMAT)) + p_SiSuffix);
        }

        private static string GetFirstThreeSignificantDigits(string p_InputNumber)
        {
            int numberSeparatorLength = CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator.Length;
            // Takes three digit characters plus the separator, so "123.46" becomes "123." and
            // "1.50" stays "1.50".
            string firstDigits = p_InputNumber.Substring(0, (numberSeparatorLength + NUMBER_OF_SIGNIFICANT_FIGURES));
            // Trailing zeros go, so "1.50" becomes "1.5", while "123." keeps its separator for
            // RemoveAtEnd to handle.
            var trimmedZerosDigit = firstDigits.TrimEnd('0');

            return trimmedZerosDigit.RemoveAtEnd(CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator);
        }
    }
}
