namespace EvviMex.OfficeTools.Outlook {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.CSharp.RuntimeBinder;
    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Win32;
    using Word = Microsoft.Office.Interop.Word;
    
    
    public class OutlookBase {
        
        private const string propHiddenAttachment = "http://schemas.microsoft.com/mapi/proptag/0x7FFE000B";
        
        private const string propEmbededAttachmentType = "http://schemas.microsoft.com/mapi/proptag/0x37140003";
        
        private const string propAttachmentFlags = "http://schemas.microsoft.com/mapi/proptag/0x7FFD0003";
        
        private const string propAttachmentContentLocation = "http://schemas.microsoft.com/mapi/proptag/0x3713001E";
        
        private const string propAttachmentContentID = "http://schemas.microsoft.com/mapi/proptag/0x3712001E";
        
        private const string propAttachmentMethod = "http://schemas.microsoft.com/mapi/proptag/0x37050003";
        
        /// <summary>
        /// Gibt das Rechteck des Outlook-Fensters im Explorer-Zustand zurück
        /// </summary>
        /// <param name="oApp">Das Outlook Anwendung</param>
        /// <returns>Rechteck der Outlook Position</returns>
        public static Rectangle GetOutlookWindowRect(Microsoft.Office.Interop.Outlook.Application oApp) {
            int left = 0;
            int top = 0;
            int width = 1000;
            int height = 800;
            // The active window is tried as an explorer, then as an inspector. If neither applies,
            // the default 0,0,1000×800 is returned.
            Microsoft.Office.Interop.Outlook.Explorer wnd = oApp.ActiveWindow() as Microsoft.Office.Interop.Outlook.Explorer;
            if ((wnd != null)) {
                left = wnd.Left;
                top = wnd.Top;
                width = wnd.Width;
                height = wnd.Height;
            }
            else {
                Microsoft.Office.Interop.Outlook.Inspector inspector = oApp.ActiveWindow() as Microsoft.Office.Interop.Outlook.Inspector;
                if ((inspector != null)) {
                    left = inspector.Left;
                    top = inspector.Top;
                    width = inspector.Width;
                    height = inspector.Height;
                }
            }
            return new Rectangle(left, top, width, height);
        }
        
        /// <summary>
        /// Gibt eine Outlook Application Instanz zurück
        /// </summary>
        /// <returns>Eine Outlook Appliccation Instanz</returns>
        public static Microsoft.Office.Interop.Outlook.Application GetOutlookInstance() {
            return GetOutlookInstance(false);
        }
        
        /// <summary>
        /// Gibt eine Outlook-Application Instanz zurück.
        /// Ist Oultook gestartet, wird diese Instanz zurückgegeben.
        /// Ist Outlook nicht gestartet, wird eine neue Instanz gestartet
        /// und diese zurückgegeben.
        /// </summary>
        /// <param name="onlyRunningOutlook">Gibt an das lediglich eine vorhandene Outlook Instanz zurückgegeben wird.</param>
        /// <returns>Eine Outlook-Application Instanz</returns>
        public static Microsoft.Office.Interop.Outlook.Application GetOutlookInstance(bool onlyRunningOutlook) {
            // Attaches to a running instance first. GetActiveObject throws when none is
            // registered, and that exception selects the fallback.
            try {
                return ((Microsoft.Office.Interop.Outlook.Application)(Marshal.GetActiveObject("Outlook.Application")));
            }
            catch {
                if (onlyRunningOutlook) {
                    return null;
                }
                // A freshly created instance has no visible window, so the inbox is displayed to
                // give it one. Failure to display is ignored and the instance is still returned.
                Microsoft.Office.Interop.Outlook.Application tmp = new ApplicationClass();
                try {
                    tmp.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderInbox).Display();
                }
                catch {
                }
                return tmp;
            }
        }
        
        /// <summary>
        /// Erstellt immer eine neue Outlook Application Instanz
        /// </summary>
        /// <returns>Gibt eine neue Outlook Application Instanz zurueck</returns>
        public static Microsoft.Office.Interop.Outlook.Application CreateOutlookInstance() {
            return new ApplicationClass();
        }
        
        /// <summary>
        /// Bringt ein offenes Outlook-Fenster in den Vordergrund
        /// </summary>
        public static void ActivateOutlook() {
            // Only an already running instance is used, so this never starts the application. The
            // reference is released here because it was obtained inside this method.
            Microsoft.Office.Interop.Outlook.Application tmpApp = GetOutlookInstance(true);
            if ((tmpApp != null)) {
                if ((tmpApp.ActiveInspector() != null)) {
                    tmpApp.ActiveInspector().Activate();
                }
                // Only inspector windows are activated. With just an explorer open, nothing comes
                // to the front.
                Marshal.ReleaseComObject(tmpApp);
            }
            tmpApp = null;
        }
        
        /// <summary>
        /// Bringt ein offenes Outlook-Fenster in den Vordergrund
        /// </summary>
        /// <param name="oApp">Eine zu benutztende Application Instanz</param>
        public static void ActivateOutlook(Microsoft.Office.Interop.Outlook.Application oApp) {
            if ((oApp.ActiveInspector() != null)) {
                oApp.ActiveInspector().Activate();
            }
        }
        
        /// <summary>
        /// Erstellt eine neue Outlook Email in der UI 
        /// Attachment wird als ein String in der "attachments" Liste übergeben.
        /// Alle anderen Parameter werden als leere Strings ("") übegeben
        /// </summary>
        /// <param name="oApp">ist immer null, oder eine Outlook Application Instanz, wenn bereits vorhanden</param> 
        /// <param name="to">Empfänger</param>
        /// <param name="subject">Betreff</param>
        /// <param name="attachments">Attachment</param>
        /// <returns>Ein Outlook MailItem</returns>
        public static Microsoft.Office.Interop.Outlook.MailItem CreateMail(Microsoft.Office.Interop.Outlook.Application oApp = null, string to = "", string subject = "", string attachments = "") {
            List<string> tmpAttachments = new List<string>();
            // An empty string means no attachment. One path is wrapped as a one-element list, and
            // cc and bcc are passed as empty.
            if (!string.IsNullOrEmpty(attachments)) {
                tmpAttachments.Add(attachments);
            }
            return CreateMail(oApp, to, subject, tmpAttachments, "", "");
        }
        
        /// <summary>
        /// Erstellt eine neue Outlook Email in der UI.
        /// Alle Parameter werden als Strings ("") übegeben wenn diese leer sind.
        /// </summary>
        /// <param name="oApp">Ist immer null, oder eine Outlook Application Instanz, wenn bereits vorhanden</param> 
        /// <param name="to">Empfänger</param>
        /// <param name="subject">Betreff</param>
        /// <param name="attachments">Liste mit Strings für Attachment Pfad und Filename, wenn es kein Attachment gibt wird null übergeben</param>
        /// <param name="cc">CC Empfänger</param>
        /// <param name="bcc">BCC Empfänger</param>
        /// <returns>Ein Outlook MailItem</returns>
        public static Microsoft.Office.Interop.Outlook.MailItem CreateMail(Microsoft.Office.Interop.Outlook.Application oApp = null, string to = "", string subject = "", List<string> attachments = null, string cc = "", string bcc = "") {
            // Without a supplied instance one is attached or started. GetOutlookInstance(false)
            // creates one rather than returning null, so the message box is only reached if that
            // changes.
            if ((oApp == null)) {
                oApp = GetOutlookInstance();
                if ((oApp == null)) {
                    MessageBox.Show(Properties.Resources.msgNoOutlookInstance, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return null;
                }
            }
            try {
                // The item is created, filled and attachments are added before Display. An invalid
                // attachment path throws into the catch, the draft is never shown and null is
                // returned.
                Microsoft.Office.Interop.Outlook.MailItem ctMailItem = (oApp.CreateItem(OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem);
                ctMailItem.Subject = subject;
                ctMailItem.To = to;
                ctMailItem.CC = cc;
                ctMailItem.BCC = bcc;
                if ((attachments != null)) {
                    for (int i = 0; (i < attachments.Count); i++) {
                        ctMailItem.Attachments.Add(attachments[i], Type.Missing, Type.Missing, Type.Missing);
                    }
                }
                ctMailItem.Display(Type.Missing);
                return ctMailItem;
            }
            catch (System.Exception ex) {
                WinTools.DisplayErrorMsg(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Erstellt eine neue Outlook Email in der UI.
        /// </summary>
        /// <param name="oApp">ist immer null, oder eine Outlook Application Instanz, wenn bereits vorhanden</param>
        /// <param name="oftTemplatefile">Filename und Pfad zu der Template Datei (*.oft), kann auch null sein wenn keine Datei angegeben werden soll</param>
        /// <param name="attachments">Liste mit Strings für Attachment Pfad und Filename, wenn es kein Attachment gibt wird null übergeben</param>
        /// <returns>Ein Outlook MailItem</returns>
        public static Microsoft.Office.Interop.Outlook.MailItem CreateMailFromOFT(Microsoft.Office.Interop.Outlook.Application oApp = null, string oftTemplatefile = null, List<string> attachments = null) {
            if ((oApp == null)) {
                oApp = GetOutlookInstance();
                if ((oApp == null)) {
                    MessageBox.Show(Properties.Resources.msgNoOutlookInstance, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return null;
                }
            }
            try {
                Microsoft.Office.Interop.Outlook.MailItem ctMailItem = null;
                // An empty or null template name falls back to a blank mail item. A missing
                // template file stops with a message rather than throwing.
                if ((string.IsNullOrEmpty(oftTemplatefile) == false)) {
                    if ((DVFile.FileExistsEx(oftTemplatefile) == false)) {
                        // The resource text stores line breaks as the literal sequence \r\n, which
                        // is turned into real line breaks before formatting.
                        MessageBox.Show(string.Format(Properties.Resources.msgOFTNotFound.Replace("\\r\\n", "\r\n"), oftTemplatefile), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return null;
                    }
                    ctMailItem = (oApp.CreateItemFromTemplate(oftTemplatefile, Type.Missing) as Microsoft.Office.Interop.Outlook.MailItem);
                }
                else {
                    ctMailItem = (oApp.CreateItem(OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem);
                }
                if ((attachments != null)) {
                    for (int i = 0; (i < attachments.Count); i++) {
                        ctMailItem.Attachments.Add(attachments[i], Type.Missing, Type.Missing, Type.Missing);
                    }
                }
                ctMailItem.Display(Type.Missing);
                return ctMailItem;
            }
            catch (System.Exception ex) {
                WinTools.DisplayErrorMsg(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Erstellt eine neue Outlook Email in der UI
        /// </summary>
        /// <param name="oApp">ist immer null, oder eine Outlook Application Instanz, wenn bereits vorhanden</param>
        /// <param name="TO">Empfänger</param>
        /// <param name="CC">CC Empfänger</param>
        /// <param name="BCC">BCC Empfänger</param>
        /// <param name="subject">Betreff</param>
        /// <param name="text">Mail Text, muss im Format von Plain, HTML oder RTF sein, je nach "htmlBody" Parameter.</param>
        /// <param name="htmlBody">Gibt an, ob als E-Mail als Plain Text oder aus HTML Erstellt wird</param>
        /// <param name="attachments">Liste der Attachment mit Speicherpfad und Dateinamen</param>
        /// <param name="inlineImages">Liste der Inline Images wenn der Haupt-Body als HTML Code formatiert ist </param>
        /// <param name="sentOnBehalfOf">SendOnBehalfOf für die Mail</param>
        /// <param name="checkFiles">Wenn aktiv, werden die Liste der Attachment bzw. das Images nur übernommen wenn diese vorhanden sind </param>
        /// <returns>Das MailItem Objekt</returns>
        public static Microsoft.Office.Interop.Outlook.MailItem CreateMailEx(Microsoft.Office.Interop.Outlook.Application oApp = null, string TO = "", string CC = "", string BCC = "", string subject = "", string text = "", bool htmlBody = false, List<string> attachments = null, List<string> inlineImages = null, string sentOnBehalfOf = "", bool checkFiles = false) {
            if ((oApp == null)) {
                oApp = GetOutlookInstance();
                if ((oApp == null)) {
                    MessageBox.Show(Properties.Resources.msgNoOutlookInstance, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return null;
                }
            }
            try {
                Microsoft.Office.Interop.Outlook.MailItem ctMailItem = (oApp.CreateItem(OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem);
                ctMailItem.Subject = subject;
                ctMailItem.To = TO;
                ctMailItem.CC = CC;
                ctMailItem.BCC = BCC;
                // With checkFiles, missing files are skipped silently. Without it, the first
                // missing file throws and the whole call returns null.
                if ((attachments != null)) {
                    if ((checkFiles == true)) {
                        for (int i = 0; (i < attachments.Count); i++) {
                            if ((DVFile.FileExists(attachments[i], true) == true)) {
                                ctMailItem.Attachments.Add(attachments[i], Type.Missing, Type.Missing, Type.Missing);
                            }
                        }
                    }
                    else {
                        for (int i = 0; (i < attachments.Count); i++) {
                            ctMailItem.Attachments.Add(attachments[i], Type.Missing, Type.Missing, Type.Missing);
                        }
                    }
                }
                // The body format is set before the body. In the HTML path, inline images are
                // attached only after HTMLBody is assigned.
                if (htmlBody) {
                    ctMailItem.BodyFormat = OlBodyFormat.olFormatHTML;
                    ctMailItem.HTMLBody = text;
                    if ((inlineImages != null)) {
                        if ((checkFiles == true)) {
                            for (int i = 0; (i < inlineImages.Count); i++) {
                                if ((DVFile.FileExists(inlineImages[i], true) == true)) {
                                    // The extension without its dot becomes the MIME subtype. For
                                    // example, "logo.png" gives "image/png". A file without
                                    // extension makes Substring(1) throw.
                                    string ext = Path.GetExtension(inlineImages[i]);
                                    Microsoft.Office.Interop.Outlook.Attachment ctAttachment = ctMailItem.Attachments.Add(inlineImages[i], Type.Missing, Type.Missing, Type.Missing);
                                    ctAttachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x370E001F", ("image/" 
                                                    + (ext.Substring(1) + "")));
                                    // The content ID is "image" plus the list index plus the
                                    // extension, for example "image0.png" for the first entry. The
                                    // HTML must reference cid:image0.png and so on by list
                                    // position. Skipped files leave gaps in the numbering.
                                    ctAttachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x3712001F", ("image" 
                                                    + (i.ToString()
                                                        + (ext + ""))));
                                    // This named property is set to true on every inline image
                                    // attachment.
                                    ctAttachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B", true);
                                }
                            }
                        }
                        else {
                            for (int i = 0; (i < inlineImages.Count); i++) {
                                string ext = Path.GetExtension(inlineImages[i]);
                                Microsoft.Office.Interop.Outlook.Attachment ctAttachment = ctMailItem.Attachments.Add(inlineImages[i], Type.Missing, Type.Missing, Type.Missing);
                                ctAttachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x370E001F", ("image/" 
                                                + (ext.Substring(1) + "")));
                                ctAttachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x3712001F", ("image" 
                                                + (i.ToString()
                                                    + (ext + ""))));
                                ctAttachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/id/{00062008-0000-0000-C000-000000000046}/8514000B", true);
                            }
                        }
                    }
                }
                else {
                    ctMailItem.BodyFormat = OlBodyFormat.olFormatPlain;
                    ctMailItem.Body = text;
                }
                if (string.IsNullOrEmpty(sentOnBehalfOf) == false) {
                    ctMailItem.SentOnBehalfOfName = sentOnBehalfOf;
                }
                // Unlike the other CreateMail variants, this one does not display the item. The
                // caller must show or send it.
                return ctMailItem;
            }
            catch (System.Exception ex) {
                WinTools.DisplayErrorMsg(ex);
                return null;
            }
        }
        
        /// <summary>
        /// Gibt den Installation-Pfad
        /// </summary>
        /// <param name="version">Versions Nummer</param>
        /// <returns>Pfad in der Registry</returns>
        public static string GetInstallRoot(string version) {
            // The 64-bit registry path is tried first and the Wow6432Node path second. An empty
            // result means neither contains InstallRoot.
            string OutlookPath = DVRegistry.ReadStringValue(("HKLM\\Software\\Microsoft\\Office\\" 
                            + (version + "\\Outlook")), "InstallRoot", string.Empty).Trim();
            if (string.IsNullOrEmpty(OutlookPath)) {
                OutlookPath = DVRegistry.ReadStringValue(("HKLM\\Software\\Wow6432Node\\Microsoft\\Office\\" 
                                + (version + "\\Outlook")), "InstallRoot", string.Empty).Trim();
            }
            return OutlookPath;
        }
        
        /// <summary>
        /// Gibt den Default Profilenamen zurueck
        /// </summary>
        /// <param name="app">Eine Outlook Application</param>
        /// <returns>Den Profil Name</returns>
        public static string GetDefaultProfileName(Microsoft.Office.Interop.Outlook.Application app) {
            return app.DefaultProfileName;
        }
        
        /// <summary>
        /// Sucht im ausgewählten Outlook-Profil in der Registry nach den Signaturen 
        /// (Responce- und NewMail) zu einem Outlook-Account.
        /// </summary>
        /// <param name="app">Eine Outlook Instanz</param>
        /// <param name="AccountName">Der Account Name</param> 
        /// <param name="NewSignature">Rückgabe Parameter für NewSignature</param>
        /// <param name="ReplySignature">Rückgabe Parameter für ReplySignature</param>
        /// <returns>TrueFalse ob die Daten ermittelt werden konnten</returns>
        public static bool GetSignatureInfoForAccountFromRegistry(Microsoft.Office.Interop.Outlook.Application app, string AccountName, out string NewSignature, out string ReplySignature) {
            string strKey;
            string tmpAccName;
            string DefaultProfileName = GetDefaultProfileName(app);
            // Versions above 14 read the profile under the Office version key. For example,
            // "16.0.x" gives 16 and the path "...\Office\16.0\Outlook\Profiles\<profile>\...".
            // Version 14 and below use the Windows Messaging Subsystem path.
            int OVersion = DVConvert.ToInt(DVConvert.OfficeVersionToDouble(app.Version));
            if ((OVersion > 14)) {
                strKey = ("HKEY_CURRENT_USER\\SOFTWARE\\Microsoft\\Office\\" 
                            + (OVersion.ToString() + (".0\\Outlook\\Profiles\\" 
                            + (DefaultProfileName + "\\9375CFF0413111d3B88A00104B2A6676"))));
            }
            else {
                strKey = ("HKCU\\Software\\Microsoft\\Windows NT\\CurrentVersion\\Windows Messaging Subsystem\\Profiles\\" 
                            + (DefaultProfileName + "\\9375CFF0413111d3B88A00104B2A6676"));
            }
            // The out values are set to empty before the search, so a false result still leaves
            // them defined.
            NewSignature = string.Empty;
            ReplySignature = string.Empty;
            string[] lSubK = DVRegistry.GetSubKeys(strKey);
            for (int i = lSubK.GetLowerBound(0); (i <= lSubK.GetUpperBound(0)); i++) {
                string subKey = (strKey + ("\\" + lSubK[i]));
                // Values stored as binary are decoded as a string and trimmed of trailing NULs
                // with Trim0R, while string-typed values are read directly. Both forms occur, so
                // each value is checked for its kind.
                if ((DVRegistry.KeyType(subKey, "Account Name") == RegistryValueKind.Binary)) {
                    tmpAccName = StringTools.Trim0R(DVRegistry.ReadBinaryString(subKey, "Account Name", string.Empty));
                }
                else {
                    tmpAccName = DVRegistry.ReadStringValue(subKey, "Account Name", string.Empty);
                }
                // Only the first subkey whose account name matches exactly (case-sensitive) is
                // used.
                if ((tmpAccName == AccountName)) {
                    if ((DVRegistry.KeyType(subKey, "New Signature") == RegistryValueKind.Binary)) {
                        NewSignature = StringTools.Trim0R(DVRegistry.ReadBinaryString(subKey, "New Signature", string.Empty));
                    }
                    else {
                        NewSignature = DVRegistry.ReadStringValue(subKey, "New Signature", string.Empty);
                    }
                    // The literal "(ohne)" is compared case-insensitively and mapped to empty. Any
                    // other placeholder text would be returned as a signature name.
                    if ((NewSignature.Equals("(ohne)", StringComparison.CurrentCultureIgnoreCase) == true)) {
                        NewSignature = string.Empty;
                    }
                    if ((DVRegistry.KeyType(subKey, "Reply-Forward Signature") == RegistryValueKind.Binary)) {
                        ReplySignature = StringTools.Trim0R(DVRegistry.ReadBinaryString(subKey, "Reply-Forward Signature", string.Empty));
                    }
                    else {
                        ReplySignature = DVRegistry.ReadStringValue(subKey, "Reply-Forward Signature", string.Empty);
                    }
                    if ((ReplySignature.Equals("(ohne)", StringComparison.CurrentCultureIgnoreCase) == true)) {
                        ReplySignature = string.Empty;
                    }
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Gibt den im Outlook in der Profil- und Account-Einstellung vorhandenen Account zurück
        /// </summary>
        /// <param name="app">Outlook Application Instanz</param>
        /// <returns>Der entsprechende Accountname, muss man noch in der Registry nach den Signaturen suchen</returns>
        public static string GetDefaultAccountName(Microsoft.Office.Interop.Outlook.Application app) {
            Microsoft.Office.Interop.Outlook.Accounts iAccs = app.Session.Accounts;
            int anzAccounts = iAccs.Count;
            string accDefaultStoreID = string.Empty;
            string dispName;
            string defaultStoreID = string.Empty;
            // An account matches when its delivery store is the session's default store. Failures
            // while reading either ID are swallowed and leave empty strings, which the test below
            // rejects.
            for (int i = 1; (i <= anzAccounts); i++) {
                accDefaultStoreID = string.Empty;
                defaultStoreID = string.Empty;
                Microsoft.Office.Interop.Outlook.Account oAcc = iAccs[i];
                dispName = oAcc.DisplayName;
                try {
                    accDefaultStoreID = oAcc.DeliveryStore.StoreID;
                    defaultStoreID = app.Session.DefaultStore.StoreID;
                }
                catch {
                }
                if (((accDefaultStoreID != string.Empty) 
                            && (accDefaultStoreID == defaultStoreID))) {
                    return dispName;
                }
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Gibt das Rechteck des Outlook-Fensters im Explorer- oder Mail-Schreib-Zustand zurück
        /// </summary>
        /// <param name="app">Eine Outlook Instanz</param>
        /// <param name="fromMailWindow">True man will die Abmessungen des aktiven Fensters</param>
        /// <returns>Ein Rechteck mit den gewünschten Abmessungen zurück</returns>
        public static Rectangle GetApplicationWindowRectangle(Microsoft.Office.Interop.Outlook.Application app, bool fromMailWindow) {
            Rectangle r = new Rectangle(0, 0, 0, 0);
            if (fromMailWindow) {
                // The type name decides which window's geometry is read. For an explorer it must
                // be exactly "Explorer", and any other window type yields an empty rectangle.
                switch (Microsoft.VisualBasic.Information.TypeName(app.ActiveWindow())) {
                    case "Explorer":
                        r = new Rectangle(app.ActiveExplorer().Left, app.ActiveExplorer().Top, app.ActiveExplorer().Width, app.ActiveExplorer().Height);
                        return r;
                    case "Inspector":
                    case "InspectorClass":
                        r = new Rectangle(app.ActiveInspector().Left, app.ActiveInspector().Top, app.ActiveInspector().Width, app.ActiveInspector().Height);
                        return r;
                    default:
                        return r;
                }
            }
            // Without fromMailWindow the active explorer is always used. This needs an explorer to
            // exist even when an inspector has focus.
            r = new Rectangle(app.ActiveExplorer().Left, app.ActiveExplorer().Top, app.ActiveExplorer().Width, app.ActiveExplorer().Height);
            return r;
        }
        
        /// <summary>
        /// Gibt das Mail zurück von dem man den Inspector bzw. Explorer aktiv hat
        /// </summary>
        /// <param name="app">Eine Outlook Instanz</param>
        /// <returns>Das Mail-Objekt (MailItem)</returns>
        public static Microsoft.Office.Interop.Outlook.MailItem GetActiveMail(Microsoft.Office.Interop.Outlook.Application app) {
            // In an explorer only a single selection counts. Zero or several selected items return
            // null, as does an item that is not of the requested type.
            switch (Microsoft.VisualBasic.Information.TypeName(app.ActiveWindow())) {
                case "Explorer":
                case "ExplorerClass":
                    // The case is Explorer/ExplorerClass. The break leads to the Selection[1] read
                    // below, which is 1-based.
                    if ((app.ActiveExplorer().Selection.Count != 1)) {
                        return null;
                    }
                    break;
                case "Inspector":
                case "InspectorClass":
                    return (app.ActiveInspector().CurrentItem as Microsoft.Office.Interop.Outlook.MailItem);
                default:
                    return null;
            }
            return (app.ActiveExplorer().Selection[1] as Microsoft.Office.Interop.Outlook.MailItem);
        }
        
        /// <summary>
        /// Gibt das ReportItem zurück von dem man den Inspector bzw. Explorer aktiv hat
        /// </summary>
        /// <param name="app">Eine Outlook Instanz</param>
        /// <returns>Das ReportItem-Objekt (ReportItem)</returns>
        public static Microsoft.Office.Interop.Outlook.ReportItem GetActiveReportItem(Microsoft.Office.Interop.Outlook.Application app) {
            switch (Microsoft.VisualBasic.Information.TypeName(app.ActiveWindow())) {
                case "Explorer":
                case "ExplorerClass":
                    if ((app.ActiveExplorer().Selection.Count != 1)) {
                        return null;
                    }
                    break;
                case "Inspector":
                case "InspectorClass":
                    return (app.ActiveInspector().CurrentItem as Microsoft.Office.Interop.Outlook.ReportItem);
                default:
                    return null;
            }
            return (app.ActiveExplorer().Selection[1] as Microsoft.Office.Interop.Outlook.ReportItem);
        }
        
        /// <summary>
        /// Gibt das Word Window von dem man den Inspector bzw. Explorer aktiv hat
        /// </summary>
        /// <param name="app">Eine Outlook Instanz</param>
        /// <returns>Das Word-Document</returns>
        public static Word.Document GetActiveMailAsWordDocument(Microsoft.Office.Interop.Outlook.Application app) {
            Microsoft.Office.Interop.Outlook.MailItem mail = null;
            Word.Document wDoc = null;
            // The explorer branch matches only "Explorer", not "ExplorerClass", unlike
            // GetActiveMail. Any other name returns null.
            switch (Microsoft.VisualBasic.Information.TypeName(app.ActiveWindow())) {
                case "Explorer":
                    if ((app.ActiveExplorer().Selection.Count != 1)) {
                        return null;
                    }
                    mail = (app.ActiveExplorer().Selection[1] as Microsoft.Office.Interop.Outlook.MailItem);
                    if ((mail == null)) {
                        return null;
                    }
                    // The Word editor is taken from the item's inspector, so this works for a
                    // selected item that is not open.
                    return (mail.GetInspector.WordEditor as Word.Document);
                case "Inspector":
                case "InspectorClass":
                    mail = (app.ActiveInspector().CurrentItem as Microsoft.Office.Interop.Outlook.MailItem);
                    if ((mail != null)) {
                        return (mail.GetInspector.WordEditor as Word.Document);
                    }
                    return null;
                default:
                    return wDoc;
            }
        }
        
        /// <summary>
        /// Gibt true zurück wenn die aktive Mail schreibgeschützt ist
        /// </summary>
        /// <param name="app">Outlook Application Instanz</param>
        /// <returns>True oder False</returns>
        public static bool IsActiveMailReadOnly(Microsoft.Office.Interop.Outlook.Application app) {
            string tmpName = Microsoft.VisualBasic.Information.TypeName(app.ActiveWindow());
            if (((tmpName == "Inspector") 
                        || (tmpName == "InspectorClass"))) {
                if ((app.ActiveInspector().CurrentItem is Microsoft.Office.Interop.Outlook.MailItem == false)) {
                    return false;
                }
                // Read-only is recognised only by the German caption suffix. Other UI languages
                // always yield false.
                if (app.ActiveInspector().Caption.EndsWith("(Schreibgeschützt)")) {
                    return true;
                }
                return false;
            }
            return false;
        }
        
        /// <summary>
        /// Ist man in der Outlook Explorer-Ansicht giebt man dieses aktiveMeeting zurück, bzw
        /// im Outlook InspectorScreen.
        /// Wenn weder Explorer noch Inspector als Aktives Fenster angezeigt werden, oder
        /// kein Meeting-Item vorhanden ist, wird null zurückgegeben
        /// </summary>
        /// <param name="app">Outlook Application Instanz</param>
        /// <returns>MeetingItem wenn vorhanden sonst Null</returns>
        public static Microsoft.Office.Interop.Outlook.MeetingItem GetActiveMeetingItem(Microsoft.Office.Interop.Outlook.Application app) {
            switch (Microsoft.VisualBasic.Information.TypeName(app.ActiveWindow())) {
                case "Explorer":
                    if ((app.ActiveExplorer().Selection.Count != 1)) {
                        return null;
                    }
                    break;
                case "Inspector":
                case "InspectorClass":
                    return (app.ActiveInspector().CurrentItem as Microsoft.Office.Interop.Outlook.MeetingItem);
                default:
                    return null;
            }
            return (app.ActiveExplorer().Selection[1] as Microsoft.Office.Interop.Outlook.MeetingItem);
        }
        
        /// <summary>
        /// Gibt den Header des Mails eines Mail Objectes zurück
        /// </summary>
        /// <param name="myMail">Das E-Mail Objekt</param>
        /// <returns>Der Header des E-Mail</returns>
        public static string GetInternetHeaderFromMail(Microsoft.Office.Interop.Outlook.MailItem myMail) {
            if ((myMail == null)) {
                return string.Empty;
            }
            // Any failure reading the header property, such as for an item that has none, returns
            // an empty string instead of throwing.
            string tagItemKey = "http://schemas.microsoft.com/mapi/proptag/0x007D001E";
            string tagValue;
            tagValue = string.Empty;
            try {
                tagValue = ((string)(myMail.PropertyAccessor.GetProperty(tagItemKey)));
            }
            catch {
            }
            return tagValue;
        }
        
        /// <summary>
        /// Setzt im Header des EMail ein Property mit Wert
        /// </summary>
        /// <param name="myMail">Das E-Mail Objekt</param>
        /// <param name="key">Der Header Key für die Property</param>
        /// <param name="value">Der Wert des Properties</param>
        public static void SetMailHeaderProperty(Microsoft.Office.Interop.Outlook.MailItem myMail, string key, string value) {
            if ((myMail == null)) {
                return;
            }
            // The key is appended to a named-property namespace. It is written as a named property
            // on the item, not as a raw header line.
            string tagItemKey = ("http://schemas.microsoft.com/mapi/string/{00020386-0000-0000-C000-000000000046}/" 
                        + key);
            myMail.PropertyAccessor.SetProperty(tagItemKey, value);
        }
        
        /// <summary>
        /// Gibt den Text des aktiven Outlook-Mail-Items als Textdatei aus
        /// </summary>
        /// <param name="app">Eine Outlook Instanz</param>
        /// <returns>Den Filenamen</returns>
        public static string SaveMailContentToFile(Microsoft.Office.Interop.Outlook.Application app) {
            string tempFilename = string.Empty;
            Microsoft.Office.Interop.Outlook.MailItem mmItem = GetActiveMail(app);
            if ((mmItem == null)) {
                return string.Empty;
            }
            SaveFileDialog saveFileDialog3 = new SaveFileDialog();
            saveFileDialog3.CheckPathExists = true;
            saveFileDialog3.OverwritePrompt = true;
            saveFileDialog3.Title = ("Mailtext speichern. [" 
                        + (mmItem.Subject + "]"));
            // The filter follows the body format. Other formats leave no filter, and the later
            // write does nothing, yet the chosen name is still returned.
            switch (mmItem.BodyFormat) {
                case Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatPlain:
                    saveFileDialog3.Filter = "Text-File|*.txt";
                    break;
                case Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML:
                    saveFileDialog3.Filter = "HTML-File|*.html";
                    break;
                case Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatRichText:
                    saveFileDialog3.Filter = "RTF-File|*.rtf";
                    break;
            }
            saveFileDialog3.FilterIndex = 0;
            if ((saveFileDialog3.ShowDialog() != DialogResult.OK)) {
                return string.Empty;
            }
            tempFilename = saveFileDialog3.FileName;
            try {
                switch (mmItem.BodyFormat) {
                    case Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatPlain:
                        File.WriteAllText(tempFilename, mmItem.Body, Encoding.UTF8);
                        break;
                    case Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML:
                        File.WriteAllText(tempFilename, mmItem.HTMLBody, Encoding.UTF8);
                        break;
                    case Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatRichText:
                        // RTFBody is written as raw bytes. A body not returned as a byte array
                        // reaches WriteAllBytes as null, and the exception is shown in the message
                        // box.
                        File.WriteAllBytes(tempFilename, (mmItem.RTFBody as byte[]));
                        break;
                }
            }
            catch (System.Exception ex) {
                MessageBox.Show(("Fehler beim Speichern des Mailtexts.\r\n\r\n" 
                                + ex.Message));
                return string.Empty;
            }
            return tempFilename;
        }
        
        /// <summary>
        /// Diese Funktion zeigt alle in dem Mail enthaltenden versteckten Anhänge an.
        /// Die versteckten Files werden in einer Liste zurückgegeben damit man feststellen kann
        /// welche effektiv versteckt waren.
        /// </summary>
        /// <param name="myMail">Das MailItem Objekt</param>
        /// <param name="myHiddenFiles">Eine Liste in die es die entsprechenden Filenamen zustitel kommt</param>
        /// <returns>Die Anzahl geänderter Attachments, negativ die Anzahl Fehler</returns>
        public static int UnHideAllAttachments(Microsoft.Office.Interop.Outlook.MailItem myMail, List<string> myHiddenFiles) {
            // Returns 0 for a null mail. The caller's list is cleared first, so after any call it
            // holds only the names found this time.
            if ((myMail == null)) {
                return 0;
            }
            Microsoft.Office.Interop.Outlook.Attachment ctAttachment = null;
            int cnt = myMail.Attachments.Count;
            int errCnt = 0;
            myHiddenFiles.Clear();
            // The loop runs from last to first because each hidden attachment is deleted and
            // re-added at the end. Counting down keeps the lower indices that are still unvisited
            // stable.
            for (int i = cnt; (i >= 1); i--) {
                ctAttachment = myMail.Attachments[i];
                if (IsAttachmentHidden(ctAttachment)) {
                    string strName;
                    string strFileName;
                    // The attachment is written to the local application-data folder under its own
                    // file name. Two hidden attachments with the same name reuse one path in turn.
                    strName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    strFileName = ctAttachment.FileName;
                    // The name is recorded before the save/re-add attempt, so it is listed even if
                    // that attempt fails.
                    myHiddenFiles.Add(strFileName);
                    strFileName = Path.Combine(strName, strFileName);
                    try {
                        // Order matters here. The file is saved before Delete and re-added before
                        // the temp file is removed. If Add fails, the original attachment is
                        // already gone and the temp file stays behind.
                        ctAttachment.SaveAsFile(strFileName);
                        ctAttachment.Delete();
                        myMail.Attachments.Add(strFileName, Type.Missing, Type.Missing, Type.Missing);
                        File.Delete(strFileName);
                    }
                    catch (System.Exception ex) {
                        errCnt++;
                        WinTools.DisplayErrorMsg(ex, "Fehler aufgetreten beim einblenden eines vesteckten Attachments.");
                    }
                }
            }
            ctAttachment = null;
            // Any failure turns the result negative. For example, 3 hidden and 1 failure returns
            // -1, not 2, so the caller cannot read the success count from a partial failure.
            if ((errCnt > 0)) {
                return (errCnt * -1);
            }
            return myHiddenFiles.Count;
        }
        
        /// <summary>
        /// Gibt den Standard-Posteingang des aktuellen Benutzers zurück
        /// </summary>
        /// <param name="app">Eine Outlook Instanz</param>
        /// <returns>Outlook.Folder</returns>
        public static Microsoft.Office.Interop.Outlook.Folder GetInboxFolderFromUser(Microsoft.Office.Interop.Outlook.Application app) {
            return (app.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderInbox) as Microsoft.Office.Interop.Outlook.Folder);
        }
        
        /// <summary>
        /// Fügt den Empfängern einen Weitere hinzu
        /// </summary>
        /// <param name="myMail">Das aktuelle Mail</param>
        /// <param name="ToCcBcc">Typ: To, CC oder BCC</param>
        /// <param name="mailaddress">Die Mail-Adresse</param>
        public static void AddReceiver(Microsoft.Office.Interop.Outlook.MailItem myMail, string ToCcBcc, string mailaddress) {
            // The address is lowercased and trimmed, and one trailing ';' is dropped, for the
            // duplicate check only. The original text is what gets written.
            string tmpS = mailaddress.ToLower().Trim();
            if ((StringTools.Right(tmpS, 1) == ";")) {
                tmpS = StringTools.CutLR(tmpS, 0, 1).Trim();
            }
            ToCcBcc = ToCcBcc.ToLower();
            string tmpTo = StringTools.NullStringToString(myMail.To).ToLower().Trim();
            if (tmpTo.Contains(tmpS)) {
                return;
            }
            string tmpCc = StringTools.NullStringToString(myMail.CC).ToLower().Trim();
            if (tmpCc.Contains(tmpS)) {
                return;
            }
            string tmpBcc = StringTools.NullStringToString(myMail.BCC).ToLower().Trim();
            if (tmpBcc.Contains(tmpS)) {
                return;
            }
            // The type is matched lowercased, so "To" and "TO" both work. Any other value adds
            // nothing.
            switch (ToCcBcc) {
                case "to":
                    // A separator is inserted only when the field is non-empty and does not
                    // already end with ';'. Otherwise the address is appended as it is, so an
                    // empty field gets the address alone.
                    if (((tmpTo.Length > 0) 
                                && (StringTools.Right(tmpTo, 1) != ";"))) {
                        myMail.To = (myMail.To + (";" + mailaddress));
                    }
                    else {
                        myMail.To = (myMail.To + mailaddress);
                    }
                    break;
                case "cc":
                    if (((tmpCc.Length > 0) 
                                && (StringTools.Right(tmpCc, 1) != ";"))) {
                        myMail.CC = (myMail.CC + (";" + mailaddress));
                    }
                    else {
                        myMail.CC = (myMail.CC + mailaddress);
                    }
                    break;
                case "bcc":
                    if (((tmpBcc.Length > 0) 
                                && (StringTools.Right(tmpBcc, 1) != ";"))) {
                        myMail.BCC = (myMail.BCC + (";" + mailaddress));
                    }
                    else {
                        myMail.BCC = (myMail.BCC + mailaddress);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Gibt die Mailbox-Statistik zurück. Von Outlook-Benutzern wird versucht diese Information für des
        /// aktuelle Outlook-Profil auszulesen. Ist ein Outlook-Profil für die LocalServer-Version angelegt,
        /// wird versucht für das Primary-Mailbox Profil die Daten auszulesen.
        /// </summary>
        /// <param name="OApp">Eine Outlook Instanz</param>
        /// <param name="myMailBox">Die entsprechende Mailbox</param>
        /// <returns>Instanz von MailboxStatisticInfo</returns>
        public static MailboxStatisticInfo GetMailBoxStatistic(Microsoft.Office.Interop.Outlook.Application OApp, Microsoft.Office.Interop.Outlook.MAPIFolder myMailBox) {
            if ((myMailBox == null)) {
                return null;
            }
            MailboxStatisticInfo ret = new MailboxStatisticInfo();
            Microsoft.Office.Interop.Outlook.Store oMailBoxStore = myMailBox.Store;
            // Only public-folder and primary Exchange stores are read. Other stores return an info
            // object with its default values, not null.
            if (((oMailBoxStore.ExchangeStoreType == Microsoft.Office.Interop.Outlook.OlExchangeStoreType.olExchangePublicFolder) 
                        || (oMailBoxStore.ExchangeStoreType == Microsoft.Office.Interop.Outlook.OlExchangeStoreType.olPrimaryExchangeMailbox))) {
                Microsoft.Office.Interop.Outlook.PropertyAccessor boxProperty = oMailBoxStore.PropertyAccessor;
                // Both quota values are divided by 1024 once, but the size is divided twice, so
                // the three source properties come in different units. For example, 2048000 / 1024
                // = 2000 for a quota, and 2097152 / 1024 / 1024 = 2 for a size.
                ret.QuotaWarning_MB = (Convert.ToDouble(boxProperty.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x341A0003")) 
                            / 1024);
                ret.Quota_MB = (Convert.ToDouble(boxProperty.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x341C0003")) 
                            / 1024);
                ret.Size_MB = ((Convert.ToDouble(boxProperty.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E080014")) 
                            / 1024) 
                            / 1024);
            }
            return ret;
        }
        
        /// <summary>
        /// Setzt die Email-Adresse im Header sofern das Email nicht mit dem Default-Profil versendet wird.
        /// </summary>
        /// <param name="myMail">Das Mail</param>
        /// <param name="smtpMailSender">z.B. "user(at)domain.de"</param>
        /// <returns>True wenn das Konto gefunden wurde</returns>
        public static bool SetSendingAccountForMail(Microsoft.Office.Interop.Outlook.MailItem myMail, string smtpMailSender) {
            for (int i = 1; (i 
                        <= myMail.Session.Accounts.Count); i++) {
                // The first account with a case-insensitive SMTP match is used. It returns false
                // and leaves SendUsingAccount unchanged when none matches.
                if (myMail.Session.Accounts[i].SmtpAddress.Equals(smtpMailSender, StringComparison.CurrentCultureIgnoreCase)) {
                    myMail.SendUsingAccount = myMail.Session.Accounts[i];
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Setzt die Email-Adresse im "Sent on Behalf of" welche verwendet wird wenn die Mailbox
        /// einem anderen Domain-Benutzer gehört.
        /// </summary>
        public static void SetSentOnBehalfOfName(Microsoft.Office.Interop.Outlook.MailItem myMail, string smtpMailSender) {
            myMail.SentOnBehalfOfName = smtpMailSender;
        }
        
        /// <summary>
        /// Gibt ausgewählte properties von einem ReportItem (Mail) zurück
        /// </summary>
        /// <param name="myMail">Das Mail-ReportItem</param>
        /// <returns>Eine VariableCollection mit entsprechenden Properties</returns>
        public static EvviMex.Collections.IVariableCollection GetInfosFromReportItem(Microsoft.Office.Interop.Outlook.ReportItem myMail) {
            // Each property is read in its own try block, so a missing one only leaves out its
            // key. For a null item the empty collection is returned.
            EvviMex.Collections.VariableCollection col = new EvviMex.Collections.VariableCollection(false, 10);
            if ((myMail == null)) {
                return col;
            }
            try {
                System.DateTime dt = ((System.DateTime)(myMail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x00390040")));
                col.Add("TX_DateTime_UTC", dt);
                col.Add("TX_DateTime_Local", dt.ToLocalTime());
            }
            catch {
            }
            try {
                string val = ((string)(myMail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C1A001E")));
                // The first sender-name property is preferred. The second is read only when the
                // first is empty.
                if (string.IsNullOrEmpty(val)) {
                    val = ((string)(myMail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0042001E")));
                }
                if ((string.IsNullOrEmpty(val) == false)) {
                    col.Add("SenderDisplayName", val);
                }
            }
            catch {
            }
            try {
                string val = ((string)(myMail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x0C1F001E")));
                if ((string.IsNullOrEmpty(val) == false)) {
                    col.Add("SenderEmailAddress", val);
                }
            }
            catch {
            }
            return col;
        }
        
        /// <summary>
        /// Prüft ob ein Attachment vesteckt wurde
        /// </summary>
        /// <param name="attachment">Das Attachment</param>
        /// <returns>True falls versteckt</returns>
        public static bool IsAttachmentHidden(Microsoft.Office.Interop.Outlook.Attachment attachment) {
            // Only attachments stored by value can be hidden. Linked, by-reference and
            // embedded-item attachments always report false.
            if ((attachment.Type != Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue)) {
                return false;
            }
            dynamic propitems;
            // Both properties are fetched in one call. Index 0 is the hidden flag and index 1 is
            // the attachment flags, in the order of the array.
            propitems = attachment.PropertyAccessor.GetProperties(new string[] {
                        propHiddenAttachment,
                        propAttachmentFlags});
            if ((propitems == null)) {
                return false;
            }
            // The hidden flag counts only when it came back as a real bool, because a missing
            // property is returned as an error value of another type. It is also ignored when the
            // flags value is 0 or 8, so those attachments stay visible even when marked hidden.
            if ((propitems[0].GetType() == typeof(bool))) {
                if (((DVConvert.ToInt(propitems[1]) != 0) 
                            && (DVConvert.ToInt(propitems[1]) != 8))) {
                    return ((bool)(propitems[0]));
                }
                return false;
            }
            return false;
        }
        
        /// <summary>
        /// Prüft ob ein Attachment eingebettet ist
        /// </summary>
        /// <param name="attachment">Das Attachment</param>
        /// <returns>True oder False</returns>
        public static bool IsEmbeddedAttachment(Microsoft.Office.Interop.Outlook.Attachment attachment) {
            // Anything not stored by value is treated as embedded without reading properties.
            if ((attachment.Type != Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue)) {
                return true;
            }
            dynamic propitems;
            // The result indexes follow this array: 0 content ID, 1 content location, 2 embedded
            // type, 3 flags, 4 method. Index 3 is fetched but not evaluated below.
            propitems = attachment.PropertyAccessor.GetProperties(new string[] {
                        propAttachmentContentID,
                        propAttachmentContentLocation,
                        propEmbededAttachmentType,
                        propAttachmentFlags,
                        propAttachmentMethod});
            if ((propitems == null)) {
                return false;
            }
            string propAttCntLo = string.Empty;
            string propAttCntID = string.Empty;
            int propEmbedAttCntTyp = -1;
            int propAttCntMtho = 0;
            // Each value is used only when its runtime type matches. Missing properties come back
            // as error objects and leave the defaults: empty strings, type -1, method 0.
            if ((propitems[0].GetType() == typeof(string))) {
                propAttCntID = StringTools.NullStringToString(propitems[0]);
            }
            if ((propitems[1].GetType() == typeof(string))) {
                propAttCntLo = StringTools.NullStringToString(propitems[1]);
            }
            if ((propitems[2].GetType() == typeof(int))) {
                propEmbedAttCntTyp = ((int)(propitems[2]));
            }
            if ((propitems[4].GetType() == typeof(int))) {
                propAttCntMtho = ((int)(propitems[4]));
            }
            // The first test needs a content ID or location together with type 4. The later check
            // on type 4 alone returns true anyway, so the content fields do not change the
            // outcome.
            if ((((string.IsNullOrWhiteSpace(propAttCntID) == false) 
                        || (string.IsNullOrWhiteSpace(propAttCntLo) == false)) 
                        && (propEmbedAttCntTyp == 4))) {
                return true;
            }
            if ((propAttCntMtho == 6)) {
                return true;
            }
            if ((propEmbedAttCntTyp == 4)) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Gibt alle vorhanden MailBoxen zurück
        /// </summary>
        /// <param name="App">Application</param>
        /// <param name="withoutPrimaryMailbox">Ignoriert das Haupt-Postfach</param>
        /// <returns>Gibt eine Liste mit den Mailboxen zurück</returns>
        public static System.Collections.Generic.List<string> GetAllMailboxNames(Microsoft.Office.Interop.Outlook.Application App, bool withoutPrimaryMailbox) {
            Microsoft.Office.Interop.Outlook.OlExchangeStoreType MailboxtypeINT = Microsoft.Office.Interop.Outlook.OlExchangeStoreType.olNotExchange;
            List<string> lst = new List<string>();
            Microsoft.Office.Interop.Outlook.NameSpace ns = App.GetNamespace("MAPI");
            Microsoft.Office.Interop.Outlook.Folders folders = ns.Folders;
            // Stores whose type cannot be read are treated as non-Exchange and skipped. Delegate
            // Exchange mailboxes are always included, and the primary one only when
            // withoutPrimaryMailbox is false.
            for (int i = 1; (i <= ns.Folders.Count); i++) {
                try {
                    MailboxtypeINT = folders[i].Store.ExchangeStoreType;
                }
                catch {
                    MailboxtypeINT = Microsoft.Office.Interop.Outlook.OlExchangeStoreType.olNotExchange;
                }
                if ((MailboxtypeINT == Microsoft.Office.Interop.Outlook.OlExchangeStoreType.olPrimaryExchangeMailbox) 
                            && (withoutPrimaryMailbox == false)) {
                    lst.Add(folders[i].Name);
                }
                else if ((MailboxtypeINT == Microsoft.Office.Interop.Outlook.OlExchangeStoreType.olExchangeMailbox)) {
                    lst.Add(folders[i].Name);
                }
            }
            if (Marshal.IsComObject(folders)) Marshal.ReleaseComObject(folders);
            if (Marshal.IsComObject(ns)) Marshal.ReleaseComObject(ns);
            return lst;
        }
        
        /// <summary>
        /// Gibt eine Mailbox anhand des NAmens wieder zurück
        /// </summary>
        /// <param name="App">Application</param>
        /// <param name="name">Der entsprechende Mailbox Name</param>
        /// <returns>Gibt das MAPIFolder der entsprechende Mailbox</returns>
        public static Microsoft.Office.Interop.Outlook.MAPIFolder GetMailBoxByName(Microsoft.Office.Interop.Outlook.Application App, string name) {
            Microsoft.Office.Interop.Outlook.NameSpace ns = App.GetNamespace("MAPI");
            Microsoft.Office.Interop.Outlook.MAPIFolder Folder = null;
            // Names are compared exactly and case-sensitively. The first match wins, and null is
            // returned when none matches.
            for (int i = 1; (i <= ns.Folders.Count); i++) {
                if ((ns.Folders[i].Name == name)) {
                    Folder = ns.Folders[i];
                    break;
                }
            }
            if (Marshal.IsComObject(ns)) Marshal.ReleaseComObject(ns);
            return Folder;
        }
        
        /// <summary>
        /// Gibt alle vorhandenen Accounts zurück.
        /// </summary>
        /// <param name="App">Outlook Application Instance</param>
        /// <returns>Mehrere Instanzen von AccountInfo je nach Konto, leere Liste wenn keine Accounts vorhanden sind</returns>
        public static System.Collections.Generic.List<AccountInfo> GetAllAccountInfos(Microsoft.Office.Interop.Outlook.Application App) {
            System.Collections.Generic.List<AccountInfo> retVal = new System.Collections.Generic.List<AccountInfo>();
            for (int i = 1; (i 
                        <= App.Session.Accounts.Count); i++) {
                AccountInfo actAccInfo = new AccountInfo(App.Session.Accounts[i].DisplayName, App.Session.Accounts[i].SmtpAddress);
                // One entry is added per session account, in collection order. With no accounts
                // the list is empty.
                retVal.Add(actAccInfo);
            }
            return retVal;
        }
        
        /// <summary>
        /// Gibt eine Email aus einem Text wieder, diese kann auch innerhalb des Textes verteilt sein
        /// Ist keine gültige Email vorhanden wird String.Empty zurückgegeben
        /// </summary>
        /// <param name="mailText">Der Mail-Text</param>
        /// <returns>Gültige Email-Adresse oder String.Empty</returns>
        public static string ExtractMailAddressFromText(string mailText) {
            // Scans each '@' and widens left and right to the nearest stop character, within at
            // most 35 steps per side. The first candidate that passes validation wins.
            List<string> stopChars = new List<string>();
            stopChars.Add(" ");
            stopChars.Add("<");
            stopChars.Add(">");
            stopChars.Add(":");
            stopChars.Add(";");
            stopChars.Add(",");
            stopChars.Add("\r");
            stopChars.Add("\n");
            stopChars.Add("\v");
            stopChars.Add("\t");
            int atPos = mailText.IndexOf("@");
            // The condition is atPos >= 1, so an '@' in the first character is never examined and
            // ends the loop when it is the first match.
            while ((atPos >= 1)) {
                int MaxIter = 35;
                int startPos = StringTools.SearchLeft(mailText, atPos, stopChars, MaxIter);
                if ((startPos >= 0)) {
                    int endPos = StringTools.SearchRight(mailText, atPos, stopChars, MaxIter);
                    if ((endPos > 0)) {
                        string email = mailText.Substring((startPos + 1), ((endPos - startPos) - 1));
                        if ((StringTools.Left(email, 1) == ".")) {
                            email = StringTools.CutLR(email, 1, 0);
                        }
                        if ((StringTools.Right(email, 1) == ".")) {
                            email = StringTools.CutLR(email, 0, 1);
                        }
                        if (StringTools.IsValidEmail(email)) {
                            return email;
                        }
                        else {
                            // Each failed candidate advances past the current '@'. The loop
                            // therefore ends once IndexOf returns -1.
                            atPos = mailText.IndexOf("@", (atPos + 1));
                        }
                    }
                    else {
                        atPos = mailText.IndexOf("@", (atPos + 1));
                    }
                }
                else {
                    atPos = mailText.IndexOf("@", (atPos + 1));
                }
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Gibt das Posteingang /Inbox Folder der gewählten Mailbox wieder zurück
        /// </summary>
        /// <param name="mailBox">das Postfach</param>
        /// <returns>Posteingang / Inbox Ordner des Postfachs</returns>
        public static Microsoft.Office.Interop.Outlook.MAPIFolder GetInboxFromMailBox(Microsoft.Office.Interop.Outlook.MAPIFolder mailBox) {
            string tmpName = mailBox.Name;
            string folderPath = mailBox.FolderPath;
            for (int x = 1; (x <= mailBox.Folders.Count); x++) {
                string tmpPath = mailBox.Folders[x].Name.ToLower();
                // The inbox is found by its display name, English or German only, compared
                // case-insensitively via ToLower. A mailbox in another language returns null.
                if (((tmpPath == "inbox") 
                            || (tmpPath == "posteingang"))) {
                    return mailBox.Folders[x];
                }
            }
            return null;
        }
        
        /// <summary>
        /// Gibt den Subfolder, wenn nötig erstellt, zurück
        /// </summary>
        /// <param name="parentFolder">Der Parent Folder</param>
        /// <param name="subFolderName">Der Subfolder Name</param>
        /// <param name="showError">Zeigt eine Fehlermeldung an, falls der Subfolder nicht erstellt werden konnte</param>
        /// <returns>Das MapiFolder des Subfolder Objektes</returns>
        public static Microsoft.Office.Interop.Outlook.MAPIFolder CheckOrCreateSubFolder(Microsoft.Office.Interop.Outlook.MAPIFolder parentFolder, string subFolderName, bool showError = false) {
            // The folder indexer throws when the name is missing, so the exception is the signal
            // to create it. Any other failure of the indexer also leads to an Add attempt.
            try {
                return parentFolder.Folders[subFolderName];
            }
            catch (System.Exception) {
                try {
                    return parentFolder.Folders.Add(subFolderName, Type.Missing);
                }
                catch (System.Exception) {
                    if (showError) {
                        MessageBox.Show(string.Format("Der SubFolder {0} existiert nicht und konnte dem Ordner {1} auch nicht hinzugefügt werden!", subFolderName, parentFolder.FolderPath), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    return null;
                }
            }
        }
        
        /// <summary>
        /// Gibt den entsprechende Ordner gemäss einem Pfad unterhalb des Root Folder zurück
        /// </summary>
        /// <param name="rootFolder">Ein Posteingangsordner</param>
        /// <param name="path">Ein Path mit Subfolder welche durch "\" getrennt sind. Kein "\" am Anfang nötig</param>
        /// <returns>Der entsprechende Ordner oder Null wenn der Ordner nicht vorhanden ist</returns>
        public static Microsoft.Office.Interop.Outlook.MAPIFolder GetFolderFromMailbox(Microsoft.Office.Interop.Outlook.MAPIFolder rootFolder, string path) {
            Microsoft.Office.Interop.Outlook.MAPIFolder myFolder = rootFolder;
            // One leading and one trailing backslash are stripped before splitting. Empty segments
            // are kept, so "a\\b" makes a lookup of an empty name and returns null.
            path = path.Trim();
            if ((StringTools.Left(path, 1) == "\\")) {
                path = StringTools.CutLR(path, 1, 0);
            }
            if ((StringTools.Right(path, 1) == "\\")) {
                path = StringTools.CutLR(path, 0, 1);
            }
            // Folders are resolved one level at a time. The first missing segment ends the walk
            // with null, and an empty path after trimming becomes one empty segment.
            List<string> folderList = StringTools.StringToStringList(path.Trim(), "\\", StringSplitOptions.None);
            for (int i = 0; (i 
                        < folderList.Count); i++) {
                myFolder = GetSubFolder(myFolder, folderList[i]);
                if ((myFolder == null)) {
                    return null;
                }
            }
            return myFolder;
        }
        
        /// <summary>
        /// Gibt,wenn vorhanden, den Subfolder zurück
        /// </summary>
        /// <param name="parentFolder">Der Parent Folder</param>
        /// <param name="subFolderName">Der Subfolder Name</param>
        /// <returns>Das MapiFolder des Subfolder Objektes oder null wenn er nicht vorhanden ist</returns>
        public static Microsoft.Office.Interop.Outlook.MAPIFolder GetSubFolder(Microsoft.Office.Interop.Outlook.MAPIFolder parentFolder, string subFolderName) {
            // Segments may encode the characters that are otherwise special in paths: %2F for '/',
            // %5C for '\'. "%25" is decoded last, so "%252F" becomes the literal "%2F" and is not
            // decoded a second time.
            subFolderName = subFolderName.Replace("%2F", "/");
            subFolderName = subFolderName.Replace("%5C", "\\");
            subFolderName = subFolderName.Replace("%25", "%");
            try {
                return (parentFolder.Folders[subFolderName] as Microsoft.Office.Interop.Outlook.MAPIFolder);
            }
            catch {
                return null;
            }
        }
        
        /// <summary>
        /// prueft die Empfaenger auf externe Mail Adressen.  Wird kein externe Empfaenger gefunden, so wird [False] zurueckgegeben.
        /// Hat es Empfaenger aus einer anderen Domaene, wird [True] zurueckgegeben.  Hat es nur Empfänger aus den eigenen Domänen, WIRD FALSE zurückgegeben
        /// </summary>
        public static bool HasExternalRecipients(Microsoft.Office.Interop.Outlook.MailItem myMail) {
            // Offline sessions count as external, because lists cannot be expanded and the result
            // must err towards warning. Any null address in the expanded list also returns true
            // for the same reason.
            List<string> AdressList;
            AdressList = new List<string>(30);
            if (myMail.Session.Offline) {
                return true;
            }
            Microsoft.Office.Interop.Outlook.Recipients r = myMail.Recipients;
            for (int i = 1; (i <= r.Count); i++) {
                Microsoft.Office.Interop.Outlook.AddressEntry addrEntry = r[i].AddressEntry;
                ResolveMailaddressFromExchangeDistList(addrEntry, AdressList);
            }
            // Alle adressen werden nun geprueft, ob eine andere Domaene enthalten ist.
            int atSignPos;
            // The method returns true at the first address that fails the domain comparison. With
            // no recipients, or only skipped entries, it returns false.
            for (int i = 0; (i 
                        <= (AdressList.Count - 1)); i++) {
                if ((AdressList[i] == null)) {
                    return true;
                }
                else {
                    // An address without '@', or with '@' at position 0, is not judged external.
                    // Exchange-internal addresses that are not SMTP therefore fall through as
                    // internal.
                    atSignPos = AdressList[i].IndexOf('@');
                    // has an @
                    if (((atSignPos > 0) 
                                && (((StringTools.CutLR(AdressList[i], atSignPos + 1, 0).ToLower() != "corp.example") 
                                && (StringTools.CutLR(AdressList[i], atSignPos + 1, 0).ToLower() != "partner.example"))))) {
                        return true;
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Macht einen rekursiven Aufruf zum Auflösen der Empfänger des Exchange-Verteilerlisten.  
        /// Die Adressliste wird mittels Referenz - Zugriff ergänzt
        /// </summary>
        private static void ResolveMailaddressFromExchangeDistList(Microsoft.Office.Interop.Outlook.AddressEntry addrEntry, List<string> mailList) {
            // Walks a recipient's address entry and appends every leaf address to mailList,
            // descending into nested lists of the same kind. An Exchange list only recurses into
            // Exchange lists, and an Outlook list only into Outlook lists. A member of the other
            // list type is added by its own Address, not expanded.
            Microsoft.Office.Interop.Outlook.AddressEntries addrEntries;
            dynamic members;
            switch (addrEntry.AddressEntryUserType) {
                case Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeDistributionListAddressEntry:
                    addrEntries = addrEntry.GetExchangeDistributionList().GetExchangeDistributionListMembers();
                    if ((addrEntries != null)) {
                        foreach (Microsoft.Office.Interop.Outlook.AddressEntry Adress in addrEntries) {
                            if ((Adress.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olExchangeDistributionListAddressEntry)) {
                                ResolveMailaddressFromExchangeDistList(Adress, mailList);
                            }
                            else {
                                mailList.Add(Adress.Address);
                            }
                        }
                    }
                    break;
                case Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olOutlookDistributionListAddressEntry:
                    members = addrEntry.Members;
                    foreach (Microsoft.Office.Interop.Outlook.AddressEntry Adress in ((System.Collections.IEnumerable)(members))) {
                        if ((Adress.AddressEntryUserType == Microsoft.Office.Interop.Outlook.OlAddressEntryUserType.olOutlookDistributionListAddressEntry)) {
                            ResolveMailaddressFromExchangeDistList(Adress, mailList);
                        }
                        else {
                            mailList.Add(Adress.Address);
                        }
                    }
                    break;
                default:
                    // A plain entry with a null Address is skipped here. Addresses added from list
                    // members are not null-checked, so the caller still has to handle null
                    // entries.
                    if ((addrEntry.Address != null)) {
                        mailList.Add(addrEntry.Address);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Gibt zurück ob Outlook mit einem MS-Exchange Server verbunden ist.
        /// </summary>
        /// <param name="secondCheck">False = sofortiges zurückgeben des Zustandes / True = Funktion prüft bis zu drei Mal im Abstand von 1s nochmals nach</param>
        /// <returns>true falls verbunden</returns>
        public static bool IsConnectetToExchange(Microsoft.Office.Interop.Outlook.Application App, bool secondCheck = false) {
            bool isConnected = false;
            // Only the raw values 700 and 800 count as connected. Every other connection mode
            // reads as not connected.
            Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode connectionMode = App.Session.ExchangeConnectionMode;
            if (((((int)(connectionMode)) == 700) 
                        || (((int)(connectionMode)) == 800))) {
                isConnected = true;
            }
            // With secondCheck the mode is polled up to three more times, one second apart, so a
            // disconnected session blocks the calling thread for about 3 seconds. Once connected,
            // the remaining passes do nothing.
            for (int i = 0; (i < 3); i++) {
                if ((isConnected == false) 
                            && (secondCheck == true)) {
                    System.Threading.Thread.Sleep(1000);
                    connectionMode = App.Session.ExchangeConnectionMode;
                    if (((((int)(connectionMode)) == 700) 
                                || (((int)(connectionMode)) == 800))) {
                        isConnected = true;
                    }
                }
            }
            return isConnected;
        }
        
        /// <summary>
        /// Öffnet das Fenster für die Erstellung neuer SearchFolders
        /// </summary>
        /// <param name="app">Benötigte Outlook Instanz</param>
        public static void ShowDialogCreateSearchFolder(Microsoft.Office.Interop.Outlook.Application app) {
            EvviMex.OfficeTools.Outlook.Forms.frmCreateSearchFolder f = new EvviMex.OfficeTools.Outlook.Forms.frmCreateSearchFolder(app);
            f.ShowDialog();
        }
        
        /// <summary>
        /// Gibt die SearchQuery und den FilterText für einen Category und DateTime Query zurück.
        /// Wird keine Kategorie übergeben, beinhaltet der Filter keine Kategorien
        /// </summary>
        /// <param name="filterText">Rückgabe des lesbaren Filtertextes</param>
        /// <param name="DateOlderAs">Es werden Elemente gesucht, die bis zu diesem Datum erstellt wurden</param>
        /// <param name="category">Die Kategorie oder null</param>
        /// <returns>Die SearchQuery</returns>
        public static string GetSearchQueryCategorieAndDate(out string filterText, System.DateTime DateOlderAs, string category) {
            string searchQuery = string.Empty;
            filterText = string.Empty;
            if ((string.IsNullOrEmpty(category) == false)) {
                // Single quotes in the category are doubled so the value stays inside the quoted
                // DASL literal. For example, "Tim's" becomes 'Tim''s'.
                searchQuery = (searchQuery + (@"(""urn:schemas-microsoft-com:office:office#Keywords""='" 
                                + (category.Replace("'", "''") + "\')")));
                filterText = (filterText + ("Kategorie=" + category));
                searchQuery = (searchQuery + " AND ");
                filterText = (filterText + " UND ");
            }
            // The date is formatted invariantly as yyyy-MM-dd for the query. The readable filter
            // text uses the current culture's short date. For example, it returns
            // ("urn:schemas:calendar:created" <= '2020-05-01') and "[Älter als 01.05.2020]".
            string helpString = DateOlderAs.ToString("yyyy-MM-dd");
            searchQuery = (searchQuery + (@"(""urn:schemas:calendar:created"" <= '" 
                            + (helpString + "\')")));
            filterText = (filterText + ("Älter als " + DateOlderAs.ToShortDateString()));
            // The readable text is wrapped in square brackets. DeleteAllMySeaches removes exactly
            // the search folders whose names start with '[' and end with ']'.
            filterText = ("[" 
                        + (filterText + "]"));
            return searchQuery;
        }
        
        /// <summary>
        /// Löscht einen SearchFolder
        /// </summary>
        /// <param name="app">Benötigte Outlook Instanz</param>
        /// <param name="folderName">Der entsprechende SearchFolder</param>
        /// <returns>True wenn entsprechender Folder gelöscht wurde</returns>
        public static bool DeleteSearchFolder(Microsoft.Office.Interop.Outlook.Application app, string folderName) {
            Microsoft.Office.Interop.Outlook.Folders SearchFolders = app.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox).Store.GetSearchFolders();
            // Only the first search folder with the exact name, searching from the end, is
            // deleted.
            for (int i = SearchFolders.Count; (i >= 1); i--) {
                if ((SearchFolders[i].Name == folderName)) {
                    SearchFolders[i].Delete();
                    SearchFolders = null;
                    return true;
                }
            }
            SearchFolders = null;
            return false;
        }
        
        /// <summary>
        /// Löscht alle SearchFolders deren Name in eckigen Klammern steht.
        /// </summary>
        /// <param name="app">Benötigte Outlook Instanz</param>
        public static void DeleteAllMySeaches(Microsoft.Office.Interop.Outlook.Application app) {
            Microsoft.Office.Interop.Outlook.MAPIFolder RootFolder = app.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderInbox);
            Microsoft.Office.Interop.Outlook.Folders SearchFolders = RootFolder.Store.GetSearchFolders();
            // The explorer is moved to the inbox before deleting, so a search folder that is
            // currently displayed can be removed.
            app.ActiveExplorer().CurrentFolder = RootFolder;
            // The loop counts down because Delete shrinks the collection, and counting up would
            // skip the entry after each deleted one.
            for (int i = SearchFolders.Count; (i >= 1); i--) {
                if (((StringTools.Left(SearchFolders[i].Name, 1) == "[") 
                            && (StringTools.Right(SearchFolders[i].Name, 1) == "]"))) {
                    SearchFolders[i].Delete();
                }
            }
            SearchFolders = null;
            RootFolder = null;
        }
        
        /// <summary>
        /// Speichert die aktuellen Einstellung des View in einem XML File
        /// </summary>
        /// <param name="app">Benötigte Outlook Instanz</param>
        /// <returns>Dateiname</returns>
        public static string SaveCurrentViewAsXML(Microsoft.Office.Interop.Outlook.Application app) {
            Microsoft.Office.Interop.Outlook.View myView = app.ActiveExplorer().CurrentView as Microsoft.Office.Interop.Outlook.View;
            if ((myView == null)) {
                return string.Empty;
            }
            string newView = myView.XML;
            myView = null;
            SaveFileDialog dlgSaveFile = new SaveFileDialog();
            dlgSaveFile.Title = "Einstellungen der aktuellen Ansicht speichern";
            dlgSaveFile.Filter = "XML-File|*.xml";
            dlgSaveFile.FilterIndex = 0;
            if ((dlgSaveFile.ShowDialog() == DialogResult.OK)) {
                // An existing file is deleted before writing. If deleting fails, the save is
                // refused with a message rather than overwritten.
                if (((DVFile.FileExistsEx(dlgSaveFile.FileName) == true) 
                            && (DVFile.DeleteFile(dlgSaveFile.FileName, false) == false))) {
                    MessageBox.Show("Das File konnte nicht gespeichert werden da ein bereits vorhandes gleichnamiges File nicht gelöscht werden konnte.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return string.Empty;
                }
                File.WriteAllText(dlgSaveFile.FileName, newView, Encoding.UTF8);
                return dlgSaveFile.FileName;
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Läd die Einstellungen aus einem XML File neu in den aktuellen View
        /// </summary>
        /// <param name="app">Benötigte Outlook Instanz</param>
        public static void LoadSettingsForCurrentViewFromXMLFile(Microsoft.Office.Interop.Outlook.Application app) {
            Microsoft.Office.Interop.Outlook.View myView = app.ActiveExplorer().CurrentView as Microsoft.Office.Interop.Outlook.View;
            if ((myView == null)) {
                return;
            }
            OpenFileDialog dlgOpenFile = new OpenFileDialog();
            dlgOpenFile.Title = "Einstellungen für die aktuelle Ansicht laden";
            dlgOpenFile.Filter = "XML-File|*.xml";
            dlgOpenFile.FilterIndex = 0;
            if ((dlgOpenFile.ShowDialog() == DialogResult.OK)) {
                string myXmlStr = DVFile.ReadTextFile(dlgOpenFile.FileName);
                // The view XML is assigned and then applied. Without Apply, the loaded settings
                // would not show in the current explorer.
                myView.XML = myXmlStr;
                myView.Apply();
            }
        }
        
        /// <summary>
        /// Added eine neue Mail-Category
        /// </summary>
        /// <param name="mail">Die entsprechende Mail</param>
        /// <param name="categoryName">Name der Category</param>
        /// <param name="catColor">Farbe der Category</param>
        /// <param name="createCategoryIfNotExists">Erstellt eine neue Category Falls diese noch nicht existiert</param>
        /// <returns>1 falls Kategorie gesetzt werden konnte, 0 falls die Kategorie in dem Mail bereits definiert ist</returns>
        public static int AddCategoryToMail(Microsoft.Office.Interop.Outlook.MailItem mail, string categoryName, bool createCategoryIfNotExists, Microsoft.Office.Interop.Outlook.OlCategoryColor catColor = Microsoft.Office.Interop.Outlook.OlCategoryColor.olCategoryColorRed) {
            int retVal = -1;
            // Prüfen ob Cat vorhanden und wenn nein erstellen 
            if ((createCategoryIfNotExists 
                        && (mail.Application.GetNamespace("MAPI").Categories[categoryName] == null))) {
                if ((catColor == Microsoft.Office.Interop.Outlook.OlCategoryColor.olCategoryColorRed)) {
                    mail.Application.GetNamespace("MAPI").Categories.Add(categoryName);
                }
                else {
                    mail.Application.GetNamespace("MAPI").Categories.Add(categoryName, catColor);
                }
            }
            // The return value is 1 when the category is set or appended and 0 when it is already
            // present. Presence is checked case-insensitively against the ';'-separated list.
            if (string.IsNullOrEmpty(mail.Categories)) {
                mail.Categories = categoryName;
                retVal = 1;
            }
            else if (System.Linq.Enumerable.Contains(StringTools.StringToStringList(mail.Categories, ";", StringSplitOptions.RemoveEmptyEntries, true), categoryName, StringComparer.CurrentCultureIgnoreCase)) {
                retVal = 0;
            }
            else {
                mail.Categories = (mail.Categories + (";" + categoryName));
                retVal = 1;
            }
            return retVal;
        }
        
        /// <summary>
        /// Gibt alle vorhandenen Categories als Liste zurück
        /// </summary>
        /// <param name="app">Outlook instance</param>
        /// <returns>Liste aller Categories</returns>
        public static System.Collections.Generic.List<string> GetAllMailCategories(Microsoft.Office.Interop.Outlook.Application app) {
            // Categories are indexed from 1. The returned names are sorted with the default string
            // comparison.
            int m_intCount = app.GetNamespace("MAPI").Categories.Count;
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>(m_intCount);
            for (int i = 1; (i <= m_intCount); i++) {
                list.Add(app.GetNamespace("MAPI").Categories[i].Name);
            }
            list.Sort();
            return list;
        }
    }
}
