namespace EvviMex.OfficeTools.Excel.Helper
{
    /// <summary>
    /// A reference to another workbook found in a formula: the first cell per referenced file
    /// </summary>
    public class ReferenceSearcherInfo
    {
        public ReferenceSearcherInfo(string fileName, string sheetName, string address, string formula)
        {
            FileName = fileName;
            SheetName = sheetName;
            Address = address;
            Formula = formula;
        }

        /// <summary>Referenced file (the part in [ ] of the formula)</summary>
        public string FileName { get; set; }
        /// <summary>Sheet of the cell with the formula</summary>
        public string SheetName { get; set; }
        /// <summary>Address of the cell with the formula</summary>
        public string Address { get; set; }
        public string Formula { get; set; }
    }
}
