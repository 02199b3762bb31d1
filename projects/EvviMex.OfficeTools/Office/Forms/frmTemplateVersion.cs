/*
 * Edits four template variables through parallel label and text box arrays, both indexed like
 * csVariables. The constructor builds the controls, loads each value and sets read-only and Cancel
 * visibility from bEdit, then sets the texts. On OK, edit mode writes every box back to the
 * collection; otherwise OK just closes.
 */
namespace EvviMex.OfficeTools.Office.Forms
{
    using EvviMex.Collections;
    using EvviMex.OfficeTools.Constants;
    using EvviMex.OfficeTools.Office.Properties;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the template name, type, version and language stored in a variable collection. In
    /// edit mode the values can be changed and are written back on OK.
    /// </summary>
    public class frmTemplateVersion : Form
    {
        /// <summary>
        /// This order fixes the array indices, including the literal 0 to 3 used in InitLanguage.
        /// </summary>
        private static readonly string[] csVariables = { VariableNames.TemplateName, VariableNames.TemplateType, VariableNames.TemplateVersion, VariableNames.TemplateLanguage };

        private readonly IVariableCollection _vc;
        private readonly bool _edit;
        private Label[] lblNames;
        private TextBox[] txtValues;
        private Button cmdOk;
        private Button cmdCancel;

        public frmTemplateVersion(IVariableCollection vc, bool bEdit)
        {
            this._vc = vc;
            this._edit = bEdit;
            this.InitializeComponent();
            for (int i = 0; i < csVariables.Length; i++)
            {
                // string.Empty is passed as the default value for each read.
                this.txtValues[i].Text = vc.GetVariable<string>(csVariables[i], string.Empty);
                this.txtValues[i].ReadOnly = !bEdit;
            }
            // Without edit mode there is nothing to cancel.
            this.cmdCancel.Visible = bEdit;
            // InitLanguage fills labels that InitializeComponent created, so it has to run after
            // it.
            this.InitLanguage();
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (this._edit)
            {
                for (int i = 0; i < csVariables.Length; i++)
                {
                    // All four variables are written, unchanged ones too, with leading and
                    // trailing spaces removed.
                    this._vc.SetVariable<string>(csVariables[i], this.txtValues[i].Text.Trim());
                }
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblNames = new Label[csVariables.Length];
            this.txtValues = new TextBox[csVariables.Length];
            for (int i = 0; i < csVariables.Length; i++)
            {
                this.lblNames[i] = new Label { Location = new Point(12, 15 + i * 32), Size = new Size(120, 20) };
                this.txtValues[i] = new TextBox { Name = "txt" + csVariables[i], Location = new Point(140, 12 + i * 32), Size = new Size(260, 22) };
                this.Controls.Add(this.lblNames[i]);
                this.Controls.Add(this.txtValues[i]);
            }
            this.cmdOk = new Button { Name = "cmdOk", Location = new Point(140, 145), Size = new Size(125, 30) };
            this.cmdCancel = new Button { Name = "cmdCancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 145), Size = new Size(125, 30) };
            this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdCancel);
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(415, 187);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        private void InitLanguage()
        {
            this.Text = Resources.frmTemplateVersion;
            this.lblNames[0].Text = Resources.frmTemplateVersion_lblTemplateName;
            this.lblNames[1].Text = Resources.frmTemplateVersion_lblTemplateType;
            this.lblNames[2].Text = Resources.frmTemplateVersion_lblTemplateVersion;
            this.lblNames[3].Text = Resources.frmTemplateVersion_lblTemplateLanguage;
            this.cmdOk.Text = Resources.cmdOk;
            this.cmdCancel.Text = Resources.cmdCancel;
        }
    }
}
