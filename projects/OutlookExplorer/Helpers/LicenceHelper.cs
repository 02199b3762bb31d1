/*
 * Reads or creates the licence key for product ID PID through DVLZ3, shows its registration
 * dialog, and caches the outcome in static fields: validity, edition, text block limit, repository
 * limit and language support. DoLZCheck fills these fields, so until it or a property setter runs
 * they hold their defaults of false and 0. ShowLZDialog, GetLZInfoForAboutDlg and DeleteLicense
 * each work on a fresh DVLZ3 instance and leave the cached fields unchanged.
 */
using EvviMex;
using EvviMex.LZ;
using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;

namespace OutlookExplorer.Helpers
{
	public static class LicenceHelper
	{
		/// <summary>
		/// Product ID passed to every read, write, dialog and delete call, so all methods here work
		/// on the same stored licence entry.
		/// </summary>
		public const int PID = 272;
		const int LevelBasic_MaxTB = 30;
		const int LevelProf_MaxTB = 200;
		const int LevelEnterprise_MaxTB = 9999;
		/// <summary>
		/// The limits below are set from the edition by DoLZCheck and set to zero when the licence
		/// is invalid.
		/// </summary>
		static int _maxTBCount;
		static int _maxRepositoryCount;
		static int _actualTBcount;
		static int _textBlockCount;
		static bool _withLanguageSupport;
		static bool _isLicenceValid;
		static ExpressEdition _edition;

		public static bool IsLicenceValid
		{
			get { return _isLicenceValid; }
		}
		public static int MaxTBcount
		{
			get { return _maxTBCount; }
			set { _maxTBCount = value; }
		}
		public static int MaxRepositoryCount
		{
			get { return _maxRepositoryCount; }
			set { _maxRepositoryCount = value; }
		}

		public static int GetActualTBcount
		{
			get { return _actualTBcount; }
			set { _actualTBcount = value; }
		}
		public static bool WithLanguageSelection
		{
			get { return _withLanguageSupport; }
			set { _withLanguageSupport = value; }
		}
		public static int TextBlockCount
		{
			get { return _textBlockCount; }
			set { _textBlockCount = value; }
		}

		/// <summary>
		/// check if lz was registered, else a trial license wil be created
		/// </summary>
		/// <returns>false, when license is not valid</returns>
		public static bool DoLZCheck()
		{
			DVLZ3 _lz = new DVLZ3();

			// for trial period, do license check after every update
			string s = _lz.ReadLZ(PID, 1);
			if ((string.IsNullOrEmpty(s)) && (Properties.Settings.Default.Version != Assembly.GetExecutingAssembly().GetName().Version.ToString()))
			{
				LZ3Infos infos = new LZ3Infos();
				_lz.Info.CompanyID = "deltav";
				_lz.Info.CountUser = 1;
				_lz.Info.ProductIDSoll = PID;
				_lz.Info.TrialDays = ETrialDays.Trial10Day;
				// Level 3 maps to Enterprise in GetEditionByProductLevel, so a trial gets 9999
				// text blocks, 3 repositories and language support.
				_lz.Info.ProductLevel = 3;
				_lz.Info.LicenseForLine1 = string.Empty;
				_lz.Info.LicenseForLine2 = string.Empty;
				_lz.Info.forceTrialInfo = false;
				_lz.Info.useHDSerial = true;
				s = _lz.CodeLZKey();
				_lz.WriteLZ(PID, s);
				Properties.Settings.Default.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				Properties.Settings.Default.Save();
			}

			// show a dialog for 'please set your license'
			if (_lz.ShowLZFormular("deltav", "OutlookTextExpress", PID, false))
			{
				// A true result means a key was entered, and the message asks for a restart of the
				// host.
				MessageBox.Show(Properties.Resources.txtRestartOutlockAfterNewLicense, Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// Only TrialOK and Full count as valid; the expired states and any other status lead
			// to the zero limits in the else branch.
			_isLicenceValid = (_lz.Info.LZStatus == LZStatus.TrialOK || _lz.Info.LZStatus == LZStatus.Full);

			if (_isLicenceValid)
			{
				_edition = GetEditionByProductLevel(_lz.Info.ProductLevel);

				// GetEditionByProductLevel returns only the three enum values, so every valid
				// licence sets all three limits here.
				switch (_edition)
				{
					case ExpressEdition.Basic:
						_maxTBCount = LevelBasic_MaxTB;
						_maxRepositoryCount = 1;
						_withLanguageSupport = false;
						break;
					case ExpressEdition.Professional:
						_maxTBCount = LevelProf_MaxTB;
						_maxRepositoryCount = 2;
						_withLanguageSupport = false;
						break;
					case ExpressEdition.Enterprise:
						_maxTBCount = LevelEnterprise_MaxTB;
						_maxRepositoryCount = 3;
						_withLanguageSupport = true;
						break;
				}

				// lizenzabfrage 10 Tage vor ablauf
				if (_lz.ExpireDate().AddDays(-10) <= DateTime.Today)
				{
					_lz.ShowLZFormular("deltav", "OutlookTextExpress", PID, true);
				}
			}
			else
			{
				_maxTBCount = 0;
				_maxRepositoryCount = 0;
				_withLanguageSupport = false;
			}

			return _isLicenceValid;
		}

		/// <returns>true: if key was entered</returns>
		public static bool ShowLZDialog()
		{
			DVLZ3 _lz = new DVLZ3();
			bool keyEntered = _lz.ShowLZFormular("deltav", "OutlookTextExpress", PID, true);

			if (keyEntered)
			{
				MessageBox.Show(Properties.Resources.txtRestartOutlockAfterNewLicense, Properties.Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			return keyEntered;
		}

		public static string GetLZInfoForAboutDlg()
		{
			string info = string.Empty;

			DVLZ3 lz = new DVLZ3();
			lz.Info.CompanyID = "deltav";
			lz.Info.key = lz.ReadLZ(PID, 1);
			lz.Info.ProductIDSoll = PID;
			lz.ReadRegisteredUserAndCompany(PID, out lz.Info.LicenseForLine1, out lz.Info.LicenseForLine2);
			lz.DecodeLZKey();

			// The Error status text is the fallback; the four listed states, expired ones
			// included, replace it with "status, edition" followed by the two licensee lines on
			// separate lines.
			info = lz.GetLZStatusAsUserText(LZStatus.Error);
			ExpressEdition edition = GetEditionByProductLevel(lz.Info.ProductLevel);

			if ((lz.Info.LZStatus == LZStatus.TrialOK) || (lz.Info.LZStatus == LZStatus.TrialEnd) || (lz.Info.LZStatus == LZStatus.Full) || (lz.Info.LZStatus == LZStatus.FullEnd))
			{
				info = lz.GetLZStatusAsUserText(lz.Info.LZStatus);
				info += ", " + GetEditionText(edition);
				info += "\r\n" + lz.Info.LicenseForLine1 + "\r\n" + lz.Info.LicenseForLine2;
			}


			return info;
		}

		public static void DeleteLicense()
		{
			// No and Cancel both return without touching the licence.
			if (MessageBox.Show("Eingetragene Lizenz löschen?", "Lizenz löschen", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}

			DVLZ3 _lz = new DVLZ3();
			_lz.DeletePIDInfos(PID);
			// Deletes the per-user config file, which holds the user-scoped settings such as the
			// Version that DoLZCheck compares.
			DVFile.DeleteFile(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath, false);
		}
		private static string GetEditionText(ExpressEdition edition)
		{
			switch (edition)
			{
				case ExpressEdition.Basic:
					return "Basic";
				case ExpressEdition.Professional:
					return "Professional";
				case ExpressEdition.Enterprise:
					return "Enterprise";
			}
			// Reached for a value outside the enum.
			return string.Empty;
		}

		private static ExpressEdition GetEditionByProductLevel(int level)
		{
			// 0 gives Basic, 1 Professional, 2 and 3 Enterprise; any other value, negative ones
			// included, falls back to Basic.
			switch (level)
			{
				case 0:
					return ExpressEdition.Basic;
				case 1:
					return ExpressEdition.Professional;
				case 2:
					return ExpressEdition.Enterprise;
				case 3: // deprecated. Was: agency level
					return ExpressEdition.Enterprise;
				default:
					return ExpressEdition.Basic;
			}
		}

		/// <summary>
		/// Values equal the product levels 0 to 2 that GetEditionByProductLevel maps from.
		/// </summary>
		public enum ExpressEdition
		{
			Basic = 0,
			Professional = 1,
			Enterprise = 2
		}
	}
}
