// Stand-in for the Office add-in runtime (Microsoft.Office.Tools.Ribbon): the ribbon controls, the
// factory that makes them and the ribbon base class. Plain in-memory state; the host draws nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools.Ribbon
{
    /// <summary>
    /// What every ribbon component holds. It is also the IRibbonControl that callbacks name, with
    /// its Name as Id.
    /// </summary>
    public class RibbonComponentImpl : Component, RibbonComponent, IRibbonControl
    {
        public string Name { get; set; }

        public object Tag { get; set; }

        public string Label { get; set; }

        public bool Visible { get; set; } = true;

        public IList<RibbonControl> Items { get; } = new List<RibbonControl>();

        public string Id
        {
            get { return Name; }
        }

        object IRibbonControl.Context
        {
            get { return null; }
        }

        string IRibbonControl.Tag
        {
            get { return Tag?.ToString(); }
        }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    /// <summary>
    /// What every ribbon control holds. PerformClick raises Click as a click on the control does.
    /// </summary>
    public class RibbonControlImpl : RibbonComponentImpl, RibbonControl
    {
        public bool Enabled { get; set; } = true;

        public string ScreenTip { get; set; }

        public string SuperTip { get; set; }

        public string Title { get; set; }

        public Image Image { get; set; }

        public string OfficeImageId { get; set; }

        public bool ShowImage { get; set; }

        public bool ShowLabel { get; set; } = true;

        public RibbonControlSize ControlSize { get; set; } = RibbonControlSize.RibbonControlSizeRegular;

        public event RibbonControlEventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this, new RibbonControlEventArgsImpl(this is RibbonSplitButton ? new RibbonControlPart(this) : (IRibbonControl)this));
        }
    }

    public class RibbonButtonImpl : RibbonControlImpl, RibbonButton
    {
    }

    public class RibbonButtonGroupImpl : RibbonControlImpl, RibbonButtonGroup
    {
    }

    public class RibbonCheckBoxImpl : RibbonControlImpl, RibbonCheckBox
    {
    }

    public class RibbonMenuImpl : RibbonControlImpl, RibbonMenu
    {
    }

    public class RibbonSeparatorImpl : RibbonControlImpl, RibbonSeparator
    {
    }

    public class RibbonSplitButtonImpl : RibbonControlImpl, RibbonSplitButton
    {
    }

    public class RibbonOfficeMenuImpl : RibbonComponentImpl, RibbonOfficeMenu
    {
    }

    public class RibbonDialogLauncherImpl : Component, RibbonDialogLauncher
    {
        public string ScreenTip { get; set; }
    }

    /// <summary>
    /// A group; PerformDialogLauncherClick raises DialogLauncherClick as a click on its launcher does.
    /// </summary>
    public class RibbonGroupImpl : RibbonComponentImpl, RibbonGroup
    {
        public RibbonDialogLauncher DialogLauncher { get; set; }

        public event RibbonControlEventHandler DialogLauncherClick;

        public void PerformDialogLauncherClick()
        {
            DialogLauncherClick?.Invoke(this, new RibbonControlEventArgsImpl(new RibbonControlPart(this)));
        }
    }

    public class RibbonTabImpl : RibbonComponentImpl, RibbonTab
    {
        public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>();

        public RibbonControlId ControlId { get; } = new RibbonControlId();

        public RibbonPosition Position { get; set; } = new RibbonPosition();
    }

    /// <summary>
    /// The button inside a control that Office reports a click of: a split button's body and a
    /// group's dialog launcher, with the id Name + "__btn".
    /// </summary>
    internal class RibbonControlPart : IRibbonControl
    {
        internal RibbonControlPart(RibbonComponentImpl owner)
        {
            Id = owner.Name + "__btn";
            Tag = owner.Tag?.ToString();
        }

        public string Id { get; }

        public object Context
        {
            get { return null; }
        }

        public string Tag { get; }
    }

    public class RibbonControlEventArgsImpl : RibbonControlEventArgs
    {
        public RibbonControlEventArgsImpl(IRibbonControl control)
        {
            Control = control;
        }

        public IRibbonControl Control { get; }
    }

    /// <summary>
    /// Makes the ribbon controls, and the ribbon manager through which the runtime loads ribbons.
    /// </summary>
    public class RibbonFactory
    {
        private readonly List<IRibbonExtension> _ribbons = new List<IRibbonExtension>();

        /// <summary>
        /// The default position, from which BeforeOfficeId makes the others.
        /// </summary>
        public RibbonPosition RibbonPosition { get; } = new RibbonPosition();

        /// <summary>
        /// The ribbons of every manager made here, for RibbonCollectionBase.
        /// </summary>
        public IList<IRibbonExtension> Ribbons
        {
            get { return _ribbons.AsReadOnly(); }
        }

        public RibbonButton CreateRibbonButton()
        {
            return new RibbonButtonImpl();
        }

        public RibbonButtonGroup CreateRibbonButtonGroup()
        {
            return new RibbonButtonGroupImpl();
        }

        public RibbonCheckBox CreateRibbonCheckBox()
        {
            return new RibbonCheckBoxImpl();
        }

        public RibbonDialogLauncher CreateRibbonDialogLauncher()
        {
            return new RibbonDialogLauncherImpl();
        }

        public RibbonGroup CreateRibbonGroup()
        {
            return new RibbonGroupImpl();
        }

        public RibbonMenu CreateRibbonMenu()
        {
            return new RibbonMenuImpl();
        }

        public RibbonSeparator CreateRibbonSeparator()
        {
            return new RibbonSeparatorImpl();
        }

        public RibbonSplitButton CreateRibbonSplitButton()
        {
            return new RibbonSplitButtonImpl();
        }

        public RibbonTab CreateRibbonTab()
        {
            return new RibbonTabImpl();
        }

        public RibbonManager CreateRibbonManager(IRibbonExtension[] objects)
        {
            _ribbons.AddRange(objects);
            return new RibbonManager(objects);
        }
    }

    /// <summary>
    /// The ribbon extensibility object of designer-made ribbons. The stand-in host draws no ribbon,
    /// so it asks for no XML; the runtime hands the ribbons their ribbon UI through OnLoad.
    /// </summary>
    public class RibbonManager : IRibbonExtensibility
    {
        public RibbonManager(IRibbonExtension[] ribbons)
        {
            Ribbons = ribbons;
        }

        public IRibbonExtension[] Ribbons { get; }

        public string GetCustomUI(string RibbonID)
        {
            return null;
        }

        /// <summary>
        /// Raises Load on every ribbon, as the host does once the ribbon UI exists.
        /// </summary>
        public void OnLoad(IRibbonUI ribbonUI)
        {
            foreach (RibbonBase ribbon in Ribbons.OfType<RibbonBase>())
                ribbon.OnLoad(ribbonUI);
        }
    }

    /// <summary>
    /// Base of a designer-made ribbon.
    /// </summary>
    public class RibbonBase : Component, IRibbonExtension
    {
        protected RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public RibbonFactory Factory { get; }

        public string Name { get; set; }

        /// <summary>
        /// The host ribbons this ribbon shows on, e.g. "Microsoft.Excel.Workbook".
        /// </summary>
        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public RibbonOfficeMenu OfficeMenu { get; } = new RibbonOfficeMenuImpl();

        /// <summary>
        /// The ribbon UI the host handed over on load; null before.
        /// </summary>
        public IRibbonUI RibbonUI { get; private set; }

        public event RibbonUIEventHandler Load;

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        internal void OnLoad(IRibbonUI ribbonUI)
        {
            RibbonUI = ribbonUI;
            Load?.Invoke(this, new RibbonUIEventArgs(ribbonUI));
        }
    }

    /// <summary>
    /// Base of the add-in's Globals.Ribbons: finds the ribbons the runtime loaded.
    /// </summary>
    public class RibbonCollectionBase
    {
        private readonly RibbonFactory _factory;

        protected RibbonCollectionBase(RibbonFactory factory)
        {
            _factory = factory;
        }

        protected T GetRibbon<T>() where T : RibbonBase
        {
            return _factory.Ribbons.OfType<T>().FirstOrDefault();
        }
    }
}
