/*
 * Opens modal forms to pick a date format or a date, and returns the choice, or an empty value if
 * the dialog is not closed with OK.
 */
using System;
using System.Windows.Forms;

namespace EvviMex.OfficeTools
{
    public class ShowDialog
    {
        public static string DateFormat(string defaultFormat = "")
        {
            Forms.frmDateFormat frm = new Forms.frmDateFormat(defaultFormat);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                return frm.DateFormat;
            }
            return string.Empty;
        }

        public static DateTime PickDate()
		{
            return PickDate(DateTime.Now);
        }
        public static DateTime PickDate(DateTime actDate)
		{
            Forms.frmLetterDate frm = new Forms.frmLetterDate(actDate);
			if (DialogResult.OK == frm.ShowDialog())
			{
                return frm.SelectedDate;
            }
            // If the dialog is cancelled, default(DateTime) is returned, which callers must check
            // for.
            return new DateTime();
        }

    }
}
