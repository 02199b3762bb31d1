using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Vbe.Interop;
using Xunit;
using OfficeFileDialog = Microsoft.Office.Core.FileDialog;

namespace Enterprise.Tests.OfficeTools
{
    /// <summary>
    /// Dialogs and the registry are shared state, so these tests run one after the other.
    /// </summary>
    [CollectionDefinition("OfficeTools", DisableParallelization = true)]
    public class OfficeToolsCollection
    {
    }

    /// <summary>
    /// Drives a modal dialog: once a form of type T is shown, act gets it and must close it
    /// (PerformClick on OK or Cancel).
    /// </summary>
    internal static class DialogDriver
    {
        public static TResult Drive<T, TResult>(Func<TResult> show, Action<T> act) where T : Form
        {
            Exception failure = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    try
                    {
                        act(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    if (form.Visible)
                        form.Close();
                };
                timer.Start();
                TResult result = show();
                if (failure != null)
                    throw new Exception("driving " + typeof(T).Name + " failed", failure);
                return result;
            }
        }

        public static TControl Find<TControl>(Control form, string name) where TControl : Control
        {
            return (TControl)form.Controls.Find(name, true).Single();
        }

        public static void Click(Control form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }
    }

    /// <summary>
    /// Mono's own open/save dialog: types the path into the file name box and confirms.
    /// </summary>
    internal static class FileDialogDriver
    {
        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }

        public static void Choose(Form dialog, string path)
        {
            All(dialog).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(dialog).OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }
    }

    /// <summary>
    /// Raises KeyDown on a control as a key press would.
    /// </summary>
    internal static class ShortcutKeys
    {
        public static void Press(Control control, Keys keyData)
        {
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(control, new object[] { new KeyEventArgs(keyData) });
        }
    }

    internal static class TestFiles
    {
        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "evvimex-officetools-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>
    /// A host application as the library sees it: its file dialogs by kind.
    /// </summary>
    public class FakeOfficeApp
    {
        public Dictionary<MsoFileDialogType, OfficeFileDialog> FileDialog { get; } = new Dictionary<MsoFileDialogType, OfficeFileDialog>();

        public PickingFileDialog Add(MsoFileDialogType type, string pick, Action<OfficeFileDialog> execute = null)
        {
            var dialog = new PickingFileDialog(type, pick, execute);
            FileDialog[type] = dialog;
            return dialog;
        }
    }

    /// <summary>
    /// The user picks the given path (or cancels when it is null).
    /// </summary>
    public class PickingFileDialog : OfficeFileDialog
    {
        private readonly string _pick;

        public PickingFileDialog(MsoFileDialogType type, string pick, Action<OfficeFileDialog> execute) : base(type, execute)
        {
            _pick = pick;
        }

        public int ShowCount { get; private set; }

        public override int Show()
        {
            ShowCount++;
            SelectedItems.Clear();
            if (_pick == null)
                return 0;
            SelectedItems.Add(_pick);
            return -1;
        }
    }

    /// <summary>
    /// An open document as the library reaches it by late binding.
    /// </summary>
    public class FakeDocument
    {
        public DocumentProperties CustomDocumentProperties { get; } = new DocumentProperties();

        public VBProject VBProject { get; } = new VBProject();
    }
}
