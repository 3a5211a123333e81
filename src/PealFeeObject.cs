/*
 * Edits one bell's fee in a performance. The constructor builds the controls, then SetFee fills
 * them from the performance. Each later edit of the payer or the amount runs FeeChanged, which
 * writes to that bell's fee, creating the fee on the first change, and then raises
 * dataChangedEventHandler. Amounts are kept as whole hundredths.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
	/// <summary>
	/// One bell's row in PealFeeList: the bell, its ringer, who paid the fee (that ringer unless
	/// another was chosen) and the amount paid. Each change the user makes is written into the
	/// peal's fees.
	/// </summary>
	unsafe public class PealFeeObject : UserControl
	{
		private DatabaseManager database;
		private Peal* currentPeal;
		private uint bellNumber;
		/// <summary>
		/// True while SetFee fills the controls, so that their change events are not written back.
		/// </summary>
		private bool populating;
		private Label bellLbl;
		private Label ringerLbl;
		private ComboBox feePayerEditor;
		private NumericUpDown amountPaidEditor;

		public event System.EventHandler dataChangedEventHandler;

		public PealFeeObject(DatabaseManager theDatabase, uint theBellNumber, Peal* thePeal)
		{
			database = theDatabase;
			bellNumber = theBellNumber;
			currentPeal = thePeal;
			InitializeComponent();
			SetFee();
		}

		/// <summary>Shows the bell's fee, or its ringer as the payer of nothing yet.</summary>
		private void SetFee()
		{
			populating = true;
			PealData peal = currentPeal->Data;
			PerformanceDate date = peal.date;
			PealRinger ringer = peal.ringers.FirstOrDefault(other => other.bell == bellNumber);
			// A bell with no ringer gets InvalidId.
			ObjectId ringerId = new ObjectId(ringer?.ringerId ?? ObjectId.InvalidId);
			PealFee fee = peal.fees.FirstOrDefault(other => other.bell == bellNumber);
			ObjectId feePayerId = fee == null ? ringerId : new ObjectId(fee.feePayerId);
			bellLbl.Text = bellNumber.ToString();
			ringerLbl.Text = database.RingerName(&ringerId, &date);
			using (RingerDisplayCache cache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, &date, false, true))
			{
				cache.RepopulateControl(feePayerEditor, &feePayerId);
			}
			// Hundredths become the shown amount: 1250 shows as 12.50, and no fee shows 0.
			amountPaidEditor.Value = (fee?.amountPaid ?? 0) / 100m;
			populating = false;
		}

		private void FeeChanged(object sender, EventArgs e)
		{
			if (populating)
			{
				return;
			}
			PealData peal = currentPeal->Data;
			PealFee fee = peal.fees.FirstOrDefault(other => other.bell == bellNumber);
			if (fee == null)
			{
				// Only a user edit adds a fee entry, so a bell that is never touched keeps none.
				fee = new PealFee { bell = bellNumber };
				peal.fees.Add(fee);
			}
			RingerItem feePayer = feePayerEditor.SelectedItem as RingerItem;
			fee.feePayerId = feePayer == null ? ObjectId.InvalidId : (uint)feePayer.Id();
			// 12.50 is stored as 1250; the editor's maximum of uint.MaxValue / 100 keeps the cast
			// in range.
			fee.amountPaid = (uint)Math.Round(amountPaidEditor.Value * 100);
			dataChangedEventHandler?.Invoke(this, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			this.bellLbl = new Label();
			this.ringerLbl = new Label();
			this.feePayerEditor = new ComboBox();
			this.amountPaidEditor = new NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.amountPaidEditor)).BeginInit();
			this.SuspendLayout();
			// 
			// bellLbl
			// 
			this.bellLbl.Location = new System.Drawing.Point(0, 3);
			this.bellLbl.Name = "bellLbl";
			this.bellLbl.Size = new System.Drawing.Size(20, 17);
			this.bellLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ringerLbl
			// 
			this.ringerLbl.AutoEllipsis = true;
			this.ringerLbl.Location = new System.Drawing.Point(22, 3);
			this.ringerLbl.Name = "ringerLbl";
			this.ringerLbl.Size = new System.Drawing.Size(110, 17);
			// 
			// feePayerEditor
			// 
			this.feePayerEditor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.feePayerEditor.Location = new System.Drawing.Point(135, 1);
			this.feePayerEditor.Name = "feePayerEditor";
			this.feePayerEditor.Size = new System.Drawing.Size(115, 21);
			this.feePayerEditor.TabIndex = 0;
			this.feePayerEditor.SelectedIndexChanged += new System.EventHandler(this.FeeChanged);
			// 
			// amountPaidEditor
			// 
			this.amountPaidEditor.DecimalPlaces = 2;
			this.amountPaidEditor.Increment = 0.5m;
			this.amountPaidEditor.Maximum = uint.MaxValue / 100m;
			this.amountPaidEditor.Location = new System.Drawing.Point(255, 1);
			this.amountPaidEditor.Name = "amountPaidEditor";
			this.amountPaidEditor.Size = new System.Drawing.Size(70, 20);
			this.amountPaidEditor.TabIndex = 1;
			this.amountPaidEditor.ValueChanged += new System.EventHandler(this.FeeChanged);
			// 
			// PealFeeObject
			// 
			this.Name = "PealFeeObject";
			this.Size = new System.Drawing.Size(330, 25);
			this.Controls.AddRange(new Control[] { this.bellLbl, this.ringerLbl, this.feePayerEditor, this.amountPaidEditor });
			((System.ComponentModel.ISupportInitialize)(this.amountPaidEditor)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
