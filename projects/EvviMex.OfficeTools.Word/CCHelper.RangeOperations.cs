using System;
using System.Collections.Generic;
using EvviMex.Collections;
using Microsoft.Office.Interop.Word;

namespace EvviMex.OfficeTools.Word
{
    public partial class CCHelper
    {
        #region UpdateCCs()

        /// <summary>
        /// Fills the content controls in the range whose tag starts with fieldPrefix (all when it
        /// is empty) from the collection. The key is the tag up to the first ";" (see
        /// CC_TagInfoDelimiter), without the prefix if removePrefixForKeyName. The value
        /// CMD_CC_Delete deletes the control with its content, CMD_CC_DeleteRow the table row it
        /// stands in; check boxes take a boolean, drop-down lists select the entry with that text,
        /// picture controls load the file named, the others take the text. Locked controls are
        /// unlocked for the change and locked again. With removeCCAfterUpdate a filled control is
        /// removed and its text kept. Returns the number of controls handled.
        /// </summary>
        public int UpdateCCs(Range myRange, VariableCollection vc, string fieldPrefix, bool removePrefixForKeyName, bool removeCCAfterUpdate)
        {
            int count = 0;
            fieldPrefix = fieldPrefix ?? string.Empty;
            // A helper made without an adapter works on the document of the range.
            if (_doc == null)
            {
                _doc = myRange.Document;
            }
            List<ContentControl> l = SelectCCInRangeByTag(myRange, fieldPrefix, false, new List<ContentControl>());
            for (int i = 0; i < l.Count; i++)
            {
                ContentControl cc = l[i];
                string key = StringTools.StringToStringList(string.Concat(cc.Tag), CC_TagInfoDelimiter, StringSplitOptions.None, true)[0];
                if (removePrefixForKeyName)
                {
                    key = key.Substring(Math.Min(fieldPrefix.Length, key.Length));
                }
                if (!vc.Contains(key))
                {
                    continue;
                }
                object value = vc[key];
                string text = Convert.ToString(value);
                cc.LockContentControl = false;
                bool locked = cc.LockContents;
                cc.LockContents = false;
                count++;
                if (text == CMD_CC_Delete)
                {
                    cc.Delete(true);
                    continue;
                }
                if (text == CMD_CC_DeleteRow)
                {
                    if (cc.Range.Tables.Count > 0)
                    {
                        cc.Range.Rows[1].Delete();
                    }
                    continue;
                }
                switch (cc.Type)
                {
                    case WdContentControlType.wdContentControlCheckBox:
                        cc.Checked = DVConvert.ToBoolean(value);
                        break;
                    case WdContentControlType.wdContentControlDropdownList:
                        int index = GetIndexFromDropDownItem(text, cc);
                        if (index > 0)
                        {
                            cc.DropdownListEntries[index].Select();
                        }
                        break;
                    case WdContentControlType.wdContentControlPicture:
                        if (System.IO.File.Exists(text))
                        {
                            UpdatePictureCCEx(cc, text);
                        }
                        break;
                    case WdContentControlType.wdContentControlDate:
                        // A date is shown in the control's own display format.
                        cc.Range.Text = value is DateTime ? ((DateTime)value).ToString(cc.DateDisplayFormat) : text;
                        break;
                    default:
                        cc.Range.Text = text;
                        break;
                }
                if (removeCCAfterUpdate)
                {
                    cc.Delete(false);
                }
                else if (locked)
                {
                    cc.LockContents = true;
                }
            }
            return count;
        }

        #endregion

        #region Select controls

        /// <summary>
        /// The tags of the controls in the range whose tag starts with the prefix (all when it is
        /// empty), in document order.
        /// </summary>
        public List<string> GetCCNamesByTag(Range myRange, string prefix)
        {
            List<ContentControl> l = SelectCCInRangeByTag(myRange, prefix, false, new List<ContentControl>());
            List<string> result = new List<string>(l.Count);
            for (int i = 0; i < l.Count; i++)
            {
                result.Add(l[i].Tag);
            }
            return result;
        }

        /// <summary>
        /// The controls of the given type in the range whose tag starts with the prefix (all when
        /// it is empty).
        /// </summary>
        public List<ContentControl> SelectCCByTypeAndTag(Range myRange, WdContentControlType type, string namePrefix)
        {
            return SelectContentControlsByType(myRange, namePrefix, new List<WdContentControlType> { type });
        }

        /// <summary>
        /// Adds to l the controls in the range whose tag starts with tagName, ignoring case (all
        /// when tagName is empty); with stopAfterFirstFound only the first one. Returns l.
        /// </summary>
        public List<ContentControl> SelectCCInRangeByTag(Range myRange, string tagName, bool stopAfterFirstFound, List<ContentControl> l)
        {
            ContentControls ccs = myRange.ContentControls;
            for (int i = 1; i <= ccs.Count; i++)
            {
                ContentControl cc = ccs[i];
                if (string.IsNullOrEmpty(tagName) || string.Concat(cc.Tag).StartsWith(tagName, StringComparison.CurrentCultureIgnoreCase))
                {
                    l.Add(cc);
                    if (stopAfterFirstFound)
                    {
                        break;
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// The outermost text and rich-text controls in the range: those without a parent control
        /// inside the range. With enclosingCC (the control the range lies in) that control is the
        /// one root.
        /// </summary>
        public List<ContentControl> GetAllRootTextCCsInRange(Range myRange, ContentControl enclosingCC = null)
        {
            List<ContentControl> l = new List<ContentControl>();
            if (enclosingCC != null)
            {
                l.Add(enclosingCC);
                return l;
            }
            List<WdContentControlType> textTypes = new List<WdContentControlType> { WdContentControlType.wdContentControlText, WdContentControlType.wdContentControlRichText };
            List<ContentControl> all = SelectContentControlsByType(myRange, string.Empty, textTypes);
            for (int i = 0; i < all.Count; i++)
            {
                ContentControl parent = all[i].ParentContentControl;
                if (parent == null || parent.Range.Start < myRange.Start || parent.Range.End > myRange.End)
                {
                    l.Add(all[i]);
                }
            }
            return l;
        }

        #endregion

        #region GetNextCC() / GetPrevCC()

        /// <summary>
        /// The control of the document that starts next after the start of the range (the nested
        /// controls of a control come right after it); null when there is none.
        /// </summary>
        public ContentControl GetNextCC(Range aktRange)
        {
            if (aktRange == null)
                return null;
            ContentControl result = null;
            ContentControls ccs = aktRange.Document.ContentControls;
            for (int i = 1; i <= ccs.Count; i++)
            {
                int start = ccs[i].Range.Start;
                if (start > aktRange.Start && (result == null || start < result.Range.Start))
                {
                    result = ccs[i];
                }
            }
            return result;
        }

        /// <summary>
        /// The control of the document that starts last before the start of the range; null when
        /// there is none.
        /// </summary>
        public ContentControl GetPrevCC(Range aktRange)
        {
            if (aktRange == null)
                return null;
            ContentControl result = null;
            ContentControls ccs = aktRange.Document.ContentControls;
            for (int i = 1; i <= ccs.Count; i++)
            {
                int start = ccs[i].Range.Start;
                if (start < aktRange.Start && (result == null || start > result.Range.Start))
                {
                    result = ccs[i];
                }
            }
            return result;
        }

        #endregion

        #region Mark, unprotect, remove

        /// <summary>
        /// Gives all unlocked input controls of the document (headers and footers included) a
        /// grey background, or takes it away again. iStatus 1 marks, 0 toggles the state stored in
        /// the document variable "MarkUnprotectedCCFields", any other value (such as -1) unmarks;
        /// the caller stores the new state. Returns the number of controls changed.
        /// </summary>
        public int MarkUnprotectedCCFields(int iStatus)
        {
            bool mark = iStatus == 1 || (iStatus == 0 && !_wda.GetDocVariable<bool>("MarkUnprotectedCCFields", false));
            List<Range> ranges = _wda.GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange.HeaderAndFooter);
            ranges.Insert(0, _doc.Content);
            int count = 0;
            for (int r = 0; r < ranges.Count; r++)
            {
                List<ContentControl> l = SelectCCInRangeByTag(ranges[r], string.Empty, false, new List<ContentControl>());
                for (int i = 0; i < l.Count; i++)
                {
                    if (IsInputFieldCC(l[i].Type) && !l[i].LockContents)
                    {
                        l[i].Range.Shading.BackgroundPatternColor = mark ? WdColor.wdColorGray25 : WdColor.wdColorAutomatic;
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Unlocks the controls in the range whose tag starts with the prefix (all when it is
        /// empty): the control itself if unlockControl, its content if unlockContent. Returns the
        /// number of controls found.
        /// </summary>
        public int UnprotectAllContentControlsInRange(Range myRange, string prefix, bool unlockControl, bool unlockContent)
        {
            List<ContentControl> l = SelectCCInRangeByTag(myRange, prefix, false, new List<ContentControl>());
            for (int i = 0; i < l.Count; i++)
            {
                if (unlockControl)
                    l[i].LockContentControl = false;
                if (unlockContent)
                    l[i].LockContents = false;
            }
            return l.Count;
        }

        /// <summary>
        /// Removes the controls in the range whose tag starts with the prefix (all when it is
        /// empty); their text stays in the document. Returns the number removed.
        /// </summary>
        public int RemoveAllContentControlsInRange(Range myRange, string prefix)
        {
            List<ContentControl> l = SelectCCInRangeByTag(myRange, prefix, false, new List<ContentControl>());
            // From the last to the first, so removing a control never touches one still to come.
            for (int i = l.Count - 1; i >= 0; i--)
            {
                l[i].LockContentControl = false;
                l[i].Delete(false);
            }
            return l.Count;
        }

        #endregion

        #region Highlight internals

        /// <summary>
        /// Highlights every control nested in myCC with the one colour; returns how many.
        /// </summary>
        private int HighlightCCInRangePatternIntern(ContentControl myCC, WdColorIndex partColor)
        {
            List<ContentControl> l = SelectCCInRangeByTag(myCC.Range, string.Empty, false, new List<ContentControl>());
            int r = 0;
            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].ID != myCC.ID)
                {
                    HighlightCC(l[i], partColor);
                    r++;
                }
            }
            return r;
        }

        /// <summary>
        /// Highlights the controls directly nested in myCC with colorList[colorIndex] and goes on
        /// one level deeper with the next colour; colour 0 is kept for the root controls, so the
        /// index wraps to 1. Returns the number of controls highlighted.
        /// </summary>
        private int HighlightAllCCInRangeSpezIntern(ContentControl myCC, List<WdColorIndex> colorList, int colorIndex)
        {
            int nextIndex = colorIndex + 1 < colorList.Count ? colorIndex + 1 : (colorList.Count > 1 ? 1 : 0);
            List<ContentControl> l = SelectCCInRangeByTag(myCC.Range, string.Empty, false, new List<ContentControl>());
            int r = 0;
            for (int i = 0; i < l.Count; i++)
            {
                ContentControl parent = l[i].ParentContentControl;
                if (parent != null && parent.ID == myCC.ID)
                {
                    HighlightCC(l[i], colorList[colorIndex]);
                    r++;
                    r = r + HighlightAllCCInRangeSpezIntern(l[i], colorList, nextIndex);
                }
            }
            return r;
        }

        #endregion
    }
}
