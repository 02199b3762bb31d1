using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvviMex.OfficeTools.Word.Properties;

namespace EvviMex.OfficeTools.Word
{
    using Word = Microsoft.Office.Interop.Word;

    public partial class WordDocumentAdapter
    {
        #region styles

        /// <summary>
        /// The style with this local name, ignoring case; null when the document has none.
        /// </summary>
        public Word.Style GetStyle(string styleName)
        {
            foreach (Word.Style style in _wordDocument.Styles)
            {
                if (string.Equals(style.NameLocal, styleName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return style;
                }
            }
            return null;
        }

        public bool StyleExists(string styleName)
        {
            return GetStyle(styleName) != null;
        }

        /// <summary>
        /// Lets the style pane recommend only the given styles; a name the document lacks is
        /// reported. Word's Visibility works the other way round: true hides a style.
        /// </summary>
        public void ShowOnlyPreferedStyles(List<string> styleNames)
        {
            for (int i = 0; i < styleNames.Count; i++)
            {
                if (!StyleExists(styleNames[i]))
                {
                    MessageBox.Show(string.Format(Resources.msgAuthorStyleNotExist, styleNames[i]), Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            foreach (Word.Style style in _wordDocument.Styles)
            {
                bool prefered = styleNames.Exists(n => string.Equals(n, style.NameLocal, StringComparison.CurrentCultureIgnoreCase));
                style.Visibility = !prefered;
            }
            _wordDocument.FormattingShowFilter = Word.WdShowFilter.wdShowFilterFormattingRecommended;
        }

        /// <summary>
        /// Deletes the document's own styles (built-in ones never) of the checked types. With a
        /// prefix, havePrefix picks the names starting with it, otherwise the names not starting
        /// with it; onlyNotInUse spares styles the document uses. With simulate nothing is
        /// deleted. deletedStyles gets the names (to be) deleted; a style that cannot be deleted
        /// is reported and left out. Returns their number.
        /// </summary>
        public int DeleteStyles(string prefix, bool onlyNotInUse, bool havePrefix, bool characterStyles, bool paragraphStyles,
            bool tableStyles, bool listStyles, bool simulate, out List<string> deletedStyles)
        {
            deletedStyles = new List<string>();
            List<Word.Style> candidates = new List<Word.Style>();
            foreach (Word.Style style in _wordDocument.Styles)
            {
                if (style.BuiltIn)
                {
                    continue;
                }
                switch (style.Type)
                {
                    case Word.WdStyleType.wdStyleTypeCharacter:
                        if (!characterStyles) continue;
                        break;
                    case Word.WdStyleType.wdStyleTypeTable:
                        if (!tableStyles) continue;
                        break;
                    case Word.WdStyleType.wdStyleTypeList:
                        if (!listStyles) continue;
                        break;
                    default:
                        if (!paragraphStyles) continue;
                        break;
                }
                if (!string.IsNullOrEmpty(prefix) && style.NameLocal.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase) != havePrefix)
                {
                    continue;
                }
                if (onlyNotInUse && IsStyleInUse(style))
                {
                    continue;
                }
                candidates.Add(style);
            }
            for (int i = 0; i < candidates.Count; i++)
            {
                string name = candidates[i].NameLocal;
                if (!simulate)
                {
                    try
                    {
                        candidates[i].Delete();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(string.Format(Resources.msgErrorDeleteStyle, name, ex.Message), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }
                }
                deletedStyles.Add(name);
            }
            _styleCache.Clear();
            return deletedStyles.Count;
        }

        /// <summary>
        /// A table style is in use when a table has it, a paragraph style when a paragraph of the
        /// text, the headers or the footers has it; other styles answer with Word's InUse.
        /// </summary>
        private bool IsStyleInUse(Word.Style style)
        {
            switch (style.Type)
            {
                case Word.WdStyleType.wdStyleTypeTable:
                    return IsTableStyleInUse(style.NameLocal);
                case Word.WdStyleType.wdStyleTypeCharacter:
                case Word.WdStyleType.wdStyleTypeList:
                    return style.InUse;
            }
            List<Word.Range> ranges = GetAllUsedHeaderOrFooterRanges(EHeaderFooterRange.HeaderAndFooter);
            ranges.Insert(0, _wordDocument.Content);
            for (int r = 0; r < ranges.Count; r++)
            {
                for (int i = 1; i <= ranges[r].Paragraphs.Count; i++)
                {
                    Word.Style paraStyle = ranges[r].Paragraphs[i].Style as Word.Style;
                    if (paraStyle != null && string.Equals(paraStyle.NameLocal, style.NameLocal, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        #region list styles

        /// <summary>
        /// Creates or changes the bullet list style. The sizes are in cm: the bullet of level 1
        /// stands at indentLevel1, the text indentNumberToText after the bullet, and each level
        /// indentNextLevel further in. Levels 1 to 3 take their bullet character and font from
        /// unicode and font; levels 4 to 9 repeat them. With linkedStylePrefix, level n is linked
        /// to the paragraph style "prefix n" if it exists.
        /// </summary>
        public Word.Style CreateOrUpdateListStyleBullet(string styleName, float indentLevel1, float indentNumberToText, float indentNextLevel,
            int[] unicode, string[] font, string linkedStylePrefix)
        {
            Word.Style style = GetOrAddListStyle(styleName);
            for (int i = 1; i <= 9; i++)
            {
                Word.ListLevel level = style.ListTemplate.ListLevels[i];
                level.NumberStyle = Word.WdListNumberStyle.wdListNumberStyleBullet;
                level.NumberFormat = char.ConvertFromUtf32(unicode[(i - 1) % 3]);
                level.Font.Name = font[(i - 1) % 3];
                SetListLevelPositions(level, i, indentLevel1, indentNumberToText, indentNextLevel, linkedStylePrefix);
            }
            return style;
        }

        /// <summary>
        /// Creates or changes the numbered list style: level n is numbered "1.", "1.1." and so on
        /// and restarts after the level above; sizes and linking as in CreateOrUpdateListStyleBullet.
        /// </summary>
        public Word.Style CreateOrUpdateListStyleNumber(string styleName, float indentLevel1, float indentNumberToText, float indentNextLevel,
            string linkedStylePrefix)
        {
            Word.Style style = GetOrAddListStyle(styleName);
            string numberFormat = string.Empty;
            for (int i = 1; i <= 9; i++)
            {
                Word.ListLevel level = style.ListTemplate.ListLevels[i];
                numberFormat = numberFormat + "%" + i.ToString() + ".";
                level.NumberStyle = Word.WdListNumberStyle.wdListNumberStyleArabic;
                level.NumberFormat = numberFormat;
                level.ResetOnHigher = i - 1;
                level.StartAt = 1;
                SetListLevelPositions(level, i, indentLevel1, indentNumberToText, indentNextLevel, linkedStylePrefix);
            }
            return style;
        }

        /// <summary>
        /// Applies the list style to the range (the selection when null) and sets the list level
        /// if level is 1 or more; a missing style is reported.
        /// </summary>
        public void ApplyListStyle(string listStyleName, int level, Word.Range myRange)
        {
            Word.Style style = GetStyle(listStyleName);
            if (style == null)
            {
                MessageBox.Show(string.Format(Resources.MsgInfoToggleStyleStyleNotExist, listStyleName), Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (myRange == null)
            {
                myRange = GetSelectedRange();
            }
            if (myRange == null)
            {
                return;
            }
            myRange.Style = style;
            if (level > 0)
            {
                myRange.ListFormat.ListLevelNumber = level;
            }
        }

        private Word.Style GetOrAddListStyle(string styleName)
        {
            Word.Style style = GetStyle(styleName);
            if (style == null)
            {
                object styleType = Word.WdStyleType.wdStyleTypeList;
                style = _wordDocument.Styles.Add(styleName, ref styleType);
                _styleCache.Remove(styleName.ToLower());
            }
            return style;
        }

        private void SetListLevelPositions(Word.ListLevel level, int levelNumber, float indentLevel1, float indentNumberToText, float indentNextLevel, string linkedStylePrefix)
        {
            float numberPosition = indentLevel1 + (levelNumber - 1) * indentNextLevel;
            level.Alignment = Word.WdListLevelAlignment.wdListLevelAlignLeft;
            level.TrailingCharacter = Word.WdTrailingCharacter.wdTrailingTab;
            level.NumberPosition = WordBase.CentimetersToPoints(numberPosition);
            level.TextPosition = WordBase.CentimetersToPoints(numberPosition + indentNumberToText);
            level.TabPosition = level.TextPosition;
            if (!string.IsNullOrEmpty(linkedStylePrefix) && StyleExists(linkedStylePrefix + " " + levelNumber.ToString()))
            {
                level.LinkedStyle = linkedStylePrefix + " " + levelNumber.ToString();
            }
        }

        #endregion
    }
}
