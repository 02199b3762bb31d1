using EvviMex;
using System;
using System.IO;
using System.Windows.Forms;

namespace LeavePlanner.Forms
{
    /// <summary>
    /// Developer tool: the settings of a new planner template. On OK they are written to the
    /// TemplateCreator (base workbook, calendar type, start date, number of absence types,
    /// language version, IXTEREN).
    /// </summary>
    public partial class frmCreateNewTemplate : Form
    {
        private TemplateCreator _creator;

        public frmCreateNewTemplate(TemplateCreator creator)
        {
            InitializeComponent();
            _creator = creator;
            Init();
        }

        private void Init()
        {
            txtTemplateFile.Text = string.IsNullOrEmpty(_creator._templateFile) ? Path.Combine(DVFile.GetExePath(), "Templates", "Base.xltx") : _creator._templateFile;
            optTypeV34.Checked = _creator._templateType == TemplateType.TemplateTypeV34;
            optTypeV44.Checked = !optTypeV34.Checked;
            dtStartDate.Value = new DateTime(DateTime.Today.Year + 1, 1, 1);
            cboCountLegend.Items.AddRange(new object[] { LPConst.ActionSize12, LPConst.ActionSize24, LPConst.ActionSize36 });
            cboCountLegend.SelectedItem = _creator._countLegend;
            if (cboCountLegend.SelectedIndex < 0)
            {
                cboCountLegend.SelectedIndex = 0;
            }
            // "de-DE" gives the German default absence texts (see LegendHelper.GetDefaultActions).
            cboLanguage.Items.AddRange(new object[] { "de-CH", "de-DE", "en" });
            cboLanguage.SelectedIndex = 0;
            chkIXTEREN.Checked = _creator._isIXTEREN;
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.FileName = txtTemplateFile.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtTemplateFile.Text = dlg.FileName;
                }
            }
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (!DVFile.FileExistsEx(txtTemplateFile.Text))
            {
                errorProvider1.SetError(txtTemplateFile, "Die Datei wurde nicht gefunden.");
                return;
            }
            _creator._templateFile = txtTemplateFile.Text;
            _creator._templateType = optTypeV34.Checked ? TemplateType.TemplateTypeV34 : TemplateType.TemplateTypeV44;
            // TemplateCreator expects the date at midnight, the first day of the calendar.
            _creator._startDate = dtStartDate.Value.Date;
            _creator._countLegend = (int)cboCountLegend.SelectedItem;
            _creator._languageVersion = (string)cboLanguage.SelectedItem;
            _creator._isIXTEREN = chkIXTEREN.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
