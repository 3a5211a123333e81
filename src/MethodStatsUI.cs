/*
 * Shows performance statistics under a set of filters in four tabbed grids: per method, per method
 * name, per method type and per stage. One BackgroundWorker builds the rows for the selected tab.
 * StartGenerator clears that tab's grid when its generated flag is false and calls Restart. DoWork
 * builds rows on the worker thread, ProgressChanged adds them on the UI thread to the grid named
 * by state, and RunWorkerCompleted sorts the grid, sets the flag and returns to Idle, or starts
 * the table waiting in nextState. The form owns an unmanaged StatisticFilters, registers as a
 * database observer on Load, and releases both in DestroyAllHandles.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Linq;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public partial class MethodStatsUI : Form, RingingDatabaseObserver
    {
        /// <summary>
        /// Tabs are added as Methods, Names, Types, Stages, so StartGenerator's SelectedIndex cases
        /// 0 to 3 follow that order, not the pages' TabIndex values.
        /// </summary>
        protected TabControl tabbedControl;
        private DataGridViewTextBoxColumn namePealCount;
        private DataGridViewTextBoxColumn namesChangesColumn;
        private DataGridViewTextBoxColumn nameTimeColumn;
        private DataGridViewTextBoxColumn typesCount;
        private DataGridViewTextBoxColumn typesChangesColumn;
        private DataGridViewTextBoxColumn typeTimeColumn;
        private DataGridViewTextBoxColumn stagesCount;
        private DataGridViewTextBoxColumn stagesChangesColumn;
        private DataGridViewTextBoxColumn stagesTimeColumn;
        /// <summary>
        /// Hidden column 0 of methodData; it holds the method id that the double-click handler
        /// reads back.
        /// </summary>
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn MethodName;
        private DataGridViewTextBoxColumn methodCount;
        private DataGridViewTextBoxColumn methodsChangesColumn;
        private DataGridViewTextBoxColumn methodTimeColumn;
        /// <summary>
        /// The table a worker run is building; Idle means no run is active or pending.
        /// </summary>
        protected enum TState
        {
            Idle,
            EMethods,
            ENames,
            ETypes,
            EStages
        }
        /// <summary>
        /// Carries the wanted table to the worker as e.Argument, so DoWork reads its case from here
        /// rather than from state.
        /// </summary>
        private class MethodStatsUIArgs
        {
            public TState newState;
        }
        /// <summary>
        /// Set in Restart only when a run actually starts, and reset to Idle on completion;
        /// ProgressChanged picks the target grid from it.
        /// </summary>
        protected TState state;
        #region Variables
        private DatabaseManager database;
        /// <summary>
        /// Unmanaged filters owned by this form; created in the constructor, passed by pointer to
        /// FiltersUI for editing, and freed and nulled in DestroyAllHandles.
        /// </summary>
        private unsafe Duco.StatisticFilters* filters;
        #endregion
        #region Properties
        private DataGridView methodData;
        private DataGridView nameData;
        private DataGridView typesData;
        private DataGridView stagesData;
        private ToolStripProgressBar progressBar;
        /// <summary>
        /// A single worker serves all four tables, so only one table is built at a time and
        /// requests for another go through cancellation.
        /// </summary>
        private BackgroundWorker backgroundGenerator;
        private System.ComponentModel.IContainer components = null;
        #endregion
        /// <summary>
        /// The table asked for while the worker was busy; RunWorkerCompleted starts it. Idle means
        /// nothing is waiting.
        /// </summary>
        private TState nextState;
        /// <summary>
        /// Each flag is true once its table finished an uncancelled run; clearing a flag makes the
        /// next StartGenerator for that tab rebuild it.
        /// </summary>
        private bool methodsGenerated;
        private bool namesGenerated;
        private bool typesGenerated;
        private bool stagesGenerated;

        /// <summary>
        /// Builds the form with its own filters, then fills them from the caller's newFilters;
        /// later edits through the Filters button change only this form's copy.
        /// </summary>
        public unsafe MethodStatsUI(DatabaseManager theDatabase, Duco.StatisticFilters* newFilters)
        {
            database = theDatabase;
            methodsGenerated = false;
            typesGenerated = false;
            stagesGenerated = false;
            bool initExecuted = false;
            try
            {
                // Alloc then Construct: if Construct throws, the finally deletes the raw
                // allocation. If Alloc returns null, filters stays null.
                Duco.StatisticFilters* allocated = Duco.StatisticFilters.Alloc();
                bool constructed = false;
                try
                {
                    filters = allocated != null ? allocated->Construct(database.Database()) : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Duco.StatisticFilters.Delete(allocated);
                    }
                }
                // Runs only after filters were constructed, and fills this form's own filters from
                // the caller's.
                filters->Copy(newFilters);

                InitializeComponent();
                initExecuted = true;
            }
            finally
            {
                // If any step above throws, the base form disposal runs before the exception
                // leaves the constructor.
                if (!initExecuted)
                {
                    base.Dispose(true);
                }
            }

        }

        /// <summary>
        /// Same as the other constructor, but the filters keep their freshly constructed state.
        /// </summary>
        public unsafe MethodStatsUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            methodsGenerated = false;
            typesGenerated = false;
            stagesGenerated = false;
            bool initExecuted = false;
            try
            {
                Duco.StatisticFilters* allocated = Duco.StatisticFilters.Alloc();
                bool constructed = false;
                try
                {
                    filters = allocated != null ? allocated->Construct(database.Database()) : null;
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Duco.StatisticFilters.Delete(allocated);
                    }
                }
                InitializeComponent();
                initExecuted = true;
            }
            finally
            {
                if (!initExecuted)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Observer callback. A change to a performance or method instance invalidates all four
        /// tables. A change to a method invalidates only the stages table. Other object types are
        /// ignored. StartGenerator rebuilds only the visible tab; the others rebuild when selected.
        /// </summary>
        public virtual unsafe void DatabaseChanged(TEventType eventId, Duco.TObjectType type, Duco.ObjectId* id, Duco.ObjectId* id2)
        {
            switch (type)
            {
                case Duco.TObjectType.EMethodInstance:
                case Duco.TObjectType.EPealBase:
                    methodsGenerated = false;
                    typesGenerated = false;
                    namesGenerated = false;
                    stagesGenerated = false;
                    StartGenerator();
                    break;

                case Duco.TObjectType.EMethod:
                    stagesGenerated = false;
                    StartGenerator();
                    break;

                default:
                    break;
            }
        }

        #region Destructor
        /// <summary>
        /// The true path also disposes the designer components; the false path only unregisters and
        /// frees the filters. In both, base disposal runs in a finally, even if cleanup throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected unsafe override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool GCOnly)
        {
            if (GCOnly)
            {
                try
                {
                    basicDestroyCleanUp();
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
                    DestroyAllHandles();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Unregisters the observer, then disposes and deletes the filters. Nulling the pointer
        /// means a second call skips the freeing.
        /// </summary>
        private unsafe void DestroyAllHandles()
        {
            database.RemoveObserver(this);
            Duco.StatisticFilters* p = filters;
            if (p != null)
            {
                p->Dispose();
                Duco.StatisticFilters.Delete(p);
                filters = null;
            }
            // Keeps the form reachable until the unmanaged cleanup above has finished.
            GC.KeepAlive(this);
        }

        private void basicDestroyCleanUp()
        {
            DestroyAllHandles();
            if (components != null)
            {
                components.Dispose();
            }
            GC.KeepAlive(this);
        }

        #endregion

        /// <summary>
        /// Builds the visible tab first (Methods, index 0, as designed), then registers for
        /// database changes.
        /// </summary>
        protected void MethodStatsUI_Load(object sender, EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();

            StartGenerator();


            database.AddObserver(this);
        }

        /// <summary>
        /// FiltersUI edits this form's filters in place through the pointer. Only OK invalidates
        /// all four tables and rebuilds the current one; any other result leaves the grids as they
        /// are.
        /// </summary>
        protected unsafe void filtersBtn_Click(object sender, EventArgs e)
        {
            FiltersUI win = new FiltersUI(filters, database);
            Nullable<DialogResult> result = win.ShowDialog(this);

            if (result == DialogResult.OK)
            {
                methodsGenerated = false;
                namesGenerated = false;
                typesGenerated = false;
                stagesGenerated = false;
                StartGenerator();
            }
        }

        #region Methods Generator Methods
        /// <summary>
        /// Switching tabs builds the new table only if it is not already generated; Restart cancels
        /// a run for another table.
        /// </summary>
        protected void tabbedControl_Selected(object sender, TabControlEventArgs e)
        {
            StartGenerator();
        }

        /// <summary>
        /// Toggles the clicked column's glyph: Ascending becomes Descending, and None or Descending
        /// becomes Ascending, so a first click sorts ascending. It then sorts numerically on that
        /// column index.
        /// </summary>
        protected void nameData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            DataGridViewColumnCollection cols = nameData.Columns;
            int index = e.ColumnIndex;
            DataGridViewColumn col = cols[index];

            SortOrder next;
            switch (col.HeaderCell.SortGlyphDirection)
            {
                case SortOrder.Ascending:
                    next = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                default:
                    next = SortOrder.Ascending;
                    break;
            }
            col.HeaderCell.SortGlyphDirection = next;

            DucoTableSorter comparer = new DucoTableSorter(true, TSortType.Alphabetic);
            comparer.AddSortObject(TSortType.Numeric, next == SortOrder.Ascending, index);
            nameData.Sort(comparer);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Columns not set to Programmatic sorting, such as Changes, are sorted by the grid itself.
        /// Only the glyph on Count (column 2) is cleared, since it no longer describes the order.
        /// </summary>
        protected void methodData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            DataGridViewColumnCollection cols = methodData.Columns;
            int index = e.ColumnIndex;
            DataGridViewColumn col = cols[index];
            if (col.SortMode != DataGridViewColumnSortMode.Programmatic)
            {
                methodData.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                GC.KeepAlive(this);
            }
            else
            {
                SortOrder next;
                switch (col.HeaderCell.SortGlyphDirection)
                {
                    case SortOrder.Ascending:
                        next = SortOrder.Descending;
                        break;
                    case SortOrder.Descending:
                    default:
                        next = SortOrder.Ascending;
                        break;
                }
                col.HeaderCell.SortGlyphDirection = next;

                // Sorts numerically on the clicked column in the chosen direction, with the name
                // column (1) ascending as the tie-break. For example, two methods each rung 5
                // times appear A to Z.
                DucoTableSorter comparer = new DucoTableSorter(
                    next == SortOrder.Ascending, TSortType.Numeric);
                comparer.AddSortObject(TSortType.Numeric, next == SortOrder.Ascending, index);
                comparer.AddSortObject(TSortType.Alphabetic, true, 1);
                methodData.Sort(comparer);

                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Same glyph toggle and numeric sort as the names grid; the type name sits in the row
        /// header, not in a column.
        /// </summary>
        protected void typesData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            DataGridViewColumnCollection cols = typesData.Columns;
            int index = e.ColumnIndex;
            DataGridViewColumn col = cols[index];

            SortOrder next;
            switch (col.HeaderCell.SortGlyphDirection)
            {
                case SortOrder.Ascending:
                    next = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                default:
                    next = SortOrder.Ascending;
                    break;
            }
            col.HeaderCell.SortGlyphDirection = next;

            DucoTableSorter comparer = new DucoTableSorter(true, TSortType.Alphabetic);
            comparer.AddSortObject(TSortType.Numeric, next == SortOrder.Ascending, index);
            typesData.Sort(comparer);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Same glyph toggle and numeric sort as the names grid, applied to the stages grid.
        /// </summary>
        protected void stagesData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            DataGridViewColumnCollection cols = stagesData.Columns;
            int index = e.ColumnIndex;
            DataGridViewColumn col = cols[index];

            SortOrder next;
            switch (col.HeaderCell.SortGlyphDirection)
            {
                case SortOrder.Ascending:
                    next = SortOrder.Descending;
                    break;
                case SortOrder.Descending:
                default:
                    next = SortOrder.Ascending;
                    break;
            }
            col.HeaderCell.SortGlyphDirection = next;

            DucoTableSorter comparer = new DucoTableSorter(true, TSortType.Alphabetic);
            comparer.AddSortObject(TSortType.Numeric, next == SortOrder.Ascending, index);
            stagesData.Sort(comparer);

            GC.KeepAlive(this);
        }
        #endregion

        /// <summary>
        /// Runs on the worker thread and dispatches on the table passed in args; Idle builds
        /// nothing.
        /// </summary>
        protected void backgroundGenerator_DoWork(object sender, DoWorkEventArgs e)
        {
            MethodStatsUI.MethodStatsUIArgs args = (MethodStatsUI.MethodStatsUIArgs)e.Argument;
            switch (args.newState)
            {
                case MethodStatsUI.TState.EMethods:
                    GenerateMethodCounts(e);
                    break;
                case MethodStatsUI.TState.ENames:
                    GenerateNames(e);
                    break;
                case MethodStatsUI.TState.ETypes:
                    GenerateTypes(e);
                    break;
                case MethodStatsUI.TState.EStages:
                    GenerateStages(e);
                    break;
                default:
                    break;
            }
        }

        protected void backgroundGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The bar keeps its default 0 to 100 range, so the percentages that ReportRows reports
            // must lie within it.
            progressBar.Value = e.ProgressPercentage;

            // Rows are built on the worker thread and added here on the UI thread; the grid is
            // picked from state, which stays on the running table until completion sets it to
            // Idle. Rows of a run being cancelled are dropped.
            if (backgroundGenerator.CancellationPending)
                return;
            switch (state)
            {
                case MethodStatsUI.TState.EMethods:
                    methodData.Rows.Add((DataGridViewRow)e.UserState);
                    break;
                case MethodStatsUI.TState.ENames:
                    nameData.Rows.Add((DataGridViewRow)e.UserState);
                    break;
                case MethodStatsUI.TState.ETypes:
                    typesData.Rows.Add((DataGridViewRow)e.UserState);
                    break;
                case MethodStatsUI.TState.EStages:
                    stagesData.Rows.Add((DataGridViewRow)e.UserState);
                    break;
                default:
                    break;
            }

            GC.KeepAlive(this);
        }

        protected void backgroundGenerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled || nextState != MethodStatsUI.TState.Idle)
            {
                // A run cancelled, or asked to cancel too late, was superseded: Restart recorded
                // the wanted table in nextState, so clear it and start that table now, even the
                // same one again. The completion code below is skipped, so the cancelled table
                // keeps its generated flag false and rebuilds on next selection.
                MethodStatsUI.TState next = nextState;
                nextState = MethodStatsUI.TState.Idle;
                state = MethodStatsUI.TState.Idle;
                Restart(next);
            }
            else
            {
                // Sort the table
                switch (state)
                {
                    // Default order for methods: Count (column 2) descending, then name ascending;
                    // the glyph on Count shows this.
                    case MethodStatsUI.TState.EMethods:
                        {
                            DucoTableSorter comparer = new DucoTableSorter(
                                true, TSortType.Alphabetic);
                            comparer.AddSortObject(TSortType.Numeric, false, 2);
                            comparer.AddSortObject(TSortType.Alphabetic, true, 1);
                            methodData.Sort(comparer);
                            methodData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                            methodData.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                            methodsGenerated = true;
                            break;
                        }
                    case MethodStatsUI.TState.ENames:
                        {
                            // Column 0 is Performances, since the name is in the row header; the
                            // highest totals go first.
                            DucoTableSorter comparer = new DucoTableSorter(true, TSortType.Alphabetic);
                            comparer.AddSortObject(TSortType.Numeric, false, 0);
                            nameData.Sort(comparer);
                            nameData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                            // Mono sizes the headers to their names only when asked.
                            nameData.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
                            nameData.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                            namesGenerated = true;
                            break;
                        }
                    case MethodStatsUI.TState.ETypes:
                        {
                            DucoTableSorter comparer = new DucoTableSorter(true, TSortType.Alphabetic);
                            comparer.AddSortObject(TSortType.Numeric, false, 0);
                            typesData.Sort(comparer);
                            typesData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                            // Mono sizes the headers to their names only when asked.
                            typesData.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
                            typesData.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.Descending;
                            typesGenerated = true;
                            break;
                        }
                    case MethodStatsUI.TState.EStages:
                        {
                            // Stage rows are not re-sorted; they keep the order in which
                            // ReportRows reported them.
                            stagesData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
                            // Mono sizes the headers to their names only when asked.
                            stagesData.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
                            stagesGenerated = true;
                            break;
                        }
                    default:
                        break;
                }
                // Only an uncancelled run ends here. On the superseded path the wait cursor stays,
                // because Restart starts another run.
                state = MethodStatsUI.TState.Idle;
                Cursor = Cursors.Arrow;
                progressBar.Value = 0;
            }

            GC.KeepAlive(this);
        }

        #region Generators
        /// <summary>
        /// Clears the target grid before starting, so rows from the new run are not appended to old
        /// ones. Row headers stay at a resizable fixed width while rows arrive and are auto-sized
        /// once at completion.
        /// </summary>
        protected void StartGenerator()
        {
            switch (tabbedControl.SelectedIndex)
            {
                case 0:
                    if (!methodsGenerated)
                    {
                        methodData.Rows.Clear();
                        methodData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
                        Restart(MethodStatsUI.TState.EMethods);
                    }
                    break;
                case 1:
                    if (!namesGenerated)
                    {
                        nameData.Rows.Clear();
                        nameData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
                        Restart(MethodStatsUI.TState.ENames);
                    }
                    break;
                case 2:
                    if (!typesGenerated)
                    {
                        typesData.Rows.Clear();
                        typesData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
                        Restart(MethodStatsUI.TState.ETypes);
                    }
                    break;
                case 3:
                    if (!stagesGenerated)
                    {
                        stagesData.Rows.Clear();
                        stagesData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
                        Restart(MethodStatsUI.TState.EStages);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>Each method rung under the filters: its id, name, performances, changes and time.</summary>
        private unsafe void GenerateMethodCounts(DoWorkEventArgs e)
        {
            // Groups the filtered performances by method id. Each group becomes one MethodRow with
            // the id for hidden column 0, the name and the totals. The whole list is built on the
            // worker before ReportRows hands rows over.
            RingingDatabaseData engine = database.Database()->Data;
            DucoUIUtils.ReportRows(backgroundGenerator, e, filters->Data.Tally(peal => peal.methodId)
                .Select(method => DucoUIUtils.MethodRow(engine, method.Key, method.Value)).ToList());
        }

        /// <summary>
        /// Keys are method names. A performance whose method lookup returns null counts under "",
        /// so all such performances share one row with an empty header.
        /// </summary>
        private unsafe void GenerateNames(DoWorkEventArgs e) => GenerateTotals(e, filters->Data.Tally(peal => filters->Data.Method(peal)?.name ?? ""), name => name);

        /// <summary>
        /// As for names, but keyed by method type; missing methods fall under "".
        /// </summary>
        private unsafe void GenerateTypes(DoWorkEventArgs e) => GenerateTotals(e, filters->Data.Tally(peal => filters->Data.Method(peal)?.type ?? ""), type => type);

        /// <summary>
        /// Keys are integer orders, 0 when the method is missing, so the SortedDictionary orders
        /// them numerically: 6, 8, 10, whereas text order would put 10 first. Headers come from
        /// Settings.OrderName.
        /// </summary>
        private unsafe void GenerateStages(DoWorkEventArgs e) => GenerateTotals(e, filters->Data.Tally(peal => filters->Data.Method(peal)?.order ?? 0), database.Database()->Data.Settings.OrderName);

        /// <summary>A row for each key, named in its header: performances, changes and time.</summary>
        private void GenerateTotals<TKey>(DoWorkEventArgs e, SortedDictionary<TKey, PerformanceTally> tallies, Func<TKey, string> name)
        {
            // One row per tally key, its header text taken from name(key), built as a list and
            // passed to ReportRows.
            DucoUIUtils.ReportRows(backgroundGenerator, e, tallies.Select(pair => DucoUIUtils.TallyRow(name(pair.Key), pair.Value)).ToList());
        }

        /// <summary>
        /// Opens the method named in the row (its id is in column 0); also wired to CellDoubleClick, as
        /// Mono raises no CellContentDoubleClick for text.
        /// </summary>
        protected unsafe void methodData_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the column header row, which has no method to open.
            if (e.RowIndex >= 0)
            {
                // Reads the hidden Id cell of the clicked row. The id lives on the stack, so its
                // address is valid only for the duration of the ShowMethod call.
                ObjectId id = new ObjectId(Convert.ToUInt32(methodData.Rows[e.RowIndex].Cells[0].Value));
                MethodUI.ShowMethod(database, MdiParent, &id);
            }
        }

        protected void Restart(MethodStatsUI.TState newState)
        {
            // Asking again for the table already being built is ignored unless its cancel is
            // pending, so repeated tab or change events do not restart it. A different table while
            // the worker is busy only requests cancellation; the new run starts from
            // RunWorkerCompleted, because RunWorkerAsync cannot be called on a busy worker.
            if (state != newState || backgroundGenerator.CancellationPending)
            {
                // RunWorkerAsync cannot be called on a busy worker, so the request is recorded
                // instead and acted on by RunWorkerCompleted.
                if (backgroundGenerator.IsBusy)
                {
                    backgroundGenerator.CancelAsync();
                    nextState = newState;
                }
                else
                {
                    // state is set before the run starts, so ProgressChanged, raised later on the
                    // UI thread, already targets the new table's grid.
                    state = newState;
                    MethodStatsUIArgs args = new MethodStatsUIArgs();
                    args.newState = newState;
                    backgroundGenerator.RunWorkerAsync(args);
                    // The wait cursor stays until an uncancelled completion restores the arrow.
                    Cursor = Cursors.WaitCursor;
                }
                GC.KeepAlive(this);
            }
        }
        #endregion

        #region InitComponents
        /// <summary>
        /// Creates the four grids and their columns, the tab control, the Filters button and the
        /// progress bar, and wires the grid, tab and worker events. Form closing is handed to
        /// CloseWhenWorkerDone together with the worker.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodStatsUI));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.methodData = new System.Windows.Forms.DataGridView();
            this.typesData = new System.Windows.Forms.DataGridView();
            this.typesCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typesChangesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stagesData = new System.Windows.Forms.DataGridView();
            this.stagesCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stagesChangesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.stagesTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameData = new System.Windows.Forms.DataGridView();
            this.namePealCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.namesChangesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabbedControl = new System.Windows.Forms.TabControl();
            this.backgroundGenerator = new System.ComponentModel.BackgroundWorker();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MethodName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.methodCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.methodsChangesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.methodTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.StatusStrip statusStrip1 = new System.Windows.Forms.StatusStrip();
            System.Windows.Forms.TabPage tabMethods = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage typesPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage stagesPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage namesPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.ToolStrip toolStrip1 = new System.Windows.Forms.ToolStrip();
            ToolStripButton filtersBtn = new ToolStripButton();
            statusStrip1.SuspendLayout();
            tabMethods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.methodData)).BeginInit();
            typesPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.typesData)).BeginInit();
            stagesPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.stagesData)).BeginInit();
            namesPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nameData)).BeginInit();
            toolStrip1.SuspendLayout();
            this.tabbedControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar});
            statusStrip1.Location = new System.Drawing.Point(0, 580);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(555, 22);
            statusStrip1.TabIndex = 0;
            statusStrip1.Text = "statusStrip1";
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // tabMethods
            // 
            tabMethods.Controls.Add(this.methodData);
            tabMethods.Location = new System.Drawing.Point(4, 22);
            tabMethods.Name = "methodsPage";
            tabMethods.Padding = new System.Windows.Forms.Padding(3);
            tabMethods.Size = new System.Drawing.Size(547, 529);
            tabMethods.TabIndex = 0;
            tabMethods.Text = "Methods";
            tabMethods.UseVisualStyleBackColor = true;
            // 
            // methodData
            // 
            this.methodData.AllowUserToAddRows = false;
            this.methodData.AllowUserToDeleteRows = false;
            this.methodData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.methodData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.methodData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.methodData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Id,
            this.MethodName,
            this.methodCount,
            this.methodsChangesColumn,
            this.methodTimeColumn});
            this.methodData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.methodData.Location = new System.Drawing.Point(3, 3);
            this.methodData.Margin = new System.Windows.Forms.Padding(3, 28, 3, 3);
            this.methodData.Name = "methodData";
            this.methodData.ReadOnly = true;
            this.methodData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.methodData.Size = new System.Drawing.Size(541, 523);
            this.methodData.TabIndex = 0;
            this.methodData.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.methodData_CellContentDoubleClick);
            this.methodData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.methodData_ColumnHeaderMouseClick);
            // 
            // typesPage
            // 
            typesPage.Controls.Add(this.typesData);
            typesPage.Location = new System.Drawing.Point(4, 22);
            typesPage.Name = "typesPage";
            typesPage.Padding = new System.Windows.Forms.Padding(3);
            typesPage.Size = new System.Drawing.Size(547, 529);
            typesPage.TabIndex = 1;
            typesPage.Text = "Types";
            typesPage.UseVisualStyleBackColor = true;
            // 
            // typesData
            // 
            this.typesData.AllowUserToAddRows = false;
            this.typesData.AllowUserToDeleteRows = false;
            this.typesData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.typesData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.typesCount,
            this.typesChangesColumn,
            this.typeTimeColumn});
            this.typesData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.typesData.Location = new System.Drawing.Point(3, 3);
            this.typesData.Name = "typesData";
            this.typesData.ReadOnly = true;
            this.typesData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.typesData.Size = new System.Drawing.Size(541, 523);
            this.typesData.TabIndex = 0;
            this.typesData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.typesData_ColumnHeaderMouseClick);
            // 
            // typesCount
            // 
            this.typesCount.HeaderText = "Performances";
            this.typesCount.Name = "typesCount";
            this.typesCount.ReadOnly = true;
            this.typesCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // typesChangesColumn
            // 
            this.typesChangesColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.typesChangesColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.typesChangesColumn.HeaderText = "Changes";
            this.typesChangesColumn.Name = "typesChangesColumn";
            this.typesChangesColumn.ReadOnly = true;
            this.typesChangesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.typesChangesColumn.Width = 74;
            // 
            // typeTimeColumn
            // 
            this.typeTimeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.typeTimeColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.typeTimeColumn.HeaderText = "Time";
            this.typeTimeColumn.Name = "typeTimeColumn";
            this.typeTimeColumn.ReadOnly = true;
            this.typeTimeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.typeTimeColumn.Width = 55;
            // 
            // stagesPage
            // 
            stagesPage.Controls.Add(this.stagesData);
            stagesPage.Location = new System.Drawing.Point(4, 22);
            stagesPage.Name = "stagesPage";
            stagesPage.Padding = new System.Windows.Forms.Padding(3);
            stagesPage.Size = new System.Drawing.Size(547, 529);
            stagesPage.TabIndex = 2;
            stagesPage.Text = "Stages";
            stagesPage.UseVisualStyleBackColor = true;
            // 
            // stagesData
            // 
            this.stagesData.AllowUserToAddRows = false;
            this.stagesData.AllowUserToDeleteRows = false;
            this.stagesData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.stagesData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.stagesCount,
            this.stagesChangesColumn,
            this.stagesTimeColumn});
            this.stagesData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stagesData.Location = new System.Drawing.Point(3, 3);
            this.stagesData.Name = "stagesData";
            this.stagesData.ReadOnly = true;
            this.stagesData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.stagesData.Size = new System.Drawing.Size(541, 523);
            this.stagesData.TabIndex = 0;
            this.stagesData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.stagesData_ColumnHeaderMouseClick);
            // 
            // stagesCount
            // 
            this.stagesCount.HeaderText = "Performances";
            this.stagesCount.Name = "stagesCount";
            this.stagesCount.ReadOnly = true;
            this.stagesCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // stagesChangesColumn
            // 
            this.stagesChangesColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.stagesChangesColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.stagesChangesColumn.HeaderText = "Changes";
            this.stagesChangesColumn.Name = "stagesChangesColumn";
            this.stagesChangesColumn.ReadOnly = true;
            this.stagesChangesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.stagesChangesColumn.Width = 74;
            // 
            // stagesTimeColumn
            // 
            this.stagesTimeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.stagesTimeColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.stagesTimeColumn.HeaderText = "Time";
            this.stagesTimeColumn.Name = "stagesTimeColumn";
            this.stagesTimeColumn.ReadOnly = true;
            this.stagesTimeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.stagesTimeColumn.Width = 55;
            // 
            // namesPage
            // 
            namesPage.Controls.Add(this.nameData);
            namesPage.Location = new System.Drawing.Point(4, 22);
            namesPage.Name = "namesPage";
            namesPage.Padding = new System.Windows.Forms.Padding(3);
            namesPage.Size = new System.Drawing.Size(547, 529);
            namesPage.TabIndex = 3;
            namesPage.Text = "Names";
            namesPage.UseVisualStyleBackColor = true;
            // 
            // nameData
            // 
            this.nameData.AllowUserToAddRows = false;
            this.nameData.AllowUserToDeleteRows = false;
            this.nameData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.nameData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.nameData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.namePealCount,
            this.namesChangesColumn,
            this.nameTimeColumn});
            this.nameData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameData.Location = new System.Drawing.Point(3, 3);
            this.nameData.Name = "nameData";
            this.nameData.ReadOnly = true;
            this.nameData.Size = new System.Drawing.Size(541, 523);
            this.nameData.TabIndex = 0;
            this.nameData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.nameData_ColumnHeaderMouseClick);
            // 
            // namePealCount
            // 
            this.namePealCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.namePealCount.HeaderText = "Performances";
            this.namePealCount.Name = "namePealCount";
            this.namePealCount.ReadOnly = true;
            this.namePealCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.namePealCount.Width = 97;
            // 
            // namesChangesColumn
            // 
            this.namesChangesColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.namesChangesColumn.DefaultCellStyle = dataGridViewCellStyle5;
            this.namesChangesColumn.HeaderText = "Changes";
            this.namesChangesColumn.Name = "namesChangesColumn";
            this.namesChangesColumn.ReadOnly = true;
            this.namesChangesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.namesChangesColumn.Width = 74;
            // 
            // nameTimeColumn
            // 
            this.nameTimeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.nameTimeColumn.DefaultCellStyle = dataGridViewCellStyle6;
            this.nameTimeColumn.HeaderText = "Time";
            this.nameTimeColumn.Name = "nameTimeColumn";
            this.nameTimeColumn.ReadOnly = true;
            this.nameTimeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.nameTimeColumn.Width = 55;
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            filtersBtn});
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(555, 25);
            toolStrip1.TabIndex = 1;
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
            // tabbedControl
            // 
            this.tabbedControl.Controls.Add(tabMethods);
            this.tabbedControl.Controls.Add(namesPage);
            this.tabbedControl.Controls.Add(typesPage);
            this.tabbedControl.Controls.Add(stagesPage);
            this.tabbedControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabbedControl.Location = new System.Drawing.Point(0, 25);
            this.tabbedControl.Name = "tabbedControl";
            this.tabbedControl.SelectedIndex = 0;
            this.tabbedControl.Size = new System.Drawing.Size(555, 555);
            this.tabbedControl.TabIndex = 2;
            this.tabbedControl.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabbedControl_Selected);
            // 
            // backgroundGenerator
            // 
            this.backgroundGenerator.WorkerReportsProgress = true;
            this.backgroundGenerator.WorkerSupportsCancellation = true;
            this.backgroundGenerator.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundGenerator_DoWork);
            this.backgroundGenerator.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundGenerator_ProgressChanged);
            this.backgroundGenerator.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundGenerator_RunWorkerCompleted);
            // 
            // Id
            // 
            this.Id.HeaderText = "IdColumn";
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Visible = false;
            this.Id.Width = 76;
            // 
            // MethodName
            // 
            this.MethodName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.MethodName.HeaderText = "Name";
            this.MethodName.Name = "MethodName";
            this.MethodName.ReadOnly = true;
            this.MethodName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.MethodName.ToolTipText = "Full method name";
            // 
            // methodCount
            // 
            this.methodCount.HeaderText = "Count";
            this.methodCount.Name = "methodCount";
            this.methodCount.ReadOnly = true;
            this.methodCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.methodCount.ToolTipText = "No of performances";
            this.methodCount.Width = 60;
            // 
            // methodsChangesColumn
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.methodsChangesColumn.DefaultCellStyle = dataGridViewCellStyle7;
            this.methodsChangesColumn.HeaderText = "Changes";
            this.methodsChangesColumn.Name = "methodsChangesColumn";
            this.methodsChangesColumn.ReadOnly = true;
            this.methodsChangesColumn.Width = 74;
            // 
            // methodTimeColumn
            // 
            this.methodTimeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.methodTimeColumn.DefaultCellStyle = dataGridViewCellStyle8;
            this.methodTimeColumn.HeaderText = "Time";
            this.methodTimeColumn.Name = "methodTimeColumn";
            this.methodTimeColumn.ReadOnly = true;
            this.methodTimeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.methodTimeColumn.Width = 55;
            // 
            // MethodStatsUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 602);
            this.Controls.Add(this.tabbedControl);
            this.Controls.Add(toolStrip1);
            this.Controls.Add(statusStrip1);
            this.Name = "MethodStatsUI";
            this.Text = "Methods";
            this.Load += new System.EventHandler(this.MethodStatsUI_Load);
            this.FormClosing += (sender, e) => DucoUIUtils.CloseWhenWorkerDone(this, backgroundGenerator, e);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            tabMethods.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.methodData)).EndInit();
            typesPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.typesData)).EndInit();
            stagesPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.stagesData)).EndInit();
            namesPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nameData)).EndInit();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            this.tabbedControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
