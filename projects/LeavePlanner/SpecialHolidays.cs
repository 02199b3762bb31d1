/*
 * Builds the list of holidays that fall within a one-year window starting at a given date, records
 * whether the calendar sheet marks each one, and answers per-region questions about holidays. The
 * SpecialHolidays constructor computes each date for the start date's year and moves any date that
 * lies before the start into the next year. Each date is stored as a SpecialHolidayItem whose Name
 * is a Settings property name and whose LocalName is the display text. FillFromCalendar must run
 * after construction to set each Status from the sheet's holiday row, and GetStatus then looks
 * items up by the Settings name. The static IsFeiertagForThisCountry and GetFeiertagsName_Dez26
 * work on region codes alone and touch no instance state.
 */
using EvviMex;
using LeavePlanner;
using LeavePlanner.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LeavePlanner
{
    //my special Holiday item
    public class SpecialHolidayItem
    {
        /// <summary>
        /// Day of the holiday inside the window; FillFromCalendar maps it to a sheet column.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Key that GetStatus matches against. The constructor fills it with a Settings property
        /// name via nameof, so it keeps the identifier text of that setting.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Display text; it falls back to Name when none is given.
        /// </summary>
        public string LocalName { get; set; }

        /// <summary>
        /// True when the calendar's holiday row has text in this date's column, as set by
        /// FillFromCalendar; until then it keeps the constructor argument, false by default.
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// An empty or null localName makes LocalName a copy of name, so LocalName is never empty
        /// when name is not.
        /// </summary>
        public SpecialHolidayItem(DateTime date, string name, string localName = "", bool status = false)
        {
            Date = date;
            Name = name;
            if (string.IsNullOrEmpty(localName))
            {
                LocalName = name;
            }
            else
            {
                LocalName = localName;
            }
            Status = status;
        }
    }

    /// <summary>
    /// The list is filled only in the constructor, so a different window needs a new instance.
    /// </summary>
    public class SpecialHolidays
    {
        /// <summary>
        /// Only IsFeiertagForThisCountry takes these values; the constructor builds its list
        /// without them.
        /// </summary>
        public enum eHolidayName
        {
            Berchtoldstag = 1,
            Himmelfahrt = 2,
            Frohnleichnam = 3,
            MariaHimmelfahrt = 4,
            MariaEmpfängnis = 5,
            Allerheiligen = 6,
            TagDerArbeit = 7,
            Heilige3Könige = 8,
            Ostern = 9,
            Pfingsten = 10
        }

        /// <summary>
        /// Holds between 9 and 19 items. Nine fixed-date entries are always added, and the other
        /// ten depend on the window's end or on the region.
        /// </summary>
        private List<SpecialHolidayItem> myList = new List<SpecialHolidayItem>(20);

        /// <summary>
        /// The holidays of the window in the order they were added (read by the holiday dialog).
        /// </summary>
        public IReadOnlyList<SpecialHolidayItem> Items
        {
            // The list itself is handed out, so later Status changes by FillFromCalendar show
            // through. The order is insertion order, not date order, so a next-year 1 January can
            // come before this year's Easter.
            get { return myList; }
        }

        /// <summary>
        /// The region code only affects 1 May and All Saints below. When it is empty or null, the
        /// code of the current region is used.
        /// </summary>
        public SpecialHolidays(DateTime startDate, string twoLetterISORegionName = "")
        {
            if (string.IsNullOrEmpty(twoLetterISORegionName))
            {
                twoLetterISORegionName = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            }

            //Jahr des Datums
            int foundYear = startDate.Year;

            // Every holiday follows the same rule: take its date in foundYear and, if that lies
            // before startDate, take the same holiday in foundYear + 1. Moveable feasts can then
            // land after endDate and are checked against it. The fixed calendar days here (1 and 2
            // January, 15 August, 8, 24, 25, 26 and 31 December) always land inside the window, so
            // they are added without that check.
            DateTime result;
            SpecialHolidayItem item;

            // Last day of the window, inclusive: one year after startDate, minus a day.
            DateTime endDate = startDate.AddYears(1).AddDays(-1);

            // Example: a startDate in mid-March gives 1 January of the next year, which is still
            // before endDate in mid-March of that year.
            result = new DateTime(foundYear, 1, 1);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, 1, 1);
            }

            item = new SpecialHolidayItem(result, nameof(Settings.Default.chk1Januar), Resources.frmHoliday_chk1Januar);
            myList.Add(item);

            result = new DateTime(foundYear, 1, 2);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, 1, 2);
            }

            item = new SpecialHolidayItem(result, nameof(Settings.Default.chk2Januar), Resources.frmHoliday_chk2Januar);
            myList.Add(item);


            // Good Friday is two days before the date from DateTools.OsterSonntag. Example: for a
            // window starting the day after this year's date, next year's date replaces it and is
            // dropped if it falls later in the calendar than this year's.
            result = DateTools.OsterSonntag(foundYear).AddDays(-2);
            if (result < startDate)
            {
                result = DateTools.OsterSonntag(foundYear + 1).AddDays(-2);
            }
            if (result <= endDate)
            {
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkKarfreitag), Resources.frmHoliday_chkKarfreitag);
                myList.Add(item);
            }
                
            
            // Each day of a feast is shifted and checked on its own. A startDate on Easter Monday
            // therefore keeps this year's Monday but replaces the Sunday with next year's.
            result = DateTools.OsterSonntag(foundYear);
            if (result < startDate)
            {
                result = DateTools.OsterSonntag(foundYear + 1);
            }
            if (result <= endDate)
            {
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkOstersonntag), Resources.frmHoliday_chkOstersonntag);
                myList.Add(item);
            }

            result = DateTools.OsterSonntag(foundYear).AddDays(1);
            if (result < startDate)
            {
                result = DateTools.OsterSonntag(foundYear + 1).AddDays(1);
            }
            if (result <= endDate)
            {
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkOstermontag), Resources.frmHoliday_chkOstermontag);
                myList.Add(item);
            }

            // DateTools.GetTagDerArbeit returns new DateTime(1, 1, 1), which is DateTime.MinValue,
            // for a region without this day, and then no entry is made. A passed date is moved by
            // keeping its month and day in foundYear + 1 rather than asking DateTools again, and
            // it is added without an endDate check.
            result = DateTools.GetTagDerArbeit(foundYear, twoLetterISORegionName);
            if (result != new DateTime(1,1,1))
            {
                if (result < startDate)
                {
                    result = new DateTime(foundYear + 1, result.Month, result.Day);
                }
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chk1Mai), Resources.frmHoliday_chk1Mai);
                myList.Add(item);
            }
                
            
            
            // The date comes from DateTools.Auffahrt for each year tried and is stored under the
            // chkAuffahrt setting.
            result = DateTools.Auffahrt(foundYear);
            if (result < startDate)
            {
                result = DateTools.Auffahrt(foundYear + 1);
            }
            if (result <= endDate)
            {
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkAuffahrt), Resources.frmHoliday_chkAuffahrt);
                myList.Add(item);
            }

            // Three Pentecost entries derive from DateTools.PfingstSonntag: the day before, the
            // day itself and the day after, each shifted and range-checked separately.
            result = DateTools.PfingstSonntag(foundYear).AddDays(-1);
            if (result < startDate)
            {
                result = DateTools.PfingstSonntag(foundYear + 1).AddDays(-1);
            }
            if (result <= endDate)
            {
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkPfingstsamstag), Resources.frmHoliday_chkPfingstsamstag);
                myList.Add(item);
            }


            result = DateTools.PfingstSonntag(foundYear);
            if (result < startDate)
            {
                result = DateTools.PfingstSonntag(foundYear + 1);
            }
            if (result <= endDate)
            {
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkPfingstsonntag), Resources.frmHoliday_chkPfingstsonntag);
                myList.Add(item);
            }

            result = DateTools.PfingstSonntag(foundYear).AddDays(1);
            if (result < startDate)
            {
                result = DateTools.PfingstSonntag(foundYear + 1).AddDays(1);
            }
            if (result <= endDate)
            {
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkPfingstmontag), Resources.frmHoliday_chkPfingstmontag);
                myList.Add(item);
            }

            // Like the other moveable dates, this one is only added when it is not after
            // endDate.
            result = DateTools.Frohnleichnam(foundYear);
            // The setting name is spelled chkFronleichnam while the enum member and the DateTools
            // method use Frohnleichnam, so GetStatus must be given the Settings spelling.
            if (result < startDate)
            {
                result = DateTools.Frohnleichnam(foundYear + 1);
            }
            if (result <= endDate)
            {
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkFronleichnam), Resources.frmHoliday_chkFronleichnam);
                myList.Add(item);
            }

            // No region code is passed here. The returned local name becomes LocalName and falls
            // back to the Settings name when it is empty. Like the fixed dates, a passed date is
            // moved by month and day and added without an endDate check.
            result = DateTools.GetNationalfeiertagDate(foundYear, out string TextInEnglish, out string TextLocalName);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, result.Month, result.Day);
            }
            item = new SpecialHolidayItem(result, nameof(Settings.Default.chkNationalfeiertag), TextLocalName);
            myList.Add(item);


            // 15 August, 8 December and the December days are added for every region; the region
            // filter for these lies in IsFeiertagForThisCountry, which this constructor does not
            // call.
            result = new DateTime(foundYear, 8, 15);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, 8, 15);
            }
            item = new SpecialHolidayItem(result, nameof(Settings.Default.chkMariaHimmelfahrt), Resources.frmHoliday_chkMariaHimmelfahrt);
            myList.Add(item);

            // The same MinValue test as for 1 May decides whether the region has this day; the
            // display text comes from the resource string.
            result = DateTools.GetAllerheiligenDate(foundYear, twoLetterISORegionName, out string localName);
            if (result != new DateTime(1, 1, 1))
            {
                if (result < startDate)
                {
                    result = new DateTime(foundYear + 1, result.Month, result.Day);
                }
                item = new SpecialHolidayItem(result, nameof(Settings.Default.chkAllerheiligen), Resources.frmHoliday_chkAllerheiligen);
                myList.Add(item);
            }

            result = new DateTime(foundYear, 12, 8);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, 12, 8);
            }
            item = new SpecialHolidayItem(result, nameof(Settings.Default.chkMariaEmpfängnis), Resources.frmHoliday_chkMariaEmpfängnis);
            myList.Add(item);

            result = new DateTime(foundYear, 12, 24);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, 12, 24);
            }
            item = new SpecialHolidayItem(result, nameof(Settings.Default.chk24Dezember), Resources.frmHoliday_chk24Dezember);
            myList.Add(item);

            result = new DateTime(foundYear, 12, 25);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, 12, 25);
            }
            item = new SpecialHolidayItem(result, nameof(Settings.Default.chk25Dezember), Resources.frmHoliday_chk25Dezember);
            myList.Add(item);

            result = new DateTime(foundYear, 12, 26);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, 12, 26);
            }
            item = new SpecialHolidayItem(result, nameof(Settings.Default.chk26Dezember), Resources.frmHoliday_chk26Dezember);
            myList.Add(item);

            result = new DateTime(foundYear, 12, 31);
            if (result < startDate)
            {
                result = new DateTime(foundYear + 1, 12, 31);
            }
            item = new SpecialHolidayItem(result, nameof(Settings.Default.chk31Dezember), Resources.frmHoliday_chk31Dezember);
            myList.Add(item);
        }

        /// <summary>
        /// Each date is turned into a column by GetColNrByDate and read from the holiday row, so
        /// the constructor's dates must lie within the calendar that mainHelper shows. The cell
        /// value passes through StringTools.NullStringToString, and Status is true unless the
        /// result is empty, whatever the text says.
        /// </summary>
        public void FillFromCalendar(MainHelper mainHelper)
        {
            int holidayRow = mainHelper.GetHolidayRow();

            for (int i = 0; i < myList.Count; i++)
            {
                int colNr = mainHelper.GetColNrByDate(myList[i].Date);

                string text = StringTools.NullStringToString(mainHelper.EWSKalender.GetRange(holidayRow, colNr).Value);

                myList[i].Status = (text != string.Empty);
            }
        }

        /// <summary>
        /// Feiertag must be the Settings property name, such as
        /// nameof(Settings.Default.chkKarfreitag), not the display text. A holiday the constructor
        /// left out, because it fell outside the window or the region lacks it, returns false, just
        /// like an unmarked one.
        /// </summary>
        public bool GetStatus(string Feiertag)
        {
            SpecialHolidayItem myEntry = myList.FirstOrDefault(x => x.Name == Feiertag);
            if (myEntry == null)
            {
                return false;
            }

            return myEntry.Status;
        }

        /// <summary>
        /// prüft ob das Feiertags eintrag in diesem Kalenderjahr/land für den globalen Feiertag Kaltender geeignet ist
        /// </summary>
        public static bool IsFeiertagForThisCountry(string twoLetterISORegionName, eHolidayName feiertag)
        {
            // A region code not listed in a switch leaves IsAvailable false. The comparison is
            // case-sensitive, so only upper-case codes such as those from
            // RegionInfo.TwoLetterISORegionName match.
            bool IsAvailable = false;

            switch (feiertag)
            {
                // True for CH, LI and FR; the other listed regions set false explicitly, which
                // equals the default.
                case eHolidayName.Berchtoldstag:   // (01.Jan)
                    switch (twoLetterISORegionName)
                    {
                        case "CH":
                            IsAvailable = true;
                            break;
                        case "LI":
                            IsAvailable = true;
                            break;
                        case "DE":
                            IsAvailable = false;
                            break;
                        case "AT":
                            IsAvailable = false;
                            break;
                        case "US":
                            IsAvailable = false;
                            break;
                        case "CA":
                            IsAvailable = false;
                            break;
                        case "AU":
                            IsAvailable = false;
                            break;
                        case "NZ":
                            IsAvailable = false;
                            break;
                        case "IE":
                            IsAvailable = false;
                            break;
                        case "GB":
                            IsAvailable = false;
                            break;
                        case "IT":
                            IsAvailable = false;
                            break;
                        case "FR":
                            IsAvailable = true;
                            break;
                    }
                    break;
                // True for CH, LI, DE, AT, CA and IT.
                case eHolidayName.Heilige3Könige:  // (06.Jan)
                    switch (twoLetterISORegionName)
                    {
                        case "CH":
                            IsAvailable = true;
                            break;
                        case "LI":
                            IsAvailable = true;
                            break;
                        case "DE":
                            IsAvailable = true;
                            break;
                        case "AT":
                            IsAvailable = true;
                            break;
                        case "US":
                            IsAvailable = false;
                            break;
                        case "CA":
                            IsAvailable = true;
                            break;
                        case "AU":
                            IsAvailable = false;
                            break;
                        case "NZ":
                            IsAvailable = false;
                            break;
                        case "IE":
                            IsAvailable = false;
                            break;
                        case "GB":
                            IsAvailable = false;
                            break;
                        case "IT":
                            IsAvailable = true;
                            break;
                        case "FR":
                            IsAvailable = false;
                            break;
                    }
                    break;
                // True only for CH, LI, DE and AT among the listed codes.
                case eHolidayName.Frohnleichnam:   //feiertag - Ostersonntag + 60
                    switch (twoLetterISORegionName)
                    {
                        case "CH":
                            IsAvailable = true;
                            break;
                        case "LI":
                            IsAvailable = true;
                            break;
                        case "DE":
                            IsAvailable = true;
                            break;
                        case "AT":
                            IsAvailable = true;
                            break;
                        case "US":
                            IsAvailable = false;
                            break;
                        case "CA":
                            IsAvailable = false;
                            break;
                        case "AU":
                            IsAvailable = false;
                            break;
                        case "NZ":
                            IsAvailable = false;
                            break;
                        case "IE":
                            IsAvailable = false;
                            break;
                        case "GB":
                            IsAvailable = false;
                            break;
                        case "IT":
                            IsAvailable = false;
                            break;
                        case "FR":
                            IsAvailable = false;
                            break;
                    }
                    break;
                // Every listed region except US gets true.
                case eHolidayName.Ostern:      //feiertag - Ostersonntag 
                    switch (twoLetterISORegionName)
                    {
                        case "CH":
                            IsAvailable = true;
                            break;
                        case "LI":
                            IsAvailable = true;
                            break;
                        case "DE":
                            IsAvailable = true;
                            break;
                        case "AT":
                            IsAvailable = true;
                            break;
                        case "US":
                            IsAvailable = false;
                            break;
                        case "CA":
                            IsAvailable = true;
                            break;
                        case "AU":
                            IsAvailable = true;
                            break;
                        case "NZ":
                            IsAvailable = true;
                            break;
                        case "IE":
                            IsAvailable = true;
                            break;
                        case "GB":
                            IsAvailable = true;
                            break;
                        case "IT":
                            IsAvailable = true;
                            break;
                        case "FR":
                            IsAvailable = true;
                            break;
                    }
                    break;
                // True for CH, LI, DE, AT, CA, IE, GB and FR; false for US, AU, NZ and IT.
                case eHolidayName.Pfingsten:   //feiertag - Ostersonntag + 49
                    switch (twoLetterISORegionName)
                    {
                        case "CH":
                            IsAvailable = true;
                            break;
                        case "LI":
                            IsAvailable = true;
                            break;
                        case "DE":
                            IsAvailable = true;
                            break;
                        case "AT":
                            IsAvailable = true;
                            break;
                        case "US":
                            IsAvailable = false;
                            break;
                        case "CA":
                            IsAvailable = true;
                            break;
                        case "AU":
                            IsAvailable = false;
                            break;
                        case "NZ":
                            IsAvailable = false;
                            break;
                        case "IE":
                            IsAvailable = true;
                            break;
                        case "GB":
                            IsAvailable = true;
                            break;
                        case "IT":
                            IsAvailable = false;
                            break;
                        case "FR":
                            IsAvailable = true;
                            break;
                    }
                    break;
                // No table here: availability is what DateTools.GetTagDerArbeit reports for this
                // region in the fixed year passed, with a MinValue result meaning not available,
                // the same test the constructor uses.
                case eHolidayName.TagDerArbeit: //01.May
                    IsAvailable = (DateTools.GetTagDerArbeit(2021, twoLetterISORegionName) != new DateTime(1, 1, 1));
                    break;
                // True for CH, LI, DE, AT, IT and FR.
                case eHolidayName.MariaHimmelfahrt: //15.08.
                    switch (twoLetterISORegionName)
                    {
                        case "CH":
                            IsAvailable = true;
                            break;
                        case "LI":
                            IsAvailable = true;
                            break;
                        case "DE":
                            IsAvailable = true;
                            break;
                        case "AT":
                            IsAvailable = true;
                            break;
                        case "US":
                            IsAvailable = false;
                            break;
                        case "CA":
                            IsAvailable = false;
                            break;
                        case "AU":
                            IsAvailable = false;
                            break;
                        case "NZ":
                            IsAvailable = false;
                            break;
                        case "IE":
                            IsAvailable = false;
                            break;
                        case "GB":
                            IsAvailable = false;
                            break;
                        case "IT":
                            IsAvailable = true;
                            break;
                        case "FR":
                            IsAvailable = true;
                            break;
                    }
                    break;
                // True for CH, LI, AT and IT; DE is false here.
                case eHolidayName.MariaEmpfängnis: //08.12.
                    switch (twoLetterISORegionName)
                    {
                        case "CH":
                            IsAvailable = true;
                            break;
                        case "LI":
                            IsAvailable = true;
                            break;
                        case "DE":
                            IsAvailable = false;
                            break;
                        case "AT":
                            IsAvailable = true;
                            break;
                        case "US":
                            IsAvailable = false;
                            break;
                        case "CA":
                            IsAvailable = false;
                            break;
                        case "AU":
                            IsAvailable = false;
                            break;
                        case "NZ":
                            IsAvailable = false;
                            break;
                        case "IE":
                            IsAvailable = false;
                            break;
                        case "GB":
                            IsAvailable = false;
                            break;
                        case "IT":
                            IsAvailable = true;
                            break;
                        case "FR":
                            IsAvailable = false;
                            break;
                    }
                    break;
                // Like 1 May, this is decided by DateTools.GetAllerheiligenDate returning
                // something other than MinValue for the region.
                case eHolidayName.Allerheiligen:   //01.11.
                    IsAvailable = (DateTools.GetAllerheiligenDate(2021, twoLetterISORegionName, out string name) != new DateTime(1, 1, 1));
                    break;
                // True for CH, LI, DE, AT and FR.
                case eHolidayName.Himmelfahrt: //feiertag - Ostersonntag + 39
                    switch (twoLetterISORegionName)
                    {
                        case "CH":
                            IsAvailable = true;
                            break;
                        case "LI":
                            IsAvailable = true;
                            break;
                        case "DE":
                            IsAvailable = true;
                            break;
                        case "AT":
                            IsAvailable = true;
                            break;
                        case "US":
                            IsAvailable = false;
                            break;
                        case "CA":
                            IsAvailable = false;
                            break;
                        case "AU":
                            IsAvailable = false;
                            break;
                        case "NZ":
                            IsAvailable = false;
                            break;
                        case "IE":
                            IsAvailable = false;
                            break;
                        case "GB":
                            IsAvailable = false;
                            break;
                        case "IT":
                            IsAvailable = false;
                            break;
                        case "FR":
                            IsAvailable = true;
                            break;
                    }
                    break;
            }

            // Enum values outside the ten handled cases, such as a cast integer, also yield false.
            return IsAvailable;
        }

        /// <summary>
        /// Returns the display name of 26 December for the twelve listed region codes and an empty
        /// string for any other code, including lower-case ones.
        /// </summary>
        public static string GetFeiertagsName_Dez26(string twoLetterISORegionName)
        {
            string printStr = string.Empty;
            //26.12. Spezielle Anzeige des Namens
            switch (twoLetterISORegionName)
            {
                case "CH":
                    printStr = @"Stephanstag";
                    break;
                case "LI":
                    printStr = @"Stephanstag";
                    break;
                case "DE":
                    printStr = @"Zweiter Weihnachtstag";
                    break;
                case "AT":
                    printStr = @"Stefanitag";
                    break;
                case "US":
                    printStr = @"Day After Christmas Day";
                    break;
                case "CA":
                    printStr = @"Boxing Day";
                    break;
                case "AU":
                    printStr = @"Boxing Day";
                    break;
                case "NZ":
                    printStr = @"Boxing Day";
                    break;
                case "IE":
                    printStr = @"St. Stephen's Day";
                    break;
                case "GB":
                    printStr = @"Boxing Day";
                    break;
                case "IT":
                    printStr = @"Giorno di Santo Stefano";
                    break;
                case "FR":
                    printStr = @"Saint Stéphane";
                    break;

            }
            return printStr;
        }
    }
}
