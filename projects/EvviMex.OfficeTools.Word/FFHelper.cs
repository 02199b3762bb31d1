/*
 * Finds neighbouring form fields in a Word document, either relative to a range or by walking from
 * a given field. The range-based methods first guard against a document without form fields and
 * then delegate. The walking methods step along Next or Previous until they reach an enabled
 * field. A range result can therefore be passed into them to skip disabled fields.
 */
namespace EvviMex.OfficeTools.Word;

/// <summary>
/// Helfer zur Navigation zwischen den Word-Formularfeldern.
/// </summary>
public partial class FFHelper
{
    public FFHelper() { }

    public Microsoft.Office.Interop.Word.FormField? GetNextFormField(Microsoft.Office.Interop.Word.Range aktRange)
    {
        // Document has no FormFields, GetFirstFFAfterRange will raise exception
        var doc = (Microsoft.Office.Interop.Word._Document)aktRange.Document;
        if (doc.FormFields.Count == 0) return null;

        return GetFirstFFAfterRange(aktRange);
    }

    public Microsoft.Office.Interop.Word.FormField? GetPrevFormField(Microsoft.Office.Interop.Word.Range aktRange)
    {
        // Document has no FormFields, GetLastFFBeforeRange will raise exception
        var doc = (Microsoft.Office.Interop.Word._Document)aktRange.Document;
        if (doc.FormFields.Count == 0) return null;

        return GetLastFFBeforeRange(aktRange);
    }

    /// <summary>
    /// The start field itself counts, so an enabled aktFF is returned unchanged. From A in the
    /// chain A (disabled), B (disabled), C (enabled), the walk returns C. If no field up to the end
    /// of the chain is enabled, the result is null.
    /// </summary>
    public Microsoft.Office.Interop.Word.FormField? GetNextUnprotectedFormField(Microsoft.Office.Interop.Word.FormField? aktFF)
    {
        if (aktFF is null) return null;

        Microsoft.Office.Interop.Word.FormField? nextFF;
        nextFF = aktFF;
        do
        {
            if (nextFF.Enabled) return nextFF;
            nextFF = nextFF.Next;
        } while (nextFF is not null);

        return null;
    }

    /// <summary>
    /// Mirrors the forward walk, following Previous instead of Next. The start field is checked
    /// first here too.
    /// </summary>
    public Microsoft.Office.Interop.Word.FormField? GetPrevUnprotectedFormField(Microsoft.Office.Interop.Word.FormField? aktFF)
    {
        if (aktFF is null) return null;

        Microsoft.Office.Interop.Word.FormField? PrevFF;
        PrevFF = aktFF;
        do
        {
            if (PrevFF.Enabled) return PrevFF;
            PrevFF = PrevFF.Previous;
        } while (PrevFF is not null);

        return null;
    }

}
