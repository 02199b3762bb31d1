using System;
using EvviMex.OfficeTools.Excel.Helper;
using Microsoft.Office.Interop.Excel;

namespace EvviMex.OfficeTools.Excel
{
    /// <summary>
    /// Enum defining worksheet selection scope.
    /// </summary>
    public enum EWorksheetSelection
    {
        /// <summary>Unknown/invalid selection value (default)</summary>
        Unknown = 0,
        
        /// <summary>Only the currently active sheet</summary>
        ActiveSheet = 1,
        
        /// <summary>All visible worksheets in the workbook</summary>
        AllVisibleSheets = 2,
        
        /// <summary>All worksheets in the workbook, including hidden ones</summary>
        AllWorksheets = 3
    }



}
