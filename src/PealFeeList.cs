using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace DucoUI
{
	unsafe public partial class PealFeeList : Panel
	{
		/// <summary>
		/// Set only by the constructor; both fields are assigned before SetPeal runs, so nothing
		/// called from SetPeal sees them unset.
		/// </summary>
		private DatabaseManager database = null;
		public PealFeeList(DatabaseManager theManager, Duco.Peal* thePeal)
			: base()
		{
			database = theManager;
			currentPeal = thePeal;
			InitializeComponent();
			SetPeal();
		}

		public void SetPeal()
		{
			UpdateNoOfBells(0xFFFFFFFF);
		}

		/// <summary>
		/// Adds or removes rows until there is one per bell. 0xFFFFFFFF takes the number of bells
		/// from the peal: its highest bell with a ringer.
		/// </summary>
		public void UpdateNoOfBells(uint noOfBells)
		{
			if (noOfBells == 0xFFFFFFFF)
			{
				noOfBells = currentPeal->Data.ringers.Select(ringer => ringer.bell).DefaultIfEmpty(0u).Max();
			}
			SuspendLayout();
			while (components.Components.Count > noOfBells)
			{
				// Disposing the row takes it out of both components and Controls.
				components.Components[components.Components.Count - 1].Dispose();
			}
			for (uint bell = (uint)components.Components.Count + 1; bell <= noOfBells; ++bell)
			{
				CreateRingerControl(bell);
			}
			ResumeLayout();
		}

		public event System.EventHandler dataChangedEventHandler;
		/// <summary>
		/// Forwards with null arguments, so subscribers must accept a null e.
		/// </summary>
		public void PealFeeObjectChanged(object sender, System.EventArgs e)
		{
			this.OnRingerDataChanged(null);
		}

		protected virtual void OnRingerDataChanged(RingerEventArgs e)
		{
			if (this.dataChangedEventHandler != null) this.dataChangedEventHandler(this, e);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				UnhookEventHandlers();
				if (components != null) components.Dispose();
			}
			else {
				UnhookEventHandlers();
			}
			base.Dispose( disposing );
		}

		private void UnhookEventHandlers()
		{
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SuspendLayout();
			
			//Add the peal fee label
			System.Windows.Forms.Label pealFeeLabel = new System.Windows.Forms.Label();
			pealFeeLabel.AutoSize = true;
			pealFeeLabel.Location = new System.Drawing.Point(255, 4);
			pealFeeLabel.Name = "pealFeeLbl";
			pealFeeLabel.Size = new System.Drawing.Size(35, 13);
			pealFeeLabel.TabIndex = 0;
			pealFeeLabel.Text = "Peal fee paid";
			pealFeeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {pealFeeLabel});

            this.ResumeLayout(false);
		}

		/// <summary>
		/// Each new row sits 25 pixels below the last, under the 21-pixel header. Adding
		/// AutoScrollPosition.Y, which is zero or negative, keeps rows aligned when scrolled.
		/// Example: third row, unscrolled, gets y = 25*2+21 = 71.
		/// </summary>
		protected PealFeeObject CreateRingerControl(uint bellnumber)
		{
			PealFeeObject ringerboxPointer = new PealFeeObject(database, bellnumber, currentPeal);
			ringerboxPointer.dataChangedEventHandler += new System.EventHandler(PealFeeObjectChanged);
			ringerboxPointer.Location = new System.Drawing.Point(0,25*this.components.Components.Count+21+this.AutoScrollPosition.Y);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {ringerboxPointer});
			// Must come after the position is computed, since the count of earlier rows decides
			// the row's place; only ringer rows go in this container.
			this.components.Add(ringerboxPointer);
			ringerboxPointer.Visible = true;
			return ringerboxPointer;
		}
		#endregion
		private System.ComponentModel.Container components;
		/// <summary>
		/// Raw pointer handed to every row; the Peal must stay alive and unmoved while this panel
		/// exists.
		/// </summary>
		private Duco.Peal *currentPeal;
	}
}
