/*
 * A form that works out the longest, shortest, average and total time and changes of the
 * performances chosen by a set of filters, along with the fastest, slowest and average changes per
 * minute, and shows them in read-only boxes. The constructor builds the native filter object, and
 * Load computes and shows the figures before registering for database notifications. The figures
 * are worked out again when a performance changes or when the filter dialog is closed with OK. A
 * click on a longest or shortest box opens the performance behind that figure, using ids kept in
 * the native length data. Dispose unregisters from the database and frees the native memory.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using Duco;

namespace DucoUI
{
    public partial class PealLengthUI : Form, RingingDatabaseObserver
    {
        /// <summary>
        /// Allocated on the first GenerateGeneral and reused after that; the click handlers read
        /// performance ids from whatever the last Generate stored here.
        /// </summary>
        private unsafe PealLengthInfo* pealInfo;
        /// <summary>
        /// Edited in place by FiltersUI and read again on every regeneration.
        /// </summary>
        private unsafe StatisticFilters* filters;

        private Container components;
        private DatabaseManager database;
        private TextBox longestTime;
        private TextBox shortestTime;
        private TextBox averageTime;
        private TextBox totalTime;
        private TextBox longestChanges;
        private TextBox shortestChanges;
        private TextBox averageChanges;
        private TextBox totalChanges;
        private TextBox longestCPM;
        private TextBox shortestCPM;
        private TextBox averageCPM;

        public unsafe PealLengthUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            // Built before InitializeComponent, so it already exists when Load calls
            // GenerateGeneral.
            filters = StatisticFilters.Alloc()->Construct(database.Database());
            InitializeComponent();
        }

        /// <summary>Works out the lengths of the performances under the filters and shows them.</summary>
        private unsafe void GenerateGeneral()
        {
            // Allocated once only; later calls overwrite the same block through Generate.
            if (pealInfo == null)
                pealInfo = (PealLengthInfo*)Module1.@new((ulong)sizeof(PealLengthInfo));
            pealInfo->Generate(filters->Data.Performances());
            ShowLengths(pealInfo, longestTime, shortestTime, averageTime, totalTime, longestChanges, shortestChanges, averageChanges, totalChanges, longestCPM, shortestCPM, averageCPM);
        }

        /// <summary>
        /// Shows the lengths in the boxes given, in this order: the longest, shortest, average and
        /// total time, the same of changes, the fastest, slowest and average changes per minute.
        /// </summary>
        internal static unsafe void ShowLengths(PealLengthInfo* info, params TextBox[] boxes)
        {
            // Entry order matches the box order given in the summary. The average time is rounded
            // before formatting (185.6 becomes 186), and rates get two decimals (25.456 becomes
            // "25.46").
            string[] texts = { DucoUtils.TimeString(info->longestTime), DucoUtils.TimeString(info->shortestTime), DucoUtils.TimeString((ulong)Math.Round(info->averageTime)), DucoUtils.TimeString(info->totalTime),
                info->mostChanges.ToString(), info->fewestChanges.ToString(), Math.Round(info->averageChanges).ToString(), info->totalChanges.ToString(),
                info->fastestCPM.ToString("0.00"), info->slowestCPM.ToString("0.00"), info->averageCPM.ToString("0.00") };
            // Driven by the number of boxes, so passing fewer than eleven boxes fills only the
            // leading figures.
            for (int i = 0; i < boxes.Length; ++i)
                boxes[i].Text = texts[i];
        }

        /// <summary>An average comes from no one performance, so a click on one opens nothing.</summary>
        protected void averageTime_MouseDown(object sender, MouseEventArgs e)
        {
        }

        protected void averageChanges_MouseDown(object sender, MouseEventArgs e)
        {
        }

        protected void averageCPM_MouseDown(object sender, MouseEventArgs e)
        {
        }

        public virtual unsafe void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            // Only performance events trigger a recount, whatever the event id; changes to other
            // object types are ignored.
            if (type == TObjectType.ePeal) {
                GenerateGeneral();
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose(bool disposing)
        {
            // When disposing, the components and the length data are freed as well; the other
            // branch only unregisters and frees the filters.
            if (disposing) {
                try {
                    database.RemoveObserver(this);
                    DucoEngineUtils.Dispose(ref filters);
                    DucoEngineUtils.Dispose(ref components);
                    DucoEngineUtils.Dispose(ref pealInfo);
                } finally {
                    // Sits in finally so the base form is still disposed if freeing the native
                    // objects throws.
                    base.Dispose(true);
                }
            }
            else {
                try {
                    database.RemoveObserver(this);
                    DucoEngineUtils.Dispose(ref filters);
                }
                finally {
					base.Dispose(false);
                }
            }
        }

        protected void PealLengthUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            // Figures are computed before registering, so the first display does not rely on a
            // change notification.
            GenerateGeneral();
            database.AddObserver(this);
        }

        unsafe protected void filtersBtn_Click(object sender, EventArgs e)
        {
            // The dialog receives the same filters pointer; the figures are recomputed only if it
            // returns OK.
            FiltersUI screen = new FiltersUI(filters, database);
            if (screen.ShowDialog(this) == DialogResult.OK)
            {
                GenerateGeneral();
            }
        }

        unsafe protected void longestTime_MouseDown(object sender, MouseEventArgs e)
        {
            Form parent = MdiParent;
            // Passes this form's MDI parent together with the id stored by the last Generate.
            PealUI.ShowPeal(database, parent, pealInfo->LongestPealId);
        }

        unsafe protected void longestChanges_MouseDown(object sender, MouseEventArgs e)
        {
            Form parent = MdiParent;
            PealUI.ShowPeal(database, parent, pealInfo->MostChangesPealId);
        }

        unsafe protected void longestCPM_MouseDown(object sender, MouseEventArgs e)
        {
            Form parent = MdiParent;
            // The fastest-rate box opens the performance stored as FirstCPMId.
            PealUI.ShowPeal(database, parent, pealInfo->FirstCPMId);
        }

        unsafe protected void shortestTime_MouseDown(object sender, MouseEventArgs e)
        {
            Form parent = MdiParent;
            PealUI.ShowPeal(database, parent, pealInfo->ShortestPealId);
        }

        unsafe protected void shortestChanges_MouseDown(object sender, MouseEventArgs e)
        {
            Form parent = MdiParent;
            PealUI.ShowPeal(database, parent, pealInfo->FewestChangesPealId);
        }

        unsafe protected void shortestCPM_MouseDown(object sender, MouseEventArgs e)
        {
            Form parent = MdiParent;
            PealUI.ShowPeal(database, parent, pealInfo->SlowestCPMId);
        }

        /// <summary>
        /// The table has four columns and five rows, with headers in row 0 and row names in column
        /// 0. The Total row has no rate box, and its boxes get no click handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PealLengthUI));
            this.longestTime = new System.Windows.Forms.TextBox();
            this.totalChanges = new System.Windows.Forms.TextBox();
            this.averageCPM = new System.Windows.Forms.TextBox();
            this.totalTime = new System.Windows.Forms.TextBox();
            this.shortestCPM = new System.Windows.Forms.TextBox();
            this.averageChanges = new System.Windows.Forms.TextBox();
            this.longestChanges = new System.Windows.Forms.TextBox();
            this.longestCPM = new System.Windows.Forms.TextBox();
            this.averageTime = new System.Windows.Forms.TextBox();
            this.shortestChanges = new System.Windows.Forms.TextBox();
            this.shortestTime = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label timeLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label changesLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label longestLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label shortestLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label averageLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label totalLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label changesPerMinuteLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.ToolStrip toolStrip1 = new System.Windows.Forms.ToolStrip();
            System.Windows.Forms.ToolStripButton filtersBtn = new System.Windows.Forms.ToolStripButton();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            toolStrip1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // timeLbl
            // 
            timeLbl.AutoSize = true;
            timeLbl.Location = new System.Drawing.Point(56, 3);
            timeLbl.Margin = new System.Windows.Forms.Padding(3);
            timeLbl.Name = "timeLbl";
            timeLbl.Size = new System.Drawing.Size(30, 13);
            timeLbl.TabIndex = 1;
            timeLbl.Text = "Time";
            // 
            // changesLbl
            // 
            changesLbl.AutoSize = true;
            changesLbl.Location = new System.Drawing.Point(162, 3);
            changesLbl.Margin = new System.Windows.Forms.Padding(3);
            changesLbl.Name = "changesLbl";
            changesLbl.Size = new System.Drawing.Size(49, 13);
            changesLbl.TabIndex = 2;
            changesLbl.Text = "Changes";
            // 
            // longestLbl
            // 
            longestLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            longestLbl.AutoSize = true;
            longestLbl.Location = new System.Drawing.Point(5, 25);
            longestLbl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            longestLbl.Name = "longestLbl";
            longestLbl.Size = new System.Drawing.Size(45, 13);
            longestLbl.TabIndex = 3;
            longestLbl.Text = "Longest";
            // 
            // shortestLbl
            // 
            shortestLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            shortestLbl.AutoSize = true;
            shortestLbl.Location = new System.Drawing.Point(4, 52);
            shortestLbl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            shortestLbl.Name = "shortestLbl";
            shortestLbl.Size = new System.Drawing.Size(46, 13);
            shortestLbl.TabIndex = 4;
            shortestLbl.Text = "Shortest";
            // 
            // averageLbl
            // 
            averageLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            averageLbl.AutoSize = true;
            averageLbl.Location = new System.Drawing.Point(3, 79);
            averageLbl.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            averageLbl.Name = "averageLbl";
            averageLbl.Size = new System.Drawing.Size(47, 13);
            averageLbl.TabIndex = 5;
            averageLbl.Text = "Average";
            // 
            // totalLbl
            // 
            totalLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            totalLbl.AutoSize = true;
            totalLbl.Location = new System.Drawing.Point(19, 106);
            totalLbl.Margin = new System.Windows.Forms.Padding(3, 9, 3, 3);
            totalLbl.Name = "totalLbl";
            totalLbl.Size = new System.Drawing.Size(31, 13);
            totalLbl.TabIndex = 6;
            totalLbl.Text = "Total";
            // 
            // changesPerMinuteLbl
            // 
            changesPerMinuteLbl.AutoSize = true;
            changesPerMinuteLbl.Location = new System.Drawing.Point(268, 3);
            changesPerMinuteLbl.Margin = new System.Windows.Forms.Padding(3);
            changesPerMinuteLbl.Name = "changesPerMinuteLbl";
            changesPerMinuteLbl.Size = new System.Drawing.Size(101, 13);
            changesPerMinuteLbl.TabIndex = 13;
            changesPerMinuteLbl.Text = "Changes per minute";
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            filtersBtn});
            toolStrip1.Location = new System.Drawing.Point(3, 3);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            toolStrip1.Size = new System.Drawing.Size(378, 25);
            toolStrip1.TabIndex = 0;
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
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(this.longestTime, 1, 1);
            tableLayoutPanel1.Controls.Add(this.totalChanges, 2, 4);
            tableLayoutPanel1.Controls.Add(this.averageCPM, 3, 3);
            tableLayoutPanel1.Controls.Add(this.totalTime, 1, 4);
            tableLayoutPanel1.Controls.Add(this.shortestCPM, 3, 2);
            tableLayoutPanel1.Controls.Add(this.averageChanges, 2, 3);
            tableLayoutPanel1.Controls.Add(this.longestChanges, 2, 1);
            tableLayoutPanel1.Controls.Add(this.longestCPM, 3, 1);
            tableLayoutPanel1.Controls.Add(this.averageTime, 1, 3);
            tableLayoutPanel1.Controls.Add(shortestLbl, 0, 2);
            tableLayoutPanel1.Controls.Add(this.shortestChanges, 2, 2);
            tableLayoutPanel1.Controls.Add(totalLbl, 0, 4);
            tableLayoutPanel1.Controls.Add(timeLbl, 1, 0);
            tableLayoutPanel1.Controls.Add(averageLbl, 0, 3);
            tableLayoutPanel1.Controls.Add(changesPerMinuteLbl, 3, 0);
            tableLayoutPanel1.Controls.Add(changesLbl, 2, 0);
            tableLayoutPanel1.Controls.Add(this.shortestTime, 1, 2);
            tableLayoutPanel1.Controls.Add(longestLbl, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 28);
            tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(6);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(378, 124);
            tableLayoutPanel1.TabIndex = 20;
            // 
            // longestTime
            // 
            this.longestTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.longestTime.Location = new System.Drawing.Point(56, 22);
            this.longestTime.Name = "longestTime";
            this.longestTime.ReadOnly = true;
            this.longestTime.Size = new System.Drawing.Size(100, 20);
            this.longestTime.TabIndex = 8;
            this.longestTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.longestTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.longestTime_MouseDown);
            // 
            // totalChanges
            // 
            this.totalChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalChanges.Location = new System.Drawing.Point(162, 100);
            this.totalChanges.Name = "totalChanges";
            this.totalChanges.ReadOnly = true;
            this.totalChanges.Size = new System.Drawing.Size(100, 20);
            this.totalChanges.TabIndex = 16;
            this.totalChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // averageCPM
            // 
            this.averageCPM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.averageCPM.Location = new System.Drawing.Point(268, 74);
            this.averageCPM.Name = "averageCPM";
            this.averageCPM.ReadOnly = true;
            this.averageCPM.Size = new System.Drawing.Size(107, 20);
            this.averageCPM.TabIndex = 19;
            this.averageCPM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.averageCPM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.averageCPM_MouseDown);
            // 
            // totalTime
            // 
            this.totalTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalTime.Location = new System.Drawing.Point(56, 100);
            this.totalTime.Name = "totalTime";
            this.totalTime.ReadOnly = true;
            this.totalTime.Size = new System.Drawing.Size(100, 20);
            this.totalTime.TabIndex = 11;
            this.totalTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // shortestCPM
            // 
            this.shortestCPM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shortestCPM.Location = new System.Drawing.Point(268, 48);
            this.shortestCPM.Name = "shortestCPM";
            this.shortestCPM.ReadOnly = true;
            this.shortestCPM.Size = new System.Drawing.Size(107, 20);
            this.shortestCPM.TabIndex = 18;
            this.shortestCPM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.shortestCPM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.shortestCPM_MouseDown);
            // 
            // averageChanges
            // 
            this.averageChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.averageChanges.Location = new System.Drawing.Point(162, 74);
            this.averageChanges.Name = "averageChanges";
            this.averageChanges.ReadOnly = true;
            this.averageChanges.Size = new System.Drawing.Size(100, 20);
            this.averageChanges.TabIndex = 15;
            this.averageChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.averageChanges.MouseDown += new System.Windows.Forms.MouseEventHandler(this.averageChanges_MouseDown);
            // 
            // longestChanges
            // 
            this.longestChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.longestChanges.Location = new System.Drawing.Point(162, 22);
            this.longestChanges.Name = "longestChanges";
            this.longestChanges.ReadOnly = true;
            this.longestChanges.Size = new System.Drawing.Size(100, 20);
            this.longestChanges.TabIndex = 12;
            this.longestChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.longestChanges.MouseDown += new System.Windows.Forms.MouseEventHandler(this.longestChanges_MouseDown);
            // 
            // longestCPM
            // 
            this.longestCPM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.longestCPM.Location = new System.Drawing.Point(268, 22);
            this.longestCPM.Name = "longestCPM";
            this.longestCPM.ReadOnly = true;
            this.longestCPM.Size = new System.Drawing.Size(107, 20);
            this.longestCPM.TabIndex = 17;
            this.longestCPM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.longestCPM.MouseDown += new System.Windows.Forms.MouseEventHandler(this.longestCPM_MouseDown);
            // 
            // averageTime
            // 
            this.averageTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.averageTime.Location = new System.Drawing.Point(56, 74);
            this.averageTime.Name = "averageTime";
            this.averageTime.ReadOnly = true;
            this.averageTime.Size = new System.Drawing.Size(100, 20);
            this.averageTime.TabIndex = 10;
            this.averageTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.averageTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.averageTime_MouseDown);
            // 
            // shortestChanges
            // 
            this.shortestChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shortestChanges.Location = new System.Drawing.Point(162, 48);
            this.shortestChanges.Name = "shortestChanges";
            this.shortestChanges.ReadOnly = true;
            this.shortestChanges.Size = new System.Drawing.Size(100, 20);
            this.shortestChanges.TabIndex = 14;
            this.shortestChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.shortestChanges.MouseDown += new System.Windows.Forms.MouseEventHandler(this.shortestChanges_MouseDown);
            // 
            // shortestTime
            // 
            this.shortestTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shortestTime.Location = new System.Drawing.Point(56, 48);
            this.shortestTime.Name = "shortestTime";
            this.shortestTime.ReadOnly = true;
            this.shortestTime.Size = new System.Drawing.Size(100, 20);
            this.shortestTime.TabIndex = 9;
            this.shortestTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.shortestTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.shortestTime_MouseDown);
            // 
            // PealLengthUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 155);
            this.Controls.Add(tableLayoutPanel1);
            this.Controls.Add(toolStrip1);
            this.MaximumSize = new System.Drawing.Size(400, 283);
            this.MinimumSize = new System.Drawing.Size(400, 150);
            this.Name = "PealLengthUI";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Performance lengths";
            this.Load += new System.EventHandler(this.PealLengthUI_Load);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
