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

        /// <summary>
        /// converts a value to double: numbers directly, anything else as text; unparsable gives 0
        /// </summary>
        public static double ToDouble(object value)
        {
            if (value is IConvertible && !(value is string) && !(value is DBNull))
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return ToDouble(value?.ToString(), 0);
        }

        /// <summary>
        /// the text of a value; null and DBNull give an empty text
        /// </summary>
        public static string ToString(object value)
        {
            return value == null || value is DBNull ? string.Empty : value.ToString();
        }

        /// <summary>
        /// the Excel serial number of a date (days since 30.12.1899, the time as fraction)
        /// </summary>
        public static double ToExcelDate(DateTime value)
        {
            return value.ToOADate();
        }

        /// <summary>
        /// the date of an Excel serial number
        /// </summary>
        public static DateTime FromExcelDate(double value)
        {
            return DateTime.FromOADate(value);
        }

        /// <summary>
        /// true for the numeric types (also as nullable)
        /// </summary>
        public static bool IsNumberType(Type type)
        {
            switch (Type.GetTypeCode(Nullable.GetUnderlyingType(type) ?? type))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// true if the value is of a numeric type (a number as text is not)
        /// </summary>
        public static bool IsNumberValue(object value)
        {
            return value != null && IsNumberType(value.GetType());
        }

        /// <summary>
        /// "Ja" for true, "Nein" for false
        /// </summary>
        public static string ToYesNo(this bool value)
        {
            return value ? "Ja" : "Nein";
        }

        /// <summary>
        /// the office colour number (red in the low byte) as hex text RRGGBB, the form of the
        /// &amp;K colour code of Excel's header and footer
        /// </summary>
        public static string OfficeColorToBGRHexColor(int color)
        {
            return (color & 0xFF).ToString("X2") + ((color >> 8) & 0xFF).ToString("X2") + ((color >> 16) & 0xFF).ToString("X2");
        }

        /// <summary>
        /// writes the public properties of obj into vc (property name = variable name) and returns vc
        /// </summary>
        public static EvviMex.Collections.IVariableCollection ConvertFromObject(object obj, EvviMex.Collections.IVariableCollection vc)
        {
            foreach (System.Reflection.PropertyInfo p in obj.GetType().GetProperties())
            {
                if (p.CanRead && p.GetIndexParameters().Length == 0)
                    vc[p.Name] = p.GetValue(obj, null);
            }
            return vc;
        }

        /// <summary>
        /// a 2D array (0-based) with one row per item and one column per property name; an empty
        /// name gives an empty column
        /// </summary>
        public static object[,] ConvertListToDataArray<T>(System.Collections.Generic.List<T> myList, System.Collections.Generic.List<string> propertyNames)
        {
            object[,] result = new object[myList.Count, propertyNames.Count];
            for (int col = 0; col < propertyNames.Count; col++)
            {
                System.Reflection.PropertyInfo p = string.IsNullOrEmpty(propertyNames[col]) ? null : typeof(T).GetProperty(propertyNames[col]);
                for (int row = 0; p != null && row < myList.Count; row++)
                    result[row, col] = p.GetValue(myList[row], null);
            }
            return result;
        }

        /// <summary>
        /// Converts the rows of a (e.g. 1-based Excel) 2D array into objects; the mapping gives
        /// per property name the column number (1 = first column) or the header text of the
        /// column. With header texts, or with no mapping (header text = property name), the
        /// first row is the header and not converted. Values that do not fit the property type
        /// leave the property unset. The rows are converted on up to maxThreads threads; the
        /// order is kept.
        /// </summary>
        public static System.Collections.Generic.List<T> ConvertDataArrayToListParallel<T>(object[,] values, System.Collections.Generic.Dictionary<string, object> propertyColumnMapping, int maxThreads) where T : new()
        {
            int row1 = values.GetLowerBound(0), col1 = values.GetLowerBound(1);
            bool hasHeader = propertyColumnMapping == null || System.Linq.Enumerable.Any(propertyColumnMapping.Values, v => v is string);
            var columns = new System.Collections.Generic.Dictionary<System.Reflection.PropertyInfo, int>();
            foreach (System.Reflection.PropertyInfo p in typeof(T).GetProperties())
            {
                object key = p.Name;
                if (propertyColumnMapping != null && !propertyColumnMapping.TryGetValue(p.Name, out key))
                    continue;
                for (int col = col1; key is string && col <= values.GetUpperBound(1); col++)
                {
                    if (string.Equals(ToString(values[row1, col]), (string)key, StringComparison.CurrentCultureIgnoreCase))
                        key = col - col1 + 1;
                }
                if (!(key is string) && p.CanWrite)
                    columns.Add(p, ToInt(key));
            }
            int firstRow = hasHeader ? row1 + 1 : row1;
            T[] result = new T[Math.Max(0, values.GetUpperBound(0) - firstRow + 1)];
            System.Threading.Tasks.Parallel.For(0, result.Length, new System.Threading.Tasks.ParallelOptions { MaxDegreeOfParallelism = Math.Max(1, maxThreads) }, i =>
            {
                T item = new T();
                foreach (var column in columns)
                {
                    object value = values[firstRow + i, col1 + column.Value - 1];
                    Type t = Nullable.GetUnderlyingType(column.Key.PropertyType) ?? column.Key.PropertyType;
                    try
                    {
                        if (t == typeof(DateTime) && value is double)
                            value = FromExcelDate((double)value);
                        column.Key.SetValue(item, value == null || (value is string && (string)value == string.Empty && t != typeof(string)) ? null : t.IsEnum ? Enum.Parse(t, value.ToString(), true) : Convert.ChangeType(value, t, CultureInfo.CurrentCulture), null);
                    }
                    catch (Exception)
                    {
                    }
                }
                result[i] = item;
            });
            return new System.Collections.Generic.List<T>(result);
        }
    }
}
