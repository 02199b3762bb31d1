namespace EvviMex.LZ
{
    /// <summary>
    /// Result of a licence key check. GetLZStatusAsNumber returns the underlying number,
    /// so the order of the values must not change.
    /// </summary>
    public enum LZStatus
    {
        Error,
        NoKey,
        TrialOK,
        TrialEnd,
        Full,
        FullEnd,
        WrongPID,
        WrongHD,
        RegistryError,
        HDSerialError,
        WrongUserName
    }

    /// <summary>
    /// Product IDs of the licensed programs (the number a key carries).
    /// </summary>
    public enum PID
    {
        LeaveCalendarTemplate = 450
    }

    /// <summary>
    /// Duration code of an LZ3 key. The numbers are stored in the key, so they must not change.
    /// </summary>
    public enum ETrialDays
    {
        undefined = -1,
        FullVersion = 0,
        Trial10Day = 1,
        Trial20Day = 2,
        Trial30Day = 3,
        Trial60Day = 4,
        Trial90Day = 5,
        Trial180Day = 6,
        Trial360Day = 7,
        Full1Year = 11,
        Full2Year = 12,
        Full3Year = 13,
        Full4Year = 14,
        Full5Year = 15,
        Full1YearDez = 21,
        Full2YearDez = 22,
        Full3YearDez = 23,
        Full4YearDez = 24,
        Full5YearDez = 25
    }
}
