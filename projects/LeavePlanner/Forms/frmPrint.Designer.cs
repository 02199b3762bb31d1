namespace LeavePlanner.Forms
{
    partial class frmPrint
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrint));
            this.panelInfo = new System.Windows.Forms.Panel();
            this.lblInfo = new System.Windows.Forms.TextBox();
            this.grpTime = new System.Windows.Forms.GroupBox();
            this.cboKWEnd = new System.Windows.Forms.ComboBox();
            this.cboKWStart = new System.Windows.Forms.ComboBox();
            this.cboMonthEnd = new System.Windows.Forms.ComboBox();
            this.cboMonthStart = new System.Windows.Forms.ComboBox();
            this.dtDayEnd = new System.Windows.Forms.DateTimePicker();
            this.dtDayStart = new System.Windows.Forms.DateTimePicker();
            this.lblTo3 = new System.Windows.Forms.Label();
            this.lblFrom3 = new System.Windows.Forms.Label();
            this.lblTo2 = new System.Windows.Forms.Label();
            this.lblFrom2 = new System.Windows.Forms.Label();
            this.lblTo1 = new System.Windows.Forms.Label();
            this.lblFrom1 = new System.Windows.Forms.Label();
            this.optDay = new System.Windows.Forms.RadioButton();
            this.optKW = new System.Windows.Forms.RadioButton();
            this.optMonth = new System.Windows.Forms.RadioButton();
            this.optNothing = new System.Windows.Forms.RadioButton();
            this.optFullYear = new System.Windows.Forms.RadioButton();
            this.grpLayout = new System.Windows.Forms.GroupBox();
            this.chkHideSo = new System.Windows.Forms.CheckBox();
            this.chkHideSa = new System.Windows.Forms.CheckBox();
            this.chkHideFr = new System.Windows.Forms.CheckBox();
            this.lblInfoPlatzsparen = new System.Windows.Forms.Label();
            this.chkHideMo = new System.Windows.Forms.CheckBox();
            this.chkPrintLegend = new System.Windows.Forms.CheckBox();
            this.chkResetHPagebreaks = new System.Windows.Forms.CheckBox();
            this.lblPercent = new System.Windows.Forms.Label();
            this.numZoom = new System.Windows.Forms.NumericUpDown();
            this.lblZoom = new System.Windows.Forms.Label();
            this.lblVerticalBreak = new System.Windows.Forms.Label();
            this.cboPageBreakAfter = new System.Windows.Forms.ComboBox();
            this.lblPagebreakAfter = new System.Windows.Forms.Label();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.cmdApplyAndPreview = new System.Windows.Forms.Button();
            this.grpStatistic = new System.Windows.Forms.GroupBox();
            this.lblInfoStatistik = new System.Windows.Forms.Label();
            this.chkCalculateStatistic = new System.Windows.Forms.CheckBox();
            this.panelInfo.SuspendLayout();
            this.grpTime.SuspendLayout();
            this.grpLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.grpStatistic.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelInfo
            // 
            this.panelInfo.Controls.Add(this.lblInfo);
            this.panelInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelInfo.Location = new System.Drawing.Point(6, 6);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(844, 82);
            this.panelInfo.TabIndex = 0;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInfo.Location = new System.Drawing.Point(0, 0);
            this.lblInfo.Multiline = true;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.ReadOnly = true;
            this.lblInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblInfo.ShortcutsEnabled = false;
            this.lblInfo.Size = new System.Drawing.Size(844, 82);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.TabStop = false;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // grpTime
            // 
            this.grpTime.Controls.Add(this.cboKWEnd);
            this.grpTime.Controls.Add(this.cboKWStart);
            this.grpTime.Controls.Add(this.cboMonthEnd);
            this.grpTime.Controls.Add(this.cboMonthStart);
            this.grpTime.Controls.Add(this.dtDayEnd);
            this.grpTime.Controls.Add(this.dtDayStart);
            this.grpTime.Controls.Add(this.lblTo3);
            this.grpTime.Controls.Add(this.lblFrom3);
            this.grpTime.Controls.Add(this.lblTo2);
            this.grpTime.Controls.Add(this.lblFrom2);
            this.grpTime.Controls.Add(this.lblTo1);
            this.grpTime.Controls.Add(this.lblFrom1);
            this.grpTime.Controls.Add(this.optDay);
            this.grpTime.Controls.Add(this.optKW);
            this.grpTime.Controls.Add(this.optMonth);
            this.grpTime.Controls.Add(this.optNothing);
            this.grpTime.Controls.Add(this.optFullYear);
            this.grpTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpTime.Location = new System.Drawing.Point(6, 88);
            this.grpTime.Name = "grpTime";
            this.grpTime.Size = new System.Drawing.Size(844, 219);
            this.grpTime.TabIndex = 0;
            this.grpTime.TabStop = false;
            this.grpTime.Text = "Zeitbereich wählen";
            // 
            // cboKWEnd
            // 
            this.cboKWEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboKWEnd.FormattingEnabled = true;
            this.cboKWEnd.Location = new System.Drawing.Point(634, 101);
            this.cboKWEnd.Name = "cboKWEnd";
            this.cboKWEnd.Size = new System.Drawing.Size(184, 24);
            this.cboKWEnd.TabIndex = 8;
            this.cboKWEnd.SelectedIndexChanged += new System.EventHandler(this.FilterKWChanged);
            // 
            // cboKWStart
            // 
            this.cboKWStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboKWStart.FormattingEnabled = true;
            this.cboKWStart.Location = new System.Drawing.Point(387, 101);
            this.cboKWStart.Name = "cboKWStart";
            this.cboKWStart.Size = new System.Drawing.Size(184, 24);
            this.cboKWStart.TabIndex = 7;
            this.cboKWStart.SelectedIndexChanged += new System.EventHandler(this.FilterKWChanged);
            // 
            // cboMonthEnd
            // 
            this.cboMonthEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMonthEnd.FormattingEnabled = true;
            this.cboMonthEnd.Location = new System.Drawing.Point(634, 62);
            this.cboMonthEnd.Name = "cboMonthEnd";
            this.cboMonthEnd.Size = new System.Drawing.Size(184, 24);
            this.cboMonthEnd.TabIndex = 6;
            this.cboMonthEnd.SelectedIndexChanged += new System.EventHandler(this.FilterMonthChanged);
            // 
            // cboMonthStart
            // 
            this.cboMonthStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMonthStart.FormattingEnabled = true;
            this.cboMonthStart.Location = new System.Drawing.Point(387, 64);
            this.cboMonthStart.Name = "cboMonthStart";
            this.cboMonthStart.Size = new System.Drawing.Size(184, 24);
            this.cboMonthStart.TabIndex = 5;
            this.cboMonthStart.SelectedIndexChanged += new System.EventHandler(this.FilterMonthChanged);
            // 
            // dtDayEnd
            // 
            this.dtDayEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDayEnd.Location = new System.Drawing.Point(634, 141);
            this.dtDayEnd.Name = "dtDayEnd";
            this.dtDayEnd.Size = new System.Drawing.Size(184, 22);
            this.dtDayEnd.TabIndex = 10;
            this.dtDayEnd.ValueChanged += new System.EventHandler(this.FilterDayChanged);
            // 
            // dtDayStart
            // 
            this.dtDayStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtDayStart.Location = new System.Drawing.Point(387, 141);
            this.dtDayStart.Name = "dtDayStart";
            this.dtDayStart.Size = new System.Drawing.Size(184, 22);
            this.dtDayStart.TabIndex = 9;
            // 
            // lblTo3
            // 
            this.lblTo3.AutoSize = true;
            this.lblTo3.Location = new System.Drawing.Point(593, 146);
            this.lblTo3.Name = "lblTo3";
            this.lblTo3.Size = new System.Drawing.Size(25, 16);
            this.lblTo3.TabIndex = 14;
            this.lblTo3.Text = "bis";
            this.lblTo3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFrom3
            // 
            this.lblFrom3.AutoSize = true;
            this.lblFrom3.Location = new System.Drawing.Point(343, 146);
            this.lblFrom3.Name = "lblFrom3";
            this.lblFrom3.Size = new System.Drawing.Size(29, 16);
            this.lblFrom3.TabIndex = 13;
            this.lblFrom3.Text = "von";
            this.lblFrom3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTo2
            // 
            this.lblTo2.AutoSize = true;
            this.lblTo2.Location = new System.Drawing.Point(593, 104);
            this.lblTo2.Name = "lblTo2";
            this.lblTo2.Size = new System.Drawing.Size(25, 16);
            this.lblTo2.TabIndex = 12;
            this.lblTo2.Text = "bis";
            this.lblTo2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFrom2
            // 
            this.lblFrom2.AutoSize = true;
            this.lblFrom2.Location = new System.Drawing.Point(343, 104);
            this.lblFrom2.Name = "lblFrom2";
            this.lblFrom2.Size = new System.Drawing.Size(29, 16);
            this.lblFrom2.TabIndex = 11;
            this.lblFrom2.Text = "von";
            this.lblFrom2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTo1
            // 
            this.lblTo1.AutoSize = true;
            this.lblTo1.Location = new System.Drawing.Point(593, 65);
            this.lblTo1.Name = "lblTo1";
            this.lblTo1.Size = new System.Drawing.Size(25, 16);
            this.lblTo1.TabIndex = 8;
            this.lblTo1.Text = "bis";
            this.lblTo1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFrom1
            // 
            this.lblFrom1.AutoSize = true;
            this.lblFrom1.Location = new System.Drawing.Point(343, 65);
            this.lblFrom1.Name = "lblFrom1";
            this.lblFrom1.Size = new System.Drawing.Size(29, 16);
            this.lblFrom1.TabIndex = 7;
            this.lblFrom1.Text = "von";
            this.lblFrom1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // optDay
            // 
            this.optDay.AutoSize = true;
            this.optDay.Location = new System.Drawing.Point(8, 144);
            this.optDay.Name = "optDay";
            this.optDay.Size = new System.Drawing.Size(155, 20);
            this.optDay.TabIndex = 3;
            this.optDay.Text = "Diese Tage anzeigen";
            this.optDay.UseVisualStyleBackColor = true;
            this.optDay.CheckedChanged += new System.EventHandler(this.ChangeTime);
            // 
            // optKW
            // 
            this.optKW.AutoSize = true;
            this.optKW.Location = new System.Drawing.Point(8, 102);
            this.optKW.Name = "optKW";
            this.optKW.Size = new System.Drawing.Size(222, 20);
            this.optKW.TabIndex = 2;
            this.optKW.Text = "Diese Kalenderwochen anzeigen";
            this.optKW.UseVisualStyleBackColor = true;
            this.optKW.CheckedChanged += new System.EventHandler(this.ChangeTime);
            // 
            // optMonth
            // 
            this.optMonth.AutoSize = true;
            this.optMonth.Location = new System.Drawing.Point(8, 65);
            this.optMonth.Name = "optMonth";
            this.optMonth.Size = new System.Drawing.Size(167, 20);
            this.optMonth.TabIndex = 1;
            this.optMonth.Text = "Diese Monate anzeigen";
            this.optMonth.UseVisualStyleBackColor = true;
            this.optMonth.CheckedChanged += new System.EventHandler(this.ChangeTime);
            // 
            // optNothing
            // 
            this.optNothing.AutoSize = true;
            this.optNothing.Location = new System.Drawing.Point(8, 181);
            this.optNothing.Name = "optNothing";
            this.optNothing.Size = new System.Drawing.Size(201, 20);
            this.optNothing.TabIndex = 4;
            this.optNothing.Text = "Kein Tag (Nur Mitarbeiterliste)";
            this.optNothing.UseVisualStyleBackColor = true;
            this.optNothing.CheckedChanged += new System.EventHandler(this.ChangeTime);
            // 
            // optFullYear
            // 
            this.optFullYear.AutoSize = true;
            this.optFullYear.Checked = true;
            this.optFullYear.Location = new System.Drawing.Point(8, 29);
            this.optFullYear.Name = "optFullYear";
            this.optFullYear.Size = new System.Drawing.Size(158, 20);
            this.optFullYear.TabIndex = 0;
            this.optFullYear.TabStop = true;
            this.optFullYear.Text = "Ganzes Jahr anzeigen";
            this.optFullYear.UseVisualStyleBackColor = true;
            this.optFullYear.CheckedChanged += new System.EventHandler(this.ChangeTime);
            // 
            // grpLayout
            // 
            this.grpLayout.Controls.Add(this.chkHideSo);
            this.grpLayout.Controls.Add(this.chkHideSa);
            this.grpLayout.Controls.Add(this.chkHideFr);
            this.grpLayout.Controls.Add(this.lblInfoPlatzsparen);
            this.grpLayout.Controls.Add(this.chkHideMo);
            this.grpLayout.Controls.Add(this.chkPrintLegend);
            this.grpLayout.Controls.Add(this.chkResetHPagebreaks);
            this.grpLayout.Controls.Add(this.lblPercent);
            this.grpLayout.Controls.Add(this.numZoom);
            this.grpLayout.Controls.Add(this.lblZoom);
            this.grpLayout.Controls.Add(this.lblVerticalBreak);
            this.grpLayout.Controls.Add(this.cboPageBreakAfter);
            this.grpLayout.Controls.Add(this.lblPagebreakAfter);
            this.grpLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpLayout.Location = new System.Drawing.Point(6, 307);
            this.grpLayout.Name = "grpLayout";
            this.grpLayout.Size = new System.Drawing.Size(844, 196);
            this.grpLayout.TabIndex = 1;
            this.grpLayout.TabStop = false;
            this.grpLayout.Text = "Seitenlayout";
            // 
            // chkHideSo
            // 
            this.chkHideSo.AutoSize = true;
            this.chkHideSo.Location = new System.Drawing.Point(651, 162);
            this.chkHideSo.Name = "chkHideSo";
            this.chkHideSo.Size = new System.Drawing.Size(117, 20);
            this.chkHideSo.TabIndex = 17;
            this.chkHideSo.Text = "So ausblenden";
            this.chkHideSo.UseVisualStyleBackColor = true;
            // 
            // chkHideSa
            // 
            this.chkHideSa.AutoSize = true;
            this.chkHideSa.Location = new System.Drawing.Point(437, 162);
            this.chkHideSa.Name = "chkHideSa";
            this.chkHideSa.Size = new System.Drawing.Size(117, 20);
            this.chkHideSa.TabIndex = 16;
            this.chkHideSa.Text = "Sa ausblenden";
            this.chkHideSa.UseVisualStyleBackColor = true;
            // 
            // chkHideFr
            // 
            this.chkHideFr.AutoSize = true;
            this.chkHideFr.Location = new System.Drawing.Point(223, 162);
            this.chkHideFr.Name = "chkHideFr";
            this.chkHideFr.Size = new System.Drawing.Size(112, 20);
            this.chkHideFr.TabIndex = 15;
            this.chkHideFr.Text = "Fr ausblenden";
            this.chkHideFr.UseVisualStyleBackColor = true;
            // 
            // lblInfoPlatzsparen
            // 
            this.lblInfoPlatzsparen.AutoSize = true;
            this.lblInfoPlatzsparen.Location = new System.Drawing.Point(6, 136);
            this.lblInfoPlatzsparen.Name = "lblInfoPlatzsparen";
            this.lblInfoPlatzsparen.Size = new System.Drawing.Size(405, 16);
            this.lblInfoPlatzsparen.TabIndex = 14;
            this.lblInfoPlatzsparen.Text = "Platz sparen, indem bestimmte Wochentage ausgeblendet werden:";
            // 
            // chkHideMo
            // 
            this.chkHideMo.AutoSize = true;
            this.chkHideMo.Location = new System.Drawing.Point(9, 162);
            this.chkHideMo.Name = "chkHideMo";
            this.chkHideMo.Size = new System.Drawing.Size(119, 20);
            this.chkHideMo.TabIndex = 13;
            this.chkHideMo.Text = "Mo ausblenden";
            this.chkHideMo.UseVisualStyleBackColor = true;
            // 
            // chkPrintLegend
            // 
            this.chkPrintLegend.AutoSize = true;
            this.chkPrintLegend.Location = new System.Drawing.Point(437, 101);
            this.chkPrintLegend.Name = "chkPrintLegend";
            this.chkPrintLegend.Size = new System.Drawing.Size(185, 20);
            this.chkPrintLegend.TabIndex = 3;
            this.chkPrintLegend.Text = "Legende auch ausdrucken";
            this.chkPrintLegend.UseVisualStyleBackColor = true;
            this.chkPrintLegend.Visible = false;
            // 
            // chkResetHPagebreaks
            // 
            this.chkResetHPagebreaks.AutoSize = true;
            this.chkResetHPagebreaks.Location = new System.Drawing.Point(9, 101);
            this.chkResetHPagebreaks.Name = "chkResetHPagebreaks";
            this.chkResetHPagebreaks.Size = new System.Drawing.Size(274, 20);
            this.chkResetHPagebreaks.TabIndex = 2;
            this.chkResetHPagebreaks.Text = "Horizontale Seitenumbrüche zurücksetzen";
            this.chkResetHPagebreaks.UseVisualStyleBackColor = true;
            // 
            // lblPercent
            // 
            this.lblPercent.AutoSize = true;
            this.lblPercent.Location = new System.Drawing.Point(355, 66);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(19, 16);
            this.lblPercent.TabIndex = 12;
            this.lblPercent.Text = "%";
            // 
            // numZoom
            // 
            this.numZoom.Location = new System.Drawing.Point(255, 64);
            this.numZoom.Maximum = new decimal(new int[] { 400, 0, 0, 0 });
            this.numZoom.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numZoom.Name = "numZoom";
            this.numZoom.Size = new System.Drawing.Size(94, 22);
            this.numZoom.TabIndex = 1;
            this.numZoom.Value = new decimal(new int[] { 80, 0, 0, 0 });
            // 
            // lblZoom
            // 
            this.lblZoom.AutoSize = true;
            this.lblZoom.Location = new System.Drawing.Point(5, 66);
            this.lblZoom.Name = "lblZoom";
            this.lblZoom.Size = new System.Drawing.Size(159, 16);
            this.lblZoom.TabIndex = 3;
            this.lblZoom.Text = "Verkleinern / Vergrössern";
            // 
            // lblVerticalBreak
            // 
            this.lblVerticalBreak.AutoSize = true;
            this.lblVerticalBreak.Location = new System.Drawing.Point(493, 31);
            this.lblVerticalBreak.Name = "lblVerticalBreak";
            this.lblVerticalBreak.Size = new System.Drawing.Size(129, 16);
            this.lblVerticalBreak.TabIndex = 2;
            this.lblVerticalBreak.Text = "(Vertikaler Umbruch)";
            // 
            // cboPageBreakAfter
            // 
            this.cboPageBreakAfter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPageBreakAfter.FormattingEnabled = true;
            this.cboPageBreakAfter.Location = new System.Drawing.Point(255, 28);
            this.cboPageBreakAfter.Name = "cboPageBreakAfter";
            this.cboPageBreakAfter.Size = new System.Drawing.Size(217, 24);
            this.cboPageBreakAfter.TabIndex = 0;
            // 
            // lblPagebreakAfter
            // 
            this.lblPagebreakAfter.AutoSize = true;
            this.lblPagebreakAfter.Location = new System.Drawing.Point(6, 31);
            this.lblPagebreakAfter.Name = "lblPagebreakAfter";
            this.lblPagebreakAfter.Size = new System.Drawing.Size(128, 16);
            this.lblPagebreakAfter.TabIndex = 0;
            this.lblPagebreakAfter.Text = "Seitenumbruch nach";
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOk.Location = new System.Drawing.Point(587, 614);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(124, 32);
            this.cmdOk.TabIndex = 3;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(726, 614);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(124, 32);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // cmdApplyAndPreview
            // 
            this.cmdApplyAndPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdApplyAndPreview.Location = new System.Drawing.Point(9, 614);
            this.cmdApplyAndPreview.Name = "cmdApplyAndPreview";
            this.cmdApplyAndPreview.Size = new System.Drawing.Size(372, 32);
            this.cmdApplyAndPreview.TabIndex = 4;
            this.cmdApplyAndPreview.Text = "Anwenden und Seitenvorschau öffnen";
            this.cmdApplyAndPreview.UseVisualStyleBackColor = true;
            this.cmdApplyAndPreview.Click += new System.EventHandler(this.cmdApplyAndPreview_Click);
            // 
            // grpStatistic
            // 
            this.grpStatistic.Controls.Add(this.lblInfoStatistik);
            this.grpStatistic.Controls.Add(this.chkCalculateStatistic);
            this.grpStatistic.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpStatistic.Location = new System.Drawing.Point(6, 503);
            this.grpStatistic.Name = "grpStatistic";
            this.grpStatistic.Size = new System.Drawing.Size(844, 100);
            this.grpStatistic.TabIndex = 2;
            this.grpStatistic.TabStop = false;
            this.grpStatistic.Text = "Statistik";
            // 
            // lblInfoStatistik
            // 
            this.lblInfoStatistik.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfoStatistik.Location = new System.Drawing.Point(27, 48);
            this.lblInfoStatistik.Name = "lblInfoStatistik";
            this.lblInfoStatistik.Size = new System.Drawing.Size(796, 47);
            this.lblInfoStatistik.TabIndex = 1;
            this.lblInfoStatistik.Text = "Info: Das Berechnen der Statistik dauert ein paar Sekunden. Normalerweise wird immer die Jahrsstatistik angezeigt - egal wie gefiltert ist.";
            // 
            // chkCalculateStatistic
            // 
            this.chkCalculateStatistic.AutoSize = true;
            this.chkCalculateStatistic.Location = new System.Drawing.Point(9, 24);
            this.chkCalculateStatistic.Name = "chkCalculateStatistic";
            this.chkCalculateStatistic.Size = new System.Drawing.Size(341, 20);
            this.chkCalculateStatistic.TabIndex = 0;
            this.chkCalculateStatistic.Text = "Statistik für den gewählten Zeitbereich neu berechnen";
            this.chkCalculateStatistic.UseVisualStyleBackColor = true;
            // 
            // frmPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(856, 655);
            this.Controls.Add(this.grpStatistic);
            this.Controls.Add(this.cmdApplyAndPreview);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.grpLayout);
            this.Controls.Add(this.grpTime);
            this.Controls.Add(this.panelInfo);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPrint";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Für den Ausdruck optimieren";
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            this.grpTime.ResumeLayout(false);
            this.grpTime.PerformLayout();
            this.grpLayout.ResumeLayout(false);
            this.grpLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.grpStatistic.ResumeLayout(false);
            this.grpStatistic.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.GroupBox grpTime;
        private System.Windows.Forms.DateTimePicker dtDayEnd;
        private System.Windows.Forms.DateTimePicker dtDayStart;
        private System.Windows.Forms.Label lblTo3;
        private System.Windows.Forms.Label lblFrom3;
        private System.Windows.Forms.Label lblTo2;
        private System.Windows.Forms.Label lblFrom2;
        private System.Windows.Forms.Label lblTo1;
        private System.Windows.Forms.Label lblFrom1;
        private System.Windows.Forms.RadioButton optDay;
        private System.Windows.Forms.RadioButton optKW;
        private System.Windows.Forms.RadioButton optMonth;
        private System.Windows.Forms.RadioButton optNothing;
        private System.Windows.Forms.RadioButton optFullYear;
        private System.Windows.Forms.GroupBox grpLayout;
        private System.Windows.Forms.CheckBox chkPrintLegend;
        private System.Windows.Forms.CheckBox chkResetHPagebreaks;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.NumericUpDown numZoom;
        private System.Windows.Forms.Label lblZoom;
        private System.Windows.Forms.Label lblVerticalBreak;
        private System.Windows.Forms.ComboBox cboPageBreakAfter;
        private System.Windows.Forms.Label lblPagebreakAfter;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.ComboBox cboMonthEnd;
        private System.Windows.Forms.ComboBox cboMonthStart;
        private System.Windows.Forms.ComboBox cboKWEnd;
        private System.Windows.Forms.ComboBox cboKWStart;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Button cmdApplyAndPreview;
        private System.Windows.Forms.GroupBox grpStatistic;
        private System.Windows.Forms.Label lblInfoStatistik;
        private System.Windows.Forms.CheckBox chkCalculateStatistic;
        private System.Windows.Forms.CheckBox chkHideSo;
        private System.Windows.Forms.CheckBox chkHideSa;
        private System.Windows.Forms.CheckBox chkHideFr;
        private System.Windows.Forms.Label lblInfoPlatzsparen;
        private System.Windows.Forms.CheckBox chkHideMo;
        private System.Windows.Forms.TextBox lblInfo;
    }
}
