namespace LeavePlanner
{
    /// <summary>
    /// The numeric values are explicit; keep them when adding members.
    /// </summary>
    public enum TemplateType
    {
        KeyWorkbook = 1,
        KeyUsersettings = 2
    }
}
