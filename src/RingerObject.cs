/*
 * Extends a ringer row with a tick box that adds a second, strapper row for the same bell just
 * beneath it. The strapper row is a plain RingerObjectBase that AddStrapper builds on demand.
 * Unticking the box hides that row and keeps it, and only RemoveStrapper(true) disposes it. Most
 * calls run on the main row through base first and are then passed on to the strapper row if it
 * exists, so both rows share their state, their update batching and the conductor checks.
 */
#define  DEBUG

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
	public class RingerObject : RingerObjectBase {
		private CheckBox strapper;
		private RingerObjectBase strapperCtrl;


		public RingerObject(RingerList theparent, uint theBellNumber)
		: base(theparent, theBellNumber, false)
		{
			//
			// Required for Windows Form Designer support
			//
			bool constructed = false;
			// If setup throws, the partly built control is disposed before the exception leaves
			// the constructor.
			try {
				InitializeComponent();
				strapper.CheckedChanged += new System.EventHandler(strapper_CheckedChanged);
				GC.KeepAlive(this);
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
		}
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// strapper
			// 
			this.strapper = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// strapper
			// 
			this.strapper.AutoSize = true;
			this.strapper.Location = new System.Drawing.Point(312, 4);
			this.strapper.Name = "strapper";
			this.strapper.Size = new System.Drawing.Size(14, 17);
			this.strapper.TabIndex = 0;
			this.strapper.Text = "";
			this.strapper.UseVisualStyleBackColor = true;
			// 
			// RingerObject
			// 
			this.Name = "RingerObject";
			this.Size = new System.Drawing.Size(315, 25);
			this.AutoSize = true;

			this.Controls.AddRange(new System.Windows.Forms.Control[] {
					this.strapper});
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
		public override void SetNameAndConductor(string ringerName, [MarshalAs(UnmanagedType.U1)] bool conductor, [MarshalAs(UnmanagedType.U1)] bool strapper, int index) {
			// A strapper name goes to the strapper row, which is created first if needed, and the
			// main row is left untouched in that case.
			if (strapper ) {
				if (strapperCtrl==null) {
					AddStrapper();
				}
				strapperCtrl.SetNameAndConductor(ringerName, conductor, strapper, index);
			} else {
				base.SetNameAndConductor(ringerName, conductor, false, index);
			}
		}

		public override void SetState(DucoWindowState state) {
			base.SetState(state);
			strapperCtrl?.SetState(this.state);
			// The tick box can only be changed in the two editing states, but in every state the
			// parent list decides whether it shows at all.
			switch (state) {
				case DucoWindowState.EDIT_RINGER:
				case DucoWindowState.UPDATE_TOWER_PROG:
					strapper.Enabled = true;
					strapper.Visible = parent.ShowStrapperCheckBox(bellNumber);
					break;
				default:
					strapper.Enabled = false;
					strapper.Visible = parent.ShowStrapperCheckBox(bellNumber);
					break;
			}
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override unsafe bool SetRinger(Peal *newPeal, int index, [MarshalAs(UnmanagedType.U1)] bool ringerIsConductor, int strapperIndex, [MarshalAs(UnmanagedType.U1)] bool strapperIsConductor, uint noOfBellsInPeal) {
			var result = base.SetRinger(newPeal, index, ringerIsConductor, -1 , false, noOfBellsInPeal); //assume strapper is first for ringerobjectbase
			// The strapper call comes first in the && so it always runs, and the result is true
			// only when both rows found their ringer.
			if (strapperIndex!=-1) {
				AddStrapper();
				result = strapperCtrl.SetRinger(newPeal, strapperIndex, strapperIsConductor, -1 , false, noOfBellsInPeal) && result;
			} else {
				if (strapperCtrl!=null) {
					// Clearing the tick box inside RemoveStrapper raises CheckedChanged if it was
					// ticked, so in an editing state the parent is told of the removal before the
					// row is disposed.
					RemoveStrapper(true);
				}
			}
			return result;
		}

		public override void CheckConductor([MarshalAs(UnmanagedType.U1)] bool isConductor, [MarshalAs(UnmanagedType.U1)] bool silentAndNonConducted, [MarshalAs(UnmanagedType.U1)] bool strapperIsConductor) {
			base.CheckConductor(isConductor, silentAndNonConducted, strapperIsConductor);
			strapperCtrl?.CheckConductor(strapperIsConductor, silentAndNonConducted, false);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool SetIndex([MarshalAs(UnmanagedType.U1)] bool forStrapper, int index) {
			// Strapper indices go to the strapper row if it exists, and this path reports true
			// even when there is none.
			if (forStrapper) {
				if (strapper!=null && strapperCtrl!=null) {
					strapperCtrl.SetIndex(false, index);
				}
			} else {
				{
					var result = base.SetIndex(false, index);
					GC.KeepAlive(this);
					return result;
				}
			}
			return true;
		}

		public void BeginUpdate([MarshalAs(UnmanagedType.U1)] bool saveOldValues) {
			base.BeginUpdate(saveOldValues);
			strapperCtrl?.BeginUpdate(saveOldValues);
			GC.KeepAlive(this);
		}

		public void EndUpdate(RingerDisplayCache cache) {
			base.EndUpdate(cache);
			strapperCtrl?.EndUpdate(cache);
			GC.KeepAlive(this);
		}

		public void SetHandbell([MarshalAs(UnmanagedType.U1)] bool handbell) {
			// Unticking raises CheckedChanged, which in an editing state hides the strapper row
			// and tells the parent.
			if (handbell && strapper.Checked ) {
				strapper.Checked = false;
			}
			GC.KeepAlive(this);
		}

		// event handlers
		public  void strapper_CheckedChanged(object sender, EventArgs e) {
			switch (state) {
				case DucoWindowState.EDIT_RINGER:
				case DucoWindowState.UPDATE_TOWER_PROG:
					if (strapper.Checked) {
						AddStrapper();
						strapperCtrl.SetState(state);		
						strapperCtrl.SetStrapper();

						parent.StrapperStatusChanged(bellNumber, true);
					} else {
						RemoveStrapper(false); //removes strapper - do not destroy the ringer window
						parent.StrapperStatusChanged(bellNumber, false);
					}
					break;
				default:
					break;
			}
			GC.KeepAlive(this);
		}

		// manipulators
		public void RemoveStrapper([MarshalAs(UnmanagedType.U1)] bool deleteControl) {
			// Hiding keeps the row and its selection for reuse. Only deleteControl true disposes
			// it and sets strapperCtrl to null.
			strapper.Checked = false;
			this.SuspendLayout();
			if (deleteControl) {
				this.Controls.Remove(strapperCtrl);
				
				if (strapperCtrl!=null) {
					strapperCtrl.Dispose();
				}
				strapperCtrl = null;
			} else {
				strapperCtrl.Visible = false;
			}
			Size = new System.Drawing.Size(315, 25);
			this.ResumeLayout(false);
		}

		public void AddStrapper() {
			this.SuspendLayout();
			if (strapperCtrl == null) {
				strapperCtrl = new RingerObjectBase(parent, bellNumber, true);
				// The main editor must already be bound through a BindingSource, or this cast
				// throws. A new BindingSource over the same list lets the strapper box offer the
				// same ringers while keeping its own current position.
				var  bindingSource1 = new BindingSource();
				bindingSource1.DataSource = ((BindingSource)ringerEditor.DataSource).DataSource;
				strapperCtrl.Editor().DataSource = bindingSource1;
				strapperCtrl.Location = new System.Drawing.Point(0, 25);
				this.Controls.AddRange(new System.Windows.Forms.Control[] { strapperCtrl });
			} else {
				strapperCtrl.Visible = true;
			}
			strapperCtrl.SetState(state);
			Size = new System.Drawing.Size(315, 45);
			this.ResumeLayout(false);
			// If the box was unticked in an editing state, this raises CheckedChanged. The handler
			// then calls AddStrapper again, which only reshows the existing row, labels it as
			// strapper and tells the parent.
			strapper.Checked = true;
			strapperCtrl.SetState(state);
			GC.KeepAlive(this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool IncludesStrapper() {
			// True once a strapper row has been created, even while it is hidden.
			return strapperCtrl != null;
		}

		public RingerObjectBase Strapper() {
			return strapperCtrl;
		}
	}
}
