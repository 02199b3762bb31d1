// Stand-in for office.dll (Microsoft.Office.Core): a document's custom XML parts, held as XML documents in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Microsoft.Office.Interop.Word")]

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The custom XML parts of a document. Items are found by 1-based index or by part id.
    /// </summary>
    public class CustomXMLParts : IEnumerable
    {
        private readonly List<CustomXMLPart> _items = new List<CustomXMLPart>();

        public int Count
        {
            get { return _items.Count; }
        }

        public CustomXMLPart this[object Index]
        {
            get
            {
                if (Index is string id)
                    return SelectByID(id);
                return _items[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>
        /// Adds a part holding the given XML; an empty string gives an empty part to load later.
        /// </summary>
        public CustomXMLPart Add(string XML = "", object SchemaCollection = null)
        {
            CustomXMLPart part = new CustomXMLPart(this);
            if (!string.IsNullOrEmpty(XML))
                part.LoadXML(XML);
            _items.Add(part);
            return part;
        }

        public CustomXMLPart SelectByID(string Id)
        {
            return _items.Find(p => p.Id == Id);
        }

        public CustomXMLParts SelectByNamespace(string NamespaceURI)
        {
            CustomXMLParts result = new CustomXMLParts();
            result._items.AddRange(_items.FindAll(p => p.NamespaceURI == NamespaceURI));
            return result;
        }

        internal void Remove(CustomXMLPart part)
        {
            _items.Remove(part);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }
    }

    public class CustomXMLPart
    {
        private readonly CustomXMLParts _parent;
        private readonly XmlDocument _document = new XmlDocument();

        internal CustomXMLPart(CustomXMLParts parent)
        {
            _parent = parent;
            _document.NodeChanged += (s, e) => Changed?.Invoke();
            _document.NodeInserted += (s, e) => Changed?.Invoke();
            _document.NodeRemoved += (s, e) => Changed?.Invoke();
        }

        /// <summary>
        /// Raised when the part's XML changes, so that content controls mapped to it show the new value.
        /// </summary>
        internal event Action Changed;

        public string Id { get; } = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";

        /// <summary>
        /// Always false in this stub. In Office, the standard parts a document carries itself
        /// report true.
        /// </summary>
        public bool BuiltIn
        {
            get { return false; }
        }

        public string XML
        {
            get { return _document.OuterXml; }
        }

        public string NamespaceURI
        {
            get { return _document.DocumentElement?.NamespaceURI ?? string.Empty; }
        }

        public CustomXMLNode DocumentElement
        {
            get { return CustomXMLNode.Wrap(_document.DocumentElement); }
        }

        public bool LoadXML(string XML)
        {
            _document.LoadXml(XML);
            return true;
        }

        public CustomXMLNode SelectSingleNode(string XPath)
        {
            return CustomXMLNode.Wrap(_document.SelectSingleNode(XPath));
        }

        public CustomXMLNodes SelectNodes(string XPath)
        {
            return new CustomXMLNodes(_document.SelectNodes(XPath));
        }

        public void Delete()
        {
            _parent.Remove(this);
        }
    }

    public class CustomXMLNode
    {
        private readonly XmlNode _node;

        private CustomXMLNode(XmlNode node)
        {
            _node = node;
        }

        internal static CustomXMLNode Wrap(XmlNode node)
        {
            return node == null ? null : new CustomXMLNode(node);
        }

        public string BaseName
        {
            get { return _node.LocalName; }
        }

        public string Text
        {
            get { return _node.InnerText; }
            set { _node.InnerText = value; }
        }

        public string XML
        {
            get { return _node.OuterXml; }
        }

        public CustomXMLNodes ChildNodes
        {
            get { return new CustomXMLNodes(_node.ChildNodes); }
        }

        public CustomXMLNode SelectSingleNode(string XPath)
        {
            return Wrap(_node.SelectSingleNode(XPath));
        }
    }

    /// <summary>
    /// A list of nodes, 1-based.
    /// </summary>
    public class CustomXMLNodes : IEnumerable
    {
        private readonly List<CustomXMLNode> _items = new List<CustomXMLNode>();

        internal CustomXMLNodes(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
                _items.Add(CustomXMLNode.Wrap(node));
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public CustomXMLNode this[int Index]
        {
            get { return _items[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
