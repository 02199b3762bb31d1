/*
 * Finds, fills, resets, unlocks and highlights Word content controls in the document behind a
 * WordDocumentAdapter, searching the main text and, on request, the used header and footer ranges.
 * Picture controls get their image replaced or resized using hints read from the control's Tag,
 * which is split on ";" into entries such as "SizeMode=..." or "MaxWidth=...". Date controls get
 * their display locale rewritten, and text controls can be filled from .docx building-block files
 * named after their tag. Many edits lift LockContents, and, while the document is unprotected,
 * TrackRevisions, for the duration of the change and restore them afterwards. _wda and _doc are
 * set only by the adapter constructor, so that constructor must be used before any method that
 * reaches the document.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using WdBuiltinStyle = Microsoft.Office.Interop.Word.WdBuiltinStyle;
using WdContentControlType = Microsoft.Office.Interop.Word.WdContentControlType;
using EvviMex;
using EvviMex.Collections;
using EvviMex.OfficeTools.Word;
using EvviMex.OfficeTools.Word.Properties;
using Microsoft.Office.Core;
using WdColor = Microsoft.Office.Interop.Word.WdColor;
using WdInformation = Microsoft.Office.Interop.Word.WdInformation;

namespace EvviMex.OfficeTools.Word
{
    public partial class CCHelper
    {
        #region Declarations

        public const string CMD_CC_Delete = "$DELETE$";
        public const string CMD_CC_DeleteRow = "$DELETEROW$";
        /// <summary>
        /// Separates tag entries; a tag like "Photo;MaxWidth=5" splits into "Photo" and
        /// "MaxWidth=5", and each entry is then split again on "=".
        /// </summary>
        public const string CC_TagInfoDelimiter = ";";

        /// <summary>
        /// Keys looked up in key=value tag entries; all are compared case-insensitively under the
        /// current culture, so "maxwidth=5" matches KeyMaxWidth.
        /// </summary>
        public const string CC_KeyPictureSizeMode = "SizeMode";
        public const string KeyMaxWidth = "MaxWidth";
        public const string KeyMaxHeight = "MaxHeight";

        /// <summary>
        /// The adapter supplies header/footer ranges and type-based searches; _doc is its
        /// WordDocument, cached once at construction.
        /// </summary>
        WordDocumentAdapter _wda;
        Document _doc;

        #endregion

        #region Init()

        /// <summary>
        /// Leaves _wda and _doc null, so only methods that work purely on passed-in values, such as
        /// GetPictureSizeModeFromTagName, can be used from an instance built this way.
        /// </summary>
        public CCHelper()
        {

        }

        public CCHelper(WordDocumentAdapter wda)
        {
            _wda = wda;
            _doc = wda.WordDocument;
        }

        #endregion

        #region GetContentControls

        /// <summary>
        /// Collects the controls whose tag matches tagName, first from the whole main text, then
        /// from each used header/footer range the adapter returns for inclHeaderFooter. The same
        /// list goes into SelectCCInRangeByTag and comes back for every range, so results
        /// accumulate in search order. The stop check here runs after each range, not after each
        /// control.
        /// </summary>
        public List<ContentControl> SelectContentControlsByTag(bool inclBody, EHeaderFooterRange inclHeaderFooter, string tagName, 
                                                                bool stopAfterFirstFound)
        {
            List<ContentControl> l = new List<ContentControl>();
            // Nothing to search: the result is an empty list, never null.
            if(!inclBody && inclHeaderFooter == EHeaderFooterRange.None)
                return l;

            // Textboxen im Body suchen
            if (inclBody)
            {
                l = SelectCCInRangeByTag(_doc.Content, tagName, stopAfterFirstFound, l);
                // A body match ends the search before any header/footer range is requested.
                if (l.Count > 0 & stopAfterFirstFound)
                    return l;
            }

            // Textboxen im Header Footer suchen
            if (inclHeaderFooter != EHeaderFooterRange.None)
            {
                List<Range> rl = _wda.GetAllUsedHeaderOrFooterRangesOptimized(inclHeaderFooter);
                // No used header/footer ranges: return whatever the body search produced.
                if (rl.Count == 0) return l;
                for (int i = 0; i < rl.Count; i++)
                {
                    l = SelectCCInRangeByTag(rl[i], tagName, stopAfterFirstFound, l);
                    if (l.Count > 0 & stopAfterFirstFound)
                        break;
                }
            }

            return l;
        }

        /// <summary>
        /// Gathers every control in myRange that matches tagFilter (empty by default), then keeps
        /// only the listed types if myAcceptedTypes is given; null keeps every type.
        /// </summary>
        private List<ContentControl> SelectContentControlsByType(Range myRange, string tagFilter = "", List<WdContentControlType> myAcceptedTypes = null)
        {
            List<ContentControl> l = new List<ContentControl>(20);
            l = SelectCCInRangeByTag(myRange, tagFilter, false, l);

            if (myAcceptedTypes != null)
            {
                // Walks backwards so that RemoveAt does not shift the indices still to be visited.
                for (int i = l.Count - 1; i >= 0; i--)
                {
                    if (!myAcceptedTypes.Contains(l[i].Type))
                    {
                        l.RemoveAt(i);
                    }
                }
            }
            return l;
        }

        #endregion

        #region IsRangeInCC()

        /// <summary>
        /// Works on a duplicate so the caller's range is untouched, collapses it to the single
        /// point Start+offset and asks Word for the enclosing control. Example: a range starting at
        /// 120 with offset -1 tests position 119.
        /// </summary>
        public bool IsRangeInCC(Range testRange, int offset = 0)
        {
            Range r = testRange.Duplicate;
            r.Start = r.Start + offset;
            r.End = r.Start;
            return (r.ParentContentControl != null);
        }

        #endregion

        #region GetNextUnprotectedCC()

        /// <summary>
        /// Sucht im Dokument die nächste CC ab aktCC, die ein Eingabefeld ist und nicht Sperrgeschützt ist.
        /// Existiert keine mehr im Dokument, so wird null zurückgegeben.
        /// </summary>
        /// <param name="aktCC">Aktuelles CC, ab dem gesucht wird.</param>
        /// <returns>CC if found or null if not found.</returns>
        public ContentControl GetNextUnprotectedCC(ContentControl aktCC)
        {
            if (aktCC == null)
                return (null);

            ContentControl cc = null;

            // The walk starts with aktCC itself, so an unlocked input control passed in is
            // returned unchanged; only otherwise does GetNextCC step forward until one qualifies
            // or none remain.
            cc = aktCC;
            do
            {
                if (IsInputFieldCC(cc.Type) && cc.LockContents == false)
                    return cc;

                cc = GetNextCC(cc.Range);
            } while (cc != null);
            return null;
        }

        public ContentControl GetPrevUnprotectedCC(ContentControl aktCC)
        {
            if (aktCC == null)
                return (null);

            ContentControl cc = null;

            // Mirror of the forward search: aktCC itself is tested first, then GetPrevCC steps
            // backwards.
            cc = aktCC;
            do
            {
                if (IsInputFieldCC(cc.Type) && cc.LockContents == false)
                    return cc;

                cc = GetPrevCC(cc.Range);
            } while (cc != null);
            return null;
        }

        /// <summary>
        /// Types the user can type into or pick a value from; picture, group and every other type
        /// return false, so the navigation above skips them.
        /// </summary>
        private bool IsInputFieldCC(Microsoft.Office.Interop.Word.WdContentControlType typ)
        {
            switch (typ)
            {
                case Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlRichText:
                case Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlText:
                case Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlComboBox:
                case Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlDropdownList:
                case Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlBuildingBlockGallery:
                case Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlDate:
                case Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlCheckBox:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region GetIndexFromDropDownItem

        /// <summary>
        /// Liefert den Index eines Items einer CC_DrowDown Liste anhand des LIstenItem-Text. Wird es nicht gefunden
        /// so wird -1 zurück geliefert. Ein ev. gefundenes Item wird nicht ausgewählt.
        /// </summary>
        /// <param name="sText">Text des gesuchten ListenItems</param>
        /// <param name="myDrowDown">CC vom Typ DropDownList oder ComboBox</param>
        /// <returns>Index des gefundenen Listenitems oder -1 wenn nix gefunden.</returns>
        private int GetIndexFromDropDownItem(string sText, ContentControl myDrowDown)
        {
            // Dropdown entries are 1-based as in the Word object model, so a returned index can be
            // used directly with DropdownListEntries. The comparison is exact and case-sensitive,
            // and the first match wins.
            for (int i = 1; i <= myDrowDown.DropdownListEntries.Count; i++)
            {
                if (myDrowDown.DropdownListEntries[i].Text == sText)
                    return i;
            }
            return -1;
        }
        #endregion

        #region UpdateFotoCC()

        /// <summary>
        /// Empties a control in three steps: nested controls are removed (empty filter), then
        /// tables, then the remaining text is replaced, so the control ends up holding one space
        /// character.
        /// </summary>
        public void DeleteAllContentInCCRange(ContentControl myCC)
        {
            // Iterate all inner ContentControls
            RemoveAllContentControlsInRange(myCC.Range, string.Empty);

            // Delete all Tables
            for (int i = myCC.Range.Tables.Count; i >= 1; i--)
            {
                // Tables are deleted from the highest index down so the lower indices stay valid;
                // a table whose deletion throws is skipped and the loop goes on.
                try
                {
                    myCC.Range.Tables[i].Delete();
                }
                catch (Exception)
                {
                }
            }
            myCC.Range.Text = @" ";
        }

        /// <summary>
        /// A size mode written in the tag wins over defaultPictureSizeMode; the default applies
        /// only when the tag parse yields Undefined. factor is passed through unchanged and only
        /// matters for UsePercentFactor.
        /// </summary>
        public void UpdatePictureCCEx(ContentControl myCC, string filename, CCPictureSizeMode defaultPictureSizeMode = CCPictureSizeMode.UseOldSize, int factor = 100)
        {
            // PictureScaling darauf achten aus TagName lesen
            CCPictureSizeMode pictureSizeMode = GetPictureSizeModeFromTagName(myCC.Tag);
            if (pictureSizeMode == CCPictureSizeMode.Undefined)
            {
                pictureSizeMode = defaultPictureSizeMode;
            }
            UpdatePictureCC(myCC, filename, pictureSizeMode, factor);
        }

        /// <summary>
        /// string.Concat turns a null tag into an empty string before the split. A tag with fewer
        /// than two entries, such as a bare name, gives None. With exactly two entries, the second
        /// is either a plain number converted straight to the enum or must read "SizeMode=value";
        /// anything else gives None. Example: "Photo;SizeMode=x" splits into "Photo" and
        /// "SizeMode=x", then into "SizeMode" and "x", and x is converted with None as the
        /// fallback.
        /// </summary>
        public CCPictureSizeMode GetPictureSizeModeFromTagName(string tag)
        {
            // nachsehen ob das gewünschte Bild Parameter in den Tags hat (;vergößern=x)
            List<string> sl = StringTools.StringToStringList(string.Concat(tag), CC_TagInfoDelimiter, StringSplitOptions.RemoveEmptyEntries, true);
            if (sl.Count < 2)
            {
                return (CCPictureSizeMode.None);
            }
            #region sl.Count == 2
            if (sl.Count == 2)
            {
                // der Summarytext
                if (StringTools.IsNumeric(sl[1]))
                {
                    // A purely numeric second entry is taken as the enum value itself, with no key
                    // in front.
                    return (DVConvert.ConvertVariable<CCPictureSizeMode>(sl[1], CCPictureSizeMode.None));
                }

                // der dynamic Tag maxWidth=10
                List<string> l2 = StringTools.StringToStringList(sl[1], "=", StringSplitOptions.RemoveEmptyEntries, true);
                // wenn nicht 2 dann wieder raus
                if (l2.Count != 2)
                    return (CCPictureSizeMode.None);

                // wenn der erkannte Name nicht der vorgesehene ist dann wieder raus
                if (l2[0].Equals(CC_KeyPictureSizeMode, StringComparison.CurrentCultureIgnoreCase) == false )
                    return (CCPictureSizeMode.None);
                
                // resultat holen
                return (DVConvert.ConvertVariable<CCPictureSizeMode>(l2[1], CCPictureSizeMode.None));
            }
            #endregion

            // With three or more entries, scanning starts at the second entry. The first
            // "SizeMode=" entry found wins.
            for (int i = 1; i < sl.Count; i++)
            {
                // Unlike the two-entry case, a bare numeric entry is not accepted here; malformed
                // entries and other keys such as MaxWidth are skipped instead of ending the
                // search.
                List<string> l2 = StringTools.StringToStringList(sl[i], "=", StringSplitOptions.RemoveEmptyEntries, true);
                if (l2.Count != 2)
                    continue;
                if (l2[0].Equals(CC_KeyPictureSizeMode, StringComparison.CurrentCultureIgnoreCase) == false)
                    continue;
                return (DVConvert.ConvertVariable<CCPictureSizeMode>(l2[1], CCPictureSizeMode.None));
            }
            return (CCPictureSizeMode.None);
        }

        /// <summary>
        /// Collects the MaxWidth and MaxHeight values from the tag as strings, scanning every entry
        /// including the first; other keys and malformed entries are ignored. Example:
        /// "Photo;MaxWidth=5;MaxHeight=4" yields MaxWidth "5" and MaxHeight "4". A null or empty
        /// tag yields an empty collection.
        /// </summary>
        public VariableCollection GetInfosFromTagName(string tag)
        {
            VariableCollection vc = new VariableCollection(false);
            // nachsehen ob das gewünschte Bild Parameter in den Tags hat (;vergößern=x)
            List<string> sl = StringTools.StringToStringList(string.Concat(tag), CC_TagInfoDelimiter, StringSplitOptions.RemoveEmptyEntries, true);
            for (int i = 0; i < sl.Count; i++)
            {
                // wenn der erkannte Name nicht der vorgesehene ist dann wieder raus
                List<string> l2 = StringTools.StringToStringList(sl[i], "=", StringSplitOptions.RemoveEmptyEntries, true);
                if (l2.Count != 2)
                    continue;
                if (l2[0].Equals(KeyMaxWidth, StringComparison.CurrentCultureIgnoreCase))
                {
                    vc.Add(KeyMaxWidth, l2[1]);
                }
                if (l2[0].Equals(KeyMaxHeight, StringComparison.CurrentCultureIgnoreCase))
                {
                    vc.Add(KeyMaxHeight, l2[1]);
                }
            }
            return vc;
        }

        /// <summary>
        /// Replaces the first inline picture of myCC with the file. If the name is empty or the
        /// file is missing, it keeps the existing picture and re-applies that picture's own
        /// dimensions with the aspect lock cleared. The control must already hold at least one
        /// inline shape, because its size is read before the file check.
        /// </summary>
        public void UpdatePictureCC(ContentControl myCC, string filename, CCPictureSizeMode pictureSizeMode, int factor = 100)
        {
            bool blFormTR = false;
            bool blFormlock = false;

            // Revision tracking and the content lock are lifted only when the document has no
            // protection; under protection both flags stay false, so nothing is restored at the
            // end either.
            if (myCC.Range.Document.ProtectionType == WdProtectionType.wdNoProtection )
            {
                blFormTR = _doc.TrackRevisions;
                if (blFormTR == true )
                    _doc.TrackRevisions = false;

                blFormlock = myCC.LockContents;
                if (blFormlock == true)
                    myCC.LockContents = false;
            }

            // Größe des alten Bildes der myCC holen
            float height = myCC.Range.InlineShapes[1].Width;
            float width = myCC.Range.InlineShapes[1].Height;

            // Neues Bild einfügen
            if (!string.IsNullOrEmpty(filename) && System.IO.File.Exists(filename))
            {
                // Altes Bild löschen
                myCC.Range.InlineShapes[1].Delete();

                InlineShape s = myCC.Range.InlineShapes.AddPicture(filename, false);

                // The aspect ratio is locked by default so that setting one side scales the other;
                // UseOldSize unlocks it to force both old sides at once.
                s.LockAspectRatio = MsoTriState.msoTrue;
                switch (pictureSizeMode)
                {
                    case CCPictureSizeMode.UseOldSize:
                        s.LockAspectRatio = MsoTriState.msoFalse;
                        SetCCPictureWidthAndHeight(s, height, width);
                        break;
                    case CCPictureSizeMode.UseOldHeight:
                        // Only the old height is applied, and the width follows the new picture's
                        // proportions; UseOldWidth does the same for the width.
                        SetCCPictureWidthAndHeight(s, width: -1, height: width);
                        break;
                    case CCPictureSizeMode.UseOldWidth:
                        SetCCPictureWidthAndHeight(s, width: height, height: -1);
                        break;
                    case CCPictureSizeMode.UsePercentFactor:
                        // ScaleWidth is a percentage of the picture's original width, so factor
                        // 100 keeps the inserted size and 50 halves the width.
                        s.ScaleWidth = factor;
                        break;
                    case CCPictureSizeMode.None:
                        // it didn't change.
                        break;
                    default:
                        break;
                }

            }
            else
            {
                // No usable file: the old picture stays and is set back to its measured size.
                InlineShape s = myCC.Range.InlineShapes[1];
                s.LockAspectRatio = MsoTriState.msoFalse;
                s.Width = height;
                s.Height = width;
            }

            // Only the flags actually cleared above are set again, the lock before tracking.
            if (blFormlock == true)
                myCC.LockContents = true;

            if (blFormTR == true )
                _doc.TrackRevisions = true;
        }

        /// <summary>
        /// Applies the single-control overload to every control with this tag in the body, headers
        /// and footers. Tracking is switched off once around the whole loop; each inner call then
        /// finds it off and leaves it off, and it is restored only here. Example: three matching
        /// controls in body and footer all get the same picture and mode.
        /// </summary>
        public void UpdatePictureCC(string tag, string filename, CCPictureSizeMode pictureSizeMode, int factor = 100)
        {
            List<ContentControl> clPictures = SelectContentControlsByTag(true, EHeaderFooterRange.HeaderAndFooter, tag, false);
            if (clPictures.Count == 0) return;

            bool blFormTR = _doc.TrackRevisions;
            _doc.TrackRevisions = false;

            for (int i = 0; i < clPictures.Count; i++)
            {
                ContentControl cc = clPictures[i];
                UpdatePictureCC(cc, filename, pictureSizeMode, factor);
            }

            if (blFormTR == true)
                _doc.TrackRevisions = true;
        }

        #endregion

        #region SetCCPictureWidthAndHeight()

        /// <summary>
        /// Sizes a shape in points; a value of zero or below leaves that side alone, so -1 marks
        /// "skip". If Word does not take a value to within one point, the shape is selected and the
        /// value is set again. Example: asking for 150 and reading back 149.5 is accepted, while
        /// reading back 120 triggers the retry. The user's selection is saved before the first
        /// retry and reselected at the end.
        /// </summary>
        public void SetCCPictureWidthAndHeight(InlineShape myShape, float width=-1, float height=-1)
        {
            Range exSelectRange = null;
            if (width > 0)
            {
                myShape.Width = width;
                if (myShape.Width > width + 1 || myShape.Width < width - 1)
                {
                    exSelectRange = myShape.Application.Selection.Range;
                    myShape.Select();
                    myShape.Width = width;
                }
            }
            if (height > 0)
            {
                myShape.Height = height;
                if (myShape.Height > height + 1 || myShape.Height < height - 1)
                {
                    // The selection is saved only once, so a height retry does not overwrite the
                    // range saved before the width retry with the shape's own selection.
                    if (exSelectRange == null)
                    {
                        exSelectRange = myShape.Application.Selection.Range;
                    }
                    myShape.Select();
                    myShape.Height = height;
                }
            }

            if (exSelectRange != null)
                exSelectRange.Select();
        }

        #endregion

        #region ChangeFoto()

        /// <summary>
        /// Reads MaxWidth and MaxHeight from the tag in centimetres, falling back to the defaults,
        /// which are therefore centimetres too. Both are converted to points, and the picture is
        /// fitted with zoom on. Example: tag "Photo;MaxWidth=5" with defaults 4 and 3 fits the
        /// picture into 5 cm by 3 cm.
        /// </summary>
        public void ChangeFotoEx(ContentControl myCC, string filename, float defaultMaxWidth, float defaultMaxHeight)
        {
            float widthMax = defaultMaxWidth;
            float heightMax = defaultMaxHeight;

            // Maximale Größen aus den Tags holen
            VariableCollection vc = GetInfosFromTagName(myCC.Tag);
            widthMax = vc.GetVariable<float>(KeyMaxWidth, defaultMaxWidth);
            heightMax = vc.GetVariable<float>(KeyMaxHeight, defaultMaxHeight);

            // Werte sind in CM --> Umrechnen in Point
            widthMax = WordBase.CentimetersToPoints(widthMax);
            heightMax = WordBase.CentimetersToPoints(heightMax);

            // Bild ändern
            ChangeFoto(myCC, filename, widthMax, heightMax, true);
        }

        /// <summary>
        /// Unconditionally deletes the control's first inline shape and inserts the file, so the
        /// control must already hold a picture and the file must exist. maxWidth and maxHeight are
        /// in points, and zero or less means no limit on that side. Protection handling matches
        /// UpdatePictureCC.
        /// </summary>
        public void ChangeFoto(ContentControl myCC, string filename, float maxWidth, float maxHeight, bool zoom)
        {
            bool blFormTR = false;
            bool blFormlock = false;

            if (myCC.Range.Document.ProtectionType == WdProtectionType.wdNoProtection)
            {
                blFormTR = _doc.TrackRevisions;
                if (blFormTR == true)
                    _doc.TrackRevisions = false;

                blFormlock = myCC.LockContents;
                if (blFormlock == true)
                    myCC.LockContents = false;
            }
            myCC.Range.InlineShapes[1].Delete();

            InlineShape s = myCC.Range.InlineShapes.AddPicture(filename, false);
            s.LockAspectRatio = MsoTriState.msoTrue;

            // If neither limit is positive, the picture keeps the size it was inserted at.
            if (maxWidth > 0 || maxHeight > 0)
            {
                if (maxHeight > 0 && maxWidth > 0)
                {
                    if (zoom)
                    {
                        // Auswählen welche Seite größer ist und den Faktor daran anpassen
                        double pictureRatio = s.Width / s.Height;
                        // pictureRatio is the picture's width-to-height ratio. If the box is relatively
                        // narrower than the picture, the width limits and the height follows. For
                        // example, a 400x200 picture gives pictureRatio = 2, and a 300x300 box has a ratio
                        // of 1 < 2, so the result is 300x150. Otherwise the height limits.
                        if ( maxWidth / maxHeight < pictureRatio )
                        {
                            SetCCPictureWidthAndHeight(myCC.Range.InlineShapes[1], maxWidth, -1);
                        }
                        else
                        {
                            SetCCPictureWidthAndHeight(myCC.Range.InlineShapes[1], -1, maxHeight);
                        }
                    }
                    else
                    {
                        // Unlocking the ratio lets both sides be set independently, so without
                        // zoom the picture is stretched to fill the box exactly and may be
                        // distorted.
                        s.LockAspectRatio = MsoTriState.msoFalse;
                        SetCCPictureWidthAndHeight(myCC.Range.InlineShapes[1], maxWidth, maxHeight);
                    }
                }
                else
                {
                    // Only one limit is positive; SetCCPictureWidthAndHeight skips the other side,
                    // and the locked ratio keeps the proportions.
                    SetCCPictureWidthAndHeight(myCC.Range.InlineShapes[1], maxWidth, maxHeight);
                }
            }
            if (blFormlock == true)
                myCC.LockContents = true;

            if (blFormTR == true)
                _doc.TrackRevisions = true;
        }
        #endregion

        /// <summary>
        /// Unlocks the content controls whose tags match prefix in the chosen parts of the document
        /// and returns the sum of the per-range counts from UnprotectAllContentControlsInRange. The
        /// two header/footer flags are mapped onto one EHeaderFooterRange value; with both false,
        /// no header or footer is visited.
        /// </summary>
        public int UnprotectAllContentControls(bool inDocument, bool inHeader, bool inFooter, string prefix, bool unlockControl, bool unlockContent)
        {
            // The special prefix "$ask$" is replaced, before any search, by whatever the user
            // types into an input box.
            if (prefix == "$ask$")
            {
                prefix = WinTools.ShowInputBox(Resources.txtAskPrefixForCCTagName, Resources.titAskPrefixForCCTagName, string.Empty);
            }

            int c = 0;

            // im Dokument
            if (inDocument)
            {
                c = UnprotectAllContentControlsInRange(_doc.Content, prefix, unlockControl, unlockContent);
            }

            EHeaderFooterRange efhr = EHeaderFooterRange.None;
            if (inFooter == false && inHeader == true)
            {
                efhr = EHeaderFooterRange.Header;
            }
            if (inFooter == true && inHeader == false)
            {
                efhr = EHeaderFooterRange.Footer;
            }
            if (inFooter == true && inHeader == true)
            {
                efhr = EHeaderFooterRange.HeaderAndFooter;
            }
            if (efhr != EHeaderFooterRange.None)
            {
                List<Range> rl;
                rl = _wda.GetAllUsedHeaderOrFooterRangesOptimized(efhr);
                for (int i = 0; i < rl.Count; i++)
                {
                    c = c + UnprotectAllContentControlsInRange(rl[i], prefix, unlockControl, unlockContent);
                }
            }
            return c;
        }


        /// <summary>
        /// Returns null for a null control. The range is widened by one character on each side so
        /// the bookmark spans the control's boundaries and not just its inner text. The name comes
        /// from the tag unless one is given, and in both cases passes through
        /// CheckAndCorrectBookmarkname first.
        /// </summary>
        public Bookmark AddBookmark(ContentControl myCC, string name = "")
        {
            if (myCC == null)
                return (null);

            Range r = myCC.Range;
            r.Start = r.Start - 1;
            r.End = r.End + 1;

            if (string.IsNullOrEmpty(name))
            {
                name = WordBase.CheckAndCorrectBookmarkname(myCC.Tag);
            }
            else
            {
                name = WordBase.CheckAndCorrectBookmarkname(name);
            }
            return r.Bookmarks.Add(name);
        }


        /// <summary>
        /// Removes only text and rich-text controls in myRange that sit inside another control and
        /// match tagFilter; top-level ones stay. Each one is deleted with Delete(false), which
        /// keeps its contents in the document, so only the wrapper disappears. The return value is
        /// the number of deleted controls, counted before the loop.
        /// </summary>
        public int RemoveCCThatHaveParentCC(Range myRange, string tagFilter = "")
        {
            List<WdContentControlType> acceptedTypes = new List<WdContentControlType>();

            acceptedTypes.Add(WdContentControlType.wdContentControlText);
            acceptedTypes.Add(WdContentControlType.wdContentControlRichText);

            List<ContentControl> l = SelectContentControlsByType(myRange, tagFilter, acceptedTypes);
            for (int i = l.Count - 1; i >= 0; i--)
            {
                if (l[i].ParentContentControl == null)
                {
                    l.RemoveAt(i);
                }
            }

            // delete all CCs
            int r = l.Count;

            // jeweils zuerst die Sperrung entfernen, dann löschen
            for (int i = 0; i < l.Count; i++)
            {
                // The control lock is cleared first, because Word refuses to delete a control
                // whose LockContentControl is set.
                l[i].LockContentControl = false;
                l[i].Delete(false);
                l[i] = null;
            }
            l = null;
            return r;
        }


        #region Format_dvLetterDate()

        /// <summary>
        /// Only date controls whose format spells out the month name (MMMM) are touched. de, fr, it
        /// and en map to fixed Word language IDs, and any other code goes through
        /// DVLanguage.ExpandToDialektLCID and is cast to a language ID. The German pattern puts a
        /// dot after the day; the others do not.
        /// </summary>
        public void Format_dvLetterDate(ContentControl myCC, string language)
        {
            if (myCC.Type != WdContentControlType.wdContentControlDate) return;
            if (!myCC.DateDisplayFormat.Contains("MMMM")) return; // Nothing to do

            // Each branch sets a numeric format first, then the locale, then the month-name
            // format, so the final pattern is applied while the new locale is already in place.
            switch (language)
            {
                case "de":
                    myCC.DateDisplayFormat = "d M yy"; // notwendig wg. bugfix mit MMMM (d. MMMM yyyy)
                    myCC.DateDisplayLocale = WdLanguageID.wdGerman;
                    myCC.DateDisplayFormat = "d. MMMM yyyy"; 
                    break;
                case "fr":
                    myCC.DateDisplayFormat = "d M yy"; // Notwendig wg. bugfix mit MMMM (d. MMMM yyyy)
                    myCC.DateDisplayLocale = WdLanguageID.wdFrench;
                    myCC.DateDisplayFormat = "d MMMM yyyy";
                    break;
                case "it":
                    myCC.DateDisplayFormat = "d M yy"; // Notwendig wg. bugfix mit MMMM (d. MMMM yyyy)
                    myCC.DateDisplayLocale = WdLanguageID.wdItalian;
                    myCC.DateDisplayFormat = "d MMMM yyyy";
                    break;
                case "en":
                    myCC.DateDisplayFormat = "d M yy"; // Notwendig wg. bugfix mit MMMM (d. MMMM yyyy)
                    myCC.DateDisplayLocale = WdLanguageID.wdEnglishUS;
                    myCC.DateDisplayFormat = "d MMMM yyyy"; // in UK nicht möglich wegen zwischendatum im Format 1./2. January 2008)
                    break;
                default:
                    myCC.DateDisplayFormat = "d M yy"; // Notwendig wg. bugfix mit MMMM (d. MMMM yyyy)
                    int lcid = DVLanguage.ExpandToDialektLCID(language);
                    myCC.DateDisplayLocale = (WdLanguageID)lcid;
                    myCC.DateDisplayFormat = "d MMMM yyyy";
                    break;
            }
        }
        #endregion

        #region UpdateLanguageForAllDateCC()

        /// <summary>
        /// Re-applies the given language to every date control the adapter finds whose format
        /// contains day or month names ("ddd" or "MMM"); purely numeric formats are left alone. The
        /// original format is kept: it is swapped for a numeric one while the locale changes and
        /// then written back. Example: "dddd, d. MMMM yyyy" stays as it is, and only the names
        /// change language.
        /// </summary>
        public void UpdateLanguageForAllDateCC(string language )
        {
            List<ContentControl> clDate = _wda.SelectCCByTypeAndTag(Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlDate, string.Empty, true);
            if (clDate.Count == 0) return;

            int lcid = DVLanguage.ExpandToDialektLCID(language);

            for (int i = 0; i < clDate.Count; i++)
            {
                string datumsformat = clDate[i].DateDisplayFormat;

                if (datumsformat.Contains("ddd") || datumsformat.Contains("MMM"))
                {
                    clDate[i].DateDisplayFormat = "d M yy";
                    clDate[i].DateDisplayLocale = (WdLanguageID)lcid;
                    clDate[i].DateDisplayFormat = datumsformat;
                    // Clears only the list slot; the control itself stays in the document.
                    clDate[i] = null;
                }
            }
        }


        #endregion

        #region UpdateCCFromFile()
        /// <summary>
        /// Fills myCC from a .docx building-block file named after its tag. A leading "CT:" in any
        /// case is stripped, and a non-empty language adds "_" plus the code. Example: tag
        /// "ct:Footer" with language "fr" loads "Footer_fr.docx" from path. A missing file shows a
        /// warning box and returns false. Otherwise the lock is lifted for the insert and restored
        /// afterwards, and the method returns true.
        /// </summary>
        public bool UpdateCCFromFile(ContentControl myCC, string path, string language="")
        {
            string tag = myCC.Tag;
            if (StringTools.Left(tag, 3).ToUpper() == "CT:")
            {
                tag = StringTools.CutLR(tag, 3, 0);
            }
            string filename;
            
            if (string.IsNullOrEmpty(language))
            {
                filename = tag + ".docx";
            }
            else
            {
                filename = tag + "_" + language + ".docx";
            }
            filename = System.IO.Path.Combine(path, filename);

            // Überprüfen, ob Datei existiert
            if (DVFile.FileExistsEx(filename) == false)
            {
                MessageBox.Show(string.Format("Das Bausteinfile\r\n{0}\r\nist nicht vorhanden!", filename), @"Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Sperre vorübergehend aufheben
            bool blForm_SPERRE = myCC.LockContents;
            if (blForm_SPERRE == true)
                myCC.LockContents = false;

            // den Inhalt aus der Datei einfügen
            myCC.Range.InsertFile(filename);

            // also,  das nachfolgende absatzzeichen muss weg
            Range r2 = myCC.Range.Duplicate;
            // Works on a duplicate so myCC.Range stays whole, and narrows it to the control's last
            // character only.
            r2.Start = r2.End - 1;
            object missingValue = Type.Missing;
            r2.Delete(ref missingValue, ref missingValue);

            if (blForm_SPERRE == true)
                myCC.LockContents = blForm_SPERRE;

            return true;
        }
        #endregion


        #region GetFullText()

        /// <summary>
        /// Returns the range text for the text-like types and "true" or "false" for check boxes;
        /// every other type, such as pictures or groups, yields an empty string.
        /// </summary>
        private string GetCCText(ContentControl myCC)
        {
            string s = string.Empty;
            switch (myCC.Type)
            {
                case WdContentControlType.wdContentControlText:
                    s = myCC.Range.Text;
                    break;
                case Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlRichText:
                    s = myCC.Range.Text;
                    break;
                case WdContentControlType.wdContentControlComboBox:
                    s = myCC.Range.Text;
                    break;
                case WdContentControlType.wdContentControlDropdownList:
                    s = myCC.Range.Text;
                    break;
                case WdContentControlType.wdContentControlDate:
                    s = myCC.Range.Text;
                    break;
                case WdContentControlType.wdContentControlCheckBox:
                    if (myCC.Checked)
                        s = "true";
                    else
                        s = "false";
                    break;
            }
            return s;
        }

        #endregion

        #region ResetCC()

        /// <summary>
        /// Resets each control in the list and returns how many ResetCC reported as changed;
        /// skipped controls are not counted.
        /// </summary>
        public int ResetAllCCs(List<ContentControl> myCCList, bool force, bool reset)
        {
            int c = 0;
            for (int i = 0; i < myCCList.Count; i++)
            {
                if (ResetCC(myCCList[i], force, reset))
                    c++;
            }
            return c;
        }


        /// <summary>
        /// force unlocks locked controls, which needs an unprotected document, so a protected one
        /// is refused up front with a message and a result of 0. Any exception is shown to the user
        /// and also gives 0.
        /// </summary>
        public int ResetAllCCMain(bool inclBody, EHeaderFooterRange inclHeaderFooter, string tagFilter, bool force, bool reset)
        {
            try
            {
                if (force && _doc.ProtectionType != WdProtectionType.wdNoProtection)
                {
                    MessageBox.Show("Wenn Sie die Option <Force> wählen, so muss vorher der Dokumentenschutz aufgehoben werden. Operation abgebrochen.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return 0;
                }
                List<ContentControl> cc = SelectContentControlsByTag(inclBody, inclHeaderFooter, tagFilter, false);
                return ResetAllCCs(cc, force, reset);
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex);
                return 0;
            }
        }

        /// <summary>
        /// Resets one control, or returns false when it skips it: group, picture and building-block
        /// gallery controls, any control containing nested controls, and locked controls unless
        /// force is set. With reset, text, rich text, combo box and date controls are emptied.
        /// Without it, the text-like ones receive their own tag as text and dates receive today's
        /// date. Check boxes are unchecked and dropdowns select their first entry either way.
        /// </summary>
        public bool ResetCC(ContentControl myCC, bool force, bool reset)
        {
            bool lFormReset = false;
            switch (myCC.Type)
            {
                case WdContentControlType.wdContentControlGroup:
                    return false;
                case WdContentControlType.wdContentControlPicture:
                    return false;
                case WdContentControlType.wdContentControlBuildingBlockGallery:
                    return false;
            }
            if (myCC.Range.ContentControls.Count > 0 )
            {
                return false;
            }
            if (myCC.LockContents && force == false)
            {
                return false;
            }
            if (myCC.LockContents == true)
            {
                myCC.LockContents = false;
                // lFormReset records that this method removed the lock, so the lock is put back
                // only in that case.
                lFormReset = true;
            }
            switch (myCC.Type)
            {
                case WdContentControlType.wdContentControlText:
                case WdContentControlType.wdContentControlRichText:
                case WdContentControlType.wdContentControlComboBox:
                    if (reset == true)
                    {
                        myCC.Range.Text = string.Empty;
                    }
                    else
                    {
                        myCC.Range.Text = myCC.Tag;
                    }
                    break;
                case WdContentControlType.wdContentControlDate:
                    if (reset == true)
                    {
                        myCC.Range.Text = string.Empty;
                    }
                    else
                    {
                        // DateDisplayFormat is used here as a .NET format string, so a pattern
                        // like "d. MMMM yyyy" renders today's date with the current culture's
                        // month names.
                        myCC.Range.Text = DateTime.Today.ToString(myCC.DateDisplayFormat);
                    }
                    break;
                case WdContentControlType.wdContentControlCheckBox:
                    myCC.Checked = false;
                    break;
                case WdContentControlType.wdContentControlDropdownList:
                    // Dropdown entries are 1-based, so this selects the first list item.
                    myCC.DropdownListEntries[1].Select();
                    break;
            }

            if (lFormReset == true)
            {
                myCC.LockContents = lFormReset;
            }
            return true;
        }
        #endregion

        #region Highlight

        #region HighlightAllCCInRangeSpez

        /// <summary>
        /// Alle aktiven Bausteinfelder in der Selection im Text hervorheben (Markierung setzen).
        /// Es werden farblich unterschiedliche Markierungen vergeben für jede Hierarchiestufte bzw.
        /// für mehrfache Bausteinfelder wird eine immer anders Farbige
        /// Markierung verwendet bzw. generell für abwechselnde Markierung.
        /// </summary>
        public int HighlightAllCCInRangeSpez(Range myRange, List<WdColorIndex> colorList = null)
        {
            // Root text controls each get the first colour and count one, and
            // HighlightAllCCInRangeSpezIntern then handles each one with the colour list and a
            // start index, its count being added. A null colour list becomes a five-colour
            // default, and an empty list receives yellow. If the range holds no root controls but
            // lies inside a rich-text control, the search is repeated with that control as parent.
            int r = 0;
            if (myRange == null)
                return r;

            if (colorList == null)
            {
                colorList = new List<WdColorIndex>();
                colorList.Add(WdColorIndex.wdYellow);
                colorList.Add(WdColorIndex.wdTurquoise);
                colorList.Add(WdColorIndex.wdBrightGreen);
                colorList.Add(WdColorIndex.wdPink);
                colorList.Add(WdColorIndex.wdRed);
            }
            if (colorList.Count == 0)
            {
                colorList.Add(WdColorIndex.wdYellow);
            }

            int colorIndex = 0;
            // Index 1 keeps colour 0 for the roots so nested levels start with the next colour;
            // with a single colour, everything uses that one.
            if (colorList.Count > 1)
                colorIndex = 1;

            List<ContentControl> cl = GetAllRootTextCCsInRange(myRange);
            // Wenn keine gefunden wurden, jetzt testen ob der Parent eine CC ist.
            if (cl.Count == 0 && myRange.ParentContentControl != null && myRange.ParentContentControl.Type == WdContentControlType.wdContentControlRichText)
            {
                cl = GetAllRootTextCCsInRange(myRange, myRange.ParentContentControl);
            }

            try
            {
                // The wait dialog is closed on both the normal and the error path; errors are
                // shown to the user and not rethrown, and the count reached so far is returned.
                WinTools.ShowPleaseWaitDialog(true, "", null, new WordAdapter(myRange.Application).ApplicationWindowRectangle);

                // Alle innersten Textcontentcontrols markieren
                for (int i = 0; i < cl.Count; i++)
                {
                    // Markierung der Textcontentcontrol setzen
                    HighlightCC(cl[i], colorList[0]);

                    r++;

                    // Alle Contentcontrols innerhalb dieser Contentcontrol holen
                    r = r + HighlightAllCCInRangeSpezIntern(cl[i], colorList, colorIndex);
                }
                WinTools.ShowPleaseWaitDialog(false, "", null, null);
            }
            catch (Exception ex)
            {
                WinTools.ShowPleaseWaitDialog(false, "", null, null);
                WinTools.DisplayErrorMsg(ex);
            }

            return r;
        }
        #endregion

        #region HighlightCCInRangePattern()
        /// <summary>
        /// Alle aktiven Bausteinfelder in der Selection im Text hervorheben (Markierung setzen).
        /// Es werden farblich unterschiedliche Markierungen vergeben für jede Hierarchiestufte bzw.
        /// für mehrfache Bausteinfelder wird eine immer anders Farbige
        /// Markierung verwendet bzw. generell für abwechselnde Markierung.
        /// </summary>
        public int HighlightCCInRangePattern(Range myRange)
        {
            // The result is only the sum of what HighlightCCInRangePatternIntern reports; unlike
            // HighlightAllCCInRangeSpez, the root controls themselves are not added.
            int r = 0;
            // All nested controls get this one grey, while the root controls cycle through
            // colorList.
            WdColorIndex hcPartcolor = WdColorIndex.wdGray25;

            // Die Pattern, die Reihenfolge der Farben   --> Formatvorlagen Pattern definieren
            List<WdColorIndex> colorList = new List<WdColorIndex>();
            colorList.Add(WdColorIndex.wdYellow);
            colorList.Add(WdColorIndex.wdTurquoise);
            colorList.Add(WdColorIndex.wdBrightGreen);
            colorList.Add(WdColorIndex.wdPink);
            colorList.Add(WdColorIndex.wdRed);

            // Alle Contentcontrols in der Range holen
            List<ContentControl> cl = GetAllRootTextCCsInRange(myRange);

            // Wenn keine gefunden wurden, jetzt testen ob der Parent eine CC ist.
            if (cl.Count == 0 && myRange.ParentContentControl != null && myRange.ParentContentControl.Type == WdContentControlType.wdContentControlRichText)
            {
                cl = GetAllRootTextCCsInRange(myRange, myRange.ParentContentControl);
            }

            try
            {
                WinTools.ShowPleaseWaitDialog(true, "", null, new WordAdapter(myRange.Application).ApplicationWindowRectangle);

                // Alle innersten Textcontentcontrols markieren
                int listIndex = 0;
                for (int i = 0; i < cl.Count; i++)
                {
                    // Markierung der Textcontentcontrol setzen
                    HighlightCC(cl[i], colorList[listIndex]);

                    // Alle Contentcontrols innerhalb dieser Contentcontrol highlighten
                    r = r + HighlightCCInRangePatternIntern(cl[i], hcPartcolor);

                    // Cycles the root colours: with five colours, the sixth root reuses yellow and
                    // the seventh turquoise.
                    listIndex++;
                    if (listIndex >= colorList.Count)
                    {
                        listIndex = 0;
                    }
                }
                WinTools.ShowPleaseWaitDialog(false, "", null, null);
            }
            catch (Exception ex)
            {
                WinTools.ShowPleaseWaitDialog(false, "", null, null);
                WinTools.DisplayErrorMsg(ex);
            }

            return r;
        }

        #endregion
        #region HighlightCC()
        
        /// <summary>
        /// Setzt die angegebene Textmarkermarkierung
        /// und entfernt den eventuell vorher vorhandenen Schutz.
        /// </summary>
        private void HighlightCC(ContentControl myCC, WdColorIndex highlightColor)
        {
            // The lock is lifted only if it was set and is set again afterwards, so the control's
            // lock state is the same on return.
            bool blLock = myCC.LockContents;
            if (blLock == true)
                myCC.LockContents = false;

            myCC.Range.HighlightColorIndex = highlightColor;

            if (blLock == true)
                myCC.LockContents = true;
        }

        #endregion
        #endregion
    }
}
