// Stand-in for Outlook's interop library (Microsoft.Office.Interop.Outlook): mail, meeting and report items with
// their events, recipients, attachments and MAPI properties. A mail's body is the text of its Word editor
// document, so Body, HTMLBody and the WordEditor show the same content.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemEvents_10_OpenEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_WriteEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_CloseEventHandler(ref bool Cancel);
    public delegate void ItemEvents_10_SendEventHandler(ref bool Cancel);

    public interface ItemEvents_10_Event
    {
        event ItemEvents_10_OpenEventHandler Open;
        event ItemEvents_10_WriteEventHandler Write;
        event ItemEvents_10_CloseEventHandler Close;
        event ItemEvents_10_SendEventHandler Send;
    }

    /// <summary>A mail item. Its window (GetInspector) opens with Display; Save, Send and Close raise the item's events.</summary>
    public class MailItem : ItemEvents_10_Event
    {
        internal const string HeadersTag = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";
        readonly Application app;
        internal MAPIFolder parent;
        Word.Document doc;
        Inspector inspector;
        string html, htmlOf;

        internal MailItem(Application app)
        {
            this.app = app;
            Recipients = new Recipients(app.Session);
            Attachments = new Attachments(this);
            PropertyAccessor = new PropertyAccessor(this);
            CreationTime = DateTime.Now;
        }

        public event ItemEvents_10_OpenEventHandler Open;
        public event ItemEvents_10_WriteEventHandler Write;
        ItemEvents_10_CloseEventHandler close;
        ItemEvents_10_SendEventHandler send;
        event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close { add => close += value; remove => close -= value; }
        event ItemEvents_10_SendEventHandler ItemEvents_10_Event.Send { add => send += value; remove => send -= value; }

        public Application Application => app;
        public NameSpace Session => app.Session;
        public object Parent => parent;
        public string Subject { get; set; } = string.Empty;
        public string To { get => Names(OlMailRecipientType.olTo); set => SetNames(OlMailRecipientType.olTo, value); }
        public string CC { get => Names(OlMailRecipientType.olCC); set => SetNames(OlMailRecipientType.olCC, value); }
        public string BCC { get => Names(OlMailRecipientType.olBCC); set => SetNames(OlMailRecipientType.olBCC, value); }
        public Recipients Recipients { get; }
        public Attachments Attachments { get; }
        public PropertyAccessor PropertyAccessor { get; }
        public OlBodyFormat BodyFormat { get; set; } = OlBodyFormat.olFormatHTML;
        public Account SendUsingAccount { get; set; }
        public string SentOnBehalfOfName { get; set; } = string.Empty;
        public string SenderEmailAddress { get; internal set; } = string.Empty;
        public string Categories { get; set; }
        /// <summary>
        /// Outlook turns Saved back to false when the item changes after a save, but in this stub
        /// it stays true once Save has run.
        /// </summary>
        public bool Saved { get; private set; }
        public bool Sent { get; private set; }
        internal readonly DateTime CreationTime;
        /// <summary>
        /// Outlook's Size is the stored size of the item with all its properties, but this stub
        /// counts only the UTF-8 bytes of Body plus each attachment's bytes.
        /// </summary>
        public int Size => Encoding.UTF8.GetByteCount(Body) + Attachments.Items.Sum(a => a.Size);

        string Names(OlMailRecipientType t) => string.Join("; ", Recipients.Items.Where(r => r.Type == (int)t).Select(r => r.Name));
        void SetNames(OlMailRecipientType t, string names)
        {
            Recipients.Items.RemoveAll(r => r.Type == (int)t);
            foreach (var n in (names ?? string.Empty).Split(';').Select(x => x.Trim()).Where(x => x.Length > 0)) Recipients.Add(n).Type = (int)t;
        }

        /// <summary>The mail's body as a document of Outlook's Word editor.</summary>
        internal Word.Document Doc
        {
            get
            {
                if (doc != null) return doc;
                var active = app.editor.active;
                doc = app.editor.Documents.Add();
                doc.wordMail = true;
                app.editor.Activate(active);
                return doc;
            }
        }
        string DocText => Doc.Content.Text;
        public string Body
        {
            get { string t = DocText; return t.Substring(0, t.Length - 1).Replace("\a", "").Replace("\v", "\r").Replace("\r", "\r\n"); }
            set { Doc.Content.Text = (value ?? string.Empty).Replace("\r\n", "\r").Replace('\n', '\r'); html = null; }
        }
        /// <summary>The HTML as it was set while the text is unchanged; otherwise the text's paragraphs as HTML.</summary>
        public string HTMLBody
        {
            get => html != null && htmlOf == DocText ? html : "<html><body>" + string.Concat(DocText.TrimEnd('\r').Split('\r').Select(p => "<p>" + WebUtility.HtmlEncode(p) + "</p>")) + "</body></html>";
            set
            {
                BodyFormat = OlBodyFormat.olFormatHTML;
                string body = Regex.Replace(value ?? string.Empty, "(?is)<(head|style|script)\\b.*?</\\1>", string.Empty);
                body = Regex.Replace(body, "(?i)<br\\s*/?>|</(p|div|li|tr|h[1-6])>", "\r");
                Doc.Content.Text = WebUtility.HtmlDecode(Regex.Replace(body, "<[^>]*>", string.Empty)).Replace("\r\n", "\r").Replace('\n', ' ').Trim(' ').TrimEnd('\r');
                html = value; htmlOf = DocText;
            }
        }
        public object RTFBody
        {
            get => Encoding.ASCII.GetBytes(Word.TextFile.ToRtf(DocText));
            set { BodyFormat = OlBodyFormat.olFormatRichText; Doc.Content.Text = Word.TextFile.FromRtf(Encoding.ASCII.GetString((byte[])value)); }
        }

        /// <summary>The item's window (made when first asked for; Display shows it).</summary>
        public Inspector GetInspector => inspector ?? (inspector = new Inspector(app, this, Doc));

        /// <summary>Shows the item's window: NewInspector, then the item's Open (a cancelled Open closes it again).</summary>
        public void Display(object Modal = null)
        {
            // Modal is ignored here, so this returns at once, while Outlook's Display(true) does
            // not return until the window is closed.
            bool shown = app.Inspectors.Items.Contains(GetInspector);
            app.Inspectors.Show(GetInspector);
            if (shown) return;
            bool cancel = false;
            Open?.Invoke(ref cancel);
            if (cancel) GetInspector.CloseWindow();
        }

        public void Save()
        {
            bool cancel = false;
            Write?.Invoke(ref cancel);
            if (cancel) return;
            Saved = true;
            if (parent == null) Move(app.Session.GetDefaultFolder(OlDefaultFolders.olFolderDrafts));
        }

        public void Close(OlInspectorClose SaveMode)
        {
            bool cancel = false;
            close?.Invoke(ref cancel);
            if (cancel) return;
            // In this stub, olDiscard and olPromptForSave only skip Save. No prompt appears and
            // unsaved changes stay on the item, whereas Outlook prompts or discards them.
            if (SaveMode == OlInspectorClose.olSave) Save();
            inspector?.CloseWindow();
        }

        /// <summary>Sends the mail: Send and the application's ItemSend may cancel; the sent mail goes to Sent Items.</summary>
        public void Send()
        {
            bool cancel = false;
            send?.Invoke(ref cancel);
            if (cancel) return;
            if (Recipients.Count == 0) throw new COMException("Outlook does not recognize one or more names.");
            var account = SendUsingAccount ?? (app.Session.Accounts.Count > 0 ? app.Session.Accounts[1] : null);
            SenderEmailAddress = account?.SmtpAddress ?? string.Empty;
            Sent = true;
            // Outlook hands a sent mail to the Outbox, and the object can no longer be used
            // afterwards. This stub moves this same object straight to Sent Items and leaves it
            // usable.
            Move((account?.DeliveryStore ?? app.Session.DefaultStore).GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
            inspector?.CloseWindow();
        }

        public void Delete()
        {
            var deleted = parent?.Store.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (parent == deleted) { parent?.items.Remove(this); parent = null; } else Move(deleted ?? app.Session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems));
        }

        public object Move(MAPIFolder DestFldr)
        {
            parent?.items.Remove(this);
            parent = DestFldr;
            DestFldr.items.Add(this);
            return this;
        }

        public object Copy()
        {
            var m = new MailItem(app) { Subject = Subject, BodyFormat = BodyFormat, Categories = Categories, SentOnBehalfOfName = SentOnBehalfOfName };
            foreach (var r in Recipients.Items) m.Recipients.Add(r.Name).Type = r.Type;
            m.Body = Body;
            if (html != null && htmlOf == DocText) m.HTMLBody = html;
            foreach (var a in Attachments.Items) m.Attachments.Items.Add(new Attachment(m.Attachments, a.FileName, a.DisplayName, a.content, a.Type));
            parent?.items.Add(m);
            m.parent = parent;
            return m;
        }

        /// <summary>Writes the item: text, HTML or RTF as asked; otherwise (.msg, .oft) the stand-in's own XML, which CreateItemFromTemplate reads.</summary>
        public void SaveAs(string Path, object Type = null)
        {
            var t = Type is OlSaveAsType s ? s : OlSaveAsType.olMSG;
            if (t == OlSaveAsType.olTXT) File.WriteAllText(Path, "To:\t" + To + "\r\nCc:\t" + CC + "\r\nSubject:\t" + Subject + "\r\n\r\n" + Body, Encoding.UTF8);
            else if (t == OlSaveAsType.olHTML || t == OlSaveAsType.olMHTML) File.WriteAllText(Path, HTMLBody, Encoding.UTF8);
            else if (t == OlSaveAsType.olRTF || t == OlSaveAsType.olDoc) File.WriteAllBytes(Path, (byte[])RTFBody);
            else new XElement("mail", new XElement("Subject", Subject), new XElement("To", To), new XElement("CC", CC), new XElement("BCC", BCC),
                new XElement("BodyFormat", (int)BodyFormat), new XElement("Body", Body), new XElement("HTMLBody", html != null && htmlOf == DocText ? html : string.Empty)).Save(Path);
        }

        internal static MailItem Load(Application app, string path)
        {
            XElement x;
            try { x = XElement.Load(path); }
            catch (Exception e) when (e is IOException || e is System.Xml.XmlException || e is UnauthorizedAccessException)
            {
                throw new COMException("Cannot open file: " + path + ". The file may not exist, you may not have permission to open it, or it may be open in another program.", e);
            }
            var m = new MailItem(app) { Subject = (string)x.Element("Subject") ?? string.Empty, To = (string)x.Element("To"), CC = (string)x.Element("CC"), BCC = (string)x.Element("BCC") };
            m.Body = (string)x.Element("Body") ?? string.Empty;
            string h = (string)x.Element("HTMLBody");
            if (!string.IsNullOrEmpty(h)) m.HTMLBody = h;
            m.BodyFormat = (OlBodyFormat)((int?)x.Element("BodyFormat") ?? (int)OlBodyFormat.olFormatHTML);
            return m;
        }
    }

    /// <summary>A meeting request in a folder (made by Items.Add("IPM.Schedule.Meeting.Request")).</summary>
    public class MeetingItem
    {
        readonly Application app;
        Inspector inspector;
        internal MeetingItem(Application app) { this.app = app; Recipients = new Recipients(app.Session); }
        public Application Application => app;
        public NameSpace Session => app.Session;
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public Recipients Recipients { get; }
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
        public Inspector GetInspector => inspector ?? (inspector = new Inspector(app, this, null));
        /// <summary>
        /// Modal is ignored, as in MailItem.Display. This stub also has no item events, which
        /// Outlook's MeetingItem raises.
        /// </summary>
        public void Display(object Modal = null) => app.Inspectors.Show(GetInspector);
        public void Close(OlInspectorClose SaveMode) => inspector?.CloseWindow();
    }

    /// <summary>A delivery report in a folder (made by Items.Add("IPM.Report...")).</summary>
    public class ReportItem
    {
        readonly Application app;
        Inspector inspector;
        internal ReportItem(Application app) { this.app = app; }
        public Application Application => app;
        public NameSpace Session => app.Session;
        public string Subject { get; set; } = string.Empty;
        public string Body { get; set; } = string.Empty;
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
        public Inspector GetInspector => inspector ?? (inspector = new Inspector(app, this, null));
        public void Display(object Modal = null) => app.Inspectors.Show(GetInspector);
        public void Close(OlInspectorClose SaveMode) => inspector?.CloseWindow();
    }

    public class Recipients : IEnumerable
    {
        readonly NameSpace ns;
        internal readonly List<Recipient> Items = new List<Recipient>();
        internal Recipients(NameSpace ns) { this.ns = ns; }
        public int Count => Items.Count;
        public Recipient this[object Index] => Index is string n ? Items.FirstOrDefault(r => r.Name == n) ?? throw Err.NotFound() : Err.At(Items, Index);
        public Recipient Add(string Name)
        {
            var r = new Recipient(ns, Name) { owner = this };
            Items.Add(r);
            return r;
        }
        public void Remove(int Index) => Items.RemoveAt(Index - 1);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>A recipient: its address entry comes from the address lists, or is an internet address when the name is one.</summary>
    public class Recipient
    {
        readonly NameSpace ns;
        internal Recipients owner;
        internal Recipient(NameSpace ns, string name)
        {
            this.ns = ns; Name = name;
            AddressEntry = ns.AddressLists.Find(name) ?? new AddressEntry(name, name.Contains("@") ? name : null, "SMTP");
        }
        public string Name { get; }
        public string Address => AddressEntry.Address;
        public int Type { get; set; } = (int)OlMailRecipientType.olTo;
        public AddressEntry AddressEntry { get; private set; }
        public int Index => owner == null ? 0 : owner.Items.IndexOf(this) + 1;
        public bool Resolve()
        {
            var e = ns.AddressLists.Find(Name);
            if (e != null) AddressEntry = e;
            return e != null || Name.Contains("@");
        }
        public void Delete() => owner?.Items.Remove(this);
    }

    public class Attachments : IEnumerable
    {
        readonly MailItem mail;
        internal readonly List<Attachment> Items = new List<Attachment>();
        internal Attachments(MailItem mail) { this.mail = mail; }
        public int Count => Items.Count;
        public Attachment this[object Index] => Err.At(Items, Index);
        /// <summary>Attaches a copy of the file (or a copy of a mail item).</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            Attachment a;
            if (Source is MailItem m)
            {
                string tmp = Path.GetTempFileName();
                m.SaveAs(tmp);
                a = new Attachment(this, m.Subject + ".msg", DisplayName as string ?? m.Subject, File.ReadAllBytes(tmp), OlAttachmentType.olEmbeddeditem);
                File.Delete(tmp);
            }
            else
            {
                string file = Source as string ?? throw new COMException("Unsupported attachment source.");
                if (!File.Exists(file)) throw new COMException("Cannot find this file. Verify the path and file name are correct.", unchecked((int)0x80070002));
                // Position is ignored here, while Outlook uses it to place the attachment in a
                // rich-text body.
                a = new Attachment(this, Path.GetFileName(file), DisplayName as string ?? Path.GetFileName(file), File.ReadAllBytes(file), Type is OlAttachmentType t ? t : OlAttachmentType.olByValue);
            }
            Items.Add(a);
            return a;
        }
        public void Remove(int Index) => Items.RemoveAt(Index - 1);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
        internal MailItem Mail => mail;
    }

    public class Attachment
    {
        readonly Attachments owner;
        internal readonly byte[] content;
        internal Attachment(Attachments owner, string fileName, string displayName, byte[] content, OlAttachmentType type)
        {
            this.owner = owner; FileName = fileName; DisplayName = displayName; this.content = content; Type = type;
        }
        public string FileName { get; }
        public string DisplayName { get; set; }
        public OlAttachmentType Type { get; }
        public int Size => content.Length;
        public int Index => owner.Items.IndexOf(this) + 1;
        public int Position { get; set; }
        public object Parent => owner.Mail;
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
        public void SaveAsFile(string Path) => File.WriteAllBytes(Path, content);
        public void Delete() => owner.Items.Remove(this);
    }

    /// <summary>MAPI properties by schema name: what is set reads back; a mail made here has empty transport headers.</summary>
    public class PropertyAccessor
    {
        readonly MailItem mail;
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal PropertyAccessor(MailItem mail = null) { this.mail = mail; }
        bool Try(string name, out object v)
        {
            if (values.TryGetValue(name, out v)) return true;
            // Outlook has no transport headers on a mail that never went through transport, so its
            // GetProperty throws there, but this stub answers with an empty string instead.
            if (mail != null && string.Equals(name, MailItem.HeadersTag, StringComparison.OrdinalIgnoreCase)) { v = string.Empty; return true; }
            return false;
        }
        public object GetProperty(string SchemaName)
            => Try(SchemaName, out var v) ? v : throw new COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.", unchecked((int)0x8004010F));
        /// <summary>
        /// Any name and value are stored here, while Outlook checks the value against the
        /// property's type and refuses read-only properties.
        /// </summary>
        public void SetProperty(string SchemaName, object Value) => values[SchemaName] = Value;
        /// <summary>The values in the order asked for; a missing one is its error code (MAPI_E_NOT_FOUND).</summary>
        public object GetProperties(object SchemaNames)
            => ((IEnumerable)SchemaNames).Cast<object>().Select(n => Try(n.ToString(), out var v) ? v : unchecked((int)0x8004010F)).ToArray();
    }
}
