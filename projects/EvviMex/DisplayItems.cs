/*
 * Wraps values for list or combo controls, where ToString supplies the text shown. A language item
 * turns a language code into a readable name on first display and keeps it until the code changes.
 * Two name/value item types pair a label with a double or an int. They sort by label through
 * IComparable or the name comparers, or by number through the value comparers, which call
 * CompareToValue.
 */
using EvviMex.Base.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace EvviMex
{
    public class LanguageDisplayItem
    {

        private string _languageName;
        private string _languageDialekt;
        /// <summary>
        /// Cached result of ToString; null means the name must be resolved again on the next call.
        /// </summary>
        private string _displayName = null;

        public LanguageDisplayItem(string languageName)
        {
            _languageName = languageName;
        }

        public string LanguageName
        {
            get { return _languageName; }
            // Clearing the cache makes the next ToString resolve the new code; without it the old
            // name would keep showing.
            set { _languageName = value; _displayName = null; }
        }

        public string LanguageDialekt
        {
            get { return _languageDialekt; }
            // The dialect is only stored: it plays no part in the shown name, and setting it
            // leaves the cache as it is.
            set { _languageDialekt = value; }
        }

        public override string ToString()
        {
            if (_displayName == null)
            {
                // The code "auto" takes its text from the resources instead of the language
                // lookup.
                if (_languageName == "auto")
                {
                    _displayName = Resources.LanguageName_auto;
                }
                else
                {
                    _displayName = DVLanguage.GetLanguageName(_languageName, null);
                }
            }

            return _displayName;
        }
    }

    public class NameDValueItem : IComparable
    {
        private string _displayname = string.Empty;
        private double _value;

        public NameDValueItem() { }

        public NameDValueItem(string displayname, double value)
        {
            this._displayname = displayname;
            this._value = value;
        }

        public string Displayname
        {
            set { _displayname = value; }
            get { return _displayname; }
        }

        public double Value
        {
            set { _value = value; }
            get { return _value; }
        }

        public override string ToString()
        {
            return _displayname;
        }

        public int CompareTo(object obj)
        {
            // Compares labels only, with the current culture and case-sensitively, so two items
            // with the same label but different values compare as 0.
            return string.Compare(_displayname, (obj as NameDValueItem).Displayname);
        }
        public int CompareToValue(NameDValueItem obj)
        {
            var compv = obj.Value;
            // Returns just the sign, for example 2.5 against 1.0 gives 1; if either value is NaN
            // neither test holds and the result is 0.
            if (_value > compv) { return 1; }
            if (_value < compv) { return -1; }
            return 0;

        }
    }

    public class NameDValueItemComparer : IComparer<NameDValueItem>
    {
        public int Compare(NameDValueItem x, NameDValueItem y)
        {

            // Same label order as CompareTo, in a form List.Sort can take as an IComparer.
            return string.Compare(x.Displayname, y.Displayname);
        }
    }
    public class NameDValueItemValueComparer : IComparer<NameDValueItem>
    {
        public int Compare(NameDValueItem x, NameDValueItem y)
        {

            // Sorts ascending by value, so items with 3.0 and 1.5 come out as 1.5, then 3.0.
            return x.CompareToValue(y);
        }
    }

    public class NameValueItem : IComparable
    {
        private string _displayname = string.Empty;
        private int _value;

        public NameValueItem() { }

        public NameValueItem(string displayname, int value)
        {
            this._displayname = displayname;
            this._value = value;
        }

        public string Displayname
        {
            set { _displayname = value; }
            get { return _displayname; }
        }

        public int Value
        {
            set { _value = value; }
            get { return _value; }
        }

        public override string ToString()
        {
            return _displayname;
        }

        public int CompareTo(object obj)
        {
            return string.Compare(_displayname, (obj as NameValueItem).Displayname);
        }
        public int CompareToValue(NameValueItem obj)
        {
            var compv = obj.Value;
            // Testing with > and < instead of subtracting keeps the sign right at int extremes,
            // where _value - compv could overflow.
            if (_value > compv) { return 1; }
            if (_value < compv) { return -1; }
            return 0;

        }
    }

    public class NameValueItemComparer : IComparer<NameValueItem>
    {
        public int Compare(NameValueItem x, NameValueItem y)
        {

            return string.Compare(x.Displayname, y.Displayname);
        }
    }
    public class NameValueItemValueComparer : IComparer<NameValueItem>
    {
        public int Compare(NameValueItem x, NameValueItem y)
        {

            // Ascending by the integer value; equal values keep no defined order under List.Sort.
            return x.CompareToValue(y);
        }
    }
}
