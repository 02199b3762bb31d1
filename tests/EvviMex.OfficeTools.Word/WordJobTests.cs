/*
 * Runs one scenario per job of WordAdapter and WordDocumentAdapter on documents made by
 * WordTest.NewDocument, then asserts the resulting document text, objects or properties. Jobs that
 * open a modal form go through DialogDriver.Drive: it runs the action that shows the form and
 * hands the form to a callback, which fills named controls and clicks a button.
 * MessageBoxes.Closing wraps jobs that show message boxes and returns their texts. Styles are
 * carried between two documents by writing a StyleInfo into a VariableCollection and reading it
 * back. The delete-styles test first clears its registry key, so values remembered from earlier
 * runs cannot change the dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.OfficeTools;
using EvviMex;
using EvviMex.Collections;
using EvviMex.OfficeTools.Forms;
using EvviMex.OfficeTools.Office;
using EvviMex.OfficeTools.Office.Helper;
using EvviMex.OfficeTools.Word;
using EvviMex.OfficeTools.Word.Forms;
using EvviMex.OfficeTools.Word.TableHelper;
using Xunit;

namespace Enterprise.Tests.Word
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// One test per job of the Word library, on the Word stand-in.
    /// </summary>
    [Collection("OfficeTools")]
    public class WordJobTests
    {
        [Fact]
        public void DocumentsAreAddedSavedOpenedAndClosed()
        {
            string file = Path.Combine(TestFiles.TempDir(), "Brief.docx");
            var word = new WordAdapter(new Word.ApplicationClass());
            ITextDocument doc = word.Add(string.Empty);
            ((WordDocumentAdapter)doc).WordDocument.Content.Text = "Sehr geehrte Damen und Herren";
            // After SaveAs, Close(false) closes without prompting, and the adapter then holds no
            // documents.
            doc.SaveAs(file);
            doc.Close(false);
            Assert.Equal(0, word.Count);

            // The reopened document is reachable by its full path, by the 1-based index 1 and as
            // the active document, each returning the same adapter object.
            ITextDocument opened = word.Open(file, false);
            Assert.Contains("Sehr geehrte", ((WordDocumentAdapter)opened).WordDocument.Content.Text);
            Assert.Same(opened, word[file]);
            Assert.Same(opened, word[1]);
            Assert.Same(opened, word.ActiveDocument);
            // Opening a file that is already open throws FileLoadException instead of returning
            // the open adapter.
            Assert.Throws<FileLoadException>(() => word.Open(file, false));
            // CloseAllFiles returns how many documents it closed, here the single open one.
            Assert.Equal(1, word.CloseAllFiles(false));
            Assert.Equal(0, word.Count);
        }

        [Fact]
        public void ContentControlsBookmarksAndFormFieldsAreFilledAndInitialized()
        {
            // Position 6 lies just after "Name: " (N, a, m, e, colon and space are six
            // characters), so the content control goes where the value belongs.
            WordDocumentAdapter wda = WordTest.NewDocument("Name: \rOrt: \rPLZ: ");
            WordTest.Select(wda, 6, 6);
            wda.InsertCCTT("dvName", "Name", "?");
            // Paragraph End minus 1 is the spot just before the paragraph mark, at the end of
            // "Ort: ".
            WordTest.Select(wda, wda.WordDocument.Paragraphs[2].Range.End - 1, wda.WordDocument.Paragraphs[2].Range.End - 1);
            wda.InsertBookmark2("dvOrt", true);
            WordTest.Select(wda, wda.WordDocument.Paragraphs[3].Range.End - 1, wda.WordDocument.Paragraphs[3].Range.End - 1);
            wda.InsertFormField2("dvPLZ", false);

            var vc = new VariableCollection();
            vc.Add("Name", "Muster");
            vc.Add("Ort", "Bern");
            vc.Add("PLZ", "3000");
            // Each fill call returns the number of items it filled, one here. The tag "dvName" is
            // matched to the variable "Name" once the prefix "dv" is removed.
            Assert.Equal(1, wda.FillCCsTT(vc, "dv", true));
            Assert.Equal(1, wda.FillBookmarksTT(vc, "dv", true, true));
            Assert.Equal(1, wda.FillFormFieldsTT(vc, "dv", true, true));
            // Content.Text ends with the document's last paragraph mark, which is why a "\r"
            // follows "3000".
            Assert.Equal("Name: Muster\rOrt: Bern\rPLZ: 3000\r", wda.WordDocument.Content.Text);

            // Only the content control is listed; the bookmark and form field with the same prefix
            // are not content controls.
            Assert.Equal(new List<string> { "dvName" }, wda.GetAllContentControlsTT("dv"));
            Assert.Equal(1, wda.InitializeCCsTT("dv", true, true));
            Assert.Equal(1, wda.InitializeBookmarksTT("dv", true, true, true));
            Assert.Equal(1, wda.InitializeFormFieldsTT("dv", true, true, true));
            // Initializing writes each field's name without the prefix back as its text, for
            // example "dvPLZ" becomes "PLZ".
            Assert.Equal("Name: Name\rOrt: Ort\rPLZ: PLZ\r", wda.WordDocument.Content.Text);
        }

        [Fact]
        public void DocumentVariablesAreSetReadAndDeleted()
        {
            WordDocumentAdapter wda = WordTest.NewDocument();
            wda.SetDocVariableTT("Kundennummer", 4711);
            // The variable is found under an upper-case spelling, so the name lookup ignores case.
            Assert.True(wda.DocVariableExistsTT("KUNDENNUMMER"));
            // The integer 4711 is read back as a number, so the default 0 is not used.
            Assert.Equal(4711, wda.GetDocVariableTT("Kundennummer", 0));
            Assert.True(wda.DeleteDocVariableTT("Kundennummer"));
            // After the deletion the given default -1 is returned.
            Assert.Equal(-1, wda.GetDocVariableTT("Kundennummer", -1));
        }

        [Fact]
        public void LetterDateFieldTakesTheChosenFormatAndTheNewDate()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Bern, \r");
            WordTest.Select(wda, 6, 6);
            // The action shows frmDateFormat modally; the callback chooses "dd.MM.yyyy" and
            // confirms with OK.
            DialogDriver.Drive<frmDateFormat, bool>(() => { wda.InsertLetterDateField(); return true; }, f =>
            {
                DialogDriver.Find<ComboBox>(f, "cboFormat").Text = "dd.MM.yyyy";
                DialogDriver.Click(f, "cmdOk");
            });
            // The letter date is inserted as a single date content control tagged "dvLetterDate"
            // with the chosen display format.
            Word.ContentControl cc = wda.SelectCCByTypeAndTag(Word.WdContentControlType.wdContentControlDate, "dvLetterDate", false).Single();
            Assert.Equal("dd.MM.yyyy", cc.DateDisplayFormat);

            // Updating the date writes it to three places: the custom document property, a custom
            // XML part and the visible content control.
            wda.UpdateDVLetterDate(new DateTime(2024, 5, 31));
            Assert.Equal(new DateTime(2024, 5, 31), wda.CustomDocProperties.GetProperty("dvLetterDate", DateTime.MinValue));
            // The XML node holds the date as yyyy-MM-dd, "2024-05-31", and Single shows the
            // document has exactly one custom XML part.
            Assert.Equal("2024-05-31", wda.WordDocument.CustomXMLParts.Cast<Microsoft.Office.Core.CustomXMLPart>().Single().SelectSingleNode("/dvLetterDate").Text);
            // The control shows the same date in the chosen format, "31.05.2024".
            Assert.Equal("Bern, 31.05.2024\r\r", wda.WordDocument.Content.Text);
        }

        [Fact]
        public void StartPositionIsMarkedFoundAndRemoved()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Titel\rKapitel 1\r");
            // Position 6 is the start of "Kapitel 1", right after "Titel" and its paragraph mark
            // (five letters plus one mark).
            WordTest.Select(wda, 6, 6);
            wda.InsertStartPosField();
            WordTest.Select(wda, 0, 0);
            // Starting from position 0, the job moves the insertion point back to the marked
            // position 6.
            wda.GotoStartPosField(false);
            Assert.Equal(6, wda.GetSelectedRange().Start);
            wda.DeleteStartPosField();
            // After deletion no bookmark of any name is left in the document.
            Assert.Empty(wda.GetAllBookmarksTT(string.Empty));
        }

        [Fact]
        public void ProtectionDialogProtectsAndUnprotectsWithThePassword()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Formular\r");
            // In the first pass the document is unprotected, and the password is entered twice to
            // set protection.
            DialogDriver.Drive<frmProtection, bool>(() => { wda.ShowDocumentProtectionForm(); return true; }, f =>
            {
                DialogDriver.Find<TextBox>(f, "txtPassword").Text = "geheim";
                DialogDriver.Find<TextBox>(f, "txtPassword2").Text = "geheim";
                DialogDriver.Click(f, "cmdOk");
            });
            // Protection allows only form fields, and the password stored in dvDocPW is not kept
            // as the plain text "geheim".
            Assert.Equal(Word.WdProtectionType.wdAllowOnlyFormFields, wda.WordDocument.ProtectionType);
            Assert.NotEqual("geheim", wda.CustomDocProperties.GetProperty("dvDocPW", string.Empty));

            // In the second pass the document is already protected, so the single password field
            // removes the protection.
            DialogDriver.Drive<frmProtection, bool>(() => { wda.ShowDocumentProtectionForm(); return true; }, f =>
            {
                DialogDriver.Find<TextBox>(f, "txtPassword").Text = "geheim";
                DialogDriver.Click(f, "cmdOk");
            });
            Assert.False(wda.IsDocumentProtected());
        }

        [Fact]
        public void CompanyLogosAreShownAndHidden()
        {
            string logo = WordTest.Picture(TestFiles.TempDir(), "logo.png");
            WordDocumentAdapter wda = WordTest.NewDocument("Kopf\r");
            WordTest.Select(wda, 0, 0);
            // The colour logo becomes a picture content control tagged "CompanyLogoColor" and the
            // black-and-white logo a shape named "CompanyLogoBW"; both names are looked up below.
            wda.InsertCompanyLogoTT(logo, true, 0);
            wda.InsertCompanyLogoTT(logo, false, 1);
            Word.ContentControl colour = wda.SelectCCByTypeAndTag(Word.WdContentControlType.wdContentControlPicture, "CompanyLogoColor", false).Single();
            Word.Shape bw = wda.SelectShapesByName("CompanyLogoBW", false).Single();

            // This call hides both logos: the colour one by hidden font (Word uses -1 for true)
            // and the black-and-white one by an invisible shape.
            wda.ShowHideCompanyLogos(false, true, true);
            Assert.Equal(-1, colour.Range.Font.Hidden);
            Assert.Equal(Microsoft.Office.Core.MsoTriState.msoFalse, bw.Visible);
            // showing the colour logo with autoHide hides the black-and-white one
            wda.ShowHideCompanyLogos(true, true, false, false, true);
            // Hidden 0 means the colour logo's text is visible again.
            Assert.Equal(0, colour.Range.Font.Hidden);
            Assert.Equal(Microsoft.Office.Core.MsoTriState.msoFalse, bw.Visible);
            // without a picture file the logo and its lock stay
            colour.LockContents = true;
            // Both overloads receive an empty file name, one through the content control and one
            // through its tag.
            wda.ContentControlManager.UpdatePictureCC(colour, string.Empty, CCPictureSizeMode.UseOldSize);
            wda.UpdatePictureCC("CompanyLogoColor", string.Empty, WordDocumentAdapter.CCPictureSizeMode.UseOldSize);
            // The control keeps its lock and its picture, which still has a width greater than
            // zero.
            Assert.True(colour.LockContents);
            Assert.Contains(colour.Range.InlineShapes.Cast<Word.InlineShape>(), s => s.Width > 0);
        }

        [Fact]
        public void InputFieldsAreMarkedAndUnmarked()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Name: \r");
            WordTest.Select(wda, 6, 6);
            Word.ContentControl cc = wda.InsertCCTT("Name", "Name", "Muster");
            // Mode 1 shades content controls Gray 25 and records the state in the document
            // variable "MarkUnprotectedCCFields".
            wda.MarkUnMarkInputFields(1);
            Assert.Equal(Word.WdColor.wdColorGray25, cc.Range.Shading.BackgroundPatternColor);
            Assert.True(wda.GetDocVariable("MarkUnprotectedCCFields", false));
            // 1 sets the marks, also when they are on already; 0 toggles them
            wda.MarkUnMarkInputFields(1);
            Assert.Equal(Word.WdColor.wdColorGray25, cc.Range.Shading.BackgroundPatternColor);
            // Form-field shading is switched on together with the content-control marks.
            Assert.True(wda.WordDocument.FormFields.Shaded);
            wda.MarkUnMarkInputFields(0);
            // From the marked state, mode 0 removes the shading and sets the variable to false.
            Assert.Equal(Word.WdColor.wdColorAutomatic, cc.Range.Shading.BackgroundPatternColor);
            Assert.False(wda.GetDocVariable("MarkUnprotectedCCFields", true));
        }

        [Fact]
        public void ListStyleDialogsCreateBulletAndNumberStyles()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Punkt\r");
            DialogDriver.Drive<frmListStyle, bool>(() => { wda.ShowSimpleBulletStyleDialog("DV Aufzählung"); return true; }, f =>
            {
                // The indent is typed with the current culture's decimal separator, as the form
                // parses it.
                DialogDriver.Find<TextBox>(f, "txtIndentLevel1").Text = 0.5f.ToString();
                DialogDriver.Click(f, "cmdOk");
            });
            Word.ListLevel bullet1 = wda.GetStyle("DV Aufzählung").ListTemplate.ListLevels[1];
            Assert.Equal(Word.WdListNumberStyle.wdListNumberStyleBullet, bullet1.NumberStyle);
            Assert.Equal("Wingdings", bullet1.Font.Name);
            // With a 0.5 cm indent the bullet sits at 0.5 cm and the text at 1.0 cm, compared in
            // points to two decimals.
            Assert.Equal(WordBase.CentimetersToPoints(0.5f), bullet1.NumberPosition, 2);
            Assert.Equal(WordBase.CentimetersToPoints(1.0f), bullet1.TextPosition, 2);
            // stored with numbers, the style keeps its bullets in another document
            var vc = new VariableCollection();
            wda.GetStyleInfo("DV Aufzählung").WriteToVC(vc);
            var info = new StyleInfo();
            info.ReadFromVC(vc);
            WordDocumentAdapter target = WordTest.NewDocument();
            // CreateOrUpdateStyle returns true when it creates the style in the target document.
            Assert.True(target.CreateOrUpdateStyle(info));
            Assert.Equal(Word.WdListNumberStyle.wdListNumberStyleBullet, target.GetStyle("DV Aufzählung").ListTemplate.ListLevels[1].NumberStyle);

            // Clicking OK without changes applies the form's defaults to the style "DV
            // Nummerierung".
            DialogDriver.Drive<frmListStyle, bool>(() => { wda.ShowSimpleNumberStyleDialog(); return true; }, f => DialogDriver.Click(f, "cmdOk"));
            Word.ListLevel number2 = wda.GetStyle("DV Nummerierung").ListTemplate.ListLevels[2];
            // Level 2 carries the numbers of both levels, for example "1.2.", and starts 0.65 cm
            // in.
            Assert.Equal("%1.%2.", number2.NumberFormat);
            Assert.Equal(WordBase.CentimetersToPoints(0.65f), number2.NumberPosition, 2);
        }

        [Fact]
        public void HeadingStyleDialogNumbersAndLinksTheHeadings()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Einleitung\r");
            // OK with the defaults creates the outline list "DV Gliederung".
            DialogDriver.Drive<frmHeaderStyle, bool>(() => { wda.ShowSimpleHeaderStyleDialog(); return true; }, f => DialogDriver.Click(f, "cmdOk"));
            Word.ListLevels levels = wda.GetStyle("DV Gliederung").ListTemplate.ListLevels;
            // Level 2 writes "1.2", without a final dot, and is tied to the style "Heading 2".
            Assert.Equal("%1.%2", levels[2].NumberFormat);
            Assert.Equal("Heading 2", levels[2].LinkedStyle);
            // defaults: 0.65 cm from number to text, 0.25 cm more on each level
            Assert.Equal(WordBase.CentimetersToPoints(0.9f), levels[2].TextPosition - levels[2].NumberPosition, 2);
        }

        [Fact]
        public void DeleteStylesDialogDeletesThePrefixedStyles()
        {
            // Removing the form's stored settings keeps a prefix or option saved by an earlier run
            // from being preselected.
            DVRegistry.DeletePath(@"HKCU\Software\EvviMex\Word\frmDeleteStyles");
            WordDocumentAdapter wda = WordTest.NewDocument("Text\r");
            foreach (string name in new[] { "dvAlt", "dvNeu", "Firma" })
                wda.WordDocument.Styles.Add(name, Word.WdStyleType.wdStyleTypeParagraph);
            string output = null;
            // The action counts as done when the form returns Cancel; inside the callback the
            // prefix option is chosen, "dv" is entered and Delete is clicked.
            List<string> boxes = MessageBoxes.Closing(() => DialogDriver.Drive<frmDeleteStyles, bool>(() => wda.ShowDeleteStyleDialog() == DialogResult.Cancel, f =>
            {
                DialogDriver.Find<RadioButton>(f, "optPrefix").Checked = true;
                DialogDriver.Find<TextBox>(f, "txtPrefix").Text = "dv";
                DialogDriver.Click(f, "cmdDelete");
                // The output box is read while the form is still open, before the driver closes
                // it.
                output = DialogDriver.Find<TextBox>(f, "txtOutput").Text;
            }));
            Assert.Single(boxes);
            // Only the styles starting with "dv" are deleted, and they are listed one per line.
            Assert.Equal("dvAlt" + Environment.NewLine + "dvNeu", output);
            Assert.False(wda.StyleExists("dvAlt"));
            Assert.True(wda.StyleExists("Firma"));
            // The form stores the entered prefix in the registry under "txtPrefix".
            Assert.Equal("dv", DVRegistry.ReadStringValue(@"HKCU\Software\EvviMex\Word\frmDeleteStyles", "txtPrefix"));
        }

        [Fact]
        public void AuthorStylesAreChosenAndRecommended()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Text\r");
            DialogDriver.Drive<frmAuthorStyles, bool>(() => { wda.ShowDefineAutorStylesDialog(); return true; }, f =>
            {
                CheckedListBox list = DialogDriver.Find<CheckedListBox>(f, "lstStyles");
                list.SetItemChecked(list.Items.IndexOf("Heading 1"), true);
                list.SetItemChecked(list.Items.IndexOf("Normal"), true);
                DialogDriver.Click(f, "cmdOk");
            });
            // The checked styles become the author styles, returned in the order "Heading 1",
            // "Normal".
            Assert.Equal(new List<string> { "Heading 1", "Normal" }, wda.GetAuthorStyleNames());
            wda.ShowAuthorStyles();
            // After ShowAuthorStyles the chosen style "Heading 1" has Visibility false, while the
            // unchosen "Heading 2" has true.
            Assert.False(wda.GetStyle("Heading 1").Visibility);
            Assert.True(wda.GetStyle("Heading 2").Visibility);
        }

        [Fact]
        public void StyleIsCapturedInAVariableCollectionAndAppliedToAnotherDocument()
        {
            WordDocumentAdapter source = WordTest.NewDocument();
            Word.Style quote = source.WordDocument.Styles.Add("Zitat", Word.WdStyleType.wdStyleTypeParagraph);
            quote.Font.Bold = -1;
            quote.Font.Size = 14;
            quote.ParagraphFormat.SpaceAfter = 6;
            quote.ParagraphFormat.LineSpacingRule = Word.WdLineSpacing.wdLineSpace1pt5;
            quote.ParagraphFormat.LeftIndent = WordBase.CentimetersToPoints(1);
            var vc = new VariableCollection();
            // The same true flag is passed to WriteToVC and to ReadFromVC, so both sides use the
            // same set of values.
            source.GetStyleInfo("Zitat").WriteToVC(vc, true);

            var info = new StyleInfo();
            info.ReadFromVC(vc, true);
            WordDocumentAdapter target = WordTest.NewDocument();
            // The style does not exist yet in the target, so it is created from the read values.
            Assert.True(target.CreateOrUpdateStyle(info));
            Word.Style copy = target.GetStyle("Zitat");
            Assert.Equal(-1, copy.Font.Bold);
            Assert.Equal(14f, copy.Font.Size);
            Assert.Equal(6f, copy.ParagraphFormat.SpaceAfter);
            Assert.Equal(Word.WdLineSpacing.wdLineSpace1pt5, copy.ParagraphFormat.LineSpacingRule);
            // The left indent of 1 cm is compared in points to one decimal.
            Assert.Equal(WordBase.CentimetersToPoints(1), copy.ParagraphFormat.LeftIndent, 1);
            quote.ParagraphFormat.LineSpacingRule = Word.WdLineSpacing.wdLineSpaceExactly;
            quote.ParagraphFormat.LineSpacing = 18;
            // Writing again into the same collection replaces the earlier values, and reading into
            // the same StyleInfo takes them over.
            source.GetStyleInfo("Zitat").WriteToVC(vc, true);
            info.ReadFromVC(vc, true);
            // The second call updates the existing style and now carries the exact line spacing of
            // 18 pt.
            Assert.True(target.CreateOrUpdateStyle(info));
            Assert.Equal(18f, target.GetStyle("Zitat").ParagraphFormat.LineSpacing);
        }

        [Fact]
        public void TableIsFilledFromTheClipboardSpacedMergedAndGetsMinusSigns()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("\r");
            Word.Table table = wda.WordDocument.Tables.Add(wda.WordDocument.Range(0, 0), 2, 3);
            TableTools tools = wda.MyTableTools;
            // The tuple compares the row and column counts in one assertion: 2 rows and 3 columns.
            Assert.Equal((2, 3), (tools.CountRows(table), tools.CountColumns(table)));
            Clipboard.SetText("Konto\tSoll\tHaben\r\n1000\t-250\t300");
            // The clipboard text is split at tabs and line breaks into cells, and the paste
            // reports 1.
            Assert.Equal(1, tools.PasteFromClipboard(table, false));
            // "\r\a" is Word's end-of-cell mark that follows every cell's text.
            Assert.Equal("-250\r\a", table.Cell(2, 2).Range.Text);

            tools.SetSpaceBetweenColumns(table, 0.4f);
            // The spacing set in centimetres is read back as 0.4 cm, compared to two decimals.
            Assert.Equal(0.4f, tools.GetSpaceBetweenColumnsCM(table), 2);
#pragma warning disable CS0618
            // The obsolete-member warning is switched off only around this call.
            Assert.Equal(1, tools.KorrectMinusSign(table));
#pragma warning restore CS0618
            // The hyphen-minus before 250 is replaced by an en dash, and the count of changed
            // cells is 1.
            Assert.Equal("–250\r\a", table.Cell(2, 2).Range.Text);
            tools.MergeThisCellsH(table, "A1:B1");
            // After A1 and B1 are merged, the table reports horizontally merged cells.
            Assert.True(tools.HasMergedCellsH(table));
        }

        [Fact]
        public void DocumentIsSavedAsPdfAndSentAsMail()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("An kunde@beispiel.ch\r");
            // SaveAsPDF returns the path of an existing file with the .pdf extension.
            string pdf = wda.SaveAsPDF();
            Assert.True(File.Exists(pdf));
            Assert.Equal(".pdf", Path.GetExtension(pdf));
            Assert.Equal("kunde@beispiel.ch", wda.GetCusMailAddress());
            // Creating the mail from the document reports success.
            Assert.True(wda.CreateMailTT(true));
        }

        [Fact]
        public void KeyBindingsAreMadeInTheGivenDocument()
        {
            var word = new WordAdapter(new Word.ApplicationClass());
            var wda = (WordDocumentAdapter)word.Add(string.Empty);
            var infos = new List<OfficeShortCutInfo>
            {
                new OfficeShortCutInfo { Macroname = "Brief", Shortcut = "Ctrl+Shift+F5" },
                new OfficeShortCutInfo { Macroname = "Ohne" },
            };
            // The entry "Ohne" has no shortcut, so only "Brief" gets a binding.
            word.MakeKeyBindings(infos, wda.WordDocument);
            // Bindings are read in the current customization context, so it is set to the document
            // before reading.
            word.WordApplication.CustomizationContext = wda.WordDocument;
            Word.KeyBinding binding = word.WordApplication.KeyBindings.Cast<Word.KeyBinding>().Single();
            Assert.Equal("Brief", binding.Command);
            // The expected code adds Word's modifier values for Ctrl (512) and Shift (256) to the
            // key code of F5 (116), giving 884.
            Assert.Equal(512 + 256 + 116, binding.KeyCode);
            // The document still counts as saved after the bindings are made.
            Assert.True(wda.Saved);
            // a lower-case letter is bound to its letter key
            word.MakeKeyBindings(new List<OfficeShortCutInfo> { new OfficeShortCutInfo { Macroname = "Fett", Shortcut = "Ctrl+b" } }, wda.WordDocument);
            word.WordApplication.CustomizationContext = wda.WordDocument;
            // Worked: Ctrl is 512 and the letter key B is 66, so Ctrl+b gives 578; Single shows
            // that only one binding is found after the second call.
            Assert.Equal(512 + 66, word.WordApplication.KeyBindings.Cast<Word.KeyBinding>().Single().KeyCode);
        }

        [Fact]
        public void SpellCheckerLanguagesAreListedByBaseLanguage()
        {
            var word = new WordAdapter(new Word.ApplicationClass());
            // The installed spell-checker languages are read into a list that must not be empty.
            List<SpellCheckerLanguageInfo> all = word.ReadAllSpellCheckerLanguages();
            Assert.NotEmpty(all);
            List<SpellCheckerLanguageInfo> german = word.GetAllSpellCheckerLanguagesForThisBaseLanguage(7, all);
            Assert.NotEmpty(german);
            // Filtering by base language 7 keeps only entries whose BaseId is 7.
            Assert.All(german, l => Assert.Equal(7, l.BaseId));
            // Base language 0 applies no filter and returns the same list instance that was passed
            // in.
            Assert.Same(all, word.GetAllSpellCheckerLanguagesForThisBaseLanguage(0, all));
        }
    }
}
