/*
 * Supplies the ribbon XML for the mail compose window and answers Office's callbacks for labels,
 * tips, images, enabled and visible states, and button clicks. Each control id splits into a base
 * id, which picks the behaviour, and trailing digits, which pick a favourite slot whose file and
 * name are registry values. Handlers that change favourites, settings or the debug mode invalidate
 * controls through the IRibbonUI saved in Ribbon_Load, so Office asks the getters again.
 * Text-block work goes to helper classes. A successful save or settings change recounts the text
 * blocks and rebuilds the repository view.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvviMex;
using EvviMex.Log;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools;
using OfficeTextExpress.Common.Helpers;
using OfficeTextExpress.Common.Tools;
using OutlookExplorer.Helpers;
using OutlookExplorer.Model;
using OutlookTextExpress.Helpers;
using OutlookTextExpress.Properties;
using OutlookTextExpress.Windows;

namespace OutlookTextExpress
{
    /// <summary>
    /// The ribbon of the mail window (Ribbon.xml) and its callbacks. Office hands each callback
    /// the control, whose Context is the mail's inspector. A favourite's controls end in its
    /// number; favourites are kept as the explorer pane keeps them (Favorit{n}, FavoritName{n}).
    /// </summary>
    [ComVisible(true)]
    public class Ribbon : IRibbonExtensibility
    {
        /// <summary>
        /// Help and tips are documents in the add-in's folder named so, with "_" and the language
        /// or without; without one the menu entry is hidden.
        /// </summary>
        private const string HelpFileName = "OutlookTextExpressHelp";
        private const string TipsFileName = "OutlookTextExpressTips";

        /// <summary>
        /// Set in Ribbon_Load and used by every handler that invalidates controls.
        /// </summary>
        private IRibbonUI _ribbonUI;

        #region IRibbonExtensibility Members

        public string GetCustomUI(string ribbonID)
        {
            // Any other ribbon id gets null, so other windows get no custom UI from this add-in.
            return ribbonID == RibbonConst.MicrosoftOutlookMailCompose ? GetResourceText(RibbonConst.OutlookTextExpressRibbonRibbonXml) : null;
        }

        #endregion

        #region Ribbon Callbacks

        public void Ribbon_Load(IRibbonUI ribbonUI)
        {
            _ribbonUI = ribbonUI;
        }

        public object LoadImage(string imageId)
        {
            // The image id is the resource name, and an unknown id yields null.
            return Resources.ResourceManager.GetObject(imageId);
        }

        /// <summary>
        /// The resource id + "Label" or id, with or without the favourite's number; a favourite
        /// shows its name, the language button its language.
        /// </summary>
        public string GetLabel(IRibbonControl control)
        {
            switch (BaseId(control.Id))
            {
                case RibbonConst.OutlookTextExpress:
                    return Resources.rbtRibbonTabLabel;
                case RibbonConst.cmdFavorit:
                    // Example: the favourite control numbered 3 shows the name stored under
                    // FavoritName3. When that value is empty, it shows the numbered tip text for
                    // favourite 3.
                    string name = FavouriteName(Number(control));
                    return name != string.Empty ? name : string.Format(Resources.TipFavTB, Number(control));
                case RibbonConst.cmdSetTextLanguageOwn:
                    // Uses the first entry of the spell checker language list.
                    return LanguageName(MyGlobals.Instance.SpellCheckerLanguageList[0]);
            }
            // The lookup goes from the most to the least specific resource. For an id X2 it tries
            // X2Label, X2, XLabel and X in turn, and gives null when none of them exists.
            return Text(control.Id + "Label") ?? Text(control.Id) ?? Text(BaseId(control.Id) + "Label") ?? Text(BaseId(control.Id));
        }

        public string GetScreenTip(IRibbonControl control)
        {
            // A favourite's screen tip is the same numbered text that an unnamed favourite shows
            // as its label.
            if (BaseId(control.Id) == RibbonConst.cmdFavorit)
                return string.Format(Resources.TipFavTB, Number(control));
            return Text(control.Id + "ScreenTip") ?? Text(BaseId(control.Id) + "ScreenTip");
        }

        public string GetSuperTip(IRibbonControl control)
        {
            string file = FavouriteFile(Number(control));
            // An empty slot shows the no-text-block tip; otherwise the stored file path is put
            // into the tip.
            return file == string.Empty ? Resources.SuperTipFavNoTB : string.Format(Resources.SuperTipFavTB, file);
        }

        /// <summary>
        /// A favourite's star: yellow when it holds a text block.
        /// </summary>
        public object GetImage(IRibbonControl control)
        {
            return FavouriteFile(Number(control)) == string.Empty ? Resources.star_blue_16x16 : Resources.star_yellow_16x16;
        }

        /// <summary>
        /// The task pane buttons need the window's pane (a new mail with a valid licence), rename
        /// and delete a stored favourite, the rest a valid licence.
        /// </summary>
        public bool GetEnabled(IRibbonControl control)
        {
            switch (BaseId(control.Id))
            {
                case RibbonConst.btnShowTaskPane:
                    // Null when the inspector has no wrapper or no pane, which disables the
                    // button.
                    return TaskPane(control) != null;
                case RibbonConst.cmdRenameFavorit:
                case RibbonConst.cmdDeleteFavorit:
                    return FavouriteFile(Number(control)) != string.Empty;
            }
            // Every other control, favourites included, depends only on the licence.
            return LicenceHelper.IsLicenceValid;
        }

        public bool GetVisible(IRibbonControl control)
        {
            switch (BaseId(control.Id))
            {
                case RibbonConst.grpFavoriten:
                    return ApplicationHelper.MaxFavoriten > 0;
                case RibbonConst.splitFavorit:
                    // Slots numbered above the configured maximum are hidden. For example, with a
                    // maximum of 5, slot 6 is hidden.
                    return Number(control) <= ApplicationHelper.MaxFavoriten;
                case RibbonConst.grpLanguageGroup:
                    return LicenceHelper.WithLanguageSelection;
                case RibbonConst.btnHelp:
                    return HelpFile(HelpFileName) != string.Empty;
                case RibbonConst.btnTipps:
                    return HelpFile(TipsFileName) != string.Empty;
                case RibbonConst.btnHomepage:
                    return Homepage() != string.Empty;
                case RibbonConst.grpDebug:
                    // Only the value 1 shows the debug group. OnShowInfos writes either 1 or 0.
                    return ApplicationHelper.DebugMode == 1;
            }
            return true;
        }

        public bool GetTaskPanePressed(IRibbonControl control)
        {
            CustomTaskPane pane = TaskPane(control);
            return pane != null && pane.Visible;
        }

        public void OnShowTaskPane(IRibbonControl control, bool pressed)
        {
            // The pressed state goes straight to the pane's visibility. Both toggle buttons are
            // then redrawn so that they show the same state.
            CustomTaskPane pane = TaskPane(control);
            if (pane != null)
                pane.Visible = pressed;
            _ribbonUI.InvalidateControl(RibbonConst.btnShowTaskPane);
            _ribbonUI.InvalidateControl(RibbonConst.btnShowTaskPane2);
        }

        public void OnFavourite(IRibbonControl control)
        {
            string file = FavouriteFile(Number(control));
            if (file == string.Empty)
            {
                // An empty slot shows an explanation instead of inserting anything.
                MessageBox.Show(Resources.MsgNoFavorit, Resources.TitNoFavorit, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                new TextBlockHelper().InsertFavouritTextBlockIntoMail(file);
            }
            catch (System.Exception ex)
            {
                // Exceptions are shown here rather than passed back to Office.
                WinTools.DisplayErrorMsg(ex, Resources.MsgErrorCreateMailFromFavorit);
            }
        }

        /// <summary>
        /// Picks a text block of the repository for the favourite and asks for its name.
        /// </summary>
        public void OnChooseFavourite(IRibbonControl control)
        {
            int number = Number(control);
            // The dialog opens in the repository's PrivateFolder path.
            using (OpenFileDialog dialog = new OpenFileDialog { Title = Resources.TitFavoritFilePickerDialog, Filter = "*.rtf|*.rtf", InitialDirectory = RegistryHelper.Instance.RepositoryPaths["PrivateFolder"] })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                string name = WinTools.ShowInputBox(Resources.DlgFavoritTitSetName, Resources.DlgFavoritTitSetName, new TextHelper().GetRtfFileNameWithoutLangCode(dialog.FileName));
                // An empty answer stores nothing, so the slot keeps its previous file and name.
                if (name == string.Empty)
                    return;
                // The file and the name are written only after both have been chosen.
                DVRegistry.WriteStringValue(TextBlockRepositoryModel.FavouritesRegistryPath, "Favorit" + number, dialog.FileName);
                DVRegistry.WriteStringValue(TextBlockRepositoryModel.FavouritesRegistryPath, "FavoritName" + number, name);
            }
            // The whole ribbon is invalidated because the slot's label, image, tips, and rename
            // and delete states all depend on these values.
            _ribbonUI.Invalidate();
        }

        public void OnRenameFavourite(IRibbonControl control)
        {
            int number = Number(control);
            string name = WinTools.ShowInputBox(Resources.DlgFavoritTitRename, Resources.DlgFavoritTitRename, FavouriteName(number));
            // An empty answer keeps the old name.
            if (name == string.Empty)
                return;
            DVRegistry.WriteStringValue(TextBlockRepositoryModel.FavouritesRegistryPath, "FavoritName" + number, name);
            _ribbonUI.Invalidate();
        }

        public void OnDeleteFavourite(IRibbonControl control)
        {
            int number = Number(control);
            // Removing both values empties the slot. FavouriteFile then returns an empty string,
            // which disables rename and delete and turns the star blue.
            DVRegistry.DeleteValue(TextBlockRepositoryModel.FavouritesRegistryPath, "Favorit" + number);
            DVRegistry.DeleteValue(TextBlockRepositoryModel.FavouritesRegistryPath, "FavoritName" + number);
            _ribbonUI.Invalidate();
        }

        public void OnSaveSelectedText(IRibbonControl control)
        {
            SaveTextBlock(true);
        }

        public void OnSaveAllText(IRibbonControl control)
        {
            SaveTextBlock(false);
        }

        public void OnInsertPlaceholder(IRibbonControl control)
        {
            new PlaceholderHelper().InsertPlaceholder();
        }

        public void OnSelectAllPlaceholders(IRibbonControl control)
        {
            // Clamps the stored index into the colour table. For example, with five colours, 7
            // becomes 4 and -1 becomes 0.
            int color = Math.Max(0, Math.Min(SettingsHelper.GetSelectedPlaceholderHighlightColor(), SettingsDialog.HighlightColors.Length - 1));
            new PlaceholderHelper().SelectAllPlaceholders(SettingsDialog.HighlightColors[color]);
        }

        public void OnGotoNextPlaceholder(IRibbonControl control)
        {
            new PlaceholderHelper().GotoNextPlaceholder();
        }

        public void OnGotoPrevPlaceholder(IRibbonControl control)
        {
            new PlaceholderHelper().GotoPrevPlaceholder();
        }

        public void OnSetTextLanguage(IRibbonControl control)
        {
            new TextBlockHelper().SetSelectedTextLanguage(1);
        }

        public void OnChooseLanguageDialect(IRibbonControl control)
        {
            // The own-language label is asked for again only when the dialog reports a change,
            // since that label shows the first spell checker language.
            if (new TextBlockHelper().ShowDialogSpellCheckerDialect(1))
                _ribbonUI.InvalidateControl(RibbonConst.cmdSetTextLanguageOwn);
        }

        /// <summary>
        /// Saved settings take effect at once: the repository paths and limits are read again and
        /// the open panes rebuild their trees.
        /// </summary>
        public void OnSettings(IRibbonControl control)
        {
            using (SettingsDialog dialog = new SettingsDialog())
            {
                // Leaving on cancel still disposes the dialog through the using block.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
            }
            // Runs only after OK. The settings are read again first, then the text blocks are
            // recounted and the open repository views are rebuilt.
            ThisAddIn.ReadSettings();
            new TreeHelper().GetAllTextBlocksCount();
            RepositoryHelper.Instance.RebuildRepositoryView(true);
            _ribbonUI.Invalidate();
        }

        public void OnHelp(IRibbonControl control)
        {
            WinTools.OpenURL(HelpFile(HelpFileName));
        }

        public void OnTips(IRibbonControl control)
        {
            WinTools.OpenURL(HelpFile(TipsFileName));
        }

        public void OnHomepage(IRibbonControl control)
        {
            WinTools.OpenURL(Homepage());
        }

        /// <summary>
        /// The about box with the licence; its debug mode box shows or hides the debug group.
        /// </summary>
        public void OnShowInfos(IRibbonControl control)
        {
            // Yes from the about box means debug mode is on; any other result writes 0.
            bool debugMode = WinTools.ShowAboutDlg(Assembly.GetExecutingAssembly(), null, ApplicationHelper.DebugMode == 1, LicenceHelper.GetLZInfoForAboutDlg()) == DialogResult.Yes;
            DVRegistry.WriteValue(RegistryHelper.RegistryPath, "DebugMode", debugMode ? 1 : 0);
            // Only the debug group's visibility changes, so only that group is invalidated.
            _ribbonUI.InvalidateControl(RibbonConst.grpDebug);
        }

        public void OnShowLZDialog(IRibbonControl control)
        {
            LicenceHelper.ShowLZDialog();
        }

        public void OnOpenLogFile(IRibbonControl control)
        {
            // Nothing happens when the log file does not exist.
            if (File.Exists(DVLogger.Instance.FileName))
                WinTools.OpenFileInExternalEditor(DVLogger.Instance.FileName);
        }

        public void OnOpenSettingsPathInExplorer(IRibbonControl control)
        {
            string settingsFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            // The per-user configuration folder may not exist yet. CreateDirectory makes it, and
            // does nothing when it already exists, so Explorer can always open it.
            Directory.CreateDirectory(Path.GetDirectoryName(settingsFile));
            WinTools.OpenWindowsExplorer(Path.GetDirectoryName(settingsFile));
        }

        public void OnDeleteLicense(IRibbonControl control)
        {
            LicenceHelper.DeleteLicense();
        }

        #endregion

        #region Helpers

        private static string GetResourceText(string resourceName)
        {
            using (StreamReader resourceReader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName)))
            {
                return resourceReader.ReadToEnd();
            }
        }

        private static string Text(string name)
        {
            // Returns null when the resource is missing, which drives the fallback chains in
            // GetLabel and GetScreenTip.
            return Resources.ResourceManager.GetString(name, Resources.Culture);
        }

        /// <summary>
        /// The id without a favourite's number.
        /// </summary>
        private static string BaseId(string id)
        {
            // Only trailing digits are removed, so abc12 becomes abc, and an id with no trailing
            // digits is returned unchanged. An id whose own name ends in a digit loses that digit
            // too.
            return id.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
        }

        private static int Number(IRibbonControl control)
        {
            // Parses the digits that BaseId removed, so abc12 gives 12.
            return DVConvert.ToInt(control.Id.Substring(BaseId(control.Id).Length));
        }

        private static string FavouriteFile(int number)
        {
            // Returns an empty string when the slot has no stored file, and callers treat that as
            // an empty slot.
            return DVRegistry.ReadStringValue(TextBlockRepositoryModel.FavouritesRegistryPath, "Favorit" + number, string.Empty);
        }

        private static string FavouriteName(int number)
        {
            return DVRegistry.ReadStringValue(TextBlockRepositoryModel.FavouritesRegistryPath, "FavoritName" + number, string.Empty);
        }

        private static string LanguageName(int languageId)
        {
            try
            {
                // An unknown language id throws CultureNotFoundException, which is an
                // ArgumentException, and the generic language group label is returned instead.
                return new CultureInfo(languageId).DisplayName;
            }
            catch (ArgumentException)
            {
                return Resources.LanguageGroupLabel;
            }
        }

        private static string HelpFile(string name)
        {
            // Passes the UI culture's two-letter code, such as de, so that a language-specific
            // document can be found.
            return WinTools.GetHelpFile(name, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
        }

        private static string Homepage()
        {
            return DVRegistry.ReadStringValue(RegistryHelper.RegistryPath, "Homepage", string.Empty);
        }

        private static CustomTaskPane TaskPane(IRibbonControl control)
        {
            // A context that is not an Inspector becomes null through as. The null-conditional
            // operator yields null when no wrapper is returned.
            return Globals.ThisAddIn.GetWrapper(control.Context as Inspector)?.MyCustomTaskPane;
        }

        /// <summary>
        /// A saved block counts against the licence's limit at once, and the open panes show it.
        /// </summary>
        private static void SaveTextBlock(bool onlySelectedText)
        {
            // The recount and rebuild run only when the helper reports that the save succeeded.
            if (new TextBlockHelper().SaveTextBlock(onlySelectedText))
            {
                new TreeHelper().GetAllTextBlocksCount();
                RepositoryHelper.Instance.RebuildRepositoryView(true);
            }
        }

        #endregion
    }
}
