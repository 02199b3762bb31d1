using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;

namespace EvviMex
{
    /// <summary>
    /// Registry access by full path ("HKCU\...", "HKEY_CURRENT_USER\...", "HKLM\..."). Value names are
    /// matched without regard to case, as Windows does.
    /// </summary>
    public static class DVRegistry
    {
        /// <summary>
        /// splits a full path into its hive and the sub key path
        /// </summary>
        private static RegistryKey GetHive(string path, out string subKey)
        {
            int pos = path.IndexOf('\\');
            string hive = (pos < 0 ? path : path.Substring(0, pos)).ToUpper();
            subKey = pos < 0 ? string.Empty : path.Substring(pos + 1).Trim('\\');
            switch (hive)
            {
                case "HKCU":
                case "HKEY_CURRENT_USER":
                    return Registry.CurrentUser;
                case "HKLM":
                case "HKEY_LOCAL_MACHINE":
                    return Registry.LocalMachine;
                case "HKCR":
                case "HKEY_CLASSES_ROOT":
                    return Registry.ClassesRoot;
                case "HKU":
                case "HKEY_USERS":
                    return Registry.Users;
                default:
                    throw new ArgumentException("unknown registry hive: " + hive);
            }
        }

        /// <summary>
        /// opens the key of a full path; null if it does not exist
        /// </summary>
        private static RegistryKey OpenKey(string path, bool writable)
        {
            string subKey;
            RegistryKey hive = GetHive(path, out subKey);
            if (writable)
                return hive.CreateSubKey(subKey);
            return hive.OpenSubKey(subKey, false);
        }

        /// <summary>
        /// the stored name of a value, found without regard to case; the given name if none is stored
        /// </summary>
        private static string FindValueName(RegistryKey key, string name)
        {
            return key.GetValueNames().FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) ?? name;
        }

        /// <summary>
        /// reads all values of a key as name/text pairs (empty if the key does not exist)
        /// </summary>
        public static NameValueCollection ReadKeyValues(string path)
        {
            NameValueCollection result = new NameValueCollection();
            using (RegistryKey key = OpenKey(path, false))
            {
                if (key != null)
                {
                    foreach (string name in key.GetValueNames())
                        result.Add(name, Convert.ToString(key.GetValue(name), CultureInfo.InvariantCulture));
                }
            }
            return result;
        }

        /// <summary>
        /// writes all name/text pairs as string values of a key
        /// </summary>
        public static bool WriteKeyValues(string path, NameValueCollection values)
        {
            try
            {
                using (RegistryKey key = OpenKey(path, true))
                {
                    foreach (string name in values.AllKeys)
                        key.SetValue(FindValueName(key, name), values[name] ?? string.Empty);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// reads a value; a missing key or value, or one that does not convert, gives the default
        /// </summary>
        public static TVariableType ReadValue<TVariableType>(string path, string name, TVariableType defaultValue)
        {
            try
            {
                using (RegistryKey key = OpenKey(path, false))
                {
                    if (key == null)
                        return defaultValue;
                    object value = key.GetValue(FindValueName(key, name));
                    if (value == null)
                        return defaultValue;
                    if (typeof(TVariableType) == typeof(DateTime) && value is string s)
                        return (TVariableType)(object)DVConvert.ToDateTimeCH(s, (DateTime)(object)defaultValue);
                    return DVConvert.ConvertVariable(value, defaultValue);
                }
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// reads a value as text; empty if it does not exist
        /// </summary>
        public static string ReadStringValue(string path, string name)
        {
            return ReadValue(path, name, string.Empty);
        }

        /// <summary>
        /// reads a value as text
        /// </summary>
        public static string ReadStringValue(string path, string name, string defaultValue)
        {
            return ReadValue(path, name, defaultValue);
        }

        /// <summary>
        /// writes a value: numbers and bools as DWORD, dates as swiss date text, the rest as text.
        /// Returns false when the write fails.
        /// </summary>
        public static bool WriteValue<TVariableType>(string path, string name, TVariableType value)
        {
            try
            {
                using (RegistryKey key = OpenKey(path, true))
                {
                    object o = value;
                    string storedName = FindValueName(key, name);
                    if (o is int || o is bool || o is short || o is byte)
                        key.SetValue(storedName, DVConvert.ToInt(o), RegistryValueKind.DWord);
                    else if (o is long l)
                        key.SetValue(storedName, l, RegistryValueKind.QWord);
                    else if (o is DateTime dt)
                        key.SetValue(storedName, DVConvert.ToDateTimeCHString(dt), RegistryValueKind.String);
                    else
                        key.SetValue(storedName, Convert.ToString(o, CultureInfo.InvariantCulture) ?? string.Empty, RegistryValueKind.String);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// writes a text value; false when the write fails
        /// </summary>
        public static bool WriteStringValue(string path, string name, string value)
        {
            return WriteValue<string>(path, name, value);
        }

        /// <summary>
        /// deletes a value of a key (name matched without regard to case)
        /// </summary>
        public static bool DeleteKey(string path, string name)
        {
            try
            {
                string subKey;
                using (RegistryKey key = GetHive(path, out subKey).OpenSubKey(subKey, true))
                {
                    if (key == null)
                        return false;
                    key.DeleteValue(FindValueName(key, name), false);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// deletes a key with all its sub keys
        /// </summary>
        public static bool DeletePath(string path)
        {
            try
            {
                string subKey;
                RegistryKey hive = GetHive(path, out subKey);
                hive.DeleteSubKeyTree(subKey, false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
