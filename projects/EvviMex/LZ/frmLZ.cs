namespace EvviMex.LZ
{
    /// <summary>
    /// Licence dialog for DVLZ keys (bound to the drive serial, no licensee lines)
    /// </summary>
    public class frmLZ : frmLZBase
    {
        private readonly DVLZ _lz;

        public frmLZ(DVLZ lz)
        {
            _lz = lz;
            lblLine1.Visible = txtLine1.Visible = lblLine2.Visible = txtLine2.Visible = false;
            txtKey.Text = lz.Info.key;
            ShowState(lz.Info.ProductName, lz.Info.LZStatus);
        }

        /// <summary>
        /// Decodes the entered key and checks product ID and drive serial like DVLZ.ShowLZFormular
        /// </summary>
        protected override LZStatus CheckKey()
        {
            var saved = new LZ1Infos();
            saved.Init(_lz.Info);
            _lz.Info.key = txtKey.Text.Trim();
            _lz.DecodeLZKey();
            if (_lz.Info.LZStatus != LZStatus.Error && _lz.Info.LZStatus != LZStatus.NoKey)
            {
                if (_lz.Info.ProductIDIst != _lz.Info.ProductIDSoll)
                    _lz.Info.LZStatus = LZStatus.WrongPID;
                else if (!_lz.VerifyHDSerial(_lz.Info.SerialHD))
                    _lz.Info.LZStatus = LZStatus.WrongHD;
            }
            var status = _lz.Info.LZStatus;
            if (!IsAccepted(status))
                _lz.Info.Init(saved);
            return status;
        }
    }
}
