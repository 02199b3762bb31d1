/*
 * Runs the add-in's jobs end to end in a mail window hosted by OutlookHost, through the MailWindow
 * fixture, with one test per job, one after another in the OutlookTextExpress collection. Each
 * test builds a temp Repository and lets MailWindow point the settings dialog at it and open a new
 * mail. It then drives ribbon controls by id: through window.Click, which hands the windows each
 * click raises to the given answers in order, or through Host.Click where the control may be
 * refused. Results are read back from the mail item, the Word editor, the task pane's tree, files
 * on disk and the registry. Tests that change shared static state, the text block count or the
 * stored licence key, restore it in finally blocks.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.OutlookExplorer;
using EvviMex;
using EvviMex.LZ;
using EvviMex.OfficeTools.Office.Helper;
using EvviMex.OfficeTools.Word;
using Microsoft.Office.Interop.Word;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.Tools;
using OutlookExplorer.Helpers;
using OutlookTextExpress.Example;
using Xunit;

namespace Enterprise.Tests.OutlookTextExpress
{
    /// <summary>
    /// The add-in's jobs, one test each, through its start, the ribbon callbacks and the mail window's
    /// wrapper, as the example joins them.
    /// </summary>
    [Collection("OutlookTextExpress")]
    public class JobTests
    {
        [Fact]
        public void ANewMailOpensWithThePaneOnTheRepositoryOfTheSettings()
        {
            using (var window = new MailWindow(new Repository()))
            {
                // Exactly one task pane is expected on the new mail's inspector.
                var pane = window.Host.TaskPanes(window.Mail.GetInspector).Single();
                Assert.True(pane.Visible);
                Assert.True(pane.Control.Visible);
                Assert.Equal("Text blocks", pane.Title);
                // The tree has one top node, whose children are the three folders set in the
                // settings, shown by folder name.
                Assert.Equal(new[] { "company", "department", "private" }, window.Tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void ABlockDoubleClickedGoesIntoTheMailWithItsActions()
        {
            var repo = new Repository();
            string offer = Path.Combine(repo.Company, "Offers", "Offer_de.rtf");
            string prices = Path.Combine(repo.Root, "prices.pdf");
            File.WriteAllText(prices, "%PDF");
            // An .ini with the block's name, written beside it, carries the mail actions: a
            // subject, a recipient, an attachment path and the sending account.
            File.WriteAllText(Path.ChangeExtension(offer, ".ini"), "[Subject]\r\nText=Our offer\r\n[Recipients]\r\nTo=sales@example.com\r\n[Attachments]\r\nFile1=" + prices + "\r\n[Account]\r\nSentOnBehalfOfName=office@example.com\r\n");
            using (var window = new MailWindow(repo))
            {
                // The double click inserts the block's text and applies each .ini section to the
                // mail.
                window.Host.DoubleClickBlock(offer);
                Assert.Contains("Unser Angebot vom Montag", window.Mail.Body);
                Assert.Equal("Our offer", window.Mail.Subject);
                Assert.Equal("sales@example.com", window.Mail.To);
                // Outlook's Attachments collection is indexed from 1.
                Assert.Equal("prices.pdf", window.Mail.Attachments[1].FileName);
                Assert.Equal("office@example.com", window.Mail.SentOnBehalfOfName);
            }
        }

        [Fact]
        public void TheSelectedTextAndTheWholeMailAreSavedAsNewBlocks()
        {
            var repo = new Repository();
            // The folder saved to last went with an earlier test's repository (mono's file dialog hangs on a
            // folder that is gone); so this is the first save, and the dialog opens in the private folder.
            DVRegistry.DeleteValue(RegistryHelper.RegistryPath, "LastSavePath");
            using (var window = new MailWindow(repo))
            {
                // The string holds a backslash followed by n, not a newline character; the
                // Order_en check below expects a paragraph break at that point in the saved RTF.
                window.Host.Type("Dear Mrs Muster,\\nthanks for your order.");
                window.Host.Select("thanks for your order");
                // Each save shows a file dialog, and its answer picks the target path in the
                // private folder.
                window.Click("btnSaveSelectedText", MailWindow.File(Path.Combine(repo.Private, "Thanks_en.rtf")));
                window.Click("btnSaveAllText", MailWindow.File(Path.Combine(repo.Private, "Order_en.rtf")));

                // The selection's file ends with the selected words; the whole-mail file holds the
                // first line as its own paragraph.
                Assert.Contains("thanks for your order}", File.ReadAllText(Path.Combine(repo.Private, "Thanks_en.rtf")));
                Assert.Contains(@"Dear Mrs Muster,\par", File.ReadAllText(Path.Combine(repo.Private, "Order_en.rtf")));
                // After both saves the tree lists the private folder's blocks sorted by name,
                // without the lock file.
                Assert.Equal(new[] { "Order_en", "Signature_de", "Thanks_en" }, window.Tree.Nodes.Find(repo.Private, true).Single().Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        [Fact]
        public void NoBlockIsSavedOverTheLicencesLimit()
        {
            using (var window = new MailWindow(new Repository()))
            {
                window.Host.Type("One block too many");
                // The count is set to the maximum so that one more save is over the limit, and it
                // is restored in finally because the count is static and later tests save blocks.
                int counted = LicenceHelper.TextBlockCount;
                LicenceHelper.TextBlockCount = LicenceHelper.MaxTBcount;
                try
                {
                    var seen = User.Answer(() => window.Host.Click("btnSaveAllText"), User.Press("OK"));
                    Assert.Equal(new[] { "Text blocks: error" }, seen);
                }
                finally
                {
                    LicenceHelper.TextBlockCount = counted;
                }
            }
        }

        [Fact]
        public void PlaceholdersAreInsertedAndWalked()
        {
            using (var window = new MailWindow(new Repository()))
            {
                window.Click("btnInsertPlaceholder");
                // The inserted placeholder text comes from the app settings and makes up the whole
                // body.
                Assert.Equal(IniHelper.Instance.AppSettings.Placeholder, window.Mail.Body);
                // The Word Selection object is fetched once and read again after each move below.
                Selection selection = window.Host.Editor.Application.Selection;
                // Typing is expected to fill the placeholder, giving [[name]].
                window.Host.Type("name");
                Assert.Equal("[[name]]", window.Mail.Body);

                window.Host.Select("[[name]]");
                // The body becomes two placeholders; starting from Dear, next goes to [[name]],
                // next again to [[number]], and previous back to [[name]].
                window.Host.Type("Dear [[name]], your order [[number]]");
                window.Host.Select("Dear");
                window.Click("btnGotoNextPlaceholder");
                Assert.Equal("[[name]]", selection.Text);
                window.Click("btnGotoNextPlaceholder");
                Assert.Equal("[[number]]", selection.Text);
                window.Click("btnGotoPrevPlaceholder");
                Assert.Equal("[[name]]", selection.Text);

                // Wraps the editor's document to read its variables; each click on the control
                // toggles IsHighlight, first to true, then back to false.
                var document = new WordDocumentAdapter(window.Host.Editor);
                window.Click("btnSelectAllPlaceholders");
                Assert.True(document.Variables.GetVariable("IsHighlight", false));
                window.Click("btnSelectAllPlaceholders");
                Assert.False(document.Variables.GetVariable("IsHighlight", false));
            }
        }

        [Fact]
        public void AFavouriteIsChosenInsertedRenamedAndRemoved()
        {
            var repo = new Repository();
            using (var window = new MailWindow(repo))
            {
                // Two windows come up: the file dialog picks Greeting_en, then the name prompt
                // gets Greeting, which becomes the button's label.
                window.Click("cmdChooseFavorit2", MailWindow.File(Path.Combine(repo.Company, "Greeting_en.rtf")), MailWindow.Enter("txtInput", "Greeting"));
                Assert.Equal("Greeting", window.Host.Get("cmdFavorit2", "getLabel"));

                window.Click("cmdFavorit2");
                Assert.Contains("Good morning Mrs Muster", window.Mail.Body);

                window.Click("cmdRenameFavorit2", MailWindow.Enter("txtInput", "Morning"));
                Assert.Equal("Morning", window.Host.Get("cmdFavorit2", "getLabel"));

                // Deleting restores the default label, and the rename control can no longer be
                // clicked, so Host.Click returns false.
                window.Click("cmdDeleteFavorit2");
                Assert.Equal("Favourite 2", window.Host.Get("cmdFavorit2", "getLabel"));
                Assert.False(window.Host.Click("cmdRenameFavorit2"));
            }
        }

        [Fact]
        public void TheLanguageOfTheSelectedTextIsSet()
        {
            using (var window = new MailWindow(new Repository()))
            {
                window.Host.Type("Bonjour Madame");
                // Picks French in the language dialog's spell checker list; it is expected to head
                // the stored language list.
                window.Click("cmdSettingsLanguageOwn", form =>
                {
                    var list = (ListBox)form.Controls.Find("lstSpellCheckerList", true).Single();
                    list.SelectedItem = list.Items.Cast<SpellCheckerLanguageInfo>().First(i => i.Id == (int)WdLanguageID.wdFrench);
                    OutlookHost.Press(form, "OK");
                });
                Assert.Equal((int)WdLanguageID.wdFrench, MyGlobals.Instance.SpellCheckerLanguageList[0]);

                window.Host.Select("Bonjour");
                // The own-language control sets the selected range to that language.
                window.Click("cmdSetTextLanguageOwn");
                Assert.Equal(WdLanguageID.wdFrench, window.Host.Editor.Application.Selection.Range.LanguageID);
            }
        }

        [Fact]
        public void TheTaskPaneIsHiddenAndShownAgain()
        {
            using (var window = new MailWindow(new Repository()))
            {
                var pane = window.Host.TaskPanes(window.Mail.GetInspector).Single();
                // Hiding hides the pane's control, unpresses the second toggle and stores the
                // pane's width in the registry.
                window.Click("btnShowTaskPane");
                Assert.False(pane.Control.Visible);
                Assert.False((bool)window.Host.Get("btnShowTaskPane2", "getPressed"));
                Assert.Equal(pane.Width, DVRegistry.ReadIntValue(RegistryHelper.RegistryPath, "TaskPaneWidth", 0));

                // The second toggle shows the pane again.
                window.Click("btnShowTaskPane2");
                Assert.True(pane.Control.Visible);
            }
        }

        [Fact]
        public void SettingsAboutAndLicenceDialogsOpen()
        {
            using (var window = new MailWindow(new Repository()))
            {
                string[] tabs = null;
                // Reads the settings dialog's tab titles, then presses Cancel so nothing is saved.
                window.Click("btnSettings", form => { tabs = form.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(t => t.Text).ToArray(); OutlookHost.Press(form, "Cancel"); });
                Assert.Equal(new[] { "General", "Text block folders", "Placeholders", "Mail check" }, tabs);

                string about = null;
                window.Click("btnShowInfos", form => { about = string.Join("\n", form.Controls.OfType<Label>().Select(l => l.Text)); OutlookHost.Press(form, "OK"); });
                // The about box is expected to contain the licence info text and the word
                // Enterprise.
                Assert.Contains(LicenceHelper.GetLZInfoForAboutDlg(), about);
                Assert.Contains("Enterprise", about);

                string key = null;
                // The licence dialog's key field shows the key stored for the product id.
                window.Click("btnShowLZDialog", form => { key = form.Controls.Find("txtKey", true).Single().Text; OutlookHost.Press(form, "Abbrechen"); });
                Assert.Equal(new DVLZ3().ReadLZ(LicenceHelper.PID, 1), key);
            }
        }

        [Fact]
        public void WithoutAValidLicenceTheMailHasNoPaneAndNothingIsSaved()
        {
            var lz = new DVLZ3();
            // The stored key is kept and a bad key is written in its place; the check is then
            // rerun, with its key dialog answered by Abbrechen.
            string key = lz.ReadLZ(LicenceHelper.PID, 1);
            lz.WriteLZ(LicenceHelper.PID, "NOT-A-KEY");
            try
            {
                User.Answer(() => LicenceHelper.DoLZCheck(), User.Press("Abbrechen"));
                using (var window = new MailWindow(new Repository()))
                {
                    // With the licence invalid, the mail gets no task pane, and the pane toggle,
                    // save and favourite controls are refused.
                    Assert.Empty(window.Host.TaskPanes(window.Mail.GetInspector));
                    Assert.False(window.Host.Click("btnShowTaskPane"));
                    Assert.False(window.Host.Click("btnSaveAllText"));
                    Assert.False(window.Host.Click("cmdFavorit1"));
                }
            }
            finally
            {
                // Restores the key and reruns the check so the licence is valid again for later
                // tests; the final assertion confirms this.
                lz.WriteLZ(LicenceHelper.PID, key);
                User.Answer(() => LicenceHelper.DoLZCheck(), User.Press("Abbrechen"));
            }
            Assert.True(LicenceHelper.IsLicenceValid);
        }
    }
}
