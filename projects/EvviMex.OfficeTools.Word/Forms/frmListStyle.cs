/*
 * Edits the indents and, for bullet lists, the per-level bullet characters of one Word list style,
 * then writes them back through the document adapter. The constructor fills the controls in Init
 * from the existing list style if there is one, otherwise from document variables or built-in
 * defaults. Each level's bullet is held in three labels (font name, "display  (stored)" code text,
 * preview glyph), which the change buttons, the Default button and UpdateCheckbox read and
 * rewrite. cmdOk_Click validates the text boxes, reads code points from the preview labels,
 * applies the inherit-from-previous-level checkboxes and creates or updates the style.
 */
using System;
using System.Windows.Forms;

using Microsoft.Office.Interop.Word;

using EvviMex.OfficeTools.Word.Properties;

using EvviMex;

namespace EvviMex.OfficeTools.Word.Forms
{
    public partial class frmListStyle : Form
    {

        /// <summary>
        /// Adapter for the Word document that supplies the style, document variables, the Insert
        /// Symbol dialog and the create/update calls.
        /// </summary>
        private WordDocumentAdapter _wda;
        private string _styleName;
        /// <summary>
        /// True for a bullet list style, false for a numbered one; selects captions, defaults,
        /// visible frames and the save call.
        /// </summary>
        private bool _bBullet;

        public frmListStyle(WordDocumentAdapter wda, string styleName, bool bullet)
        {
            // Must run first, because Init writes into the designer-created controls.
            InitializeComponent();
            _wda = wda;
            _styleName = styleName;
            _bBullet = bullet;
            Init();
            InitLanguage();
        }

        private void InitLanguage()
        {
            DVLanguage.UpdateLanguageInForm(this, Resources.ResourceManager);

            cmdCancel.Text = Resources.cmdCancel;
            cmdOk.Text = Resources.cmdOk;
            cmdDefault.Text = Resources.cmdDefault;
            cmdChangeBullet1.Text = Resources.frmListStyle_cmdChangeBullet;
            cmdChangeBullet2.Text = Resources.frmListStyle_cmdChangeBullet;
            cmdChangeBullet3.Text = Resources.frmListStyle_cmdChangeBullet;
            lblFont1.Text = Resources.frmListStyle_lblFont;
            lblFont2.Text = Resources.frmListStyle_lblFont;
            lblFont3.Text = Resources.frmListStyle_lblFont;
            lblUnicode1.Text = Resources.frmListStyle_lblUnicode;
            lblUnicode2.Text = Resources.frmListStyle_lblUnicode;
            lblUnicode3.Text = Resources.frmListStyle_lblUnicode;
        }

        /// <summary>
        /// Indent fields come from the list style's levels when it exists as a list style,
        /// otherwise from variables named "&lt;setting&gt;_&lt;styleName&gt;"; bullet labels follow
        /// the same two sources, and numbered lists hide the bullet frames instead.
        /// </summary>
        private void Init()
        {
            string indentdefaultLevel1;
            string indentdefaultNumberToText;
            string indentdefaultNextLevel;

            int i;
            if (_bBullet)
            {
                this.Text = Resources.frmListStyle_CaptionBullet;
                // Defaults are formatted with the current culture, so the decimal separator
                // matches what Convert.ToSingle in cmdOk_Click parses.
                indentdefaultLevel1 = (1.0f).ToString();
                indentdefaultNumberToText = (0.5f).ToString();
                indentdefaultNextLevel = (0.5f).ToString();
            }
            else
            {
                this.Text = Resources.frmListStyle_CaptionNumber;
                indentdefaultLevel1 = (0.0f).ToString();
                indentdefaultNumberToText = (0.65f).ToString();
                indentdefaultNextLevel = (0.65f).ToString();
            }

            boxListStyle.Text = _styleName;
            Style style = _wda.GetStyle(_styleName);
            ListLevel level1 = null;
            ListLevel level2 = null;
            ListLevel level3 = null;
            // A missing style or a style of another type falls back to the stored variables below.
            if (style != null && style.Type == WdStyleType.wdStyleTypeList)
            {
                level1 = style.ListTemplate.ListLevels[1];
                level2 = style.ListTemplate.ListLevels[2];
                level3 = style.ListTemplate.ListLevels[3];

                // Level 1 number position becomes the left indent; the number-to-text gap is level
                // 1 TextPosition minus NumberPosition; the level increment is level 2 TextPosition
                // minus level 1 TextPosition; each is converted from points and rounded to two
                // decimals.
                txtIndentLevel1.Text = Math.Round((double)WordBase.PointsToCentimeters(level1.NumberPosition), 2).ToString();
                txtIndentNumberToText.Text = Math.Round((double)WordBase.PointsToCentimeters(level1.TextPosition - level1.NumberPosition), 2).ToString();
                txtIndentNextLevel.Text = Math.Round((double)WordBase.PointsToCentimeters(level2.TextPosition - level1.TextPosition), 2).ToString();
            }
            else
            {
                txtIndentLevel1.Text = _wda.Variables.GetVariable<string>("IndentLevel1_" + _styleName, indentdefaultLevel1);

                txtIndentNumberToText.Text = _wda.Variables.GetVariable<string>("IndentNumberToText_" + _styleName, indentdefaultNumberToText);

                txtIndentNextLevel.Text = _wda.Variables.GetVariable<string>("IndentNextLevel_" + _styleName, indentdefaultNextLevel);
            }
           

            if (_bBullet)
            {
                //Bullet
                if (style != null && style.Type == WdStyleType.wdStyleTypeList)
                {
                    // The code point of the first character of the level's NumberFormat is shown
                    // as "(k + 4096)  (k)"; for example k = 61623 gives "65719  (61623)".
                    int k = char.ConvertToUtf32(level1.NumberFormat, 0);
                    lblBulletUnicode1.Text = (k + 4096).ToString() + "  (" + k.ToString() + ")";
                    lblBulletFont1.Text = level1.Font.Name;
                    UpdatelblChar(1,k);

                    k = char.ConvertToUtf32(level2.NumberFormat, 0);
                    lblBulletUnicode2.Text = (k + 4096).ToString() + "  (" + k.ToString() + ")";
                    lblBulletFont2.Text = level2.Font.Name;
                    UpdatelblChar(2,k);
                    
                    k = char.ConvertToUtf32(level3.NumberFormat, 0);
                    lblBulletUnicode3.Text = (k + 4096).ToString() + "  (" + k.ToString() + ")";
                    lblBulletFont3.Text = level3.Font.Name;
                    UpdatelblChar(3,k);
                }
                else
                {
                    lblBulletFont1.Text = _wda.Variables.GetVariable<string>("BulletFont1_"+ _styleName,"Wingdings");

                    // Stored variable values can be negative; with the default -3929 the label
                    // reads "167  (-3929)" and UpdatelblChar previews code point 167.
                    i = _wda.Variables.GetVariable<int>("BulletUnicode1_"+ _styleName,-3929);
                    lblBulletUnicode1.Text = (i + 4096).ToString() + "  (" + i.ToString() + ")";
                    UpdatelblChar(1,i);

                    lblBulletFont2.Text = _wda.Variables.GetVariable<string>("BulletFont2_" + _styleName,"Symbol");

                    i = _wda.Variables.GetVariable<int>("BulletUnicode2_" + _styleName, -4051);
                    lblBulletUnicode2.Text = (i + 4096).ToString() + "  (" + i.ToString() + ")";
                    UpdatelblChar(2,i);

                    lblBulletFont3.Text =  _wda.Variables.GetVariable<string>("BulletFont3_" + _styleName,"Symbol");

                    i = _wda.Variables.GetVariable<int>("BulletUnicode3_" + _styleName, -4051);
                    lblBulletUnicode3.Text = (i + 4096).ToString() + "  (" + i.ToString() + ")";
                    UpdatelblChar(3,i);
                }

                // Ticks the inherit checkboxes when a level's bullet text and font already equal
                // the level above, which in turn hides that level's panel.
                UpdateCheckbox();
            }
            else
            {
                fraLevel1.Visible = false;
                fraLevel2.Visible = false;
                fraLevel3.Visible = false;

                // Numbered styles show only the indent group, so the form is shrunk to leave out
                // the hidden bullet frames.
                this.Height = 184;
                this.Refresh();
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void cmdDefault_Click(object sender, EventArgs e)
        {
            if (_bBullet)
            {
                txtIndentLevel1.Text = StyleConst.DefaultBulletLeftLevel1.ToString();
                txtIndentNumberToText.Text = StyleConst.DefaultBulletIndent.ToString();
                txtIndentNextLevel.Text = StyleConst.DefaultBulletLevelIncrement.ToString();
                lblBulletFont1.Text = StyleConst.DefaultBullet1Fontname;

                // The display part is given as a literal here while the bracketed part comes from
                // StyleConst.
                lblBulletUnicode1.Text = 167.ToString() + "  (" + StyleConst.DefaultBullet1UniCode.ToString() + ")";
                UpdatelblChar(1,StyleConst.DefaultBullet1UniCode);

                lblBulletFont2.Text = StyleConst.DefaultBullet2Fontname;
                lblBulletUnicode2.Text = 45.ToString() + "  (" + StyleConst.DefaultBullet2UniCode.ToString() + ")";
                UpdatelblChar(2,StyleConst.DefaultBullet2UniCode);

                lblBulletFont3.Text = StyleConst.DefaultBullet3Fontname;
                lblBulletUnicode3.Text = 45.ToString() + "  (" + StyleConst.DefaultBullet3UniCode.ToString() + ")";
                UpdatelblChar(3,StyleConst.DefaultBullet3UniCode);

                UpdateCheckbox();
            }
            else
            {
                txtIndentLevel1.Text = StyleConst.DefaultNumberLeftLevel1.ToString();
                txtIndentNumberToText.Text = StyleConst.DefaultNumberIndent.ToString();
                txtIndentNextLevel.Text = StyleConst.DefaultNumberLevelIncrement.ToString();
            }
        }

        private void cmdChangeBullet1_Click(object sender, EventArgs e)
        {
            ChooseBulletSign(1);
        }

        private void cmdChangeBullet2_Click(object sender, EventArgs e)
        {
            ChooseBulletSign(2);
        }

        private void cmdChangeBullet3_Click(object sender, EventArgs e)
        {
            ChooseBulletSign(3);
        }

        /// <summary>
        /// A non-numeric string leaves i at 0 because TryParse fails, so the preview shows code
        /// point 0.
        /// </summary>
        private void UpdatelblChar(int level, string sUnicode)
        {
            int i = 0;
            int.TryParse(sUnicode, out i);
            UpdatelblChar(level, i);
        }

        /// <summary>
        /// level must be 1, 2 or 3, since the font and preview labels are found by the names
        /// "lblBulletFont&lt;level&gt;" and "lblBulletChar&lt;level&gt;".
        /// </summary>
        private void UpdatelblChar(int level, int unicode)
        {
            // The preview uses the font named in the level's font label at size 10, so the glyph
            // is drawn in the bullet's own font.
            var font = new System.Drawing.Font((WinTools.GetFormControlByName(this, "lblBulletFont" + level.ToString()) as Label).Text, 10);
            Label lbl = WinTools.GetFormControlByName(this, "lblBulletChar" + level.ToString()) as Label;
            lbl.Font = font;
            // Negative values are shifted up by 4096 before conversion; for example -4051 becomes
            // 45.
            if (unicode < 0)
                lbl.Text = char.ConvertFromUtf32(unicode + 4096);
            else
                lbl.Text = char.ConvertFromUtf32(unicode);
        }

        /// <summary>
        /// Opens Word's built-in Insert Symbol dialog through late binding, preset with the level's
        /// current font and the bracketed code, and copies the choice back into the level's labels.
        /// </summary>
        private void ChooseBulletSign(int level)
        {

            dynamic dialog = _wda.WordDocument.Application.Dialogs[WdWordDialog.wdDialogInsertSymbol];

            dialog.DefaultTab = WdWordDialogTab.wdDialogInsertSymbolTabSymbols;
            dialog.Font = (WinTools.GetFormControlByName(this, "lblBulletFont" + level.ToString()) as Label).Text;
            // Splitting "167  (-3929)" on '(' and ')' gives ["167  ", "-3929", ""], so index 1 is
            // the stored code in brackets.
            dialog.Charnum = (WinTools.GetFormControlByName(this, "lblBulletUnicode" + level.ToString()) as Label).Text.Split('(', ')')[1];
            
            // Display shows the dialog without inserting anything into the document; its Font and
            // Charnum properties are read afterwards.
            dialog.Update();
            dialog.Display();

            // A Charnum of "0" leaves the labels unchanged; any other value rewrites the font and
            // code labels and the preview.
            if (dialog.Charnum.ToString() != "0")
            {
                (WinTools.GetFormControlByName(this, "lblBulletFont" + level.ToString()) as Label).Text = dialog.Font;
                (WinTools.GetFormControlByName(this, "lblBulletUnicode" + level.ToString()) as Label).Text = (Convert.ToInt32(dialog.Charnum) + 4096).ToString() +  "  (" + dialog.Charnum + ")";
                UpdatelblChar(level,dialog.Charnum);
            }
        }

        /// <summary>
        /// Level 2 matches level 1, and level 3 matches level 2, when the full code label text is
        /// equal and the font names match ignoring case.
        /// </summary>
        private void UpdateCheckbox()
        {
            bool bCheck = false;

            //Ebene 2
            if (lblBulletUnicode1.Text == lblBulletUnicode2.Text && lblBulletFont1.Text.Equals(lblBulletFont2.Text,StringComparison.CurrentCultureIgnoreCase))
            {
                bCheck = true;
            }
            chkLevel2.Checked = bCheck;

            //Ebene 3
            bCheck = false;
            if (lblBulletUnicode2.Text == lblBulletUnicode3.Text && lblBulletFont2.Text.Equals(lblBulletFont3.Text,StringComparison.CurrentCultureIgnoreCase))
            {
                bCheck = true;
            }
            chkLevel3.Checked = bCheck;
        }

        private void chkLevel2_CheckedChanged(object sender, EventArgs e)
        {
            // An inherited level needs no own bullet choice, so its font, code and change button
            // are hidden.
            panel2.Visible = !chkLevel2.Checked;
        }

        private void chkLevel3_CheckedChanged(object sender, EventArgs e)
        {
            panel3.Visible = !chkLevel3.Checked;
        }

        /// <summary>
        /// Validates every text box against the rules the designer stored on it, parses the
        /// indents, resolves the bullet for each level, and saves through the adapter before
        /// closing.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            //Überprüfung der Eingabewerte anhand der Properties im Designer von bereits definierten Control
            if (!WinTools.Instance().CheckFormControlValues(this, errorProvider1))
            {
                return;
            }

            // Parsing uses the current culture; validation above returns early when a field is
            // invalid, with errorProvider1 showing the message.
            float levelIndent1 = Convert.ToSingle(txtIndentLevel1.Text);
            float levelIndentNumberToText = Convert.ToSingle(txtIndentNumberToText.Text);
            float levelNextIndent = Convert.ToSingle(txtIndentNextLevel.Text);

            int[] unicode = new int[3];
            // The code point is taken from the preview glyph, not from the code label, so a stored
            // -3929 shown as 167 is saved as 167.
            unicode[0] = char.ConvertToUtf32(lblBulletChar1.Text, 0);
            // Inheritance chains: with both boxes ticked, level 3 copies level 2, which already
            // copied level 1.
            if (chkLevel2.Checked)
                unicode[1] = unicode[0];
            else
                unicode[1] = char.ConvertToUtf32(lblBulletChar2.Text, 0);
            if (chkLevel3.Checked)
                unicode[2] = unicode[1];
            else
                unicode[2] = char.ConvertToUtf32(lblBulletChar3.Text, 0);

            string[] font = new string[3];
            font[0] = lblBulletFont1.Text;
            if (chkLevel2.Checked)
                font[1] = font[0];
            else
                font[1] = lblBulletFont2.Text;
            if (chkLevel3.Checked)
                font[2] = font[1];
            else
                font[2] = lblBulletFont3.Text;

            // Numbered styles receive only the three indents; the unicode and font arrays go to
            // the bullet call alone.
            if (_bBullet)
                _wda.CreateOrUpdateListStyleBullet(_styleName, levelIndent1, levelIndentNumberToText, levelNextIndent, unicode, font, "");
            else
                _wda.CreateOrUpdateListStyleNumber(_styleName, levelIndent1, levelIndentNumberToText, levelNextIndent, "");
            Close();
        }
    }
}
