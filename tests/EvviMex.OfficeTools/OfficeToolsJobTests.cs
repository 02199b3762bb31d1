/*
 * Tests one job each of the Office base library. The jobs are favourite open/save places with
 * their ribbon menu XML and places file, custom properties of closed Word and Excel files, and the
 * template info and macro shortcut dialogs. Also covered are the dialect chooser, the file dialogs
 * of a host with the folder remembered in the registry, VBA modules and macros, and variables
 * stored in document properties. Files are made with the Open XML SDK, and FakeOfficeApp and
 * FakeDocument take the place of the Office host. DialogDriver runs the call that opens a form and
 * acts on that form through a callback, and the result of the call is then checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using EvviMex;
using EvviMex.Collections;
using EvviMex.OfficeTools.Constants;
using EvviMex.OfficeTools.Office;
using EvviMex.OfficeTools.Office.Forms;
using EvviMex.OfficeTools.Office.Helper;
using EvviMex.OfficeTools.Office.MacroShortCuts;
using Microsoft.Office.Core;
using Xunit;
using OpenXmlDocument = DocumentFormat.OpenXml.Wordprocessing;
using OpenXmlSheet = DocumentFormat.OpenXml.Spreadsheet;

namespace Enterprise.Tests.OfficeTools
{
    /// <summary>
    /// One test per job of the Office base library.
    /// </summary>
    [Collection("OfficeTools")]
    public class OfficeToolsJobTests
    {
        /// <summary>
        /// Creates a minimal Word document with an empty body; disposing the package at the end of
        /// the using writes it to the file.
        /// </summary>
        internal static string CreateDocx(string dir, string name)
        {
            string file = Path.Combine(dir, name);
            using (var doc = WordprocessingDocument.Create(file, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                doc.AddMainDocumentPart().Document = new OpenXmlDocument.Document(new OpenXmlDocument.Body());
            }
            return file;
        }

        /// <summary>
        /// Creates a minimal workbook that contains only an empty Workbook element.
        /// </summary>
        internal static string CreateXlsx(string dir, string name)
        {
            string file = Path.Combine(dir, name);
            using (var doc = SpreadsheetDocument.Create(file, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook))
            {
                doc.AddWorkbookPart().Workbook = new OpenXmlSheet.Workbook();
            }
            return file;
        }

        [Fact]
        public void FavouritePlacesAreAddedEditedSortedAndStored()
        {
            string dir = TestFiles.TempDir();
            // The folder path ends in "/", and the menu later shows it unchanged as the supertip.
            string reports = Path.Combine(dir, "Reports") + "/";
            var app = new FakeOfficeApp();
            // The fake host's folder picker answers with the Reports folder.
            app.Add(MsoFileDialogType.msoFileDialogFolderPicker, reports);
            var ribbon = new RibbonUIImpl();
            var helper = new PlacesOpenSaveHelper(ribbon);
            // Building the open menu first matters: afterwards the ribbon is asked to refresh only
            // the menus built so far.
            helper.GetMenuXML(false, "OnPlace", "mnuPlacesOpen");

            // a new place: the folder picker fills the empty name from the folder
            Assert.True(DialogDriver.Drive<frmNewOpenSavePlace, bool>(() => helper.ShowOpenSavePlacesDialog(app, -1), f =>
            {
                DialogDriver.Click(f, "cmdChoosePath");
                Assert.Equal("Reports", DialogDriver.Find<TextBox>(f, "txtName").Text);
                DialogDriver.Click(f, "cmdOk");
            }));
            // The list has changed but has not been written to a file yet.
            Assert.False(helper.Saved);
            // At this point only the open menu has been built, so only it is invalidated.
            Assert.Equal(new[] { "mnuPlacesOpen" }, ribbon.InvalidatedControls);
            // editing the first place strips the characters the ribbon XML cannot carry
            Assert.True(DialogDriver.Drive<frmNewOpenSavePlace, bool>(() => helper.ShowOpenSavePlacesDialog(app, 0), f =>
            {
                // The name is trimmed and loses "<" and ">", so the menu label becomes "Berichte".
                DialogDriver.Find<TextBox>(f, "txtName").Text = " <Berichte> ";
                DialogDriver.Click(f, "cmdOk");
            }));
            helper.PlacesList.Add(new NameIDItem("Vorlagen", dir));

            // the save menu: one split button per place, ids numbered from 1
            XElement menu = XElement.Parse(helper.GetMenuXML(true, "OnPlace", "mnuPlacesSave"));
            XNamespace ns = "http://schemas.microsoft.com/office/2009/07/customui";
            Assert.Equal(new[] { "sptPlacesSave1", "sptPlacesSave2" }, menu.Elements(ns + "splitButton").Select(e => (string)e.Attribute("id")));
            XElement first = menu.Descendants(ns + "button").First();
            // For the first place the button id is numbered from 1, the label is its name and the
            // supertip is its folder.
            Assert.Equal(("cmdPlacesSaveAction1", "Berichte", reports), ((string)first.Attribute("id"), (string)first.Attribute("label"), (string)first.Attribute("supertip")));
            Assert.All(menu.Descendants(ns + "button"), b => Assert.Equal("OnPlace", (string)b.Attribute("onAction")));

            // sorting: the second place goes to the top
            Assert.True(DialogDriver.Drive<frmSortPlaces, bool>(() => helper.OrganizePlaces(), f =>
            {
                // Selecting the second entry and pressing the top button moves "Vorlagen" to the
                // first place.
                DialogDriver.Find<ListBox>(f, "lstPlaces").SelectedIndex = 1;
                DialogDriver.Click(f, "cmdTop");
                DialogDriver.Click(f, "cmdOk");
            }));
            Assert.Equal(new[] { "Vorlagen", "Berichte" }, helper.PlacesList.Select(p => p.Displayname));
            // The save menu has now been built too, so a change invalidates it as well.
            Assert.Contains("mnuPlacesSave", ribbon.InvalidatedControls);

            // the places file and the XML export/import
            string file = Path.Combine(dir, "places.xml");
            // Writing the file sets Saved.
            helper.WriteOpenSavePlacesToFile(null, file);
            Assert.True(helper.Saved);
            var reader = new PlacesOpenSaveHelper(null);
            // A second helper without a ribbon reads the folders back in the sorted order.
            Assert.Equal(new[] { dir, reports }, reader.ReadOpenSavePlacesFromFile(file).Select(p => p.Value));
            string export = Path.Combine(dir, "export.xml");
            // FileDialogDriver answers the file dialog with the export path, both when exporting
            // and when importing.
            Assert.True(DialogDriver.Drive<Form, bool>(() => helper.ExportToXMLFile(), f => FileDialogDriver.Choose(f, export)));
            Assert.True(DialogDriver.Drive<Form, bool>(() => reader.ImportFromXMLFile(), f => FileDialogDriver.Choose(f, export)));
            // After the import the list has not been written to a file yet, so Saved is false.
            Assert.False(reader.Saved);
            Assert.Equal(new[] { "Vorlagen", "Berichte" }, reader.PlacesList.Select(p => p.Displayname));
        }

        [Fact]
        public void CustomPropertiesOfClosedFilesAreWrittenReadAndSearched()
        {
            string dir = TestFiles.TempDir();
            string docx = CreateDocx(dir, "Brief.docx");
            string xlsx = CreateXlsx(dir, "Liste.xlsx");
            File.WriteAllText(Path.Combine(dir, "Notiz.txt"), "kein Office-Dokument");
            // A note of 304 characters, too long for one property.
            string note = new string('n', 300) + "Ende";
            var vc = new VariableCollection(false) { ["Kunde"] = "Muster AG", ["Nummer"] = 42, ["Erledigt"] = true, ["Notiz"] = note };

            // The properties are written into closed files, without Word or Excel.
            OfficeBase.WriteOfficeCustomProperties(docx, vc);
            OfficeBase.WriteOfficeCustomProperties(xlsx, new VariableCollection(false) { ["Kunde"] = "Andere AG" });

            IVariableCollection read = OfficeBase.ReadOfficeCustomProperties(docx);
            Assert.Equal("Muster AG", read["Kunde"]);
            // Values come back with their types: 42 as a number and true as a boolean.
            Assert.Equal(42, read["Nummer"]);
            Assert.Equal(true, read["Erledigt"]);
            // a text longer than one property was stored in parts and comes back joined
            Assert.Equal(note, read["Notiz"]);
            // Reading also returns the storage mode under its own key, here Extended.
            Assert.Equal(OfficePropertiesCollectionMode.Extended, read.GetVariable<OfficePropertiesCollectionMode>(OfficeBase.OfficePropertyCollectionModeKey));
            Assert.Equal("Andere AG", OfficeBase.ReadOfficeCustomProperties(xlsx)["Kunde"]);
            // Only Brief.docx matches: the text file is not an Office file, and the workbook has
            // another value for Kunde.
            Assert.Equal(new[] { docx }, OfficeBase.SearchFilesWithThisCustomProperty(dir, "*.*", SearchOption.TopDirectoryOnly, "Kunde", "Muster AG"));
        }

        [Fact]
        public void TemplateInfoDialogShowsAndEditsTheTemplateVariables()
        {
            var vc = new VariableCollection(false) { [VariableNames.TemplateName] = "Brief", [VariableNames.TemplateVersion] = "1.0" };
            // The text boxes are named "txt" plus the variable name.
            DialogResult result = DialogDriver.Drive<frmTemplateVersion, DialogResult>(() => OfficeBase.ShowTemplateInfoDialog(vc, true), f =>
            {
                Assert.Equal("Brief", DialogDriver.Find<TextBox>(f, "txt" + VariableNames.TemplateName).Text);
                // The blanks around the entry are trimmed when OK is pressed.
                DialogDriver.Find<TextBox>(f, "txt" + VariableNames.TemplateVersion).Text = " 2.1 ";
                DialogDriver.Click(f, "cmdOk");
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("2.1", vc[VariableNames.TemplateVersion]);
            Assert.Equal("Brief", vc[VariableNames.TemplateName]);
        }

        [Fact]
        public void MacroShortcutDialogAssignsKeyCombinations()
        {
            var infos = new List<OfficeShortCutInfo>
            {
                new OfficeShortCutInfo { Macroname = "dvNewLetter", Displayname = "Neuer Brief", Shortcut = "Shift+Ctrl+PGDN" },
                new OfficeShortCutInfo { Macroname = "dvPrint", Displayname = "Drucken" },
            };
            Assert.True(DialogDriver.Drive<frmMacroShortcuts, bool>(() => OfficeBase.ShowOfficeShortcutDialog(infos, OfficeBase.OfficeDocType.Excel), f =>
            {
                DialogDriver.Find<ListView>(f, "lvwMacros").Items[1].Selected = true;
                // Selecting the second macro shows its display name as the selected command.
                Assert.Equal("Drucken", DialogDriver.Find<Label>(f, "lblSelectedCommand").Text);
                // The key combination is pressed in the shortcut box and then assigned to
                // "dvPrint".
                ShortcutKeys.Press(DialogDriver.Find<TextBox>(f, "txtShortcut"), Keys.Control | Keys.Shift | Keys.PageDown);
                DialogDriver.Click(f, "cmdAssign");
                DialogDriver.Click(f, "cmdOk");
            }));
            // one key combination runs one macro: the first entry lost it, stored in another order
            Assert.Equal(new[] { "", "Ctrl+Shift+PGDN" }, infos.Select(i => i.Shortcut));
        }

        [Fact]
        public void DialectDialogReturnsTheChosenSpellChecker()
        {
            var list = new List<SpellCheckerLanguageInfo>
            {
                new SpellCheckerLanguageInfo(2055, "Deutsch (Schweiz)"),
                new SpellCheckerLanguageInfo(1031, "Deutsch (Deutschland)"),
                new SpellCheckerLanguageInfo(3079, "Deutsch (Österreich)"),
            };
            // The language id 1031 preselects the matching entry before the dialog is shown.
            using (var frm = new frmChooseLanguageDialect(list, 1031))
            {
                Assert.Same(list[1], frm.SelectedSpellChecker);
                DialogResult result = DialogDriver.Drive<frmChooseLanguageDialect, DialogResult>(() => frm.ShowDialog(), f =>
                {
                    DialogDriver.Find<ListBox>(f, "lstSpellCheckerList").SelectedItem = list[0];
                    // Selecting another entry updates the label at once.
                    Assert.Equal("Deutsch (Schweiz)", DialogDriver.Find<Label>(f, "lblSelectedLanguage").Text);
                    DialogDriver.Click(f, "cmdOk");
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Same(list[0], frm.SelectedSpellChecker);
            }
        }

        [Fact]
        public void FileFiltersAndFileDialogsOfTheHost()
        {
            string dir = TestFiles.TempDir();
            const string regPath = @"HKCU\Software\EvviMex\Tests\OfficeTools";
            // The registry path is cleared first, so no folder remembered from an earlier run can
            // affect the dialog.
            DVRegistry.DeletePath(regPath);
            string workbook = Path.Combine(dir, "Kalkulation.xlsx");
            var app = new FakeOfficeApp();
            // The fake picker returns this workbook and records the title and filters it was
            // given.
            PickingFileDialog picker = app.Add(MsoFileDialogType.msoFileDialogFilePicker, workbook);

            List<NameIDItem> filter = OfficeBase.GetDocumentFilterForFileChooseDialog(OfficeBase.OfficeDocType.Excel);
            // For Excel the filter is a single entry with both workbook extensions.
            Assert.Equal("*.xlsx;*.xlsm", filter.Single().Value);
            Assert.Equal(workbook, OfficeBase.ShowOfficeFileChoose(app, filter, "Mappe wählen", "", regPath, "LastFolder"));
            Assert.Equal(("Mappe wählen", "Excel Arbeitsmappen"), (picker.Title, picker.Filters.Item(1).Description));
            // the folder of the pick is remembered for the next call
            Assert.Equal(dir, DVRegistry.ReadStringValue(regPath, "LastFolder"));

            // The fake save dialog answers with the PDF path.
            PickingFileDialog save = app.Add(MsoFileDialogType.msoFileDialogSaveAs, Path.Combine(dir, "Kalkulation.pdf"));
            save.Filters.Add("Excel-Arbeitsmappe", "*.xlsx", Type.Missing);
            save.Filters.Add("PDF", "*.pdf", Type.Missing);
            // The "*.pdf" filter selects the second entry of the dialog's filter list, so
            // FilterIndex is 2.
            Assert.Equal(Path.Combine(dir, "Kalkulation.pdf"), OfficeBase.ShowOfficeFileSave(app, "*.pdf", "Als PDF speichern"));
            Assert.Equal(2, save.FilterIndex);
            // With a reference file and a file name, the dialog starts in the reference file's
            // folder with that name.
            OfficeBase.ShowOfficeFileSave(app, "", "", workbook, "Bericht.pdf");
            Assert.Equal(DVFile.PathAddBackslash(dir) + "Bericht.pdf", save.InitialFileName);
            Assert.Equal(".xls*", OfficeBase.GetOfficeDocumentFilter(OfficeBase.OfficeDocType.Excel, true));
            Assert.Equal("Vorlagen", OfficeBase.GetOfficeTemplateFilter(OfficeBase.OfficeDocType.Word, false, true));
        }

        [Fact]
        public void MacrosAreAddedFoundAndDeletedInTheMacroProject()
        {
            var doc = new FakeDocument();
            MSVBA.AddModule(doc, "dvMakros");
            // Adding a module that already exists does not create a second one.
            MSVBA.AddModule(doc, "dvMakros");
            Assert.Equal(1, doc.VBProject.VBComponents.Count);
            MSVBA.AddMacro(doc, "dvMakros", "Sub Hallo()\r\n    MsgBox \"Hallo\"\r\nEnd Sub");
            MSVBA.AddMacro(doc, "dvMakros", "Sub Tschau()\r\nEnd Sub");
            Assert.True(MSVBA.MacroExists(doc, "dvMakros", "Hallo"));

            // Deleting one macro leaves the other macros of the module in place.
            MSVBA.DeleteMacro(doc, "dvMakros", "Hallo");
            Assert.False(MSVBA.MacroExists(doc, "dvMakros", "Hallo"));
            Assert.True(MSVBA.MacroExists(doc, "dvMakros", "Tschau"));
            // Deleting the module removes the macros it holds.
            MSVBA.DeleteModule(doc, "dvMakros");
            Assert.False(MSVBA.MacroExists(doc, "dvMakros", "Tschau"));
        }

        [Fact]
        public void PropertiesCollectionStoresVariablesInTheDocumentProperties()
        {
            var doc = new FakeDocument();
            var opc = new OfficePropertiesCollection(doc) { Mode = OfficePropertiesCollectionMode.Extended };
            // 255 "a" plus 100 "b", 355 characters in all.
            string text = new string('a', 255) + new string('b', 100);
            opc.SetVariable("Text", text);
            opc.SetVariable("Nummer", 7);

            // the long text takes two properties; as variables there are the mode, Text and Nummer
            Assert.Equal(4, opc.CountProperties);
            // The keys keep the order of creation, with the mode key first.
            Assert.Equal(new[] { OfficeBase.OfficePropertyCollectionModeKey, "Text", "Nummer" }, opc.Keys);
            Assert.Equal(text, opc.GetVariable<string>("Text"));
            Assert.Equal(7, opc.GetVariable<int>("Nummer"));
            // a new collection on the same document reads the stored mode
            var again = new OfficePropertiesCollection(doc);
            Assert.Equal(OfficePropertiesCollectionMode.Extended, again.Mode);
            // Removing Text drops both of its properties, so only the mode and Nummer remain.
            Assert.True(again.Remove("Text"));
            Assert.False(again.Contains("Text"));
            Assert.Equal(2, again.CountProperties);
            // a name ending in 1 without the separator is a variable of its own
            again.SetVariable("Anlage1", "Vertrag");
            Assert.Equal(new[] { OfficeBase.OfficePropertyCollectionModeKey, "Nummer", "Anlage1" }, again.Keys);
        }
    }
}
