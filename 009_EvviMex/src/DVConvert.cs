using System;
using System.Globalization;

namespace EvviMex
{
    /// <summary>
    /// Conversion helpers: tolerant number, boolean and date conversions, number bases and colours.
    /// </summary>
    public static class DVConvert
    {
        private const string csDigits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string csDateTimeCHFormat = "dd.MM.yyyy HH:mm:ss";

        /// <summary>
        /// converts a value to int; a bool gives 0/1, anything unparsable gives 0
        /// </summary>
        public static int ToInt(this object value)
        {
            return ToInt(value, 0);
        }

        /// <summary>
        /// converts a value to int; a bool gives 0/1, anything unparsable gives the default
        /// </summary>
        public static int ToInt(object value, int defaultValue)
        {
            if (value == null || value is DBNull)
                return defaultValue;
            if (value is bool b)
                return b ? 1 : 0;
            if (value is double || value is float || value is decimal)
                return (int)Math.Round(Convert.ToDouble(value));
            if (value is IConvertible && !(value is string))
                return Convert.ToInt32(value);
            int result;
            if (int.TryParse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return result;
            return defaultValue;
        }

        /// <summary>
        /// converts a value to bool; unparsable text gives false
        /// </summary>
        public static bool ToBoolean(this object value)
        {
            return ToBoolean(value?.ToString(), false);
        }

        /// <summary>
        /// converts a text to bool ("true"/"false" or a number, 0 = false); unparsable text gives the default
        /// </summary>
        public static bool ToBoolean(string value, bool defaultValue)
        {
            if (string.IsNullOrEmpty(value))
                return defaultValue;
            bool result;
            if (bool.TryParse(value.Trim(), out result))
                return result;
            int number;
            if (int.TryParse(value.Trim(), out number))
                return number != 0;
            return defaultValue;
        }

        /// <summary>
        /// converts a text to double (invariant or current culture); unparsable text gives 0
        /// </summary>
        public static double ToDouble(string value)
        {
            return ToDouble(value, 0);
        }

        /// <summary>
        /// converts a text to double (invariant or current culture); unparsable text gives the default
        /// </summary>
        public static double ToDouble(string value, double defaultValue)
        {
            double result;
            if (string.IsNullOrEmpty(value))
                return defaultValue;
            if (double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            if (double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out result))
                return result;
            return defaultValue;
        }

        /// <summary>
        /// converts a value to the given type (enums by name or number); null or a failed conversion gives the default
        /// </summary>
        public static TVariableType ConvertVariable<TVariableType>(object value, TVariableType defaultValue)
        {
            if (value == null || value is DBNull)
                return defaultValue;
            if (value is TVariableType typed)
                return typed;
            try
            {
                Type t = Nullable.GetUnderlyingType(typeof(TVariableType)) ?? typeof(TVariableType);
                if (t.IsEnum)
                    return (TVariableType)Enum.Parse(t, value.ToString(), true);
                if (t == typeof(bool))
                    return (TVariableType)(object)ToBoolean(value.ToString(), (bool)(object)defaultValue);
                if (t == typeof(DateTime) && value is string s)
                    return (TVariableType)(object)ToDateTimeCH(s, DateTime.Parse(s, CultureInfo.InvariantCulture));
                return (TVariableType)Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// converts a value to the given type; a failed conversion gives the type's default
        /// </summary>
        public static TVariableType ConvertVariable<TVariableType>(object value)
        {
            return ConvertVariable<TVariableType>(value, default(TVariableType));
        }

        /// <summary>
        /// the swiss date text (dd.MM.yyyy HH:mm:ss) of a date
        /// </summary>
        public static string ToDateTimeCHString(DateTime value)
        {
            return value.ToString(csDateTimeCHFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// reads a swiss date text (dd.MM.yyyy with or without time); unparsable text gives the default
        /// </summary>
        public static DateTime ToDateTimeCH(string value, DateTime defaultValue)
        {
            DateTime result;
            string[] formats = { csDateTimeCHFormat, "dd.MM.yyyy HH:mm", "dd.MM.yyyy", "d.M.yyyy" };
            if (!string.IsNullOrEmpty(value) && DateTime.TryParseExact(value.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                return result;
            return defaultValue;
        }

        /// <summary>
        /// converts a decimal number into the given base (digits 0-9A-Z)
        /// </summary>
        public static string ConvertDezToAny(int value, int toBase)
        {
            if (value == 0)
                return "0";
            string result = string.Empty;
            long rest = Math.Abs((long)value);
            while (rest > 0)
            {
                result = csDigits[(int)(rest % toBase)] + result;
                rest /= toBase;
            }
            return value < 0 ? "-" + result : result;
        }

        /// <summary>
        /// converts a number text in the given base (digits 0-9A-Z) into a decimal number
        /// </summary>
        public static int ConvertAnyToDez(string value, int fromBase)
        {
            int result = 0;
            foreach (char c in value.Trim().ToUpper())
            {
                int digit = csDigits.IndexOf(c);
                if (digit < 0 || digit >= fromBase)
                    throw new FormatException("invalid digit '" + c + "' for base " + fromBase);
                result = result * fromBase + digit;
            }
            return result;
        }

        /// <summary>
        /// the office colour number of red, green and blue
        /// </summary>
        public static int RGB(int red, int green, int blue)
        {
            return red + green * 256 + blue * 65536;
        }

        /// <summary>
        /// the office colour number as "RGB(red,green,blue)", the form StringTools.AnalyzeColorValue reads
        /// </summary>
        public static string OfficeColorToRGBString(int color)
        {
            return "RGB(" + (color & 0xFF) + "," + ((color >> 8) & 0xFF) + "," + ((color >> 16) & 0xFF) + ")";
        }

        /// <summary>
        /// major and minor number of an office version text, e.g. "16.0.4266.1001" gives 16.0; unparsable text gives 0
        /// </summary>
        public static double OfficeVersionToDouble(string version)
        {
            string[] parts = (version ?? string.Empty).Split('.');
            return ToDouble(parts.Length > 1 ? parts[0] + "." + parts[1] : parts[0], 0);
        }
    }
}
