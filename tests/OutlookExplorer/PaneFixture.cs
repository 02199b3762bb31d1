using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvviMex;
using Microsoft.Office.Interop.Outlook;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.Helpers;
using OutlookExplorer.Model;
using OutlookExplorer.Presenter;
using OutlookExplorer.Views;
using Xunit;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Exception = System.Exception;

namespace Enterprise.Tests.OutlookExplorer
{
    /// <summary>
    /// The pane, the registry and the clipboard are shared state, so these tests run one after the other.
    /// </summary>
    [CollectionDefinition("OutlookExplorer", DisableParallelization = true)]
    public class OutlookExplorerCollection
    {
    }

    /// <summary>
    /// A text block repository in a temp folder: company, department and private folder with .rtf blocks.
    /// </summary>
    public class Repository
    {
        public Repository()
        {
            Root = Path.Combine(Parent, Guid.NewGuid().ToString("N"));
            Company = Dir("company");
            Department = Dir("department");
            Private = Dir("private");
            Block(Company, "Greeting_de", "Guten Tag Frau Muster");
            Block(Company, "Greeting_en", "Good morning Mrs Muster");
            Block(Dir(@"company/Offers"), "Offer_de", "Unser Angebot vom Montag");
            Block(Department, "Internal_", "Internal note for the team");
            Block(Private, "Signature_de", "Mit freundlichen Gruessen");
            File.WriteAllText(Path.Combine(Private, "~$Signature_de.rtf"), "lock");
        }

        public static readonly string Parent = Path.Combine(Path.GetTempPath(), "outlookexplorer-tests");

        public string Root { get; }
        public string Company { get; }
        public string Department { get; }
        public string Private { get; }

        public string Dir(string relative)
        {
            string dir = Path.Combine(Root, relative);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Sets the three folders in the settings, as the settings dialog does.</summary>
        public void Register()
        {
            Settings.Set("CompanyFolder", Company);
            Settings.Set("OeFolder", Department);
            Settings.Set("PrivateFolder", Private);
            RegistryHelper.Instance.ReadRepositoryPaths();
        }

        public static string Block(string folder, string name, string text)
        {
            string file = Path.Combine(folder, name + ".rtf");
            File.WriteAllText(file, @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0 " + text + @"\par}");
            return file;
        }
    }

    /// <summary>
    /// The host of the pane: the settings the add-in reads (registry, licence check), Outlook with a new mail
    /// window, and the explorer pane joined as the add-in's task pane joins it, shown in a window.
    /// </summary>
    public sealed class Pane : IDisposable
    {
        private static bool _licenceChecked;
        private readonly Form _window;

        public Pane(Repository repository, bool languageIdentification = false, bool debugMode = false)
        {
            Repository = repository;
            Settings.Set("SupportedLanguages", "de;en");
            Settings.Set("TextBlockLanguageFilter", "All");
            Settings.Set("LangIdentification", languageIdentification ? 1 : 0);
            Settings.Set("DebugMode", debugMode ? 1 : 0);
            repository.Register();
            if (!_licenceChecked)
            {
                // The add-in checks the licence once at start; the trial it grants itself sets the limits.
                User.Answer(() => LicenceHelper.DoLZCheck(), form => form.Close());
                _licenceChecked = true;
            }

            Outlook = new Application();
            Mail = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
            Mail.Display();
            MainHelper.myApp = Outlook;
            ApplicationHelper.myApp = Outlook;

            var model = new MainModel();
            var presenter = new MainPresenter(model);
            View = new MainView(presenter);
            presenter.View = View;
            _window = new Form { Width = 400, Height = 700 };
            _window.Controls.Add(View);
            View.Dock = DockStyle.Fill;
            _window.Show();
        }

        public Repository Repository { get; }
        public Application Outlook { get; }
        public MailItem Mail { get; }
        public MainView View { get; }

        public TreeView Tree => Find<TreeView>("RepositoryTreeView");
        public RichTextBox Viewer => Find<RichTextBox>("RichTextBoxPrintCtrl");
        public ListView Results => Find<ListView>("SearchResultsListView");
        public TabControl Tabs => Find<TabControl>("PropertiesTabControl");

        public T Find<T>(string name) where T : Control => (T)View.Controls.Find(name, true).Single();

        public void Click(string button) => Find<Button>(button).PerformClick();

        /// <summary>The node of a folder or block by its path.</summary>
        public TreeNode Node(string path) => Tree.Nodes.Find(path, true).Single();

        public string[] NodeTexts(TreeNode parent) => parent.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

        /// <summary>Selects the node as a click does, and clicks an entry of its context menu.</summary>
        public void Menu(string path, string item)
        {
            Tree.SelectedNode = Node(path);
            ToolStripItem entry = Entries(Tree.ContextMenuStrip.Items).Single(e => e.Name == item);
            Assert.True(entry.Available, item + " is hidden");
            entry.PerformClick();
        }

        private static IEnumerable<ToolStripItem> Entries(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripMenuItem menu)
                    foreach (ToolStripItem child in Entries(menu.DropDownItems))
                        yield return child;
            }
        }

        public void Dispose()
        {
            _window.Dispose();
            Mail.Close(OlInspectorClose.olDiscard);
        }
    }

    /// <summary>
    /// The add-in's settings in the registry.
    /// </summary>
    internal static class Settings
    {
        public static void Set<T>(string name, T value) => DVRegistry.WriteValue(RegistryHelper.RegistryPath, name, value);
    }

    /// <summary>
    /// The user at the screen: answers the windows that come up while an action runs, in order. Each answer
    /// gets the next new window (message box or dialog) and must close it.
    /// </summary>
    internal static class User
    {
        private static int _level;

        /// <summary>
        /// A window nobody answers is closed if modal and left open otherwise. Returns the titles of the windows seen.
        /// </summary>
        public static List<string> Answer(Action action, params Action<Form>[] answers)
        {
            int level = ++_level;
            var seen = new List<string>();
            var known = new HashSet<Form>(System.Windows.Forms.Application.OpenForms.Cast<Form>());
            var queue = new Queue<Action<Form>>(answers);
            Exception failure = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    if (level != _level)
                        return;
                    Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !known.Contains(f));
                    if (form == null)
                        return;
                    known.Add(form);
                    seen.Add(form.Text);
                    try
                    {
                        if (queue.Count > 0)
                            queue.Dequeue()(form);
                        else if (form.Modal)
                            form.Close();
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ex;
                        form.Close();
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                finally
                {
                    _level--;
                }
            }
            if (failure != null)
                throw new Exception("answering a window failed", failure);
            return seen;
        }

        /// <summary>Clicks a button of a message box or dialog by its text.</summary>
        public static Action<Form> Press(string text) => form => All(form).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>Types into the named text box of a dialog and presses OK.</summary>
        public static Action<Form> Type(string textBox, string text) => form =>
        {
            ((TextBox)form.Controls.Find(textBox, true).Single()).Text = text;
            ((Button)form.Controls.Find("OkButton", true).Single()).PerformClick();
        };

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }
    }
}
