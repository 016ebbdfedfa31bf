/*
 * Parses and formats dates, decimals, floats, doubles, ints and bools with the invariant culture,
 * so text reads and writes the same whatever the thread's current culture is. Each type has a Try
 * method wrapping the framework TryParse, a Nullable parser that turns a failed parse into null,
 * and two formatters, where the nullable overload maps a missing value to null and otherwise
 * defers to the plain one.
 */
using System;
using System.Linq;
using System.Globalization;

namespace Alrato.Telamon.Framework.General.Helper
{
    public static class CultureInvariant
    {
        /// <summary>
        /// Providers are taken once from CultureInfo.InvariantCulture; every parse and format
        /// method here uses one of them except the bool methods, which need none.
        /// </summary>
        private static IFormatProvider dateTimeProvider = CultureInfo.InvariantCulture.DateTimeFormat;
        private static IFormatProvider numberProvider = CultureInfo.InvariantCulture.NumberFormat;

        public static IFormatProvider DateTimeProvider
        {
            get
            {
                return CultureInvariant.dateTimeProvider;
            }
        }

        public static IFormatProvider NumberProvider
        {
            get
            {
                return CultureInvariant.numberProvider;
            }
        }

        /// <summary>
        /// Null, empty or unparsable text gives null rather than an exception, because TryParse
        /// reports failure through its return value.
        /// </summary>
        public static DateTime? StringToDateTimeNullable(String value)
        {
            DateTime dateTime;
            if (TryStringToDateTime(value, out dateTime))
            {
                return dateTime;
            }
            return null;
        }

        public static bool TryStringToDateTime(String value, out DateTime dateTime)
        {
            return DateTime.TryParse(value, dateTimeProvider, DateTimeStyles.None, out dateTime);
        }

        public static String DateTimeToString(DateTime? value)
        {
            if (!value.HasValue)
            {
                return null;
            }
            return DateTimeToString(value.Value);
        }

        public static String DateTimeToString(DateTime value)
        {
            // DateTime.ToString with a provider uses the general pattern, which for the invariant
            // culture is month/day/year with 24-hour time; fractional seconds are dropped, so a
            // round trip through TryStringToDateTime loses sub-second precision.
            return value.ToString(CultureInvariant.dateTimeProvider);
        }

        public static Decimal? StringToDecimalNullable(String value)
        {
            Decimal number;
            if (TryStringToDecimal(value, out number))
            {
                return number;
            }
            return null;
        }
        public static bool TryStringToDecimal(String value, out Decimal number)
        {
            // NumberStyles.Any allows surrounding whitespace, signs, parentheses, thousands
            // separators and an exponent; with the invariant provider "1,234.5" parses to 1234.5
            // and "(3)" to -3.
            return Decimal.TryParse(value, NumberStyles.Any, numberProvider, out number);
        }

        public static String DecimalToString(Decimal? value)
        {
            if (!value.HasValue)
            {
                return null;
            }
            return DecimalToString(value.Value);
        }

        public static String DecimalToString(Decimal value)
        {
            // Invariant formatting uses '.' as the decimal separator and adds no group separators,
            // so the text parses back with TryStringToDecimal.
            return value.ToString(CultureInvariant.numberProvider);
        }

        public static float? StringToFloatNullable(String value)
        {
            float number;
            if (TryStringToFloat(value, out number))
            {
                return number;
            }
            return null;
        }
        public static bool TryStringToFloat(String value, out float number)
        {
            return float.TryParse(value, NumberStyles.Any, numberProvider, out number);
        }

        public static String FloatToString(float? value)
        {
            if (!value.HasValue)
            {
                return null;
            }
            return FloatToString(value.Value);
        }

        public static String FloatToString(float value)
        {
            return value.ToString(CultureInvariant.numberProvider);
        }

        public static double? StringToDoubleNullable(String value)
        {
            double number;
            if (TryStringToDouble(value, out number))
            {
                return number;
            }
            return null;
        }
        public static bool TryStringToDouble(String value, out double number)
        {
            return double.TryParse(value, NumberStyles.Any, numberProvider, out number);
        }

        public static String DoubleToString(double? value)
        {
            if (!value.HasValue)
            {
                return null;
            }
            return DoubleToString(value.Value);
        }

        public static String DoubleToString(double value)
        {
            return value.ToString(CultureInvariant.numberProvider);
        }

        public static int? StringToIntNullable(String value)
        {
            int number;
            if (TryStringToInt(value, out number))
            {
                return number;
            }
            return null;
        }

        /// <summary>
        /// Because NumberStyles.Any also permits a decimal point and an exponent, "1.0" parses to 1
        /// and "1e3" to 1000, while "1.5" fails because of its nonzero fraction.
        /// </summary>
        public static bool TryStringToInt(String value, out int number)
        {
            return int.TryParse(value, NumberStyles.Any, numberProvider, out number);
        }

        public static String IntToString(int? value)
        {
            if (!value.HasValue)
            {
                return null;
            }
            return IntToString(value.Value);
        }
        public static String IntToString(int value)
        {
            return value.ToString(CultureInvariant.numberProvider);
        }

        public static bool? StringToBoolNullable(String value)
        {
            bool boolean;
            if (TryStringToBool(value, out boolean))
            {
                return boolean;
            }
            return null;
        }

        /// <summary>
        /// bool.TryParse does not depend on culture and accepts only "true" or "false" in any
        /// letter case, ignoring surrounding whitespace, so no provider is passed.
        /// </summary>
        public static bool TryStringToBool(String value, out bool boolean)
        {
            return bool.TryParse(value, out boolean);
        }

        public static String BoolToString(bool? value)
        {
            if (!value.HasValue)
            {
                return null;
            }
            return BoolToString(value.Value);
        }

        /// <summary>
        /// bool.ToString yields "True" or "False", both of which TryStringToBool accepts back.
        /// </summary>
        public static String BoolToString(bool value)
        {
            return value.ToString();
        }

    }
}
