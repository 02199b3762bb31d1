using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using EvviMex.Collections;
using EvviMex.OfficeTools.Outlook;
using EvviMex.OfficeTools.Word.Properties;

namespace EvviMex.OfficeTools.Word
{
    using Word = Microsoft.Office.Interop.Word;

    public partial class WordDocumentAdapter
    {
        /// <summary>
        /// The bookmark that marks the start position (see InsertStartPosField).
        /// </summary>
        private const string StartPosBookmarkName = "dvStartPos";
        /// <summary>
        /// Word keeps at most 255 characters in the result of a text form field.
        /// </summary>
        private const int MaxFormFieldTextLength = 255;

        #region bookmarks and form fields

        public int FillBookmarksTT(VariableCollection vc, string fieldPrefix, bool removePrefixForKeyName, bool ignoreAutoID)
        {
            return FillFieldsTT(vc, fieldPrefix, removePrefixForKeyName, ignoreAutoID, FillFieldType.Bookmarks, FillFieldOrder.FillAllWordFields);
        }

        public int FillFormFieldsTT(VariableCollection vc, string fieldPrefix, bool removePrefixForKeyName, bool ignoreAutoID)
        {
            return FillFieldsTT(vc, fieldPrefix, removePrefixForKeyName, ignoreAutoID, FillFieldType.FormFields, FillFieldOrder.FillAllWordFields);
        }

        /// <summary>
        /// Fills the bookmarks and/or form fields (fieldType) whose name starts with fieldPrefix
        /// from the collection. The key is the name without the "__id" that InsertBookmark2 and
        /// InsertFormField2 add (with ignoreAutoID) and without the prefix (with
        /// removePrefixForKeyName). A bookmark that belongs to a form field of the same name is
        /// left to the form field. FillAllWordFields fills in document order, FillAllVCFields in
        /// the order of the collection. A field that cannot be filled is reported and skipped.
        /// Returns the number of fields filled.
        /// </summary>
        public int FillFieldsTT(VariableCollection vc, string fieldPrefix, bool removePrefixForKeyName, bool ignoreAutoID, FillFieldType fieldType, FillFieldOrder fillOrder)
        {
            fieldPrefix = fieldPrefix ?? string.Empty;
            // Each target: is it a form field, its name, its key in the collection.
            List<Tuple<bool, string, string>> targets = new List<Tuple<bool, string, string>>();
            List<string> formFields = GetAllFormFieldsTT(fieldPrefix);
            if ((fieldType & FillFieldType.FormFields) != 0)
            {
                targets.AddRange(formFields.Select(n => Tuple.Create(true, n, GetFieldKey(n, fieldPrefix, removePrefixForKeyName, ignoreAutoID))));
            }
            if ((fieldType & FillFieldType.Bookmarks) != 0)
            {
                targets.AddRange(GetAllBookmarksTT(fieldPrefix).Where(n => (fieldType & FillFieldType.FormFields) == 0 || !formFields.Contains(n))
                    .Select(n => Tuple.Create(false, n, GetFieldKey(n, fieldPrefix, removePrefixForKeyName, ignoreAutoID))));
            }
            if (fillOrder == FillFieldOrder.FillAllVCFields)
            {
                targets = vc.Keys.SelectMany(k => targets.Where(t => string.Equals(t.Item3, k, StringComparison.CurrentCultureIgnoreCase))).ToList();
            }
            int count = 0;
            for (int i = 0; i < targets.Count; i++)
            {
                if (!vc.Contains(targets[i].Item3))
                {
                    continue;
                }
                string text = Convert.ToString(vc[targets[i].Item3], CultureInfo.CurrentCulture);
                try
                {
                    if (targets[i].Item1)
                    {
                        SetFormFieldText(_wordDocument.FormFields[targets[i].Item2], text);
                    }
                    else
                    {
                        UpdateBookmarkText(_wordDocument.Bookmarks[targets[i].Item2], text);
                    }
                    count++;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format(targets[i].Item1 ? Resources.msgErrorFillingFormFields : Resources.msgErrorFillingBookmarks, targets[i].Item2 + ": " + ex.Message),
                        Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return count;
        }

        /// <summary>
        /// Writes into every bookmark whose name starts with the prefix either a blank or, with
        /// withFieldName, its name (without prefix and "__id" as asked). -1 for an empty prefix,
        /// else the number of bookmarks.
        /// </summary>
        public int InitializeBookmarksTT(string prefix, bool withFieldName, bool deleteNamePrefix, bool deletePostID)
        {
            if (string.IsNullOrEmpty(prefix))
            {
                return -1;
            }
            List<string> names = GetAllBookmarksTT(prefix);
            for (int i = 0; i < names.Count; i++)
            {
                UpdateBookmarkText(_wordDocument.Bookmarks[names[i]], withFieldName ? GetFieldKey(names[i], prefix, deleteNamePrefix, deletePostID) : " ");
            }
            return names.Count;
        }

        /// <summary>
        /// The same as InitializeBookmarksTT for form fields.
        /// </summary>
        public int InitializeFormFieldsTT(string prefix, bool withFieldName, bool deleteNamePrefix, bool deletePostID)
        {
            if (string.IsNullOrEmpty(prefix))
            {
                return -1;
            }
            List<string> names = GetAllFormFieldsTT(prefix);
            for (int i = 0; i < names.Count; i++)
            {
                SetFormFieldText(_wordDocument.FormFields[names[i]], withFieldName ? GetFieldKey(names[i], prefix, deleteNamePrefix, deletePostID) : " ");
            }
            return names.Count;
        }

        /// <summary>
        /// The names of the bookmarks starting with the prefix (ignoring case; all for an empty prefix).
        /// </summary>
        public List<string> GetAllBookmarksTT(string prefix)
        {
            List<string> result = new List<string>();
            foreach (Word.Bookmark bm in _wordDocument.Bookmarks)
            {
                if (string.IsNullOrEmpty(prefix) || bm.Name.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                {
                    result.Add(bm.Name);
                }
            }
            return result;
        }

        /// <summary>
        /// The names of the form fields starting with the prefix (ignoring case; all for an empty prefix).
        /// </summary>
        public List<string> GetAllFormFieldsTT(string prefix)
        {
            List<string> result = new List<string>();
            foreach (Word.FormField ff in _wordDocument.FormFields)
            {
                if (string.IsNullOrEmpty(prefix) || ff.Name.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                {
                    result.Add(ff.Name);
                }
            }
            return result;
        }

        /// <summary>
        /// The field's name without the "__id" part (with cutPostID) and the prefix (with cutPrefix),
        /// e.g. "dvName__ab12" with prefix "dv" gives "Name".
        /// </summary>
        private string GetFieldKey(string name, string prefix, bool cutPrefix, bool cutPostID)
        {
            int idPos = name.IndexOf("__", StringComparison.Ordinal);
            if (cutPostID && idPos > 0)
            {
                name = name.Substring(0, idPos);
            }
            if (cutPrefix && name.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
            {
                name = name.Substring(prefix.Length);
            }
            return name;
        }

        /// <summary>
        /// A text longer than a form field takes is reported and cut.
        /// </summary>
        private void SetFormFieldText(Word.FormField ff, string text)
        {
            if (text.Length > MaxFormFieldTextLength)
            {
                MessageBox.Show(string.Format(Resources.TextToLongForFormField, text, ff.Name), Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                text = text.Substring(0, MaxFormFieldTextLength);
            }
            ff.Result = text;
        }

        #endregion

        #region start position and letter date

        /// <summary>
        /// Marks the selection as the start position of the document (a bookmark); an older mark
        /// is removed.
        /// </summary>
        public void InsertStartPosField()
        {
            DeleteStartPosField();
            object position = GetSelectedRange();
            _wordDocument.Bookmarks.Add(StartPosBookmarkName, ref position);
        }

        /// <summary>
        /// Selects the start position; without one a message is shown if showWarning.
        /// </summary>
        public void GotoStartPosField(bool showWarning)
        {
            if (_wordDocument.Bookmarks.Exists(StartPosBookmarkName))
            {
                _wordDocument.Bookmarks[StartPosBookmarkName].Range.Select();
            }
            else if (showWarning)
            {
                MessageBox.Show(Resources.MsgNoStartPosFound, Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void DeleteStartPosField()
        {
            if (_wordDocument.Bookmarks.Exists(StartPosBookmarkName))
            {
                _wordDocument.Bookmarks[StartPosBookmarkName].Delete();
            }
        }

        /// <summary>
        /// Inserts the letter date control at the selection; the format is asked for.
        /// </summary>
        public void InsertLetterDateField()
        {
            InsertDVLetterDate(GetSelectedRange());
        }

        #endregion

        #region document variables

        /// <summary>
        /// The document variable converted to T; defaultValue when it does not exist or does not convert.
        /// </summary>
        public T GetDocVariable<T>(string varName, T defaultValue)
        {
            int index = GetDocVariableIndex(varName);
            if (index == 0)
            {
                return defaultValue;
            }
            return DVConvert.ConvertVariable<T>(_wordDocument.Variables[index].Value, defaultValue);
        }

        /// <summary>
        /// Sets the document variable to the value as text (invariant culture). Word holds no
        /// empty variables, so an empty value deletes it.
        /// </summary>
        public void SetDocVariable(string varName, object value)
        {
            string text = Convert.ToString(value, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(text))
            {
                DeleteDocVariable(varName);
                return;
            }
            int index = GetDocVariableIndex(varName);
            if (index > 0)
            {
                _wordDocument.Variables[index].Value = text;
            }
            else
            {
                object v = text;
                _wordDocument.Variables.Add(varName, ref v);
            }
        }

        /// <summary>
        /// Deletes the document variable; false when it does not exist.
        /// </summary>
        public bool DeleteDocVariable(string varName)
        {
            int index = GetDocVariableIndex(varName);
            if (index == 0)
            {
                return false;
            }
            _wordDocument.Variables[index].Delete();
            return true;
        }

        /// <summary>
        /// The 1-based index of the document variable (name compared ignoring case), 0 when it does not exist.
        /// </summary>
        public int GetDocVariableIndex(string varName)
        {
            for (int i = 1; i <= _wordDocument.Variables.Count; i++)
            {
                if (string.Equals(_wordDocument.Variables[i].Name, varName, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// The customer's mail address: the first valid address in the text of the document (the
        /// recipient block of a letter); empty when there is none.
        /// </summary>
        public string GetCusMailAddress()
        {
            return OutlookBase.ExtractMailAddressFromText(_wordDocument.Content.Text);
        }
    }
}
