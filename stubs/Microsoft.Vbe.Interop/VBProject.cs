// Stand-in for Microsoft.Vbe.Interop: a document's macro project, its modules and their code as lines of text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Vbe.Interop
{
    public enum vbext_ComponentType { vbext_ct_StdModule = 1, vbext_ct_ClassModule = 2, vbext_ct_MSForm = 3, vbext_ct_ActiveXDesigner = 11, vbext_ct_Document = 100 }

    public enum vbext_ProcKind { vbext_pk_Proc = 0, vbext_pk_Let = 1, vbext_pk_Set = 2, vbext_pk_Get = 3 }

    /// <summary>
    /// The macro project of a document.
    /// </summary>
    public class VBProject
    {
        public VBComponents VBComponents { get; } = new VBComponents();
    }

    /// <summary>
    /// The modules of a project, found by 1-based index or by name; an unknown one throws a
    /// COMException as the VBA editor does.
    /// </summary>
    public class VBComponents : IEnumerable
    {
        /// <summary>DISP_E_BADINDEX, the VBA editor's error for an unknown item.</summary>
        private const int BadIndex = unchecked((int)0x8002000B);

        private readonly List<VBComponent> _items = new List<VBComponent>();

        public int Count
        {
            get { return _items.Count; }
        }

        public VBComponent Item(object index)
        {
            VBComponent component = index is string name
                ? _items.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))
                : Convert.ToInt32(index) >= 1 && Convert.ToInt32(index) <= _items.Count ? _items[Convert.ToInt32(index) - 1] : null;
            if (component == null)
                throw new COMException("Subscript out of range", BadIndex);
            return component;
        }

        /// <summary>
        /// Adds a module named like the VBA editor does (Module1, Module2 ... for standard modules).
        /// </summary>
        public VBComponent Add(vbext_ComponentType ComponentType)
        {
            string prefix = ComponentType == vbext_ComponentType.vbext_ct_ClassModule ? "Class" : ComponentType == vbext_ComponentType.vbext_ct_MSForm ? "UserForm" : "Module";
            int n = 1;
            while (_items.Exists(c => string.Equals(c.Name, prefix + n, StringComparison.OrdinalIgnoreCase)))
                n++;
            VBComponent component = new VBComponent(ComponentType) { Name = prefix + n };
            _items.Add(component);
            return component;
        }

        public void Remove(VBComponent VBComponent)
        {
            _items.Remove(VBComponent);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToArray().GetEnumerator();
        }
    }

    public class VBComponent
    {
        public VBComponent(vbext_ComponentType type)
        {
            Type = type;
        }

        public string Name { get; set; }

        public vbext_ComponentType Type { get; }

        public CodeModule CodeModule { get; } = new CodeModule();
    }

    /// <summary>
    /// The code of a module as lines, 1-based. A procedure starts after the end of the one before
    /// it (its leading comments and blank lines belong to it), its body line is its Sub, Function
    /// or Property line, and it ends with the matching End line.
    /// </summary>
    public class CodeModule
    {
        /// <summary>The VBA editor's error for an unknown procedure ("Sub or Function not defined").</summary>
        private const int ProcNotFound = unchecked((int)0x800A0023);

        private readonly List<string> _lines = new List<string>();

        public int CountOfLines
        {
            get { return _lines.Count; }
        }

        /// <summary>
        /// Inserts the text, which may hold several lines, before the given line; one past the
        /// last line appends.
        /// </summary>
        public void InsertLines(int Line, string String)
        {
            _lines.InsertRange(Line - 1, Regex.Split(String.TrimEnd('\r', '\n'), "\r\n|\n|\r"));
        }

        public void DeleteLines(int StartLine, int Count = 1)
        {
            _lines.RemoveRange(StartLine - 1, Count);
        }

        public string get_Lines(int StartLine, int Count)
        {
            return string.Join("\r\n", _lines.GetRange(StartLine - 1, Count));
        }

        public int get_ProcBodyLine(string ProcName, vbext_ProcKind ProcKind)
        {
            return FindProc(ProcName, ProcKind)[1];
        }

        public int get_ProcStartLine(string ProcName, vbext_ProcKind ProcKind)
        {
            return FindProc(ProcName, ProcKind)[0];
        }

        public int get_ProcCountLines(string ProcName, vbext_ProcKind ProcKind)
        {
            int[] proc = FindProc(ProcName, ProcKind);
            return proc[2] - proc[0] + 1;
        }

        /// <summary>
        /// Start, body and end line of a procedure; an unknown one throws.
        /// </summary>
        private int[] FindProc(string procName, vbext_ProcKind procKind)
        {
            string kind = procKind == vbext_ProcKind.vbext_pk_Proc ? "(Sub|Function)" : procKind == vbext_ProcKind.vbext_pk_Get ? "Property Get" : procKind == vbext_ProcKind.vbext_pk_Let ? "Property Let" : "Property Set";
            Regex head = new Regex(@"^\s*((Public|Private|Friend)\s+)?(Static\s+)?" + kind + @"\s+" + Regex.Escape(procName) + @"\b", RegexOptions.IgnoreCase);
            Regex end = new Regex(@"^\s*End\s+(Sub|Function|Property)\b", RegexOptions.IgnoreCase);
            int body = _lines.FindIndex(l => head.IsMatch(l));
            if (body < 0)
                throw new COMException("Sub or Function not defined", ProcNotFound);
            int last = _lines.FindIndex(body, l => end.IsMatch(l));
            if (last < 0)
                last = _lines.Count - 1;
            int start = body;
            while (start > 0 && (_lines[start - 1].Trim().Length == 0 || _lines[start - 1].TrimStart().StartsWith("'")))
                start--;
            return new[] { start + 1, body + 1, last + 1 };
        }
    }
}
