/*
 * Localizes ribbon text by looking up resource strings keyed on each control's name and copying
 * them into labels, screen tips, super tips and separator titles. UpdateRibbonLabels and
 * UpdateOfficeMenu walk a tab's groups or an Office menu's items, pick a handler from the name
 * prefix StringTools.Left(name, 3) returns, and recurse through menus, split buttons and boxes.
 * Every lookup goes through GetMLText. A key with no resource yields null and leaves the existing
 * text unchanged, so resource files may cover only some controls. No state is kept; the same
 * ResourceManager and optional culture are passed down every call.
 */
using System;
using System.Globalization;
using System.Text;
using System.Resources;

using Microsoft.Office.Tools.Ribbon;

namespace EvviMex.OfficeTools.Ribbon
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of tabs, menus and cultures.
    /// </summary>
    public class RibbonHelper
    {
        
        #region Constants

        /// <summary>
        /// Suffix for screen-tip keys: a control named cmdSave reads its tip from cmdSave_Tip.
        /// </summary>
        private const string csTip = "_Tip";
        /// <summary>
        /// Suffix for super-tip keys; only UpdateButtonControl uses it.
        /// </summary>
        private const string csSuperTip = "_SuperTip";

        #endregion Constants

        #region Constructor

        /// <summary>
        /// Create a new instance of this class.
        /// </summary>
        public RibbonHelper()
        {
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Update the texts of the controls in the given Office menu.
        /// </summary>
        public void UpdateOfficeMenu(RibbonOfficeMenu myOfficeMenu, ResourceManager rm, System.Globalization.CultureInfo ci = null)
        {
            for (int i = 0; i < myOfficeMenu.Items.Count; i++)
            {
                // The "as" casts yield null when a prefix does not match the control's real type,
                // and every Update method returns early on null, so a misnamed control is skipped
                // rather than failing.
                switch (StringTools.Left(myOfficeMenu.Items[i].Name, 3))
                {
                    case "cmd":
                        UpdateButtonControl(myOfficeMenu.Items[i] as RibbonButton, rm, ci);
                        break;
                    case "mnu":
                        UpdateMenuControl(myOfficeMenu.Items[i] as RibbonMenu, rm, ci);
                        break;
                    case "chk":
                        UpdateCheckBoxControl(myOfficeMenu.Items[i] as RibbonCheckBox, rm, ci);
                        break;
                    // Both sbn and spb select the split-button path.
                    case "sbn":
                    case "spb":
                        UpdateSplitButtonControl(myOfficeMenu.Items[i] as RibbonSplitButton, rm, ci);
                        break;
                    // Boxes have no text of their own here; only their children are localized.
                    case "box":
                        UpdateBoxControl(myOfficeMenu.Items[i] as RibbonButtonGroup, rm, ci);
                        break;
                    // Unknown prefixes are skipped. Separators (mns) are not handled at this
                    // level; they are localized only inside boxes, menus and split buttons.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// The tab label is looked up from the tab's name with no prefix test, unlike the groups
        /// below.
        /// </summary>
        public void UpdateRibbonLabels(RibbonTab myRibbonTab, System.Resources.ResourceManager rm, System.Globalization.CultureInfo ci = null)
        {
            string thisLabel = GetMLText(myRibbonTab.Name, rm, ci);
            if (thisLabel != null)
            {
                myRibbonTab.Label = thisLabel;
            }

            int groupCount = myRibbonTab.Groups.Count;
            for (int g = 0; g < groupCount; g++)
            {
                RibbonGroup myGroup = myRibbonTab.Groups[g];
                // Only grp-prefixed groups get their label and launcher tip, but the item loop
                // below runs for every group regardless of its name.
                if (StringTools.Left(myGroup.Name, 3) == "grp")
                {
                    thisLabel = GetMLText(myGroup.Name, rm, ci);
                    if (thisLabel != null)
                    {
                        myGroup.Label = thisLabel;
                    }
                    // For a group named grpEdit this reads grpEdit_Tip. The lookup runs even when
                    // the group has no launcher; the result is then dropped.
                    thisLabel = GetMLText(myGroup.Name + csTip, rm, ci);
                    if (thisLabel != null && myGroup.DialogLauncher != null)
                    {
                        myGroup.DialogLauncher.ScreenTip = thisLabel;
                    }
                }

                for (int i = 0; i < myGroup.Items.Count; i++)
                {
                    // The same dispatch as UpdateOfficeMenu; a change to the prefixes should be
                    // made in both.
                    switch (StringTools.Left(myGroup.Items[i].Name, 3))
                    {
                        case "cmd":
                            UpdateButtonControl(myGroup.Items[i] as RibbonButton, rm, ci);
                            break;
                        case "mnu":
                            UpdateMenuControl(myGroup.Items[i] as RibbonMenu, rm, ci);
                            break;
                        case "chk":
                            UpdateCheckBoxControl(myGroup.Items[i] as RibbonCheckBox, rm, ci);
                            break;
                        case "sbn":
                        case "spb":
                            UpdateSplitButtonControl(myGroup.Items[i] as RibbonSplitButton, rm, ci);
                            break;
                        case "box":
                            UpdateBoxControl(myGroup.Items[i] as RibbonButtonGroup, rm, ci);
                            break;
                        default:
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Update the given Box control. Look for Menus in the box
        /// </summary>
        /// <param name="myBox">The box to update</param>
        private void UpdateBoxControl(RibbonButtonGroup myBox, System.Resources.ResourceManager rm, System.Globalization.CultureInfo ci)
        {
            //  Check the Parameters.
            if (myBox == null)
            {
                return;
            }

            // A box's children accept only cmd, mnu and mns; check boxes or split buttons placed
            // in a box keep their design-time text.
            for (int j = 0; j < myBox.Items.Count; j++)
            {
                switch (StringTools.Left(myBox.Items[j].Name, 3))
                {
                    case "cmd":
                        UpdateButtonControl(myBox.Items[j] as RibbonButton, rm, ci);
                        break;
                    case "mnu":
                        UpdateMenuControl(myBox.Items[j] as RibbonMenu, rm, ci);
                        break;
                    case "mns":
                        UpdateMenuSeparatorControl(myBox.Items[j] as RibbonSeparator, rm, ci);
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Update the given Menu control.  Look for submenus and buttons in the menu.
        /// </summary>
        /// <param name="myMenu">The menu to update</param>
        private void UpdateMenuControl(RibbonMenu myMenu, System.Resources.ResourceManager rm, System.Globalization.CultureInfo ci)
        {
            //  Check the Parameters.
            if (myMenu == null)
            {
                return;
            }

            // Label comes from the menu's name, then the tip from name plus "_Tip"; each is set
            // only if its own key exists.
            string thisLabel = GetMLText(myMenu.Name, rm, ci);
            if (thisLabel != null)
            {
                myMenu.Label = thisLabel;
            }

            thisLabel = GetMLText(myMenu.Name + csTip, rm, ci);
            if (thisLabel != null)
            {
                myMenu.ScreenTip = thisLabel;
            }

            for (int j = 0; j < myMenu.Items.Count; j++)
            {
                switch (StringTools.Left(myMenu.Items[j].Name, 3))
                {
                    case "cmd":
                        UpdateButtonControl(myMenu.Items[j] as RibbonButton, rm, ci);
                        break;
                    case "mnu":
                        // Recursion for submenus; each call goes one level down the menu tree, so
                        // it ends at the leaves.
                        UpdateMenuControl(myMenu.Items[j] as RibbonMenu, rm, ci);
                        break;
                    case "mns":
                        UpdateMenuSeparatorControl(myMenu.Items[j] as RibbonSeparator, rm, ci);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Update the menu separator within a menu.
        /// </summary>
        /// <param name="mySeparator">The separator to update</param>
        private void UpdateMenuSeparatorControl(RibbonSeparator mySeparator, System.Resources.ResourceManager rm, System.Globalization.CultureInfo ci)
        {
            //  Check the Parameters.
            if (mySeparator == null)
            {
                return;
            }

            // Separators read only their plain name key: no tip or super tip.
            string mlString = GetMLText(mySeparator.Name, rm, ci);
            if (mlString != null)
            {
                mySeparator.Title = mlString;
            }
        }

        /// <summary>
        /// Update the given SplitButton control.  Look for menus and buttons in the SplitButton.
        /// </summary>
        /// <param name="mySplitButton">The split button to update</param>
        private void UpdateSplitButtonControl(RibbonSplitButton mySplitButton, System.Resources.ResourceManager rm, System.Globalization.CultureInfo ci)
        {
            //  Check the Parameters.
            if (mySplitButton == null)
            {
                return;
            }

            // The label and tip are set on the split button itself before its drop-down children
            // are walked.
            string thisLabel = GetMLText(mySplitButton.Name, rm, ci);
            if (thisLabel != null)
            {
                mySplitButton.Label = thisLabel;
            }

            thisLabel = GetMLText(mySplitButton.Name + csTip, rm, ci);
            if (thisLabel != null)
            {
                mySplitButton.ScreenTip = thisLabel;
            }

            for (int j = 0; j < mySplitButton.Items.Count; j++)
            {
                switch (StringTools.Left(mySplitButton.Items[j].Name, 3))
                {
                    case "cmd":
                        UpdateButtonControl(mySplitButton.Items[j] as RibbonButton, rm, ci);
                        break;
                    case "mnu":
                        UpdateMenuControl(mySplitButton.Items[j] as RibbonMenu, rm, ci);
                        break;
                    case "mns":
                        UpdateMenuSeparatorControl(mySplitButton.Items[j] as RibbonSeparator, rm, ci);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Update the given Button control.
        /// </summary>
        /// <param name="myButton">The button to update</param>
        private void UpdateButtonControl(RibbonButton myButton, System.Resources.ResourceManager rm, System.Globalization.CultureInfo ci)
        {
            //  Check the Parameters.
            if (myButton == null)
            {
                return;
            }

            // Three independent lookups: cmdSave reads cmdSave for the label, cmdSave_Tip and
            // cmdSave_SuperTip; any subset may exist.
            string mlString = GetMLText(myButton.Name, rm, ci);
            if (mlString != null)
            {
                myButton.Label = mlString;
            }

            mlString = GetMLText(myButton.Name + csTip, rm, ci);
            if (mlString != null)
            {
                myButton.ScreenTip = mlString;
            }

            mlString = GetMLText(myButton.Name + csSuperTip, rm, ci);
            if (mlString != null)
            {
                myButton.SuperTip = mlString;
            }
        }

        /// <summary>
        /// Update the given Checkbox control.
        /// </summary>
        /// <param name="myCheckbox">The checkbox to update</param>
        private void UpdateCheckBoxControl(RibbonCheckBox myCheckbox, System.Resources.ResourceManager rm, System.Globalization.CultureInfo ci)
        {
            //  Check the Parameters.
            if (myCheckbox == null)
            {
                return;
            }

            // Check boxes get a label and screen tip but no super tip.
            string mlString = GetMLText(myCheckbox.Name, rm, ci);
            if (mlString != null)
            {
                myCheckbox.Label = mlString;
            }

            mlString = GetMLText(myCheckbox.Name + csTip, rm, ci);
            if (mlString != null)
            {
                myCheckbox.ScreenTip = mlString;
            }
        }

        /// <summary>
        /// Get the given text from the resource manager.
        /// </summary>
        public string GetMLText(string keyName, System.Resources.ResourceManager rm, System.Globalization.CultureInfo ci = null)
        {
            string returnVal = null;

            // rm is dereferenced without a null check, so it must be supplied. With no culture,
            // GetString uses the current UI culture; otherwise it uses the given culture and its
            // fallback chain.
            if (ci == null)
            {
                returnVal = rm.GetString(keyName);
            }
            else
            {
                returnVal = rm.GetString(keyName, ci);
            }

            // Replace <br> with \r\n in the ribbon full text help strings.
            if (!string.IsNullOrEmpty(returnVal))
            {
                // "Line one<br>Line two" becomes two lines joined by CR LF. String.Replace is
                // ordinal and case-sensitive here, so "<BR>" or "<br/>" is left as it is.
                returnVal = returnVal.Replace("<br>", "\r\n");
            }

            return returnVal;
        }

        #endregion Methods

    }
}
