using System;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using EvviMex.Base.Properties;

namespace EvviMex.LZ
{
    public class DVLZ2: DVLZSkeleton
    {
        LZ2Infos _info = new LZ2Infos();

        #region properties
        public LZ2Infos Info
        {
            get { return _info; }
            set { _info = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// prüft, ob im SpecialFunctions die FreeLicenseNameAllowed angeschaltet ist
        /// </summary>
        public bool IsFreeLicenseNameAllowed(int specialFunctions)
        {
            //byte 1, bit 0 - freie Eingabe der LicenseForLine
            if ((specialFunctions & 0x1) == 0x1)
                return true;
            return false;
        }

        /// <summary>
        /// prüft, ob im SpecialFunctions die ForceTrialInfoOn angeschaltet ist
        /// </summary>
        public bool IsForceTrialInfoOn(int specialFunctions)
        {
            //byte 1, bit 3 - Startbildschirm immer zeigen (bei Trial Version und bei Freigabe)
            if ((specialFunctions & 0x8) == 0x8)
                return true;
            return false;
        }

        public int SetSpecialFunctions(bool freeUserNameAllowed,
                                       bool reserve1, 
                                       bool reserve2, 
                                       bool forceTrialInfo)
        {
            return DVConvert.ToInt(forceTrialInfo) * 0x8
                 + DVConvert.ToInt(reserve2) * 0x4
                 + DVConvert.ToInt(reserve1) * 0x2
                 + DVConvert.ToInt(freeUserNameAllowed);
        }


        /// <summary>
        /// berechnet den LZS-Key
        /// </summary>
        /// <returns>
        /// berechneter LZKey
        /// im Fehlerfall DummyKey: "RT240-MU0S5-1SB9P-QTH7B-1N99I-D755E"
        /// </returns>
        public string CodeLZKey()
        {
            _info.key = CodeLZKey(_info.CompanyID, _info.ProductIDSoll, _info.ProductLevel, _info.TrialDays, _info.CountUser, _info.LicenseForLine1, _info.LicenseForLine2, _info.SpecialFunctions);
            return _info.key;
        }

        /// <param name="companyID">verschlüsselter Name des Vertriebspartners</param>
        /// <param name="productID">verschlüsselte ID des Produktes</param>
        /// <param name="productLevel">legt den Umfang der Vollversion fest, 1-16=Grundmodul+x, 0=nur für Trial verwendbar</param>
        /// <param name="trialDays">0 - bis Ende Monat noch gültig, >0 - Anzahl gültiger Tage</param>
        /// <param name="countUser">Anzahl der freigegebenen User-Lizenzen</param>
        /// <param name="licenseForLine1">Grundlage für die Line1 im StatusLZ-Dialog</param>
        /// <param name="licenseForLine2">Grundlage für die Line2 im StatusLZ-Dialog</param>
        /// <returns>
        /// berechneter LZKey
        /// im Fehlerfall DummyKey: "RT240-MU0S5-1SB9P-QTH7B-1N99I-D755E"
        /// </returns>
        /// <example>
        /// //Vollversion 35User, Freigabe für die User "Peter Muster (Schule)" und "Hans Muster (Museum)"
        /// CodeLZKey("", 102, 16, 0, 35, "Peter Muster (Schule)", "Hans Muster (Museum)", 2)
        /// //Trial Version 20Tage, Company "ACME Corporation" 
        /// CodeLZKey("ACME Corporation", 102, 16, 20, 0, "", "", 2)
        ///// Vollversion User gezählt nach Arbeitsplätzen auch inc. DV-Server, Freigabe für die User-Lizenzen "min$14617-751171(comp9417)  max$17187-35184966(comp16420)" und "Arbeitsplätze 150"
        /// CodeLZKey("", 102, 16, 0, 35, "min$14617-751171(comp9417)", "max$17187-35184966(comp16420)", 0)
        /// </example>
        public string CodeLZKey(string companyID, int productID, int productLevel, int trialDays, int countUser, string licenseForLine1, string licenseForLine2, int specialFunctions)
        {
            DateTime time = DateTime.Now;
            Random rand = new Random();
            try
            {
                if (time.Year - 2008 > 33 || time.Year < 2008)
                    return DummyKey;

                if (GetCryptString(companyID) == String.Empty)
                    return DummyKey;

                if (productID < 0 || productID > 33 * 33)
                    return DummyKey;

                if (productLevel < 0 || productLevel > 33)
                    return DummyKey;

                if (specialFunctions < 0 || specialFunctions > 33)
                    return DummyKey;
                
                int iFirstChar;
                int iMiddleChar;
                int iLastChar;
                string sFirstLen;
                string sLastLen;

                if (IsFreeLicenseNameAllowed(specialFunctions))
                {
                    /* 
                     * Zufalls-Buchstaben: AaBbCcDdEe...
                     * Zufalls-Zahlen: 10-20
                     */ 
                    iFirstChar = rand.Next(65, 123);
                    iLastChar = rand.Next(65, 123);
                    iMiddleChar = rand.Next(65, 123);
                    sFirstLen = CodeChar(rand.Next(10, 21), 1, companyID);
                    sLastLen = CodeChar(rand.Next(10, 21), 1, companyID);
                }
                else
                {
                    licenseForLine1 = StringTools.Left(licenseForLine1, 33);
                    licenseForLine2 = StringTools.Left(licenseForLine2, 33);

                    //ermittelt den drittletzten Buchstabe + 
                    //mittlere Buchste des Strings1 als Ascii-Code
                    licenseForLine1 = licenseForLine1.PadRight(3, ' ');
                    licenseForLine2 = licenseForLine2.PadRight(3, ' ');

                    //die Zeichen-Codes werden direkt verarbeitet
                    iFirstChar = Convert.ToInt32(licenseForLine1[licenseForLine1.Length - 3]); 
                    iMiddleChar = Convert.ToInt32(licenseForLine1[0]);  
                    iLastChar = Convert.ToInt32(licenseForLine2[licenseForLine2.Length - 3]);

                    sFirstLen = CodeChar(licenseForLine1.Length, 1, companyID);
                    sLastLen = CodeChar(licenseForLine2.Length, 1, companyID);
                }
                trialDays = RealDaysToTrialDays(trialDays);

                /******* LZ Serien-Nr. Erster Block **********/
                //Bit0-4 Monat, auf 11 addieren
                //Bit5-9 Freigabe 1. Buchstabe
                //Bit10-14 ProduktID
                string s1 = CodeChar(time.Month + 11, 1, companyID);
                string s2 = CodeChar(iFirstChar, 2, companyID);
                string s3 = CodeChar(productID, 2, companyID);
                string sSerienNr = s1 + s2 + s3;
                /********** Ende *******************/

                /************** LZ Serien-Nr. Zweiter Block *************/
                //Bit0-4 Freigabe CountUser (0-32=Einzelplatzversion - bei CountUser=0)
                //Bit5-9 ProductLevel
                //Bit10-14 Freigabe 3. Buchstabe
                string s4 = CodeChar(countUser, 2, companyID);
                string s5 = CodeChar(productLevel, 1, companyID);
                string s6 = CodeChar(iLastChar, 2, companyID);
                string sSerienNr1 = s4 + s5 + s6;
                /********** Ende *******************/

                /************ LZ Serien-Nr. Dritter Block **************/
                //Bit0-4 SpecialFunctions
                string s7 = CodeChar(specialFunctions, 1, companyID);
                //Bit10-14 Prüfsumme des 1. Blocks
                string s8 = CodeChar(MakeCheckSum(sSerienNr), 2, companyID);
                //Bit15-19 Verschlüsseltes Jahr, mit 2008 anfangend 
                string s9 = CodeChar(time.Year - 2008, 1, companyID);
                // Freigabe LastlineLength
                string sSerienNr2 = s7 + s8 + s9 + sLastLen;
                /************** Ende *******************/

                /************** LZ Serien-Nr. Vierter Block *************/
                //Bit0-4 Trial Tage (max. 31 Tage)
                string s10 = CodeChar(trialDays, 1, companyID);
                // Bit5-9 Freigabe LicenseForLine 1.Wort-Länge
                string s11 = sFirstLen;
                //Bit10-14 Tag im Monat                
                string s12 = CodeChar(time.Day, 1, companyID);
                //Bit15-19 Prüfsumme des 2. Blocks
                string s13 = CodeChar(MakeCheckSum(sSerienNr1), 2, companyID);
                string sSerienNr3 = s10 + s11 + s12 + s13;
                /************** Ende *******************/

                /*************** LZ Serien-Nr. Fünfter Block **************/
                //Bit0-4 Freigabe 2. Buchstabe
                string s14 = CodeChar(iMiddleChar, 2, companyID);
                //Bit5-9 Zufallszahl                                
                string s15 = CodeChar(rand.Next(0, 33), 1, companyID);
                //Bit10-14 Prüfsumme des 3. Blocks
                string s16 = CodeChar(MakeCheckSum(sSerienNr2), 2, companyID);
                string sSerienNr4 = s14 + s15 + s16;
                /************** Ende *******************/

                /************** LZ Serien-Nr. sechster Block *************/
                //Bit0-4 Prüfsumme des 5. Blocks
                string s17 = CodeChar(MakeCheckSum(sSerienNr4), 2, companyID);
                //Bit5-9 Prüfsumme des 4. Blocks
                string s18 = CodeChar(MakeCheckSum(sSerienNr3), 2, companyID);
                //Bit10-14 Zufallszahl
                s15 = CodeChar(rand.Next(33), 1, companyID);
                string sSerienNr5 = s17 + s18 + s15;
                /************** Ende *******************/
                return sSerienNr + "-" + sSerienNr1 + "-"
                    + sSerienNr2 + "-" + sSerienNr3 + "-"
                    + sSerienNr4 + "-" + sSerienNr5;
            }
            catch
            {
                return DummyKey;
            }
        }

        /// <summary>
        /// entschlüsselt den LZKey des LZ2Infos-Parameters
        /// </summary>
        /// <returns>
        /// true, wenn LZKey OK
        /// false, bei falschen LZKey und im Fehlerfall
        /// </returns>
        public bool DecodeLZKey()
        {
            return DecodeLZKey(_info.key, _info.CompanyID,
                _info.LicenseForLine1, _info.LicenseForLine2,
                out _info.ProductIDIst,
                out _info.ProductLevel,
                out _info.TrialDays,
                out _info.CountUser,
                out _info.InstallDate,
                out _info.LZStatus,
                out _info.SpecialFunctions);
        }

        /// <summary>
        /// entschlüsselt den LZKey des übergebenen LZ2Infos
        /// </summary>
        /// <param name="infos">LZKey wird aus diesem LZ2Infos entschlüsselt</param>
        /// <returns>
        /// true, wenn LZKey OK
        /// false, bei falschen LZKey und im Fehlerfall
        /// </returns>
        public bool DecodeLZKey(LZ2Infos infos)
        {
            return DecodeLZKey(infos.key, infos.CompanyID,
                infos.LicenseForLine1, infos.LicenseForLine2,
                out infos.ProductIDIst,
                out infos.ProductLevel,
                out infos.TrialDays,
                out infos.CountUser,
                out infos.InstallDate,
                out infos.LZStatus,
                out infos.SpecialFunctions);
        }

        /// <returns>
        /// true, wenn LZKey OK
        /// false, bei falschen LZKey und im Fehlerfall
        /// </returns>
        /// <example>
        /// bool ret = DecodeLZKey("CD998-KA7DN-BSQP9-VF07F-DEI4C-Q47F5", //key
        ///                        "ACME Corporation",                    //companyID
        ///                        "Hans Muster (Museum)",                //Line1 Werte für LineMDLZ 
        ///                        "Peter Muster (Schule)"                //Line2 Werte für LineMDLZ2
        ///                        out iProdID, out iNoOfConfigModules, 
        ///                        out iTrialDays, out iFreigabeUsers, out dTimeStamp, out lztype);
        /// LZTypen: Error, NoKey, TrialOK, TrialEnd, Full, WrongPID, WrongHD
        /// </example>
        public bool DecodeLZKey(string key, string companyID,
            string licenseForLine1, string licenseForLine2,
            out int productID,
            out int productLevel,
            out int trialDays,
            out int countUser,
            out DateTime timeStamp,
            out LZStatus lZType,
            out int specialFunctions)
        {
            DateTime time = DateTime.Now;
            productID = 0;
            productLevel = 0;
            trialDays = 0;
            countUser = 0;
            specialFunctions = 0;
            timeStamp = new DateTime(2009, 1, 1);
            lZType = LZStatus.Error;
            try
            {
                if (!CheckLZKeyFormat(key))
                    return false;

                string sSerienNr = key.Substring(0, 5);
                string sSerienNr1 = key.Substring(6, 5);
                string sSerienNr2 = key.Substring(12, 5);
                string sSerienNr3 = key.Substring(18, 5);
                string sSerienNr4 = key.Substring(24, 5);
                string sSerienNr5 = key.Substring(30, 5);

                int iP13Month = DecodeChar(sSerienNr.Substring(0, 1), companyID) - 11;

                int iFirstChar = DecodeChar(sSerienNr.Substring(1, 2), companyID);
                int iP23ProductID = DecodeChar(sSerienNr.Substring(3, 2), companyID);

                int iP2TestCountUser = DecodeChar(sSerienNr1.Substring(0, 2), companyID);
                int iP3Checksum1 = DecodeChar(sSerienNr1.Substring(2, 1), companyID);
                int iLastChar = DecodeChar(sSerienNr1.Substring(3, 2), companyID);

                specialFunctions = DecodeChar(sSerienNr2.Substring(0, 1), companyID);
                int iP24TestSerialChecksum = DecodeChar(sSerienNr2.Substring(1, 2), companyID);
                int iP3Year = DecodeChar(sSerienNr2.Substring(3, 1), companyID) + 2008;
                int iP3TestLastLength = DecodeChar(sSerienNr2.Substring(4, 1), companyID);

                int iP3TestTrialDays = DecodeChar(sSerienNr3.Substring(0, 1), companyID);
                int iP3AskLineLength = DecodeChar(sSerienNr3.Substring(1, 1), companyID);
                int iP3Day = DecodeChar(sSerienNr3.Substring(2, 1), companyID);
                int iP24TestSerialChecksum1 = DecodeChar(sSerienNr3.Substring(3, 2), companyID);

                int iMiddleChar = DecodeChar(sSerienNr4.Substring(0, 2), companyID);
                DecodeChar(sSerienNr4.Substring(2, 1), companyID);  // Zufall
                int iP24TestFullChecksum = DecodeChar(sSerienNr4.Substring(3, 2), companyID);

                int iP24TestFullChecksum1 = DecodeChar(sSerienNr5.Substring(0, 2), companyID);
                int iP24TestSerialChecksum2 = DecodeChar(sSerienNr5.Substring(2, 2), companyID);

                DecodeChar(sSerienNr5.Substring(4, 1), companyID);  // Zufall

                if (iP24TestSerialChecksum != MakeCheckSum(sSerienNr))
                    return false;
                if (iP24TestSerialChecksum1 != MakeCheckSum(sSerienNr1))
                    return false;
                if (iP24TestFullChecksum != MakeCheckSum(sSerienNr2))
                    return false;
                if (iP24TestSerialChecksum2 != MakeCheckSum(sSerienNr3))
                    return false;
                if (iP24TestFullChecksum1 != MakeCheckSum(sSerienNr4))
                    return false;

                productID = iP23ProductID;
                trialDays = TrialDaysToRealDays(iP3TestTrialDays);
                countUser = iP2TestCountUser;
                productLevel = iP3Checksum1;

                
                timeStamp = new DateTime(iP3Year, iP13Month, iP3Day);

                if (timeStamp > time)
                    return false;

                if (trialDays > 0)
                    if (timeStamp.AddDays(trialDays) < time)
                        lZType = LZStatus.TrialEnd;
                    else
                        lZType = LZStatus.TrialOK;

                if (trialDays == 0)
                {
                    if (!IsFreeLicenseNameAllowed(specialFunctions))
                    {
                        lZType = LZStatus.Full;
                        licenseForLine1 = licenseForLine1.PadRight(3, ' ');
                        licenseForLine2 = licenseForLine2.PadRight(3, ' ');
                        // prüft ob die Längen der lic/lic2 identisch der zerpflückten 
                        // sind sowie Freigabe 1.Buchstabe, mittlere Bukstabe, 3.letztere Buchstabe
                        if (iP3AskLineLength != licenseForLine1.Length)
                            lZType = LZStatus.WrongUserName;
                        if (iP3TestLastLength != licenseForLine2.Length)
                            lZType = LZStatus.WrongUserName;

                        if (lZType == LZStatus.Full)
                        {
                            //die Zeichen-Codes werden direkt verarbeitet
                            if (Convert.ToInt32(licenseForLine1[iP3AskLineLength - 3]) != iFirstChar)
                                lZType = LZStatus.WrongUserName;
                            if (Convert.ToInt32(licenseForLine1[0]) != iMiddleChar)
                                lZType = LZStatus.WrongUserName;
                            if (Convert.ToInt32(licenseForLine2[iP3TestLastLength - 3]) != iLastChar)
                                lZType = LZStatus.WrongUserName;
                        }
                    }
                    else
                        lZType = LZStatus.Full;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion

        #region FormLZ-Dialog
        /// <summary>
        /// Show LZ-Dialog in forceShowMode.
        /// </summary>
        /// <param name="companyID">verschlüsselter Name des Vertriebspartners</param>
        /// <param name="productName">Name des Produkt</param>
        /// <param name="productIDSoll">Key für das Produkt SOLL-Produkt</param>
        /// <param name="forceShowMode">falls true, wird im TRIAL oder LZ-Änderungs-Modus der LZ-Dialog geöffnet</param>
        public bool ShowLZFormular(string companyID, string productName, int productIDSoll, bool forceShowMode)
        {
            string key = ReadLZ(productIDSoll, 1);
            string ret1;
            string ret2;
            ReadRegisteredUserAndCompany(productIDSoll, out ret1, out ret2);
            bool ret = ShowLZFormular(companyID, productName, productIDSoll, key, ret1, ret2,forceShowMode);
            if (ret)
            {
                WriteLZ(productIDSoll, Info.key);
                if(_info.LZStatus == LZStatus.Full)
                    WriteRegisteredUserAndCompany(productIDSoll, Info.LicenseForLine1, Info.LicenseForLine2);
            }
                
            return ret;
        }

        public bool ShowLZFormular(string companyID, string productName, int productIDSoll, string key, string licenseForLine1, string licenseForLine2,bool forceShowMode)
        {
            _info.CompanyID = companyID;
            _info.key = key;
            _info.LicenseForLine1 = licenseForLine1;
            _info.LicenseForLine2 = licenseForLine2;
            _info.ProductIDSoll = productIDSoll;
            _info.ProductName = productName;
            //if no ProductName, take it from AssemblyTitle Attribut
            if (string.IsNullOrEmpty(productName))
            {
                Assembly assembly = Assembly.GetEntryAssembly();
                if (assembly != null)
                    _info.ProductName = DVFile.GetAssemblyTitle(assembly);
            }


            if (! string.IsNullOrEmpty(_info.key))
            {
                DecodeLZKey();
                if((_info.ProductIDIst != _info.ProductIDSoll) && (_info.LZStatus != LZStatus.Error))
                    _info.LZStatus = LZStatus.WrongPID;
            }
            else
            {
                _info.LZStatus = LZStatus.NoKey;
            }

            switch (_info.LZStatus)
            {
                case LZStatus.TrialOK:
                    if (IsForceTrialInfoOn(_info.SpecialFunctions))
                        forceShowMode = true;
                    break;
                case LZStatus.Full:
                   break;
                case LZStatus.TrialEnd:
                    forceShowMode = true;
                    break;
                default:
                    forceShowMode = true;
                    break;
            }

            if (forceShowMode)
                if (new frmLZ2(this).ShowDialog() == DialogResult.OK)
                    return true;

            return false;
        }
        #endregion
    }
}
