/*
 * Tests the Word helper layer against real Word documents opened through interop. It covers unit
 * conversion and bookmark names in WordBase, finding and protecting documents, and document
 * variables. It also covers filling and clearing content controls, bookmarks and form fields,
 * moving between controls, highlighting by nesting depth, deleting styles, list styles and their
 * dialogs, table settings and closing all files. Most tests create a document with
 * WordTest.NewDocument, mark ranges by character offset through AddCC or WordTest.Select, and then
 * check the document text or the Word objects. Dialogs are driven by DialogDriver, and message
 * boxes are counted and closed by MessageBoxes.Closing, so no user input is needed. Being in the
 * "OfficeTools" xUnit collection keeps these tests from running in parallel with the other classes
 * of that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.OfficeTools;
using EvviMex.Collections;
using EvviMex.OfficeTools.Office;
using EvviMex.OfficeTools.Word;
using EvviMex.OfficeTools.Word.Forms;
using EvviMex.OfficeTools.Word.TableHelper;
using Xunit;

namespace Enterprise.Tests.Word
{
    using Word = Microsoft.Office.Interop.Word;

    /// <summary>
    /// The rules, branches and error paths behind the Word jobs.
    /// </summary>
    [Collection("OfficeTools")]
    public class WordRuleTests
    {
        /// <summary>
        /// Puts a content control of the given type, rich text by default, over the characters
        /// start..end of the main text and tags it. Offsets count from the start of the document,
        /// so in "aaa bbb ccc" the range 4..7 is "bbb", and a range like 16..16 is empty and places
        /// the control before that character.
        /// </summary>
        private static Word.ContentControl AddCC(WordDocumentAdapter wda, int start, int end, string tag,
            Word.WdContentControlType type = Word.WdContentControlType.wdContentControlRichText)
        {
            Word.ContentControl cc = wda.WordDocument.ContentControls.Add(type, wda.WordDocument.Range(start, end));
            cc.Tag = tag;
            return cc;
        }

        [Fact]
        public void WordBaseConvertsUnitsNamesAndFormats()
        {
            // 2.54 cm is one inch, which is 72 points; the last argument compares to three decimal
            // places.
            Assert.Equal(72f, WordBase.CentimetersToPoints(2.54f), 3);
            Assert.Equal(2.54f, WordBase.PointsToCentimeters(72f), 3);
            // Lines convert at 12 points each: 1.5 lines give 18 points and 24 points give 2
            // lines.
            Assert.Equal(18f, WordBase.LinesToPoints(1.5f));
            Assert.Equal(2f, WordBase.PointsToLines(24f));
            // The save format comes from the extension alone, ignoring the folder and the letter
            // case; an unknown extension such as .xyz falls back to the default document format.
            Assert.Equal(Word.WdSaveFormat.wdFormatXMLTemplateMacroEnabled, WordBase.GetSaveFormatByFileExtension(@"C:\Vorlagen\Brief.DOTM"));
            Assert.Equal(Word.WdSaveFormat.wdFormatPDF, WordBase.GetSaveFormatByFileExtension("brief.pdf"));
            Assert.Equal(Word.WdSaveFormat.wdFormatDocumentDefault, WordBase.GetSaveFormatByFileExtension("brief.xyz"));
            // A name starting with a digit gets "BM" in front, and the dot and the blank each
            // become an underscore, so "2. Adresse" turns into "BM2__Adresse"; a hyphen also
            // becomes an underscore.
            Assert.Equal("BM2__Adresse", WordBase.CheckAndCorrectBookmarkname("2. Adresse"));
            Assert.Equal("Kunde_Name", WordBase.CheckAndCorrectBookmarkname("Kunde-Name"));
            // A name of 50 characters is cut to 40.
            Assert.Equal(40, WordBase.CheckAndCorrectBookmarkname(new string('x', 50)).Length);
        }

        [Fact]
        public void DocumentsAreFoundByNameOrPathAndAWrongPasswordIsAnError()
        {
            string dir = TestFiles.TempDir();
            var app = new Word.ApplicationClass();
            // With no document open there is no active document, and null comes back instead of an
            // error.
            Assert.Null(WordBase.ActiveDocument(app));
            Word.Document first = WordBase.AddDocument(app, string.Empty);
            first.SaveAs2(Path.Combine(dir, "Eins.docx"));
            Word.Document second = WordBase.AddDocument(app, string.Empty);
            second.SaveAs2(Path.Combine(dir, "Zwei.docx"));
            // The index is 1-based in the order the documents were added. A bare file name matches
            // ignoring case, while a full path only matches the same folder, so the path under
            // "Andere" gives 0.
            Assert.Equal(2, WordBase.GetDocumentIndex(app, "zwei.DOCX"));
            Assert.Equal(1, WordBase.GetDocumentIndex(app, Path.Combine(dir, "Eins.docx")));
            Assert.Equal(0, WordBase.GetDocumentIndex(app, Path.Combine(dir, "Andere", "Eins.docx")));
            Assert.Same(second, WordBase.GetDocument(app, "Zwei.docx"));
            Assert.Null(WordBase.GetDocument(app, "Drei.docx"));

            WordBase.ProtectDocument(first, DocumentProtectionType.AllowOnlyFormFields, true, "pw");
            Assert.Equal(Word.WdProtectionType.wdAllowOnlyFormFields, first.ProtectionType);
            // Changing the protection with the wrong password fails inside Word; that error is
            // wrapped in an MSOfficeException with a fixed message and kept as the inner
            // exception.
            MSOfficeException error = Assert.Throws<MSOfficeException>(() => WordBase.ProtectDocument(first, DocumentProtectionType.NoProtection, true, "falsch"));
            Assert.Equal("Error setting protection!", error.Message);
            Assert.NotNull(error.InnerException);
            // protecting again changes the type with the right password
            WordBase.ProtectDocument(first, DocumentProtectionType.AllowOnlyComments, true, "pw");
            Assert.Equal(Word.WdProtectionType.wdAllowOnlyComments, first.ProtectionType);
        }

        [Fact]
        public void DocumentVariablesIgnoreCaseAndAnEmptyValueDeletes()
        {
            WordDocumentAdapter wda = WordTest.NewDocument();
            // The boolean is stored as the text "True".
            wda.SetDocVariable("Status", true);
            Assert.Equal("True", wda.WordDocument.Variables[1].Value);
            // Names match ignoring case, so "STATUS" updates the existing variable instead of
            // adding a second one.
            wda.SetDocVariable("STATUS", false);
            Assert.Equal(1, wda.WordDocument.Variables.Count);
            Assert.False(wda.GetDocVariable("status", true));
            // With an int default the stored text "False" does not give a number, and the default
            // 7 is returned.
            Assert.Equal(7, wda.GetDocVariable("status", 7));
            // Setting an empty value removes the variable, so its index is 0 and there is nothing
            // left for DeleteDocVariable to delete.
            wda.SetDocVariable("Status", string.Empty);
            Assert.Equal(0, wda.GetDocVariableIndex("Status"));
            Assert.False(wda.DeleteDocVariable("Status"));
        }

        [Fact]
        public void FillingKeepsToThePrefixAndTheCommandsOfTheValues()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("aaa bbb ccc ddd eee");
            // Only the part of the tag before ";" is the name. After the "dv" prefix is removed,
            // "dvA;SizeMode=1" matches the key "A" and the rest carries a setting for the control.
            AddCC(wda, 0, 3, "dvA;SizeMode=1");
            AddCC(wda, 4, 7, "B");
            Word.ContentControl locked = AddCC(wda, 8, 11, "dvC");
            locked.LockContents = true;
            AddCC(wda, 12, 15, "dvD");
            Word.ContentControl check = AddCC(wda, 16, 16, "dvE", Word.WdContentControlType.wdContentControlCheckBox);
            var vc = new VariableCollection();
            vc.Add("A", "1");
            vc.Add("B", "2");
            vc.Add("C", "3");
            vc.Add("D", CCHelper.CMD_CC_Delete);
            vc.Add("E", true);
            // Four controls are filled: "B" has no "dv" prefix and is skipped. "ccc" becomes "3"
            // although its control is locked, and the lock is set again afterwards. The delete
            // command removes "ddd" with its control, leaving two blanks. The checkbox before
            // "eee" shows as checked (U+2612).
            Assert.Equal(4, wda.FillCCsTT(vc, "dv", true));
            Assert.Equal("1 bbb 3  \u2612eee\r", wda.WordDocument.Content.Text);
            Assert.True(locked.LockContents);
            Assert.True(check.Checked);
            // An empty prefix is refused with -1 instead of clearing every control.
            Assert.Equal(-1, wda.InitializeCCsTT(string.Empty, true, true));
        }

        [Fact]
        public void BookmarksAndFormFieldsAreFilledInTheAskedOrderAndOnce()
        {
            // The bookmarks are set in the order dvZweit on "x", then dvErst on "y"; the form
            // field on "z" also gets a bookmark of the same name.
            WordDocumentAdapter wda = WordTest.NewDocument("x y z");
            WordTest.Select(wda, 0, 1);
            wda.InsertBookmark2("dvZweit", false);
            WordTest.Select(wda, 2, 3);
            wda.InsertBookmark2("dvErst", false);
            WordTest.Select(wda, 4, 5);
            Word.FormField ff = wda.InsertFormField2("dvFeld", false);
            wda.WordDocument.Bookmarks.Add("dvFeld", wda.WordDocument.Range(4, 5));
            var vc = new VariableCollection();
            vc.Add("dvErst", "1");
            vc.Add("dvZweit", "2");
            // A value of 300 characters, longer than a form field result can hold here.
            vc.Add("dvFeld", new string('f', 300));
            // Three names are filled although "dvFeld" is both a bookmark and a form field;
            // exactly one message box comes up during the fill.
            List<string> boxes = MessageBoxes.Closing(() =>
                Assert.Equal(3, wda.FillFieldsTT(vc, "dv", false, false, WordDocumentAdapter.FillFieldType.Bookmarks | WordDocumentAdapter.FillFieldType.FormFields,
                    WordDocumentAdapter.FillFieldOrder.FillAllVCFields)));
            Assert.Single(boxes);
            // The form field result is cut to 255 of the 300 characters.
            Assert.Equal(255, ff.Result.Length);
            Assert.StartsWith("2 1 ", wda.WordDocument.Content.Text);
            // The names are filtered by prefix ignoring case and come back sorted by name, not by
            // position in the text, where dvZweit is first.
            Assert.Equal(new List<string> { "dvErst", "dvFeld", "dvZweit" }, wda.GetAllBookmarksTT("DV"));
            Assert.Equal(-1, wda.InitializeBookmarksTT(string.Empty, false, false, false));
            // Clearing the form field returns 1 and leaves a single blank as its result.
            Assert.Equal(1, wda.InitializeFormFieldsTT("dv", false, false, false));
            Assert.Equal(" ", ff.Result);
        }

        [Fact]
        public void ContentControlsAreWalkedInDocumentOrderAndLockedOnesSkipped()
        {
            // The controls sit on "eins" (2..6), "zwei" (7..11, locked), "drei" (12..16) and, as a
            // picture control, on "vier" (17..21).
            WordDocumentAdapter wda = WordTest.NewDocument("> eins zwei drei vier");
            Word.ContentControl one = AddCC(wda, 2, 6, "1");
            Word.ContentControl two = AddCC(wda, 7, 11, "2");
            two.LockContents = true;
            Word.ContentControl three = AddCC(wda, 12, 16, "3");
            Word.ContentControl picture = AddCC(wda, 17, 21, "4", Word.WdContentControlType.wdContentControlPicture);
            var cch = wda.ContentControlManager;
            // GetNextCC and GetPrevCC return the neighbouring control even when it is locked;
            // before the first control there is none.
            Assert.Same(two, cch.GetNextCC(one.Range));
            Assert.Same(one, cch.GetPrevCC(two.Range));
            Assert.Null(cch.GetPrevCC(one.Range));

            WordTest.Select(wda, 0, 0);
            wda.JumpToNextCC();
            Assert.Equal(one.Range.Start, wda.GetSelectedRange().Start);
            // The second jump passes over the locked "zwei" and lands on "drei".
            wda.JumpToNextCC();
            Assert.Equal(three.Range.Start, wda.GetSelectedRange().Start);
            // No further stop follows "drei", so the selection stays there; the picture control on
            // "vier" is not a target.
            wda.JumpToNextCC();
            Assert.Equal(three.Range.Start, wda.GetSelectedRange().Start);
            wda.JumpToPrevCC();
            Assert.Equal(one.Range.Start, wda.GetSelectedRange().Start);

            // All four controls are unlocked, including the locked "zwei".
            Assert.Equal(4, cch.UnprotectAllContentControls(true, true, true, string.Empty, true, true));
            Assert.False(two.LockContents);
            // An empty tag filter returns the tags of all controls in document order.
            Assert.Equal(new List<string> { "1", "2", "3", "4" }, cch.GetCCNamesByTag(wda.WordDocument.Content, string.Empty));
            Assert.Single(wda.SelectCCByTypeAndTag(Word.WdContentControlType.wdContentControlPicture, string.Empty, true));
            // Removing the controls keeps their text in the document.
            Assert.Equal(4, cch.RemoveAllContentControlsInRange(wda.WordDocument.Content, string.Empty));
            Assert.Equal(0, wda.WordDocument.ContentControls.Count);
            Assert.StartsWith("> eins zwei drei ", wda.WordDocument.Content.Text);
        }

        [Fact]
        public void NestedControlsAreHighlightedByLevel()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("aussen innen tief ende");
            // Three nested controls ending at the same offset: "aussen" covers 0..17, "innen"
            // 7..17 and "tief" 13..17.
            Word.ContentControl outer = AddCC(wda, 0, 17, "aussen");
            Word.ContentControl inner = AddCC(wda, 7, 17, "innen");
            Word.ContentControl deep = AddCC(wda, 13, 17, "tief");
            var colours = new List<Word.WdColorIndex> { Word.WdColorIndex.wdYellow, Word.WdColorIndex.wdPink, Word.WdColorIndex.wdRed };
            // Depth picks the colour from the list: the outer control is yellow, the first nested
            // one pink and the deepest red. Each control is checked only on the part that no
            // deeper control covers.
            Assert.Equal(3, wda.ContentControlManager.HighlightAllCCInRangeSpez(wda.WordDocument.Content, colours));
            Assert.Equal(Word.WdColorIndex.wdYellow, wda.WordDocument.Range(0, 6).HighlightColorIndex);
            Assert.Equal(Word.WdColorIndex.wdPink, wda.WordDocument.Range(7, 12).HighlightColorIndex);
            Assert.Equal(Word.WdColorIndex.wdRed, deep.Range.HighlightColorIndex);

            // the pattern marks the root in the first colour and every nested control grey
            Assert.Equal(2, wda.ContentControlManager.HighlightCCInRangePattern(wda.WordDocument.Content));
            Assert.Equal(Word.WdColorIndex.wdGray25, deep.Range.HighlightColorIndex);
            // Only the outer control is a root, since the other two lie inside it.
            Assert.Equal(new List<Word.ContentControl> { outer }, wda.ContentControlManager.GetAllRootTextCCsInRange(wda.WordDocument.Content));
        }

        [Fact]
        public void FormFieldsAreVisitedForwardAndBackward()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("a b c");
            WordTest.Select(wda, 0, 1);
            Word.FormField first = wda.InsertFormField2("Erstes", false);
            // The second field starts one character after the end of the first, so the offsets
            // follow the length of the inserted field instead of the original "a b c".
            WordTest.Select(wda, first.Range.End + 1, first.Range.End + 2);
            Word.FormField second = wda.InsertFormField2("Zweites", false);
            WordTest.Select(wda, 0, 0);
            wda.JumpToNextFF();
            Assert.Equal(first.Range.Start, wda.GetSelectedRange().Start);
            wda.JumpToNextFF();
            Assert.Equal(second.Range.Start, wda.GetSelectedRange().Start);
            wda.JumpToPrevFF();
            Assert.Equal(first.Range.Start, wda.GetSelectedRange().Start);
            // Here an empty prefix lists every form field in document order.
            Assert.Equal(new List<string> { "Erstes", "Zweites" }, wda.GetAllFormFieldsTT(string.Empty));
        }

        [Fact]
        public void DeletingStylesSparesBuiltInUsedAndNotChosenStyles()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Text");
            // dvGenutzt is applied to the first paragraph below, while dvFrei, dvTabelle and the
            // character style Firma stay unused.
            wda.WordDocument.Styles.Add("dvGenutzt", Word.WdStyleType.wdStyleTypeParagraph);
            wda.WordDocument.Styles.Add("dvFrei", Word.WdStyleType.wdStyleTypeParagraph);
            wda.WordDocument.Styles.Add("dvTabelle", Word.WdStyleType.wdStyleTypeTable);
            wda.WordDocument.Styles.Add("Firma", Word.WdStyleType.wdStyleTypeCharacter);
            wda.WordDocument.Paragraphs[1].Range.Style = "dvGenutzt";
            // The used style dvGenutzt and the character style Firma are not among the two
            // reported names.
            int count = wda.DeleteStyles("dv", true, true, true, true, true, true, true, out List<string> deleted);
            Assert.Equal(2, count);
            Assert.Equal(new List<string> { "dvFrei", "dvTabelle" }, deleted);
            // StyleExists matches names ignoring case.
            Assert.True(wda.StyleExists("DVFREI"));

            Assert.Equal(1, wda.DeleteStyles("dv", false, false, true, true, true, false, false, out deleted));
            Assert.Equal(new List<string> { "Firma" }, deleted);
            // With an empty prefix and these flags the table style dvTabelle is deleted, while the
            // built-in Normal style remains.
            Assert.Equal(1, wda.DeleteStyles(string.Empty, false, true, false, false, true, false, false, out deleted));
            Assert.False(wda.StyleExists("dvTabelle"));
            Assert.True(wda.StyleExists("Normal"));
        }

        [Fact]
        public void ListStylesRepeatTheBulletsAndLinkOnlyExistingStyles()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Punkt");
            // "Liste 1" exists but "Liste 2" does not, and this decides which levels get a linked
            // style.
            wda.WordDocument.Styles.Add("Liste 1", Word.WdStyleType.wdStyleTypeParagraph);
            // The three characters and fonts repeat over the nine levels. The first level is
            // indented 1 cm, and each further level adds 0.5 cm.
            Word.Style style = wda.CreateOrUpdateListStyleBullet("Punkte", 1f, 0.5f, 0.5f, new[] { 167, 45, 111 }, new[] { "Wingdings", "Symbol", "Courier New" }, "Liste");
            Word.ListLevels levels = style.ListTemplate.ListLevels;
            // Level 4 takes the first entry again, since (4 - 1) mod 3 = 0, and level 9 takes the
            // third, Courier New.
            Assert.Equal(char.ConvertFromUtf32(167), levels[4].NumberFormat);
            Assert.Equal("Courier New", levels[9].Font.Name);
            // Level 5 sits at 1 + (5 - 1) × 0.5 = 3 cm.
            Assert.Equal(WordBase.CentimetersToPoints(3f), levels[5].NumberPosition, 2);
            // The link name is the given base "Liste" plus the level number; only existing styles
            // are linked, so level 2 stays empty.
            Assert.Equal("Liste 1", levels[1].LinkedStyle);
            Assert.Equal(string.Empty, levels[2].LinkedStyle);

            // applying a missing style only reports it
            Assert.Single(MessageBoxes.Closing(() => wda.ApplyListStyle("Fehlt", 0, wda.WordDocument.Content)));
            // The list style is applied at level 2 to the paragraph.
            wda.ApplyListStyle("Punkte", 2, wda.WordDocument.Content);
            Assert.Equal(2, wda.WordDocument.Paragraphs[1].Range.ListFormat.ListLevelNumber);
        }

        [Fact]
        public void ListStyleDialogKeepsWrongEntriesAndShowsAnExistingStyle()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("Punkt");
            wda.CreateOrUpdateListStyleNumber("Zahlen", 0.5f, 1f, 0.75f, string.Empty);
            DialogDriver.Drive<frmListStyle, bool>(() => { wda.ShowSimpleNumberStyleDialog("Zahlen"); return true; }, f =>
            {
                // The fields show the stored values in the current culture's number format, so the
                // expected texts are built with ToString.
                Assert.Equal(0.5.ToString(), DialogDriver.Find<TextBox>(f, "txtIndentLevel1").Text);
                Assert.Equal(1.ToString(), DialogDriver.Find<TextBox>(f, "txtIndentNumberToText").Text);
                Assert.Equal(0.75.ToString(), DialogDriver.Find<TextBox>(f, "txtIndentNextLevel").Text);
                // Text that is not a number is not accepted: OK keeps the form open.
                DialogDriver.Find<TextBox>(f, "txtIndentNumberToText").Text = "viel";
                DialogDriver.Click(f, "cmdOk");
                Assert.True(f.Visible);
                // 0.05 is a number but is also not accepted, so OK keeps the form open again.
                DialogDriver.Find<TextBox>(f, "txtIndentNumberToText").Text = 0.05.ToString();
                DialogDriver.Click(f, "cmdOk");
                Assert.True(f.Visible);
                DialogDriver.Click(f, "cmdCancel");
            });
            // Cancel keeps the style unchanged: the text position of level 1 is the indent 0.5
            // plus the 1 cm from number to text, which gives 1.5 cm.
            Assert.Equal(WordBase.CentimetersToPoints(1.5f), wda.GetStyle("Zahlen").ListTemplate.ListLevels[1].TextPosition, 2);

            DialogDriver.Drive<frmHeaderStyle, bool>(() => { wda.ShowSimpleHeaderStyleDialog("Zahlen"); return true; }, f =>
            {
                Assert.Equal(0.75.ToString(), DialogDriver.Find<TextBox>(f, "txtIndentLeft").Text);
                Assert.False(DialogDriver.Find<CheckBox>(f, "chkLink").Checked);
                DialogDriver.Click(f, "cmdCancel");
            });
        }

        [Fact]
        public void StyleInfoAppliesOnlyWhatIsSet()
        {
            WordDocumentAdapter wda = WordTest.NewDocument();
            Word.Style target = wda.WordDocument.Styles.Add("Ziel", Word.WdStyleType.wdStyleTypeParagraph);
            target.Font.Size = 11;
            target.ParagraphFormat.TabStops.Add(WordBase.CentimetersToPoints(4), Word.WdTabAlignment.wdAlignTabRight, Word.WdTabLeader.wdTabLeaderDots);
            // Reading a style into StyleInfo copies its tab stops with their alignment.
            var info = new StyleInfo(target);
            Assert.Single(info.ParagraphFormat.TabStops);
            Assert.Equal(Word.WdTabAlignment.wdAlignTabRight, info.ParagraphFormat.TabStops[0].Alignment);

            // Only the values set on this StyleInfo are written. Bold -1 is Word's true, the size
            // 11 stays, and the base style is Normal after the call.
            var partial = new StyleInfo { NameLocal = "Ziel", BaseStyle = "-" };
            partial.Font.Bold = -1;
            partial.Apply(target);
            Assert.Equal(-1, target.Font.Bold);
            Assert.Equal(11f, target.Font.Size);
            Assert.Equal("Normal", ((Word.Style)target.BaseStyle).NameLocal);

            var level = new ListStyleInfo();
            var vc = new VariableCollection();
            level.NumberFormat = "%1)";
            // The level is written to the collection under level number 1 and read back into a new
            // ListStyleInfo, which then sets the number format of the first list level.
            level.WriteToVC(vc, 1);
            var read = new ListStyleInfo();
            read.ReadFromVC(vc, 1);
            Word.Style list = wda.WordDocument.Styles.Add("Liste", Word.WdStyleType.wdStyleTypeList);
            read.Apply(list.ListTemplate.ListLevels[1]);
            Assert.Equal("%1)", list.ListTemplate.ListLevels[1].NumberFormat);
        }

        [Fact]
        public void ColumnSpacingSurvivesApplyingAndReadingBack()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("\r");
            Word.Table table = wda.WordDocument.Tables.Add(wda.WordDocument.Range(0, 0), 2, 3);
            // A column spacing of 1 cm goes to the table and is read back from it as 1 cm, to two
            // decimal places.
            new TableSettings(2, 3) { ColumnSpacingCM = 1f }.ApplyColumnPadding(table, false);
            var read = new TableSettings();
            read.Fill(table);
            Assert.Equal(1f, read.ColumnSpacingCM, 2);
        }

        [Fact]
        public void ColumnWidthsAreEmptyWhenEveryRowHasMergedCells()
        {
            WordDocumentAdapter wda = WordTest.NewDocument("\r");
            Word.Table table = wda.WordDocument.Tables.Add(wda.WordDocument.Range(0, 0), 2, 3);
            // Each row has a merged cell, so no row has the full three columns to measure, and the
            // widths come back empty.
            table.Cell(1, 1).Merge(table.Cell(1, 2));
            table.Cell(2, 2).Merge(table.Cell(2, 3));
            Assert.Empty(wda.MyTableTools.GetColumnWidths(table));
        }

        [Fact]
        public void CloseAllFilesCanBeCancelledAndTheStartPositionMustExist()
        {
            var word = new WordAdapter(new Word.ApplicationClass());
            var wda = (WordDocumentAdapter)word.Add(string.Empty);
            word.Add(string.Empty);
            int closed = -1;
            // Exactly one message box comes up; closing it cancels the job, so no file is closed
            // and both documents stay open.
            Assert.Single(MessageBoxes.Closing(() => closed = word.CloseAllFiles()));
            Assert.Equal(0, closed);
            Assert.Equal(2, word.Count);
            // Asking for the start position field shows one message box with true and none with
            // false.
            Assert.Single(MessageBoxes.Closing(() => wda.GotoStartPosField(true)));
            Assert.Empty(MessageBoxes.Closing(() => wda.GotoStartPosField(false)));
        }
    }
}
