using System;
using System.Windows.Forms;

namespace EvviMex.LZ
{
    /// <summary>
    /// Licence class for LZ3 keys: holds the key data in Info and works with the methods of DVLZ3Skeleton
    /// </summary>
    public class DVLZ3 : DVLZ3Skeleton
    {
        LZ3Infos _info = new LZ3Infos();

        #region properties
        public LZ3Infos Info
        {
            get { return _info; }
            set { _info = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// berechnet den LZ-Key aus den Werten in Info und legt ihn in Info.key ab
        /// </summary>
        /// <returns>berechneter LZKey, im Fehlerfall DummyKey</returns>
        public string CodeLZKey()
        {
            _info.key = CodeLZKey(_info.CompanyID, _info.ProductIDSoll, _info.ProductLevel, _info.TrialDays, _info.CountUser,
                _info.LicenseForLine1, _info.LicenseForLine2, _info.sSerienNrHD,
                _info.allowFreeUsername, _info.forceTrialInfo, _info.useHDSerial, _info.InstallDate);
            return _info.key;
        }

        /// <summary>
        /// entschlüsselt Info.key (mit CompanyID, LicenseForLine1/2, sSerienNrHD und checkDate aus Info)
        /// und schreibt das Ergebnis nach Info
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
                ref _info.sSerienNrHD,
                out _info.allowFreeUsername,
                out _info.forceTrialInfo,
                out _info.useHDSerial,
                _info.checkDate);
        }

        /// <summary>
        /// Ablaufdatum des zuletzt entschlüsselten Keys (aus Info.TrialDays und Info.InstallDate)
        /// </summary>
        public DateTime ExpireDate()
        {
            return GetExpireDate(_info.TrialDays, _info.InstallDate);
        }
        #endregion

        #region FormLZ-Dialog
        /// <summary>
        /// Show LZ-Dialog with the key and the registered user/company from the registry.
        /// An accepted key is written back to the registry.
        /// </summary>
        /// <param name="companyID">verschlüsselter Name des Vertriebspartners</param>
        /// <param name="productName">Name des Produkt</param>
        /// <param name="productIDSoll">Key für das Produkt SOLL-Produkt</param>
        /// <param name="forceShowMode">falls true, wird im TRIAL oder LZ-Änderungs-Modus der LZ-Dialog geöffnet</param>
        /// <returns>true, wenn im Dialog ein gültiger Key eingegeben wurde</returns>
        public bool ShowLZFormular(string companyID, string productName, int productIDSoll, bool forceShowMode)
        {
            string key = ReadLZ(productIDSoll, 1);
            string user;
            string company;
            ReadRegisteredUserAndCompany(productIDSoll, out user, out company);
            bool ret = ShowLZFormular(companyID, productName, productIDSoll, key, user, company, forceShowMode, null);
            if (ret)
            {
                WriteLZ(productIDSoll, _info.key);
                if (_info.LZStatus == LZStatus.Full)
                    WriteRegisteredUserAndCompany(productIDSoll, _info.LicenseForLine1, _info.LicenseForLine2);
            }
            return ret;
        }

        /// <summary>
        /// Decodes the given key into Info and shows the LZ-Dialog if forced, if the trial asks for it
        /// (forceTrialInfo) or if the key is not a full licence or running trial.
        /// </summary>
        /// <param name="checkDate">Datum, an dem der Key gültig sein muss (null = heute)</param>
        /// <returns>true, wenn im Dialog ein gültiger Key eingegeben wurde</returns>
        public bool ShowLZFormular(string companyID, string productName, int productIDSoll, string key, string licenseForLine1, string licenseForLine2, bool forceShowMode, DateTime? checkDate)
        {
            _info.CompanyID = companyID;
            _info.ProductName = productName;
            _info.ProductIDSoll = productIDSoll;
            _info.key = key;
            _info.LicenseForLine1 = licenseForLine1;
            _info.LicenseForLine2 = licenseForLine2;
            _info.checkDate = checkDate;

            if (!string.IsNullOrEmpty(_info.key))
            {
                DecodeLZKey();
                if ((_info.ProductIDIst != _info.ProductIDSoll) && (_info.LZStatus != LZStatus.Error))
                    _info.LZStatus = LZStatus.WrongPID;
            }
            else
            {
                _info.LZStatus = LZStatus.NoKey;
            }

            switch (_info.LZStatus)
            {
                case LZStatus.TrialOK:
                    if (_info.forceTrialInfo)
                        forceShowMode = true;
                    break;
                case LZStatus.Full:
                    break;
                default:
                    forceShowMode = true;
                    break;
            }

            if (forceShowMode)
                if (new frmLZ3(this).ShowDialog() == DialogResult.OK)
                    return true;

            return false;
        }
        #endregion
    }
}
