/*
 * Saves an Excel application's screen updating, event and calculation settings when constructed,
 * lets SetSpeedMode switch them off, and lets RestoreOldMode put the saved values back. The object
 * should be constructed before any settings are changed, because the constructor captures the
 * current state as the values to restore.
 */
using System;

namespace EvviMex.OfficeTools.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// Control of Excel modes of work
    /// </summary>
    public class ApplicationControl : IDisposable
    {
        bool oldScreenUpdating;
        bool oldEnableEvents;
        Excel.XlCalculation oldCalcMode;
        Excel.Application _app;

        /// <summary>
        /// Cstr
        /// </summary>
        /// <param name="app">Excel Application</param>
        public ApplicationControl(Excel.Application app)
        {
            // If reading the calculation mode throws, automatic calculation is saved as the value
            // to restore.
            try
            {
                oldCalcMode = app.Calculation;
            }
            catch
            {
                oldCalcMode = Excel.XlCalculation.xlCalculationAutomatic;
            }
            oldScreenUpdating = app.ScreenUpdating;
            oldEnableEvents = app.EnableEvents;
            _app = app;
        }

        /// <summary>
        /// Application
        /// </summary>
        public Excel.Application Application
        {
            get { return _app; }
        }

        /// <summary>
        /// Enable speed mode
        /// </summary>
        /// <param name="disableScreenUpdating">Disable Screen Updating</param>
        /// <param name="disableEvents">Disable events</param>
        /// <param name="disableCalculate">Disable Calculate</param>
        public void SetSpeedMode(bool disableScreenUpdating = true, bool disableEvents = true, bool disableCalculate = true)
        {
            // Each setting is changed only if it was on when constructed, so a setting that was
            // already off is left untouched.
            if (disableScreenUpdating && oldScreenUpdating)
                _app.ScreenUpdating = false;
            if (disableEvents && oldEnableEvents)
                _app.EnableEvents = false;
            if (disableCalculate && oldCalcMode != Excel.XlCalculation.xlCalculationManual)
                _app.Calculation = Excel.XlCalculation.xlCalculationManual;
        }

        /// <summary>
        /// Restore old application mode
        /// </summary>
        public void RestoreOldMode()
        {
            // Each value is written only when it differs from the current one.
            if (oldScreenUpdating != _app.ScreenUpdating)
                _app.ScreenUpdating = oldScreenUpdating;
            if (oldEnableEvents != _app.EnableEvents)
                _app.EnableEvents = oldEnableEvents;
            try
            {
                if (oldCalcMode != _app.Calculation)
                    _app.Calculation = oldCalcMode;
            }
            catch
            {
                // If setting the calculation mode throws, a temporary workbook is added, the
                // restore is retried, and the workbook is then closed without saving.
                Excel.Workbook workbook = _app.Workbooks.Add();
                if (oldCalcMode != _app.Calculation)
                    _app.Calculation = oldCalcMode;
                workbook.Close(false);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only drops the reference and does not restore any setting, so RestoreOldMode must be
            // called first.
            _app = null;
        }
    }
}
