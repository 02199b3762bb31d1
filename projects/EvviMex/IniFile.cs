using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace EvviMex
{
    /// <summary>
    /// ini file class
    /// </summary>
    public class IniFile
    {
        /// <summary>
        /// ini file multiline types. 
        /// </summary>
        public enum MultiLineType
        {
            /// <summary>
            /// linebreaks will be replaced.
            /// </summary>
            mlNone = 0,
            /// <summary>
            /// automatic detection.
            /// </summary>
            mlAuto = -1,
            /// <summary>
            /// multiple callings of the key.
            /// Will be written with extra line feed after the first line.
            /// </summary>
            mlNumber = 1,
            /// <summary>
            /// linebreaks will be saved as CR = 03h and LF = 02h.
            /// </summary>
            mlSpecial = 2,
            /// <summary>
            /// linebreaks will be removed (handled as mlNone).
            /// </summary>
            ML_DELETE = mlNone
        }

        /// <summary>
        /// comment character 1
        /// </summary>
        public const string CommentChar1 = ";";
        /// <summary>
        /// comment character 2
        /// </summary>
        public const string CommentChar2 = "#";
        /// <summary>
        /// comment character 3
        /// </summary>
        public const string CommentChar3 = "/";

        /// <summary>
        /// Holds the file's multi-line mode under MLMode; GetSectionNames hides it.
        /// </summary>
        private const string csInternSection = "@@@Intern###";
        private const string csInternSectionModeKey = "MLMode";
        /// <summary>
        /// Pseudo section that is current while lines before the first header are read.
        /// </summary>
        private const string csCommentSection = "@@@Comment###";
        /// <summary>
        /// multiline value id
        /// </summary>
        public const string MultiLineFieldID = "$!MULTILINEFIELD@#";

        private string _iniFileName = "";
        /// <summary>
        /// Section and key names are compared case-insensitively.
        /// </summary>
        private SortedList _iniSections = new SortedList(new CaseInsensitiveComparer());
        private ArrayList _commentSections = new ArrayList();
        private string _currentSectionName;
        private bool _readOnly;
        private bool _FileExistsOnOpen;
        private MultiLineType _multiLineMode;
        private bool _writeInternSection = true;
        /// <summary>
        /// Default for a file that does not exist yet; Open replaces it with the detected encoding
        /// of an existing file.
        /// </summary>
        private Encoding _encoding = System.Text.Encoding.GetEncoding(1252);

        /// <summary>
        /// opens the file with readwrite access
        /// </summary>
        /// <param name="fileName">file name</param>
        public IniFile(string fileName)
        {
            _iniFileName = fileName;
            _readOnly = false;
            _multiLineMode = MultiLineType.mlAuto;
            Open(_iniFileName, _readOnly, _multiLineMode);
        }

        /// <summary>
        /// opens the file in given mode
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="readOnly">true: open readonly</param>
        public IniFile(string fileName, bool readOnly)
        {
            _iniFileName = fileName;
            _readOnly = readOnly;
            _multiLineMode = MultiLineType.mlAuto;
            Open(_iniFileName, _readOnly, _multiLineMode);
        }

        /// <summary>
        /// opens the file with multi line type handling given.
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="readOnly">true: Open readonly</param>
        /// <param name="mode">ini file multiline handling mode</param>
        public IniFile(string fileName, bool readOnly, MultiLineType mode)
        {
            _iniFileName = fileName;
            _readOnly = readOnly;
            _multiLineMode = mode;
            // Open reads the whole file here; I/O errors propagate out of the constructor.
            Open(_iniFileName, _readOnly, _multiLineMode);
        }

        /// <summary>
        /// gets the fiel name 
        /// </summary>
        public string FileName
        {
            get
            {
                return _iniFileName;
            }
        }

        /// <summary>
        /// gets the ini file multiline mode.
        /// </summary>
        public MultiLineType Mode
        {
            get
            {
                return _multiLineMode;
            }
        }

        /// <summary>
        /// false: don't write the intern section when save.
        /// </summary>
        public bool WriteInternSection
        {
            get
            {
                return _writeInternSection;
            }
            set
            {
                _writeInternSection = value;
            }
        }

        /// <summary>
        /// true if the inifile exists when open.
        /// </summary>
        public bool FileExistsOnOpen
        {
            get
            {
                return _FileExistsOnOpen;
            }
        }

        /// <summary>
        /// read inifile comment
        /// </summary>
        /// <param name="removeCommentChar">false: comment chars will be included</param>
        /// <returns></returns>
        public ArrayList ReadComment(bool removeCommentChar)
        {
            if (IsIniFileOpenReadAccess())
            {
                if (removeCommentChar)
                {
                    // Substring(1) removes the first character, whichever comment character it is.
                    ArrayList comment = new ArrayList(_commentSections.Count);
                    for (int i = 0; i < _commentSections.Count; i++)
                    {
                        comment.Add((string)_commentSections[i]);
                        comment[i] = ((string)comment[i]).Substring(1);
                    }
                    return comment;
                }
                // This is the internal list itself; changes to it alter what Save writes.
                return _commentSections;
            }
            return null;
        }

        /// <summary>
        /// returns the complete inifile comment as string.
        /// </summary>
        /// <returns></returns>
        public string ReadCommentAsString()
        {
            if (IsIniFileOpenReadAccess())
            {
                string ls = "";
                for (int i = 0; i < _commentSections.Count; i++)
                {
                    ls = ls + ((string)_commentSections[i]).Substring(1) + "\r\n";
                }
                if (ls.Length > 0)
                {
                    // Drops the trailing CR LF. With no comment lines the result is "". When the
                    // file is not open the result is null.
                    ls = ls.Substring(0, ls.Length - 2);
                }
                return ls;
            }
            return null;
        }

        /// <summary>
        /// Writes the up to comment string array to inifile comment.
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        public bool WriteComment(ArrayList comment)
        {
            string ls;
            if (IsIniFileOpenWriteAccess())
            {
                ArrayList cs = new ArrayList(comment.Count);
                for (int i = 0; i < comment.Count; i++)
                {
                    ls = (string)comment[i];
                    if (ls.Length == 0)
                    {
                        // An empty line becomes a bare ";" so it is still a comment when read
                        // back.
                        cs.Add(";");
                    }
                    else
                    {
                        // Lines starting with # or / also get ";" in front.
                        if (ls.Substring(0, 1) != ";")  // comment ok?
                        {
                            ls = ";" + ls;  // no add ;
                        }
                        cs.Add(ls);
                    }
                }
                // Replaces the whole comment. Save writes it before the first section, which is
                // where Open reads it back.
                _commentSections = cs;
                return true;
            }
            return false;
        }

        /// <summary>
        /// writes a comment on inifile
        /// </summary>
        /// <param name="comment">string with linefeeds</param>
        /// <returns></returns>
        public bool WriteComment(string comment)
        {
            if (IsIniFileOpenWriteAccess())
            {
                // CR is removed and LF splits, so "a\r\n\r\nb" gives ";a", ";" and ";b".
                comment = comment.Replace("\r", "");
                string[] lines = comment.Split('\n');
                ArrayList cs = new ArrayList(lines.Length);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Length == 0)
                    {
                        cs.Add(";");
                    }
                    else
                    {
                        if (lines[i].Substring(0, 1) != ";")
                        {
                            cs.Add(";" + lines[i]);
                        }
                        else
                        {
                            cs.Add(lines[i]);
                        }
                    }
                }
                _commentSections = cs;
                return true;
            }
            return false;
        }

        ///<summary>
        /// offen inifile
        ///</summary>
        ///<param name="iniFileName"></param>
        ///<param name="readOnly"></param>
        ///<param name="multiLineMode"></param>
        ///<returns></returns>
        protected void Open(string iniFileName, bool readOnly, MultiLineType multiLineMode)
        {
            System.IO.FileStream fs = null;
            int lineNr = 0;

            // The name stays empty until reading succeeds, so the object reports itself as not
            // open while parsing or after parsing throws.
            _iniFileName = "";
            _readOnly = readOnly;
            _iniSections.Clear();
            _commentSections.Clear();
            if (_readOnly)
            {
                if (System.IO.File.Exists(iniFileName))
                {
                    // The encoding is taken from the file only when it exists. A new file keeps
                    // the default set on the field.
                    _encoding = DVFile.GetFileEncoding(iniFileName);
                    fs = new System.IO.FileStream(iniFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read, 65536);
                    _FileExistsOnOpen = true;
                }
                else
                {
                    this.WriteValue(csInternSection, csInternSectionModeKey, ((int)_multiLineMode).ToString());
                    // A missing file opened read-only still counts as open, with no sections and
                    // no comment.
                    _iniFileName = iniFileName;
                    _FileExistsOnOpen = false;
                    return;
                }
            }
            else
            {
                if (System.IO.File.Exists(iniFileName))
                {
                    _encoding = DVFile.GetFileEncoding(iniFileName);
                    _FileExistsOnOpen = true;
                }
                string directory = Path.GetDirectoryName(iniFileName);
                // GetDirectoryName gives an empty string for a bare file name; nothing is created
                // then.
                if (directory != String.Empty && !Directory.Exists(directory))
                {
                    System.IO.Directory.CreateDirectory(directory);
                }
                // OpenOrCreate makes an empty file even if Save is never called. FileShare.Read
                // lets others read while this object holds the file.
                fs = new System.IO.FileStream(iniFileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, FileShare.Read, 65536);
            }
            try
            {
                // Lines before the first header count as file comment. A key line there has no
                // section to go into, and it is dropped with -3.
                _currentSectionName = csCommentSection;
                System.IO.StreamReader sr = new System.IO.StreamReader(fs, _encoding, false, 65635);
                while (sr.Peek() != -1)
                {
                    string line = sr.ReadLine();
                    // The result code is not checked, so malformed, duplicate or sectionless lines
                    // are skipped without notice.
                    evalIniLine(line);
                    lineNr++;
                }

                // The name is set before the mode is analysed because ReadValue, which
                // analyzeIniFileMode uses, returns an error text instead of the default while the
                // file name is empty.
                _iniFileName = iniFileName;
                _multiLineMode = multiLineMode;
                if (_multiLineMode == MultiLineType.mlAuto)
                {
                    _multiLineMode = analyzeIniFileMode();
                }

                sr.Close();
                // From here on, sections hold multi-line values with CR LF breaks; Save converts
                // them back to the file's form.
                switch (_multiLineMode)
                {
                    case MultiLineType.mlNumber:
                        // Removing a section and adding it back under the same key puts it back at
                        // index i, because the list is sorted by key. So the loop index stays
                        // valid and each section is converted once.
                        for (int i = 0; i < _iniSections.Count; i++)
                        {
                            SortedList sl = convertMLNumberSectionToCRLFSection((SortedList)_iniSections.GetByIndex(i));
                            string key = (string)_iniSections.GetKey(i);
                            _iniSections.RemoveAt(i);
                            _iniSections.Add(key, sl);
                        }
                        break;
                    case MultiLineType.mlSpecial:
                        for (int i = 0; i < _iniSections.Count; i++)
                        {
                            SortedList sl = convertSpecialSectionToCRLFSection((SortedList)_iniSections.GetByIndex(i));
                            string key = (string)_iniSections.GetKey(i);
                            _iniSections.RemoveAt(i);
                            _iniSections.Add(key, sl);
                        }
                        break;
                    case MultiLineType.mlNone:
                        break;
                }
            }
            catch (Exception ex)
            {
                fs.Close();
                _iniFileName = "";
                throw ex;
            }
            fs.Close();
            // Stores the resolved mode so that a later open in mlAuto reads it back. In read-only
            // mode WriteValue refuses, so nothing is stored.
            this.WriteValue(csInternSection, csInternSectionModeKey, ((int)_multiLineMode).ToString());
        }

        /// <summary>
        /// save file
        /// </summary>
        /// <returns>true if save succeed</returns>
        public bool Save()
        {
            bool retVal = false;
            string outLine = "";
            if (!_readOnly)
            {
                try
                {
                    // FileMode.Create truncates the file, so the whole content is rewritten from
                    // memory.
                    System.IO.FileStream fs = new System.IO.FileStream(_iniFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, FileShare.None);
                    try
                    {
                        System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, _encoding, 65635);
                        // write comment
                        for (int i = 0; i < _commentSections.Count; i++)
                        {
                            outLine = (string)(_commentSections[i]);
                            sw.WriteLine(outLine);
                        }

                        // write sections
                        for (int i = 0; i < _iniSections.Count; i++)
                        {
                            SortedList section = (SortedList)(_iniSections.GetByIndex(i));
                            outLine = ((string)_iniSections.GetKey(i));
                            // With WriteInternSection false the mode is not stored, and the next
                            // mlAuto open has to guess it from the values.
                            if (_writeInternSection || outLine != csInternSection)
                            {
                                // Sections are written in sorted order, so the intern section is
                                // placed by its name, not at the end. Two blank lines precede
                                // every header.
                                sw.WriteLine();
                                sw.WriteLine();
                                sw.WriteLine("[" + outLine + "]");
                                switch (_multiLineMode)
                                {
                                    case MultiLineType.mlNumber:
                                        section = ConvertCRLFSectionToMLNumberSection(section);
                                        break;
                                    case MultiLineType.mlSpecial:
                                        section = ConvertCRLFSectionToSpecialSection(section);
                                        break;
                                    case MultiLineType.mlNone:
                                        break;
                                }
                                for (int j = 0; j < section.Count; j++)
                                {
                                    outLine = section.GetKey(j) + "=" + section.GetByIndex(j);
                                    sw.WriteLine(outLine);
                                }
                            }
                        }
                        sw.Close();
                        fs.Close();
                        retVal = true;
                    }
                    catch
                    {
                        // Write errors are swallowed and Save returns false; errors while opening
                        // the stream end in the outer catch the same way.
                        fs.Close();
                    }
                }
                catch
                {
                }
            }
            else
            {
                // A read-only object throws here rather than returning false.
                throw new InvalidOperationException("Das File wurde readonly geöffnet und kann darum nicht gespeichert werden!");
            }
            return retVal;
        }

        /// <summary>
        /// reads string from file
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="defaultValue">default value returns if value not found</param>
        /// <returns></returns>
        public string ReadValue(string section, string key, string defaultValue)
        {
            string retValue = defaultValue;

            if (!IsIniFileOpenReadAccess())
            {
                // When the file is not open this text is returned, not defaultValue.
                return "Error: file not open";
            }

            try
            {
                // A missing section makes the cast yield null; the exception is caught and
                // defaultValue is returned. The value comes back in its in-memory form.
                if (((SortedList)_iniSections[section]).ContainsKey(key))
                {
                    retValue = (string)((SortedList)_iniSections[section])[key];
                }
            }
            catch
            {
            }
            return retValue;
        }

        /// <summary>
        /// Reads the variabletype from inifile.
        /// </summary>
        /// <typeparam name="TVariableType"></typeparam>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public TVariableType ReadValue<TVariableType>(string section, string key)
        {
            return ReadValue<TVariableType>(section, key,default(TVariableType));
        }

        /// <summary>
        /// Reads the variabletype from inifile.
        /// </summary>
        /// <typeparam name="TVariableType"></typeparam>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public TVariableType ReadValue<TVariableType>(string section, string key, TVariableType defaultValue)
        {
            // Unlike ReadValue, this does not check that the file is open. A missing section or
            // key hands null to the converter together with the default.
            System.Collections.SortedList mySec = this.GetSection(section, false);
            if ((mySec == null) || !mySec.ContainsKey(key))
            {
                return DVConvert.ConvertVariable<TVariableType>(null, defaultValue);
            }
            else
            {
                return DVConvert.ConvertVariable<TVariableType>(mySec[key], defaultValue);
            }
        }


        /// <summary>
        /// writes the value on inifile
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="value">value to write</param>
        /// <returns></returns>
        public bool WriteValue(string section, string key, string value)
        {
            if (!IsIniFileOpenWriteAccess())
            {
                return false;
            }
            // The empty key must be refused before the last-character test below, which would
            // otherwise index at -1.
            if (key == string.Empty || section == string.Empty)
            {
                return false;
            }
            SortedList section2 = this.GetSection(section, true);
            if (this._multiLineMode == IniFile.MultiLineType.mlNone)
            {
                // Only the text up to the first CR LF is kept; a lone LF does not cut.
                value = this.GetOnlyFirstLine(value);
            }
            else
            {
                // In mlNumber mode the parts of a multi-line value are stored as key1, key2 and so
                // on. A key ending in a digit would be read back as such a part and dropped, so
                // these keys are refused.
                if (this._multiLineMode == IniFile.MultiLineType.mlNumber && char.IsNumber(key, key.Length - 1))
                {
                    return false;
                }
            }
            this.setValueInSection(section2, key, value);
            return true;
        }

        /// <summary>
        /// write value on inifile
        /// </summary>
        /// <param name="section">sectionname</param>
        /// <param name="key">key name</param>
        /// <param name="value">value to be written</param>
        /// <returns></returns>
        public bool WriteValue(string section, string key, object value)
        {
            // A null value throws here because GetType is called on it. A DateTime uses the same
            // string form that ReadDateTimeValue parses with ToDateTimeCH.
            if (typeof(DateTime) == value.GetType())
            {
                return this.WriteValue(section, key, DVConvert.ToDateTimeCHString((DateTime)value));
            }
            return this.WriteValue(section, key, Convert.ToString(value));
        }




        /// <summary>
        /// reads integer value
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="defaultValue">default value to return if key or section not found</param>
        /// <returns></returns>
        public int ReadIntValue(string section, string key, int defaultValue)
        {
            return DVConvert.ToInt(this.ReadValue(section, key, defaultValue.ToString()), defaultValue);
        }

        /// <summary>
        /// writes an intger value on inifile
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="value">value to be written</param>
        /// <returns></returns>
        [Obsolete("Use WriteValue instead", false)]
        public bool WriteIntValue(string section, string key, int value)
        {
            return this.WriteValue(section, key, value.ToString());
        }

        /// <summary>
        /// reads the boolean value from inifile
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="defaultValue">value to return if section or key not found</param>
        /// <returns></returns>
        public bool ReadBoolValue(string section, string key, bool defaultValue)
        {
            return DVConvert.ToBoolean(this.ReadValue(section, key, defaultValue.ToString()), defaultValue);
        }

        /// <summary>
        /// writes an boolean value on inifile
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="value">value to be written</param>
        /// <returns></returns>
        [Obsolete("Use WriteValue instead", false)]
        public bool WriteBoolValue(string section, string key, bool value)
        {
            return this.WriteValue(section, key, value.ToString());
        }

        /// <summary>
        /// reads the double value from inifile
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="defaultValue">value to return if section or key not found</param>
        /// <returns></returns>
        public double ReadDoubleValue(string section, string key, double defaultValue)
        {
            return DVConvert.ToDouble(this.ReadValue(section, key, defaultValue.ToString()), defaultValue);
        }

        /// <summary>
        /// writes an double value on inifile
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="value">value to be written</param>
        /// <returns></returns>
        [Obsolete("Use WriteValue instead", false)]
        public bool WriteDoubleValue(string section, string key, double value)
        {
            return this.WriteValue(section, key, value.ToString());
        }

        /// <summary>
        /// reads the DateTime value from inifile
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="defaultValue">value to return if section or key not found</param>
        /// <returns></returns>
        public DateTime ReadDateTimeValue(string section, string key, DateTime defaultValue)
        {
            String dtStr = DVConvert.ToDateTimeCHString(defaultValue);
            dtStr = this.ReadValue(section, key, dtStr);
            return DVConvert.ToDateTimeCH(dtStr, defaultValue);
        }

        /// <summary>
        /// writes an DateTime value on inifile
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="key">key name</param>
        /// <param name="value">value to be written</param>
        /// <returns></returns>
        [Obsolete("Use WriteValue instead", false)]
        public bool WriteDateTimeValue(string section, string key, DateTime value)
        {
            return this.WriteValue(section, key, DVConvert.ToDateTimeCHString(value));
        }

        /// <summary>
        /// delete a value.
        /// </summary>
        /// <param name="section">section the key is in</param>
        /// <param name="key">key to be deleted</param>
        /// <returns></returns>
        public bool DeleteValue(string section, string key)
        {
            if (!this.IsIniFileOpenWriteAccess())
            {
                return false;
            }
            // A missing section throws on the null cast and gives false. A missing key in an
            // existing section is ignored by SortedList.Remove, so the result is true.
            try
            {
                ((SortedList)_iniSections[section]).Remove(key);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Delete a section
        /// </summary>
        /// <param name="section">the section to be deleted.</param>
        /// <returns></returns>
        public bool DeleteSection(string section)
        {
            if (!this.IsIniFileOpenWriteAccess())
            {
                return false;
            }
            try
            {
                // SortedList.Remove ignores a missing key, so a missing section still gives true.
                _iniSections.Remove(section);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// reads the section content as string list.
        /// </summary>
        /// <param name="section">section name</param>
        /// <returns>stringlist</returns>
        public List<String> ReadSectionContentAsStringList(string section)
        {
            List<String> lineCollection = new List<string>();
            System.Collections.SortedList mySec = this.ReadSectionContent(section);
            if (mySec != null)
            {
                for (int i = 0; i < mySec.Count; i++)
                {
                    lineCollection.Add(mySec.GetKey(i) + @"=" + mySec.GetByIndex(i));
                }
            }
            return lineCollection;
        }

        /// <summary>
        /// reads the section content as sorted dictionary.
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public SortedDictionary<String, String> ReadSectionContentAsDictionary(string section)
        {
            SortedList content = this.ReadSectionContent(section);
            SortedDictionary<String, String> lineCollection = new SortedDictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            if (content != null)
            {
                foreach (System.Collections.DictionaryEntry aLine in content)
                {
                    lineCollection.Add(aLine.Key.ToString(), aLine.Value.ToString());
                }
            }
            return lineCollection;
        }

        /// <summary>
        /// read the content from section in a sorted list;
        /// </summary>
        /// <param name="section">section name</param>
        /// <returns></returns>
        public SortedList ReadSectionContent(string section)
        {
            SortedList values;
            // An empty list is returned, never null, when the file is not open or the section is
            // missing.
            SortedList retSection = new SortedList(new CaseInsensitiveComparer());
            if (!IsIniFileOpenReadAccess())
            {
                return retSection;
            }
            values = this.GetSection(section, false);
            if (values != null)
            {
                switch (_multiLineMode)
                {
                    case IniFile.MultiLineType.mlNone:
                        retSection = (SortedList)values.Clone();
                        break;
                    case IniFile.MultiLineType.mlSpecial:
                        retSection = this.convertSpecialSectionToCRLFSection(values);
                        break;
                    case IniFile.MultiLineType.mlNumber:
                        retSection = this.convertMLNumberSectionToCRLFSection(values);
                        break;
                }
            }
            return retSection;
        }

        /// <summary>
        /// write the given content as a section.
        /// </summary>
        /// <param name="section">section name.</param>
        /// <param name="keyValue">sorted list with key value pair.</param>
        /// <returns></returns>
        public bool WriteSectionContent(string section, SortedList keyValue)
        {
            if (!IsIniFileOpenWriteAccess())
            {
                return false;
            }
            // The old section is removed first because SortedList.Add throws on an existing key.
            int sectionIndex = this.GetSectionIndex(section);
            if (sectionIndex >= 0)
            {
                _iniSections.RemoveAt(sectionIndex);
            }
            switch (_multiLineMode)
            {
                case MultiLineType.mlNone:
                    // The caller's list is stored as is, with no copy and without the first-line
                    // cut that WriteValue applies, so later changes to it end up in the file.
                    _iniSections.Add(section, keyValue);
                    break;
                case MultiLineType.mlNumber:
                    SortedList mlNumberContent;
                    try
                    {
                        // If the conversion throws on a generated key such as Text1 already
                        // present, the old section has already been removed at this point.
                        mlNumberContent = ConvertCRLFSectionToMLNumberSection(keyValue);
                    }
                    catch
                    {
                        return false;
                    }
                    _iniSections.Add(section, keyValue);
                    break;
                case MultiLineType.mlSpecial:
                    SortedList mlSpecialContent = ConvertCRLFSectionToSpecialSection(keyValue);
                    _iniSections.Add(section, keyValue);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Write the content as a section.
        /// </summary>
        /// <param name="section">section name</param>
        /// <param name="keyValue">name value collection</param>
        /// <returns></returns>
        public Boolean WriteSectionContent(string section, NameValueCollection keyValue)
        {
            SortedList myKeyValue = new SortedList(new CaseInsensitiveComparer());
            for (int i = 0; i < keyValue.Count; i++)
            {
                string key = keyValue.GetKey(i);
                // NameValueCollection.Get(i) joins several values of one key with commas.
                string value = keyValue.Get(i);
                myKeyValue.Add(key, value);
            }
            return this.WriteSectionContent(section, myKeyValue);
        }

        /// <summary>
        /// returns all sectionnames as string list.
        /// </summary>
        /// <returns></returns>
        public List<string> GetSectionNames()
        {
            List<String> retList = new List<String>(this._iniSections.Keys.Count);
            for (int i = 0; i < _iniSections.Count; i++)
            {
                string sectionName = _iniSections.GetKey(i).ToString();
                if(sectionName != IniFile.csInternSection)
                {
                    retList.Add(sectionName);
                }
            }
            return retList;
        }

        /// <summary>
        /// Merges another ini file into this one. Existing key,value pairs will be overwritten. 
        /// The internal section will be ignored. 
        /// </summary>
        /// <param name="inifile"></param>
        /// <returns></returns>
        public bool Merge(IniFile inifile)
        {
            if(!IsIniFileOpenWriteAccess())
            {
                return false;
            }
            foreach(string sectionName in inifile.GetSectionNames())
            {
                if(sectionName != IniFile.csInternSection)
                { 
                    System.Collections.SortedList content = inifile.ReadSectionContent(sectionName);
                    for(int i = 0; i < content.Count; i += 1)
                    {
                        // Values go through WriteValue one by one, so mlNone keeps only first
                        // lines and mlNumber skips keys ending in a digit. These failures do not
                        // change the true result.
                        this.WriteValue(sectionName, content.GetKey(i).ToString(), content.GetByIndex(i));
                    }
                }
            }
            return true;
        }

        ///<summary>
        ///write a value on section
        ///</summary>
        ///<param name="mySection"></param>
        ///<param name="sKey"></param>
        ///<param name="sValue"></param>
        ///<returns></returns>
        private void setValueInSection(SortedList mySection, string sKey, string sValue)
        {
            int index = -1;
            try
            {
                index = mySection.IndexOfKey(sKey);
                if (index >= 0)
                {
                    mySection.SetByIndex(index, sValue);
                }
                else
                {
                    mySection.Add(sKey, sValue);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// evaluats the gien iniline
        /// </summary>
        /// <param name="s">ini line with or without comments</param>
        /// <returns>0: OK;-1: invalid section line;-2 Erro adding section;-3: error: adding key;-4: error: invalid ini file</returns>
        private int evalIniLine(string s)
        {
            int retVal = 0;
            int pos;
            string sSection;
            string sKey;
            string sValue;

            // Only spaces are trimmed; a tab-indented line falls through to the key=value branch.
            s = s.TrimStart(' ');
            if (s.Equals(""))
            {
                // An empty or all-space line becomes a single space, so Substring(0, 1) has a
                // character and the " " case skips the line.
                s = " ";
            }

            switch (s.Substring(0, 1))
            {
                case CommentChar1:
                case CommentChar2:
                case CommentChar3:
                    // Comment lines are kept only before the first header; inside sections they
                    // are dropped and lost on Save.
                    if (_currentSectionName.Equals(csCommentSection))
                    {
                        _commentSections.Add(s);
                    }
                    break;
                case "[":
                    // The search starts at index 2, so "[]" has no name and is rejected with -1.
                    // "[Main] x" yields "Main" and ignores the rest.
                    pos = s.IndexOf("]", 2);
                    if (pos > 0)
                    {
                        sSection = s.Substring(1, pos - 1);
                        try
                        {
                            // A header repeated in any letter case cannot be added (-2), and the
                            // current section is not switched.
                            _iniSections.Add(sSection, new SortedList(new CaseInsensitiveComparer()));
                            _currentSectionName = sSection;
                        }
                        catch
                        {
                            retVal = -2;
                        }
                    }
                    else
                    {
                        retVal = -1;
                    }
                    break;
                case " ":
                    break;
                default:
                    // The search starts at index 1, so a line starting with "=" has no key and
                    // gives -4. "Key = a=b" gives key "Key" and value "a=b".
                    pos = s.IndexOf("=", 1);
                    if (pos > 0)
                    {
                        sKey = s.Substring(0, pos).Trim();
                        sValue = s.Substring(pos + 1).Trim();
                        // A duplicate key keeps its first value (-3). Before any header the
                        // section lookup yields null, which also ends in -3.
                        try
                        {
                            ((SortedList)_iniSections[_currentSectionName]).Add(sKey, sValue);
                        }
                        catch
                        {
                            retVal = -3;
                        }
                    }
                    else
                    {
                        retVal = -4;
                    }
                    break;
            }
            return retVal;
        }

        ///<summary>
        ///check if iniFile is open
        ///</summary>
        ///<returns>
        ///True if iniFile is open
        ///</returns>
        private bool IsIniFileOpenReadAccess()
        {
            if (_iniFileName.Equals(""))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        ///<summary>
        ///file is open with write access?
        ///</summary>
        ///<returns> 
        /// True if open
        ///</returns>
        private bool IsIniFileOpenWriteAccess()
        {
            if (_iniFileName.Equals(""))
            {
                return false;
            }
            else
            {
                return !_readOnly;
            }
        }

        ///<summary>
        ///read value from section.
        ///</summary>
        ///<param name="mySection">sorted list - the section content</param>
        ///<param name="sKey">key name</param>
        ///<param name="sDefaultValue">default value if the key is not found.</param>
        ///<returns>the content of key</returns>
        private string getValueFromSection(SortedList mySection, string sKey, string sDefaultValue)
        {
            int index;
            string retValue;
            if (mySection != null)
            {
                try
                {
                    index = mySection.IndexOfKey(sKey);
                    if (index >= 0)
                    {
                        retValue = (string)(mySection.GetByIndex(index));
                    }
                    else
                    {
                        retValue = sDefaultValue;
                    }
                }
                catch
                {
                    retValue = sDefaultValue;
                }
            }
            else
            {
                retValue = sDefaultValue;
            }
            return retValue;
        }

        /// <summary>
        /// get a section.
        /// </summary>
        /// <param name="sSection">section name</param>
        /// <param name="bCreate">create of not found</param>
        /// <returns>sorted list representing the section</returns>
        private SortedList GetSection(string sSection, bool bCreate)
        {
            int index = -1;
            SortedList retSection = null;
            try
            {
                index = _iniSections.IndexOfKey(sSection);
                if (index >= 0)
                {
                    retSection = (SortedList)(_iniSections.GetByIndex(index));
                }
            }
            catch
            {
            }
            // A lookup error leaves index at -1, so with bCreate set the section is added.
            if ((index < 0) & bCreate)
            {
                _iniSections.Add(sSection, new SortedList(new CaseInsensitiveComparer()));
                retSection = (SortedList)(_iniSections[sSection]);
            }
            return retSection;
        }

        private int GetSectionIndex(string sSection)
        {
            int index = -1;
            try
            {
                index = _iniSections.IndexOfKey(sSection);
            }
            catch
            {
            }
            return index;
        }

        private string GetOnlyFirstLine(string sValue)
        {
            int i = sValue.IndexOf("\r\n");
            if (i >= 0)
            {
                sValue = sValue.Substring(0, i);
            }
            return sValue;
        }

        private SortedList ConvertCRLFSectionToMLNumberSection(SortedList crlfSection)
        {
            SortedList newSection = new SortedList(new CaseInsensitiveComparer());
            string key;
            string val;
            string[] valSp;
            for (int i = 0; i < crlfSection.Count; i++)
            {
                val = (string)crlfSection.GetByIndex(i);
                key = (string)crlfSection.GetKey(i);
                // Example: Text = "a\r\nb" becomes Text = $!MULTILINEFIELD@#, Text1 = a, Text2 =
                // b. LF is removed and CR splits, so a lone CR also splits and a lone LF vanishes.
                if (val.IndexOf("\r") >= 0)
                {
                    newSection.Add(key, MultiLineFieldID);
                    val = val.Replace("\n", "");
                    valSp = val.Split('\r');
                    for (int j = 1; j <= valSp.Length; j++)
                    {
                        // Add throws if the section already has a key such as Text1.
                        newSection.Add(key + j.ToString(), valSp[j - 1]);
                    }
                }
                else
                {
                    newSection.Add(key, val);
                }
            }
            return newSection;
        }

        private SortedList convertMLNumberSectionToCRLFSection(SortedList mlNumberSection)
        {
            SortedList newSection = new SortedList(new CaseInsensitiveComparer());
            string key;
            string val;
            int n;
            string s;
            for (int i = 0; i < mlNumberSection.Count; i++)
            {
                key = (string)mlNumberSection.GetKey(i);
                val = (string)mlNumberSection.GetByIndex(i);
                // Keys ending in a digit are never copied: parts are gathered under their base
                // key, and plain keys of that form are dropped too.
                if (val == MultiLineFieldID && !char.IsNumber(key, key.Length - 1))
                {
                    s = "";
                    n = 1;
                    int valIndex = mlNumberSection.IndexOfKey(key + n.ToString());
                    // Parts are collected from 1 up to the first missing number. A marker with no
                    // parts gives an empty string.
                    while (valIndex >= 0)
                    {
                        s = s + (string)mlNumberSection.GetByIndex(valIndex) + "\r\n";
                        n++;
                        valIndex = mlNumberSection.IndexOfKey(key + n.ToString());
                    }
                    if (n > 1)
                    {
                        // Drops the CR LF after the last part.
                        s = s.Substring(0, s.Length - 2);
                    }
                    newSection.Add(key, s);
                }
                else if (val != MultiLineFieldID && !char.IsNumber(key, key.Length - 1))
                {
                    newSection.Add(key, val);
                }
            }
            return newSection;
        }

        private SortedList convertSpecialSectionToCRLFSection(SortedList specialSection)
        {
            SortedList newSection = new SortedList(new CaseInsensitiveComparer());
            string key;
            string val;
            for (int i = 0; i < specialSection.Count; i++)
            {
                key = ((string)(specialSection.GetKey(i)));
                val = ((string)(specialSection.GetByIndex(i)));
                val = val.Replace(Convert.ToChar(3), '\r');
                val = val.Replace(Convert.ToChar(2), '\n');
                newSection.Add(key, val);
            }
            return newSection;
        }

        private SortedList ConvertCRLFSectionToSpecialSection(SortedList crlfSection)
        {
            SortedList newSection = new SortedList(new CaseInsensitiveComparer());
            string key;
            string val;
            for (int i = 0; i < crlfSection.Count; i++)
            {
                key = ((string)(crlfSection.GetKey(i)));
                val = ((string)(crlfSection.GetByIndex(i)));
                // Keeps each value on one file line: "a\r\nb" is stored as a, char 3, char 2, b.
                // convertSpecialSectionToCRLFSection reverses this.
                val = val.Replace('\r', Convert.ToChar(3));
                val = val.Replace('\n', Convert.ToChar(2));
                newSection.Add(key, val);
            }
            return newSection;
        }

        /// <summary>
        /// Trys to find out the multiline mode. if Auto was set on open
        /// </summary>
        /// <returns>multine mode</returns>
        private MultiLineType analyzeIniFileMode()
        {
            // A mode stored in the intern section wins; -1 means none was stored.
            MultiLineType retVal = (MultiLineType)DVConvert.ToInt(ReadIntValue(IniFile.csInternSection, IniFile.csInternSectionModeKey, -1), -1);
            if (retVal == MultiLineType.mlAuto)
            {
                for (int i = 0; i < _iniSections.Count; i++)
                {
                    // Without a stored mode, any value equal to the marker means mlNumber.
                    // mlSpecial is never guessed; it only comes back from the intern section.
                    if (((SortedList)_iniSections.GetByIndex(i)).ContainsValue(IniFile.MultiLineFieldID))
                    {
                        retVal = MultiLineType.mlNumber;
                        // Setting i to Count ends the loop at the first hit.
                        i = _iniSections.Count;
                    }
                }
            }
            if (retVal == MultiLineType.mlAuto)
            {
                // A file with neither falls back to mlNone, so multi-line values written later
                // keep only their first line.
                retVal = MultiLineType.mlNone;
            }
            return retVal;
        }
    }
}
