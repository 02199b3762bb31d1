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
        /// reads a value; a missing key or value, or one that does not convert, gives default(T)
        /// </summary>
        public static TVariableType ReadValue<TVariableType>(string path, string name)
        {
            return ReadValue(path, name, default(TVariableType));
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
        /// reads a value as bool (DWORD 0/1 or text such as "true")
        /// </summary>
        public static bool ReadBoolValue(string path, string name, bool defaultValue)
        {
            return ReadValue(path, name, defaultValue);
        }

        /// <summary>
        /// reads a value as int
        /// </summary>
        public static int ReadIntValue(string path, string name, int defaultValue)
        {
            return ReadValue(path, name, defaultValue);
        }

        /// <summary>
        /// reads a value as double (stored as invariant text)
        /// </summary>
        public static double ReadDoubleValue(string path, string name, double defaultValue)
        {
            return ReadValue(path, name, defaultValue);
        }

        /// <summary>
        /// the names of the sub keys of a key (empty if the key does not exist)
        /// </summary>
        public static string[] GetSubKeys(string path)
        {
            using (RegistryKey key = OpenKey(path, false))
                return key == null ? new string[0] : key.GetSubKeyNames();
        }

        /// <summary>
        /// the kind of a stored value; Unknown if the key or the value does not exist
        /// </summary>
        public static RegistryValueKind KeyType(string path, string name)
        {
            using (RegistryKey key = OpenKey(path, false))
            {
                if (key == null || key.GetValue(FindValueName(key, name)) == null)
                    return RegistryValueKind.Unknown;
                return key.GetValueKind(FindValueName(key, name));
            }
        }

        /// <summary>
        /// reads a binary value as UTF-16 text (trailing NULs are kept); the default if it does not exist or is not binary
        /// </summary>
        public static string ReadBinaryString(string path, string name, string defaultValue)
        {
            using (RegistryKey key = OpenKey(path, false))
            {
                byte[] value = key?.GetValue(FindValueName(key, name)) as byte[];
                return value == null ? defaultValue : System.Text.Encoding.Unicode.GetString(value);
            }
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
        public static bool DeleteValue(string path, string name)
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
        /// <summary>
        /// Sets check boxes, radio buttons and text boxes from the values stored under the path
        /// (value name = control name); a control without a stored value takes its entry in
        /// defaults, if any. With recursive, controls inside containers are set too.
        /// </summary>
        public static void LoadFormDefaultValues(System.Windows.Forms.Control.ControlCollection controls, string path, bool recursive, EvviMex.Collections.IVariableCollection defaults = null)
        {
            foreach (System.Windows.Forms.Control c in controls)
            {
                System.Windows.Forms.CheckBox chk = c as System.Windows.Forms.CheckBox;
                System.Windows.Forms.RadioButton opt = c as System.Windows.Forms.RadioButton;
                if (chk != null)
                    chk.Checked = ReadValue(path, c.Name, defaults != null ? defaults.GetVariable(c.Name, chk.Checked) : chk.Checked);
                else if (opt != null)
                    opt.Checked = ReadValue(path, c.Name, defaults != null ? defaults.GetVariable(c.Name, opt.Checked) : opt.Checked);
                else if (c is System.Windows.Forms.TextBox)
                    c.Text = ReadValue(path, c.Name, defaults != null ? defaults.GetVariable(c.Name, c.Text) : c.Text);
                if (recursive && c.Controls.Count > 0)
                    LoadFormDefaultValues(c.Controls, path, true, defaults);
            }
        }

        /// <summary>
        /// Stores the state of the check boxes, radio buttons and text boxes under the path (value
        /// name = control name), the counterpart of LoadFormDefaultValues.
        /// </summary>
        public static void SaveFormDefaultValues(System.Windows.Forms.Control.ControlCollection controls, string path, bool recursive)
        {
            foreach (System.Windows.Forms.Control c in controls)
            {
                if (c is System.Windows.Forms.CheckBox)
                    WriteValue(path, c.Name, ((System.Windows.Forms.CheckBox)c).Checked);
                else if (c is System.Windows.Forms.RadioButton)
                    WriteValue(path, c.Name, ((System.Windows.Forms.RadioButton)c).Checked);
                else if (c is System.Windows.Forms.TextBox)
                    WriteValue(path, c.Name, c.Text);
                if (recursive && c.Controls.Count > 0)
                    SaveFormDefaultValues(c.Controls, path, true);
            }
        }

    }
}
