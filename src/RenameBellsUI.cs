/*
 * Lets the user choose, bell by bell, whether each bell of a tower is named normal, flat, sharp or
 * extra treble. Load fills a native buffer with one type per bell, taken from the tower. Picking a
 * bell sets the radio buttons from that buffer, and a radio button the user checks writes back
 * into it. Save copies the buffer into the tower and raises the caller's flag, after which
 * RenameTowerBells stores the tower in the database. Dispose destroys and frees the buffer.
 */
using Duco;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static Duco.ObjectUtils;

namespace DucoUI
{
	public partial class RenameBellsUI : System.Windows.Forms.Form
	{
		private unsafe Tower* currentTower;
		private bool dataChanged;
		/// <summary>
		/// Caller-owned flag, set to true by Save when names were edited.
		/// </summary>
		private unsafe bool* changesMade;
		/// <summary>
		/// True while bellList_SelectedIndexChanged sets the radio buttons, so their handlers don't
		/// count that as an edit.
		/// </summary>
		private bool switchingBell;
		/// <summary>
		/// Holds one type value per bell, with index 0 for bell 1.
		/// </summary>
		private unsafe BellNameBuffer* renamedBells;
		private DatabaseManager database;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ComboBox bellList;
		private System.Windows.Forms.RadioButton extraTrebleBtn;
		private System.Windows.Forms.RadioButton normalBtn;
		private System.Windows.Forms.RadioButton sharpBtn;
		private System.Windows.Forms.RadioButton flatBtn;

		unsafe public RenameBellsUI(DatabaseManager theDatabase, Tower* theCurrentTower, bool* newChangesMade)
		{
			currentTower = theCurrentTower;
			changesMade = newChangesMade;
			database = theDatabase;
			// If anything below throws, the finally disposes the half-built form before the
			// exception leaves the constructor.
			bool constructed = false;
			try
			{
				InitializeComponent();
				renamedBells = (BellNameBuffer*)operator_new(16ul);
				try
				{
					if (renamedBells != null)
					{
						renamedBells = ConstructBellNameBuffer(renamedBells);
					}
				}
				catch
				{
					// If constructing the buffer throws, its raw memory is freed here and the
					// exception goes on.
					operator_delete(renamedBells);
					throw;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		unsafe protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				if (components != null)
				{
					components.Dispose();
				}
				if (renamedBells != null)
				{
					DestructBellNameList((BellNameList*)renamedBells);
					operator_delete(renamedBells);
					renamedBells = null;
				}
			}
			base.Dispose(disposing);
		}

		unsafe protected void saveBtn_Click(object sender, EventArgs e)
		{
			if (dataChanged)
			{
				*changesMade = true;
				SetTowerBellNames(currentTower, renamedBells);
				dataChanged = false;
			}
			Close();
		}

		unsafe protected void closeBtn_Click(object sender, EventArgs e)
		{
			if(dataChanged)
			{
				if(DucoUtils.ConfirmLooseChanges(" bell names", this))
				{
					Close();
				}
			}
		}

		unsafe protected void RenameBellsUI_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (dataChanged)
			{
				if(DucoUtils.ConfirmLooseChanges("Rename bells", this))
				{
					e.Cancel = true;
				}
			}
		}

		unsafe protected void extraTrebleBtn_CheckedChanged(object sender, EventArgs e)
		{
			// Only a button becoming checked by the user counts, since the button being unchecked
			// fires this too; SelectedIndex + 1 turns the list position into a bell number.
			if (switchingBell == false && ((RadioButton)sender).Checked == true)
			{
				SetBellNameType((uint)(bellList.SelectedIndex + 1), TRenameBellType.ERenameExtraTreble);
				dataChanged = true;
			}
		}

		unsafe protected void sharpBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (switchingBell == false && ((RadioButton)sender).Checked == true)
			{
				SetBellNameType((uint)(bellList.SelectedIndex + 1), TRenameBellType.ERenameSharp);
				dataChanged = true;
			}
		}

		unsafe protected void flatBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (switchingBell == false && ((RadioButton)sender).Checked == true)
			{
				SetBellNameType((uint)(bellList.SelectedIndex + 1), TRenameBellType.ERenameFlat);
				dataChanged = true;
			}
		}

		unsafe protected void normalBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (switchingBell == false && ((RadioButton)sender).Checked == true)
			{
				SetBellNameType((uint)(bellList.SelectedIndex + 1), TRenameBellType.ERenameNormal);
				dataChanged = true;
			}
		}

		/// <summary>
		/// Opens the renaming of the tower's bells over the owner, as a tower listed is opened,
		/// and saves the tower when names were changed.
		/// </summary>
		public static unsafe void RenameTowerBells(DatabaseManager database, uint towerId, IWin32Window owner)
		{
			ObjectId id = new ObjectId(towerId);
			Tower tower = new Tower();
			bool changed = false;
			// The tower lives in this stack frame, and the form gets pointers to it and to
			// changed.
			if (database.FindTower(&id, &tower, false))
			{
				using (RenameBellsUI form = new RenameBellsUI(database, &tower, &changed))
				{
					form.ShowDialog(owner);
				}
				if (changed)
				{
					// The tower is written to the database only when Save ran with changes.
					database.UpdateTower(&tower, true);
				}
			}
			// Destructs the tower whether or not it was found.
			tower.Destruct();
		}

		/// <summary>Lists the tower's bells from bell 1, and takes what each is named as now.</summary>
		unsafe protected void RenameBellsUI_Load(object sender, EventArgs e)
		{
			Icon = SystemDefaultIcon.DefaultSystemIcon();
			renamedBells->Data.Clear();
			// A tower with no bells leaves the list empty and nothing selected.
			for (uint bell = 1; bell <= currentTower->Data.noOfBells; ++bell)
			{
				bellList.Items.Add(bell.ToString());
				renamedBells->Data.Add((uint)currentTower->Data.BellType(bell));
			}
			if (bellList.Items.Count > 0)
			{
				bellList.SelectedIndex = 0;
			}
		}

		unsafe protected void bellList_SelectedIndexChanged(object sender, EventArgs e)
		{
			switchingBell = true;
			// For example, choosing the third bell reads entry 2, and each radio button is set
			// true or false to match it.
			TRenameBellType type = (TRenameBellType)renamedBells->Data[bellList.SelectedIndex];
			normalBtn.Checked = type == TRenameBellType.ERenameNormal;
			flatBtn.Checked = type == TRenameBellType.ERenameFlat;
			sharpBtn.Checked = type == TRenameBellType.ERenameSharp;
			extraTrebleBtn.Checked = type == TRenameBellType.ERenameExtraTreble;
			switchingBell = false;
		}

		unsafe private void SetBellNameType(uint bellNumber, TRenameBellType type)
		{
			// A bell number outside 1 to the buffer's count, such as 0 when nothing is selected,
			// changes nothing.
			if (bellNumber >= 1 && bellNumber <= renamedBells->Data.Count)
			{
				renamedBells->Data[(int)bellNumber - 1] = (uint)type;
			}
		}

		protected void InitializeComponent()
		{
			this.extraTrebleBtn = new System.Windows.Forms.RadioButton();
			this.normalBtn = new System.Windows.Forms.RadioButton();
			this.sharpBtn = new System.Windows.Forms.RadioButton();
			this.flatBtn = new System.Windows.Forms.RadioButton();
			this.bellList = new System.Windows.Forms.ComboBox();
			TableLayoutPanel tableLayoutPanel1;
			GroupBox groupBox1 = new System.Windows.Forms.GroupBox();
			Button closeBtn;
			Button saveBtn = new System.Windows.Forms.Button();
			closeBtn = new System.Windows.Forms.Button();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			Label label1 = new System.Windows.Forms.Label();
			groupBox1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			tableLayoutPanel1.SetColumnSpan(groupBox1, 3);
			groupBox1.Controls.Add(this.extraTrebleBtn);
			groupBox1.Controls.Add(this.normalBtn);
			groupBox1.Controls.Add(this.sharpBtn);
			groupBox1.Controls.Add(this.flatBtn);
			groupBox1.Dock = DockStyle.Fill;
			groupBox1.Location = new System.Drawing.Point(3, 29);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(292, 49);
			groupBox1.TabIndex = 1;
			groupBox1.TabStop = false;
			groupBox1.Text = "Details";
			// 
			// extraTrebleBtn
			// 
			this.extraTrebleBtn.AutoSize = true;
			this.extraTrebleBtn.Location = new System.Drawing.Point(182, 19);
			this.extraTrebleBtn.Name = "extraTrebleBtn";
			this.extraTrebleBtn.Size = new System.Drawing.Size(82, 17);
			this.extraTrebleBtn.TabIndex = 3;
			this.extraTrebleBtn.TabStop = true;
			this.extraTrebleBtn.Text = "Extra Treble";
			this.extraTrebleBtn.UseVisualStyleBackColor = true;
			this.extraTrebleBtn.CheckedChanged += new System.EventHandler(this.extraTrebleBtn_CheckedChanged);
			// 
			// normalBtn
			// 
			this.normalBtn.AutoSize = true;
			this.normalBtn.Location = new System.Drawing.Point(11, 19);
			this.normalBtn.Name = "normalBtn";
			this.normalBtn.Size = new System.Drawing.Size(58, 17);
			this.normalBtn.TabIndex = 0;
			this.normalBtn.TabStop = true;
			this.normalBtn.Text = "Normal";
			this.normalBtn.UseVisualStyleBackColor = true;
			this.normalBtn.CheckedChanged += new System.EventHandler(this.normalBtn_CheckedChanged);
			// 
			// sharpBtn
			// 
			this.sharpBtn.AutoSize = true;
			this.sharpBtn.Location = new System.Drawing.Point(123, 19);
			this.sharpBtn.Name = "sharpBtn";
			this.sharpBtn.Size = new System.Drawing.Size(53, 17);
			this.sharpBtn.TabIndex = 2;
			this.sharpBtn.TabStop = true;
			this.sharpBtn.Text = "Sharp";
			this.sharpBtn.UseVisualStyleBackColor = true;
			this.sharpBtn.CheckedChanged += new System.EventHandler(this.sharpBtn_CheckedChanged);
			// 
			// flatBtn
			// 
			this.flatBtn.AutoSize = true;
			this.flatBtn.Location = new System.Drawing.Point(75, 19);
			this.flatBtn.Name = "flatBtn";
			this.flatBtn.Size = new System.Drawing.Size(42, 17);
			this.flatBtn.TabIndex = 1;
			this.flatBtn.TabStop = true;
			this.flatBtn.Text = "Flat";
			this.flatBtn.UseVisualStyleBackColor = true;
			this.flatBtn.CheckedChanged += new System.EventHandler(this.flatBtn_CheckedChanged);
			// 
			// closeBtn
			// 
			closeBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			closeBtn.Location = new System.Drawing.Point(220, 84);
			closeBtn.Name = "closeBtn";
			closeBtn.Size = new System.Drawing.Size(75, 23);
			closeBtn.TabIndex = 3;
			closeBtn.Text = "Close";
			closeBtn.UseVisualStyleBackColor = true;
			// 
			// saveBtn
			// 
			saveBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			saveBtn.Location = new System.Drawing.Point(139, 84);
			saveBtn.Name = "saveBtn";
			saveBtn.Size = new System.Drawing.Size(75, 23);
			saveBtn.TabIndex = 2;
			saveBtn.Text = "Save";
			saveBtn.UseVisualStyleBackColor = true;
			saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 3;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.Controls.Add(closeBtn, 2, 2);
			tableLayoutPanel1.Controls.Add(groupBox1, 0, 1);
			tableLayoutPanel1.Controls.Add(saveBtn, 1, 2);
			tableLayoutPanel1.Controls.Add(label1, 0, 0);
			tableLayoutPanel1.Controls.Add(this.bellList, 1, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 26F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(SizeType.Absolute, 29F));
			tableLayoutPanel1.Size = new System.Drawing.Size(298, 110);
			tableLayoutPanel1.TabIndex = 4;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(3, 6);
			label1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(68, 13);
			label1.TabIndex = 4;
			label1.Text = "Bell number: ";
			// 
			// bellList
			// 
			tableLayoutPanel1.SetColumnSpan(this.bellList, 2);
			this.bellList.FormattingEnabled = true;
			this.bellList.Location = new System.Drawing.Point(77, 3);
			this.bellList.Name = "bellList";
			this.bellList.Size = new System.Drawing.Size(102, 21);
			this.bellList.TabIndex = 0;
			this.bellList.SelectedIndexChanged += new System.EventHandler(this.bellList_SelectedIndexChanged);
			// 
			// RenameBellsUI
			// 
			this.AcceptButton = saveBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = closeBtn;
			this.ClientSize = new System.Drawing.Size(298, 110);
			this.Controls.Add(tableLayoutPanel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(314, 149);
			this.Name = "RenameBellsUI";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rename bell";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RenameBellsUI_FormClosing);
			this.Load += new System.EventHandler(this.RenameBellsUI_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
