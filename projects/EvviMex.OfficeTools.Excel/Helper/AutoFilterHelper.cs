/*
 * Captures the state of an Excel AutoFilter as one AutoFilterInfo per filter column plus the
 * filter range address, saves that state to an XML file and loads it back, and reapplies it to a
 * worksheet or to a table (ListObject). ReadFilterSettings or LoadAutoFilterSettings fills the two
 * shared fields. ApplyFilterSettings and SaveAutoFilterSettings then use them, so one of the first
 * two must run before either. ApplyAutoFilterEx and ApplyAutoFilter2 take their filter list from
 * the caller and match columns by header name rather than by position. Failures come back as -1 or
 * false instead of exceptions, except for errors while writing the XML file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Linq; 
//XML Hilfe
using System.Xml.Linq; 



//Microsoft Office 
using MSEXCEL=Microsoft.Office.Interop.Excel; 




namespace EvviMex.OfficeTools.Excel.Helper
{
    /// <summary>
    /// Class for Autofilter read and write.
    /// </summary>
    public class AutoFilterHelper
    {
        /// <summary>
        /// Position i in this list holds Excel filter field i + 1, which is why the writers add 1
        /// (Nr attribute, AutoFilter field argument). It stays null until ReadFilterSettings or
        /// LoadAutoFilterSettings runs.
        /// </summary>
        private List<AutoFilterInfo> _autoFilterList; //Attention, Index-Values are count from 1, not 0!
        /// <summary>
        /// Relative A1 address of the whole filter range, for example "A1:D20". If it is empty,
        /// nothing has been read or loaded, so ApplyFilterSettings returns 0 and
        /// SaveAutoFilterSettings returns false.
        /// </summary>
        private string _filterRange = string.Empty;
        

        /// <summary>
        /// Sets no state; the list stays null and the range empty until a read or a load.
        /// </summary>
        public AutoFilterHelper()
        {
            
        }

        /// <summary>
        /// Returns the same list object the helper uses, not a copy. It is null before any read or
        /// load, and it can be handed to ApplyAutoFilterEx, which matches entries by columnName.
        /// </summary>
        public List<AutoFilterInfo> GetInternAutoFilterList()
        {
            return _autoFilterList;
        }


        /// <summary>
        /// Read all Autofilter With Excel Object Values from an existing Autofilter
        /// </summary>
        /// <param name="myAutoFilter"></param>
        public int ReadFilterSettings(MSEXCEL.AutoFilter myAutoFilter)
        {
            // Both fields are reset before the null check, so a null filter leaves no range from
            // an earlier call behind.
            _filterRange = string.Empty;
            _autoFilterList = null;
            if (myAutoFilter == null) return -1;
            try
            {
                int AnzAktiv = 0; 
                // The false, false arguments give an address without $ signs, the form that
                // RangeCoordinates and ws.Range[...] parse again in ApplyFilterSettings.
                _filterRange = myAutoFilter.Range.get_Address(false, false, MSEXCEL.XlReferenceStyle.xlA1, false, Type.Missing);
                _autoFilterList = new List<AutoFilterInfo>(myAutoFilter.Filters.Count);
                // Excel's Filters collection is 1-based, so the loop runs from 1 up to and
                // including Count.
                for (int i = 1; i <= myAutoFilter.Filters.Count; i++)
                {
                    AutoFilterInfo myinfo =  new AutoFilterInfo();
                    // The column name is the header cell in the first row of the filter range at
                    // column i. Concatenating with string.Empty turns a null or empty cell into
                    // "".
                    myinfo.columnName = string.Empty +  ((myAutoFilter.Range.Cells[1, i] as MSEXCEL.Range).Value)?.ToString();
                    // Inactive filters are still added with On false, so every list position stays
                    // aligned with its Excel column. Only active ones are counted and get an
                    // operator and criteria.
                    myinfo.On = myAutoFilter.Filters[i].On;
                    if (myinfo.On == true)
                    {
                        AnzAktiv = AnzAktiv + 1;
                        myinfo.Operator = (int)myAutoFilter.Filters[i].Operator;
                        // Every operator except xlFilterValues keeps Criteria1 as a string
                        // converted by StringTools.NullStringToString.
                        if(myinfo.Operator != (int)MSEXCEL.XlAutoFilterOperator.xlFilterValues  ) myinfo.Criteria1 = StringTools.NullStringToString(myAutoFilter.Filters[i].Criteria1);
                        if (myinfo.Operator == (int)MSEXCEL.XlAutoFilterOperator.xlFilterValues)
                        {
                            // Alle Werte überlegen und in Liste schreiben 
                            try //Array via Variant 
                            {
                                // For a value-list filter, Criteria1 is read as a COM array. If
                                // the cast or the reading fails, the empty catch leaves
                                // Criteria1Array null, and the apply methods pick their call
                                // according to which arrays are null.
                                System.Array x = (System.Array)(myAutoFilter.Filters[i].Criteria1);
                                // The loop runs from the array's own lower bound to its upper
                                // bound, so both 0-based and 1-based COM arrays are read
                                // completely. The capacity passed below is only a size hint.
                                int anf = x.GetLowerBound(0);
                                int end = x.GetUpperBound(0);
                                myinfo.Criteria1Array = new List<object>(end);
                                for (int ic = anf; ic <= end; ic++)
                                {
                                    myinfo.Criteria1Array.Add(x.GetValue(ic));
                                }
                            }
                            catch { }
                            try //Array via Variant 
                            {
                                // Criteria2 is read the same way in its own try block, so a
                                // failure here does not discard the Criteria1 values already read.
                                System.Array y = (System.Array)(myAutoFilter.Filters[i].Criteria2);
                                int anf = y.GetLowerBound(0);
                                int end = y.GetUpperBound(0);
                                myinfo.Criteria2Array = new List<object>(end);
                                for (int ic = anf; ic <= end; ic++)
                                {
                                    myinfo.Criteria2Array.Add(y.GetValue(ic));
                                }
                            }
                            catch { }
                        }
                        // Criteria2 is kept as a string only for the two-condition operators xlAnd
                        // and xlOr.
                        if ((myinfo.Operator == (int)MSEXCEL.XlAutoFilterOperator.xlAnd) || (myinfo.Operator == (int)MSEXCEL.XlAutoFilterOperator.xlOr)) myinfo.Criteria2 = StringTools.NullStringToString(myAutoFilter.Filters[i].Criteria2);
                    }
                    _autoFilterList.Add(myinfo);
                }
                // Number of active filters, 0 when none is on. Null input or any exception returns
                // -1, and in that case the fields may hold a partly read state.
                return AnzAktiv;
            }
            catch (Exception) 
            {
                return -1; 
            }
        }



        /// <summary>
        /// Apply to an existing Excel-Worksheet
        /// </summary>
        /// <param name="ws">Microsoft.Office.Interop.Excel.Worksheet</param>
        /// <returns>Number of active AutoFilter's</returns>
        public int ApplyFilterSettings(MSEXCEL.Worksheet ws)
        {
            // Without a range from ReadFilterSettings or LoadAutoFilterSettings, the sheet is left
            // untouched.
            if (string.IsNullOrEmpty(_filterRange)) return 0;
            int AnzAktiv = 0;
            try
            {
                if (ws.AutoFilterMode == true)
                {
                    // Compares the sheet's current filter range with the stored one by top row,
                    // left column and right column only. A range that differs only in its bottom
                    // row is therefore reused.
                    RangeCoordinates xcord = new RangeCoordinates(ws.AutoFilter.Range.get_Address(false, false, MSEXCEL.XlReferenceStyle.xlA1, false, Type.Missing));
                    RangeCoordinates rcord = new RangeCoordinates(_filterRange);

                    if (  (xcord.TopRow == rcord.TopRow) && (xcord.LeftCol == rcord.LeftCol) && (xcord.RightCol == rcord.RightCol)) // Sind alle Controls in einem AutofilterGebiet
                    {
                        // The range matches, so the existing filter is kept and only its current
                        // criteria are cleared.
                        ws.AutoFilter.ShowAllData(); //den Bereich in Ordnung Bringen
                    }
                    else
                    {
                        // A filter on a different area is switched off entirely so that it can be
                        // rebuilt on the stored range below.
                        ws.AutoFilterMode = false;
                    }
                }

                if (ws.AutoFilterMode == false)
                {
                    // Applying a throwaway criterion "x" to field 1 creates the filter on the
                    // stored range, and ShowAllData then removes that criterion. This leaves
                    // filter arrows with no active criteria.
                    ws.Range[_filterRange].AutoFilter(1, "x", MSEXCEL.XlAutoFilterOperator.xlAnd, Type.Missing, Type.Missing); //Bereich Definieren
                    ws.AutoFilter.ShowAllData(); // den Bereich in Ordnung Bringen
                }

                // i is the 0-based list position; the Excel field passed below is i + 1.
                for (int i = 0; i < _autoFilterList.Count; i++)
                {
                    if (_autoFilterList[i].On == true)
                    {
                        AnzAktiv = AnzAktiv + 1;
                        // Filters that are on count as active even when no branch matches. The
                        // three no-fill, automatic-font-colour and no-icon operators, as well as
                        // any operator value not listed here, are counted but not reapplied.
                        switch (_autoFilterList[i].Operator)
                        {
                            case (int)MSEXCEL.XlAutoFilterOperator.xlFilterNoFill: break;
                            case (int)MSEXCEL.XlAutoFilterOperator.xlFilterAutomaticFontColor: break;
                            case (int)MSEXCEL.XlAutoFilterOperator.xlFilterNoIcon: break;
                            
                            // Operator 0 is applied as a single Criteria1 string with xlAnd.
                            case 0: //Criteria1 as string
                                ws.Range[_filterRange].AutoFilter(i + 1, _autoFilterList[i].Criteria1, MSEXCEL.XlAutoFilterOperator.xlAnd); break;
                            case (int)MSEXCEL.XlAutoFilterOperator.xlAnd: // Criteria1 and Criteria2 as string
                            case (int)MSEXCEL.XlAutoFilterOperator.xlOr: ws.Range[_filterRange].AutoFilter(i + 1, _autoFilterList[i].Criteria1, (MSEXCEL.XlAutoFilterOperator)_autoFilterList[i].Operator, _autoFilterList[i].Criteria2); break;
                            // Picks the call by which arrays exist. With only Criteria2Array, null
                            // goes in as Criteria1. With neither array, nothing is applied, but
                            // the filter is still counted.
                            case (int)MSEXCEL.XlAutoFilterOperator.xlFilterValues:  //Criteria1 and Criteria2 as Array
                                if ((_autoFilterList[i].Criteria1Array != null) && (_autoFilterList[i].Criteria2Array == null))
                                {
                                    ws.Range[_filterRange].AutoFilter(i + 1, _autoFilterList[i].Criteria1Array.ToArray(), (MSEXCEL.XlAutoFilterOperator)_autoFilterList[i].Operator);
                                }
                                if ((_autoFilterList[i].Criteria1Array == null) && (_autoFilterList[i].Criteria2Array != null))
                                {
                                    ws.Range[_filterRange].AutoFilter(i + 1, null, (MSEXCEL.XlAutoFilterOperator)_autoFilterList[i].Operator, _autoFilterList[i].Criteria2Array.ToArray());
                                }
                                if ((_autoFilterList[i].Criteria1Array != null) && (_autoFilterList[i].Criteria2Array != null))
                                {
                                    ws.Range[_filterRange].AutoFilter(i + 1, _autoFilterList[i].Criteria1Array.ToArray(), (MSEXCEL.XlAutoFilterOperator)_autoFilterList[i].Operator, _autoFilterList[i].Criteria2Array.ToArray());
                                }
                                break;
                            case (int)MSEXCEL.XlAutoFilterOperator.xlFilterDynamic:
                                // For a dynamic filter, Criteria1 holds the
                                // XlDynamicFilterCriteria value as a number string.
                                // DVConvert.ToInt turns it back into the enum.
                                ws.Range[_filterRange].AutoFilter(i + 1, (MSEXCEL.XlDynamicFilterCriteria)DVConvert.ToInt(_autoFilterList[i].Criteria1), (MSEXCEL.XlAutoFilterOperator)_autoFilterList[i].Operator);
                                break;
                        }

                        
                    }
                }
                // Returns the number of entries with On true. After an exception it returns -1,
                // and any filters already applied stay on the sheet.
                return AnzAktiv;
            }
            catch (Exception )
            {
                return -1;
            }

        }



        /// <summary>
        /// Save all Filter in XML-File
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>False, wenn Fehler aufgetreten sind</returns>
        public bool SaveAutoFilterSettings(string fileName)
        {
            // Needs state from a prior ReadFilterSettings or LoadAutoFilterSettings call.
            if ((_autoFilterList == null) || (string.IsNullOrEmpty(_filterRange))) return false;

            XDocument xFilter = new XDocument();
            xFilter.Declaration = new XDeclaration("1.0", "utf-8", "yes");

            XElement xElementFilterAll = new XElement("AutoFilterSettings");
            // The file layout is AutoFilterSettings, then FilterRange and Filters, then one Filter
            // element per column. Each Filter holds Operator, Criteria1 or the array elements, and
            // Criteria2. LoadAutoFilterSettings reads Version but does not compare it.
            xElementFilterAll.SetAttributeValue("Version", "1.0");

            //Filterbereich Storen
            XElement xElementFilterRange = new XElement("FilterRange", _filterRange);
            xElementFilterAll.Add(xElementFilterRange);

            XElement xElementFiltersList = new XElement("Filters");
            for (int i = 0; i < _autoFilterList.Count; i++)
            {
                XElement xElementFilter = new XElement("Filter");
                // Nr is informational only; LoadAutoFilterSettings ignores it and rebuilds
                // positions from element order. columnName is not written at all, so the file
                // keeps columns by position only.
                xElementFilter.SetAttributeValue("Nr", i + 1); //Beginnt bei 1
                // The bool is written as "true" or "false", which the (bool) conversion in
                // LoadAutoFilterSettings reads back.
                xElementFilter.SetAttributeValue("On", _autoFilterList[i].On);
                if (_autoFilterList[i].On == true)
                {
                    XElement xElementOperator = new XElement("Operator", _autoFilterList[i].Operator);
                    xElementFilter.Add(xElementOperator);

                    if (_autoFilterList[i].Operator != (int)MSEXCEL.XlAutoFilterOperator.xlFilterValues ) //No Array Data
                    {
                        XElement xElementCriteria1 = new XElement("Criteria1", _autoFilterList[i].Criteria1);
                        xElementFilter.Add(xElementCriteria1);
                    }
                    else
                    {
                        if (_autoFilterList[i].Criteria1Array != null) //Array Data
                        {
                            XElement xElementCriteria1Array = new XElement("Criteria1Array");
                            for (int j = 0; j < _autoFilterList[i].Criteria1Array.Count; j++)
                            {
                                // Each array item becomes the text content of a Value element. On
                                // load every item comes back as a string, so the original item
                                // types are not kept.
                                XElement xElementCriteria1Value = new XElement("Value", _autoFilterList[i].Criteria1Array[j]);
                                xElementCriteria1Array.Add(xElementCriteria1Value);
                            }
                            xElementFilter.Add(xElementCriteria1Array);
                        }
                        if (_autoFilterList[i].Criteria2Array != null) //Array Data
                        {
                            XElement xElementCriteria2Array = new XElement("Criteria2Array");
                            for (int j = 0; j < _autoFilterList[i].Criteria2Array.Count; j++)
                            {
                                XElement xElementCriteria2Value = new XElement("Value", _autoFilterList[i].Criteria2Array[j]);
                                xElementCriteria2Array.Add(xElementCriteria2Value);
                            }
                            xElementFilter.Add(xElementCriteria2Array);
                        }
                    }

                    if ((_autoFilterList[i].Operator == (int)MSEXCEL.XlAutoFilterOperator.xlAnd) || (_autoFilterList[i].Operator == (int)MSEXCEL.XlAutoFilterOperator.xlOr))
                    {
                        XElement xElementCriteria2 = new XElement("Criteria2", _autoFilterList[i].Criteria2);
                        xElementFilter.Add(xElementCriteria2);
                    }
                }
                xElementFiltersList.Add(xElementFilter);
            }
            xElementFilterAll.Add(xElementFiltersList);
            xFilter.Add(xElementFilterAll);

            // An existing file is deleted first. If deleting fails, false is returned and nothing
            // is written. An error while saving is not caught and reaches the caller as an
            // exception.
            if (DVFile.FileExists(fileName))
            {
                if (DVFile.DeleteFile(fileName) == false)
                {
                    return false;
                }
            }
            xFilter.Save(fileName);
            return true;
        }



        /// <summary>
        /// Load Autofilter from xml file
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool LoadAutoFilterSettings(string filename)
        {
            // The range is reset and a fresh list is created before reading. If loading fails
            // partway, the entries parsed so far remain and false is returned.
            _filterRange = string.Empty; 
            _autoFilterList = new List<AutoFilterInfo>(20);
            try
            {
                // FileShare.ReadWrite lets the file be opened even while another process holds it
                // open for writing.
                using (System.IO.FileStream fileStream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    XDocument xFilter = XDocument.Load(fileStream);
                    // A missing AutoFilterSettings element or Version attribute throws here, so
                    // the method returns false. The value itself is not used.
                    string x1 = xFilter.Element("AutoFilterSettings").Attribute("Version").Value;
                    _filterRange = xFilter.Element("AutoFilterSettings").Element("FilterRange").Value;

                    // Every child of Filters is taken in document order, and that order alone
                    // decides which Excel column each entry belongs to.
                    var result = from data in xFilter.Element("AutoFilterSettings").Element("Filters").Elements() select data;
                    foreach (var data in result)
                    {
                        AutoFilterInfo myInfo = new AutoFilterInfo();
                        // The explicit bool conversion throws when the On attribute is missing or
                        // is not a valid boolean, and the method then returns false.
                        myInfo.On = (bool)data.Attribute("On");
                        if (myInfo.On == true)
                        {
                            myInfo.Operator = (int)data.Element("Operator");
                            if (myInfo.Operator != (int)MSEXCEL.XlAutoFilterOperator.xlFilterValues)
                            {
                                // For non-value operators the Criteria1 element is required; if it
                                // is absent, .Value on null throws and the load fails.
                                myInfo.Criteria1 = data.Element("Criteria1").Value;
                            }
                            if (myInfo.Operator == (int)MSEXCEL.XlAutoFilterOperator.xlFilterValues)
                            {
                                if (data.Element("Criteria1Array") != null)
                                {
                                    myInfo.Criteria1Array = new List<object>(10);
                                    var result2 = from d in data.Element("Criteria1Array").Elements() select d;
                                    foreach (var d in result2)
                                    {
                                        // Items are stored as strings, whatever their type was
                                        // when they were saved.
                                        myInfo.Criteria1Array.Add(d.Value);
                                    }
                                }
                                if (data.Element("Criteria2Array") != null)
                                {
                                    myInfo.Criteria2Array = new List<object>(10);
                                    var result2 = from d in data.Element("Criteria2Array").Elements() select d;
                                    foreach (var d in result2)
                                    {
                                        myInfo.Criteria2Array.Add(d.Value);
                                    }
                                }
                            }

                            if ((myInfo.Operator == (int)MSEXCEL.XlAutoFilterOperator.xlAnd) || (myInfo.Operator == (int)MSEXCEL.XlAutoFilterOperator.xlOr))
                            {
                                // Like Criteria1, Criteria2 must be present for xlAnd and xlOr, or
                                // the load fails.
                                myInfo.Criteria2 = data.Element("Criteria2").Value;
                            }
                        }
                        _autoFilterList.Add(myInfo);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Apply Filter to a ListObject
        /// </summary>
        /// <param name="myListObject"></param>
        /// <param name="filterInfos"></param>
        /// <param name="clearFirst"></param>
        /// <returns>Number of active filters</returns>
        public int ApplyAutoFilterEx(MSEXCEL.ListObject myListObject, List<AutoFilterInfo> filterInfos, bool clearFirst)
        {
            // With clearFirst, a table that has no filter gets one switched on, and an existing
            // filter has its criteria cleared. Only in this branch does a null or empty list
            // return 0 early.
            if (clearFirst)
            {
                if (myListObject.AutoFilter == null)
                {
                    myListObject.Range.AutoFilter(Type.Missing, Type.Missing, MSEXCEL.XlAutoFilterOperator.xlAnd);
                }
                else
                {
                    myListObject.AutoFilter.ShowAllData();
                }
                // Without clearFirst, a null list is not caught here: filterInfos.Count throws
                // inside the try below, the error is shown to the user, and 0 is returned.
                if (filterInfos == null) return 0;
                if (filterInfos.Count == 0) return 0;
            }
            int ApplyErrors = 0;
            int ApplyOK = 0;
            // The application is put into the mode set by SetSpeedMode for the loop. The finally
            // block restores it even when an exception escapes the loop.
            ApplicationControl appControl = new ApplicationControl(myListObject.Application);
            appControl.SetSpeedMode(true, true, true);
            try
            {
                for (int i = 0; i < filterInfos.Count; i++)
                {
                    // The first entry that returns -1 stops the loop. Later entries are not tried,
                    // and earlier ones stay applied.
                    if (ApplyAutoFilter2(myListObject, filterInfos[i]) == -1)
                    {
                        ApplyErrors = ApplyErrors + 1;
                        break;  
                    }
                    ApplyOK = ApplyOK + 1;
                }
            }
            catch (Exception ex)
            {
                // ApplyAutoFilter2 catches its own exceptions, so this handler only sees errors
                // from the loop itself. It shows them and then falls through to the return below.
                WinTools.DisplayErrorMsg(ex);
            }
            finally
            {
                appControl.RestoreOldMode();
            }
            if (ApplyErrors > 0)
            {
                return -1;
            }
            else
            {
                // Counts every entry that did not fail, including those with On false. For
                // example, three entries with one switched off return 3.
                return ApplyOK;
            }
        }


        /// <summary>
        /// Apply AutoFilter to a ListObject
        /// </summary>
        /// <param name="myListObject"></param>
        /// <param name="filterInfo"></param>
        /// <returns>0 or 1 when filter is set</returns>
        public int ApplyAutoFilter2(MSEXCEL.ListObject myListObject, AutoFilterInfo filterInfo)
        {
            int ColIndex;
            int Retval;
            try
            {
                // Looks up the table column by its header name; an unknown name throws, which
                // gives -1. The index is 1-based within the table and serves as the AutoFilter
                // field number.
                ColIndex = myListObject.ListColumns[filterInfo.columnName].Index;
                if (filterInfo.On == true)
                {
                    switch (filterInfo.Operator)
                    {
                        case 0: //Criteria1 as string
                            // Uses the table's existing AutoFilter. If the table has no filter,
                            // this throws and the method returns -1, so callers need an active
                            // filter, for example from ApplyAutoFilterEx with clearFirst.
                            myListObject.AutoFilter.Range.AutoFilter(ColIndex, filterInfo.Criteria1, MSEXCEL.XlAutoFilterOperator.xlAnd);
                            break;
                        case (int)MSEXCEL.XlAutoFilterOperator.xlAnd: // Criteria1 and Criteria2 as string
                        case (int)MSEXCEL.XlAutoFilterOperator.xlOr:
                            myListObject.AutoFilter.Range.AutoFilter(ColIndex, filterInfo.Criteria1, (MSEXCEL.XlAutoFilterOperator)filterInfo.Operator, filterInfo.Criteria2);
                            break;
                        case (int)MSEXCEL.XlAutoFilterOperator.xlFilterValues:  //Criteria1 and Criteria2 as Array
                            // Same three-way choice as in ApplyFilterSettings. If neither array is
                            // present, nothing is applied, yet the method still returns 1.
                            if ((filterInfo.Criteria1Array != null) && (filterInfo.Criteria2Array == null))
                            {
                                myListObject.AutoFilter.Range.AutoFilter(ColIndex, filterInfo.Criteria1Array.ToArray(), MSEXCEL.XlAutoFilterOperator.xlFilterValues);
                            }
                            if ((filterInfo.Criteria1Array == null) && (filterInfo.Criteria2Array != null))
                            {
                                // If only Criteria2Array exists, its values are passed as
                                // Criteria2, as ApplyFilterSettings also does.
                                myListObject.AutoFilter.Range.AutoFilter(ColIndex, Type.Missing, MSEXCEL.XlAutoFilterOperator.xlFilterValues, filterInfo.Criteria2Array.ToArray());
                            }
                            if ((filterInfo.Criteria1Array != null) && (filterInfo.Criteria2Array != null))
                            {
                                myListObject.AutoFilter.Range.AutoFilter(ColIndex, filterInfo.Criteria1Array.ToArray(), MSEXCEL.XlAutoFilterOperator.xlFilterValues, filterInfo.Criteria2Array.ToArray());
                            }
                            break;
                        case (int)MSEXCEL.XlAutoFilterOperator.xlFilterDynamic:
                            // Criteria1 is converted back from its number string into an
                            // XlDynamicFilterCriteria value.
                            myListObject.AutoFilter.Range.AutoFilter(ColIndex, (MSEXCEL.XlDynamicFilterCriteria)DVConvert.ToInt(filterInfo.Criteria1), MSEXCEL.XlAutoFilterOperator.xlFilterDynamic);
                            break;
                        // These operators are not reapplied, yet they still fall through to a
                        // return value of 1.
                        case (int)MSEXCEL.XlAutoFilterOperator.xlFilterNoFill: break;
                        case (int)MSEXCEL.XlAutoFilterOperator.xlFilterAutomaticFontColor: break;
                        case (int)MSEXCEL.XlAutoFilterOperator.xlFilterNoIcon: break;
                    }

                    Retval = 1;
                }
                else
                {
                    // A filter with On false clears any criteria on that column, because no
                    // criteria are passed.
                    myListObject.AutoFilter.Range.AutoFilter(ColIndex, Type.Missing, MSEXCEL.XlAutoFilterOperator.xlAnd, Type.Missing, Type.Missing);
                    Retval = 0;
                }
            }
            catch (Exception e)
            {
                // Every exception is swallowed, and the caller only sees -1.
                string x = e.Message;
                Retval = -1;
            }
            return Retval; 
        }
    }
}
