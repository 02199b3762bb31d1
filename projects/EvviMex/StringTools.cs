using EvviMex.Collections;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace EvviMex
{
  static public class StringTools
  {
    public const string CR = "\r";
    public const string LF = "\n";
    public const string VT = "\u000B";
    public const string NewLine = "\r\n";
    public const string Quote = "\"";
    public const string Apostrophe = "'";
    public const string Tab = "\t";

    public static bool IsNumeric(string value)
    {
      decimal sngValue;
      return decimal.TryParse(value, out sngValue);
    }

    public static bool IsDate(string value)
    {
      DateTime dateValue;
      return DateTime.TryParse(value, out dateValue);
    }

    public static bool IsBool(string value)
    {
      bool b1 = DVConvert.ToBoolean(value, true);
      bool b2 = DVConvert.ToBoolean(value, false);

      return b1 == b2;
    }

    public static bool IsHex(string value)
    {
      for (int i = 0; i < value.Length; i++)
      {
        if ((value[i] < '0' || value[i] > '9') && (value[i] < 'A' || value[i] > 'F') && (value[i] < 'a' || value[i] > 'f'))
        {
          return false;
        }
      }
      return true;
    }

    public static string Chr(uint i)
    {
      return System.Convert.ToChar(i).ToString();
    }

    public static string Chr(int i)
    {
      return System.Convert.ToChar(i).ToString();
    }

    public static int Asc(char c)
    {
      return System.Convert.ToInt32(c);
    }

    public static int Asc(string s)
    {
      if (string.IsNullOrEmpty(s))
      {
        return 0;
      }

      return System.Convert.ToInt32(System.Convert.ToChar(s.Substring(0, 1)));
    }

    public static string NullStringToString(object s)
    {
      if (s == null)
      {
        return String.Empty;
      }
      else
      {
        return s.ToString();
      }
    }

    /// <summary>
    /// Links count Schriftzeichen zurückgeben
    /// </summary>
    /// <param name="s"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static string Left(this string s, int count)
    {
      if (count <= 0)
      {
        return String.Empty;
      }
      else
      {
        if (s.Length < count)
        {
          count = s.Length;
        }
        return s.Substring(0, count);
      }
    }

    /// <summary>
    /// Rechts count Schriftzeichen zurückgeben
    /// </summary>
    /// <param name="s"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static string Right(this string s, int count)
    {
      int len = s.Length;
      if (len <= count)
      {
        return s;
      }
      else
      {
        return s.Substring(len - count, count);
      }
    }

    /// <summary>
    /// Links und Rechts Schriftzeichen abschneiden
    /// </summary>
    /// <param name="s"></param>
    /// <param name="countCutLeft"></param>
    /// <param name="countCutRight"></param>
    /// <returns></returns>
    public static string CutLR(this string s, int countCutLeft, int countCutRight = 0)
    {
      string ret = s;

      if (countCutLeft > 0)
      {
        if (countCutLeft < ret.Length)
        {
          ret = s.Substring(countCutLeft);
        }
        else
        {
          return String.Empty;
        }
      }

      if (countCutRight > 0)
      {
        if (countCutRight < ret.Length)
        {
          return ret.Substring(0, ret.Length - countCutRight);
        }
        else
        {
          return String.Empty;
        }
      }
      return ret;
    }

    /// <summary>
    /// String ab einer bestimmten Pos
    /// </summary>
    /// <param name="s"></param>
    /// <param name="startPos"> Startposition im String (0 = erstes Zeichen im String) </param>
    /// <returns></returns>
    public static string Mid(this string s, int startPos)
    {
      if (startPos >= s.Length)
      {
        return string.Empty;
      }
      else
      {
        return s.Substring(startPos);
      }
    }

    /// <summary>
    /// String ab einer bestimmten Pos und bis Anzahl Zeichen
    /// </summary>
    /// <param name="s"></param>
    /// <param name="startPos"> Startposition im String (0 = erstes Zeichen im String) </param>
    /// <param name="count"> Anzahl der Zeichen (negativ = bis zum Ende) </param>
    /// <returns></returns>
    public static string Mid(this string s, int startPos, int count)
    {
      if (startPos >= s.Length)
      {
        return string.Empty;
      }
      else
      {
        if (count < 0 || startPos + count > s.Length)
        {
          return s.Substring(startPos);
        }
        else
        {
          return s.Substring(startPos, count);
        }
      }
    }

    /// <summary>
    /// gibt den übergebenen Parameter als mögliches Kommandozeilenparameter zurück
    /// zB SQL Auto: Select * from auto => kann nicht als Kommandozeile verwendet werden
    /// Diese Funktion erkennt Leerzeichen im Parameter und fasst ihn in "" ein
    /// </summary>
    /// <param name="para"></param>
    /// <returns></returns>
    public static string QuotedStringCmd(string para)
    {
      if (para.Contains(" ") && para.Left(1) != "\"" && para.Right(1) != "\"")
      {
        para = "\"" + para + "\"";
      }

      return para;
    }

    /// <summary>
    /// Quoted Strings mit Anführungszeichen verpackte Strings in normale Strings umwandeln
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string QuotedStringToString(string value)
    {
      if (value.Length > 1)
      {
        if (value[0] == '\"' || value[value.Length - 1] == '\"')
        {
          return value.Substring(1, value.Length - 2);
        }
        else
        {
          return value;
        }
      }
      else
      {
        return value;
      }
    }

    public static string StringToQuotedString(string value)
    {
      return "\"" + value + "\"";
    }

    public static string StringToQuotedString2(string value)
    {
      if (value.Left(1) != "\"" && value.Right(1) != "\"")
      {
        return "\"" + value + "\"";
      }
      else
      {
        return value;
      }
    }

    public static int CountSearchPatternInString(string s, string searchPattern, bool compareCaseSensitiv)
    {
      string searchString = s;
      string sp = searchPattern;
      int start = 0;
      int iCount = 0;
      int iSPLen = searchPattern.Length;

      if (!compareCaseSensitiv)
      {
        searchString = searchString.ToUpper();
        sp = sp.ToUpper();
      }

      while (start >= 0)
      {
        //gesuchtes Pattern in der Basis String raussuchen, wenn 
        //vorhanden, Variable start auf die Position des gefundenen
        //Strings setzen
        start = searchString.IndexOf(sp, start);
        if (start >= 0)
        {
          //neue Pos in den Basis String wird gesetzt
          start = start + iSPLen;
          iCount++;
        }
      }

      return iCount;
    }

    /// <summary>
    /// Liefert nur die ersten X Elemente des Strings (zb erste 3 Zeilen, erste 3 Worte etc...)
    /// </summary>
    /// <param name="s"> Der auszulesende String </param>
    /// <param name="delimiter"> Das Trennzeichen (zb Leerzeichen, CR/LF etc...) </param>
    /// <param name="countElements"> Wieviele Elemente sollen ausgelesen werden </param>
    /// <returns></returns>
    public static string GetFirstXElementsFromString(string s, string delimiter, int countElements)
    {
      int lastPos = 0;
      int iLenDelimiter = delimiter.Length;
      int iFoundPos = 0;

      while (lastPos >= 0)
      {
        //geszuchtes Pattern im basis String raussuchen, wenn 
        //vorhanden, Variable start auf die Position des gefundenen
        //Strings setzen
        lastPos = s.IndexOf(delimiter, lastPos);
        if (lastPos >= 0)
        {
          //Pos wurde gefunden
          iFoundPos++;
          if (iFoundPos == countElements)
          {
            //gesuchte Pos wurde gefunden
            return Left(s, lastPos);
          }
          else
          {
            //Counter für nächstes Delimiter im SOurce setzen
            lastPos += iLenDelimiter;
          }
        }
      }

      //nicht gefunden wurde => gesamten Text zurückgeben
      return s;
    }

    /// <summary>
    /// Gibt einen String als mit CR getrennte Liste von Strings zurück
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static List<string> StringToStringList(string s)
    {
      return StringToStringList(s, StringTools.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Teilt einen String an delimiter in eine Liste (leere Einträge entfallen)
    /// </summary>
    public static List<string> StringToStringList(this string s, string delimiter)
    {
      return StringToStringList(s, delimiter, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Zählt Buchstaben wie Excel-Spalten hoch: "A" -> "B", "Z" -> "AA", "az" -> "ba"
    /// </summary>
    public static string IncrementChar(string s)
    {
      char[] chars = s.ToCharArray();
      for (int i = chars.Length - 1; i >= 0; i--)
      {
        if (chars[i] != 'Z' && chars[i] != 'z')
        {
          chars[i]++;
          return new string(chars);
        }
        chars[i] = chars[i] == 'Z' ? 'A' : 'a';
      }
      return (s.Length > 0 && char.IsLower(s[0]) ? "a" : "A") + new string(chars);
    }

    /// <summary>
    /// Zahlenformat (z.B. "0.00") mit so vielen Kommastellen, wie die Grösse von referenceValue
    /// verlangt: ab level0Value minKommastellen, je Faktor 10 darunter eine Stelle mehr, höchstens
    /// maxKommastellen
    /// </summary>
    public static string GetNumberFormatAdaptiv(double referenceValue, long level0Value, int minKommastellen = 0, int maxKommastellen = 3)
    {
      int digits = minKommastellen;
      for (double limit = level0Value; Math.Abs(referenceValue) < limit && digits < maxKommastellen && limit > 0; limit /= 10)
        digits++;
      return digits > 0 ? "0." + new string('0', digits) : "0";
    }

    public static List<string> StringToStringList(this string s, string delimiter, StringSplitOptions options)
    {
      string[] aValues = s.Split(new string[] { delimiter }, options);
      List<string> list = new List<string>(aValues.Length);
      list.AddRange(aValues);

      return list;
    }

    public static List<string> StringToStringList(this string s, string delimiter, StringSplitOptions options, bool applyTrim)
    {
      string[] aValues = s.Split(new string[] { delimiter }, options);

      List<string> list = new List<string>(aValues.Length);

      if (!applyTrim)
      {
        list.AddRange(aValues);
      }
      else
      {
        if (options == StringSplitOptions.RemoveEmptyEntries)
        {
          foreach (string val in aValues)
          {
            string tval = val.Trim();
            if (tval != string.Empty)
            {
              list.Add(tval);
            }
          }
        }
        else
        {
          foreach (string val in aValues)
          {
            list.Add(val.Trim());
          }
        }
      }

      return list;
    }

    public static string StringListToString(List<string> myList, string delimiter)
    {
      //string erzeuen
      int iCount = myList.Count;

      if (iCount == 0)
      {
        return string.Empty;
      }

      iCount--;

      StringBuilder builder = new StringBuilder(4096);
      for (int i = 0; i < iCount; i++)
      {
        builder.Append(myList[i]);
        builder.Append(delimiter);
      }

      builder.Append(myList[iCount]);
      return builder.ToString();
    }

    public static List<string> StringArrayToList(string[] saValues)
    {
      int iCount = saValues.Length;

      if (iCount == 0)
      {
        return new List<string>();
      }

      List<string> list = new List<string>(iCount);

      int iLow = saValues.GetLowerBound(0);
      int iUp = saValues.GetUpperBound(0);
      for (int i = iLow; i <= iUp; i++)
      {
        list.Add(saValues[i]);
      }

      return list;
    }

    /// <summary>
    /// Liste als String ausgeben
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="myList"></param>
    /// <param name="delimiter"></param>
    /// <returns></returns>
    public static string ListToString<T>(List<T> myList, string delimiter)
    {
      if (myList == null)
        return String.Empty;

      //string erzeuen
      int iCount = myList.Count;

      if (iCount == 0)
        return String.Empty;

      iCount--;

      StringBuilder builder = new StringBuilder(10 * 1024);
      for (int i = 0; i < iCount; i++)
      {
        builder.Append(myList[i].ToString());
        builder.Append(delimiter);
      }

      builder.Append(myList[iCount].ToString());
      return builder.ToString();
    }

    /// <summary>
    /// String mit einem Trennzeichen anhand des Trennzeichen in eine Liste umwandeln
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="s"></param>
    /// <param name="delimiter"></param>
    /// <returns></returns>
    public static List<T> StringToList<T>(string s, string delimiter, StringSplitOptions options)
    {
      string[] aValues = s.Split(new string[] { delimiter }, options);
      List<T> list = new List<T>(aValues.Length);
      foreach (string item in aValues)
      {
        T value = (T)Convert.ChangeType(item, typeof(T));
        list.Add(value);
      }
      return list;
    }

    public static T[,] ListTo2DArray<T>(List<T> myList, bool vertical)
    {
      T[,] arr;

      if (vertical)
      {
        arr = new T[myList.Count, 1];
        for (int i = 0; i < myList.Count; i++)
        {
          arr[i, 0] = myList[i];
        }
      }
      else
      {
        arr = new T[1, myList.Count];
        for (int i = 0; i < myList.Count; i++)
        {
          arr[0, i] = myList[i];
        }
      }

      return arr;
    }

    /// <summary>
    /// erhält einen String mit getrennten CR/LF sowie Kommentaren und
    /// gibt eine Liste von Strings mit den Feldern zurück -
    /// Kommentare werden abgeschnitten diese müssen
    /// </summary>
    /// <param name="s">der Inhalt der Konfig Datei als String</param>
    /// <param name="delimiter"></param>
    /// <param name="CommentDelimiter"></param>
    /// <returns>eine Liste von Strings mit den Feldern - Konfig Datei könnte so aussehen:
    /// A,B,C,D ; Beschreibung
    /// C,D
    /// A,B()a
    /// </returns>
    public static List<string> MultiLineConfigStringToStringList(string s, string delimiter = ",", string CommentDelimiter = ";")
    {
      List<string> list = new List<string>(20);

      s = s.Replace(StringTools.NewLine, StringTools.CR);
      s = s.Replace(StringTools.LF, StringTools.CR);

      List<string> llines = StringTools.StringToStringList(s, StringTools.CR, StringSplitOptions.RemoveEmptyEntries);

      for (int i = 0; i < llines.Count; i++)
      {
        int iPos = llines[i].IndexOf(';');
        if (iPos >= 0)
        {
          llines[i] = Left(llines[i], iPos).Trim();
        }
        else
        {
          llines[i] = llines[i].Trim();
        }
      }

      for (int i = 0; i < llines.Count; i++)
      {
        if (llines[i] != String.Empty)
        {
          List<string> li = StringTools.StringToStringList(llines[i], delimiter, StringSplitOptions.RemoveEmptyEntries, true);
          for (int k = 0; k < li.Count; k++)
          {
            list.Add(li[k]);
          }
        }
      }

      return list;
    }

    /// <summary>
    /// ermittelt die erstes druckbare Zeichen > 32
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static int PosOfFirstPrintCharacter(string s)
    {
      for (int i = 0; i < s.Length; i++)
      {
        if (s[i] > 32)
        {
          return i;
        }
      }

      return -1;
    }

    /// <summary>
    /// schneidet führende und aufhängende nicht alphanumerische Zeichen im String ab
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string SuperTrim(string s)
    {
      int start = -1;
      int end = -1;

      for (int i = 0; i < s.Length; i++)
      {
        if (Asc(s[i]) > 32)
        {
          //Start Zeichen gefunden
          start = i;
          break;
        }
      }

      if (start == -1)
      {
        //nur unprintbare Zeichen gefunden
        return string.Empty;
      }

      for (int i = s.Length - 1; i >= start; i--)
      {
        if (Asc(s[i]) > 32)
        {
          //End Zeichen gefunden
          end = i;
          break;
        }
      }

      return s.Substring(start, end - start + 1);
    }

    /// <summary>
    /// trimmt jeden String in einem Array
    /// </summary>
    /// <param name="aValues"></param>
    /// <returns></returns>
    public static void TrimAll(string[] aValues)
    {
      for (int i = 0; i < aValues.Length; i++)
      {
        aValues[i] = aValues[i].Trim();
      }
    }

    public static void TrimAll(List<string> aValues)
    {
      for (int i = 0; i < aValues.Count; i++)
      {
        aValues[i] = aValues[i].Trim();
      }
    }

    /// <summary>
    /// schneidet das erste 0Byte ab
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string Trim0R(string s)
    {
      for (int i = s.Length - 1; i >= 0; i--)
      {
        if (s[i] != 0)
        {
          return s.Left(i + 1);
        }
      }

      return string.Empty;
    }

    public static List<string> CompressStringArray(this string[] myArray)
    {
      List<string> l = new List<string>(myArray.Length);
      for (int i = 0; i < myArray.Length; i++)
      {
        if (string.IsNullOrEmpty(myArray[i]) == false)
        {
          l.Add(myArray[i]);
        }
      }

      for (int i = 0; i < l.Count; i++)
      {
        myArray[i] = l[i];
      }

      for (int i = l.Count; i < myArray.Length; i++)
      {
        myArray[i] = string.Empty;
      }

      return l;
    }

    /// <summary>
    /// replace Erweiterung um case sensitive Eigenschaft
    /// </summary>
    /// <param name="s"></param>
    /// <param name="searchPattern"></param>
    /// <param name="replacePattern"></param>
    /// <param name="casesensitiv"></param>
    /// <returns></returns>
    public static string ReplaceEx(this string s, string searchPattern, string replacePattern, bool casesensitiv = true)
    {
      if (casesensitiv)
      {
        return s.Replace(searchPattern, replacePattern);
      }
      else
      {
        //alte VB String Funktion verwenden die richtig case insensitiv arbeitet bzw auch umlaute beachtet
        return Microsoft.VisualBasic.Strings.Replace(s, searchPattern, replacePattern, Compare: Microsoft.VisualBasic.CompareMethod.Text);
      }
    }

    /// <summary>
    /// Searches left of pos (at most maxIter characters) for one of the stop strings and returns
    /// its index. The start of the text counts as a stop before index 0, so -1 means either that
    /// the start was reached or that nothing was found within maxIter characters.
    /// </summary>
    public static int SearchLeft(string s, int pos, List<string> stopChars, int maxIter)
    {
      for (int i = pos - 1; i >= 0 && pos - i <= maxIter; i--)
      {
        if (stopChars.Contains(s.Substring(i, 1)))
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Searches right of pos (at most maxIter characters) for one of the stop strings and returns
    /// its index; the end of the text counts as a stop at s.Length. -1 if nothing is found within
    /// maxIter characters.
    /// </summary>
    public static int SearchRight(string s, int pos, List<string> stopChars, int maxIter)
    {
      for (int i = pos + 1; i - pos <= maxIter; i++)
      {
        if (i >= s.Length || stopChars.Contains(s.Substring(i, 1)))
          return i;
      }
      return -1;
    }

    public static bool IsValidEmail(string text)
    {
      Regex regex = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
      return regex.IsMatch(text);
    }

    public static bool MatchSearchString(this string s, string searchpattern, bool casesensitiv = true)
    {
      if (string.IsNullOrEmpty(searchpattern))
      {
        return true;
      }

      searchpattern = searchpattern.Trim();

      if (searchpattern == "*" || searchpattern == "**")
      {
        return true;
      }

      if (!casesensitiv)
      {
        searchpattern = searchpattern.ToLower();
        s = s.ToLower();
      }

      int len = searchpattern.Length;
      if (searchpattern[0] == '*')
      {
        if (searchpattern[len - 1] == '*')
        {
          return s.Contains(CutLR(searchpattern, 1, 1));
        }
        return (Right(s, len - 1) == searchpattern.Substring(1));
      }

      if (searchpattern[len - 1] == '*')
      {
        return Left(s, len - 1) == searchpattern.Substring(0, len - 1);
      }

      //Unbekanntes Muster kann verwendet werden, muss aber noch zerlegt werden
      int iPos1 = searchpattern.IndexOf('*');
      if (iPos1 > 0)
      {
        if (Left(s, iPos1) == Left(searchpattern, iPos1))
        {
          if (Right(s, len - iPos1 - 1) == searchpattern.Substring(iPos1 + 1))
          {
            //Gefunden
            return true;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }

      if (s == searchpattern)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// ersetzt RegEx Steuerchars im Search Pattern und wendet dann den RegEx Match an
    /// </summary>
    /// <param name="s"></param>
    /// <param name="searchpattern"></param>
    /// <param name="casesensitiv"></param>
    /// <returns></returns>
    public static bool MatchSearchStringEx(this string s, string searchpattern, bool casesensitiv = true)
    {
      if (searchpattern == "*")
      {
        return true;
      }

      if (s == string.Empty && searchpattern == string.Empty)
      {
        return true;
      }

      //alle RegEx Steuerchars muss das \ vorangestellt werden
      //die Liste ist nicht erschöpfend und muss erweitert werden -
      //bzw sollten die nicht regexpchars des Searchpatterns nicht vorher ersetzt werden
      searchpattern = searchpattern.Replace("+", @"\+");
      searchpattern = searchpattern.Replace("|", @"\|");
      searchpattern = searchpattern.Replace("{", @"\{");
      searchpattern = searchpattern.Replace("[", @"\[");
      searchpattern = searchpattern.Replace("(", @"\(");
      searchpattern = searchpattern.Replace("}", @"\}");
      searchpattern = searchpattern.Replace("]", @"\]");
      searchpattern = searchpattern.Replace(")", @"\)");
      searchpattern = searchpattern.Replace("^", @"\^");
      searchpattern = searchpattern.Replace("$", @"\$");
      searchpattern = searchpattern.Replace(".", @"\.");
      searchpattern = searchpattern.Replace("#", @"\#");

      string originalpattern = String.Empty;

      if (searchpattern.Left(1) != "*")
      {
        originalpattern = "^" + searchpattern;
      }
      else
      {
        originalpattern = CutLR(searchpattern, 1, 0);
      }

      if (originalpattern.Right(1) != "*")
      {
        originalpattern = originalpattern + "$";
      }
      else
      {
        originalpattern = CutLR(originalpattern, 0, 1);
      }

      //jedes nicht mit \ versehene * durch .* ersetzen - damit wirds zum RegEx - Muster
      for (int i = 1; i < originalpattern.Length; i++)
      {
        if ((originalpattern[i] == '*') && (originalpattern[i - 1] != '\\'))
        {
          originalpattern = originalpattern.Left(i) + ".*" + originalpattern.Substring(i + 1);
          i++;
        }
      }

      if (originalpattern.Length > 0 && originalpattern[0] == '?')
      {
        originalpattern = "." + originalpattern.Substring(1);
      }

      //jedes nicht mit \ versehene ? durch . ersetzen - damit wirds zum RegEx - Muster
      for (int i = 1; i < originalpattern.Length; i++)
      {
        if ((originalpattern[i] == '?') && (originalpattern[i - 1] != '\\'))
        {
          originalpattern = originalpattern.Left(i) + "." + originalpattern.Substring(i + 1);
        }
      }

      RegexOptions op = RegexOptions.None;
      if (!casesensitiv)
      {
        op = RegexOptions.IgnoreCase;
      }

      return Regex.IsMatch(s, originalpattern, op);
    }

    /// <summary>
    /// gibt den .net Typnamen als String zurück (wird in VBA oft zur Planung der Verarbeitungvariante benötigt)
    /// </summary>
    /// <param name="myObject"></param>
    /// <returns></returns>
    public static string TypeName(object myObject)
    {
      return Microsoft.VisualBasic.Information.TypeName(myObject);
    }



    /// <summary>
    /// extrahiert aus einem String nur die Zahlen (kopiert - s ist immer noch intakt)
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string OnlyNumbers(string s)
    {
      StringBuilder b = new StringBuilder(s.Length);

      for (int i = 0; i < s.Length; i++)
      {
        if (Char.IsDigit(s[i]))
        {
          b.Append(s[i]);
        }
      }

      return b.ToString();
    }

    /// <summary>
    /// löscht alle chars im String die Ziffer sind
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string NoNumbers(string s)
    {
      StringBuilder b = new StringBuilder(s, s.Length);

      for (int i = s.Length - 1; i >= 0; i--)
      {
        if (Char.IsDigit(s[i]))
        {
          b.Remove(i, 1);
        }
      }

      return b.ToString();
    }

    /// <summary>
    /// prüft und gibt true zurück wenn nur 0-9 im String enthalten
    /// ist
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static bool ContainsOnlyNumbers(string s)
    {
      for (int i = 0; i < s.Length; i++)
      {
        if (s[i] < '0' || s[i] > '9')
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// löscht solange 0-9 oder spezial chars (nicht alpha) vom string links
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string RemoveNumbersLeft(string s)
    {
      for (int i = 0; i < s.Length; i++)
      {
        if (!Char.IsDigit(s[i]))
        {
          return s.Substring(i);
        }
      }

      return String.Empty;
    }

    /// <summary>
    /// löscht alle chars im String die Ziffer sind
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string RemoveNumbersRight(string s)
    {
      for (int i = s.Length - 1; i >= 0; i--)
      {
        if (!Char.IsDigit(s[i]))
        {
          return s.Substring(0, i + 1);
        }
      }

      return String.Empty;
    }

    /// <summary>
    /// gibt den Text rechts der letzten Ziffer zurück, z.B. "12 pt" ergibt " pt" (ohne Ziffer den ganzen Text)
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string NoNumbersRight(string s)
    {
      for (int i = s.Length - 1; i >= 0; i--)
      {
        if (Char.IsDigit(s[i]))
        {
          return Right(s, s.Length - i - 1);
        }
      }

      return s;
    }

    /// <summary>
    /// gibt einen String zurück bis die erste Ziffer im Text kommt
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string NoNumbersLeft(string s)
    {
      for (int i = 0; i < s.Length; i++)
      {
        if (Char.IsDigit(s[i]))
        {
          return Left(s, i);
        }
      }

      return s;
    }

    /// <summary>
    /// gibt einen String zurück in dem nur die letzten Ziffern
    /// stehen
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string GetNumbersFromRight(string s)
    {
      for (int i = s.Length - 1; i >= 0; i--)
      {
        if (!Char.IsDigit(s[i]))
        {
          return Right(s, s.Length - i - 1);
        }
      }

      return s;
    }

    /// <summary>
    /// returns only the first numbers starting from left - ignoring leading non digits
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string GetNumbersFromLeft(string s)
    {
      for (int i = 0; i < s.Length; i++)
      {
        if (!Char.IsDigit(s[i]))
        {
          return Left(s, i);
        }
      }

      return s;
    }

    /// <summary>
    /// entfernt die letzten x Ziffern wenn sinnvoll auch internationale Kennungs-Nr
    /// </summary>
    /// <param name="s"></param>
    /// <param name="removeDigitsFromRight"></param>
    /// <param name="removeIntVorwahl"></param>
    /// <returns></returns>
    public static string GetMainTelNr(string s, int removeDigitsFromRight, bool removeIntVorwahl)
    {
      if (String.IsNullOrEmpty(s))
      {
        return s;
      }

      //genug Ziffern von rechts nach links durchgehen
      int pos = s.Length - 1;
      while (removeDigitsFromRight > 0 && pos >= 0)
      {
        //wenn Ziffer gefunden wird dann zählen
        if (Char.IsDigit(s[pos]))
        {
          removeDigitsFromRight--;
        }
        pos--;
      }

      string telnr = s.Substring(0, pos + 1);

      if (removeIntVorwahl)
      {
        telnr = RemoveIntTelVorwahl(telnr);
      }

      return telnr;
    }

    /// <summary>
    /// entfernt führende internationale Kennung +XX  bzw 0043 
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string RemoveIntTelVorwahl(string s)
    {
      if (String.IsNullOrEmpty(s))
      {
        return s;
      }

      if (s[0] != '+')
      {
        return s;
      }

      for (int i = 1; i < s.Length; i++)
      {
        //in ganze Zahl Umwandeln die sein Ende findet
        if (s[i] < '0' || s[i] > '9')
        {
          string afterCountryId = s.Substring(i + 1).Trim();

          if (afterCountryId.Left(3) == "(0)")
          {
            return "0" + afterCountryId.Substring(3);
          }
          else if (afterCountryId.Left(2) == "0)")
          {
            return "0" + afterCountryId.Substring(2);
          }

          return "0" + afterCountryId;
        }
      }

      //evtl sind keine Leerzeichen verwendet wurden
      return s;
    }

    /// <summary>
    /// returns the decimal separator char
    /// </summary>
    /// <returns></returns>
    public static char GetDecimalSeparator()
    {
      double value = 1.5;

      string s = value.ToString("0.0");

      //filter decimal separator out of string
      return s[1];
    }

    public static char GetThousendSeparator()
    {
      int value = 1000;

      string s = value.ToString("#,##0");

      //filter thousend separator out of string
      return s[1];
    }

    /// <summary>
    /// extrahiert einen Wert von links -> 100-700 -> 100 , -700kg => -700 (", +, -, Zahlen, Dezimaltrennzeichen und TausenderTrennzeichnen)
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string ExtractValueLeft(string s)
    {
      //get all characters that make up a number
      char thousendSeparator = GetThousendSeparator();
      char decimalSeparator = GetDecimalSeparator();

      for (int i = 0; i < s.Length; i++)
      {
        if (i == 0)
        {
          if (!char.IsDigit(s[i]))
          {
            if (s[i] != '-' && s[i] != '+')
            {
              return String.Empty;
            }
          }
        }
        else
        {
          if (!char.IsDigit(s[i]))
          {
            if ((s[i] != thousendSeparator) && (s[i] != decimalSeparator))
            {
              return s.Substring(0, i);
            }
          }
        }
      }

      return s;
    }

    /// <summary>
    /// Erzeugt eine eindeutige Id unter Verwendung des Maschinennamens etc... 
    /// </summary>
    /// <returns></returns>
    static int iRandomCounter = 100;
    public static string CreateUniqueID()
    {
      DateTime now = DateTime.Now;
      long offset = -1 * new DateTime(2000, 1, 1).Ticks;
      now = now.AddTicks(offset);
      long nr = now.Ticks;
      if (nr < 0)
      {
        nr = nr * -1;
      }

      //Tick Frequenz ist 100ns
      //bei base 36 dafür werden 8 Zeichen benötigt 36^8=27Mrd => ein Zeichen => 10ns Dauerinkrementierung

      //mit dieser Berechnung nutze ich von 2000-2140 => 1:16 bzw da der rest anteil von der tickfrequenz wird um ein zusätliches 0-35 incrementiert
      //Berechnung https://msdn.microsoft.com/en-us/library/system.datetime.ticksperday(v=vs.110).aspx
      string s = DVConvert.ConvertDezToAny(Convert.ToInt32(nr / 100000000), 36);

      int counter;
      lock (oRandomCounterLock)
      {
        iRandomCounter++;
        if (iRandomCounter > 1200)
        {
          //wir haben ein lange genng Zähler ;-(
          iRandomCounter = 36;
        }
        counter = iRandomCounter;
      }

      s = s + DVConvert.ConvertDezToAny(counter, 36);

      return Environment.MachineName + Environment.UserName + s;
    }

    static int iRandomCounter2 = 0;
    private static readonly object oRandomCounterLock = new object();
    /// <summary>
    /// Erzeugt eine eindeutige Id unter fixer Länge von 10 Zeichen unter Verwendung der Ticks
    /// (maximal 1,6Mio Operationen pro Sekunde möglich!)
    /// 
    /// </summary>
    /// <returns></returns>
    [CodeParserAttribute(FunctionName = "CreateUniqueID2", Description = "Id mit einer fixen Länge von 10 Zeichen; max 1.6Mio pro Sekunde")]
    public static string CreateUniqueID2()
    {
      DateTime now = DateTime.Now;
      long offset = -1 * new DateTime(2000, 1, 1).Ticks;
      now = now.AddTicks(offset);
      long nr = now.Ticks;
      if (nr < 0)
      {
        nr = nr * -1;
      }

      //Tick Frequenz ist 100ns
      //bei base 36 dafür werden 8 Zeichen benötigt 36^8=27Mrd => ein Zeichen => 10ns Dauerinkrementierung

      //mit dieser Berechnung nutze ich von 2000-2140 => 1:16 bzw da der rest anteil von der tickfrequenz wird um ein zusätliches 0-35 incrementiert
      //Berechnung https://msdn.microsoft.com/en-us/library/system.datetime.ticksperday(v=vs.110).aspx
      string s = DVConvert.ConvertDezToAny(Convert.ToInt32(nr / 10000000), 36).PadLeft(6, '0');

      int counter;
      lock (oRandomCounterLock)
      {
        if (iRandomCounter2 == 0)
        {
          //beim 1x den Aufruf wird ein Zufallsstartwert ausgelöst - bei der Datenbankinitialiserung ensprechend sichergestellt
          iRandomCounter2 = (new Random()).Next(1, 1600000);
        }
        else
        {
          System.Threading.Interlocked.Increment(ref iRandomCounter2);
        }
        if (iRandomCounter2> 1600000)
        {
          //wir haben ein lange genng Zähler ;-(
          iRandomCounter2 = 1;
        }
        counter = iRandomCounter2;
      }

      s = s + DVConvert.ConvertDezToAny(counter, 36).PadLeft(4, '0');

      return s;
    }

    static int iRandomCounter3 = 0;

    /// <summary>
    /// Erzeuge eine IDs mit 8 Zeichen länge - Zeitstempel von 2008 - für GLACid
    /// Version 2 erzeugt akkurate Zeitstempel aber bei mehrern Stationen kommt es zu dopplungen
    /// </summary>
    /// <returns></returns>
    public static string CreateUniqueID3()
    {
      DateTime now = DateTime.Now;
      long offset = -1 * new DateTime(2008, 1, 1).Ticks;
      now = now.AddTicks(offset);
      long nr = now.Ticks;
      if (nr < 0)
      {
        nr = nr * -1;
      }

      //Tick Frequenz ist 100ns
      //bei base 36 führt 100ns (1/10Mio) Zähler zu 
      //1Sek => 9524
      //1Min => 0x0038A570 (572 woche, 286 so/mo, 190 der/do, 143 di/fr, 114 mo/sa, 95 sonst -> grundlast 90 
      //1h => 0xDCA2000 (343020) aber mo/sa aus 90 => 242 

      //bei base 36 dafür werden 8 Zeichen benötigt(36^8=27Mrd.-rest reicht) => ein Zeichen => 1Mio änderung  => 100ms Dauerinkrementierung
      //10 Zeichen würde 1/1000 (36^10=3651Bio.) bedeuten

      //mit dieser Berechnung nutze ich von 2008-2040 => 32Jahre = 1:32 bzw da der rest anteil von der tickfrequenz wird um ein zusätliches 0-35 incrementiert
      //Berechnung https://msdn.microsoft.com/en-us/library/system.datetime.ticksperday(v=vs.110).aspx
      string s = DVConvert.ConvertDezToAny(Convert.ToInt32(nr / 1000000000), 36);

      if (iRandomCounter3 == 0)
      {
        //beim 1x den Aufruf wird ein Zufallsstartwert ausgelöst - bei der Datenbankinitialiserung ensprechend sichergestellt
        iRandomCounter3 = (new Random()).Next(37, 1290);
      }
      else
      {
        iRandomCounter3++;
      }

      if (iRandomCounter3 > 1290)
      {
        //wir haben ein lange genng Zähler ;-(
        iRandomCounter3 = 37;
      }

      s = s + DVConvert.ConvertDezToAny(iRandomCounter3, 36);

      return s;
    }

    public static string CreateZipGUID()
    {
      Guid g = Guid.NewGuid();

      //zip Filemanifest darf keine Bindestriche drin haben sonst bricht die Anwendung 0x800702E4
      return g.ToString().Replace("-", String.Empty);
    }

    /// <summary>
    /// verschlüsselt einen String
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string CryptString(string s)
    {
      int[] key = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
      int keycount = key.Length;
      StringBuilder b = new StringBuilder(s.Length * 2);
      int keyPos = 0;
      for (int i = 0; i < s.Length; i++)
      {
        int chr = Convert.ToInt32(s[i]);
        int val1 = (chr / 16);
        int val2 = chr % 16;

        val1 = val1 + key[keyPos] + 65;
        val2 = val2 + key[keyPos] + 65;

        b.Append(Convert.ToChar(val1));
        b.Append(Convert.ToChar(val2));

        keyPos++;
        if (keyPos >= keycount)
        {
          keyPos = 0;
        }
      }
      return b.ToString();
    }

    /// <summary>
    /// entschlüsselt einen vorher verschlüsselten String
    /// </summary>
    /// <param name="pw"></param>
    /// <returns></returns>
    public static string DeCryptString(string pw)
    {
      if (pw.Length % 2 != 0)
      {
        return String.Empty;
      }

      int[] key = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
      int keycount = key.Length;
      StringBuilder b = new StringBuilder(pw.Length / 2);
      int keyPos = 0;

      for (int pos = 0; pos < pw.Length; pos = pos + 2)
      {
        int v1 = Convert.ToInt32(pw[pos]) - key[keyPos] - 65;
        int v2 = Convert.ToInt32(pw[pos + 1] - key[keyPos] - 65);

        b.Append(Convert.ToChar((v1 * 16) + v2));

        keyPos++;
        if (keyPos >= keycount)
        {
          keyPos = 0;
        }
      }
      return b.ToString();
    }

    //https://www.codeproject.com/articles/345165/simple-string-symmetric-encryption-decryption-clas
    public static string EncryptMessage(string plainMessage, String password)
    {
      try
      {
        var des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();

        des.IV = new byte[8];

        // Create CryptoStream
        des.Key = DeriveMessageKey(password);

        var ms = new System.IO.MemoryStream(plainMessage.Length * 2);
        var encStream = new System.Security.Cryptography.CryptoStream(ms, des.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

        var plainBytes = System.Text.Encoding.UTF8.GetBytes(plainMessage);
        encStream.Write(plainBytes, 0, plainBytes.Length);
        encStream.FlushFinalBlock();

        //read out encrypted content into MemStream
        byte[] buffer = new byte[ms.Length];
        ms.Position = 0;
        ms.Read(buffer, 0, (int)ms.Length);
        encStream.Close();

        return System.Convert.ToBase64String(buffer);
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// the 128 bit key of a password as CryptoAPI's CryptDeriveKey(MD5) gives it: the MD5 hash of the
    /// password; computed directly where the runtime (mono) has no CryptoAPI
    /// </summary>
    private static byte[] DeriveMessageKey(string password)
    {
      try
      {
        var pdb = new System.Security.Cryptography.PasswordDeriveBytes(password, new byte[0]);
        return pdb.CryptDeriveKey("RC2", "MD5", 128, new byte[8]);
      }
      catch (NotSupportedException)
      {
        using (var md5 = System.Security.Cryptography.MD5.Create())
          return md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(password));
      }
    }

    public static string DecryptMessage(string encryptedBase64, String password)
    {
      try
      {
        var des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();

        des.IV = new byte[8];

        // Create CryptoStream
        des.Key = DeriveMessageKey(password);

        //read in encrypted Content
        var cryptBytes = System.Convert.FromBase64String(encryptedBase64);

        var ms = new System.IO.MemoryStream(encryptedBase64.Length);
        // write out encrypted content into MemStream
        var decStream = new System.Security.Cryptography.CryptoStream(ms, des.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

        decStream.Write(cryptBytes, 0, cryptBytes.Length);
        decStream.FlushFinalBlock();

        // Read out the decrypted Value from the Memorystream
        byte[] buffer = new byte[ms.Length];
        ms.Position = 0;
        ms.Read(buffer, 0, (int)ms.Length);
        decStream.Close();

        return System.Text.Encoding.UTF8.GetString(buffer);
      }
      catch
      {
        return null;
      }
    }

    /// <summary>
    /// vergleicht 2 AppVersions Strings miteinander (xxx.yyy.zzz.fff)
    /// </summary>
    /// <param name="VersionNr1"></param>
    /// <param name="VersionNr2"></param>
    /// <returns> -1 wenn Nr1 < Nr2; 0 wenn Nr1 = Nr2; +1  wenn Nr1 > Nr2</returns>
    public static int CompareAppVersionString(string VersionNr1, string VersionNr2)
    {
      int Major1, Minor1, Revision1, Build1;
      SplitAppVersionString(VersionNr1, out Major1, out Minor1, out Revision1, out Build1);
      int Major2, Minor2, Revision2, Build2;
      SplitAppVersionString(VersionNr2, out Major2, out Minor2, out Revision2, out Build2);

      int[] aNr1 = new int[4] { Major1, Minor1, Revision1, Build1 };
      int[] aNr2 = new int[4] { Major2, Minor2, Revision2, Build2 };

      int iRet = 0;

      for (int i = 0; i < 4; i++)
      {
        if (aNr1[i] != aNr2[i])
        {
          if (aNr1[i] > aNr2[i])
          {
            iRet = 1;
          }
          else
          {
            iRet = -1;
          }
          i = 5;
        }
      }

      return iRet;
    }

    public static bool IsVersionString(string s)
    {
      int Major, Minor, Revision, Build;
      return SplitAppVersionString(s, out Major, out Minor, out Revision, out Build);
    }

    /// <summary>
    ///  splittet eine AppVersionsnummer in der üblichen Zerlegung
    /// </summary>
    /// <param name="VersionNr"></param>
    /// <param name="Major"></param>
    /// <param name="Minor"></param>
    /// <param name="Revision"></param>
    /// <param name="Build"></param>
    public static bool SplitAppVersionString(string VersionNr, out int Major, out int Minor, out int Revision, out int Build)
    {
      string vNr = VersionNr;
      if (vNr == "")
      {
        vNr = "0.0.0.0";
      }

      int cd = CountSearchPatternInString(vNr, ".", true);
      for (; cd < 3; cd++)
      {
        vNr = vNr + ".0";
      }

      string[] aV = vNr.Split('.');
      Major = DVConvert.ToInt(aV[0], -1);
      Minor = DVConvert.ToInt(aV[1], -1);
      Revision = DVConvert.ToInt(aV[2], -1);
      Build = DVConvert.ToInt(aV[3], -1);

      if (Major < 0 || Minor < 0 || Revision < 0 || Build < 0)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// extrahiert aus einem Versionszahlenstring die Majorversion
    /// </summary>
    /// <param name="Version"></param>
    /// <returns></returns>
    public static int ExtractMajorVersionFromAppVersionString(string Version)
    {
      int Major, Minor, Revision, Build;
      SplitAppVersionString(Version, out Major, out Minor, out Revision, out Build);

      return Major;
    }

    /// <summary>
    /// extrahiert aus einem Versionszahlenstring die Minorversion
    /// </summary>
    /// <param name="Version"></param>
    /// <returns></returns>
    public static int ExtractMinorVersionFromAppVersionString(string Version)
    {
      int Major, Minor, Revision, Build;
      SplitAppVersionString(Version, out Major, out Minor, out Revision, out Build);

      return Minor;
    }

    /// <summary>
    /// extrahiert aus einem Versionszahlenstring die Revision
    /// </summary>
    /// <param name="Version"></param>
    /// <returns></returns>
    public static int ExtractRevisionFromAppVersionString(string Version)
    {
      int Major, Minor, Revision, Build;
      SplitAppVersionString(Version, out Major, out Minor, out Revision, out Build);

      return Revision;
    }

    /// <summary>
    /// extrahiert aus einem Versionszahlenstring die Buildnr
    /// </summary>
    /// <param name="Version"></param>
    /// <returns></returns>
    public static int ExtractBuildNumberFromAppVersionString(string Version)
    {
      int Major, Minor, Revision, Build;
      SplitAppVersionString(Version, out Major, out Minor, out Revision, out Build);

      return Build;
    }

    public static Version ConvertStringToVersion(string versionNr)
    {
      int Major, Minor, Revision, Build;
      if (SplitAppVersionString(versionNr, out Major, out Minor, out Revision, out Build))
      {
        return new Version(Major, Minor, Revision, Build);
      }
      else
      {
        return new Version(0, 0, 0, 0);
      }
    }

    /// <summary>
    /// Parst einen String mit folgender Syntax: Kommando=Parameter, Komando=Komando ...
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static System.Collections.Specialized.NameValueCollection ParseString(string s)
    {
      return ParseString(s, '=', '"', ',');
    }

    /// <summary>
    /// Parst einen String mit selbst gewählter Syntax:  zB: CMD,Parameter","mit" Gänsefüßchen",TestZahl,1 2 3.145,Val1,False +++ +++ ATH0
    /// </summary>
    /// <param name="s"> Der Parametersstring </param>
    /// <param name="cmdDelimiter"> Das Trennzeichen erstes/zweites Token </param>
    /// <param name="txtDelimiter"> Optional zum Parameter; so erhält man einen String mit mehreren Spaces </param>
    /// <param name="argDelimiter"> Das Trennzeichen für mehrere Argumente </param>
    /// <returns></returns>
    public static System.Collections.Specialized.NameValueCollection ParseString(string s, char cmdDelimiter, char txtDelimiter, char argDelimiter)
    {
      string args = String.Empty;
      string cmd = String.Empty;
      var nvc = new NameValueCollection();

      s = s.Trim();
      if (s.Length == 0)
      {
        return nvc;
      }

      int pos = 0;

      while (pos >= 0)
      {
        //Kommando suchen
        int cmdEndPos = s.IndexOf(cmdDelimiter, pos);

        if (cmdEndPos >= 0)
        {
          //Kommando wurde gefunden
          cmd = s.Substring(pos, cmdEndPos - pos);
          cmd = cmd.Trim();

          //Parameter suchen
          cmdEndPos = cmdEndPos + 1;

          //Fake Delimiters vorhanden ?
          while ((cmdEndPos < s.Length) && Char.IsWhiteSpace(s, cmdEndPos)) //... Whitespaces überspringen
          {
            cmdEndPos++;
          }

          //Parameter beginnen mit dem nächst zu findenden Text- Delimiter
          //kann aber auch ein arg Delimiter sein;
          int txtdelCount = 0;
          while ((cmdEndPos < s.Length) && (s[cmdEndPos] == txtDelimiter))
          {
            cmdEndPos++;
            txtdelCount++;

            if (txtdelCount >= 3)
            {
              break;
            }
          }

          switch (txtdelCount)
          {
            case 0: //Kommaseperated Token
              {
                int txtEndPos = s.IndexOf(argDelimiter, cmdEndPos);
                if (txtEndPos == -1)
                {
                  args = s.Substring(cmdEndPos).Trim();
                  pos = -1; //das wars
                }
                else
                {
                  args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos).Trim();
                  pos = txtEndPos;
                }
                break;
              }
            case 1: //kommaseperated Text
              {
                //von da bis zum nächsten Text - Delimiter ist Inhalt für Parameter
                int txtEndPos = s.IndexOf(txtDelimiter, cmdEndPos);
                if (txtEndPos == -1)
                {
                  //soll eigentlich "nicht möglich" sein -> zB nvc.Add(CMD,Param+"Argument2,) -> Fehler
                  return nvc;
                }
                else
                {
                  args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos);
                  pos = s.IndexOf(argDelimiter, txtEndPos + 1);
                }
                break;
              }
            case 2: //CR/LF
              {
                int txtEndPos = cmdEndPos - 1;
                args = String.Empty;
                pos = s.IndexOf(argDelimiter, txtEndPos + 1);
                break;
              }
            case 3: //Slash
              {
                string endstring = txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString();
                int txtEndPos = s.IndexOf(endstring, cmdEndPos);
                if (txtEndPos == -1)
                {
                  //mit 4 " endet der Text
                  endstring = txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString();
                  txtEndPos = s.IndexOf(endstring, cmdEndPos);
                  if (txtEndPos == -1)
                  {
                    //mit 3 " endet der Text
                    endstring = txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString();
                    txtEndPos = s.IndexOf(endstring, cmdEndPos);
                    if (txtEndPos == -1)
                    {
                      return nvc;
                    }
                    else
                    {
                      //der mit 3 " begrenzte Text endet genau am Ende -> es gibt ein " als Nutzdaten
                      args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos);
                      pos = s.IndexOf(argDelimiter, txtEndPos + 3);
                    }
                  }
                  else
                  {
                    //man muss deshalb txtEndPos um 1 weiter setzen um das Fake - Ende als Nutzdaten anzuführen
                    txtEndPos++;
                    args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos);
                    pos = s.IndexOf(argDelimiter, txtEndPos + 3);
                  }
                }
                else
                {
                  //man muss deshalb pos um 2 weiter setzen um das Fake - Ende als Nutzdaten anzuführen
                  txtEndPos = txtEndPos + 2;
                  args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos);
                  pos = s.IndexOf(argDelimiter, txtEndPos + 3);
                }
                break;
              }
          }

          nvc.Add(cmd, args);

          if (pos >= 0)
          {
            pos++;
          }

        }
        else
        {
          pos = -1;
        }

      }

      return nvc;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="s"> Der Parametersstring </param>
    /// <returns></returns>
    public static IVariableCollection ParseStringEx(string s)
    {
      return ParseStringEx(s, '=', '"', ',', false);
    }

    /// <summary>
    /// Parst einen String mit Syntax: CMD,Parameter","mit" Gänsefüßchen",TestZahl,1 2 3.145,Val1,False +++ +++ ATH0
    /// bzw mit 3 Anführunsgszeichen einen Parameter einleiten der in 3 " endet 
    /// </summary>
    /// <param name="s"> Der Parametersstring </param>
    /// <param name="cmdDelimiter"> Das Trennzeichen erstes/zweites Token </param>
    /// <param name="txtDelimiter"> Optional zum Parameter; so erhält man einen String mit mehreren Spaces - kann auch 3 Zeichen lang sein! </param>
    /// <param name="argDelimiter"> Das Trennzeichen für mehrere Argumente </param>
    /// <returns></returns>
    public static IVariableCollection ParseStringEx(string s, char cmdDelimiter, char txtDelimiter, char argDelimiter, bool caseSensitive)
    {
      string args = String.Empty;
      string cmd = String.Empty;
      VariableCollection vc = new VariableCollection(caseSensitive, 10);

      s = s.Trim();
      if (s.Length == 0)
      {
        return vc;
      }

      int pos = 0;

      while (pos >= 0)
      {
        //Kommando suchen
        int cmdEndPos = s.IndexOf(cmdDelimiter, pos);

        if (cmdEndPos >= 0)
        {
          //Kommando wurde gefunden
          cmd = s.Substring(pos, cmdEndPos - pos);
          cmd = cmd.Trim();

          //Parameter suchen
          cmdEndPos = cmdEndPos + 1;

          //Fake Delimiters vorhanden ?
          while ((cmdEndPos < s.Length) && Char.IsWhiteSpace(s, cmdEndPos)) //... Whitespaces überspringen
          {
            cmdEndPos++;
          }

          //Parameter beginnen mit dem nächst zu findenden Text- Delimiter
          //kann aber auch ein arg Delimiter sein;
          int txtdelCount = 0;
          while ((cmdEndPos < s.Length) && (s[cmdEndPos] == txtDelimiter))
          {
            cmdEndPos++;
            txtdelCount++;

            if (txtdelCount >= 3)
            {
              break;
            }
          }

          switch (txtdelCount)
          {
            case 0: //Kommaseperated Token
              {
                int txtEndPos = s.IndexOf(argDelimiter, cmdEndPos);
                if (txtEndPos == -1)
                {
                  args = s.Substring(cmdEndPos).Trim();
                  pos = -1; //das wars
                }
                else
                {
                  args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos).Trim();
                  pos = txtEndPos;
                }
                break;
              }
            case 1: //kommaseperated Text
              {
                //von da bis zum nächsten Text - Delimiter ist Inhalt für Parameter
                int txtEndPos = s.IndexOf(txtDelimiter, cmdEndPos);
                if (txtEndPos == -1)
                {
                  throw new ArgumentException("Textbegrenzung fehlt");
                }
                else
                {
                  args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos);
                  pos = s.IndexOf(argDelimiter, txtEndPos + 1);
                }
                break;
              }
            case 2: //CR/LF
              {
                int txtEndPos = cmdEndPos - 1;
                args = String.Empty;
                pos = s.IndexOf(argDelimiter, txtEndPos + 1);
                break;
              }
            case 3: //Slash
              {
                string endstring = txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString();
                int txtEndPos = s.IndexOf(endstring, cmdEndPos);
                if (txtEndPos == -1)
                {
                  //mit 4 " endet der Text
                  endstring = txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString();
                  txtEndPos = s.IndexOf(endstring, cmdEndPos);
                  if (txtEndPos == -1)
                  {
                    //mit 3 " endet der Text
                    endstring = txtDelimiter.ToString() + txtDelimiter.ToString() + txtDelimiter.ToString();
                    txtEndPos = s.IndexOf(endstring, cmdEndPos);
                    if (txtEndPos == -1)
                    {
                      throw new ArgumentException("Textbegrenzung fehlt");
                    }
                    else
                    {
                      //der mit 3 " begrenzte Text endet genau am Ende -> es gibt ein " als Nutzdaten
                      args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos);
                      pos = s.IndexOf(argDelimiter, txtEndPos + 3);
                    }
                  }
                  else
                  {
                    //man muss deshalb txtEndPos um 1 weiter setzen um das Fake - Ende als Nutzdaten anzuführen
                    txtEndPos++;
                    args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos);
                    pos = s.IndexOf(argDelimiter, txtEndPos + 3);
                  }
                }
                else
                {
                  //man muss deshalb pos um 2 weiter setzen um das Fake - Ende als Nutzdaten anzuführen
                  txtEndPos = txtEndPos + 2;
                  args = s.Substring(cmdEndPos, txtEndPos - cmdEndPos);
                  pos = s.IndexOf(argDelimiter, txtEndPos + 3);
                }
                break;
              }
          }

          vc.SetVariable<string>(cmd, args);

          if (pos >= 0)
          {
            pos++;
          }

        }
        else
        {
          pos = -1;
        }

      }

      return vc;
    }

    public static string MakeCmdLineString(IVariableCollection vc)
    {
      return MakeCmdLineString(vc, '=', '"', ',');
    }

    /// <summary>
    /// baut aus einer VariableCollection einen Parameterstring für ParseStringEx(..) zusammen
    /// </summary>
    /// <param name="vc"></param>
    /// <param name="cmdDelimiter"></param>
    /// <param name="txtDelimiter"></param>
    /// <param name="argDelimiter"></param>
    /// <returns></returns>
    public static string MakeCmdLineString(IVariableCollection vc, char cmdDelimiter, char txtDelimiter, char argDelimiter)
    {
      StringBuilder b = new StringBuilder(vc.Count * 50);

      foreach (KeyValuePair<string, object> item in vc)
      {
        b.Append(item.Key);
        b.Append(cmdDelimiter);

        string wert;
        if (item.Value == null)
        {
          wert = String.Empty;
        }
        else
        {
          wert = item.Value.ToString();
        }

        if (wert.Contains(txtDelimiter.ToString()))
        {
          b.Append(txtDelimiter);
          b.Append(txtDelimiter);
          b.Append(txtDelimiter);

          b.Append(item.Value.ToString());

          b.Append(txtDelimiter);
          b.Append(txtDelimiter);
          b.Append(txtDelimiter);
        }
        else if (wert.Contains(argDelimiter.ToString()) || wert == String.Empty)
        {
          b.Append(txtDelimiter);
          b.Append(item.Value.ToString());
          b.Append(txtDelimiter);
        }
        else
        {
          b.Append(item.Value.ToString());
        }

        b.Append(argDelimiter);
      }

      //letztes Trennzeichen abschneiden
      if (b.Length > 0)
      {
        b.Remove(b.Length - 1, 1);
      }


      return b.ToString();
    }

    /// <summary>
    /// gibt alle Tokens eines Strings durch Trennzeichen getrennt aus - beachtet Anführungszeichen performanter als von Link/Rechts per c# - hat sich nicht spürbar verbessert dafür aber der nächste Test nicht geschafft
    /// </summary>
    /// <param name="value"></param>
    /// <param name="delimiter"></param>
    /// <returns></returns>
    public static List<string> GetAllStringToken(string value, char delimiter)
    {
      List<string> l = new List<string>();

      char txtDelimiter = '\"';
      int vlen = value.Length;

      int startPos = 0;
      int endPos = 0;
      bool txtfield = false;

      while (startPos < vlen)
      {
        if (value.Substring(startPos, 1) == "\"")
        {
          txtfield = true;
        }
        else
        {
          txtfield = false;
        }

        if (txtfield)
        {
          endPos = value.IndexOf(txtDelimiter, startPos + 1);
          if (endPos < 0)
          {
            return l;
          }
          else
          {
            endPos = value.IndexOf(delimiter, endPos + 1);
          }
        }
        else
        {
          endPos = value.IndexOf(delimiter, startPos);
        }

        if (endPos < 0)
        {
          //das wars
          if (value.Substring(startPos) != delimiter.ToString())
          {
            l.Add(value.Substring(startPos));
            return l;
          }
          else
          {
            return l;
          }
        }
        else
        {
          l.Add(value.Substring(startPos, endPos - startPos));
        }

        //wir sind am Ende vom s2 Token angekommen -> Startpos auf nächstes Delimiter setzen
        startPos = endPos + 1;

      }

      return l;
    }

    public class PositionedString
    {
      public int Position;
      public string Value;
    }

    /// <summary>
    /// splittet einen String anhand eines Trennzeichens unter Beachtung von Klammern und Anführungszeichen
    /// </summary>
    /// <param name="fullLine"></param>
    /// <param name="statementSeparator"></param>
    /// <returns></returns>
    public static IEnumerable<string> SeparateStrings(string fullLine, char statementSeparator)
    {
      foreach (var s in EnumerateSeparatedStrings(fullLine, statementSeparator))
      {
        yield return s.Value;
      }
    }

    public static IEnumerable<PositionedString> EnumerateSeparatedStrings(string fullLine, char statementSeparator)
    {
      bool inQuotedString = false;
      int braceLevel = 0;

      int startPos = 0;
      for (int i = 0; i < fullLine.Length; i++)
      {
        char currChar = fullLine[i];

        if (currChar == '"')
        {
          inQuotedString = !inQuotedString;
        }

        if (!inQuotedString)
        {
          switch (currChar)
          {
            case '(':
              {
                braceLevel++;
                break;
              }
            case ')':
              {
                braceLevel--;
                break;
              }
          }
        }

        if ((braceLevel == 0) && ((currChar == statementSeparator)))
        {
          //wird durch yield zurückgegeben
          yield return new PositionedString()
          {
            Position = startPos,
            Value = fullLine.Substring(startPos, i - startPos)
          };
          startPos = i + 1;
          continue;
        }
      }

      if (startPos < fullLine.Length)
      {
        yield return new PositionedString()
        {
          Position = startPos,
          Value = fullLine.Substring(startPos)
        };
      }
    }

    /// <summary>
    /// Liste der Platzhakter finden zb aus SQLParts
    /// </summary>
    /// <param name="searchstring">Ein Suchstring mit enthaltenen Platzhaltern zb "select * from GLACmasterstatus where id='{GUGmasterstatusId}'"></param>
    /// <param name="placeholderPrefix">Kommt vor dem Platzhalter und wird ignoriert z.B. {</param>
    /// <param name="placeholderPostfix">Kommt nach dem Platzhalter und wird ignoriert z.B. }</param>
    /// <returns></returns>
    public static List<string> GetAllPlaceholderNames(string searchstring, string placeholderPrefix, string placeholderPostfix)
    {
      List<string> l = new List<string>(10);
      bool bsearch = true;
      int startpos = 0;
      int endpos = 0;

      int lenpreplaceholder = placeholderPrefix.Length;
      int lenpostplaceholder = placeholderPostfix.Length;
      int lensearchstring = searchstring.Length;

      //Platzhalter suchen
      while (bsearch)
      {
        startpos = searchstring.IndexOf(placeholderPrefix, startpos);
        if (startpos >= 0)
        {
          //Platzhalter gefunden
          endpos = searchstring.IndexOf(placeholderPostfix, startpos + lenpreplaceholder);
          if (endpos > 0)
          {
            string s = searchstring.Substring(startpos + lenpreplaceholder, endpos - startpos - lenpreplaceholder);
            //Platzhalter Name in die List packen
            l.Add(s);
            startpos = endpos + lenpostplaceholder;
          }
        }

        //wenn nichts gefunden wurde oder die Postion schon über das letzte Zeichen im Suchstring hinausgeht nicht weityersuchen
        bsearch = ((startpos >= 0) && (endpos >= 0)) && (startpos < lensearchstring);

      }

      return l;
    }

    /// <summary>
    /// ersetzt Platzhalter in einem String mit den Werten der angegebenen Varibale Collection
    /// </summary>
    /// <param name="placeholderString">ein Platzhalterstring</param>
    /// <param name="vc">eine VariableCollection deren Variablenckeys die Platzhalter mit Anführungszeichen sind und deren Wert dann der Ersatzwert ist</param>
    /// <param name="prefix">Prefix (vor dem Platzhalter [zb :; $])</param>
    /// <param name="postfix">Postfix (postfix des Platzhalters zb '[zb $@; ]')</param>
    /// <param name="placeholderNames"></param>
    /// <returns></returns>
    public static string ReplacePlaceholdersWithVCValues(string placeholderString, IVariableCollection vc, string prefix, string postfix, List<string> placeholderNames = null)
    {
      string s = placeholderString;

      //alle vorhandenen Platzhalter aus dem Text kramen für die Ersetzung
      if (placeholderNames == null)
      {
        placeholderNames = StringTools.GetAllPlaceholderNames(placeholderString, prefix, postfix);
      }

      //SQL mit den Parameternamen ersetzen wenn die gefunden werden
      for (int i = 0; i < placeholderNames.Count; i++)
      {
        if (vc.Contains(placeholderNames[i]))
        {
          s = s.Replace(prefix + placeholderNames[i] + postfix, vc.GetVariable<string>(placeholderNames[i]));
        }
      }

      return s;
    }

    /// <summary>
    /// wandelt einen Farbwert (entweder String oder Zahl) in einen Linecolor Wert um
    /// </summary>
    /// <param name="value">Die Farbe current, aktuelle line, lastline</param>
    /// <param name="defaultValue">bei Wandlungsfehler wird dieser Wert verwendet</param>
    /// <returns></returns>
    public static int AnalyzeColorValue(string value, int defaultValue = -1)
    {
      if (String.IsNullOrEmpty(value))
      {
        return defaultValue;
      }

      if (IsNumeric(value))
      {
        return Convert.ToInt32(value);
      }

      //nur wir noch akzeptieren wie z.b. RGB(23,34,56) rgbRGB(23,34,56) RGB=23,34.55) => RGB+(nr,(nr),nr= ,;/nr
      value = value.Trim();

      if (value.Substring(0, 3).ToUpper() == "RGB")
      {
        var cp = value.Substring(3).Replace("(", "").Replace(")", "").Replace("=", "").Split(new char[] { ',', ';', '/' });
        if (cp.Length != 3)
        {
          //fehler
          return defaultValue;
        }

        int iColor;
        try
        {
          iColor = DVConvert.RGB(System.Convert.ToByte(cp[0]), System.Convert.ToByte(cp[1]), System.Convert.ToByte(cp[2]));
        }
        catch
        {
          iColor = defaultValue;
        }

        return iColor;
      }

      return defaultValue;
    }

  }
}
