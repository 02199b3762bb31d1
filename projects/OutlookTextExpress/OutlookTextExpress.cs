namespace OutlookTextExpress {
    
    
    /// <summary>
    /// RibbonConst Klasse
    /// </summary>
    public class RibbonConst {
        
        public const string OutlookTextExpress = "OutlookTextExpress";
        
        /// <summary>
        /// RibbonID des Bandes
        /// </summary>
        public const string TaskPaneGroup = "TaskPaneGroup";
        
        /// <summary>
        /// RibbonID von btnShowTaskPane
        /// </summary>
        public const string btnShowTaskPane = "btnShowTaskPane";
        
        /// <summary>
        /// Maximale Anzahl der Favoriten
        /// </summary>
        public const int ciMaxFavoriten = 6;
        
        /// <summary>
        /// RibbonID der Gruppe
        /// </summary>
        public const string grpFavoriten = "grpFavoriten";
        
        /// <summary>
        /// RibbonID von SplitFavorit
        /// </summary>
        public const string splitFavorit = "SplitFavorit";
        
        /// <summary>
        /// RibbonID von cmdFavorit
        /// </summary>
        public const string cmdFavorit = "cmdFavorit";
        
        /// <summary>
        /// RibbonID von cmdChooseFavorit
        /// </summary>
        public const string cmdChooseFavorit = "cmdChooseFavorit";
        
        /// <summary>
        /// RibbonID von cmdRenameFavorit
        /// </summary>
        public const string cmdRenameFavorit = "cmdRenameFavorit";
        
        /// <summary>
        /// RibbonID von cmdDeleteFavorit
        /// </summary>
        public const string cmdDeleteFavorit = "cmdDeleteFavorit";
        
        /// <summary>
        /// RibbonID der Gruppe
        /// </summary>
        public const string TextBlockGroup = "TextBlockGroup";
        
        /// <summary>
        /// RibbonID von btnSaveSelectedText
        /// </summary>
        public const string btnSaveSelectedText = "btnSaveSelectedText";
        
        /// <summary>
        /// RibbonID von btnSaveAllText
        /// </summary>
        public const string btnSaveAllText = "btnSaveAllText";
        
        /// <summary>
        /// RibbonID der Gruppe
        /// </summary>
        public const string PlaceholderGroup = "PlaceholderGroup";
        
        /// <summary>
        /// RibbonID von btnInsertPlaceholder
        /// </summary>
        public const string btnInsertPlaceholder = "btnInsertPlaceholder";
        
        /// <summary>
        /// RibbonID von btnSelectAllPlaceholders
        /// </summary>
        public const string btnSelectAllPlaceholders = "btnSelectAllPlaceholders";
        
        /// <summary>
        /// RibbonID von btnGotoNextPlaceholder
        /// </summary>
        public const string btnGotoNextPlaceholder = "btnGotoNextPlaceholder";
        
        /// <summary>
        /// RibbonID von btnGotoPrevPlaceholder
        /// </summary>
        public const string btnGotoPrevPlaceholder = "btnGotoPrevPlaceholder";
        
        /// <summary>
        /// RibbonID der Gruppe
        /// </summary>
        public const string SettingsGroup = "SettingsGroup";
        
        /// <summary>
        /// RibbonID von btnSettings
        /// </summary>
        public const string btnSettings = "btnSettings";
        
        /// <summary>
        /// RibbonID der Gruppe
        /// </summary>
        public const string InfoGroup = "InfoGroup";
        
        /// <summary>
        /// RibbonID von mnuInfo
        /// </summary>
        public const string mnuInfo = "mnuInfo";
        
        /// <summary>
        /// RibbonID von btnHelp
        /// </summary>
        public const string btnHelp = "btnHelp";
        
        /// <summary>
        /// RibbonID von btnTipps
        /// </summary>
        public const string btnTipps = "btnTipps";
        
        /// <summary>
        /// RibbonID von btnShowInfos
        /// </summary>
        public const string btnShowInfos = "btnShowInfos";
        
        /// <summary>
        /// RibbonID von btnShowLZDialog
        /// </summary>
        public const string btnShowLZDialog = "btnShowLZDialog";
        
        /// <summary>
        /// RibbonID von btnHomepage
        /// </summary>
        public const string btnHomepage = "btnHomepage";
        
        /// <summary>
        /// RibbonID der Gruppe
        /// </summary>
        public const string grpDebug = "grpDebug";
        
        /// <summary>
        /// RibbonID von btnOpenLogFile
        /// </summary>
        public const string btnOpenLogFile = "btnOpenLogFile";
        
        /// <summary>
        /// RibbonID von btnOpenSettingsPathInExplorer
        /// </summary>
        public const string btnOpenSettingsPathInExplorer = "btnOpenSettingsPathInExplorer";
        
        /// <summary>
        /// RibbonID von btnDeleteLicense
        /// </summary>
        public const string btnDeleteLicense = "btnDeleteLicense";
        
        /// <summary>
        /// RibbonID des Bandes
        /// </summary>
        public const string TaskPaneGroup2 = "TaskPaneGroup2";
        
        /// <summary>
        /// RibbonID von btnShowTaskPane2
        /// </summary>
        public const string btnShowTaskPane2 = "btnShowTaskPane2";
        
        /// <summary>
        /// Outlook's built-in ribbon ID for the inspector of a mail being composed; the text must
        /// match it exactly.
        /// </summary>
        public const string MicrosoftOutlookMailCompose = "Microsoft.Outlook.Mail.Compose";
        
        /// <summary>
        /// Manifest resource name of the embedded ribbon XML, made of default namespace, folder and
        /// file name joined by dots; moving or renaming the file changes it.
        /// </summary>
        public const string OutlookTextExpressRibbonRibbonXml = "OutlookTextExpress.Ribbon.Ribbon.xml";
        
        /// <summary>
        /// RibbonID der Gruppe
        /// </summary>
        public const string grpLanguageGroup = "LanguageGroup";
        
        /// <summary>
        /// RibbonID von spbSetTextLanguageOwn
        /// </summary>
        public const string spbSetTextLanguageOwn = "spbSetTextLanguageOwn";
        
        /// <summary>
        /// RibbonID von cmdSetTextLanguageOwn
        /// </summary>
        public const string cmdSetTextLanguageOwn = "cmdSetTextLanguageOwn";
        
        /// <summary>
        /// RibbonID von cmdSettingsLanguageOwn
        /// </summary>
        public const string cmdSettingsLanguageOwn = "cmdSettingsLanguageOwn";
        
        public const string tabOTEMain = "tabOTEMain";
        
        public const string grpOTE = "grpOTE";
        
        public const string CyneNia = "cynenia";
    }
}
namespace OutlookTextExpress {
    using System;
    using System.Collections.Generic;
    using Microsoft.Office.Tools.Outlook;
    
    
    /// <summary>
    /// ThisFormRegionCollection class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class ThisFormRegionCollection : FormRegionCollectionBase {
        
        /// <summary>
        /// Receives the list from ThisAddIn.GetFormRegions() when FormRegions is first read; the
        /// base class holds it.
        /// </summary>
        public ThisFormRegionCollection(System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> list) : 
                base(list) {
        }
        
        /// <summary>
        /// Gets the form region with the specified Outlook <see cref="Explorer"/> and of the <see cref="WindowFormRegionCollection"/> type.
        /// </summary>
        internal WindowFormRegionCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer] {
            // Narrows the form regions of this explorer window to WindowFormRegionCollection. The
            // explicit cast throws InvalidCastException for a result of another type and lets null
            // through.
            get {
                return ((WindowFormRegionCollection)(Globals.ThisAddIn.GetFormRegions(explorer, typeof(WindowFormRegionCollection))));
            }
        }
        
        /// <summary>
        /// Gets the form region with the specified Outlook <see cref="Inspector"/> and of the <see cref="WindowFormRegionCollection"/> type.
        /// </summary>
        internal WindowFormRegionCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector] {
            // Same lookup and cast rule as the explorer indexer, for an inspector window.
            get {
                return ((WindowFormRegionCollection)(Globals.ThisAddIn.GetFormRegions(inspector, typeof(WindowFormRegionCollection))));
            }
        }
    }
    
    /// <summary>
    /// WindowFormRegionCollection class.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class WindowFormRegionCollection : FormRegionCollectionBase {
        
        public WindowFormRegionCollection(System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> list) : 
                base(list) {
        }
    }
    
    /// <summary>
    /// Globals Klasse.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
    internal sealed partial class Globals {
        
        private static Microsoft.Office.Tools.Outlook.Factory _factory;

        /// <summary>
        /// Private, so Globals is never instantiated and serves only as a holder for static
        /// members.
        /// </summary>
        private Globals() {
        }

        /// <summary>
        /// Write-once: every other type reaches the add-in through this property, so the instance
        /// must not change once handed out.
        /// </summary>
        internal static ThisAddIn ThisAddIn {
            get {
                return _ThisAddIn;
            }
            set {
                // The first non-null assignment wins. Assigning null while unset leaves it unset,
                // so a later assignment still succeeds.
                if ((_ThisAddIn == null)) {
                    _ThisAddIn = value;
                }
                else {
                    // A second assignment is rejected rather than replacing an instance other code
                    // may already hold.
                    throw new System.NotSupportedException();
                }
            }
        }
        
        internal static Microsoft.Office.Tools.Outlook.Factory Factory {
            get {
                return _factory;
            }
            set {
                // Same write-once rule as ThisAddIn.
                if ((_factory == null)) {
                    _factory = value;
                }
                else {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        /// <summary>
        /// Built on first access from the factory, so Factory must be set before Ribbons is read;
        /// otherwise _factory is null and the call throws NullReferenceException. Later reads
        /// return the same instance.
        /// </summary>
        internal static ThisRibbonCollection Ribbons {
            get {
                if ((_ThisRibbonCollection == null)) {
                    _ThisRibbonCollection = new ThisRibbonCollection(_factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }
        
        private static ThisFormRegionCollection _ThisFormRegionCollection;
        
        /// <summary>
        /// Built on first access from ThisAddIn.GetFormRegions(), so ThisAddIn must already be set.
        /// The list is taken once; later reads return the cached collection.
        /// </summary>
        internal static ThisFormRegionCollection FormRegions {
            get {
                if ((_ThisFormRegionCollection == null)) {
                    _ThisFormRegionCollection = new ThisFormRegionCollection(ThisAddIn.GetFormRegions());
                }
                return _ThisFormRegionCollection;
            }
        }
    }
}
