using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using EvviMex.Base.Properties;

namespace EvviMex
{
    // its all static, so we don't need to make an object of this class
    public class DVLanguage
    {
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetSystemDefaultLangID();

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetSystemDefaultLCID();

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetUserDefaultLangID();

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetUserDefaultLCID();
        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetUserDefaultUILanguage();

        [System.Runtime.InteropServices.DllImport("kernel32")]
        private static extern int GetSystemDefaultUILanguage();

        /// <summary>
        /// Get the Operationg system language
        /// </summary>
        /// <returns>Language dialect ID</returns>
        public static int GetOSLanguage()
        {
            int myRetVal = 0;
            try
            {
                // If the call fails, for example because the entry point is missing, 0 is returned
                // instead of an exception.
                myRetVal = GetSystemDefaultUILanguage();
            }
            catch
            {
                myRetVal = 0;
            }
            return myRetVal;
        }

        /// <summary>
        /// Get Current display language
        /// </summary>
        /// <returns></returns>
        public static int GetOSUILanguage()
        {
            int myRetVal = 0;
            try
            {
                // As above, a failed call yields 0.
                myRetVal = GetUserDefaultUILanguage();
            }
            catch
            {
                myRetVal = 0;
            }
            return myRetVal;
        }

        /// <summary>
        /// Get the default local id
        /// </summary>
        /// <returns>the LCID of the user default locale</returns>
        public static int GetUserDefaultLocaleID()
        {
            int myRetVal;
            // Unlike the two methods above, a failure here is not caught.
            myRetVal = GetUserDefaultLCID();
            return myRetVal;
        }

        /// <summary>
        /// dialekt to language
        /// </summary>
        /// <param name="languageID"></param>
        /// <returns>the primary language id of a dialect id</returns>
        public static int GetPrimaryLanguageFromDialekt(int languageID)
        {
            int retLanguageID;
            // The low 10 bits hold the primary language: 2055 = 0x0807 gives 0x007 = 7.
            retLanguageID = languageID & 0x3FF;
            return retLanguageID;
        }

        /// <summary>
        /// Gets the first two chars of a language name.
        /// </summary>
        /// <param name="languageName"></param>
        /// <returns></returns>
        public static string GetPrimaryLanguageFromDialekt(string languageName)
        {
            // "de-CH" gives "de"; names of two characters or fewer come back unchanged, and null
            // throws.
            if (languageName.Length > 2)
            {
                return languageName.Substring(0, 2);
            }
            return languageName;
        }

        /// <summary>
        /// converts a language id from windows into the id needed by microsoft office
        /// </summary>
        /// <param name="languageID"></param>
        /// <returns></returns>
        public static int GetPrimaryLanguageForOffice(int languageID)
        {
            int retLanguageID;
            // For 2055 this gives 7 | 0x400 = 0x407 = 1031.
            retLanguageID = (languageID & 0x3FF) | 1024;  // 1024 = bit 0x400 - as example  $804 = $400 + $004 = SYS_IN_ZH = "Chinese (simplified)"
            return retLanguageID;
        }

        /// <summary>
        /// Gets the primary language of the current CurrentUICurrent thread.
        /// </summary>
        /// <returns></returns>
        public static string GetPrimaryUILanguage()
        {
            // Uses the UI culture of the calling thread, not the OS setting.
            return GetPrimaryLanguageFromDialekt(Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>
        /// Returns the LCID from a language string (like de-ch => 2055) 
        /// </summary>
        /// <param name="languageName"></param>
        /// <returns></returns>
        public static int LanguageNameToLanguageID(string languageName)
        {
            CultureInfo winLanguage;
            // An unknown name throws CultureNotFoundException.
            winLanguage = new CultureInfo(languageName);
            return winLanguage.LCID;
        }

        /// <summary>
        /// returns language name from language id (for example 2055 => de-CH)
        /// </summary>
        /// <param name="languageID"></param>
        /// <returns></returns>
        public static string LanguageIDToLanguageName(int languageID)
        {
            CultureInfo winLanguage;
            winLanguage = new CultureInfo(languageID);
            return winLanguage.Name;
        }

        /// <summary>
        /// converts an outlook language id to the iso standard
        /// https://msdn.microsoft.com/en-us/library/bb219044(v=exchg.80).aspx#Language
        /// https://msdn.microsoft.com/en-us/library/ff928994(v=exchg.80).aspx
        /// </summary>
        /// <param name="languageID"></param>
        /// <returns></returns>
        public static string ConvertTo2CharInternationalCode(int languageID)
        {
            // 2055 gives "de", the first two characters of LanguageIDToLanguageName.
            return StringTools.Left(new CultureInfo(languageID).Name, 2);
        }

        /// <summary>
        /// Gets the language name of the LCID in the displayLanguage.
        /// </summary>
        /// <param name="LCIDLanguage">language id</param>
        /// <param name="displayLanguage">language to display the name in</param>
        /// <returns></returns>
        public static string GetLanguageName(int LCIDLanguage, CultureInfo displayLanguage)
        {
            CultureInfo myLanguage = new CultureInfo(LCIDLanguage);
            return GetLanguageName(myLanguage, displayLanguage);
        }

        public static string GetLanguageName(CultureInfo winLanguage, CultureInfo displayLanguage)
        {
            return GetLanguageName(winLanguage.Name, displayLanguage);
        }

        /// <summary>
        /// Gets the language name of winLanguage in the displayLanguage.
        /// </summary>
        /// <param name="winLanguage"></param>
        /// <param name="displayLanguage"></param>
        /// <returns></returns>
        public static string GetLanguageName(string winLanguage, CultureInfo displayLanguage)
        {
            string myTag;
            String myRetVal;
            // The resource key uses underscores: "de-CH" looks up LanguageName_de_CH.
            myTag = "LanguageName_" + winLanguage.Replace('-', '_');
            // The lookup uses displayLanguage, with ResourceManager's usual fallback to parent
            // cultures.
            myRetVal = Resources.ResourceManager.GetString(myTag, displayLanguage);
            if (myRetVal == null)
            {
                myRetVal = new CultureInfo(winLanguage).DisplayName;
            }
            return myRetVal;
        }

        /// <summary>
        /// Gets the language name of winLanguage in the current UI language.
        /// </summary>
        /// <param name="winLanguage"></param>
        /// <returns></returns>
        public static string GetLanguageName(string winLanguage)
        {
            string myTag;
            String myRetVal;
            myTag = "LanguageName_" + winLanguage.Replace('-', '_');
            // Without a culture argument the lookup uses the thread's current UI culture.
            myRetVal = Resources.ResourceManager.GetString(myTag);
            if (myRetVal == null)
            {
                myRetVal = new CultureInfo(winLanguage).DisplayName;
            }
            return myRetVal;
        }

        public static string ExpandToDialekt(string language)
        {
            // The switch is case-sensitive: "DE" skips the resources and yields "de-DE".
            switch (language)
            {
                case "de": return Resources.Dialekt_de;
                case "fr": return Resources.Dialekt_fr;
                case "it": return Resources.Dialekt_it;
                case "en": return Resources.Dialekt_en;
                default:
                    if (language.Length == 2)
                    {
                        // Other two-letter codes are doubled, e.g. "nl" becomes "nl-NL".
                        return language.ToLower() + "-" + language.ToUpper();
                    }
                    break;
            }
            return language;
        }

        /// <summary>
        /// Converts a language (de,en,fr,it or de-CH) into the LCID
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        public static int ExpandToDialektLCID(string language)
        {
            if (language.Length == 2)
            {
                language = ExpandToDialekt(language);
            }
            // Names of any other length go to CultureInfo unchanged; an unknown name throws
            // CultureNotFoundException.
            return new CultureInfo(language).LCID;
        }

        /// <summary>
        /// searches language resources.dll in a directory structure.
        /// </summary>
        /// <param name="appFolder">path to the application root.</param>
        /// <param name="defaultLanguage">default language to be added to the list if the directory is not found.</param>
        /// <returns></returns>
        public static List<string> FindResourceLanguagesForApplication(string appFolder, string defaultLanguage)
        {
            List<string> retList = new List<string>(5);
            // The default language stays first in the list.
            if(!string.IsNullOrEmpty(defaultLanguage))
            {
                retList.Add(defaultLanguage);
            }
            string currentDirectory = DVFile.GetLastDirectoryName(appFolder).ToLower();
            // Searches all subfolders; Directory.GetFiles throws if appFolder does not exist.
            string[] languageFiles = Directory.GetFiles(appFolder, "*.Resources.dll", SearchOption.AllDirectories);
            foreach(string languageFile in languageFiles)
            {
                string dirStr = Path.GetDirectoryName(languageFile);
                dirStr = DVFile.GetLastDirectoryName(dirStr);
                // Resource files directly in appFolder are skipped. Only the folder holding each
                // file counts, so nested folders are judged by their own name.
                if(currentDirectory != dirStr.ToLower())
                {
                    // Only folder names of 2 or 5 characters are taken, as in "de" or "de-CH".
                    if(dirStr.Length == 2 || dirStr.Length == 5)
                    {
                        // The check is case-sensitive, so "de" and "DE" can both appear.
                        if(!retList.Contains(dirStr))
                        {
                            retList.Add(dirStr);
                        }
                    }
                }
            }
            return retList;
        }

        public static void UpdateLanguageInForm(Form myForm, System.Resources.ResourceManager rm)
        {
            string formNameStart;
            // unterste Ebene: alle Controls loopen
            // am Anfang wird das Ignorecase auf True gesetzt.

            // der Formname
            formNameStart = myForm.Name + "_";
            // IgnoreCase is set on the caller's resource manager and stays on after this call.
            rm.IgnoreCase = true;
            var myControls = EvviMex.WinTools.GetAllFormControls(myForm);

            // Formname „Title“
            string formNameString = rm.GetString(myForm.Name);
            // nur ersetzen wenn die neue Sprache ein Formname enthält
            if (!string.IsNullOrEmpty(formNameString))
            {
                myForm.Text = formNameString;
            }

            foreach (var myControl in myControls)
            {
                // The first three letters of the key, in any case, pick the control kind; other
                // controls keep their text.
                string type = StringTools.Left(myControl.Key, 3).ToLower();
                if (type == "lbl" || type == "mnu" || type == "cmd" || type == "opt" || type == "chk" || type == "fra")
                {
                    // Control texts are looked up as FormName_Key, e.g. frmMain_lblTitle.
                    formNameString = rm.GetString(formNameStart + myControl.Key);
                    // nur ersetzen wenn die neue Sprache ein Formname enthält
                    if (!string.IsNullOrEmpty(formNameString))
                    {
                        myControl.Value.Text = formNameString;
                    }
                }
            }
        }
    }
}
