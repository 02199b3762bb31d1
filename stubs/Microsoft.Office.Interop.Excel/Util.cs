// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel): shared helpers of the in-memory Excel
// (property bags, A1 addresses, value conversion, reference shifting).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Something that keeps named property values (a cell range, a sheet, a chart part...).</summary>
    internal interface IProps
    {
        object Get(string key, object def);
        void Set(string key, object value);
    }

    /// <summary>Plain property bag; the in-memory state behind most stand-in objects.</summary>
    internal class Bag : Dictionary<string, object>, IProps
    {
        public object Get(string key, object def) => TryGetValue(key, out var v) ? v : def;
        public void Set(string key, object value) { if (value == null) Remove(key); else this[key] = value; }

        /// <summary>Writes the bag's entries as &lt;p k t v/&gt; children.</summary>
        public IEnumerable<XElement> ToXml() => this.Where(kv => Xl.Storable(kv.Value)).Select(kv => new XElement("p", new XAttribute("k", kv.Key), Xl.TypeAttr(kv.Value), new XAttribute("v", Xl.ToText(kv.Value))));

        public void FromXml(XElement e)
        {
            foreach (var p in e.Elements("p")) this[(string)p.Attribute("k")] = Xl.FromText((string)p.Attribute("t"), (string)p.Attribute("v"));
        }
    }

    /// <summary>A bag-backed object part (Interior, Font, PageSetup...): reads and writes keys under a prefix.</summary>
    public abstract class Part
    {
        internal IProps Store;
        internal string Prefix;
        internal Part(IProps store, string prefix) { Store = store ?? new Bag(); Prefix = prefix; }
        internal object G(string key, object def = null) => Store.Get(Prefix + key, def);
        internal void S(string key, object value) => Store.Set(Prefix + key, value);
        internal T G<T>(string key, T def) { var v = Store.Get(Prefix + key, null); return v == null ? def : (T)Xl.To(v, typeof(T)); }
        public Application Application => Xl.App;
    }

    /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
    internal struct Area
    {
        public int R1, C1, R2, C2;
        public Area(int r1, int c1, int r2, int c2) { R1 = Math.Min(r1, r2); C1 = Math.Min(c1, c2); R2 = Math.Max(r1, r2); C2 = Math.Max(c1, c2); }
        public int Rows => R2 - R1 + 1;
        public int Cols => C2 - C1 + 1;
        public bool WholeRows => C1 == 1 && C2 == Xl.MaxCol;
        public bool WholeCols => R1 == 1 && R2 == Xl.MaxRow;
        public bool Contains(int r, int c) => r >= R1 && r <= R2 && c >= C1 && c <= C2;
        public bool Intersects(Area a) => a.R1 <= R2 && a.R2 >= R1 && a.C1 <= C2 && a.C2 >= C1;
        public Area Intersect(Area a) => new Area(Math.Max(R1, a.R1), Math.Max(C1, a.C1), Math.Min(R2, a.R2), Math.Min(C2, a.C2));
    }

    /// <summary>Helpers of the stand-in.</summary>
    internal static class Xl
    {
        public const int MaxRow = 1048576, MaxCol = 16384;
        /// <summary>The application object last created (Excel runs one per process here).</summary>
        public static Application App;

        public static bool Missing(object o) => o == null || o is System.Reflection.Missing;
        public static T Or<T>(object o, T def) => Missing(o) ? def : (T)To(o, typeof(T));

        public static object To(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt32(v, CultureInfo.InvariantCulture));
            if (v is Enum) v = Convert.ToInt32(v);
            if (t == typeof(bool) && v is string s) return s.Equals("true", StringComparison.OrdinalIgnoreCase) || s == "-1" || s == "1";
            if (t == typeof(string)) return Convert.ToString(v, CultureInfo.InvariantCulture);
            return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        }

        public static COMException Error(string message) => new COMException(message, unchecked((int)0x800A03EC));

        public static string ColName(int c)
        {
            var sb = new StringBuilder();
            for (; c > 0; c = (c - 1) / 26) sb.Insert(0, (char)('A' + (c - 1) % 26));
            return sb.ToString();
        }

        public static int ColNumber(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant()) n = n * 26 + ch - 'A' + 1;
            return n;
        }

        /// <summary>Sheet names that are not plain words are quoted in references: 'My Sheet'!A1.</summary>
        public static string QuoteSheet(string name) => Regex.IsMatch(name, @"^[A-Za-z_][A-Za-z0-9_.]*$") && !Regex.IsMatch(name, @"^[A-Za-z]{1,3}[0-9]+$") ? name : "'" + name.Replace("'", "''") + "'";

        static readonly Regex CellRef = new Regex(@"^\$?([A-Za-z]{1,3})\$?([0-9]+)$");
        static readonly Regex ColRef = new Regex(@"^\$?([A-Za-z]{1,3})$");
        static readonly Regex RowRef = new Regex(@"^\$?([0-9]+)$");
        static readonly Regex R1C1Ref = new Regex(@"^R([0-9]+)C([0-9]+)$", RegexOptions.IgnoreCase);

        /// <summary>Parses one area such as A1, $A$1:$B$2, A:C or 3:5 (no sheet part); null when it is no address.</summary>
        public static Area? ParseArea(string s)
        {
            var parts = s.Trim().Split(':');
            if (parts.Length > 2) return null;
            if (parts.All(p => CellRef.IsMatch(p)))
            {
                var a = parts.Select(p => CellRef.Match(p)).ToArray();
                int r1 = int.Parse(a[0].Groups[2].Value), c1 = ColNumber(a[0].Groups[1].Value);
                int r2 = int.Parse(a[a.Length - 1].Groups[2].Value), c2 = ColNumber(a[a.Length - 1].Groups[1].Value);
                if (r1 < 1 || r2 < 1 || c1 > MaxCol || c2 > MaxCol || r1 > MaxRow || r2 > MaxRow) return null;
                return new Area(r1, c1, r2, c2);
            }
            if (parts.All(p => R1C1Ref.IsMatch(p)))
            {
                var a = parts.Select(p => R1C1Ref.Match(p)).ToArray();
                return new Area(int.Parse(a[0].Groups[1].Value), int.Parse(a[0].Groups[2].Value), int.Parse(a[a.Length - 1].Groups[1].Value), int.Parse(a[a.Length - 1].Groups[2].Value));
            }
            if (parts.Length == 2 && parts.All(p => ColRef.IsMatch(p)))
                return new Area(1, ColNumber(ColRef.Match(parts[0]).Groups[1].Value), MaxRow, ColNumber(ColRef.Match(parts[1]).Groups[1].Value));
            if (parts.Length == 2 && parts.All(p => RowRef.IsMatch(p)))
                return new Area(int.Parse(parts[0].TrimStart('$')), 1, int.Parse(parts[1].TrimStart('$')), MaxCol);
            return null;
        }

        /// <summary>Splits "Sheet1!A1:B2" / "'My Sheet'!A1" / "[Book.xlsx]Sheet1!A1" into sheet name (or null) and address.</summary>
        public static string SplitSheet(string s, out string address)
        {
            s = s.Trim().TrimStart('=');
            int i = s.LastIndexOf('!');
            if (i < 0) { address = s; return null; }
            address = s.Substring(i + 1);
            string sheet = s.Substring(0, i);
            if (sheet.StartsWith("'") && sheet.EndsWith("'")) sheet = sheet.Substring(1, sheet.Length - 2).Replace("''", "'");
            int b = sheet.IndexOf(']');
            return b >= 0 ? sheet.Substring(b + 1) : sheet;
        }

        /// <summary>Splits a union reference at commas outside quotes.</summary>
        public static List<string> SplitUnion(string s)
        {
            var list = new List<string>();
            bool q = false; int start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'') q = !q;
                else if (s[i] == ',' && !q) { list.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            list.Add(s.Substring(start));
            return list;
        }

        public static string AreaAddress(Area a, bool rowAbs = true, bool colAbs = true)
        {
            string R(int r) => (rowAbs ? "$" : "") + r;
            string C(int c) => (colAbs ? "$" : "") + ColName(c);
            if (a.WholeCols) return C(a.C1) + ":" + C(a.C2);
            if (a.WholeRows) return R(a.R1) + ":" + R(a.R2);
            string first = C(a.C1) + R(a.R1);
            return a.R1 == a.R2 && a.C1 == a.C2 ? first : first + ":" + C(a.C2) + R(a.R2);
        }

        public static string AreaAddressR1C1(Area a, bool rowAbs, bool colAbs, int baseRow, int baseCol)
        {
            string R(int r) => rowAbs ? "R" + r : r == baseRow ? "R" : "R[" + (r - baseRow) + "]";
            string C(int c) => colAbs ? "C" + c : c == baseCol ? "C" : "C[" + (c - baseCol) + "]";
            if (a.WholeCols) return C(a.C1) + (a.C1 == a.C2 ? "" : ":" + C(a.C2));
            if (a.WholeRows) return R(a.R1) + (a.R1 == a.R2 ? "" : ":" + R(a.R2));
            string first = R(a.R1) + C(a.C1);
            return a.R1 == a.R2 && a.C1 == a.C2 ? first : first + ":" + R(a.R2) + C(a.C2);
        }

        /// <summary>Brings a value written to a cell into Excel's cell types: numbers become double, dates serial numbers.</summary>
        public static object CellValue(object v, bool textFormat, IFormatProvider culture)
        {
            switch (v)
            {
                case null: return null;
                case System.Reflection.Missing _: return null;
                case DBNull _: return null;
                case string s:
                    if (s.Length == 0) return null;
                    if (s.StartsWith("'")) return s.Substring(1);
                    if (!textFormat && double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, culture, out double d) && s.Trim() == s) return d;
                    return s;
                case bool b: return b;
                case DateTime dt: return dt.ToOADate();
                case TimeSpan ts: return ts.TotalDays;
                case Enum e: return (double)Convert.ToInt64(e);
                case char ch: return ch.ToString();
                case IConvertible c when c.GetTypeCode() >= TypeCode.SByte && c.GetTypeCode() <= TypeCode.Decimal: return Convert.ToDouble(c, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }

        /// <summary>True for number formats that show a date or time.</summary>
        public static bool IsDateFormat(string nf)
        {
            if (string.IsNullOrEmpty(nf) || nf == "General" || nf == "@") return false;
            string plain = Regex.Replace(nf, "\"[^\"]*\"|\\[[^\\]]*\\]|\\\\.", "");
            return Regex.IsMatch(plain, "[dDyYhHsS]") || Regex.IsMatch(plain, "[mM]") && !plain.Contains("0") && !plain.Contains("#");
        }

        /// <summary>Formats a cell value as Excel shows it, for the plain number formats.</summary>
        public static string Display(object v, string nf)
        {
            if (v == null) return "";
            if (v is bool b) return b ? "TRUE" : "FALSE";
            if (!(v is double d)) return v.ToString();
            try
            {
                if (string.IsNullOrEmpty(nf) || nf == "General" || nf == "@") return d.ToString(CultureInfo.CurrentCulture);
                // Only the first section is used, so negative numbers, zero and text do not get
                // the second to fourth sections as they do in Excel; a negative number is shown
                // through the first section's pattern.
                string section = nf.Split(';')[0];
                if (IsDateFormat(section))
                {
                    string f = Regex.Replace(Regex.Replace(section, @"\[[^\]]*\]", ""), "AM/PM", "tt", RegexOptions.IgnoreCase);
                    bool time = Regex.IsMatch(f, "[hHsS]");
                    // m after h or before s means minutes, otherwise month.
                    f = Regex.Replace(f, "m+", m => time && (Regex.IsMatch(f.Substring(0, m.Index), "[hH][^dDyY]*$") || Regex.IsMatch(f.Substring(m.Index + m.Length), "^[^dDyY]*[sS]")) ? m.Value : m.Value.ToUpperInvariant());
                    f = f.Replace("Y", "y").Replace("D", "d").Replace("h", Regex.IsMatch(f, "tt") ? "h" : "H");
                    return DateTime.FromOADate(d).ToString(f, CultureInfo.CurrentCulture);
                }
                // What is left after dropping brackets, _x and *x goes to .NET custom numeric
                // formatting. Excel codes it lacks, such as ? digit placeholders or fractions,
                // come out as .NET reads them, not as Excel would show them.
                return d.ToString(Regex.Replace(section, @"\[[^\]]*\]|_.|\*.", ""), CultureInfo.CurrentCulture);
            }
            catch (Exception) { return d.ToString(CultureInfo.CurrentCulture); }
        }

        public static bool Storable(object v) => v is string || v is bool || v is double || v is int || v is long || v is float || v is Enum || v is DateTime;
        public static XAttribute TypeAttr(object v) => new XAttribute("t", v is Enum ? v.GetType().FullName : v.GetType().Name);
        public static string ToText(object v) => v is DateTime dt ? dt.ToString("o") : v is Enum ? Convert.ToInt32(v).ToString() : Convert.ToString(v, CultureInfo.InvariantCulture);

        public static object FromText(string t, string v)
        {
            switch (t)
            {
                case "String": return v;
                case "Boolean": return bool.Parse(v);
                case "Double": return double.Parse(v, CultureInfo.InvariantCulture);
                case "Int32": return int.Parse(v, CultureInfo.InvariantCulture);
                case "Int64": return long.Parse(v, CultureInfo.InvariantCulture);
                case "Single": return float.Parse(v, CultureInfo.InvariantCulture);
                case "DateTime": return DateTime.Parse(v, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                default:
                    var type = Type.GetType(t);
                    return type != null && type.IsEnum ? Enum.ToObject(type, int.Parse(v)) : v;
            }
        }

        /// <summary>
        /// Only cell references (A1, $A$1:B2, with an optional sheet) are matched. Whole-column or
        /// whole-row references such as A:C or 3:5, R1C1 text and defined names are left unchanged
        /// by ShiftRefs and A1ToR1C1, whereas Excel adjusts whole-row and whole-column references
        /// when rows or columns move.
        /// </summary>
        static readonly Regex RefInFormula = new Regex(@"(?<sheet>(?:'(?:[^']|'')+'|[A-Za-z_][\w.]*)!)?(?<c1>\$?[A-Za-z]{1,3})(?<r1>\$?\d+)(?::(?<c2>\$?[A-Za-z]{1,3})(?<r2>\$?\d+))?(?![\w(])");

        /// <summary>
        /// Moves the A1 references of a formula (or a name's RefersTo) that point at <paramref name="sheet"/> when rows
        /// (<paramref name="rows"/> true) or columns from <paramref name="at"/> on are inserted (count &gt; 0) or deleted (count &lt; 0).
        /// </summary>
        public static string ShiftRefs(string formula, string sheet, bool formulaOnSheet, bool rows, int at, int count)
        {
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith("=")) return formula;
            return OutsideStrings(formula, t => RefInFormula.Replace(t, m =>
                {
                    string sh = m.Groups["sheet"].Success ? SplitSheet(m.Groups["sheet"].Value + "A1", out _) : null;
                    if (sh == null ? !formulaOnSheet : !sh.Equals(sheet, StringComparison.OrdinalIgnoreCase)) return m.Value;
                    // A reference wholly inside deleted rows (columns) turns into #REF!; one that overlaps them shrinks.
                    string c1 = m.Groups["c1"].Value, r1 = m.Groups["r1"].Value, c2 = m.Groups["c2"].Success ? m.Groups["c2"].Value : c1, r2 = m.Groups["r2"].Success ? m.Groups["r2"].Value : r1;
                    string first = rows ? r1 : c1, last = rows ? r2 : c2;
                    int Num(string part) => rows ? int.Parse(part.TrimStart('$')) : ColNumber(part.TrimStart('$'));
                    string Part(string old, int n) => (old.StartsWith("$") ? "$" : "") + (rows ? n.ToString() : ColName(n));
                    int n1 = Num(first), n2 = Num(last), end = at - count;
                    if (count < 0 && n1 >= at && n2 < end) return m.Groups["sheet"].Value + "#REF!";
                    n1 = n1 < at ? n1 : count < 0 && n1 < end ? at : n1 + count;
                    n2 = n2 < at ? n2 : count < 0 && n2 < end ? at - 1 : n2 + count;
                    if (rows) { r1 = Part(r1, n1); r2 = Part(r2, n2); } else { c1 = Part(c1, n1); c2 = Part(c2, n2); }
                    return m.Groups["sheet"].Value + c1 + r1 + (m.Groups["c2"].Success ? ":" + c2 + r2 : "");
                }));
        }

        /// <summary>Runs a replacement on the parts of a formula outside string literals.</summary>
        static string OutsideStrings(string formula, Func<string, string> change)
        {
            var parts = formula.Split('"');
            for (int p = 0; p < parts.Length; p += 2) parts[p] = change(parts[p]);
            return string.Join("\"", parts);
        }

        static readonly Regex R1C1InFormula = new Regex(@"(?<![\w$.])R(\[-?\d+\]|\d*)C(\[-?\d+\]|\d*)(?![\w(])", RegexOptions.IgnoreCase);

        /// <summary>An R1C1 formula as A1 text, seen from the cell at <paramref name="row"/>, <paramref name="col"/>.</summary>
        public static string R1C1ToA1(string formula, int row, int col)
        {
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith("=")) return formula;
            string Part(string g, int self, bool isRow)
            {
                if (g.StartsWith("[")) { int n = self + int.Parse(g.Trim('[', ']')); return isRow ? n.ToString() : ColName(n); }
                return g.Length == 0 ? (isRow ? self.ToString() : ColName(self)) : "$" + (isRow ? g : ColName(int.Parse(g)));
            }
            return OutsideStrings(formula, t => R1C1InFormula.Replace(t, m => Part(m.Groups[2].Value, col, false) + Part(m.Groups[1].Value, row, true)));
        }

        /// <summary>An A1 formula as R1C1 text, seen from the cell at <paramref name="row"/>, <paramref name="col"/>.</summary>
        public static string A1ToR1C1(string formula, int row, int col)
        {
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith("=")) return formula;
            string Part(string g, int self, bool isRow)
            {
                int n = isRow ? int.Parse(g.TrimStart('$')) : ColNumber(g.TrimStart('$'));
                return (isRow ? "R" : "C") + (g.StartsWith("$") ? n.ToString() : n == self ? "" : "[" + (n - self) + "]");
            }
            return OutsideStrings(formula, t => RefInFormula.Replace(t, m => m.Groups["sheet"].Value + Part(m.Groups["r1"].Value, row, true) + Part(m.Groups["c1"].Value, col, false)
                + (m.Groups["c2"].Success ? ":" + Part(m.Groups["r2"].Value, row, true) + Part(m.Groups["c2"].Value, col, false) : "")));
        }

        /// <summary>Replaces a sheet name in the references of a formula (after a rename; null: the sheet was deleted, giving #REF!).</summary>
        public static string RenameRefs(string formula, string oldName, string newName)
        {
            if (string.IsNullOrEmpty(formula) || !formula.StartsWith("=")) return formula;
            return Regex.Replace(formula, "(?<![\\w'])(" + Regex.Escape(QuoteSheet(oldName)) + "|" + Regex.Escape("'" + oldName.Replace("'", "''") + "'") + ")!", newName == null ? "#REF!" : QuoteSheet(newName) + "!");
        }
    }
}
