/*
 * A dialog for choosing one method from the database that is not already in the given series,
 * writing the chosen id through the pointer the caller passes in. On load it steps through every
 * method and adds each one the series lacks to the combo box; allMethodNames is filled in the same
 * call. The selection handler relies on allMethodNames matching the combo's items position for
 * position, and writes the id as soon as a valid item is picked. Cancel clears the id, so the
 * caller reads it together with DialogResult after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
	public partial class SelectMethodUI : System.Windows.Forms.Form
	{
		private DatabaseManager database;
		
		unsafe private Duco.ObjectId *selectedMethodId;
		
		unsafe private Duco.MethodSeries *currentMethodSeries;
		
		/// <summary>
		/// Method ids stored as short, in the same order as the items of methodSelector.
		/// </summary>
		private List<short> allMethodNames;
		
		private Container components;
		
		private Button cancelBtn;
		
		private Button acceptBtn;
		
		private ComboBox methodSelector;
		
		unsafe public SelectMethodUI(DatabaseManager theDatabase, Duco.ObjectId* newSelectedMethodId, Duco.MethodSeries* methSeries)
		{
			database = theDatabase;
			selectedMethodId = newSelectedMethodId;
			currentMethodSeries = methSeries;
			// If InitializeComponent throws, the finally block disposes the half-built form before
			// the exception leaves the constructor.
			bool constructed = false;
			try
			{
				allMethodNames = new List<short>();
				InitializeComponent();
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
		
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeManagedResources();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}
		
		private void DisposeManagedResources()
		{
			IContainer container = components;
			if (container != null)
			{
				container.Dispose();
			}
			GC.KeepAlive(this);
		}
		
		protected void InitializeComponent()
		{
			cancelBtn = new Button();
			acceptBtn = new Button();
			methodSelector = new ComboBox();
			Label methodLbl = new System.Windows.Forms.Label();
			TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
			tableLayoutPanel1.SuspendLayout();
			SuspendLayout();
			methodLbl.AutoSize = true;
			methodLbl.Location = new Point(3, 7);
			methodLbl.Margin = new Padding(3, 7, 3, 0);
			methodLbl.Name = "methodLbl";
			methodLbl.Size = new Size(46, 13);
			methodLbl.TabIndex = 0;
			methodLbl.Text = "Method:";
			cancelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelBtn.DialogResult = DialogResult.Cancel;
			cancelBtn.Location = new Point(313, 30);
			cancelBtn.Name = "cancelBtn";
			cancelBtn.Size = new Size(75, 23);
			cancelBtn.TabIndex = 3;
			cancelBtn.Text = "Cancel";
			cancelBtn.UseVisualStyleBackColor = true;
			cancelBtn.Click += new EventHandler(cancelBtn_Click);
			acceptBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			acceptBtn.Location = new Point(232, 30);
			acceptBtn.Name = "acceptBtn";
			acceptBtn.Size = new Size(75, 23);
			acceptBtn.TabIndex = 2;
			acceptBtn.Text = "Accept";
			acceptBtn.UseVisualStyleBackColor = true;
			acceptBtn.Click += new EventHandler(acceptBtn_Click);
			methodSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			methodSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
			tableLayoutPanel1.SetColumnSpan(methodSelector, 2);
			methodSelector.Dock = DockStyle.Fill;
			methodSelector.FormattingEnabled = true;
			methodSelector.Location = new Point(55, 3);
			methodSelector.Name = "methodSelector";
			methodSelector.Size = new Size(333, 21);
			methodSelector.TabIndex = 1;
			methodSelector.SelectedIndexChanged += new EventHandler(methodSelector_SelectedIndexChanged);
			tableLayoutPanel1.ColumnCount = 3;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.Controls.Add(cancelBtn, 2, 1);
			tableLayoutPanel1.Controls.Add(methodLbl, 0, 0);
			tableLayoutPanel1.Controls.Add(acceptBtn, 1, 1);
			tableLayoutPanel1.Controls.Add(methodSelector, 1, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.Size = new Size(391, 56);
			tableLayoutPanel1.TabIndex = 4;
			AcceptButton = acceptBtn;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoSize = false;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			CancelButton = cancelBtn;
			ClientSize = new Size(391, 56);
			Controls.Add(tableLayoutPanel1);
			MaximumSize = new Size(407, 95);
			MinimumSize = new Size(407, 95);
			Name = "SelectMethodUI";
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Select method";
			Load += new EventHandler(SelectMethodUI_Load);
			tableLayoutPanel1.ResumeLayout(false);
			tableLayoutPanel1.PerformLayout();
			ResumeLayout(false);
		}
		
		protected void acceptBtn_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>Lists every method, but those the series already holds.</summary>
		unsafe protected void SelectMethodUI_Load(object sender, EventArgs e)
		{
			Icon = SystemDefaultIcon.DefaultSystemIcon();
			ObjectId id = new ObjectId();
			// FirstMethod loads the first method into id and returns false when there is none; the
			// loop ends when NextMethod returns false.
			for (bool found = database.FirstMethod(&id, false); found; found = database.NextMethod(&id, true, false))
			{
				// A null series excludes nothing, so every method is listed.
				if (currentMethodSeries == null || !currentMethodSeries->Data.methodIds.Contains(id.objectId))
					DatabaseGenUtils.AddMethodOption(&id, allMethodNames, UInt32.MaxValue, database, methodSelector);
			}
			// Accept stays off until a real item is selected.
			acceptBtn.Enabled = false;
		}

		unsafe protected void methodSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing in the list is chosen, and then the id is left as
			// it was.
			acceptBtn.Enabled = methodSelector.SelectedIndex != -1;
			if (acceptBtn.Enabled)
				*selectedMethodId = new ObjectId((uint)allMethodNames[methodSelector.SelectedIndex]);
		}

		unsafe protected void cancelBtn_Click(object sender, EventArgs e)
		{
			// Clearing the id tells the caller that no method was chosen.
			selectedMethodId->Clear();
			Close();
		}
	}
}
