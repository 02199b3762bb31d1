using System;
using System.Xml.Serialization;
using System.Data.OleDb;
namespace EvviMex.Collections
{
    /// <summary>
    /// Helper class used to serialize/deserialize a VariableCollection.
    /// </summary>
    [Serializable()]
    public class VCXmlHelperVar
    {
        /// <summary>
        /// Written as an attribute on the Variable element, so a null key is simply left out of the
        /// XML.
        /// </summary>
        [XmlAttribute()]
        public string Key;

        /// <summary>
        /// Serialized as an element; deserializing object values depends on which types the
        /// serializer can map.
        /// </summary>
        public object Value;

        /// <summary>
        /// Constructor.
        /// </summary>
        public VCXmlHelperVar()
        {
			
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VCXmlHelperVar(string sKey, object oValue)
        {
            this.Key = sKey;
            this.Value = oValue;
        }
    }
}
