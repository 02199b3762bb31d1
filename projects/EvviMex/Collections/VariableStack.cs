using EvviMex.Collections;
using System;
using System.Runtime;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace EvviMex.Collections
{
    /// <summary>
    /// A stack of VariableCollection
    /// </summary>
    public class VariableStack : IVariableCollection
    {
        /// <summary>
        /// The working collection; every variable operation below is forwarded to it alone, and the
        /// saved snapshots are never touched by them.
        /// </summary>
        IVariableCollection _currentVariableCollection;
        /// <summary>
        /// Saved snapshots, newest on top; these are clones, not the working collection itself.
        /// </summary>
        Stack<IVariableCollection> _variableCollectionStack = new Stack<IVariableCollection>();
        
        /// <summary>
        /// Instantiate a new instance of the VariableStack.
        /// </summary>
        public VariableStack()
        {
            // Starts with an empty collection and an empty snapshot stack.
            _currentVariableCollection = new VariableCollection();
        }
        /// <summary>
        /// Instantiate a new instance of the VariableStack.
        /// </summary>
        /// <param name="variableCollection">specify the initial version of the stack</param>
        public VariableStack(IVariableCollection variableCollection)
        {
            // The given collection is used directly, not cloned, so later changes through this
            // stack are visible to the caller's reference too.
            _currentVariableCollection = variableCollection;
        }

        /// <summary>
        /// Determine if the VariableCollection contains the specified variable.
        /// </summary>
        /// <param name="variableName">the name of the variable to look for.</param>
        public bool Contains(string variableName)
        {
            return _currentVariableCollection.Contains(variableName);
        }

        /// <summary>
        /// Indicate if the collection is case sensitive or not.
        /// </summary>
        public bool IsCaseSensitive 
        {
            get 
            {
                return _currentVariableCollection.IsCaseSensitive;
            }
        }

        /// <summary>
        /// Get a specific variable accessing its name from the VariableCollection.
        /// </summary>
        /// <param name="variableName">the name of the variable to get.</param>
        public object this[string variableName]
        {
            set { _currentVariableCollection[variableName] = value; }
            get { return _currentVariableCollection[variableName];}
        }

        /// <summary>
        /// Add a variable with the specified name and value.
        /// </summary>
        /// <param name="variableName">the name of the variable to add.</param>
        /// <param name="value">the value of the variable to add.</param>
        public void Add(string variableName, object value)
        {
            _currentVariableCollection.Add(variableName, value);            
        }

        /// <summary>
        /// Remove a variable with the specified name and value.
        /// </summary>
        /// <param name="variableName">the name of the variable to remove.</param>
        /// <returns>true if variable is found and removed, false otherwise.</returns>
        public bool Remove(string variableName)
        {
            return _currentVariableCollection.Remove(variableName);
        }

        /// <summary>
        /// Count the number of variables in the VariableCollection.
        /// </summary>
        public int Count 
        {
            get
            {
                return _currentVariableCollection.Count;
            }
        }

        /// <summary>
        /// Return an array of string containing all variable names in the collection.
        /// </summary>
        public string[] Keys
        {
            get
            {
                return _currentVariableCollection.Keys;
            }
        }

        /// <summary>
        /// Return an array of object containing all values in the collection.
        /// </summary>
        public object[] Values
        {
            get {
                return _currentVariableCollection.Values;
            }
        }
        /// <summary>
        /// Clear the VariableCollection.
        /// </summary>
        public void Clear()
        {
            _currentVariableCollection.Clear();
        }

        /// <summary>
        /// Get a specific variable accessing its name from the VariableCollection.
        /// </summary>
        /// <param name="variableName">the name of the variable to get.</param>
        public TVariableType GetVariable<TVariableType>(string variableName)
        {
            return _currentVariableCollection.GetVariable<TVariableType>(variableName);
        }

        /// <summary>
        /// Get a specific variable accessing its name from the VariableCollection.
        /// </summary>
        /// <param name="variableName">the name of the variable to get.</param>
        public TVariableType GetVariable<TVariableType>(string variableName, TVariableType defaultValue)
        {
            return _currentVariableCollection.GetVariable<TVariableType>(variableName, defaultValue);
        }

        /// <summary>
        /// Set a specific variable in the collection.
        /// </summary>
        /// <param name="variableName">the name of the variable to set.</param>
        /// <param name="variableValue">the value the variable to set.</param>
        public void SetVariable<TVariableType>(string variableName, TVariableType variableValue)
        {
            _currentVariableCollection.SetVariable(variableName, variableValue);
        }
        /// <summary>
        /// Clone the current Variable Collection.
        /// </summary>
        public IVariableCollection Clone()
        {
            // Clones only the working collection; the snapshot stack is not copied.
            return _currentVariableCollection.Clone();
        }

        /// <summary>
        /// Merge two VariableCollection together.
        /// </summary>
        public void Merge(IVariableCollection vc)
        {
            _currentVariableCollection.Merge(vc);
        }

        /// <summary>
        /// Merge two VariableCollection together by providing a prefix name for the variables
        /// that will be merged.
        /// </summary>
        public void Merge(IVariableCollection vc, string varNamePrefix)
        {
            _currentVariableCollection.Merge(vc, varNamePrefix);            
        }

        /// <summary>
        /// Merge two VariableCollection together.  If onleExisting = true, only the variables with the
        /// same variable name across both VariableCollection will be merged.
        /// </summary>
        public void Merge(IVariableCollection vc, bool onlyExisting)
        {
            _currentVariableCollection.Merge(vc, onlyExisting);
        }

        /// <summary>
        /// Update VariableCollection the current VariableCollection with the one provided
        /// as input parameter.
        /// The Update method is different than the Merge because it won't add automatically
        /// the variable that is not existing in the current VariableCollection. It will only
        /// try to update the existing variables.
        /// </summary>
        public void Update(IVariableCollection vc)
        {
            _currentVariableCollection.Update(vc);
        }

        /// <summary>
        /// Forwards to the working collection; snapshots are not searched.
        /// </summary>
        public bool HasVariableWithPrefixName(string prefix)
        {
            return _currentVariableCollection.HasVariableWithPrefixName(prefix);
        }

        /// <summary>
        /// Push a clone of current VariableCollection on the top of the stack.
        /// </summary>
        public void Push()
        {
            // A clone is pushed, so later edits to the working collection leave the snapshot
            // unchanged. For example, with x = 1, Push, then x = 2, a Pop brings x back to 1.
            _variableCollectionStack.Push(_currentVariableCollection.Clone());
        }

        /// <summary>
        /// Remove the VariableCollection at the top of the stack and make it the current VariableCollection.
        /// </summary>
        public void Pop()
        {
            // Replaces the working collection with the saved snapshot and discards all changes
            // made since the matching Push. Throws InvalidOperationException when no snapshot is
            // saved.
            _currentVariableCollection = _variableCollectionStack.Pop();
        }

        /// <summary>
        /// Return the VariableCollection at the top of the current stack.
        /// </summary>
        public IVariableCollection Peek()
        {
            // Returns the saved snapshot itself, not a copy, so edits to it change what a later
            // Pop restores. Throws InvalidOperationException when the stack is empty.
            return _variableCollectionStack.Peek();                        
        }

        /// <summary>
        /// Count the number of VariableCollection in the Stack.
        /// </summary>
        public int CountStackCollections
        {
            // Counts saved snapshots only; the working collection is not included.
            get { return _variableCollectionStack.Count; }
        }

        /// <summary>
        /// Removed all stack items.
        /// </summary>
        public void ClearStack()
        {
            // Drops every saved snapshot but keeps the working collection as it is.
            _variableCollectionStack.Clear();
        }

        /// <summary>
        /// Iterator of the collection of variables.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // Enumerates only the working collection, never the saved snapshots.
            return _currentVariableCollection.GetEnumerator();
        }
    }
}
