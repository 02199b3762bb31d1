/*
 * Shows the names defined in an Excel workbook in a task pane and lets the user jump to, edit,
 * rename, delete and create them. Each change goes through the Excel interop Names collection and
 * then calls UpdateListe, which rebuilds the ListBox from
 * ExcelWorksheetAdapter.GetAllGlobalRangeNames using the filter text and the only-this-sheet
 * checkbox. The list holds plain name strings, and GetListItem turns the selected string back into
 * an Excel.Name through _wb.Names, so list actions depend on _wb being set. Sheet changes arrive
 * through _wb_SheetActivate, which disables the pane for sheets that are not worksheets and
 * refreshes the list when it is filtered to the active sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EvviMex.OfficeTools.Excel.Forms;

namespace EvviMex.OfficeTools.Excel.CTP
{
	using Excel = Microsoft.Office.Interop.Excel;

	/// <summary>
	/// Zeigt die globalen Bereiche (Namen mit Werten) des Workbooks an
	/// </summary>
	public partial class ctpGlobalRangenames : UserControl
	{

		#region members

		/// <summary>
		/// Host application; used for the current selection, the Goto jump and the built-in Name
		/// Manager dialog.
		/// </summary>
		private Excel.Application _app;
		/// <summary>
		/// Workbook whose Names collection is listed and changed; every name lookup and delete goes
		/// through it.
		/// </summary>
		private Excel.Workbook _wb;
		/// <summary>
		/// Active worksheet as last reported by _wb_SheetActivate; null while a chart or other
		/// non-worksheet sheet is active.
		/// </summary>
		private Excel.Worksheet _ws;

		/// <summary>
		/// Adapters are cached and only rebuilt in UpdateListe when the object they wrap differs
		/// from _ws or _wb.
		/// </summary>
		private ExcelWorksheetAdapter _ews;
		private ExcelWorkbookAdapter _ewa;

		/// <summary>
		/// Enthält alle Namen der angezeigten Rangenames
		/// </summary>
		private List<string> _myRangenames;
		#endregion


		#region public methods

		/// <summary>
		/// Constructor
		/// </summary>
		public ctpGlobalRangenames(Excel.Application app)
		{

			// The application is stored before the designer setup so that later initialisation can
			// already use it.
			_app = app;
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// Runs after InitializeComponent because the controls it works with must exist first.
			Init();  // Events initialisieren

			// Resource texts replace the designer's default captions, so this has to follow
			// InitializeComponent.
			InitLanguage();
		}


		#region properties 

		/// <summary>
		/// Gibt das Workbook des Taskpanes zurück
		/// </summary>
		public Excel.Workbook WB
		{
			// Returns whatever workbook is currently held in _wb.
			get {
				return _wb; } 
		}

		#endregion


		/// <summary>
		/// Initialisierung der Formularanzeige
		/// </summary>
		private void InitLanguage()
		{
			// The caption of fraRangenames is not set here; chkOnlyFormThisSheet_CheckedChanged
			// switches it between two resource texts.
			fraFilter.Text = Properties.Resources.ctpRangenames_fraFilter;
			toolTip1.SetToolTip(txtFilter, Properties.Resources.ctpRangenames_toolTipFilter);
			chkOnlyFromThisSheet.Text	= Properties.Resources.ctpRangenames_chkOnlyFromThisSheet;
			chkUnhide.Text	= Properties.Resources.ctpRangenames_chkUnhide;
			cmdUpdate.Text = Properties.Resources.ctpRangenames_cmdUpdate;
			cmdNew.Text = Properties.Resources.ctpRangenames_cmdNew;
			cmdNewConstant.Text = Properties.Resources.ctpRangenames_cmdNewConstant;
			cmdManager.Text = Properties.Resources.ctpRangenames_cmdManager;
		}


		/// <summary>
		/// Aktualisiert die ListBox
		/// </summary>
		private void cmdUpdate_Click(object sender, System.EventArgs e)
		{
			UpdateListe();	// Listenliste anzeigen
		}


		/// <summary>
		/// Erlaubt die Filtereingabe mit Return-Taste
		/// </summary>
		private void txtFilter_KeyUp(object sender, KeyEventArgs e)
		{
			// Only Return triggers a refresh, so typing a filter does not rebuild the list on
			// every key.
			if( e.KeyCode == Keys.Return )
			{
				UpdateListe();  
			}
		}

		
		/// <summary>
		/// Springt bei Mausclick auf die ausgewählte Range
		/// </summary>
		private void lstRangenames_Click(object sender, System.EventArgs e)
		{
			// A plain click passes no argument, so SelectRange never switches sheets here; only
			// the context menu item does.
			SelectRange();
		}


		/// <summary>
		/// Bezug des Namens bearbeiten
		/// </summary>
		private void lstRangenames_DoubleClick(object sender, System.EventArgs e)
		{
			EditRangeReference();
		}


		/// <summary>
		/// Startet Änderung des Namensbezugs per Kontextmenu
		/// </summary>
		private void mnuEditRange_Click(object sender, System.EventArgs e)
		{
			EditRangeReference();
		}

		
		/// <summary>
		/// Löscht angezeigten Rangenamen
		/// </summary>
		private void mnuDeleteRange_Click(object sender, System.EventArgs e)
		{
			DeleteRange();
		}


		/// <summary>
		/// Benennt den Rangenamen um
		/// </summary>
		private void mnuRenameRange_Click(object sender, System.EventArgs e)
		{
			RenameRange();
		}

		
		/// <summary>
		/// Erstellt einen neuen Rangenamen
		/// </summary>
		private void cmdNew_Click(object sender, System.EventArgs e)
		{
			NewRange();
		}


		/// <summary>
		/// Neue Blattkonstante definieren
		/// </summary>
		private void cmdNewConstant_Click(object sender, System.EventArgs e)
		{
			// Both text arguments are empty, so the dialog opens for a new constant rather than an
			// existing one.
			var myForm = new frmWorkbookConstant(_ewa, "", "");
			// The list is refreshed only when the dialog reports OK; a cancelled dialog leaves it
			// unchanged.
			if( myForm.ShowDialog() == DialogResult.OK)
			{
				UpdateListe();
			}
		}


		/// <summary>
		/// Prüft die Tasten der Listbox
		/// </summary>
		private void lstRangenames_KeyUp(object sender, KeyEventArgs e)
		{
			// Return edits the first selected name; Delete goes through DeleteRange, which handles
			// one or several selected names.
			switch( e.KeyCode )
			{
				case Keys.Return:
					EditRangeReference();
					break;
				case Keys.Delete:
					DeleteRange();
					break;
			}
		}


		/// <summary>
		/// Startet den Namensmanager von Excel
		/// </summary>
		private void cmdManager_Click(object sender, System.EventArgs e)
		{
			// Opens Excel's own Name Manager; the pane's list is not refreshed afterwards, so the
			// Update button reloads it.
			_app.Dialogs[ Excel.XlBuiltInDialog.xlDialogNameManager ].Show();
		}

		#endregion



		#region private methods

		/// <summary>
		/// Reagiert auf den Wechsel des aktiven Worksheets
		/// </summary>
		private void _wb_SheetActivate(object Sh)
		{
			// The cast gives null for chart sheets and other non-worksheet sheets, which is the
			// test for disabling the pane.
			_ws = Sh as Excel.Worksheet;
			if( _ws == null)
			{
				// Chart aktiv
				this.EnableDisableListe(false);
			}
			else
			{
				// Re-enabling does not refill the list by itself; only the filtered case below
				// triggers UpdateListe.
				this.EnableDisableListe(true);

				// Namensbezug auf das aktuelle Arbeitsblatt angepasst -> Namen die nur auf
				// das aktive Arbeitsblatt verweisen müssen sich auch ändern.
				if( chkOnlyFromThisSheet.Checked )
					UpdateListe();
			}
		}


		/// <summary>
		/// Aktualisiert den Inhalt der Liste neu
		/// </summary>
		private void UpdateListe()
		{
			// Compares the adapter's workbook with _wb by reference and creates a new adapter only
			// when they differ or none exists yet.
			if( _ewa != null )
			{
				if( _ewa.WB != _wb)
					_ewa = new ExcelWorkbookAdapter( _wb);
			}
			else _ewa = new ExcelWorkbookAdapter( _wb);

			// The same reuse rule applies to the worksheet adapter, which depends on the currently
			// active sheet.
			if( _ews != null)
			{
				if( _ews.WS != _ws )
					_ews = new ExcelWorksheetAdapter( _ws);
			}
			else _ews = new ExcelWorksheetAdapter( _ws);

			
			// The list is cleared before refilling so that names deleted or renamed in Excel do
			// not remain.
			this.lstRangenames.Items.Clear();

			// Alle Rangenames besorgen auflisten wenn Anzahl größer 0
			_myRangenames = _ews.GetAllGlobalRangeNames( this.txtFilter.Text, this.chkOnlyFromThisSheet.Checked);
			
			// The ListBox has Sorted set, so the names appear alphabetically whatever order the
			// adapter returns.
			this.lstRangenames.Items.AddRange( _myRangenames.ToArray() );

		}


		/// <summary>
		/// Menüpunkt "Selektieren" angeklickt
		/// </summary>
		private void mnuSelect_Click(object sender, System.EventArgs e)
		{
			// Passing true lets the jump activate another visible sheet when the name points
			// outside the active one.
			SelectRange(true);
		}


		/// <summary>
		/// Selektiert ein Range in Excel
		/// </summary>
		private void SelectRange(bool changeSheetIfOutside = false)
		{
			// Gets the Excel name behind the first selected list entry; null means nothing is
			// selected or the name no longer exists.
			Excel.Name theRangename = this.GetListItem();
			if( theRangename == null) return;

			string myReference = theRangename.RefersTo.ToString();

			// Only references containing '!' (sheet!address) are jumped to; constants such as
			// ="abc" are ignored without a message.
			if( myReference.Contains('!'))
			{
				#region Bereichsbezug -> Range zum Aktivieren

				// A reference containing #REF points to deleted cells, so an error message is
				// shown instead of a jump.
				if( myReference.IndexOf("#REF", System.StringComparison.CurrentCultureIgnoreCase) >= 0 )
				{
					MessageBox.Show( string.Format(Properties.Resources.msgErrorInvalidRangeAddress, myReference),
						Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}


				if(changeSheetIfOutside)
				{
					// Neues aktives Arbeitsblatt
					Excel.Worksheet theActivateSheet = null;
					try
					{
						// RefersToRange throws for references Excel cannot resolve to a range; the
						// empty catch turns that into the null check below.
						theActivateSheet = theRangename.RefersToRange.Worksheet;
					}	catch {}

					if( theActivateSheet == null)
					{
						MessageBox.Show( string.Format(Properties.Resources.msgErrorInvalidRangeAddress, myReference),
							Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}

					// Sheets are compared by name, and a hidden or very hidden target sheet is not
					// activated.
					if(theActivateSheet.Name != _ws.Name )
					{
						// Wenn das Arbeitsblatt sichtbar ist, wechseln wir zum anderen Blatt
						if( (int)theActivateSheet.Visible == (int)Excel.XlSheetVisibility.xlSheetVisible )
							theRangename.RefersToRange.Worksheet.Activate();
					} 
				}


				// Zeilen und Spalten einblenden der Selektion
				if (this.chkUnhide.Enabled == true)
				{
					// The unhide step runs only when chkUnhide is both enabled and checked; it is
					// enabled only while the only-this-sheet filter is on.
					if ( this.chkUnhide.Checked == true)
					{
						// Einblendenschalter gesetzt
						string myTemp = myReference;
						// The leading '=' of RefersTo is cut off before the sheet name is
						// extracted, e.g. "=Sheet1!$B$2:$D$4" becomes "Sheet1!$B$2:$D$4".
						if (StringTools.Left(myTemp, 1) == "=")
							myTemp = StringTools.CutLR(myTemp, 1, 0);
						if ( _ws.Name == ExcelBase.GetOnlyTableNameFromAddress(myTemp, true))
						{
							// Selektierter Name gehöhrt zum aktiven Arbeitsbatt
							RangeCoordinates myAdress = new RangeCoordinates( _ws.Range[myReference]);
							// Rows are unhidden only if the top row of the range is hidden; then
							// every row from top to bottom is shown, e.g. rows 2 to 4 for B2:D4.
							// Columns follow the same rule using the left column.
							if (DVConvert.ToBoolean(_ws.Range[myAdress.TopRow + ":" + myAdress.TopRow].EntireRow.Hidden)) _ws.Range[myAdress.TopRow + ":" + myAdress.BottomRow].EntireRow.Hidden = false;
							if (DVConvert.ToBoolean(_ws.Range[myAdress.LeftColLetter + ":" + myAdress.LeftColLetter].EntireColumn.Hidden)) _ws.Range[myAdress.LeftColLetter + ":" + myAdress.RightColLetter].EntireColumn.Hidden = false;
						}
					}
				}


				// Die Range anspringen
				try
				{
					// Goto both activates and selects the range; failures such as a jump to a
					// hidden sheet are ignored silently.
					_app.Goto( theRangename.RefersToRange, Type.Missing);
				}
				catch{}

				#endregion
			}
		}


		/// <summary>
		/// Bearbeiten des Rangenamens
		/// </summary>
		private void EditRangeReference()
		{
			Excel.Name theRangename = this.GetListItem();
			if( theRangename == null) 
				return;

			string myReference = theRangename.RefersTo.ToString();
			string myName = theRangename.Name;

			// As in SelectRange, '!' separates range references from value constants, which are
			// edited through the workbook adapter instead.
			if( myReference.Contains('!'))
			{
				#region Name mit Range-Reference

				// Sheet-Name entfernen
				myReference =  ExcelBase.GetOnlyAddress(myReference);

				// Adresse ohne DollarZeichen anzeigen
				myReference = myReference.Replace("$", "");

				// Eingabefenster anzeigen
				myReference = Microsoft.VisualBasic.Interaction.InputBox( string.Format(Properties.Resources.msgInputChangeNamedRange, myName), 
					Properties.Resources.titInputChangeNamedRange , myReference);
				// InputBox returns an empty string both for Cancel and for an empty entry, so
				// either one aborts without a change.
				if(myReference == string.Empty) return; 
				
				// Kommt das Sheet vor
				try
				{
					// When the user enters only an address, the sheet name from the old reference
					// is put back in front, e.g. "=C5" becomes "C5" and then sheet name + "!C5".
					if( !myReference.Contains('!'))
					{
						// Gegebenenfalls das !-Zeichen wieder einfügen
						myReference = myReference.Replace("=", "");


						myReference = ExcelBase.GetTableNameFromAddress(theRangename.RefersTo.ToString()) + "!" + myReference;
					}
					// The new reference is resolved through the active sheet's Range; an invalid
					// address throws and ends in the error message below.
					theRangename.RefersTo = _ws.Range[myReference];
				}
					
				catch
				{
					MessageBox.Show( Properties.Resources.msgErrorUpdateRangename, Properties.Resources.Error, 
						MessageBoxButtons.OK, MessageBoxIcon.Hand );
					return;
				}
				#endregion
			}
			else
			{
				// Name ist Wert-Konstante
				#region Wert-Konstante

				// Entferne "
				myReference = StringTools.QuotedStringToString(myReference.Substring(1));

				// Eingabefenster anzeigen
				myReference = Microsoft.VisualBasic.Interaction.InputBox( string.Format(Properties.Resources.msgInputChangeConst, myName), 
					Properties.Resources.titInputChangeConst , myReference);
				if(myReference == string.Empty) return; 

				// Name ändern
				try
				{
					// The third argument is passed as true; a failure shows the constant error
					// message and skips the list refresh.
					_ewa.SetWorkbookVariable(myName, myReference, true);
				}
				catch
				{
					MessageBox.Show( Properties.Resources.msgErrorUpdateConst, Properties.Resources.Error, 
						MessageBoxButtons.OK, MessageBoxIcon.Hand );
					return;
				}
				#endregion
			}
			
			// Liste aktualisieren
			this.UpdateListe();
				
		}


		/// <summary>
		/// Löscht eine Name aus der Workbookliste
		/// </summary>
		private void DeleteRange()
		{
			// A single selection is deleted here after asking; any larger selection is handed to
			// DeleteMultiRange.
			if (this.lstRangenames.SelectedItems.Count == 1 )
			{
				// Nur ein Bereich ausgewählt
				Excel.Name theRangename = this.GetListItem();
				if( theRangename == null) return;

				// Only Yes deletes; No and Cancel both leave the name in place.
				if(MessageBox.Show( string.Format(Properties.Resources.msgDeleteRangename, ExcelBase.GetOnlyAddress(theRangename.Name)), 
					Properties.Resources.titDeleteRangename, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes )
				{
					try
					{
						// Delete errors are swallowed, and then the list is not refreshed either.
						theRangename.Delete();
						UpdateListe();
					}	catch {}
				}
			}
			else if (this.lstRangenames.SelectedItems.Count > 1 )
			{
				DeleteMultiRange();
			}
		}


		/// <summary>
		/// Löscht die Namen aus der Workbookliste im Multibereich
		/// </summary>
		private void DeleteMultiRange()
		{
			// Temp-Liste anlegen
			List<string> myTempList = new List<string>(30);

			// Kopiere die markierten Rangenames in die Temp-Liste
			for( int i = 0; i < this.lstRangenames.SelectedItems.Count; i++)
			{
				// The selected strings are copied first so that the loop below does not depend on
				// the live SelectedItems collection.
				myTempList.Add( this.lstRangenames.SelectedItems[i].ToString() );
			}
			
			// Abbruch, wenn nichts in der Templiste ist
			if (myTempList.Count == 0) return;

			// Sind Namen im Workbook definiert ?
			if (_wb.Names.Count == 0) return;

			// Rückfrage
			if( MessageBox.Show( string.Format(Properties.Resources.msgDeleteRangenames, myTempList.Count), 
				Properties.Resources.titDeleteRangename, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) != DialogResult.Yes )
				return;

			// Bereiche löschen
			for(int i =0; i < myTempList.Count; i++)
			{
				// Bereich löschen
				try
				{
					// Each name is looked up and deleted on its own, so one failure is skipped and
					// the rest are still deleted.
					_wb.Names.Item(myTempList[i]).Delete();
				}
				catch{}
			}

			// Listebox erneut aktualisieren
			UpdateListe();
		}

		
		/// <summary>
		/// Ändert den Namen des ausgewählten Rangenames
		/// </summary>
		private void RenameRange()
		{
			// Renaming works on the first selected entry only; the context menu disables this item
			// for multiple selections.
			Excel.Name theRangename = this.GetListItem();
			if( theRangename == null) return;

			// Aktuellen Name besorgen
			string myOldName = theRangename.Name;

			// Nachfragen wie der neue Name lauten soll
			string myNewName = Microsoft.VisualBasic.Interaction.InputBox(
				string.Format( Properties.Resources.msgRenameRangename, myOldName),
				Properties.Resources.titRenameRangename, myOldName);

			// Leere Eingabe
			if( myNewName == string.Empty) return;

			// Name wurde nicht geändert
			if( myOldName.ToLower() == myNewName.ToLower()) return;

			// Gibt es den neuen Namen schon als LocalSheet-Definition
			if( ExcelBase.LocalNameExists(_ews.WS, myNewName))
			{
				// A local name with the new text on the adapter's worksheet blocks the rename.
				MessageBox.Show( Properties.Resources.msgErrorNameExistAsLocalName, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			// Gibt es den neuen Namen schon als ggbl. Name
			if( ExcelBase.GlobalNameExists(_ewa.WB, myNewName))
			{
				// An existing workbook-level name with the new text also blocks the rename, so no
				// duplicate is created.
				MessageBox.Show( Properties.Resources.msgErrorNameExistAsGlobalName, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}


			// Neuen Namen in angezeigten Namen setzen
			try
			{
				// Setting Name renames the existing Excel name in place, keeping its reference.
				theRangename.Name = myNewName;

				// Liste aktualeisieren
				this.UpdateListe();
			}
			catch
			{
				MessageBox.Show( Properties.Resources.msgErrorRenameRange, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		
		/// <summary>
		/// Erzeugt einen neuen (globalen) Rangenamen
		/// </summary>
		private void NewRange()
		{
			// Aktuelle Selektion besorgen
			if( !(_app.Selection is Excel.Range) ) return;

			// Selektierte Range besorgen
			Excel.Range mySelection = _app.Selection as Excel.Range;

			// Ist die Selektion nur eine Zelle ?
			if( ExcelBase.IsOnlyOneCell(mySelection))
			{
				// Adresse auf A1 setzen
				mySelection = mySelection.get_Range("A1");
			}

			// Adresse der Zelle im A1-Format ohne $-Zeichen anzeigen
			string myAddress = mySelection.get_Address( false, false, Excel.XlReferenceStyle.xlA1, 
				Type.Missing, Type.Missing);
			// get_Address(false, false, A1) already gives an address without '$', e.g. "B2:C4";
			// GetOnlyAddress prepares it for the prompt text.
			myAddress = ExcelBase.GetOnlyAddress(myAddress);

			// Fragen wie der Name heißen soll
			string myName = Microsoft.VisualBasic.Interaction.InputBox( string.Format(Properties.Resources.msgNameForNewRange, myAddress),
				Properties.Resources.titNameForNewGlobalRange, string.Empty);

			// Abbruch bei leerer Eingabe
			if( myName == string.Empty) return;

			// Prüfe, ob Name exisitert
			if( _ews.GetRangeByName(myName, false, true, false) != null)
			{
				MessageBox.Show(string.Format(Properties.Resources.msgErrorRangenameExists, myName), Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}


			// Namen zur Workbookliste hinzufügen
			try
			{
				// The name is added to the workbook's Names collection, referring to the selected
				// range object.
				_wb.Names.Add(	myName,mySelection, Type.Missing, Type.Missing, Type.Missing,
					Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
			}
			catch
			{
				MessageBox.Show( Properties.Resources.msgErrorCreateNewRangename, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}


			// Liste aktualeisieren
			this.UpdateListe();
		}


		/// <summary>
		/// Aktiviert bzw. Deaktiviert die gesamte Liste
		/// </summary>
		private void EnableDisableListe(bool enable)
		{
			// Liste löschen
			if( !enable )	this.lstRangenames.Items.Clear();

			// Aktivieren / Deaktivieren
			this.fraRangenames.Enabled = enable;
			// Buttons sit outside fraRangenames, so they are switched separately from the group
			// box.
			cmdUpdate.Enabled = enable;
			cmdNew.Enabled = enable;
			cmdNewConstant.Enabled = enable;
			cmdManager.Enabled = enable;
		}


		/// <summary>
		/// Gibt den angewählten Namen in der Liste zurück
		/// </summary>
		private Excel.Name GetListItem()
		{
			// Selektiertes Item besorgen
			int mySelItem = this.lstRangenames.SelectedIndex;
			// With MultiExtended selection, SelectedIndex is the first selected item; -1 means
			// nothing is selected.
			if( mySelItem < 0) return null;

			if (_wb.Names.Count == 0) return null;

			Excel.Name myRangename = null;

			try
			{
				// Looks the name up by its displayed text in the workbook's Names collection.
				myRangename = _wb.Names.Item(this.lstRangenames.Items[mySelItem].ToString());
			}
			catch
			{
				// Der Name wurde wohl gelöscht
				this.lstRangenames.Items.RemoveAt(mySelItem);
				// A name that no longer exists is removed from the list, so a stale entry
				// disappears on the next click.
				return null;
			}

			return myRangename;
		}


		/// <summary>
		/// Benachrichtigt, dass sich die Checkbox geändert hat 
		/// </summary>
		private void chkOnlyFormThisSheet_CheckedChanged(object sender, System.EventArgs e)
		{
			if( this.chkOnlyFromThisSheet.Checked )
				this.fraRangenames.Text = Properties.Resources.titTakspaneGlobalRangesA;
			else
				this.fraRangenames.Text = Properties.Resources.titTakspaneGlobalRangesB;

			// Unhiding in SelectRange depends on the active sheet, so it is offered only while the
			// list is limited to that sheet.
			this.chkUnhide.Enabled = this.chkOnlyFromThisSheet.Checked;
			
			// Liste aktualisieren
			UpdateListe();
		}


		/// <summary>
		/// Vor dem Anzeigen des Kontextmenü Items aktivieren/deaktivieren
		/// </summary>
		private void contextMenu1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// No selection disables every item, one selection enables all, and several leave only
			// Delete, which then goes to DeleteMultiRange.
			switch( this.lstRangenames.SelectedItems.Count)
			{
				case 0:
					mnuSelect.Enabled = false;
					mnuDeleteRange.Enabled = false;
					mnuEditRange.Enabled = false;
					mnuRenameRange.Enabled = false;
					break;
				case 1:
					mnuSelect.Enabled = true;
					mnuDeleteRange.Enabled = true;
					mnuEditRange.Enabled = true;
					mnuRenameRange.Enabled = true;
					break;
				default:
					mnuSelect.Enabled = false;
					mnuDeleteRange.Enabled = true;
					mnuEditRange.Enabled = false;
					mnuRenameRange.Enabled = false;
					break;
			}
		}
		#endregion


		#region Vorlagencode des Designers

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox fraRangenames;
		private System.Windows.Forms.ListBox lstRangenames;
		private System.Windows.Forms.GroupBox fraFilter;
		private System.Windows.Forms.TextBox txtFilter;
		private System.Windows.Forms.Button cmdUpdate;
		private System.Windows.Forms.CheckBox chkUnhide;
		private System.Windows.Forms.Button cmdManager;
		private System.Windows.Forms.ContextMenuStrip contextMenu1;
		private System.Windows.Forms.ToolStripMenuItem mnuEditRange;
		private System.Windows.Forms.ToolStripMenuItem mnuRenameRange;
		private System.Windows.Forms.ToolStripMenuItem mnuDeleteRange;
		private System.Windows.Forms.Button cmdNew;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox chkOnlyFromThisSheet;
		private System.Windows.Forms.Button cmdNewConstant;
		private System.Windows.Forms.ToolStripMenuItem mnuSelect;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed here; the Excel objects held in fields are not
			// released.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.fraRangenames = new System.Windows.Forms.GroupBox();
			this.chkUnhide = new System.Windows.Forms.CheckBox();
			this.lstRangenames = new System.Windows.Forms.ListBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuSelect = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditRange = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRenameRange = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDeleteRange = new System.Windows.Forms.ToolStripMenuItem();
			this.fraFilter = new System.Windows.Forms.GroupBox();
			this.chkOnlyFromThisSheet = new System.Windows.Forms.CheckBox();
			this.txtFilter = new System.Windows.Forms.TextBox();
			this.cmdUpdate = new System.Windows.Forms.Button();
			this.cmdManager = new System.Windows.Forms.Button();
			this.cmdNew = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cmdNewConstant = new System.Windows.Forms.Button();
			this.fraRangenames.SuspendLayout();
			this.contextMenu1.SuspendLayout();
			this.fraFilter.SuspendLayout();
			this.SuspendLayout();
			// 
			// fraRangenames
			// 
			this.fraRangenames.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.fraRangenames.Controls.Add(this.chkUnhide);
			this.fraRangenames.Controls.Add(this.lstRangenames);
			this.fraRangenames.Controls.Add(this.fraFilter);
			this.fraRangenames.Location = new System.Drawing.Point(3, 3);
			this.fraRangenames.Name = "fraRangenames";
			this.fraRangenames.Size = new System.Drawing.Size(299, 284);
			this.fraRangenames.TabIndex = 0;
			this.fraRangenames.TabStop = false;
			this.fraRangenames.Text = "Globale Bereiche (ganze Mappe)";
			// 
			// chkUnhide
			// 
			this.chkUnhide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkUnhide.AutoSize = true;
			this.chkUnhide.Enabled = false;
			this.chkUnhide.Location = new System.Drawing.Point(9, 257);
			this.chkUnhide.Name = "chkUnhide";
			this.chkUnhide.Size = new System.Drawing.Size(202, 17);
			this.chkUnhide.TabIndex = 3;
			this.chkUnhide.Text = "Zeilen/Spalten bei Bedarf einblenden";
			this.chkUnhide.UseVisualStyleBackColor = true;
			// 
			// lstRangenames
			// 
			this.lstRangenames.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.lstRangenames.ContextMenuStrip = this.contextMenu1;
			this.lstRangenames.FormattingEnabled = true;
			this.lstRangenames.Location = new System.Drawing.Point(9, 95);
			this.lstRangenames.Name = "lstRangenames";
			this.lstRangenames.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lstRangenames.Size = new System.Drawing.Size(281, 147);
			this.lstRangenames.Sorted = true;
			this.lstRangenames.TabIndex = 0;
			this.lstRangenames.Click += new System.EventHandler(this.lstRangenames_Click);
			this.lstRangenames.DoubleClick += new System.EventHandler(this.lstRangenames_DoubleClick);
			this.lstRangenames.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstRangenames_KeyUp);
			// 
			// contextMenu1
			// 
			this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSelect,
            this.mnuEditRange,
            this.mnuRenameRange,
            this.mnuDeleteRange});
			this.contextMenu1.Name = "contextMenu1";
			this.contextMenu1.ShowImageMargin = false;
			this.contextMenu1.Size = new System.Drawing.Size(122, 92);
			this.contextMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu1_Opening);
			// 
			// mnuSelect
			// 
			this.mnuSelect.Name = "mnuSelect";
			this.mnuSelect.Size = new System.Drawing.Size(121, 22);
			this.mnuSelect.Text = "Selektieren";
			this.mnuSelect.Click += new System.EventHandler(this.mnuSelect_Click);
			// 
			// mnuEditRange
			// 
			this.mnuEditRange.Name = "mnuEditRange";
			this.mnuEditRange.Size = new System.Drawing.Size(121, 22);
			this.mnuEditRange.Text = "Bezug ändern";
			this.mnuEditRange.Click += new System.EventHandler(this.mnuEditRange_Click);
			// 
			// mnuRenameRange
			// 
			this.mnuRenameRange.Name = "mnuRenameRange";
			this.mnuRenameRange.Size = new System.Drawing.Size(121, 22);
			this.mnuRenameRange.Text = "Umbenennen";
			this.mnuRenameRange.Click += new System.EventHandler(this.mnuRenameRange_Click);
			// 
			// mnuDeleteRange
			// 
			this.mnuDeleteRange.Name = "mnuDeleteRange";
			this.mnuDeleteRange.Size = new System.Drawing.Size(121, 22);
			this.mnuDeleteRange.Text = "Löschen";
			this.mnuDeleteRange.Click += new System.EventHandler(this.mnuDeleteRange_Click);
			// 
			// fraFilter
			// 
			this.fraFilter.Controls.Add(this.chkOnlyFromThisSheet);
			this.fraFilter.Controls.Add(this.txtFilter);
			this.fraFilter.Dock = System.Windows.Forms.DockStyle.Top;
			this.fraFilter.Location = new System.Drawing.Point(3, 16);
			this.fraFilter.Name = "fraFilter";
			this.fraFilter.Size = new System.Drawing.Size(293, 74);
			this.fraFilter.TabIndex = 2;
			this.fraFilter.TabStop = false;
			this.fraFilter.Text = "Filter";
			// 
			// chkOnlyFromThisSheet
			// 
			this.chkOnlyFromThisSheet.AutoSize = true;
			this.chkOnlyFromThisSheet.Location = new System.Drawing.Point(7, 46);
			this.chkOnlyFromThisSheet.Name = "chkOnlyFromThisSheet";
			this.chkOnlyFromThisSheet.Size = new System.Drawing.Size(128, 17);
			this.chkOnlyFromThisSheet.TabIndex = 1;
			this.chkOnlyFromThisSheet.Text = "Nur vom aktiven Blatt";
			this.chkOnlyFromThisSheet.UseVisualStyleBackColor = true;
			this.chkOnlyFromThisSheet.CheckedChanged += new System.EventHandler(this.chkOnlyFormThisSheet_CheckedChanged);
			// 
			// txtFilter
			// 
			this.txtFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFilter.Location = new System.Drawing.Point(6, 19);
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size(281, 20);
			this.txtFilter.TabIndex = 0;
			this.toolTip1.SetToolTip(this.txtFilter, "z.B. A*  oder  *_ma   oder   Anh*1");
			this.txtFilter.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtFilter_KeyUp);
			// 
			// cmdUpdate
			// 
			this.cmdUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdUpdate.Location = new System.Drawing.Point(6, 293);
			this.cmdUpdate.Name = "cmdUpdate";
			this.cmdUpdate.Size = new System.Drawing.Size(183, 23);
			this.cmdUpdate.TabIndex = 1;
			this.cmdUpdate.Text = "Liste aktualisieren";
			this.cmdUpdate.UseVisualStyleBackColor = true;
			this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
			// 
			// cmdManager
			// 
			this.cmdManager.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdManager.Location = new System.Drawing.Point(118, 322);
			this.cmdManager.Name = "cmdManager";
			this.cmdManager.Size = new System.Drawing.Size(71, 52);
			this.cmdManager.TabIndex = 2;
			this.cmdManager.Text = "Manager";
			this.toolTip1.SetToolTip(this.cmdManager, "Startet den Namensmanager von Excel");
			this.cmdManager.UseVisualStyleBackColor = true;
			this.cmdManager.Click += new System.EventHandler(this.cmdManager_Click);
			// 
			// cmdNew
			// 
			this.cmdNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdNew.Location = new System.Drawing.Point(6, 322);
			this.cmdNew.Name = "cmdNew";
			this.cmdNew.Size = new System.Drawing.Size(106, 23);
			this.cmdNew.TabIndex = 3;
			this.cmdNew.Text = "Neuer Bereich";
			this.toolTip1.SetToolTip(this.cmdNew, "Erstellt einen neuen globalen Rangenamen");
			this.cmdNew.UseVisualStyleBackColor = true;
			this.cmdNew.Click += new System.EventHandler(this.cmdNew_Click);
			// 
			// cmdNewConstant
			// 
			this.cmdNewConstant.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cmdNewConstant.Location = new System.Drawing.Point(6, 351);
			this.cmdNewConstant.Name = "cmdNewConstant";
			this.cmdNewConstant.Size = new System.Drawing.Size(106, 23);
			this.cmdNewConstant.TabIndex = 4;
			this.cmdNewConstant.Text = "Neue Konstante";
			this.toolTip1.SetToolTip(this.cmdNewConstant, "Erstellt eine neue globale Konstante");
			this.cmdNewConstant.UseVisualStyleBackColor = true;
			this.cmdNewConstant.Click += new System.EventHandler(this.cmdNewConstant_Click);
			// 
			// ctpGlobalRangenames
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cmdNewConstant);
			this.Controls.Add(this.fraRangenames);
			this.Controls.Add(this.cmdNew);
			this.Controls.Add(this.cmdManager);
			this.Controls.Add(this.cmdUpdate);
			this.Name = "ctpGlobalRangenames";
			this.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
			this.Size = new System.Drawing.Size(306, 380);
			this.fraRangenames.ResumeLayout(false);
			this.fraRangenames.PerformLayout();
			this.contextMenu1.ResumeLayout(false);
			this.fraFilter.ResumeLayout(false);
			this.fraFilter.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
