/*
 * A window that counts method alphabet completions from the database under the user's statistic
 * filters and lists them in a sortable grid. The form owns one native filter object for its
 * lifetime, bound to the database when the form is built and freed when it is disposed. Each run
 * copies the two settings into an args object and passes it to a background worker, which builds a
 * native alphabet result and returns it in the same object. A request made while a run is busy
 * only sets a flag, and the completion handler then starts a fresh run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public partial class AlphabetsUI : Form
    {
        private DatabaseManager database;
        /// <summary>
        /// Native filter object owned by this form; every generation reads it, and it is freed only
        /// through ReleaseFilters.
        /// </summary>
        private unsafe Duco.StatisticFilters* filters;

        /// <summary>
        /// The filters are created and bound to the database before InitializeComponent, so they
        /// exist before Load starts the first generation.
        /// </summary>
        public unsafe AlphabetsUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            filters = (Duco.StatisticFilters*)Duco.StatisticFilters.Create().ToPointer();
            filters->SetDatabase(database.Database());
            filters->CopyToArchive();
            InitializeComponent();
        }

        private unsafe void DeleteStatisticFilters(Duco.StatisticFilters* theFilters) => Duco.StatisticFilters.Delete(theFilters);

        /// <summary>
        /// The native filters are freed only when the pointer is set, and the pointer is cleared, so
        /// a second dispose frees nothing.
        /// </summary>
        private unsafe void ReleaseFilters()
        {
            if (filters != null)
            {
                DeleteStatisticFilters(filters);
                filters = null;
            }
        }

        /// <summary>
        /// The native filters are released whatever the value of disposing, and the finally block
        /// makes sure the base form is disposed even if that release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                ReleaseFilters();
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        protected void AlphabetsUI_Load(object sender, EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();
            StartGeneration();
        }

        /// <summary>
        /// While a run is busy, closing is refused and cancellation is requested. Clearing
        /// autoRestart stops the completion handler from starting another run, so the user can
        /// close once that run ends.
        /// </summary>
        protected void AlphabetsUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundGenerator.IsBusy)
            {
                backgroundGenerator.CancelAsync();
                e.Cancel = true;
                SoundUtils.PlayErrorSound();
                autoRestart = false;
            }
        }

        protected unsafe void filterBtn_Click(object sender, EventArgs e)
        {
            FiltersUI t = null;
            // The dialog gets this form's own filter pointer, which the next generation reads;
            // only OK starts a new run.
            t = new FiltersUI(filters, database);
            DialogResult ret = t.ShowDialog(this);
            if (ret == DialogResult.OK)
            {
                StartGeneration();
            }
        }

        protected void settingsUpdated(object sender, EventArgs e)
        {
            StartGeneration();
        }

        protected void dataView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumn newColumn = null;
            SortOrder newOrder;
            DucoTableSorter sorter = null;
            newColumn = dataView.Columns[e.ColumnIndex];

            newOrder = newColumn.HeaderCell.SortGlyphDirection;

            // The sort order toggles: a column with no glyph or a descending glyph sorts
            // ascending, and an ascending one turns descending.
            if (newOrder == SortOrder.None || newOrder == SortOrder.Descending)
                newOrder = SortOrder.Ascending;
            else
                newOrder = SortOrder.Descending;

            // All glyphs are cleared first so that only the clicked column shows one.
            for (int i = 0; i < dataView.Columns.Count; ++i)
                dataView.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;

            newColumn.HeaderCell.SortGlyphDirection = newOrder;
            sorter = new DucoTableSorter(false, TSortType.numberOfAlphabets);
            sorter.AddSortObject(TSortType.numberOfAlphabets, newOrder == SortOrder.Ascending, e.ColumnIndex);
            // Rows that tie on the clicked column are then ordered by article, ascending.
            sorter.AddSortObject(TSortType.article, true, -1);
            dataView.Sort(sorter);
        }

        protected unsafe void StartGeneration()
        {
            // A run cannot be restarted in place, so cancellation is requested and the completion
            // handler starts the new run.
            if (backgroundGenerator.IsBusy)
            {
                backgroundGenerator.CancelAsync();
                autoRestart = true;
            }
            else
            {
                // The settings stay disabled until the run completes. Their checked states are
                // copied into args, so the worker thread never reads the controls.
                uniqueMethods.Enabled = false;
                insideBellOnly.Enabled = false;
                dataView.Columns.Clear();
                dataView.Rows.Clear();
                AlphabetsUIArgs args = new AlphabetsUIArgs();
                args.uniqueMethods = this.uniqueMethods.Checked;
                args.alphabets = null;
                args.insideOnly = insideBellOnly.Checked;
                backgroundGenerator.RunWorkerAsync(args);
            }
        }

        /// <summary>Fills the method alphabets on the worker thread; they go back in the result.</summary>
        protected unsafe void backgroundGenerator_DoWork(object sender, DoWorkEventArgs e)
        {
            AlphabetsUIArgs args = (AlphabetsUIArgs)e.Argument;
            // The alphabet data is allocated on the worker thread and handed to the UI thread
            // through e.Result; the generator itself is deleted before returning.
            args.alphabets = (Duco.AlphabetData*)Duco.AlphabetData.Create().ToPointer();
            Duco.AlphabetGenerator* generator = (Duco.AlphabetGenerator*)Duco.AlphabetGenerator.Create(database.Database()).ToPointer();
            generator->Query(filters, args.uniqueMethods, args.insideOnly, args.alphabets);
            Module1.delete(generator, (ulong)sizeof(Duco.AlphabetGenerator));
            e.Result = args;
        }

        /// <summary>Starts again where asked to; else shows the alphabets and the number complete, and lets the settings change again.</summary>
        protected unsafe void backgroundGenerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AlphabetsUIArgs args = (AlphabetsUIArgs)e.Result;
            if (autoRestart)
            {
                autoRestart = false;
                // The alphabets from this now-stale run are freed before starting again with the
                // current settings.
                Duco.AlphabetData.Delete(args.alphabets);
                StartGeneration();
                return;
            }
            // The title shows the completion count returned by AlphabetGrid.Show as it fills the
            // grid.
            Text = "Alphabet completions: " + AlphabetGrid.Show(dataView, args.alphabets) + " complete";
            uniqueMethods.Enabled = insideBellOnly.Enabled = true;
        }

        protected void dataView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e) => AlphabetGrid.OpenPerformance(database, this, dataView, e);

        private BackgroundWorker backgroundGenerator;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private DataGridView dataView;
        private bool lastDisplayedDates;
        /// <summary>
        /// Set when a generation is asked for while one is running; cleared when the completion
        /// handler consumes it or when the form tries to close.
        /// </summary>
        private bool autoRestart;
        private ToolStripMenuItem uniqueMethods;
        private ToolStripMenuItem insideBellOnly;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            ToolStrip toolStrip1;
            ToolStripDropDownButton settingsBtn;
            ToolStripButton filterBtn;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AlphabetsUI));
            this.uniqueMethods = new ToolStripMenuItem();
            this.insideBellOnly = new ToolStripMenuItem();
            this.dataView = new DataGridView();
            this.backgroundGenerator = new BackgroundWorker();
            toolStrip1 = new ToolStrip();
            filterBtn = new ToolStripButton();
            settingsBtn = new ToolStripDropDownButton();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)(this.dataView)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] { filterBtn, settingsBtn });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(458, 25);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";
            // 
            // filterBtn
            // 
            filterBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            filterBtn.Image = ((Image)(resources.GetObject("filterBtn.Image")));
            filterBtn.ImageTransparentColor = Color.Magenta;
            filterBtn.Name = "filterBtn";
            filterBtn.Size = new Size(42, 22);
            filterBtn.Text = "&Filters";
            filterBtn.Click += new EventHandler(this.filterBtn_Click);
            // 
            // settingsBtn
            // 
            settingsBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            settingsBtn.DropDownItems.AddRange(new ToolStripItem[] { this.uniqueMethods, this.insideBellOnly });
            settingsBtn.Image = ((Image)(resources.GetObject("settingsBtn.Image")));
            settingsBtn.ImageTransparentColor = Color.Magenta;
            settingsBtn.Name = "settingsBtn";
            settingsBtn.Size = new Size(62, 22);
            settingsBtn.Text = "&Settings";
            // 
            // uniqueMethods
            // 
            this.uniqueMethods.CheckOnClick = true;
            this.uniqueMethods.Name = "uniqueMethods";
            this.uniqueMethods.Size = new Size(162, 22);
            this.uniqueMethods.Text = "&Unique methods";
            this.uniqueMethods.ToolTipText = "Only use a method once - ie no method appears in two alphabets.";
            this.uniqueMethods.Click += new EventHandler(this.settingsUpdated);
            // 
            // insideBellOnly
            // 
            this.insideBellOnly.CheckOnClick = true;
            this.insideBellOnly.Name = "insideBellOnly";
            this.insideBellOnly.Size = new Size(162, 22);
            this.insideBellOnly.Text = "&Inside bell only";
            this.insideBellOnly.ToolTipText = "Only show peals where the chosen ringer is not ringing the treble or the method i"
                + "s a principle";
            this.insideBellOnly.Click += new EventHandler(this.settingsUpdated);
            // 
            // dataView
            // 
            this.dataView.AllowUserToAddRows = false;
            this.dataView.AllowUserToDeleteRows = false;
            this.dataView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dataView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataView.Dock = DockStyle.Fill;
            this.dataView.Location = new Point(0, 25);
            this.dataView.Name = "dataView";
            this.dataView.ReadOnly = true;
            this.dataView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataView.Size = new Size(458, 647);
            this.dataView.TabIndex = 4;
            this.dataView.CellDoubleClick += new DataGridViewCellEventHandler(this.dataView_CellContentDoubleClick);
            this.dataView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dataView_ColumnHeaderMouseClick);
            // 
            // backgroundGenerator
            // 
            this.backgroundGenerator.WorkerSupportsCancellation = true;
            this.backgroundGenerator.DoWork += new DoWorkEventHandler(this.backgroundGenerator_DoWork);
            this.backgroundGenerator.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundGenerator_RunWorkerCompleted);
            // 
            // AlphabetsUI
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(458, 661);
            this.Controls.Add(this.dataView);
            this.Controls.Add(toolStrip1);
            this.MinimumSize = new Size(395, 501);
            this.Name = "AlphabetsUI";
            this.Text = "Alphabet completions";
            this.Load += new EventHandler(this.AlphabetsUI_Load);
            this.FormClosing += new FormClosingEventHandler(this.AlphabetsUI_FormClosing);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)(this.dataView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    /// <summary>
    /// A single instance goes to the worker as its argument and comes back unchanged as the result,
    /// now carrying the filled alphabets.
    /// </summary>
    internal unsafe class AlphabetsUIArgs
    {
        public bool uniqueMethods;
        public bool insideOnly;
        public Duco.AlphabetData* alphabets;
    }
}
