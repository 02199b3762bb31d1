/*
 * Extends the name prompt with a language drop-down, built from the semicolon-separated language
 * list plus a neutral entry whose key is empty. Accept needs a valid name and a selected language.
 * It then joins the name, an underscore and the selected language key into FileName. FileExtension
 * and FileFilter are fixed RTF values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EvviMex;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.Helpers;
using OutlookExplorer.Properties;

namespace OutlookExplorer.Windows
{
    /// <summary>
    /// Asks for name and language of a new text block. FileName is the name with the language
    /// suffix ("Offer_de", or "Offer_" for neutral); FileExtension and FileFilter serve the save
    /// dialog.
    /// </summary>
    public class SelectLanguageDialog : NameInputDialog
    {
        private readonly Dictionary<string, string> _languages;
        private Label LanguageLabel;
        private ComboBox LanguageComboBox;

        /// <summary>
        /// Offers the supported languages (registry SupportedLanguages, else the INI default) and
        /// neutral; the stored language filter is preselected.
        /// </summary>
        public SelectLanguageDialog()
            : base(Resources.txtLanguageDialogHeader, Resources.lblFileNameLabelText, string.Empty)
        {
            string supported = DVRegistry.ReadStringValue(RegistryHelper.RegistryPath, "SupportedLanguages", string.Empty);
            if (string.IsNullOrEmpty(supported))
            {
                supported = IniHelper.Instance.AppSettings.DefaultSupportedLanguages;
            }
            // Empty entries from doubled or trailing semicolons are dropped before the codes are
            // turned into display names.
            _languages = new TextHelper().TranslateLangCodes(supported.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            _languages.Add(string.Empty, Resources.txtNeutral);

            LanguageLabel = new Label { AutoSize = true, Location = new Point(12, 62), Name = "LanguageLabel", Text = Resources.lblLanguageLabelText };
            LanguageComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 59), Name = "LanguageComboBox", Size = new Size(252, 21) };
            // The items are the dictionary's display names. Keys and Values enumerate in the same
            // order, so Accept can use an item's index to find its key again.
            LanguageComboBox.Items.AddRange(_languages.Values.ToArray());
            string filter = DVRegistry.ReadStringValue(RegistryHelper.RegistryPath, "TextBlockLanguageFilter", string.Empty);
            // IndexOf gives -1 when the stored filter is not among the keys, which leaves the list
            // with no selection. An empty stored filter matches the neutral entry's empty key and
            // selects it.
            LanguageComboBox.SelectedIndex = _languages.Keys.ToList().IndexOf(filter);
            Controls.Add(LanguageLabel);
            Controls.Add(LanguageComboBox);
        }

        public string FileName { get; private set; }

        public string FileExtension
        {
            get { return ".rtf"; }
        }

        public string FileFilter
        {
            get { return "RTF (*.rtf)|*.rtf"; }
        }

        protected override bool Accept(string name)
        {
            if (string.IsNullOrEmpty(name) || !new TextHelper().IsValidName(name))
            {
                return Refuse(Resources.txtChooseAvalidFilename);
            }
            if (LanguageComboBox.SelectedIndex < 0)
            {
                return Refuse(Resources.txtChooseAvalidLanguage);
            }
            // Example: the name Report with a selected entry whose key is en gives Report_en.
            FileName = name + "_" + _languages.Keys.ElementAt(LanguageComboBox.SelectedIndex);
            return true;
        }
    }
}
