/*
 * Holds a snapshot of Word font settings that can be taken from a Word font, applied back, and
 * stored in or loaded from a variable collection. Every field starts at a marker meaning "not
 * set": undefined, undefinedSingle, an empty name, or colour -1. Apply and WriteToVC skip fields
 * that hold their marker, so a partly filled instance changes or stores only what it carries. The
 * usual flow is Fill, then CleanRedundantInfos against a master font, then WriteToVC, which keeps
 * only the differences; ReadFromVC followed by Apply goes the other way.
 */
using EvviMex.Collections;

namespace EvviMex.OfficeTools.Word;

/// <summary>
/// Bietet ein serialisierbares Objekt zur Speicherung von Font Parametern.
/// </summary>
public class FontInfo
{
    #region Members

    /// <summary>
    /// This equals Word's wdUndefined, which Word reports for properties that vary within a range.
    /// Mixed formatting read by Fill therefore counts as not set.
    /// </summary>
    private const int undefined = 9999999;
    private const float undefinedSingle = 9999999f;
    /// <summary>
    /// Value stored for automatic colour; WriteToVC writes no colour entry for it.
    /// </summary>
    private const int autoColor = -16777216;
    public string Name = string.Empty;
    public float Size = undefinedSingle;
    public int Bold = undefined;
    public int Italic = undefined;
    public int Underline = undefined;
    public int Hidden = undefined;
    /// <summary>
    /// -1 is the "not set" marker for colour; autoColor is a real, separate value.
    /// </summary>
    public int TextColor = -1;
    public int Superscript = undefined;
    public int Subscript = undefined;

    #endregion members

    #region constructors

    public FontInfo() { }

    #endregion constructors

    #region public methods

    /// <summary>
    /// Copies every property, including wdUndefined values that Word reports for mixed formatting.
    /// TextColor.RGB is tried first, and if that access throws, the Color property is converted to
    /// int instead.
    /// </summary>
    public void Fill(Microsoft.Office.Interop.Word.Font myFont)
    {
        Name = myFont.Name;
        Size = myFont.Size;
        Bold = myFont.Bold;
        Italic = myFont.Italic;
        Underline = (int)myFont.Underline;
        Hidden = myFont.Hidden;
        try
        {
            TextColor = myFont.TextColor.RGB;
        }
        catch
        {
            TextColor = DVConvert.ToInt(myFont.Color);
        }
        Subscript = myFont.Subscript;
        Superscript = myFont.Superscript;
    }

    /// <summary>
    /// Writes only properties that differ from their marker and leaves the rest of the Word font
    /// untouched. Colour uses the same TextColor.RGB-then-Color fallback as Fill.
    /// </summary>
    public void Apply(Microsoft.Office.Interop.Word.Font myFont)
    {
        if (!string.IsNullOrEmpty(Name))
        {
            myFont.Name = Name;
        }
        if (Size != undefinedSingle) myFont.Size = Size;
        if (Bold != undefined) myFont.Bold = Bold;
        if (Italic != undefined) myFont.Italic = Italic;
        if (Superscript != undefined) myFont.Superscript = Superscript;
        if (Subscript != undefined) myFont.Subscript = Subscript;
        if (Underline != undefined)
        {
            myFont.Underline = (Microsoft.Office.Interop.Word.WdUnderline)Underline;
        }
        if (Hidden != undefined) myFont.Hidden = Hidden;
        if (TextColor != -1)
        {
            try
            {
                myFont.TextColor.RGB = TextColor;
            }
            catch
            {
                myFont.Color = (Microsoft.Office.Interop.Word.WdColor)TextColor;
            }
        }
    }

    /// <summary>
    /// Each set property becomes one entry named prefix plus a key such as "FontBold". Boolean and
    /// colour values pass through StyleInfo formatters that depend on userfriendly. Automatic
    /// colour is skipped like an unset one, so no entry records it.
    /// </summary>
    public void WriteToVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = undefined)
    {
        // Converts the Info parameters to variables and puts them to a VariableCollection vc
        string pref = StyleInfo.GetConditionStringPrefix(conditionIndex);

        if (!string.IsNullOrEmpty(Name)) vc[pref + "FontName"] = Name;
        if (Size != undefinedSingle) vc[pref + "FontSize"] = Size;
        if (Bold != undefined) vc[pref + "FontBold"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, Bold);
        if (Italic != undefined) vc[pref + "FontItalic"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, Italic);
        if (Superscript != undefined) vc[pref + "FontSuperscript"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, Superscript);
        if (Subscript != undefined) vc[pref + "FontSubscript"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, Subscript);
        if (Underline != undefined) vc[pref + "FontUnderline"] = (Microsoft.Office.Interop.Word.WdUnderline)Underline;
        if (Hidden != undefined) vc[pref + "FontHidden"] = StyleInfo.GetBoolValueUserFriendly(userfriendly, Hidden);
        if (TextColor != -1 && TextColor != autoColor) vc[pref + "FontTextColor"] = StyleInfo.GetColorValueUserFriendly(userfriendly, TextColor);
    }

    /// <summary>
    /// Reads every key whether or not it exists. Size and Underline fall back explicitly to their
    /// markers when missing, and the colour is parsed with -1 passed as its fallback.
    /// </summary>
    public void ReadFromVC(IVariableCollection vc, bool userfriendly = false, int conditionIndex = undefined)
    {
        string pref = StyleInfo.GetConditionStringPrefix(conditionIndex);

        Name = vc.GetVariable<string>(pref + "FontName");
        Size = vc.GetVariable<float>(pref + "FontSize", undefinedSingle);
        Bold = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(pref + "FontBold"));
        Italic = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(pref + "FontItalic"));
        Superscript = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(pref + "FontSuperscript"));
        Subscript = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(pref + "FontSubscript"));
        Underline = vc.GetVariable<int>(pref + "FontUnderline", undefined);
        Hidden = StyleInfo.AnalyzeBoolValue(vc.GetVariable<string>(pref + "FontHidden"));
        TextColor = StringTools.AnalyzeColorValue(vc.GetVariable<string>(pref + "FontTextColor", string.Empty), -1);
    }

    /// <summary>
    /// Clears every member equal to masterFont so only the differences get written; the colour
    /// falls back to -1.
    /// </summary>
    public void CleanRedundantInfos(FontInfo masterFont)
    {
        // For example, Bold -1 against a master Bold of -1 becomes undefined, so WriteToVC leaves
        // out FontBold. Size 12 against a master of 11 stays 12 and is written.
        if (Name == masterFont.Name) Name = string.Empty;
        if (Size == masterFont.Size) Size = undefinedSingle;
        if (Bold == masterFont.Bold) Bold = undefined;
        if (Italic == masterFont.Italic) Italic = undefined;
        if (Superscript == masterFont.Superscript) Superscript = undefined;
        if (Subscript == masterFont.Subscript) Subscript = undefined;
        if (Underline == masterFont.Underline) Underline = undefined;
        if (Hidden == masterFont.Hidden) Hidden = undefined;
        if (TextColor == masterFont.TextColor) TextColor = -1;
    }

    /// <summary>
    /// Unlike Apply, this sets every property unconditionally and leaves the fields of this
    /// instance unchanged.
    /// </summary>
    public void Reset(Microsoft.Office.Interop.Word.Font myFont)
    {
        // Writes Word default values to the font values
        myFont.Name = string.Empty;
        myFont.Size = 10f;
        myFont.Bold = 0;
        myFont.Italic = 0;
        myFont.Superscript = 0;
        myFont.Subscript = 0;
        myFont.Underline = Microsoft.Office.Interop.Word.WdUnderline.wdUnderlineNone;
        myFont.Hidden = 0;
        // This is the same value that WriteToVC treats as automatic and leaves out.
        myFont.TextColor.RGB = autoColor;
    }

    #endregion public methods
}
