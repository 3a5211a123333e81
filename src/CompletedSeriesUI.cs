/*
 * Form that lists each method series with how many of its methods have been rung, in how many
 * peals, the first and last peal dates, how many remain, and when and how quickly it was
 * completed. A background worker builds one grid row per series and hands each row to the UI
 * thread through progress reports. When the worker finishes, the grid is sorted by method count
 * and then name. Ringer or peal changes in the database rebuild the grid, or flag a rebuild if one
 * is already running. Column header clicks re-sort the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.ExceptionServices;
using Duco;

namespace DucoUI
{
	public partial class CompletedSeriesUI : Form, RingingDatabaseObserver
	{
		private DatabaseManager database;
		/// <summary>
		/// Set when a rebuild is asked for while the worker is running; RunWorkerCompleted clears
		/// it and starts the rebuild.
		/// </summary>
		private bool restartGenerator;
		
		public CompletedSeriesUI(DatabaseManager theDatabase)
		{
			database = theDatabase;
			restartGenerator = false;
			InitializeComponent();
		}
		
		/// <summary>
		/// Only ringer and peal changes trigger a rebuild; the ids are not used.
		/// </summary>
		public virtual unsafe void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
		{
			if ((type == TObjectType.kObjTypeRinger) || (type == TObjectType.kObjTypePeal))
			{
				StartGenerator();
			}
		}
		
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// Both paths remove the observer before the base dispose, and the finally blocks make
			// sure the base dispose still runs if removal throws.
			if (disposing)
			{
				try
				{
					ForceDispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					ForceDisposeUndisposed();
				}
				finally
				{
					base.Dispose(false);
				}
			}

		}
		
		private void ForceDispose()
		{
			ForceDisposeUndisposed();
			if (components != null)
			{
				components.Dispose();
			}
			GC.KeepAlive(this);
		}
		
		private void ForceDisposeUndisposed()
		{
			database.RemoveObserver(this);
		}
		
		protected void CompletedSeriesUI_Load(object sender, EventArgs e)
		{
			Icon = SystemDefaultIcon.DefaultSystemIcon();
			StartGenerator();
			database.AddObserver(this);
		}
		
		protected void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// The percentage is (i + 1) * 100 / records.Count, so record 3 of 8 reports 37.
			progressBar.Value = e.ProgressPercentage;
			// Rows are built on the worker but are only added to the grid here, on the UI thread.
			dataGridView.Rows.Add((DataGridViewRow) (e.UserState));
			GC.KeepAlive(this);
		}
		
		protected void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A pending rebuild skips sorting, because StartGenerator clears the partly filled
			// grid.
			if (restartGenerator)
			{
				restartGenerator = false;
				StartGenerator();
			}
			else
			{
				// Auto-sizing was switched off when the rebuild started and is restored here, once
				// all rows are in.
				dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
				DucoTableSorter sorter = new DucoTableSorter(false, TSortType.kSortString);
				// Sorts by methods rung (column 2) as integers, with series name (column 1)
				// breaking ties.
				sorter.AddSortObject(TSortType.kSortInt, true, 2);
				sorter.AddSortObject(TSortType.kSortString, true, 1);
				dataGridView.Sort(sorter);
				NoOfMethods.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
				progressBar.Value = 0;
			}
			GC.KeepAlive(this);
		}
		
		protected void StartGenerator()
		{
			// A running worker is not cancelled; the rebuild is deferred until it completes.
			if (backgroundWorker.IsBusy)
			{
				restartGenerator = true;
			}
			else
			{
				dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
				dataGridView.Rows.Clear();
				backgroundWorker.RunWorkerAsync(this);
			}
		}
		
		protected void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridViewColumnCollection columns = dataGridView.Columns;
			DataGridViewColumn column = columns[e.ColumnIndex];
			// The direction is read before the glyphs are reset, since the reset clears this
			// column's glyph too.
			SortOrder sortedType = column.HeaderCell.SortGlyphDirection;
			ResetProgrammicSortGlyphs();
			// Columns without programmatic sort mode, such as Series, are left to the grid's own
			// sorting.
			if (column.SortMode != DataGridViewColumnSortMode.Programmatic)
			{
				GC.KeepAlive(this);
			}
			else
			{
				ResetAllSortGlyphs();
				
				SortOrder newSort;
				// Clicking toggles the direction: an unsorted or descending column becomes
				// ascending, and an ascending one becomes descending.
				if (sortedType == SortOrder.None || sortedType == SortOrder.Descending)
				{
					newSort = SortOrder.Ascending;
				}
				else
				{
					newSort = SortOrder.Descending;
				}
				column.HeaderCell.SortGlyphDirection = newSort;
				bool forward = (newSort == SortOrder.Ascending);
				DucoTableSorter sorter = new DucoTableSorter(forward, TSortType.kSortString);
				// Columns 2, 3, 6 and 8 compare as integers, and 4, 5 and 7 compare as dates with ties
				// broken by column 6. Every case falls back to column 1. Other columns add no keys
				// beyond the sorter's defaults.
				switch (e.ColumnIndex)
				{
						case 2:
					case 3:
					case 6:
					case 8:
							sorter.AddSortObject(TSortType.kSortInt, (newSort == SortOrder.Ascending), e.ColumnIndex);
							sorter.AddSortObject(TSortType.kSortString, (newSort == SortOrder.Ascending), 1);
							break;
						case 4:
					case 5:
					case 7:
							sorter.AddSortObject(TSortType.DATE_SORT, (newSort == SortOrder.Ascending), e.ColumnIndex);
							sorter.AddSortObject(TSortType.kSortInt, (newSort == SortOrder.Ascending), 6);
							sorter.AddSortObject(TSortType.kSortString, (newSort == SortOrder.Ascending), 1);
							break;
				}
				dataGridView.Sort(sorter);
				GC.KeepAlive(this);
			}
		}
		
		/// <summary>
		/// Also clears the Series column, whose glyph the grid manages itself.
		/// </summary>
		protected void ResetAllSortGlyphs()
		{
			Seriesname.HeaderCell.SortGlyphDirection = SortOrder.None;
			ResetProgrammicSortGlyphs();
		}
		
		/// <summary>
		/// Clears only the columns that use programmatic sort mode.
		/// </summary>
		protected void ResetProgrammicSortGlyphs()
		{
			CompletedDate.HeaderCell.SortGlyphDirection = SortOrder.None;
			NoOfMethods.HeaderCell.SortGlyphDirection = SortOrder.None;
			Remaining.HeaderCell.SortGlyphDirection = SortOrder.None;
			FirstPeal.HeaderCell.SortGlyphDirection = SortOrder.None;
			PealCount.HeaderCell.SortGlyphDirection = SortOrder.None;
			LastPealColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
			DayeTakenColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Runs on the worker: for each method series, how many of its methods have been rung, in
		/// how many performances, the first and the last, how many remain, when it was completed
		/// and in how many days from its first performance. Each row goes to the UI thread with
		/// its progress.
		/// </summary>
		protected unsafe void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			RingingDatabaseData data = database.Database()->Data;
			List<IntPtr> records = data.MethodSeries.Records.ToList();
			for (int i = 0; i < records.Count; ++i)
			{
				RingingRecord* record = (RingingRecord*)records[i];
				MethodSeriesData series = (MethodSeriesData)record->Body;
				// One list of performances per method in the series; an empty list means that
				// method has not been rung.
				List<PealData>[] rung = series.PerformancesOfMethods(data, record->objectId.objectId, ObjectId.InvalidId);
				// Flattens the lists and drops duplicates, so a peal containing several of the
				// series' methods counts once. Sorting by date makes the first and last entries
				// the first and last peals.
				List<PealData> peals = rung.SelectMany(performances => performances).Distinct().OrderBy(peal => peal.date.ToDateTime()).ToList();
				PerformanceDate completed = series.CompletedDate(rung);
				DataGridViewRow row = new DataGridViewRow();
				// Cell values follow the column order, from the hidden Id to Days taken. Days
				// taken is the completion date minus the first peal date: a first peal on the 1st
				// and completion on the 11th gives 10. Blank strings fill the date and day cells
				// when there is no peal or no completion.
				row.CreateCells(dataGridView, record->objectId.objectId, series.name, rung.Count(performances => performances.Count > 0), peals.Count,
					peals.Count > 0 ? peals[0].date.ToDateTime().ToShortDateString() : "", peals.Count > 0 ? peals[peals.Count - 1].date.ToDateTime().ToShortDateString() : "",
					series.Remaining(rung), completed.Valid() ? completed.ToDateTime().ToShortDateString() : "",
					completed.Valid() ? (object)(completed.ToDateTime() - peals[0].date.ToDateTime()).Days : "");
				backgroundWorker.ReportProgress((i + 1) * 100 / records.Count, row);
			}
		}

		protected void dataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A negative row index means the header row was double-clicked. Otherwise the hidden
			// Id column gives the series to open.
			if (e.RowIndex >= 0)
				MethodSeriesUI.ShowSeries(database, MdiParent, new ObjectId(Convert.ToUInt32(dataGridView.Rows[e.RowIndex].Cells[IdColumn.Index].Value)));
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.IdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Seriesname = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.NoOfMethods = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PealCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FirstPeal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.LastPealColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Remaining = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CompletedDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DayeTakenColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			System.Windows.Forms.StatusStrip statusStrip1 = new System.Windows.Forms.StatusStrip();
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(this.dataGridView, 0, 0);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 2;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
			tableLayoutPanel1.Size = new System.Drawing.Size(845, 370);
			tableLayoutPanel1.TabIndex = 1;
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.IdColumn,
			this.Seriesname,
			this.NoOfMethods,
			this.PealCount,
			this.FirstPeal,
			this.LastPealColumn,
			this.Remaining,
			this.CompletedDate,
			this.DayeTakenColumn});
			this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView.Location = new System.Drawing.Point(3, 3);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			this.dataGridView.Size = new System.Drawing.Size(839, 342);
			this.dataGridView.TabIndex = 1;
			this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentDoubleClick);
			this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
			// 
			// statusStrip1
			// 
			statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.progressBar});
			statusStrip1.Location = new System.Drawing.Point(0, 348);
			statusStrip1.Name = "statusStrip1";
			statusStrip1.Size = new System.Drawing.Size(845, 22);
			statusStrip1.TabIndex = 2;
			statusStrip1.Text = "statusStrip1";
			// 
			// progressBar
			// 
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(100, 16);
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// IdColumn
			// 
			this.IdColumn.HeaderText = "Id";
			this.IdColumn.Name = "IdColumn";
			this.IdColumn.ReadOnly = true;
			this.IdColumn.Visible = false;
			this.IdColumn.Width = 41;
			// 
			// Seriesname
			// 
			this.Seriesname.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Seriesname.HeaderText = "Series";
			this.Seriesname.Name = "Seriesname";
			this.Seriesname.ReadOnly = true;
			// 
			// NoOfMethods
			// 
			this.NoOfMethods.DividerWidth = 2;
			this.NoOfMethods.HeaderText = "Methods";
			this.NoOfMethods.Name = "NoOfMethods";
			this.NoOfMethods.ReadOnly = true;
			this.NoOfMethods.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.NoOfMethods.Width = 75;
			// 
			// PealCount
			// 
			this.PealCount.HeaderText = "No of peals";
			this.PealCount.Name = "PealCount";
			this.PealCount.ReadOnly = true;
			this.PealCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.PealCount.Width = 86;
			// 
			// FirstPeal
			// 
			this.FirstPeal.HeaderText = "First peal";
			this.FirstPeal.Name = "FirstPeal";
			this.FirstPeal.ReadOnly = true;
			this.FirstPeal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.FirstPeal.Width = 74;
			// 
			// LastPealColumn
			// 
			this.LastPealColumn.DividerWidth = 2;
			this.LastPealColumn.HeaderText = "Last peal";
			this.LastPealColumn.Name = "LastPealColumn";
			this.LastPealColumn.ReadOnly = true;
			this.LastPealColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.LastPealColumn.Width = 77;
			// 
			// Remaining
			// 
			this.Remaining.DividerWidth = 2;
			this.Remaining.HeaderText = "Remaining";
			this.Remaining.Name = "Remaining";
			this.Remaining.ReadOnly = true;
			this.Remaining.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.Remaining.Width = 84;
			// 
			// CompletedDate
			// 
			this.CompletedDate.HeaderText = "Completed";
			this.CompletedDate.Name = "CompletedDate";
			this.CompletedDate.ReadOnly = true;
			this.CompletedDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.CompletedDate.Width = 82;
			// 
			// DayeTakenColumn
			// 
			this.DayeTakenColumn.HeaderText = "Days taken";
			this.DayeTakenColumn.Name = "DayeTakenColumn";
			this.DayeTakenColumn.ReadOnly = true;
			this.DayeTakenColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.DayeTakenColumn.Width = 86;
			// 
			// CompletedSeriesUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(845, 370);
			this.Controls.Add(statusStrip1);
			this.Controls.Add(tableLayoutPanel1);
			this.Name = "CompletedSeriesUI";
			this.Text = "Peals in methods in Method Series";
			this.Load += new System.EventHandler(this.CompletedSeriesUI_Load);
			tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			statusStrip1.ResumeLayout(false);
			statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private DataGridView dataGridView;
		private BackgroundWorker backgroundWorker;
		private ToolStripProgressBar progressBar;
		private DataGridViewTextBoxColumn IdColumn;
		private DataGridViewTextBoxColumn Seriesname;
		private DataGridViewTextBoxColumn NoOfMethods;
		private DataGridViewTextBoxColumn PealCount;
		private DataGridViewTextBoxColumn FirstPeal;
		private DataGridViewTextBoxColumn LastPealColumn;
		private DataGridViewTextBoxColumn Remaining;
		private DataGridViewTextBoxColumn CompletedDate;
		private DataGridViewTextBoxColumn DayeTakenColumn;
		private System.ComponentModel.Container components;
	}
}
