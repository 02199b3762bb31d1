/*
 * Pairs a display name with a date. ToString returns only the name, so wherever the item is shown
 * as text the name appears and the date is carried in Value.
 */
using System;

namespace LeavePlanner
{
    public class NameDateItem
    {
        private DateTime _value;
        private string _displayname = string.Empty;

        /// <summary>
        /// Leaves the name empty and the date at default(DateTime), which is DateTime.MinValue,
        /// until the properties are set.
        /// </summary>
        public NameDateItem() { }
        public NameDateItem(string displayname, DateTime value)
        {
            _displayname = displayname;
            _value = value;
        }

        public string Displayname
        {
            get
            {
                return _displayname;
            }
            set
            {
                _displayname = value;
            }
        }
        public DateTime Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
        public override string ToString()
        {
            return _displayname;
        }
    }
}
