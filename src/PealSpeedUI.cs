/*
 * Shows the performances allowed by a set of native statistic filters, ranked by changes divided
 * by time, slowest first unless Fastest is ticked. The constructor allocates and builds the filter
 * block before the controls. Load registers the form as a database observer and fills the grid.
 * After that, database events, the menu toggles and an accepted filter dialog each rebuild every
 * row through GenerateData. Header clicks re-sort the existing rows, printing feeds the grid
 * through one helper per job, and disposal frees the filter block and unregisters the observer.
 */
using Duco;
using DucoUI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace DucoUI
{
    public partial class PealSpeedUI : Form, RingingDatabaseObserver
    {
        private DatabaseManager database;
        /// <summary>
        /// Unmanaged block of 264 bytes owned by this form and freed only in ReleaseFilters.
        /// FiltersUI receives the same pointer, and GenerateData reads it after that dialog returns
        /// OK.
        /// </summary>
        private unsafe StatisticFilters* filters;
        private bool loading;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        public unsafe PealSpeedUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            loading = true;
            bool initialised = false;
            try
            {
                // Raw memory is allocated first and the filter object is built in place. If
                // construction throws, the inner finally frees the block so it is not lost. A null
                // allocation leaves filters null.
                StatisticFilters* memory = (StatisticFilters*)NativeFunctions.New(264ul);
                bool constructed = false;
                StatisticFilters* newFilters;
                try
                {
                    if (memory != null)
                    {
                        newFilters = NativeFunctions.ConstructStatisticFilters(memory, database.Database());
                    }
                    else
                    {
                        newFilters = null;
                    }
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        NativeFunctions.Delete(memory, 264ul);
                    }
                }
                filters = newFilters;
                InitializeComponent();
                initialised = true;
            }
            finally
            {
                // If allocation or control setup throws, the form's base resources are disposed
                // before the exception leaves the constructor.
                if (!initialised)
                {
                    base.Dispose(true);
                }
            }
        }

        public virtual unsafe void DatabaseChanged(global::Duco.TEventType eventId, global::Duco.TObjectType type, global::Duco.ObjectId* id, global::Duco.ObjectId* id2)
        {
            // Any ringing-object event rebuilds the grid, and so does any completion event
            // whatever its object type.
            if (type == global::Duco.TObjectType.ERinging || eventId == global::Duco.TEventType.EComplete)
            {
                GenerateData();
            }
        }

        /// <summary>
        /// Both paths release the native filters, since the finalizer path must still free
        /// unmanaged memory. Only the disposing path also disposes the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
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
                    ReleaseFilters();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeAll()
        {
            ReleaseFilters();
            if (components != null)
            {
                components.Dispose();
            }
        }

        private unsafe void ReleaseFilters()
        {
            // Clears the field afterwards, so a second call (Mono disposes a closed window twice)
            // frees nothing.
            StatisticFilters* filtersToFree = filters;

            if (filtersToFree != null)
            {
                NativeFunctions.DestroyStatisticFilters(filtersToFree);
                NativeFunctions.Delete(filtersToFree, 264ul);
                filters = null;
            }

            // Runs on every call, even when the filters were already freed.
            database.RemoveObserver(this);
        }

        protected void PealSpeedUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            loading = false;
            // The observer is added only here, so DatabaseChanged cannot rebuild the grid before
            // the first fill.
            database.AddObserver(this);
            GenerateData();
        }

        protected void fastestPeals_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var objectGroupsFinder = pealsDisplay.Columns;
            DataGridViewColumn column = objectGroupsFinder[e.ColumnIndex];

            // The clicked column's glyph is read before the resets below, which may clear it.
            SortOrder currentOrder = column.HeaderCell.SortGlyphDirection;

            FastestCpm.HeaderCell.SortGlyphDirection = SortOrder.None;
            FastestDateColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            FastestChanges.HeaderCell.SortGlyphDirection = SortOrder.None;
            FastestTime.HeaderCell.SortGlyphDirection = SortOrder.None;
            FastestBellRung.HeaderCell.SortGlyphDirection = SortOrder.None;

            // Only programmatically sorted columns go further: changes per minute, date, changes,
            // time and bell rung.
            if (column.SortMode != DataGridViewColumnSortMode.Programmatic)
            {
                return;
            }

            FastestMethod.HeaderCell.SortGlyphDirection = SortOrder.None;
            FastestTower.HeaderCell.SortGlyphDirection = SortOrder.None;

            // A column that is unsorted or descending turns ascending, and an ascending one turns
            // descending, so the first click sorts ascending.
            SortOrder newOrder = currentOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            column.HeaderCell.SortGlyphDirection = newOrder;
            // The sorter starts with no keys; the switch below appends the key or keys for the
            // clicked column.
            DucoTableSorter newSorter = new DucoTableSorter(false, TSortType.ENumberOfSortTypes);

            switch (e.ColumnIndex)
            {
                case 1:
                    {
                        byte asc = newOrder == SortOrder.Ascending ? (byte)1 : (byte)0;
                        newSorter.AddSortObject(TSortType.ELong, asc != 0, e.ColumnIndex);
                        break;
                    }
                case 2:
                    {
                        byte asc = newOrder == SortOrder.Ascending ? (byte)1 : (byte)0;
                        newSorter.AddSortObject(TSortType.EDate, asc != 0, e.ColumnIndex);
                        break;
                    }
                // Changes and bell rung sort as integers. Ties fall back to column 1 in the same
                // direction.
                case 3:
                case 7:
                    {
                        byte asc1 = newOrder == SortOrder.Ascending ? (byte)1 : (byte)0;
                        newSorter.AddSortObject(TSortType.EInt, asc1 != 0, e.ColumnIndex);
                        byte asc2 = newOrder == SortOrder.Ascending ? (byte)1 : (byte)0;
                        newSorter.AddSortObject(TSortType.EInt, asc2 != 0, 1);
                        break;
                    }
                case 6:
                    {
                        byte asc = newOrder == SortOrder.Ascending ? (byte)1 : (byte)0;
                        newSorter.AddSortObject(TSortType.kSortTime, asc != 0, e.ColumnIndex);
                        break;
                    }
            }

            pealsDisplay.Sort(newSorter);
        }

        protected void fastest_CheckedChanged(object sender, EventArgs e)
        {
            GenerateData();
        }

        protected unsafe void filtersBtn_Click(object sender, EventArgs e)
        {
            FiltersUI tempDucoUIFiltersUI = new FiltersUI(filters, database);

            DialogResult resultOfFiltersWindow = tempDucoUIFiltersUI.ShowDialog(this);
            if (resultOfFiltersWindow == DialogResult.OK)
            {
                GenerateData();
            }
        }

        protected void printData(object sender, PrintPageEventArgs args)
        {
            // The title defaults to Slowest and switches to Fastest when that item is ticked. The
            // database file name is then appended.
            string methodsLabel = "Slowest " + database.PerformanceString(false) + "s for database ";

            if (fastestBtn.Checked)
            {
                methodsLabel = "Fastest " + database.PerformanceString(false) + "s for database ";
            }

            methodsLabel += database.Filename();

            // One print helper serves every page of a job, so each page goes on where the last
            // ended; it is dropped after the last page.
            if (printer == null)
            {
                printer = new GenericTablePrintUtil(database, args, methodsLabel);
                printer.SetObjects(pealsDisplay, true);
            }
            printer.printObject(args, ((PrintDocument)sender).PrinterSettings);
            if (!args.HasMorePages)
                printer = null;
        }

        /// <summary>
        /// Null between print jobs, and set for the pages of one job.
        /// </summary>
        private GenericTablePrintUtil printer;

        /// <summary>
        /// Lists the performances under the filters that have both changes and a time, slowest
        /// first, or fastest first when Fastest is ticked. With a ringer filter on, Bell rung shows
        /// the bell that ringer rang: in the ring, or with Real bell number, in the tower.
        /// </summary>
        private unsafe void GenerateData()
        {
            // Assumes the filter block was allocated, since it is dereferenced without a check.
            StatisticFiltersData data = filters->Data;
            RingingDatabaseData engine = database.Database()->Data;
            pealsDisplay.Rows.Clear();
            // The Bell rung column is shown only while a ringer filter is on, because otherwise no
            // bell is looked up.
            FastestBellRung.Visible = data.ringerEnabled;
            // Ranking key, for example 5040 changes over a time of 180 gives 28.00. The same
            // figure, formatted to two decimals, fills the changes per minute column.
            Func<(uint id, PealData peal), double> speed = entry => (double)entry.peal.changes / entry.peal.time;
            // Entries with zero time or zero changes are dropped here, so the division above never
            // divides by zero.
            var timed = data.Performances().Where(entry => entry.peal.time > 0 && entry.peal.changes > 0);
            // LINQ ordering is stable, so entries with equal speed keep the order in which the
            // filters return them.
            foreach ((uint id, PealData peal) in fastestBtn.Checked ? timed.OrderByDescending(speed) : timed.OrderBy(speed))
            {
                TowerData tower = engine.Towers.FindObject(peal.towerId) as TowerData;
                Ring ring = tower?.FindRing(peal.ringId);
                // Takes the first ringer in the performance who rang the filtered ringer's id. It
                // is null when no ringer filter is on or nobody matches.
                PealRinger rung = data.ringerEnabled ? peal.ringers.Find(ringer => ringer.Rang(data.ringerId)) : null;
                // With Real bell number ticked, the ring-relative bell indexes the ring's tower
                // bells. For example, ring bells [3,4,5,6,7,8] and bell 2 give 4. If the ring is
                // missing or the bell is past its count, the ring number is kept. A result of 0
                // shows blank.
                uint bell = rung == null ? 0 : realBellNumberToolStripMenuItem.Checked && ring != null && rung.bell <= ring.bells.Count ? ring.bells[(int)rung.bell - 1] : rung.bell;
                // Column 0 carries the id used when a row is double-clicked. A missing method or
                // tower gives an empty cell, and the tenor cell joins weight and key, then trims
                // the gap when either is empty.
                pealsDisplay.Rows.Add(DucoUIUtils.NewRow(null, id, ((double)peal.changes / peal.time).ToString("0.00"), peal.date.Valid() ? peal.date.ToDateTime().ToShortDateString() : "", peal.changes,
                    (engine.Methods.FindObject(peal.methodId) as MethodData)?.FullName(engine.Settings) ?? "", tower?.FullName() ?? "", DucoUtils.TimeString(peal.time), bell == 0 ? "" : bell.ToString(), ((ring?.tenorWeight ?? "") + " " + (ring?.tenorKey ?? "")).Trim()));
            }
        }

        /// <summary>Prints the table, previewed where the database settings ask for a preview.</summary>
        protected void printBtn_Click(object sender, EventArgs e)
        {
            PrintDocument document = new PrintDocument();
            // The print system calls printData once per page until it reports no more pages.
            document.PrintPage += printData;
            DucoUIUtils.PrintOrPreview(database, document, this);
        }

        /// <summary>Opens the performance of the row; wired to CellDoubleClick, as Mono raises no CellContentDoubleClick for text.</summary>
        protected unsafe void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // Reads the id from hidden column 0, which GenerateData fills for every row.
                ObjectId id = new ObjectId(Convert.ToUInt32(pealsDisplay.Rows[e.RowIndex].Cells[0].Value));
                PealUI.ShowPeal(database, MdiParent, &id);
            }
        }

        private ToolStripMenuItem fastestBtn;
        private DataGridView pealsDisplay;
        private ToolStripMenuItem realBellNumberToolStripMenuItem;
        /// <summary>
        /// Hidden column 0 with the performance id.
        /// </summary>
        private DataGridViewTextBoxColumn PealId;
        private DataGridViewTextBoxColumn FastestCpm;
        private DataGridViewTextBoxColumn FastestDateColumn;
        private DataGridViewTextBoxColumn FastestChanges;
        private DataGridViewTextBoxColumn FastestMethod;
        private DataGridViewTextBoxColumn FastestTower;
        private DataGridViewTextBoxColumn FastestTime;
        /// <summary>
        /// Hidden by default, and GenerateData shows it only while a ringer filter is on.
        /// </summary>
        private DataGridViewTextBoxColumn FastestBellRung;
        private DataGridViewTextBoxColumn FastestTenor;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PealSpeedUI));
            ToolStrip toolStrip1 = new ToolStrip();
            ToolStripDropDownButton settingsBtn = new ToolStripDropDownButton();
            ToolStripMenuItem filtersBtn = new ToolStripMenuItem();
            fastestBtn = new ToolStripMenuItem();
            realBellNumberToolStripMenuItem = new ToolStripMenuItem();
            ToolStripButton printBtn = new ToolStripButton();
            pealsDisplay = new DataGridView();
            PealId = new DataGridViewTextBoxColumn();
            FastestCpm = new DataGridViewTextBoxColumn();
            FastestDateColumn = new DataGridViewTextBoxColumn();
            FastestChanges = new DataGridViewTextBoxColumn();
            FastestMethod = new DataGridViewTextBoxColumn();
            FastestTower = new DataGridViewTextBoxColumn();
            FastestTime = new DataGridViewTextBoxColumn();
            FastestBellRung = new DataGridViewTextBoxColumn();
            FastestTenor = new DataGridViewTextBoxColumn();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)pealsDisplay).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] { settingsBtn, printBtn });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(1145, 25);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // 
            // settingsBtn
            // 
            settingsBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            settingsBtn.DropDownItems.AddRange(new ToolStripItem[] { filtersBtn, fastestBtn, realBellNumberToolStripMenuItem });
            settingsBtn.Image = (Image)resources.GetObject("toolStripDropDownButton1.Image");
            settingsBtn.ImageTransparentColor = Color.Magenta;
            settingsBtn.Name = "toolStripDropDownButton1";
            settingsBtn.Size = new Size(62, 22);
            settingsBtn.Text = "&Settings";
            // 
            // filtersBtn
            // 
            filtersBtn.Name = "filtersBtn";
            filtersBtn.Size = new Size(163, 22);
            filtersBtn.Text = "F&ilters";
            filtersBtn.Click += new EventHandler(filtersBtn_Click);
            // 
            // fastestBtn
            // 
            fastestBtn.CheckOnClick = true;
            fastestBtn.Name = "fastestBtn";
            fastestBtn.Size = new Size(163, 22);
            fastestBtn.Text = "&Fastest";
            fastestBtn.Click += new EventHandler(fastest_CheckedChanged);
            // 
            // realBellNumberToolStripMenuItem
            // 
            realBellNumberToolStripMenuItem.CheckOnClick = true;
            realBellNumberToolStripMenuItem.Name = "realBellNumberToolStripMenuItem";
            realBellNumberToolStripMenuItem.Size = new Size(163, 22);
            realBellNumberToolStripMenuItem.Text = "&Real bell number";
            realBellNumberToolStripMenuItem.ToolTipText = "Shows the bell number in the tower, rather than in the ring";
            realBellNumberToolStripMenuItem.Click += new EventHandler(fastest_CheckedChanged);
            // 
            // printBtn
            // 
            printBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
            printBtn.Image = (Image)resources.GetObject("printBtn.Image");
            printBtn.ImageTransparentColor = Color.Magenta;
            printBtn.Name = "printBtn";
            printBtn.Size = new Size(36, 22);
            printBtn.Text = "&Print";
            printBtn.Click += new EventHandler(printBtn_Click);
            // 
            // pealsDisplay
            // 
            pealsDisplay.AllowUserToAddRows = false;
            pealsDisplay.AllowUserToDeleteRows = false;
            pealsDisplay.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            pealsDisplay.Columns.AddRange(new DataGridViewColumn[] { PealId, FastestCpm, FastestDateColumn, FastestChanges, FastestMethod, FastestTower, FastestTime, FastestBellRung, FastestTenor });
            pealsDisplay.Dock = DockStyle.Fill;
            pealsDisplay.Location = new Point(0, 25);
            pealsDisplay.Name = "pealsDisplay";
            pealsDisplay.ReadOnly = true;
            pealsDisplay.Size = new Size(1145, 366);
            pealsDisplay.TabIndex = 3;
            pealsDisplay.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView_CellDoubleClick);
            pealsDisplay.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(fastestPeals_ColumnHeaderMouseClick);
            // 
            // PealId
            // 
            PealId.HeaderText = "Id";
            PealId.Name = "PealId";
            PealId.ReadOnly = true;
            PealId.Visible = false;
            // 
            // FastestCpm
            // 
            FastestCpm.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            FastestCpm.HeaderText = "Changes Per Minute";
            FastestCpm.Name = "FastestCpm";
            FastestCpm.ReadOnly = true;
            FastestCpm.SortMode = DataGridViewColumnSortMode.Programmatic;
            FastestCpm.Width = 88;
            // 
            // FastestDateColumn
            // 
            FastestDateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            FastestDateColumn.HeaderText = "Date";
            FastestDateColumn.Name = "FastestDateColumn";
            FastestDateColumn.ReadOnly = true;
            FastestDateColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            FastestDateColumn.Width = 55;
            // 
            // FastestChanges
            // 
            FastestChanges.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            FastestChanges.HeaderText = "Changes";
            FastestChanges.Name = "FastestChanges";
            FastestChanges.ReadOnly = true;
            FastestChanges.SortMode = DataGridViewColumnSortMode.Programmatic;
            FastestChanges.Width = 74;
            // 
            // FastestMethod
            // 
            FastestMethod.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            FastestMethod.HeaderText = "Method";
            FastestMethod.Name = "FastestMethod";
            FastestMethod.ReadOnly = true;
            FastestMethod.Width = 68;
            // 
            // FastestTower
            // 
            FastestTower.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            FastestTower.HeaderText = "Tower";
            FastestTower.Name = "FastestTower";
            FastestTower.ReadOnly = true;
            // 
            // FastestTime
            // 
            FastestTime.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            FastestTime.HeaderText = "Time";
            FastestTime.Name = "FastestTime";
            FastestTime.ReadOnly = true;
            FastestTime.SortMode = DataGridViewColumnSortMode.Programmatic;
            FastestTime.Width = 55;
            // 
            // FastestBellRung
            // 
            FastestBellRung.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            FastestBellRung.HeaderText = "Bell rung";
            FastestBellRung.Name = "FastestBellRung";
            FastestBellRung.ReadOnly = true;
            FastestBellRung.SortMode = DataGridViewColumnSortMode.Programmatic;
            FastestBellRung.Visible = false;
            FastestBellRung.Width = 68;
            // 
            // FastestTenor
            // 
            FastestTenor.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            FastestTenor.HeaderText = "Tenor";
            FastestTenor.Name = "FastestTenor";
            FastestTenor.ReadOnly = true;
            FastestTenor.Width = 60;
            // 
            // PealSpeedUI
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1145, 391);
            Controls.Add(pealsDisplay);
            Controls.Add(toolStrip1);
            this.Name = "PealSpeedUI";
            this.Text = "Fastest and Slowest performances";
            Load += new EventHandler(PealSpeedUI_Load);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((ISupportInitialize)pealsDisplay).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
