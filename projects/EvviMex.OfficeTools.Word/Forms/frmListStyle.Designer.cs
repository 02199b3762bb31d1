namespace EvviMex.OfficeTools.Word.Forms
{
    partial class frmListStyle
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows- Designer-generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmListStyle));
            this.boxListStyle = new System.Windows.Forms.GroupBox();
            this.fraLevel3 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cmdChangeBullet3 = new System.Windows.Forms.Button();
            this.lblUnicode3 = new System.Windows.Forms.Label();
            this.lblBulletUnicode3 = new System.Windows.Forms.Label();
            this.lblBulletChar3 = new System.Windows.Forms.Label();
            this.lblBulletFont3 = new System.Windows.Forms.Label();
            this.lblFont3 = new System.Windows.Forms.Label();
            this.chkLevel3 = new System.Windows.Forms.CheckBox();
            this.fraLevel2 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cmdChangeBullet2 = new System.Windows.Forms.Button();
            this.lblUnicode2 = new System.Windows.Forms.Label();
            this.lblBulletUnicode2 = new System.Windows.Forms.Label();
            this.lblBulletChar2 = new System.Windows.Forms.Label();
            this.lblBulletFont2 = new System.Windows.Forms.Label();
            this.lblFont2 = new System.Windows.Forms.Label();
            this.chkLevel2 = new System.Windows.Forms.CheckBox();
            this.fraLevel1 = new System.Windows.Forms.GroupBox();
            this.cmdChangeBullet1 = new System.Windows.Forms.Button();
            this.lblUnicode1 = new System.Windows.Forms.Label();
            this.lblBulletUnicode1 = new System.Windows.Forms.Label();
            this.lblBulletChar1 = new System.Windows.Forms.Label();
            this.lblBulletFont1 = new System.Windows.Forms.Label();
            this.lblFont1 = new System.Windows.Forms.Label();
            this.lblcmd3 = new System.Windows.Forms.Label();
            this.lblcmd2 = new System.Windows.Forms.Label();
            this.lblcm1 = new System.Windows.Forms.Label();
            this.txtIndentNextLevel = new System.Windows.Forms.TextBox();
            this.txtIndentNumberToText = new System.Windows.Forms.TextBox();
            this.txtIndentLevel1 = new System.Windows.Forms.TextBox();
            this.lblIndentNextLevel = new System.Windows.Forms.Label();
            this.lblIndentNumberToText = new System.Windows.Forms.Label();
            this.lblIndentLevel1 = new System.Windows.Forms.Label();
            this.cmdDefault = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.boxListStyle.SuspendLayout();
            this.fraLevel3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.fraLevel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.fraLevel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // boxListStyle
            // 
            this.boxListStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.boxListStyle.Controls.Add(this.fraLevel3);
            this.boxListStyle.Controls.Add(this.fraLevel2);
            this.boxListStyle.Controls.Add(this.fraLevel1);
            this.boxListStyle.Controls.Add(this.lblcmd3);
            this.boxListStyle.Controls.Add(this.lblcmd2);
            this.boxListStyle.Controls.Add(this.lblcm1);
            this.boxListStyle.Controls.Add(this.txtIndentNextLevel);
            this.boxListStyle.Controls.Add(this.txtIndentNumberToText);
            this.boxListStyle.Controls.Add(this.txtIndentLevel1);
            this.boxListStyle.Controls.Add(this.lblIndentNextLevel);
            this.boxListStyle.Controls.Add(this.lblIndentNumberToText);
            this.boxListStyle.Controls.Add(this.lblIndentLevel1);
            this.boxListStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.boxListStyle.Location = new System.Drawing.Point(7, 2);
            this.boxListStyle.Margin = new System.Windows.Forms.Padding(4);
            this.boxListStyle.Name = "boxListStyle";
            this.boxListStyle.Padding = new System.Windows.Forms.Padding(4);
            this.boxListStyle.Size = new System.Drawing.Size(522, 480);
            this.boxListStyle.TabIndex = 0;
            this.boxListStyle.TabStop = false;
            this.boxListStyle.Text = "Dyn. Stylename";
            // 
            // fraLevel3
            // 
            this.fraLevel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fraLevel3.Controls.Add(this.panel3);
            this.fraLevel3.Controls.Add(this.chkLevel3);
            this.fraLevel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fraLevel3.Location = new System.Drawing.Point(8, 354);
            this.fraLevel3.Margin = new System.Windows.Forms.Padding(4);
            this.fraLevel3.Name = "fraLevel3";
            this.fraLevel3.Padding = new System.Windows.Forms.Padding(4);
            this.fraLevel3.Size = new System.Drawing.Size(506, 122);
            this.fraLevel3.TabIndex = 4;
            this.fraLevel3.TabStop = false;
            this.fraLevel3.Text = "Aufzählungszeichen Level 3 bis 9";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.cmdChangeBullet3);
            this.panel3.Controls.Add(this.lblUnicode3);
            this.panel3.Controls.Add(this.lblBulletUnicode3);
            this.panel3.Controls.Add(this.lblBulletChar3);
            this.panel3.Controls.Add(this.lblBulletFont3);
            this.panel3.Controls.Add(this.lblFont3);
            this.panel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel3.Location = new System.Drawing.Point(8, 57);
            this.panel3.Margin = new System.Windows.Forms.Padding(4);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(493, 60);
            this.panel3.TabIndex = 3;
            // 
            // cmdChangeBullet3
            // 
            this.cmdChangeBullet3.Location = new System.Drawing.Point(364, 14);
            this.cmdChangeBullet3.Margin = new System.Windows.Forms.Padding(4);
            this.cmdChangeBullet3.Name = "cmdChangeBullet3";
            this.cmdChangeBullet3.Size = new System.Drawing.Size(125, 28);
            this.cmdChangeBullet3.TabIndex = 0;
            this.cmdChangeBullet3.Text = "Ändern";
            this.cmdChangeBullet3.UseVisualStyleBackColor = true;
            this.cmdChangeBullet3.Click += new System.EventHandler(this.cmdChangeBullet3_Click);
            // 
            // lblUnicode3
            // 
            this.lblUnicode3.AutoSize = true;
            this.lblUnicode3.Location = new System.Drawing.Point(3, 26);
            this.lblUnicode3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnicode3.Name = "lblUnicode3";
            this.lblUnicode3.Size = new System.Drawing.Size(121, 16);
            this.lblUnicode3.TabIndex = 6;
            this.lblUnicode3.Text = "Zeichen (Unicode):";
            // 
            // lblBulletUnicode3
            // 
            this.lblBulletUnicode3.AutoSize = true;
            this.lblBulletUnicode3.Location = new System.Drawing.Point(182, 26);
            this.lblBulletUnicode3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletUnicode3.Name = "lblBulletUnicode3";
            this.lblBulletUnicode3.Size = new System.Drawing.Size(36, 16);
            this.lblBulletUnicode3.TabIndex = 5;
            this.lblBulletUnicode3.Text = "3333";
            // 
            // lblBulletChar3
            // 
            this.lblBulletChar3.BackColor = System.Drawing.Color.White;
            this.lblBulletChar3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBulletChar3.Location = new System.Drawing.Point(290, 9);
            this.lblBulletChar3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletChar3.Name = "lblBulletChar3";
            this.lblBulletChar3.Size = new System.Drawing.Size(40, 38);
            this.lblBulletChar3.TabIndex = 2;
            this.lblBulletChar3.Text = "-";
            this.lblBulletChar3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBulletFont3
            // 
            this.lblBulletFont3.AutoSize = true;
            this.lblBulletFont3.Location = new System.Drawing.Point(182, 4);
            this.lblBulletFont3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletFont3.Name = "lblBulletFont3";
            this.lblBulletFont3.Size = new System.Drawing.Size(54, 16);
            this.lblBulletFont3.TabIndex = 3;
            this.lblBulletFont3.Text = "Symbol";
            // 
            // lblFont3
            // 
            this.lblFont3.AutoSize = true;
            this.lblFont3.Location = new System.Drawing.Point(4, 4);
            this.lblFont3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFont3.Name = "lblFont3";
            this.lblFont3.Size = new System.Drawing.Size(62, 16);
            this.lblFont3.TabIndex = 4;
            this.lblFont3.Text = "Schriftart:";
            // 
            // chkLevel3
            // 
            this.chkLevel3.AutoSize = true;
            this.chkLevel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLevel3.Location = new System.Drawing.Point(13, 28);
            this.chkLevel3.Margin = new System.Windows.Forms.Padding(4);
            this.chkLevel3.Name = "chkLevel3";
            this.chkLevel3.Size = new System.Drawing.Size(176, 20);
            this.chkLevel3.TabIndex = 0;
            this.chkLevel3.Text = "Übernehmen von Level 2";
            this.chkLevel3.UseVisualStyleBackColor = true;
            this.chkLevel3.CheckedChanged += new System.EventHandler(this.chkLevel3_CheckedChanged);
            // 
            // fraLevel2
            // 
            this.fraLevel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fraLevel2.Controls.Add(this.panel2);
            this.fraLevel2.Controls.Add(this.chkLevel2);
            this.fraLevel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fraLevel2.Location = new System.Drawing.Point(8, 230);
            this.fraLevel2.Margin = new System.Windows.Forms.Padding(4);
            this.fraLevel2.Name = "fraLevel2";
            this.fraLevel2.Padding = new System.Windows.Forms.Padding(4);
            this.fraLevel2.Size = new System.Drawing.Size(506, 117);
            this.fraLevel2.TabIndex = 3;
            this.fraLevel2.TabStop = false;
            this.fraLevel2.Text = "Aufzählungszeichen Level 2";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.cmdChangeBullet2);
            this.panel2.Controls.Add(this.lblUnicode2);
            this.panel2.Controls.Add(this.lblBulletUnicode2);
            this.panel2.Controls.Add(this.lblBulletChar2);
            this.panel2.Controls.Add(this.lblBulletFont2);
            this.panel2.Controls.Add(this.lblFont2);
            this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel2.Location = new System.Drawing.Point(8, 57);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(493, 55);
            this.panel2.TabIndex = 14;
            // 
            // cmdChangeBullet2
            // 
            this.cmdChangeBullet2.Location = new System.Drawing.Point(360, 14);
            this.cmdChangeBullet2.Margin = new System.Windows.Forms.Padding(4);
            this.cmdChangeBullet2.Name = "cmdChangeBullet2";
            this.cmdChangeBullet2.Size = new System.Drawing.Size(125, 28);
            this.cmdChangeBullet2.TabIndex = 0;
            this.cmdChangeBullet2.Text = "Ändern";
            this.cmdChangeBullet2.UseVisualStyleBackColor = true;
            this.cmdChangeBullet2.Click += new System.EventHandler(this.cmdChangeBullet2_Click);
            // 
            // lblUnicode2
            // 
            this.lblUnicode2.AutoSize = true;
            this.lblUnicode2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnicode2.Location = new System.Drawing.Point(4, 26);
            this.lblUnicode2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnicode2.Name = "lblUnicode2";
            this.lblUnicode2.Size = new System.Drawing.Size(121, 16);
            this.lblUnicode2.TabIndex = 18;
            this.lblUnicode2.Text = "Zeichen (Unicode):";
            // 
            // lblBulletUnicode2
            // 
            this.lblBulletUnicode2.AutoSize = true;
            this.lblBulletUnicode2.Location = new System.Drawing.Point(182, 26);
            this.lblBulletUnicode2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletUnicode2.Name = "lblBulletUnicode2";
            this.lblBulletUnicode2.Size = new System.Drawing.Size(36, 16);
            this.lblBulletUnicode2.TabIndex = 17;
            this.lblBulletUnicode2.Text = "3333";
            // 
            // lblBulletChar2
            // 
            this.lblBulletChar2.BackColor = System.Drawing.Color.White;
            this.lblBulletChar2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBulletChar2.Location = new System.Drawing.Point(290, 9);
            this.lblBulletChar2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletChar2.Name = "lblBulletChar2";
            this.lblBulletChar2.Size = new System.Drawing.Size(40, 38);
            this.lblBulletChar2.TabIndex = 0;
            this.lblBulletChar2.Text = "-";
            this.lblBulletChar2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBulletFont2
            // 
            this.lblBulletFont2.AutoSize = true;
            this.lblBulletFont2.Location = new System.Drawing.Point(182, 4);
            this.lblBulletFont2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletFont2.Name = "lblBulletFont2";
            this.lblBulletFont2.Size = new System.Drawing.Size(54, 16);
            this.lblBulletFont2.TabIndex = 15;
            this.lblBulletFont2.Text = "Symbol";
            // 
            // lblFont2
            // 
            this.lblFont2.AutoSize = true;
            this.lblFont2.Location = new System.Drawing.Point(5, 4);
            this.lblFont2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFont2.Name = "lblFont2";
            this.lblFont2.Size = new System.Drawing.Size(62, 16);
            this.lblFont2.TabIndex = 16;
            this.lblFont2.Text = "Schriftart:";
            // 
            // chkLevel2
            // 
            this.chkLevel2.AutoSize = true;
            this.chkLevel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkLevel2.Location = new System.Drawing.Point(13, 28);
            this.chkLevel2.Margin = new System.Windows.Forms.Padding(4);
            this.chkLevel2.Name = "chkLevel2";
            this.chkLevel2.Size = new System.Drawing.Size(176, 20);
            this.chkLevel2.TabIndex = 0;
            this.chkLevel2.Text = "Übernehmen von Level 1";
            this.chkLevel2.UseVisualStyleBackColor = true;
            this.chkLevel2.CheckedChanged += new System.EventHandler(this.chkLevel2_CheckedChanged);
            // 
            // fraLevel1
            // 
            this.fraLevel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.fraLevel1.Controls.Add(this.cmdChangeBullet1);
            this.fraLevel1.Controls.Add(this.lblUnicode1);
            this.fraLevel1.Controls.Add(this.lblBulletUnicode1);
            this.fraLevel1.Controls.Add(this.lblBulletChar1);
            this.fraLevel1.Controls.Add(this.lblBulletFont1);
            this.fraLevel1.Controls.Add(this.lblFont1);
            this.fraLevel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fraLevel1.Location = new System.Drawing.Point(8, 137);
            this.fraLevel1.Margin = new System.Windows.Forms.Padding(4);
            this.fraLevel1.Name = "fraLevel1";
            this.fraLevel1.Padding = new System.Windows.Forms.Padding(4);
            this.fraLevel1.Size = new System.Drawing.Size(506, 86);
            this.fraLevel1.TabIndex = 3;
            this.fraLevel1.TabStop = false;
            this.fraLevel1.Text = "Aufzählungszeichen Level 1";
            // 
            // cmdChangeBullet1
            // 
            this.cmdChangeBullet1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdChangeBullet1.Location = new System.Drawing.Point(368, 40);
            this.cmdChangeBullet1.Margin = new System.Windows.Forms.Padding(4);
            this.cmdChangeBullet1.Name = "cmdChangeBullet1";
            this.cmdChangeBullet1.Size = new System.Drawing.Size(125, 28);
            this.cmdChangeBullet1.TabIndex = 0;
            this.cmdChangeBullet1.Text = "Ändern";
            this.cmdChangeBullet1.UseVisualStyleBackColor = true;
            this.cmdChangeBullet1.Click += new System.EventHandler(this.cmdChangeBullet1_Click);
            // 
            // lblUnicode1
            // 
            this.lblUnicode1.AutoSize = true;
            this.lblUnicode1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnicode1.Location = new System.Drawing.Point(8, 52);
            this.lblUnicode1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUnicode1.Name = "lblUnicode1";
            this.lblUnicode1.Size = new System.Drawing.Size(121, 16);
            this.lblUnicode1.TabIndex = 0;
            this.lblUnicode1.Text = "Zeichen (Unicode):";
            // 
            // lblBulletUnicode1
            // 
            this.lblBulletUnicode1.AutoSize = true;
            this.lblBulletUnicode1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBulletUnicode1.Location = new System.Drawing.Point(193, 52);
            this.lblBulletUnicode1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletUnicode1.Name = "lblBulletUnicode1";
            this.lblBulletUnicode1.Size = new System.Drawing.Size(36, 16);
            this.lblBulletUnicode1.TabIndex = 0;
            this.lblBulletUnicode1.Text = "3333";
            // 
            // lblBulletChar1
            // 
            this.lblBulletChar1.BackColor = System.Drawing.Color.White;
            this.lblBulletChar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBulletChar1.Location = new System.Drawing.Point(298, 34);
            this.lblBulletChar1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletChar1.Name = "lblBulletChar1";
            this.lblBulletChar1.Size = new System.Drawing.Size(40, 38);
            this.lblBulletChar1.TabIndex = 0;
            this.lblBulletChar1.Text = "-";
            this.lblBulletChar1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBulletFont1
            // 
            this.lblBulletFont1.AutoSize = true;
            this.lblBulletFont1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBulletFont1.Location = new System.Drawing.Point(193, 30);
            this.lblBulletFont1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBulletFont1.Name = "lblBulletFont1";
            this.lblBulletFont1.Size = new System.Drawing.Size(54, 16);
            this.lblBulletFont1.TabIndex = 0;
            this.lblBulletFont1.Text = "Symbol";
            // 
            // lblFont1
            // 
            this.lblFont1.AutoSize = true;
            this.lblFont1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFont1.Location = new System.Drawing.Point(9, 30);
            this.lblFont1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFont1.Name = "lblFont1";
            this.lblFont1.Size = new System.Drawing.Size(62, 16);
            this.lblFont1.TabIndex = 0;
            this.lblFont1.Text = "Schriftart:";
            // 
            // lblcmd3
            // 
            this.lblcmd3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblcmd3.AutoSize = true;
            this.lblcmd3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblcmd3.Location = new System.Drawing.Point(481, 98);
            this.lblcmd3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblcmd3.Name = "lblcmd3";
            this.lblcmd3.Size = new System.Drawing.Size(26, 16);
            this.lblcmd3.TabIndex = 2;
            this.lblcmd3.Text = "cm";
            // 
            // lblcmd2
            // 
            this.lblcmd2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblcmd2.AutoSize = true;
            this.lblcmd2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblcmd2.Location = new System.Drawing.Point(481, 66);
            this.lblcmd2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblcmd2.Name = "lblcmd2";
            this.lblcmd2.Size = new System.Drawing.Size(26, 16);
            this.lblcmd2.TabIndex = 2;
            this.lblcmd2.Text = "cm";
            // 
            // lblcm1
            // 
            this.lblcm1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblcm1.AutoSize = true;
            this.lblcm1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblcm1.Location = new System.Drawing.Point(481, 34);
            this.lblcm1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblcm1.Name = "lblcm1";
            this.lblcm1.Size = new System.Drawing.Size(26, 16);
            this.lblcm1.TabIndex = 2;
            this.lblcm1.Text = "cm";
            // 
            // txtIndentNextLevel
            // 
            this.txtIndentNextLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIndentNextLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIndentNextLevel.Location = new System.Drawing.Point(385, 95);
            this.txtIndentNextLevel.Margin = new System.Windows.Forms.Padding(4);
            this.txtIndentNextLevel.Name = "txtIndentNextLevel";
            this.txtIndentNextLevel.Size = new System.Drawing.Size(88, 22);
            this.txtIndentNextLevel.TabIndex = 2;
            this.txtIndentNextLevel.Tag = "Z@*@";
            // 
            // txtIndentNumberToText
            // 
            this.txtIndentNumberToText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIndentNumberToText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIndentNumberToText.Location = new System.Drawing.Point(385, 63);
            this.txtIndentNumberToText.Margin = new System.Windows.Forms.Padding(4);
            this.txtIndentNumberToText.Name = "txtIndentNumberToText";
            this.txtIndentNumberToText.Size = new System.Drawing.Size(88, 22);
            this.txtIndentNumberToText.TabIndex = 1;
            this.txtIndentNumberToText.Tag = "Z@*@0.1";
            // 
            // txtIndentLevel1
            // 
            this.txtIndentLevel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtIndentLevel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtIndentLevel1.Location = new System.Drawing.Point(385, 31);
            this.txtIndentLevel1.Margin = new System.Windows.Forms.Padding(4);
            this.txtIndentLevel1.Name = "txtIndentLevel1";
            this.txtIndentLevel1.Size = new System.Drawing.Size(88, 22);
            this.txtIndentLevel1.TabIndex = 0;
            this.txtIndentLevel1.Tag = "Z@*@";
            // 
            // lblIndentNextLevel
            // 
            this.lblIndentNextLevel.AutoSize = true;
            this.lblIndentNextLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIndentNextLevel.Location = new System.Drawing.Point(9, 98);
            this.lblIndentNextLevel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIndentNextLevel.Name = "lblIndentNextLevel";
            this.lblIndentNextLevel.Size = new System.Drawing.Size(270, 16);
            this.lblIndentNextLevel.TabIndex = 0;
            this.lblIndentNextLevel.Text = "Erhöhung des Einzugs zwischen den Levels:";
            // 
            // lblIndentNumberToText
            // 
            this.lblIndentNumberToText.AutoSize = true;
            this.lblIndentNumberToText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIndentNumberToText.Location = new System.Drawing.Point(9, 66);
            this.lblIndentNumberToText.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIndentNumberToText.Name = "lblIndentNumberToText";
            this.lblIndentNumberToText.Size = new System.Drawing.Size(219, 16);
            this.lblIndentNumberToText.TabIndex = 0;
            this.lblIndentNumberToText.Text = "Abstand von der Nummer zum Text:";
            // 
            // lblIndentLevel1
            // 
            this.lblIndentLevel1.AutoSize = true;
            this.lblIndentLevel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIndentLevel1.Location = new System.Drawing.Point(9, 34);
            this.lblIndentLevel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIndentLevel1.Name = "lblIndentLevel1";
            this.lblIndentLevel1.Size = new System.Drawing.Size(243, 16);
            this.lblIndentLevel1.TabIndex = 0;
            this.lblIndentLevel1.Text = "Einzug vom linken Rand für den Level 1:";
            // 
            // cmdDefault
            // 
            this.cmdDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdDefault.Location = new System.Drawing.Point(7, 490);
            this.cmdDefault.Margin = new System.Windows.Forms.Padding(4);
            this.cmdDefault.Name = "cmdDefault";
            this.cmdDefault.Size = new System.Drawing.Size(125, 28);
            this.cmdDefault.TabIndex = 3;
            this.cmdDefault.Text = "Standard";
            this.cmdDefault.UseVisualStyleBackColor = true;
            this.cmdDefault.Click += new System.EventHandler(this.cmdDefault_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOk.Location = new System.Drawing.Point(271, 490);
            this.cmdOk.Margin = new System.Windows.Forms.Padding(4);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(125, 28);
            this.cmdOk.TabIndex = 1;
            this.cmdOk.Text = "Ok";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(404, 490);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(125, 28);
            this.cmdCancel.TabIndex = 2;
            this.cmdCancel.Text = "Abbrechen";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // frmListStyle
            // 
            this.AcceptButton = this.cmdOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(536, 526);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdDefault);
            this.Controls.Add(this.boxListStyle);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmListStyle";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmListStyle";
            this.boxListStyle.ResumeLayout(false);
            this.boxListStyle.PerformLayout();
            this.fraLevel3.ResumeLayout(false);
            this.fraLevel3.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.fraLevel2.ResumeLayout(false);
            this.fraLevel2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.fraLevel1.ResumeLayout(false);
            this.fraLevel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox boxListStyle;
        private System.Windows.Forms.GroupBox fraLevel3;
        private System.Windows.Forms.CheckBox chkLevel3;
        private System.Windows.Forms.GroupBox fraLevel2;
        private System.Windows.Forms.CheckBox chkLevel2;
        private System.Windows.Forms.GroupBox fraLevel1;
        private System.Windows.Forms.Button cmdChangeBullet1;
        private System.Windows.Forms.Label lblUnicode1;
        private System.Windows.Forms.Label lblBulletUnicode1;
        private System.Windows.Forms.Label lblBulletChar1;
        private System.Windows.Forms.Label lblBulletFont1;
        private System.Windows.Forms.Label lblFont1;
        private System.Windows.Forms.Label lblcmd3;
        private System.Windows.Forms.Label lblcmd2;
        private System.Windows.Forms.Label lblcm1;
        private System.Windows.Forms.TextBox txtIndentNextLevel;
        private System.Windows.Forms.TextBox txtIndentNumberToText;
        private System.Windows.Forms.TextBox txtIndentLevel1;
        private System.Windows.Forms.Label lblIndentNextLevel;
        private System.Windows.Forms.Label lblIndentNumberToText;
        private System.Windows.Forms.Label lblIndentLevel1;
        private System.Windows.Forms.Button cmdDefault;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button cmdChangeBullet3;
        private System.Windows.Forms.Label lblUnicode3;
        private System.Windows.Forms.Label lblBulletUnicode3;
        private System.Windows.Forms.Label lblBulletChar3;
        private System.Windows.Forms.Label lblBulletFont3;
        private System.Windows.Forms.Label lblFont3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button cmdChangeBullet2;
        private System.Windows.Forms.Label lblUnicode2;
        private System.Windows.Forms.Label lblBulletUnicode2;
        private System.Windows.Forms.Label lblBulletChar2;
        private System.Windows.Forms.Label lblBulletFont2;
        private System.Windows.Forms.Label lblFont2;
        private System.Windows.Forms.ErrorProvider errorProvider1;
    }
}
