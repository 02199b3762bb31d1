namespace LeavePlanner.Forms
{
    partial class frmDeleteSerieAbsences
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "frmDeleteSerieAbsences";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
