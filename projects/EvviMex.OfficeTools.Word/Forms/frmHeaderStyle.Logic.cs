using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;

namespace EvviMex.OfficeTools.Word.Forms
{
  public partial class frmHeaderStyle
  {
    /// <summary>
    /// Shows the values of an existing list style (in cm, rounded to 2 decimals), else the
    /// defaults of cmdDefault.
    /// </summary>
    private void Init()
    {
      this.fraStyle.Text = this._styleName;
      Style style = this._wda.GetStyle(this._styleName);
      if (style == null || style.Type != WdStyleType.wdStyleTypeList)
      {
        this.cmdDefault_Click(this, EventArgs.Empty);
        return;
      }
      ListLevel level1 = style.ListTemplate.ListLevels[1];
      ListLevel level2 = style.ListTemplate.ListLevels[2];
      // The two steps are the differences between levels 1 and 2: of the number position, and of
      // the distance from the number to the text.
      this.txtIndentLevel1.Text = Math.Round((double)WordBase.PointsToCentimeters(level1.NumberPosition), 2).ToString();
      this.txtIndentNumberToText.Text = Math.Round((double)WordBase.PointsToCentimeters(level1.TextPosition - level1.NumberPosition), 2).ToString();
      this.txtIndentLeft.Text = Math.Round((double)WordBase.PointsToCentimeters(level2.NumberPosition - level1.NumberPosition), 2).ToString();
      this.txtIndentText.Text = Math.Round((double)WordBase.PointsToCentimeters((level2.TextPosition - level2.NumberPosition) - (level1.TextPosition - level1.NumberPosition)), 2).ToString();
      this.chkLink.Checked = !string.IsNullOrEmpty(level1.LinkedStyle);
    }

    /// <summary>
    /// Creates or changes the list style for headings: level n is numbered "1", "1.1" and so on
    /// and restarts after the level above. Its number stands (n - 1) left steps right of level 1,
    /// its text the number-to-text distance plus (n - 1) text steps after the number. With the
    /// link, level n is linked to Word's built-in heading n.
    /// </summary>
    private void cmdOk_Click(object sender, EventArgs e)
    {
      if (!WinTools.Instance().CheckFormControlValues(this, this.errorProvider1))
      {
        return;
      }
      float indentLevel1 = Convert.ToSingle(this.txtIndentLevel1.Text);
      float indentNumberToText = Convert.ToSingle(this.txtIndentNumberToText.Text);
      float indentLeft = Convert.ToSingle(this.txtIndentLeft.Text);
      float indentText = Convert.ToSingle(this.txtIndentText.Text);

      Style style = this._wda.GetStyle(this._styleName);
      if (style == null)
      {
        object styleType = WdStyleType.wdStyleTypeList;
        style = this._wda.WordDocument.Styles.Add(this._styleName, ref styleType);
      }
      string numberFormat = string.Empty;
      for (int i = 1; i <= 9; i++)
      {
        ListLevel level = style.ListTemplate.ListLevels[i];
        numberFormat = i == 1 ? "%1" : numberFormat + ".%" + i.ToString();
        float numberPosition = indentLevel1 + (i - 1) * indentLeft;
        level.NumberStyle = WdListNumberStyle.wdListNumberStyleArabic;
        level.NumberFormat = numberFormat;
        level.ResetOnHigher = i - 1;
        level.StartAt = 1;
        level.Alignment = WdListLevelAlignment.wdListLevelAlignLeft;
        level.TrailingCharacter = WdTrailingCharacter.wdTrailingTab;
        level.NumberPosition = WordBase.CentimetersToPoints(numberPosition);
        level.TextPosition = WordBase.CentimetersToPoints(numberPosition + indentNumberToText + (i - 1) * indentText);
        level.TabPosition = level.TextPosition;
        // wdStyleHeading1 is -2, heading n is -1 - n.
        level.LinkedStyle = this.chkLink.Checked ? this._wda.WordDocument.Styles[(WdBuiltinStyle)(-1 - i)].NameLocal : string.Empty;
      }
      base.DialogResult = DialogResult.OK;
    }
  }
}
