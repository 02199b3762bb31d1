/*
 * Builds, stores and draws the legend of leave actions for an Excel leave-planner workbook, and
 * recolors data cells when action colors change. Action lists start from defaults (localized texts
 * plus fixed color tables), are overlaid with per-index workbook variables on read, and are
 * written back under the same keys on save. Legends are drawn as blocks of entries and registered
 * as worksheet names starting with "range_Legend". Every lookup, hide/show, visibility check and
 * delete finds legends only through that name pattern, and all but the delete use the first name
 * returned. Drawing and recoloring change Excel application settings through ApplicationControl
 * and restore them afterwards.
 */
using EvviMex;
using EvviMex.OfficeTools.Excel;
using LeavePlanner.Forms;
using LeavePlanner.Properties;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LeavePlanner
{
    /// <summary>
    /// Legendenhelper
    /// </summary>
    public class LegendHelper
    {
        /// <summary>
        /// Legendenhelper Constructor
        /// </summary>
        public LegendHelper()
        {
        }

        /// <summary>
        /// Erstellt die Standard-Aktionen der Legende
        /// </summary>
        /// <param name="countLegend">Anzahl Aktionen</param>
        /// <param name="languageVersion">Sprachversion der Vorlage</param>
        public List<LPAction> GetDefaultActions(int countLegend, string languageVersion = "de-CH")
        {
            // The capacity only presets storage; the list grows by one entry per loop pass, so its
            // length ends equal to countLegend.
            List<LPAction> tmpActions = new List<LPAction>(countLegend);
            // Both color lists come in blocks of 12 (12, 24 or 36 entries), so index i - 1 below
            // stays within them for counts up to 36.
            List<int> tmpBGColor = this.GetDefaultBGColorList(countLegend);
            List<int> tmpFGColor = this.GetDefaultFGColorList(countLegend);

            // Only the exact string "de-DE" switches on the overrides below; any other value,
            // including the "de-CH" default, keeps the localized texts.
            bool bVorlagentypGe = languageVersion == "de-DE";

            // Indices are one-based because they build the resource keys, e.g. i = 3 reads
            // "ActionName3", "ActionDescription3" and "ActionInitial3".
            for (int i = 1; i <= countLegend; i++)
            {
                LPAction tmpAction = new LPAction();
                tmpAction.Name = MainHelper.GetMLText("ActionName" + i.ToString());
                tmpAction.Description = MainHelper.GetMLText("ActionDescription" + i.ToString());
                tmpAction.Initial = MainHelper.GetMLText("ActionInitial" + i.ToString());

                // For the de-DE template the first three actions get fixed German texts that
                // replace whatever the resource lookup returned; actions from four onward keep the
                // resource texts.
                if (bVorlagentypGe == true)
                {
                    if (i == 1)
                    {
                        tmpAction.Initial = "UR";
                        tmpAction.Name = "Urlaub";
                        tmpAction.Description = "Urlaub";
                    }

                    if (i == 2)
                    {
                        tmpAction.Initial = "UP";
                        tmpAction.Name = "Urlaub prov.";
                        tmpAction.Description = "Urlaub provisorisch";
                    }

                    if (i == 3)
                    {
                        tmpAction.Initial = "UU";
                        tmpAction.Name = "Urlaub unbez.";
                        tmpAction.Description = "Urlaub unbezahlt";
                    }
                }
                tmpAction.BGColor = tmpBGColor[i - 1];
                tmpAction.FGColor = tmpFGColor[i - 1];
                // IconNr records the one-based position; CreateLegend later uses IconNr - 1 to
                // index back into the list, so the two must stay aligned.
                tmpAction.IconNr = i;

                tmpActions.Add(tmpAction);
            }
            return (tmpActions);
        }

        /// <summary>
        /// Returns the background color table in blocks of 12 constants: a count up to 12 gives 12
        /// entries, 13 to 24 gives 24, anything larger gives all 36. For example countLegend = 15
        /// returns 24 entries, of which the caller reads only the first 15.
        /// </summary>
        private List<int> GetDefaultBGColorList(int countLegend)
        {
            List<int> tmpColors = new List<int>(countLegend);
            tmpColors.Add(LPConst.color_ActionBGColor1);
            tmpColors.Add(LPConst.color_ActionBGColor2);
            tmpColors.Add(LPConst.color_ActionBGColor3);
            tmpColors.Add(LPConst.color_ActionBGColor4);
            tmpColors.Add(LPConst.color_ActionBGColor5);
            tmpColors.Add(LPConst.color_ActionBGColor6);
            tmpColors.Add(LPConst.color_ActionBGColor7);
            tmpColors.Add(LPConst.color_ActionBGColor8);
            tmpColors.Add(LPConst.color_ActionBGColor9);
            tmpColors.Add(LPConst.color_ActionBGColor10);
            tmpColors.Add(LPConst.color_ActionBGColor11);
            tmpColors.Add(LPConst.color_ActionBGColor12);
            if (countLegend <= 12)
            {
                return (tmpColors);
            }
            tmpColors.Add(LPConst.color_ActionBGColor13);
            tmpColors.Add(LPConst.color_ActionBGColor14);
            tmpColors.Add(LPConst.color_ActionBGColor15);
            tmpColors.Add(LPConst.color_ActionBGColor16);
            tmpColors.Add(LPConst.color_ActionBGColor17);
            tmpColors.Add(LPConst.color_ActionBGColor18);
            tmpColors.Add(LPConst.color_ActionBGColor19);
            tmpColors.Add(LPConst.color_ActionBGColor20);
            tmpColors.Add(LPConst.color_ActionBGColor21);
            tmpColors.Add(LPConst.color_ActionBGColor22);
            tmpColors.Add(LPConst.color_ActionBGColor23);
            tmpColors.Add(LPConst.color_ActionBGColor24);
            if (countLegend <= 24)
            {
                return (tmpColors);
            }
            tmpColors.Add(LPConst.color_ActionBGColor25);
            tmpColors.Add(LPConst.color_ActionBGColor26);
            tmpColors.Add(LPConst.color_ActionBGColor27);
            tmpColors.Add(LPConst.color_ActionBGColor28);
            tmpColors.Add(LPConst.color_ActionBGColor29);
            tmpColors.Add(LPConst.color_ActionBGColor30);
            tmpColors.Add(LPConst.color_ActionBGColor31);
            tmpColors.Add(LPConst.color_ActionBGColor32);
            tmpColors.Add(LPConst.color_ActionBGColor33);
            tmpColors.Add(LPConst.color_ActionBGColor34);
            tmpColors.Add(LPConst.color_ActionBGColor35);
            tmpColors.Add(LPConst.color_ActionBGColor36);
            return (tmpColors);
        }

        /// <summary>
        /// Returns foreground colors with the same 12/24/36 block sizes as the background table, so
        /// both can be indexed in parallel. Only the first 12 come from constants; later blocks are
        /// built from black and white literals.
        /// </summary>
        private List<int> GetDefaultFGColorList(int countLegend)
        {
            List<int> tmpColors = new List<int>(countLegend);
            tmpColors.Add(LPConst.color_ActionFGColor1);
            tmpColors.Add(LPConst.color_ActionFGColor2);
            tmpColors.Add(LPConst.color_ActionFGColor3);
            tmpColors.Add(LPConst.color_ActionFGColor4);
            tmpColors.Add(LPConst.color_ActionFGColor5);
            tmpColors.Add(LPConst.color_ActionFGColor6);
            tmpColors.Add(LPConst.color_ActionFGColor7);
            tmpColors.Add(LPConst.color_ActionFGColor8);
            tmpColors.Add(LPConst.color_ActionFGColor9);
            tmpColors.Add(LPConst.color_ActionFGColor10);
            tmpColors.Add(LPConst.color_ActionFGColor11);
            tmpColors.Add(LPConst.color_ActionFGColor12);
            if (countLegend <= 12)
            {
                return (tmpColors);
            }
            // Entries for actions 13 to 24 (list indices 12 to 23) start as black text (0x000000).
            for (int i = 13; i <= 24; i++)
            {
                tmpColors.Add(0x000000);
            }
            // Index 15 is the 16th action, whose text is switched to white (0xFFFFFF) while the
            // others in its block stay black.
            tmpColors[15] = 0xFFFFFF;
            if (countLegend <= 24)
            {
                return (tmpColors);
            }
            // Actions 25 to 32 get black text and actions 33 to 36 white text, completing the
            // 36-entry table.
            for (int i = 25; i <= 32; i++)
            {
                tmpColors.Add(0x000000);
            }
            for (int i = 33; i <= 36; i++)
            {
                tmpColors.Add(0xFFFFFF);
            }
            return (tmpColors);
        }

        /// <summary>
        /// Die Aktionen in der Legende werden eingelesen
        /// </summary>
        /// <param name="ewa"></param>
        /// <param name="countLegend"></param>
        public List<LPAction> ReadActions(ExcelWorkbookAdapter ewa, int countLegend)
        {
            // A count of zero or less is replaced by the workbook's custom document property
            // "PRG_MaxActions", falling back to 12 when the property is absent.
            if (countLegend <= 0)
            {
                countLegend = ewa.CustomDocProperties.GetProperty<int>("PRG_MaxActions", 12);
            }
            // Defaults are built first so each workbook variable read below has a fallback value;
            // no language is passed, so the de-DE overrides never apply to these fallbacks.
            List<LPAction> tmpmyActions = this.GetDefaultActions(countLegend);
            for (int i = 1; i <= countLegend; i++)
            {   //wenn nicht vorhanden dann Default nehmen
                // Keys follow the pattern "dvIcon" + index + suffix: BGColor and FGColor hold
                // colors, L the description, M the name and S the initial; e.g. action 2's name is
                // read from "dvIcon2M". SaveActions writes the same keys.
                tmpmyActions[i - 1].BGColor = ewa.Variables.GetVariable<int>("dvIcon" + i.ToString() + "BGColor", tmpmyActions[i - 1].BGColor);
                tmpmyActions[i - 1].FGColor = ewa.Variables.GetVariable<int>("dvIcon" + i.ToString() + "FGColor", tmpmyActions[i - 1].FGColor);
                tmpmyActions[i - 1].Description = ewa.Variables.GetVariable<string>("dvIcon" + i.ToString() + "L", tmpmyActions[i - 1].Description);
                tmpmyActions[i - 1].Name = ewa.Variables.GetVariable<string>("dvIcon" + i.ToString() + "M", tmpmyActions[i - 1].Name);
                tmpmyActions[i - 1].Initial = ewa.Variables.GetVariable<string>("dvIcon" + i.ToString() + "S", tmpmyActions[i - 1].Initial);
            }
            return tmpmyActions;
        }

        /// <summary>
        /// Die Aktionen der Legende werden gespeichert
        /// </summary>
        /// <param name="ewa"></param>
        public void SaveActions(ExcelWorkbookAdapter ewa, List<LPAction> myActions)
        {
            // Writes each action under the same one-based "dvIcon" keys that ReadActions reads, so
            // a save followed by a read round-trips the list.
            for (int i = 1; i <= myActions.Count; i++)
            {
                ewa.Variables.SetVariable<int>("dvIcon" + i.ToString() + "BGColor", myActions[i - 1].BGColor);
                ewa.Variables.SetVariable<int>("dvIcon" + i.ToString() + "FGColor", myActions[i - 1].FGColor);
                ewa.Variables.SetVariable<string>("dvIcon" + i.ToString() + "L", myActions[i - 1].Description);
                ewa.Variables.SetVariable<string>("dvIcon" + i.ToString() + "M", myActions[i - 1].Name);
                ewa.Variables.SetVariable<string>("dvIcon" + i.ToString() + "S", myActions[i - 1].Initial);
            }
            // The action count is written last, as a workbook variable named "PRG_MaxActions".
            ewa.Variables.SetVariable<int>("PRG_MaxActions", myActions.Count);
        }

        /// <summary>
        /// Dialog mit der Legendendefinition anzeigen
        /// </summary>
        /// <returns>Wenn True, wird die Legende nachher aktualisiert</returns>
        public bool ShowLegendDialog(MainHelper _mainHelper)
        {
            // The dialog receives the MainHelper and is shown modally; only an OK result returns
            // true, any other way of closing returns false.
            LeavePlanner.Forms.frmLegende tmpLegende = new frmLegende(_mainHelper);
            return (tmpLegende.ShowDialog() == DialogResult.OK);
        }

        /// <summary>
        /// Find next Action item in actions
        /// </summary>
        /// <param name="myActions"></param>
        /// <param name="index"></param>
        /// <returns>null if not found</returns>
        private LPAction GetNextAction(List<LPAction> myActions, int index)
        {
            // index is zero-based and inclusive; actions whose IsEmpty() is true are passed over,
            // so gaps in the list are skipped. With index 2 and the next non-empty action at
            // position 4, position 4 is returned.
            for (int i = index; i < myActions.Count; i++)
            {
                if (myActions[i].IsEmpty() == false)
                {
                    return (myActions[i]);
                }
            }
            return (null);
        }

        /// <summary>
        /// Neue Legende einfügen
        /// </summary>
        public void InsertLegend(MainHelper mainHelper)
        {
            // The legend is drawn with its top-left entry at the active cell, so that cell's
            // position is validated first.
            Microsoft.Office.Interop.Excel.Range aktZelle = mainHelper.EWA.ActiveCell;
            if (aktZelle == null)
            {
                return;
            }
            // The cell must lie more than two rows below the last data row; e.g. with last data
            // row 40, row 42 is refused and row 43 accepted.
            if (aktZelle.Row <= mainHelper.GetLastDataRow() + 2)
            {
                MessageBox.Show(Resources.msgErrorInsertLegendRow, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The legend must start within the date columns, between the first and last date
            // column inclusive.
            if ((aktZelle.Column < mainHelper.GetFirstDateCol()) || (aktZelle.Column > mainHelper.GetLastDateCol()))
            {
                MessageBox.Show(Resources.msgErrorInsertLegendCol, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // If an existing legend has hidden rows, CheckLegendIsVisible unhides them and returns
            // false; the warning is shown and insertion stops, so the user has to run the command
            // again.
            if (this.CheckLegendIsVisible(mainHelper.EWSKalender, true) == false)
            {
                MessageBox.Show(Resources.msgWarningLegendNotVisible, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Columns and width come from the admin settings; a column count of 0 lets
            // CreateLegend choose its own layout from the action count and template type.
            CreateLegend(mainHelper.EWSKalender, aktZelle, mainHelper.MyActions, mainHelper.MyTemplateType, mainHelper.MyAdminSettings.LegendCountColumns, mainHelper.MyAdminSettings.LegendColumnWidth);
        }

        /// <summary>
        /// Erzeugt alle benötigten Legenden
        /// </summary>
        public void CreateLegendMulti(MainHelper mainHelper, int monthIntervall = 1)
        {
            // Places one legend per month block across the calendar: the user confirms a start
            // row, all existing legends are removed, and a legend is drawn on that row under the
            // first date of each block.
            int countRows = 0;

            if (this.CheckLegendIsVisible(mainHelper.EWSKalender, true) == false)
            {
                MessageBox.Show(Resources.msgWarningLegendNotVisible, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            DateTime firstDate = mainHelper.GetFirstCalendarDate();
            // The month stepping below places legends at the first day of each month, which
            // requires the calendar to begin on the 1st.
            if (firstDate.Day != 1)
            {
                MessageBox.Show(Resources.msgErrorInsertMultiLegendNotStartOn1, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int countColumns = mainHelper.MyAdminSettings.LegendCountColumns;
            int columnWidth = mainHelper.MyAdminSettings.LegendColumnWidth;
            // A column count of 0 in the admin settings means the layout is computed; otherwise
            // the configured columns and width are used and only the row count is derived.
            if (countColumns == 0)
            {
                countRows = this.CalcOptimalLegendParameters(out countColumns, out columnWidth, mainHelper.MyActions, mainHelper.MyTemplateType, monthIntervall);
            }
            else
            {
                // Counts actions whose initial, name and description are all empty strings and
                // subtracts that from the total, leaving the number of actions that get an entry.
                int countActions = mainHelper.MyActions.Where(x => x.Initial == string.Empty && x.Name == string.Empty && x.Description == string.Empty).Count();
                countActions = mainHelper.MyActions.Count - countActions;
                countRows = countActions.DivideAndRoundUp(countColumns);
            }

            // The default start is three rows below the data; an existing legend moves the default
            // to that legend's first row, so a rerun reuses the same place.
            int startRowNr = mainHelper.GetLastDataRow() + 3;
            int firstLegendRow = this.GetFirstLegendRow(mainHelper.EWSKalender);
            if (firstLegendRow > 0)
            {
                startRowNr = firstLegendRow;
            }

            Range resourceRange = new ResourceplannnerHelper().GetResourceFormulaRange(mainHelper);
            if (resourceRange != null)
            {
                // If the row after the start, or the row at start plus legend height, falls inside
                // the resource formula block, the start moves two rows below that block. Example:
                // a block at row 40 with 10 rows covers 40 to 49; a start of 39 tests row 40,
                // which is inside, so the start becomes 40 + 10 + 2 = 52.
                if ((startRowNr + 1) >= resourceRange.Row && (startRowNr + 1) <= (resourceRange.Row + resourceRange.Rows.Count - 1))
                {
                    startRowNr = resourceRange.Row + resourceRange.Rows.Count + 2;
                }
                if ((startRowNr + countRows) >= resourceRange.Row && (startRowNr + countRows) <= (resourceRange.Row + resourceRange.Rows.Count - 1))
                {
                    startRowNr = resourceRange.Row + resourceRange.Rows.Count + 2;
                }
            }
            // The computed start becomes the lowest row the user may choose.
            int minRowNr = startRowNr;

            int firstDateCol = mainHelper.GetFirstDateCol();


            // An empty answer cancels. A typed row below the computed minimum or more than 50 rows
            // past it also ends the command, without drawing anything or showing a message.
            string answer = WinTools.ShowInputBox(Resources.msgAskLegendStartRow, Resources.titInsertLegend, startRowNr.ToString());
            if (string.IsNullOrEmpty(answer))
            {
                return;
            }
            startRowNr = answer.ToInt();
            if ((startRowNr < minRowNr) || (startRowNr > (minRowNr + 50)))
            {
                return;
            }

            ApplicationControl apc = new ApplicationControl(mainHelper.WB.Application);

            try
            {
                int myMonth = firstDate.Month;
                int myYear = firstDate.Year;
                // One legend per block of months over twelve months: interval 1 gives 12 legends,
                // interval 3 gives 4.
                int countCalendarIterations = 12 / monthIntervall;

                Range startRange = mainHelper.EWSKalender.GetRange(startRowNr, mainHelper.GetFirstDateCol());
                apc.SetSpeedMode(true, true, true);
                // Existing legends are deleted without asking before the new ones are drawn, so
                // this command replaces rather than adds.
                this.DeleteAllLegends(mainHelper.EWSKalender, false);

                WinTools.ShowPleaseWaitDialog(true, "", null, mainHelper.ExcelRectangle);
                for (int i = 1; i <= countCalendarIterations; i++)
                {
                    this.CreateLegend(mainHelper.EWSKalender, startRange, mainHelper.MyActions, mainHelper.MyTemplateType, countColumns, columnWidth);
                    // The month advances by the interval and wraps into the next year; e.g.
                    // October plus 3 gives 13, which becomes January of the following year. The
                    // next start cell is that month's first-day column on the same row; after the
                    // last pass the computed cell is not used.
                    myMonth += monthIntervall;
                    if (myMonth > 12)
                    {
                        myMonth -= 12;
                        myYear += 1;
                    }
                    startRange = mainHelper.EWSKalender.GetRange(startRowNr, mainHelper.GetColNrByDate(new DateTime(myYear, myMonth, 1)));
                }
                WinTools.ShowPleaseWaitDialog(false);
            }
            catch (Exception ex)
            {
                // The wait dialog is closed on the error path too, because the close call inside
                // the try is skipped when an exception is thrown.
                WinTools.ShowPleaseWaitDialog(false);
                WinTools.DisplayErrorMsg(ex);
            }
            finally
            {
                // Settings are restored in finally so Excel returns to its previous mode whether
                // drawing succeeds or fails.
                apc.RestoreOldMode();
            }
        }

        /// <summary>
        /// Chooses columns and width by template type and month interval and returns the number of
        /// rows needed. Width is always 15; CalendarDays uses 2 columns for a one-month interval
        /// and 4 otherwise, other templates use 4 and 8. Only actions with a non-empty initial,
        /// name or description count toward the rows.
        /// </summary>
        private int CalcOptimalLegendParameters(out int countColumns, out int columnWidth, List<LPAction> actions, TemplateType templateType, int monthIntervall)
        {
            int countActions = actions.Where(x => x.Initial == string.Empty && x.Name == string.Empty && x.Description == string.Empty).Count();
            countActions = actions.Count - countActions;
            if (templateType == TemplateType.CalendarDays)
            {
                if (monthIntervall == 1)
                {
                    columnWidth = 15;
                    countColumns = 2;
                }
                else
                {
                    columnWidth = 15;
                    countColumns = 4;
                }
            }
            else
            {
                if (monthIntervall == 1)
                {
                    columnWidth = 15;
                    countColumns = 4;
                }
                else
                {
                    columnWidth = 15;
                    countColumns = 8;
                }
            }
            return countActions.DivideAndRoundUp(countColumns);
        }

        /// <summary>
        /// Fügt an der Position startRange die Vorlage für die Legende ein
        /// </summary>
        /// <param name="startRange">Startposition</param>
        /// <param name="myActions">Actions</param>
        /// <param name="myTemplateType">TemplateType</param>
        /// <param name="rangeName">Legendenname</param>
        public void CreateLegend(ExcelWorksheetAdapter myEWS, Microsoft.Office.Interop.Excel.Range startRange, List<LPAction> myActions, TemplateType myTemplateType, int countColumns = 0, int columnWidht = 15, string rangeName = "")
        {
            // Speed mode is switched on for the drawing and restored in finally, also when an
            // error is shown by the catch.
            ApplicationControl apc = new ApplicationControl(myEWS.WS.Application);
            apc.SetSpeedMode(true, true, true);
            try
            {
                // Without a given name, the next free name with prefix "range_Legend" is taken;
                // this prefix is what the lookup and delete methods search for.
                if (string.IsNullOrEmpty(rangeName))
                {
                    rangeName = myEWS.GetNextFreeRangeName("range_Legend", "_");
                }

                int iteration = 0;
                // At most 18 rows of entries are drawn, so one legend holds up to 18 times the
                // column count entries.
                int countRows = 18;
                int countCol = 3; //default
                int countColwidth = 14;
                int totalWidthCountCol = 0;

                // Automatic layout when no column count is given: up to 12 actions use 2 columns
                // for CalendarDays and 4 for other templates; 13 to 24 use 3 columns for
                // CalendarDays when at most 12 are non-empty, else 4, and 4 for other templates.
                // More than 24 actions keep the default of 3.
                if (countColumns == 0)
                {
                    if (myActions.Count <= 12)
                    {
                        if (myTemplateType == TemplateType.CalendarDays)
                        {
                            countCol = 2;
                            countColwidth = 14;
                        }
                        else
                        {
                            countCol = 4;
                            countColwidth = 14;
                        }
                    }

                    if (myActions.Count > 12 && myActions.Count <= 24)
                    {
                        if (myTemplateType == TemplateType.CalendarDays)
                        {
                            if (this.CountRealActions(myActions) <= 12)
                            {
                                countCol = 3;
                                countColwidth = 14;
                            }
                            else
                            {
                                countCol = 4;
                                countColwidth = 14;
                            }
                        }
                        else
                        {
                            countCol = 4;
                            countColwidth = 14;
                        }
                    }
                }
                else
                {
                    countRows = 18;
                    countCol = countColumns;
                    countColwidth = columnWidht;
                }

                // Offset of the last column slot from the start; e.g. 4 columns of width 14 give
                // 42, so entries sit at offsets 0, 14, 28 and 42.
                totalWidthCountCol = (countCol - 1) * countColwidth;

                LPAction tmpAction = null;
                int lastRow = 0;
                // Entries are filled row by row, each row taking the next non-empty actions left
                // to right. When none remains, the inner break ends the row and the check after it
                // ends the outer loop.
                for (int r = 0; r < countRows; r++)
                {
                    for (int col = 0; col <= totalWidthCountCol; col += countColwidth)
                    {
                        tmpAction = this.GetNextAction(myActions, iteration);
                        if (tmpAction == null)
                        {
                            break;
                        }
                        // The position is resynchronised from IconNr and then advanced by one so
                        // the next search starts after this action; this depends on IconNr - 1
                        // matching the action's list index.
                        iteration = tmpAction.IconNr - 1;
                        this.CreateLegendEntry(startRange.Offset[r, col], myActions[iteration]);
                        // lastRow keeps the last row that received an entry, so the named range
                        // covers only filled rows.
                        lastRow = r;
                        iteration += 1;
                    }
                    if (tmpAction == null)
                    {
                        break;
                    }
                }

                // The named range runs from the start cell to the last filled row and three
                // columns past the last column slot, which reaches the description cell of the
                // rightmost entry; it is unlocked so it stays editable on a protected sheet.
                Range legendRange = myEWS.GetRange(startRange.Row, startRange.Column, startRange.Row + lastRow, startRange.Column + totalWidthCountCol + 3);
                myEWS.WS.Names.Add(rangeName, legendRange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                legendRange.Locked = false;
                legendRange = null;
            }
            catch (Exception ex)
            {
                WinTools.DisplayErrorMsg(ex);
            }
            finally
            {
                apc.RestoreOldMode();
            }
        }

        /// <summary>
        /// counts the rowss with action title
        /// </summary>
        /// <param name="myActions"></param>
        /// <returns></returns>
        private int CountRealActions(List<LPAction> myActions)
        {
            // Counts actions for which IsEmpty() is false; CreateLegend uses this to choose 3 or 4
            // columns for CalendarDays legends with 13 to 24 actions.
            int count = 0;

            for (int r = 0; r < myActions.Count; r++)
            {
                if (myActions[r].IsEmpty() == false)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Erstellt/füllt einen Legenden-Eintrag
        /// </summary>
        /// <param name="myRange">Positon oben links</param>
        /// <param name="myAction"></param>
        private void CreateLegendEntry(Microsoft.Office.Interop.Excel.Range myRange, LPAction myAction)
        {
            // The "DVUnprotected" style is looked up by name in the workbook that owns the sheet
            // (Worksheet.Parent).
            myRange.Style = (myRange.Worksheet.Parent as Microsoft.Office.Interop.Excel.Workbook).Styles["DVUnprotected"];
            myRange.Value2 = myAction.Initial;
            // The initial goes into the first cell, and that cell plus the one to its right are
            // filled with the action's background color and framed with thin continuous lines.
            myRange.Resize[1, 2].Interior.Color = myAction.BGColor;

            ExcelBase.FormatGridLines(myRange.Resize[1, 2], Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous, Microsoft.Office.Interop.Excel.XlBorderWeight.xlThin, -1);

            // Only the initial's cell receives the foreground color.
            myRange.Font.Color = myAction.FGColor;

            // The description goes three cells right of the initial, leaving the cell at offset 2
            // untouched as a gap.
            myRange.Offset[0, 3].Style = (myRange.Worksheet.Parent as Microsoft.Office.Interop.Excel.Workbook).Styles["DVUnprotected"];
            myRange.Offset[0, 3].Value = myAction.Description;
        }

        /// <summary>
        /// Löscht alle selbst erstellten Legenden
        /// </summary>
        /// <returns>Anzahl gefundene Legenden</returns>
        public int DeleteAllLegends(ExcelWorksheetAdapter ews, bool askUser = true)
        {
            // With askUser, any answer other than Yes, including Cancel, returns -1 and deletes
            // nothing.
            if (askUser == true && System.Windows.Forms.MessageBox.Show(Resources.msgInfoDeleteAllLegends, Resources.titInfoDeleteAllLegends, System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
            {
                return (-1);
            }
            // For each legend name, the range is cleared of contents and formats, its rows are
            // unhidden and the worksheet name is deleted; the return value is the number of names
            // found.
            List<string> tmpRangenNames = ews.GetAllLocalRangeNames(true, "range_Legend*", true);

            for (int i = 0; i < tmpRangenNames.Count; i++)
            {
                Microsoft.Office.Interop.Excel.Range tmpRange = ews.GetRangeByName(tmpRangenNames[i], false, false, false);
                tmpRange.Clear();
                tmpRange.EntireRow.Hidden = false;
                ews.WS.Names.Item(tmpRangenNames[i]).Delete();
            }
            return tmpRangenNames.Count;
        }

        /// <summary>
        /// Get last row of the legend
        /// </summary>
        /// <returns></returns>
        public int GetLastLegendRow(ExcelWorksheetAdapter ews)
        {
            // Returns -1 without a legend; otherwise the last row of the first legend range found,
            // e.g. a range starting at row 60 with 5 rows gives 64.
            int lastRow = -1;
            List<string> tmpRangenNames = ews.GetAllLocalRangeNames(true, "range_Legend*", true);
            if (tmpRangenNames.Count > 0)
            {
                Microsoft.Office.Interop.Excel.Range tmpRange = ews.GetRangeByName(tmpRangenNames[0], false);
                lastRow = tmpRange.Row + tmpRange.Rows.Count - 1;
                tmpRange = null;
            }
            return lastRow;
        }

        /// <summary>
        /// Get fist row from legend
        /// </summary>
        /// <returns>-1 if not found</returns>
        public int GetFirstLegendRow(ExcelWorksheetAdapter ews)
        {
            // Only the first matching legend name is used; -1 means no legend exists.
            int firstRow = -1;
            List<string> tmpRangenNames = ews.GetAllLocalRangeNames(true, "range_Legend*", true);
            if (tmpRangenNames.Count > 0)
            {
                firstRow = ews.GetRangeByName(tmpRangenNames[0], false).Row;
            }
            return firstRow;
        }

        /// <summary>
        /// Get the first legend range
        /// </summary>
        /// <param name="ews"></param>
        /// <returns></returns>
        public Microsoft.Office.Interop.Excel.Range GetLegendRange(ExcelWorksheetAdapter ews)
        {
            // Returns null when no range name matches the legend prefix.
            List<string> tmpRangenNames = ews.GetAllLocalRangeNames(true, "range_Legend*", true);
            if (tmpRangenNames.Count > 0)
            {
                return ews.GetRangeByName(tmpRangenNames[0], false);
            }

            return null;
        }

        /// <summary>
        /// Prüft ob die Legende angezeigt wird
        /// </summary>
        /// <param name="ews"></param>
        /// <returns>Null wenn keine gefunden wurde, true wenn angezeigt, false wenn versteckt</returns>
        public bool? IsLegendVisible(ExcelWorksheetAdapter ews)
        {
            // Visibility is judged only from the first row of the first legend: null without a
            // legend, otherwise true when that row is not hidden.
            List<string> tmpRangenNames = ews.GetAllLocalRangeNames(true, "range_Legend*", true);
            if (tmpRangenNames.Count > 0)
            {
                return (!((object)(ews.GetRangeByName(tmpRangenNames[0], false).Rows[1] as Microsoft.Office.Interop.Excel.Range).EntireRow.Hidden).ToBoolean());
            }
            return null;
        }

        /// <summary>
        /// Zeichnet die Zeilen der LEgende ein-/ausblenden
        /// </summary>
        /// <param name="iShow">-1 = Verstecken, 1 = Anzeigen, 0 = ToggleMode</param>
        public void ShowHideLegendRows(ExcelWorksheetAdapter ews, int iShow = 0, bool showError = true)
        {
            // 1 forces showing, -1 forces hiding, and any other value toggles based on the first
            // legend row.
            bool blnVisible;
            List<string> tmpRangenNames = ews.GetAllLocalRangeNames(true, "range_Legend*", true);
            if (tmpRangenNames.Count > 0)
            {
                Range legendeRange = ews.GetRangeByName(tmpRangenNames[0], false);
                if (iShow == 1)
                { //explizit anzeigen
                    blnVisible = true;
                }
                else if (iShow == -1)
                { //explizit verstecken
                    blnVisible = false;
                }
                else
                {
                    // In toggle mode the current Hidden state of the first row becomes the target
                    // visibility, so a hidden legend is shown and a shown one hidden. All rows of
                    // the legend are then set together.
                    blnVisible = ((object)(legendeRange.Rows[1] as Range).EntireRow.Hidden).ToBoolean();
                }
                legendeRange.Rows.EntireRow.Hidden = !blnVisible;
            }
            else
            {
                // Without a legend nothing changes; showError only decides whether the user is
                // told.
                if (showError == true)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.msgInfoNoLegend, Resources.Info, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Prüft ob die Legende angezeigt wird, nach User fragen
        /// </summary>
        /// <param name="ews"></param>
        /// <returns>True wenn ok, False wenn abgebrochen wurde</returns>
        public bool CheckLegendIsVisible(ExcelWorksheetAdapter ews, bool setVisible)
        {
            // Returns true when there is nothing to fix: no legend, no hidden rows, or a name that
            // no longer resolves to a range, in which case the stale name is deleted.
            List<string> tmpRangenNames = ews.GetAllLocalRangeNames(true, "range_Legend*", true);
            if (tmpRangenNames.Count > 0)
            {
                Microsoft.Office.Interop.Excel.Range legendRange = ews.GetRangeByName(tmpRangenNames[0], false);
                if (legendRange != null)
                {
                    if (ExcelBase.HasRangeHiddenRows(legendRange) == false)
                    {
                        return (true);
                    }
                    // With hidden rows the result is false even after setVisible has unhidden
                    // them, so callers stop and warn.
                    if (setVisible == true)
                    {
                        legendRange.EntireRow.Hidden = false;
                    }
                    return (false);
                }
                else
                {
                    ews.WS.Names.Item(tmpRangenNames[0]).Delete();
                    return (true);
                }
            }
            return (true);
        }


        /// <summary>
        /// Geänderte Farben in den Datenzeilen anpassen.
        /// </summary>
        /// <param name="oldAction"></param>
        /// <param name="newAction"></param>
        public void UpdateColors(Microsoft.Office.Interop.Excel.Range dataRange, List<LPAction> oldAction, List<LPAction> newAction, System.Drawing.Rectangle excelRectangle)
        {
            // Recolors every row of the data range one at a time, with Excel alerts off, a wait
            // dialog over the given screen rectangle and the status bar showing the current row
            // number.
            int countOfRows = dataRange.Rows.Count;

            dataRange.Application.DisplayAlerts = false;

            ApplicationControl apc = new ApplicationControl(dataRange.Application);

            WinTools.ShowPleaseWaitDialog(true, Resources.msgPleaseWait, null, excelRectangle);
            apc.SetSpeedMode(false);

            for (int rowNr = 1; rowNr <= countOfRows; rowNr++)
            {
                // The status text is formatted with the one-based row number within dataRange.
                dataRange.Application.StatusBar = string.Format(Resources.msgStatusBarUpdateEmployee, rowNr);
                //Tests ergaben, dass Excel häufig hängen bleibt, wenn mehrere Farben mit .Interior.Color.
                //direkt vergliechen werden. Deshalb wird Zelle für Zelle durchsucht.
                this.UpdateColorInRow(dataRange.Rows[rowNr], oldAction, newAction);
            }
            // Application settings, the wait dialog, alerts and the status bar are restored only
            // after all rows are done.
            apc.RestoreOldMode();
            WinTools.ShowPleaseWaitDialog(false);
            dataRange.Application.DisplayAlerts = true;
            dataRange.Application.StatusBar = string.Empty;
        }

        /// <summary>
        /// Update Color in a row of the employee
        /// </summary>
        /// <param name="myRange">row of employee range</param>
        /// <param name="oldAction"></param>
        /// <param name="newAction"></param>
        private void UpdateColorInRow(Microsoft.Office.Interop.Excel.Range myRange, List<LPAction> oldAction, List<LPAction> newAction)
        {
            // Scans the row left to right in runs of cells with the same fill color. Each run's
            // color is looked up among the old backgrounds, and if the action at that index is
            // marked ColorChanged, the whole run gets the new action's background and foreground.
            // Addresses like "A1" are relative to myRange, so they refer to the row's own cells.
            int countOfColumns = myRange.Columns.Count;
            // xlColorIndexNone marks an unfilled cell; the same value also serves below as the
            // color of unfilled cells when a run ends.
            int uncoloredCell = (int)Microsoft.Office.Interop.Excel.Constants.xlColorIndexNone;
            int colNr = 1;
            string range1;
            string range2 = "";
            range1 = ExcelBase.ColumnToChar(colNr);
            int actColor = Convert.ToInt32(myRange.Range[range1 + "1"].Interior.Color);
            int newColor;
            int aktColorIndex = Convert.ToInt32(myRange.Range[range1 + "1"].Interior.ColorIndex);

            while (colNr <= countOfColumns)
            {
                if (aktColorIndex != uncoloredCell)
                {
                    actColor = ((object)myRange.Range[range1 + "1"].Interior.Color).ToInt();
                    newColor = actColor;
                    // Extends the run while the next cell has the same color; it ends at an
                    // unfilled cell, a different color or past the last column. Example: A to C
                    // blue and D unfilled make colNr climb to 4, so the run is A1:C1.
                    while (newColor == actColor)
                    {
                        colNr++;

                        if (colNr > countOfColumns)
                        {
                            break;
                        }
                        range2 = ExcelBase.ColumnToChar(colNr);
                        if (((object)myRange.Range[range2 + "1"].Interior.ColorIndex).ToInt() != uncoloredCell)
                        {
                            newColor = Convert.ToInt32(myRange.Range[range2 + "1"].Interior.Color);
                        }
                        else
                        {
                            newColor = uncoloredCell;
                        }

                    }
                    range2 = ExcelBase.ColumnToChar(colNr - 1);

                    // FindIndex returns the first action with that background, so duplicate colors
                    // map to the earliest one; newAction is read at the same index, so both lists
                    // must be in the same order.
                    int aktiv = oldAction.FindIndex(x => x.BGColor == actColor);
                    if (aktiv >= 0)
                    {
                        if (newAction[aktiv].ColorChanged == true)
                        {
                            myRange.Range[range1 + "1:" + range2 + "1"].Interior.Color = newAction[aktiv].BGColor;
                            myRange.Range[range1 + "1:" + range2 + "1"].Font.Color = newAction[aktiv].FGColor;
                        }
                    }
                    // The cell that ended the run starts the next one; aktColorIndex is set to 1
                    // only as a marker for "filled", which sends the next pass into the run
                    // branch.
                    actColor = newColor;
                    range1 = ExcelBase.ColumnToChar(colNr);
                    if (actColor == uncoloredCell)
                    {
                        aktColorIndex = uncoloredCell;
                    }
                    else
                    {
                        aktColorIndex = 1;
                    }
                }
                else
                {
                    // Unfilled cells are skipped one at a time, reading each next cell's color
                    // index until a filled cell or the end of the row.
                    colNr++;
                    if (colNr > countOfColumns)
                    {
                        break;
                    }
                    range1 = ExcelBase.ColumnToChar(colNr);
                    aktColorIndex = ((object)myRange.Range[range1 + "1"].Interior.ColorIndex).ToInt();
                }
            }
        }
    }
}
