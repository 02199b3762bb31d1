namespace LeavePlanner.Forms
{
    /// <summary>
    /// Deletes one absence type on one weekday in every week of a period for the selected employee
    /// (MainHelper.DeleteWeeklyAbsence); the dialog of frmSerieAbsences in delete mode.
    /// </summary>
    public partial class frmDeleteSerieAbsences : frmSerieAbsences
    {
        public frmDeleteSerieAbsences(MainHelper mainHelper) : base(mainHelper, false)
        {
            InitializeComponent();
        }
    }
}
