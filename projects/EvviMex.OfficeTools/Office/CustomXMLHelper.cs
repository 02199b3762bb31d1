using Microsoft.Office.Core;

namespace EvviMex.OfficeTools.Office
{
    /// <summary>
    /// Finds custom XML parts of a document.
    /// </summary>
    public class CustomXMLHelper
    {
        /// <summary>
        /// The first part whose root element has the given name (without namespace prefix); null
        /// if there is none.
        /// </summary>
        public CustomXMLPart GetCustomXMLPartByBasename(CustomXMLParts parts, string baseName)
        {
            foreach (CustomXMLPart part in parts)
            {
                if (part.DocumentElement != null && part.DocumentElement.BaseName == baseName)
                    return part;
            }
            return null;
        }
    }
}
