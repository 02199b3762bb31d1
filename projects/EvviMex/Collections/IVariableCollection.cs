using System.Collections;

namespace EvviMex.Collections
{
    /// <summary>
    /// A store of named values (variables).
    /// </summary>
    public interface IVariableCollection : IEnumerable
    {
        bool Contains(string variableName);
        /// <summary>
        /// Whether names that differ only in case are the same variable; VariableCollection fixes
        /// this at construction.
        /// </summary>
        bool IsCaseSensitive { get; }
        object this[string variableName] { get; set; }
        void Add(string variableName, object value);
        bool Remove(string variableName);
        int Count { get; }
        string[] Keys { get; }
        object[] Values { get; }
        void Clear();
        TVariableType GetVariable<TVariableType>(string variableName);
        TVariableType GetVariable<TVariableType>(string variableName, TVariableType defaultValue);
        void SetVariable<TVariableType>(string variableName, TVariableType variableValue);
        IVariableCollection Clone();
        void Merge(IVariableCollection vc);
        void Merge(IVariableCollection vc, string varNamePrefix);
        /// <summary>
        /// In VariableCollection, onlyExisting true overwrites just the names already present, and
        /// Update is this case.
        /// </summary>
        void Merge(IVariableCollection vc, bool onlyExisting);
        void Update(IVariableCollection vc);
        bool HasVariableWithPrefixName(string prefix);
    }
}
