using System;
using System.Collections.Generic;
using System.Linq;
using EvviMex;
using OfficeTextExpress.Common.Helpers;

namespace OfficeTextExpress.Common.Tools
{
    /// <summary>
    /// Shared state of the add-in: the Outlook application and the spell checker languages of the
    /// language buttons (registry value SpellCheckerLanguages, ids separated by semicolons).
    /// </summary>
    public class MyGlobals
    {
        private static MyGlobals _instance = null;
        private readonly List<int> _spellCheckerLanguageList;

        /// <summary>
        /// Without a stored list the single language slot holds the system language.
        /// </summary>
        private MyGlobals()
        {
            string stored = DVRegistry.ReadStringValue(RegistryHelper.RegistryPath, "SpellCheckerLanguages", string.Empty);
            _spellCheckerLanguageList = stored.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(id => DVConvert.ToInt(id)).ToList();
            if (_spellCheckerLanguageList.Count == 0)
            {
                _spellCheckerLanguageList.Add(DVLanguage.GetOSLanguage());
            }
        }

        public static MyGlobals Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MyGlobals();
                }
                return _instance;
            }
        }

        public Microsoft.Office.Interop.Outlook.Application OutlookApp { get; set; }

        /// <summary>
        /// Language id per language slot (slot 1 at index 0).
        /// </summary>
        public List<int> SpellCheckerLanguageList
        {
            get { return _spellCheckerLanguageList; }
        }

        public void SaveSettings()
        {
            DVRegistry.WriteStringValue(RegistryHelper.RegistryPath, "SpellCheckerLanguages", string.Join(";", _spellCheckerLanguageList));
        }
    }
}
