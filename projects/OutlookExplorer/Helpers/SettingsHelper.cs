using EvviMex;

namespace OutlookExplorer.Helpers
{
	public static class SettingsHelper
	{
		public static bool ShowTaskPane()
		{
			//look if the user wants to avoid the OTE taskpane because of a bug while startup
			return DVRegistry.ReadBoolValue(@"HKCU\Software\EvviMex\OutlookTextExpress", @"ShowTaskPane", true);
		}

		public static bool WithLanguageIdentification()
		{
			// The Level 3, the highest license level, covers the language ident.
			return (LicenceHelper.WithLanguageSelection &&
				DVRegistry.ReadBoolValue(@"HKCU\Software\EvviMex\OutlookTextExpress", @"LangIdentification", false));
		}

		public static int GetSelectedPlaceholderHighlightColor()
		{
			return DVRegistry.ReadIntValue(@"HKCU\Software\EvviMex\OutlookTextExpress", @"SelectedPlaceholderHighlightColor", 1);
		}

	}
}
