using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvviMex.LZ
{
    /// <summary>
    /// Abstract Skeleton class for LZ1 and LZ2
    /// </summary>
    public abstract class DVLZSkeleton
    {
        #region Constants

        /// <summary>
        /// Dummykey for evaluation
        /// </summary>
        public const string DummyKey = "00000-00000-00000-00000-00000-00000";

        /// <summary>
        /// Registry path for PID entries
        /// </summary>
        protected const string REG_MainLZPathLM = @"HKLM\Software\EvviMex\PID";
        /// <summary>
        /// Registry path for PID entries
        /// </summary>
        protected const string REG_MainLZPathCU = @"HKCU\Software\EvviMex\PID";
        /// <summary>
        /// Registry key for LZ
        /// </summary>
        protected const string REG_KeyLZ = "LZ";
        /// <summary>
        /// Registry key for registered user
        /// </summary>
        protected const string REG_KeyRegisteredUser = "RegisteredUser";
        /// <summary>
        /// Registry key for registered company
        /// </summary>
        protected const string REG_KeyRegisteredCompany = "RegisteredCompany";

        /// <summary>
        /// CryptString for all 32 unique chars for the incomplete coding
        /// </summary>
        private const string csCryptString1 = "TCPENG9Q3J6LD7M4AUVW0XSYZ1RH2B5KF8";
        /// <summary>
        /// CryptString for TC unique chars for the incomplete coding
        /// </summary>
        private const string csCryptString2 = "6UYENZ1HF8BDR5KWT7M49Q3ASPVJ0LGCX2";
        /// <summary>
        /// CryptString for Test unique chars for the incomplete coding
        /// </summary>
        private const string csCryptString3 = "N01TCKH2FYP5XSU3VZJG7QMW64A8ERB9LD";


        /// <summary>
        /// Länge des Código Programa
        /// </summary>
        protected const int MaxCode = 33;

        /// <summary>
        /// Number of characters in a group
        ///</summary>
        protected const int ciGroupLen = 5;

        /// <summary>
        /// Number of groups + 1 (Last group is CheckCode)
        ///</summary>
        protected const int ciCountGroup = 6;

        /// <summary>
        /// Delimiter for groups
        ///</summary>
        protected const string csGroupDelimiter = "-";
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public DVLZSkeleton()
        {
        }
        #endregion

        #region Crypt methods

        /// <summary>
        /// Returns the Cryptstring for the incomplete coding
        /// </summary>
        /// <param name="companyID">The resposible company e.g. "DELTAV"</param>
        /// <returns>Cryptstring for the incomplete coding</returns>
        internal string GetCryptString(string companyID)
        {
            // The match is case-sensitive and accepts only the all-upper or all-lower spelling.
            // Any other ID, including mixed case, gets an empty string.
            switch (companyID)
            {
                case "DELTAV":
                case "deltav":
                    return DVLZSkeleton.csCryptString1;
                case "TC":
                case "tc":
                    return DVLZSkeleton.csCryptString2;
                case "TEST":
                case "test":
                    return DVLZSkeleton.csCryptString3;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Code character (incomplete coding)
        /// </summary>
        /// <param name="n">Encoded number</param>
        /// <param name="countOutputDigit">Number of decimal places</param>
        /// <param name="companyID">The resposible company e.g. "DELTAV"</param>
        /// <returns>Coded string</returns>
        internal string CodeChar(int n, int countOutputDigit, string companyID)
        {
            if (n < 0 && n > MaxCode - 1)
                return string.Empty;

            // Digits are taken in base MaxCode (33). For example, n = 70 gives div 2 and mod 4, so
            // the output is cryptString[2] followed by cryptString[4].
            var cryptString = GetCryptString(companyID);

            // With one output digit, n is used directly as an index, so it must lie inside the
            // crypt string.
            if (countOutputDigit == 1)
                return cryptString[n].ToString();

            // Two digits hold values up to 33 * 33 - 1 = 1088 in a form that DecodeChar maps back.
            // Larger n gives a div of 33 or more.
            var div = n / DVLZSkeleton.MaxCode;
            var mod = n % DVLZSkeleton.MaxCode;

            return cryptString[div].ToString() + cryptString[mod].ToString();
        }

        /// <summary>
        /// Decode character (incomplete Decode)
        /// </summary>
        /// <param name="c">string with the encoded number</param>
        /// <param name="companyID">The resposible company e.g. "DELTAV"</param>
        /// <returns>Decoded number</returns>
        internal int DecodeChar(string c, string companyID)
        {
            // An unknown company ID yields an empty crypt string. IndexOf then returns -1 for
            // every character, so any non-empty input decodes to -1.
            var cryptString = GetCryptString(companyID);

            var towerVal = 1;
            var retval = 0;

            // The last character is the lowest digit, which mirrors CodeChar. For example,
            // characters at indices 2 and 4 decode to 2 * 33 + 4 = 70. An empty string decodes to
            // 0.
            for (var i = c.Length - 1; i >= 0; i--)
            {
                // -1 from this method means "character not in the crypt string". Callers must not
                // treat it as a number.
                var searchIndex = cryptString.IndexOf(c[i]);
                if (searchIndex == -1)
                    return -1;

                retval += towerVal * searchIndex;
                towerVal *= DVLZSkeleton.MaxCode;
            }
            return retval;
        }

        /// <summary>
        /// Returns the checksum for a code group
        /// </summary>
        /// <param name="codeGroup">The code group with 5 characters</param>
        /// <returns>The checksum</returns>
        internal int MakeCheckSum(string codeGroup)
        {
            var retval = 0;

            // Only the first ciGroupLen characters count. A group shorter than that throws instead
            // of returning -1.
            for (var i = 0; i < ciGroupLen; i++)
            {
                // Subtracting 45 maps '-' to 0, so a delimiter inside a group is rejected. Codes
                // 46 to 90 are accepted, which covers the digits and upper-case letters.
                // Lower-case letters go above 45 and are rejected.
                var value = Convert.ToInt32(codeGroup[i]) - 45;
                if (value <= 0 || value > 45)
                    return -1;

                // Each value is weighted by its 1-based position, so swapped characters change the
                // sum. For example, "AAAAA" gives 20 * (1+2+3+4+5) = 300. The largest possible
                // result is 45 * 15 = 675.
                retval += (i + 1) * value;

            }
            return retval;
        }

        /// <summary>
        /// Check if the key has the right format (correct lenght,'-' ...)
        /// </summary>
        /// <param name="key">Key string that should be checked</param>
        /// <returns>True if the format if okay</returns>
        public bool CheckLZKeyFormat(string key)
        {
            // Mindestlänge ist 6 * 5 Zeichen + 5 '-' = 35
            if (key.Length != ciGroupLen * ciCountGroup + ciCountGroup - 1)
                return false;

            // The length must equal exactly 6 * 5 + 5 = 35, and a null key throws. Every character
            // is checked against csCryptString1 whatever the company, so keys for other companies
            // must use only its characters.
            for (var groupIndex = 0; groupIndex < DVLZSkeleton.ciCountGroup; groupIndex++)
            {
                for (var charIndex = 0; charIndex < DVLZSkeleton.ciGroupLen; charIndex++)
                {
                    // The stride is ciCountGroup (6) because it equals ciGroupLen plus one
                    // delimiter. Group 1 starts at 6, and its delimiter sits at 2 * 6 - 1 = 11.
                    // Changing either constant alone breaks these offsets.
                    string actChar = key.Substring(groupIndex * DVLZSkeleton.ciCountGroup + charIndex, 1);

                    if (!csCryptString1.Contains(actChar))
                        return false;
                }
                // The last group is the check code and has no trailing delimiter.
                if (groupIndex < DVLZSkeleton.ciCountGroup - 1)
                    if (key.Substring(((groupIndex + 1) * DVLZSkeleton.ciCountGroup - 1), 1) != DVLZSkeleton.csGroupDelimiter)
                        return false;
            }


            return true;

        }
        #endregion

        #region Convert Methods

        /// <summary>
        /// Converts realdays to trial days
        /// </summary>
        /// <param name="realDays">Real days</param>
        /// <returns>Trial days</returns>
        public int RealDaysToTrialDays(int realDays)
        {
            // Negative input, like input above 1830, falls back to code 3. That is the same code
            // TrialDaysToRealDays returns 30 days for, and its default for unknown codes is also
            // 30.
            if (realDays < 0)
                return 3;
            if (realDays == 0)
                return 0;
            // Real days round up to the next step. For example, 45 gives code 4, which converts
            // back to 60 days. For 0 to 1830 the round trip never gives fewer days than the input.
            if (realDays <= 10)
                return 1;
            if (realDays <= 20)
                return 2;
            if (realDays <= 30)
                return 3;
            if (realDays <= 60)
                return 4;
            if (realDays <= 190)
                return 5;
            if (realDays <= 370)
                return 6;
            if (realDays <= 740)
                return 7;
            if (realDays <= 1100)
                return 8;
            if (realDays <= 1490)
                return 9;
            if (realDays <= 1830)
                return 10;


            return 3;
        }

        /// <summary>
        /// Converts trialdays to real days
        /// </summary>
        /// <param name="trialDays">Trial days</param>
        /// <returns>Real days</returns>
        public int TrialDaysToRealDays(int trialDays)
        {
            // Keep this table in step with RealDaysToTrialDays. Each code's value here is the
            // upper bound of its range there.
            switch (trialDays)
            {
                case 0:
                    return 0;
                case 1:
                    return 10;
                case 2:
                    return 20;
                case 3:
                    return 30;
                case 4:
                    return 60;
                case 5:
                    return 190;
                case 6:
                    return 370;
                case 7:
                    return 740;
                case 8:
                    return 1100;
                case 9:
                    return 1490;
                case 10:
                    return 1830;

            }
            // Codes outside 0 to 10 give 30 days, the same as code 3.
            return 30;
        }
        #endregion

        #region Registry

        /// <summary>
        /// Reads the Buy-URL [Common-BuyURL] the exe.config file
        /// </summary>
        /// <param name="productID">Product ID e.g. 858</param>
        /// <returns>Buy-URL for the specified product</returns>
        public string ReadURLBuyLZ(int productID)
        {
            // productID is not used. Every product gets the single Common/BuyURL value.
            var iniFile = new IniFile(DVFile.GetExeConfigFilename(), true, IniFile.MultiLineType.mlAuto);
            return iniFile.ReadValue("Common", "BuyURL", string.Empty);
        }

        /// <summary>
        /// Read the key
        /// </summary>
        /// <param name="productID">Product ID e.g. 856</param>
        /// <param name="LZNr">Number of the key</param>
        /// <returns>Licence key (empty string if no key exists)</returns>
        public string ReadLZ(int productID, int LZNr)
        {
            // The machine-wide entry wins. The per-user hive is read only when the machine-wide
            // value is empty or absent.
            var retval = DVRegistry.ReadStringValue(DVLZSkeleton.REG_MainLZPathLM + "\\" + productID, DVLZSkeleton.REG_KeyLZ + LZNr, string.Empty);
            if (retval == string.Empty)
                retval = DVRegistry.ReadStringValue(DVLZSkeleton.REG_MainLZPathCU + "\\" + productID, DVLZSkeleton.REG_KeyLZ + LZNr, string.Empty);
            return retval;
        }

        /// <summary>
        /// Reads all licence keys for a product ID
        /// </summary>
        /// <param name="productID">Product ID e.g. 858</param>
        /// <returns>List with all keys (empty if no keys exist)</returns>
        public List<string> ReadLZ(int productID)
        {
            var retval = new List<string>();
            // Only slots LZ1 to LZ3 are read, and the loop stops at the first empty slot. A key
            // stored after a gap is therefore never returned.
            for (var i = 1; i <= 3; i++)
            {
                var lzKey = DVRegistry.ReadStringValue(DVLZSkeleton.REG_MainLZPathLM + "\\" + productID, DVLZSkeleton.REG_KeyLZ + i, string.Empty);
                if (lzKey == string.Empty)
                    lzKey = DVRegistry.ReadStringValue(DVLZSkeleton.REG_MainLZPathCU + "\\" + productID, DVLZSkeleton.REG_KeyLZ + i, string.Empty);

                if (lzKey == string.Empty)
                    return retval;

                retval.Add(lzKey);
            }
            return retval;
        }

        /// <summary>
        /// Write all keys for a product in the registry
        /// </summary>
        /// <param name="productID">Product ID e.g. 858</param>
        /// <param name="LZKeys">All Keys</param>
        /// <returns>True if the writing was succesful</returns>
        public bool WriteLZ(int productID, List<string> LZKeys)
        {
            var retval = true;
            // Slots are numbered from 1. Each key tries the machine-wide hive first and is written
            // to the per-user hive only if that write fails.
            for (var i = 1; i <= LZKeys.Count; i++)
            {
                // Only a per-user fallback write changes the result. A list where every
                // machine-wide write succeeds returns true.
                if (!DVRegistry.WriteStringValue(DVLZSkeleton.REG_MainLZPathLM + "\\" + productID, DVLZSkeleton.REG_KeyLZ + i, LZKeys[i - 1]))
                    retval = DVRegistry.WriteStringValue(DVLZSkeleton.REG_MainLZPathCU + "\\" + productID, DVLZSkeleton.REG_KeyLZ + i, LZKeys[i - 1]);

            }
            return retval;
        }

        /// <summary>
        /// Write the key
        /// </summary>
        /// <param name="productID">Product ID e.g. 858</param>
        /// <param name="LZKey">The key</param>
        /// <returns>True if the writing was succesful</returns>
        public bool WriteLZ(int productID, string LZKey)
        {
            // Stores the key in slot LZ1. Other slots are left untouched.
            var retval = new List<string>(1);
            retval.Add(LZKey);
            return WriteLZ(productID, retval);
        }

        /// <summary>
        /// Reads the register user name and the register company name for the product id
        /// </summary>
        /// <param name="productID">Product ID e.g. 858</param>
        /// <param name="user">Register user (empty string if no user exist)</param>
        /// <param name="company">Register company (empty string if no company exist)</param>
        public void ReadRegisteredUserAndCompany(int productID, out string user, out string company)
        {
            // Compiler dämliche Fehlermeldungen
            user = string.Empty;
            company = string.Empty;
            // The company is taken from whichever hive supplied the user, so the two values never
            // mix hives. The machine-wide company is replaced whenever the machine-wide user is
            // empty.
            user = DVRegistry.ReadStringValue(DVLZSkeleton.REG_MainLZPathLM + "\\" + productID, DVLZSkeleton.REG_KeyRegisteredUser, string.Empty);
            company = DVRegistry.ReadStringValue(DVLZSkeleton.REG_MainLZPathLM + "\\" + productID, DVLZSkeleton.REG_KeyRegisteredCompany, string.Empty);
            if (user == string.Empty)
            {
                user = DVRegistry.ReadStringValue(DVLZSkeleton.REG_MainLZPathCU + "\\" + productID, DVLZSkeleton.REG_KeyRegisteredUser, string.Empty);
                company = DVRegistry.ReadStringValue(DVLZSkeleton.REG_MainLZPathCU + "\\" + productID, DVLZSkeleton.REG_KeyRegisteredCompany, string.Empty);
                if (user == string.Empty)
                    WinTools.WinGetRegisteredUser(out user, out company);
            }
        }

        /// <summary>
        /// Write the register user name and the register company name for the product id
        /// </summary>
        /// <param name="productID">Product ID e.g. 858</param>
        /// <param name="user">Register user </param>
        /// <param name="company">Register company </param>
        public void WriteRegisteredUserAndCompany(int productID, string user, string company)
        {
            // The company is written to the hive where the user write succeeded. Failures in the
            // per-user fallback are not reported.
            if (DVRegistry.WriteStringValue(DVLZSkeleton.REG_MainLZPathLM + "\\" + productID, DVLZSkeleton.REG_KeyRegisteredUser, user))
            {
                DVRegistry.WriteStringValue(DVLZSkeleton.REG_MainLZPathLM + "\\" + productID, DVLZSkeleton.REG_KeyRegisteredCompany, company);
            }
            else
            {
                DVRegistry.WriteStringValue(DVLZSkeleton.REG_MainLZPathCU + "\\" + productID, DVLZSkeleton.REG_KeyRegisteredUser, user);
                DVRegistry.WriteStringValue(DVLZSkeleton.REG_MainLZPathCU + "\\" + productID, DVLZSkeleton.REG_KeyRegisteredCompany, company);

            }
        }

        /// <summary>
        /// Deletes the PID path in the registry (all keys for the product)
        /// </summary>
        /// <param name="productID">Product ID e.g. 858</param>
        public void DeletePIDInfos(int productID)
        {
            // Both hives are cleared, because reads fall back from one to the other. A leftover
            // per-user entry would otherwise still be found.
            DVRegistry.DeletePath(DVLZSkeleton.REG_MainLZPathLM + "\\" + productID);
            DVRegistry.DeletePath(DVLZSkeleton.REG_MainLZPathCU + "\\" + productID);
        }

        /// <summary>
        /// Converts LZStatus to an int
        /// </summary>
        /// <param name="lzStatus">LZStatus</param>
        /// <returns>number for the LZStatus</returns>
        public int GetLZStatusAsNumber(LZStatus lzStatus)
        {
            // The number is the enum's underlying value. Renumbering or reordering LZStatus
            // changes what callers receive.
            return (int)lzStatus;
        }
        #endregion
    }

    #region LZInfo classes

    /// <summary>
    /// Information class for the LZ1
    /// </summary>
    public class LZ1Infos
    {
        /// <summary>
        /// Left : HardDriveSerial
        /// </summary>
        public string SerialHD = string.Empty;

        /// <summary>
        /// Left(LicenseForLine1;LicenseForLine1.Length-5)
        /// Looks like "DELTAV-LZ-SH14S..."
        /// You find the 1. company id in the key a the 5. index
        /// </summary>
        public string LicenseForLine1 = string.Empty;

        /// <summary>
        ///  Left(LicenseForLine1;LicenseForLine1.Length-5)
        ///  Lookes like "DELTAV-LW-SJA-..."
        ///  You find the 2. company id in the key a the 5. index
        /// </summary>
        public string LicenseForLine2 = string.Empty;

        /// <summary>
        /// Company ID of the company that has create the Licence key
        /// </summary>
        public string CompanyID = string.Empty;

        /// <summary>
        /// LZStatus.Ok =>  okay
        /// LZStatus.Demo => Demo (Trial days)
        /// LZStatus.NoLizenz => No Licence Key in registry / LicenseFor... is empty
        /// LZStatus.CheckError => Product ID or CRC not matching (Key comming from another product)
        /// LZStatus.CRCError => Licence Key is corrupt
        /// LZStatus.HDChanged => Licence Key is a serial Licence Key and is not for this computer
        /// LZStatus.SwapDetected => SwapDetected ?!?
        /// </summary>
        public LZStatus LZStatus;

        /// <summary>
        /// The name of the Application
        /// </summary>
        public string ProductName = string.Empty;

        /// <summary>
        /// Product ID to check if its the soll
        /// </summary>
        public int ProductIDSoll;

        /// <summary>
        /// Product ID of the Key
        /// </summary>
        public int ProductIDIst;

        /// <summary>
        /// Productlevel of the Licence Key
        /// </summary>
        public int ProductLevel;

        /// <summary>
        /// Left(LicenseForLine1-5)
        /// </summary>
        public string key = string.Empty;

        /// <summary>
        /// Number of days (e.g. 30)
        /// </summary>
        public int TrialDays;

        /// <summary>
        /// Expire Date (if the => 21.12.2021)
        /// </summary>
        public DateTime ExpireDate = new DateTime(2003, 1, 1);

        /// <summary>
        /// Directory Path of the executable (with \)
        /// </summary>
        public string AppPath = string.Empty;

        /// <summary>
        /// HasClause if the serial path is selected (HD Serial, Processor ID, Mainboard Serial)
        /// </summary>
        public int SpecialFunctions;

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="values">Values to copy</param>
        public void Init(LZ1Infos values)
        {
            // Every public field is copied one by one. A field added to the class must also be
            // added here, or copies silently keep its default.
            this.CompanyID = values.CompanyID;
            this.AppPath = values.AppPath;
            this.SerialHD = values.SerialHD;
            this.ExpireDate = values.ExpireDate;
            this.key = values.key;
            this.LicenseForLine1 = values.LicenseForLine1;
            this.LicenseForLine2 = values.LicenseForLine2;
            this.LZStatus = values.LZStatus;
            this.ProductIDIst = values.ProductIDIst;
            this.ProductIDSoll = values.ProductIDSoll;
            this.ProductLevel = values.ProductLevel;
            this.ProductName = values.ProductName;
            this.SpecialFunctions = values.SpecialFunctions;
            this.TrialDays = values.TrialDays;
        }
    }

    /// <summary>
    /// Information class for the LZ2
    /// </summary>
    public class LZ2Infos
    {
        /// <summary>
        /// Product ID to check if its the soll
        /// </summary>
        public int ProductIDSoll;

        /// <summary>
        /// Product ID of the Key
        /// </summary>
        public int ProductIDIst;

        /// <summary>
        /// Left(LicenseForLine1;LicenseForLine1.Length-5)
        /// Looks like "DELTAV-LZ-SH14S..."
        /// You find the 1. company id in the key a the 5. index
        /// </summary>
        public string LicenseForLine1 = string.Empty;

        /// <summary>
        ///  Left(LicenseForLine1;LicenseForLine1.Length-5)
        ///  Lookes like "DELTAV-LW-SJA-..."
        ///  You find the 2. company id in the key a the 5. index
        /// </summary>
        public string LicenseForLine2 = string.Empty;

        /// <summary>
        /// LZStatus.Ok =>  okay
        /// LZStatus.Demo => Demo (Trial days)
        /// LZStatus.NoLizenz => No Licence Key in registry / LicenseFor... is empty
        /// LZStatus.CheckError => Product ID or CRC not matching (Key comming from another product)
        /// LZStatus.CRCError => Licence Key is corrupt
        /// LZStatus.HDChanged => Licence Key is a serial Licence Key and is not for this computer
        /// LZStatus.SwapDetected => SwapDetected
        /// </summary>
        public LZStatus LZStatus;

        /// <summary>
        /// The name of the Application
        /// </summary>
        public string ProductName = string.Empty;

        /// <summary>
        /// Productlevel of the Licence Key
        /// </summary>
        public int ProductLevel;

        /// <summary>
        /// Left(LicenseForLine1-5)
        /// </summary>
        public string key = string.Empty;

        /// <summary>
        /// Number of days (e.g. 30)
        /// </summary>
        public int TrialDays;

        /// <summary>
        /// Max Count User to install the Licence Key
        /// </summary>
        public int CountUser;

        /// <summary>
        /// Time to install the Licence Key
        /// </summary>
        public DateTime InstallDate = new DateTime(2009, 1, 1);

        /// <summary>
        /// HasClause if the serial path is selected (HD Serial, Processor ID, Mainboard Serial)
        /// </summary>
        public int SpecialFunctions;

        /// <summary>
        /// Company ID of the company that has create the Licence key
        /// </summary>
        public string CompanyID = string.Empty;

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="values">Values to copy</param>
        public void Init(LZ2Infos values)
        {
            // Every public field is copied one by one. A field added to the class must also be
            // added here, or copies silently keep its default.
            this.CompanyID = values.CompanyID;
            this.CountUser = values.CountUser;
            this.InstallDate = values.InstallDate;
            this.key = values.key;
            this.LicenseForLine1 = values.LicenseForLine1;
            this.LicenseForLine2 = values.LicenseForLine2;
            this.LZStatus = values.LZStatus;
            this.ProductIDIst = values.ProductIDIst;
            this.ProductIDSoll = values.ProductIDSoll;
            this.ProductLevel = values.ProductLevel;
            this.ProductName = values.ProductName;
            this.SpecialFunctions = values.SpecialFunctions;
            this.TrialDays = values.TrialDays;

        }
    }
    #endregion


}
