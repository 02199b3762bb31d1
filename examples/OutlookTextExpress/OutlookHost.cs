using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Document = Microsoft.Office.Interop.Word.Document;
using Exception = System.Exception;

namespace OutlookTextExpress.Example
{
    /// <summary>
    /// Outlook's part: the (stand-in) Outlook, the add-in runtime that loads the add-in and keeps
    /// its task panes, mail windows that show their task panes, and the ribbon of the mail window,
    /// whose controls are clicked by calling their callbacks as Office does. The static members
    /// play the user at a dialog.
    /// </summary>
    public sealed class OutlookHost : IServiceProvider, IHostItemProvider, Microsoft.Office.Tools.Outlook.Factory
    {
        private readonly RibbonFactory _ribbonFactory = new RibbonFactory();
        private readonly List<CustomTaskPaneCollection> _taskPaneCollections = new List<CustomTaskPaneCollection>();
        private XDocument _ribbonXml;

        public Application Outlook { get; } = new Application();

        public ThisAddIn AddIn { get; private set; }

        public IRibbonExtensibility Ribbon { get; private set; }

        /// <summary>
        /// The mail of the active mail window.
        /// </summary>
        public MailItem Mail
        {
            get { return Outlook.ActiveInspector()?.CurrentItem as MailItem; }
        }

        /// <summary>
        /// Loads the add-in as Office does: the runtime makes ThisAddIn, which starts up and hands
        /// over its ribbon; the ribbon XML for the mail window is kept for the clicks.
        /// </summary>
        public void Start()
        {
            AddIn = new ThisAddIn(this, this);
            Ribbon = AddIn.RunStartup(RibbonConst.MicrosoftOutlookMailCompose);
            _ribbonXml = XDocument.Parse(Ribbon.GetCustomUI(RibbonConst.MicrosoftOutlookMailCompose));
        }

        public void Quit()
        {
            AddIn.RunShutdown();
            Outlook.Quit();
        }

        /// <summary>
        /// Opens a new mail window (NewInspector, then the mail's Open) and shows it with its task
        /// panes at the right.
        /// </summary>
        public MailItem NewMail()
        {
            MailItem mail = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
            mail.Display();
            Inspector inspector = mail.GetInspector;
            Form window = new Form { Text = inspector.Caption, Width = 900, Height = 650 };
            foreach (CustomTaskPaneImpl pane in TaskPanes(inspector))
            {
                pane.Control.Dock = DockStyle.Right;
                pane.Control.Width = pane.Width;
                pane.Control.Visible = pane.Visible;
                pane.VisibleChanged += (sender, e) => pane.Control.Visible = pane.Visible;
                window.Controls.Add(pane.Control);
            }
            ((InspectorEvents_10_Event)inspector).Close += () => window.Dispose();
            window.Show();
            return mail;
        }

        /// <summary>
        /// The task panes the add-in has added to the window.
        /// </summary>
        public IEnumerable<CustomTaskPaneImpl> TaskPanes(Inspector inspector)
        {
            return _taskPaneCollections.SelectMany(c => c).OfType<CustomTaskPaneImpl>().Where(p => p.Window == inspector);
        }

        /// <summary>
        /// Types at the selection of the active mail; "\n" starts a new paragraph.
        /// </summary>
        public void Type(string text)
        {
            Editor.Application.Selection.TypeText(text.Replace("\\n", "\r"));
        }

        /// <summary>
        /// Selects the first occurrence of the text in the active mail.
        /// </summary>
        public void Select(string text)
        {
            Document doc = Editor;
            int start = doc.Content.Text.IndexOf(text, StringComparison.Ordinal);
            if (start < 0)
                throw new ArgumentException("not in the mail: " + text);
            doc.Range(start, start + text.Length).Select();
        }

        /// <summary>
        /// The Word editor of the active mail.
        /// </summary>
        public Document Editor
        {
            get { return (Document)Outlook.ActiveInspector().WordEditor; }
        }

        /// <summary>
        /// Double-clicks a block (full path or file name) in the tree of the active mail's pane.
        /// </summary>
        public void DoubleClickBlock(string block)
        {
            TreeView tree = (TreeView)TaskPanes(Outlook.ActiveInspector()).Single().Control.Controls.Find("RepositoryTreeView", true).Single();
            tree.SelectedNode = tree.Nodes.Find(block, true).FirstOrDefault()
                ?? Nodes(tree.Nodes).First(n => string.Equals(Path.GetFileName(n.Name), block, StringComparison.OrdinalIgnoreCase));
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Subject, recipients, account, attachments and text of the active mail.
        /// </summary>
        public string Show()
        {
            MailItem mail = Mail;
            StringBuilder text = new StringBuilder();
            text.AppendLine("Subject: " + mail.Subject);
            text.AppendLine("To: " + mail.To);
            text.AppendLine("Cc: " + mail.CC);
            text.AppendLine("Bcc: " + mail.BCC);
            text.AppendLine("Account: " + (mail.SendUsingAccount?.DisplayName ?? mail.SentOnBehalfOfName));
            text.AppendLine("Attachments: " + string.Join(", ", mail.Attachments.Cast<Attachment>().Select(a => a.FileName)));
            Microsoft.Office.Interop.Word.Selection selection = Editor.Application.Selection;
            text.AppendLine("Selection: " + selection.Text.TrimEnd('\r') + " (language " + (int)selection.Range.LanguageID + (selection.Range.NoProofing == 1 ? ", no proofing)" : ")"));
            text.Append("Text: " + mail.Body.TrimEnd('\r', '\n'));
            return text.ToString();
        }

        public void CloseMail()
        {
            Outlook.ActiveInspector().Close(OlInspectorClose.olDiscard);
        }

        /// <summary>
        /// Clicks a ribbon control of the mail window as Office does: not when it or its group is
        /// hidden or disabled; a toggle button gets its new state. False when the click is refused.
        /// </summary>
        public bool Click(string id)
        {
            XElement element = Element(id);
            if (element.AncestorsAndSelf().Any(e => Get((string)e.Attribute("id"), "getVisible") as bool? == false || Get((string)e.Attribute("id"), "getEnabled") as bool? == false))
                return false;
            if (element.Name.LocalName == "toggleButton")
                Call((string)element.Attribute("onAction"), Control(id), !(bool)Get(id, "getPressed"));
            else
                Call((string)element.Attribute("onAction"), Control(id));
            return true;
        }

        /// <summary>
        /// The value of a control's get... callback (getLabel, getPressed, ...); null when it has none.
        /// </summary>
        public object Get(string id, string callback)
        {
            string method = id == null ? null : (string)Element(id).Attribute(callback);
            return method == null ? null : Call(method, Control(id));
        }

        private XElement Element(string id)
        {
            return _ribbonXml.Descendants().SingleOrDefault(e => (string)e.Attribute("id") == id) ?? throw new ArgumentException("no ribbon control " + id);
        }

        private IRibbonControl Control(string id)
        {
            return new RibbonControl(id, Outlook.ActiveInspector());
        }

        private object Call(string method, params object[] args)
        {
            try
            {
                return Ribbon.GetType().GetMethod(method).Invoke(Ribbon, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }


        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        #region The user at a dialog

        /// <summary>
        /// The dialog or message box that waits for an answer; null when none.
        /// </summary>
        public static Form Dialog()
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
        }

        /// <summary>
        /// Clicks the dialog's button with this text.
        /// </summary>
        public static void Press(Form dialog, string text)
        {
            All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        /// <summary>
        /// Fills the dialog's named field: a check box takes 1 or 0, a number or a text box the text.
        /// </summary>
        public static void Set(Form dialog, string name, string value)
        {
            Control field = dialog.Controls.Find(name, true).Single();
            if (field is CheckBox box)
                box.Checked = value == "1";
            else if (field is NumericUpDown number)
                number.Value = decimal.Parse(value);
            else if (field is ComboBox list && list.DropDownStyle == ComboBoxStyle.DropDownList)
                list.SelectedIndex = int.Parse(value);
            else
                field.Text = value;
        }

        /// <summary>
        /// Enters the file in an open or save file dialog and confirms it.
        /// </summary>
        public static void ChooseFile(Form dialog, string file)
        {
            dialog.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
            dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        #endregion

        #region Add-in runtime

        object IServiceProvider.GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        object IHostItemProvider.GetHostObject(Type primaryType, string primaryCookie)
        {
            return primaryType == typeof(Application) ? Outlook : null;
        }

        RibbonFactory Microsoft.Office.Tools.Factory.GetRibbonFactory()
        {
            return _ribbonFactory;
        }

        CustomTaskPaneCollection Microsoft.Office.Tools.Factory.CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            CustomTaskPaneCollection collection = new CustomTaskPaneCollectionImpl();
            _taskPaneCollections.Add(collection);
            return collection;
        }

        /// <summary>
        /// The control a callback is given; its Context is the mail window.
        /// </summary>
        private sealed class RibbonControl : IRibbonControl
        {
            public RibbonControl(string id, object context)
            {
                Id = id;
                Context = context;
            }

            public string Id { get; }

            public object Context { get; }

            public string Tag
            {
                get { return string.Empty; }
            }
        }

        #endregion
    }
}
