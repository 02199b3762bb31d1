/*
 * Keeps a most-recent-first list of strings that persists under one registry path through
 * DVRegistry. Load appends the stored entries in order, AddItem puts an item at the front and
 * trims the list to its maximum size, and Save writes the list back only when AddItem or Clear
 * changed it. Entries are stored as values named Item1, Item2, … next to a Count value, and Load
 * reads only that many.
 */
namespace EvviMex {
    using System;
    using System.Collections.Specialized;
    using System.Collections.Generic;

    public class DVHistoryList {
        string _mainRegPath;
        List<string> _myList;
        const string RegKeyItem = "Item";
        const string RegKeyCount = "Count";
        /// <summary>
        /// Set only by AddItem and Clear, so Save does nothing after a bare Load.
        /// </summary>
        bool _hasChanges;
        bool _casesensitive = true;
        int _maxSize = 30;

        public DVHistoryList(string MainRegPath, int MaxSize = 30, bool casesensitive = true) {
            _mainRegPath = MainRegPath;
            _maxSize = MaxSize;
            _casesensitive = casesensitive;
            _myList = new List<string>(_maxSize);
        }

        public List<string> Items => _myList;

        public void Load() {
            NameValueCollection keyValues = DVRegistry.ReadKeyValues(_mainRegPath); //Key-Values (Items)
            int cnt = DVRegistry.ReadValue<int>(_mainRegPath, RegKeyCount, 0); //Gespeicherte Anzahl der Einträge
            // The stored count may come from a run with a larger maximum size, so it is capped
            // before reading.
            if (cnt > (_maxSize + 1)) { //evtl. hatte man zuvor mehr Einträge parametriert
                cnt = _maxSize + 1;
            }
            for (int n = 1; n <= cnt; n++) { //Alle Einträge auslesen
                _myList.Add(keyValues[RegKeyItem + n.ToString()]);
            }
        }

        /// <summary>
        /// Moves an existing match to the front, or inserts a new item there, e.g. [a,b,c] with "c"
        /// becomes [c,a,b]; in case-insensitive mode the given spelling replaces the stored one.
        /// </summary>
        public void AddItem(string item) {
            int n;
            if (_casesensitive) {
                n = _myList.FindIndex(delegate (string x){ return x == item; });
            } else {
                string testItem = item.ToLower();
                n = _myList.FindIndex(delegate (string x){ return x.ToLower() == testItem; });
            }
            if (n >= 0) { //ist schon vorhanden
                if (n != 0) { //aber nicht schon der Listen-Erste
                    _myList.RemoveAt(n); //Nach vorne holen, dazu aus aktueller Position löschen
                    _myList.Insert(0, item);
                    _hasChanges = true;
                }
            } else {
                _myList.Insert(0, item);
                _hasChanges = true;
            }
            // Each call adds at most one entry, so dropping the last one is enough to return to
            // the maximum size.
            if (_myList.Count > _maxSize) { //Liste ist länger als parametriert
                _myList.RemoveAt(_myList.Count - 1);
            }
        }

        public void Save() {
            if (!_hasChanges) {
                return;
            }

            // The count is written even for an empty list, so after Clear and Save, Load reads no
            // entries and ignores older Item values.
            DVRegistry.WriteValue<int>(_mainRegPath, RegKeyCount, _myList.Count); //Anzahl schreiben
            if (_myList.Count == 0) {
                return;
            }

            NameValueCollection keyValues = new NameValueCollection(_myList.Count);
            // Names are 1-based to match the loop in Load.
            for (int n = 1; n <= _myList.Count; n++) { //Inhalte schreiben
                keyValues.Add(RegKeyItem + n.ToString(), _myList[n - 1]);
            }
            DVRegistry.WriteKeyValues(_mainRegPath, keyValues); //Key-Values (Items)
        }

        public void Clear() {
            if (_myList.Count == 0) {
                return;
            }
            _myList.Clear();
            _hasChanges = true;
        }
    }
}
