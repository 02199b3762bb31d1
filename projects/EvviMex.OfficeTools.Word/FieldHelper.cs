/*
 * Inserts a GotoButton field at the cursor of a WordDocumentAdapter. It returns null instead of
 * throwing when the adapter is null or Word rejects the insert.
 */
using Microsoft.Office.Interop.Word;

namespace EvviMex.OfficeTools.Word;

/// <summary>
/// Werkzeuge für Felder im Word-Dokument.
/// </summary>
public class FieldHelper
{
    public FieldHelper() { }

    /// <summary>
    /// Einfügen eines GotoButton-Feldes an Stelle des aktuellen Cursors. 
    /// </summary>
    public Field? InsertGotoButtonField(WordDocumentAdapter wda)
    {
        if (wda is null) return null;

        Field myField;
        Range oRange = wda.GetSelectedRange();
        object oMissing = System.Reflection.Missing.Value;
        // Collapsing with the default direction shrinks a selection to its start. The field is
        // therefore inserted before any selected text instead of replacing it.
        oRange.Collapse(ref oMissing);
        try
        {
            var myFields = oRange.Fields;
            object fType = WdFieldType.wdFieldGoToButton;
            object fText = "/ " + Properties.Resources.GotoButtonStandardText;
            object fPreserveFormatting = false;
            myField = myFields.Add(oRange, ref fType, ref fText, ref fPreserveFormatting);
            return myField;

        }
        catch
        {
            return null;
        }
    }
}
