/*
 * Shows one performance as a row: a one-line summary with an expand button and an open button,
 * above a read-only details box. SetPealDetails looks the performance up by id, fills both texts
 * and sets whether the details start open. The expand button then toggles the details, resizing
 * the row and its form by the gap between the two heights. The open button hands the stored id to
 * PealUI.ShowPeal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DucoUI
{
	public partial class PealSummaryControl: System.Windows.Forms.UserControl
	{
		protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		protected System.Windows.Forms.Button expandBtn;
		protected System.Windows.Forms.Label pealSummary;
		protected System.Windows.Forms.RichTextBox pealDetails;

		public PealSummaryControl(DatabaseManager theDatabase)
		    : base()
		{
			this.database = theDatabase;

			InitializeComponent();
		}

		protected void expandBtn_Click(object sender, System.EventArgs e)
		{
			// FindForm must find a host form. The form grows or shrinks by exactly the gap between
			// the expanded and collapsed heights, so the other rows keep their space.
			Size lbsize = this.FindForm().Size;
			System.Windows.Forms.RichTextBox rtb = this.pealDetails;
			rtb.Visible = !(rtb.Visible); 
			if (pealDetails.Visible)
			{
				int extent = (Module1.expandedHeight - Module1.collapsedHeight);
				lbsize.Height += extent;
				this.expandBtn.Text = "é";
				this.Height = Module1.expandedHeight;
			}
			else
			{
				int extent = (Module1.collapsedHeight - Module1.expandedHeight);
				lbsize.Height += extent;
				this.expandBtn.Text = "ê";
				this.Height = Module1.collapsedHeight;
			}
			this.FindForm().Size = lbsize;
		}

		/// <summary>
		/// Shows the performance: its year, length, method and place in the row, and the whole
		/// performance in the details below, which start shown where asked (for the only row).
		/// </summary>
		public unsafe void SetPealDetails(uint newPealId, bool expanded)
		{
			// Kept for the open button, which rebuilds the id from it.
			pealId = newPealId;
			Duco.ObjectId id = new Duco.ObjectId(pealId);
			Duco.Peal peal = new Duco.Peal();
			// If the performance is not found, the texts keep their previous values, but the
			// expansion and height below are still applied.
			if (database.FindPeal(&id, &peal, false))
			{
				Duco.PealData data = peal.Data;
				Duco.PerformanceDate date = data.date;
				Duco.ObjectId towerId = new Duco.ObjectId(data.towerId), methodId = new Duco.ObjectId(data.methodId), associationId = new Duco.ObjectId(data.associationId);
				// Changes and method name are joined and trimmed, so an empty method name leaves
				// just the number.
				string title = (data.changes + " " + database.FullName(Duco.TObjectType.kMethod, &methodId)).Trim(), tower = database.FullName(Duco.TObjectType.kTower, &towerId);
				pealSummary.Text = date.year + ": " + title + ", " + tower;
				System.Text.StringBuilder text = new System.Text.StringBuilder();
				// Blank entries are skipped, so no valid association, a zero time or an empty
				// composer adds no line. A time of 185 reads "in 3:05".
				foreach (string line in new[] { associationId.isValid() ? database.FindAssociationName(&associationId) : "", tower, date.ToDateTime().ToString("dddd, d MMMM yyyy"), title, data.time > 0 ? "in " + (data.time / 60) + ":" + (data.time % 60).ToString("00") : "", data.composer.Length > 0 ? "Composed by " + data.composer : "" })
				{
					if (line.Length > 0)
						text.AppendLine(line);
				}
				text.Append(PealUI.BandText(database, data));
				pealDetails.Text = text.ToString();
			}
			// Destruct runs whether or not the lookup succeeded.
			peal.Destruct();
			pealDetails.Visible = expanded;
			expandBtn.Text = expanded ? "é" : "ê";
			Height = expanded ? Module1.expandedHeight : Module1.collapsedHeight;
		}

		protected unsafe void openBtn_Click(object sender, System.EventArgs e)
		{
			Duco.ObjectId id = new Duco.ObjectId(pealId);
			PealUI.ShowPeal(database, FindForm().MdiParent, &id);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ) {
				if(components != null) components.Dispose();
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
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.expandBtn = new System.Windows.Forms.Button();
			this.pealSummary = new System.Windows.Forms.Label();
			this.pealDetails = new System.Windows.Forms.RichTextBox();
			System.Windows.Forms.Button _openBtn = new System.Windows.Forms.Button();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			_openBtn.AutoSize = true;
			_openBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			
			//
			// _openBtn
			// 
			_openBtn.Location = new System.Drawing.Point(368, 3);
			_openBtn.Name = "openBtn";
			_openBtn.Size = new System.Drawing.Size(29, 23);
			_openBtn.TabIndex = 1;
			_openBtn.Text = ">>";
			_openBtn.UseVisualStyleBackColor = true;
			_openBtn.Click += new System.EventHandler(this.openBtn_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.expandBtn, 1, 0);
			this.tableLayoutPanel1.Controls.Add(_openBtn, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.pealSummary, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.pealDetails, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 2;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(400, 30);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// expandBtn
			// 
			this.expandBtn.AutoSize = true;
			this.expandBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.expandBtn.Font = new System.Drawing.Font("Wingdings", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
			this.expandBtn.Location = new System.Drawing.Point(337, 3);
			this.expandBtn.MinimumSize = new System.Drawing.Size(25, 23);
			this.expandBtn.Name = "expandBtn";
			this.expandBtn.Size = new System.Drawing.Size(25, 23);
			this.expandBtn.TabIndex = 2;
			this.expandBtn.Text = "ê";
			this.expandBtn.UseVisualStyleBackColor = true;
			this.expandBtn.Click += new System.EventHandler(this.expandBtn_Click);
			// 
			// pealSummary
			// 
			this.pealSummary.AutoSize = true;
			this.pealSummary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pealSummary.Location = new System.Drawing.Point(3, 7);
			this.pealSummary.Margin = new System.Windows.Forms.Padding(3, 7, 3, 7);
			this.pealSummary.Name = "pealSummary";
			this.pealSummary.Size = new System.Drawing.Size(328, 15);
			this.pealSummary.TabIndex = 0;
			this.pealSummary.Text = "1 Peal summary";
			// 
			// pealDetails
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.pealDetails, 3);
			this.pealDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pealDetails.Location = new System.Drawing.Point(3, 32);
			this.pealDetails.Name = "pealDetails";
			this.pealDetails.ReadOnly = true;
			this.pealDetails.Size = new System.Drawing.Size(394, 1);
			this.pealDetails.TabIndex = 3;
			this.pealDetails.Text = "";
			// 
			// PealSummaryControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CausesValidation = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.MinimumSize = new System.Drawing.Size(550, 30);
			this.Name = "PealSummaryControl";
			this.Size = new System.Drawing.Size(400, 30);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		protected DatabaseManager database;
		protected uint pealId;
		private System.ComponentModel.Container components;
	}
}
