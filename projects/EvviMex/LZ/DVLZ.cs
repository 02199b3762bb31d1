using System;
using System.Linq;
using System.Windows.Forms;
using EvviMex.Base.Properties;
using System.IO;
using System.Reflection;
using System.Management;

namespace EvviMex.LZ
{
    public class DVLZ : DVLZSkeleton
    {
        const int ciLenSerienNr = 6; //"B4-D0-8D"
        LZ1Infos _info = new LZ1Infos();

        #region properties
        public LZ1Infos Info
        {
            get { return _info; }
            set { _info = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// prüft, ob im SpecialFunctions die DifferentStartupPathAllowed angeschaltet ist
        /// </summary>
        [Obsolete("Wir erlauben den Start ab jedem Datenträgertype")]
        public bool IsDifferentStartupPathAllowed(int specialFunctions)
        {
            //byte 1, bit 0 - Programmstart auf einem anderen Laufwerk erlaubt
            if ((specialFunctions & 0x1) == 0x1)
                return true;
            return false;
        }

        /// <summary>
        /// prüft, ob im SpecialFunctions die NetworkPathAllowed angeschaltet ist
        /// </summary>
        [Obsolete("Wir erlauben den Start ab jedem Datenträgertype")]
        public bool IsNetworkPathAllowed(int specialFunctions)
        {
            //byte 1, bit 1 - Programmstart auf einem Netzlaufwerk
            if ((specialFunctions & 0x2) == 0x2)
                return true;
            return false;
        }

        /// <summary>
        /// prüft, ob im SpecialFunctions die RemovableMediaPathAllowed angeschaltet ist
        /// </summary>
        [Obsolete("Wir erlauben den Start ab jedem Datenträgertype")]
        public bool IsRemovableMediaPathAllowed(int specialFunctions)
        {
            //byte 1, bit 2 - Programmstart von einem austauschbaren Datenträger (USB oder CD/DVD)
            if ((specialFunctions & 0x4) == 0x4)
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

        public int SetSpecialFunctions(bool differentStartupPathAllowed,
                                         bool networkPathAllowed, 
                                         bool removableMediaPathAllowed, 
                                         bool forceTrialInfo)
        {
            return DVConvert.ToInt(forceTrialInfo) * 0x8
                 + DVConvert.ToInt(removableMediaPathAllowed) * 0x4
                 + DVConvert.ToInt(networkPathAllowed) * 0x2
                 + DVConvert.ToInt(differentStartupPathAllowed);
        }

        /// <param name="companyID">verschlüsselter Name der VFB / Vertriebspartner</param>
        /// <param name="productID">verschlüsselte ID des Produktes</param>
        /// <param name="productLevel">legt den Umfang der Vollversion fest, 1-16=Grundmodul+x, 0=nur für Trial verwendbar</param>
        /// <param name="trialDays">0 - bis Ende Monat noch gültig, >0 - Anzahl gültiger Tage</param>
        /// <param name="appPath">Pfad, dessen Laufwerks-Seriennummer verwendet wird, oder direkt die Seriennummer (hex)</param>
        /// <param name="specialFunctions">bit 0 - Programmstart auf einem anderen Laufwerk erlaubt</param>
        /// <returns>
        /// berechneter LZKey
        /// im Fehlerfall DummyKey: "RT240-MU0S5-1SB9P-QTH7B-1N99I-D755E"
        /// </returns>
        public string CodeLZKey(string companyID, int productID, int productLevel, int trialDays, string appPath, int specialFunctions)
        {
            DateTime time = DateTime.Now;
            Random rand = new Random();
            try
            {
                if (time.Year - 2003 > 33 || time.Year < 2004)
                    return DummyKey;

                if (GetCryptString(companyID) == String.Empty)
                    return DummyKey;

                if (productID < 0 || productID > 33 * 33)
                    return DummyKey;

                if (productLevel < 0 || productLevel > 33)
                    return DummyKey;
                
                string sSerienNrHD;
                if (appPath[1] == ':' || appPath.Substring(0,2) == @"\\")
                    sSerienNrHD = DVFile.GetVolumeSerialNumber(appPath);
                else 
                    sSerienNrHD = appPath;
                if (!StringTools.IsHex(sSerienNrHD))
                    return DummyKey;

                //"B4-D0-8D" auf "000B4D08D" auffüllen
                sSerienNrHD = sSerienNrHD.PadLeft(ciLenSerienNr, '0');
                // die letzten 6 hex Ziffern
                sSerienNrHD = StringTools.Right(sSerienNrHD, ciLenSerienNr);
                
                sSerienNrHD = sSerienNrHD.ToUpper();

                trialDays = RealDaysToTrialDays(trialDays);

                //bei Vollversion wird das TimeStamp-Datum auf das Jahr 2003 gesetzt,
                //Stunde und Minute enthalten das Jahr
                if (trialDays == 0)
                {
                    int iJahr = time.Year - 2003;
                    int iMinute = 0;
                    if (iJahr >= 24)
                    {
                        iJahr -= 24;
                        iMinute += 5; // 5 Min. kennzeichnen 24 weitere Jahre
                    }
                    time = new DateTime(2003, time.Month, time.Day, iJahr, iMinute, 0);
                }
                /******* LZ Serien-Nr. Erster Block **********/
                //Zeichen 1 Monat, auf 11 addieren
                //Zeichen 2 Zufallszahl
                //Zeichen 3 Fünfte Ziffer HD-Seriennummer
                //Zeichen 4-5 ProduktID
                string s1 = CodeChar(time.Month + 11, 1, companyID);
                string s2 = CodeChar(rand.Next(33), 1, companyID);
                string s3 = sSerienNrHD.Substring(4, 1);
                string s4 = CodeChar(productID, 2, companyID);
                string sSerienNr = s1 + s2 + s3 + s4;
                /********** Ende *******************/

                /************** LZ Serien-Nr. Zweiter Block *************/
                //Zeichen 1 Zufallszahl
                //Zeichen 2 Stunde, auf 3 addieren
                //Zeichen 3 ProductLevel
                //Zeichen 4 Erste Ziffer HD-Seriennummer
                //Zeichen 5 Zufallszahl
                string s5 = CodeChar(rand.Next(33), 1, companyID);
                string s6 = CodeChar(time.Hour + 3, 1, companyID);
                string s7 = CodeChar(productLevel, 1, companyID);
                string s8 = sSerienNrHD.Substring(0, 1);
                string s9 = CodeChar(rand.Next(33), 1, companyID);
                string sSerienNr1 = s5 + s6 + s7 + s8 + s9;
                /********** Ende *******************/

                /************ LZ Serien-Nr. Dritter Block **************/
                //Zeichen 1 SpecialFunctions
                //Zeichen 2-3 Prüfsumme des 1. Blocks
                //Zeichen 4 Verschlüsseltes Jahr, mit 2003 anfangend
                //Zeichen 5 Vierte Ziffer HD-Seriennummer
                string s10 = CodeChar(specialFunctions, 1, companyID);
                string s11 = CodeChar(MakeCheckSum(sSerienNr), 2, companyID);
                string s12 = CodeChar(time.Year - 2003, 1, companyID);
                string s13 = sSerienNrHD.Substring(3, 1);
                string sSerienNr2 = s10 + s11 + s12 + s13;
                /************** Ende *******************/

                /************** LZ Serien-Nr. Vierter Block *************/
                //Zeichen 1 Trial Tage (max. 31 Tage)
                //Zeichen 2 Zweite Ziffer HD-Seriennummer
                //Zeichen 3 Tag im Monat
                //Zeichen 4-5 Prüfsumme des 2. Blocks
                string s14 = CodeChar(trialDays, 1, companyID);
                string s15 = sSerienNrHD.Substring(1, 1);
                string s16 = CodeChar(time.Day, 1, companyID);
                string s17 = CodeChar(MakeCheckSum(sSerienNr1), 2, companyID);
                string sSerienNr3 = s14 + s15 + s16 + s17;
                /************** Ende *******************/

                /*************** LZ Serien-Nr. Fünfter Block **************/
                //Zeichen 1 Dritte Ziffer HD-Seriennummer
                //Zeichen 2 Minute Div. 5
                //Zeichen 3 Sechste Ziffer HD-Seriennummer
                //Zeichen 4-5 Prüfsumme des 3. Blocks
                string s18 = sSerienNrHD.Substring(2, 1);
                string s19 = CodeChar(time.Minute / 5, 1, companyID);
                string s20 = sSerienNrHD.Substring(5, 1);
                string s21 = CodeChar(MakeCheckSum(sSerienNr2), 2, companyID);
                string sSerienNr4 = s18 + s19 + s20 + s21;
                /************** Ende *******************/

                /************** LZ Serien-Nr. sechster Block *************/
                //Zeichen 1-2 Prüfsumme des 5. Blocks
                //Zeichen 3-4 Prüfsumme des 4. Blocks
                //Zeichen 5 Zufallszahl
                string s22 = CodeChar(MakeCheckSum(sSerienNr4), 2, companyID);
                string s23 = CodeChar(MakeCheckSum(sSerienNr3), 2, companyID);
                string s24 = CodeChar(rand.Next(33), 1, companyID);
                string sSerienNr5 = s22 + s23 + s24;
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
        /// prüft, ob die aktuelle Hardware mit dem Key übereinstimmt
        /// </summary>
        /// <param name="hdSerial">aus dem LZS-Key extrahierte Hardware Seriennummer</param>
        /// <returns>true=Hardware ist OK</returns>
        public bool VerifyHDSerial(string hdSerial)
        {
            string volumeSerialNumber = DVFile.GetVolumeSerialNumber(_info.AppPath);
            //"B4-D0-8D" auf "000B4D08D" auffüllen
            volumeSerialNumber = volumeSerialNumber.PadLeft(ciLenSerienNr, '0');
            // die letzten 6 hex Ziffern
            volumeSerialNumber = StringTools.Right(volumeSerialNumber, ciLenSerienNr);

            volumeSerialNumber = volumeSerialNumber.ToUpper();
            return hdSerial == volumeSerialNumber;
        }

        public bool DecodeLZKey()
        {
            return DecodeLZKey(_info.key, _info.CompanyID,
                out _info.ProductIDIst,
                out _info.ProductLevel,
                out _info.TrialDays,
                out _info.ExpireDate,
                out _info.SerialHD,
                out _info.LZStatus,
                out _info.SpecialFunctions);
        }

        public bool DecodeLZKey(LZ1Infos infos)
        {
            return DecodeLZKey(infos.key, infos.CompanyID,
                out infos.ProductIDIst,
                out infos.ProductLevel,
                out infos.TrialDays,
                out infos.ExpireDate,
                out infos.SerialHD,
                out infos.LZStatus,
                out infos.SpecialFunctions);
        }

        /// <returns>
        /// true, wenn LZKey OK
        /// false, bei falschen LZKey und im Fehlerfall
        /// </returns>
        public bool DecodeLZKey(string key, string companyID,
            out int productID,
            out int productLevel,
            out int trialDays,
            out DateTime timeStamp,
            out string serienNrHD,
            out LZStatus lZType,
            out int specialFunctions)
        {
            productID = 0;
            productLevel = 0;
            trialDays = 0;
            specialFunctions = 0;
            timeStamp = new DateTime(2004, 1, 1);
            serienNrHD = "000000";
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
                string sP4HDSerialDigit2 = sSerienNr.Substring(2, 1);
                int iP23ProductID = DecodeChar(sSerienNr.Substring(3, 2), companyID);

                int iP2Min = DecodeChar(sSerienNr1.Substring(1, 1), companyID) - 3;
                int iP3Checksum1 = DecodeChar(sSerienNr1.Substring(2, 1), companyID);
                string sP4HDSerialDigit4 = sSerienNr1.Substring(3, 1);

                specialFunctions = DecodeChar(sSerienNr2.Substring(0, 1), companyID);
                int iP3Year = DecodeChar(sSerienNr2.Substring(3, 1), companyID) + 2003;
                int iP24TestSerialChecksum = DecodeChar(sSerienNr2.Substring(1, 2), companyID);
                string sP4HDSerialDigit6 = sSerienNr2.Substring(4, 1);

                int iP3TestTrialDays = DecodeChar(sSerienNr3.Substring(0, 1), companyID);
                string sP4HDSerialDigit5 = sSerienNr3.Substring(1, 1);
                int iP3Day = DecodeChar(sSerienNr3.Substring(2, 1), companyID);
                int iP24TestFullChecksum = DecodeChar(sSerienNr3.Substring(3, 2), companyID);

                string sP4HDSerialDigit3 = sSerienNr4.Substring(0, 1);
                int iP2Hr = DecodeChar(sSerienNr4.Substring(1, 1), companyID) * 5;
                string sP4HDSerialDigit1 = sSerienNr4.Substring(2, 1);
                int iP24TestSerialChecksum1 = DecodeChar(sSerienNr4.Substring(3, 2), companyID);

                int iP24TestFullChecksum1 = DecodeChar(sSerienNr5.Substring(0, 2), companyID);
                int iP24TestSerialChecksum2 = DecodeChar(sSerienNr5.Substring(2, 2), companyID);

                if (iP24TestSerialChecksum != MakeCheckSum(sSerienNr))
                    return false;

                if (iP24TestFullChecksum != MakeCheckSum(sSerienNr1))
                    return false;

                if (iP24TestSerialChecksum1 != MakeCheckSum(sSerienNr2))
                    return false;

                if (iP24TestSerialChecksum2 != MakeCheckSum(sSerienNr3))
                    return false;

                if (iP24TestFullChecksum1 != MakeCheckSum(sSerienNr4))
                    return false;

                productID = iP23ProductID;
                trialDays = TrialDaysToRealDays(iP3TestTrialDays);
                productLevel = iP3Checksum1;
                serienNrHD = sP4HDSerialDigit4 
                           + sP4HDSerialDigit5
                           + sP4HDSerialDigit3
                           + sP4HDSerialDigit6
                           + sP4HDSerialDigit2
                           + sP4HDSerialDigit1;

                timeStamp = new DateTime(iP3Year, iP13Month, iP3Day, iP2Min, iP2Hr, 0);

                if (productLevel == 0 && trialDays > 0 && timeStamp > new DateTime(2004, 1, 1))
                    lZType = LZStatus.NoKey;
                if (productLevel > 0 && trialDays > 0 && timeStamp > new DateTime(2004, 1, 1))
                    if (timeStamp.AddDays(trialDays) < DateTime.Now)
                        lZType = LZStatus.TrialEnd;
                    else if (timeStamp > DateTime.Now)
                        lZType = LZStatus.TrialEnd;
                    else
                        lZType = LZStatus.TrialOK;

                if (productLevel > 0 && trialDays == 0)
                {
                    if (iP3Year != 2003) // im Jahr 2003 ist das TimeStamp auf minimalen Datum gesetzt
                        return false;

                    // bei der Vollversion steht das Jahr in Stunde und Minute
                    // und wird hier zurückgerechnet
                    if (iP2Hr > 0)
                        iP2Min += 24;

                    timeStamp = new DateTime((2003 + iP2Min), iP13Month, iP3Day);
                    lZType = LZStatus.Full;
                }

                if (iP3Year < 2003 || iP3Year > 2036)
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region private/internal methods
         /// <summary>
         /// prüft anhand des DriveType von appPath und der SpecialFunctions, ob der Start erlaubt ist,
         /// falls nicht, wird eine Messagebox gezeigt und false zurückgegeben
         /// </summary>
         /// <returns>
         /// true, wenn DriveType == Fixed oder der DriveType per specialFunctions erlaubt ist
         /// </returns>
         [Obsolete("Wir erlauben den Start ab jedem Datenträgertyp")]
         private bool EvalSpecialFunctions(int specialFunctions, string appPath)
        {
            switch (DVFile.GetDriveType(appPath))
            {
                case DriveType.Removable:
                case DriveType.CDRom:
                case DriveType.Ram:
                    if(IsRemovableMediaPathAllowed(specialFunctions))
                        goto case DriveType.Fixed;
                    MessageBox.Show(Resources.LZError_RemovableMediaPath, Resources.MBoxTitleError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                case DriveType.Network:
                    if(IsNetworkPathAllowed(specialFunctions))
                        goto case DriveType.Fixed;
                    MessageBox.Show(Resources.LZError_NetworkPath, Resources.MBoxTitleError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                case DriveType.Unknown:
                case DriveType.NoRootDirectory:
                default:
                    MessageBox.Show(Resources.LZError_Error, Resources.MBoxTitleError,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                case DriveType.Fixed:
                    return true;
            }
        }
        #endregion

        #region old FormLZ-Dialog
        public bool ShowLZFormular(string companyID, string productName, int productIDSoll, string appPath, bool forceShowMode)
        {
            string key = ReadLZ(productIDSoll, 1);
            bool ret = ShowLZFormular(companyID, productName, productIDSoll, key, appPath, forceShowMode);
            if (ret)
                WriteLZ(productIDSoll, _info.key);
            return ret;
        }

        public bool ShowLZFormular(string companyID, string productName, int productIDSoll, string key, string appPath, bool forceShowMode)
        {
            _info.CompanyID = companyID;
            _info.key = key;
            _info.ProductIDSoll = productIDSoll;
            _info.ProductName = productName;
            //if no ProductName, take it from AssemblyTitle Attribut
            if (string.IsNullOrEmpty(_info.ProductName))
            {
                Assembly assembly = Assembly.GetEntryAssembly();
                if (assembly != null)
                    _info.ProductName = DVFile.GetAssemblyTitle(assembly);
            }

            _info.AppPath = appPath;

            bool isKeyChanged = false;
            if (string.IsNullOrEmpty(_info.key))
            {
                _info.key = CodeLZKey(companyID, productIDSoll, 0, 30, appPath, 0);
                isKeyChanged = true;
            }

            DecodeLZKey();
            if (_info.LZStatus != LZStatus.Error && _info.LZStatus != LZStatus.NoKey)
            {
                if (_info.ProductIDIst != _info.ProductIDSoll)
                    _info.LZStatus = LZStatus.WrongPID;
                else
                    if (!VerifyHDSerial(_info.SerialHD))
                        _info.LZStatus = LZStatus.WrongHD;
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

            // only if the dialog is shown: true if it was confirmed
            // or if the key was newly created.
            if (forceShowMode && (new frmLZ(this).ShowDialog() == DialogResult.OK
                | isKeyChanged))
                return true;

            return false;
        }
        #endregion
    }
}
