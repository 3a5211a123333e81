/*
 * Builds a table of the methods circled under a set of statistic filters. The form keeps its own
 * native StatisticFilters copy, allocated in a constructor and freed on dispose. StartGenerator
 * clears the grid and starts a BackgroundWorker. DoWork builds one row per method and reports the
 * rows, and ProgressChanged adds them on the UI thread. RunWorkerCompleted then shows the count
 * and applies the default sort. The loading and restartGenerator flags make sure the table is only
 * built after the bell columns exist, and that a request made during a run starts a new run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public partial class MethodsCircledUI : Form
    {
        private DataGridView dataGridView;
        private GenericTablePrintUtil printUtil;
        private BackgroundWorker backgroundWorker;
        private ToolStripProgressBar progressBar;
        /// <summary>
        /// Native filters owned by this form: allocated with Module1.@new(264) and freed only
        /// through ReleaseFilters.
        /// </summary>
        private unsafe StatisticFilters* filters;
        /// <summary>
        /// Written by DoWork on the worker thread and read in RunWorkerCompleted. It counts only
        /// methods with TimesCircled above zero, so it can be lower than the number of rows.
        /// </summary>
        private uint totalNumberOfMethodsCircled;
        /// <summary>
        /// Set when a rebuild is asked for while a run is active or starting; RunWorkerCompleted
        /// checks it and starts a new run instead of finishing.
        /// </summary>
        private bool restartGenerator;
        /// <summary>
        /// Stays true until Load has added the bell columns, so StartGenerator does nothing before
        /// rows can match the columns.
        /// </summary>
        private bool loading;
        private bool startingGenerator;
        private System.ComponentModel.Container components;
        private DatabaseManager database;
        private DataGridViewTextBoxColumn idColumn;
        private DataGridViewTextBoxColumn methodColumn;
        private DataGridViewTextBoxColumn circlesColumn;
        private DataGridViewTextBoxColumn pealsColumn;
        private ToolStripStatusLabel resultsCount;
        private DataGridViewTextBoxColumn dateColumn;

        public unsafe MethodsCircledUI(DatabaseManager theDatabase, StatisticFilters* newFilters)
        {
            totalNumberOfMethodsCircled = 0;
            restartGenerator = false;
            loading = true;
            startingGenerator = false;
            database = theDatabase;
            
            InitializeComponent();
            // Raw 264-byte allocation constructed in place; ReleaseFilters must delete it with the
            // same size.
            StatisticFilters* newFilter = (StatisticFilters*)Module1.@new(264ul);
            filters = newFilter != null ? newFilter->Construct(database.Database()) : null;
            // Copies the caller's filters into this form's own copy, so the caller keeps ownership
            // of newFilters.
            filters->Assign(newFilters);
        }

        public unsafe MethodsCircledUI(DatabaseManager theDatabase)
        {
            totalNumberOfMethodsCircled = 0;
            restartGenerator = false;
            loading = true;
            startingGenerator = false;
            database = theDatabase;

            InitializeComponent();
            StatisticFilters* newFilter = (StatisticFilters*)Module1.@new(264ul);
            filters = newFilter != null ? newFilter->Construct(database.Database()) : null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing frees the native filters and the components. The finalizer path frees only
            // the native filters, and the finally blocks still run base.Dispose if the release
            // throws.
            if (disposing)
            {
                try
                {
                    this.DisposeManagedResources();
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
                    this.ReleaseFilters();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Destructs the native object and deletes it with the same size it was allocated with.
        /// Nulling the pointer makes a second call do nothing.
        /// </summary>
        private unsafe void ReleaseFilters()
        {
            if (filters != null)
            {
                filters->Destruct();
                Module1.delete(filters, 264ul);
                filters = null;
            }
        }

        private void DisposeManagedResources()
        {
            this.ReleaseFilters();
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        protected void MethodsCircledUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();

            // Bell columns must exist before loading is cleared and the first run starts, because
            // each row carries one cell per bell.
            CheckEnoughColumnsExist();
            loading = false;
            StartGenerator();
        }

        protected unsafe void filtersBtn_Click(object sender, EventArgs e)
        {
            // FiltersUI edits this form's filters in place. On OK the table is rebuilt; on cancel
            // it is left as shown.
            FiltersUI ui = new FiltersUI(filters, database);

            if (ui.ShowDialog(this) == DialogResult.OK)
            {
                StartGenerator();
            }
        }

        /// <summary>
        /// Called once per printed page. The print helper is created on the first page and kept
        /// across later pages, then dropped when no pages remain so the next print starts afresh.
        /// The column count passed includes the added bell columns.
        /// </summary>
        protected unsafe void printData(object sender, System.Drawing.Printing.PrintPageEventArgs args)
        {
            if (printUtil == null)
            {
                printUtil = new GenericTablePrintUtil(database, args, "Method circling for ");

                printUtil.SetObjects(dataGridView, filters->TheObjects(), TObjectType.TMethod,
                    "", (short)TSortType.TeMethodShortName,
                    (short)dataGridView.Columns.Count);
            }
            printUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
            if (!args.HasMorePages)
            {
                printUtil = null;
            }
        }

        /// <summary>
        /// Counts the bells of each method the filters' ringer rang, on the worker thread: a row a
        /// method (id, name, times circled, performances, date first circled, each bell's count).
        /// </summary>
        protected unsafe void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Keyed by method id in a SortedDictionary, so rows are built in ascending id order;
            // RunWorkerCompleted re-sorts them.
            SortedDictionary<uint, BellCircle> circles = Circling.Methods(filters->Data);
            RingingDatabaseData data = database.Database()->Data;
            // Each row gets one cell per bell from 1 to this number, matching the columns added by
            // CheckEnoughColumnsExist.
            int bells = (int)database.HighestValidOrderNumber();
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (KeyValuePair<uint, BellCircle> method in circles)
                rows.Add(DucoUIUtils.CircleRow(method.Key, ((MethodData)data.Methods.FindObject(method.Key)).FullName(data.Settings), method.Value, bells));
            // For example, three methods with TimesCircled values 2, 0 and 1 give a total of 2.
            totalNumberOfMethodsCircled = (uint)circles.Values.Count(circle => circle.TimesCircled() > 0);
            DucoUIUtils.ReportRows((BackgroundWorker)sender, e, rows);
        }

        /// <summary>Prints the table, previewed where the database settings ask for a preview.</summary>
        protected void printBtn_Click(object sender, EventArgs e)
        {
            PrintDocument document = new PrintDocument();
            document.PrintPage += printData;
            DucoUIUtils.PrintOrPreview(database, document, this);
        }

        /// <summary>Opens the row's method; wired to CellDoubleClick, as Mono raises no CellContentDoubleClick for text.</summary>
        protected unsafe void dataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // Cell 0 is the hidden Id column. The ObjectId is a local, so its address is valid
                // only during the ShowMethod call.
                ObjectId id = new ObjectId(Convert.ToUInt32(dataGridView.Rows[e.RowIndex].Cells[0].Value));
                MethodUI.ShowMethod(database, MdiParent, &id);
            }
        }

        protected void SelectedIndexChanged(object sender, EventArgs e)
        {
            StartGenerator();
        }

        protected void conducted_CheckedChanged(object sender, EventArgs e)
        {
            StartGenerator();
        }

        protected void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Bell columns are NotSortable and are ignored. Method uses the grid's Automatic sort,
            // so only the glyphs are cleared. Circled, Peals and Date are Programmatic and are
            // sorted here.
            DataGridViewColumnCollection myCol = dataGridView.Columns;
            DataGridViewColumn theColumn = myCol[e.ColumnIndex];
            if (theColumn.SortMode == DataGridViewColumnSortMode.NotSortable)
            {
                return;
            }
            if (theColumn.SortMode == DataGridViewColumnSortMode.Automatic)
            {
                ResetAllSortGlyphs();
                return;
            }

            DataGridViewColumn col = dataGridView.SortedColumn;
            if (col != null && col != theColumn)
            {
                col.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            SortOrder sortMode;
            // Toggles the direction: a column showing no glyph or Descending sorts Ascending, and
            // one showing Ascending sorts Descending.
            switch (theColumn.HeaderCell.SortGlyphDirection)
            {
                case SortOrder.None:
                case SortOrder.Descending:
                    sortMode = SortOrder.Ascending;
                    break;
                default:
                    sortMode = SortOrder.Descending;
                    break;
            }

            ResetAllSortGlyphs();
            theColumn.HeaderCell.SortGlyphDirection = sortMode;
            // Sets the tie-break count column. Clicking Peals (3) breaks ties on Circled (2), and
            // clicking Circled breaks ties on Peals.
            int circlesColIndex = 3;
            if (e.ColumnIndex == 3)
                circlesColIndex = 2;

            DucoTableSorter theSorter = new DucoTableSorter(sortMode == SortOrder.Ascending, TSortType.TePealShortName);
            // The Date column sorts by date alone. Either count column sorts by itself, then by
            // the other count, then by the method name in column 1.
            if (e.ColumnIndex == 4)
            {
                theSorter.AddSortObject(TSortType.TePealDate, sortMode == SortOrder.Ascending, e.ColumnIndex);
            }
            else
            {
                theSorter.AddSortObject(TSortType.TeDouble, sortMode == SortOrder.Ascending, e.ColumnIndex);
                theSorter.AddSortObject(TSortType.TeDouble, sortMode == SortOrder.Ascending, circlesColIndex);
                theSorter.AddSortObject(TSortType.TePealShortName, sortMode == SortOrder.Ascending, 1);
            }

            dataGridView.Sort(theSorter);
        }

        protected void StartGenerator()
        {
            if (loading)
            {
                return;
            }
            // A request during a run cancels it and sets restartGenerator, and RunWorkerCompleted
            // then starts the new run. This keeps two runs from overlapping.
            if (backgroundWorker.IsBusy || startingGenerator)
            {
                restartGenerator = true;
                backgroundWorker.CancelAsync();
            }
            else
            {
                // Guards against a re-entrant call while the grid is being cleared and the worker
                // started.
                startingGenerator = true;
                totalNumberOfMethodsCircled = 0;
                ResetAllSortGlyphs();

                resultsCount.Text = "";
                // Cleared before the run starts because ProgressChanged only appends rows.
                dataGridView.Rows.Clear();

                restartGenerator = false;
                backgroundWorker.RunWorkerAsync();
                startingGenerator = false;
            }
        }

        /// <summary>
        /// Adds one fixed 30-pixel, non-sortable column per bell. For example, a highest order of 8
        /// adds Bell1 to Bell8, headed "1" to "8".
        /// </summary>
        protected void CheckEnoughColumnsExist()
        {
            uint theOrder = 1;

            if (database.HighestValidOrderNumber() > 0)
            {
                while (theOrder <= database.HighestValidOrderNumber())
                {
                    var colId = dataGridView.Columns.Add(String.Format("Bell{0:D}", theOrder),
                        Convert.ToString(theOrder));
                    dataGridView.Columns[colId].Width = 30;
                    dataGridView.Columns[colId].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    dataGridView.Columns[colId].SortMode = DataGridViewColumnSortMode.NotSortable;
                    ++theOrder;
                }
            }
        }

        protected void ResetAllSortGlyphs()
        {
            for (int i = 0; i < dataGridView.ColumnCount; ++i)
            {
                dataGridView.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
            }
        }

        protected void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            // Progress reports without a UserState only move the bar. Any other report carries one
            // DataGridViewRow to add on the UI thread.
            if (e.UserState != null)
            {
                DataGridViewRow theRow = (DataGridViewRow)e.UserState;
                dataGridView.Rows.Add(theRow);
            }
        }

        protected void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Value = 0;

            // A restart was requested, so these results are stale; a new run starts and the count
            // and sort are skipped.
            if (restartGenerator)
            {
                StartGenerator();
                return;
            }

            dataGridView.Refresh();
            uint total = totalNumberOfMethodsCircled;
            // Uses the singular wording only for exactly one method.
            if (total == 1)
            {
                resultsCount.Text = Convert.ToString((uint)1) + " method circled";
            }
            else
            {
                resultsCount.Text = Convert.ToString(total) + " methods circled";
            }

            // The default order is Peals descending, then Circled descending, then method name
            // ascending.
            DucoTableSorter theSorter = new DucoTableSorter(true, TSortType.TePealShortName);
            //  First sort by number of peals (numerical) in reverse order
            theSorter.AddSortObject(TSortType.TeDouble, false, 3);
            //  Next sort by number of times circled (numerical) in reverse order
            theSorter.AddSortObject(TSortType.TeDouble, false, 2);
            //  Next sort by method name alphabetically
            theSorter.AddSortObject(TSortType.TePealShortName, true, 1);
            dataGridView.Sort(theSorter);
            // The glyph matches the default sort, so a first click on Peals switches to ascending.
            dataGridView.Columns[3].HeaderCell.SortGlyphDirection = SortOrder.Descending;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the grid, toolbar and status strip and wires the worker events. FormClosing is
        /// handed to DucoUIUtils.CloseWhenWorkerDone along with the worker.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodsCircledUI));
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.idColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.methodColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.circlesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pealsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.resultsCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            System.Windows.Forms.ToolStrip toolStrip1 = new System.Windows.Forms.ToolStrip();
            System.Windows.Forms.ToolStripButton filtersBtn = new System.Windows.Forms.ToolStripButton();
            System.Windows.Forms.ToolStripButton printBtn = new System.Windows.Forms.ToolStripButton();
            System.Windows.Forms.StatusStrip statusStrip1 = new System.Windows.Forms.StatusStrip();
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            statusStrip1.SuspendLayout();
            this.SuspendLayout();

            //
            // toolStrip1
            //
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                filtersBtn,
                printBtn});
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(723, 25);
            toolStrip1.TabIndex = 4;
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
            // dataGridView
            //
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idColumn,
            this.methodColumn,
            this.circlesColumn,
            this.pealsColumn,
            this.dateColumn});
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 25);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.Size = new System.Drawing.Size(723, 395);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(dataGridView_CellContentDoubleClick);
            this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(dataGridView_ColumnHeaderMouseClick);
            
            // 
            // idColumn
            // 
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.idColumn.DefaultCellStyle = dataGridViewCellStyle;
            this.idColumn.Frozen = true;
            this.idColumn.HeaderText = "Id";
            this.idColumn.Name = "idColumn";
            this.idColumn.ReadOnly = true;
            this.idColumn.Visible = false;
            this.idColumn.Width = 41;

            // 
            // methodColumn
            //
            this.methodColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.methodColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.methodColumn.Frozen = true;
            this.methodColumn.HeaderText = "Method";
            this.methodColumn.Name = "methodColumn";
            this.methodColumn.ReadOnly = true;
            this.methodColumn.Width = 68;

            //
            // circlesColumn
            //
            this.circlesColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.circlesColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.circlesColumn.Frozen = true;
            this.circlesColumn.HeaderText = "Circled";
            this.circlesColumn.Name = "circlesColumn";
            this.circlesColumn.ReadOnly = true;
            this.circlesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.circlesColumn.Width = 64;

            //
            // pealsColumn
            //
            this.pealsColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pealsColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.pealsColumn.Frozen = true;
            this.pealsColumn.HeaderText = "Peals";
            this.pealsColumn.Name = "pealsColumn";
            this.pealsColumn.ReadOnly = true;
            this.pealsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.pealsColumn.Width = 58;

            //
            // dateColumn
            //
            this.dateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dateColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.dateColumn.Frozen = true;
            this.dateColumn.HeaderText = "Date";
            this.dateColumn.Name = "dateColumn";
            this.dateColumn.ReadOnly = true;
            this.dateColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dateColumn.Width = 55;

            //
            // statusStrip1
            //
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.resultsCount});
            statusStrip1.Location = new System.Drawing.Point(0, 420);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(723, 22);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";

            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);

            // 
            // resultsCount
            // 
            this.resultsCount.Name = "resultsCount";
            this.resultsCount.Size = new System.Drawing.Size(606, 17);
            this.resultsCount.Spring = true;
            this.resultsCount.Text = "Number of methods circled ?";
            this.resultsCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            //
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);

            //
            // MethodsCircledUI
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(723, 442);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(toolStrip1);
            this.Controls.Add(statusStrip1);
            this.MinimumSize = new System.Drawing.Size(555, 480);
            this.Name = "MethodsCircledUI";
            this.Text = "Method circling";
            this.Load += new System.EventHandler(this.MethodsCircledUI_Load);
            this.FormClosing += (sender, e) => DucoUIUtils.CloseWhenWorkerDone(this, backgroundWorker, e);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
