/*
 * Lets the user reorder and delete places in a private list. FillList rebuilds the ListBox from
 * _places after every change and passes on the index to select, and UpdateButtons enables the move
 * and delete buttons to fit that index. MoveSelected backs all four arrow buttons, each with its
 * own target index. cmdOk_Click is the one place that writes back to the helper.
 */
namespace EvviMex.OfficeTools.Office.Forms
{
    using EvviMex.OfficeTools.Office.Properties;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that reorders and deletes the places of a PlacesOpenSaveHelper. It works on a copy
    /// of the list; only OK puts the new order into helper.PlacesList.
    /// </summary>
    public class frmSortPlaces : Form
    {
        private readonly PlacesOpenSaveHelper _helper;
        private readonly List<NameIDItem> _places;
        private ListBox lstPlaces;
        private Button cmdTop;
        private Button cmdUp;
        private Button cmdDown;
        private Button cmdBottom;
        private Button cmdDelete;
        private Button cmdOk;
        private Button cmdCancel;

        public frmSortPlaces(PlacesOpenSaveHelper helper)
        {
            this._helper = helper;
            this._places = new List<NameIDItem>(helper.PlacesList);
            this.InitializeComponent();
            // -1 leaves an empty list with nothing selected, so UpdateButtons disables every move
            // and delete button.
            this.FillList(this._places.Count > 0 ? 0 : -1);
        }

        private void FillList(int selectedIndex)
        {
            this.lstPlaces.Items.Clear();
            this.lstPlaces.Items.AddRange(this._places.ToArray());
            // After Items.Clear the index is -1, so setting -1 again raises no
            // SelectedIndexChanged; the explicit UpdateButtons call covers that case.
            this.lstPlaces.SelectedIndex = selectedIndex;
            this.UpdateButtons();
        }

        /// <summary>
        /// Moves the selected place to newIndex, clamped to the list, and keeps it selected.
        /// </summary>
        private void MoveSelected(int newIndex)
        {
            int i = this.lstPlaces.SelectedIndex;
            if (i < 0)
            {
                return;
            }
            // With 5 places, Down on index 4 asks for 5 and stays at 4, and Up on index 0 asks for
            // -1 and stays at 0.
            newIndex = Math.Max(0, Math.Min(this._places.Count - 1, newIndex));
            NameIDItem item = this._places[i];
            this._places.RemoveAt(i);
            this._places.Insert(newIndex, item);
            this.FillList(newIndex);
        }

        private void UpdateButtons()
        {
            int i = this.lstPlaces.SelectedIndex;
            // Top and Up need an entry above; Down and Bottom need one below, e.g. with 3 places
            // only indices 0 and 1 can move down.
            this.cmdTop.Enabled = this.cmdUp.Enabled = i > 0;
            this.cmdDown.Enabled = this.cmdBottom.Enabled = i >= 0 && i < this._places.Count - 1;
            this.cmdDelete.Enabled = i >= 0;
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            int i = this.lstPlaces.SelectedIndex;
            if (i < 0)
            {
                return;
            }
            this._places.RemoveAt(i);
            // The entry that moved into the gap is selected, or the new last one.
            this.FillList(Math.Min(i, this._places.Count - 1));
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // The helper's list object is cleared and refilled in place, so anything holding that
            // same list sees the new order.
            this._helper.PlacesList.Clear();
            this._helper.PlacesList.AddRange(this._places);
            // cmdOk has no DialogResult of its own, so this assignment is what closes the dialog,
            // after the copy.
            this.DialogResult = DialogResult.OK;
        }

        private Button NewButton(string name, Bitmap image, int top, EventHandler click)
        {
            Button button = new Button { Name = name, Image = image, Location = new Point(318, top), Size = new Size(36, 36) };
            button.Click += click;
            this.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            this.lstPlaces = new ListBox { Name = "lstPlaces", Location = new Point(12, 12), Size = new Size(296, 220), IntegralHeight = false };
            this.lstPlaces.SelectedIndexChanged += (s, e) => this.UpdateButtons();
            this.Controls.Add(this.lstPlaces);
            this.cmdTop = this.NewButton("cmdTop", Resources.GotoTop_24x24, 12, (s, e) => this.MoveSelected(0));
            this.cmdUp = this.NewButton("cmdUp", Resources.Goto_Up_24x24, 52, (s, e) => this.MoveSelected(this.lstPlaces.SelectedIndex - 1));
            this.cmdDown = this.NewButton("cmdDown", Resources.Goto_Down_24x24, 92, (s, e) => this.MoveSelected(this.lstPlaces.SelectedIndex + 1));
            this.cmdBottom = this.NewButton("cmdBottom", Resources.Goto_Bottom_24x24, 132, (s, e) => this.MoveSelected(this._places.Count - 1));
            this.cmdDelete = this.NewButton("cmdDelete", Resources.Delete_24x24, 196, new EventHandler(this.cmdDelete_Click));
            this.cmdOk = new Button { Name = "cmdOk", Text = Resources.cmdOk, Location = new Point(110, 245), Size = new Size(115, 30) };
            this.cmdCancel = new Button { Name = "cmdCancel", Text = Resources.cmdCancel, DialogResult = DialogResult.Cancel, Location = new Point(239, 245), Size = new Size(115, 30) };
            this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdCancel);
            this.AcceptButton = this.cmdOk;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new Size(366, 287);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ablageorte organisieren";
        }
    }
}
