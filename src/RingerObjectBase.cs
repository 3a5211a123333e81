/*
 * Provides one editable row of a peal's ringer list: a bell label, a combo box for the ringer and
 * a conductor tick box. Loading calls such as SetRinger and SetNameAndConductor select a ringer by
 * list index. The event handlers report the user's picks, typed names and conductor changes to the
 * parent RingerList, but only in the two editing states stored by SetState. BeginUpdate and
 * EndUpdate are called as a pair around a change of the list: the first unbinds the box and keeps
 * the current ringer or text, and the second rebinds the box and restores them. The box background
 * is pink whenever no list ringer is selected.
 */
using System;


using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Duco;



namespace DucoUI
{
	public partial class RingerObjectBase : UserControl
	{
		protected RingerList parent;
		/// <summary>
		/// These hold the selection between BeginUpdate and EndUpdate. At most one of them is
		/// non-null, and EndUpdate clears both.
		/// </summary>
		protected RingerItem oldItem;
		protected string oldString;
		protected uint bellNumber;
		/// <summary>
		/// A strapper row keeps the label text it was given elsewhere, and it reports its changes
		/// as the strapper of bellNumber.
		/// </summary>
		protected bool isStrapper;
		protected DucoWindowState state;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components;
		protected System.Windows.Forms.ComboBox ringerEditor;
		protected System.Windows.Forms.Label ringerLbl;
		protected System.Windows.Forms.CheckBox conductor;
		public RingerObjectBase(RingerList theparent, uint theBellNumber, [MarshalAs(UnmanagedType.U1)] bool isAStrapper)
		{
			parent = theparent;
			oldItem = null;
			oldString = null;
			bellNumber = theBellNumber;
			isStrapper = isAStrapper;

			//
			// Required for Windows Form Designer support
			//
			bool constructed = false;
			// A failure during setup disposes the partly built control before the exception
			// propagates.
			try {
				InitializeComponent();
				constructed = true;
			}
			finally {
				if (!constructed) {
					base.Dispose(true);
				}
			}
		}

		#region Component Designer generated code

		private void CleanUp() {
			if (components != null) {
				components.Dispose();
			}
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ringerEditor = new System.Windows.Forms.ComboBox();
			this.conductor = new System.Windows.Forms.CheckBox();
			this.ringerLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// ringerLbl
			// 
			this.ringerLbl.AutoSize = false;
			this.ringerLbl.Location = new System.Drawing.Point(0, 4);
			this.ringerLbl.Name = "ringerLbl";
			this.ringerLbl.Size = new System.Drawing.Size(48, 13);
			this.ringerLbl.TabIndex = 0;
			this.ringerLbl.Text = "label1";
			this.ringerLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ringerEditor
			// 
			this.ringerEditor.FormattingEnabled = true;
			this.ringerEditor.Location = new System.Drawing.Point(50, 1);
			this.ringerEditor.Name = "ringerEditor";
			this.ringerEditor.Size = new System.Drawing.Size(215, 21);
			this.ringerEditor.TabIndex = 0;
			this.ringerEditor.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.ringerEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.ringerEditor.TextChanged += new System.EventHandler(this.ringerEditor_TextChanged);
			this.ringerEditor.Validated += new System.EventHandler(this.ringerEditor_Validated);
			this.ringerEditor.SelectedIndexChanged += new System.EventHandler(this.ringerEditor_SelectedIndexChanged);
			this.ringerEditor.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ringerEditor_MouseWheel);
			// 
			// conductor
			// 
			this.conductor.AutoSize = true;
			this.conductor.Location = new System.Drawing.Point(275, 4);
			this.conductor.Name = "conductor";
			this.conductor.Size = new System.Drawing.Size(14, 17);
			this.conductor.TabIndex = 0;
			this.conductor.Text = "";
			this.conductor.UseVisualStyleBackColor = true;
			this.conductor.CheckedChanged += new System.EventHandler(this.conductor_CheckedChanged);
			// 
			// RingerObjectBase
			// 
			this.Name = "RingerObjectBase";
			this.Size = new System.Drawing.Size(315, 25);
			this.AutoSize = true;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.ringerLbl,
					this.ringerEditor,
					this.conductor});
			this.ResumeLayout(false);

		}
		#endregion


		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{
			if( disposing )
			{
				try
				{
					CleanUp();
				}
				finally
				{
					base.Dispose(true);
				}
			} else base.Dispose(false);
		}

		// functions
		public virtual void SetState(DucoWindowState state) {
			this.state = state;

			// Only these two states enable the row, and the event handlers check the same two
			// states before reporting to the parent.
			switch (state) {
				case DucoWindowState.EDIT_RINGER:
				case DucoWindowState.UPDATE_TOWER_PROG:
					ringerLbl.Enabled = true;
					ringerEditor.Enabled = true;
					conductor.Enabled = true;
					break;
				default:
					ringerLbl.Enabled = false;
					ringerEditor.Enabled = false;
					conductor.Enabled = false;
					break;
			}
			GC.KeepAlive(this);
		}

		public void SetStrapper() {
			ringerLbl.Text = "Strapper";
			GC.KeepAlive(this);
		}

		public virtual void SetNameAndConductor(string ringerName, [MarshalAs(UnmanagedType.U1)] bool conductor, [MarshalAs(UnmanagedType.U1)] bool strapper, int index) {
			// Index -1 means the name is not in the list. The text is then shown as typed and
			// marked pink, since it is unmatched.
			if (index==-1) {
				SetIndex(strapper, -1);
				ringerEditor.Text = ringerName;
				ringerEditor.BackColor = Color.LightPink;
			} else {
				ringerEditor.Text = "";
				SetIndex(strapper, index);
			}
			this.conductor.Checked = conductor;
			GC.KeepAlive(this);
		}

		public virtual void CheckConductor([MarshalAs(UnmanagedType.U1)] bool isConductor, [MarshalAs(UnmanagedType.U1)] bool silentAndNonConducted, [MarshalAs(UnmanagedType.U1)] bool strapperIsConductor) {
			conductor.Checked = isConductor;
			conductor.Visible = !silentAndNonConducted;
			GC.KeepAlive(this);
		}

		public ComboBox Editor() {
			return ringerEditor;
		}

		public uint BellNumber() {
			return bellNumber;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsStrapper() {
			return isStrapper;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsConductor() {
			var result = conductor.Checked;
			GC.KeepAlive(this);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RingerSet() {
			if (ringerEditor.DataSource == null) {
				GC.KeepAlive(this);
				return false;
			}
			// Highlighted text counts as set. Otherwise the typed text must match a list entry
			// exactly.
			if (ringerEditor.SelectedText.Length > 0) {
				GC.KeepAlive(this);
				return true;
			}
			return KnownRinger();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool SetIndex([MarshalAs(UnmanagedType.U1)] bool forStrapper, int index) {
			if (ringerEditor.DataSource == null) {
				DucoUILog.PrintError("Cannot set index - no data source");
				GC.KeepAlive(this);
				return false;
			}
			// Assigning the same index would change nothing, so the colour is only rechecked on a
			// real change.
			if (ringerEditor.SelectedIndex!=index) {
				try {
					// An index outside the list throws here, and the error is logged and false
					// returned instead. In an editing state, a successful change also raises
					// SelectedIndexChanged, which reports the ringer to the parent.
					ringerEditor.SelectedIndex = index;
				} catch (Exception ex) {
					var msg = ex.Message;
					DucoUILog.PrintError("Cannot set index - exception: " + msg);
					GC.KeepAlive(this);
					return false;
				}
				CheckControlColour();
			}
			return true;
		}

		/// <summary>
		/// Shows the ringer at this index of the list (-1: none) on this row, and whether they
		/// conducted. A handbell row is labelled with the pair of bells its ringer rang.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool SetRinger(Peal* newPeal, int index, [MarshalAs(UnmanagedType.U1)] bool ringerIsConductor, int strapperIndex, [MarshalAs(UnmanagedType.U1)] bool strapperIsConductor, uint noOfBellsInPeal) {
			// Mono draws no text in a label shorter than a line, so the label takes the row's height.
			ringerLbl.Height = ringerEditor.Height;
			if (!isStrapper) {
				// A handbell row shows its pair of bells: for example, bell 3 of an 8-bell peal
				// shows 5-6. Once the pair would pass the peal size, as for bell 5 of 8 (10 > 8),
				// the plain number is shown.
				ringerLbl.Text = newPeal->Data.handbell && bellNumber * 2 <= noOfBellsInPeal ? (bellNumber * 2 - 1) + "-" + (bellNumber * 2) : bellNumber.ToString();
			}
			// Clearing the text first means a -1 index leaves the box empty rather than keeping an
			// earlier typed name.
			ringerEditor.Text = "";
			bool found = SetIndex(false, index);
			CheckControlColour();
			conductor.Checked = ringerIsConductor;
			GC.KeepAlive(this);
			// SetIndex also reports success for -1, so this extra check makes an empty row count
			// as not found.
			return found && index != -1;
		}

		/// <summary>
		/// The pair of BeginUpdate: binds the box to the cache's list again and restores the
		/// ringer or the typed text kept by BeginUpdate.
		/// </summary>
		public unsafe void EndUpdate(RingerDisplayCache cache) {
			// Rebinding comes before restoring because the kept ringer's position in the new list
			// is looked up by id, and the ringer is added if missing.
			cache.PopulateControl(ringerEditor, false);
			if (oldItem != null) {
				ObjectId id = new ObjectId((uint)oldItem.Id());
				SetIndex(false, cache.FindIndexOrAdd(&id));
			} else if (oldString != null) {
				ringerEditor.Text = oldString;
			}
			oldItem = null;
			oldString = null;
			ringerEditor.EndUpdate();
			CheckControlColour();
			GC.KeepAlive(this);
		}

		/// <summary>True when the typed text is the name of a ringer in the list.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		protected bool KnownRinger() {
			// Leading and trailing spaces are ignored, and FindStringExact returns -1 when nothing
			// matches.
			return ringerEditor.FindStringExact(ringerEditor.Text.Trim()) >= 0;
		}

		public string RingerText() {
			var result = ringerEditor.Text;
			GC.KeepAlive(this);
			return result;
		}

		public void BeginUpdate([MarshalAs(UnmanagedType.U1)] bool saveOldValues) {
			ringerEditor.BeginUpdate();
			if (saveOldValues) {
				// A list selection wins over typed text. With neither, nothing new is kept and
				// EndUpdate leaves the box as rebound.
				if (ringerEditor.SelectedIndex!=-1) {
					oldItem = (RingerItem)ringerEditor.SelectedItem;
					oldString = null;
				} else {
					if (ringerEditor.Text.Length>0) {
						oldString = ringerEditor.Text;
						oldItem = null;
					}
				}
			}
			// The box holds no items from here until EndUpdate binds it to the cache's list again.
			ringerEditor.DataSource = null;
			GC.KeepAlive(this);
		}

		// event handlers
		protected void ringerEditor_SelectedIndexChanged(object sender, EventArgs e) {
			switch (state) {
				case DucoWindowState.EDIT_RINGER:
				case DucoWindowState.UPDATE_TOWER_PROG:
					// Only a real pick from the list is reported here, and -1 is left to the
					// TextChanged handler.
					if (ringerEditor.SelectedIndex!=-1) {
						//picked from list
						var item = (RingerItem)ringerEditor.SelectedItem;
						parent.RingerChanged(item, conductor.Checked, bellNumber, isStrapper);
						CheckControlColour();
					}
					break;
				default:
					break;
			}
		}

		protected void ringerEditor_TextChanged(object sender, EventArgs e) {
			switch (state) {
				case DucoWindowState.EDIT_RINGER:
				case DucoWindowState.UPDATE_TOWER_PROG:
					if (ringerEditor.SelectedIndex==-1) { //picked by hand
						parent.RingerChanged(ringerEditor.Text, conductor.Checked, bellNumber, isStrapper);
						CheckControlColour();
					}
					break;
				default:
					break;
			}
		}

		protected void ringerEditor_Validated(object sender, EventArgs e) {
			switch (state) {
				case DucoWindowState.EDIT_RINGER:
				case DucoWindowState.UPDATE_TOWER_PROG:
					{
						var  upDown = ringerEditor;
						// This runs when focus leaves the box with unmatched, non-blank text. The
						// parent may match the text to a known ringer, and int.MaxValue means no
						// match, which leaves the typed text in place.
						if (sender==upDown && upDown.DataSource!=null && ringerEditor.SelectedIndex==-1 && ringerEditor.Text.Trim().Length>0) { //picked by hand and not validated
							int isKnownPealer = parent.RingerChangedToUnknown(ringerEditor.Text, conductor.Checked, bellNumber, isStrapper);
							if (isKnownPealer != int.MaxValue) {
								ringerEditor.SelectedIndex = isKnownPealer;
							}
						}
					}
					break;
				default:
				break;
			}
			GC.KeepAlive(this);
		}

		protected void ringerEditor_MouseWheel(object sender, MouseEventArgs e) {
			// Marking the wheel event as handled stops scrolling over the box from changing the
			// chosen ringer.
			if (e.Delta!=0)
				((HandledMouseEventArgs)e).Handled = true;
			GC.KeepAlive(this);
		}

		protected void conductor_CheckedChanged(object sender, EventArgs e) {
			switch (state) {
				case DucoWindowState.EDIT_RINGER:
				case DucoWindowState.UPDATE_TOWER_PROG:
					parent.ConductorChanged(conductor.Checked, bellNumber, isStrapper);
					break;
				default:
					break;
			}
			GC.KeepAlive(this);
		}

		protected void CheckControlColour() {
			// A typed name with no list selection, or an empty box, is shown pink, and only a
			// selected list ringer gets the normal background.
			if (ringerEditor.SelectedIndex != -1 && ringerEditor.Text.Length > 0) {
				ringerEditor.BackColor = System.Drawing.SystemColors.ControlLightLight;
			} else
			{
				ringerEditor.BackColor = System.Drawing.Color.LightPink;
			}
			GC.KeepAlive(this);
		}
	}
}
