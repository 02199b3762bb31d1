namespace EvviMex.OfficeTools.Constants
{
	public class RangeNames
	{
		public const string StartPosition  = "dvStartPos";
		/// <summary>
		/// These four range names differ only in the two letters after "dv".
		/// </summary>
		public const string DPMailTo       = "dvdpCusCPSEMail";
		public const string BMMailTo       = "dvbmCusCPSEMail";
        public const string CCMailTo = "dvccCusCPSEMail";
        public const string TMMailTo = "dvtmCusCPSEMail";

		public RangeNames()
        {
        }
	}
}
