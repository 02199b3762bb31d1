using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace EvviMex
{
    /// <summary>
    /// Windows helpers: form controls, registered user, installation path, external programs.
    /// </summary>
    public class WinTools
    {
        /// <summary>
        /// all controls of a form, nested ones included, by control name
        /// </summary>
        public static Dictionary<string, Control> GetAllFormControls(Form form)
        {
            Dictionary<string, Control> result = new Dictionary<string, Control>();
            AddControls(form.Controls, result);
            return result;
        }

        private static void AddControls(Control.ControlCollection controls, Dictionary<string, Control> result)
        {
            foreach (Control c in controls)
            {
                if (!string.IsNullOrEmpty(c.Name) && !result.ContainsKey(c.Name))
                    result.Add(c.Name, c);
                AddControls(c.Controls, result);
            }
        }

        /// <summary>
        /// shows an error with its message (and an optional text before it) in a message box
        /// </summary>
        public static void DisplayErrorMsg(Exception ex, string additionalInfo = "")
        {
            string text = string.IsNullOrEmpty(additionalInfo) ? ex.Message : additionalInfo + "\r\n\r\n" + ex.Message;
            MessageBox.Show(text, ex.GetType().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// the registered owner and organization of the windows installation (the user name when none)
        /// </summary>
        public static void WinGetRegisteredUser(out string user, out string company)
        {
            const string regPath = @"HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion";
            user = DVRegistry.ReadStringValue(regPath, "RegisteredOwner", Environment.UserName);
            company = DVRegistry.ReadStringValue(regPath, "RegisteredOrganization", string.Empty);
        }

        /// <summary>
        /// the folder the assembly was installed to (ClickOnce/VSTO: from its code base, not the shadow copy)
        /// </summary>
        public static string GetClickOnceVSTOPath(Assembly assembly)
        {
            return Path.GetDirectoryName(new Uri(assembly.CodeBase).LocalPath);
        }

        /// <summary>
        /// opens a file in the text editor of the system
        /// </summary>
        public static void OpenFileInExternalEditor(string path)
        {
            if (!OpenOnUnix(path))
                Process.Start("notepad.exe", "\"" + path + "\"");
        }

        /// <summary>
        /// opens the file explorer on a folder
        /// </summary>
        public static void OpenWindowsExplorer(string path)
        {
            if (!OpenOnUnix(path))
                Process.Start("explorer.exe", "\"" + path + "\"");
        }

        /// <summary>
        /// opens the file explorer with the file selected
        /// </summary>
        public static void SelectFileInExplorer(string path)
        {
            if (!OpenOnUnix(Path.GetDirectoryName(path.Replace('\\', '/'))))
                Process.Start("explorer.exe", "/select,\"" + path + "\"");
        }
        private static WinTools _instance;
        private static Form _pleaseWaitForm;

        private WinTools()
        {
        }

        /// <summary>
        /// the one instance, for the checks that work on a form's controls
        /// </summary>
        public static WinTools Instance()
        {
            if (_instance == null)
                _instance = new WinTools();
            return _instance;
        }

        /// <summary>
        /// the control of that name anywhere in the form (nested ones included), or null
        /// </summary>
        public static Control GetFormControlByName(Form form, string name)
        {
            Control[] found = form.Controls.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// how often each value occurs in the list
        /// </summary>
        public static Dictionary<T, int> CreateStatisticFromListValues<T>(List<T> values)
        {
            Dictionary<T, int> result = new Dictionary<T, int>();
            foreach (T value in values)
            {
                int count;
                result.TryGetValue(value, out count);
                result[value] = count + 1;
            }
            return result;
        }

        /// <summary>
        /// the horizontal resolution of the screen in dots per inch (96 when it cannot be read)
        /// </summary>
        public static float GetSystemDPI()
        {
            try
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
                    return g.DpiX;
            }
            catch (Exception)
            {
                return 96f;
            }
        }

        /// <summary>
        /// shows (show = true) or closes the "please wait" window; it is centred on the given
        /// rectangle, else on the owner, else on the screen
        /// </summary>
        public static void ShowPleaseWaitDialog(bool show, string text = "", Form owner = null, System.Drawing.Rectangle? parentRect = null)
        {
            if (_pleaseWaitForm != null)
            {
                _pleaseWaitForm.Close();
                _pleaseWaitForm = null;
            }
            if (!show)
                return;
            _pleaseWaitForm = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ControlBox = false, ShowInTaskbar = false, TopMost = true, Size = new System.Drawing.Size(300, 80), Text = string.Empty };
            _pleaseWaitForm.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter, Text = string.IsNullOrEmpty(text) ? "Bitte warten ..." : text });
            System.Drawing.Rectangle r = parentRect ?? (owner != null ? owner.Bounds : Screen.PrimaryScreen.WorkingArea);
            _pleaseWaitForm.StartPosition = FormStartPosition.Manual;
            _pleaseWaitForm.Location = new System.Drawing.Point(r.X + (r.Width - _pleaseWaitForm.Width) / 2, r.Y + (r.Height - _pleaseWaitForm.Height) / 2);
            _pleaseWaitForm.Show(owner);
            Application.DoEvents();
        }

        /// <summary>
        /// asks for a text; returns the text entered, or empty when cancelled
        /// </summary>
        public static string ShowInputBox(string prompt, string title, string defaultValue)
        {
            using (Form form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new System.Drawing.Size(360, 120) })
            {
                Label label = new Label { Text = prompt, Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(340, 36) };
                TextBox textBox = new TextBox { Name = "txtInput", Text = defaultValue, Location = new System.Drawing.Point(10, 50), Width = 340 };
                Button ok = new Button { Name = "cmdOk", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(194, 85) };
                Button cancel = new Button { Name = "cmdCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(275, 85) };
                form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? textBox.Text : string.Empty;
            }
        }

        /// <summary>
        /// asks for the password; OK only when the entered text equals it (a wrong entry is
        /// reported and the dialog stays open), else Cancel
        /// </summary>
        public static DialogResult ShowLoginDialog(string password)
        {
            using (Form form = CreatePasswordForm("Login", "Passwort:"))
            {
                form.FormClosing += (s, e) =>
                {
                    if (form.DialogResult == DialogResult.OK && form.Controls["txt0"].Text != password)
                    {
                        MessageBox.Show("Das Passwort ist falsch.", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                    }
                };
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// asks for the old password and twice for the new one; on OK the old one matched
        /// pw.OldPassword, both new entries agree and pw.NewPassword holds the new one
        /// </summary>
        public static DialogResult ShowPasswordDialogEx(EvviMex.Base.Tools.PasswordClass pw)
        {
            using (Form form = CreatePasswordForm("Passwort ändern", "Altes Passwort:", "Neues Passwort:", "Neues Passwort wiederholen:"))
            {
                form.FormClosing += (s, e) =>
                {
                    if (form.DialogResult != DialogResult.OK)
                        return;
                    string error = string.Empty;
                    if (form.Controls["txt0"].Text != pw.OldPassword)
                        error = "Das alte Passwort ist falsch.";
                    else if (form.Controls["txt1"].Text != form.Controls["txt2"].Text)
                        error = "Die neuen Passwörter stimmen nicht überein.";
                    if (error != string.Empty)
                    {
                        MessageBox.Show(error, form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        e.Cancel = true;
                    }
                };
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                    pw.NewPassword = form.Controls["txt1"].Text;
                return result;
            }
        }

        private static Form CreatePasswordForm(string title, params string[] labels)
        {
            Form form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new System.Drawing.Size(360, 45 + labels.Length * 30) };
            for (int i = 0; i < labels.Length; i++)
            {
                form.Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(10, 13 + i * 30), Size = new System.Drawing.Size(160, 20) });
                form.Controls.Add(new TextBox { Name = "txt" + i, UseSystemPasswordChar = true, Location = new System.Drawing.Point(175, 10 + i * 30), Width = 175 });
            }
            Button ok = new Button { Name = "cmdOk", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(194, 10 + labels.Length * 30) };
            Button cancel = new Button { Name = "cmdCancel", Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(275, 10 + labels.Length * 30) };
            form.Controls.AddRange(new Control[] { ok, cancel });
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return form;
        }

        /// <summary>
        /// shows product, version, company and copyright of the assembly and the additional text,
        /// with a debug mode check box that starts as debugMode
        /// </summary>
        /// <returns>Yes when the debug mode box is checked on closing, else OK</returns>
        public static DialogResult ShowAboutDlg(Assembly assembly, Form owner, bool debugMode, string additionalText)
        {
            AssemblyName name = assembly.GetName();
            string text = name.Name + "\r\nVersion " + name.Version
                + "\r\n" + (assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? string.Empty)
                + "\r\n" + (assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty)
                + (string.IsNullOrEmpty(additionalText) ? string.Empty : "\r\n\r\n" + additionalText);
            using (Form form = new Form { Text = "Info " + name.Name, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterScreen, ClientSize = new System.Drawing.Size(360, 190) })
            {
                CheckBox debug = new CheckBox { Name = "chkDebugMode", Text = "Debug-Modus", Checked = debugMode, Location = new System.Drawing.Point(10, 155), AutoSize = true };
                Button ok = new Button { Name = "cmdOk", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(275, 152) };
                form.Controls.AddRange(new Control[] { new Label { Text = text, Location = new System.Drawing.Point(10, 10), Size = new System.Drawing.Size(340, 135) }, debug, ok });
                form.AcceptButton = ok;
                form.CancelButton = ok;
                form.ShowDialog(owner);
                return debug.Checked ? DialogResult.Yes : DialogResult.OK;
            }
        }

        /// <summary>
        /// tells the installed version of the assembly; updates come with a new installation
        /// </summary>
        public static void ShowClickOnceUpdateDlg(Assembly assembly)
        {
            MessageBox.Show(assembly.GetName().Name + " " + assembly.GetName().Version + "\r\n\r\nUpdates werden mit einer neuen Installation verteilt.", "Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// the help file "name_language.*" (else "name.*") in the program folder, empty if none
        /// </summary>
        public static string GetHelpFile(string name, string language)
        {
            string path = DVFile.GetExePath();
            if (!Directory.Exists(path))
                return string.Empty;
            string[] found = Directory.GetFiles(path, name + "_" + language + ".*");
            if (found.Length == 0)
                found = Directory.GetFiles(path, name + ".*");
            return found.Length > 0 ? found[0] : string.Empty;
        }

        /// <summary>
        /// opens a web address (or a document) with the program the system has for it
        /// </summary>
        public static void OpenURL(string url)
        {
            if (!OpenOnUnix(url))
                Process.Start(url);
        }

        /// <summary>
        /// on Unix the desktop opens the path (xdg-open gets it with /); false elsewhere
        /// </summary>
        private static bool OpenOnUnix(string path)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return false;
            Process.Start("xdg-open", "\"" + path.Replace('\\', '/') + "\"");
            return true;
        }

        /// <summary>
        /// stores position and size of a form under the path (values "FormName_Left" ...);
        /// a minimized or maximized form is not stored
        /// </summary>
        public static void SaveWindowPos(Form form, string regPath)
        {
            if (form.WindowState != FormWindowState.Normal)
                return;
            DVRegistry.WriteValue(regPath, form.Name + "_Left", form.Left);
            DVRegistry.WriteValue(regPath, form.Name + "_Top", form.Top);
            DVRegistry.WriteValue(regPath, form.Name + "_Width", form.Width);
            DVRegistry.WriteValue(regPath, form.Name + "_Height", form.Height);
        }

        /// <summary>
        /// gives a form the position and size stored by SaveWindowPos, if any
        /// </summary>
        public static void LoadWindowPos(Form form, string regPath)
        {
            LoadWindowSize(form, regPath);
            int left = DVRegistry.ReadValue(regPath, form.Name + "_Left", int.MinValue);
            int top = DVRegistry.ReadValue(regPath, form.Name + "_Top", int.MinValue);
            if (left == int.MinValue || top == int.MinValue)
                return;
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new System.Drawing.Point(left, top);
        }

        /// <summary>
        /// gives a form the size stored by SaveWindowPos, if any
        /// </summary>
        public static void LoadWindowSize(Form form, string regPath)
        {
            int width = DVRegistry.ReadValue(regPath, form.Name + "_Width", 0);
            int height = DVRegistry.ReadValue(regPath, form.Name + "_Height", 0);
            if (width > 0 && height > 0)
                form.Size = new System.Drawing.Size(width, height);
        }

        /// <summary>
        /// puts a form in the middle of the given screen rectangle (e.g. the office window)
        /// </summary>
        public static void CenterWindow(Form form, System.Drawing.Rectangle parent)
        {
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new System.Drawing.Point(parent.X + (parent.Width - form.Width) / 2, parent.Y + (parent.Height - form.Height) / 2);
        }

        /// <summary>
        /// the names of the installed printers (empty if the print system gives none)
        /// </summary>
        public static List<string> GetInstalledPrinterNames()
        {
            List<string> names = new List<string>();
            try
            {
                foreach (string name in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                    names.Add(name);
            }
            catch (Exception)
            {
            }
            return names;
        }

        /// <summary>
        /// the name of the default printer (empty if there is none)
        /// </summary>
        public static string GetDefaultPrinter()
        {
            try
            {
                return new System.Drawing.Printing.PrinterSettings().PrinterName ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Checks the text boxes of a form against the rule in their Tag and marks wrong entries
        /// in the error provider. The rule is "type@max@min": type Z is a number (current
        /// culture), "*" or an empty part means no limit, e.g. "Z@*@0.1" is a number of at
        /// least 0.1. Returns true when all entries are valid.
        /// </summary>
        public bool CheckFormControlValues(Form form, ErrorProvider errorProvider)
        {
            bool result = true;
            foreach (Control c in GetAllFormControls(form).Values)
            {
                string[] rule = (c.Tag as string ?? string.Empty).Split('@');
                if (!(c is TextBox) || rule.Length < 2 || rule[0] != "Z")
                    continue;
                string error = string.Empty;
                double value;
                if (!double.TryParse(c.Text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value))
                    error = "Bitte eine Zahl eingeben.";
                else if (rule[1] != "*" && rule[1] != string.Empty && value > DVConvert.ToDouble(rule[1], 0))
                    error = "Der Wert darf höchstens " + rule[1] + " sein.";
                else if (rule.Length > 2 && rule[2] != "*" && rule[2] != string.Empty && value < DVConvert.ToDouble(rule[2], 0))
                    error = "Der Wert muss mindestens " + rule[2] + " sein.";
                errorProvider.SetError(c, error);
                if (error != string.Empty)
                    result = false;
            }
            return result;
        }

    }
}
