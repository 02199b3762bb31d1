/*
 * Each test builds a fresh Repository of text-block folders on disk, opens a Pane on it and drives
 * MainView's controls and context menus. It then checks the tree, the viewer, the search results,
 * the mail, the clipboard, the registry or the files. User.Answer runs an action while it answers
 * the windows that open with the given steps, and it returns what those windows showed. An empty
 * list means no window came up. The tests share one xUnit collection, so they run one after
 * another over the shared clipboard, registry and PATH.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvviMex;
using OfficeTextExpress.Common.Caches.CacheElements;
using OutlookExplorer.Helpers;
using OutlookExplorer.Model;
using Xunit;

namespace Enterprise.Tests.OutlookExplorer
{
    /// <summary>
    /// The jobs of the text block pane, one test each, driven through the controls of MainView.
    /// </summary>
    [Collection("OutlookExplorer")]
    public class JobTests
    {
        [Fact]
        public void TheTreeShowsTheBlocksOfTheThreeFolders()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo))
            {
                TreeNode root = pane.Tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal(new[] { "company", "department", "private" }, pane.NodeTexts(root));
                // Node texts drop the .rtf extension, and the Offers folder is listed before the
                // blocks.
                Assert.Equal(new[] { "Offers", "Greeting_de", "Greeting_en" }, pane.NodeTexts(pane.Node(repo.Company)));
                // the lock file ~$... of an open block is no block
                Assert.Equal(new[] { "Signature_de" }, pane.NodeTexts(pane.Node(repo.Private)));
                // The five blocks counted are Offer_de inside Offers, the two greetings, Internal_
                // and Signature_de. The lock file is not counted.
                Assert.Equal("5 of 9999 text blocks", pane.Find<StatusStrip>("MainStatusStrip").Items[0].Text);
            }
        }

        [Fact]
        public void RefreshReadsTheFoldersAgainAndCollapseKeepsTheTopLevel()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo))
            {
                // The block is written after the pane has loaded, so it appears only once
                // RefreshButton reads the folders again.
                Repository.Block(repo.Private, "Thanks_en", "Thank you");
                pane.Click("RefreshButton");
                Assert.Equal(new[] { "Signature_de", "Thanks_en" }, pane.NodeTexts(pane.Node(repo.Private)));

                pane.Click("cmdCollapseAll");
                TreeNode root = pane.Tree.Nodes[0];
                // Collapsing leaves the root open and closes each folder below it.
                Assert.True(root.IsExpanded);
                Assert.All(root.Nodes.Cast<TreeNode>(), n => Assert.False(n.IsExpanded));
            }
        }

        [Fact]
        public void FoldersOverTheLimitAreLeftOutWithAMessage()
        {
            var repo = new Repository();
            // The 501 extra folders under department push the pane over its folder limit while it
            // loads.
            for (int i = 0; i < 501; i++)
                repo.Dir("department/Folder" + i);
            Pane pane = null;
            // The pane is assigned inside the lambda because its constructor opens the error box
            // that has to be answered. The using block that follows disposes it.
            var seen = User.Answer(() => pane = new Pane(repo), User.Press("OK"));
            using (pane)
            {
                Assert.Equal(new[] { "Text blocks: error" }, seen);
                // None of the 501 folders made it into the tree; only the block Internal_ is left.
                Assert.Equal(new[] { "Internal_" }, pane.NodeTexts(pane.Node(repo.Department)));
            }
        }

        [Fact]
        public void ABlockShowsInTheViewerAndIsSearched()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo))
            {
                pane.Tree.SelectedNode = pane.Node(Path.Combine(repo.Company, "Greeting_de.rtf"));
                Assert.Equal("Guten Tag Frau Muster", pane.Viewer.Text.Trim());

                pane.Find<TextBox>("SearchTextBox").Text = "Mu";
                pane.Click("FindSelectedButton");
                // "Mu" occurs once in "Guten Tag Frau Muster", so there is 1 hit.
                Assert.Equal("Search for \"Mu\" in the shown text block: 1 hits", pane.Find<TextBox>("HeaderTextBox").Text);
                Assert.Equal(new[] { "SearchResults" }, pane.Tabs.TabPages.Cast<TabPage>().Select(t => t.Name));
            }
        }

        [Fact]
        public void FindInAllBlocksListsTheHitsAndShowsAHit()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo))
            {
                pane.Find<TextBox>("SearchTextBox").Text = "Muster";
                pane.Click("FindAllButton");
                Assert.Equal("Search for \"Muster\": 2 text blocks found", pane.Find<TextBox>("HeaderTextBox").Text);
                // The order of the hits is not fixed, so the names are sorted before they are
                // compared. Both hits lie in the company folder.
                Assert.Equal(new[] { "Greeting_de", "Greeting_en" }, pane.Results.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                Assert.Equal("company", pane.Results.Items[0].SubItems[1].Text);

                ListViewItem english = pane.Results.Items.Cast<ListViewItem>().Single(i => i.Text == "Greeting_en");
                english.Selected = true;
                // Selecting a result loads that block into the viewer, the same way as selecting a
                // tree node.
                Assert.Equal("Good morning Mrs Muster", pane.Viewer.Text.Trim());

                // a parenthesis in the search text is matched as it stands, without an error box
                pane.Find<TextBox>("SearchTextBox").Text = "Muster)";
                // No window is seen, so the closing parenthesis raised no error box.
                Assert.Empty(User.Answer(() => pane.Click("FindAllButton")));
                Assert.Equal("Search for \"Muster)\": 0 text blocks found", pane.Find<TextBox>("HeaderTextBox").Text);
            }
        }

        [Fact]
        public void ABlockGoesToTheMailWithItsActions()
        {
            var repo = new Repository();
            string offer = Path.Combine(repo.Company, "Offers", "Offer_de.rtf");
            string attachment = Path.Combine(repo.Root, "prices.pdf");
            File.WriteAllText(attachment, "%PDF");
            // The action file shares the block's name with the extension .ini. Its Subject,
            // Recipients and Attachments sections fill the mail.
            File.WriteAllText(Path.ChangeExtension(offer, ".ini"), "[Subject]\r\nText=Our offer\r\n[Recipients]\r\nTo=sales@example.com\r\nCc=boss@example.com\r\n[Attachments]\r\nFile1=" + attachment + "\r\n");
            using (var pane = new Pane(repo))
            {
                pane.Menu(offer, "CopyToMail");
                Assert.Contains("Unser Angebot vom Montag", pane.Mail.Body);
                Assert.Equal("Our offer", pane.Mail.Subject);
                Assert.Equal("sales@example.com", pane.Mail.To);
                Assert.Equal("boss@example.com", pane.Mail.CC);
                // The attachment is listed by its file name only, without its folder.
                Assert.Equal("prices.pdf", pane.Mail.Attachments[1].FileName);

                pane.Menu(Path.Combine(repo.Company, "Greeting_en.rtf"), "CopyToClipboard");
                // The clipboard gets the block as RTF.
                Assert.Contains("Good morning Mrs Muster", (string)Clipboard.GetData(DataFormats.Rtf));
            }
        }

        [Fact]
        public void TheSelectedTextGoesToTheMailAndTheClipboard()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo))
            {
                pane.Tree.SelectedNode = pane.Node(Path.Combine(repo.Department, "Internal_.rtf"));
                pane.Viewer.Select(0, "Internal note".Length);
                // The context menu item is chosen by its position, Items[1], and the mail body
                // then holds only the selected text, not the whole block.
                pane.Viewer.ContextMenuStrip.Items[1].PerformClick();
                Assert.Equal("Internal note", pane.Mail.Body.Trim());

                pane.Viewer.Select(pane.Viewer.Text.IndexOf("team"), 4);
                // Items[4] copies just the four selected characters as RTF.
                pane.Viewer.ContextMenuStrip.Items[4].PerformClick();
                Assert.Contains("team", (string)Clipboard.GetData(DataFormats.Rtf));
            }
        }

        [Fact]
        public void ABlockBecomesAFavourite()
        {
            var repo = new Repository();
            string block = Path.Combine(repo.Private, "Signature_de.rtf");
            using (var pane = new Pane(repo))
            {
                pane.Menu(block, "AddToFavourites2");
                Assert.Equal(block, DVRegistry.ReadStringValue(TextBlockRepositoryModel.FavouritesRegistryPath, "Favorit2"));
                // The favourite goes into slot 2, with the path under Favorit2 and the name under
                // FavoritName2. The name drops the language suffix: Signature_de.rtf gives
                // "Signature".
                Assert.Equal("Signature", DVRegistry.ReadStringValue(TextBlockRepositoryModel.FavouritesRegistryPath, "FavoritName2"));
            }
        }

        [Fact]
        public void FoldersAreCreatedRenamedAndDeleted()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo))
            {
                // The name dialog is answered by typing into NameTextBox. The new folder is listed
                // before the block.
                User.Answer(() => pane.Menu(repo.Private, "AddNewFolder"), User.Type("NameTextBox", "Letters"));
                string letters = Path.Combine(repo.Private, "Letters");
                Assert.True(Directory.Exists(letters));
                Assert.Equal(new[] { "Letters", "Signature_de" }, pane.NodeTexts(pane.Node(repo.Private)));

                string offers = Path.Combine(repo.Company, "Offers");
                User.Answer(() => pane.Menu(offers, "RenameFolderMenuItem"), User.Type("NameTextBox", "Quotes"));
                string quotes = Path.Combine(repo.Company, "Quotes");
                // Renaming the folder moves its block with it, and the node text follows the new
                // name.
                Assert.True(File.Exists(Path.Combine(quotes, "Offer_de.rtf")));
                Assert.Equal("Quotes", pane.Node(quotes).Text);
                // the block below moved with its folder
                pane.Tree.SelectedNode = pane.Node(quotes).Nodes[0];
                Assert.Equal("Unser Angebot vom Montag", pane.Viewer.Text.Trim());

                // Deleting needs a Yes, and it removes the folder from the disk and from the tree.
                User.Answer(() => pane.Menu(quotes, "DeleteFolderMenuItem"), User.Press("Yes"));
                Assert.False(Directory.Exists(quotes));
                Assert.Empty(pane.Tree.Nodes.Find(quotes, true));
            }
        }

        [Fact]
        public void BlocksAreRenamedAndDeletedWithTheirActionFile()
        {
            var repo = new Repository();
            string greeting = Path.Combine(repo.Company, "Greeting_de.rtf");
            File.WriteAllText(Path.ChangeExtension(greeting, ".ini"), "[Subject]\r\nText=Hello\r\n");
            using (var pane = new Pane(repo))
            {
                // Renaming a block also renames its action file, so no .ini is left under the old
                // name.
                User.Answer(() => pane.Menu(greeting, "RenameFileMenuItem"), User.Type("NameTextBox", "Welcome_de"));
                string welcome = Path.Combine(repo.Company, "Welcome_de.rtf");
                Assert.True(File.Exists(welcome));
                Assert.True(File.Exists(Path.ChangeExtension(welcome, ".ini")));
                Assert.False(File.Exists(Path.ChangeExtension(greeting, ".ini")));
                Assert.Equal("Welcome_de", pane.Node(welcome).Text);

                User.Answer(() => pane.Menu(welcome, "DeleteFileMenuItem"), User.Press("Yes"));
                Assert.False(File.Exists(welcome));
                // Deleting a block removes its action file as well.
                Assert.False(File.Exists(Path.ChangeExtension(welcome, ".ini")));
                Assert.Empty(pane.Tree.Nodes.Find(welcome, true));
            }
        }

        [Fact]
        public void TheActionFileIsMadeAndEditedInItsDialog()
        {
            var repo = new Repository();
            string block = Path.Combine(repo.Private, "Signature_de.rtf");
            string ini = Path.ChangeExtension(block, ".ini");
            using (var pane = new Pane(repo))
            {
                // Answering Yes creates the action file from a template that begins with a comment
                // line.
                User.Answer(() => pane.Menu(block, "AddActionItem"), User.Press("Yes"));
                Assert.StartsWith(";You can optionally create", File.ReadAllText(ini));

                // The action dialog stays open without blocking, so it is found in OpenForms.
                // Clicking OK closes it and writes the subject and Bcc into the file.
                Form dialog = Application.OpenForms.OfType<global::OutlookExplorer.Windows.frmActionDialog>().Single();
                ((TextBox)dialog.Controls.Find("SubjectTextBox", true).Single()).Text = "Greetings";
                ((TextBox)dialog.Controls.Find("BccTextBox", true).Single()).Text = "archive@example.com";
                ((Button)dialog.Controls.Find("OkButton", true).Single()).PerformClick();
                Assert.False(dialog.Visible);

                var saved = new IniFile(ini, true);
                Assert.Equal("Greetings", saved.ReadValue(MailHelper.csINISection_Subject, MailHelper.csINIKey_Subject, ""));
                Assert.Equal("archive@example.com", saved.ReadValue(MailHelper.csINISection_Receiver, MailHelper.csINIKey_Bcc, ""));
            }
        }

        [Fact]
        public void AFolderAndABlockAreShownInTheFileExplorer()
        {
            var repo = new Repository();
            string bin = repo.Dir("bin");
            string called = Path.Combine(repo.Root, "called.txt");
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" >> " + called + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            string path = System.Environment.GetEnvironmentVariable("PATH");
            System.Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using (var pane = new Pane(repo))
                {
                    pane.Menu(repo.Department, "ShowWindowsExplorer");
                    pane.Menu(Path.Combine(repo.Department, "Internal_.rtf"), "ShowWindowsExplorer");
                    // The opener runs as a separate process, so the test polls up to 100 times 50
                    // ms, or 5 s, until two lines are written.
                    for (int i = 0; i < 100 && (!File.Exists(called) || File.ReadAllLines(called).Length < 2); i++)
                        System.Threading.Thread.Sleep(50);
                    // Both calls open the department folder: for a block, the folder that holds it
                    // is opened.
                    Assert.Equal(new[] { repo.Department, repo.Department }, File.ReadAllLines(called));
                }
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void TheLanguageFilterShowsTheBlocksOfOneLanguage()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo, languageIdentification: true))
            {
                ComboBox languages = pane.Find<ComboBox>("LanguageComboBox");
                Assert.True(languages.Visible);
                // Index 2 selects English, and the choice is stored as "en" under
                // TextBlockLanguageFilter. Folders stay in the tree, while blocks of other
                // languages, and those without a suffix such as Internal_, are hidden.
                languages.SelectedIndex = 2;
                Assert.Equal("en", DVRegistry.ReadStringValue(OfficeTextExpress.Common.Helpers.RegistryHelper.RegistryPath, "TextBlockLanguageFilter"));
                Assert.Equal(new[] { "Offers", "Greeting_en" }, pane.NodeTexts(pane.Node(repo.Company)));
                Assert.Empty(pane.NodeTexts(pane.Node(repo.Department)));

                // The last entry brings back Internal_ in department, while the other blocks stay
                // hidden.
                languages.SelectedIndex = languages.Items.Count - 1;
                Assert.Equal(new[] { "Internal_" }, pane.NodeTexts(pane.Node(repo.Department)));
            }
        }

        [Fact]
        public void ThePropertiesTabShowsInDebugMode()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo, debugMode: true))
            {
                Assert.True(pane.Find<Button>("ViewPropertiesButton").Visible);
                // ViewPropertiesButton appears only because the pane was opened in debug mode. Its
                // tab then replaces the other tabs.
                pane.Click("ViewPropertiesButton");
                Assert.Equal(new[] { "Properties" }, pane.Tabs.TabPages.Cast<TabPage>().Select(t => t.Name));

                string block = Path.Combine(repo.Private, "Signature_de.rtf");
                pane.Tree.SelectedNode = pane.Node(block);
                // The property grid shows the selected block's cache entry, whose FileName keeps
                // the extension.
                var item = (CacheTextBlock)pane.Find<PropertyGrid>("PropertyGrid").SelectedObject;
                Assert.Equal("Signature_de.rtf", item.FileName);
            }
        }
    }
}
