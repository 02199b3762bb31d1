/*
 * Carries the options for copying page settings: a Master string, a SlaveFilter string and one
 * boolean per page setting to apply, all set through public properties with no checks of their
 * own.
 */
namespace EvviMex.OfficeTools.Excel.Helper {
    public class CopyPageSettingsParameter {
        /// <summary>
        /// Leaves Master and SlaveFilter null and every Apply flag false, so a new instance selects
        /// no settings until callers assign them.
        /// </summary>
        public CopyPageSettingsParameter() {
            
        }
        /// <summary>
        /// Master name as regex: ^Abrechnung$
        /// </summary>
        public string Master { get; set; }
        /// <summary>
        /// Slave name, can be filter as regular expression
        /// </summary>
        public string SlaveFilter { get; set; }
        public bool ApplyOrientation { get; set; }
        public bool ApplyMargins { get; set; }
        public bool ApplyScalefactors { get; set; }
        public bool ApplyCenterOnPage { get; set; }
        public bool ApplySacleWithDocument { get; set; }
        public bool ApplyAdjustOnPageMargin { get; set; }
        public bool ApplyHeaderText { get; set; }
        public bool ApplyFooterText { get; set; }
        public bool ApplyPrintArea { get; set; }
        public bool ApplyPrintTitles { get; set; }
    }
}
