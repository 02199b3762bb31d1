namespace Microsoft.Office.Tools.Ribbon
{
    using Microsoft.Office.Core;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    
    /// <summary>
    /// Carries the Office tools type's Guid; declared once for all parts, without TypeIdentifier.
    /// Only the members declared here are callable.
    /// </summary>
    [ComImport]
    [Guid("863e85bd-774a-4d0d-ac34-12074e1b3834")]
    public interface RibbonControlEventArgs {
        
        IRibbonControl Control { get; }
    }

    [ComImport]
    [Guid("09b06894-74de-44ff-9d48-9661ae639f41")]
    public partial interface RibbonComponent : IComponent, IDisposable
    {
        /// <summary>
        /// The name is the resource key for every control, and its first three characters choose
        /// how the control is updated.
        /// </summary>
        string Name { get; set; }
    }


    [ComImport]
    [Guid("b57e6217-33f2-46bf-9625-c313526de60c")]
    public partial interface RibbonButton : RibbonControl, RibbonComponent, IComponent, IDisposable
    {
        event RibbonControlEventHandler Click;
        string Label { get; set; }
        string OfficeImageId { get; set; }
    }

}
