namespace EvviMex.OfficeTools.Excel.CTP
{
    using Excel = Microsoft.Office.Interop.Excel;

    public partial class ctpRangenames
    {
        /// <summary>
        /// Takes the active workbook and sheet, follows the sheet changes of that workbook and
        /// fills the list
        /// </summary>
        private void Init()
        {
            _wb = _app.ActiveWorkbook;
            if (_wb != null)
                _wb.SheetActivate += _wb_SheetActivate;
            InitLanguage();
            _wb_SheetActivate(_wb == null ? null : _app.ActiveSheet);
        }
    }

    public partial class ctpGlobalRangenames
    {
        /// <summary>
        /// Takes the active workbook and sheet, follows the sheet changes of that workbook and
        /// fills the list
        /// </summary>
        private void Init()
        {
            _wb = _app.ActiveWorkbook;
            if (_wb != null)
                _wb.SheetActivate += _wb_SheetActivate;
            _ws = _wb == null ? null : _app.ActiveSheet as Excel.Worksheet;
            EnableDisableListe(_ws != null);
            if (_ws != null)
                UpdateListe();
        }
    }
}
