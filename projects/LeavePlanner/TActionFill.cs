namespace LeavePlanner
{
    /// <summary>
    /// Members are numbered from 0 in order; keep the numbers if values are stored.
    /// </summary>
    /// <remarks>
    /// The value is stored on the admin sheet; the further names are the ones the fill code uses
    /// for the same four choices of the options dialog.
    /// </remarks>
    public enum TActionFill
    {
        Name = 0,
        InitialOrName = 1,
        Initial = 2,
        Nothing = 3,
        InitialLeftOrName = Name,
        InitialCenteredOrNameLeft = InitialOrName,
        InitialAndName = InitialOrName,
        InitialAllFills = Initial,
        Initials = Initial,
        None = Nothing
    }
}
