using System;
using System.Globalization;
using System.Collections.Generic;
using EvviMex;

namespace EvviMex
{
	/// <summary>Statische Sammlung von Datumfunktionen</summary>
	public static class DateTools
	{						
		/// <summary>Liefert den ersten Tag im Monat des übereben Datums</summary>
		/// <param name="date">Datum</param>
		public static DateTime FirstDayOfMonth(this DateTime date)
		{
			// The time of day is dropped, so the result is always midnight of the first day.
			return new DateTime(date.Year, date.Month, 1);
		}
		
		/// <summary>Liefert den letzten Tag im Monat des übereben Datums</summary>
		/// <param name="date">Datum</param>
		public static DateTime LastDayOfMonth(this DateTime date)
		{
			// DaysInMonth handles leap years, so February yields the 29th in leap years and the
			// 28th otherwise.
			return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
		}
		
		/// <summary>Gibt True zurück, wenn das Datum der letzte Tag im Monat ist</summary>
		/// <param name="date">Datum</param>
		public static bool IsLastDayOfMonth(DateTime date)
		{
			// This compares full DateTime values, so an input with a time of day other than
			// midnight never counts as the last day.
			return LastDayOfMonth(date) == date;
		}
		
		/// <summary>Gibt True zurück, wenn das angegebene Jahr ein Schaltjahr ist 
		/// </summary>
		/// <remarks>siehe auch IsLeapYear(DateTime) für GregorianCalendar-Schaltjahre</remarks>		
		public static bool IsLeapYear(int year)
		{
			return DateTime.IsLeapYear(year);
		}
		
		/// <summary>Gibt True zurück, wenn die angegebene einjährige Periode (vom Starttag bis zum Vortag des Jahrestages) 366 Tage umfasst.
		/// </summary>
		/// <example>
		/// <code>
		/// Der abgebildete Datumsbereich wird von der Funktion als Schaltjahr erkannt.
		///
		/// 29.02.2008, 28.02.2009
		///	</code>
		///	</example>
		/// <example>
		/// <code>
		/// Der abgebildete Datumsbereich wird von der Funktion nicht als Schaltjahr erkannt.
		///
		/// 01.01.2007, 31.12.2007	
		/// </code>
		/// </example>
		public static bool IsLeapYear(DateTime firstDay)
		{
			// For 29.02.2008, AddYears(1) clamps to 28.02.2009, and one day less gives 27.02.2009.
			DateTime anniversary = firstDay.AddYears(1);						
			DateTime lastDay = anniversary.AddDays(-1);						
			// A start on 29 February loses a day through that clamping, so the day is added back
			// here; 29.02.2008 then spans to 28.02.2009, which is 366 days.
			if (firstDay.Month == 2 && firstDay.Day == 29)
			{
				lastDay = lastDay.AddDays(1);
			}			
			// The count is inclusive of both ends, so a normal year gives 365 and a span
			// containing a 29 February gives 366.
			return (lastDay - firstDay).Days + 1 > 365;
		}
		
		/// <summary>Liefert die Weekday-Nummer, wobei die Woche immer am Montag (= 1) beginnt. In Excel ist der Sonntag immer Tag 1 und der Montag == 2
		/// </summary>
		/// <param name="date">Datum</param>
		public static int GetWeekDayNumber(DateTime date)
		{
            // DayOfWeek numbers Sunday as 0 and Saturday as 6, so only Sunday needs to be remapped
            // to 7.
            int intWeekdayNr = (int)date.DayOfWeek;
            if (intWeekdayNr == 0)
            {
                return 7;
            }
            else
            {
                return intWeekdayNr;
            }
		}
		
		/// <summary>Löscht die Zeit aus einem DateTime-Objekt (Zeit auf 00:00:00)
		/// </summary> 
		/// <param name="date">Datum/Zeit</param>
		/// <returns>Datum ohne Zeit</returns>
		public static DateTime ClearTimePart(DateTime date)
		{
			return new DateTime(date.Year, date.Month, date.Day);
		}
		
		/// <summary>Liefert den Montag der Woche des übergebenen Datums.
		/// </summary>
		/// <param name="myDate">Datum</param>
		public static DateTime GetFirstDayInSameWeek(DateTime myDate)
		{
			// Monday becomes 0 days back and Sunday 6 days back, so Sunday belongs to the week
			// that precedes it. The time of day is kept.
			int numberDay = (int)myDate.DayOfWeek - 1;
			if (numberDay < 0) // sonntag
				numberDay = 6;
			return myDate.AddDays(-numberDay);
		}
		
		/// <summary>Liefert den Sonntag diese Woche
		/// </summary>
		/// <param name="myDate">Datum</param>
		public static DateTime GetLastDayInSameWeek(DateTime myDate)
		{
			int numberDay = (int)myDate.DayOfWeek;
			// Monday gives 6 days ahead and Saturday gives 1. Sunday gives 7, which is reset to 0
			// so that Sunday returns itself.
			numberDay = (numberDay * -1) + 7;	// Fallauwahl nach Excel Style
			if (numberDay == 7)
				numberDay = 0;
			return myDate.AddDays(numberDay);
		}
		
		/// <summary>Liefert die Anzahl Tage im aktuellen Monat.</summary>
		/// <param name="myDate">Datum/Zeit</param>
		public static int CountDaysInThisMonth(DateTime myDate)
		{
			return DateTools.LastDayOfMonth(myDate).Day;
		}
		
		/// <summary>Liefert die Anzahl Tage im zu berechnenden Jahr anhand des übermittelten Datums-Zeitraums
		/// </summary>
		/// <param name="year">Zu berechnendes Jahr</param>
		/// <param name="startDate">Datum der Periode Start</param>
		/// <param name="endDate">Datum der Periode Ende</param>
		public static int CountDaysInThisYearFromPeriode(int year, DateTime startDate, DateTime endDate)
		{			
			DateTime startOfYear = new DateTime(year, 1, 1);	// 01.01.
			DateTime endOfYear = new DateTime(year, 12, 31);	// 31.12.
			// Each branch counts inclusive days. For example, a period from 15.03 to 10.04 in the
			// same year gives 27.
			if (startDate <= startOfYear && endDate >= endOfYear)
			{				
				return (endOfYear - startOfYear).Days + 1;
			}
			if (endOfYear < startDate || startOfYear > endDate)
			{
				// Das Jahr befindet sich ausserhalb der Periode
				return 0;
			}
			if (startDate <= startOfYear)
			{
				// The period starts before this year and ends within it, so counting runs from 1
				// January to the end date.
				return (endDate - startOfYear).Days +1;
			}
			if (endDate <= endOfYear)
			{
				return (endDate - startDate).Days + 1;				
			}
			// Only a period that starts within the year and runs past it reaches this line.
			return (endOfYear - startDate).Days + 1;						
		}		
		
		/// <summary>Liefert die Anzahl Monate im zu berechnenden Jahr anhand des übermittelten Datums-Zeitraumes. Unvollständige Monate zählen normal voll mit.
        /// </summary>
		/// <param name="year">Zu berechnendes Jahr</param>
		/// <param name="startDate">Datum der Periode Start</param>
		/// <param name="endDate">Datum der Periode Ende</param>
		public static int CountMonthsInThisYearFromPeriode(int year, DateTime startDate, DateTime endDate)
		{			
			DateTime startOfYear = new DateTime(year, 1, 1);	// 01.01.
			DateTime endOfYear = new DateTime(year, 12, 31);	// 31.12.
			if (startDate <= startOfYear && endDate >= endOfYear)
			{			
				return 12;	// Jahr ist voll, beide Ränder deckt der Range ab
			}
			if (endOfYear < startDate || startOfYear > endDate)
			{
				// Das Jahr befindet sich ausserhalb der Periode
				return 0;
			}
			// A partly covered month counts as a full month. For example, 15.03 to 02.05 in the
			// same year gives 3.
			if (startDate <= startOfYear)
			{
				// Der Startdatum im Bezugsjahr liegt vor dem Jahreswechsel
				return endDate.Month;
			}
			if (endDate <= endOfYear)
			{
				// This counts both boundary months inclusively, without looking at the day.
				return (endDate.Month - startDate.Month) + 1;
			}
			return (12 - startDate.Month) + 1;						
		}				
		
		/// <summary>
		/// Liefert das Letztmögliche Datumsdatum des Jahres nachfolgend des angegebenen Datums. 
		/// </summary>
        /// <param name="firstDay">Starttag der Periode</param>
		public static DateTime GetLastCalendarDate(DateTime firstDay)
		{
            // This uses the same 29 February correction as IsLeapYear(DateTime). For 29.02.2008 it
            // returns 28.02.2009, not 27.02.2009.
            DateTime anniversary = firstDay.AddYears(1);						
			DateTime lastCalendayDate = anniversary.AddDays(-1);						
			if (firstDay.Month == 2 && firstDay.Day == 29)
			{
				lastCalendayDate = lastCalendayDate.AddDays(1);
			}		
			return lastCalendayDate;	
		}

		/// <summary>
		/// Gibt einen lokalisierten Wochentag als String zurück.<br />
		/// dayNr: 1 -> Montag .. 7 -> Sonntag
		/// </summary>
		/// <param name="dayNr">Nummer des Wochentages</param>
		public static string GetWeekdayName(int dayNr)
		{
			// The list is built with offset 1, so valid indices are 1 to 7. Index 0 returns the
			// empty string, and any other value throws.
			return DateTools.GetWeekdayList(1)[dayNr];
		}

		/// <summary>
		/// Gibt einen lokalisierten Wochentag in Kurzform als String zurück.<br />
		/// dayNr: 1 -> Montag .. 7 -> Sonntag
		/// </summary>
		/// <param name="dayNr">Kurzform Nummer des Wochentages</param>
		public static string GetWeekdayShortname(int dayNr)
		{
			// This has the same index range as GetWeekdayName. The short name is cut to its first
			// two characters.
			return DateTools.GetWeekdayShortnameList(1)[dayNr];
		}

        #region "  Wochentag-Listen "
		/// <summary>
		/// Gibt die Wochentagsliste als String List zurück, beginnend mit Montag. <br />
		/// offset = 1 -> Index 0 ist leer, Index 1 = Montag
        /// </summary>
		/// <param name="offset">Versatz um Anzahl Elemente. z.B. Kann mit 1 derselbe Index gewählt werden wie bei Excel</param>
		public static List<string> GetWeekdayList(int offset = 0) 
        { 
            List<string> days = new List<string>(8);
            // 18.03.2019 is a Monday and serves only as a fixed anchor for the weekday names. The
            // names follow the current culture.
            DateTime thisDay = new DateTime(2019, 3, 18); // Montag
            if (offset == 1) 
                days.Add(String.Empty); // Start-Offset
            for (int i = 0; i < 7; i++)
            {
                days.Add(thisDay.ToString("dddd"));
                thisDay = thisDay.AddDays(1);
            }
            return days;
		}

		/// <summary>
        /// Gibt die Liste aller Wochentagsnamenskürzel als String List zurück, beginnend mit Montag.<br />
		/// offset = 1 -> Index 0 ist leer, Index 1 = Montag
		///</summary>
		/// <param name="offset">Versatz um Anzahl Elemente. z.B. Kann mit 1 derselbe Index gewählt werden wie bei Excel</param>
		public static List<string> GetWeekdayShortnameList(int offset = 0) 
        { 
            List<string> days = new List<string>(8);
            DateTime thisDay = new DateTime(2019, 3, 18); // Montag
            if (offset == 1) 
                days.Add(String.Empty); // Start-Offset
            for (int i = 0; i < 7; i++)
            {
                string shortDay = StringTools.Left(thisDay.ToString("ddd"), 2);
                days.Add(shortDay);
                thisDay = thisDay.AddDays(1);
            }
            return days;
		}
        #endregion

        #region " Datum ~ Sommer-/Winterzeit-Wechsel "
		// -± ------------------------------------------------------------------------
		// Funktionen um die genauen Sommer- und Winterzeit-Daten zu berechnen ######
		// -------------------------------------------------------------------------- }
		/// <summary>Liefert das Datum in dem zwischen Sommer- und Winterzeit gewechselt wird (letzter Sonntag im März).
		/// </summary>
		/// <param name="year">Gesuchtes Jahr, für welche der Zeitwechsel vom Winter- in Sommerzeit berechnet werden soll.
		/// Zurückgegeben wird das Datum um 02:00:00 Uhr des errechneten Datums.
		/// </param>
		public static DateTime GetDayChangeToSummerTime(int year)
		{			
			// Stepping back DayOfWeek days from 31 March always lands on the last Sunday of March.
			DateTime myDate = new DateTime(year,3,31);
			int numberDay = (int)myDate.DayOfWeek;
			// Fallunterscheidung nach EXCEL Style...
			if (numberDay == 0)
				return new DateTime(year,3,31,2,0,0);
			else
			{
				// Rückanzahlung zum letzten Sonntag im März
				myDate = myDate.AddDays(numberDay * -1);					
			}		
			return myDate.AddHours(2);
		}
		/// <summary>Liefert das Datum des Wechsels zwischen Sommerzeit zur Winterzeit (03 Uhr)
		/// </summary>
		/// <param name="year">Gesuchtes Jahr</param>
		public static DateTime GetDayChangeToWinterTime(int year)
		{			
			// This works like the summer-time change, starting from 31 October, and the result is
			// at 03:00.
			DateTime myDate = new DateTime(year,10,31);
			int numberDay = (int)myDate.DayOfWeek;
			// Fallunterscheidung nach EXCEL Style...
			if (numberDay == 0)
			{
				// 03 Uhr Morgens ist wieder Winterzeit
				return new DateTime(year,10,31,3,0,0);
			}
			else
			{
				// Rückanzahlung zum letzten Sonntag im Oktober
				myDate = myDate.AddDays(numberDay * -1);					
			}
			return myDate.AddHours(3);
		}
		#endregion

		#region " Kalenderteile / Formatierungen "
		/// <summary>Liefert den Ostersonntag für du übermittelten Jahreszahl.
		/// Von/Bis:  1700 - 2199
		/// </summary>
		/// <param name="year">Gesuchtes Jahr. Zulässige Werte [1700, 2199]</param>
		public static DateTime OsterSonntag(int year)
		{
			// Range The First and Last Year To Hardcode
			if (year < 1700 || year > 2199)
			{
				// The m and s table values below only cover 1700 to 2199, so any other year is
				// rejected before computing.
				throw new ArgumentOutOfRangeException("year", "The year musst be between 1700 and 2199!");
			}
			
			// Vorgener Tabellenwerte
			int m = 0;
			int s = 0;
			if (year >= 1700 && year <= 1799)
			{
				m = 23;
				s = 3;
			}

			if (year >= 1800 && year <= 1899)
			{
				m = 23;
				s = 4;
			}

			if (year >= 1900 && year <= 2099)
			{
				m = 24;
				s = 5;
			}

			if (year >= 2100 && year <= 2199)
			{
				m = 24;
				s = 6;
			}

			// Berechnete Tabellen Werte
			int iModulo1 = year % 19;	// a
			int iModulo2 = year % 4;	// b
			int iModulo3 = year % 7;	// c

			// Worked example for 2024: a=10, b=0, c=1, d=(190+24)%30=4, e=(0+4+24+5)%7=5, day=31,
			// which gives 31 March 2024.
			int d = ((19 * iModulo1) + m) % 30;
			int e = ((2 * iModulo2) + (4 * iModulo3) + (6 * d) + s) % 7;

			int day = 22 + d + e;
			int month = 3;
			// Days from 32 upward move into April. For example, 35 becomes 4 April.
			if (day > 31)
			{
				day = day - 31;
				month = 4;
			}

			// Ausnahmen (bestimmte Ostersonntage im 19er Zyklus)
			if (day == 26 && month == 4)
			{
				day = 19;
				month = 4;
			}

			if (day == 25 && d == 28 && iModulo1 > 10)
			{
				day = 18;
				month = 4;
			}

			return new DateTime(year, month, day);

		}

        /// <summary>
        /// Liefert den Pfingstsonntag als Datum.
        /// Pfingstsonntag = 49 Tage nach Ostersonntag (7 Wochen)
        /// </summary>
        public static DateTime PfingstSonntag(int year)
        {
            return OsterSonntag(year).AddDays(49);
        }

        /// <summary>
        /// Liefert das Datum der Auffahrt als Datum.
        /// Auffahrt = 39 Tage nach Ostersonntag (5 Wochen und 4 Tage)
        /// </summary>
        public static DateTime Auffahrt(int year)
        {
            return OsterSonntag(year).AddDays(39);
        }

        /// <summary>
        /// Liefert den Frohnleichnam als Datum.
        /// Frohnleichnam = 60 Tage nach Ostersonntag
        /// </summary>
        public static DateTime Frohnleichnam(int year)
        {
            return OsterSonntag(year).AddDays(60);
        }

        /// <summary>
        /// Gibt TRUE zurück wenn das übermittelte Datum einem Schweizer Feiertag entspricht.
        /// </summary>
        public static bool IsOfficialSwissHoliday(DateTime day)
        {	
			// Equals compares the full DateTime, so an input carrying a time of day never matches.
			// Input must be at midnight.
			if (day.Equals(new DateTime(day.Year, 1, 1))) return true;   //	Neujahr
			if (day.Equals(new DateTime(day.Year, 1, 2))) return true;   //	Berchtoldstag
			DateTime mEaster = OsterSonntag(day.Year);
			if (day.Equals(mEaster.AddDays(-2))) return true;			 //	Karfreitag
			if (day.Equals(mEaster)) return true;						 //	Ostern
			if (day.Equals(mEaster.AddDays(1))) return true;			 //	Ostermontag
            if (day.Equals(DateTools.Auffahrt(day.Year))) return true;   //  Auffahrt
			if (day.Equals(new DateTime(day.Year, 5, 1))) return true;   //	Tag der Arbeit
            if (day.Equals(DateTools.PfingstSonntag(day.Year))) return true;	//	Pfingstsonntag
            if (day.Equals(DateTools.PfingstSonntag(day.Year).AddDays(1))) return true;	//	Pfingstmontag
            if (day.Equals(new DateTime(day.Year, 8, 1))) return true;   //	Nationalfeiertag
            if (day.Equals(new DateTime(day.Year, 12, 25))) return true; //	1.Weihnachtstag
            if (day.Equals(new DateTime(day.Year, 12, 26))) return true; //	2.Weihnachtstag
			return (false);
        }

        /// <summary>
        /// Gibt den Nationalfeiertag anhand des Datums zurück
        /// </summary>
        /// <param name="jahr">Jahr des Feiertages</param>
        /// <param name="country">Übergabe Output: Land des Feiertages. Wird aus der RegionInfo abgeleitet</param>
        /// <returns>Datum Feiertag</returns>
        /// <remarks>Grundlage der Länder: ISO 3166-1 alpha-2</remarks>
        public static DateTime GetNationalfeiertagDate(int jahr, out string country)
        {
            // The result depends on the machine's current region, not on a parameter.
            string countrySymbol = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            country = RegionInfo.CurrentRegion.NativeName;
            switch (countrySymbol)
            {
                case "CH":              //  1. August
                    return new DateTime(jahr, 8, 1);
                case "DE":              //  3. Oktober
                    return new DateTime(jahr, 10, 3);
                case "AT":              //  26. Oktober
                    return new DateTime(jahr, 10, 26);
                case "LI":              //  15. August
                    return new DateTime(jahr, 8, 15);
                case "FR":              //  14. Juli
                    return new DateTime(jahr, 7, 14);      
                case "IT":              //  2. Juni
                    return new DateTime(jahr, 6, 2);                  
                default:
                    // An unlisted region falls back to the Swiss date, and the country name is
                    // overwritten to match.
                    country = "Schweiz";
                    return new DateTime(jahr, 8, 1);  // Default Schweiz
			}
		}
		
        /// <summary>
        /// Gibt den Nationalfeiertag der aktuellen Region mit englischem und lokalem Namen zurück
        /// </summary>
        /// <param name="jahr">Jahr des Feiertages</param>
        /// <param name="nameEnglish">Übergabe Output: englischer Name</param>
        /// <param name="localName">Übergabe Output: Name in der Landessprache</param>
        /// <returns>Datum Feiertag (wie GetNationalfeiertagDate(jahr, out country))</returns>
        public static DateTime GetNationalfeiertagDate(int jahr, out string nameEnglish, out string localName)
        {
            DateTime result = GetNationalfeiertagDate(jahr, out string country);
            switch (RegionInfo.CurrentRegion.TwoLetterISORegionName)
            {
                case "DE": nameEnglish = "German Unity Day"; localName = "Tag der Deutschen Einheit"; break;
                case "AT": nameEnglish = "National Day"; localName = "Nationalfeiertag"; break;
                case "LI": nameEnglish = "National Day"; localName = "Staatsfeiertag"; break;
                case "FR": nameEnglish = "Bastille Day"; localName = "Fête nationale"; break;
                case "IT": nameEnglish = "Republic Day"; localName = "Festa della Repubblica"; break;
                default: nameEnglish = "Swiss National Day"; localName = "Nationalfeiertag"; break;
            }
            return result;
        }

        /// <summary>
        /// Gibt den Tag der Arbeit der Region zurück (1. Mai; GB/IE erster Montag im Mai, US/CA
        /// erster Montag im September)
        /// </summary>
        /// <param name="twoLetterISORegionName">Region nach ISO 3166-1 alpha-2</param>
        /// <returns>Datum, oder 1.1.0001 wenn die Region keinen solchen Feiertag kennt</returns>
        public static DateTime GetTagDerArbeit(int year, string twoLetterISORegionName)
        {
            switch (twoLetterISORegionName)
            {
                case "CH": case "LI": case "DE": case "AT": case "IT": case "FR":
                    return new DateTime(year, 5, 1);
                case "GB": case "IE":
                    return GetFirstMondayInMonth(year, 5);
                case "US": case "CA":
                    return GetFirstMondayInMonth(year, 9);
                default:
                    return new DateTime(1, 1, 1);
            }
        }

        private static DateTime GetFirstMondayInMonth(int year, int month)
        {
            DateTime day = new DateTime(year, month, 1);
            return day.AddDays(((int)DayOfWeek.Monday - (int)day.DayOfWeek + 7) % 7);
        }

        /// <summary>
        /// Gibt Allerheiligen (1. November) der Region zurück
        /// </summary>
        /// <param name="twoLetterISORegionName">Region nach ISO 3166-1 alpha-2</param>
        /// <param name="localName">Übergabe Output: Name in der Landessprache, leer wenn kein Feiertag</param>
        /// <returns>Datum, oder 1.1.0001 wenn Allerheiligen in der Region kein Feiertag ist</returns>
        public static DateTime GetAllerheiligenDate(int year, string twoLetterISORegionName, out string localName)
        {
            switch (twoLetterISORegionName)
            {
                case "CH": case "LI": case "DE": case "AT": localName = "Allerheiligen"; break;
                case "IT": localName = "Ognissanti"; break;
                case "FR": localName = "Toussaint"; break;
                default: localName = string.Empty; return new DateTime(1, 1, 1);
            }
            return new DateTime(year, 11, 1);
        }

        /// <summary>
        /// Bestimmt den Exportzeitraum von countDays Tagen ab heute (startToday) oder bis heute,
        /// beschränkt auf den Kalender von calendarStart bis calendarEnd
        /// </summary>
        /// <returns>false (und null-Daten), wenn der Zeitraum ganz ausserhalb des Kalenders liegt</returns>
        public static bool FindExportDate(DateTime calendarStart, DateTime calendarEnd, DateTime today, int countDays, bool startToday, out DateTime? fromDate, out DateTime? toDate)
        {
            DateTime from = startToday ? today.Date : today.Date.AddDays(1 - countDays);
            DateTime to = from.AddDays(countDays - 1);
            fromDate = null;
            toDate = null;
            if (countDays < 1 || to < calendarStart.Date || from > calendarEnd.Date)
                return false;
            fromDate = from < calendarStart.Date ? calendarStart.Date : from;
            toDate = to > calendarEnd.Date ? calendarEnd.Date : to;
            return true;
        }

		/// <summary>Liefert die ermittelten markanten Zeiten in einem menschenlesbaren String (HH:MM:SS)
		/// </summary>
		/// <param name="startTime">Beginn des Zeitraumes</param>
		/// <param name="stopTime">Ende des Zeitraumes</param>
		public static string FormatTimeDiff(DateTime startTime, DateTime stopTime)
		{
			TimeSpan ts = stopTime - startTime;
			// Whole days are folded into the hour field, so 1 day 2 hours shows as "26:00:00". A
			// negative span yields negative parts.
			int tmpHours = ts.Hours + (ts.Days * 24);
			
			return String.Format("{0:D2}:{1:D2}:{2:D2}", tmpHours, ts.Minutes, ts.Seconds);
    	}
		#endregion


		#region " Datumsberechnungen "
		
		/// <summary>
        /// <p>
		/// Liefert die Tage zwischen den angegebenen Daten bezüglich eines Börsenmonates.<br /> 
		/// Jeder Monat wird auf 30 Tagen hochgerechnet und jedes Jahr auf 12 Monaten. Wobei das Ergebnis aber immer in Tagen zurückgegeben wird.<br />
		/// </p><p>
		/// z.B.: von 01.01.2006 bis 31.12.2006 ergäbe 359 Tagen Differenz.<br />
		/// Für ein Limitdatum im Börsengeschäft wielche auf der Basis von 360 Tagen p.a. berechnet wird.
        /// </p>
		/// </summary>
		/// <param name="dateFrom">Datum von</param>
		/// <param name="dateTo">Datum bis</param>
        [CodeParser(FunctionName = "GetDateDiff360", Description = "Berechnet die Differenz zweier Datum auf Basis 360-er Serialisation zurück")]
		public static int GetDateDiff360(DateTime dateFrom, DateTime dateTo)
		{
			return DateTools.GetDateSerial360(dateTo) - DateTools.GetDateSerial360(dateFrom);
		}

		/// <summary>
		/// Liefert eine 360er Datums-Serial aus dem übermittelten Datum zurück.
		/// </summary>
		/// <param name="date">Datum</param>
		private static int GetDateSerial360(DateTime date)
		{
            // nur bei 31 wird der Tag auf 30 zurückgesetzt
			int numberDay = 0;
            // Only the 31st is cut to 30. 28 or 29 February stays as it is, which is why 01.01 to
            // 31.12 gives 359.
            if (date.Day == 31)
                numberDay = 30;
            else
                numberDay = date.Day;
            // Example: 15.03.2006 gives 15 + 90 + 722160.
            return (numberDay) + (date.Month * 30) + (date.Year * 360);
		}

        /// <summary>
        /// Liefert die Differenz zwischen zwei Datum als Anzahl Tage. Differenzrechnung wird nach wallstreetrichtlinien vorgenommen.
        /// </summary>
		/// <param name="date1">Startdatum</param>
		/// <param name="date2">Enddatum</param>
        /// <remarks>
        /// Beispiel 2008-1-22 und 2008-2-22 = 30
        /// Beispiel 2008-1-30 und 2008-2-22 = 22
        /// Beispiel 2008-1-30 und 2008-2-29 = 30
        /// </remarks>
        public static int DateDiffTage30(DateTime date1, DateTime date2)
        {
            int jahr1 = date1.Year;
            int jahr2 = date2.Year;
            int monat1 = date1.Month;
            int monat2 = date2.Month;
            int tag1 = date1.Day;
            int tag2 = date2.Day;

            if (tag1 > 30)
                tag1 = 30;

            if (tag2 > 30)
                tag2 = 30;

            // The last day of February counts as the 30th. This is
            // how 30.01 to 29.02.2008 gives 30.
            if (monat1 == 2 && tag1 >= DateTime.DaysInMonth(jahr1, 2))
                tag1 = 30;

            if (monat2 == 2 && tag2 >= DateTime.DaysInMonth(jahr2, 2))
                tag2 = 30;

            int jahre = jahr2 - jahr1;
            int monate = monat2 - monat1;
            int tage = tag2 - tag1;

            // For 22.01.2008 to 22.02.2008 this is 0 + 30 + 0 = 30. Reversed dates give a negative
            // result.
            return jahre * 12 * 30 + monate * 30 + tage;
        }
        #endregion

        #region " KommaKW Datums/Stundenberechnungen "

        /// <summary>Berechnet das Datum des Montags der angegebenen Kalenderwoche.
		/// </summary>
        /// <param name="iJahr">Jahr der Wochennummer</param>
        /// <param name="iKW">Nr. der KW, welche errechnet werden soll</param>
        public static DateTime JahrKWToStartDate(int iJahr, int iKW)
        {
            DateTime myFirst = new DateTime(iJahr, 1, 1);
            int myFirstWeekDay = (int)myFirst.DayOfWeek;

            // Sunday is renumbered to 7 so that Monday to Sunday run from 1 to 7 in ISO order.
            if (myFirstWeekDay == 0)
            {
                myFirstWeekDay = 7;
            }

            DateTime tmpMontag = myFirst.AddDays((iKW * 7) - myFirstWeekDay);

            // When 1 January falls on Friday to Sunday, week 1 starts in the following week.
            // Otherwise it starts in the week that contains 1 January.
            if (myFirstWeekDay > 4)
            {
                tmpMontag = tmpMontag.AddDays(1);
            }
            else
            {
                tmpMontag = tmpMontag.AddDays(-6);
            }

            return tmpMontag;
        }

        /// <summary>Berechnet die Kalenderwoche (+Jahr) aus dem angegebenen Datum.
        /// </summary>
        /// <param name="myDate">Datum</param>
        /// <param name="iFormat">Formatierung:<br /> Format = 0 --> "05"<br />Format = 1 --> "5"<br />Format = 2 --> "07/05"<br />Format = 3 --> "W 07\05"<br />Format = 4 --> "2007/5"</param>
        public static string DIN_KW(DateTime myDate, int iFormat = 0)
        {
            string strResult = null;

            // Kalenderwochenberechnung nach DIN
            int myDateWeekday = (int)myDate.DayOfWeek;

            if (myDateWeekday == 0)
            {
                myDateWeekday = 7;
            }

            // The Thursday of the same Monday-based week decides both the week number and the
            // week-based year. For example, 31.12.2024 belongs to week 1 of 2025.
            DateTime myThursday = myDate.AddDays(4 - myDateWeekday);
            DateTime myFirst = new DateTime(myThursday.Year, 1, 1);

            DateTime myLastSunday = myFirst.AddDays(-7);
            TimeSpan myRange = myThursday - myLastSunday;

            // Measuring from 7 days before 1 January makes the first Thursday yield week 1 through
            // the integer division.
            int myWeek = myRange.Days / 7;

            // An iFormat outside 0 to 4 leaves the result null.
            switch (iFormat)
            {
                case 0:
                    strResult = myWeek.ToString().PadLeft(2, '0');
                    break;
                case 1:
                    strResult = myWeek.ToString();
                    break;
                case 2:
                    strResult = StringTools.Right(myThursday.Year.ToString(), 2) + "/" + myWeek.ToString().PadLeft(2, '0');
                    break;
                case 3:
                    strResult = "W " + StringTools.Right(myThursday.Year.ToString(), 2) + "\\" + myWeek.ToString().PadLeft(2, '0');
                    break;
                case 4:
                    strResult = myThursday.Year.ToString() + "/" + myWeek.ToString();
                    break;
            }

            return strResult;
        }

        /// <summary>
        /// Ermitteln einer Zeitserie im 15 Minuten-Intervall (00:15, 00:30 usw.) über beide DST(Daylight saving time / Sommerzeit)-Wechsel.
        /// </summary>
        /// <param name="firstStamp">StartDateTime</param>
        /// <param name="lastStamp">EndDateTime</param>
        public static List<DateTime> GetTimeStampSerie15Min(DateTime firstStamp, DateTime lastStamp)
        {
            // Only the date part of both bounds is used. The series runs from 00:15 of the first
            // day up to 00:00 after the last day.
            firstStamp = new DateTime(firstStamp.Year, firstStamp.Month, firstStamp.Day);
            lastStamp = new DateTime(lastStamp.Year, lastStamp.Month, lastStamp.Day);

            TimeSpan ts = lastStamp.AddHours(24) - firstStamp;	// Wir müssen hier bis "zum" nächsten Tag rechnen
            int qHours = Convert.ToInt32(ts.TotalHours * 4);	// Anzahl 15-Minuten-Werte

            int yearCount = (lastStamp.Year - firstStamp.Year) + 1;	// Anzahl Jahre des 15 Minuten-Statements umfasst.... 
            int processYear = firstStamp.Year;
            // The capacity is only an initial size and does not limit how many entries can be
            // added.
            List<DateTime> tmpColl = new List<DateTime>(qHours + qHours + 4);

            #region "Jahr-Schlaufe"
            for (int j = 1; j <= yearCount; j++)
            {
                // Ermittlung Sommer-/Winterzeit-Wechsel
                DateTime tmpSummerDate = DateTools.GetDayChangeToSummerTime(processYear);
                DateTime tmpWinterDate = DateTools.GetDayChangeToWinterTime(processYear);
                bool dstIsChanged = false;

                DateTime counter;
                if (j == 1)		// Ist es das erste bezogene Jahr, starten wir beim echten Startdatum...
                    counter = new DateTime(firstStamp.Year, firstStamp.Month, firstStamp.Day, 0, 15, 0);
                else    // Alle weiteren Jahre starten logischerweise am 01.01. weil wir ja eine ganze Jahresspanne bearbeiten ....
                    counter = new DateTime(processYear, 1, 1, 0, 15, 0);

                DateTime yearStart;
                DateTime yearEnd;
                if (j == yearCount)   // Letztes Jahr, dasselbe Startdatum
                {
                    yearStart = new DateTime(lastStamp.Year, lastStamp.Month, lastStamp.Day);
                    yearEnd = yearStart.AddHours(24);
                }
                else   // Alle übrigen Jahre, Schlussdatum ist der 31.12. ....
                {
                    yearStart = new DateTime(processYear, 12, 31);
                    yearEnd = yearStart.AddHours(24);
                }

                #region "Tagesstunden-Schlaufe 00:15 bis 23:45"
                // The loop includes midnight after yearEnd, which is also the 00:15 start of the
                // next year.
                while (counter <= yearEnd)
                {
                    tmpColl.Add(counter);

                    // At 02:00 on the summer-time day the counter then jumps to 03:15, so the
                    // skipped hour produces no entries.
                    if (counter == tmpSummerDate)
                        counter = counter.AddHours(1);   // mit einem addHours(1) wird wirklich vorwärts incrementiert....
                    else if (dstIsChanged == false && counter == tmpWinterDate)
                    {
                        // At 03:00 on the winter-time day the counter goes back to 02:15, so the
                        // repeated hour appears twice. The flag ensures this rewind happens only
                        // once.
                        counter = counter.AddHours(-1);  // bei Zeitzonenwechsel muss der count zurückgestellt werden !!
                        dstIsChanged = true;
                    }

                    counter = counter.AddMinutes(15);    // Generell wird im 15-Minuten Format gezählt
                }
                #endregion

                processYear += 1;    // +1 Year = Jahr-Schlaufe wird bei grossen 15Minuten-Schlaufen benötigt

            }
            #endregion

            return tmpColl;
        }
        #endregion

    }
}
