/*
 * Keeps a most-recent-first list of strings, capped at a maximum size and persisted through
 * DVRegistry under one registry path as a Count value plus values named Item1 to ItemN. Load
 * appends the stored entries to the list; AddItem and Clear change it in memory and set the change
 * flag. Save writes only while that flag is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace EvviMex
{
    /// <summary>Generische Liste um im Windows-Registrierungssystem nach Lokal History Werte abzufüllen.
	/// Das neueste Element steht an erster Stelle.
	/// </summary>
	/// <remarks>Saved in Registry</remarks>     
    public class DVHistoryList
    {
        private string _mainRegPath;
        private List<string> _myList;
        private const string RegKeyItem = "Item";
        private const string RegKeyCount = "Count";
        /// <summary>
        /// Set by AddItem and Clear; Save returns at once while it is false.
        /// </summary>
        private bool _hasChanges;
        private bool _casesensitive = true;
        private int _maxSize = 30;
		
        public DVHistoryList(string MainRegPath, int MaxSize = 30, bool casesensitive = true)
        {
            _mainRegPath = MainRegPath;
            _maxSize = MaxSize;
            _casesensitive = casesensitive;
            _myList = new List<string>(_maxSize);
        }
		
		/// <summary>
		/// The Items
		/// </summary>
		public List<string> Items
		{
			get { return (_myList); }
		}
		
        public void Load()
        {
            NameValueCollection tmpItems = DVRegistry.ReadKeyValues(_mainRegPath);
            int tmpInt = DVRegistry.ReadValue<int>(_mainRegPath, DVHistoryList.RegKeyCount, 0);
            // Loads at most one entry more than the cap, e.g. 31 when the cap is 30.
            if (tmpInt > _maxSize + 1)
                tmpInt = (_maxSize + 1);	// im Registry kann aus Versehen und unnötiger Weise mehr Dateien aufgelistet sein
            for (int i = 1; i <= tmpInt; i++)
                _myList.Add(tmpItems[DVHistoryList.RegKeyItem + i.ToString()]);
        }

        public void AddItem(string item)
        {
            int idx;
            if (_casesensitive)		// Sonderfunktion um Case-Sensitive Changes zu behandeln.
                idx = _myList.FindIndex(x => x == item);
            else
            {
                string testItem = item.ToLower();
                // The new casing replaces the stored one: adding "A" to ["b","a"] gives ["A","b"].
                idx = _myList.FindIndex(x => x.ToLower() == testItem);
            }
            if (idx >= 0)
            {
                if (idx != 0)	//	Ignorieren, wenn das Element auf #1 steht.
                {
                    _myList.RemoveAt(idx);
                    _myList.Insert(0, item);

                    _hasChanges = true;
                }
            }
            else
            {
                _myList.Insert(0, item);

                _hasChanges = true;
            }

            // Each call adds at most one entry, so dropping the last one keeps the list at the
            // cap.
            if (_myList.Count > _maxSize)
                _myList.RemoveAt(_myList.Count - 1);
        }
		
        public void Save()
        {
            if (!_hasChanges)
                return;

            DVRegistry.WriteValue<int>(_mainRegPath, DVHistoryList.RegKeyCount, _myList.Count);
            // The count is written even when the list is empty, so a cleared list loads as empty.
            if (_myList.Count == 0)
                return;

            NameValueCollection tmpItems = new NameValueCollection(_myList.Count);
            for (int i = 1; i <= _myList.Count; i++)
                tmpItems.Add(DVHistoryList.RegKeyItem + i.ToString(), _myList[i - 1]);
            DVRegistry.WriteKeyValues(_mainRegPath, tmpItems);
        }
		
        public void Clear()
        {
            if (_myList.Count == 0)
                return;
            _myList.Clear();
            _hasChanges = true;
        }
    }
}
