using System;
using System.Xml.Serialization;
using System.Data.OleDb;
using System.Linq;
using System.Collections.Generic;
using EvviMex.Collections;
namespace EvviMex.Collections
{
    /// <summary>
    /// Helper class used to serialize/deserialize a VariableCollection.
    /// The helper class contain a collection of type VCXmlHelperVar that
    /// allows to serialize/deserialize each variables of the VariableCollection.
    /// </summary>
    [Serializable()]
    [XmlRoot("VariableCollection")]
    public class VCXmlHelperVars
    {
        /// <summary>
        /// Defaults to true, so XML without this attribute rebuilds a case-sensitive collection.
        /// </summary>
        [XmlAttribute()]
        public bool IsCaseSensitive = true;

        /// <summary>
        /// Each entry is written as a Variable element inside a Variables wrapper element.
        /// </summary>
        [XmlArrayItem(ElementName="Variable")]
        public List<VCXmlHelperVar> Variables = new List<VCXmlHelperVar>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public VCXmlHelperVars()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VCXmlHelperVars(VariableCollection vc)
        {
            this.IsCaseSensitive = vc.IsCaseSensitive;
            // Presizing to the collection count avoids list regrowth while copying.
            this.Variables.Capacity = vc.Count;
            // Entries are copied in the order the collection enumerates them; keys and values are
            // taken as-is.
            foreach(KeyValuePair<string, object> kv in vc)
            {
                this.Variables.Add(new VCXmlHelperVar(kv.Key, kv.Value));
            }
        }

        /// <summary>
        /// Convert the current instance into a VariableCollection.
        /// </summary>
        public VariableCollection ConvertToVC()
        {
            // Case sensitivity is set before any variable is added, so key matching during
            // SetVariable follows the saved setting.
            VariableCollection vc = 
                new VariableCollection(
                    this.IsCaseSensitive, this.Variables.Count
                    );
            // Entries are applied in document order through SetVariable, so the outcome for
            // duplicate keys in the XML depends on how SetVariable handles an existing name.
            for(int i = 0; i < this.Variables.Count; i++)
            {
                vc.SetVariable(
                    this.Variables[i].Key,
                    this.Variables[i].Value
                    );
            }
            return vc;
        }
    }
}
