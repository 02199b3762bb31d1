namespace EvviMex.LZ
{
	using EvviMex;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Management;

	/// <summary>
	/// Base skeleton for license algorithms
	/// </summary>
	public class DVLZ3Skeleton
	{
		/// <summary>
		/// Default License key for programs - must be overwritten for programs!
		/// </summary>
		public const string DummyKey = "00000-00000-00000-00000-00000-00000";

		/// <summary>
		/// Registry Path in HKLM for PID \ LZ and PID \ User Data
		/// </summary>
		protected const string REG_MainLZPathLM = @"HKLM\Software\EvviMex\PID";

		/// <summary>
		/// Registry Path in HKCU for PID \ LZ and PID \ User Data
		/// </summary>
		protected const string REG_MainLZPathCU = @"HKCU\Software\EvviMex\PID";

		/// <summary>
		/// Key for License Keys
		/// </summary>
		protected const string REG_KeyLZ = "LZ";

		/// <summary>
		/// Key for the registered user
		/// </summary>
		protected const string REG_KeyRegisteredUser = "RegisteredUser";

		/// <summary>
		/// Key for the registered company
		/// </summary>
		protected const string REG_KeyRegisteredCompany = "RegisteredCompany";

		/// <summary>
		/// define the base used for encryption
		/// allowed range 0 - 33
		/// </summary>
		protected const int MaxCode = 33;

		/// <summary>
		/// This is the number of characters per key group.
		/// </summary>
		protected const int ciGroupLen = 5;

		/// <summary>
		/// Gruppenanzahl beim Berechnen
		/// </summary>
		protected const int ciCountGroup = 6;

		/// <summary>
		/// Gruppen Trennzeichen
		/// </summary>
		protected const string csGroupDelimiter = "-";

		/// <summary>
		/// This is the number of trailing hex digits of a volume serial stored in a key.
		/// </summary>
		protected const int ciLenSerienNr = 5;

		/// <summary>
		/// Name lines are cut to this length. It must stay below 34 so a length fits one key
		/// character.
		/// </summary>
		protected const int ciMaxUsernameLen = 32;

		/// <summary>
		/// original string
		/// </summary>
		private const string csCryptString1 = "9VC8GP3NQ6X04DMAU7SJEW1YHZRL5FT2KB";

		/// <summary>
		/// string for TC encryption
		/// </summary>
		private const string csCryptString2 = "M81GP6V9CNQXDAU70S42JEWYZ3RKF5LHBT";

		/// <summary>
		/// string for test encryption
		/// </summary>
		private const string csCryptString3 = "YN01K7HXM2FCTPWLSU35JGQV64A8E9DZRB";

		/// <summary>
		/// Returns the encryption string depending on the encryption used.
		/// </summary>
		internal string GetCryptString(string companyID)
		{
			// The company ID is matched case-insensitively, and null throws. An unknown ID returns
			// an empty alphabet, which CodeLZKey rejects with DummyKey.
			switch (companyID.ToLower())
			{
				case "deltav":
					return DVLZ3Skeleton.csCryptString1;

				case "tc":
					return DVLZ3Skeleton.csCryptString2;

				case "test":
					return DVLZ3Skeleton.csCryptString3;

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// encrypts an integer number into one or two character string
		/// </summary>
		/// <param name="n">Zahl</param>
		/// <param name="countOutputDigit">Anzahl der Zeichen</param>
		internal string CodeChar(int n, int countOutputDigit, string companyID)
		{
			if (n < 0 && n > DVLZ3Skeleton.ciMaxUsernameLen)
			{
				return string.Empty;
			}

			// With an empty alphabet every indexing below throws.
			string cryptString = GetCryptString(companyID);
			// Any count other than 1 produces two characters. A single character uses n directly
			// as the index, so n must lie in 0..33, and a negative n throws.
			if (countOutputDigit == 1)
			{
				return cryptString[n].ToString();
			}
			// Two-character values are written in base 33, so n = 100 gives indices 3 and 1. The
			// second index is always below 33. The first index must stay below the alphabet length
			// of 34, so n can reach at most 33 * 33 + 32 = 1121; larger values throw
			// IndexOutOfRangeException.
			int i1 = n / DVLZ3Skeleton.MaxCode;
			int i2 = n % DVLZ3Skeleton.MaxCode;
			return cryptString[i1].ToString() + cryptString[i2].ToString();
		}

		/// <summary>
		/// decodes an one or two character string into an integer number
		/// </summary>
		/// <param name="c">Characterstring</param>
		internal int DecodeChar(string c, string companyID)
		{
			string cryptString = GetCryptString(companyID);

			int Basis = 1;
			int n = 0;

			// This reads right to left, so the last character is the lowest digit: indices 3 and 1
			// give 1 + 3 * 33 = 100, the inverse of CodeChar. A character not in the alphabet
			// returns -1, and with an unknown company ID that is every character. An empty string
			// returns 0.
			for (int j = c.Length - 1; j >= 0; j--)
			{
				int i = cryptString.IndexOf(c[j]);

				if (i == -1)
				{
					return -1;
				}
				else
				{
					n += Basis * i;
					Basis *= DVLZ3Skeleton.MaxCode;
				}
			}
			return n;
		}

		/// <summary>
		/// totals a code group
		/// </summary>
		internal int MakeCheckSum(string codeGroup)
		{
			int Summe = 0;
			for (int i = 0; i < DVLZ3Skeleton.ciGroupLen; i++)
			{
				// Each character counts as its UTF-16 code minus 45, weighted by position. For
				// example "ABCDE" gives 20*1 + 21*2 + 22*3 + 23*4 + 24*5 = 340. Digits and
				// upper-case letters map to 3..45, so a sum is at most 675 and fits two key
				// characters. A character at or below '-' or above 'z' returns -1, and a group
				// shorter than five characters throws.
				int j = Convert.ToInt32(codeGroup[i]) - 45;
				if (j <= 0 || j > 77)
				{
					return -1;
				}
				else
				{
					Summe += (i + 1) * j;
				}
			}
			return Summe;
		}

		/// <summary>
		/// Checks the format of a license key(LZ)
		/// </summary>
		public bool CheckLZKeyFormat(string key)
		{
			// Six groups of five characters plus five delimiters make 35. A null key throws.
			if (key.Length != 35)
			{
				return false;
			}

			for (int i = 0; i < DVLZ3Skeleton.ciCountGroup; i++)
			{
				// test block without - characters
				for (int j = 0; j < DVLZ3Skeleton.ciGroupLen; j++)
				{
					// Group i starts at i * 6, so the third group starts at index 12. Every
					// character is checked against csCryptString1, whichever company ID later
					// decodes the key.
					string s = key.Substring(i * (DVLZ3Skeleton.ciGroupLen + 1) + j, 1);
					if (!DVLZ3Skeleton.csCryptString1.Contains(s))
					{
						return false;
					}
				}
				// test - 
				if (i < ciCountGroup - 1)
				{
					// A delimiter follows each of the first five groups, at i * 6 + 5.
					if (key.Substring(i * (DVLZ3Skeleton.ciGroupLen + 1) + DVLZ3Skeleton.ciGroupLen, 1) != DVLZ3Skeleton.csGroupDelimiter)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Checks if the special Functions FreeUserNameAllowed is set
		/// </summary>
		public bool IsFreeLicenseNameAllowed(int specialFunctions)
		{
			if ((specialFunctions & 1) == 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if the special Functions UseHDSerial is set
		/// </summary>
		public bool IsHDSerialOn(int specialFunctions)
		{
			if ((specialFunctions & 2) == 2)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks if the special Functions ForceTrialInfo is set <br />
		/// If ForceTrialInfo is true, the expiration date is visible on every programcall
		/// </summary>
		public bool IsForceTrialInfoOn(int specialFunctions)
		{
			if ((specialFunctions & 8) == 8)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Set the flags for special funtions
		/// </summary>
		/// <param name="freeUserNameAllowed">1 = allowed</param>
		/// <param name="useHDSerial">2 = allowed</param>
		/// <param name="reserve2">4 = reserved</param>
		/// <param name="forceTrialInfo">8 = on</param>
		public int GetSpecialFunctions(bool freeUserNameAllowed, bool useHDSerial, bool reserve2, bool forceTrialInfo)
		{
			// The bit values are 1, 2, 4 and 8. Their sum is at most 15, so it fits one key
			// character.
			return DVConvert.ToInt(forceTrialInfo) * 8 + DVConvert.ToInt(reserve2) * 4 + DVConvert.ToInt(useHDSerial) * 2 + DVConvert.ToInt(freeUserNameAllowed) * 1;
		}

		/// <summary>
		/// Convert the amount of the user into a intern lower code number
		/// </summary>
		private int RealUserToCompressedUser(int countRealUser)
		{
			// Counts up to 1000 are stored exactly. Larger counts round up to a bucket code
			// 1001..1018, which decodes as the bucket's upper bound: 1150 becomes 1002 and decodes
			// as 1200. A negative count is passed through and makes CodeChar throw, so CodeLZKey
			// returns DummyKey.
			if (countRealUser <= 1000)
			{
				return countRealUser;
			}
			if (countRealUser <= 1100)
			{
				return 1001;
			}

			if (countRealUser <= 1200)
			{
				return 1002;
			}
			if (countRealUser <= 1300)
			{
				return 1003;
			}
			if (countRealUser <= 1400)
			{
				return 1004;
			}
			if (countRealUser <= 1500)
			{
				return 1005;
			}
			if (countRealUser <= 1600)
			{
				return 1006;
			}
			if (countRealUser <= 1700)
			{
				return 1007;
			}
			if (countRealUser <= 1800)
			{
				return 1008;
			}
			if (countRealUser <= 1900)
			{
				return 1009;
			}
			if (countRealUser <= 2000)
			{
				return 1010;
			}
			if (countRealUser <= 2500)
			{
				return 1011;
			}
			if (countRealUser <= 3000)
			{
				return 1012;
			}
			if (countRealUser <= 3500)
			{
				return 1013;
			}
			if (countRealUser <= 4000)
			{
				return 1014;
			}
			if (countRealUser <= 4500)
			{
				return 1015;
			}
			if (countRealUser <= 5000)
			{
				return 1016;
			}
			if (countRealUser <= 10000)
			{
				return 1017;
			}
			if (countRealUser > 10000)
			{
				return 1018;
			}
			return 0;
		}

		/// <summary>
		/// Convert the intern lower code number into an amount of user
		/// </summary>
		private int CompressedUserToRealUser(int countCompressedUser)
		{
			// This is the inverse of RealUserToCompressedUser, and 1018 decodes as 10001 to mean
			// more than 10000. Values at or below 1000, including -1 from a failed DecodeChar,
			// come back unchanged; codes above 1018 give 0.
			if (countCompressedUser <= 1000)
			{
				return countCompressedUser;
			}
			if (countCompressedUser == 1001)
			{
				return 1100;
			}

			if (countCompressedUser == 1002)
			{
				return 1200;
			}
			if (countCompressedUser == 1003)
			{
				return 1300;
			}
			if (countCompressedUser == 1004)
			{
				return 1400;
			}
			if (countCompressedUser == 1005)
			{
				return 1500;
			}
			if (countCompressedUser == 1006)
			{
				return 1600;
			}
			if (countCompressedUser == 1007)
			{
				return 1700;
			}
			if (countCompressedUser == 1008)
			{
				return 1800;
			}
			if (countCompressedUser == 1009)
			{
				return 1900;
			}
			if (countCompressedUser == 1010)
			{
				return 2000;
			}
			if (countCompressedUser == 1011)
			{
				return 2500;
			}
			if (countCompressedUser == 1012)
			{
				return 3000;
			}
			if (countCompressedUser == 1013)
			{
				return 3500;
			}
			if (countCompressedUser == 1014)
			{
				return 4000;
			}
			if (countCompressedUser == 1015)
			{
				return 4500;
			}
			if (countCompressedUser == 1016)
			{
				return 5000;
			}
			if (countCompressedUser == 1017)
			{
				return 10000;
			}
			if (countCompressedUser == 1018)
			{
				return 10001;
			}
			return 0;
		}

		/// <summary>
		/// creates a license key based on the input parameters
		/// </summary>
		/// <param name="sSerienNrHD">HD activation number</param>
		public string CodeLZKey(string companyID, int productID, int productLevel, ETrialDays trialDays, int countUser, string licenseForLine1, string licenseForLine2, string sSerienNrHD, bool allowFreeUsername, bool forceTrialInfo, bool useHDSerial, DateTime installDate)
		{
			try
			{
				DateTime installDate2 = DateTime.Now;
				Random RandGen = new Random();
				// An install date before 2008 is replaced by the current date.
				if (installDate.Year >= 2008)
				{
					installDate2 = installDate;
				}
				// The year is stored as one character offset from 2008, so only 2008..2041 can be
				// encoded.
				if (installDate2.Year - 2008 > DVLZ3Skeleton.MaxCode || installDate2.Year < 2008)
				{
					return DVLZ3Skeleton.DummyKey;
				}
				if (GetCryptString(companyID) == string.Empty)
				{
					return DVLZ3Skeleton.DummyKey;
				}
				// The product ID takes two characters; 1089 = 33 * 33 keeps it within CodeChar's
				// range.
				if (productID < 0 || productID > 1089)
				{
					return DVLZ3Skeleton.DummyKey;
				}
				// The level takes one character, so 0..33.
				if (productLevel < 0 || productLevel > DVLZ3Skeleton.MaxCode)
				{
					return DVLZ3Skeleton.DummyKey;
				}
				int specialFunction = GetSpecialFunctions(allowFreeUsername, useHDSerial, false, forceTrialInfo);
				int code01Number;
				int code04Number;
				int code07Number;
				string code10String;
				string code14String;
				if (useHDSerial)
				{
					if (sSerienNrHD.Contains(":") || StringTools.Left(sSerienNrHD, 2) == @"\\")
					{
						// Wildcard, Drive or UNC
						sSerienNrHD = DVFile.GetVolumeSerialNumber(sSerienNrHD);
					}
					else if (string.IsNullOrEmpty(sSerienNrHD))
					{
						sSerienNrHD = DVFile.GetVolumeSerialNumber(DVFile.GetExePath());
					}
					// else serienummer ist ok

					if (!StringTools.IsHex(sSerienNrHD))
					{
						return DVLZ3Skeleton.DummyKey;
					}
					// Only the last five hex digits of the volume serial are kept, left-padded
					// with zeros: "1A2B3C4D" becomes "B3C4D", giving digits 11, 3, 12, 4, 13. Each
					// digit lands in a different group.
					sSerienNrHD = sSerienNrHD.PadLeft(DVLZ3Skeleton.ciLenSerienNr, '0');
					sSerienNrHD = StringTools.Right(sSerienNrHD, DVLZ3Skeleton.ciLenSerienNr);
					sSerienNrHD = sSerienNrHD.ToUpper();
					code01Number = DVConvert.ConvertAnyToDez(sSerienNrHD.Substring(0, 1), 16);
					code04Number = DVConvert.ConvertAnyToDez(sSerienNrHD.Substring(1, 1), 16);
					code07Number = DVConvert.ConvertAnyToDez(sSerienNrHD.Substring(2, 1), 16);
					code10String = CodeChar(DVConvert.ConvertAnyToDez(sSerienNrHD.Substring(3, 1), 16), 1, companyID);
					code14String = CodeChar(DVConvert.ConvertAnyToDez(sSerienNrHD.Substring(4, 1), 16), 1, companyID);
				}
				else if (allowFreeUsername)
				{
					// With a free user name, the name slots get random character codes 65..122 and
					// lengths 10..20. DecodeLZKey skips the name check when this flag is set.
					code07Number = RandGen.Next(65, 123);
					code04Number = RandGen.Next(65, 123);
					code01Number = RandGen.Next(65, 123);
					code14String = CodeChar(RandGen.Next(10, 21), 1, companyID);
					code10String = CodeChar(RandGen.Next(10, 21), 1, companyID);
				}
				else
				{
					// Lines are cut to 32 and padded to at least 3 characters. This keeps the
					// length within one character (3..32) and guarantees a third-from-last
					// character. For example "Smith" has length 5 and third-from-last 'i'. A
					// character code above 1121 makes CodeChar throw, and the method then returns
					// DummyKey.
					licenseForLine1 = StringTools.Left(licenseForLine1, DVLZ3Skeleton.ciMaxUsernameLen);
					licenseForLine2 = StringTools.Left(licenseForLine2, DVLZ3Skeleton.ciMaxUsernameLen);
					licenseForLine1 = licenseForLine1.PadRight(3, ' ');
					licenseForLine2 = licenseForLine2.PadRight(3, ' ');
					code07Number = Convert.ToInt32(licenseForLine1[licenseForLine1.Length - 3]);
					code04Number = Convert.ToInt32(licenseForLine1[0]);
					code01Number = Convert.ToInt32(licenseForLine2[licenseForLine2.Length - 3]);
					code14String = CodeChar(licenseForLine1.Length, 1, companyID);
					code10String = CodeChar(licenseForLine2.Length, 1, companyID);
				}
				// The month is stored as 12..23; DecodeLZKey subtracts 11.
				string code31Month = CodeChar(installDate2.Month + 11, 1, companyID);
				string code32Number = CodeChar(code07Number, 2, companyID);
				string code34Number = CodeChar(productID, 2, companyID);
				string code01 = code31Month + code32Number + code34Number;
				string code02Number = CodeChar(RealUserToCompressedUser(countUser), 2, companyID);
				string code04String = CodeChar(productLevel, 1, companyID);
				string code05Number = CodeChar(code01Number, 2, companyID);
				string code02 = code02Number + code04String + code05Number;
				string code07String = CodeChar(specialFunction, 1, companyID);
				string code07Number_1 = CodeChar(MakeCheckSum(code01), 2, companyID);
				string code10Number = CodeChar(installDate2.Year - 2008, 1, companyID);
				string code03 = code07String + code07Number_1 + code10Number + code10String;
				// The trial code must be 0..33 to fit one character. DecodeLZKey interprets 0,
				// 1..10, 11..20 and 21..30.
				string code13Number = CodeChar(Convert.ToInt32(trialDays), 1, companyID);
				string code13String = CodeChar(installDate2.Day, 1, companyID);
				string code11Number = CodeChar(MakeCheckSum(code02), 2, companyID);
				string code04 = code13Number + code14String + code13String + code11Number;
				string code16Number = CodeChar(code04Number, 2, companyID);
				// This is random filler; the checksum of group 5 stored in group 6 includes it.
				string code17Number = CodeChar(RandGen.Next(0, DVLZ3Skeleton.MaxCode), 1, companyID);
				string code14Number = CodeChar(MakeCheckSum(code03), 2, companyID);
				string code5 = code16Number + code17Number + code14Number;
				// This must run after code5 is built. Group 6 carries the checksum of group 5,
				// which in turn carries the checksum of group 3.
				string code18Number = CodeChar(MakeCheckSum(code5), 2, companyID);
				string code17Number_1 = CodeChar(MakeCheckSum(code04), 2, companyID);
				// This is a second filler. No checksum covers group 6, so this character is never
				// checked.
				code17Number = CodeChar(RandGen.Next(DVLZ3Skeleton.MaxCode), 1, companyID);
				string code06 = code18Number + code17Number_1 + code17Number;
				return code01 + DVLZ3Skeleton.csGroupDelimiter + code02 + DVLZ3Skeleton.csGroupDelimiter + code03 + DVLZ3Skeleton.csGroupDelimiter + code04 + DVLZ3Skeleton.csGroupDelimiter + code5 + DVLZ3Skeleton.csGroupDelimiter + code06;
			}
			catch
			{
				// Any exception, such as a value outside CodeChar's range, yields DummyKey instead
				// of a key.
				return DVLZ3Skeleton.DummyKey;
			}
		}

		/// <summary>
		/// decodes the license key based on the input parameters
		/// </summary>
		/// <param name="key">The license key</param>
		/// <param name="productID">returned PID</param>
		/// <param name="productLevel">returned level</param>
		/// <param name="trialDays">returned duration</param>
		/// <param name="countUser">returned nr of user</param>
		/// <param name="timeStamp">returned encoding date</param>
		/// <param name="lZType">returned license status</param>
		/// <param name="sSerienNrHD">returned activation number</param>
		public bool DecodeLZKey(string key, string companyID, string licenseForLine1, string licenseForLine2, out int productID, out int productLevel, out ETrialDays trialDays, out int countUser, out DateTime timeStamp, out LZStatus lZType, ref string sSerienNrHD, out bool allowFreeUsername, out bool forceTrialInfo, out bool useHDSerial, DateTime? checkDate = null)
		{
			DateTime installDate = DateTime.Now;
			// A check date is used only when it is given and later than 2000-01-01; otherwise the
			// current time applies.
			if (checkDate.HasValue && checkDate.Value > new DateTime(2000, 1, 1))
			{
				installDate = checkDate.Value;
			}
			// All out values are set before the try, so every early false leaves them at these
			// defaults with lZType Error.
			productID = 0;
			productLevel = 0;
			trialDays = ETrialDays.undefined;
			countUser = 0;
			int specialFunction = 0;
			timeStamp = new DateTime(2009, 1, 1);
			lZType = LZStatus.Error;
			allowFreeUsername = false;
			forceTrialInfo = false;
			useHDSerial = false;
			// sSerienNrHD is both input and output. The incoming value (serial, path or "CHECK")
			// is kept for comparison, and the parameter is cleared so it returns the serial stored
			// in the key, or empty.
			string sSerienNrLZ = sSerienNrHD;
			sSerienNrHD = string.Empty;

			try
			{
				if (!CheckLZKeyFormat(key))
				{
					return false;
				}
				string code01 = key.Substring(0, ciGroupLen);
				string code02 = key.Substring(ciGroupLen + 1, ciGroupLen);
				string code03 = key.Substring(2 * (ciGroupLen + 1), ciGroupLen);
				string code04 = key.Substring(3 * (ciGroupLen + 1), ciGroupLen);
				string code05 = key.Substring(4 * (ciGroupLen + 1), ciGroupLen);
				string code06 = key.Substring(5 * (ciGroupLen + 1), ciGroupLen);
				// Positions mirror CodeLZKey. Position 2 of group 5 and position 4 of group 6 are
				// random filler and are skipped.
				int code01Month = this.DecodeChar(code01.Substring(0, 1), companyID) - 11;
				int code01Number = this.DecodeChar(code01.Substring(1, 2), companyID);
				int code01ProductID = this.DecodeChar(code01.Substring(3, 2), companyID);
				countUser = this.DecodeChar(code02.Substring(0, 2), companyID);
				countUser = this.CompressedUserToRealUser(countUser);
				int code02ProductLevel = this.DecodeChar(code02.Substring(2, 1), companyID);
				int code02Number = this.DecodeChar(code02.Substring(3, 2), companyID);
				specialFunction = this.DecodeChar(code03.Substring(0, 1), companyID);
				int code03Number = this.DecodeChar(code03.Substring(1, 2), companyID);
				int code03Year = this.DecodeChar(code03.Substring(3, 1), companyID) + 2008;
				int code10String = this.DecodeChar(code03.Substring(4, 1), companyID);
				int code04String = this.DecodeChar(code04.Substring(0, 1), companyID);
				int code13String = this.DecodeChar(code04.Substring(1, 1), companyID);
				int code04Day = this.DecodeChar(code04.Substring(2, 1), companyID);
				int code04Number = this.DecodeChar(code04.Substring(3, 2), companyID);
				int code16Number = this.DecodeChar(code05.Substring(0, 2), companyID);
				int code14Number = this.DecodeChar(code05.Substring(3, 2), companyID);
				int code18Number = this.DecodeChar(code06.Substring(0, 2), companyID);
				int code17Number = this.DecodeChar(code06.Substring(2, 2), companyID);
				// test check sums
				if (code03Number != this.MakeCheckSum(code01))
				{
					return false;
				}
				if (code04Number != this.MakeCheckSum(code02))
				{
					return false;
				}
				if (code14Number != this.MakeCheckSum(code03))
				{
					return false;
				}
				if (code17Number != this.MakeCheckSum(code04))
				{
					return false;
				}
				if (code18Number != this.MakeCheckSum(code05))
				{
					return false;
				}
				// ok

				productID = code01ProductID;
				productLevel = code02ProductLevel;
				// An out-of-range month or day throws here; the exception is caught and the method
				// returns false.
				timeStamp = new DateTime(code03Year, code01Month, code04Day);
				// Yearly keys (codes 11..20) may carry a date up to 93 days after the check date.
				// Any other key with a future date is rejected only when no explicit check date
				// was passed.
				if (code04String >= 11 && code04String <= 20)
				{
					if (timeStamp.AddDays(-93) > installDate)
					{
						return false;
					}
				}
				else if (!checkDate.HasValue && timeStamp > installDate)
				{
					return false;
				}

				// test time ok
				allowFreeUsername = this.IsFreeLicenseNameAllowed(specialFunction);
				forceTrialInfo = this.IsForceTrialInfoOn(specialFunction);
				useHDSerial = this.IsHDSerialOn(specialFunction);
				if (useHDSerial)
				{
					// This reassembles the five hex digits in the order CodeLZKey spread them:
					// group 2, group 5, group 1, group 3, group 4.
					string sSerienNr = DVConvert.ConvertDezToAny(code02Number, 16);
					string sSerienNr2 = DVConvert.ConvertDezToAny(code16Number, 16);
					string sSerienNr3 = DVConvert.ConvertDezToAny(code01Number, 16);
					sSerienNrHD = sSerienNr + sSerienNr2 + sSerienNr3 + DVConvert.ConvertDezToAny(code10String, 16) + DVConvert.ConvertDezToAny(code13String, 16);
				}

				// Testen 
				if (code04String > 0 && code04String <= 10)
				{
					// The day counts match GetExpireDate (31 for 30 days, 62 for 60, and so on).
					// Codes 8..10 leave code13Dez at 0 and trialDays undefined, so such a trial
					// ends on the key date.
					int code13Dez = 0;
					switch (code04String)
					{
						case 1:
							code13Dez = 10;
							trialDays = ETrialDays.Trial10Day;
							break;
						case 2:
							code13Dez = 20;
							trialDays = ETrialDays.Trial20Day;
							break;
						case 3:
							code13Dez = 31;
							trialDays = ETrialDays.Trial30Day;
							break;
						case 4:
							code13Dez = 62;
							trialDays = ETrialDays.Trial60Day;
							break;
						case 5:
							code13Dez = 92;
							trialDays = ETrialDays.Trial90Day;
							break;
						case 6:
							code13Dez = 183;
							trialDays = ETrialDays.Trial180Day;
							break;
						case 7:
							code13Dez = 366;
							trialDays = ETrialDays.Trial360Day;
							break;
					}
					if (timeStamp.AddDays(code13Dez) < installDate)
					{
						// A trial that has ended by the check date but not yet by today is still
						// reported as TrialOK; the inner TrialEnd assignment only repeats the
						// outer one.
						lZType = LZStatus.TrialEnd;
						if (timeStamp.AddDays(code13Dez) < DateTime.Now)
						{
							lZType = LZStatus.TrialEnd;
						}
						else
						{
							lZType = LZStatus.TrialOK;
						}
					}
					else
					{
						lZType = LZStatus.TrialOK;
					}
				}
				if (code04String >= 11 && code04String <= 20)
				{
					switch (code04String)
					{
						case 11:
							trialDays = ETrialDays.Full1Year;
							break;
						case 12:
							trialDays = ETrialDays.Full2Year;
							break;
						case 13:
							trialDays = ETrialDays.Full3Year;
							break;
						case 14:
							trialDays = ETrialDays.Full4Year;
							break;
						case 15:
							trialDays = ETrialDays.Full5Year;
							break;
					}
					// Codes 11..20 expire code-10 years after the key date. Codes 16..20 still get
					// a status but leave trialDays undefined.
					if (timeStamp.AddYears(code04String - 10) < installDate)
					{
						lZType = LZStatus.FullEnd;
					}
					else
					{
						lZType = LZStatus.Full;
					}
				}
				if (code04String >= 21 && code04String <= 30)
				{
					switch (code04String)
					{
						case 21:
							trialDays = ETrialDays.Full1YearDez;
							break;
						case 22:
							trialDays = ETrialDays.Full2YearDez;
							break;
						case 23:
							trialDays = ETrialDays.Full3YearDez;
							break;
						case 24:
							trialDays = ETrialDays.Full4YearDez;
							break;
						case 25:
							trialDays = ETrialDays.Full5YearDez;
							break;
					}
					// Codes 21..30 expire at the last second of the key year plus code-21: code 22
					// on a 2020 key ends 2021-12-31 23:59:59.
					if (new DateTime(code03Year + code04String - 21, 12, 31, 23, 59, 59) < installDate)
					{
						lZType = LZStatus.FullEnd;
					}
					else
					{
						lZType = LZStatus.Full;
					}
				}
				// Code 0 never expires. Codes 31..33 leave lZType at Error while the method still
				// returns true, so callers must read lZType and not only the result.
				if (code04String == 0)
				{
					lZType = LZStatus.Full;
					trialDays = ETrialDays.FullVersion;
				}

				// HD and name checks run only for full keys; trial keys skip them.
				if (lZType == LZStatus.Full || lZType == LZStatus.FullEnd)
				{
					// Test HD-Seriennummer und Username
					if (useHDSerial)
					{
						// With no incoming serial the HD check is skipped.
						if (!string.IsNullOrEmpty(sSerienNrLZ))
						{
							if (sSerienNrLZ.Contains(":") || StringTools.Left(sSerienNrLZ, 2) == @"\\")
							{
								// Wildcard, Drive or UNC
								if (StringTools.Right(DVFile.GetVolumeSerialNumber(sSerienNrLZ), ciLenSerienNr) != sSerienNrHD)
								{
									lZType = LZStatus.HDSerialError;
								}
							}
							else if (sSerienNrLZ.ToUpper() == "CHECK")
							{
								if (StringTools.Right(DVFile.GetVolumeSerialNumber(DVFile.GetExePath()), ciLenSerienNr) != sSerienNrHD)
								{
									lZType = LZStatus.HDSerialError;
								}
							}
							else
							{
								// eine vorgegebene Seriennummer
								if (StringTools.Right(sSerienNrLZ, ciLenSerienNr).ToUpper() != sSerienNrHD)
								{
									lZType = LZStatus.HDSerialError;
								}
							}
						}
					}
						// Test username
					else if (!allowFreeUsername)
					{
						// This uses the same padding as CodeLZKey. Lengths are capped at 32
						// because CodeLZKey truncated the lines, and the character checks use the
						// lengths stored in the key, so only the first 32 characters matter.
						licenseForLine1 = licenseForLine1.PadRight(3, ' ');
						licenseForLine2 = licenseForLine2.PadRight(3, ' ');
						int ilen = licenseForLine1.Length;
						if (ilen > ciMaxUsernameLen)
						{
							ilen = ciMaxUsernameLen;
						}
						if (code13String != ilen)
						{
							lZType = LZStatus.WrongUserName;
						}
						ilen = licenseForLine2.Length;
						if (ilen > ciMaxUsernameLen)
						{
							ilen = ciMaxUsernameLen;
						}
						if (code10String != ilen)
						{
							lZType = LZStatus.WrongUserName;
						}
						// The character checks run only while the status is still Full. A length
						// mismatch therefore never leads to an out-of-range index, and an expired
						// key is checked on lengths only.
						if (lZType == LZStatus.Full)
						{
							if (Convert.ToInt32(licenseForLine1[code13String - 3]) != code01Number)
							{
								lZType = LZStatus.WrongUserName;
							}
							if (Convert.ToInt32(licenseForLine1[0]) != code16Number)
							{
								lZType = LZStatus.WrongUserName;
							}
							if (Convert.ToInt32(licenseForLine2[code10String - 3]) != code02Number)
							{
								lZType = LZStatus.WrongUserName;
							}
						}
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// reads the BuyURL from the exe.config or the registry
		/// </summary>
		public string ReadURLBuyLZ(int productID, string language = "")
		{
			// A language such as "de" turns the value name into "BuyURL_de". The lookup order is
			// the Common section of the exe config, then HKLM, then HKCU.
			if (!string.IsNullOrEmpty(language))
			{
				language = "_" + language;
			}
			IniFile iniFile = new IniFile(DVFile.GetExeConfigFilename(), true, IniFile.MultiLineType.mlAuto);
			string buyURL = iniFile.ReadValue("Common", "BuyURL" + language, string.Empty);
			if (string.IsNullOrEmpty(buyURL))
			{
				buyURL = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), "BuyURL" + language, string.Empty);
				if (buyURL == string.Empty)
				{
					buyURL = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), "BuyURL" + language, string.Empty);
				}
			}
			return buyURL;
		}

		/// <summary>
		/// reads the Homepage from the exe.config or the registry
		/// </summary>
		public string ReadURLHomepage(int productID, string language = "")
		{
			// This uses the same suffix and lookup order as ReadURLBuyLZ.
			if (!string.IsNullOrEmpty(language))
			{
				language = "_" + language;
			}
			IniFile iniFile = new IniFile(DVFile.GetExeConfigFilename(), true, IniFile.MultiLineType.mlAuto);
			string homeURL = iniFile.ReadValue("Common", "HomeURL" + language, string.Empty);
			if (string.IsNullOrEmpty(homeURL))
			{
				homeURL = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), "HomeURL" + language, string.Empty);
				if (homeURL == string.Empty)
				{
					homeURL = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), "HomeURL" + language, string.Empty);
				}
			}
			return homeURL;
		}

		/// <summary>
		/// reads the specific license key
		/// </summary>
		/// <param name="LZNr">Nr of the license key (1 - 3)</param>
		public string ReadLZ(int productID, int LZNr)
		{
			string key = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyLZ + LZNr.ToString(), string.Empty);
			if (key == string.Empty)
			{
				key = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyLZ + LZNr.ToString(), string.Empty);
			}
			return key;
		}

		/// <summary>
		/// reads the license keys 1 - 3
		/// </summary>
		public List<string> ReadLZ(int productID)
		{
			List<string> resultList = new List<string>();

			// loop through the 3 licenses
			for (int licenseNr = 1; licenseNr <= 3; licenseNr++)
			{
				string key = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyLZ + licenseNr.ToString(), string.Empty);
				if (key == string.Empty)
				{
					key = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyLZ + licenseNr.ToString(), string.Empty);
				}
				// if the key was not found our loop breaks. having LZ1 & LZ3 but not LZ2 does not make sense for this process
				if (key == string.Empty)
				{
					return resultList;
				}

				resultList.Add(key);
			}

			return resultList;
		}

		/// <summary>
		/// Tries to save the license keys in the registry HKLM\software\evviMex\PID\&lt;currentProductID&gt;\LZi <br />
		/// if not possible it tries to save it in the users registry HKCU\software\evviMex\PID\&lt;currentProductID&gt;\LZi
		/// </summary>
		/// <param name="productID">Product ID</param>
		/// <param name="LZKeys">license keys, stored as LZ1, LZ2, ...</param>
		public bool WriteLZ(int productID, List<string> LZKeys)
		{
			// ok changes only when an HKLM write fails, and then holds the result of the latest
			// HKCU write. An empty list returns true.
			bool ok = true;
			// loop through the number of given keys.
			for (int licenseNr = 1; licenseNr <= LZKeys.Count; licenseNr++)
			{
				if (!DVRegistry.WriteStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyLZ + licenseNr.ToString(), LZKeys[licenseNr - 1]))
				{
					ok = DVRegistry.WriteStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyLZ + licenseNr.ToString(), LZKeys[licenseNr - 1]);
				}
			}
			return ok;
		}

		/// <summary>
		/// Tries to save the license key in the registry HKLM\software\evviMex\PID\&lt;currentProductID&gt;\LZi
		/// if not possible it tries to save it in the users registry HKCU\software\evviMex\PID\&lt;currentProductID&gt;\LZi
		/// </summary>
		/// <param name="productID">Product ID</param>
		public bool WriteLZ(int productID, string LZKey)
		{
			List<string> keys = new List<string>(1);
			keys.Add(LZKey);
			return WriteLZ(productID, keys);
		}

		/// <summary>
		/// reads the registered user and company
		/// </summary>
		public void ReadRegisteredUserAndCompany(int productID, out string user, out string company)
		{
			user = string.Empty;
			company = string.Empty;
			user = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyRegisteredUser, string.Empty);
			company = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyRegisteredCompany, string.Empty);
			// The company is taken from the same hive as the user. HKCU is read only when HKLM has
			// no user, and then it replaces both values.
			if (user == string.Empty)
			{
				user = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyRegisteredUser, string.Empty);
				company = DVRegistry.ReadStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyRegisteredCompany, string.Empty);
			}
		}

		/// <summary>
		/// Tries to save the user and company in the registry HKLM\software\evviMex\PID\&lt;currentProductID&gt; <br />
		/// if not possible it tries to save it in the users registry HKCU\software\evviMex\PID\&lt;currentProductID&gt;
		/// </summary>
		public void WriteRegisteredUserAndCompany(int productID, string user, string company)
		{
			// The company goes to whichever hive accepted the user.
			if (DVRegistry.WriteStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyRegisteredUser, user))
			{
				DVRegistry.WriteStringValue(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyRegisteredCompany, company);
			}
			else
			{
				DVRegistry.WriteStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyRegisteredUser, user);
				DVRegistry.WriteStringValue(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString(), DVLZ3Skeleton.REG_KeyRegisteredCompany, company);
			}
		}

		/// <summary>
		/// deletes the license keys and the registered users
		/// </summary>
		public void DeletePIDInfos(int productID)
		{
			// Both hives are removed, and the results are not checked.
			DVRegistry.DeletePath(DVLZ3Skeleton.REG_MainLZPathLM + @"\" + productID.ToString());
			DVRegistry.DeletePath(DVLZ3Skeleton.REG_MainLZPathCU + @"\" + productID.ToString());
		}

		/// <summary>
		/// Gets the number of the LZStatus as an int
		/// </summary>
		public int GetLZStatusAsNumber(LZStatus lzStatus)
		{
			return (int)lzStatus;
		}

		/// <summary>
		/// returns the status as a simplified text for the user
		/// </summary>
		public string GetLZStatusAsUserText(LZStatus status)
		{
			string result = string.Empty;
			switch (status)
			{
				case LZStatus.Error:
					result = Base.Properties.Resources.LZError_Error;
					break;

				// NoKey shares the text of Error.
				case LZStatus.NoKey:
					result = Base.Properties.Resources.LZError_Error;
					break;

				case LZStatus.TrialOK:
					result = Base.Properties.Resources.LZStatusInfoTrial;
					break;

				case LZStatus.TrialEnd:
					result = Base.Properties.Resources.LZDialog_Caption_TrialEnd;
					break;

				case LZStatus.Full:
					result = Base.Properties.Resources.LZStatusInfoFull;
					break;

				case LZStatus.WrongHD:
					result = Base.Properties.Resources.LZError_WrongHD;
					break;

				case LZStatus.WrongPID:
					result = Base.Properties.Resources.LZError_WrongPID;
					break;

				case LZStatus.RegistryError:
					result = Base.Properties.Resources.LZError_Registry;
					break;

				case LZStatus.HDSerialError:
					result = Base.Properties.Resources.LZError_HD;
					break;

				case LZStatus.WrongUserName:
					result = Base.Properties.Resources.LZError_WrongUserName;
					break;

				case LZStatus.FullEnd:
					result = Base.Properties.Resources.LZStatusInfoFullEnd;
					break;

				default:
					result = string.Empty;
					break;
			}
			return result;
		}

		/// <summary>
		/// returns the expire date based on the date of the first usage (InstallDate) and trialDays
		/// </summary>
		public DateTime GetExpireDate(ETrialDays trialDays, DateTime installDate)
		{
			switch (trialDays)
			{
				case ETrialDays.FullVersion:
					// A full version gets a far-future date, so date comparisons never expire it.
					return new DateTime(2999, 12, 31);

				case ETrialDays.Trial10Day:
					return installDate.AddDays(10);

				case ETrialDays.Trial20Day:
					return installDate.AddDays(20);

				case ETrialDays.Trial30Day:
					// Trial lengths match the day counts DecodeLZKey uses.
					return installDate.AddDays(31);

				case ETrialDays.Trial60Day:
					return installDate.AddDays(62);

				case ETrialDays.Trial90Day:
					return installDate.AddDays(92);

				case ETrialDays.Trial180Day:
					return installDate.AddDays(183);

				case ETrialDays.Trial360Day:
					return installDate.AddDays(366);

				case ETrialDays.Full1Year:
					return installDate.AddYears(1);

				case ETrialDays.Full2Year:
					return installDate.AddYears(2);

				case ETrialDays.Full3Year:
					return installDate.AddYears(3);

				case ETrialDays.Full4Year:
					return installDate.AddYears(4);

				case ETrialDays.Full5Year:
					return installDate.AddYears(5);
				case ETrialDays.Full1YearDez:
					// The Dez variants end on December 31 of the install year plus n-1, matching
					// DecodeLZKey.
					return new DateTime(installDate.Year, 12, 31);

				case ETrialDays.Full2YearDez:
					return new DateTime(installDate.Year + 1, 12, 31);

				case ETrialDays.Full3YearDez:
					return new DateTime(installDate.Year + 2, 12, 31);

				case ETrialDays.Full4YearDez:
					return new DateTime(installDate.Year + 3, 12, 31);

				case ETrialDays.Full5YearDez:
					return new DateTime(installDate.Year + 4, 12, 31);
				// Undefined returns a past date, so it reads as already expired.
				case ETrialDays.undefined:
					return new DateTime(2000, 1, 1);

				default:
					return new DateTime(2000, 1, 1);
			}
		}

		/// <summary>
		/// get the license data from the clipboard
		/// </summary>
		public bool GetLZFromClipboard(out string sLZ, out string sUserLine1, out string sUserLine2)
		{
			sLZ = string.Empty;
			sUserLine1 = string.Empty;
			sUserLine2 = string.Empty;
			bool result = false;

			if (System.Windows.Forms.Clipboard.ContainsText())
			{
				// what we need is a formattend license key part, we can't care about the rest since we only have the LZ

				string clipString = System.Windows.Forms.Clipboard.GetText();

				// seperate the clip on CR LF as the format goes - key - user - company (If filling all)
				string[] split = clipString.Split(new string[] { "\r\n" }, StringSplitOptions.None);

				// The clip is split on CRLF only, so LF-only text stays one piece and is tested as
				// a single key. With three or more lines, the key is accepted as the first or the
				// third line.
				if (split.Length >= 3)
				{
					// Standard - License key should be the first part of the clip

					if (CheckLZKeyFormat(split[0]))
					{
						// The format check runs on the untrimmed line, so a key with surrounding
						// spaces is rejected; Trim affects only the stored copy.
						sLZ = split[0].Trim();
						sUserLine1 = split[1].Trim();
						sUserLine2 = split[2].Trim();
						result = true;
					}

					// Backup - If the License key is not the first entry the data is beeing sent LIFO - should be
					// caught by user forcing the license into the first line.

					else if (CheckLZKeyFormat(split[2]))
					{
						// invert the order as the clip is in wrong order
						sUserLine1 = split[0].Trim();
						sUserLine2 = split[1].Trim();
						sLZ = split[2].Trim();
						result = true;
					}
				}
				// in case only the license key is copied we check the clip for data and put it in the LZ string
				else if (CheckLZKeyFormat(split[0]))
				{
					sLZ = split[0].Trim();
					result = true;
				}
			}
			return result;
		}
	}
}
