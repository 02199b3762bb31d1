using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using EvviMex.OfficeTools.Excel.Properties;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Application = Microsoft.Office.Interop.Excel.Application;
using OfficeCore = Microsoft.Office.Core;


namespace EvviMex.OfficeTools.Excel
{
  public partial class ExcelBase
  {
    private static object mis = System.Type.Missing;
    private static CultureInfo ciUS = new CultureInfo(1033);


    #region Enums
    public enum AbsolutRelativType { undefined, relativ, absolut }


    public enum PageBreak
    {
      All,
      VPageBreaks,
      HPageBreaks
    }

    [Flags]
    public enum RangeNameType
    {
      Global = 0x01,
      Local = 0x02,
      All = Global + Local
    }


    public enum HorizontalTextAlignment
    {
      Undefined = -1,
      Left = (int)XlHAlign.xlHAlignLeft,
      Center = (int)XlHAlign.xlHAlignCenter,
      Right = (int)XlHAlign.xlHAlignRight,
      General = (int)XlHAlign.xlHAlignGeneral
    }


    public enum VerticalTextAlignment
    {
      Undefined = -1,
      Top = (int)XlVAlign.xlVAlignTop,
      Center = (int)XlVAlign.xlVAlignCenter,
      Bottom = (int)XlVAlign.xlVAlignBottom
    }


    [Flags]
    public enum HeaderFooterRanges
    {
      None = 0x00,
      LeftHeader = 0x01,
      CenterHeader = 0x02,
      RightHeader = 0x04,
      LeftFooter = 0x08,
      CenterFooter = 0x10,
      RightFooter = 0x20
    }

    #endregion

    #region SaveRangeAsX

    public static string SaveRangeAsPDF(Range myRange, bool displayAfter = false)
    {
      string pdfFileName = string.Empty;
      if (myRange == null)
      {
        MessageBox.Show(Resources.msgErrorNoRangeSelected, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return string.Empty;
      }

      try
      {
        Workbook wb = myRange.Worksheet.Parent as Workbook;
        pdfFileName = wb.Name;
        //Extension entfernen von Dateiname in die PDF geschrieben werden soll
        if (!string.IsNullOrEmpty(wb.Path))
          pdfFileName = Path.GetFileNameWithoutExtension(pdfFileName);

        // Only the first area of a multi-area selection names the file; ":" becomes "-" because a
        // colon cannot appear in a Windows file name.
        string address = myRange.Areas[1].get_Address(false, false, XlReferenceStyle.xlA1, Missing.Value, Missing.Value);
        address = address.Replace(":", "-");
        string sheetName = DVFile.RemoveInvalidCharsInFilename(myRange.Worksheet.Name);
        pdfFileName = pdfFileName + " [" + sheetName + " " + address + "]";
        if (!string.IsNullOrEmpty(wb.Path))
          pdfFileName = DVFile.PathAddBackslash(wb.Path) + pdfFileName;
        else
          pdfFileName = DVFile.PathAddBackslash(Path.GetTempPath()) + pdfFileName;
        pdfFileName += ".pdf";


        // The fifth argument set to true ignores print areas, so exactly the given range is
        // exported. An existing file of the same name is overwritten.
        myRange.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, pdfFileName, XlFixedFormatQuality.xlQualityStandard, false, true, Missing.Value, Missing.Value, displayAfter);

        return pdfFileName;
      }
      catch
      {
        MessageBox.Show(string.Format(Resources.MsgErrorSaveWorkbookAsPDF.Replace("\\r\\n", "\r\n"), pdfFileName), Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return string.Empty;
      }
    }



    /// <summary>
    /// Speichert einen Excel-Bereich als CSV ab
    /// </summary>
    /// <param name="myRange"></param>
    /// <param name="filename"></param>
    /// <param name="delimiter">Bestimmt das Trennzeichen für die Spalten 
    /// (defaultwert ist der Tabstop, weil diese nie in Excelzellen vorkommen!)</param>
    /// <param name="lineDelimiter">Bestimmt das Zeilen-Trennzeichen</param>
    /// <returns></returns>
    public static bool SaveRangeAsCSV(Range myRange, String filename, String delimiter = "\t", String lineDelimiter = "\r\n", Encoding encoding = null)
    {
      try
      {
        StringBuilder sb = new StringBuilder(100000);
        // A single cell's Value is a scalar, not an array, so it cannot go through
        // RangeToStringArray; an empty cell gives a null Value here, and that throws and ends in
        // false.
        if ((myRange.Rows.Count == 1) && (myRange.Columns.Count == 1))
        {
          sb.Append(myRange.Value.ToString());
        }
        else
        {
          String[,] values = RangeToStringArray(myRange);

          // Rows are joined with lineDelimiter and cells with delimiter; no quoting is added, so
          // values that contain either delimiter change the column layout.
          for (int i = 0; i <= values.GetUpperBound(0); i++)
          {
            if (i != 0) sb.Append(lineDelimiter);
            for (int j = 0; j <= values.GetUpperBound(1); j++)
            {
              if (j != 0) sb.Append(delimiter);

              sb.Append(values[i, j]);
            }
          }
        }
        // save the string builder's string to a file
        if (encoding == null)
          File.WriteAllText(filename, sb.ToString());
        else
          File.WriteAllText(filename, sb.ToString(), encoding);
        return true;
      }
      catch
      {
        return false;
      }
    }
    #endregion


    #region Language Methods
    /// <summary>
    /// Gibt den lokalispierten (übersetzen) Text zurück für True
    /// </summary>
    /// <param name="app"></param>
    /// <returns></returns>
    public static string LocalizedStringForTrue(Application app)
    {
      // The words depend on the Office UI language, not on the Windows culture; any language not
      // listed falls back to English.
      switch (DVLanguage.ConvertTo2CharInternationalCode(app.LanguageSettings.LanguageID[OfficeCore.MsoAppLanguageID.msoLanguageIDUI]))
      {
        case "de":
          return "WAHR";
        case "fr":
          return "VRAI";
        case "it":
          return "VERO";
        case "en":
          return "TRUE";
        default:
          return "TRUE";
      }
    }

    /// <summary>
    /// Gibt den lokalispierten (übersetzen) Text zurück für False
    /// </summary>
    /// <param name="app"></param>
    /// <returns></returns>
    public static string LocalizedStringForFalse(Application app)
    {
      switch (DVLanguage.ConvertTo2CharInternationalCode(app.LanguageSettings.LanguageID[OfficeCore.MsoAppLanguageID.msoLanguageIDUI]))
      {
        case "de":
          return "FALSCH";
        case "fr":
          return "FAUX";
        case "it":
          return "FALSO";
        case "en":
          return "FALSE";
        default:
          return "FALSE";
      }
    }
    #endregion Language Methods

    #region SAP Methods
    public static List<string> SAPHeaderRangeToList(Range headerRange, string concatSign = "|", bool autoName = false)
    {
      List<string> headerList = new List<string>(headerRange.Columns.Count);
      object[,] values = headerRange.Value as object[,];
      // The value array is 1-based. Each column's cells are joined top to bottom with concatSign,
      // skipping empty parts, e.g. "Order", "", "No" gives "Order|No". A one-cell range returns a
      // scalar, so values is null here.
      for (int x = 1; x <= values.GetUpperBound(1); x++)
      {
        string header = string.Empty;
        string s;
        for (int y = 1; y <= values.GetUpperBound(0); y++)
        {
          s = StringTools.NullStringToString(values[y, x]);
          if (header != string.Empty && s != string.Empty)
            header += concatSign + s;
          else
            header += s;
        }
        // With autoName, an empty header takes the previous header name plus "Name", e.g.
        // "Customer" gives "CustomerName"; it stays empty if the previous one is empty.
        if (string.IsNullOrEmpty(header))
          if (autoName)
            if (headerList.Count > 0 && !string.IsNullOrEmpty(headerList[headerList.Count - 1]))
              header = headerList[headerList.Count - 1] + "Name";
        headerList.Add(header);
      }
      return headerList;
    }
    #endregion


    public static string FilterError(string value)
    {
      // Text that is not a number becomes 0, which matches none of the cases, so it is returned
      // unchanged.
      int temp = DVConvert.ToInt(value, 0);
      switch (temp)
      {
        case xlErrNull:
        case xlErrDiv0:
        case xlErrValue:
        case xlErrRef:
        case xlErrName:
        case xlErrNum:
        case xlErrNA:
          return string.Empty;
      }
      return value;
    }


    /// <summary>
    /// Konvertiert einen Wert in einen String für den Export nach Excel.
    /// Wurde einmal der String als Zahl nach Excel ausgegeben, wurde diese
    /// in ein Zahlenformat gesetzt und der String ist dann entgültig kaputt
    /// Desshalb stellt diese Methode dem ganzen Text ein ' voraus 
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string ToStringValue(object value)
    {
      if (value == null)
        return string.Empty;
      else
      {
        string result = value.ToString();
        // A leading apostrophe makes Excel store the text as text, so numeric-looking strings are
        // not turned into numbers. It is added only once.
        if (result.Length > 0)
          if (result.Substring(0, 1) != "'")
            result = "'" + result;
        return result;
      }
    }


    #region ValideationList
    /// <summary>
    /// UNBRAUCHBAR! - Die Länge der validValueList muss < 255 sein; andernfalls wird ein entsprechender Fehler geworfen!
    /// Methode nur verwendbar wenn Listeneinträge weniger als 255 Zeichen betragen. Bilden Sie die Gesamtlänge aller Einträge inkl
    /// der Länge von n * listSeparator
    /// </summary>
    /// <param name="myRange"></param>
    /// <param name="validValueList">Die Länge der validValueList muss < 255 sein; andernfalls wird ein entsprechender Fehler geworfen!</param>
    /// <param name="showError"></param>
    [Obsolete("Neu AddDataValidationList verwenden")]
    public static void CreateValidationList(Range myRange, List<string> validValueList, bool showError = true, bool ignoreBlank = true, string errorMessage = "", string errorTitle = "")
    {
      //http://msdn.microsoft.com/en-us/library/office/bb213490(v=office.12).aspx
      //Formula1	Required	Variant	The criteria, in the form of a constant or as a formula, that determines the validity of the data. 
      //            Formulas must begin with an equal sign.
      //            If the Operator argument is xlBetween or xlNotBetween, you can use Formula1 and Formula2 to specify the lower 
      //            and upper bounds for the limiting values, respectively. For example, to test for values between the values 
      //            in cells B1 and C1, specify =B1 for Formula1 and =C1 for Formula2. Formula1 can also specify a range that contains
      //            multiple data validation entries. For example, if you specify =$A$1:$A$7, users who attempt to enter entries in 
      //            the range will be restricted to the specified data validation entries. Use commas or semicolons as list separators.
      //            If you define a data validation rule for the range E6:G6 and it has this value for Formula1 ("=$B$6:$B$10"), 
      //            then users will be restricted to typing one of the values in the range B6:B10.
      //Formula2	Optional	Variant	Required if Operator is xlBetween or xlNotBetween and ignored if any other operator is specified, the 
      //            third and final piece of the data validation formula or constant.
      //Operator	Optional	XlFormatConditionOperator	The operator type for data validation.
      var listSeparator = myRange.Application.International[XlApplicationInternational.xlListSeparator].ToString();
      // The items are joined with the locale list separator, so an item that contains it would
      // split into two choices.
      var wrongElement = validValueList.FirstOrDefault(x => x.Contains(listSeparator));
      if (wrongElement != null)
        throw new ArgumentException("validValueList darf keine Elemente enthalten, wo im Text ein [" + listSeparator + "] vorkommt! Das Element [" + wrongElement + "] verletzt diese Regel.");
      string valueList = StringTools.StringListToString(validValueList, listSeparator);
      // The 255 limit applies to the joined string including the separators.
      if (valueList.Length > 255)
        throw new ArgumentOutOfRangeException("validValueList", "Die Länge aller Elemente für die ValidatenList (DropDown) inkl. n * ; darf die Länge von 255 Zeichen nicht überschreiten!");

      myRange.Validation.Delete();
      myRange.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, valueList, Missing.Value);
      myRange.Validation.IgnoreBlank = ignoreBlank;
      myRange.Validation.ShowError = showError;
      myRange.Validation.ErrorMessage = errorMessage;
      myRange.Validation.ErrorTitle = errorTitle;
    }


    /// <summary>
    /// Fügt einem Bereich ein Dropdown mit allen erlaubten Eingabewerten hinzu
    /// Ist die Liste zu lang (Visual Basic Fehler die Länge der Zeile darf nicht > 255 Zeichen sein,
    /// wird ein verstecktes Tabellenblatt angelegt und die Liste dort integriert - der Name ist fest 
    /// und kann im ExcelBase auf gewünschen Text geändert werden).
    /// </summary>
    /// <param name="myRange"></param>
    /// <param name="validValues">Alle erlaubten Auswahlwerte mittels ";" getrennt eintippen</param>
    public static bool AddDataValidationList(Range myRange, string validValues, bool checkListLen = false, string dropDownTitle = "")
    {
      try
      {
        // Only when checkListLen is set and the text is over 255 characters is the list moved to
        // the hidden sheet; otherwise validValues goes in directly as the list formula.
        if (checkListLen)
          if (validValues.Length > 255)
          {
            int alphaColumnNr = 0;
            //Sheet suchen
            Workbook wb = myRange.Worksheet.Parent as Workbook;
            Worksheet ws = GetWorksheetByName(wb, SheetName_DropDownHidden, false);
            if (ws == null)
            {//Sheet noch nicht vorhanden
              ws = wb.Worksheets.Add(Missing.Value, wb.Worksheets[wb.Worksheets.Count], Missing.Value, Missing.Value) as Worksheet;
              ws.Name = SheetName_DropDownHidden;
              // VeryHidden keeps the sheet out of the Unhide dialog; it can only be shown again
              // from code.
              ws.Visible = XlSheetVisibility.xlSheetVeryHidden;
            }
            // UsedRange column count serves as the last occupied column; on an empty sheet it is
            // 1, which the A1 check below tells apart from one filled column.
            int freeColumnNr = ws.UsedRange.Columns.Count;
            string lastColumnAlphaNr = ColumnToChar(freeColumnNr);
            //Append-Modus - Title in alphaColumnNr schon vorhanden?
            List<string> validDropDown = StringTools.StringToStringList(validValues, ";");
            // Looks for an existing list with the same title in row 1; if found, that column is
            // reused and nothing is written.
            alphaColumnNr = GetIDColEx(ws.Range[String.Concat("A1:", lastColumnAlphaNr, "1")], dropDownTitle);
            string alphaOfTargetColumn = "";
            if (alphaColumnNr <= 0)
            {//Titel des Dropdown in Zeile 1 einfügen
              if ((freeColumnNr == 1) && (StringTools.NullStringToString(ws.Range["A1"].Value) == string.Empty))
              {
                alphaColumnNr = 1;
              }
              else
                //Um eine Spalte unterscheiden zu können lassen wir links 1 Spalte Luft (freeColumnNr + 1) = x-teFreieColumnNr + eine Spalte Luft 
                alphaColumnNr = freeColumnNr + 2;
              alphaOfTargetColumn = ColumnToChar(alphaColumnNr);
              // Row 1 holds the title and the values start in row 2, which is why the formula
              // below begins at $2.
              validDropDown.Insert(0, dropDownTitle);

              //Schreibe die Werte der Aufzählung von oben nach unten (erstmal einen von oben nach unten für Excel2003 generieren)
              object[] targetColumn = validDropDown.ToArray();
              CopyValues(targetColumn, ws.Range[alphaOfTargetColumn + "1"], false);
            }
            else
              alphaOfTargetColumn = ColumnToChar(alphaColumnNr);
            //Formel von der Zelle zusammenbauen
            validValues = "='" + SheetName_DropDownHidden + "'!$" + alphaOfTargetColumn + "$2:$" + alphaOfTargetColumn + "$" + (validDropDown.Count + 1).ToString();
          }
        // Any existing validation must be removed first, since Validation.Add fails on a cell that
        // already has one.
        myRange.Validation.Delete();
        myRange.Validation.Add(XlDVType.xlValidateList, XlDVAlertStyle.xlValidAlertStop, XlFormatConditionOperator.xlBetween, validValues, System.Type.Missing);
        return true;
      }
      catch
      {
        // Every failure, including a direct list over the limit, is reported only as false.
        return false;
      }
    }

    /// <summary>
    /// Fügt einem Bereich ein Dropdown mit allen erlaubten Eingabewerten hinzu
    /// Ist die Liste zu lang (Visual Basic Fehler die Länge der Zeile darf nicht > 255 Zeichen sein,
    /// wird ein verstecktes Tabellenblatt angelegt und die Liste dort integriert - der Name ist fest 
    /// und kann im ExcelBase auf gewünschen Text geändert werden.
    /// </summary>
    /// <param name="myRange"></param>
    /// <param name="validValuesList"></param>
    public static bool AddDataValidationList(Range myRange, List<string> validValuesList, bool checkListLen = false, string dropDownTitle = "")
    {
      // Items are joined with ";" because the string overload splits on ";" when it moves the list
      // to the hidden sheet.
      string validValues = StringTools.StringListToString(validValuesList, ";");
      return AddDataValidationList(myRange, validValues, checkListLen, dropDownTitle);
    }
    #endregion ValideationList

    #region Active Printer
    public static bool SetActivePrinter(Application excelApp, string printerName)
    {
      string suggestedPrinterName = string.Empty;
      string targetPrinterName = string.Empty;
      List<string> printerNames = WinTools.GetInstalledPrinterNames();

      // With no installed printers there is nothing to match against, so this fails before
      // touching ActivePrinter.
      if (printerNames.Count == 0)
        throw new Exception("Fehler: Es sind keine Drucker installiert!");

      //Ist der gewünschte Drucker schon aktiviert?
      string before = excelApp.ActivePrinter;
      string defPrinter = WinTools.GetDefaultPrinter();
      // Matching is by prefix and ignores case, so a printerName that is only the start of the
      // active name also counts as already active.
      if (before.StartsWith(printerName, StringComparison.CurrentCultureIgnoreCase))
        return true;

      //Teil von printerName vom Drucker ermitteln der aktiv ist
      foreach (string item in printerNames)
        if (before.StartsWith(item))
        {
          suggestedPrinterName = before.Substring(item.Length);
          break;
        }

      if (string.IsNullOrEmpty(suggestedPrinterName))
        throw new Exception("Der Drucker " + printerName + " ist nicht installiert!");

      // A suffix ending in "nul:" is replaced by the stem plus "Ne", so the port part always ends
      // in "Ne" before a number is appended.
      if (suggestedPrinterName.EndsWith("nul:", StringComparison.CurrentCultureIgnoreCase))
        suggestedPrinterName = suggestedPrinterName.Substring(0, suggestedPrinterName.Length - "nul:".Length) + "Ne";
      else if (suggestedPrinterName.EndsWith(":"))
      {
        suggestedPrinterName = suggestedPrinterName.Substring(0, suggestedPrinterName.Length - 1);
        // Trailing digits left after stripping the colon are dropped so the loop below can append
        // its own two-digit number.
        while (char.IsDigit(suggestedPrinterName, suggestedPrinterName.Length - 1))
          suggestedPrinterName = suggestedPrinterName.Substring(0, suggestedPrinterName.Length - 1);
      }

      //nach 10 versuchen geben wir auf
      for (int i = 0; i <= 9; i++)
      {
        try
        {
          // Builds names like printerName + " on Ne" + "03" + ":", trying suffixes 00 through 09;
          // every failed assignment is swallowed and the next number is tried.
          targetPrinterName = printerName + suggestedPrinterName + i.ToString().PadLeft(2, '0') + ":";
          excelApp.ActivePrinter = targetPrinterName;
          return true;
        }
        catch { continue; }
      }
      return false;
    }
    #endregion Active Printer
  }
}
