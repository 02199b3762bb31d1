/*
 * Collects style-deletion criteria in a dialog and passes them to the WordDocumentAdapter, which
 * either deletes the matching styles or only simulates the deletion. On load, the control values
 * are restored from a registry path, with defaults for the "all names" option and the character
 * and paragraph style checkboxes. If a prefix option is chosen, its trimmed text must not be
 * empty, or nothing runs. After a run that returns a non-negative count, the count is shown, the
 * affected style names are listed, and the current control values are saved back to the same path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvviMex;
using EvviMex.Collections;
using EvviMex.OfficeTools;
using EvviMex.OfficeTools.Word;
using EvviMex.OfficeTools.Word.Properties;

namespace EvviMex.OfficeTools.Word.Forms
{
    public partial class frmDeleteStyles : Form
    {
        /// <summary>
        /// Used by both load and save, so the settings only carry over between sessions while both
        /// calls share this path.
        /// </summary>
        private const String RegPath_Main = @"HKCU\Software\EvviMex\Word\frmDeleteStyles";

        private WordDocumentAdapter _wda;

        public frmDeleteStyles(WordDocumentAdapter wda)
        {
            _wda = wda;
            // Must come before InitLanguage, which sets text on controls that InitializeComponent
            // creates.
            InitializeComponent();
            InitLanguage();
        }

        private void InitLanguage ()
        {
            DVLanguage.UpdateLanguageInForm(this, Properties.Resources.ResourceManager);
            cmdCancel.Text = Properties.Resources.cmdCancel;  // Übersteuert durch globale Resource
        }

        private void frmDeleteStyles_Load(object sender, EventArgs e)
        {
            VariableCollection r = new VariableCollection();
            r.Add(optAll.Name, true);
            r.Add(chkCharacterStyles.Name, true);
            r.Add(chkParagraphStyles.Name, true);
            DVRegistry.LoadFormDefaultValues(Controls, RegPath_Main, true, r);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            int count = 0;
            string stringStylePrefix = String.Empty;
            List<String> deletedStyles = null;
            // The pair sent is ("", false) for optAll, (text, false) for optNotPrefix and (text,
            // true) for optPrefix. So optAll and optNotPrefix differ only by whether the prefix is
            // empty.
            Boolean blnHavePrefix = false;

            if (optNotPrefix.Checked)
            {
                blnHavePrefix = false;
                stringStylePrefix = txtNotPrefix.Text.Trim();
                if (String.IsNullOrEmpty(stringStylePrefix))
                {
                    MessageBox.Show(EvviMex.OfficeTools.Word.Properties.Resources.MsgErrorNoStylePrefixNotDelete, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            if (optPrefix.Checked)
            {
                blnHavePrefix = true;
                stringStylePrefix = txtPrefix.Text.Trim();
                if (String.IsNullOrEmpty(stringStylePrefix))
                {
                    MessageBox.Show(EvviMex.OfficeTools.Word.Properties.Resources.MsgErrorNoStylePrefixDelete, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            count = _wda.DeleteStyles(
            
                stringStylePrefix,
                chkNotInUse.Checked,
                blnHavePrefix,
                chkCharacterStyles.Checked,
                chkParagraphStyles.Checked,
                chkTableStyles.Checked,
                chkListStyles.Checked,
                chkSimulate.Checked,
                out deletedStyles);

            // A negative count skips the messages, the output list and the saving, so settings
            // persist only after such a run, whether simulated or real.
            if (count >= 0)
            {
                if (chkSimulate.Checked)
                {
                    MessageBox.Show(String.Format(EvviMex.OfficeTools.Word.Properties.Resources.MsgInfoCountStylesDeletedSimulation, count), Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(String.Format(EvviMex.OfficeTools.Word.Properties.Resources.MsgInfoCountStylesDeleted, count), Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                txtOutput.Text = StringTools.StringListToString(deletedStyles, Environment.NewLine);
                DVRegistry.SaveFormDefaultValues(this.Controls, RegPath_Main, true);
            }
        }
    }
}
