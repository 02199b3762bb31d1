// Stand-in for Outlook's interop library (Microsoft.Office.Interop.Outlook): the application with its events,
// the MAPI namespace (accounts, stores, folders, categories, address lists), explorers, inspectors, views and
// searches, all held in memory. A mail's editor is a document of the Word stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Word = Microsoft.Office.Interop.Word;

namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ApplicationEvents_11_QuitEventHandler();
    public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);
    public delegate void InspectorEvents_10_ActivateEventHandler();
    public delegate void InspectorEvents_10_CloseEventHandler();
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
    public delegate void ExplorerEvents_10_FolderSwitchEventHandler();
    public delegate void ExplorerEvents_10_CloseEventHandler();

    public interface ApplicationEvents_11_Event
    {
        event ApplicationEvents_11_QuitEventHandler Quit;
    }
    public interface InspectorsEvents_Event { event InspectorsEvents_NewInspectorEventHandler NewInspector; }
    public interface InspectorEvents_10_Event
    {
        event InspectorEvents_10_ActivateEventHandler Activate;
        event InspectorEvents_10_CloseEventHandler Close;
    }
    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        event ExplorerEvents_10_CloseEventHandler Close;
    }

    internal static class Err
    {
        internal static COMException NotFound() => new COMException("The attempted operation failed. An object could not be found.", unchecked((int)0x8004010F));
        internal static int Index(object o) => o is int i ? i : Convert.ToInt32(o, CultureInfo.InvariantCulture);
        internal static T At<T>(List<T> l, object index) { int i = Index(index); return i >= 1 && i <= l.Count ? l[i - 1] : throw new COMException("Array index out of bounds.", unchecked((int)0x8002000B)); }
    }

    /// <summary>The application's members; its own methods raise the events of <see cref="Application"/>.</summary>
    public class _Application
    {
        internal _Application()
        {
            Inspectors = new Inspectors((Application)this);
            Explorers = new Explorers((Application)this);
            Session = new NameSpace((Application)this);
        }

        internal readonly Word.Application editor = new Word.ApplicationClass();
        internal object activeWindow;
        internal ApplicationEvents_11_QuitEventHandler quit;

        public Application Application => (Application)this;
        public string Name => "Outlook";
        public string Version => "16.0.0.0";
        public string DefaultProfileName { get; set; } = "Outlook";
        public NameSpace Session { get; }
        public Inspectors Inspectors { get; }
        internal Explorers Explorers { get; }
        public NameSpace GetNamespace(string Type) => Type == "MAPI" ? Session : throw new COMException("Unknown namespace type: " + Type);
        public Explorer ActiveExplorer() => activeWindow as Explorer ?? Explorers.Items.LastOrDefault();
        /// <summary>The inspector in front (the one activated last), or null when none is open.</summary>
        public Inspector ActiveInspector() => activeWindow as Inspector ?? Inspectors.Items.LastOrDefault();
        /// <summary>The explorer or inspector activated last (null when no window is open).</summary>
        public object ActiveWindow() => activeWindow;

        /// <summary>A new mail item (the stand-in creates mail items only).</summary>
        public object CreateItem(OlItemType ItemType)
            => ItemType == OlItemType.olMailItem ? new MailItem((Application)this) : throw new COMException("The stand-in creates mail items only.");

        /// <summary>A new mail from a template that MailItem.SaveAs wrote.</summary>
        public object CreateItemFromTemplate(string TemplatePath, object InFolder = null)
        {
            var m = MailItem.Load((Application)this, TemplatePath);
            if (InFolder is MAPIFolder f) f.items.Add(m);
            return m;
        }

        /// <summary>Searches the folders named in Scope with a DASL filter; the search is done when this returns.</summary>
        public Search AdvancedSearch(string Scope, object Filter = null, object SearchSubFolders = null, object Tag = null)
        {
            var folders = Scope.Split(',').Select(s => s.Trim().Trim('\'', '"')).Select(Session.FindFolder).Where(f => f != null).ToList();
            bool sub = SearchSubFolders is bool b && b;
            var s = new Search(Scope, Filter as string ?? string.Empty, sub, Tag as string ?? string.Empty, folders);
            return s;
        }

        public void Quit()
        {
            foreach (var i in Inspectors.Items.ToList()) i.Close(OlInspectorClose.olDiscard);
            foreach (var e in Explorers.Items.ToList()) e.Close();
            quit?.Invoke();
        }

        internal void WindowClosed(object w)
        {
            if (activeWindow == w) activeWindow = (object)Inspectors.Items.LastOrDefault() ?? Explorers.Items.LastOrDefault();
        }
    }

    /// <summary>Outlook's application (new Application() and new ApplicationClass() both start one).</summary>
    public class Application : _Application, ApplicationEvents_11_Event
    {
        public Application() { }
        event ApplicationEvents_11_QuitEventHandler ApplicationEvents_11_Event.Quit { add => quit += value; remove => quit -= value; }
    }

    public class ApplicationClass : Application
    {
        public ApplicationClass() { }
    }

    /// <summary>The MAPI session: a default store with Outlook's default folders, accounts, categories and address lists.</summary>
    public class NameSpace
    {
        internal NameSpace(Application app)
        {
            Application = app;
            DefaultStore = new Store(this, "Personal Folders", OlExchangeStoreType.olNotExchange);
            Stores = new Stores(new List<Store> { DefaultStore });
            Accounts = new Accounts(this);
        }
        public Application Application { get; }
        public NameSpace Session => this;
        public string Type => "MAPI";
        public Store DefaultStore { get; }
        public Stores Stores { get; }
        public Accounts Accounts { get; }
        public Categories Categories { get; } = new Categories();
        public AddressLists AddressLists { get; } = new AddressLists();
        public Folders Folders => new Folders(null, Stores.Items.Select(s => s.root));
        /// <summary>Set by the host: how the session is connected to an Exchange server.</summary>
        public OlExchangeConnectionMode ExchangeConnectionMode { get; set; } = OlExchangeConnectionMode.olNoExchange;
        public bool Offline { get; set; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => DefaultStore.GetDefaultFolder(FolderType);

        internal IEnumerable<MAPIFolder> AllFolders() => Stores.Items.SelectMany(s => s.root.Tree());
        /// <summary>A folder by path ("\\Store\Inbox") or by name.</summary>
        internal MAPIFolder FindFolder(string pathOrName)
            => AllFolders().FirstOrDefault(f => string.Equals(f.FolderPath, pathOrName, StringComparison.OrdinalIgnoreCase))
            ?? AllFolders().FirstOrDefault(f => string.Equals(f.Name, pathOrName, StringComparison.OrdinalIgnoreCase));
    }

    public class Accounts : IEnumerable
    {
        readonly NameSpace ns;
        internal readonly List<Account> Items = new List<Account>();
        internal Accounts(NameSpace ns) { this.ns = ns; }
        public int Count => Items.Count;
        public Account this[object Index] => Index is string n ? Items.FirstOrDefault(a => a.DisplayName == n) ?? throw Err.NotFound() : Err.At(Items, Index);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
        /// <summary>Sets up an account, as the host's profile holds it; the first one delivers to the default store, the others to a store of their own.</summary>
        public Account Add(string DisplayName, string SmtpAddress, OlAccountType AccountType = OlAccountType.olPop3)
        {
            var store = Items.Count == 0 ? ns.DefaultStore : new Store(ns, SmtpAddress, AccountType == OlAccountType.olExchange ? OlExchangeStoreType.olPrimaryExchangeMailbox : OlExchangeStoreType.olNotExchange);
            if (store != ns.DefaultStore) ns.Stores.Items.Add(store);
            var a = new Account(ns, DisplayName, SmtpAddress, store);
            Items.Add(a);
            return a;
        }
    }

    public class Account
    {
        internal Account(NameSpace ns, string name, string smtp, Store store) { Session = ns; DisplayName = name; SmtpAddress = smtp; DeliveryStore = store; }
        public NameSpace Session { get; }
        public string DisplayName { get; }
        public string SmtpAddress { get; }
        public Store DeliveryStore { get; }
    }

    public class Stores : IEnumerable
    {
        internal readonly List<Store> Items;
        internal Stores(List<Store> items) { Items = items; }
        public int Count => Items.Count;
        public Store this[object Index] => Index is string n ? Items.FirstOrDefault(s => s.DisplayName == n) ?? throw Err.NotFound() : Err.At(Items, Index);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>A store: its root folder (named as the store) holds Outlook's default folders.</summary>
    public class Store
    {
        static readonly (OlDefaultFolders, string)[] defaults =
        {
            (OlDefaultFolders.olFolderInbox, "Inbox"), (OlDefaultFolders.olFolderDrafts, "Drafts"), (OlDefaultFolders.olFolderSentMail, "Sent Items"),
            (OlDefaultFolders.olFolderDeletedItems, "Deleted Items"), (OlDefaultFolders.olFolderOutbox, "Outbox"), (OlDefaultFolders.olFolderJunk, "Junk Email"),
            (OlDefaultFolders.olFolderCalendar, "Calendar"), (OlDefaultFolders.olFolderContacts, "Contacts"), (OlDefaultFolders.olFolderTasks, "Tasks"),
            (OlDefaultFolders.olFolderNotes, "Notes"), (OlDefaultFolders.olFolderJournal, "Journal")
        };
        readonly Dictionary<OlDefaultFolders, MAPIFolder> special = new Dictionary<OlDefaultFolders, MAPIFolder>();
        internal readonly Folder root;
        internal readonly List<MAPIFolder> searchFolders = new List<MAPIFolder>();

        internal Store(NameSpace ns, string name, OlExchangeStoreType type)
        {
            Session = ns; DisplayName = name; ExchangeStoreType = type;
            root = new Folder(this, null, name);
            foreach (var d in defaults) special[d.Item1] = root.Folders.Add(d.Item2);
        }
        public NameSpace Session { get; }
        public string DisplayName { get; }
        public string StoreID { get; } = Guid.NewGuid().ToString("N").ToUpperInvariant();
        public string FilePath { get; internal set; } = string.Empty;
        /// <summary>Set by the host: the kind of mailbox this store is.</summary>
        public OlExchangeStoreType ExchangeStoreType { get; set; }
        public PropertyAccessor PropertyAccessor { get; } = new PropertyAccessor();
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => special.TryGetValue(FolderType, out var f) ? f : throw Err.NotFound();
        public Folders GetSearchFolders() => new Folders(null, searchFolders);
    }

    public class Folders : IEnumerable
    {
        readonly MAPIFolder parent;
        internal readonly List<MAPIFolder> Items;
        internal Folders(MAPIFolder parent, IEnumerable<MAPIFolder> items) { this.parent = parent; Items = items as List<MAPIFolder> ?? items.ToList(); }
        public int Count => Items.Count;
        public object Parent => parent;
        /// <summary>A folder by index or name; an unknown name throws, as in Outlook.</summary>
        public MAPIFolder this[object Index] => Index is string n ? Items.FirstOrDefault(f => string.Equals(f.Name, n, StringComparison.OrdinalIgnoreCase)) ?? throw Err.NotFound() : Err.At(Items, Index);
        /// <summary>
        /// The Type argument is ignored and every new folder is a plain Folder, unlike Outlook,
        /// which creates a folder of the kind that Type gives, such as contacts or calendar.
        /// </summary>
        public MAPIFolder Add(string Name, object Type = null)
        {
            if (parent == null) throw new COMException("Folders can't be added here.");
            if (Items.Any(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase))) throw new COMException("Cannot create the folder. A folder with that name already exists.");
            return new Folder(parent.Store, parent, Name);
        }
        public void Remove(int Index) => Items.RemoveAt(Index - 1);
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>A folder with its sub-folders, items and views.</summary>
    public class MAPIFolder
    {
        internal readonly MAPIFolder parentFolder;
        internal readonly List<MAPIFolder> children = new List<MAPIFolder>();
        internal readonly List<object> items = new List<object>();
        internal MAPIFolder(Store store, MAPIFolder parent, string name)
        {
            Store = store; parentFolder = parent; Name = name;
            CurrentView = new View(this, "Compact");
        }
        public Store Store { get; }
        public NameSpace Session => Store.Session;
        public Application Application => Store.Session.Application;
        public string Name { get; set; }
        public string Description { get; set; } = string.Empty;
        public string StoreID => Store.StoreID;
        public object Parent => (object)parentFolder ?? Store.Session;
        public string FolderPath => parentFolder == null ? "\\\\" + Name : parentFolder.FolderPath + "\\" + Name;
        public Folders Folders => new Folders(this, children);
        public Items Items => new Items(this, items);
        public View CurrentView { get; internal set; }
        internal IEnumerable<MAPIFolder> Tree() => new[] { this }.Concat(children.SelectMany(c => c.Tree()));

        /// <summary>Opens the folder in an explorer window.</summary>
        public void Display() => Application.Explorers.Add(this);
        public void Delete()
        {
            if (parentFolder != null) parentFolder.children.Remove(this);
            Store.searchFolders.Remove(this);
        }
    }

    public class Folder : MAPIFolder
    {
        internal Folder(Store store, MAPIFolder parent, string name) : base(store, parent, name) { if (parent != null) parent.children.Add(this); }
    }

    public class Items : IEnumerable
    {
        readonly MAPIFolder folder;
        readonly List<object> list;
        internal Items(MAPIFolder folder, List<object> list) { this.folder = folder; this.list = list; }
        public int Count => list.Count;
        public object this[object Index] => Err.At(list, Index);
        /// <summary>A new item in the folder; a message class ("IPM.Report...", "IPM.Schedule.Meeting...") picks report and meeting items.</summary>
        public object Add(object Type = null)
        {
            string cls = Type as string ?? string.Empty;
            // A Type that is not a string, such as an OlItemType value, gives a mail item. Outlook
            // creates the item type that was asked for.
            object item = cls.StartsWith("IPM.Report", StringComparison.OrdinalIgnoreCase) ? new ReportItem(folder.Application)
                : cls.StartsWith("IPM.Schedule.Meeting", StringComparison.OrdinalIgnoreCase) ? new MeetingItem(folder.Application)
                : (object)new MailItem(folder.Application) { parent = folder };
            list.Add(item);
            return item;
        }
        public void Remove(int Index) => list.RemoveAt(Index - 1);
        public IEnumerator GetEnumerator() => list.ToList().GetEnumerator();
    }

    /// <summary>A folder view; its settings are its XML.</summary>
    public class View
    {
        readonly MAPIFolder folder;
        internal View(MAPIFolder folder, string name)
        {
            this.folder = folder; Name = name;
            XML = "<?xml version=\"1.0\"?><view type=\"table\"><viewname>" + name + "</viewname></view>";
        }
        public string Name { get; set; }
        public string XML { get; set; }
        public string Language { get; set; } = string.Empty;
        /// <summary>
        /// Standard is false for every view, including the "Compact" view that each folder starts
        /// with. Save and Reset have empty bodies here, unlike Outlook, which persists the view and
        /// restores the standard settings.
        /// </summary>
        public bool Standard => false;
        public void Apply() => folder.CurrentView = this;
        public void Save() { }
        public void Reset() { }
    }

    /// <summary>Search results: the items of the searched folders that match the DASL filter (AND-joined comparisons).</summary>
    public class Search
    {
        readonly List<object> found;
        readonly List<MAPIFolder> folders;
        internal Search(string scope, string filter, bool sub, string tag, List<MAPIFolder> folders)
        {
            this.folders = folders;
            // Only quoted-property comparisons that are joined by AND are understood. OR, NOT and
            // parentheses are not applied, so any condition they group is still required on every
            // item.
            var conds = Regex.Matches(filter, "\"(?<p>[^\"]+)\"\\s*(?<op><=|>=|<>|=|<|>|LIKE)\\s*'(?<v>(?:[^']|'')*)'", RegexOptions.IgnoreCase).Cast<Match>().ToList();
            found = folders.SelectMany(f => sub ? f.Tree() : new[] { f }).SelectMany(f => f.items).OfType<MailItem>()
                .Where(m => conds.All(c => Test(m, c.Groups["p"].Value, c.Groups["op"].Value.ToUpperInvariant(), c.Groups["v"].Value.Replace("''", "'")))).Cast<object>().ToList();
        }

        static bool Test(MailItem m, string prop, string op, string value)
        {
            string p = prop.ToLowerInvariant();
            if (p.EndsWith("#keywords")) return (m.Categories ?? string.Empty).Split(';').Select(x => x.Trim()).Contains(value, StringComparer.CurrentCultureIgnoreCase) == (op != "<>");
            if (p.EndsWith(":created"))
            {
                int c = m.CreationTime.Date.CompareTo(DateTime.Parse(value, CultureInfo.InvariantCulture).Date);
                return op == "<=" ? c <= 0 : op == ">=" ? c >= 0 : op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<>" ? c != 0 : c == 0;
            }
            // Only keywords, creation time, subject and text description are compared. A condition
            // on any other property fails, so the item is left out, whereas Outlook filters on any
            // property that DASL names.
            string text = p.EndsWith(":subject") ? m.Subject : p.EndsWith(":textdescription") ? m.Body : null;
            if (text == null) return false;
            if (op == "LIKE") return Regex.IsMatch(text, "^" + Regex.Escape(value).Replace("%", ".*") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return string.Equals(text, value, StringComparison.CurrentCultureIgnoreCase) == (op != "<>");
        }

        /// <summary>Keeps the search as a search folder of the first searched folder's store.</summary>
        public MAPIFolder Save(string Name)
        {
            var store = folders.FirstOrDefault()?.Store ?? throw Err.NotFound();
            if (store.searchFolders.Any(f => f.Name == Name)) throw new COMException("A search folder with this name already exists.");
            var f = new Folder(store, null, Name);
            f.items.AddRange(found);
            store.searchFolders.Add(f);
            return f;
        }
    }

    public class Categories : IEnumerable
    {
        readonly List<Category> list = new List<Category>();
        public int Count => list.Count;
        /// <summary>A category by index, or by name (null when there is none of that name).</summary>
        public Category this[object Index] => Index is string n ? list.FirstOrDefault(c => string.Equals(c.Name, n, StringComparison.CurrentCultureIgnoreCase)) : Err.At(list, Index);
        public Category Add(string Name, object Color = null, object ShortcutKey = null)
        {
            if (this[Name] != null) throw new COMException("A category with this name already exists.");
            var c = new Category(Name, Color is OlCategoryColor col ? col : OlCategoryColor.olCategoryColorRed);
            list.Add(c);
            return c;
        }
        public void Remove(object Index) => list.Remove(this[Index]);
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class Category
    {
        internal Category(string name, OlCategoryColor color) { Name = name; Color = color; }
        public string Name { get; set; }
        public OlCategoryColor Color { get; set; }
    }

    public class AddressLists : IEnumerable
    {
        readonly List<AddressList> list = new List<AddressList> { new AddressList("Global Address List"), new AddressList("Contacts") };
        public int Count => list.Count;
        public AddressList this[object Index] => Index is string n ? list.FirstOrDefault(l => l.Name == n) ?? throw Err.NotFound() : Err.At(list, Index);
        public IEnumerator GetEnumerator() => list.GetEnumerator();
        internal AddressEntry Find(string nameOrAddress) => list.SelectMany(l => l.AddressEntries.Items)
            .FirstOrDefault(e => string.Equals(e.Name, nameOrAddress, StringComparison.OrdinalIgnoreCase) || string.Equals(e.Address, nameOrAddress, StringComparison.OrdinalIgnoreCase));
    }

    public class AddressList
    {
        internal AddressList(string name) { Name = name; }
        public string Name { get; }
        public AddressEntries AddressEntries { get; } = new AddressEntries();
    }

    public class AddressEntries : IEnumerable
    {
        internal readonly List<AddressEntry> Items = new List<AddressEntry>();
        public int Count => Items.Count;
        public AddressEntry this[object Index] => Index is string n ? Items.FirstOrDefault(e => e.Name == n) ?? throw Err.NotFound() : Err.At(Items, Index);
        /// <summary>A new entry: Type "EX" is an Exchange user, "SMTP" an internet address.</summary>
        public AddressEntry Add(string Type, object Name = null, object Address = null)
        {
            var e = new AddressEntry(Name as string ?? string.Empty, Address as string ?? string.Empty, Type);
            Items.Add(e);
            return e;
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>An address book entry; a distribution list's members are entries too.</summary>
    public class AddressEntry
    {
        internal AddressEntry(string name, string address, string type)
        {
            Name = name; Address = address; Type = type;
            AddressEntryUserType = type == "EX" ? OlAddressEntryUserType.olExchangeUserAddressEntry : OlAddressEntryUserType.olSmtpAddressEntry;
        }
        public string Name { get; set; }
        public string Address { get; set; }
        public string Type { get; }
        /// <summary>Set by the host: distribution lists are olExchangeDistributionListAddressEntry or olOutlookDistributionListAddressEntry.</summary>
        public OlAddressEntryUserType AddressEntryUserType { get; set; }
        public AddressEntries Members { get; } = new AddressEntries();
        public ExchangeDistributionList GetExchangeDistributionList()
            => AddressEntryUserType == OlAddressEntryUserType.olExchangeDistributionListAddressEntry ? new ExchangeDistributionList(this) : null;
        /// <summary>
        /// The empty body keeps nothing, unlike Outlook, which commits changes to the entry in the
        /// address book.
        /// </summary>
        public void Update(object MakePermanent = null, object Refresh = null) { }
    }

    public class ExchangeDistributionList
    {
        readonly AddressEntry entry;
        internal ExchangeDistributionList(AddressEntry entry) { this.entry = entry; }
        public string Name => entry.Name;
        public string Address => entry.Address;
        public AddressEntries GetExchangeDistributionListMembers() => entry.Members;
    }

    internal class Explorers : IEnumerable
    {
        readonly Application app;
        internal readonly List<Explorer> Items = new List<Explorer>();
        internal Explorers(Application app) { this.app = app; }
        public int Count => Items.Count;
        public Explorer this[object Index] => Err.At(Items, Index);
        /// <summary>Opens an explorer window on the folder and raises NewExplorer.</summary>
        public Explorer Add(object Folder, object DisplayMode = null)
        {
            var e = new Explorer(app, Folder as MAPIFolder ?? app.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox));
            Items.Add(e);
            // The new explorer becomes the active window at once, unlike Outlook, which shows a
            // new explorer only after Display is called.
            e.Activate();
            return e;
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>A folder window: its current folder, view and selected items.</summary>
    public class Explorer : ExplorerEvents_10_Event
    {
        readonly Application app;
        MAPIFolder folder;
        internal readonly List<object> selected = new List<object>();
        internal Explorer(Application app, MAPIFolder folder) { this.app = app; this.folder = folder; }

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        public event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
        ExplorerEvents_10_CloseEventHandler close;
        event ExplorerEvents_10_CloseEventHandler ExplorerEvents_10_Event.Close { add => close += value; remove => close -= value; }

        public Application Application => app;
        public NameSpace Session => app.Session;
        public string Caption => folder.Name + " - Outlook";
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; } = 1000;
        public int Height { get; set; } = 800;
        public MAPIFolder CurrentFolder { get => folder; set { folder = value; selected.Clear(); FolderSwitch?.Invoke(); } }
        public object CurrentView => folder.CurrentView;
        public Selection Selection => new Selection(selected);
        public void AddToSelection(object Item) { if (!selected.Contains(Item)) selected.Add(Item); SelectionChange?.Invoke(); }
        public void Activate() => app.activeWindow = this;
        public void Display() => Activate();
        public void Close()
        {
            app.Explorers.Items.Remove(this);
            close?.Invoke();
            app.WindowClosed(this);
        }
    }

    public class Selection : IEnumerable
    {
        readonly List<object> list;
        internal Selection(List<object> list) { this.list = list.ToList(); }
        public int Count => list.Count;
        public object this[object Index] => Err.At(list, Index);
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class Inspectors : IEnumerable, InspectorsEvents_Event
    {
        readonly Application app;
        internal readonly List<Inspector> Items = new List<Inspector>();
        internal Inspectors(Application app) { this.app = app; }
        public event InspectorsEvents_NewInspectorEventHandler NewInspector;
        public int Count => Items.Count;
        public Inspector this[object Index] => Err.At(Items, Index);
        /// <summary>Opens an inspector window on the item and raises NewInspector.</summary>
        public Inspector Add(object Item) => Show(Item is MailItem m ? m.GetInspector : Item is MeetingItem mi ? mi.GetInspector
            : Item is ReportItem r ? r.GetInspector : throw new COMException("This item can't be opened in an inspector."));
        internal Inspector Show(Inspector i)
        {
            if (!Items.Contains(i))
            {
                Items.Add(i);
                NewInspector?.Invoke(i);
            }
            i.Activate();
            return i;
        }
        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    /// <summary>An item's window; its WordEditor is the item's body as a Word document.</summary>
    public class Inspector : InspectorEvents_10_Event
    {
        readonly Application app;
        internal Inspector(Application app, object item, Word.Document editor) { this.app = app; CurrentItem = item; WordEditor = editor; }

        InspectorEvents_10_ActivateEventHandler activate;
        InspectorEvents_10_CloseEventHandler close;
        event InspectorEvents_10_ActivateEventHandler InspectorEvents_10_Event.Activate { add => activate += value; remove => activate -= value; }
        event InspectorEvents_10_CloseEventHandler InspectorEvents_10_Event.Close { add => close += value; remove => close -= value; }

        public Application Application => app;
        public NameSpace Session => app.Session;
        public object CurrentItem { get; }
        public Word.Document WordEditor { get; }
        public string Caption
        {
            get
            {
                var m = CurrentItem as MailItem;
                string subject = m?.Subject;
                string kind = m == null ? "Message" : m.BodyFormat == OlBodyFormat.olFormatPlain ? "Message (Plain Text)" : m.BodyFormat == OlBodyFormat.olFormatRichText ? "Message (Rich Text)" : "Message (HTML)";
                return (string.IsNullOrEmpty(subject) ? "Untitled" : subject) + " - " + kind + (m != null && m.Sent ? " (Read-Only)" : string.Empty);
            }
        }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; } = 900;
        public int Height { get; set; } = 700;
        /// <summary>Brings the window to the front; its mail document becomes Word's active document.</summary>
        public void Activate()
        {
            app.activeWindow = this;
            WordEditor?.Activate();
            activate?.Invoke();
        }
        /// <summary>
        /// Modal is ignored and the window is never modal, unlike Outlook, which shows the
        /// inspector modally when Modal is true.
        /// </summary>
        public void Display(object Modal = null) => app.Inspectors.Show(this);
        public void Close(OlInspectorClose SaveMode)
        {
            if (CurrentItem is MailItem m) m.Close(SaveMode); else CloseWindow();
        }
        internal void CloseWindow()
        {
            if (!app.Inspectors.Items.Remove(this)) return;
            close?.Invoke();
            app.WindowClosed(this);
        }
    }
}
