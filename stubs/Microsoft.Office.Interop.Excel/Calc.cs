// Stand-in for Excel's interop library (Microsoft.Office.Interop.Excel): calculates a cell's formula when its value is
// read, only for the forms the code writes (cell references, + - * / with numbers and parentheses, WEEKNUM).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Evaluates a cell's A1 formula at read time; no caching, a cell met again while it is being calculated gives #VALUE!.</summary>
    internal static class Calc
    {
        /// <summary>Excel's cell errors as the interop gives them (0x800A0000 + XlCVError).</summary>
        const int ErrDiv0 = unchecked((int)0x800A07D7), ErrValue = unchecked((int)0x800A07DF), ErrRef = unchecked((int)0x800A07E7), ErrName = unchecked((int)0x800A07ED);

        static readonly Dictionary<int, string> ErrorNames = new Dictionary<int, string> { [ErrDiv0] = "#DIV/0!", [ErrValue] = "#VALUE!", [ErrRef] = "#REF!", [ErrName] = "#NAME?" };
        static readonly Regex Number = new Regex(@"\G(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?");
        static readonly Regex SheetPrefix = new Regex(@"\G('(?:[^']|'')+'|[A-Za-z_][\w.]*)!");
        static readonly Regex Function = new Regex(@"\G([A-Za-z_][\w.]*)\s*\(");

        [ThreadStatic]
        static HashSet<Cell> _busy;

        sealed class CalcError : Exception
        {
            public readonly int Code;
            public CalcError(int code) { Code = code; }
        }

        /// <summary>A cell's value: its constant, or what its formula gives (a number, text, or an error as its interop number).</summary>
        public static object Value(Worksheet sheet, int r, int c)
        {
            var cell = sheet.CellAt(r, c, false);
            if (cell?.Formula == null) return cell?.Value;
            var busy = _busy ?? (_busy = new HashSet<Cell>());
            // A cell met again while it is still being calculated gives #VALUE! here, where Excel
            // warns of a circular reference and gives 0.
            if (!busy.Add(cell)) return ErrValue;
            try
            {
                var p = new Parser { Sheet = sheet, F = cell.Formula, Pos = 1 };
                object v = p.Expr();
                p.Skip();
                // Text the parser cannot read, such as a range A1:B2, the & or ^ operators or
                // comparisons, ends here as #NAME?, where Excel would compute it.
                if (p.Pos < p.F.Length) throw new CalcError(ErrName);
                return v ?? 0d;
            }
            catch (CalcError e) { return e.Code; }
            finally { busy.Remove(cell); }
        }

        /// <summary>The cell's value as Excel shows it in the number format <paramref name="nf"/> (an error by its name, e.g. #VALUE!).</summary>
        public static string Text(Worksheet sheet, int r, int c, string nf)
        {
            object v = Value(sheet, r, c);
            return ErrorText(v) ?? Xl.Display(v, nf);
        }

        static string ErrorText(object v) => v is int i && ErrorNames.TryGetValue(i, out var s) ? s : null;

        static double Num(object v)
        {
            switch (v)
            {
                case null: return 0;
                case double d: return d;
                case bool b: return b ? 1 : 0;
                case string s when double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out double d): return d;
                default: throw new CalcError(v is int code && ErrorNames.ContainsKey(code) ? code : ErrValue);
            }
        }

        /// <summary>Recursive descent over the formula text: sums of products of signed factors.</summary>
        sealed class Parser
        {
            public Worksheet Sheet;
            public string F;
            public int Pos;

            public void Skip() { while (Pos < F.Length && F[Pos] == ' ') Pos++; }

            bool Take(char ch)
            {
                Skip();
                if (Pos >= F.Length || F[Pos] != ch) return false;
                Pos++;
                return true;
            }

            public object Expr()
            {
                object v = Term();
                for (;;)
                {
                    if (Take('+')) v = Num(v) + Num(Term());
                    else if (Take('-')) v = Num(v) - Num(Term());
                    else return v;
                }
            }

            object Term()
            {
                object v = Factor();
                for (;;)
                {
                    if (Take('*')) v = Num(v) * Num(Factor());
                    else if (Take('/'))
                    {
                        double d = Num(Factor());
                        v = d == 0 ? throw new CalcError(ErrDiv0) : Num(v) / d;
                    }
                    else return v;
                }
            }

            object Factor()
            {
                if (Take('-')) return -Num(Factor());
                if (Take('+')) return Factor();
                if (Take('('))
                {
                    object v = Expr();
                    return Take(')') ? v : throw new CalcError(ErrName);
                }
                Skip();
                Match m;
                if (Pos < F.Length && (char.IsDigit(F[Pos]) || F[Pos] == '.') && (m = Number.Match(F, Pos)).Success)
                {
                    Pos += m.Length;
                    return double.Parse(m.Value, CultureInfo.InvariantCulture);
                }
                if (Reference(out object value)) return ErrorText(value) != null ? throw new CalcError((int)value) : value;
                if ((m = Function.Match(F, Pos)).Success)
                {
                    Pos += m.Length;
                    var args = new List<object>();
                    if (!Take(')'))
                    {
                        do args.Add(Expr()); while (Take(','));
                        if (!Take(')')) throw new CalcError(ErrName);
                    }
                    return Call(m.Groups[1].Value.ToUpperInvariant(), args);
                }
                throw new CalcError(ErrName);
            }

            /// <summary>Reads a reference such as A1, $B$2, Sheet1!C3 or 'My Sheet'!D4 (by hand: it is the common case) and gives the cell's value.</summary>
            bool Reference(out object value)
            {
                value = null;
                var sheet = Sheet;
                var m = F.IndexOf('!', Pos) < 0 ? null : SheetPrefix.Match(F, Pos);
                int p = m?.Success == true ? Pos + m.Length : Pos;
                if (m?.Success == true)
                    sheet = Sheet.Book.SheetList.FirstOrDefault(s => s.Name.Equals(Xl.SplitSheet(m.Value + "A1", out _), StringComparison.OrdinalIgnoreCase)) ?? throw new CalcError(ErrRef);
                if (string.CompareOrdinal(F, p, "#REF!", 0, 5) == 0) throw new CalcError(ErrRef);
                bool Letter(int i) => i < F.Length && (F[i] >= 'A' && F[i] <= 'Z' || F[i] >= 'a' && F[i] <= 'z');
                if (p < F.Length && F[p] == '$') p++;
                int c0 = p;
                while (Letter(p) && p - c0 < 4) p++;
                int letters = p - c0;
                if (p < F.Length && F[p] == '$') p++;
                int r0 = p;
                while (p < F.Length && char.IsDigit(F[p])) p++;
                if (letters < 1 || letters > 3 || p == r0 || p < F.Length && (char.IsLetterOrDigit(F[p]) || F[p] == '_' || F[p] == '('))
                    return m?.Success == true ? throw new CalcError(ErrName) : false;
                value = Value(sheet, int.Parse(F.Substring(r0, p - r0)), Xl.ColNumber(F.Substring(c0, letters)));
                Pos = p;
                return true;
            }

            /// <summary>WEEKNUM(date, type), as WorksheetFunction.WeekNum gives it.</summary>
            static object Call(string name, List<object> args)
            {
                if (name == "WEEKNUM" && (args.Count == 1 || args.Count == 2))
                    return new WorksheetFunction(null).WeekNum(Num(args[0]), args.Count == 2 ? Num(args[1]) : 1d);
                // Every function but WEEKNUM gives #NAME? here, even ones Excel knows, such as
                // SUM.
                throw new CalcError(ErrName);
            }
        }
    }
}
