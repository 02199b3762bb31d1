namespace LeavePlanner
{
    /// <summary>
    /// The numeric values are explicit; keep them when adding members.
    /// </summary>
    /// <remarks>
    /// A workbook's type is stored as a number (PRG_CellsPerDay) and (int) of it is the number of
    /// cells per day, so every name of a one-cell calendar is 1 and every name of a two-cell
    /// calendar is 2. Calendar_A and Calendar_B only name the shipped planner templates in their
    /// file names (ToString), so their values stay apart from all others.
    /// </remarks>
    public enum TemplateType
    {
        KeyWorkbook = 1,
        KeyUsersettings = 2,
        Date = 1,
        Day = 2,
        OneCellPerDay = 1,
        TwoCellsPerDay = 2,
        CalendarDays = 1,
        ResourceCalendar = 2,
        ttFourHalfs = 1,
        Standard = 2,
        TemplateTypeV34 = 1,
        TemplateTypeV44 = 2,
        Calendar_A = 101,
        Calendar_B = 102
    }
}
