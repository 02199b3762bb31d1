// Stand-in for office.dll (Microsoft.Office.Core): the ribbon callback interfaces and a plain ribbon UI object.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// The ribbon as the host hands it to an add-in in its onLoad callback.
    /// </summary>
    public interface IRibbonUI
    {
        void Invalidate();

        void InvalidateControl(string ControlID);

        void ActivateTab(string ControlID);
    }

    /// <summary>
    /// The control that raised a ribbon callback.
    /// </summary>
    public interface IRibbonControl
    {
        string Id { get; }

        object Context { get; }

        string Tag { get; }
    }

    /// <summary>
    /// Implemented by an add-in: hands the host the ribbon XML for a ribbon id.
    /// </summary>
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    /// <summary>
    /// The host's ribbon: it only remembers what was invalidated and which tab was activated.
    /// </summary>
    public class RibbonUIImpl : IRibbonUI
    {
        /// <summary>
        /// True once the whole ribbon was invalidated.
        /// </summary>
        public bool Invalidated { get; private set; }

        /// <summary>
        /// Ids of the single controls invalidated, in call order.
        /// </summary>
        public List<string> InvalidatedControls { get; } = new List<string>();

        /// <summary>
        /// Id of the tab last activated.
        /// </summary>
        public string ActiveTab { get; private set; }

        public void Invalidate()
        {
            Invalidated = true;
        }

        public void InvalidateControl(string ControlID)
        {
            InvalidatedControls.Add(ControlID);
        }

        public void ActivateTab(string ControlID)
        {
            ActiveTab = ControlID;
        }
    }
}
