/*
 * Works out method alphabets from the database on a background worker and shows them in a grid.
 * The constructor creates a native filter object bound to the database. Both the filter dialog and
 * the two settings items lead to StartGeneration. StartGeneration clears the grid, disables the
 * settings and starts the worker. If a run is already busy, it asks the worker to cancel and sets
 * autoRestart, so the completion handler throws that result away and starts a fresh run. DoWork
 * fills a native alphabet result, which the completion handler hands to the grid on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Duco;

namespace DucoUI
{
    public partial class MethodAlphabetsUI : Form
    {
        private DatabaseManager database;
        /// <summary>
        /// Native filter object owned by this form. It is handed to the filter dialog and read on
        /// the worker thread, and is freed only in MyDispose.
        /// </summary>
        private unsafe Duco.StatisticFilters* filters;
        private System.ComponentModel.BackgroundWorker backgroundGenerator;
        private IContainer components;
        private DataGridView dataView;
        private bool lastDisplayedDates;
        /// <summary>
        /// Set when a run is requested while the worker is busy, cleared on closing and consumed by
        /// the completion handler.
        /// </summary>
        private bool autoRestart;
        private ToolStripMenuItem uniqueMethods;
        private ToolStripMenuItem insideBellOnly;
        public unsafe MethodAlphabetsUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            autoRestart = false;
            try
            {
                filters = (Duco.StatisticFilters*)Duco.StatisticFilters.Create().ToPointer();
                filters->SetDatabase(database.Database());
                filters->CopyToArchive();
                InitializeComponent();
            }
            catch
            {
                // Releases the partly built form before the exception reaches the caller.
                base.Dispose(true);
                throw;
            }
        }
        private unsafe void MyDispose()
        {
            // The field is nulled after Delete, so a second disposal finds null and does nothing.
            Duco.StatisticFilters* nativeFilters = filters;
            if (nativeFilters != null)
            {
                Duco.StatisticFilters.Delete(new IntPtr(nativeFilters));
                filters = null;
            }
            GC.KeepAlive(this);
        }
        private void DisposeAll()
        {
            MyDispose();
            IContainer container = components;
            if (container != null)
            {
                container.Dispose();
            }
            GC.KeepAlive(this);
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeAll();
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
                    MyDispose();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        protected void MethodAlphabetsUI_Load(object sender, EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();
            StartGeneration();
        }
        protected void MethodAlphabetsUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while a run is busy, so the user must close again once it ends.
            // Clearing autoRestart keeps the cancelled run from starting another.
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
            if (new FiltersUI(filters, database).ShowDialog(this) == DialogResult.OK)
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
            DataGridViewColumnCollection cols = dataView.Columns;
            DataGridViewColumn col = cols[e.ColumnIndex];
            // The direction toggles: a column showing None or Descending goes to Ascending, and
            // Ascending goes to Descending.
            SortOrder toSortOrder = (col.HeaderCell.SortGlyphDirection == SortOrder.None || col.HeaderCell.SortGlyphDirection == SortOrder.Descending ? SortOrder.Ascending : SortOrder.Descending);

            // Clear the glyph on all columns.
            for (int i = 0; i < dataView.Columns.Count; i++)
                dataView.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;

            // Set the glyph on the current column.
            col.HeaderCell.SortGlyphDirection = toSortOrder;
            // Rows are ordered by the clicked column's index, in the direction chosen above.
            DucoTableSorter sorter = new DucoTableSorter(false, TSortType.SORT_TYPE_ALPHABET_NAME);
            sorter.AddSortObject(TSortType.SORT_TYPE_ALPHABET_NAME, toSortOrder == SortOrder.Ascending, e.ColumnIndex);
            sorter.AddSortObject(TSortType.SORT_TYPE_NONE, true, -1);
            dataView.Sort(sorter);

            GC.KeepAlive(this);
        }
        protected unsafe void StartGeneration()
        {
            if (backgroundGenerator.IsBusy)
            {
                // We need to cancel and restart things..
                backgroundGenerator.CancelAsync();
                // The completion handler sees this flag and calls StartGeneration again once the
                // current run ends.
                autoRestart = true;
            }
            else
            {
                // Kick off a background thread to display the data we need.
                uniqueMethods.Enabled = false;
                // Both settings stay disabled until the completion handler re-enables them, so
                // they can't change during a run.
                insideBellOnly.Enabled = false;
                dataView.Columns.Clear();
                dataView.Rows.Clear();
                MethodAlphabetsUIArgs args = new MethodAlphabetsUIArgs();
                args.uniqueMethods = uniqueMethods.Checked;
                // This stays null until DoWork allocates the result on the worker thread.
                args.alphabets = null;
                args.insideOnly = insideBellOnly.Checked;
                backgroundGenerator.RunWorkerAsync(args);
                GC.KeepAlive(this);
            }
        }
        protected unsafe void backgroundGenerator_DoWork(Object sender, DoWorkEventArgs e)
        {
            // Time to get to work.
            // Work out what we're asked to do.
            MethodAlphabetsUIArgs args = (MethodAlphabetsUIArgs)e.Argument;
            // This result travels back through e.Result. It is deleted in the completion handler
            // only when a restart discards it.
            args.alphabets = (Duco.AlphabetData*)Duco.AlphabetData.Create().ToPointer();
            Duco.AlphabetGenerator* generator = (Duco.AlphabetGenerator*)Duco.AlphabetGenerator.Create(database.Database()).ToPointer();
            // Reads the shared filters and both flags, and writes the alphabets into
            // args.alphabets.
            generator->Query(filters, args.uniqueMethods, args.insideOnly, args.alphabets);
            e.Result = args;
            GC.KeepAlive(this);
        }
        /// <summary>Starts again where asked to; else shows the alphabets and the number complete, and lets the settings change again.</summary>
        protected unsafe void backgroundGenerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MethodAlphabetsUIArgs args = (MethodAlphabetsUIArgs)e.Result;
            if (autoRestart)
            {
                autoRestart = false;
                Duco.AlphabetData.Delete(args.alphabets);
                StartGeneration();
                return;
            }
            // The value returned by Show is placed between the label and "complete" in the title.
            Text = "Method alphabets: " + AlphabetGrid.Show(dataView, args.alphabets) + " complete";
            uniqueMethods.Enabled = insideBellOnly.Enabled = true;
        }

        protected void dataView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e) => AlphabetGrid.OpenPerformance(database, this, dataView, e);

        /// <summary>
        /// The two settings items toggle on click and both call settingsUpdated, so every toggle
        /// starts a new run. Inside bell only starts out checked, and the worker accepts
        /// cancellation requests.
        /// </summary>
        protected void InitializeComponent()
        {
            ToolStrip toolStrip1;
            ToolStripDropDownButton settingsBtn;
            ToolStripButton filterBtn;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MethodAlphabetsUI));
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
            toolStrip1.Items.AddRange(new ToolStripItem[] {
            filterBtn,
            settingsBtn});
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(458, 25);
            toolStrip1.TabIndex = 1;
            toolStrip1.Text = "toolStrip1";
            // 
            // settingsBtn
            // 
            settingsBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            settingsBtn.DropDownItems.AddRange(new ToolStripItem[] {
            uniqueMethods,
            insideBellOnly});
            settingsBtn.Image = (Image)resources.GetObject("settingsBtn.Image");
            settingsBtn.ImageTransparentColor = Color.Magenta;
            settingsBtn.Name = "settingsBtn";
            settingsBtn.Size = new Size(62, 22);
            settingsBtn.Text = "&Settings";
            // 
            // uniqueMethods
            // 
            this.uniqueMethods.CheckOnClick = true;
            this.uniqueMethods.Name = "uniqueMethods";
            this.uniqueMethods.Size = new Size(180, 22);
            this.uniqueMethods.Text = "&Unique methods";
            this.uniqueMethods.ToolTipText = "Only use a method once - ie no method appears in two alphabets.";
            this.uniqueMethods.Click += new EventHandler(this.settingsUpdated);
            this.insideBellOnly.Checked = true;
            this.insideBellOnly.CheckOnClick = true;
            this.insideBellOnly.CheckState = CheckState.Checked;
            this.insideBellOnly.Name = "insideBellOnly";
            this.insideBellOnly.Size = new Size(180, 22);
            this.insideBellOnly.Text = "&Inside bell only";
            this.insideBellOnly.ToolTipText = "Only show peals where the chosen ringer is not ringing the treble or the method is a principle";
            this.insideBellOnly.Click += new EventHandler(this.settingsUpdated);
            // 
            // filterBtn
            // 
            filterBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            filterBtn.Image = (Image)resources.GetObject("filterBtn.Image");
            filterBtn.ImageTransparentColor = Color.Magenta;
            filterBtn.Name = "filterBtn";
            filterBtn.Size = new Size(42, 22);
            filterBtn.Text = "&Filters";
            filterBtn.Click += new EventHandler(this.filterBtn_Click);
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
            this.dataView.Size = new Size(458, 636);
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
            // MethodAlphabetsUI
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(458, 661);
            this.Controls.Add(this.dataView);
            this.Controls.Add(toolStrip1);
            this.MinimumSize = new Size(395, 501);
            this.Name = "MethodAlphabetsUI";
            this.Text = "Method alphabets";
            this.Load += new EventHandler(this.MethodAlphabetsUI_Load);
            this.FormClosing += new FormClosingEventHandler(this.MethodAlphabetsUI_FormClosing);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)(this.dataView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
