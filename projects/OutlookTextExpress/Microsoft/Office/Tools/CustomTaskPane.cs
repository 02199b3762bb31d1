/*
 * Declares COM interfaces for custom task panes, their collection and the factory that creates the
 * collection. Each is marked ComImport with a fixed GUID, so casting a COM object to one of them
 * queries the object for that interface, and calls then go through the declared members. Add on
 * the collection hosts a UserControl under a title for a given window and returns the pane, whose
 * Width and Visible can then be changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;

namespace Microsoft.Office.Tools
{
    #region CustomTaskPane
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("881B42FD-484D-4494-8500-779DE4E4AAC1")]
    public interface CustomTaskPane : System.IDisposable
    {
        System.Windows.Forms.UserControl Control { get; }

        int Width { get; set; }

        bool Visible { get; set; }

        event System.EventHandler VisibleChanged;
    }

    /// <summary>
    /// Enumerable over the panes and indexed by position. Remove reports whether the pane was
    /// removed.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("C3A84BF1-E95B-4D23-952D-59E35673958E")]
    public interface CustomTaskPaneCollection : System.Collections.Generic.IEnumerable<Microsoft.Office.Tools.CustomTaskPane>, System.Collections.IEnumerable, System.IDisposable
    {
        int Count { get; }

        Microsoft.Office.Tools.CustomTaskPane this[int index] { get; }

        void BeginInit();

        void EndInit();

        Microsoft.Office.Tools.CustomTaskPane Add(System.Windows.Forms.UserControl control, string title, object window);

        bool Remove(CustomTaskPane customTaskPane);
    }
    #endregion
}

namespace Microsoft.Office.Tools
{
    #region Factory
    /// <summary>
    /// InterfaceIsIUnknown makes calls go through the vtable right after the IUnknown methods, so
    /// the members must keep their declared order and signatures.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("857D6117-1E7B-422B-A9E3-F907304C709A")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface Factory
    {
        Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory();

        Microsoft.Office.Tools.CustomTaskPaneCollection CreateCustomTaskPaneCollection(
            System.IServiceProvider serviceProvider,
            IHostItemProvider hostItemProvider,
            string primaryCookie,
            string identifier,
            object containerComponent);
    }
    #endregion

}
