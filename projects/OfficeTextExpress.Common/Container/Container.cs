/*
 * Keeps one shared, string-keyed registry of objects, so code can register an instance under an id
 * and look it up, replace it or remove it elsewhere. The dictionary is created by the private
 * constructor that Instance calls on first access, so it exists before any register, get, replace
 * or remove call. Keys match case-sensitively by default; the removal overloads can match
 * case-insensitively by scanning the keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;



namespace OfficeTextExpress.Common.Container
{

    public class Container : IContainer
    {

        #region Private member variables

        private static Container _instance = null;
        /// <summary>
        /// Static, but assigned only in the constructor, so it is available once Instance has run.
        /// </summary>
        private static Dictionary<string, object> _elementContainer = null;

        #endregion Private member variables

        #region Constructor

        private Container()
        {
            _elementContainer = new Dictionary<string, object>();
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Get the single instance of the Container class
        /// </summary>
        public static Container Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Container();
                }
                return _instance;
            }
        }

        #endregion Public Methods

        #region Private properties

        /// <summary>
        /// Provides access to the internal list of objects
        /// </summary>
        private Dictionary<string,object> Elements
        {
            get { return _elementContainer; }
        }

        #endregion Private properties

        #region Public members

        public bool RegisterInstance(object instance, string instanceId)
        {
            if (instance == null)
            {
                throw new InvalidOperationException("Container.RegisterInstance(instance, instanceId), instance may not be null");
            }

            if (String.IsNullOrEmpty(instanceId))
            {
                throw new InvalidOperationException("Container.RegisterInstance(instance, instanceId), instanceId may not be null or empty");
            }

            // Registering an id that already exists keeps the first instance and still returns
            // true; false comes only when the dictionary add throws.
            return instance != null && RegisterElement(instance, instanceId);
        }


        /// <summary>
        /// Lookup uses only the id, with exact case; T plays no part, and a missing id yields null,
        /// so callers must cast and check the result.
        /// </summary>
        public object GetInstanceById<T>(string instanceId)
        {
            if (String.IsNullOrEmpty(instanceId))
            {
                throw new InvalidOperationException("Container.GetInstanceById(instanceId), instanceId may not be null or empty");
            }

            return GetElementInstance(instanceId);
        }

        /// <summary>
        /// Makes a fresh T through its parameterless constructor on each call; the registry is not
        /// consulted.
        /// </summary>
        public T Resolve<T>() where T : new()
        {
            return new T();
        }

        #endregion Public members

        #region Private members

        private bool RegisterElement(object instance, string instanceId)
        {
            // Contains here uses the dictionary's own key comparer, so this test is ordinal and
            // case-sensitive.
            if (Elements.Keys.Contains(instanceId))
            {
                return true; // Do not try to register false;
            }

            try
            {
                Elements.Add(instanceId, instance);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void RemoveInstanceById(string instanceId)
        {
            RemoveInstanceById(instanceId, false);
        }

        #endregion Private members

        #region New members

        public void RemoveInstanceById(string instanceId, bool ignoreCase)
        {
            StringComparison comparisonType;
            string actualKeyName = String.Empty;
            try
            {
                if (ignoreCase)
                {
                    comparisonType = StringComparison.OrdinalIgnoreCase;
                }
                else
                {
                    comparisonType = StringComparison.Ordinal;
                }
                // The scan finds the stored key that matches under the chosen comparison, so with
                // ignoreCase the id "Settings" removes a key stored as "settings"; Remove then
                // needs that exact stored key. If nothing matches, actualKeyName stays empty and
                // nothing is removed.
                foreach (KeyValuePair<string, object> item in _elementContainer)
                {
                    if (String.Equals(item.Key, instanceId, comparisonType))
                    {
                        actualKeyName = item.Key;
                        break;
                    }
                }

                if (!String.IsNullOrEmpty(actualKeyName))
                {
                    _elementContainer.Remove(actualKeyName);
                }
            }
            catch (Exception)
            {
                throw;

            }
        }

        public bool ReplaceInstanceById(object instance, string instanceId, bool ignoreCase)
        {
            try
            {
                // This exact-case check decides whether to remove at all; ignoreCase only changes
                // how RemoveInstanceById then finds the key. RegisterElement keeps any entry still
                // present, so the new instance is stored only once the old key is gone.
                if (Elements.Keys.Contains(instanceId))
                {
                    RemoveInstanceById(instanceId, ignoreCase);
                }
                return RegisterElement(instance, instanceId);

            }
            catch (Exception)
            {
                return false;

            }
        }
        private object GetElementInstance(string instanceId)
        {
            object returnValue = null;

            Elements.TryGetValue(instanceId, out returnValue);

            return returnValue;
        }
        #endregion New members
    }
}
