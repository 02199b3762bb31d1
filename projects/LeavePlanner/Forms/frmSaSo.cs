/*
 * Lets the user decide, separately for Mondays, Fridays, Saturdays and Sundays, whether to hide
 * them, show them or leave them unchanged. Each day has a group box with three radio buttons, and
 * resource strings replace the designer captions after the controls are built. On OK, each group's
 * checked button becomes an int (1 hide, -1 show, 0 unchanged) and is stored in a day-named
 * settings variable. Controls are looked up by composed name strings, so their Name values must
 * follow the grp/opt pattern.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LeavePlanner.Properties;

namespace LeavePlanner.Forms
{
	public class frmSaSo : Form
    {

		private IContainer components;

		private Label lblInfo;

		private Button cmdOk;

		private Button cmdCancel;

		private GroupBox grpSo;

		private RadioButton optSo;

		private RadioButton optSoShow;

		private RadioButton optSoHide;

		private GroupBox grpSa;

		private RadioButton optSa;

		private RadioButton optSaShow;

		private RadioButton optSaHide;

		private GroupBox grpFr;

		private RadioButton optFr;

		private RadioButton optFrShow;

		private RadioButton optFrHide;

		private GroupBox grpMo;

		private RadioButton optMo;

		private RadioButton optMoShow;

		private RadioButton optMoHide;

		public frmSaSo()
		{
			InitializeComponent();
			// Must run after InitializeComponent, because it writes into the controls created
			// there.
			InitLanguage();
			Init();
		}
		private void Init()
		{
		}
		private void InitLanguage()
		{
			Text = Resources.frmSaSo;
			grpMo.Text = Resources.frmSaSo_grpMo;
			grpFr.Text = Resources.frmSaSo_grpFr;
			grpSa.Text = Resources.frmSaSo_grpSa;
			grpSo.Text = Resources.frmSaSo_grpSo;
			optMoHide.Text = Resources.frmSaSo_optHide;
			optMo.Text = Resources.frmSaSo_opt;
			optMoShow.Text = Resources.frmSaSo_optShow;


			// All four groups reuse the Monday captions, so one set of resource strings covers
			// every day.
			optFrHide.Text = optMoHide.Text;
			optSaHide.Text = optMoHide.Text;
			optSoHide.Text = optMoHide.Text;

			optFr.Text = optMo.Text;
			optSa.Text = optMo.Text;
			optSo.Text = optMo.Text;

			optFrShow.Text = optMoShow.Text;
			optSaShow.Text = optMoShow.Text;
			optSoShow.Text = optMoShow.Text;

			lblInfo.Text = Resources.frmSaSo_lblInfo;

			cmdOk.Text = Resources.cmdOk;
			cmdCancel.Text = Resources.cmdCancel;
		}

        private void cmdOk_Click(object sender, EventArgs e)
        {
			// The settings are written before DialogResult closes the modal dialog.
			MyGlobals.Instance.MySettings.VC.SetVariable<int>("HideMonday", GetValueFromGroup("Mo"));
			MyGlobals.Instance.MySettings.VC.SetVariable<int>("HideFriday", GetValueFromGroup("Fr"));
			MyGlobals.Instance.MySettings.VC.SetVariable<int>("HideSaturday", GetValueFromGroup("Sa"));
			MyGlobals.Instance.MySettings.VC.SetVariable<int>("HideSunday", GetValueFromGroup("So"));
			
			DialogResult = DialogResult.OK;
		}

        private void cmdCancel_Click(object sender, EventArgs e)
        {
			DialogResult = DialogResult.Cancel;
        }


		/// <summary>
		/// Maps the group's checked button to -1 for Show, 1 for Hide and 0 otherwise. For example,
		/// "Fr" finds grpFr, then optFrShow and optFrHide inside it.
		/// </summary>
		private int GetValueFromGroup(string groupID)
		{
            if (((this.Controls["grp" + groupID].Controls["opt" + groupID + "Show"]) as RadioButton).Checked)
            {
				return -1;
            }
			if (((this.Controls["grp" + groupID].Controls["opt" + groupID + "Hide"]) as RadioButton).Checked)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Reverses GetValueFromGroup. A value other than 1, 0 or -1 leaves the group's selection
		/// as it is.
		/// </summary>
		private void SetValueToGroup(string groupID,int value)
		{
			switch (value)
			{
				case 1:
					((this.Controls["grp" + groupID].Controls["opt" + groupID + "Hide"]) as RadioButton).Checked = true;
					break;
				case 0:
					((this.Controls["grp" + groupID].Controls["opt" + groupID]) as RadioButton).Checked = true;
					break;
				case -1:
					((this.Controls["grp" + groupID].Controls["opt" + groupID + "Show"]) as RadioButton).Checked = true;
					break;
			}
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmSaSo));
			lblInfo = new Label();
			cmdOk = new Button();
			cmdCancel = new Button();
			grpSa = new GroupBox();
			optSa = new RadioButton();
			optSaShow = new RadioButton();
			optSaHide = new RadioButton();
			grpSo = new GroupBox();
			optSo = new RadioButton();
			optSoShow = new RadioButton();
			optSoHide = new RadioButton();
			grpFr = new GroupBox();
			optFr = new RadioButton();
			optFrShow = new RadioButton();
			optFrHide = new RadioButton();
			grpMo = new GroupBox();
			optMo = new RadioButton();
			optMoShow = new RadioButton();
			optMoHide = new RadioButton();
			grpSa.SuspendLayout();
			grpSo.SuspendLayout();
			grpFr.SuspendLayout();
			grpMo.SuspendLayout();
			SuspendLayout();
			lblInfo.Dock = DockStyle.Top;
			lblInfo.Location = new Point(6, 6);
			lblInfo.Name = "lblInfo";
			lblInfo.Size = new Size(659, 117);
			lblInfo.TabIndex = 4;
			lblInfo.Text = resources.GetString("lblInfo.Text");
			cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmdOk.Location = new Point(380, 396);
			cmdOk.Name = "cmdOk";
			cmdOk.Size = new Size(136, 34);
			cmdOk.TabIndex = 1;
			cmdOk.Text = "Ok";
			cmdOk.UseVisualStyleBackColor = true;
			cmdOk.Click += cmdOk_Click;
			cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmdCancel.DialogResult = DialogResult.Cancel;
			cmdCancel.Location = new Point(526, 396);
			cmdCancel.Name = "cmdCancel";
			cmdCancel.Size = new Size(136, 34);
			cmdCancel.TabIndex = 2;
			cmdCancel.Text = "Abbrechen";
			cmdCancel.UseVisualStyleBackColor = true;
			cmdCancel.Click += cmdCancel_Click;
			grpSa.Controls.Add(optSa);
			grpSa.Controls.Add(optSaShow);
			grpSa.Controls.Add(optSaHide);
			grpSa.Dock = DockStyle.Top;
			grpSa.Location = new Point(6, 255);
			grpSa.Name = "grpSa";
			grpSa.Size = new Size(659, 66);
			grpSa.TabIndex = 5;
			grpSa.TabStop = false;
			grpSa.Text = "Alle Samstage";
			optSa.AutoSize = true;
			optSa.Checked = true;
			optSa.Location = new Point(213, 25);
			optSa.Name = "optSa";
			optSa.Size = new Size(120, 20);
			optSa.TabIndex = 2;
			optSa.TabStop = true;
			optSa.Text = "Nicht verändern";
			optSa.UseVisualStyleBackColor = true;
			optSaShow.AutoSize = true;
			optSaShow.Location = new Point(431, 25);
			optSaShow.Name = "optSaShow";
			optSaShow.Size = new Size(94, 20);
			optSaShow.TabIndex = 1;
			optSaShow.Text = "Einblenden";
			optSaShow.UseVisualStyleBackColor = true;
			optSaHide.AutoSize = true;
			optSaHide.Location = new Point(6, 25);
			optSaHide.Name = "optSaHide";
			optSaHide.Size = new Size(98, 20);
			optSaHide.TabIndex = 0;
			optSaHide.Text = "Ausblenden";
			optSaHide.UseVisualStyleBackColor = true;
			grpSo.Controls.Add(optSo);
			grpSo.Controls.Add(optSoShow);
			grpSo.Controls.Add(optSoHide);
			grpSo.Dock = DockStyle.Top;
			grpSo.Location = new Point(6, 321);
			grpSo.Name = "grpSo";
			grpSo.Size = new Size(659, 66);
			grpSo.TabIndex = 6;
			grpSo.TabStop = false;
			grpSo.Text = "Alle Sonntage";
			optSo.AutoSize = true;
			optSo.Checked = true;
			optSo.Location = new Point(213, 25);
			optSo.Name = "optSo";
			optSo.Size = new Size(120, 20);
			optSo.TabIndex = 2;
			optSo.TabStop = true;
			optSo.Text = "Nicht verändern";
			optSo.UseVisualStyleBackColor = true;
			optSoShow.AutoSize = true;
			optSoShow.Location = new Point(431, 25);
			optSoShow.Name = "optSoShow";
			optSoShow.Size = new Size(94, 20);
			optSoShow.TabIndex = 1;
			optSoShow.Text = "Einblenden";
			optSoShow.UseVisualStyleBackColor = true;
			optSoHide.AutoSize = true;
			optSoHide.Location = new Point(6, 25);
			optSoHide.Name = "optSoHide";
			optSoHide.Size = new Size(98, 20);
			optSoHide.TabIndex = 0;
			optSoHide.Text = "Ausblenden";
			optSoHide.UseVisualStyleBackColor = true;
			grpFr.Controls.Add(optFr);
			grpFr.Controls.Add(optFrShow);
			grpFr.Controls.Add(optFrHide);
			grpFr.Dock = DockStyle.Top;
			grpFr.Location = new Point(6, 189);
			grpFr.Name = "grpFr";
			grpFr.Size = new Size(659, 66);
			grpFr.TabIndex = 6;
			grpFr.TabStop = false;
			grpFr.Text = "Alle Freitage";
			optFr.AutoSize = true;
			optFr.Checked = true;
			optFr.Location = new Point(213, 26);
			optFr.Name = "optFr";
			optFr.Size = new Size(120, 20);
			optFr.TabIndex = 2;
			optFr.TabStop = true;
			optFr.Text = "Nicht verändern";
			optFr.UseVisualStyleBackColor = true;
			optFrShow.AutoSize = true;
			optFrShow.Location = new Point(431, 26);
			optFrShow.Name = "optFrShow";
			optFrShow.Size = new Size(94, 20);
			optFrShow.TabIndex = 1;
			optFrShow.Text = "Einblenden";
			optFrShow.UseVisualStyleBackColor = true;
			optFrHide.AutoSize = true;
			optFrHide.Location = new Point(6, 26);
			optFrHide.Name = "optFrHide";
			optFrHide.Size = new Size(98, 20);
			optFrHide.TabIndex = 0;
			optFrHide.Text = "Ausblenden";
			optFrHide.UseVisualStyleBackColor = true;
			grpMo.Controls.Add(optMo);
			grpMo.Controls.Add(optMoShow);
			grpMo.Controls.Add(optMoHide);
			grpMo.Dock = DockStyle.Top;
			grpMo.Location = new Point(6, 123);
			grpMo.Name = "grpMo";
			grpMo.Size = new Size(659, 66);
			grpMo.TabIndex = 7;
			grpMo.TabStop = false;
			grpMo.Text = "Alle Montage";
			optMo.AutoSize = true;
			optMo.Checked = true;
			optMo.Location = new Point(213, 28);
			optMo.Name = "optMo";
			optMo.Size = new Size(120, 20);
			optMo.TabIndex = 2;
			optMo.TabStop = true;
			optMo.Text = "Nicht verändern";
			optMo.UseVisualStyleBackColor = true;
			optMoShow.AutoSize = true;
			optMoShow.Location = new Point(431, 28);
			optMoShow.Name = "optMoShow";
			optMoShow.Size = new Size(94, 20);
			optMoShow.TabIndex = 1;
			optMoShow.Text = "Einblenden";
			optMoShow.UseVisualStyleBackColor = true;
			optMoHide.AutoSize = true;
			optMoHide.Location = new Point(6, 28);
			optMoHide.Name = "optMoHide";
			optMoHide.Size = new Size(98, 20);
			optMoHide.TabIndex = 0;
			optMoHide.Text = "Ausblenden";
			optMoHide.UseVisualStyleBackColor = true;
			base.AcceptButton = cmdOk;
			base.AutoScaleDimensions = new SizeF(8f, 16f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = cmdCancel;
			base.ClientSize = new Size(671, 439);
			base.Controls.Add(grpSo);
			base.Controls.Add(grpSa);
			base.Controls.Add(grpFr);
			base.Controls.Add(grpMo);
			base.Controls.Add(lblInfo);
			base.Controls.Add(cmdCancel);
			base.Controls.Add(cmdOk);
			base.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.Margin = new Padding(4);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmSaSo";
			base.Padding = new Padding(6);
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterParent;
			Text = "Bestimmte Wochentage ausblenden";
			grpSa.ResumeLayout(false);
			grpSa.PerformLayout();
			grpSo.ResumeLayout(false);
			grpSo.PerformLayout();
			grpFr.ResumeLayout(false);
			grpFr.PerformLayout();
			grpMo.ResumeLayout(false);
			grpMo.PerformLayout();
			ResumeLayout(false);
		}
	}
}
