/*
 * Inserts, finds and highlights placeholder text in the Word editor of the mail open in the active
 * Outlook inspector. The placeholder text and its wildcard search pattern come from the
 * application settings. Each public method fetches the document again from the active inspector
 * before its try block, so if no mail is open the resulting exception leaves the method. The
 * navigation methods work through the Word selection's Find, which moves the selection to each
 * match. The highlight toggle keeps its on/off state in a document variable.
 */
using Microsoft.Office.Interop.Word;
using OfficeTextExpress.Common.Helpers;
using System;
using System.Windows.Forms;
using System.Linq;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Document = Microsoft.Office.Interop.Word.Document;
using Find = Microsoft.Office.Interop.Word.Find;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
using EvviMex.OfficeTools.Word;

namespace OutlookTextExpress.Helpers
{
    public class PlaceholderHelper
    {
        /// <summary>
        /// Name of the document variable that records whether the placeholders are currently
        /// highlighted; SelectAllPlaceholders reads and flips it on every call.
        /// </summary>
        private const string DocVarIsHighlight = "IsHighlight";

        public PlaceholderHelper()
        {
        }

        /// <summary>
        /// Types the configured placeholder at the cursor and then selects two characters just
        /// before the cursor.
        /// </summary>
        public void InsertPlaceholder()
        {
			Document doc = (ApplicationHelper.myApp.ActiveInspector().CurrentItem as MailItem).GetInspector.WordEditor as Document;
			Selection actSelection = doc.Application.Selection;
			// Kept so the finally block can restore the user's overtype setting, even after an
			// error.
			var isOverwriteMode = doc.Application.Options.Overtype;

			// With overtype on, TypeText would overwrite the characters after the cursor instead
			// of inserting, so it is off only while typing.
			if (doc.Application.Options.Overtype)
			{
				doc.Application.Options.Overtype = false;
			}

			try
			{
				// An insertion point gets the placeholder inserted, and a normal selection is
				// typed over. For any other selection type nothing is typed, but the range below
				// is still moved.
				if (actSelection.Type == WdSelectionType.wdSelectionIP)
				{
					actSelection.TypeText(IniHelper.Instance.AppSettings.Placeholder);
				}
				else if (actSelection.Type == WdSelectionType.wdSelectionNormal)
				{
					actSelection.TypeText(IniHelper.Instance.AppSettings.Placeholder);
				}

				// After typing, the selection is collapsed right after the typed text. If it
				// starts at 120, the range becomes 116 to 118, which selects the fourth and third
				// characters before the cursor.
				Range thisRange = actSelection.Range;
				var savedStart = thisRange.Start;
				var rangeStart = savedStart - 4;
				var rangeEnd = savedStart - 2;

				thisRange.SetRange(rangeStart, rangeEnd);
				thisRange.Select();
			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message, OutlookTextExpress.Properties.Resources.txtSystemError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on success and on failure, so the overtype option always returns to its
				// value from before the call.
				doc.Application.Options.Overtype = isOverwriteMode;
			}
		}

		/// <summary>
		///  färbt gesamtes Dokument in der definierten Farbe ein
		/// </summary>
		/// <param name="highlightColor"></param>
		public void SelectAllPlaceholders(WdColor highlightColor)
		{
			Document doc = (ApplicationHelper.myApp.ActiveInspector().CurrentItem as MailItem).GetInspector.WordEditor as Document;
			WordDocumentAdapter docAdapter = new WordDocumentAdapter(doc);
			var cursor = Cursor.Current;
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// A missing variable reads as false, so in a fresh mail the first call highlights
				// and the next one clears.
				bool isHighlight = docAdapter.Variables.GetVariable(DocVarIsHighlight, false);
				if (isHighlight)
				{
					//Update Formatting of Document so Highlighting will be unselected
					doc.Content.Find.ClearHitHighlight();
					// Reset so the following call highlights again.
					docAdapter.Variables.SetVariable(DocVarIsHighlight, false);
				}
				else
				{
					// Marks every match of the wildcard pattern and then records that highlighting
					// is on.
					HighlightAnyOfText(doc, IniHelper.Instance.AppSettings.PlaceholderSearchPattern, highlightColor);
					docAdapter.Variables.SetVariable(DocVarIsHighlight, true);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, OutlookTextExpress.Properties.Resources.txtSystemError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Puts back whatever cursor was shown before, including after an error.
				Cursor.Current = cursor;
			}
		}

        /// <summary>
        /// Searches from the selection with wildcards and wrapping, so the whole document is
        /// covered. On a hit, Execute on the Selection's Find moves the selection to the match, so
        /// this check also jumps there. Any exception counts as no placeholder.
        /// </summary>
        public bool HasPlaceholder()
        {
            Document doc = (ApplicationHelper.myApp.ActiveInspector().CurrentItem as MailItem)
                            .GetInspector.WordEditor as Document;
            try
            {
                // Clears formatting criteria left on the shared Find object by earlier searches,
                // which would otherwise narrow the match.
                doc.Application.Selection.Find.ClearFormatting();
                doc.Application.Selection.Find.Text = IniHelper.Instance.AppSettings.PlaceholderSearchPattern;
                doc.Application.Selection.Find.MatchCase = false;
                doc.Application.Selection.Find.Forward = true;
                doc.Application.Selection.Find.MatchWildcards = true;
                doc.Application.Selection.Find.Wrap = WdFindWrap.wdFindContinue;
                return doc.Application.Selection.Find.Execute();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the same search as HasPlaceholder. Each search starts at the current selection,
        /// which is the previous match, so repeated calls step through the placeholders. Wrapping
        /// returns from the last match to the first. If there is no match, the selection stays
        /// where it was.
        /// </summary>
        public void GotoNextPlaceholder()
        {
            Document doc = (ApplicationHelper.myApp.ActiveInspector().CurrentItem as MailItem)
                           .GetInspector.WordEditor as Document;
            try
            {
                if (doc.Application.Selection != null)
                {
                    doc.Application.Selection.Find.ClearFormatting();
                    doc.Application.Selection.Find.Text = IniHelper.Instance.AppSettings.PlaceholderSearchPattern;
                    doc.Application.Selection.Find.MatchCase = false;
                    doc.Application.Selection.Find.Forward = true;
                    doc.Application.Selection.Find.MatchWildcards = true;
                    doc.Application.Selection.Find.Wrap = WdFindWrap.wdFindContinue;
                    doc.Application.Selection.Find.Execute();
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.Message, OutlookTextExpress.Properties.Resources.txtSystemError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Searches backward from the selection, and wrapping continues from the first match to the
        /// last. Unlike GotoNextPlaceholder, there is no null check on the selection.
        /// </summary>
        public void GotoPrevPlaceholder()
        {
            Document doc = (ApplicationHelper.myApp.ActiveInspector().CurrentItem as MailItem)
                           .GetInspector.WordEditor as Document;
            try
            {
                doc.Application.Selection.Find.ClearFormatting();
                doc.Application.Selection.Find.Text = IniHelper.Instance.AppSettings.PlaceholderSearchPattern;
                doc.Application.Selection.Find.MatchCase = false;
                doc.Application.Selection.Find.Forward = false;
                doc.Application.Selection.Find.MatchWildcards = true;
                doc.Application.Selection.Find.Wrap = WdFindWrap.wdFindContinue;
                doc.Application.Selection.Find.Execute();
            }
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message, OutlookTextExpress.Properties.Resources.txtSystemError, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Markiert alle Vorkommen der als regex Ausdruck gefundenen Stellen im Text
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="text">zulðssige Regex Ausdrück: https://docs.microsoft.com/de-de/office/vba/word/concepts/working-with-text/finding-and-replacing-text</param>
		private void HighlightAnyOfText(Document doc, String text, WdColor col)
		{
			// HitHighlight colours every match in the whole content without moving the selection.
			// ClearHitHighlight in SelectAllPlaceholders removes this colouring. IgnoreSpace lets
			// white space between words in the text be ignored when matching.
			Range content = doc.Content;
			content.Find.Format = false;
			content.Find.MatchCase = false;
			content.Find.MatchWildcards = true;
			content.Find.MatchWholeWord = false;
			content.Find.IgnoreSpace = true;
			content.Find.HitHighlight(text, col);
		}

	}
}
