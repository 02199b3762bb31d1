/*
 * Presents the custom document properties of a late-bound Office document as a name/value variable
 * collection. Every document access goes through reflection calls on the CustomDocumentProperties
 * collection and its items (Count, Item, Name, Value, Type, Add, Delete). The low-level members
 * (ContainsProperty, GetProperty, SetProperty, DeleteProperty, GetOfficeProperty, CountProperties)
 * work on single properties. The variable-level members (GetVariable, SetVariable, Add, Remove,
 * Contains, Count, Keys, Values, Clone) build on them and branch on the _mode field. In Simple and
 * Extended mode a long string is stored as numbered parts named base + separator + 1..n, with an
 * empty separator in Simple and "_##@@!" in Extended, and reads join the parts again. The mode
 * itself lives in the document as the property DVOfficePropertyCollectionMode, so Document must be
 * set before any other member is used.
 */
using EvviMex;
using EvviMex.Collections;
using Microsoft.Office.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace EvviMex.OfficeTools.Office
{
    /// <summary>
    /// this class represents a  custom documents properties (dso) as variable collection)
    /// </summary>
    public class OfficePropertiesCollection : IVariableCollection
    {

        #region private vars

        /// <summary>
        /// contains the office document object
        /// </summary>
        private object _Document;

        /// <summary>
        /// stores the kind of multiline support
        /// </summary>
        private OfficePropertiesCollectionMode _mode;

        #endregion

        #region constructors

        /// <summary>
        /// empty constructor, sets the document afterwards by using the document property;
        /// </summary>
        public OfficePropertiesCollection()
        {

        }

        /// <summary>
        /// creates a new instance based on the office document.
        /// </summary>
        /// <param name="document">office document object (lateBinding)</param>
        public OfficePropertiesCollection(object document)
        {
            //set document
            this.Document = document;
            
        }

        #endregion

        #region properties
        /// <summary>
        /// sets or gets the mode as enum
        /// </summary>
        public OfficePropertiesCollectionMode Mode
        {
            // Writing the mode also persists it as an int document property, so a later instance
            // opened on the same document reads it back in the Document setter. Document must
            // already be set, because SetProperty fetches the property collection from it. The
            // stored mode property is an ordinary custom property, so it is counted by
            // CountProperties and listed by Keys like any other.
            set
            {
                _mode = value;
                this.SetProperty("DVOfficePropertyCollectionMode", (int)_mode);
            }
            get { return _mode; }
        }

        /// <summary>
        /// sets or gets the officedocument object
        /// </summary>
        public object Document
        {
            // Assigning a document reloads the mode from that document. A missing or unconvertible
            // mode property makes GetProperty return the default 0, so the mode becomes the enum
            // value 0. Without this step the field would keep the mode of a previously assigned
            // document.
            set { _Document = value;
            _mode = (OfficePropertiesCollectionMode)this.GetProperty<int>("DVOfficePropertyCollectionMode", 0);
            }
            get { return _Document; }
        }
        #endregion

        #region publicmethods
        /// <summary>
        /// Fetches CustomDocumentProperties by a late-bound property get on every call, with no
        /// caching, so each member works on the document's current state. A null document fails
        /// here with a NullReferenceException from GetType.
        /// </summary>
        private object getOfficePropertiesCollection(object officeDoc)
        {
            return officeDoc.GetType().InvokeMember("CustomDocumentProperties", System.Reflection.BindingFlags.GetProperty, null, officeDoc, null);

        }


        #region Interface IVariableCollection

        /// <summary>
        /// deletes all the custom properties
        /// </summary>
        public void Clear()
        {
            // DeleteAllProperties also removes the stored mode property. The mode is therefore
            // written back afterwards, except in Undefined mode, so that reopening the document
            // still yields the same mode.
            this.DeleteAllProperties();
            if (_mode != OfficePropertiesCollectionMode.Undefined)
                this.SetProperty("DVOfficePropertyCollectionMode", (int)_mode); 
        }

        /// <summary>
        /// returns a copy as variablecollection
        /// </summary>
        /// <returns></returns>
        public IVariableCollection Clone()
        {
            // Builds a variable-level copy by walking the raw properties from 1 to
            // CountProperties, because the COM collection is 1-based. In Simple and Extended mode,
            // numbered parts are turned back into one joined entry under the base name. In every
            // other mode the copy holds exactly one entry per raw property.
            OfficeProperty property;
            int count = this.CountProperties;
            string lastVarName = "";
            IVariableCollection copy = new VariableCollection(false, count);

            //case-insensitive is suposed
            if (_mode == OfficePropertiesCollectionMode.Simple || _mode == OfficePropertiesCollectionMode.Extended)
            {
               
                for (int i = 1; i <= count; i++)
                {
                    property = this.GetOfficeProperty(i);

                    // In Simple or Extended mode a numbered part whose first part exists is folded
                    // back into its base name and the joined value is read; a variable with several
                    // parts is read again for each part and written to the same key, so it appears
                    // once in the copy.
                    if (this.IsMultiPartVariable(property.Name) && this.ContainsProperty(GetOriginalVariableName(property.Name) + (_mode == OfficePropertiesCollectionMode.Extended ? "_##@@!" : "") + "1"))
                    {
                        lastVarName = GetOriginalVariableName(property.Name);
                        copy[lastVarName] = this.GetVariable<object>(lastVarName);
                    }
                    else
                        copy[property.Name] = property.Value;

                }
            }
            else
            {
                // In the transparent and undefined modes no joining is done, so the stored mode
                // property and every other property appear under their own names.
                for (int i = 1; i <= count; i++)
                {
                    property = this.GetOfficeProperty(i);
                    copy[property.Name] = property.Value;
                }
            }
            


            return copy;
        }

        /// <summary>
        /// Gives a raw copy in any mode: every property appears under its stored name, numbered
        /// parts stay separate, and header values are copied as stored, unlike Clone.
        /// </summary>
        public IVariableCollection CloneProperties()
        {
       
            OfficeProperty property;
            int count = this.CountProperties;
            IVariableCollection copy = new VariableCollection(false, count);

            for (int i = 1; i <= count; i++)
            {
                property = this.GetOfficeProperty(i);
                copy[property.Name] = property.Value;
            }

            return copy;
        }

        /// <summary>
        /// merges all values in the parameter collection into this collection
        /// overwrites existing equaly named variables
        /// </summary>
        /// <param name="vc"></param>
        public void Merge(IVariableCollection vc)
        {
            // SetProperty raises InvalidOperationException when it cannot add a property. In that
            // case the whole merge is run again from vc.Clone(), so entries already written before
            // the failure are written a second time.
            try
            {
                this.MergeCollection(vc);
            }
            catch (InvalidOperationException)
            {
                //clone to work descolidated
                this.MergeCollection(vc.Clone());
            }

        }

        /// <summary>
        /// merges al lvariables beginning with a prefix
        /// </summary>
        /// <param name="vc"></param>
        /// <param name="varNamePrefix"></param>
        public void Merge(IVariableCollection vc, string varNamePrefix)
        {

            // Writes go through SetVariable, so strings are split or length-checked according to
            // the mode. A null or empty prefix copies every entry. Otherwise keys are matched with
            // StartsWith under the current culture, ignoring case; for example, the prefix "cust"
            // matches "Customer".
            if (string.IsNullOrEmpty(varNamePrefix))
            {
                foreach (KeyValuePair<string, object> item in vc)
                {
                    this.SetVariable(item.Key, item.Value);
                }

            }
            else
            {
                foreach (KeyValuePair<string, object> item in vc)
                {
                    if(item.Key.StartsWith(varNamePrefix, StringComparison.CurrentCultureIgnoreCase) )
                    this.SetVariable(item.Key, item.Value);
                }
            }





        }

        /// <summary>
        /// Merges all the specified variable names from the input IVariableCollection into the current IVariableCollection.
        /// </summary>
        /// <param name="vc">The IVariableCollection to merge into the current IVariableCollection.</param>
        /// <param name="onlyExisting">A boolean value indicating whether to only merge existing variable names or add new ones.</param>
        /// <returns>void</returns> 
        public void Merge(IVariableCollection vc, bool onlyExisting)
        {
            // Existence is tested with the mode-aware Contains, but the value is written with the
            // string indexer, which calls SetProperty on the single property named by the key. The
            // value is not split, and properties stored under numbered part names are not touched.
            foreach (KeyValuePair<string, object> item in vc)
            {
                if (onlyExisting)
                {
                    if (this.Contains(item.Key))
                    {
                        this[item.Key] = item.Value;
                    }
                }
                else
                {
                    this[item.Key] = item.Value;
                }
            }
        }

        /// <summary>
        /// merges all values in the parameter collection into this collection
        /// </summary>
        /// <param name="vc"></param>
        private void MergeCollection(IVariableCollection vc)
        {
            foreach (KeyValuePair<string, object> item in vc)
            {
                // A null value is stored directly as an empty string through SetProperty rather
                // than through SetVariable. Every other value goes through SetVariable and its
                // mode rules.
                if (item.Value == null)
                {
                    this.SetProperty(item.Key, string.Empty);
                }
                else
                    this.SetVariable(item.Key, item.Value);

            }

        }

        /// <summary>
        /// overwrites existing equaly named variables
        /// </summary>
        /// <param name="vc"></param>
        public void Update(IVariableCollection vc)
        {
            // Only names present in both collections are written, and each write goes through
            // SetVariable. The loop runs over whichever side is smaller so that fewer lookups are
            // needed. For example, 3 raw properties against 10 entries in vc means walking
            // this.Keys and making 3 lookups in vc. The comparison uses the raw CountProperties,
            // not the variable Count.
            int ccV1 = this.CountProperties;
            int ccV2 = vc.Count;

            if (ccV1 < ccV2)
            {
                // Keys returns a freshly built array, so SetVariable adding or deleting parts
                // inside the loop does not disturb the iteration.
                foreach (var key in this.Keys)
                {
                    if (vc.Contains(key))
                    {
                        this.SetVariable(key, vc[key]);
                    }

                }
            }
            else
            {

                foreach (var key in vc.Keys)
                {
                    if (this.Contains(key))
                    {
                        this.SetVariable(key, vc[key]);
                    }

                }
            }

        }

        /// <summary>
        /// returns true if a variable exists
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        public bool Contains(string variableName)
        {
            //is there a single variable?
            if (this.ContainsProperty(variableName))
            {
                // An exact property name wins in every mode.
                return true;
            }
            else
            {
                // Without an exact match, Simple and Extended mode look for part 1 of a split
                // variable. For example, in Extended mode "Addr" is reported as present when only
                // "Addr_##@@!1" exists. The other modes accept only the exact name.
                if (this._mode == OfficePropertiesCollectionMode.Simple)
                    return this.ContainsProperty(variableName + "1");
                else if (_mode == OfficePropertiesCollectionMode.Extended)
                    return this.ContainsProperty(variableName + "_##@@!" + "1");
            }

            return false;
        }



        /// <summary>
        /// returns false because officeproperties are not casesensitive
        /// </summary>
        public bool IsCaseSensitive
        {
            get { return false; }
        }
        /// <summary>
        /// count of all variables
        /// </summary>
        public int Count
        {
            // In Simple and Extended mode this counts variables rather than properties. It skips
            // string properties whose value starts with "$!MULTILINEFIELD@#" and every name that
            // isMultiLineProperty treats as a later part. For example, in Simple mode the
            // properties Name, Addr (marker value), Addr1 and Addr2 count as 2: Name and Addr1.
            // The other modes return the raw property count.
            get
            {
                int cc = 0;
                string docPropertyName = "";

                if (_mode == OfficePropertiesCollectionMode.Simple || _mode == OfficePropertiesCollectionMode.Extended)
                {
                    //by using INvoke members only the variable value is loaded
                    object docPropsCollection = getOfficePropertiesCollection(_Document);
                    Type docPropsType = docPropsCollection.GetType();

                    int count = (int)docPropsType.InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, docPropsCollection, null);

                    MsoDocProperties docPropType;

                    for (int i = 1; i <= count; i++)
                    {
                        object docProp = docPropsType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, docPropsCollection, new object[] { i });
                        Type docPropTypes = docProp.GetType();
                        string s = docPropTypes.InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, docProp, null).ToString();
                        docPropType = (MsoDocProperties)docPropTypes.InvokeMember("Type", System.Reflection.BindingFlags.GetProperty, null, docProp, null);

                        // Despite its name, docPropertyName receives the property's value; the
                        // property's name is held in s. The value is needed for the marker test on
                        // string properties.
                        docPropertyName = docPropTypes.InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, docProp, null).ToString();

                        if (docPropType == MsoDocProperties.msoPropertyTypeString)
                        {
                            //only singleline properties are counted
                            if (!docPropertyName.StartsWith("$!MULTILINEFIELD@#") && !this.isMultiLineProperty(s))
                                cc++;
                        }
                        else if (!this.isMultiLineProperty(s))
                            cc++;

                    }
                }
                else
                    return this.CountProperties;
                return cc;
            }
        }

        /// <summary>
        /// deletes all the varibles depending on the mode
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        public bool Remove(string variableName)
        {
            // Removes a variable together with every property it is stored in. The transparent
            // modes delete only the exact name. In Simple and Extended mode there are two cases:
            // an exact name whose value starts with the marker loses its header and its numbered
            // parts, while a name that exists only as parts loses parts 1, 2, ... The result is
            // the return value of the last delete.
            string seperator = "";

            switch (this._mode)
            {
                case OfficePropertiesCollectionMode.Undefined:
                case OfficePropertiesCollectionMode.Transparent:
                case OfficePropertiesCollectionMode.TransparentWithLenghCheck:
                    return this.DeleteProperty(variableName);

                case OfficePropertiesCollectionMode.Simple:
                case OfficePropertiesCollectionMode.Extended:
                    if (this._mode == OfficePropertiesCollectionMode.Extended)
                        seperator = "_##@@!";

                    if (this.ContainsProperty(variableName))
                    {

                        if (this.GetProperty(variableName, "").StartsWith("$!MULTILINEFIELD@#"))
                        {
                            bool ret = this.DeleteProperty(variableName);
                            int i = 1;

                            // Part numbers are tried upwards from 1 and the loop stops at the
                            // first missing one. For example, in Extended mode, removing "Addr"
                            // deletes Addr, Addr_##@@!1 and Addr_##@@!2, and stops because
                            // Addr_##@@!3 is absent.
                            while (this.ContainsProperty(variableName + seperator + i.ToString()))
                            {
                                ret = this.DeleteProperty(variableName + seperator + i.ToString());
                                i++;
                            }
                            return ret;

                        }
                        else
                            return this.DeleteProperty(variableName);

                    }
                    else
                    {
                        if (this.ContainsProperty(variableName + seperator + "1"))
                        {
                            bool ret = this.DeleteProperty(variableName + seperator + "1");
                            int i = 2;

                            while (this.ContainsProperty(variableName + seperator + i.ToString()))
                            {
                                ret = this.DeleteProperty(variableName + seperator + i.ToString());
                                i++;
                            }
                            return ret;

                        }
                        else
                            return false;
                    }

                // Enum values not listed above remove nothing and report false.
                default:
                    return false;

            }


        }

        /// <summary>
        /// deletes items in the collection based on a serachstring
        /// </summary>
        /// <param name="variableNameFilter"></param>
        /// <param name="casesensitive"></param>
        /// <returns>returns count of deleted variables</returns>
        public int RemoveEx(string variableNameFilter, bool casesensitive = true)
        {
            // The key list is taken once before any deletion, so removals do not affect the loop.
            // In Simple and Extended mode these are variable names, so each match is removed with
            // all its parts by Remove. The returned count is the number of matching keys, whether
            // or not Remove reported success.
            int cc = 0;

            var keys = this.Keys;

            foreach (var key in keys)
            {
                if (StringTools.MatchSearchStringEx(key,variableNameFilter,casesensitive))
                {
                    this.Remove(key);
                    cc++;
                }
            }


            return cc;
        }



        /// <summary>
        /// Outside Simple and Extended mode this always returns false. In Simple mode any name
        /// whose last character is a digit counts as a part. In Extended mode the result of
        /// StringTools.RemoveNumbersRight must also end with "_##@@!". An empty name throws
        /// IndexOutOfRangeException, because the last character is read without a length check.
        /// </summary>
        public bool IsMultiPartVariable(string variableName)
        {
            //variable with numbers at the end and no number inside
            if (_mode == OfficePropertiesCollectionMode.Simple || _mode == OfficePropertiesCollectionMode.Extended)
            {
                if (Char.IsDigit(variableName[variableName.Length - 1]))
                {
                    if (_mode == OfficePropertiesCollectionMode.Simple)
                        return true;
                    else if (_mode == OfficePropertiesCollectionMode.Extended)
                    {
                        if (StringTools.Right(StringTools.RemoveNumbersRight(variableName), "_##@@!".Length) == "_##@@!")
                            return true;
                        else
                            return false;
                    }
                    else
                        return false;

                }
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Takes the result of StringTools.RemoveNumbersRight and, in Extended mode, also cuts the
        /// six characters of "_##@@!" off its end. Callers pass only names already accepted by
        /// IsMultiPartVariable or isFirstMultiLineProperty; a shorter name would make Substring
        /// throw.
        /// </summary>
        private string GetOriginalVariableName(string MultiPartKeyname)
        {
            string varname = StringTools.RemoveNumbersRight(MultiPartKeyname);

            //remove ending
            if (_mode == OfficePropertiesCollectionMode.Extended)
                varname = varname.Substring(0, varname.Length - "_##@@!".Length);

            return varname;
        }

        #endregion

        #region Interface IVariableCollection Methods
        /// <summary>
        /// returns null if variable does not exsist
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        public TVariableType GetVariable<TVariableType>(string variableName)
        {

            // For strings the default is the empty string, obtained through Convert.ChangeType
            // from string to string. For other types it is default(TVariableType), which is null
            // for reference types and 0 for numbers.
            if (typeof(TVariableType) == typeof(string))
                return this.GetVariable<TVariableType>(variableName, (TVariableType)Convert.ChangeType(string.Empty, typeof(TVariableType)));
            else
                return this.GetVariable<TVariableType>(variableName, default(TVariableType));
        }

        /// <summary>
        /// returns default value if variable does not exsist
        /// </summary>
        /// <param name="variableName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public TVariableType GetVariable<TVariableType>(string variableName, TVariableType defaultValue)
        {
            // Only string and object targets follow the mode rules; every other type reads the
            // single property with conversion through GetProperty. In Simple and Extended mode
            // three cases apply. An existing base property without the marker is returned as it
            // is. A base property with the marker is followed by its parts joined from 1 up to the
            // first gap. Parts alone, with no base property, are joined the same way. For example,
            // Addr with the marker value plus Addr1 = "abc" and Addr2 = "def" yields "abcdef".
            int i;
            string seperator = "", varValue= "";
            
            //get the non numeric variable begining of the word

            if (typeof(TVariableType) == typeof(string) || typeof(TVariableType) == typeof(object))
            {
                switch (_mode)
                {

                    case OfficePropertiesCollectionMode.Undefined:
                    case OfficePropertiesCollectionMode.Transparent:
                    case OfficePropertiesCollectionMode.TransparentWithLenghCheck:
                        return this.GetProperty<TVariableType>(variableName, defaultValue);

                    case OfficePropertiesCollectionMode.Simple:
                    case OfficePropertiesCollectionMode.Extended:


                        i = 1;
                        if (_mode == OfficePropertiesCollectionMode.Extended)
                            seperator = "_##@@!";

                        //is there a single variable?
                        if (this.ContainsProperty(variableName))
                        {
                            // GetProperty converts a non-string value with Convert.ChangeType, so
                            // a stored number 5 comes back as the string "5", even when the target
                            // type is object.
                            varValue = this.GetProperty<string>(variableName, "");

                            if (!varValue.StartsWith("$!MULTILINEFIELD@#"))
                            {
                                return (TVariableType)(object)varValue;
                            }
                            // The header holds only the marker, so it is cleared before the parts
                            // are appended; otherwise the marker would appear at the start of the
                            // joined text.
                            varValue = "";
                            //get the numeric indexed multiline variables until a none numberic propertyname is hit
                            while (this.ContainsProperty(variableName + seperator + i.ToString()))
                            {
                                varValue += this.GetProperty<string>(variableName + seperator + i.ToString(), "");
                                i++;
                            }

                            return (TVariableType)(object)varValue;

                        }
                        else
                        {
                            // With no base property, the first part is probed so that a missing
                            // variable falls through to defaultValue and is not returned as an
                            // empty joined string.
                            if (this.ContainsProperty(variableName + seperator + i.ToString()))
                            {
                                while (this.ContainsProperty(variableName + seperator + i.ToString()))
                                {
                                    varValue += this.GetProperty<string>(variableName + seperator + i.ToString(), "");
                                    i++;
                                }
                                return (TVariableType)(object)varValue;

                            }
                            else
                                return defaultValue;

                        }



                    // Enum values not listed above return the caller's default without touching
                    // the document.
                    default:

                        return defaultValue;
                }
            }
            else
                return this.GetProperty<TVariableType>(variableName, defaultValue);

        }

        /// <summary>
        /// sets a variable value
        /// </summary>
        /// <param name="variableName"></param>
        /// <param name="variableValue"></param>
        public void SetVariable<TVariableType>(string variableName, TVariableType variableValue)
        {

            // Strings are written according to the mode. The transparent and undefined modes write
            // the value as it is. TransparentWithLenghCheck throws ArgumentOutOfRangeException for
            // more than 255 characters. Simple and Extended mode split the value with
            // OfficeBase.SplitToFitOfficeDocumentProperty and store either one property or
            // numbered parts. Any other value, including null and DBNull, is stored as a single
            // property.
            string seperator = "";

            if (variableValue != null && variableValue.GetType() == typeof(string))
            {

                string stringValue = variableValue as string;

                if (stringValue == null)
                    stringValue = string.Empty;

                //split variablevalue if not fitting into a single Officedocument variable (lenghtcheck property 255) 
                switch (_mode)
                {

                    case OfficePropertiesCollectionMode.Undefined:
                    case OfficePropertiesCollectionMode.Transparent:
                        //set the property
                        this.SetProperty(variableName, stringValue);
                        break;

                    case OfficePropertiesCollectionMode.TransparentWithLenghCheck:

                        if (stringValue.Length > 255)
                            throw new ArgumentOutOfRangeException("variableValue");
                        else
                            this.SetProperty(variableName, stringValue);
                        break;

                    case OfficePropertiesCollectionMode.Simple:
                    case OfficePropertiesCollectionMode.Extended:


                        if (_mode == OfficePropertiesCollectionMode.Extended)
                            seperator = "_##@@!";

                        List<string> subvariables = OfficeBase.SplitToFitOfficeDocumentProperty(stringValue);

                        // A single chunk replaces any earlier split storage. The base property is
                        // written and part 1 is deleted here; parts from 2 upwards are removed by
                        // the loop further down. For example, a value that used to occupy
                        // Addr1..Addr3 and now fits in one chunk leaves only Addr.
                        if (subvariables.Count == 1)
                        {

                            //set the single property
                            this.SetProperty(variableName, subvariables[0]);

                            //if previously existed
                            //delete singlepart if exists
                            if (this.ContainsProperty(variableName + seperator + "1"))
                                this.DeleteProperty(variableName + seperator + "1");




                        }
                        else
                        {


                            //delete single prop if was single property before

                            this.DeleteProperty(variableName);


                            //set the multi parrt properties
                            for (int i = 1; i <= subvariables.Count; i++)
                            {
                                // Parts are numbered from 1, so the list index is i - 1. For
                                // example, three chunks become Addr1, Addr2 and Addr3 in Simple
                                // mode, or Addr_##@@!1 to Addr_##@@!3 in Extended mode. No marker
                                // header is written, so reads find the variable through its first
                                // part.
                                this.SetProperty(variableName + seperator + i.ToString(), subvariables[i - 1]);

                            }

                        }



                        //delete endless upper ending parts
                        int ii = subvariables.Count + 1;

                        // Deletes parts left over from a longer earlier value, starting just past
                        // the new part count and stopping at the first gap. For example, shrinking
                        // from 5 parts to 2 deletes parts 3, 4 and 5.
                        while (this.ContainsProperty(variableName + seperator + ii.ToString()))
                        {
                            this.DeleteProperty(variableName + seperator + ii.ToString());
                            ii++;
                        }


                        break;
                    // Enum values not listed above store nothing for string values.
                    default:
                        break;
                }


            }
            else
            {

                // Null and DBNull are stored as empty strings. For any other value, SetProperty
                // picks the Office property type from the value itself.
                if (variableValue != null && variableValue.GetType() != typeof(DBNull))
                    this.SetProperty(variableName, variableValue);
                else
                    this.SetProperty(variableName, string.Empty);

                //when type doesnt fit
                if (this._mode == OfficePropertiesCollectionMode.Simple || this._mode == OfficePropertiesCollectionMode.Extended)
                {
                    if (this._mode == OfficePropertiesCollectionMode.Extended)
                        seperator = "_##@@!";
                    //get the cound of parts
                    int ii = 1;

                    // Parts from 1 upwards are deleted so that an earlier long string stored as
                    // parts does not linger next to the new single value in Keys, Values and
                    // Count.
                    while (this.ContainsProperty(variableName + seperator + ii.ToString()))
                    {
                        this.DeleteProperty(variableName + seperator + ii.ToString());
                        ii++;
                    }


                }

            }

        }

        /// <summary>
        /// Adds a variable only when it does not exist yet. The check looks at the exact name and,
        /// in Simple and Extended mode, also at part 1; either one throws ArgumentException.
        /// Strings follow mode-specific storage. Non-string values, including null, go straight to
        /// SetProperty, which stores null as an empty string.
        /// </summary>
        public void Add(string variableName, object variableValue)
        {
            int i;
            string seperator = "";

            if (this.ContainsProperty(variableName))
                throw new ArgumentException(string.Format("Key {0} already exists in the collection.", variableName));

            if (this._mode == OfficePropertiesCollectionMode.Simple || this._mode == OfficePropertiesCollectionMode.Extended)
            {
                if (this._mode == OfficePropertiesCollectionMode.Extended)
                    seperator = "_##@@!";

                if (this.ContainsProperty(variableName + seperator + "1"))
                    throw new ArgumentException(string.Format("Key {0} already exists in the collection.", variableName));

            }

            //handle strings specificalli
            if (variableValue != null && variableValue.GetType() == typeof(string))
            {

                string stringValue = variableValue as string;

                List<string> subvariables;
                //split variablevalue if not fitting into a single Officedocument variable (lenghtcheck property 255) 
                switch (_mode)
                {

                    case OfficePropertiesCollectionMode.Undefined:
                    case OfficePropertiesCollectionMode.Transparent:
                    case OfficePropertiesCollectionMode.TransparentWithLenghCheck:

                        // Unlike SetVariable, the 255-character check here applies to all three of
                        // these modes, not only to TransparentWithLenghCheck.
                        if (stringValue.Length > 255)
                            throw new ArgumentOutOfRangeException("variableValue");
                        else
                            this.SetProperty(variableName, stringValue);
                        break;

                    case OfficePropertiesCollectionMode.Simple:
                    case OfficePropertiesCollectionMode.Extended:


                        if (this._mode == OfficePropertiesCollectionMode.Extended)
                            seperator = "_##@@!";


                        // The same splitting as in SetVariable is used. No deletions are needed,
                        // because the existence checks above rule out an earlier base property or
                        // part 1.
                        subvariables = OfficeBase.SplitToFitOfficeDocumentProperty(stringValue);

                        if (subvariables.Count == 1)
                        {

                            //set the single property
                            this.SetProperty(variableName, subvariables[0]);
                        }
                        else
                        {

                            for (i = 0; i < subvariables.Count; i++)
                            {
                                this.SetProperty(variableName + seperator + (i + 1).ToString(), subvariables[i]);
                            }
                        }


                        break;
                    default:
                        break;
                }
            }
            else
            {
                this.SetProperty(variableName, variableValue);
            }
        }

        /// <summary>
        /// returns variablekeys
        /// </summary>
        public string[] Keys
        {
            // In Simple and Extended mode this returns variable names: header properties carrying
            // the marker and later parts are skipped, and a first part is reported under its base
            // name. The array is sized by Count, which applies the same filter. For example, Name,
            // Addr (marker value), Addr1 and Addr2 give ["Name", "Addr"]. The other modes list
            // every raw name in collection order.
            get
            {
                int i = 0;
                int cc = this.CountProperties;
                OfficeProperty docProperty;

                string[] keys = new string[this.Count];

                if (this._mode == OfficePropertiesCollectionMode.Simple || this._mode == OfficePropertiesCollectionMode.Extended)
                {
                    for (int ii = 1; ii <= cc; ii++)
                    {
                        docProperty = this.GetOfficeProperty(ii);

                        
                        if (!this.isMultiLineProperty(docProperty.Name) && !(docProperty.Type == MsoDocProperties.msoPropertyTypeString && Convert.ToString(docProperty.Value).StartsWith("$!MULTILINEFIELD@#")))
                        {
                            // A first part is mapped back to its base name; in Simple mode only a
                            // trailing '1' is checked, so a plain name ending in '1' is also
                            // shortened.
                            if (this.isFirstMultiLineProperty(docProperty.Name))
                                keys[i] = GetOriginalVariableName(docProperty.Name);
                            else
                                keys[i] = docProperty.Name;


                            i++;
                        }
                    }
                }
                else
                {
                    for (int ii = 1; ii <= cc; ii++)
                    {
                        docProperty = this.GetOfficeProperty(ii);

                        // Property positions start at 1 and array slots at 0, hence ii - 1.
                        keys[ii - 1] = docProperty.Name;
                    }
                }
                return keys;
            }
        }

        /// <summary>
        /// returns all values;
        /// </summary>
        public Object[] Values
        {
            // Values runs parallel to Keys, with the same filter and order, so entry n of Values
            // belongs to entry n of Keys. A first part is replaced by the full joined string from
            // GetVariable<string>. For example, Addr1 = "abc" and Addr2 = "def" give the value
            // "abcdef" at the position of the key "Addr".
            get
            {

                int i = 0;
                int cc = this.CountProperties;
                OfficeProperty docProperty;

                object[] values = new object[this.Count];

                if (this._mode == OfficePropertiesCollectionMode.Simple || this._mode == OfficePropertiesCollectionMode.Extended)
                {
                    for (int ii = 1; ii <= cc; ii++)
                    {
                        docProperty = this.GetOfficeProperty(ii);

                        if (!this.isMultiLineProperty(docProperty.Name) && !(docProperty.Type == MsoDocProperties.msoPropertyTypeString && Convert.ToString(docProperty.Value).StartsWith("$!MULTILINEFIELD@#")))
                        {
                            if (this.isFirstMultiLineProperty(docProperty.Name))
                                values[i] = this.GetVariable<string>(GetOriginalVariableName(docProperty.Name));
                            else
                                values[i] = docProperty.Value;


                            i++;
                        }
                    }
                }
                else
                {
                    for (int ii = 1; ii <= cc; ii++)
                    {
                        docProperty = this.GetOfficeProperty(ii);

                        values[ii - 1] = docProperty.Value;
                    }
                }
                return values;

            }
        }
        #endregion

        #region Interface IVariableCollection Indexers

        /// <summary>
        /// gets or sets a value by name as indexer
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        public Object this[string variableName]
        {
            // The name indexer works on one raw property and ignores the mode: it never splits or
            // joins. Setting null stores an empty string. Reading a missing name returns null,
            // because GetProperty swallows the failed lookup.
            set { this.SetProperty(variableName, value); }
            get { return this.GetProperty<object>(variableName, null); }
        }

        /// <summary>
        /// gets or sets a value by index as indexer
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Object this[int index]
        {
            // The position indexer uses raw 1-based property positions. Setting outside
            // 1..CountProperties throws IndexOutOfRangeException, while reading outside that range
            // returns null.
            set { this.SetProperty(index, value); }
            get { return this.GetProperty<object>(index, null); }
        }
        #endregion

        /// <summary>
        /// returns true if key starts with specified prefix
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public bool HasVariableWithPrefixName(string prefix)
        {

            // Compares against variable names from Keys, so in Simple and Extended mode split
            // variables match by their base name. The comparison ignores case under the current
            // culture. An empty prefix returns true as soon as any key exists.
            string[] keys = this.Keys;
            int ps = prefix.Length;

            for (int ii = 0; ii < keys.Length; ii++)
            {
                if (keys[ii].Length >= ps)
                {
                    if (keys[ii].Substring(0, ps).Equals(prefix, StringComparison.CurrentCultureIgnoreCase))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// returns true if a dso exists
        /// </summary>
        /// <param name="variableName"></param>
        /// <returns></returns>
        public bool ContainsProperty(string variableName)
        {

            // A property counts as present when Item can be fetched by that name without an
            // exception. Any exception from the lookup is treated as absence. Assigning "x" only
            // marks a successful lookup; the fetched item itself is not kept.
            object prop = null;

            object docProps = getOfficePropertiesCollection(this._Document);
            Type docPropsType = docProps.GetType();
            try
            {
                docPropsType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, docProps, new object[] { variableName });
                prop = "x";

            }catch { }

            return prop != null;
        }

        /// <summary>
        /// return soimple property count
        /// </summary>
        /// <returns></returns>
        public int CountProperties
        {
            get
            {
                // This raw count includes header properties, every numbered part and the stored
                // mode property, so it can exceed Count.
                object docProps = getOfficePropertiesCollection(this._Document);
                return (int)docProps.GetType().InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, docProps, null);
            }
        }


        /// <summary>
        /// deletes the property based on a index or name
        /// </summary>
        /// <param name="index">oindex or propertyname</param>
        /// <returns></returns>
        public bool DeleteProperty(Object index)
        {
            // A non-string index is unboxed to int, so any other boxed type throws
            // InvalidCastException. Positions outside 1..CountProperties throw
            // IndexOutOfRangeException. A missing name instead returns false without touching the
            // document. Exceptions from the COM Item or Delete calls are rethrown.
            if (index.GetType() != typeof(string))
            {
                int i = 0;
                i = (int)index;
                if ((i < 1 || i > this.CountProperties))
                {
                    throw new IndexOutOfRangeException();
                }
            }
            else
            {
                if (!this.ContainsProperty(index.ToString()))
                    return false;
            }

            try
            {
                //delete without checking if exists
                object docProps = getOfficePropertiesCollection(this._Document);
                object docProp = docProps.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, docProps, new object[] { index });
                docProp.GetType().InvokeMember("Delete", System.Reflection.BindingFlags.InvokeMethod, null, docProp, null);

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// deletes all custom Documetn Properties
        /// </summary>
        public void DeleteAllProperties()
        {
            // Deletion runs from the last position down to 1, so deleting an item does not shift
            // the positions still to be visited. For example, with 3 properties the positions are
            // 3, 2, 1. The properties named _AssemblyName and _AssemblyLocation are skipped and
            // survive.
            try
            {
                string s = "";

                object docProps = getOfficePropertiesCollection(this._Document);
                Type docPropsType = docProps.GetType();
                int c = (int)docPropsType.InvokeMember("Count", System.Reflection.BindingFlags.GetProperty, null, docProps, null);

                for (int i = c; i > 0; i--)
                {
                    object docProp = docPropsType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, docProps, new object[] { (i) });
                    Type docPropTypes = docProp.GetType();
                    s = docPropTypes.InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, docProp, null).ToString();

                    if (s != "_AssemblyName" && s != "_AssemblyLocation")
                        docPropTypes.InvokeMember("Delete", System.Reflection.BindingFlags.InvokeMethod, null, docProp, null);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// delivers custom officeproperty stuct based on index (startindex 1 )
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public OfficeProperty GetOfficeProperty(int index)
        {
            // Reads Value, Name and Type of the item at a 1-based position into an OfficeProperty.
            // A position outside the collection fails in the COM Item call, which is not caught
            // here.
            OfficeProperty oProp;
            oProp = new OfficeProperty();


            object docProps = getOfficePropertiesCollection(this._Document);
            object docProp = docProps.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, docProps, new object[] { index });
            Type docPropTypes = docProp.GetType();
            oProp.Value = docPropTypes.InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, docProp, null);
            oProp.Name = (string)docPropTypes.InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, docProp, null);
            oProp.Type = (MsoDocProperties)docPropTypes.InvokeMember("Type", System.Reflection.BindingFlags.GetProperty, null, docProp, null);

            return oProp;

        }

        /// <summary>
        /// returns the value as string with optional default value if proeprty empty or doesnt exists
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public TVariableType GetProperty<TVariableType>(object variableName, TVariableType defaultValue)
        {
            // The variableName argument may be a name or a position, since both are passed to
            // Item. Conversion is tried in order: a direct type match, then enum handling, then
            // Convert.ChangeType. Any exception, including a missing property, returns
            // defaultValue, so callers cannot tell a missing property from an unconvertible value.
            // For example, a stored string "3" read as int becomes 3 through ChangeType.
            object oo = defaultValue;

            try
            {
                object docProps = getOfficePropertiesCollection(this._Document);
                object docProp = docProps.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, docProps, new object[] { variableName });
                oo = docProp.GetType().InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, docProp, null);

                if (oo is TVariableType)
                    return (TVariableType)oo;

                if (oo != null)
                {
                    // When either the stored value or the target type is an enum, the conversion
                    // is handled here and Convert.ChangeType is not used.
                    if (oo.GetType().IsEnum || typeof(TVariableType).IsEnum)
                    {
                        //both are enumtype
                        if (oo.GetType().IsEnum && typeof(TVariableType).IsEnum)
                        {
                            return (TVariableType)oo;
                        }
                        else if (oo.GetType() == typeof(string))
                        {
                            //the proeprty has the textual valeu of enum type
                            int i;

                            // Numeric text is tried first as an int, so "2" becomes the enum value
                            // 2. Other text is parsed by member name with Enum.Parse, ignoring
                            // case.
                            if (int.TryParse(oo.ToString(), out i))
                                return (TVariableType)(object)i;

                            return (TVariableType)Enum.Parse(typeof(TVariableType), oo.ToString(), true);
                        }
                        else
                            return (TVariableType)oo;
                    }

                }

                // Covers number and string conversions, such as int to string or "12" to int. A
                // failure here is caught below and turns into defaultValue.
                return (TVariableType)Convert.ChangeType(oo, typeof(TVariableType));


            }
            catch
            {


            }
            return defaultValue;

        }


        /// <summary>
        /// sets the value and the value typw 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value">obecttype is talk DBNull.Value to empty variable</param>
        public void SetProperty(object index, object value)
        {

            // Writes a value by name or by 1-based position. Null and DBNull become empty strings.
            // The Office property type comes from OfficeBase.GetOfficeDocumentPropertyType. An
            // existing property of the same type gets its Value set in place; one of another type
            // is deleted and added again under its name. A missing name makes the Item lookup
            // throw, and the property is then added. A failed Add throws
            // InvalidOperationException, which Merge catches.
            object docProps, docProp;
            Type docPropsType = null;
            string sName = "";

            if (value == null)
            {
                value = string.Empty;
            }
            else if (value.GetType() == typeof(DBNull))
            {
                value = string.Empty;
            }

            MsoDocProperties dType;

            if (index.GetType() != typeof(string))
            {
                int i = 0;
                i = (int)index;
                if ((i < 1 || i > this.CountProperties))
                {
                    throw new IndexOutOfRangeException();
                }

            }
            else
                sName = index.ToString();


            dType = OfficeBase.GetOfficeDocumentPropertyType(value);

            docProps = getOfficePropertiesCollection(this._Document);

            try
            {
                //try to use existing property
                //try to find index

                docPropsType = docProps.GetType();



                // For a missing name, Item throws here, and control moves to the catch block,
                // which adds the property under sName.
                docProp = docPropsType.InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, docProps, new object[] { index });

                Type docPropType = docProp.GetType();


                if ((MsoDocProperties)docPropType.InvokeMember("Type", System.Reflection.BindingFlags.GetProperty, null, docProp, null) == dType)
                {
                    //set prop
                    docPropType.InvokeMember("Value", System.Reflection.BindingFlags.SetProperty, null, docProp, new object[] { value });
                }
                else
                {
                    //delete prop
                    sName = docPropType.InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, docProp, null).ToString();
                    // A type change is done by deleting the property and calling Add with its old
                    // name, LinkToContent false, the new type and the new value.
                    docPropType.InvokeMember("Delete", System.Reflection.BindingFlags.InvokeMethod, null, docProp, null);
                    //add new prop
                    docPropsType.InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod, null, docProps, new object[] { sName, false, dType, value });
                }

            }
            catch (Exception)
            {
                //create new
                try
                {
                    docPropsType.InvokeMember("Add", System.Reflection.BindingFlags.InvokeMethod, null, docProps, new object[] { sName, false, dType, value });

                }
                catch
                {
                    throw (new System.InvalidOperationException("Die Variable " + index.ToString() + " konnte nicht übernommen werden"));
                }
            }

        }


        /// <summary>
        /// initializes officedVariables based on selectedVariables, returns count of free variables
        /// </summary>
        /// <param name="namePrefix"></param>
        /// <param name="withPropertyName"></param>
        public int InitializeProperties(string namePrefix, bool withPropertyName)
        {
            // Same as the three-argument overload with deletePrefix false.
            return this.InitializeProperties(namePrefix, withPropertyName, false);
        }

        /// <summary>
        /// initializes officedVariables based on selectedVariables, returns count of free variables
        /// </summary>
        /// <param name="namePrefix"></param>
        /// <param name="withPropertyName"></param>
        /// <param name="deletePrefix"></param>
        public int InitializeProperties(string namePrefix, bool withPropertyName, bool deletePrefix)
        {
            // Every property whose name starts with the prefix, ignoring case, gets a new string
            // value: its own name, its name without the prefix, or an empty string. The return
            // value is the number of properties changed. For example, with the prefix "Var_" and
            // deletePrefix set, Var_City receives the value "City".
            int cc = 0;

            // A null or empty prefix changes nothing and returns 0.
            if (string.IsNullOrEmpty(namePrefix))
                return cc;

            int prefixLenght = namePrefix.Length;

            {
                int countProperties = this.CountProperties;

                OfficeProperty property;
                for (int i = 1; i <= countProperties; i++)
                {
                    property = this.GetOfficeProperty(i);

                    if (property.Name.StartsWith(namePrefix, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (withPropertyName)
                        {
                            if (deletePrefix)
                                this.SetProperty(i, property.Name.Substring(prefixLenght));
                            else
                                this.SetProperty(i, property.Name);

                        }
                        else
                            this.SetProperty(i, string.Empty);

                        cc++;

                        if (property.Type != MsoDocProperties.msoPropertyTypeString)
                        {
                            // Writing a string into a non-string property makes SetProperty delete
                            // the property and add it again. The loop therefore steps back to look
                            // at position i again and lowers its bound by one.
                            i--;
                            countProperties--;
                        }
                    }
                }


            }
            return cc;
        }

        /// <summary>
        /// returns true if any property name starts with a specific string
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public bool HasPropertyWithPrefixName(string prefix)
        {
            // Compares raw property names, including numbered parts and the mode property,
            // ignoring case under the current culture. A null prefix throws NullReferenceException
            // when its length is read.
            int prefixLenght = prefix.Length;

            {
                int countProperties = this.CountProperties;
                string s;

                for (int i = 1; i <= countProperties; i++)
                {
                    s = this.GetOfficeProperty(i).Name;

                    if (s.Length >= prefixLenght)
                    {
                        if (s.Substring(0, prefixLenght).Equals(prefix, StringComparison.CurrentCultureIgnoreCase))
                            return true;
                    }

                }


            }
            return false;
        }



        #endregion

        #region private methods

        /// <summary>
        /// Tells whether a name is a second or later part, which Count, Keys and Values then skip.
        /// In Simple mode only the last character is checked: "Addr2" is true, while "Addr1" and
        /// "Addr" are false. In Extended mode the text from the first "_##@@!" onward must be
        /// something other than "_##@@!1", so "Addr_##@@!2" is true. The other modes return false.
        /// </summary>
        private bool isMultiLineProperty(string docPropertyName)
        {
            if (this._mode == OfficePropertiesCollectionMode.Simple)
            {
                if (Char.IsDigit(docPropertyName[docPropertyName.Length - 1]))
                {

                    //first is always multiline, second in not
                    if (docPropertyName[docPropertyName.Length - 1] == '1')
                        return false;

                    return true;

                }
                else
                    return false;

            }
            else if (this._mode == OfficePropertiesCollectionMode.Extended)
            {
                int idx = docPropertyName.IndexOf("_##@@!");


                if (idx >= 0)
                {
                    if (docPropertyName.Substring(idx) == "_##@@!1")
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return false;
        }




        /// <summary>
        /// Marks the first part, which Keys and Values report under its base name. In Simple mode
        /// this is any name whose last character is '1'. In Extended mode the text from the first
        /// "_##@@!" onward must be exactly "_##@@!1". The other modes return false.
        /// </summary>
        private bool isFirstMultiLineProperty(string docPropertyName)
        {
            if (this._mode == OfficePropertiesCollectionMode.Simple)
            {
                if (Char.IsDigit(docPropertyName[docPropertyName.Length - 1]))
                {

                    //look for first instance of oddname
                    if (docPropertyName[docPropertyName.Length - 1] == '1')
                        return true;
                    else
                        return false;

                }
                else
                    return false;

            }
            else if (this._mode == OfficePropertiesCollectionMode.Extended)
            {
                int idx = docPropertyName.IndexOf("_##@@!");
                if (idx >= 0)
                {

                    if (docPropertyName.Substring(idx) == "_##@@!1")
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            else
                return false;
        }
        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enumerates a fresh Clone rather than the live document, so in Simple and Extended mode
        /// parts come out joined. Changing this collection during the enumeration does not affect
        /// it. Each call reads every property again.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            IVariableCollection clone = this.Clone();
            return clone.GetEnumerator();
        }

        #endregion
    }
}
