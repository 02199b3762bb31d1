/*
 * Holds one LZ3 licence key with its input values and decoded results as public fields, which
 * DVLZ3 fills and reads when it codes and decodes keys and sets up its dialog. Init copies every
 * field from another instance, and Clear resets all fields by copying a freshly constructed one.
 */
using System;

namespace EvviMex.LZ
{
    #region LZ3Infos
    public class LZ3Infos
    {
        public string ProductName = String.Empty;
        public string AdditionalInfoText = String.Empty;
        public int ProductIDSoll;
        public int ProductIDIst;
        public int ProductLevel;
        public int CountUser;
        public string key = String.Empty;
        /// <summary>
        /// Stays undefined until a decode writes the trial days.
        /// </summary>
        public ETrialDays TrialDays = ETrialDays.undefined;
        public DateTime InstallDate = new DateTime(2000, 01, 01);
        public string LicenseForLine1 = String.Empty;
        public string LicenseForLine2 = String.Empty;
        public bool allowFreeUsername;
        public bool forceTrialInfo;
        /// <summary>
        /// DVLZ3 passes this by ref into decoding, so the value set beforehand goes in and may be
        /// replaced.
        /// </summary>
        public string sSerienNrHD = String.Empty;
        public bool useHDSerial=false;
        public LZStatus LZStatus;
        public string CompanyID = String.Empty;
        public string oldKey = String.Empty; //vorher eingegebener Key (LZ create Tool)
        /// <summary>
        /// The registry-driven ShowLZFormular passes null here.
        /// </summary>
        public DateTime? checkDate; //Datum des Key

        /// <summary>
        /// A newly added field must also be copied here, or Init and Clear will leave it unchanged.
        /// </summary>
        public void Init(LZ3Infos values)
        {
            CompanyID = values.CompanyID;
            CountUser = values.CountUser;
            InstallDate = values.InstallDate;
            key = values.key;
            LicenseForLine1 = values.LicenseForLine1;
            LicenseForLine2 = values.LicenseForLine2;
            LZStatus = values.LZStatus;
            ProductIDIst = values.ProductIDIst;
            ProductIDSoll = values.ProductIDSoll;
            ProductLevel = values.ProductLevel;
            ProductName = values.ProductName;
            AdditionalInfoText = values.AdditionalInfoText;
            TrialDays = values.TrialDays;
            allowFreeUsername = values.allowFreeUsername;
            useHDSerial = values.useHDSerial;
            forceTrialInfo = values.forceTrialInfo;
            sSerienNrHD = values.sSerienNrHD;
            oldKey = values.oldKey;
            checkDate = values.checkDate;
        }

        public void Clear()
        {
            // Resets to the field initializers, e.g. InstallDate 2000-01-01 and empty strings.
            Init(new LZ3Infos());
        }
    }
    #endregion
}
