/*
 * Shows a grid with one row per month and one column per day, filled with a per-day count from
 * Circling.Days over the filtered data, and reports how often the whole year has been circled. The
 * constructor allocates native filters. Load builds the 12 rows and 31 columns, then starts a
 * BackgroundWorker. GenerateStats computes the counts off the screen's thread and writes each
 * month into the grid through Invoke; StatsCompleted then reads the totals back out of the grid. A
 * restart request while the worker runs cancels it and sets restartGenerator, so the completion
 * handler launches a fresh run. Disposal detaches the observer, cancels the worker and frees the
 * filters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI;

public partial class YearCirclingUI : Form, RingingDatabaseObserver
{
    /// <summary>
    /// Source of the filter data and the observer registration; shared with the print path.
    /// </summary>
    protected DatabaseManager database;

    /// <summary>
    /// Native filter block owned by this form: allocated in the constructor, read by the worker
    /// thread and the print path, lent to the filters dialog, and freed in ReleaseResources.
    /// </summary>
    protected unsafe StatisticFilters* filters;

    protected Container components;

    /// <summary>
    /// Lowest count over the 365 non-leap days, recomputed from the grid after each completed run.
    /// </summary>
    protected int noOfTimesYearCircled;

    /// <summary>
    /// How many of those days share that lowest count.
    /// </summary>
    protected int noOfDaysRemaining;

    /// <summary>
    /// Set when a run is requested while the worker is still busy. StatsCompleted clears it and
    /// starts the new run once the cancelled one has finished.
    /// </summary>
    protected bool restartGenerator;

    /// <summary>
    /// True from construction until Load, so StartGenerator does nothing before the grid's rows and
    /// columns exist.
    /// </summary>
    protected bool loading;

    protected BackgroundWorker statsGenerator;

    /// <summary>
    /// Rows are months in calendar order and columns are days, so cell [month - 1, day - 1] holds
    /// one date's count; every method indexes it that way.
    /// </summary>
    protected DataGridView yearCirclingData;

    protected ToolStripProgressBar progressBar;

    protected ToolStripStatusLabel yearCircledEditor;

    private ToolStripButton printBtn;

    private ToolStripStatusLabel remainingDaysEditor;

    /// <summary>
    /// Builds the native filters and wires the worker's events; the observer is only registered
    /// later, in Load.
    /// </summary>
    public unsafe YearCirclingUI(DatabaseManager theDatabase)
    {
        database = theDatabase;
        loading = true;
        bool constructed = false;
        try
        {
            InitializeComponent();
            // The filter block lives in native memory, and ConstructStatisticFilters initialises
            // it in place over the database.
            StatisticFilters* memory = (StatisticFilters*)Module1.@new(sizeof(StatisticFilters));
            bool filtersCreated = false;
            StatisticFilters* createdFilters;
            try
            {
                // A null allocation leaves filters null rather than throwing.
                if (memory != null)
                {
                    createdFilters = Module1.ConstructStatisticFilters(memory, database.Database());
                    filtersCreated = true;
                }
                else
                {
                    createdFilters = null;
                    filtersCreated = true;
                }
            }
            finally
            {
                // filtersCreated stays false only when construction threw, and then the raw block
                // is freed so it does not leak.
                if (!filtersCreated)
                {
                    Module1.delete((void*)memory, sizeof(StatisticFilters));
                }
            }
            filters = createdFilters;
            statsGenerator.DoWork += GenerateStats;
            statsGenerator.RunWorkerCompleted += StatsCompleted;
            statsGenerator.ProgressChanged += statsGenerator_ProgressChanged;
            // GC.KeepAlive keeps the form reachable up to this point; the same call closes most
            // methods here.
            GC.KeepAlive(this);
            constructed = true;
        }
        finally
        {
            // If any step above threw, the half-built form is disposed before the exception
            // propagates.
            if (!constructed)
            {
                base.Dispose(true);
            }
        }
    }

    /// <summary>
    /// Peal and tower changes are the only ones that restart the statistics; every other object
    /// type is ignored.
    /// </summary>
    public virtual unsafe void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
    {
        if (type == TObjectType.kPeal || type == TObjectType.kTower)
        {
            // A running worker cannot be restarted directly, so it is cancelled and flagged;
            // StatsCompleted then starts the new run.
            if (statsGenerator.IsBusy)
            {
                statsGenerator.CancelAsync();
                restartGenerator = true;
            }
            else
            {
                StartGenerator();
            }
        }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Managed teardown runs only on an explicit dispose, and base.Dispose still runs if
        // ReleaseResources throws.
        if (disposing)
        {
            try
            {
                ReleaseResources();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }

    /// <summary>
    /// The observer is removed first so that no DatabaseChanged call can restart the worker during
    /// teardown. The filters are finalised with DestructStatisticFilters before their memory is
    /// freed, and are skipped when null.
    /// </summary>
    private unsafe void ReleaseResources()
    {
        database.RemoveObserver(this);
        statsGenerator.CancelAsync();
        StatisticFilters* filtersToFree = filters;
        if (filtersToFree != null)
        {
            Module1.DestructStatisticFilters(filtersToFree);
            Module1.delete((void*)filtersToFree, sizeof(StatisticFilters));
            filters = null;
        }
        Container container = components;
        if (container != null)
        {
            container.Dispose();
        }
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The pointer must reference a null-terminated string; SetMonthNames passes a pinned month
    /// name. Rows are appended, so the call order fixes each month's row index.
    /// </summary>
    protected unsafe void CreateMonthRow(char* name)
    {
        DataGridViewRow dataGridViewRow = new DataGridViewRow();
        dataGridViewRow.HeaderCell.Value = new string(name);
        yearCirclingData.Rows.Add(dataGridViewRow);
        GC.KeepAlive(this);
    }

    protected void StatsCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Selection is cleared on every completion, cancelled or not, so no cell is left looking
        // selected.
        yearCirclingData.ClearSelection();
        // A pending restart wins over showing totals, because this grid was filled for data or
        // filters that have since changed.
        if (restartGenerator)
        {
            restartGenerator = false;
            StartGenerator();
        }
        else if (!e.Cancelled)
        {
            // The counts are read from the grid before SetBlanks shades the impossible dates, and
            // both must finish before the labels below use the fields.
            progressBar.Value = 0;
            SetNumberOfTimesYearCircled();
            SetBlanks();
            // For example, if every day has at least 3 and some days have exactly 3, the label
            // reads "Year circled 3 times".
            switch (noOfTimesYearCircled)
            {
                case 0:
                    yearCircledEditor.Text = "Year not circled";
                    break;
                case 1:
                    yearCircledEditor.Text = "Year circled once";
                    break;
                default:
                    yearCircledEditor.Text = "Year circled " + Convert.ToString(noOfTimesYearCircled) + " times";
                    break;
            }
            switch (noOfDaysRemaining)
            {
                case 0:
                    remainingDaysEditor.Text = "365 days remaining";
                    break;
                case 1:
                    remainingDaysEditor.Text = "One day remaining";
                    break;
                default:
                    remainingDaysEditor.Text = Convert.ToString(noOfDaysRemaining) + " days remaining";
                    break;
            }
        }
        GC.KeepAlive(this);
    }

    protected void statsGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // Progress from a run being cancelled is dropped, so the bar does not move for results
        // that will be discarded.
        if (statsGenerator.CancellationPending)
        {
            GC.KeepAlive(this);
            return;
        }
        // Values above 100 would be outside the bar's range, so they are capped at 100.
        if (e.ProgressPercentage > 100)
        {
            progressBar.Value = 100;
        }
        else
        {
            progressBar.Value = e.ProgressPercentage;
        }
        GC.KeepAlive(this);
    }

    protected void conducted_CheckedChanged(object sender, EventArgs e)
    {
        StartGenerator();
    }

    /// <summary>
    /// The dialog receives the same native filter block, and statistics are regenerated only when
    /// it closes with OK.
    /// </summary>
    protected unsafe void filtersBtn_Click(object sender, EventArgs e)
    {
        if (new FiltersUI(filters, database).ShowDialog(this) == DialogResult.OK)
        {
            StartGenerator();
        }
    }

    protected void ringerSelector_SelectedIndexChanged(object sender, EventArgs e)
    {
        StartGenerator();
    }

    protected void AddDayToStats(BackgroundWorker worker, uint month, uint day, uint pealCount, [MarshalAs(UnmanagedType.U1)] bool firstPealWasThisYear)
    {
        // Month and day are 1-based and become row and column indices; day 1 of month 1 is cell
        // [0, 0].
        DataGridViewCell dataGridViewCell = yearCirclingData.Rows[(int)month - 1].Cells[(int)day - 1];
        dataGridViewCell.Value = Convert.ToString(pealCount);
        // Days whose first performance fell in the current calendar year are shown in the
        // highlight colours with a tooltip; ClearRow undoes this.
        if (firstPealWasThisYear)
        {
            dataGridViewCell.Style.ForeColor = SystemColors.HighlightText;
            dataGridViewCell.Style.BackColor = SystemColors.Highlight;
            dataGridViewCell.ToolTipText = "First peal was this year";
        }
        GC.KeepAlive(this);
    }

    protected void YearCirclingUI_Load(object sender, EventArgs e)
    {
        Icon = SystemDefaultIcon.DefaultSystemIcon();
        // loading must be cleared before StartGenerator, which is a no-op while it is set. Columns
        // and rows must exist before the worker indexes cells.
        loading = false;
        database.AddObserver(this);
        CreateColumns();
        SetMonthNames();
        StartGenerator();
    }

    /// <summary>
    /// Counts the performances of each day of the year on the worker thread, and writes each
    /// month's counts to the grid on the screen's thread.
    /// </summary>
    protected unsafe void GenerateStats(object sender, DoWorkEventArgs e)
    {
        BackgroundWorker worker = (BackgroundWorker)sender;
        // Keys hold month * 100 + day, so key 1225 is month 12, day 25, and 229 is 29 February.
        SortedDictionary<int, (uint count, int firstYear)> days = Circling.Days(filters->Data);
        for (uint month = 1; month <= 12; ++month)
        {
            // Cancellation is checked once per month, so a cancel takes effect between months.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            // Invoke runs the grid writes on the form's thread and blocks until they are done, so
            // the captured loop variable month still holds this iteration's value.
            Invoke((Action)(() =>
            {
                foreach (KeyValuePair<int, (uint count, int firstYear)> day in days.Where(day => day.Key / 100 == month))
                    AddDayToStats(worker, month, (uint)day.Key % 100, day.Value.count, day.Value.firstYear == DateTime.Today.Year);
            }));
            // Integer progress: month 1 reports 8, month 3 reports 25 and month 12 reports 100.
            worker.ReportProgress((int)month * 100 / 12);
        }
    }

    /// <summary>
    /// The year is circled as many times as its least rung day, 29 February aside; the days rung
    /// that few times are those remaining to the next circle.
    /// </summary>
    protected void SetNumberOfTimesYearCircled()
    {
        List<int> counts = new List<int>();
        for (int month = 1; month <= 12; ++month)
        {
            // 2001 is not a leap year, so February yields 28 cells and 29 February never affects
            // the total; 365 counts are collected.
            for (int day = 1; day <= DateTime.DaysInMonth(2001, month); ++day)
            {
                int count;
                // An empty or non-numeric cell fails to parse and leaves count at 0, so a day
                // never rung holds the year at "not circled".
                int.TryParse(Convert.ToString(yearCirclingData.Rows[month - 1].Cells[day - 1].Value), out count);
                counts.Add(count);
            }
        }
        noOfTimesYearCircled = counts.Min();
        // This is at least 1, since the minimum was taken from the same list.
        noOfDaysRemaining = counts.Count(count => count == noOfTimesYearCircled);
    }

    protected unsafe void SetMonthNames()
    {
        for (int month = 1; month <= 12; ++month)
        {
            // The month name is pinned so its characters can be passed as a pointer. It comes from
            // the current culture, so the row headers follow the user's locale.
            fixed (char* name = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month))
                CreateMonthRow(name);
        }
    }

    /// <summary>Prints the grid, previewed where the database settings ask for a preview.</summary>
    protected void printBtn_Click(object sender, EventArgs e)
    {
        PrintDocument document = new PrintDocument();
        document.PrintPage += printData;
        DucoUIUtils.PrintOrPreview(database, document, this);
    }

    /// <summary>
    /// Runs per printed page. The ringer is read from the filters, and the totals are those of the
    /// last completed run. The print helper is disposed after each page.
    /// </summary>
    protected unsafe void printData(object sender, PrintPageEventArgs args)
    {
        using (PrintYearCirclingUtil printUtil = new PrintYearCirclingUtil(database, args))
        {
            ObjectId ringer = new ObjectId(Circling.Ringer(filters->Data));
            printUtil.SetObjects(yearCirclingData, &ringer, (uint)noOfDaysRemaining, (uint)noOfTimesYearCircled, filters->Data.conductorEnabled);
            printUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
        }
    }

    /// <summary>
    /// Adds the 31 day columns in order, so column index = day - 1. All of them share one centred
    /// cell style.
    /// </summary>
    protected void CreateColumns()
    {
        DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
        dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn, "Column1", "1st", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn2, "Column2", "2nd", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn3, "Column3", "3rd", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn4, "Column4", "4th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn5, "Column5", "5th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn6, "Column6", "6th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn7, "Column7", "7th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn8, "Column8", "8th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn9, "Column9", "9th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn10 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn10, "Column10", "10th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn11 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn11, "Column11", "11th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn12 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn12, "Column12", "12th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn13 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn13, "Column13", "13th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn14 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn14, "Column14", "14th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn15 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn15, "Column15", "15th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn16 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn16, "Column16", "16th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn17 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn17, "Column17", "17th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn18 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn18, "Column18", "18th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn19 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn19, "Column19", "19th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn20 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn20, "Column20", "20th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn21 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn21, "Column21", "21st", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn22 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn22, "Column22", "22nd", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn23 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn23, "Column23", "23rd", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn24 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn24, "Column24", "24th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn25 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn25, "Column25", "25th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn26 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn26, "Column26", "26th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn27 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn27, "Column27", "27th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn28 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn28, "Column28", "28th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn29 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn29, "Column29", "29th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn30 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn30, "Column30", "30th", dataGridViewCellStyle);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn31 = new DataGridViewTextBoxColumn();
        InitColumn(dataGridViewTextBoxColumn31, "Column31", "31st", dataGridViewCellStyle);
    }

    /// <summary>
    /// Sorting is disabled because sorting would reorder the rows, and every other method relies on
    /// row index = month - 1.
    /// </summary>
    protected void InitColumn(DataGridViewTextBoxColumn theColumn, string name, string text, DataGridViewCellStyle style)
    {
        theColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        theColumn.DefaultCellStyle = style;
        theColumn.HeaderText = text;
        theColumn.MaxInputLength = 3;
        theColumn.Name = name;
        theColumn.ReadOnly = true;
        theColumn.Width = 35;
        theColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        yearCirclingData.Columns.Add(theColumn);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Shades the dates that do not exist: 30 and 31 February and the 31st of April, June,
    /// September and November. 29 February stays open.
    /// </summary>
    protected void SetBlanks()
    {
        SetBlank(2u, 30u);
        SetBlank(4u, 31u);
        SetBlank(6u, 31u);
        SetBlank(9u, 31u);
        SetBlank(11u, 31u);
    }

    /// <summary>
    /// Shades columns maxDays - 1 through 30, i.e. days maxDays..31. For example, (2, 30) shades
    /// columns 29 and 30. Values above 31 shade nothing.
    /// </summary>
    protected void SetBlank(uint month, uint maxDays)
    {
        DataGridViewRow dataGridViewRow = yearCirclingData.Rows[(int)month - 1];
        if (maxDays <= 31)
        {
            do
            {
                uint column = maxDays - 1;
                maxDays++;
                dataGridViewRow.Cells[(int)column].Style.BackColor = SystemColors.ControlDark;
            }
            while (maxDays <= 31);
        }
        GC.KeepAlive(this);
    }

    /// <summary>
    /// February is cleared through day 29. Shading on the impossible dates is left as set. Any
    /// exception, such as the rows not existing yet, is swallowed, so a failed clear never stops a
    /// run.
    /// </summary>
    protected void ClearAll()
    {
        try
        {
            ClearRow(1u, 31u);
            ClearRow(2u, 29u);
            ClearRow(3u, 31u);
            ClearRow(4u, 30u);
            ClearRow(5u, 31u);
            ClearRow(6u, 30u);
            ClearRow(7u, 31u);
            ClearRow(8u, 31u);
            ClearRow(9u, 30u);
            ClearRow(10u, 31u);
            ClearRow(11u, 30u);
            ClearRow(12u, 31u);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Walks the columns from maxDays - 1 down to 0. The maxDays &gt; 0 test stops the unsigned
    /// counter before it would wrap.
    /// </summary>
    protected void ClearRow(uint month, uint maxDays)
    {
        DataGridViewRow dataGridViewRow = yearCirclingData.Rows[(int)month - 1];
        if (maxDays > 0)
        {
            do
            {
                // Each cell is reset to empty text, no tooltip and the grid's default colours,
                // undoing any highlight from AddDayToStats.
                uint column = maxDays - 1;
                maxDays--;
                DataGridViewCell dataGridViewCell = dataGridViewRow.Cells[(int)column];
                dataGridViewCell.Value = "";
                dataGridViewCell.ToolTipText = "";
                dataGridViewCell.Style.BackColor = yearCirclingData.DefaultCellStyle.BackColor;
                dataGridViewCell.Style.ForeColor = yearCirclingData.DefaultCellStyle.ForeColor;
            }
            while (maxDays > 0);
        }
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Clears the grid and starts the worker, or, if it is busy, cancels it and defers the start to
    /// StatsCompleted. Before Load nothing happens.
    /// </summary>
    protected void StartGenerator()
    {
        if (!loading)
        {
            ClearAll();
            noOfTimesYearCircled = 0;
            progressBar.Value = 0;
            if (!statsGenerator.IsBusy)
            {
                statsGenerator.RunWorkerAsync();
            }
            else
            {
                statsGenerator.CancelAsync();
                restartGenerator = true;
            }
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Builds the status strip, the toolbar with the filters and print buttons, the docked grid and
    /// the cancellable, progress-reporting worker. It hooks Load, and routes FormClosing through
    /// DucoUIUtils.CloseWhenWorkerDone with the worker.
    /// </summary>
    private void InitializeComponent()
    {
        progressBar = new ToolStripProgressBar();
        yearCircledEditor = new ToolStripStatusLabel();
        remainingDaysEditor = new ToolStripStatusLabel();
        printBtn = new ToolStripButton();
        yearCirclingData = new DataGridView();
        statsGenerator = new BackgroundWorker();
        StatusStrip statusStrip = new StatusStrip();
        ToolStrip toolStrip = new ToolStrip();
        ToolStripButton toolStripButton = new ToolStripButton();
        statusStrip.SuspendLayout();
        toolStrip.SuspendLayout();
        ((ISupportInitialize)yearCirclingData).BeginInit();
        SuspendLayout();
        statusStrip.Items.AddRange(new ToolStripItem[3] { progressBar, yearCircledEditor, remainingDaysEditor });
        statusStrip.Location = new Point(0, 323);
        statusStrip.Name = "statusStrip1";
        statusStrip.Size = new Size(1209, 22);
        statusStrip.TabIndex = 3;
        statusStrip.Text = "statusStrip1";
        progressBar.Name = "progressBar";
        progressBar.Size = new Size(100, 16);
        yearCircledEditor.Name = "yearCircledEditor";
        yearCircledEditor.Size = new Size(88, 17);
        yearCircledEditor.Text = "Year not circled";
        remainingDaysEditor.Name = "remainingDaysEditor";
        remainingDaysEditor.Size = new Size(1004, 17);
        remainingDaysEditor.Spring = true;
        remainingDaysEditor.Text = "365 days left";
        remainingDaysEditor.TextAlign = ContentAlignment.MiddleRight;
        toolStrip.GripStyle = ToolStripGripStyle.Hidden;
        toolStrip.Items.AddRange(new ToolStripItem[2] { toolStripButton, printBtn });
        toolStrip.Location = new Point(0, 0);
        toolStrip.Name = "toolStrip1";
        toolStrip.Size = new Size(1209, 25);
        toolStrip.TabIndex = 5;
        toolStrip.Text = "toolStrip1";
        toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        toolStripButton.ImageTransparentColor = Color.Magenta;
        toolStripButton.Name = "filtersBtn";
        toolStripButton.Size = new Size(42, 22);
        toolStripButton.Text = "&Filters";
        toolStripButton.ToolTipText = "Set performance filters";
        toolStripButton.Click += new EventHandler(filtersBtn_Click);
        printBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
        printBtn.ImageTransparentColor = Color.Magenta;
        printBtn.Name = "printBtn";
        printBtn.Size = new Size(36, 22);
        printBtn.Text = "&Print";
        printBtn.Click += new EventHandler(printBtn_Click);
        yearCirclingData.AllowUserToAddRows = false;
        yearCirclingData.AllowUserToDeleteRows = false;
        yearCirclingData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
        yearCirclingData.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
        yearCirclingData.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
        yearCirclingData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        yearCirclingData.Dock = DockStyle.Fill;
        yearCirclingData.Location = new Point(0, 25);
        yearCirclingData.Name = "yearCirclingData";
        yearCirclingData.ReadOnly = true;
        yearCirclingData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
        yearCirclingData.Size = new Size(1209, 298);
        yearCirclingData.TabIndex = 2;
        statsGenerator.WorkerReportsProgress = true;
        statsGenerator.WorkerSupportsCancellation = true;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoScroll = true;
        ClientSize = new Size(1209, 345);
        Controls.Add(yearCirclingData);
        Controls.Add(statusStrip);
        Controls.Add(toolStrip);
        MinimumSize = new Size(575, 350);
        Name = "YearCirclingUI";
        Text = "Year circling";
        Load += new EventHandler(YearCirclingUI_Load);
        FormClosing += (sender, e) => DucoUIUtils.CloseWhenWorkerDone(this, statsGenerator, e);
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        toolStrip.ResumeLayout(false);
        toolStrip.PerformLayout();
        ((ISupportInitialize)yearCirclingData).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
