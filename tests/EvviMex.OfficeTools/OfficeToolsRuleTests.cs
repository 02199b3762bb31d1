/*
 * Tests the library's rules through its public calls on real temp files, the current user's
 * registry and modal forms, with no Office host running. Modal forms are driven by DialogDriver,
 * which waits for the form and clicks its buttons while the dialog call blocks. The collection
 * attribute keeps these tests from running in parallel with others that touch the same registry
 * keys and dialogs. Each test cleans up or isolates what it writes: temp folders are unique per
 * call and registry paths are deleted before and after use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using EvviMex;
using EvviMex.Collections;
using EvviMex.OfficeTools;
using EvviMex.OfficeTools.Forms;
using EvviMex.OfficeTools.Office;
using EvviMex.OfficeTools.Office.Forms;
using EvviMex.OfficeTools.Ribbon;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using Xunit;

namespace Enterprise.Tests.OfficeTools
{
    /// <summary>
    /// The rules, branches and error paths the Office base library's jobs rest on.
    /// </summary>
    [Collection("OfficeTools")]
    public class OfficeToolsRuleTests
    {
        /// <summary>
        /// Ribbon menu XML is queried in this namespace, so element lookups such as button and menu
        /// only match when the generated XML declares it.
        /// </summary>
        private static readonly XNamespace Ui = "http://schemas.microsoft.com/office/2009/07/customui";

        [Fact]
        public void RibbonLabelsTipsAndIconsComeFromTheResources()
        {
            string dir = TestFiles.TempDir();
            // The writer must be disposed before the manager reads the file, since the resources
            // are written out on disposal.
            using (var writer = new ResourceWriter(Path.Combine(dir, "RibbonTexts.resources")))
            {
                // Keys are control names; a suffix of _Tip feeds ScreenTip and _SuperTip feeds
                // SuperTip, as the asserts below expect.
                writer.AddResource("tabEvviMex", "EvviMex");
                writer.AddResource("grpPlaces", "Ablageorte");
                writer.AddResource("grpPlaces_Tip", "Ablageorte verwalten");
                writer.AddResource("cmdOpen", "Öffnen");
                writer.AddResource("cmdOpen_Tip", "Datei öffnen");
                writer.AddResource("cmdOpen_SuperTip", "Öffnet eine Datei<br>vom Ablageort");
                writer.AddResource("mnuMore", "Mehr");
                writer.AddResource("mnsMore", "Weitere Orte");
                writer.AddResource("chkAuto", "Automatisch");
            }
            // A null resource set type makes the manager use the default reader on
            // RibbonTexts.resources in the temp folder.
            ResourceManager rm = ResourceManager.CreateFileBasedResourceManager("RibbonTexts", dir, null);
            var factory = new RibbonFactory();
            RibbonTab tab = factory.CreateRibbonTab();
            tab.Name = "tabEvviMex";
            RibbonGroup group = factory.CreateRibbonGroup();
            group.Name = "grpPlaces";
            group.DialogLauncher = factory.CreateRibbonDialogLauncher();
            RibbonButton open = factory.CreateRibbonButton();
            open.Name = "cmdOpen";
            RibbonMenu menu = factory.CreateRibbonMenu();
            menu.Name = "mnuMore";
            RibbonSeparator separator = factory.CreateRibbonSeparator();
            separator.Name = "mnsMore";
            RibbonButton keep = factory.CreateRibbonButton();
            keep.Name = "cmdKeep";
            // cmdKeep has no resource entry, so its preset label is what proves that missing keys
            // leave text untouched.
            keep.Label = "bleibt";
            menu.Items.Add(separator);
            menu.Items.Add(keep);
            group.Items.Add(open);
            group.Items.Add(menu);
            tab.Groups.Add(group);

            new RibbonHelper().UpdateRibbonLabels(tab, rm);
            // The group's tip is expected on its dialog launcher, not on the group itself.
            Assert.Equal(("EvviMex", "Ablageorte", "Ablageorte verwalten"), (tab.Label, group.Label, group.DialogLauncher.ScreenTip));
            // The <br> in the super tip is expected to come back as a CR LF pair.
            Assert.Equal(("Öffnen", "Datei öffnen", "Öffnet eine Datei\r\nvom Ablageort"), (open.Label, open.ScreenTip, open.SuperTip));
            // menus are walked into; a control without resource keeps its text
            Assert.Equal(("Mehr", "Weitere Orte", "bleibt"), (menu.Label, separator.Title, keep.Label));

            var officeMenu = new RibbonOfficeMenuImpl();
            RibbonCheckBox auto = factory.CreateRibbonCheckBox();
            auto.Name = "chkAuto";
            officeMenu.Items.Add(auto);
            // The Office menu is updated by a separate call but reads the same resource keys by
            // control name.
            new RibbonHelper().UpdateOfficeMenu(officeMenu, rm);
            Assert.Equal("Automatisch", auto.Label);

            // icons: a missing one gives the placeholder of its size, tags can draw colour squares
            Assert.Equal(new Size(32, 32), RibbonIcons.GetIcon("NichtVorhanden").Size);
            // A requested size of 20 is expected to yield a 16 by 16 placeholder, not 20 by 20.
            Assert.Equal(new Size(16, 16), RibbonIcons.GetIcon("NichtVorhanden", 20).Size);
            // A tag of the form RGBB(r,g,b)_WxH is expected to draw a 16 by 16 square with a black
            // pixel at the corner and the given red inside at (8,8).
            Bitmap square = RibbonIcons.GetIconByTagname("RGBB(255,0,0)_16x16");
            Assert.Equal((16, Color.FromArgb(0, 0, 0).ToArgb(), Color.FromArgb(255, 0, 0).ToArgb()), (square.Width, square.GetPixel(0, 0).ToArgb(), square.GetPixel(8, 8).ToArgb()));
            // Without a size suffix the square is 32 pixels wide and the colour reaches the
            // corner, so no border is drawn.
            Bitmap plain = RibbonIcons.GetIconByTagname("RGB(0,0,255)");
            Assert.Equal((32, Color.FromArgb(0, 0, 255).ToArgb()), (plain.Width, plain.GetPixel(0, 0).ToArgb()));
            Bitmap small = RibbonIcons.GetBitMapFromRGB(Color.Red, 10, 10, Color.Black);
            Assert.Equal(Color.Red.ToArgb(), small.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void PlacesMenuXmlRules()
        {
            // A null ribbon is enough here because only XML generation and the places list are
            // used.
            var helper = new PlacesOpenSaveHelper(null);
            // without places one default button with suffix 0 is offered
            XElement empty = XElement.Parse(helper.GetMenuXML(false));
            // With no places the menu is expected to hold one action button numbered 0 plus a
            // submenu with the organize, import and export buttons in that order.
            Assert.Equal("cmdPlacesOpenAction0", (string)empty.Element(Ui + "button").Attribute("id"));
            Assert.Equal(new[] { "cmdOrganizePlacesOpen", "cmdImportPlacesOpen", "cmdExportPlacesOpen" },
                empty.Element(Ui + "menu").Elements(Ui + "button").Select(b => (string)b.Attribute("id")));

            // The first place has an empty name; the second name carries an ampersand in its path.
            helper.PlacesList.Add(new NameIDItem("", "/leer"));
            helper.PlacesList.Add(new NameIDItem("Kunden", "/daten/A&B"));
            helper.MenuWithSplitButton = false;
            XElement plain = XElement.Parse(helper.GetMenuXML(false, "OnOpen"));
            // a place without name is left out but the next keeps its position in the id
            Assert.Equal(2, plain.Elements(Ui + "button").Count());
            XElement button = plain.Elements(Ui + "button").First();
            // The first button is numbered 2, the place's 1-based position, because the nameless
            // place at position 1 is skipped; the ampersand is dropped from the path in the
            // supertip, and the image is FileOpen.
            Assert.Equal(("cmdPlacesOpenAction2", "/daten/AB", "FileOpen"), ((string)button.Attribute("id"), (string)button.Attribute("supertip"), (string)button.Attribute("imageMso")));
            // an ampersand in a name, as a places file may hold, keeps both menus valid
            helper.PlacesList.Add(new NameIDItem("A & B", "/ab"));
            // Parsing the XML would throw if the ampersand were left unescaped, so these parses
            // are part of the check for both menu styles.
            Assert.Contains("A & B", XElement.Parse(helper.GetMenuXML(false)).Descendants(Ui + "button").Select(b => (string)b.Attribute("label")));
            helper.MenuWithSplitButton = true;
            Assert.Contains("A & B", XElement.Parse(helper.GetMenuXML(false)).Descendants(Ui + "button").Select(b => (string)b.Attribute("label")));
        }

        [Fact]
        public void PlacesFileRules()
        {
            string dir = TestFiles.TempDir();
            // The sub folder does not exist yet, so the first read meets a missing file and the
            // first write must cope with the missing folder.
            string file = Path.Combine(dir, "sub", "places.xml");
            var helper = new PlacesOpenSaveHelper(null);
            // Reading a missing file is expected to give an empty list and leave the helper marked
            // as saved.
            Assert.Empty(helper.ReadOpenSavePlacesFromFile(file));
            Assert.True(helper.Saved);

            // named sections live side by side; rewriting one keeps the others
            helper.WriteOpenSavePlacesToFile(new List<NameIDItem> { new NameIDItem("A", "/a") }, file, "Open");
            helper.WriteOpenSavePlacesToFile(new List<NameIDItem> { new NameIDItem("B", "/b") }, file, "Save");
            // Rewriting the Open section with two places must replace A and leave the Save section
            // written in between intact.
            helper.WriteOpenSavePlacesToFile(new List<NameIDItem> { new NameIDItem("C", "/c"), new NameIDItem("D", "/d") }, file, "Open");
            Assert.Equal(new[] { "B" }, helper.ReadOpenSavePlacesFromFile(file, "Save").Select(p => p.Displayname));
            Assert.Equal(new[] { "C", "D" }, helper.ReadOpenSavePlacesFromFile(file, "Open").Select(p => p.Displayname));
            // A section name not in the file reads as empty instead of failing.
            Assert.Empty(helper.ReadOpenSavePlacesFromFile(file, "Andere"));

            // a place without URL cannot be read
            XElement broken = new XElement("Config", new XElement("OpenSavePlaces", new XElement("Place", new XElement("DisplayName", "X"))));
            // A Place element with a DisplayName but no URL element makes the reader throw
            // NullReferenceException, which the test pins down as the expected outcome.
            Assert.Throws<NullReferenceException>(() => helper.ReadOpenSavePlaces(broken));
        }

        [Fact]
        public void PlacesOpenTheHostDialogAtTheChosenPlace()
        {
            var helper = new PlacesOpenSaveHelper(null);
            helper.PlacesList.Add(new NameIDItem("A", "/a"));
            helper.PlacesList.Add(new NameIDItem("B", "/b"));
            var executed = new List<string>();
            var app = new FakeOfficeApp();
            // The fake dialog picks the path and the execute callback records the first selected
            // item, so executed shows what the host would have opened.
            PickingFileDialog open = app.Add(MsoFileDialogType.msoFileDialogOpen, "/b/Brief.docx", d => executed.Add(d.SelectedItems.Item(1)));

            // nr counts from 1 like the menu ids; the open dialog starts on its second filter
            Assert.True(helper.ShowAndExecuteOfficeFileOpenSaveDialog(app, false, "Öffnen", 2));
            // With nr 2, the dialog's initial file name is expected to be place B's path with a
            // trailing separator from PathAddBackslash; filter index 2 and the title are also
            // checked.
            Assert.Equal((DVFile.PathAddBackslash("/b"), 2, "Öffnen"), (open.InitialFileName, open.FilterIndex, open.Title));
            Assert.Equal(new[] { "/b/Brief.docx" }, executed);

            // Add replaces the open dialog kept for this type; a null pick makes Show return 0,
            // the cancel result.
            app.Add(MsoFileDialogType.msoFileDialogOpen, null, d => executed.Add("cancel"));
            Assert.False(helper.ShowAndExecuteOfficeFileOpenSaveDialog(app, false, "Öffnen", 0));
            // After cancelling, the execute callback must not run, so executed still holds only
            // the earlier pick.
            Assert.Single(executed);

            // saving over an existing file removes it before the host saves
            string dir = TestFiles.TempDir();
            string target = Path.Combine(dir, "alt.docx");
            File.WriteAllText(target, "alt");
            // The callback looks at the target at the moment the host would save, which tells
            // whether the old file was already removed.
            app.Add(MsoFileDialogType.msoFileDialogSaveAs, target, d => executed.Add(File.Exists(target) ? "exists" : "deleted"));
            Assert.True(OfficeBase.ShowAndExecuteOfficeFileOpenSaveDialog(app, true));
            Assert.Equal("deleted", executed.Last());
        }

        [Fact]
        public void PlaceDialogsChangeNothingUnlessConfirmed()
        {
            var ribbon = new RibbonUIImpl();
            var helper = new PlacesOpenSaveHelper(ribbon);
            // The menu is built with a menu id before places exist; later the ribbon's invalidated
            // controls are checked to show that cancelled dialogs invalidate nothing.
            helper.GetMenuXML(false, "OnOpen", "mnuPlacesOpen");
            helper.PlacesList.Add(new NameIDItem("A", "/a"));
            helper.PlacesList.Add(new NameIDItem("B", "/b"));

            // a name made only of forbidden characters keeps the dialog open
            Assert.False(DialogDriver.Drive<frmNewOpenSavePlace, bool>(() => helper.ShowOpenSavePlacesDialog(null, -1), f =>
            {
                // A name made only of ampersands is rejected on OK, so the form must stay visible
                // and be left by Cancel.
                DialogDriver.Find<TextBox>(f, "txtName").Text = "&&";
                DialogDriver.Find<TextBox>(f, "txtPath").Text = "/c";
                DialogDriver.Click(f, "cmdOk");
                Assert.True(f.Visible);
                DialogDriver.Click(f, "cmdCancel");
            }));
            Assert.Equal(2, helper.PlacesList.Count);

            // Deleting in the sort dialog and then cancelling must leave the list, the saved flag
            // and the ribbon untouched.
            Assert.False(DialogDriver.Drive<frmSortPlaces, bool>(() => helper.OrganizePlaces(), f =>
            {
                DialogDriver.Click(f, "cmdDelete");
                DialogDriver.Click(f, "cmdCancel");
            }));
            Assert.Equal(2, helper.PlacesList.Count);
            Assert.True(helper.Saved);
            Assert.Empty(ribbon.InvalidatedControls);

            Assert.True(DialogDriver.Drive<frmSortPlaces, bool>(() => helper.OrganizePlaces(), f =>
            {
                // cmdUp is expected to be disabled when the dialog opens; the delete that follows
                // removes A, leaving only B after OK.
                Assert.False(DialogDriver.Find<Button>(f, "cmdUp").Enabled);
                DialogDriver.Click(f, "cmdDelete");
                DialogDriver.Click(f, "cmdOk");
            }));
            Assert.Equal(new[] { "B" }, helper.PlacesList.Select(p => p.Displayname));
        }

        [Fact]
        public void CustomPropertiesOfClosedFilesRules()
        {
            // Values are cut into parts of at most 255 characters: 510 gives 255+255 and 600 gives
            // 255+255+90; an empty string gives no parts.
            Assert.Equal(new[] { 255, 255 }, OfficeBase.SplitToFitOfficeDocumentProperty(new string('x', 510)).Select(s => s.Length));
            Assert.Equal(new[] { 255, 255, 90 }, OfficeBase.SplitToFitOfficeDocumentProperty(new string('x', 600)).Select(s => s.Length));
            Assert.Empty(OfficeBase.SplitToFitOfficeDocumentProperty(""));
            // 3000000000 is above int.MaxValue (2147483647), so this long is expected to be stored
            // as a string, while 5 is stored as a number.
            Assert.Equal(MsoDocProperties.msoPropertyTypeString, OfficeBase.GetOfficeDocumentPropertyType(3000000000L));
            Assert.Equal(MsoDocProperties.msoPropertyTypeNumber, OfficeBase.GetOfficeDocumentPropertyType(5L));
            Assert.Equal(MsoDocProperties.msoPropertyTypeFloat, OfficeBase.GetOfficeDocumentPropertyType(0.5));
            // 0.5 is expected as a float but 0.123456789 as a string; an enum value counts as a
            // number and an object array throws ArgumentException.
            Assert.Equal(MsoDocProperties.msoPropertyTypeString, OfficeBase.GetOfficeDocumentPropertyType(0.123456789));
            Assert.Equal(MsoDocProperties.msoPropertyTypeNumber, OfficeBase.GetOfficeDocumentPropertyType(DayOfWeek.Friday));
            Assert.Throws<ArgumentException>(() => OfficeBase.GetOfficeDocumentPropertyType(new object[0]));

            string dir = TestFiles.TempDir();
            string docx = OfficeToolsJobTests.CreateDocx(dir, "Vertrag.docx");
            OfficeBase.WriteOfficeCustomProperties(docx, new VariableCollection(false) { ["Alt"] = "weg" });
            // The second write holds only Text, so Alt from the first write must be gone when read
            // back.
            OfficeBase.WriteOfficeCustomProperties(docx, new VariableCollection(false) { ["Text"] = new string('t', 400) });
            // writing replaces every earlier property
            IVariableCollection joined = OfficeBase.ReadOfficeCustomProperties(docx);
            Assert.False(joined.Contains("Alt"));
            // A 400-character value is stored in parts and joined again on a normal read.
            Assert.Equal(400, ((string)joined["Text"]).Length);
            // forcing the transparent mode leaves the parts as they are stored
            IVariableCollection raw = OfficeBase.ReadOfficeCustomProperties(docx, OfficePropertiesCollectionMode.Transparent, true);
            // Read raw, the parts appear under the name plus the extended prefix and a 1-based
            // index: 400 splits into 255 and 145.
            Assert.Equal(new[] { 255, 145 }, new[] { "Text" + OfficeBase.ExtendedModePrefix + "1", "Text" + OfficeBase.ExtendedModePrefix + "2" }.Select(k => ((string)raw[k]).Length));

            string notOffice = Path.Combine(dir, "Notiz.txt");
            File.WriteAllText(notOffice, "x");
            // A file that is not an Office document raises MSOfficeException wrapping a
            // COMException, with the file path in the message.
            var error = Assert.Throws<MSOfficeException>(() => OfficeBase.ReadOfficeCustomProperties(notOffice));
            Assert.IsType<COMException>(error.InnerException);
            Assert.Contains(notOffice, error.Message);
        }

        [Fact]
        public void PropertiesCollectionModeRules()
        {
            // In this mode a value of 256 characters is rejected with ArgumentOutOfRangeException,
            // one more than the 255 limit.
            var opc = new OfficePropertiesCollection(new FakeDocument()) { Mode = OfficePropertiesCollectionMode.TransparentWithLenghCheck };
            Assert.Throws<ArgumentOutOfRangeException>(() => opc.SetVariable("Lang", new string('x', 256)));
            opc.Add("Name", "Muster");
            // Names differing only in case count as duplicates, so Add throws ArgumentException.
            Assert.Throws<ArgumentException>(() => opc.Add("name", "doppelt"));
            // a new type replaces the property
            opc.SetVariable("Name", 5);
            // Setting a number where a string was stored is expected to replace the property with
            // one of number type, checked at index 2.
            Assert.Equal(MsoDocProperties.msoPropertyTypeNumber, opc.GetOfficeProperty(2).Type);
            opc.SetProperty("Modus", "4");
            // The string "4" read as the mode enum is expected to give Extended; a missing
            // variable reads as an empty string.
            Assert.Equal(OfficePropertiesCollectionMode.Extended, opc.GetProperty("Modus", OfficePropertiesCollectionMode.Undefined));
            Assert.Equal("", opc.GetVariable<string>("Fehlt"));
            opc.Clear();
            // Clear is expected to keep the mode key, so it is the only key left.
            Assert.Equal(new[] { OfficeBase.OfficePropertyCollectionModeKey }, opc.Keys);

            // simple mode numbers the parts directly; a shorter value removes the old parts
            var simple = new OfficePropertiesCollection(new FakeDocument()) { Mode = OfficePropertiesCollectionMode.Simple };
            // In simple mode 300 characters split into Text1 and Text2 (255 and 45), while
            // Contains still answers for the plain name Text.
            simple.SetVariable("Text", new string('s', 300));
            Assert.True(simple.ContainsProperty("Text1") && simple.ContainsProperty("Text2"));
            Assert.True(simple.Contains("Text"));
            simple.SetVariable("Text", "kurz");
            // After the short value replaces the two-part one, the count of stored properties is
            // expected to be 2, so the old part is not left behind.
            Assert.Equal(2, simple.CountProperties);
            Assert.Equal("kurz", simple.GetVariable<string>("Text"));
            simple.Merge(new VariableCollection(false) { ["Leer"] = null });
            // A null value merged in is read back as an empty string.
            Assert.Equal("", simple["Leer"]);
        }

        [Fact]
        public void MacroProjectErrorsAreWrappedOrIgnored()
        {
            var doc = new FakeDocument();
            // Adding a macro to a missing module surfaces as a plain Exception wrapping the
            // COMException.
            var error = Assert.Throws<Exception>(() => MSVBA.AddMacro(doc, "Fehlt", "Sub X()\r\nEnd Sub"));
            Assert.IsType<COMException>(error.InnerException);
            Assert.False(MSVBA.MacroExists(doc, "Fehlt", "X"));
            // Deleting a macro or module that does not exist is expected to be silent and to add
            // no components.
            MSVBA.DeleteMacro(doc, "Fehlt", "X");
            MSVBA.DeleteModule(doc, "Fehlt");
            Assert.Equal(0, doc.VBProject.VBComponents.Count);
        }

        [Fact]
        public void OfficeHelperRules()
        {
            // Matching is by extension and ignores case; a bare extension with its dot works, but
            // docx without a dot is Unknown.
            Assert.Equal(OfficeBase.OfficeDocType.Word, OfficeBase.GetOfficeTypeByFilename("Vorlage.DOTM"));
            Assert.Equal(OfficeBase.OfficeDocType.Excel, OfficeBase.GetOfficeTypeByFilename(".xlsb"));
            Assert.Equal(OfficeBase.OfficeDocType.Unknown, OfficeBase.GetOfficeTypeByFilename("docx"));
            // Both identifiers differ only in their fourth group and are expected to give 64 and
            // 32; without braces the result is 0.
            Assert.Equal(64, OfficeBase.Is32or64BitOffice("{90160000-0011-0000-1000-0000000FF1CE}"));
            Assert.Equal(32, OfficeBase.Is32or64BitOffice("{90160000-0011-0000-0000-0000000FF1CE}"));
            Assert.Equal(0, OfficeBase.Is32or64BitOffice("90160000-0011-0000-0000-0000000FF1CE"));
            // A trailing __ followed by a number is stripped from form field names; __x alone is
            // kept as it is.
            Assert.Equal(("Name", "__x"), (OfficeBase.GetFormFieldMainName("Name__3"), OfficeBase.GetFormFieldMainName("__x")));
            Assert.True(OfficeBase.ConvertTrieStateBoolToBool(MsoTriState.msoCTrue));
            Assert.Equal("Abbrechen", OfficeBase.GetMLText("cmdCancel"));
            Assert.Equal("16.0", OfficeBase.GetOfficeMainVersion("16.0.4266.1001"));

            var doc = new FakeDocument();
            doc.CustomDocumentProperties.Add("Kunde", false, MsoDocProperties.msoPropertyTypeString, "Muster");
            // A missing document property yields the given default.
            Assert.Equal(("Muster", "keiner"), (OfficeBase.GetDocProperty(doc, "Kunde", ""), OfficeBase.GetDocProperty(doc, "Fehlt", "keiner")));

            var parts = new CustomXMLParts();
            parts.Add("<andere/>");
            CustomXMLPart date = parts.Add("<dvLetterDate>2024-05-01</dvLetterDate>");
            // The part is found by the base name of its root element, skipping parts with other
            // roots; an unknown name gives null.
            Assert.Same(date, new CustomXMLHelper().GetCustomXMLPartByBasename(parts, "dvLetterDate"));
            Assert.Null(new CustomXMLHelper().GetCustomXMLPartByBasename(parts, "fehlt"));

            const string regPath = @"HKCU\Software\Microsoft\Office\99.0\Word\Options";
            // Deleting the version key first makes the startup folder fall back to a path ending
            // in Word and Startup; separators are normalized so the check works on either
            // platform.
            DVRegistry.DeletePath(@"HKCU\Software\Microsoft\Office\99.0");
            Assert.EndsWith("Word" + Path.DirectorySeparatorChar + "Startup", OfficeBase.GetAddInStartupFolder(OfficeBase.OfficeDocType.Word, true, "99.0").Replace('\\', Path.DirectorySeparatorChar));
            DVRegistry.WriteValue(regPath, "STARTUP-PATH", "/start");
            // Once STARTUP-PATH is set under the Word options key, that value is expected to be
            // returned as is.
            Assert.Equal("/start", OfficeBase.GetAddInStartupFolder(OfficeBase.OfficeDocType.Word, true, "99.0"));
            DVRegistry.DeletePath(@"HKCU\Software\Microsoft\Office\99.0");
        }

        [Fact]
        public void BaseMembersTheOfficePartsRead()
        {
            const string path = @"HKCU\Software\EvviMex\Tests\OfficeProfiles";
            DVRegistry.DeletePath(path);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\EvviMex\Tests\OfficeProfiles\0001"))
            {
                // The binary value is UTF-16 text with a trailing NUL, which Trim0R removes after
                // reading.
                key.SetValue("Account Name", System.Text.Encoding.Unicode.GetBytes("info@muster.ch\0"), RegistryValueKind.Binary);
                key.SetValue("New Signature", "Gruss");
            }
            Assert.Equal(new[] { "0001" }, DVRegistry.GetSubKeys(path));
            Assert.Empty(DVRegistry.GetSubKeys(path + @"\Fehlt"));
            // Value names are matched without regard to case, and a missing value reports Unknown.
            Assert.Equal(RegistryValueKind.Binary, DVRegistry.KeyType(path + @"\0001", "account name"));
            Assert.Equal(RegistryValueKind.Unknown, DVRegistry.KeyType(path + @"\0001", "Fehlt"));
            Assert.Equal("info@muster.ch", StringTools.Trim0R(DVRegistry.ReadBinaryString(path + @"\0001", "Account Name", "")));
            // Reading a string value as binary is expected to give the default instead.
            Assert.Equal("keine", DVRegistry.ReadBinaryString(path + @"\0001", "New Signature", "keine"));
            DVRegistry.DeletePath(path);

            Assert.Equal("RGB(255,128,0)", DVConvert.OfficeColorToRGBString(DVConvert.RGB(255, 128, 0)));
            // A colour turned into an RGB string and parsed back must give the same value.
            Assert.Equal(DVConvert.RGB(1, 2, 3), StringTools.AnalyzeColorValue(DVConvert.OfficeColorToRGBString(DVConvert.RGB(1, 2, 3))));
            // Only major and minor are kept, so the version string gives 16.0; an empty string
            // gives 0.
            Assert.Equal((16.0, 0.0), (DVConvert.OfficeVersionToDouble("16.0.4266.1001"), DVConvert.OfficeVersionToDouble("")));
        }

        [Fact]
        public void DateDialogsReturnTheChoiceOrNothing()
        {
            Assert.Equal("yyyy-MM-dd", DialogDriver.Drive<frmDateFormat, string>(() => ShowDialog.DateFormat("dd.MM.yyyy"), f =>
            {
                // The combo box starts on the format passed in; changing it updates the preview to
                // the current date in the new format.
                Assert.Equal("dd.MM.yyyy", DialogDriver.Find<ComboBox>(f, "cboFormat").Text);
                DialogDriver.Find<ComboBox>(f, "cboFormat").Text = "yyyy-MM-dd";
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), DialogDriver.Find<Label>(f, "lblPreview").Text);
                DialogDriver.Click(f, "cmdOk");
            }));
            // Cancelling the format dialog returns an empty string.
            Assert.Equal("", DialogDriver.Drive<frmDateFormat, string>(() => ShowDialog.DateFormat(), f => DialogDriver.Click(f, "cmdCancel")));

            var day = new DateTime(2024, 5, 17, 15, 30, 0);
            // OK returns only the date part of the time passed in, while cancel returns
            // DateTime.MinValue.
            Assert.Equal(day.Date, DialogDriver.Drive<frmLetterDate, DateTime>(() => ShowDialog.PickDate(day), f => DialogDriver.Click(f, "cmdOk")));
            Assert.Equal(DateTime.MinValue, DialogDriver.Drive<frmLetterDate, DateTime>(() => ShowDialog.PickDate(), f => DialogDriver.Click(f, "cmdCancel")));
        }
    }
}
