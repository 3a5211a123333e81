/*
 * Lets the user edit the fees on a peal that the caller owns and passes by pointer. Load takes an
 * edit on the peal in the database. Only if that succeeds does it build a PealFeeList over the
 * same peal, whose change event marks the form dirty. Save writes the peal back through the
 * database when it is dirty. Every close that goes ahead releases the edit, after a prompt if
 * changes are unsaved.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Duco;
using static Duco.ObjectUtils;

namespace DucoUI
{
	public class PealFeesUI : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button closebtn;
		private Button saveBtn;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DatabaseManager database;
		private PealFeeList ringerList;
		/// <summary>
		/// The fee list edits this same peal through the pointer, so Save writes back whatever the
		/// list changed.
		/// </summary>
		private unsafe Peal* currentPeal;
		/// <summary>
		/// Set by the fee list's change event and cleared by Save, so the closing prompt appears
		/// only for unsaved edits.
		/// </summary>
		private bool dataChanged;

		/// <summary>
		/// Edits the fees of the caller's own peal, which must outlive this form.
		/// </summary>
		public unsafe PealFeesUI(DatabaseManager theDatabase, Peal* thePeal)
		{
			database = theDatabase;
			currentPeal = thePeal;
			InitializeComponent();
		}

		unsafe protected void PealFeesUI_Load(object sender, EventArgs e)
		{
			Icon = SystemDefaultIcon.DefaultSystemIcon();
			// Without an id, or when the database refuses the edit, the form closes before any
			// list is built.
			if (currentPeal->GetId() != null)
			{
				if (database.StartEdit(TObjectType.EPeal, currentPeal->GetId()))
				{
					CreateRingersList();
					return;
				}
			}
			Close();
		}

		unsafe protected void PealFeesUI_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (dataChanged)
			{
				if (MessageBox.Show(this, "Do you want to continue and lose changes?", "Duco - Unsaved changes to peal", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
					== DialogResult.No)
				{
					e.Cancel = true;
				}
			}
			// Releases the edit taken in Load on every close that goes ahead, including the close
			// that follows a save.
			if (!e.Cancel)
			{
				database.CancelEdit(TObjectType.EPeal, currentPeal->GetId());
			}
		}

		protected unsafe void CreateRingersList()
		{
			ringerList = new PealFeeList(database, currentPeal);
			Controls.Add(ringerList);
			ringerList.AutoSize = true;
			ringerList.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			ringerList.Location = new Point(5, 5);
			ringerList.Name = "ringerList";
			ringerList.Size = new Size(367, 250);
			ringerList.TabIndex = 1;
			ringerList.Text = "Ringers";
			ringerList.AutoScroll = true;
			ringerList.Margin = new Padding(1, 1, 1, 38);
			// RingerObjectChanged, wired here, is the one place dataChanged becomes true.
			ringerList.dataChangedEventHandler += new System.EventHandler(RingerObjectChanged);
		}

		protected void RingerObjectChanged(System.Object sender, EventArgs e)
		{
			dataChanged = true;
		}

		unsafe protected void SaveBtn_Click(object sender, EventArgs e)
		{
			if (dataChanged == true)
			{
				database.UpdatePeal(currentPeal, true);
				// Cleared before Close so FormClosing goes straight to releasing the edit without
				// asking about lost changes.
				dataChanged = false;
			}
			Close();
		}

		protected void CloseBtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PealFeesUI));
			this.closebtn = new System.Windows.Forms.Button();
			this.saveBtn = new Button();
			this.SuspendLayout();
			// 
			// closebtn
			// 
			this.closebtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.closebtn.DialogResult = DialogResult.Cancel;
			this.closebtn.Location = new System.Drawing.Point(186, 52);
			this.closebtn.Margin = new Padding(1);
			this.closebtn.Name = "closebtn";
			this.closebtn.Size = new System.Drawing.Size(75, 23);
			this.closebtn.TabIndex = 0;
			this.closebtn.Text = "Close";
			this.closebtn.UseVisualStyleBackColor = true;
			this.closebtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// saveBtn
			// 
			this.saveBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.saveBtn.Location = new Point(109, 52);
			this.saveBtn.Margin = new Padding(1);
			this.saveBtn.Name = "saveBtn";
			this.saveBtn.Size = new System.Drawing.Size(75, 23);
			this.saveBtn.TabIndex = 1;
			this.saveBtn.Text = "Save";
			this.saveBtn.UseVisualStyleBackColor = true;
			this.saveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
			// 
			// PealFeesUI
			// 
			this.AcceptButton = this.saveBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.closebtn;
			this.ClientSize = new System.Drawing.Size(271, 85);
			this.Controls.Add(this.saveBtn);
			this.Controls.Add(this.closebtn);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PealFeesUI";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Peal fees";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PealFeesUI_FormClosing);
			this.Load += new System.EventHandler(this.PealFeesUI_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
