namespace EvviMex.LZ
{
    /// <summary>
    /// Licence dialog for DVLZ3 keys (key and the two licensee lines)
    /// </summary>
    public class frmLZ3 : frmLZBase
    {
        private readonly DVLZ3 _lz;

        public frmLZ3(DVLZ3 lz)
        {
            _lz = lz;
            txtKey.Text = lz.Info.key;
            txtLine1.Text = lz.Info.LicenseForLine1;
            txtLine2.Text = lz.Info.LicenseForLine2;
            ShowState(lz.Info.ProductName, lz.Info.LZStatus);
        }

        /// <summary>
        /// Decodes the entered key with the entered lines (at Info.checkDate) and checks the product ID
        /// </summary>
        protected override LZStatus CheckKey()
        {
            var saved = new LZ3Infos();
            saved.Init(_lz.Info);
            _lz.Info.key = txtKey.Text.Trim();
            _lz.Info.LicenseForLine1 = txtLine1.Text.Trim();
            _lz.Info.LicenseForLine2 = txtLine2.Text.Trim();
            _lz.DecodeLZKey();
            if (_lz.Info.ProductIDIst != _lz.Info.ProductIDSoll && _lz.Info.LZStatus != LZStatus.Error)
                _lz.Info.LZStatus = LZStatus.WrongPID;
            var status = _lz.Info.LZStatus;
            if (!IsAccepted(status))
                _lz.Info.Init(saved);
            return status;
        }
    }
}
