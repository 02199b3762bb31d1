/*
 * Provides static helpers for files, folders, paths, drives and network shares, mostly for
 * Windows; several of them also work as string extensions. Many entry points normalize a name
 * before touching the file system: they expand %VAR% variables and resolve a leading "{Folder}"
 * token through ResolveSpecialFolderEx. Names starting with "http" count as web locations, checked
 * with HEAD requests or downloaded with WebClient. WNetGetConnection and WMI queries convert
 * between drive-letter and UNC forms, and SamePath, GetVolumeLabel and GetDriveType build on that.
 * Many methods catch exceptions and report failure as false, null, an empty string or a negative
 * code. The only mutable static state is the temp-name counter, which is changed under a lock.
 */
using EvviMex.Base.Properties;
using EvviMex.Shell;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Management;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using static EvviMex.DVFile;

namespace EvviMex
{
    public static class DVFile
    {
        public static readonly DateTime DefaultDate0 = new DateTime(1899, 12, 31);

        /// <summary>
        /// ResolveSpecialFolder parses these names case-insensitively from a "{NAME}" token, and
        /// GetSpecialFolderEx maps each one to an Environment.SpecialFolder or to an empty string;
        /// the numbers match the CSIDL list in the comment below.
        /// </summary>
        public enum SpecialFolders_CSIDLS : int
        {
            /// <summary>
            /// Maps to an empty string in GetSpecialFolderEx, which checks for it before its
            /// switch.
            /// </summary>
            NONE = -1,
            /*
         * Folder Identifiers ... SF_DESKTOP = -1
         * CSIDL_DESKTOP                       = 0x0000        // <desktop>
         * CSIDL_INTERNET                      = 0x0001        // Internet Explorer (icon on desktop)
         * CSIDL_PROGRAMS                      = 0x0002        // Start Menu\Programs
         * CSIDL_CONTROLS                      = 0x0003        // My Computer\Control Panel
         * CSIDL_PRINTERS                      = 0x0004        // My Computer\Printers
         * CSIDL_PERSONAL                      = 0x0005        // My Documents
         * CSIDL_FAVORITES                     = 0x0006        // <user name>\Favorites
         * CSIDL_STARTUP                       = 0x0007        // Start Menu\Programs\Startup
         * CSIDL_RECENT                        = 0x0008        // <user name>\Recent
         * CSIDL_SENDTO                        = 0x0009        // <user name>\SendTo
         * CSIDL_BITBUCKET                     = 0x000a        // <desktop>\Recycle Bin
         * CSIDL_STARTMENU                     = 0x000b        // <user name>\Start Menu
         * CSIDL_MYMUSIC                       = 0x000d        // "My Music" folder
         * CSIDL_MYVIDEO                       = 0x000e        // "My Videos" folder
         * CSIDL_DESKTOPDIRECTORY              = 0x0010        // <user name>\Desktop
         * CSIDL_DRIVES                        = 0x0011        // My Computer
         * CSIDL_NETWORK                       = 0x0012        // Network Neighborhood (My Network Places)
         * CSIDL_NETHOOD                       = 0x0013        // <user name>\nethood
         * CSIDL_FONTS                         = 0x0014        // windows\fonts
         * CSIDL_TEMPLATES                     = 0x0015
         * CSIDL_COMMON_STARTMENU              = 0x0016        // All Users\Start Menu
         * CSIDL_COMMON_PROGRAMS               = 0x0017        // All Users\Start Menu\Programs
         * CSIDL_COMMON_STARTUP                = 0x0018        // All Users\Startup
         * CSIDL_COMMON_DESKTOPDIRECTORY       = 0x0019        // All Users\Desktop
         * CSIDL_APPDATA                       = 0x001a        // <user name>\Application Data
         * CSIDL_PRINTHOOD                     = 0x001b        // <user name>\PrintHood
         * CSIDL_LOCAL_APPDATA                 = 0x001c        // <user name>\Local Settings\Application Data (non roaming)
         * CSIDL_COMMON_FAVORITES              = 0x001f
         * CSIDL_INTERNET_CACHE                = 0x0020
         * CSIDL_COOKIES                       = 0x0021
         * CSIDL_HISTORY                       = 0x0022
         * CSIDL_COMMON_APPDATA                = 0x0023        // All Users\Application Data
         * CSIDL_WINDOWS                       = 0x0024        // GetWindowsDirectory()
         * CSIDL_SYSTEM                        = 0x0025        // GetSystemDirectory()
         * CSIDL_PROGRAM_FILES                 = 0x0026        // C:\Program Files
         * CSIDL_MYPICTURES                    = 0x0027        // My Pictures folder
         * CSIDL_PROFILE                       = 0x0028        // USERPROFILE
         * CSIDL_SYSTEMX86                     = 0x0029        // x86 system directory on RISC
         * CSIDL_PROGRAM_FILES_COMMON          = 0x002b        // C:\Program Files\Common
         * CSIDL_COMMON_TEMPLATES              = 0x002d        // All Users\Templates
         * CSIDL_COMMON_DOCUMENTS              = 0x002e        // All Users\Documents
         * CSIDL_COMMON_ADMINTOOLS             = 0x002f        // All Users\Start Menu\Programs\Administrative Tools
         * CSIDL_ADMINTOOLS                    = 0x0030        // <user name>\Start Menu\Programs\Administrative Tools
         */
            DESKTOP = 0,
            INTERNET = 1,
            PROGRAMS = 2,
            CONTROLS = 3,
            PRINTERS = 4,
            PERSONAL = 5,
            FAVORITES = 6,
            STARTUP = 7,
            RECENT = 8,
            SENDTO = 9,
            BITBUCKET = 10,
            STARTMENU = 11,
            MYMUSIC = 13,
            MYVIDEO = 14,
            DESKTOPDIRECTORY = 16,
            DRIVES = 17,
            NETWORK = 18,
            NETHOOD = 19,
            FONTS = 20,
            TEMPLATES = 21,
            COMMON_STARTMENU = 22,
            COMMON_PROGRAMS = 23,
            COMMON_STARTUP = 24,
            COMMON_DESKTOPDIRECTORY = 25,
            APPDATA = 26,
            PRINTHOOD = 27,
            LOCAL_APPDATA = 28,
            COMMON_FAVORITES = 31,
            INTERNET_CACHE = 32,
            COOKIES = 33,
            HISTORY = 34,
            COMMON_APPDATA = 35,
            WINDOWS = 36,
            SYSTEM = 37,
            PROGRAM_FILES = 38,
            MYPICTURES = 39,
            PROFILE = 40,
            SYSTEMX86 = 41,
            PROGRAM_FILES_COMMON = 43,
            COMMON_TEMPLATES = 45,
            COMMON_DOCUMENTS = 46,
            COMMON_ADMINTOOLS = 47,
            ADMINTOOLS = 48
        }

        /// <summary>
        /// Used by GetNetworkPath: a return of 0 means success, and remoteName then holds the
        /// remote name of the drive such as \\srv\share; length is the buffer size in characters.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int WNetGetConnection([MarshalAs(UnmanagedType.LPTStr)] string localName, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder remoteName, ref int length);

        /// <summary>
        /// Used by GetVolumeSerialNumber; a non-zero return means success and fills
        /// VolumeSerialNumber.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer, uint VolumeNameSize, ref uint VolumeSerialNumber, ref uint MaximumComponentLength, ref uint FileSystemFlags, StringBuilder FileSystemNameBuffer, uint FileSystemNameSize);

        [DllImport("shell32.dll")]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags, [Out] StringBuilder pszPath);

        public static bool FileExists(string fileName, bool showError = false)
        {
            // Null or empty returns false before any expansion, and no message box is shown even
            // with showError.
            if (string.IsNullOrEmpty(fileName)) return false;
            // Expands %VAR% first and resolves a leading "{SpecialFolder}" token second, so
            // "%APPDATA%\x" and "{ApplicationData}\x" both reach File.Exists as real paths.
            fileName = System.Environment.ExpandEnvironmentVariables(fileName);
            fileName = ResolveSpecialFolderEx(fileName);
            var b = File.Exists(fileName);
            // The non-short-circuit & is harmless here because both operands are plain bools.
            if (!b & showError)
                MessageBox.Show(string.Format(Resources.MsgFileNotExist.Replace("<br>", "\r\n"), fileName), Resources.MBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return b;
        }

        public static bool FileExistsEx(this string path)
        {
            //  Liefert True wenn das File im Dateisystem existiert.
            //  Path kann ein lokaler Pfad oder eine http-URL sein.
            if (string.IsNullOrEmpty(path)) return false;
            // A name starting with "http" (compared case-insensitively) is probed over the
            // network, so "https" URLs take this branch too.
            if (StringTools.Left(path, 4).ToLower() == "http")
            {
                var b = false;
                HttpWebResponse httpWebResponse = null;
                try
                {
                    if (WebRequest.Create(path) is HttpWebRequest httpWebRequest)
                    {
                        // HEAD asks only for the headers, with a 3 second timeout and the current
                        // Windows credentials; only status 200 counts as existing, and a redirect
                        // or auth failure gives false.
                        httpWebRequest.Method = "HEAD";
                        httpWebRequest.Timeout = 3000;
                        httpWebRequest.UseDefaultCredentials = true;
                        httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;
                        b = httpWebResponse.StatusCode == HttpStatusCode.OK;
                    }
                }
                catch { }
                httpWebResponse?.Close();
                return b;
            }
            return File.Exists(path);
        }

        public static bool DownloadFileFromWebServer(string url, string localfile)
        {
            try
            {
                using (var webClient = new WebClient())
                {
                    webClient.UseDefaultCredentials = true;
                    // Runs synchronously with the current user's credentials; any exception, such
                    // as a bad URL or an unwritable localfile, turns into false.
                    webClient.DownloadFile(url, localfile);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string ChangeFileExtension(string filename, string newExtension)
        {
            return Path.ChangeExtension(filename, newExtension);
        }

        /// <summary>
        /// Starts at 10, so the first name produced uses 11; together with the lock below it lets
        /// GetTempFileName make distinct names within one clock tick.
        /// </summary>
        private static int iRandomCounter = 10;
        private static readonly object oRandomCounterLock = new object();

        public static DateTime GetFileDateEx(string filename)
        {
            try
            {
                // Any exception from File.GetLastWriteTime yields DateTime.MinValue (ticks 0)
                // instead of propagating.
                return File.GetLastWriteTime(filename);
            }
            catch (Exception)
            {
                return new DateTime(0L);
            }
        }

        public static string GetExpandedFileName(string fileName, bool addApplicationPath)
        {
            // Uses the current time for the "[mask]" placeholders.
            return GetExpandedFileName(fileName, addApplicationPath, DateTime.Now);
        }

        public static string GetExpandedFileName(string fileName, bool addApplicationPath, DateTime d)
        {
            var expandedFileName = fileName;

            // An empty or null fileName returns "" before any expansion.
            if (string.IsNullOrEmpty(fileName)) return string.Empty;

            // Environment variables are expanded before the directory part is taken, so
            // "%TEMP%\a.log" counts as having a directory.
            expandedFileName = System.Environment.ExpandEnvironmentVariables(fileName);

            //  Directory-Anteil
            var expandedDirectory = StringTools.NullStringToString(Path.GetDirectoryName(expandedFileName));

            //  zwischen den Zeichen "[" und "]" enthaltene Zeit nach Konvention konvertieren
            var p1 = expandedFileName.IndexOf("[");
            // Each "[mask]" pair is replaced by d.ToString(mask): "log_[yyMM].txt" becomes "log_"
            // plus the two-digit year and month of d plus ".txt". Without a "[" p1 is -1, the "]"
            // search starts at 0, and the loop never runs.
            var p2 = expandedFileName.IndexOf("]", p1 + 1);

            while (p1 >= 0 & p2 > p1)
            {
                var convertMask = expandedFileName.Substring(p1 + 1, p2 - p1 - 1);
                // After each replacement the search restarts from the beginning, so several masks
                // are handled one after another; a "]" without a "[" before it ends the loop.
                expandedFileName = expandedFileName.Substring(0, p1) + d.ToString(convertMask) + expandedFileName.Substring(p2 + 1);
                p1 = expandedFileName.IndexOf("[");
                p2 = expandedFileName.IndexOf("]", p1 + 1);
            }

            //  falls kein expliziter Pfadteil ("." für aktuelles Verzeichnis wird auch als nicht vorhanden angesehen)
            //  Pfad der EXE-Datei anhängen
            if (expandedDirectory.Length == 0 & addApplicationPath)
                expandedFileName = Path.Combine(GetExePath(), expandedFileName);

            // A name with no directory part gets the folder returned by GetExePath put in front of
            // it when addApplicationPath is true.
            return expandedFileName;
        }

        public static string ResolveEnvironVarAndSpecialFolders(string filename)
        {
            // Resolves the "{SpecialFolder}" token first and expands %VAR% second, the reverse of
            // the order FileExists uses.
            filename = ResolveSpecialFolderEx(filename);
            return System.Environment.ExpandEnvironmentVariables(filename);
        }

        public static string GetTempFileName()
        {
            // Gives just a file name, ending ".tmp", with no folder.
            return GetTempFileName(false);
        }

        public static string GetTempFileName(bool withPath)
        {
            return GetTempFileName(withPath, "", ".tmp");
        }

        public static string GetTempFileName(bool withPath, string fileNamePrefix, string fileExtension)
        {
            // A missing leading dot is added, so "txt" and ".txt" give the same result.
            if (fileExtension.Substring(0, 1) != ".")
                fileExtension = "." + fileExtension;
            // The counter cycles 11..99 and back to 10, so names made within the same tick still
            // differ, up to 90 names per tick. It is static and changed under a lock.
            int counter;
            lock (oRandomCounterLock)
            {
                iRandomCounter += 1;
                if (iRandomCounter > 99)
                    iRandomCounter = 10;
                counter = iRandomCounter;
            }

            // The name is prefix + DateTime.Now.Ticks + two-digit counter + extension, e.g. "log"
            // + <ticks> + "11" + ".txt". The ticks change only between clock ticks, so the counter
            // tells apart names made in the same tick.
            var t = fileNamePrefix + DateTime.Now.Ticks + counter + fileExtension;

            // With withPath the name is placed in Path.GetTempPath(); no file is created, only the
            // name is returned.
            if (withPath)
                t = Path.Combine(Path.GetTempPath(), t);

            return t;
        }

        public static void CreateShortCutFile(string lnkFile, string linkTarget, string arguments = "", string workingDir = "", string iconFile = "", int iconIndex = -1, string description = "")
        {
            // Only the non-empty optional arguments are set on the link; the others keep
            // ShellLink's defaults.
            var shellLink = new ShellLink();
            shellLink.Target = linkTarget;
            if (!string.IsNullOrEmpty(arguments))
                shellLink.Arguments = arguments;
            if (!string.IsNullOrEmpty(workingDir))
                shellLink.WorkingDirectory = workingDir;
            if (!string.IsNullOrEmpty(iconFile))
            {
                shellLink.IconPath = iconFile;
                // IconIndex is applied only together with an iconFile, and -1 means keep the
                // default index.
                if (iconIndex != -1)
                    shellLink.IconIndex = iconIndex;
            }
            if (!string.IsNullOrEmpty(description))
                shellLink.Description = description;

            // Writes the .lnk file to lnkFile; errors from ShellLink are not caught here.
            shellLink.Save(lnkFile);
        }

        public static string GetTargetFromShortCutFile(string lnkFile)
        {
            // The check is case-insensitive; any other name throws ArgumentException before the
            // link is opened.
            if (!lnkFile.ToLower().EndsWith(".lnk"))
                throw new ArgumentException("lnkFile muss ein *.lnk File sein!");

            var shellLink = new ShellLink(lnkFile);

            return shellLink.Target;
        }

        /// <summary>
        /// Keeps the tail of a log-like file so that its size drops below maxFileSize: the tail is
        /// copied to a temp file, the original is deleted and the temp file is moved into its
        /// place. Returns true when nothing was needed or all steps succeeded.
        /// </summary>
        public static bool LimitFileSize(string fileName, int maxFileSize, float fileCutSizePercent)
        {
            var retOk = true;
            FileStream fs_r = null;
            FileStream fs_w = null;
            long fileLen;

            //  Länge des FileS abfragen
            try
            {
                var fileInfo = new FileInfo(fileName);
                fileLen = fileInfo.Length;
            }
            catch
            {
                // A missing or unreadable file counts as length 0, so it is left alone and the
                // method returns true.
                fileLen = 0L;
            }

            //  Ist die aktuelle Länge > MaxSize kann eine Begrenzung durchgeführt werden 
            //  sonst liegt die Länge sowieso schon unter dem Grenzwert
            if (fileLen > maxFileSize)
            {
                //  read-stream des Orginal-Files eröffnen ...
                try
                {
                    // FileShare.ReadWrite lets the file be trimmed while another process still has
                    // it open for writing.
                    fs_r = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                }
                catch
                {
                    retOk = false;
                }

                if (retOk)
                {
                    //  write-stream für temporäres File eröffnen
                    var tempName = GetTempFileName(true);
                    try
                    {
                        fs_w = new FileStream(tempName, FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    catch
                    {
                        retOk = false;
                    }

                    if (retOk)
                    {
                        var rbuf = new byte[1048576];
                        int bytesRead;
                        // The start offset is fileLen - maxFileSize * (1 - fileCutSizePercent).
                        // With fileLen 1,200,000, maxFileSize 1,000,000 and 0.2 it is 200,000 +
                        // 200,000 = 400,000, so about the last 800,000 bytes are kept, leaving
                        // room to grow before the next trim.
                        var streamPos = DVConvert.ToInt(maxFileSize * fileCutSizePercent + fileLen - maxFileSize);
                        fs_r.Seek(streamPos, SeekOrigin.Begin);

                        //  bis in die nächste Zeile "gehen" um keine Position im Extremfalle zu haben in welcher der Anfang
                        //  einer Zeile nicht korrekt oder unvollständig ist

                        try
                        {
                            // Looks at most 500 bytes ahead for the next line feed so the kept
                            // text starts at the beginning of a line.
                            bytesRead = fs_r.Read(rbuf, 0, 500);
                        }
                        catch
                        {
                            retOk = false;
                            bytesRead = 0;
                        }

                        if (retOk)
                        {
                            var i = 0;
                            byte c = 0;
                            // i counts up to and including the first byte 10 (LF); with the LF at
                            // index 37, i is 38 and the copy starts right after it.
                            while (i < bytesRead & c != 10)
                            {
                                c = rbuf[i];
                                i += 1;
                            }

                            // Without an LF in the first 500 bytes, i reaches the number of bytes
                            // read; at 500 no skip is made and the copy starts mid-line.
                            if (i < 500)
                                streamPos += i;

                            fs_r.Seek(streamPos, SeekOrigin.Begin);
                        }

                        //  letztenMaxSize/FileCutSizePercent Bytes vom Orginal-File lesen und in temporäres File schreiben
                        do
                        {
                            try
                            {
                                // Copies in 1 MiB blocks until a short read, the end of the file
                                // or an error.
                                bytesRead = fs_r.Read(rbuf, 0, 1048576);
                            }
                            catch
                            {
                                retOk = false;
                                bytesRead = 0;
                            }

                            if (bytesRead > 0)
                            {
                                try
                                {
                                    fs_w.Write(rbuf, 0, bytesRead);
                                }
                                catch
                                {
                                    retOk = false;
                                }
                            }
                            streamPos += bytesRead;
                        }
                        while (bytesRead == 1048576 & streamPos < fileLen & retOk);

                        //  streams schliessen
                        fs_r.Close();
                        fs_w.Close();
                    }

                    if (retOk)
                    {
                        //  Orginal-File löschen
                        try
                        {
                            // The original is deleted first because File.Move does not overwrite
                            // an existing target.
                            File.Delete(fileName);
                        }
                        catch
                        {
                            retOk = false;
                        }

                        //  temporärens File kopieren
                        if (retOk)
                        {
                            try
                            {
                                File.Move(tempName, fileName);
                            }
                            catch
                            {
                                retOk = false;
                            }
                        }
                        else
                        {
                            try
                            {
                                // When the original could not be deleted, the temp copy is
                                // discarded and the original stays untouched.
                                File.Delete(tempName);
                            }
                            catch
                            {
                                //ignore error
                            }
                        }
                    }
                }
            }

            return retOk;
        }

        public static string GetUserConfigFilename()
        {
            // Without an entry assembly, for example when called from unmanaged code, the calling
            // assembly is used instead.
            var asm = Assembly.GetEntryAssembly();
            if (asm == null)
                asm = Assembly.GetCallingAssembly();
            return GetUserConfigFilename(asm, false);
        }

        public static string GetUserConfigFilename(bool useMajorVersion)
        {
            var asm = Assembly.GetEntryAssembly();
            if (asm == null)
            {
                asm = Assembly.GetCallingAssembly();
                // Also forces the version-independent path whenever the entry assembly is missing.
                useMajorVersion = false;     //  get config from older versions is not possible from inside dll
            }
            return GetUserConfigFilename(asm, useMajorVersion);
        }

        public static string GetUserConfigFilename(Assembly asm, bool useMajorVersion)
        {
            if (asm == null)
                throw new NullReferenceException("Es konnte weder die Entry- noch die Calling-Assembly ermittelt werden");

            // Product and company come from the assembly attributes; the product falls back to the
            // file name of the assembly. Both have invalid file name characters removed so they
            // can serve as folder names.
            var sProductName = GetAssemblyProductName(asm);
            var sCompanyName = GetAssemblyCompanyName(asm);
            sProductName = RemoveInvalidCharsInFilename(sProductName);
            sCompanyName = RemoveInvalidCharsInFilename(sCompanyName);

            // The company name falls back to "EvviMex" when the attribute is missing or consists
            // only of invalid characters.
            if (sCompanyName == string.Empty)
                sCompanyName = "EvviMex";

            if (useMajorVersion)
            {
                // Only the major version is used, so 3.0 and 3.7 share
                // "<AppData>\<company>\<product>\3\config.ini".
                var i = asm.GetName().Version.Major;
                var version = i.ToString();
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), sCompanyName) + "\\" + sProductName + "\\" + version + "\\config.ini";
            }
            else
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), sCompanyName) + "\\" + sProductName + "\\config.ini";
        }

        public static string GetExeConfigFilename()
        {
            // Places config.ini next to the assembly found by GetExePath, not in a per-user
            // folder.
            return Path.Combine(GetExePath(), "config.ini");
        }

        public static string RemoveInvalidCharsInFilename(this string filename)
        {
            // Removes every character from Path.GetInvalidFileNameChars, e.g. "a:b?.txt" becomes
            // "ab.txt"; backslashes go too, so a full path loses its separators.
            var sInvalidChars = new string(Path.GetInvalidFileNameChars());
            for (var i = 0; i <= sInvalidChars.Length - 1; i++)
            {
                var c = sInvalidChars[i];
                filename = filename.Replace(c.ToString(), "");
            }
            return filename;
        }

        /// <summary>
        /// removes the characters that are not allowed in a file name; with replaceWithUnderscore
        /// each of them becomes "_" instead
        /// </summary>
        public static string RemoveInvalidCharsInFilename(this string filename, bool replaceWithUnderscore)
        {
            // With replaceWithUnderscore "a:b?.txt" becomes "a_b_.txt"; without it this matches
            // the one-argument overload.
            foreach (char c in Path.GetInvalidFileNameChars())
                filename = filename.Replace(c.ToString(), replaceWithUnderscore ? "_" : string.Empty);
            return filename;
        }

        public static string GetAbbreviatedFilename(string filename, int maxLength)
        {
            // The "..." marker needs 3 characters, and AbbreviateMiddleDirectory can return "..."
            // itself; the minimum of 5 keeps the loop below able to finish.
            if (maxLength < 5)
                throw new ArgumentException("maxLength muss >= 5 sein");

            var s = "";
            // A name that already fits is returned unchanged.
            if (filename.Length <= maxLength) return filename;
            var f = Path.GetFileNameWithoutExtension(filename);
            // When the file name alone is too long, all folders and the extension are dropped:
            // with maxLength 10, "C:\x\verylongname.txt" gives "verylong" (12 chars) cut to 7 plus
            // "..." = "verylon...".
            if (Path.GetFileName(filename).Length > maxLength)
            {
                if (f.Length > maxLength)
                    return f.Substring(0, maxLength - 3) + "...";
                return f;
            }
            // Each pass removes one more middle folder. It ends because two segments reduce to the
            // file name, which is known to fit, and one segment reduces to "...".
            s = AbbreviateMiddleDirectory(filename);
            while (s.Length > maxLength)
                s = AbbreviateMiddleDirectory(s);
            return s;
        }

        /// <summary>
        /// Replaces the middle folder with "...". For "C:\a\b\c\d\f.txt" (6 segments, middleOffset
        /// 2) the result is "C:\a\...\c\d\f.txt"; the next call drops the old marker, sees 5
        /// segments and gives "C:\a\...\d\f.txt".
        /// </summary>
        private static string AbbreviateMiddleDirectory(string filename)
        {
            char separator = Path.DirectorySeparatorChar;

            // Earlier markers are removed first so they do not count as segments and only one
            // "..." is in the result.
            filename = filename.Replace(@"...\", "");
            filename = filename.Replace(".../", "");

            var path = filename.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
            if (filename.Split(new[] { Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries).Length > path.Length)
            {
                path = filename.Split(new[] { Path.AltDirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
                separator = Path.AltDirectorySeparatorChar;
                if (filename.IndexOf("///") > 0)
                    path[0] += @"//";
                else if (filename.IndexOf("//") > 0)
                    path[0] += @"/";
            }
            // One segment or none collapses to "...", and two segments give only the last part
            // (the file name).
            if (path.Length <= 1)
                return "...";
            if (path.Length == 2)
                return path[1];

            int middleOffset;
            // For an odd count the exact middle is dropped (5 segments: index 2); for an even
            // count the left one of the two middle segments is dropped (6 segments: index 2).
            if (path.Length % 2 == 1)
                middleOffset = path.Length / 2;
            else
                middleOffset = path.Length / 2 - 1;

            var strBld = new StringBuilder(path[0]);
            for (var i = 1; i <= middleOffset - 1; i++)
            {
                strBld.Append(separator);
                strBld.Append(path[i]);
            }

            strBld.Append(separator);
            strBld.Append("...");

            for (var i = middleOffset + 1; i <= path.Length - 1; i++)
            {
                strBld.Append(separator);
                strBld.Append(path[i]);
            }
            return strBld.ToString();
        }

        /// <summary>
        /// deletes a file like DeleteFile(filename); with showError a failed delete is shown in a
        /// message box
        /// </summary>
        public static bool DeleteFile(string filename, bool showError)
        {
            // The message box shows only the file name, with "DeleteFile" as its title.
            bool deleted = DeleteFile(filename);
            if (!deleted && showError)
                MessageBox.Show(filename, "DeleteFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return deleted;
        }

        public static bool DeleteFile(this string filename)
        {
            // Null or empty returns false; a name that does not exist counts as already deleted
            // and returns true.
            if (string.IsNullOrEmpty(filename)) return false;

            // FileExists expands variables and "{SpecialFolder}" tokens, while File.Delete below
            // gets the name as passed.
            if (FileExists(filename))
            {
                try
                {
                    File.Delete(filename);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies only when the source exists and the target is not newer; equal timestamps still
        /// copy. Returns 1 for copied, 0 for nothing to do and -3 for any exception.
        /// </summary>
        public static int CopyFileIfNewer(string srcFile, string destFile)
        {
            //  Rückgabewerte:
            //      iResult   :  Integer [O] Return-Value:
            //                              1=kopiert, 0=OK(oder ignorieren), -3=Error

            int iResult;
            try
            {
                //  falls SourceFile nicht existiert erfolgreich Returnieren
                if (!File.Exists(srcFile))
                    return 0;

                var srcFileDate = File.GetLastWriteTime(srcFile);


                //  DestFile existiert bereits?
                if (File.Exists(destFile))
                {
                    //  wenn Destfile Datum nach SourceFile dann nichts machen, einfach erfolgreich Returnieren
                    if (File.GetLastWriteTime(destFile) > srcFileDate)
                        return 0;

                    //  Destfile löschen
                    File.SetAttributes(destFile, FileAttributes.Normal);
                    File.Delete(destFile);
                }
                else
                {
                    // DestPath erstellen falls nicht existent
                    var destPath = Path.GetDirectoryName(destFile);
                    if (!Directory.Exists(destPath))
                        Directory.CreateDirectory(destPath);
                }

                //  File kopieren
                var tmpDestFile = destFile + ".tmp";
                File.Copy(srcFile, tmpDestFile, true);
                //  File umbenennen
                File.Move(tmpDestFile, destFile);
                iResult = 1;
            }
            catch
            {
                iResult = -3;
            }

            return iResult;
        }

        public static int CopyFile(string sourceFile, string destFile, bool askToOverwrite, bool showError)
        {
            //  Rückgabewerte:
            //      iResult   :  Integer [O] Return-Value:
            //                              0=OK,-1=canceled,-2=Error Del Destfile,-3=Error Copy Srcfile

            if (File.Exists(destFile))
            {
                // Without askToOverwrite an existing target is replaced by File.Copy below. With
                // it, both No and Cancel return -1, and a failed delete returns -2.
                if (askToOverwrite)
                {
                    if (MessageBox.Show(string.Format("Das File\n{0}\nexistiert bereits. Überschreiben?", destFile),
                        "File kopieren", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return -1;
                    }
                    try
                    {
                        File.Delete(destFile);
                    }
                    catch
                    {
                        if (showError)
                            MessageBox.Show(string.Format("Das File\n{0}\nkonnte nicht gelöscht werden!", destFile), "File kopieren", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return -2;
                    }
                }
            }
            try
            {
                //  Destination-Directory erstellen falls nicht existent
                var destPath = Path.GetDirectoryName(destFile);
                // Missing target folders, including parents, are created before the copy; a folder
                // or copy error returns -3.
                if (!Directory.Exists(destPath))
                    Directory.CreateDirectory(destPath);

                File.Copy(sourceFile, destFile, true);
            }
            catch (Exception ex)
            {
                if (showError)
                    MessageBox.Show(ex.Message, "File kopieren", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -3;
            }

            return 0;
        }

        public static bool CopyFileEx(string sourceFile, string destFile, bool overwrite)
        {
            //  Sourcefile kann auch eine http-url sein (download)
            //  Rückgabe True bei Erfolg, sonst False

            try
            {
                // An "http" or "https" source (case-insensitive) is downloaded instead of copied.
                if (StringTools.Left(sourceFile, 4).ToLower() == "http")
                {
                    // With overwrite an existing target is deleted before the download; a failed
                    // download is reported as false.
                    if (overwrite)
                    {
                        if (FileExistsEx(destFile))
                            DeleteFile(destFile);
                    }
                    return DownloadFileFromWebServer(sourceFile, destFile);
                }
                // File.Copy throws when the target exists and overwrite is false, and the catch
                // turns that into false.
                File.Copy(sourceFile, destFile, overwrite);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string GetLocalizedFileName(string fileName)
        {
            // Uses the UI culture of the current thread.
            return GetLocalizedFileName(fileName, Thread.CurrentThread.CurrentUICulture);
        }

        public static string GetLocalizedFileName(string fileName, CultureInfo info)
        {
            //  Diese Function liefert den Name einer lokalisierten Resource-Datei.
            //  "Gross- und Kleinschreibung wichtig !!!"
            //      sFilename Orginal-Dateiname zB. "Dateiname.txt"
            //  Return:
            //      der lokalisierte Name der File falls eine entsprechende Datei gefunden wurde, z.B.  "Filename.en-US.txt"
            //      wenn kein entsprechendes File gefunden wurde oder FileName = leerstring wird leerstring zurückgegeben.

            //  FileNamen in einzelne Teile zerlegen
            if (fileName == string.Empty)
                return string.Empty;

            var path = Path.GetDirectoryName(fileName);
            var fNameWithOutExt = Path.GetFileNameWithoutExtension(fileName);
            var ext = Path.GetExtension(fileName);

            //  Name des  lokalisierten Files
            var localized = Path.Combine(path, fNameWithOutExt + "." + info.Name + ext);

            //  es muss schon sehr früh auf System localisiert werden. At this point form handeling routines are not
            //  ready to use, call to Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName fails!? so
            //  we have to query for the current ui cultureinfo.this.
            while (!File.Exists(localized))
            {
                // The parent chain ends at the invariant culture, whose Name is empty; that is
                // where the plain name is tried.
                info = info.Parent;
                if (info.Name != string.Empty)
                {
                    localized = Path.Combine(path, fNameWithOutExt + "." + info.Name + ext);
                }
                else
                {
                    localized = Path.Combine(path, fNameWithOutExt + ext);
                    if (File.Exists(localized))
                        // use default language
                        break;
                    localized = string.Empty;
                    break;
                }
            }
            return localized;
        }

        public static Encoding GetFileEncoding(string FileName)
        {
            Encoding retEnc = null;
            FileStream fsFile = null;
            try
            {
                // FileShare.ReadWrite lets the check run on files other processes have open for
                // writing.
                fsFile = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                //  es werden in dieser Reihenfolge die BOM (Preambles) der Encodings UTF-16 Big endian, UTF-16, UTF-8 und UTF-32
                //  mit dem Header des aktuellen Files geprüft
                Encoding[] encList = { Encoding.BigEndianUnicode, Encoding.Unicode, Encoding.UTF8, Encoding.UTF32 };

                // Each encoding's preamble is compared byte by byte from position 0, and the first
                // full match wins: a file starting EF BB BF gives UTF8, one starting FE FF gives
                // BigEndianUnicode.
                for (var i = 0; retEnc == null && i < encList.Length; i++)
                {
                    fsFile.Position = 0L;
                    var preamble = encList[i].GetPreamble();
                    var compOk = true;
                    for (var p = 0; compOk && p < preamble.Length; p++)
                    {
                        compOk = preamble[p] == fsFile.ReadByte();
                    }
                    if (compOk)
                        retEnc = encList[i];
                }

                // With no byte order mark the system default ANSI code page is assumed.
                if (retEnc == null)
                    retEnc = Encoding.Default;
            }
            catch (IOException)
            {
                //  nichts machen. In diesem Fall ist retEncoding = null
            }
            finally
            {
                // An IOException, such as a missing or locked file, leaves the result null; other
                // exceptions propagate after the stream is closed.
                fsFile?.Close();
            }
            return retEnc;
        }

        /// <summary>
        /// writes the text to the file (replacing it) in the given encoding
        /// </summary>
        /// <returns>empty string on success, else the error message</returns>
        public static string WriteTextFileEx(string filename, string text, Encoding encoding)
        {
            try
            {
                // File.WriteAllText creates or truncates the file; whether a byte order mark is
                // written depends on the encoding passed.
                File.WriteAllText(filename, text, encoding);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public static string ReadTextFile(string filename)
        {
            FileStream fsFile = null;
            TextReader sr = null;

            try
            {
                // Opened with FileShare.ReadWrite so files still being written by others can be
                // read.
                fsFile = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 65536);
                Encoding enc = Encoding.Default;
                // The StreamReader detects a byte order mark and otherwise decodes with the system
                // default code page.
                sr = new StreamReader(fsFile, enc, true, 65635);   // abgeändert wegen System.IO.InvalidDataException bei zerstörten Textfiles 
                var sData = sr.ReadToEnd();
                sr.Close();
                fsFile.Close();
                return sData;
            }
            catch
            {
                sr?.Close();
                fsFile?.Close();
                // Any failure returns null instead of throwing, so callers must tell null apart
                // from an empty file.
                return null;
            }
        }

        public static int CountLinesInTextFile(string fileName)
        {
            var info = new FileInfo(fileName);
            // Files under 1,000,000 bytes are counted exactly by reading all lines.
            if (info.Length < 1000000L)
                return File.ReadAllLines(fileName).Length;

            var retVal = 0;
            var sb = new StringBuilder(1000000);
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, 1048576))
            {
                var sr = new StreamReader(fs, true);
                // Larger files are sampled: at most the first 5000 lines are read, and a file with
                // fewer lines is counted exactly.
                while (!sr.EndOfStream && retVal < 5000)
                {
                    sb.AppendLine(sr.ReadLine());
                    retVal += 1;
                }
                sr.Close();
                // The estimate is 5000 lines per characters sampled times the file length: 5000
                // lines taking 400,000 characters in a 2,000,000 byte file give 25,000. AppendLine
                // adds a newline per line, and characters are compared with bytes.
                return retVal < 5000 ? retVal : Convert.ToInt32(Math.Round(5000d / sb.Length * info.Length, 0));
            }
        }

        public static string GetHelpFile(string defaultFilename, string language = "")
        {
            //  default filname immer ohne sprachposition (zb hilfe.txt)

            //  aufsplitten in file; extension
            var ext = Path.GetExtension(defaultFilename);
            // defaultFilename should not hold a language part; "help.txt" is looked up as
            // "help_<language>.txt" first and then as "help.txt".
            var file = Path.GetFileNameWithoutExtension(defaultFilename);
            string path;

            //  pfadteil
            if (Path.IsPathRooted(defaultFilename))    //  ist absoluter Pfadteil witten
                path = StringTools.CutLR(defaultFilename, 0, file.Length + ext.Length);
            else
                path = GetExePath();      

            path = PathAddBackslash(path);
            string filename;
            if (!string.IsNullOrEmpty(language))
            {
                //  hilfe_<sprache>
                filename = path + file + "_" + language + ext;

                //  exisitiert hilfe_<sprache><ext>?
                if (FileExists(filename))
                    //  ja hilfe_<sprache><ext> zurückgeben
                    return filename;
            }

            //  exisitiert hilfe<ext>
            filename = path + file + ext;

            // Both lookups go through FileExists, so neither shows a message; no match returns "".
            if (FileExists(filename))
                //  ja hilfe<ext> zurückgeben
                return filename;

            //  leer zurück  geben
            return string.Empty;
        }

        public static byte[] ReadByteFile(string filename)
        {
            int flen;
            FileStream fs = null;
            try
            {
                fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 65536);
                // Convert.ToInt32 throws for files over 2 GB, which the catch turns into null.
                flen = Convert.ToInt32(fs.Length);
                var rbuf = new byte[flen];
                var readbyte = fs.Read(rbuf, 0, flen);
                fs.Close();
                // A single Read that returns fewer bytes than the length gives null instead of a
                // partial buffer.
                if (flen != readbyte)
                {
                    rbuf = null;
                }
                return rbuf;
            }
            catch
            {
                fs?.Close();
                return null;
            }
        }

        public static void SaveBase64ByteArrayAsFile(string filename, byte[] datas)
        {
            // The Base64 encode and decode round trip gives back the input bytes, so datas is
            // written as given.
            var bytes = Convert.FromBase64String(Convert.ToBase64String(datas));
            File.WriteAllBytes(filename, bytes);
        }

        public static byte[] ReadFileAndConvertToBase64(string filename)
        {
            // Returns the raw bytes of the file, not Base64 text, because the encoded string is
            // decoded again.
            return Convert.FromBase64String(Convert.ToBase64String(File.ReadAllBytes(filename)));
        }

        //        0  Success
        //        2  The system cannot find the file specified. This error occurs when the directory name in the connection name does not exist.
        //        5  Access is denied.
        //       53  The network path was not found.
        //       55  The specified network resource or device is no longer available.
        //       67  The network name cannot be found.
        //      997  Overlapped I/O operation is in progress.This error occurs when the machine name is invalid.
        //     1200  The device name is invalid.
        //     1201  The device is not currently connected but it is a remembered connection.
        //    1202   An attempt was made to remember a device that had previously been remembered.
        //    1203   No network provider accepted the given network path.
        //    1204   The specified network provider name is invalid.
        //    1205   Unable to open the network connection profile. This could be a result of either a corrupt profile or a permission problem(i.e.the profile is located in a roaming profile and the user has insufficient rights to open it).
        //    1206   The network connection profile is corrupt.
        //    1207   Cannot enumerate a noncontainer.
        //    1208   An extended error has occurred.
        //    1222   The RPC server is not listening.
        //    1223   The operation was canceled by the user.
        //    1231   The network location cannot be reached.For information about network troubleshooting, see Windows Help.
        //    1232   The network location cannot be reached.For information about network troubleshooting, see Windows Help.
        //    1240   An attempt was made to login as an anonymous user. This error occurs when the user name associated with an API function is set to "anonymous."
        //    1243   A remote procedure call (RPC) protocol error occurred.
        //    1244   The remote computer does not support the protocol required to use the operation.
        //    1245   An RPC error occurred.
        //    1246   A security package specific error occurred.
        //    1253   An entry in a list is not valid in that context.
        //    1255   You cannot remove the default computer alias.
        //    1258   Windows Server 2003 or later: The service name is invalid.
        //    1261   Windows Server 2003 or later: An alias for the object the user is searching for could not be found.
        //    1311   The specified print monitor is unknown
        //    1312   The specified printer driver is currently in use.
        //    1313   The spool file was not found.

        public static bool DirectoryExists(string path)
        {
            // Null or empty returns false; variables and a "{SpecialFolder}" token are resolved as
            // in FileExists.
            if (string.IsNullOrEmpty(path)) return false;
            path = System.Environment.ExpandEnvironmentVariables(path);
            path = ResolveSpecialFolderEx(path);
            return Directory.Exists(path);
        }

        public static bool DirectoryExistsEx(string path)
        {
            //  Liefert True wenn das Directory im Dateisystem existiert.
            //  Path kann ein lokaler Pfad oder eine http-URL sein.
            if (string.IsNullOrEmpty(path)) return false;
            // An "http" path is checked with a HEAD request with a 3 second timeout; only status
            // 200 counts, and any exception gives false.
            if (StringTools.Left(path, 4).ToLower() == "http")
            {
                var b = false;
                HttpWebResponse httpWebResponse = null;
                try
                {
                    if (WebRequest.Create(path) is HttpWebRequest httpWebRequest)
                    {
                        httpWebRequest.Method = "HEAD";
                        httpWebRequest.Timeout = 3000;
                        httpWebRequest.UseDefaultCredentials = true;
                        httpWebResponse = httpWebRequest.GetResponse() as HttpWebResponse;
                        b = httpWebResponse.StatusCode == HttpStatusCode.OK;
                    }
                }
                catch
                {
                }
                httpWebResponse?.Close();
                return b;
            }
            // Other paths go through DirectoryExists, so variables and special folder tokens are
            // expanded.
            return DirectoryExists(path);
        }

        public static bool CreateDirectory(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            // An existing directory returns true without trying to create it; parent folders are
            // created as needed.
            if (Directory.Exists(path))
                return true;

            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// creates a directory (and its parents); with showError a failure is shown in a message box
        /// </summary>
        public static bool CreateDirectory(string path, bool showError)
        {
            if (CreateDirectory(path))
                return true;
            if (showError)
                MessageBox.Show(Resources.msgErrorCreateFolder, Resources.MBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        public static string GetDirectoryName(string fileName)
        {
            try
            {
                // Invalid path characters make Path.GetDirectoryName throw, and that becomes "". A
                // root such as "C:\" gives null, which is returned as is.
                return Path.GetDirectoryName(fileName);
            }
            catch
            {
                return string.Empty;
            }
        }

        public static string GetDirectoryNameEx(string path, bool withEndingSlash = false)
        {
            // Splits at the last '/' or '\': "a/b\c.txt" gives "a/b", or "a/b\" with
            // withEndingSlash. A name without a separator, or whose only separator is the first
            // character, gives "".
            var p = path.LastIndexOfAny(new[] { '/', '\\' });
            if (p > 0)
            {
                if (withEndingSlash)
                    return StringTools.Left(path, p + 1);
                return StringTools.Left(path, p);
            }
            return string.Empty;
        }
        public static bool MkDir(string path, bool showError = false)
        {
            try
            {
                // Directory.CreateDirectory succeeds on an existing folder too, so that case
                // returns true.
                Directory.CreateDirectory(path);
                return true;
            }
            catch
            {
                if (showError)
                    MessageBox.Show(Resources.msgErrorCreateFolder, Resources.MBoxTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public static string PathAddBackslash(string path)
        {
            // An empty path becomes "\" and a path already ending in '\' is unchanged; a trailing
            // '/' still gets a '\' added.
            if (string.IsNullOrEmpty(path))
                return "\\";

            if (path[path.Length - 1] == '\\')
                return path;
            return path + "\\";
        }

        public static string PathAddBackslashEx(this string path)
        {
            // Empty input is returned unchanged. A path ending in '\' or '/' is left alone;
            // otherwise "http" paths get '/' and all others get '\'.
            if (!string.IsNullOrEmpty(path))
            {
                if (StringTools.Right(path, 1) != @"\" && StringTools.Right(path, 1) != "/")
                {
                    if (StringTools.Left(path, 4).ToLower() == "http")
                        path += "/";
                    else
                        path += @"\";
                }
            }
            return path;
        }

        public static string PathCombine(string path1, string path2)
        {
            // An empty part returns the other part unchanged.
            if (string.IsNullOrEmpty(path1))
                return path2;

            if (string.IsNullOrEmpty(path2))
                return path1;

            // A path2 that starts with '\' takes a separate branch through StringTools.CutLR
            // before the join.
            if (path2[0] == '\\')
                return PathAddBackslash(path1) + StringTools.CutLR(path2, 1);

            // Unlike Path.Combine, a rooted path2 such as "d:\x" does not replace path1 but is
            // appended to it.
            return PathAddBackslash(path1) + path2;
        }
        public static string CorrectFolderDelimiter(string path)
        {
            // UNC paths and drive-letter paths get all '/' turned into '\'; "http" and "ftp" paths
            // get all '\' turned into '/'.
            if (StringTools.Left(path, 2) == @"\\")
            {
                path = path.Replace("/", @"\");
                return path;
            }
            // The drive-letter and URL checks need more than 2 characters, so "C:" is returned
            // unchanged.
            if (path.Length > 2)
            {
                if (path.Substring(1, 1) == ":" && Convert.ToChar(StringTools.Left(path, 1).ToUpper()) >= 'A' && Convert.ToChar(StringTools.Left(path, 1).ToUpper()) <= 'Z')
                {
                    path = path.Replace("/", @"\");
                    return path;
                }

                if (StringTools.Left(path, 4).ToLower() == "http" || StringTools.Left(path, 3).ToLower() == "ftp")
                {
                    path = path.Replace(@"\", "/");
                    return path;
                }
            }
            return path;
        }

        public static string GetFilePathRelativToApp(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return string.Empty;

            // Relative names are resolved against the folder of Application.ExecutablePath, which
            // can differ from GetExePath when this assembly lives elsewhere.
            if (Path.IsPathRooted(fileName))
                return fileName;
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), fileName);
        }

        public static string GetExePath()
        {
            // CodeBase is a file URI; LocalPath turns it into a file system path, so this is the
            // folder of the assembly holding DVFile, not necessarily of the running EXE.
            return Path.GetDirectoryName(Path.GetFullPath(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath));
        }

        public static string GetTempFolderName()
        {
            return Path.GetTempPath();
        }

        public static string GetUserConfigSettingsFile()
        {
            // Gives the path of the per-user, non-roaming user.config that ConfigurationManager
            // would use, whether or not the file exists.
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
        }

        public static string ResolveSpecialFolder(string specialFolderName)
        {
            // Mit ist '{' und das Ende mit '}'
            // es folgt normalerweise das Verzeichnis danach

            if (string.IsNullOrEmpty(specialFolderName)) return specialFolderName;

            // Needs at least "{X}". IndexOf starts at 2, so the name between the braces has at
            // least one character.
            if (specialFolderName.Length < 3) return specialFolderName;
            if (specialFolderName[0] != '{') return specialFolderName;
            var i = specialFolderName.IndexOf("}", 2);
            if (i <= 0) return specialFolderName;

            var sSpecialFolderName = specialFolderName.Substring(1, i - 1);

            // The token must name a SpecialFolders_CSIDLS member, e.g. "{PERSONAL}\x"; an unknown
            // name makes Enum.Parse throw ArgumentException.
            var sFolderName = GetSpecialFolderEx((SpecialFolders_CSIDLS)Enum.Parse(typeof(SpecialFolders_CSIDLS), sSpecialFolderName, true));
            // "{APPDATA}" alone returns the folder; otherwise one leading '\' is removed from the
            // rest so Path.Combine does not treat it as rooted.
            if (i == specialFolderName.Length - 1)
                return sFolderName;

            var sRest = specialFolderName.Substring(i + 1);
            if (sRest[0] == '\\')
                sRest = sRest.Substring(1);
            return Path.Combine(sFolderName, sRest);
        }

        public static string ResolveSpecialFolderEx(string folderName)
        {
            // Only a token at index 0 is resolved; the name must match Environment.SpecialFolder,
            // e.g. "{ApplicationData}\x", and an unknown name leaves folderName unchanged.
            var p = folderName.IndexOf('{', 0);
            if (p == 0)
            {
                var p1 = folderName.IndexOf('}', p + 1);
                if (Enum.TryParse(folderName.Substring(p + 1, p1 - p - 1), true, out Environment.SpecialFolder sfld))
                {
                    // The text after "}" is joined to the folder with PathCombine.
                    folderName = PathCombine(Environment.GetFolderPath(sfld), StringTools.CutLR(folderName, p1 + 1));
                }
            }

            return folderName;
        }

        public static string GetTopDirectory(string path)
        {
            // '/' counts as '\'. "a/b/c" gives "a", a path starting with '\' gives "\", and a path
            // without a separator is returned unchanged.
            var s = path.Replace('/', '\\');
            var i = s.IndexOf('\\');
            if (i > 0)
                return StringTools.Left(s, i);
            if (i == 0)
                return StringTools.Left(s, i + 1);
            return path;
        }

        public static string GetWithoutTopDirectory(string path)
        {
            // One leading separator is skipped, then everything after the first separator is
            // returned: "\a\b\c" gives "b\c", and "a" gives "".
            var s = path.Replace('/', '\\');
            if (StringTools.Left(s, 1) == "\\")
                s = s.Substring(1);
            var i = s.IndexOf('\\');
            if (i >= 0)
                return s.Substring(i + 1);
            return string.Empty;
        }

        [Obsolete("Besser Environment.GetFolderPath() verwenden. Dies ist nur ein Wrapper dafür.")]
        public static string GetSpecialFolderEx(SpecialFolders_CSIDLS CSIDL, bool create = false, bool verify = false)
        {
            if (CSIDL == SpecialFolders_CSIDLS.NONE)
                return string.Empty;

            // INTERNET, CONTROLS, BITBUCKET, DRIVES, NETHOOD, PRINTHOOD and COMMON_FAVORITES
            // return an empty string; every other member maps to an Environment.SpecialFolder.
            switch (CSIDL)
            {
                case SpecialFolders_CSIDLS.NONE:
                    return string.Empty;

                case SpecialFolders_CSIDLS.DESKTOP:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                case SpecialFolders_CSIDLS.INTERNET:
                    return string.Empty;

                case SpecialFolders_CSIDLS.PROGRAMS:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Programs);

                case SpecialFolders_CSIDLS.CONTROLS:
                    return string.Empty;

                case SpecialFolders_CSIDLS.PRINTERS:
                    return Environment.GetFolderPath(Environment.SpecialFolder.PrinterShortcuts);

                case SpecialFolders_CSIDLS.PERSONAL:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                case SpecialFolders_CSIDLS.FAVORITES:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Favorites);

                case SpecialFolders_CSIDLS.STARTUP:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Startup);

                case SpecialFolders_CSIDLS.RECENT:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Recent);

                case SpecialFolders_CSIDLS.SENDTO:
                    return Environment.GetFolderPath(Environment.SpecialFolder.SendTo);

                case SpecialFolders_CSIDLS.BITBUCKET:
                    return string.Empty;

                case SpecialFolders_CSIDLS.STARTMENU:
                    return Environment.GetFolderPath(Environment.SpecialFolder.StartMenu);

                case SpecialFolders_CSIDLS.MYMUSIC:
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);

                case SpecialFolders_CSIDLS.MYVIDEO:
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);

                case SpecialFolders_CSIDLS.DESKTOPDIRECTORY:
                    return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

                case SpecialFolders_CSIDLS.DRIVES:
                    return string.Empty;

                case SpecialFolders_CSIDLS.NETWORK:
                    return Environment.GetFolderPath(Environment.SpecialFolder.NetworkShortcuts);

                case SpecialFolders_CSIDLS.NETHOOD:
                    return string.Empty;

                case SpecialFolders_CSIDLS.FONTS:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Fonts);

                case SpecialFolders_CSIDLS.TEMPLATES:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Templates);

                case SpecialFolders_CSIDLS.COMMON_STARTMENU:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu);

                case SpecialFolders_CSIDLS.COMMON_PROGRAMS:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);

                case SpecialFolders_CSIDLS.COMMON_STARTUP:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup);

                case SpecialFolders_CSIDLS.COMMON_DESKTOPDIRECTORY:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);

                case SpecialFolders_CSIDLS.APPDATA:
                    return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                case SpecialFolders_CSIDLS.PRINTHOOD:
                    return string.Empty;

                case SpecialFolders_CSIDLS.LOCAL_APPDATA:
                    return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                case SpecialFolders_CSIDLS.COMMON_FAVORITES:
                    return string.Empty;

                case SpecialFolders_CSIDLS.INTERNET_CACHE:
                    return Environment.GetFolderPath(Environment.SpecialFolder.InternetCache);

                case SpecialFolders_CSIDLS.COOKIES:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Cookies);

                case SpecialFolders_CSIDLS.HISTORY:
                    return Environment.GetFolderPath(Environment.SpecialFolder.History);

                case SpecialFolders_CSIDLS.COMMON_APPDATA:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                case SpecialFolders_CSIDLS.WINDOWS:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Windows);

                case SpecialFolders_CSIDLS.SYSTEM:
                    return Environment.GetFolderPath(Environment.SpecialFolder.System);

                case SpecialFolders_CSIDLS.PROGRAM_FILES:
                    return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

                case SpecialFolders_CSIDLS.MYPICTURES:
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

                case SpecialFolders_CSIDLS.PROFILE:
                    return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

                case SpecialFolders_CSIDLS.SYSTEMX86:
                    return Environment.GetFolderPath(Environment.SpecialFolder.SystemX86);

                case SpecialFolders_CSIDLS.PROGRAM_FILES_COMMON:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);

                case SpecialFolders_CSIDLS.COMMON_TEMPLATES:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonTemplates);

                case SpecialFolders_CSIDLS.COMMON_DOCUMENTS:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

                case SpecialFolders_CSIDLS.COMMON_ADMINTOOLS:
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonAdminTools);

                case SpecialFolders_CSIDLS.ADMINTOOLS:
                    return Environment.GetFolderPath(Environment.SpecialFolder.AdminTools);

                default:
                    return string.Empty;
            }
        }

        private static bool IsNetworkDrive(string path)
        {
            bool retVal = false;
            if (!string.IsNullOrEmpty(path))
                if (char.IsLetter(path[0]))
                {
                    var driveInfo = new DriveInfo(path);
                    if (driveInfo.DriveType == DriveType.Network)
                        retVal = true;
                }
            return retVal;
        }

        public static string GetNetworkPath(string path)
        {
            var bufLen = 200;
            var returnPath = path;
            if (IsNetworkDrive(path))
            {
                // Uses the first two characters, "Z:" from "Z:\docs\a.txt", and on success joins
                // the remote name with the rest: "\\srv\share" + "\docs\a.txt".
                var drive = path.Substring(0, 2);
                var connName = new StringBuilder(bufLen);
                // Any non-zero result, such as an error from the table above, returns the path
                // unchanged.
                if (WNetGetConnection(drive, connName, ref bufLen) != 0)
                {
                    return path;
                }
                returnPath = connName + path.Substring(2);
            }
            return returnPath;
        }

        public static string GetUNCPath(string filePath)
        {
            // Paths already starting with "\\" are returned as they are.
            if (filePath.StartsWith(@"\\"))
            {
                // is already an UNC-Path
                return filePath;
            }

            var disk = new ManagementObject();

            // A relative path is made absolute first so its first two characters name a drive.
            if (!Path.IsPathRooted(filePath))
                filePath = Path.GetFullPath(filePath);

            // Asks WMI for the logical disk named by the first two characters, e.g. "Z:".
            disk.Path = new ManagementPath(string.Format("Win32_LogicalDisk='{0}'", filePath.Substring(0, 2)));

            // 4 means network-drive
            if (Convert.ToUInt32(disk["DriveType"]) == 4)
                return Convert.ToString(disk["ProviderName"]);

            // fallback is a copy of the filePath
            return filePath;
        }
        public static string GetServerAndSharenameFromUNCPath(string uncPath)
        {
            // Needs at least "\\a\b". The next '\' is searched from index 3, so the server name
            // has at least one character.
            if (uncPath.Length < 5) return string.Empty;

            if (uncPath.Substring(0, 2) != @"\\") return string.Empty;

            var n = uncPath.IndexOf(@"\", 3);
            if (n < 0) return string.Empty;
            var n1 = uncPath.IndexOf(@"\", n + 1);
            // "\\srv\share" is returned whole; "\\srv\share\dir\f" is cut to "\\srv\share".
            if (n1 < 0)   //  only netbase\typedir (so w/o path)
                return uncPath;
            else
                return uncPath.Substring(0, n1);
        }

        public static string GetSharenameFromUNCPath(string uncPath)
        {
            if (uncPath.Length < 5) return string.Empty;

            if (uncPath.Substring(0, 2) != @"\\") return string.Empty;

            var n = uncPath.IndexOf(@"\", 3);
            if (n < 0) return string.Empty;
            var n1 = uncPath.IndexOf(@"\", n + 1);
            // Returns only the share part: "share" from either "\\srv\share" or "\\srv\share\dir".
            if (n1 > 0)   //  only netbase\typedir (so w/o path)
                return uncPath.Substring(n + 1, n1 - n - 1);
            else
                return uncPath.Substring(n + 1);
        }

        public static string GetServerNameFromUNCPath(string uncPath)
        {
            if (uncPath.Length < 5) return string.Empty;
            if (uncPath.Substring(0, 2) != @"\\") return string.Empty;
            var n = uncPath.IndexOf(@"\", 3);
            if (n < 0) return string.Empty;
            // Returns the leading "\\" and server name, e.g. "\\srv" from "\\srv\share\dir".
            return uncPath.Substring(0, n);
        }

        private static string UNCPathToLocalPathInternal(string uncPath)
        {
            var sName = GetServerAndSharenameFromUNCPath(uncPath);
            if (sName == string.Empty) return string.Empty;

            // Lists the network connections known to WMI; only those with a LocalName (mapped to a
            // drive letter) are compared.
            var searcher = new ManagementObjectSearcher("SELECT RemoteName, LocalName FROM Win32_NetworkConnection");

            foreach (ManagementObject share in searcher.Get())
            {
                var local = share["LocalName"];
                if (!Equals(local, null))
                    if (string.Equals(share["RemoteName"].ToString(), sName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (uncPath.Length > sName.Length)
                            return local + uncPath.Substring(sName.Length);
                        else
                            return local.ToString();
                    }
            }

            return string.Empty;
        }

        public static string UNCPathToLocalPath(string uncPath)
        {
            // A direct match on the server name as written is tried first.
            var retPath = UNCPathToLocalPathInternal(uncPath);
            if (retPath != string.Empty) return retPath;

            var sServer = GetServerNameFromUNCPath(uncPath);
            var iServerLen = sServer.Length;
            if (sServer == string.Empty) return string.Empty;

            try
            {
                // A server name starting with a digit is taken as an address and resolved to its
                // host name; any other name is resolved to its first address. The lookup is then
                // repeated with that form, since a share may have been mapped under the other one.
                if (char.IsDigit(sServer[2]))
                {
                    var hostnames = Dns.GetHostEntry(sServer.Substring(2));
                    sServer = @"\\" + hostnames.HostName;
                }
                else
                {
                    var dnsServer = Dns.GetHostEntry(sServer.Substring(2));
                    sServer = @"\\" + dnsServer.AddressList[0].ToString();
                }
            }
            catch
            {
                // A failed DNS lookup ends the search with "".
                sServer = string.Empty;
            }

            if (sServer == string.Empty) return string.Empty;
            return UNCPathToLocalPathInternal(sServer + uncPath.Substring(iServerLen));
        }

        public static string GetLastDirectoryName(string path)
        {
            string p;
            // One trailing '\' is ignored; the path must not be empty.
            if (path[path.Length - 1] == '\\')
                p = path.Substring(0, path.Length - 1);
            else
                p = path;

            var l = p.Length - 1;
            if (p[l] == '\\')
                return string.Empty;

            // For UNC paths the server and share are never returned as a folder: "\\srv\share"
            // gives "" and "\\srv\share\dir" gives "dir".
            if (p.Substring(0, 2) == @"\\")
            {
                //  network-path

                int n = p.IndexOf('\\', 3);
                if (n < 0) return string.Empty;
                n = p.IndexOf('\\', n + 1);
                if (n < 0) return string.Empty;
                for (var ii = l; ii >= n; ii--)
                {
                    if (p[ii] == '\\')
                        return p.Substring(ii + 1);
                }
            }
            else
            {
                //  local path (look for ":" to exit)

                for (var ii = l; ii >= 2; ii--)
                {
                    if (p[ii] == '\\')
                    {
                        if (p[ii - 1] != ':')
                            return p.Substring(ii + 1);
                        else
                            return string.Empty;
                    }
                }
            }

            return string.Empty;
        }

        public static List<string> GetRuntimeProbingPaths()
        {
            var retList = new List<string>();

            string sContent;
            XmlNode runTimeNode;

            try
            {
                // Reads the EXE's .config file and looks for
                // configuration/runtime/assemblyBinding/probing, taking the first matching child
                // at each level.
                sContent = File.ReadAllText(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath);
                var xmlDocument = new XmlDocument();
                // With no resolver, LoadXml does not load external DTDs or entities that the file
                // refers to.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(sContent);
                runTimeNode = xmlDocument.SelectSingleNode("/configuration/runtime");

                if (runTimeNode == null)
                    return retList;

                if (!runTimeNode.HasChildNodes)
                    return retList;

                //  find assemblyBinding
                XmlNode asmBindingNode = null;

                for (var i = 0; i < runTimeNode.ChildNodes.Count; i++)
                    if (runTimeNode.ChildNodes[i].Name == "assemblyBinding")
                    {
                        asmBindingNode = runTimeNode.ChildNodes[i];
                        break;
                    }

                if (asmBindingNode == null)
                    return retList;
                if (!asmBindingNode.HasChildNodes)
                    return retList;

                //  find probing
                XmlNode probeNode = null;

                for (var i = 0; i < asmBindingNode.ChildNodes.Count; i++)
                    if (asmBindingNode.ChildNodes[i].Name == "probing")
                    {
                        probeNode = asmBindingNode.ChildNodes[i];
                        break;
                    }

                if (probeNode == null)
                    return retList;

                //  split all paths (split char ";"), and create stringlist
                retList = StringTools.StringToStringList(probeNode.Attributes["privatePath"].Value, ";", StringSplitOptions.RemoveEmptyEntries);
            }
            catch
            {
            }

            return retList;
        }

        public static bool SamePath(string path1, string path2)
        {
            // Comparison ignores case. Two different drive-letter paths, or two different UNC
            // paths, are never the same.
            var sPath1 = path1.ToLower();
            var sPath2 = path2.ToLower();

            if (sPath1 == sPath2) return true;

            if (sPath1.Length < 2 || sPath2.Length < 2) return false;
            if (sPath1[1] == ':' && sPath2[1] == ':')
                //  pfade stimmen nicht überein und beide sind lokale ( verschiedenen Laufwerkspaths)
                return false;

            if (StringTools.Left(sPath1, 2) == @"\\" && StringTools.Left(sPath2, 2) == @"\\")
                //  pfade sind nicht gleich und beide sind Netzwerkpfade
                return false;

            //  einer der beiden ist ev ein lokaler Pfad, einer ein Netzwerkpfad
            if (sPath1[1] == ':')
            {
                if (GetNetworkPath(sPath1).ToLower() == sPath2)
                    return true;
            }
            else if (GetNetworkPath(sPath2).ToLower() == sPath1)
                return true;

            return false;
        }

        public static string ConvertSharePointURLToWebDavURL(string sUrl)
        {
            //  wenn eine in AD freigegebene Sharepoint-URL (https...) im Windows explorer (Netzwerk Pfadangabe \\...) zu öffnen ist (zb für 2010:hochladen)
            //  muss die URL nach wie folgt angegeben werden;
            //    \\server.portal.example@SSL\DavWWWRoot\sites\<site>\<bibliothek>\<dokument>.doc

            if (StringTools.Left(sUrl, 6).ToLower() == "https:")
            {
                //  https:
                sUrl = StringTools.CutLR(sUrl, 6);

                //  UNC Pfaden
                sUrl = sUrl.Replace("/", @"\");

                //  DAVWwwRoot
                sUrl = sUrl.Replace(".portal.example\\", @".portal.example@SSL\DavWWWRoot\");

                // remove spaces
                sUrl = sUrl.Replace("%20", " ");
            }
            return sUrl;
        }

        public static string ConvertSharepointWebDavUrlToHttpsUrl(string sUrl)
        {
            // The reverse of ConvertSharePointURLToWebDavURL; the presence check on the marker
            // ignores case.
            if (StringTools.Left(sUrl, 2) == @"\\" && sUrl.ToLower().Contains(@".portal.example@ssl\davwwwroot\"))
            {
                sUrl = StringTools.ReplaceEx(sUrl, @".portal.example@SSL\DavWWWRoot\", @".portal.example\");
                sUrl = sUrl.Replace(@"\", "/");
                sUrl = sUrl.Replace(" ", "%20");
                sUrl = "https:" + sUrl;
            }

            return sUrl;
        }

        public static bool IsNormalPath(string path)
        {
            //  IsNormalPath liefert true wenn ein Netzpath (laufwerksbuchstabe) oder ein \\-Path
            //  ist, false bei URL usw...

            if (path.Length >= 2)
            {
                // True for a second character ':' (drive paths such as "C:\x" or "C:") and for
                // paths starting with "\\"; URLs and relative paths give false.
                if (path.Substring(1, 1) == ":")
                    return true;
                if (StringTools.Left(path, 2) == @"\\")
                    return true;
            }
            return false;
        }

        public static string GetVolumeSerialNumber(string filePath)
        {
            uint serNum = 0;
            uint maxCompLen = 0;
            var volLabel = new StringBuilder(256);
            uint volFlag = 0;
            var sysName = new StringBuilder(256);
            string root;

            // Unix has no volume serial number; the machine id stands in, in the same hex form.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                return File.Exists("/etc/machine-id") ? StringTools.Left(File.ReadAllText("/etc/machine-id").Trim(), 8).ToUpper() : string.Empty;

            // A path starting with '\' is treated as UNC and its volume root is "\\server\share\";
            // otherwise the first character is taken as the drive letter, giving e.g. "C:\".
            if (filePath[0].ToString() == @"\")
            {
                root = GetServerAndSharenameFromUNCPath(filePath) + @"\";
            }
            else
            {
                root = filePath[0] + @":\";
            }

            // The serial is formatted as uppercase hex without leading zeros, e.g. 43981 gives
            // "ABCD"; a failed call gives "".
            if (GetVolumeInformation(root, volLabel, (uint)volLabel.Capacity, ref serNum, ref maxCompLen, ref volFlag, sysName, (uint)sysName.Capacity) != 0)
                return serNum.ToString("X");
            else
                return string.Empty;
        }

        public static string GetVolumeLabel(string path)
        {
            try
            {
                char drive;
                // For UNC paths the drive mapped to that share is used; if no drive is mapped, the
                // share name stands in as the label.
                if (path[0] == '\\')
                {
                    var lp = StringTools.Left(UNCPathToLocalPath(path), 1);
                    if (string.IsNullOrEmpty(lp))
                        return GetSharenameFromUNCPath(path);
                    else
                        drive = lp[0];
                }
                else
                    drive = path[0];

                var d = new DriveInfo(drive.ToString());
                return d.VolumeLabel;
            }
            catch
            {
                return string.Empty;
            }
        }

        public static DriveType GetDriveType(string path)
        {
            try
            {
                char drive;
                // A UNC path with no mapped drive gives "", indexing that throws, and the catch
                // returns DriveType.Unknown.
                if (path[0] == '\\')
                    drive = UNCPathToLocalPath(path)[0];
                else
                    drive = path[0];
                var d = new DriveInfo(drive.ToString());
                return d.DriveType;
            }
            catch
            {
                return DriveType.Unknown;
            }
        }

        public static string GetNextFreeDriveLetter()
        {
            var driveLetterList = new ArrayList(24);

            // Codes 67 to 90 are 'C' to 'Z', so A: and B: are never offered.
            for (var i = 67; i < 91; i++)
                driveLetterList.Add(Convert.ToChar(i));

            // Each letter in use is removed; the first one left, e.g. "E:", is returned, and with
            // all 24 in use the indexing throws.
            foreach (string drive in Directory.GetLogicalDrives())
                driveLetterList.Remove(drive[0]);

            return driveLetterList[0] + ":";
        }

        public static bool CheckReadWriteAccessInDirectory(string path)
        {
            //  file löschen falls noch nicht gelöscht (residue)
            var fname = Path.Combine(path, "~~test~~.txt");
            // A test file left by an earlier run is deleted first; if that fails, write access is
            // taken as missing.
            if (File.Exists(fname))
            {
                //  falls file da, lokchen, wenn file nicht lokchbar -> kein rw access
                try
                {
                    File.Delete(fname);
                }
                catch
                {
                    return false;
                }
            }

            //  file erstellen
            try
            {
                // Creating, writing one byte and deleting the probe file must all succeed; any
                // exception, including a missing folder, gives false.
                var f = File.Create(fname);
                f.WriteByte(65);
                f.Flush();
                f.Close();
                //  file löschen
                File.Delete(fname);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string GetAssemblyVersion(Assembly asm)
        {
            return asm.GetName().Version.ToString();
        }

        public static string GetAssemblyTitle(Assembly asm)
        {
            var attributes = asm.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0)
            {
                var titleAttribute = (AssemblyTitleAttribute)attributes[0];
                // An empty title falls back to the file name of the assembly without extension:
                // ".../MyApp.exe" gives "MyApp".
                if (!string.Equals(titleAttribute.Title, "", StringComparison.InvariantCultureIgnoreCase))
                    return titleAttribute.Title;
            }
            return Path.GetFileNameWithoutExtension(asm.CodeBase);
        }

        public static string GetAssemblyProductName(Assembly asm)
        {
            var attributes = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            // An empty product name also falls back to the file name of the assembly.
            if (attributes.Length > 0 && ((AssemblyProductAttribute)attributes[0]).Product != string.Empty)
                return ((AssemblyProductAttribute)attributes[0]).Product;
            else
                return Path.GetFileNameWithoutExtension(asm.CodeBase);
        }

        public static string GetAssemblyCompanyName(Assembly asm)
        {
            var attributes = asm.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            // Can return an empty string, which GetUserConfigFilename replaces with a default.
            if (attributes.Length > 0)
                return ((AssemblyCompanyAttribute)attributes[0]).Company;

            return string.Empty;
        }

        public static List<string> ReadRecentFileHistory(string regPath)
        {
            // Entries live under "<regPath>\RecentFiles" as File1..FileN, with N taken from
            // "Count" (15 passed as the default) and capped at 30.
            regPath += @"\RecentFiles";
            var count = DVRegistry.ReadValue(regPath, "Count", 15);
            if (count > 30)
                count = 30;

            var retList = new List<string>(count);

            for (var i = 1; i <= count; i++)
            {
                var val = DVRegistry.ReadStringValue(regPath, "File" + i);
                // Empty values are skipped, so the list can be shorter than Count.
                if (val != string.Empty)
                    retList.Add(val);
            }
            return retList;
        }

        public static void SaveRecentFileHistory(string regPath, string lastFilename, int maxFiles = 15)
        {
            const string keyName = "RecentFiles";
            var keyPath = regPath + @"\" + keyName;
            var files = ReadRecentFileHistory(regPath);

            // An empty history is started with the file as the only entry.
            if (files.Count == 0)
            {
                DVRegistry.WriteValue(keyPath, "File1", lastFilename);
                DVRegistry.WriteValue(keyPath, "Count", 1);
                return;
            }

            //  gibt es bereits [lasteFilename]? wenn ja, dann entfernen
            var pos = files.FindIndex(s => s.Equals(lastFilename, StringComparison.InvariantCultureIgnoreCase));

            if (pos >= 0) files.RemoveAt(pos);

            //  enster stelle einfügen
            files.Insert(0, lastFilename);

            //  gilt files.count > MaxFiles -> LÖschen
            var cnt = files.Count;
            // Only the first maxFiles entries are written. Older File<n> values above Count stay
            // in the registry but are never read, because reading stops at Count.
            if (files.Count > maxFiles)
                cnt = maxFiles;

            for (var i = 1; i <= cnt; i++)
                DVRegistry.WriteValue(keyPath, "File" + i, files[i - 1]);

            DVRegistry.WriteValue(keyPath, "Count", cnt);
        }

        public static bool MakeBackupCopyKeepLastX(string sourceFile, string destFile, int keepLast = 1)
        {
            //   erstellt eine Backup-Kopie und behält höchstens die letzten keepLast Backup-Files
            //   bei keepLast > 1 sind Backup-Files als <file>_yyMMdd_HHmmss<ext> benannt

            if (keepLast < 1) keepLast = 1;

            var path = GetDirectoryName(destFile);
            var file = Path.GetFileNameWithoutExtension(destFile);
            var fileExt = Path.GetExtension(destFile);

            var foundFiles = new List<string>();
            // All files matching "<name>*<ext>" in the target folder count as backups; a missing
            // folder is created, and a failed create returns false.
            if (DirectoryExistsEx(path))
                foundFiles = StringTools.StringArrayToList(Directory.GetFiles(path, file + "*" + fileExt, SearchOption.TopDirectoryOnly));
            else
                if (!CreateDirectory(path)) return false;

            if (foundFiles.Count >= keepLast)
            {
                //  älteste Files ausser last n Files löschen, Nach dem Sortieren kommt immer das jüngste file am Schluss
                foundFiles.Sort();
                for (var i = 0; i < foundFiles.Count - (keepLast - 1); i++)
                    DeleteFile(foundFiles[i]);
            }

            // With keepLast 1 the copy goes to destFile itself; otherwise the name gets the
            // current time, e.g. "data_" + yyMMdd_HHmmss + ".db".
            if (keepLast > 1)
                destFile = Path.Combine(path, file + "_" + DateTime.Now.ToString("yyMMdd_HHmmss") + fileExt);

            // CopyFile without asking replaces an existing target; only its result 0 counts as
            // success.
            return (CopyFile(sourceFile, destFile, false, false) == 0);
        }
    }
}
