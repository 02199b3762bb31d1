/*
 * Captures the numbering settings of one Word list level and moves them between a Word ListLevel
 * and a variable collection. Fill copies from Word, Reset writes a fixed default numbering,
 * WriteToVC stores each set value under a level-specific key prefix, and ReadFromVC parses the
 * values back. Number style, trailing character and alignment go through private converter pairs.
 * With userfriendly they are written as names, otherwise as raw ints. Their parsers accept either
 * form, so such entries read back the same whichever mode wrote them.
 */
using System;
using EvviMex.Collections;
using EvviMex.OfficeTools.Word.Properties;
using Microsoft.Office.Interop.Word;


namespace EvviMex.OfficeTools.Word;

/// <summary>
/// Bietet ein serialisierbares Objekt zur Speicherung von ListLevel-Parametern.
/// </summary>
public partial class ListStyleInfo
{
    #region Members

    /// <summary>
    /// These are the same markers as in FontInfo. Fields at these values, or with empty strings,
    /// count as not set and are skipped by WriteToVC, except LinkStyle.
    /// </summary>
    private const int undefined = 9999999;
    private const float undefinedSingle = 9999999f;
    public string FontName = string.Empty;
    public string NumberFormat = string.Empty;
    public int NumberStyle = undefined;
    public int TrailingCharacter = undefined;
    public int Alignment = undefined;
    public float NumberPosition = undefinedSingle;
    public float TextPosition = undefinedSingle;
    public float TabPosition = undefinedSingle;
    public int ResetOnHigher = undefined;
    public string LinkStyle = string.Empty;


    #endregion members

    #region constructors

    public ListStyleInfo() { }

    #endregion constructors

    #region public methods

    /// <summary>
    /// Copies every value, including the linked style name. The level's Index is not stored; it is
    /// supplied again as listIndex when writing.
    /// </summary>
    public void Fill(ListLevel myListLevel)
    {
        FontName = myListLevel.Font.Name;
        NumberStyle = (int)myListLevel.NumberStyle;
        NumberFormat = myListLevel.NumberFormat;
        TrailingCharacter = (int)myListLevel.TrailingCharacter;
        Alignment = (int)myListLevel.Alignment;
        NumberPosition = myListLevel.NumberPosition;
        TextPosition = myListLevel.TextPosition;
        TabPosition = myListLevel.TabPosition;
        ResetOnHigher = myListLevel.ResetOnHigher;
        LinkStyle = myListLevel.LinkedStyle;
    }

    /// <summary>
    /// Ignores the instance fields and rebuilds the level from its own Index. For level 3 the
    /// format becomes "%3.", numbering restarts after level 2 and starts at 1, and text and tab
    /// positions are both set from 0.5 via CentimetersToPoints.
    /// </summary>
    public void Reset(ListLevel myListLevel)
    {
        myListLevel.Font.Reset();
        myListLevel.NumberStyle = WdListNumberStyle.wdListNumberStyleArabic;
        myListLevel.NumberFormat = myListLevel.NumberFormat = "%" + myListLevel.Index.ToString() + ".";
        myListLevel.TrailingCharacter = WdTrailingCharacter.wdTrailingTab;
        myListLevel.Alignment = WdListLevelAlignment.wdListLevelAlignLeft;
        myListLevel.NumberPosition = 0F;
        myListLevel.TextPosition = WordBase.CentimetersToPoints(0.5F);
        myListLevel.TabPosition = WordBase.CentimetersToPoints(0.5F);
        myListLevel.ResetOnHigher = myListLevel.Index - 1;
        myListLevel.StartAt = 1;
        myListLevel.LinkedStyle = string.Empty;
    }

    /// <summary>
    /// Entries are written only for set values, except LinkStyle, which is always written so that
    /// an empty link is stored explicitly. The number format is stored with a leading apostrophe.
    /// </summary>
    public void WriteToVC(IVariableCollection vc, int listIndex, bool userfriendly = false)
    {
        // Converts the Info parameters to variables and puts them to a VariableCollection vc
        string pref = StyleInfo.GetListLevelStringPrefix(listIndex);

        if (FontName != string.Empty) vc[pref + "ListLevelFontName"] = FontName;
        if (NumberStyle != undefined) vc[pref + "ListLevelNumberStyle"] = ListLevelNumberStyleToText(userfriendly, NumberStyle);
        if (NumberFormat != string.Empty) vc[pref + "ListLevelNumberFormat"] = '\'' + NumberFormat;
        if (TrailingCharacter != undefined) vc[pref + "ListLevelTrailingCharacter"] = ListLevelTrailingCharacterToText(userfriendly, TrailingCharacter);
        if (Alignment != undefined) vc[pref + "ListLevelAlignment"] = ListLevelAlignmentToText(userfriendly, Alignment);
        if (NumberPosition != undefinedSingle) vc[pref + "ListLevelNumberPosition"] = StyleInfo.PointsToCm(userfriendly, NumberPosition); /* userfriendly => cm, sonst Punkte*/
        if (TextPosition != undefinedSingle) vc[pref + "ListLevelTextPosition"] = StyleInfo.PointsToCm(userfriendly, TextPosition); /* userfriendly => cm, sonst Punkte*/
        if (TabPosition != undefinedSingle) vc[pref + "ListLevelTabPosition"] = StyleInfo.PointsToCm(userfriendly, TabPosition); /* userfriendly => cm, sonst Punkte*/
        if (ResetOnHigher != undefined) vc[pref + "ListLevelResetOnHigher"] = ResetOnHigher;
        vc[pref + "ListLevelLinkStyle"] = LinkStyle;
    }

    /// <summary>
    /// The userfriendly flag is not used here. Missing keys yield empty strings, which the three
    /// enum parsers map to undefined, and ResetOnHigher falls back to undefined directly.
    /// </summary>
    public void ReadFromVC(IVariableCollection vc, int listIndex, bool userfriendly = false)
    {
        string pref = StyleInfo.GetListLevelStringPrefix(listIndex);

        FontName = vc.GetVariable<string>(pref + "ListLevelFontName", string.Empty);
        NumberStyle = AnalyzeListLevelNumberStyle(vc.GetVariable<string>(pref + "ListLevelNumberStyle", string.Empty));
        NumberFormat = vc.GetVariable<string>(pref + "ListLevelNumberFormat", string.Empty);
        TrailingCharacter = AnalyzeListLevelTrailingCharacter(vc.GetVariable<string>(pref + "ListLevelTrailingCharacter", string.Empty));
        Alignment = AnalyzeListLevelAlignment(vc.GetVariable<string>(pref + "ListLevelAlignment", string.Empty));
        NumberPosition = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(pref + "ListLevelNumberPosition", string.Empty)); /* falls reines Zahl ohne Einheit => Punkte*/
        TextPosition = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(pref + "ListLevelTextPosition", string.Empty)); /* falls reines Zahl ohne Einheit => Punkte*/
        TabPosition = StyleInfo.AnalyzePointOrCmValue(vc.GetVariable<string>(pref + "ListLevelTabPosition", string.Empty)); /* falls reines Zahl ohne Einheit => Punkte*/
        ResetOnHigher = vc.GetVariable<int>(pref + "ListLevelResetOnHigher", undefined);
        LinkStyle = vc.GetVariable<string>(pref + "ListLevelLinkStyle", string.Empty);
    }

    // Aufzählungskonvertierung
    private object ListLevelNumberStyleToText(bool userfriendly, int iNumberStyle)
    {
        // The name is the WdListNumberStyle member name passed through CutLR(17, 0). 17 is the
        // length of "wdListNumberStyle", the prefix AnalyzeListLevelNumberStyle puts back, so
        // "Arabic" parses to wdListNumberStyleArabic.
        if (userfriendly)
        {
            if (iNumberStyle == undefined) return string.Empty;
            else return ((Microsoft.Office.Interop.Word.WdListNumberStyle)iNumberStyle).ToString().CutLR(17, 0);
        }
        else return iNumberStyle;
    }

    private int AnalyzeListLevelNumberStyle(string sNumberStyle)
    {
        // Integers are tried before names. Enum.TryParse is case-sensitive here, so "arabic" is
        // not recognised and yields undefined.
        if (string.IsNullOrEmpty(sNumberStyle)) return undefined;
        if (int.TryParse(sNumberStyle, out int NSvalue)) return NSvalue;
        if (Enum.TryParse("wdListNumberStyle" + sNumberStyle, out WdListNumberStyle numStyle)) return (int)numStyle;
        return undefined;
    }

    // Aufzählungskonvertierung
    private object ListLevelTrailingCharacterToText(bool userfriendly, int iCharType)
    {
        if (userfriendly)
        {
            if (iCharType == undefined) return string.Empty;
            else
            {
                // 0, 1 and 2 are the WdTrailingCharacter values for tab, space and none. Any other
                // integer produces an empty string.
                switch (iCharType)
                {
                    case 0: return "Tab";
                    case 1: return "Space";
                    case 2: return "None";
                    default: return string.Empty;
                }
            }
        }
        else return iCharType;
    }

    private int AnalyzeListLevelTrailingCharacter(string sCharType)
    {
        if (string.IsNullOrEmpty(sCharType)) return undefined;
        if (int.TryParse(sCharType, out int TCvalue)) return TCvalue;
        // Matching ignores case and surrounding spaces and also accepts the German "tabulator" and
        // "kein". For example, " Space " gives 1.
        switch (sCharType.ToLower().Trim())
        {
            case "tab":
            case "tabulator": return 0;
            case "space": return 1;
            case "none":
            case "kein": return 2;
            default: return undefined;
        }
    }

    // Ausrichtung-Konvertierung
    private object ListLevelAlignmentToText(bool userfriendly, int iAlignment)
    {
        if (userfriendly)
        {
            // 0, 1 and 2 are the WdListLevelAlignment values for left, centre and right, written
            // as German words. undefined and any other value fall to the default and give an empty
            // string.
            switch (iAlignment)

            {
                case 0: return "Links";
                case 1: return "Zentriert";
                case 2: return "Rechts";
                default: return string.Empty;
            }
        }
        else return iAlignment;
    }

    private int AnalyzeListLevelAlignment(string sAlignment)
    {
        if (string.IsNullOrEmpty(sAlignment)) return undefined;
        if (int.TryParse(sAlignment, out int Avalue)) return Avalue;
        // Only the German names written by ListLevelAlignmentToText are recognised, ignoring case.
        // "Rechts" gives 2, while "Right" gives undefined.
        switch (sAlignment.ToLower().Trim())

        {
            case "links": return 0;
            case "zentriert": return 1;
            case "rechts": return 2;
            default: return undefined;
        }
    }

    #endregion public methods
}
