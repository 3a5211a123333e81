/*
 * Shows, for each year, how many performances match the current statistic filters in each month,
 * plus the year's total and a running total. It does this on a BackgroundWorker. Load calls
 * GenerateData, DoWork tallies the filtered data into rows, ProgressChanged adds each row to the
 * grid, and RunWorkerCompleted resets the progress bar or starts a new run. The filters dialog and
 * whole-database change notifications also call GenerateData. A request made while the worker is
 * busy sets restartGenerator and cancels the run, and completion then starts it again. The native
 * filter block is allocated in the constructor and freed in ReleaseNativeResources.
 */
using Duco;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DucoUI
{
    public partial class MonthsUI : Form, RingingDatabaseObserver
    {
        private DatabaseManager database;
        /// <summary>
        /// Native filter object owned by this form; FiltersUI receives the same pointer, so edits
        /// made in the dialog change what the next run tallies.
        /// </summary>
        private unsafe Duco.StatisticFilters* filters;
        private DataGridView dataGridView;
        /// <summary>
        /// Set when a regeneration is requested while the worker is busy; RunWorkerCompleted reads
        /// it to decide whether to start over.
        /// </summary>
        private bool restartGenerator = false;
        private ToolStripProgressBar progressBar;
        private BackgroundWorker backgroundGenerator;
        private DataGridViewTextBoxColumn januaryColumn;
        private DataGridViewTextBoxColumn februaryColumn;
        private DataGridViewTextBoxColumn marchColumn;
        private DataGridViewTextBoxColumn aprilColumn;
        private DataGridViewTextBoxColumn mayColumn;
        private DataGridViewTextBoxColumn juneColumn;
        private DataGridViewTextBoxColumn julyColumn;
        private DataGridViewTextBoxColumn augustColumn;
        private DataGridViewTextBoxColumn septemberColumn;
        private DataGridViewTextBoxColumn octoberColumn;
        private DataGridViewTextBoxColumn novemberColumn;
        private DataGridViewTextBoxColumn decemberColumn;
        private DataGridViewTextBoxColumn totalColumn;
        private DataGridViewTextBoxColumn runningTotalColumn;
        private System.ComponentModel.Container components = null;

        public unsafe MonthsUI(DatabaseManager theDatabase)
        {
            this.database = theDatabase;
            try
            {
                // Allocates 264 bytes natively and constructs the filters in place. If
                // construction throws, the block is deleted before rethrowing so it does not leak.
                // A null allocation leaves filters null.
                StatisticFilters* memory = Duco.MiscWrapper.@new(264);
                StatisticFilters* createdFilters;
                try
                {
                    createdFilters = memory != null ? Duco.MiscWrapper.ConstructStatisticFilters(memory, this.database.Database()) : null;
                }
                catch
                {
                    Duco.MiscWrapper.delete(memory, 264);
                    throw;
                }
                this.filters = createdFilters;
                this.InitializeComponent();
            }
            catch
            {
                // Any failure in setup disposes the form before the exception propagates.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Called when the database observer is notified of a database change
        /// </summary>
        public unsafe virtual void DatabaseChanged(TEventType eventId, Duco.TObjectType type, ObjectId* id, ObjectId* id2)
        {
            // Only whole-database changes trigger regeneration; notifications for individual
            // objects are ignored.
            if (type == Duco.TObjectType.EAllObjects)
            {
                this.GenerateData();
            }
        }

        private unsafe void ReleaseNativeResources()
        {
            StatisticFilters* filtersToFree = this.filters;
            if (filtersToFree != null)
            {
                // Destroy and delete must use the same 264-byte size as the allocation. Nulling
                // the field afterwards makes a repeat call skip the native free, although
                // RemoveObserver still runs each time.
                Duco.MiscWrapper.DestroyStatisticFilters(filtersToFree);
                Duco.MiscWrapper.delete(filtersToFree, 264);
                this.filters = null;
            }
            this.database.RemoveObserver(this);
        }

        private void ReleaseAllResources()
        {
            this.ReleaseNativeResources();
            // Requests that any running tally stop; this does not wait for it.
            this.backgroundGenerator.CancelAsync();
            Container container = this.components;
            if (container != null)
            {
                container.Dispose();
            }
            GC.KeepAlive(this);
        }

        protected void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(MonthsUI));
            this.progressBar = new ToolStripProgressBar();
            this.dataGridView = new DataGridView();
            this.januaryColumn = new DataGridViewTextBoxColumn();
            this.februaryColumn = new DataGridViewTextBoxColumn();
            this.marchColumn = new DataGridViewTextBoxColumn();
            this.aprilColumn = new DataGridViewTextBoxColumn();
            this.mayColumn = new DataGridViewTextBoxColumn();
            this.juneColumn = new DataGridViewTextBoxColumn();
            this.julyColumn = new DataGridViewTextBoxColumn();
            this.augustColumn = new DataGridViewTextBoxColumn();
            this.septemberColumn = new DataGridViewTextBoxColumn();
            this.octoberColumn = new DataGridViewTextBoxColumn();
            this.novemberColumn = new DataGridViewTextBoxColumn();
            this.decemberColumn = new DataGridViewTextBoxColumn();
            this.totalColumn = new DataGridViewTextBoxColumn();
            this.runningTotalColumn = new DataGridViewTextBoxColumn();
            this.backgroundGenerator = new BackgroundWorker();
            StatusStrip statusStrip = new StatusStrip();
            ToolStrip toolStrip = new ToolStrip();
            ToolStripButton filtersBtn = new ToolStripButton();
            statusStrip.SuspendLayout();
            toolStrip.SuspendLayout();
            ((ISupportInitialize) this.dataGridView).BeginInit();
            base.SuspendLayout();
            ToolStripItem[] statusItems = new ToolStripItem[] { progressBar };
            statusStrip.Items.AddRange(statusItems);
            statusStrip.Location = new Point(0, 0x17c);
            statusStrip.Name = "statusStrip1";
            statusStrip.Size = new Size(0x225, 0x16);
            statusStrip.TabIndex = 1;
            statusStrip.Text = "statusStrip1";
            this.progressBar.Name = "progressBar";
            Size progressBarSize = new Size(100, 0x10);
            this.progressBar.Size = progressBarSize;
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            ToolStripItem[] toolStripItems = new ToolStripItem[] { filtersBtn };
            toolStrip.Items.AddRange(toolStripItems);
            toolStrip.Location = new Point(0, 0);
            toolStrip.Name = "toolStrip1";
            toolStrip.Size = new Size(0x225, 0x19);
            toolStrip.TabIndex = 2;
            toolStrip.Text = "toolStrip1";
            filtersBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            filtersBtn.Image = (Image) manager.GetObject("filtersBtn.Image");
            Color transparentColor = Color.Magenta;
            filtersBtn.ImageTransparentColor = transparentColor;
            filtersBtn.Name = "filtersBtn";
            Size filtersBtnSize = new Size(0x2a, 0x16);
            filtersBtn.Size = filtersBtnSize;
            filtersBtn.Text = "&Filters";
            filtersBtn.Click += new EventHandler(this.filtersBtn_Click);
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle {
                Alignment = DataGridViewContentAlignment.MiddleCenter
            };
            Color headerBackColor = SystemColors.Control;
            headerStyle.BackColor = headerBackColor;
            Font headerFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) 0));
            headerStyle.Font = headerFont;
            Color headerForeColor = SystemColors.WindowText;
            headerStyle.ForeColor = headerForeColor;
            Color headerSelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionBackColor = headerSelectionBackColor;
            Color headerSelectionForeColor = SystemColors.HighlightText;
            headerStyle.SelectionForeColor = headerSelectionForeColor;
            headerStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridView.ColumnHeadersDefaultCellStyle = headerStyle;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DataGridViewColumn[] columns = new DataGridViewColumn[] { this.januaryColumn, this.februaryColumn, this.marchColumn, this.aprilColumn, this.mayColumn, this.juneColumn, this.julyColumn, this.augustColumn, this.septemberColumn, this.octoberColumn, this.novemberColumn, this.decemberColumn, this.totalColumn, this.runningTotalColumn };
            this.dataGridView.Columns.AddRange(columns);
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle {
                Alignment = DataGridViewContentAlignment.MiddleRight
            };
            Color cellBackColor = SystemColors.Window;
            cellStyle.BackColor = cellBackColor;
            Font cellFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte) 0));
            cellStyle.Font = cellFont;
            Color cellForeColor = SystemColors.ControlText;
            cellStyle.ForeColor = cellForeColor;
            Color cellSelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionBackColor = cellSelectionBackColor;
            Color cellSelectionForeColor = SystemColors.HighlightText;
            cellStyle.SelectionForeColor = cellSelectionForeColor;
            cellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = cellStyle;
            this.dataGridView.Dock = DockStyle.Fill;
            Point gridLocation = new Point(0, 0x19);
            this.dataGridView.Location = gridLocation;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            Size gridSize = new Size(0x225, 0x15f);
            this.dataGridView.Size = gridSize;
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 1;
            this.januaryColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.januaryColumn.HeaderText = "Jan";
            this.januaryColumn.Name = "januaryColumn";
            this.januaryColumn.ReadOnly = true;
            this.januaryColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.januaryColumn.Width = 30;
            this.februaryColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.februaryColumn.HeaderText = "Feb";
            this.februaryColumn.Name = "februaryColumn";
            this.februaryColumn.ReadOnly = true;
            this.februaryColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.februaryColumn.Width = 0x1f;
            this.marchColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.marchColumn.HeaderText = "Mar";
            this.marchColumn.Name = "marchColumn";
            this.marchColumn.ReadOnly = true;
            this.marchColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.marchColumn.Width = 0x1f;
            this.aprilColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.aprilColumn.HeaderText = "Apr";
            this.aprilColumn.Name = "aprilColumn";
            this.aprilColumn.ReadOnly = true;
            this.aprilColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.aprilColumn.Width = 0x1d;
            this.mayColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.mayColumn.HeaderText = "May";
            this.mayColumn.Name = "mayColumn";
            this.mayColumn.ReadOnly = true;
            this.mayColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.mayColumn.Width = 0x21;
            this.juneColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.juneColumn.HeaderText = "Jun";
            this.juneColumn.Name = "juneColumn";
            this.juneColumn.ReadOnly = true;
            this.juneColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.juneColumn.Width = 30;
            this.julyColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.julyColumn.HeaderText = "Jul";
            this.julyColumn.Name = "julyColumn";
            this.julyColumn.ReadOnly = true;
            this.julyColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.julyColumn.Width = 0x1a;
            this.augustColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.augustColumn.HeaderText = "Aug";
            this.augustColumn.Name = "augustColumn";
            this.augustColumn.ReadOnly = true;
            this.augustColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.augustColumn.Width = 0x20;
            this.septemberColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.septemberColumn.HeaderText = "Sep";
            this.septemberColumn.Name = "septemberColumn";
            this.septemberColumn.ReadOnly = true;
            this.septemberColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.septemberColumn.Width = 0x20;
            this.octoberColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.octoberColumn.HeaderText = "Oct";
            this.octoberColumn.Name = "octoberColumn";
            this.octoberColumn.ReadOnly = true;
            this.octoberColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.octoberColumn.Width = 30;
            this.novemberColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.novemberColumn.HeaderText = "Nov";
            this.novemberColumn.Name = "novemberColumn";
            this.novemberColumn.ReadOnly = true;
            this.novemberColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.novemberColumn.Width = 0x21;
            this.decemberColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.decemberColumn.HeaderText = "Dec";
            this.decemberColumn.Name = "decemberColumn";
            this.decemberColumn.ReadOnly = true;
            this.decemberColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.decemberColumn.Width = 0x21;
            this.totalColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            DataGridViewCellStyle totalStyle = new DataGridViewCellStyle {
                Alignment = DataGridViewContentAlignment.MiddleRight
            };
            Font totalFont = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) 0));
            totalStyle.Font = totalFont;
            this.totalColumn.DefaultCellStyle = totalStyle;
            this.totalColumn.HeaderText = "Year";
            this.totalColumn.Name = "totalColumn";
            this.totalColumn.ReadOnly = true;
            this.totalColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.totalColumn.Width = 0x23;
            this.runningTotalColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.runningTotalColumn.HeaderText = "Total";
            this.runningTotalColumn.Name = "runningTotalColumn";
            this.runningTotalColumn.ReadOnly = true;
            this.runningTotalColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.runningTotalColumn.Width = 0x25;
            this.backgroundGenerator.WorkerReportsProgress = true;
            this.backgroundGenerator.WorkerSupportsCancellation = true;
            this.backgroundGenerator.DoWork += new DoWorkEventHandler(this.backgroundGenerator_DoWork);
            this.backgroundGenerator.ProgressChanged += new ProgressChangedEventHandler(this.backgroundGenerator_ProgressChanged);
            this.backgroundGenerator.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundGenerator_RunWorkerCompleted);
            SizeF scaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleDimensions = scaleDimensions;
            base.AutoScaleMode = AutoScaleMode.Font;
            Size clientSize = new Size(0x225, 0x192);
            base.ClientSize = clientSize;
            base.Controls.Add(this.dataGridView);
            base.Controls.Add(toolStrip);
            base.Controls.Add(statusStrip);
            base.Name = "MonthsUI";
            this.Text = "Month and year statistics";
            base.Load += new EventHandler(this.MonthsUI_Load);
            base.FormClosing += (sender, e) => DucoUIUtils.CloseWhenWorkerDone(this, backgroundGenerator, e);
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ((ISupportInitialize) this.dataGridView).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        protected void GenerateData()
        {
            if (this.backgroundGenerator.IsBusy)
            {
                this.restartGenerator = true;
                // Cancels the current run instead of starting a second one;
                // backgroundGenerator_RunWorkerCompleted sees restartGenerator and calls back here
                // once the worker is idle.
                this.backgroundGenerator.CancelAsync();
                GC.KeepAlive(this);
            }
            else
            {
                if (!this.backgroundGenerator.IsBusy)
                {
                    this.restartGenerator = false;
                    // Rows are cleared before the new run, because ProgressChanged appends rather
                    // than replaces.
                    this.dataGridView.Rows.Clear();
                    this.backgroundGenerator.RunWorkerAsync();
                }
                GC.KeepAlive(this);
            }
        }

        protected void MonthsUI_Load(object sender, EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();
            this.GenerateData();
            // The observer is registered only after the first run has started, so a change
            // notification cannot arrive before the form is loaded.
            this.database.AddObserver(this);
        }

        protected void settingsChanged(object sender, EventArgs e)
        {
            this.GenerateData();
        }

        protected unsafe void filtersBtn_Click(object sender, EventArgs e)
        {
            FiltersUI filtersDialog = new FiltersUI(this.filters, this.database);
            // Data is regenerated only when the dialog is accepted; Cancel leaves the grid as it
            // is.
            if (filtersDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.GenerateData();
            }
        }

        /// <summary>
        /// One row per year of performances under the filters, the year in its header: the
        /// performances of each month, the year's total and the running total.
        /// </summary>
        protected unsafe void backgroundGenerator_DoWork(object sender, DoWorkEventArgs e)
        {
            // The keys sort by year and then month, so Distinct yields years in ascending order.
            // Years of zero or less are skipped and never reach the running total. Example: 2001
            // has Mar=2 and Jul=1, and 2002 has Jan=4. The 2001 row gets Year 3 and Total 3; the
            // 2002 row gets Year 4 and Total 7.
            SortedDictionary<(int year, int month), PerformanceTally> months = this.filters->Data.Tally(peal => (peal.date.year, peal.date.month));
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            uint runningTotal = 0;
            foreach (int year in months.Keys.Select(key => key.year).Where(year => year > 0).Distinct())
            {
                // Indexes 0 to 11 are the month columns, 12 is Year and 13 is the running Total,
                // matching the 14 grid columns.
                object[] cells = new object[14];
                uint yearTotal = 0;
                for (int month = 1; month <= 12; ++month)
                {
                    PerformanceTally tally;
                    // Months with no tally show 0, and tallies for months outside 1 to 12 are
                    // never read.
                    uint count = months.TryGetValue((year, month), out tally) ? tally.count : 0;
                    cells[month - 1] = count;
                    yearTotal += count;
                }
                runningTotal += yearTotal;
                cells[12] = yearTotal;
                cells[13] = runningTotal;
                rows.Add(DucoUIUtils.NewRow(year.ToString(), cells));
            }
            DucoUIUtils.ReportRows(this.backgroundGenerator, e, rows);
        }

        protected void backgroundGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Updates that arrive after cancellation is requested are dropped, so a cancelled run
            // adds no stale rows to a grid that is about to be cleared.
            if (!this.backgroundGenerator.CancellationPending)
            {
                ToolStripProgressBar progress = this.progressBar;
                if (progress != null)
                {
                    progress.Value = e.ProgressPercentage;
                    if ((e != null) && (e.UserState != null))
                    {
                        DataGridViewRowCollection rows = this.dataGridView.Rows;
                        DataGridViewRow row = (DataGridViewRow) e.UserState;
                        rows.Add(row);
                    }
                }
            }
            GC.KeepAlive(this);
        }

        protected void backgroundGenerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On a restart request the bar is reset and a fresh run begins. A cancellation without
            // a restart leaves the bar as it was.
            if (this.restartGenerator)
            {
                this.progressBar.Value = 0;
                this.GenerateData();
            }
            else if (!e.Cancelled)
            {
                this.progressBar.Value = 0;
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // An explicit dispose also cancels the worker and disposes components. The finalizer
            // path frees only the native filters. In both cases base.Dispose runs through the
            // finally block, even if the release throws.
            if (disposing)
            {
                try
                {
                    this.ReleaseAllResources();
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
                    this.ReleaseNativeResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
