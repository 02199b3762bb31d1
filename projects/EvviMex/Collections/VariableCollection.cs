using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace EvviMex.Collections
{
    /// <summary>
    /// A name to value store, case-sensitive or not, that saves to and loads from XML.
    /// </summary>
    public class VariableCollection : IVariableCollection, IEnumerable<KeyValuePair<string, object>>
    {
        private readonly Dictionary<string, object> _variables;
        private readonly bool _isCaseSensitive;

        /// <summary>
        /// Constructor: a case-sensitive collection.
        /// </summary>
        public VariableCollection() : this(true)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VariableCollection(bool caseSensitive) : this(caseSensitive, 0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public VariableCollection(bool caseSensitive, int capacity)
        {
            _isCaseSensitive = caseSensitive;
            _variables = new Dictionary<string, object>(capacity, caseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase);
        }

        public bool Contains(string variableName) => _variables.ContainsKey(variableName);

        public bool IsCaseSensitive => _isCaseSensitive;

        /// <summary>
        /// the value of a variable (null if missing); setting adds or replaces it
        /// </summary>
        public object this[string variableName]
        {
            get { object value; return _variables.TryGetValue(variableName, out value) ? value : null; }
            set { _variables[variableName] = value; }
        }

        public void Add(string variableName, object value) => _variables.Add(variableName, value);

        public bool Remove(string variableName) => _variables.Remove(variableName);

        public int Count => _variables.Count;

        public string[] Keys => _variables.Keys.ToArray();

        public object[] Values => _variables.Values.ToArray();

        public void Clear() => _variables.Clear();

        public TVariableType GetVariable<TVariableType>(string variableName)
        {
            // a missing text reads as "", as in the office property collection
            if (typeof(TVariableType) == typeof(string))
                return GetVariable(variableName, (TVariableType)(object)string.Empty);
            return GetVariable(variableName, default(TVariableType));
        }

        /// <summary>
        /// the variable converted to the type; the default when it is missing or does not convert
        /// </summary>
        public TVariableType GetVariable<TVariableType>(string variableName, TVariableType defaultValue)
        {
            object value;
            if (!_variables.TryGetValue(variableName, out value))
                return defaultValue;
            return DVConvert.ConvertVariable(value, defaultValue);
        }

        public void SetVariable<TVariableType>(string variableName, TVariableType variableValue)
        {
            _variables[variableName] = variableValue;
        }

        public IVariableCollection Clone()
        {
            VariableCollection copy = new VariableCollection(_isCaseSensitive, _variables.Count);
            foreach (KeyValuePair<string, object> kv in _variables)
                copy._variables[kv.Key] = kv.Value;
            return copy;
        }

        /// <summary>
        /// copies all variables of vc into this collection, replacing equally named ones
        /// </summary>
        public void Merge(IVariableCollection vc)
        {
            Merge(vc, false);
        }

        /// <summary>
        /// copies the variables of vc whose names begin with the prefix (all when it is empty)
        /// </summary>
        public void Merge(IVariableCollection vc, string varNamePrefix)
        {
            foreach (KeyValuePair<string, object> item in vc)
            {
                if (string.IsNullOrEmpty(varNamePrefix) || item.Key.StartsWith(varNamePrefix, StringComparison.CurrentCultureIgnoreCase))
                    this[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// copies the variables of vc; with onlyExisting only those this collection holds already
        /// </summary>
        public void Merge(IVariableCollection vc, bool onlyExisting)
        {
            foreach (KeyValuePair<string, object> item in vc)
            {
                if (!onlyExisting || this.Contains(item.Key))
                    this[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// overwrites the variables that both collections hold with the values of vc
        /// </summary>
        public void Update(IVariableCollection vc)
        {
            Merge(vc, true);
        }

        public bool HasVariableWithPrefixName(string prefix)
        {
            StringComparison comparison = _isCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return _variables.Keys.Any(k => k.StartsWith(prefix, comparison));
        }

        /// <summary>
        /// loads the variables of an XML file written by SaveToXML into this collection
        /// </summary>
        /// <param name="overwrite">true: loaded values replace equally named ones; false: only missing ones are added</param>
        public void LoadFromXML(string fileName, bool overwrite = true)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(VCXmlHelperVars));
            using (StreamReader reader = new StreamReader(fileName))
            {
                foreach (KeyValuePair<string, object> item in ((VCXmlHelperVars)serializer.Deserialize(reader)).ConvertToVC())
                {
                    if (overwrite || !this.Contains(item.Key))
                        this[item.Key] = item.Value;
                }
            }
        }

        /// <summary>
        /// saves the variables to an XML file
        /// </summary>
        /// <param name="overwrite">false: an existing file is kept and false returned</param>
        public bool SaveToXML(string fileName, bool overwrite = true)
        {
            if (!overwrite && File.Exists(fileName))
                return false;
            XmlSerializer serializer = new XmlSerializer(typeof(VCXmlHelperVars));
            using (StreamWriter writer = new StreamWriter(fileName))
            {
                serializer.Serialize(writer, new VCXmlHelperVars(this));
            }
            return true;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _variables.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _variables.GetEnumerator();
    }
}
