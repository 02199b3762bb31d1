namespace EvviMex.OfficeTools.Office
{
    /// <summary>
    /// A macro and the key combination that runs it, e.g. "Ctrl+Shift+K"; the last "+" token is
    /// the key, the tokens before it are the modifiers (Alt, Ctrl, Shift).
    /// </summary>
    public class OfficeShortCutInfo
    {
        public string Macroname { get; set; }

        /// <summary>
        /// The text the shortcut dialog shows for the macro.
        /// </summary>
        public string Displayname { get; set; }

        /// <summary>
        /// Empty when no key combination is assigned.
        /// </summary>
        public string Shortcut { get; set; } = string.Empty;
    }
}
