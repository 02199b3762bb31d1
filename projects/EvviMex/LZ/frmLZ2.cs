namespace EvviMex.LZ
{
    /// <summary>
    /// Licence dialog for DVLZ2 keys (key and the two licensee lines)
    /// </summary>
    public class frmLZ2 : frmLZBase
    {
        private readonly DVLZ2 _lz;

        public frmLZ2(DVLZ2 lz)
        {
            _lz = lz;
            txtKey.Text = lz.Info.key;
            txtLine1.Text = lz.Info.LicenseForLine1;
            txtLine2.Text = lz.Info.LicenseForLine2;
            ShowState(lz.Info.ProductName, lz.Info.LZStatus);
        }

        /// <summary>
        /// Decodes the entered key with the entered lines and checks the product ID like DVLZ2.ShowLZFormular
        /// </summary>
        protected override LZStatus CheckKey()
        {
            var saved = new LZ2Infos();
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
