/*
 * Captures a table's display switches and style name as plain settable properties, held apart from
 * the ListObject. The ListObject constructor reads each value once, so later table changes are not
 * reflected; the empty constructor leaves every flag false and the style name null.
 */
namespace EvviMex.OfficeTools.Excel.Helper
{
    using Excel = Microsoft.Office.Interop.Excel;

    public class ListObjectTableSettings
    {

        public ListObjectTableSettings()
        {

        }


        /// <summary>
        /// Copies the header, totals and AutoFilter switches and the four stripe and emphasis flags
        /// in one pass.
        /// </summary>
        public ListObjectTableSettings(Excel.ListObject myListObject)
        {

            this.ShowHeaders = myListObject.ShowHeaders;
            this.ShowTableStyleColumnStripes = myListObject.ShowTableStyleColumnStripes;
            this.ShowTableStyleFirstColumn = myListObject.ShowTableStyleFirstColumn;
            this.ShowTableStyleLastColumn = myListObject.ShowTableStyleLastColumn;
            this.ShowTableStyleRowStripes = myListObject.ShowTableStyleRowStripes;
            this.ShowTotals = myListObject.ShowTotals;
            this.ShowAutoFilter = myListObject.ShowAutoFilter;


            // Without a style the cast result is null and the name is left null.
            Excel.TableStyle tableStyle = myListObject.TableStyle as Excel.TableStyle;
            this.TableStyleName = tableStyle != null ? tableStyle.Name : null;
        }




        public bool ShowHeaders { get; set; }
        public bool ShowTableStyleColumnStripes { get; set; }
        public bool ShowTableStyleFirstColumn { get; set; }
        public bool ShowTableStyleLastColumn { get; set; }
        public bool ShowTableStyleRowStripes { get; set; }
        public bool ShowTotals { get; set; }
        public bool ShowAutoFilter { get; set; }

        public string TableStyleName { get; set; }

    }
}
