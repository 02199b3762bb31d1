/*
 * Holds pairs of a display text and an identifier for use as list items, and orders them by
 * display text. ToString returns the display text, so a list control that shows items through
 * ToString shows the name while the identifier stays on the object. CompareTo serves non-generic
 * sorting and NameIDItemComparer serves generic sorting, and both give the same order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Media;

namespace EvviMex
{
    public class NameIDItem: IComparable
    {
        private string _displayname = string.Empty;
        /// <summary>
        /// Backs both ID and Value, so the two properties are two names for the same string.
        /// </summary>
        private string _value = string.Empty;
        public NameIDItem()
        {

        }
        public NameIDItem(string displayname, string id)
        {
            _displayname = displayname;
            _value = id;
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
        public string ID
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
        public string Value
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
        /// <summary>
        /// IComparable function
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // string.Compare here is culture-sensitive and case-sensitive, and a null display name
            // sorts before any text.
            return string.Compare(_displayname, (obj as NameIDItem).Displayname);
        }
    }

    

    public class NameIDItemComparer : IComparer<NameIDItem>
    {
        public int Compare(NameIDItem x, NameIDItem y)
        {
            return string.Compare(x.Displayname, y.Displayname);
        }
    }

}
