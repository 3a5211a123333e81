/*
 * Shows the performances the database lists for this day as summary rows in a scrolling panel,
 * with a Close button. Every activation rebuilds the rows from the returned ids, at most ten of
 * them, and sets the window height from how many were added. Panel resizes stretch every row to
 * the panel's width.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DucoUI
{
	public class OnThisDay: System.Windows.Forms.Form
	{
		public OnThisDay(DatabaseManager theDatabase) : base()
		{
			this.database = theDatabase;

			InitializeComponent();
			// Watched from the start, so that the rows take the panel's width when the first list sizes the window.
			pealsPanel.Resize += new System.EventHandler(this.OnThisDay_Resize);
		}

		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void OnThisDay_Load(object sender, System.EventArgs e)
		{
			this.Icon = SystemDefaultIcon.DefaultSystemIcon(database.WindowsSettings());
		}

		private void OnThisDay_Activated(object sender, System.EventArgs e)
		{
			// Activated fires each time the form regains focus, so the old rows are disposed
			// first. Going from the end keeps the indexes valid as each disposed row leaves the
			// collection.
			for (int i = pealsPanel.Controls.Count - 1; i >= 0; i--)
				pealsPanel.Controls[i].Dispose();
			pealsPanel.Controls.Clear();
                
			//get a list of the pealid's
			System.Collections.Generic.List<uint> pealsOnDay = new System.Collections.Generic.List<uint>();
			database.OnThisDay(pealsOnDay);
					
			int iLast = 0;
			if (pealsOnDay.Count >= 1) {
				// The break leaves iLast equal to the number of rows added. With three ids, the
				// test 3 < iLast+2 first holds at iLast 2, which then becomes 3. A full run leaves
				// 10.
				for (iLast = 0; iLast < 10; iLast++) {
					
					PealSummaryControl summaryControl = new PealSummaryControl(database);
					pealsPanel.Controls.Add(summaryControl);
					bool lastPeal;
					// Only a lone performance starts with its details open.
					if (pealsOnDay.Count == 1)
						lastPeal = true;
					else 
						lastPeal = false;
                    summaryControl.SetPealDetails(pealsOnDay[iLast], lastPeal);
					summaryControl.Width = pealsPanel.Width-8;
					
					if (pealsOnDay.Count < (iLast+2))
					{
						iLast++;
						break;
					}
				}
				// A single, expanded row gets the tall fixed window. Otherwise the height is 34
				// per row plus 29, so three rows give 131 and an empty list gives 29.
				if (iLast == 1)
					this.ClientSize = new System.Drawing.Size(689, 372);
				else
					this.ClientSize = new System.Drawing.Size(689, iLast * 34 + 29);
			}
			else {
				this.ClientSize = new System.Drawing.Size(689, iLast * 34 + 29);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
	protected void OnThisDay_Resize(object sender, System.EventArgs args)
	{
		// Rows take the panel width less its border, and 18 less again while the form's vertical
		// scrollbar is enabled.
		int width = pealsPanel.Width - 6; // Need to take into account the border
		bool scrollingEnabled = VerticalScroll.Enabled;
		if (scrollingEnabled)
		{
			width -= 18;
		}
		foreach (System.Windows.Forms.Control pealsummary in pealsPanel.Controls)
		{
			pealsummary.Width = width;
		}
	}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.Button closeBtn = new System.Windows.Forms.Button();
			this.pealsPanel = new System.Windows.Forms.FlowLayoutPanel();
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// closeBtn
			// 
			closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			closeBtn.Location = new System.Drawing.Point(754, 346);
			closeBtn.Name = "closeBtn";
			closeBtn.Size = new System.Drawing.Size(75, 23);
			closeBtn.TabIndex = 1;
			closeBtn.Text = "Close";
			closeBtn.UseVisualStyleBackColor = true;
			closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 3;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tableLayoutPanel1.Controls.Add(closeBtn, 2, 1);
			tableLayoutPanel1.Controls.Add(this.pealsPanel, 0, 0);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.Size = new System.Drawing.Size(832, 372);
			tableLayoutPanel1.TabIndex = 6;
			// 
			// pealsPanel
			// 
			this.pealsPanel.AutoScroll = true;
			tableLayoutPanel1.SetColumnSpan(this.pealsPanel, 3);
			this.pealsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pealsPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.pealsPanel.Location = new System.Drawing.Point(0, 0);
			this.pealsPanel.Margin = new System.Windows.Forms.Padding(0);
			this.pealsPanel.Name = "pealsPanel";
			this.pealsPanel.Size = new System.Drawing.Size(832, 343);
			this.pealsPanel.TabIndex = 3;
			this.pealsPanel.WrapContents = false;
			// 
			// OnThisDay
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = closeBtn;
			this.ClientSize = new System.Drawing.Size(832, 372);
			this.Controls.Add(tableLayoutPanel1);
			this.Name = "OnThisDay";
			this.Text = "Performances on this day";
			this.Activated += new System.EventHandler(this.OnThisDay_Activated);
			this.Load += new System.EventHandler(this.OnThisDay_Load);
			tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private DatabaseManager database;
		private System.Windows.Forms.FlowLayoutPanel pealsPanel;
		private System.ComponentModel.Container components;
	}
}
