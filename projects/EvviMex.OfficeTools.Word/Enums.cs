namespace EvviMex.OfficeTools.Word
{
    /// <summary>
    /// Which header and footer stories a search covers.
    /// </summary>
    public enum EHeaderFooterRange
    {
        None,
        Header,
        Footer,
        HeaderAndFooter
    }

    /// <summary>
    /// Horizontal alignment of a table column; the values are Word's WdParagraphAlignment numbers,
    /// so a Word alignment can be cast to it.
    /// </summary>
    public enum EParagraphAlignment
    {
        undefined = -1,
        Left = 0,
        Center = 1,
        Right = 2
    }

    /// <summary>
    /// Vertical alignment of a table row; the values are Word's WdCellVerticalAlignment numbers.
    /// </summary>
    public enum EVerticalAlignment
    {
        undefined = -1,
        Top = 0,
        Center = 1,
        Bottom = 3
    }

    /// <summary>
    /// How a new picture in a picture content control takes its size. Undefined means that a
    /// control's tag names no mode, so the caller's default applies.
    /// </summary>
    public enum CCPictureSizeMode
    {
        Undefined = -1,
        None = 0,
        UseOldSize = 1,
        UseOldWidth = 2,
        UseOldHeight = 3,
        UsePercentFactor = 4
    }
}
