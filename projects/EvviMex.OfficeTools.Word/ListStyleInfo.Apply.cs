using Microsoft.Office.Interop.Word;

namespace EvviMex.OfficeTools.Word;

public partial class ListStyleInfo
{
    /// <summary>
    /// Writes the members that are set to the list level, the counterpart of Fill. The number
    /// style goes before the number format, as Word checks the format against the style, and the
    /// apostrophe that WriteToVC puts before the format is dropped.
    /// </summary>
    public void Apply(ListLevel myListLevel)
    {
        if (FontName != string.Empty) myListLevel.Font.Name = FontName;
        if (NumberStyle != undefined) myListLevel.NumberStyle = (WdListNumberStyle)NumberStyle;
        if (NumberFormat != string.Empty) myListLevel.NumberFormat = NumberFormat.TrimStart('\'');
        if (TrailingCharacter != undefined) myListLevel.TrailingCharacter = (WdTrailingCharacter)TrailingCharacter;
        if (Alignment != undefined) myListLevel.Alignment = (WdListLevelAlignment)Alignment;
        if (NumberPosition != undefinedSingle) myListLevel.NumberPosition = NumberPosition;
        if (TextPosition != undefinedSingle) myListLevel.TextPosition = TextPosition;
        if (TabPosition != undefinedSingle) myListLevel.TabPosition = TabPosition;
        if (ResetOnHigher != undefined) myListLevel.ResetOnHigher = ResetOnHigher;
        if (LinkStyle != string.Empty) myListLevel.LinkedStyle = LinkStyle;
    }
}
