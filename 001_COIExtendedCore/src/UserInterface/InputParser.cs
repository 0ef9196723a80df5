using Mafi;
using Mafi.Localization;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

namespace COIExtended.Core.UserInterface
{
    /// <summary>
    /// Lenient number entry: accepts either decimal separator, a trailing percent sign, and values
    /// typed in percent or per-mille form.
    /// </summary>
    public static class InputParser
    {
        /// <summary>
        /// Returns false only when the text cannot be read as a number; any readable number is
        /// rescaled and clamped into range, so true never means the typed value was in range.
        /// </summary>
        public static bool TryParseFloat(string input, float minValue, float maxValue, out float result)
        {
            result = 0f;
            if (string.IsNullOrWhiteSpace(input))
                return false;
            // Lower-casing has no effect on the digits the regex accepts; only trimming changes
            // what matches.
            input = input.Trim().ToLower();
            bool originalHasPercent = input.EndsWith("%");
            // Every "%" is removed, not just a trailing one, so "5%0" reads as 50 with no percent
            // flag.
            input = input.Replace("%", "");
            // Regex to validate input format: optional '-', digits, optional single '.' or ','
            Regex regex = new Regex(@"^-?\d*[.,]?\d*$");
            if (!regex.IsMatch(input))
                return false;
            // Use the game's locale culture info set at boot
            CultureInfo culture = LocalizationManager.CurrentCultureInfo ?? CultureInfo.InvariantCulture;
            float tempResult;
            // Attempt to parse the input cleaned of "%" with the game's locale or invariant culture
            if (!float.TryParse(input, NumberStyles.Float, culture, out tempResult))
            {
                // If failed, determine which decimal separator is used in current locale
                string currentDecimalSep = culture.NumberFormat.NumberDecimalSeparator;
                // Replace the other separator with the one of the current locale
                string otherDecimalSep = currentDecimalSep == "." ? "," : ".";
                // With a "." locale, "1,5" first parses as 15 because "," counts as a group
                // separator; the flip only runs when the first parse fails, for example on a lone
                // "-" or ".".
                string flippedInput = input.Replace(otherDecimalSep, currentDecimalSep);
                // Try parsing the flipped input using the full game locale culture
                if (!float.TryParse(flippedInput, NumberStyles.Float, culture, out tempResult))
                {
                    // If still not parseable, return false
                    return false;
                }
            }

            // With a percent sign, a value already in range is taken as is: "0.5%" with range 0..1
            // stays 0.5 instead of becoming 0.005.
            if (originalHasPercent)
            {
                // Values already within range are kept, others are converted from percent
                if (tempResult < minValue || tempResult > maxValue)
                {
                    tempResult /= 100f;
                }
            }
            else
            {
                // Values above range are scaled down by 100, or by 1000 if that is not enough
                if (tempResult > maxValue && tempResult / 100f <= maxValue)
                {
                    // Example, range 0..2: "150" becomes 1.5, and "1500" becomes 1.5 through the
                    // next branch.
                    tempResult /= 100f;
                }
                else if (tempResult > maxValue && tempResult / 1000f <= maxValue)
                {
                    tempResult /= 1000f;
                }
            }
            // Cap result to provided minimum and maximum range
            result = MafiMath.Clamp(tempResult, minValue, maxValue);

            // Fix floating point precision issues by rounding to two decimal places
            result = (float)Math.Round(result, 2);

            return true;
        }

        /// <summary>
        /// Returns a message for the user instead of a result; unlike TryParseFloat it never
        /// clamps, so out-of-range values produce an error.
        /// </summary>
        public static string ValidateFloatEntry(string input, float minValue, float maxValue)
        {
            if (string.IsNullOrWhiteSpace(input))
                return "Input cannot be empty.";

            input = input.Trim().ToLower();
            bool originalHasPercent = input.EndsWith("%");
            input = input.Replace("%", "");

            // Regex to validate input format: optional '-', digits, optional single '.' or ','
            Regex regex = new Regex(@"^-?\d*[.,]?\d*$");
            if (!regex.IsMatch(input))
                return "Input must be a valid number.";

            // Use the game's locale culture info set at boot
            CultureInfo culture = LocalizationManager.CurrentCultureInfo ?? CultureInfo.InvariantCulture;
            float tempResult;

            // Attempt to parse the input cleaned of "%" with the game's locale or invariant culture
            if (!float.TryParse(input, NumberStyles.Float, culture, out tempResult))
            {
                // If failed, determine which decimal separator is used in current locale
                string currentDecimalSep = culture.NumberFormat.NumberDecimalSeparator;
                // Replace the other separator with the one of the current locale
                string otherDecimalSep = currentDecimalSep == "." ? "," : ".";
                string flippedInput = input.Replace(otherDecimalSep, currentDecimalSep);
                // Try parsing the flipped input using the full game locale culture
                if (!float.TryParse(flippedInput, NumberStyles.Float, culture, out tempResult))
                {
                    // If still not parseable, return error message
                    return "Invalid number format.";
                }
            }

            // If originally did not have '%', apply heuristic to adjust value
            if (!originalHasPercent)
            {
                // Scale down by 100, or by 1000 if that is not enough
                if (tempResult > maxValue && tempResult / 100f <= maxValue)
                {
                    tempResult /= 100f;
                }
                else if (tempResult > maxValue && tempResult / 1000f <= maxValue)
                {
                    tempResult /= 1000f;
                }
            }

            // Unlike TryParseFloat, a percent value is always divided by 100, so "0.5%" with range
            // 0..1 passes here as 0.005 but TryParseFloat keeps it as 0.5.
            if (originalHasPercent)
            {
                // If explicitly has '%', divide by 100 to convert to float fraction
                tempResult /= 100f;
            }

            // Check if final adjusted value is within bounds
            if (tempResult < minValue || tempResult > maxValue)
            {
                return $"Value must be between {minValue} and {maxValue}.";
            }

            // Callers compare against this exact text to tell success from an error.
            return "Entry is valid.";
        }
    }
}
