// Stand-in for the Office add-in runtime (Microsoft.Office.Tools.Ribbon): the members the project
// uses beyond those the projects EvviMex.OfficeTools, EvviMex.OfficeTools.Excel and OutlookTextExpress declare, and the ribbon types they do not declare.
using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public enum RibbonControlIdType { Custom = 0, Office = 1 }

    public enum RibbonPositionType { Default = 0, BeforeOfficeId = 1, AfterOfficeId = 2 }

    public partial interface RibbonComponent
    {
        object Tag { get; set; }

        void SuspendLayout();

        void ResumeLayout(bool performLayout);

        void PerformLayout();
    }

    public partial interface RibbonControl
    {
        /// <summary>
        /// The id the host knows the control by: its Name.
        /// </summary>
        string Id { get; }

        bool Enabled { get; set; }

        bool Visible { get; set; }
    }

    public partial interface RibbonButton
    {
        RibbonControlSize ControlSize { get; set; }

        Image Image { get; set; }

        bool ShowImage { get; set; }

        bool ShowLabel { get; set; }
    }

    public partial interface RibbonGroup
    {
        event RibbonControlEventHandler DialogLauncherClick;

        bool Visible { get; set; }
    }

    public partial interface RibbonMenu
    {
        RibbonControlSize ControlSize { get; set; }

        Image Image { get; set; }

        string OfficeImageId { get; set; }

        bool ShowImage { get; set; }
    }

    public partial interface RibbonSplitButton
    {
        event RibbonControlEventHandler Click;

        RibbonControlSize ControlSize { get; set; }

        Image Image { get; set; }

        string OfficeImageId { get; set; }

        string SuperTip { get; set; }
    }

    public partial interface RibbonTab
    {
        RibbonControlId ControlId { get; }

        RibbonPosition Position { get; set; }

        bool Visible { get; set; }
    }

    /// <summary>
    /// Marks a ribbon the runtime loads.
    /// </summary>
    public interface IRibbonExtension
    {
    }

    /// <summary>
    /// Whether a tab is one of the add-in's own or one of Office's, and which.
    /// </summary>
    public class RibbonControlId
    {
        public RibbonControlIdType ControlIdType { get; set; }

        public string OfficeId { get; set; }
    }

    /// <summary>
    /// Where a tab stands among Office's tabs.
    /// </summary>
    public class RibbonPosition
    {
        public RibbonPositionType PositionType { get; private set; }

        public string OfficeId { get; private set; }

        public RibbonPosition BeforeOfficeId(string officeId)
        {
            return new RibbonPosition { PositionType = RibbonPositionType.BeforeOfficeId, OfficeId = officeId };
        }
    }

    public class RibbonUIEventArgs : EventArgs
    {
        public RibbonUIEventArgs(IRibbonUI ribbonUI)
        {
            RibbonUI = ribbonUI;
        }

        public IRibbonUI RibbonUI { get; }
    }
}
