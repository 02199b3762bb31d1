namespace EvviMex.OfficeTools.Word;

public partial class FFHelper
{
    /// <summary>
    /// The first form field of the document that starts at or after the end of the range (so a
    /// selected field itself is skipped); null when there is none.
    /// </summary>
    private Microsoft.Office.Interop.Word.FormField? GetFirstFFAfterRange(Microsoft.Office.Interop.Word.Range aktRange)
    {
        Microsoft.Office.Interop.Word.FormFields ffs = aktRange.Document.FormFields;
        for (int i = 1; i <= ffs.Count; i++)
        {
            if (ffs[i].Range.Start >= aktRange.End) return ffs[i];
        }
        return null;
    }

    /// <summary>
    /// The last form field of the document that ends at or before the start of the range; null
    /// when there is none.
    /// </summary>
    private Microsoft.Office.Interop.Word.FormField? GetLastFFBeforeRange(Microsoft.Office.Interop.Word.Range aktRange)
    {
        Microsoft.Office.Interop.Word.FormFields ffs = aktRange.Document.FormFields;
        for (int i = ffs.Count; i >= 1; i--)
        {
            if (ffs[i].Range.End <= aktRange.Start) return ffs[i];
        }
        return null;
    }
}
