/*
 * Removes Excel add-in registrations that mention given file names from the current user's
 * registry, driven by command-line switches. Run parses /i= (file names, repeatable) and /o= (an
 * Office version). When /r is present it calls DoClean for each file, and when /u is present it
 * calls CreateRunOnceHKCU. DoClean scans both the Add-in Manager values and the numbered Open
 * entries under Excel Options for each version. Every run past the help checks records the time
 * and the command line under HKCU\Software\EvviMex\DalviTix.
 */
using EvviMex;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DalviTix
{
    public class CleanUpHelper
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CleanUpHelper()
        {
        }

        /// <summary>
        /// Main calculation function
        /// </summary>
        /// <param name="cmdArgs"></param>
        /// <returns></returns>
        public int Run(string[] cmdArgs)
        {
            Console.WriteLine("Run");
            // The list is used both for switch parsing and, joined by spaces, for the LastCommand
            // value written at the end.
            List<string> cmdArgList = StringTools.StringArrayToList(cmdArgs);
            List<string> filenameList = new List<string>();
            string officeVersion = "";
            int cleanUpCount = 0;
            // cleanUpCount2 stays 0 unless /r is given, so the value Main returns as exit code is
            // a removal count only for a cleaning run.
            int cleanUpCount2 = 0;

            if (cmdArgs.Length == 0)
            {
                ShowHelp();
                return 0;
            }

            // Help is shown only when "/?" is the sole argument, because the parser below ignores
            // "/?" among other arguments.
            if (cmdArgs.Length == 1 && cmdArgs[0] == "/?")
            {
                ShowHelp();
                return 0;
            }

            foreach (string s in cmdArgList)
            {
                // Only the first three characters are lowercased, so "/I=Addin.xll" and
                // "/i=Addin.xll" both match, and the value keeps its case. Every /i= is collected,
                // the last /o= wins, and other arguments are skipped here.
                switch (StringTools.Left(s, 3).ToLower())
                {
                    case "/i=":
                        filenameList.Add(StringTools.CutLR(s, 3, 0));
                        break;
                    case "/o=":
                        officeVersion = StringTools.CutLR(s, 3, 0);
                        break;
                }
            }

            // /r and /u are matched as whole arguments, in either case, not as prefixes.
            if (cmdArgList.Contains("/r") || cmdArgList.Contains("/R"))
            {
                foreach (string s in filenameList)
                {
                    // DoClean returns -1 on failure, and that -1 is added into the total like a
                    // count.
                    cleanUpCount += DoClean(s, officeVersion);
                }
                cleanUpCount2 = cleanUpCount;
            }
            if (cmdArgList.Contains("/u") || cmdArgList.Contains("/U"))
            {
                CreateRunOnceHKCU(filenameList, officeVersion);
            }

            // These values are written on every run that reaches this point, even when neither /r
            // nor /u was given.
            DVRegistry.WriteValue<DateTime>("HKCU\\Software\\EvviMex\\DalviTix", "LastRun", DateTime.Now);
            DVRegistry.WriteValue<string>("HKCU\\Software\\EvviMex\\DalviTix", "LastCommand", StringTools.StringListToString(cmdArgList, " "));

            return cleanUpCount2;
        }


        /// <summary>
        /// Delete all entrys in the registry under HKCU\Software\Microsoft\Office\??.?\Excel\Add-in Manager\ which have a match with the given filename.
        /// </summary>
        /// <param name="officeVersion"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public int DoClean(string filename, string officeVersion)
        {
            try
            {
                int cleanUpCount = 0;
                // Both the file name and each registry name or value are lowercased, so matching
                // is a case-insensitive substring test, and an empty /i= value matches every
                // entry.
                filename = filename.ToLower();
                List<string> oVersions = new List<string>();
                // A null or empty version makes the loop scan 14.0, 15.0 and 16.0 in turn, while a
                // given version is scanned alone.
                if (string.IsNullOrEmpty(officeVersion))
                {
                    oVersions.Add("14.0");
                    oVersions.Add("15.0");
                    oVersions.Add("16.0");
                }
                else
                {
                    oVersions.Add(officeVersion);
                }

                for (int i = 0; i < oVersions.Count; i++)
                {
                    //-------------------------------------------
                    // Search for addin key
                    //-------------------------------------------
                    string fullKeyName = "HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\" + oVersions[i] + "\\Excel\\Add-in Manager";
                    NameValueCollection keyValues = DVRegistry.ReadKeyValues(fullKeyName);

                    for (int k = 0; k < keyValues.Count; k++)
                    {
                        // The key name is lowercased before it is passed to DeleteValue, so the
                        // delete relies on registry names being case-insensitive.
                        string keyValue = keyValues.GetKey(k).ToLower();
                        if (keyValue.Contains(filename))
                        {
                            DVRegistry.DeleteValue(fullKeyName, keyValue);
                            cleanUpCount++;
                        }
                    }

                    //-------------------------------------------
                    // Search for OPEN? entries
                    //-------------------------------------------
                    List<KeyValuePair<string, string>> options = new List<KeyValuePair<string, string>>(10);
                    fullKeyName = "HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\" + oVersions[i] + "\\Excel\\Options";
                    // The entries are read as an unbroken series "Open", "Open1", "Open2", ...,
                    // and reading stops at the first empty or missing value, so entries after a
                    // gap are not seen.
                    string value = DVRegistry.ReadValue<string>(fullKeyName, "Open", string.Empty);

                    if (value != string.Empty)
                    {
                        options.Add(new KeyValuePair<string, string>("Open", value));

                        int j = 1;
                        value = DVRegistry.ReadValue<string>(fullKeyName, "Open" + j.ToString(), string.Empty);
                        while (value != string.Empty)
                        {
                            options.Add(new KeyValuePair<string, string>("Open" + j.ToString(), value));
                            j++;
                            value = DVRegistry.ReadValue<string>(fullKeyName, "Open" + j.ToString(), string.Empty);
                        }
                    }

                    // origOptionCount is the last index, or -1 when no Open value exists, and -1
                    // makes both the removal loop and the rewrite below do nothing.
                    int origOptionCount = options.Count - 1;  //last Open index
                    // Walking backwards lets RemoveAt drop an item without shifting the indices
                    // still to be checked.
                    for (int j = origOptionCount; j >= 0; j--) // Remove entries
                    {
                        if (options[j].Value.ToLower().Contains(filename))
                        {
                            options.RemoveAt(j);
                            cleanUpCount++;
                        }
                    }

                    // Entries are rewritten only when something was removed. For example, with
                    // Open=a, Open1=b.xll, Open2=c and /i=b.xll, a stays in OPEN, c moves to
                    // OPEN1, and the loop below deletes Open2.
                    if (origOptionCount != options.Count - 1)
                    {
                        // Save OPEN entries
                        for (int j = 0; j < options.Count; j++)
                        {
                            if (j == 0)
                            {
                                // Writing "OPEN" updates the value read as "Open" because registry
                                // value names are not case-sensitive.
                                DVRegistry.WriteValue<string>(fullKeyName, "OPEN", options[j].Value);
                            }
                            else
                            {
                                DVRegistry.WriteValue<string>(fullKeyName, "OPEN" + j.ToString(), options[j].Value);
                            }
                        }

                        // Delete not used OPEN entries
                        for (int j = options.Count; j <= origOptionCount; j++)
                        {
                            // Deletes the indices from the new count up to the old last index. If
                            // every entry was removed, this starts at 0 and clears "Open" as well.
                            if (j == 0)
                            {
                                DVRegistry.DeleteValue(fullKeyName, "Open");
                            }
                            else
                            {
                                DVRegistry.DeleteValue(fullKeyName, "Open" + j.ToString());
                            }
                        }
                    }
                }
                return cleanUpCount;
            }
            catch (Exception)
            {
                // Any exception discards the counts gathered for earlier versions and yields -1.
                return -1;
            }
        }

        /// <summary>
        /// Create RunOnce entry in Registry
        /// </summary>
        /// <param name="filenames"></param>
        /// <param name="officeVersion"></param>
        /// <returns></returns>
        public int CreateRunOnceHKCU(List<string> filenames, string officeVersion)
        {
            try
            {
                // CodeBase is a URI, so LocalPath turns it into the file system path of the
                // running executable.
                Uri uriCodeBase = new Uri(Assembly.GetEntryAssembly().CodeBase);
                string fullexename = uriCodeBase.LocalPath;
                string exename = System.IO.Path.GetFileName(fullexename);
                // The command carries /r but not /u, so the scheduled run cleans without
                // scheduling itself again.
                string cmd = fullexename + " /r";
                if (!string.IsNullOrEmpty(officeVersion))
                {
                    cmd += " /o=" + officeVersion;
                }
                foreach (string s in filenames)
                {
                    // Each file name is passed through StringToQuotedString2 before it is appended
                    // after /i=.
                    cmd += " /i=" + StringTools.StringToQuotedString2(s);
                }
                // The value name is the executable's file name, so a later call replaces the
                // earlier command instead of adding a second one. Windows runs RunOnce commands at
                // this user's next logon and then removes them.
                DVRegistry.WriteValue<string>("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\CurrentVersion\\RunOnce", exename, cmd);
                return 0;
            }
            catch
            {
                // Run ignores this return value.
                return -1;
            }
        }


        /// <summary>
        /// Show Help output
        /// </summary>
        public void ShowHelp()
        {
            // Only the major and minor parts of the entry assembly's version are printed.
            int majorVersion = Assembly.GetEntryAssembly().GetName().Version.Major;
            int minorVersion = Assembly.GetEntryAssembly().GetName().Version.Minor;
            Console.WriteLine();
            Console.WriteLine($"Help for DalviTix, Version {majorVersion}.{minorVersion}, Sept. 2020");
            Console.WriteLine("");
            Console.WriteLine("Delete all entrys in the registry under HKCU\\Software\\Microsoft\\Office\\??.?\\Excel\\Add-in Manager\\ which have a match with the given filename.");
            Console.WriteLine("Delete all OPEN? entries in the registry under HKCU\\Software\\Microsoft\\Office\\??.?\\Excel\\Options\\ which have a match with the given filename.");
            Console.WriteLine("");
            Console.WriteLine("Syntax:");
            Console.WriteLine("  /r     Clean the regsitry");
            Console.WriteLine("  /i=    Filename to clean. e.g. /i=EvviMexFormulas.xll");
            Console.WriteLine("  /o=    OfficeVersion.     e.g. /o=16.0     if omitted, the the program cleans 14.0, 15.0 and 16.0");
            Console.WriteLine("  /u     Create RunOnce key with the specified /i and /o parameters.");
            Console.WriteLine("");
            Console.WriteLine("Example:");
            Console.WriteLine("  DalviTix.exe /r /u /i=EvviMexFormulas.xll    run the tool and create the RunOnce registry key.");
            Console.WriteLine("");
        }
    }
}
