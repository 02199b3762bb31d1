/*
 * Declares the ribbon tab, group, menu and control interfaces, each marked for COM import and most
 * with a fixed GUID. They expose the text members (Label, ScreenTip, SuperTip, Title) and child
 * collections (Items, Groups) that RibbonHelper reads and writes. Containers hold children typed
 * as RibbonControl, so the helper casts each child to the specific interface after choosing it by
 * name prefix.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections.Generic;

namespace Microsoft.Office.Tools.Ribbon
{

    #region RibbonControl

    /// <summary>
    /// RibbonControl interface from Microsoft.Office.Tools.Ribbon
    /// </summary>
    [Guid("e1f5938e-6f34-4d93-901d-e7bd378c8c97"), ComImport]
    public partial interface RibbonControl : RibbonComponent, IComponent, IDisposable
    {
    }

    #endregion RibbonControl

    /// <summary>
    /// RibbonButton interface from Microsoft.Office.Tools.Ribbon
    /// </summary>
    public partial interface RibbonButton : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// Filled from the resource key made of the button's name plus "_Tip".
		/// </summary>
		string ScreenTip { get; set; }

		/// <summary>
		/// Filled from the button's name plus "_SuperTip"; buttons are the only controls the helper
		/// gives a super tip.
		/// </summary>
		string SuperTip { get; set; }
	}

    #region RibbonButtonGroup

    /// <summary>
    /// RibbonButtonGroup interface from Microsoft.Office.Tools.Ribbon
    /// </summary>
    [Guid("06e951b9-5334-4b3f-b058-8c16aa59ea94"), ComImport]
	public interface RibbonButtonGroup : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// Children of a box; the helper localizes only those whose names start with cmd, mnu or
		/// mns.
		/// </summary>
		IList<RibbonControl> Items { get; }
    }

    #endregion RibbonButtonGroup

    /// <summary>
    /// RibbonCheckBox interface from Microsoft.Office.Tools.Ribbon
    /// </summary>
    [Guid("2119eecb-0ee2-4a64-8b87-b76bd1fa395e"), ComImport]
    public interface RibbonCheckBox : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// Filled from the resource key equal to the check box's name.
		/// </summary>
		string Label { get; set; }

		string ScreenTip { get; set; }
	}

	#region RibbonDialogLauncher

	/// <summary>
	/// RibbonDialogLauncher interface from Microsoft.Office.Tools.Ribbon
	/// </summary>
	[Guid("e143d5e9-e844-4052-9793-2070185d351d"), ComImport]
    public interface RibbonDialogLauncher : IDisposable
    {
		/// <summary>
		/// The launcher is keyed off its owning group: the helper sets this from the group's name
		/// plus "_Tip".
		/// </summary>
		string ScreenTip { get; set; }
	}

    #endregion RibbonDialogLauncher


	/// <summary>
	/// RibbonGroup interface from Microsoft.Office.Tools.Ribbon
	/// </summary>
	[Guid("5d8ffee9-0105-497d-af15-6dcc5cc78310"), ComImport]
    public partial interface RibbonGroup : RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// May be null; the helper checks for null before setting the launcher's tip.
		/// </summary>
		RibbonDialogLauncher DialogLauncher { get; set; }

		/// <summary>
		/// Walked for every group, whatever the group's own name.
		/// </summary>
		IList<RibbonControl> Items { get; }

		string Label { get; set; }
	}


	/// <summary>
	/// RibbonMenu interface from Microsoft.Office.Tools.Ribbon
	/// </summary>
	[Guid("59dc7f42-aca2-484a-9622-1ee34a6cfd7d"), ComImport]
    public partial interface RibbonMenu : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// Walked recursively, so nested submenus are reached at any depth.
		/// </summary>
		IList<RibbonControl> Items { get; }

		string Label { get; set; }

		string ScreenTip { get; set; }
	}


    /// <summary>
    /// RibbonOfficeMenu interface from Microsoft.Office.Tools.Ribbon
    /// </summary>
    [Guid("49cea6a9-3670-4ae0-9a36-9305e27f302b"), ComImport]
    public interface RibbonOfficeMenu : RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// Top-level entries of the Office menu, dispatched the same way as group items.
		/// </summary>
		IList<RibbonControl> Items { get; }
    }


	/// <summary>
	/// RibbonSeparator interface from Microsoft.Office.Tools.Ribbon
	/// </summary>
	[Guid("79cda0e6-be5b-4889-a068-08a6ed0c54cc"), ComImport]
    public interface RibbonSeparator : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// Set from the separator's own name key; separators get no tip.
		/// </summary>
		string Title { get; set; }
	}


	/// <summary>
	/// RibbonSplitButton interface from Microsoft.Office.Tools.Ribbon
	/// </summary>
	[Guid("9d4c5611-01e0-4ad2-9614-8b9edaf6fe2c"), ComImport]
    public partial interface RibbonSplitButton : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// Children of the drop-down part; handled with the same prefixes as a menu's children.
		/// </summary>
		IList<RibbonControl> Items { get; }

		string Label { get; set; }

		string ScreenTip { get; set; }
	}


    /// <summary>
    /// RibbonTab interface from Microsoft.Office.Tools.Ribbon
    /// </summary>
    [Guid("b2c81178-b119-41af-b358-46460ae005d9"), ComImport]
	public partial interface RibbonTab : RibbonComponent, IComponent, IDisposable
	{
		/// <summary>
		/// Iterated by index; each group's label and items are localized in turn.
		/// </summary>
		IList<RibbonGroup> Groups { get; }

		string Label { get; set; }
	}
}
