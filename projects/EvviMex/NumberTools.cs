using System;

namespace EvviMex
{
    /// <summary>
    /// Diverse Zahlenfunktionen
    /// </summary>
    public static class NumberTools
    {
        /// <summary>
        /// Integer-Zähler für CreateDBGUID
        /// </summary>
        private static int iRandomCounter = 10000;

        /// <summary>
        /// Sperrobjekt und zuletzt gelieferter Wert für CreateDBGUID
        /// </summary>
        private static readonly object oDBGUIDLock = new object();
        private static long lLastDBGUID = 0;

        /// <summary>
        /// Ein gemeinsamer Zufallsgenerator für CreateGUID2; neue Generatoren im selben Zeittakt liefern dieselben Buchstaben
        /// </summary>
        private static readonly Random oGUID2Random = new Random();

        /// <summary>
        /// Liefert einen long für Erzeugung einer DB-ID
        /// </summary>
        [CodeParser(FunctionName = "CreateDBAutoID", Description = "Liefert einen long für einen automatischen ID in einer Datenbank")]
        public static long CreateDBGUID()
        {
            DateTime myDate = DateTime.Now;
            // The ticks since 01.01.2000 are divided by 100, which gives units of 10 microseconds.
            // The counter is then added on top.
            myDate = myDate.AddTicks(-1 * new DateTime(2000, 1, 1).Ticks);
            long tmpTicks = myDate.Ticks / 100;

            lock (oDBGUIDLock)
            {
                iRandomCounter += 1;
                // The counter cycles through 10000 to 99999. It is static and guarded by a lock.
                if (iRandomCounter > 99999)
                    iRandomCounter = 10000;

                long tmpID = tmpTicks + iRandomCounter;
                if (tmpID <= lLastDBGUID)
                    tmpID = lLastDBGUID + 1;
                lLastDBGUID = tmpID;
                return tmpID;
            }
        }

        /// <summary>
        /// Liefert einen pseudounique Long -ID für beliebige Anwendungen. 
        /// </summary>
        public static long CreatePseudoUniqueID()
        {
            DateTime myDate = DateTime.Now;
            DateTime myBase = new DateTime(myDate.Year, myDate.Month, 1);
            // This holds the time elapsed since the start of the current month. Ticks divided by
            // 10^6 give units of 0.1 seconds.
            myBase = myDate.AddTicks(-1 * myBase.Ticks);

            return Convert.ToInt64(myBase.Ticks / 1000000);
        }

        ///<summary>
        /// Liefert einen 8-stelligen GU(ite)ID-String als string-VARCHAR-Token<br />
        /// 2 Zeichen[A..Z], M[1..C]+T[1..F],M[1..C]+D[1..20],H[1..9+U..X],M[00|01]+[0:59]9,S[0:29]-2            
        /// </summary>
        public static string CreateGUID2()
        {
            // MaxLänge als Characters in VarChar ist 12-Zeichen
            string strPattern = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string strResult = "";

            DateTime tmpDate = DateTime.Now;
            // Each date part is a single character from the pattern. Month, day and hour are all
            // below 36, so they always fit.
            strResult = strResult + strPattern.Substring(tmpDate.Month, 1);
            strResult = strResult + strPattern.Substring(tmpDate.Day, 1);
            strResult = strResult + strPattern.Substring(tmpDate.Hour, 1);

            if (tmpDate.Minute < 30)
            {
                strResult = strResult + "0";
                strResult = strResult + strPattern.Substring(tmpDate.Minute, 1);
            }
            else
            {
                strResult = strResult + "1";
                strResult = strResult + strPattern.Substring(tmpDate.Minute - 30, 1);
            }

            // Seconds are halved, so 0 to 59 maps to 0 to 29.
            int intCalc = tmpDate.Second / 2;
            strResult = strResult + strPattern.Substring(intCalc, 1);

            // Random
            Random myRand = oGUID2Random;
            // Random.Next has an exclusive upper bound, so the two prefix characters cover codes
            // 65 to 89.
            lock (myRand)
            {
                strResult = StringTools.Chr(myRand.Next(65, 90)) + strResult;
                strResult = StringTools.Chr(myRand.Next(65, 90)) + strResult;
            }
            
            return strResult;
            }

        /// <summary>Rundet die Minuten des übergebenen Datums auf das nächste Intervall auf.
        /// </summary>
        /// <param name="datum">Datumswert</param>
        /// <param name="intervall">30 oder 15min Intervall</param>
        public static DateTime RoundTime(DateTime datum, int intervall)
        {
            int myMinutes = datum.Minute;
            int addMinutes = 0;

            // For interval 15, minute 10 adds 5 and minute 20 adds 10. Minute 0 adds a full
            // interval, and seconds are not reset.
            if (myMinutes <= intervall)
                addMinutes = intervall - myMinutes;
            else
                addMinutes = intervall - (myMinutes % intervall);

            return datum.AddMinutes(addMinutes);
        }

		/// <summary>Berechnet aus dem übergebenen Datum einen einfagen String, in welchem die einzelnen Stellen zu einem String zusammengefasst werden</summary>
		/// <remarks>
		/// CompressedDate-String Definition = Format mit 7 Zeichen: 2024 11 21 08:32:51 -> 6BL812P
		/// Mögliche Datenbereich 2018 - 2053 (Limit DateTime 9999 wird nicht ausgenutzt!)<br />
		/// 1. Stelle = Jahr mit 2018 beginnend = 0 bis 2053 = Z
		/// 2. Stelle = Monat 01-12
		/// 3. Stelle = Tag 01-31
		/// 4. Stelle = Stunde 00-23
		/// 5. Stelle = 0|1 (Minuten unter/ab 30)
		/// 6. Stelle = Minuten 00-29 bzw. 30-59 abzüglich 30
		/// 7. Stelle = Sekunden (interne Halbierung 00-29)
		/// </remarks>
		/// <param name="myDate">Datum</param>
		public static string GetCompressedDateTime(DateTime myDate)
		{
			if (myDate.Year < 2018 || myDate.Year > 2053)
			{
				throw new ArgumentOutOfRangeException("Das Datum muss zwischen dem 1.1.2018 und dem 31.12.2053 liegen!");
			}

            // MaxLänge als Characters in VarChar ist 12-Zeichen
            string strPattern = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string strResult = "";

			// Example: 2024 gives index 6, which is "6". Years outside 2018 to 2053 have been
			// rejected, since their index would exceed 35.
			strResult = strResult + strPattern.Substring(myDate.Year - 2018, 1);
            strResult = strResult + strPattern.Substring(myDate.Month, 1);
            strResult = strResult + strPattern.Substring(myDate.Day,1);
            strResult = strResult + strPattern.Substring(myDate.Hour, 1);

			if (myDate.Minute < 30)
			{
				strResult = strResult +"0";
				strResult = strResult + strPattern.Substring(myDate.Minute,1);
			}
			else 
			{
				strResult = strResult +"1";
                strResult = strResult + strPattern.Substring(myDate.Minute - 30, 1);
			}

            int intCalc = myDate.Second / 2;
			strResult = strResult + strPattern.Substring(intCalc,1);
			return strResult;
		}

        /// <summary>Ermittlung des aktiven Dezimaltrenners.
        /// </summary>
        public static string GetDecimalSeparator()
        { 
        // The character at position 1 of "1.5" is the current culture's decimal separator.
        return (1.5).ToString().Substring(1, 1);
        }

        /// <summary>Ermittlung des aktuell eingestellten Tausender-Trenners
        /// </summary>
        public static string GetThousendSeparator()
        {
            // The character at position 1 of "1,234" is the group separator. A culture without
            // grouping returns a digit instead.
            return (1234).ToString("#,##0").Substring(1, 1);
        }

        /// <summary>
        /// Ganzzahl-Division, die aufrundet (z.B. 10 / 4 = 3); ein Teiler kleiner 1 gibt 0
        /// </summary>
        public static int DivideAndRoundUp(this int value, int divisor)
        {
            if (divisor < 1)
                return 0;
            return (value + divisor - 1) / divisor;
        }

    }
}
