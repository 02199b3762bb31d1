/*
 * Loads and saves the week-PDF options of one numbered slot through the main helper's store
 * methods. Init reads the slot's variables, each with a default when absent, and clamps the
 * numbers into the controls' ranges; cmdOk_Click builds a new variable collection from the
 * controls and saves it to the same slot.
 */
using EvviMex.Collections;
using System;
using System.Windows.Forms;

namespace LeavePlanner.IXTEREN.Forms
{
    /// <summary>
    /// Settings of one week-PDF slot (0 to 4), kept on the StoreVisibleColumns sheet: the visible
    /// columns at the time of saving, legend and resource rows hidden, page breaks and zoom.
    /// </summary>
    public partial class frmPrintIXTEREN : Form
    {
        private MainHelper _mainHelper;
        /// <summary>
        /// Slot number, shown in the caption and info text and used as the store key for both load
        /// and save.
        /// </summary>
        private int _storeNr;

        public frmPrintIXTEREN(MainHelper mainHelper, int storeNr)
        {
            InitializeComponent();
            _mainHelper = mainHelper;
            _storeNr = storeNr;
            Init();
        }

        private void Init()
        {
            Text += " " + _storeNr;
            lblInfo.Text = "Einstellungen für die Wochenansicht " + _storeNr;
            IVariableCollection vc = _mainHelper.LoadSettingsFromStore(_storeNr);
            chkApplyVisibleColumnOnPDF.Checked = vc.GetVariable<bool>(LPConst.ApplyVisibleColumnOnPDF, false);
            chkHideLegend.Checked = vc.GetVariable<bool>(LPConst.HideLegend, false);
            chkHideResourceformulaRows.Checked = vc.GetVariable<bool>(LPConst.HideResourceformulaRows, false);
            // Clamped because setting Value outside Minimum and Maximum throws; a stored break of
            // 12 shows as 10, a stored zoom of 5 as 10.
            numUmbruchAnzahlWochen.Value = Math.Max(numUmbruchAnzahlWochen.Minimum, Math.Min(numUmbruchAnzahlWochen.Maximum, vc.GetVariable<int>(LPConst.UmbruchAnzahlWochen, 0)));
            numSheetZoom.Value = Math.Max(numSheetZoom.Minimum, Math.Min(numSheetZoom.Maximum, vc.GetVariable<int>(LPConst.RegKey_FilterZoom, 100)));
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // A new collection, so only the column entries and the five values set below are
            // passed to SaveSettingsToStore.
            VariableCollection vc = new VariableCollection(false, 40);
            // The slot keeps the columns visible now; CreatePDFWeek shows just these for the PDF.
            if (chkApplyVisibleColumnOnPDF.Checked)
            {
                _mainHelper.GetVisibleEmpAndStatColumns(vc);
            }
            vc.SetVariable<bool>(LPConst.ApplyVisibleColumnOnPDF, chkApplyVisibleColumnOnPDF.Checked);
            vc.SetVariable<bool>(LPConst.HideLegend, chkHideLegend.Checked);
            vc.SetVariable<bool>(LPConst.HideResourceformulaRows, chkHideResourceformulaRows.Checked);
            vc.SetVariable<int>(LPConst.UmbruchAnzahlWochen, (int)numUmbruchAnzahlWochen.Value);
            vc.SetVariable<int>(LPConst.RegKey_FilterZoom, (int)numSheetZoom.Value);
            _mainHelper.SaveSettingsToStore(_storeNr, vc);
            DialogResult = DialogResult.OK;
        }
    }
}
