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
    public static class WinTools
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
            Process.Start(Environment.OSVersion.Platform == PlatformID.Unix ? "xdg-open" : "notepad.exe", "\"" + path + "\"");
        }

        /// <summary>
        /// opens the file explorer with the file selected
        /// </summary>
        public static void SelectFileInExplorer(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + Path.GetDirectoryName(path) + "\"");
            else
                Process.Start("explorer.exe", "/select,\"" + path + "\"");
        }
    }
}
