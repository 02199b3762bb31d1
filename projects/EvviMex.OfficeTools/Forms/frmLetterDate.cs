/*
 * Shows a calendar limited to one selected day. The constructor sets the starting day after the
 * controls exist, and the caller reads SelectedDate once ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvviMex.OfficeTools.Forms
{
    /// <summary>
    /// Dialog that lets the user pick one date from a calendar. After OK, SelectedDate holds the
    /// chosen day (without time).
    /// </summary>
    public class frmLetterDate : Form
    {
        private MonthCalendar calDate;
        private Button cmdOk;
        private Button cmdCancel;

        public frmLetterDate(DateTime actDate)
        {
            this.InitializeComponent();
            // SetDate needs calDate, which only exists after InitializeComponent, so this order
            // must stay.
            this.calDate.SetDate(actDate);
        }

        public DateTime SelectedDate
        {
            get { return this.calDate.SelectionStart.Date; }
        }

        private void InitializeComponent()
        {
            this.calDate = new MonthCalendar { Name = "calDate", Location = new Point(12, 12), MaxSelectionCount = 1 };
            this.cmdOk = new Button { Name = "cmdOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(12, 190), Size = new Size(105, 28) };
            this.cmdCancel = new Button { Name = "cmdCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(127, 190), Size = new Size(105, 28) };
            this.Controls.AddRange(new Control[] { this.calDate, this.cmdOk, this.cmdCancel });
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(250, 230);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Datum wählen";
        }
    }
}
