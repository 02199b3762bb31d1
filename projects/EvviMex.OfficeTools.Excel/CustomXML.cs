using System.IO;
using System.Xml.Linq;
using System.Xml.Serialization;
using EvviMex.Collections;
using Microsoft.Office.Core;

namespace EvviMex.OfficeTools.Office
{
    /// <summary>
    /// Keeps variable collections in the custom XML parts of a document, one part per name
    /// (the name is an attribute of the part's root element)
    /// </summary>
    public static class CustomXML
    {
        private const string NameAttribute = "dvName";

        /// <summary>
        /// The variables stored under that name, or null if there is no such part
        /// </summary>
        public static IVariableCollection GetVCFromCustomXMLPart(CustomXMLParts parts, string name)
        {
            CustomXMLPart part = FindPart(parts, name);
            if (part == null)
                return null;
            using (StringReader reader = new StringReader(part.XML))
                return ((VCXmlHelperVars)new XmlSerializer(typeof(VCXmlHelperVars)).Deserialize(reader)).ConvertToVC();
        }

        /// <summary>
        /// Stores the variables under that name, replacing an earlier part of the same name
        /// </summary>
        public static void SaveVCToCustomXMLPart(CustomXMLParts parts, string name, IVariableCollection vc)
        {
            VariableCollection copy = new VariableCollection(vc.IsCaseSensitive, vc.Count);
            copy.Merge(vc);
            XDocument doc;
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(VCXmlHelperVars)).Serialize(writer, new VCXmlHelperVars(copy));
                doc = XDocument.Parse(writer.ToString());
            }
            doc.Root.SetAttributeValue(NameAttribute, name);
            CleanUpCustomXMLParts(parts, name);
            parts.Add(doc.Root.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// Removes the parts stored under that name
        /// </summary>
        /// <returns>Count of removed parts</returns>
        public static int CleanUpCustomXMLParts(CustomXMLParts parts, string name)
        {
            int count = 0;
            for (CustomXMLPart part = FindPart(parts, name); part != null; part = FindPart(parts, name))
            {
                part.Delete();
                count++;
            }
            return count;
        }

        private static CustomXMLPart FindPart(CustomXMLParts parts, string name)
        {
            foreach (CustomXMLPart part in parts)
            {
                if (part.BuiltIn || string.IsNullOrEmpty(part.XML))
                    continue;
                XElement root = XDocument.Parse(part.XML).Root;
                if ((string)root.Attribute(NameAttribute) == name)
                    return part;
            }
            return null;
        }
    }
}
