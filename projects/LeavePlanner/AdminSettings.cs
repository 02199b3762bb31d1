using System;

using EvviMex.OfficeTools.Excel;
using EvviMex;

using LeavePlanner;


namespace LeavePlanner
{
	/// <summary>
	/// Admin-Einstellungen des Kalender-Workbooks
	/// </summary>
	public class AdminSettings
	{
		public bool AllUsersAreAdmins { get; set; }				// Für Kontrollzwecke im Betrieb alle User aus dem Admin-Tool starten können.
		public string AdminPW { get; set; }						// Passwort für Sheet1 und den Admin-Funktionen
		public bool RecomendOpenWriteProtected { get; set; }	// Read Only für Kalender-Workbook empfehlen
		public bool FirstStart { get; set; }					// Wenn TRUE, beim nächsten Löschen des Kalenders alle anderen Spalten, die die Legende beeinflussen löschen
		public bool MarkWithHolidayCheck { get; set; }          // Beim Eintragen von absenzen die Feiertage mit berücksichtigen.
		public TActionFill ActionFill { get; set; }				// Aktion wird für ganzen Zeitraum, WT oder WE eingegeben
		public int LegendColumnWidth { get;set; }				// Column-Width für den Legend-Direkteintrag
        public int LegendCountColumns { get; set; }				// Anzahl columns wenn rechts . oben-unten. Im Kalender angezeigt wird
		public bool YearOverviewWithSaldo { get; set; }         // Soll die Jahresübersicht den Jahressaldo enthalten? Falls korrekte Vorbelegungen existieren (kann nur manuell so eingestellt werden)
		public bool YearOverviewWithKW { get; set; }            // Soll die Jahresübersicht die KW enthalten?
		public bool AutoUpdateYearStatistic { get; set; }       // Bei jedem Erfassen die Jahresstatistik aktualisieren
		public bool AutoUpdateStatisticUntilNow { get; set; }   // Bei jedem Erfassen die Jahresstatistik aktualisieren bis und mit diesem Tag
		public bool ShowAllDaysAfterWorkbookopen { get; set; }  // nach dem Öffnen des Kalenders: alle Tage sichtbar oder von letzter Anzeigeart

		// ------------------------------------------------------------
		public AdminSettings()
		{
		} // method

		// ------------------------------------------------------------
		/// <summary>
		/// Gespeicherte Einstellungen lesen
		/// </summary>
		public bool LoadSettings(ExcelWorksheetAdapter ews)
		{
			// fieldName is updated before each read so the error message in the catch names the
			// cell that failed; declared outside the try so the catch can see it.
			string fieldName = string.Empty;
			try {
				fieldName = LPConst.field_AllUsersAreAdmins;
				this.AllUsersAreAdmins = ews.GetCellValue(fieldName, false);

				fieldName = LPConst.field_AdminPW;
				// An empty cell means no password has ever been saved, so the default is used
				// instead of trying to decrypt an empty string.
				this.AdminPW = ews.GetCellValue(fieldName, "");
				if (this.AdminPW == string.Empty) {
					this.AdminPW = LPConst.defaultAdminPW;
				}
				else {
					// The stored value is the output of EncryptMessage in SaveSettings; both must
					// use the same EncryptingKey or a saved password can no longer be read.
					this.AdminPW = EvviMex.StringTools.DecryptMessage(this.AdminPW, LPConst.EncryptingKey);
				}

				fieldName = LPConst.field_RecomendOpenWriteProtected;
				this.RecomendOpenWriteProtected = ews.GetCellValue(fieldName, false);

				fieldName = LPConst.field_FirstStart;
				// The default argument is the value used when the cell gives nothing, so a fresh
				// sheet starts with FirstStart, the holiday check and the automatic statistic
				// update switched on.
				this.FirstStart = ews.GetCellValue(fieldName, true);

				fieldName = LPConst.field_MarkWithHolidayCheck;
				this.MarkWithHolidayCheck = ews.GetCellValue(fieldName, true);

				fieldName = LPConst.field_ActionFill;
				// The enum is stored as its integer value; an empty cell gives 0, the first
				// TActionFill member, and an integer with no named member is still cast without
				// error.
				this.ActionFill = (TActionFill)ews.GetCellValue(fieldName, 0);

				fieldName = LPConst.field_LegendCountColumns;
				this.LegendCountColumns = ews.GetCellValue(fieldName, 0);

				fieldName = LPConst.field_LegendColumnWidth;
				// A missing width falls back to 15, while a missing column count stays 0.
				this.LegendColumnWidth = ews.GetCellValue(fieldName, 15);

				fieldName = LPConst.field_YearOverviewWithSaldo;
				this.YearOverviewWithSaldo = ews.GetCellValue(fieldName, true);

				fieldName = LPConst.field_YearOverviewWithKW;
				this.YearOverviewWithKW = ews.GetCellValue(fieldName, false);

				fieldName = LPConst.field_AutoUpdateYearStatistic;
				this.AutoUpdateYearStatistic = ews.GetCellValue(fieldName, true);

				fieldName = LPConst.field_ShowAllDaysAfterWorkbookopen;
				this.ShowAllDaysAfterWorkbookopen = ews.GetCellValue(fieldName, true);

				fieldName = LPConst.field_AutoUpdateStatisticUntilNow;
				this.AutoUpdateStatisticUntilNow = ews.GetCellValue(fieldName, false);

				// Any exception stops at the first failing field; properties read before it keep
				// their new values and the rest keep their old ones.
				return true;
			}
			catch (Exception ex) {
				// The error is shown to the user here and false is returned, so callers only have
				// to check the result.
				EvviMex.WinTools.DisplayErrorMsg(ex, "Feld " + fieldName + " konnte nicht gelesen werden!");
				return false;
			}
		} // method

		// ------------------------------------------------------------
		/// <summary>
		/// Alle Einstellungen in das entsprechende Arbeitsblatt speichern.
		/// </summary>
		public bool SaveSettings(ExcelWorksheetAdapter ews)
		{
			bool result = true;
			string fieldName = string.Empty;
			// Speed mode is switched on for the whole batch of cell writes and always restored in
			// the finally block, even when a write throws.
			ApplicationControl acc = new ApplicationControl(ews.WS.Application);
			acc.SetSpeedMode();

			try {
				fieldName = LPConst.field_AllUsersAreAdmins;
				// Cells are addressed by the LPConst constants directly; fieldName is only
				// bookkeeping and is never used when saving.
				ews.WS.Range[LPConst.field_AllUsersAreAdmins].Value = this.AllUsersAreAdmins;

				// The password is always written encrypted, also when it is the default one, so
				// LoadSettings always decrypts a non-empty cell.
				ews.WS.Range[LPConst.field_AdminPW].Value = EvviMex.StringTools.EncryptMessage(this.AdminPW, LPConst.EncryptingKey);

				fieldName = LPConst.field_RecomendOpenWriteProtected;
				ews.WS.Range[LPConst.field_RecomendOpenWriteProtected].Value = this.RecomendOpenWriteProtected;

				fieldName = LPConst.field_FirstStart;
				ews.WS.Range[LPConst.field_FirstStart].Value = this.FirstStart;

				fieldName = LPConst.field_MarkWithHolidayCheck;
				ews.WS.Range[LPConst.field_MarkWithHolidayCheck].Value = this.MarkWithHolidayCheck;

				fieldName = LPConst.field_ActionFill;
				// Written as an integer so LoadSettings can cast it back to TActionFill.
				ews.WS.Range[LPConst.field_ActionFill].Value = Convert.ToInt32(this.ActionFill);

				fieldName = LPConst.field_LegendCountColumns;
				ews.WS.Range[LPConst.field_LegendCountColumns].Value = this.LegendCountColumns;

				fieldName = LPConst.field_LegendColumnWidth;
				ews.WS.Range[LPConst.field_LegendColumnWidth].Value = this.LegendColumnWidth;

				fieldName = LPConst.field_YearOverviewWithSaldo;
				ews.WS.Range[LPConst.field_YearOverviewWithSaldo].Value = this.YearOverviewWithSaldo;

				fieldName = LPConst.field_YearOverviewWithKW;
				ews.WS.Range[LPConst.field_YearOverviewWithKW].Value = this.YearOverviewWithKW;

				fieldName = LPConst.field_AutoUpdateYearStatistic;
				ews.WS.Range[LPConst.field_AutoUpdateYearStatistic].Value = this.AutoUpdateYearStatistic;

				fieldName = LPConst.field_AutoUpdateStatisticUntilNow;
				ews.WS.Range[LPConst.field_AutoUpdateStatisticUntilNow].Value = this.AutoUpdateStatisticUntilNow;

				fieldName = LPConst.field_ShowAllDaysAfterWorkbookopen;
				ews.WS.Range[LPConst.field_ShowAllDaysAfterWorkbookopen].Value = this.ShowAllDaysAfterWorkbookopen;

			}
			catch (Exception) {
				// Unlike LoadSettings, a failed save shows no message; the caller only sees false,
				// and cells written before the failure stay changed.
				result = false;
			}
			finally {
				acc.RestoreOldMode();
			}
			return result;
		} // method
	} // class
} // namespace
