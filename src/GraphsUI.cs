/*
 * Charts the performances from the database that pass a native StatisticFilters object. The
 * constructor allocates and builds that object, every Draw method reads through it, and Dispose
 * tears it down and frees it. The Graphs menu items work as one choice: each CheckedChanged
 * handler unchecks the others, clears the chart, calls one Draw method and rescales the axes. Each
 * Draw method adds its series through NewSeries and sets the status label. The Filters button
 * edits the same filters object in FiltersUI and, on OK, redraws whichever graph is checked by
 * calling its handler again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.VisualStyles;
using Duco;

using DataPoint = System.Windows.Forms.DataVisualization.Charting.DataPoint;

namespace DucoUI
{
    public partial class GraphsUI : Form
    {
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private System.ComponentModel.Container components = null;
        private ToolStripButton filtersBtn;
        private DatabaseManager database;
        private ToolStripMenuItem ringers;
        private ToolStripMenuItem towers;
        private ToolStripMenuItem stages;
        private ToolStripMenuItem years;
        private ToolStripMenuItem uniqueCounts;
        private ToolStripStatusLabel currentDisplayLabel;
        /// <summary>
        /// Owned by this form: released in Dispose through Module1.DestructStatisticFilters and then
        /// Module1.delete, and set to null so a second Dispose skips it.
        /// </summary>
        private unsafe Duco.StatisticFilters* filters;

        /// <summary>
        /// Builds the native filters before InitializeComponent, so filters is set before
        /// GraphsUI_Load can run any Draw method.
        /// </summary>
        public unsafe GraphsUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            // Stays false if anything below throws, so the finally block hands the partly built
            // form to base.Dispose.
            bool constructed = false;
            try
            {
                // Every Module1.delete of this block passes the same size, 264.
                StatisticFilters* memory = (StatisticFilters*)Module1.@new(264UL);
                StatisticFilters* newFilters = null;
                bool initialised = false;
                try
                {
                    // When allocation returns null, newFilters stays null and initialised is still
                    // set, so nothing is deleted here and both Dispose paths skip the null field.
                    if (memory != null)
                    {
                        newFilters = Module1.ConstructStatisticFilters(memory, database.Database());
                    }
                    initialised = true;
                }
                finally
                {
                    // Frees the raw memory only when Module1.ConstructStatisticFilters threw, so a failed
                    // initialisation does not leak the block.
                    if (!initialised)
                    {
                        Module1.delete(memory, 264UL);
                    }
                }
                // Assigned only after construction succeeded, so the field never holds a
                // half-built object.
                filters = newFilters;
                InitializeComponent();
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Both branches release the native filters, because that memory is not managed; only the
        /// disposing branch also disposes the component container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    try
                    {
                        var _ = filters;
                        if (_ != null)
                        {
                            // Module1.DestructStatisticFilters runs before Module1.delete so the object is
                            // torn down before its memory is returned.
                            Module1.DestructStatisticFilters(_);
                            Module1.delete(_, 264);
                            filters = null;
                        }
                        var __ = components;
                        if (__ != null)
                        {
                            __.Dispose();
                        }
                    }
                    finally
                    {
                        // In finally so the base form is still disposed if releasing the filters
                        // or components throws.
                        base.Dispose(disposing);
                    }
                }
                else
                {
                    // Runs when disposing is false, where managed members such as components are
                    // left alone but the native block must still be returned.
                    try
                    {
                        var _ = filters;
                        if (_ != null)
                        {
                            Module1.DestructStatisticFilters(_);
                            Module1.delete(_, 264);
                            filters = null;
                        }
                    }
                    finally
                    {
                        base.Dispose(disposing);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the designer's placeholder Series1 and then draws the years graph, which
        /// InitializeComponent leaves checked.
        /// </summary>
        protected void GraphsUI_Load(object sender, EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();
            chart.Series.Clear();
            DrawYears();
        }

        /// <summary>
        /// CheckedChanged fires on unchecking too, so the work runs only when the item becomes
        /// checked. Unchecking the other items raises their handlers, which then do nothing.
        /// Clicking an already checked item unchecks it and leaves the chart as it is.
        /// </summary>
        protected void yearGraph_CheckedChanged(object sender, EventArgs e)
        {
            if (years.Checked)
            {
                towers.Checked = false;
                ringers.Checked = false;
                stages.Checked = false;
                uniqueCounts.Checked = false;
                chart.Series.Clear();
                DrawYears();
                // Rescales the axes to the new series, so the previous graph's range is not kept.
                chart.ChartAreas[0].RecalculateAxesScale();
            }
        }

        protected void ringers_CheckedChanged(object sender, EventArgs e)
        {
            if (ringers.Checked)
            {
                years.Checked = false;
                towers.Checked = false;
                stages.Checked = false;
                uniqueCounts.Checked = false;
                chart.Series.Clear();
                DrawRingers();
                chart.ChartAreas[0].RecalculateAxesScale();
            }
        }

        protected void stages_CheckedChanged(object sender, EventArgs e)
        {
            if (stages.Checked)
            {
                years.Checked = false;
                towers.Checked = false;
                ringers.Checked = false;
                uniqueCounts.Checked = false;
                chart.Series.Clear();
                DrawStages();
                chart.ChartAreas[0].RecalculateAxesScale();
            }
        }

        protected void towers_CheckedChanged(object sender, EventArgs e)
        {
            if (towers.Checked)
            {
                years.Checked = false;
                ringers.Checked = false;
                stages.Checked = false;
                uniqueCounts.Checked = false;
                chart.Series.Clear();
                DrawTowers();
                chart.ChartAreas[0].RecalculateAxesScale();
            }
        }

        protected void uniqueCounts_CheckedChanged(object sender, EventArgs e)
        {
            if (uniqueCounts.Checked)
            {
                years.Checked = false;
                towers.Checked = false;
                ringers.Checked = false;
                stages.Checked = false;
                chart.Series.Clear();
                DrawUniqueCounts();
                chart.ChartAreas[0].RecalculateAxesScale();
            }
        }

        /// <summary>
        /// FiltersUI gets the same pointer, so its changes act on this form's filters in place. On
        /// OK the checked graph is redrawn through its handler. If no item is checked, nothing is
        /// redrawn.
        /// </summary>
        protected unsafe void filtersBtn_Click(object sender, EventArgs e)
        {
            if (new FiltersUI((Duco.StatisticFilters*)filters, database).ShowDialog(this) == DialogResult.OK)
            {
                if (years.Checked)
                {
                    yearGraph_CheckedChanged(sender, e);
                }
                else if (towers.Checked)
                {
                    towers_CheckedChanged(sender, e);
                }
                else if (ringers.Checked)
                {
                    ringers_CheckedChanged(sender, e);
                }
                else if (stages.Checked)
                {
                    stages_CheckedChanged(sender, e);
                }
                else if (uniqueCounts.Checked)
                {
                    uniqueCounts_CheckedChanged(sender, e);
                }
            }
        }

        /// <summary>
        /// Adds a counter to the name until the chart has no series by that name. For example, with
        /// "Peals" and "Peals 2" taken, "Peals" becomes "Peals 3". workingName keeps the base name
        /// so suffixes do not stack.
        /// </summary>
        protected void UniqueSeriesName(ref string seriesName)
        {
            string workingName = seriesName;
            int i = 2;
            while (!chart.Series.IsUniqueName(seriesName))
            {
                seriesName = String.Format("{0} {1}", workingName, i);
                i++;
            }
        }

        /// <summary>How many ringers and towers a top chart shows.</summary>
        private const int TopCount = 10;

        /// <summary>A new series on the chart, its name made unique.</summary>
        private Series NewSeries(string name, SeriesChartType type)
        {
            UniqueSeriesName(ref name);
            Series series = chart.Series.Add(name);
            series.ChartType = type;
            return series;
        }

        /// <summary>The performances under the filters in each year.</summary>
        private unsafe void DrawYears()
        {
            // Groups by date year and drops keys of zero or less, so years that are not set add no
            // column.
            Series series = NewSeries(database.PerformanceString(true) + "s", SeriesChartType.Column);
            foreach (KeyValuePair<int, PerformanceTally> year in filters->Data.Tally(peal => peal.date.year).Where(year => year.Key > 0))
                series.Points.AddXY(year.Key, year.Value.count);
            currentDisplayLabel.Text = database.PerformanceString(true) + "s per year";
        }

        /// <summary>The ringers who rang in the most performances under the filters, most first.</summary>
        private unsafe void DrawRingers()
        {
            // Counts each ringer and strapper once per performance. InvalidId is removed, and
            // Distinct stops one id that appears twice in a performance from counting twice.
            SortedDictionary<uint, PerformanceTally> ringers = filters->Data.TallyEach(peal => peal.ringers.SelectMany(ringer => new[] { ringer.ringerId, ringer.strapperId }).Where(id => id != ObjectId.InvalidId).Distinct());
            DrawTop(ringers, TObjectType.kRinger, "Top ringers");
        }

        /// <summary>The towers of the most performances under the filters, most first.</summary>
        private unsafe void DrawTowers()
        {
            DrawTop(filters->Data.Tally(peal => peal.towerId), TObjectType.kTower, "Top towers");
        }

        private unsafe void DrawTop(SortedDictionary<uint, PerformanceTally> tallies, TObjectType type, string title)
        {
            Series series = NewSeries(database.PerformanceString(true) + "s", SeriesChartType.Bar);
            // Drops InvalidId, keeps the TopCount largest counts and reverses them, so the largest
            // is added last. In a Bar chart, whose category axis runs bottom-up, that puts it at
            // the top.
            foreach (KeyValuePair<uint, PerformanceTally> top in tallies.Where(pair => pair.Key != ObjectId.InvalidId).OrderByDescending(pair => pair.Value.count).Take(TopCount).Reverse())
            {
                // FullName takes an ObjectId pointer, so a local is built to take its address.
                ObjectId id = new ObjectId(top.Key);
                series.Points.AddXY(database.FullName(type, &id), top.Value.count);
            }
            currentDisplayLabel.Text = title;
        }

        /// <summary>The performances under the filters on each stage.</summary>
        private unsafe void DrawStages()
        {
            Series series = NewSeries(database.PerformanceString(true) + "s", SeriesChartType.Column);
            // A performance whose method lookup gives null gets order 0, which the Where then
            // drops along with any other order of zero.
            foreach (KeyValuePair<uint, PerformanceTally> stage in filters->Data.Tally(peal => filters->Data.Method(peal)?.order ?? 0).Where(stage => stage.Key > 0))
                series.Points.AddXY(database.Database()->Data.Settings.OrderName(stage.Key), stage.Value.count);
            currentDisplayLabel.Text = "Stages";
        }

        /// <summary>By the end of each year, how many different ringers, towers and methods the performances under the filters have had.</summary>
        private unsafe void DrawUniqueCounts()
        {
            // Drops performances with invalid dates and sorts by date. GroupBy in DrawUnique keeps
            // the order in which groups first appear, so the years come out ascending.
            List<PealData> peals = filters->Data.Performances().Select(entry => entry.peal).Where(peal => peal.date.Valid()).OrderBy(peal => peal.date.ToDateTime()).ToList();
            // Duplicate ids across ringers and strappers need no Distinct here, because DrawUnique
            // collects them into a set and removes InvalidId.
            DrawUnique(peals, "Ringers", peal => peal.ringers.SelectMany(ringer => new[] { ringer.ringerId, ringer.strapperId }));
            DrawUnique(peals, "Towers", peal => new[] { peal.towerId });
            DrawUnique(peals, "Methods", peal => new[] { peal.methodId });
            currentDisplayLabel.Text = "Unique counts";
        }

        private void DrawUnique(List<PealData> peals, string name, Func<PealData, IEnumerable<uint>> ids)
        {
            Series series = NewSeries(name, SeriesChartType.Line);
            HashSet<uint> seen = new HashSet<uint>();
            // seen is never cleared, so each point is a running total. For example, ringers {1,2}
            // in 2000 and {2,3} in 2001 give points 2 and 3.
            foreach (IGrouping<int, PealData> year in peals.GroupBy(peal => peal.date.year))
            {
                seen.UnionWith(year.SelectMany(ids).Where(id => id != ObjectId.InvalidId));
                series.Points.AddXY(year.Key, seen.Count);
            }
        }

        #region UI

        /// <summary>
        /// Designer layout. years.Checked is set before its CheckedChanged handler is attached, so
        /// no graph is drawn during construction. The Series1 placeholder added here is cleared in
        /// GraphsUI_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphsUI));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            currentDisplayLabel = new ToolStripStatusLabel();
            ringers = new ToolStripMenuItem();
            towers = new ToolStripMenuItem();
            stages = new ToolStripMenuItem();
            years = new ToolStripMenuItem();
            uniqueCounts = new ToolStripMenuItem();
            filtersBtn = new ToolStripButton();
            chart = new Chart();
            var statusStrip1 = new StatusStrip();
            ToolStrip toolStrip1 = new ToolStrip();
            ToolStripDropDownButton graphsBtn = new ToolStripDropDownButton();
            statusStrip1.SuspendLayout();
            toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chart)).BeginInit();
            SuspendLayout();
            statusStrip1.Items.AddRange(new ToolStripItem[] { currentDisplayLabel });
            statusStrip1.Location = new System.Drawing.Point(0, 353);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(847, 22);
            statusStrip1.TabIndex = 0;
            statusStrip1.Text = "statusStrip1";
            //
            // statusLabel
            //
            currentDisplayLabel.Name = "currentDisplayLabel";
            currentDisplayLabel.Size = new System.Drawing.Size(125, 17);
            currentDisplayLabel.Text = "Performances per year";
            //
            // ToolStrip
            //
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            {
                toolStrip1.Items.AddRange(new ToolStripItem[] { graphsBtn, filtersBtn });
                toolStrip1.Location = new Point(0, 0);
                toolStrip1.Name = "toolStrip1";
                toolStrip1.Size = new Size(847, 25);
                toolStrip1.TabIndex = 2;
                toolStrip1.Text = "toolStrip1";
                //
                // graphsBtn
                //
                graphsBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
                graphsBtn.DropDownItems.AddRange(new ToolStripItem[] { ringers, towers, stages, years, uniqueCounts });
                graphsBtn.Image = (Image)resources.GetObject("graphsBtn.Image");
                graphsBtn.ImageTransparentColor = Color.Magenta;
                graphsBtn.Name = "graphsBtn";
                graphsBtn.Size = new Size(57, 22);
                graphsBtn.Text = "&Graphs";
                graphsBtn.ToolTipText = "Pick a graph";
                //
                // ringers
                //
                ringers.CheckOnClick = true;
                ringers.Name = "ringers";
                ringers.Size = new Size(180, 22);
                ringers.Text = "Top &ringers";
                ringers.CheckedChanged += ringers_CheckedChanged;
                //
                // towers
                //
                towers.CheckOnClick = true;
                towers.Name = "towers";
                towers.Size = new Size(180, 22);
                towers.Text = "Top &towers";
                towers.CheckedChanged += towers_CheckedChanged;
                //
                // stages
                //
                stages.CheckOnClick = true;
                stages.Name = "stages";
                stages.Size = new Size(180, 22);
                stages.Text = "&Stages";
                stages.CheckedChanged += stages_CheckedChanged;
                //
                // years
                //
                years.Checked = true;
                years.CheckOnClick = true;
                years.CheckState = CheckState.Checked;
                years.Name = "years";
                years.Size = new Size(180, 22);
                years.Text = "&Years";
                years.CheckedChanged += yearGraph_CheckedChanged;
                //
                // uniqueCounts
                //
                uniqueCounts.CheckOnClick = true;
                uniqueCounts.Name = "uniqueCounts";
                uniqueCounts.Size = new Size(180, 22);
                uniqueCounts.Text = "&Unique counts";
                uniqueCounts.CheckedChanged += uniqueCounts_CheckedChanged;
                //
                // filtersBtn
                //
                filtersBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
                filtersBtn.Image = (Image)resources.GetObject("filtersBtn.Image");
                filtersBtn.ImageTransparentColor = Color.Magenta;
                filtersBtn.Name = "filtersBtn";
                filtersBtn.Size = new Size(42, 22);
                filtersBtn.Text = "&Filters";
                filtersBtn.Click += filtersBtn_Click;
            }

            // ChartArea1
            chartArea1.Name = "ChartArea1";
            chart.ChartAreas.Add(chartArea1);

            chart.Dock = System.Windows.Forms.DockStyle.Fill;

            // Legend1
            legend1.Name = "Legend1";
            chart.Legends.Add(legend1);
            chart.Location = new Point(0, 25);

            chart.Name = "chart";

            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            chart.Series.Add(series1);
            chart.Size = new Size(847, 328);
            chart.TabIndex = 0;
            chart.Text = "chart1";
            // 
            // GraphsUI
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(847, 375);
            Controls.Add(chart);
            Controls.Add(toolStrip1);
            Controls.Add(statusStrip1);
            Name = "GraphsUI";
            SizeGripStyle = SizeGripStyle.Show;
            Text = @"Graphs";
            Load += new EventHandler(GraphsUI_Load);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(chart)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
