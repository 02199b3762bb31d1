using System;

namespace EvviMex
{
    /// <summary>
    /// Extension methods for exceptions (WinTools itself is not a static class).
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// shows the error like WinTools.DisplayErrorMsg
        /// </summary>
        public static void DisplayErrorMsg(this Exception ex, string additionalInfo = "")
        {
            WinTools.DisplayErrorMsg(ex, additionalInfo);
        }
    }
}
