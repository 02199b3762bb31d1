// Stand-in for office.dll (Microsoft.Office.Core): a document's custom properties, held in memory.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The custom properties of a document. Items are found by 1-based index or by name, ignoring
    /// case as Office does.
    /// </summary>
    public class DocumentProperties : IEnumerable
    {
        private readonly List<DocumentProperty> _items = new List<DocumentProperty>();

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// An unknown name or an index out of range throws, as in Office.
        /// </summary>
        public DocumentProperty this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    DocumentProperty found = _items.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (found == null)
                        throw new ArgumentException("Unknown document property: " + name);
                    return found;
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > _items.Count)
                    throw new ArgumentOutOfRangeException(nameof(Index));
                return _items[i - 1];
            }
        }

        /// <summary>
        /// Adds a property; a name that already exists throws.
        /// </summary>
        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value)
        {
            if (_items.Exists(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("Document property exists already: " + Name);
            DocumentProperty property = new DocumentProperty(this, Name, (MsoDocProperties)Type, Value);
            _items.Add(property);
            return property;
        }

        internal void Remove(DocumentProperty property)
        {
            _items.Remove(property);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// One custom property of a document.
    /// </summary>
    public class DocumentProperty
    {
        private readonly DocumentProperties _parent;

        internal DocumentProperty(DocumentProperties parent, string name, MsoDocProperties type, object value)
        {
            _parent = parent;
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }

        public MsoDocProperties Type { get; set; }

        public object Value { get; set; }

        public void Delete()
        {
            _parent.Remove(this);
        }
    }
}
