using System;
using System.Collections.Generic;

namespace EvviMex
{
    /// <summary>
    /// NameID物件
    /// </summary>
    public class NameIDItem : IComparable
    {
        /// <summary>
        /// Starts empty so a default-built item shows "" rather than null. The two-argument
        /// constructor and the setters can still store null.
        /// </summary>
        private string _displayname = string.Empty;
        private string _value = string.Empty;

        public NameIDItem()
        {
        }

        public NameIDItem(string displayname, string id)
        {
            this._displayname = displayname;
            this._value = id;
        }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Displayname
        {
            get { return _displayname; }
            set { _displayname = value; }
        }

        /// <summary>
        /// 内部代碼
        /// </summary>
        public string ID
        {
            // ID and Value read and write the same field, so setting either one changes both.
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 内部代碼
        /// (與 ID一模一樣)
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// 返回值 (與Displayname一樣)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _displayname;
        }

        /// <summary>
        /// 根據顯示名稱排序
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // Culture-sensitive compare of labels, and a null label sorts first. A null argument
            // or one that is not a NameIDItem makes "as" yield null, and reading Displayname then
            // throws NullReferenceException.
            return string.Compare(_displayname, (obj as NameIDItem).Displayname);
        }
    }

    /// <summary>
    /// NameID物件的排序比較物件
    /// </summary>
    public class NameIDItemComparer : IComparer<NameIDItem>
    {
        /// <summary>
        /// 依顯示名稱排序
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(NameIDItem x, NameIDItem y)
        {
            // Same label ordering as CompareTo, for List.Sort and similar. A null x or y throws
            // NullReferenceException.
            return string.Compare(x.Displayname, y.Displayname);
        }
    }
}
