/*
 * A form that builds tower alphabets on a BackgroundWorker and shows them in a grid. Loading the
 * form, changing the setting or accepting the filters dialog each call StartGeneration.
 * StartGeneration clears the grid and starts the worker, or, when the worker is busy, requests
 * cancellation and sets autoRestart. With autoRestart set, the completion handler starts again
 * instead of showing results. The native statistic filters are made in the constructor, shared
 * with the filters dialog and the worker, and freed on dispose.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Media;
using System.Runtime.ExceptionServices;

using Duco;

namespace DucoUI
{
    /// <summary>
    /// Carries the setting into the worker and the native alphabets back out through the worker's
    /// Result.
    /// </summary>
    class TowerAlphabetsUIArgs
    {
        public bool uniqueTowers;
        public unsafe AlphabetData* alphabets;
    }
    public partial class TowerAlphabetsUI : Form
    {
        private DatabaseManager database;
        private unsafe StatisticFilters* filters;
        private BackgroundWorker backgroundGenerator;
        private IContainer components;
        private DataGridView dataView;
        private bool lastDisplayedDates;
        /// <summary>
        /// Set when a generation is asked for while the worker is busy, so that completion starts a
        /// new run.
        /// </summary>
        private bool autoRestart;
        private ToolStripMenuItem uniqueTowers;
        public unsafe TowerAlphabetsUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            autoRestart = false;

            try
            {
                // Raw memory is allocated and then constructed; if construction throws, the memory
                // is freed and the exception is rethrown.
                var memory = (StatisticFilters*)NativeMethods.New(264uL);
                StatisticFilters* newFilters = null;
                if (memory != null)
                {
                    try
                    {
                        newFilters = NativeMethods.ConstructStatisticFilters(memory, database.Database());
                    }
                    catch
                    {
                        NativeMethods.Delete((void*)memory, 264uL);
                        throw;
                    }
                }

                filters = newFilters;

                NativeMethods.InitialiseStatisticFilters(newFilters);
                InitializeComponent();
            }
            catch
            {
                // On any failure the form is disposed, which frees filters if it was set, and the
                // exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }
        private unsafe void ReleaseNativeResources()
        {
            StatisticFilters* nativeFilters = filters;
            if (nativeFilters != null)
            {
                NativeMethods.DestroyStatisticFilters(nativeFilters);
                NativeMethods.Delete((void*)nativeFilters, 264uL);
                // Cleared so that a second release does nothing.
                filters = null;
            }
            GC.KeepAlive(this);
        }
        private void ReleaseAllResources()
        {
            ReleaseNativeResources();
            IContainer container = components;
            if (container != null)
            {
                container.Dispose();
            }
            GC.KeepAlive(this);
        }
        protected void TowerAlphabetsUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();

            StartGeneration();
        }
        protected void TowerAlphabetsUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundGenerator.IsBusy)
            {
                backgroundGenerator.CancelAsync();
                // The form stays open, and the user must close it again once the worker has
                // finished.
                e.Cancel = true;
                SoundUtils.PlayErrorSound();
                // Clearing this makes completion show results rather than start another run.
                autoRestart = false;
            }
        }
        protected unsafe void filterBtn_Click(object sender, EventArgs e)
        {
            // The dialog works on the same native filters, so accepting it changes what the next
            // run uses.
            FiltersUI filtersDlg = new FiltersUI(filters, database);

            if (filtersDlg.ShowDialog(this) == DialogResult.OK)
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
            DataGridViewColumnCollection columns = dataView.Columns;
            DataGridViewColumn column = columns[e.ColumnIndex];
            SortOrder currentSortOrder = column.HeaderCell.SortGlyphDirection;
            SortOrder sortOrder;
            // Toggles: none or descending becomes ascending, and ascending becomes descending.
            if (currentSortOrder is SortOrder.None || currentSortOrder is SortOrder.Descending)
            {
                sortOrder = SortOrder.Ascending;
            }
            else
            {
                sortOrder = SortOrder.Descending;
            }
            int index = 0;
            // Clears the glyph on every column so that only the clicked column shows one.
            if (0 < dataView.Columns.Count)
            {
                do
                {
                    dataView.Columns[index].HeaderCell.SortGlyphDirection = SortOrder.None;
                    index++;
                }
                while (index < dataView.Columns.Count);
            }
            column.HeaderCell.SortGlyphDirection = sortOrder;
            // Rows are ordered by the clicked column's text, then by the header cell ascending,
            // then by this constructor's descending header-cell comparer as the last tie-break.
            DucoTableSorter tableSorter = new DucoTableSorter(headerCellAscending: false, TSortType.STRING_SORT);
            int cellNumber = e.ColumnIndex;
            byte asc = (byte)((sortOrder == SortOrder.Ascending) ? 1 : 0);
            tableSorter.AddSortObject(TSortType.STRING_SORT, asc != 0, cellNumber);
            tableSorter.AddSortObject(TSortType.HEADER_CELL_SORT, ascending: true, -1);
            dataView.Sort(tableSorter);

            GC.KeepAlive(this);
        }
        protected unsafe void StartGeneration()
        {
            if (backgroundGenerator.IsBusy)
            {
                // Only requests cancellation; the completion handler sees autoRestart and calls
                // this method again.
                backgroundGenerator.CancelAsync();
                autoRestart = true;
                return;
            }

            // Disabled so the setting cannot change during a run; it is enabled again only after
            // results are shown.
            uniqueTowers.Enabled = false;
            dataView.Columns.Clear();
            dataView.Rows.Clear();

            TowerAlphabetsUIArgs params_ = new TowerAlphabetsUIArgs();

            params_.uniqueTowers = uniqueTowers.Checked;
            params_.alphabets = null;

            backgroundGenerator.RunWorkerAsync(params_);

            GC.KeepAlive(this);
        }
        protected unsafe void backgroundGenerator_DoWork(object sender, DoWorkEventArgs e)
        {
            TowerAlphabetsUIArgs args = (TowerAlphabetsUIArgs)e.Argument;
            // Same allocate-then-construct pattern as the filters; if New returns null, alphabets
            // stays null.
            var memory = (AlphabetData*)NativeMethods.New(16uL);
            AlphabetData* alphabets = null;
            if (memory != null)
            {
                try
                {
                    alphabets = NativeMethods.ConstructAlphabetData(memory);
                }
                catch
                {
                    NativeMethods.Delete((void*)memory, 16uL);
                    throw;
                }
            }

            args.alphabets = alphabets;

            NativeMethods.GenerateTowerAlphabets(NativeMethods.GetTowersDatabase(database.Database()), filters, args.uniqueTowers, args.alphabets);

            // Returning args hands the filled alphabets pointer to the completion handler.
            e.Result = args;

            GC.KeepAlive(this);
        }
        /// <summary>Starts again where asked to; else shows the alphabets and the number complete, and lets the setting change again.</summary>
        protected unsafe void backgroundGenerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If DoWork threw, reading e.Result throws in turn.
            TowerAlphabetsUIArgs args = (TowerAlphabetsUIArgs)e.Result;
            if (autoRestart)
            {
                autoRestart = false;
                // The results of the superseded run are freed before starting again.
                AlphabetData.Delete(args.alphabets);
                StartGeneration();
                return;
            }
            Text = "Tower alphabets: " + AlphabetGrid.Show(dataView, args.alphabets) + " complete";
            uniqueTowers.Enabled = true;
        }

        protected void dataView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e) => AlphabetGrid.OpenPerformance(database, this, dataView, e);

        protected void InitializeComponent()
        {
            ToolStrip toolStrip = new ToolStrip();
            ToolStripDropDownButton settingsBtn = new ToolStripDropDownButton();
            ToolStripButton filtersBtn = new ToolStripButton();
            uniqueTowers = new ToolStripMenuItem();
            dataView = new DataGridView();
            backgroundGenerator = new BackgroundWorker();

            ComponentResourceManager resources = new ComponentResourceManager(typeof(TowerAlphabetsUI));

            toolStrip.SuspendLayout();
            ((ISupportInitialize)dataView).BeginInit();
            SuspendLayout();

            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[2]
            {
                filtersBtn,
                settingsBtn
            });
            toolStrip.Location = new Point(0, 0);
            toolStrip.Name = "toolStrip1";
            toolStrip.Size = new Size(458, 25);
            toolStrip.TabIndex = 1;
            toolStrip.Text = "toolStrip1";

            filtersBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            filtersBtn.Image = (Image)resources.GetObject("filterBtn.Image");
            filtersBtn.ImageTransparentColor = Color.Magenta;
            filtersBtn.Name = "filterBtn";
            filtersBtn.Size = new Size(42, 22);
            filtersBtn.Text = "&Filters";
            filtersBtn.Click += filterBtn_Click;

            settingsBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            settingsBtn.DropDownItems.AddRange(new ToolStripItem[1]
            {
                uniqueTowers
            });
            settingsBtn.Image = (Image)resources.GetObject("settingsBtn.Image");
            settingsBtn.ImageTransparentColor = Color.Magenta;
            settingsBtn.Name = "settingsBtn";
            settingsBtn.Size = new Size(62, 22);
            settingsBtn.Text = "&Settings";

            uniqueTowers.CheckOnClick = true;
            uniqueTowers.Name = "uniqueTowers";
            uniqueTowers.Size = new Size(180, 22);
            uniqueTowers.Text = "&Unique towers";
            uniqueTowers.ToolTipText = "Only use a method once - ie no method appears in two alphabets.";
            uniqueTowers.Click += settingsUpdated;

            dataView.AllowUserToAddRows = false;
            dataView.AllowUserToDeleteRows = false;
            dataView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataView.Dock = DockStyle.Fill;
            dataView.Location = new Point(0, 25);
            dataView.Name = "dataView";
            dataView.ReadOnly = true;
            dataView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataView.Size = new Size(458, 636);
            dataView.TabIndex = 4;
            dataView.CellDoubleClick += dataView_CellContentDoubleClick;
            dataView.ColumnHeaderMouseClick += dataView_ColumnHeaderMouseClick;

            backgroundGenerator.WorkerSupportsCancellation = true;
            backgroundGenerator.DoWork += backgroundGenerator_DoWork;
            backgroundGenerator.RunWorkerCompleted += backgroundGenerator_RunWorkerCompleted;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(458, 661);
            Controls.Add(dataView);
            Controls.Add(toolStrip);

            base.MinimumSize = new Size(395, 501);
            Name = "TowerAlphabetsUI";
            Text = "Tower alphabets";
            Load += TowerAlphabetsUI_Load;
            FormClosing += TowerAlphabetsUI_FormClosing;
            toolStrip.ResumeLayout(performLayout: false);
            toolStrip.PerformLayout();
            ((ISupportInitialize)dataView).EndInit();
            ResumeLayout(performLayout: false);
            PerformLayout();
        }
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Managed and native resources are released first, and the base disposal in
                // finally runs even if that release throws.
                try
                {
                    ReleaseAllResources();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            // The finalizer path frees only the native filters, since the components are managed
            // objects.
            try
            {
                ReleaseNativeResources();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
