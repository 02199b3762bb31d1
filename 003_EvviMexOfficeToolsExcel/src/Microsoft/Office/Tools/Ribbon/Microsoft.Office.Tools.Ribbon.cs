namespace Microsoft.Office.Tools.Ribbon
{
    using Microsoft.Office.Core;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    [TypeIdentifier("E7BFE8E2-64C8-468F-8C69-6DF607A67FE5", "Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler")]
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    
    /// <summary>
    /// TypeIdentifier with this Guid makes the runtime treat this local interface as equivalent to
    /// the Office tools type. Only the members declared here are callable.
    /// </summary>
    [ComImport]
    [Guid("863e85bd-774a-4d0d-ac34-12074e1b3834")]
    [TypeIdentifier]
    public interface RibbonControlEventArgs {
        
        IRibbonControl Control { get; }
    }

    [ComImport]
    [Guid("09b06894-74de-44ff-9d48-9661ae639f41")]
    [TypeIdentifier]
    public interface RibbonComponent : IComponent, IDisposable
    {
        string Name { get; set; }
    }


    [ComImport]
    [Guid("b57e6217-33f2-46bf-9625-c313526de60c")]
    [TypeIdentifier]
    public interface RibbonButton : RibbonControl, RibbonComponent, IComponent, IDisposable
    {
        event RibbonControlEventHandler Click;
        string Label { get; set; }
        string OfficeImageId { get; set; }
    }

}
