/*
 * Builds Office ribbon buttons for a list of LPAction items and later refreshes them, each showing
 * a square image drawn from the action's background colour. CreateColorButtons makes one new
 * button per action and attaches the click handler. UpdateColorButtons finds existing buttons
 * through their numeric Tag and reapplies image and texts without touching handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using EvviMex;
using EvviMex.OfficeTools;

namespace LeavePlanner
{
    
    public class LPRibbonFactory
    {
        #region Construction
        public LPRibbonFactory()
        {
        }
        #endregion

        #region Buttons
        /// <summary>
        /// A new button is built only when myButton is null, and only then is eventHandler
        /// attached, so the update path may pass null.
        /// </summary>
        RibbonButton CreateOrUpdateColorButton(RibbonButton myButton, LPAction myAction, int size, RibbonControlEventHandler eventHandler)
        {
            if (myButton == null)
            {
                myButton = Globals.Factory.GetRibbonFactory().CreateRibbonButton();
                myButton.Click += eventHandler;
                myButton.Name= "cmdAction" + myAction.IconNr.ToString();
                myButton.ShowImage = true;
                myButton.Visible = false;
            }
            // A size such as 32 gives a large control. A size of 16 or less leaves ControlSize
            // unchanged.
            if (size>16)
            {
                myButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            }
            myButton.Tag = myAction.IconNr.ToString();
            myButton.Image = (Image)RibbonIcons.GetBitMapFromRGB(myAction.BGColor, size, size, 0);
            myButton.Label = myAction.Name;
            myButton.ScreenTip = myAction.Name;
            myButton.SuperTip = myAction.Description + "\r" + myAction.Initial;
            // Every space in the tooltip becomes a non-breaking space, character 160.
            myButton.SuperTip = myButton.SuperTip.Replace(" ", StringTools.Chr(160));
            // The button is hidden when name, description and initial are all empty.
            myButton.Visible = (myAction.Name.Length>0 || myAction.Description.Length>0 || myAction.Initial.Length>0);
            return myButton;
        }

        public void CreateColorButtons(RibbonGroup myGroup, List<LPAction> myActions, int size, RibbonControlEventHandler eventHandler)
        {
            for (int a = 0; a < myActions.Count; a++)
            {
                myGroup.Items.Add(CreateOrUpdateColorButton(null, myActions[a], size, eventHandler));
            }
        }
        public void UpdateColorButtons(RibbonGroup myGroup, List<LPAction> myActions, int size)
        {
            for (int a = 0; a < myGroup.Items.Count; a++)
            {
                RibbonButton rb = myGroup.Items[a] as RibbonButton;
                if (rb!=null)
                {
                    // A Tag that does not convert to an int yields -1 and is skipped.
                    int nr = DVConvert.ToInt(rb.Tag, -1);
                
                    // The Tag is read as a 1-based list position. For example, Tag "3" with five
                    // actions refreshes from myActions[2].
                    if (nr>0 && nr<=myActions.Count)
                    {
                        CreateOrUpdateColorButton(rb, myActions[nr-1], size, null);
                    }
                    if (nr>myActions.Count) rb.Visible = false;
                }

            }
        }
        #endregion
    }
}
