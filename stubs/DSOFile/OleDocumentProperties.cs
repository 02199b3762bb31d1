// Stand-in for DSOFile: reads and writes the custom properties of closed Office Open XML files
// (.docx/.xlsx/.pptx and their macro and template kinds) with DocumentFormat.OpenXml.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;

namespace DSOFile
{
    public enum dsoFileOpenOptions { dsoOptionDefault = 0, dsoOptionDontAutoCreate = 1, dsoOptionUseMBCStringsForNewSets = 2, dsoOptionOpenReadOnlyIfNoWriteAccess = 4 }

    /// <summary>
    /// The properties of one file: Open reads its custom properties into memory, Save writes them
    /// back and Close forgets them. A file that cannot be read throws a COMException, as DSOFile
    /// does.
    /// </summary>
    public class OleDocumentPropertiesClass
    {
        /// <summary>The format id Office gives every custom property.</summary>
        private const string CustomPropertyFormatId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";

        private string _fileName;

        public CustomProperties CustomProperties { get; private set; }

        public bool IsReadOnly { get; private set; }

        public void Open(string sfilename, bool ReadOnly = false, dsoFileOpenOptions Options = dsoFileOpenOptions.dsoOptionDefault)
        {
            try
            {
                // Here Options only decides whether a file without write access opens read-only.
                // dsoOptionDontAutoCreate and dsoOptionUseMBCStringsForNewSets are ignored, and
                // Save adds a custom properties part to a file that has none.
                IsReadOnly = ReadOnly || !CanWrite(sfilename, Options);
                List<CustomProperty> items = new List<CustomProperty>();
                using (OpenXmlPackage package = OpenPackage(sfilename, false))
                {
                    CustomFilePropertiesPart part = package.GetPartsOfType<CustomFilePropertiesPart>().FirstOrDefault();
                    if (part != null && part.Properties != null)
                    {
                        foreach (CustomDocumentProperty property in part.Properties.Elements<CustomDocumentProperty>())
                            items.Add(new CustomProperty(property.Name, ReadValue(property)));
                    }
                }
                CustomProperties = new CustomProperties(items);
                _fileName = sfilename;
            }
            catch (Exception ex) when (!(ex is COMException))
            {
                throw new COMException(ex.Message, ex);
            }
        }

        public void Save()
        {
            if (_fileName == null || IsReadOnly)
                throw new COMException("The document is not open for writing.");
            using (OpenXmlPackage package = OpenPackage(_fileName, true))
            {
                CustomFilePropertiesPart part = package.GetPartsOfType<CustomFilePropertiesPart>().FirstOrDefault() ?? package.AddNewPart<CustomFilePropertiesPart>();
                Properties properties = new Properties();
                int pid = 2;
                foreach (CustomProperty item in CustomProperties)
                {
                    CustomDocumentProperty property = new CustomDocumentProperty { FormatId = CustomPropertyFormatId, PropertyId = pid++, Name = item.Name };
                    property.AppendChild(WriteValue(item.Value));
                    properties.AppendChild(property);
                }
                part.Properties = properties;
            }
        }

        /// <summary>
        /// Saves first when asked to; closing a file that is not open does nothing.
        /// </summary>
        public void Close(bool SaveBeforeClose = false)
        {
            if (_fileName != null && SaveBeforeClose)
                Save();
            _fileName = null;
            CustomProperties = null;
        }

        private static bool CanWrite(string fileName, dsoFileOpenOptions options)
        {
            try
            {
                using (File.Open(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
                    return true;
            }
            catch (UnauthorizedAccessException) when ((options & dsoFileOpenOptions.dsoOptionOpenReadOnlyIfNoWriteAccess) != 0)
            {
                return false;
            }
        }

        private static OpenXmlPackage OpenPackage(string fileName, bool editable)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".docx":
                case ".docm":
                case ".dotx":
                case ".dotm":
                    return WordprocessingDocument.Open(fileName, editable);
                case ".xlsx":
                case ".xlsm":
                case ".xltx":
                case ".xltm":
                    return SpreadsheetDocument.Open(fileName, editable);
                case ".pptx":
                case ".pptm":
                case ".potx":
                case ".potm":
                    return PresentationDocument.Open(fileName, editable);
                // Any other extension throws here, unlike DSOFile, which also reads the property
                // sets of OLE compound files such as .doc and .xls.
                default:
                    throw new COMException("Not an Office Open XML file: " + fileName);
            }
        }

        private static object ReadValue(CustomDocumentProperty property)
        {
            if (property.VTBool != null)
                return bool.Parse(property.VTBool.Text);
            if (property.VTInt32 != null)
                return int.Parse(property.VTInt32.Text, CultureInfo.InvariantCulture);
            if (property.VTDouble != null)
                return double.Parse(property.VTDouble.Text, CultureInfo.InvariantCulture);
            if (property.VTFileTime != null)
                return DateTime.Parse(property.VTFileTime.Text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToLocalTime();
            return property.InnerText;
        }

        private static DocumentFormat.OpenXml.OpenXmlElement WriteValue(object value)
        {
            switch (value)
            {
                case bool b:
                    return new VTBool(b ? "true" : "false");
                case int _:
                case short _:
                case byte _:
                    return new VTInt32(Convert.ToInt32(value).ToString(CultureInfo.InvariantCulture));
                case double _:
                case float _:
                case decimal _:
                case long _:
                    return new VTDouble(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
                case DateTime d:
                    return new VTFileTime(d.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
                default:
                    return new VTLPWSTR(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>
    /// The custom properties of the open file, found by 0-based index or by name.
    /// </summary>
    public class CustomProperties : IEnumerable
    {
        private readonly List<CustomProperty> _items;

        internal CustomProperties(List<CustomProperty> items)
        {
            _items = items;
            foreach (CustomProperty item in items)
                item.Parent = this;
        }

        public int Count
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// An unknown name or index throws.
        /// </summary>
        public CustomProperty this[object Index]
        {
            get
            {
                if (Index is string name)
                    return _items.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)) ?? throw new COMException("Unknown custom property: " + name);
                return _items[Convert.ToInt32(Index)];
            }
        }

        /// <summary>
        /// Adds a property; a name that already exists throws.
        /// </summary>
        public CustomProperty Add(string sPropName, ref object Value)
        {
            if (_items.Exists(p => string.Equals(p.Name, sPropName, StringComparison.OrdinalIgnoreCase)))
                throw new COMException("Custom property exists already: " + sPropName);
            CustomProperty property = new CustomProperty(sPropName, Value) { Parent = this };
            _items.Add(property);
            return property;
        }

        internal void Remove(CustomProperty property)
        {
            _items.Remove(property);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }
    }

    public class CustomProperty
    {
        internal CustomProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        internal CustomProperties Parent { get; set; }

        public string Name { get; }

        public object Value { get; set; }

        public void Remove()
        {
            Parent.Remove(this);
        }
    }
}
