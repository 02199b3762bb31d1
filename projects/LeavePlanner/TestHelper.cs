/*
 * Fills the calendar worksheet with generated test employees and random absences. AddTestUsersMain
 * opens a dialog form. AddTestUsers appends countUser rows after the last data row through
 * MainHelper.AddUser and writes generated master data into them as one block. It then calls
 * MakeRandomAbsence once per new row to place action blocks across the date columns. Excel speed
 * mode is switched around the bulk writes and restored in finally, and the year-statistic auto
 * update is suspended while the absences are written.
 */
using EvviMex;
using EvviMex.Base;
using EvviMex.Testing;
using LeavePlanner.Forms;
using System;
using System.Linq;
using Ex = EvviMex.OfficeTools.Excel;

namespace LeavePlanner
{
    public class TestHelper
    {
        /// <summary>
        /// Shared source that only seeds the per-call generators in MakeRandomAbsence, so each row
        /// draws its own sequences.
        /// </summary>
        private System.Random generator = new System.Random();
        private MainHelper _mainHelper;

        public TestHelper(MainHelper mainHelper)
        {
            _mainHelper = mainHelper;
        }

        public void AddTestUsersMain()
        {
            var form = new frmCreateTestEmployees(_mainHelper);
            form.ShowDialog();
        }

        /// <summary>
        /// testeinträge erstellen
        /// </summary>
        public void AddTestUsers(int countUser, int minAbsenzLength = 1, 
            int maxAbsenzLength = 30, int minPause = 0, int maxPause = 100,
            bool startOnFirstDay=false)
        {
            Ex.ApplicationControl app;
            DataGenerator tc = new DataGenerator();

            // When the check reports the filter as not off, the filter is cleared before the last
            // data row is looked up and the new rows are written.
            if (_mainHelper.CheckIsAutoFilterOff(false) == false)
            {
                _mainHelper.ClearAutoFilter(); 
            }

            app = new Ex.ApplicationControl(_mainHelper.EWA.WB.Application);
            app.SetSpeedMode(true, true, false);

            try
            {
                // erste freie Zeile finden
                var firstFreeRow = _mainHelper.GetLastDataRow() + 1;

                // Mitarbeiter-Spalten ermitteln
                var startCol = _mainHelper.GetFirstEmpCol();
                var endCol = _mainHelper.GetLastEmpCol();

                // user auswählen
                var userRange = _mainHelper.EWSKalender.GetRange(firstFreeRow, startCol, 
                    firstFreeRow + countUser - 1, endCol);
                // The range is fetched again after AddUser and filled with generated data.
                _mainHelper.AddUser(userRange);

                // user erstellen
                userRange = _mainHelper.EWSKalender.GetRange(firstFreeRow, startCol, 
                    firstFreeRow + countUser - 1, endCol);
                // One row per employee and 12 columns, written into userRange in a single
                // assignment further down.
                var values = new object[countUser, 12];

                for (int i = 0; i < countUser; i++)
                {
                    int col = 0;
                    values[i, col] = tc.GetOE();
                    col++;
                    values[i, col] = tc.GetTeam();
                    col++;
                    var ln = tc.GetLastName();
                    values[i, col] = ln;
                    col++;
                    var fn = tc.GetFirstName(SexCode.male);
                    values[i, col] = fn;
                    col++;
                    // Produces a fractional value, e.g. a draw of 7 gives 0.7.
                    values[i, col] = tc.GetRndNumber(4, 10) / 10.0;
                    col++;
                    values[i, col] = tc.GetRndNumber(0, 3);
                    col++;
                    // Short code built from the first three characters of the generated last name
                    // followed by the first three of the first name.
                    values[i, col] = string.Concat(StringTools.Left(ln, 3), StringTools.Left(fn, 3));
                    col++;
                    values[i, col] = tc.GetRndNumber(1001, 9999);
                    col++;
                    values[i, col] = string.Empty;
                    col++;
                    values[i, col] = string.Empty;
                    col++;
                    values[i, col] = string.Empty;
                    col++;
                    values[i, col] = "x";
                    col++;
                }

                userRange.set_Value(Type.Missing, values);

                // Restored here because the absence loop below switches speed mode on and off for
                // each row.
                app.RestoreOldMode();

                // Abwesenheiten erstellen
                if (minAbsenzLength > 0 && maxAbsenzLength > 0)
                {
                    startCol = _mainHelper.GetFirstDateCol();
                    endCol = _mainHelper.GetLastDateCol2();

                    var row = firstFreeRow;

                    // The setting is saved and turned off so the statistic is not recomputed after
                    // every row, then put back and run once afterwards.
                    var cautoupdate = _mainHelper.MyAdminSettings.AutoUpdateYearStatistic;
                    _mainHelper.MyAdminSettings.AutoUpdateYearStatistic = false;

                    for (int i = 0; i < countUser; i++)
                    {
                        // Progress text, e.g. the third of ten rows shows 3/10.
                        app.Application.StatusBar = $"Erstelle Test-Mitarbeiter {i + 1}/{countUser}";
                        app.SetSpeedMode(true, true, true);
                        MakeRandomAbsence(row, startCol, endCol, minAbsenzLength, maxAbsenzLength,
                            minPause, maxPause, startOnFirstDay);
                        app.RestoreOldMode();
                        row++;
                    }

                    app.Application.StatusBar = string.Empty;
                    _mainHelper.MyAdminSettings.AutoUpdateYearStatistic = cautoupdate;
                    if (cautoupdate == true)
                    {
                        _mainHelper.UpdateAbwesenheiten(startCol, endCol, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not rethrown, and finally still restores the
                // speed mode.
                WinTools.DisplayErrorMsg(ex);
            }
            finally
            {
                app.RestoreOldMode();
            }
        }

        /// <summary>
        /// Walks one calendar row from startCol and alternates a random pause with a random-length
        /// block set to a random non-empty action, until the column passes endCol. Random.Next has
        /// an exclusive upper bound, so the +1 makes min and max inclusive, e.g. 1 and 30 give
        /// lengths 1 to 30.
        /// </summary>
        private void MakeRandomAbsence(int row, int startCol, int endCol, 
            int minLength, int maxLength, int minPause, int maxPause, bool startOnFirstDay)
        {
            int col = startCol;
            int lenAbsenz, actionIdx;
            var genLenght = new Random(generator.Next());
            var genPause = new Random(generator.Next());
            var genAction = new Random(generator.Next());
            Microsoft.Office.Interop.Excel.Range rngActionZelle;

            var MaxActionIdx = _mainHelper.MyActions.Count;

            do
            {
                lenAbsenz = genLenght.Next(minLength, maxLength + 1);

                // Skips the pause only for the first block, so that block starts at startCol. The
                // parameter is a local copy, so resetting it affects only this call.
                if (startOnFirstDay == true)
                {
                    startOnFirstDay = false;
                }
                else
                {
                    col += genPause.Next(minPause, maxPause + 1);
                }

                // A pause can jump past the last date column, and then no further block is placed.
                if (col > endCol) break;

                actionIdx = genAction.Next(0, MaxActionIdx);
                // Draws indices until it finds one whose action is not empty.
                while (_mainHelper.MyActions[actionIdx].IsEmpty())
                {
                    actionIdx = genAction.Next(0, MaxActionIdx);
                }

                // A block is clipped at endCol: with col 10, length 5 and endCol 12, the end 14 is
                // too far, so columns 10 to 12 are used and col becomes 13, which ends the loop.
                if ((col + lenAbsenz - 1) <= endCol)
                {
                    rngActionZelle = _mainHelper.EWSKalender.GetRange(row, col, row, col + lenAbsenz - 1);
                    col += lenAbsenz;
                }
                else
                {
                    rngActionZelle = _mainHelper.EWSKalender.GetRange(row, col, row, endCol);
                    col = endCol + 1;
                }

                _mainHelper.SetAction(actionIdx, rngActionZelle);
            } while (col <= endCol);

            rngActionZelle = null;
        }
    }
}
