/*
 * Keeps one shared list of id/object pairs in an ObservableCollection, so subscribers to its
 * change events see each add and removal. Instance creates the list on first access through the
 * private constructor. Every lookup, duplicate check and removal is a linear scan comparing ids
 * ordinally, case-sensitively by default or case-insensitively through the ignoreCase overloads.
 * Registration runs from RegisterInstance through RegisterElement, which stores a new
 * ObservableContainerItem only when TryGetValue finds no object under that id.
 */
using System;
using System.Collections.ObjectModel;


namespace OfficeTextExpress.Common.Container
{
    public class ObservableContainer : IObservableContainer
    {
        #region Private member variables
        private static ObservableContainer _instance = null;
        /// <summary>
        /// Static but set only in the constructor, so it exists once Instance has run.
        /// </summary>
        private static ObservableCollection<ObservableContainerItem> _elementContainer = null;

        #endregion Private member variables

        #region Constructor
        private ObservableContainer()
        {
            _elementContainer = new ObservableCollection<ObservableContainerItem>();
        }
        #endregion Constructor
        #region Public Methods
        /// <summary>
        /// Gets the single instance of the container class
        /// </summary>
        public static ObservableContainer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ObservableContainer();
                }
                return _instance;
            }
        }
        #endregion Public Methods
        #region Private properties
        /// <summary>
        /// provides access to the internal list of objects
        /// </summary>
        private ObservableCollection<ObservableContainerItem> Elements
        {
         get { return _elementContainer; }
        
        }
        #endregion Private properties

        #region Public members
        public bool RegisterInstance(object instance, string instanceId)
        {
            // Refusing null means a null from TryGetValue can only mean the id is absent.
            if (instance == null)
            {
                throw new InvalidOperationException("Container.RegisterInstance(instance, instanceId), instance may not be null");
            }

            if (String.IsNullOrEmpty(instanceId))
            {
                throw new InvalidOperationException("Container.RegisterInstance(instance, instanceId), instanceId may not be null or empty");
            }

            return instance != null && RegisterElement(instance, instanceId);
        }
        public bool RegisterInstance(object instance, string instanceId, bool ignoreCase)
        {
            if (instance == null)
            {
                throw new InvalidOperationException("Container.RegisterInstance(instance, instanceId), instance may not be null");
            }

            if (String.IsNullOrEmpty(instanceId))
            {
                throw new InvalidOperationException("Container.RegisterInstance(instance, instanceId), instanceId may not be null or empty");
            }

            // With ignoreCase true, registering "Main" when "main" is already stored returns true
            // without adding the new object.
            return instance != null && RegisterElement(instance, instanceId, ignoreCase);
        }

        /// <summary>
        /// T plays no part; the exact-case lookup returns the stored object or null.
        /// </summary>
        public object GetInstanceById<T>(string instanceId)
        {
            if (String.IsNullOrEmpty(instanceId))
            {
                throw new InvalidOperationException("Container.GetInstanceById(instanceId), instanceId may not be null or empty");
            }

            return GetElementInstance(instanceId);
        }

        public object GetInstanceById<T>(string instanceId, bool ignoreCase)
        {
            if (String.IsNullOrEmpty(instanceId))
            {
                throw new InvalidOperationException("Container.GetInstanceById(instanceId), instanceId may not be null or empty");
            }

            return GetElementInstance(instanceId, ignoreCase);
        }

        public void RemoveInstanceById(string instanceId)
        {
            RemoveInstanceById(instanceId, false);
        }

        public void RemoveInstanceById(string instanceId, bool ignoreCase)
        {
            StringComparison comparisonType;
            int actualValue = -1;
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
                // Only the first matching item is removed, by its index; if none match,
                // actualValue stays -1 and the list is untouched.
                for (int i = 0; i < _elementContainer.Count; i++)
                {
                    if (String.Equals(_elementContainer[i].KeyName, instanceId, comparisonType))
                    {
                        actualValue = i;
                        break;
                    }
                }

                if (actualValue >= 0)
                {
                    _elementContainer.RemoveAt(actualValue);
                }
            }catch(Exception)
            { throw; }
           
        }
        /// <summary>
        /// Returns a new T on each call; the registered items are not consulted.
        /// </summary>
        public T Resolve<T>() where T : new()
        {
            return new T();
        }
        #endregion Public members
        #region  Private members

        private bool RegisterElement(object instance, string instanceId)
        {
            try
            {
                // The duplicate check here is case-sensitive, so "Main" and "main" can both be
                // registered through this overload, and a later case-insensitive lookup returns
                // whichever comes first in the list.
                if ( TryGetValue(instanceId, false) != null)
                {
                    return true; // Do not try to register false;
                }

                Elements.Add(new ObservableContainerItem(instanceId, instance));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private bool RegisterElement(object instance, string instanceId, bool ignoreCase)
        {
            try
            {
                if (TryGetValue(instanceId, ignoreCase) != null)
                {
                    return true; // Do not try to register false;
                }

                // The item keeps the id in the caller's casing; ignoreCase affects matching only.
                Elements.Add(new ObservableContainerItem(instanceId, instance));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private object TryGetValue(string instanceId, bool ignoreCase)
        {
            object returnValue = null;
            try
            {
                StringComparison comparisonType;
                if (ignoreCase)
                {
                    comparisonType = StringComparison.OrdinalIgnoreCase;
                }
                else
                {
                    comparisonType = StringComparison.Ordinal;
                }
                // Stops at the first match in insertion order and returns its Item; an unknown id
                // gives null.
                foreach (ObservableContainerItem item in _elementContainer)
                {
                    if (String.Equals(item.KeyName, instanceId, comparisonType))
                    {
                        returnValue = item.Item;
                        break;
                    }
                }
                return returnValue;
            }
            catch (Exception )
            {
                throw ;
            }
        }
        /// <summary>
        /// Both GetElementInstance overloads forward to TryGetValue, so lookups and duplicate
        /// checks share one matching rule.
        /// </summary>
        private object GetElementInstance(string instanceId)
        {
            return TryGetValue(instanceId, false);
        }
        private object GetElementInstance(string instanceId, bool ignoreCase)
        {
            return TryGetValue(instanceId, ignoreCase);
        }
        #endregion  Private members

    }
}
