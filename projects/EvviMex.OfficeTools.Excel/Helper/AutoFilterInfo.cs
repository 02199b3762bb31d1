using EvviMex.OfficeTools.Excel.Forms;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Excel.Helper
{
    /// <summary>
    /// Structure for storing autofilter settings for later re-setting.
    /// </summary>
    public struct AutoFilterInfo
    {
        /// <summary>First filter criteria.</summary>
        public string Criteria1;
        /// <summary>Second filter criteria (optional).</summary>
        public string Criteria2;
        /// <summary>Operator that joins Criteria1 and Criteria2.</summary>
        public int Operator;
        /// <summary>True, if an autofilter exists.</summary>
        public bool On;
        /// <summary>Array of filter values.</summary>
        public List<object> Criteria1Array;
        /// <summary>Array of second filter values.</summary>
        public List<object> Criteria2Array;
        /// <summary>
        /// Address of the filtered column.
        /// </summary>
        public string columnName;
    }



}
