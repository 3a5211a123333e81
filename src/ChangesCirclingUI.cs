/*
 * Shows a window that tallies the filtered performances by number of changes and lists each count
 * with its time, rebuilding the table when a peal changes or new filters are accepted.
 * StartGenerator clears the grid and starts the background worker. DoWork builds the rows off the
 * UI thread, ProgressChanged appends them with a progress percentage, and RunWorkerCompleted
 * resets the bar and runs once more if a request came in mid-run. Closing is refused while the
 * worker runs, after it is asked to cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public partial class ChangesCirclingUI : Form, RingingDatabaseObserver
    {
        /// <summary>
        /// Set when a rebuild is requested while the worker is busy, so that RunWorkerCompleted
        /// starts one more run.
        /// </summary>
        private bool restart;
        private DatabaseManager database;
        private StatisticFilters filters;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.ToolStripButton filtersBtn;
        private System.Windows.Forms.DataGridViewTextBoxColumn PealCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn changesColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn;
        private System.ComponentModel.Container components;

        public unsafe ChangesCirclingUI(DatabaseManager theDatabase)
        {
            restart = false;
            database = theDatabase;
            
            try
            {
                filters = new StatisticFilters(database.Database());
                InitializeComponent();
            }
            catch
            {
                // If creating the filters or the layout throws, the base form is disposed before
                // the exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        public virtual unsafe void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            // Only peal changes start a rebuild; other object types are ignored.
            if (type == TObjectType.EPeal)
                StartGenerator();
        }

        private void ReleaseFilters()
        {
            if (filters != null)
            {
                filters.Dispose();
            }
            GC.KeepAlive(this);
        }

        private void DisposeAll()
        {
            // Change notifications are stopped before the filters and components are released.
            database.RemoveObserver(this);
            ReleaseFilters();
            if (components != null)
                components.Dispose();
            GC.KeepAlive(this);
        }

        protected void InitializeComponent()
        {
            System.Windows.Forms.ToolStrip toolStrip1;
            System.Windows.Forms.StatusStrip statusStrip1;
            DataGridViewCellStyle dataGridViewCellStyle1;
            DataGridViewCellStyle dataGridViewCellStyle2;
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(ChangesCirclingUI));
            
            dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle2 = new DataGridViewCellStyle();
            progressBar = new ToolStripProgressBar();
            filtersBtn = new ToolStripButton();
            dataGridView = new DataGridView();
            backgroundWorker = new BackgroundWorker();
            PealCount = new DataGridViewTextBoxColumn();
            changesColumn = new DataGridViewTextBoxColumn();
            timeColumn = new DataGridViewTextBoxColumn();
            statusStrip1 = new StatusStrip();
            toolStrip1 = new ToolStrip();
            statusStrip1.SuspendLayout();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize) dataGridView).BeginInit();
            SuspendLayout();
            statusStrip1.Items.AddRange(new ToolStripItem[]
            {
                progressBar
            });
            statusStrip1.Location = new Point(0, 429);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(385, 22);
            statusStrip1.TabIndex = 0;
            statusStrip1.Text = "statusStrip1";
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(100, 16);
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[]
            {
                filtersBtn
            });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(385, 25);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            filtersBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            filtersBtn.Image = (Image) componentResourceManager.GetObject("filtersBtn.Image");
            filtersBtn.ImageTransparentColor = Color.Magenta;
            filtersBtn.Name = "filtersBtn";
            filtersBtn.Size = new Size(42, 22);
            filtersBtn.Text = "&Filters";
            filtersBtn.Click += filtersBtn_Click;
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.Columns.AddRange(new DataGridViewColumn[]
            {
                PealCount,
                changesColumn,
                timeColumn
            });
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.Location = new Point(0, 25);
            dataGridView.Name = "dataGridView";
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            dataGridView.Size = new Size(385, 404);
            dataGridView.TabIndex = 1;
            dataGridView.ColumnHeaderMouseClick += dataGridView_ColumnHeaderMouseClick;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            PealCount.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            PealCount.HeaderText = "Performances";
            PealCount.Name = "PealCount";
            PealCount.ReadOnly = true;
            PealCount.SortMode = DataGridViewColumnSortMode.Programmatic;
            changesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleRight;
            changesColumn.DefaultCellStyle = dataGridViewCellStyle1;
            changesColumn.HeaderText = "Changes";
            changesColumn.Name = "changesColumn";
            changesColumn.ReadOnly = true;
            changesColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            changesColumn.Width = 74;
            timeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            timeColumn.DefaultCellStyle = dataGridViewCellStyle2;
            timeColumn.HeaderText = "Time";
            timeColumn.Name = "timeColumn";
            timeColumn.ReadOnly = true;
            timeColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            timeColumn.Width = 55;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(385, 451);
            Controls.Add(dataGridView);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Name = "ChangesCirclingUI";
            Text = "Changes";
            FormClosing += ChangesCirclingUI_FormClosing;
            Load += ChangesCirclingUI_Load;
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize) dataGridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        protected void StartGenerator()
        {
            // A running worker cannot be started again, so the request is deferred to completion.
            // Several requests during one run collapse into a single rerun.
            if (backgroundWorker.IsBusy)
                restart = true;
            else
            {
                restart = false;
                // Rows are cleared only when a run starts, because ProgressChanged appends rows
                // rather than replacing them.
                dataGridView.Rows.Clear();
                backgroundWorker.RunWorkerAsync();
            }

            GC.KeepAlive(this);
        }

        protected void ChangesCirclingUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            database.AddObserver(this);
            StartGenerator();
        }

        protected void ChangesCirclingUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
                // The form stays open, and a later close succeeds once the worker has finished.
                e.Cancel = true;
            }

            GC.KeepAlive(this);
        }

        protected void filtersBtn_Click(object sender, EventArgs e)
        {
            FiltersUI filtersUI = new FiltersUI(filters, database);
            if (filtersUI.ShowDialog(this) == DialogResult.OK)
                StartGenerator();
        }

        protected void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each report carries a single prepared row in UserState, so rows appear as they
            // arrive.
            dataGridView.Rows.Add((DataGridViewRow) e.UserState);
            int percentage = e.ProgressPercentage;
            progressBar.Value = percentage;
            GC.KeepAlive(this);
        }

        protected void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Value = 0;
            // The bar is reset on every finish, but a new run starts only when a rebuild was
            // requested during this one.
            if (!restart)
                return;
            StartGenerator();
        }

        /// <summary>Counts the performances of each number of changes, on the worker thread: a row each (performances, changes, their time).</summary>
        protected void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Tally groups peals by their changes, and each entry's Value holds the count and the
            // time. Cells follow the column order of count, changes, time; for example, three
            // peals of 5040 changes give the row 3, 5040 and their time string.
            List<DataGridViewRow> rows = filters.Data.Tally(peal => peal.changes).Select(changes => DucoUIUtils.NewRow(null, changes.Value.count, changes.Key, DucoUtils.TimeString(changes.Value.time))).ToList();
            DucoUIUtils.ReportRows((BackgroundWorker)sender, e, rows);
        }

        protected void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int columnIndex = e.ColumnIndex;
            DataGridViewColumn column = dataGridView.Columns[columnIndex];
            SortOrder sortGlyphDirection = column.HeaderCell.SortGlyphDirection;
            // The sort order toggles: Ascending becomes Descending, while None or Descending
            // becomes Ascending.
            SortOrder sortOrder = sortGlyphDirection != SortOrder.None && sortGlyphDirection != SortOrder.Descending
                ? SortOrder.Descending
                : SortOrder.Ascending;
            column.HeaderCell.SortGlyphDirection = sortOrder;
            int descending = sortOrder == SortOrder.Ascending ? 0 : 1;
            // The clicked column is sorted, its time as a time and the other columns as counts.
            DucoTableSorter ducoTableSorter = new DucoTableSorter(descending != 0, TSortType.StCirclingCallsCount);
            int ascending = sortOrder == SortOrder.Ascending ? 1 : 0;
            // The sorter is built with the descending flag, and the column's sort object gets its
            // inverse. Column 2 is the time column.
            ducoTableSorter.AddSortObject(columnIndex == 2 ? TSortType.TIME_SORT : TSortType.StCirclingCallsCount, ascending != 0, columnIndex);
            dataGridView.Sort(ducoTableSorter);
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // When disposing, DisposeAll runs and the finally block still disposes the base. The
            // return skips the finalizer path below.
            if (disposing)
            {
                try
                {
                    DisposeAll();
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }

            try
            {
                // On the finalizer path, only the filters are released before the base is
                // disposed.
                ReleaseFilters();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
