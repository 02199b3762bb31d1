// Stand-in for the Office add-in runtime (Microsoft.Office.Tools, Microsoft.Office.Tools.Outlook):
// the add-in base class with its start-up and shut-down, the factory, and custom task panes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Tools
{
    /// <summary>
    /// Hands an add-in the host's objects (its Application and so on) by type and cookie.
    /// </summary>
    public interface IHostItemProvider
    {
        object GetHostObject(Type primaryType, string primaryCookie);
    }

    /// <summary>
    /// Base of an add-in's ThisAddIn. RunStartup and RunShutdown do what Office and the add-in
    /// loader do when the add-in is loaded and unloaded.
    /// </summary>
    public class AddInBase : Component
    {
        private readonly Factory _factory;
        private readonly IServiceProvider _serviceProvider;

        protected AddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            _factory = factory;
            _serviceProvider = serviceProvider;
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Runs after the ribbon is made; raises Startup unless overridden.
        /// </summary>
        protected virtual void FinishInitialization()
        {
            OnStartup();
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The add-in's designer-made ribbons; none unless overridden.
        /// </summary>
        protected virtual IRibbonExtension[] CreateRibbonObjects()
        {
            return new IRibbonExtension[0];
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return _factory.GetRibbonFactory().CreateRibbonManager(CreateRibbonObjects());
        }

        /// <summary>
        /// The host object of the given type, from the IHostItemProvider service.
        /// </summary>
        protected T GetHostItem<T>(Type primaryType, string primaryCookie)
        {
            IHostItemProvider provider = (IHostItemProvider)_serviceProvider?.GetService(typeof(IHostItemProvider));
            return (T)provider?.GetHostObject(primaryType, primaryCookie);
        }

        /// <summary>
        /// Loads the add-in: Initialize, the ribbon is made, FinishInitialization (Startup), then
        /// the ribbon gets its ribbon UI: designer ribbons through Load, an XML ribbon through the
        /// onLoad callback its XML for ribbonId names.
        /// </summary>
        public IRibbonExtensibility RunStartup(string ribbonId = null)
        {
            Initialize();
            IRibbonExtensibility ribbon = CreateRibbonExtensibilityObject();
            FinishInitialization();
            RibbonUIImpl ribbonUI = new RibbonUIImpl();
            if (ribbon is RibbonManager manager)
            {
                manager.OnLoad(ribbonUI);
            }
            else if (ribbon != null)
            {
                string xml = ribbon.GetCustomUI(ribbonId);
                string onLoad = string.IsNullOrEmpty(xml) ? null : (string)XDocument.Parse(xml).Root.Attribute("onLoad");
                if (!string.IsNullOrEmpty(onLoad))
                    ribbon.GetType().GetMethod(onLoad).Invoke(ribbon, new object[] { ribbonUI });
            }
            return ribbon;
        }

        public void RunShutdown()
        {
            OnShutdown();
        }
    }

    /// <summary>
    /// The runtime's factory: one ribbon factory, and task pane collections.
    /// </summary>
    public class FactoryImpl : Microsoft.Office.Tools.Outlook.Factory
    {
        private readonly RibbonFactory _ribbonFactory = new RibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return _ribbonFactory;
        }

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return new CustomTaskPaneCollectionImpl();
        }
    }

    /// <summary>
    /// A task pane; it starts hidden, and VisibleChanged is raised when Visible changes.
    /// </summary>
    public class CustomTaskPaneImpl : CustomTaskPane
    {
        private bool _visible;

        public CustomTaskPaneImpl(UserControl control, string title, object window)
        {
            Control = control;
            Title = title;
            Window = window;
        }

        public UserControl Control { get; }

        public string Title { get; }

        /// <summary>
        /// The host window (explorer, inspector ...) the pane belongs to.
        /// </summary>
        public object Window { get; }

        public int Width { get; set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler VisibleChanged;

        public void Dispose()
        {
            Control?.Dispose();
        }
    }

    /// <summary>
    /// The task panes of an add-in, 0-based.
    /// </summary>
    public class CustomTaskPaneCollectionImpl : CustomTaskPaneCollection
    {
        private readonly List<CustomTaskPane> _items = new List<CustomTaskPane>();

        public int Count
        {
            get { return _items.Count; }
        }

        public CustomTaskPane this[int index]
        {
            get { return _items[index]; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            CustomTaskPane pane = new CustomTaskPaneImpl(control, title, window);
            _items.Add(pane);
            return pane;
        }

        public bool Remove(CustomTaskPane customTaskPane)
        {
            if (!_items.Remove(customTaskPane))
                return false;
            customTaskPane.Dispose();
            return true;
        }

        public IEnumerator<CustomTaskPane> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            foreach (CustomTaskPane pane in _items)
                pane.Dispose();
            _items.Clear();
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    /// <summary>
    /// An Outlook add-in's factory.
    /// </summary>
    public interface Factory : Microsoft.Office.Tools.Factory
    {
    }

    /// <summary>
    /// A form region of an Outlook add-in.
    /// </summary>
    public interface IFormRegion
    {
    }

    /// <summary>
    /// Base of an add-in's form region collections: holds the regions it is given.
    /// </summary>
    public class FormRegionCollectionBase : IEnumerable<IFormRegion>
    {
        private readonly IList<IFormRegion> _list;

        protected FormRegionCollectionBase(IList<IFormRegion> list)
        {
            _list = list;
        }

        public int Count
        {
            get { return _list.Count; }
        }

        public IFormRegion this[int index]
        {
            get { return _list[index]; }
        }

        public IEnumerator<IFormRegion> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
