/*
 * A window lists the towers that pass the current statistic filters, with times circled,
 * performances, first-circle date and a count for each bell. A BackgroundWorker builds the rows
 * off the UI thread. Rows arrive in ProgressChanged, which adds bell columns to the grid as
 * needed. When the worker completes, the grid is sorted. Database changes, a confirmed filter
 * dialog and the Load event all go through StartGenerator. StartGenerator restarts a busy worker
 * by cancelling it and raising restartGenerator, so only the latest request finishes. The form
 * owns the native filters block and frees it on dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using Duco;

namespace DucoUI
{
    public partial class TowersCircledUI : System.Windows.Forms.Form, RingingDatabaseObserver
    {
        protected DatabaseManager database;
        /// <summary>
        /// Native filters allocated in the constructor. FiltersUI, printing and the worker all use
        /// this same block, and ReleaseUnmanagedResources frees it.
        /// </summary>
        unsafe protected StatisticFilters* filters;
        /// <summary>
        /// Number of "BellN" columns currently in the grid, added after the five fixed columns at
        /// indices 0 to 4.
        /// </summary>
        protected UInt32 columnCount;
        protected uint totalNumberOfTowersCircled;
        /// <summary>
        /// Raised when a regeneration is requested while the worker is busy. RunWorkerCompleted
        /// reads it to start again instead of showing stale results.
        /// </summary>
        protected bool restartGenerator;
        /// <summary>
        /// True until Load runs, so StartGenerator does nothing before the form is shown.
        /// </summary>
        protected bool loading;
        /// <summary>
        /// Kept only for the pages of one print job.
        /// </summary>
        protected GenericTablePrintUtil printUtil;

        private System.ComponentModel.Container components;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.ToolStripStatusLabel towersCircled;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.DataGridViewTextBoxColumn TowerId;
        private System.Windows.Forms.DataGridViewTextBoxColumn TowerColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn CircledColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Peals;
        private System.Windows.Forms.DataGridViewTextBoxColumn dateColumn;
        private System.Windows.Forms.DataGridView circledTowerData;

        public unsafe TowersCircledUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            // Stops StartGenerator from running before the grid exists and the form has loaded.
            loading = true;
            // The block is sized 264 bytes here, and ReleaseUnmanagedResources deletes it with the
            // same size.
            filters = Module1.ConstructStatisticFilters((StatisticFilters*)Module1.@new(264ul), database.Database());
            InitializeComponent();
            columnCount = 0;
        }

        unsafe public void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            // Only performance, tower and ring changes affect circling, so other object types do
            // not cost a rebuild.
            if (type == Duco.TObjectType.kPeal || type == Duco.TObjectType.ETower || type == Duco.TObjectType.ERing)
            {
                // If the tower or ring data changes then regenerate the table.
                StartGenerator();
            }
        }

        /// <summary>
        /// On an explicit dispose, native memory and the observer registration are released before
        /// the designer components.
        /// </summary>
        private void DisposeManagedResources()
        {
            ReleaseUnmanagedResources();
            if (components != null)
            {
                components.Dispose();
            }
        }

        unsafe private void ReleaseUnmanagedResources()
        {
            // Setting filters to null after deleting it means a second release does not free the
            // block twice.
            StatisticFilters* currentFilters = filters;
            if (currentFilters != null)
            {
                Module1.DestructStatisticFilters(currentFilters);
                Module1.delete((void*)currentFilters, 264ul);
                filters = null;
            }
            database.RemoveObserver(this);
        }

        protected override void Dispose(bool disposing)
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
            }
            else
            {
                try
                {
                    ReleaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Only adds columns and never removes them. For example, with columnCount 0 and noOfBells
        /// 3, it adds Bell1, Bell2 and Bell3, headed "1" to "3", each 30 pixels wide.
        /// </summary>
        unsafe protected void CheckEnoughColumnsExist(uint noOfBells)
        {
            while(columnCount < noOfBells)
            {
                string name = String.Format("Bell{0:D}", (columnCount + 1));
                string title = System.Convert.ToString(columnCount+1);
                int col = circledTowerData.Columns.Add(name, title);

                circledTowerData.Columns[col].Width = 30;
                circledTowerData.Columns[col].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                // Programmatic sort mode sends header clicks on bell columns to
                // circledTowerData_ColumnHeaderMouseClick.
                circledTowerData.Columns[col].SortMode = DataGridViewColumnSortMode.Programmatic;
                columnCount++;
            }
        }
        // Load the initial data for the table
        protected void TowersCircledUI_Load(object sender, System.EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            loading = false;
            StartGenerator();            
            // The observer is registered after the first generation starts, and it is removed
            // again in ReleaseUnmanagedResources.
            database.AddObserver(this);
        }

        protected void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            if (e.UserState != null)
            {
                // Create a new entry
                DataGridViewRow entry = (DataGridViewRow)e.UserState;
                // The first five cells are the fixed columns. A row of 13 cells therefore needs 8
                // bell columns.
                CheckEnoughColumnsExist((uint)(entry.Cells.Count - 5));
                // Add the tower to the list.
                circledTowerData.Rows.Add(entry);
            }
        }

        protected void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run's partial rows are discarded by restarting, and StartGenerator now
            // finds the worker idle.
            if (restartGenerator)
            {
                StartGenerator();
            }
            else
            {
                circledTowerData.Refresh();
                towersCircled.Text = System.Convert.ToString(totalNumberOfTowersCircled) + " towers circled";
                DucoTableSorter sorter = new DucoTableSorter(true, Duco.TSortType.EMethodsSorter);
                // The default order is by performances (column 3), then times circled (column 2),
                // then tower name (column 1). The glyph set below matches the first key.
                sorter.AddSortObject(Duco.TSortType.EUintSorter, false, 3);
                sorter.AddSortObject(Duco.TSortType.EUintSorter, false, 2);
                sorter.AddSortObject(Duco.TSortType.EMethodsSorter, true, 1);

                circledTowerData.Sort(sorter);
                circledTowerData.Columns[3].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Descending;

                progressBar.Value = 0;
            }

        }

        /// <summary>
        /// Only Programmatic columns are sorted here: Circled, Peals, Date and the bell columns.
        /// For the others, the grid sorts itself and only the glyphs are cleared.
        /// </summary>
        protected void circledTowerData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumnCollection cols = circledTowerData.Columns;
            DataGridViewColumn headerColumn = cols[e.ColumnIndex];

            if (headerColumn.SortMode != DataGridViewColumnSortMode.Automatic)
            {
                DataGridViewColumn lastCol = circledTowerData.SortedColumn;
                if (lastCol != null && lastCol != headerColumn)
                {
                    lastCol.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
                }
                SortOrder order;
                // The new direction must be read before ResetAllSortGlyphs clears it. Ascending
                // becomes descending, and descending or none becomes ascending.
                switch (headerColumn.HeaderCell.SortGlyphDirection)
                {
                    case SortOrder.Ascending: order = SortOrder.Descending; break;
                    case SortOrder.Descending: order = SortOrder.Ascending; break;
                    default: order = SortOrder.Ascending; break;
                }

                // Reset the headers.
                ResetAllSortGlyphs();
                headerColumn.HeaderCell.SortGlyphDirection = order;

                // Ties break on performances, or on times circled when performances is the clicked
                // column.
                int secondarySortColumnIndex = 3;
                if (e.ColumnIndex == 3)
                {
                    secondarySortColumnIndex = 2;
                }

                DucoTableSorter sorter = new DucoTableSorter(order == SortOrder.Ascending, Duco.TSortType.EMethodsSorter);
                if (e.ColumnIndex == 4)
                {
                    // Date
                    sorter.AddSortObject(Duco.TSortType.EDateSorter, order == SortOrder.Ascending, e.ColumnIndex);
                }
                else
                {
                    sorter.AddSortObject(Duco.TSortType.EUintSorter, order == SortOrder.Ascending, e.ColumnIndex);
                    sorter.AddSortObject(Duco.TSortType.EUintSorter, order == SortOrder.Ascending, secondarySortColumnIndex);
                    sorter.AddSortObject(Duco.TSortType.EMethodsSorter, order == SortOrder.Ascending, 1);
                }

                circledTowerData.Sort(sorter);

            }
            else
            {
                ResetAllSortGlyphs();
            }
        }

        unsafe protected void filtersBtn_Click(object sender, System.EventArgs e)
        {
            // Launch the filter UI and close if one of the buttons is pressed.
            FiltersUI config = new FiltersUI(filters, database);
            if (config.ShowDialog(this) == DialogResult.OK)
            {
                StartGenerator();
            }
        }

        
        unsafe protected void printData(object sender, PrintPageEventArgs args)
        {
            // Built on the first page of a job and reused for the following pages.
            if (printUtil == null)
            {
                printUtil = new GenericTablePrintUtil(database, args, "Towers circled by ");
                printUtil.SetObjects(circledTowerData, Module1.TheObjects(filters), TObjectType.ERinger, "", (short)5, (short)circledTowerData.Columns.Count);
            }

            printUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);

            // Clear the object at the end of the print job
            if (args.HasMorePages == false)
            {
                // Clearing it makes the next print job build a fresh one from the current grid.
                printUtil = null;
            }
        }

        protected void StartGenerator()
        {
            if (!loading)
            {
                if (backgroundWorker.IsBusy == true)
                {
                    // The worker cannot be restarted while busy. RunWorkerCompleted sees this flag
                    // after cancellation and calls back in.
                    restartGenerator = true;
                    backgroundWorker.CancelAsync();
                }
                else
                {
                    // Clear the list of towers
                    ResetAllSortGlyphs();
                    towersCircled.Text = "";
                    circledTowerData.Rows.Clear();
                    // Bell columns are removed by name from the highest down. With columnCount 3,
                    // this removes Bell3, Bell2, then Bell1, leaving the five fixed columns.
                    if (circledTowerData.Columns.Count > 4)
                    {
                        // Remove all the tower columns
                        while (columnCount > 0)
                        {
                            string name = string.Format("Bell{0:D}", (columnCount));
                            columnCount--;
                            circledTowerData.Columns.Remove(name);
                        }
                    }

                    restartGenerator = false;
                    backgroundWorker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Counts the bells of each tower the filters' ringer rang, on the worker thread: a row a
        /// tower (id, name, times circled, performances, date first circled, each bell's count).
        /// </summary>
        unsafe protected void GeneratePealData(object sender, DoWorkEventArgs e)
        {
            SortedDictionary<uint, BellCircle> circles = Circling.Towers(filters->Data);
            // Every row is padded to the widest tower. For count arrays of length 6, 8 and 10,
            // bells is 10. DefaultIfEmpty gives 0 when no tower matches instead of Max throwing.
            int bells = circles.Values.Select(circle => circle.counts.Length).DefaultIfEmpty(0).Max();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (KeyValuePair<uint, BellCircle> tower in circles)
                rows.Add(DucoUIUtils.CircleRow(tower.Key, ((TowerData)database.Database()->Data.Towers.FindObject(tower.Key)).FullName(), tower.Value, bells));
            // Rows include towers never fully circled, so the status total counts only those with
            // TimesCircled above zero. The field is written here on the worker thread and read in
            // RunWorkerCompleted.
            totalNumberOfTowersCircled = (uint)circles.Values.Count(circle => circle.TimesCircled() > 0);
            DucoUIUtils.ReportRows((BackgroundWorker)sender, e, rows);
        }

        /// <summary>Prints the table, previewed where the database settings ask for a preview.</summary>
        protected void printBtn_Click(object sender, EventArgs e)
        {
            PrintDocument document = new PrintDocument();
            document.PrintPage += printData;
            DucoUIUtils.PrintOrPreview(database, document, this);
        }

        /// <summary>Opens the circling of the row's tower by each of its ringers; wired to CellDoubleClick, as Mono raises no CellContentDoubleClick for text.</summary>
        unsafe protected void circledTowerData_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A RowIndex of -1 is a header double-click and opens nothing.
            if (e.RowIndex >= 0)
            {
                // Cell 0 is the hidden TowerId column.
                ObjectId id = new ObjectId(Convert.ToUInt32(circledTowerData.Rows[e.RowIndex].Cells[0].Value));
                new SingleTowerCirclingUI(database, &id, false) { MdiParent = MdiParent }.Show();
            }
        }

        /// <summary>
        /// Column 2 is cleared by name, and the loop from index 3 covers Peals, Date and every bell
        /// column.
        /// </summary>
        protected void ResetAllSortGlyphs()
        {
            CircledColumn.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
            Peals.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
            dateColumn.HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
            for (int i = 3; i < circledTowerData.ColumnCount; i++)
            {
                circledTowerData.Columns[i].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
            }
        }

        /// <summary>
        /// The five columns are added in the order Id, Tower, Circled, Peals, Date. Indices 0 to 4
        /// used throughout the form depend on that order. FormClosing hands the close to
        /// DucoUIUtils together with the worker.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.StatusStrip statusStrip1;
            System.Windows.Forms.ToolStripButton printBtn;
            System.Windows.Forms.ToolStrip toolStrip1;
            System.Windows.Forms.ToolStripButton filtersBtn;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TowersCircledUI));
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.towersCircled = new System.Windows.Forms.ToolStripStatusLabel();
            this.circledTowerData = new System.Windows.Forms.DataGridView();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.TowerId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TowerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CircledColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Peals = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            printBtn = new System.Windows.Forms.ToolStripButton();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            filtersBtn = new System.Windows.Forms.ToolStripButton();
            statusStrip1.SuspendLayout();
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.circledTowerData)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.towersCircled});
            statusStrip1.Location = new System.Drawing.Point(0, 396);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(1202, 22);
            statusStrip1.TabIndex = 2;
            statusStrip1.Text = "statusStrip1";
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // towersCircled
            // 
            this.towersCircled.Name = "towersCircled";
            this.towersCircled.Size = new System.Drawing.Size(1085, 17);
            this.towersCircled.Spring = true;
            this.towersCircled.Text = "Towers circled: ?";
            this.towersCircled.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // printBtn
            // 
            printBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            printBtn.Image = ((System.Drawing.Image)(resources.GetObject("printBtn.Image")));
            printBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            printBtn.Name = "printBtn";
            printBtn.Size = new System.Drawing.Size(36, 22);
            printBtn.Text = "&Print";
            printBtn.Click += new System.EventHandler(this.printBtn_Click);
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            filtersBtn,
            printBtn});
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(1202, 25);
            toolStrip1.TabIndex = 5;
            toolStrip1.Text = "toolStrip1";
            // 
            // filtersBtn
            // 
            filtersBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            filtersBtn.Image = ((System.Drawing.Image)(resources.GetObject("filtersBtn.Image")));
            filtersBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            filtersBtn.Name = "filtersBtn";
            filtersBtn.Size = new System.Drawing.Size(42, 22);
            filtersBtn.Text = "&Filters";
            filtersBtn.Click += new System.EventHandler(this.filtersBtn_Click);
            // 
            // circledTowerData
            // 
            this.circledTowerData.AllowUserToAddRows = false;
            this.circledTowerData.AllowUserToDeleteRows = false;
            this.circledTowerData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.circledTowerData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.circledTowerData.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.circledTowerData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.circledTowerData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TowerId,
            this.TowerColumn,
            this.CircledColumn,
            this.Peals,
            this.dateColumn});
            this.circledTowerData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.circledTowerData.Location = new System.Drawing.Point(0, 25);
            this.circledTowerData.Name = "circledTowerData";
            this.circledTowerData.ReadOnly = true;
            this.circledTowerData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.circledTowerData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.circledTowerData.Size = new System.Drawing.Size(1202, 393);
            this.circledTowerData.TabIndex = 0;
            this.circledTowerData.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.circledTowerData_CellContentDoubleClick);
            this.circledTowerData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.circledTowerData_ColumnHeaderMouseClick);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.GeneratePealData);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // TowerId
            // 
            this.TowerId.Frozen = true;
            this.TowerId.HeaderText = "Id";
            this.TowerId.Name = "TowerId";
            this.TowerId.ReadOnly = true;
            this.TowerId.Visible = false;
            this.TowerId.Width = 41;
            // 
            // TowerColumn
            // 
            this.TowerColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TowerColumn.HeaderText = "Tower";
            this.TowerColumn.Name = "TowerColumn";
            this.TowerColumn.ReadOnly = true;
            // 
            // CircledColumn
            // 
            this.CircledColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CircledColumn.HeaderText = "Circled";
            this.CircledColumn.Name = "CircledColumn";
            this.CircledColumn.ReadOnly = true;
            this.CircledColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.CircledColumn.ToolTipText = "Number of times this tower circled";
            this.CircledColumn.Width = 30;
            // 
            // Peals
            // 
            this.Peals.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Peals.HeaderText = "Peals";
            this.Peals.Name = "Peals";
            this.Peals.ReadOnly = true;
            this.Peals.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Peals.ToolTipText = "Number of peals in each tower";
            this.Peals.Width = 30;
            // 
            // dateColumn
            // 
            this.dateColumn.HeaderText = "Date";
            this.dateColumn.Name = "dateColumn";
            this.dateColumn.ReadOnly = true;
            this.dateColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dateColumn.ToolTipText = "Date of first circle";
            this.dateColumn.Width = 55;
            // 
            // TowersCircledUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(1202, 418);
            this.Controls.Add(this.circledTowerData);
            this.Controls.Add(statusStrip1);
            this.Controls.Add(toolStrip1);
            this.MinimumSize = new System.Drawing.Size(431, 242);
            this.Name = "TowersCircledUI";
            this.Text = "Tower circling";
            this.Load += new System.EventHandler(this.TowersCircledUI_Load);
            this.FormClosing += (sender, e) => DucoUIUtils.CloseWhenWorkerDone(this, backgroundWorker, e);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.circledTowerData)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
