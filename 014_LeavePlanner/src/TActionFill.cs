namespace LeavePlanner
{
    /// <summary>
    /// Members are numbered from 0 in order; keep the numbers if values are stored.
    /// </summary>
    public enum TActionFill
    {
        Name = 0,
        InitialOrName = 1,
        Initial = 2,
        Nothing = 3
    }
}
