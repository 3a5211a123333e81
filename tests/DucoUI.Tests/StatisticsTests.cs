/*
 * Tests the statistics screens, their shared filters, the length figures and the table sorter
 * against one small sample database. Sample writes twelve performances straight into the
 * database's lists, and each test checks the figures the screens derive from them. Several screens
 * count on a background worker and show a wait cursor until the table is built, so tests pump
 * window messages through WaitFor before reading a grid. Private handlers are reached by
 * reflection. Native StatisticFilters and PealLengthInfo blocks are allocated here and freed at
 * the end of the test that made them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>
    /// The xUnit collection keeps these tests from running in parallel with other tests in the same
    /// collection. The forms and Application.OpenForms are shared state that every test reads.
    /// </summary>
    [Collection("Forms")]
    public unsafe class StatisticsTests
    {
        /// <summary>
        /// Twelve performances, 2022 to 2025, in two towers and on handbells: ringers 1 to 8
        /// (Ann, Bob, Cat, Dan, Eve, Fay, Guy, Hal), methods 1 to 5 (Cambridge S Major, Yorkshire S
        /// Major, Plain Bob Minor, Cambridge S Minor, Grandsire Triples); the last is withdrawn.
        /// </summary>
        internal static void Sample(RingingDatabase* db)
        {
            // Ringer ids follow the order added, so Guy is 7 and Hal is 8. Every full name ends in
            // "Ringer", which is why the selectors below look up strings such as "Guy Ringer".
            foreach (string name in new[] { "Ann", "Bob", "Cat", "Dan", "Eve", "Fay", "Guy", "Hal" })
                DatabaseManagerTests.Add(&db->ringers, new RingerData { forename = name, surname = "Ringer", gender = TGender.Female });
            // Tower 1 has an eight-bell ring with id 0, and each tower-bell performance below
            // refers to that ring id.
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "St Mary", city = "Oxford", rings = { new Ring { id = 0, name = "Back 8", noOfBells = 8, bells = { 3, 4, 5, 6, 7, 8, 9, 10 }, tenorWeight = "12-0-0", tenorKey = "F" } } });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "All Saints", city = "York", rings = { new Ring { id = 0, name = "Six", noOfBells = 6, bells = { 1, 2, 3, 4, 5, 6 }, tenorWeight = "8-0-0" } } });
            // The handbell tower has no ring, so its one performance takes ObjectId.InvalidId as
            // its ring.
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "Handbells", city = "Home", handbell = true });
            // Each entry is name, type and stage. Grandsire's empty type later shows up in the
            // type tab as a row whose header is blank.
            foreach (string[] method in new[] { new[] { "Cambridge", "Surprise", "8" }, new[] { "Yorkshire", "Surprise", "8" }, new[] { "Plain", "Bob", "6" }, new[] { "Cambridge", "Surprise", "6" }, new[] { "Grandsire", "", "7" } })
                DatabaseManagerTests.Add(&db->methods, new MethodData { name = method[0], type = method[1], order = uint.Parse(method[2]) });
            DatabaseManagerTests.Add(&db->associations, new AssociationData { name = "Oxford Guild" });
            DatabaseManagerTests.Add(&db->associations, new AssociationData { name = "Yorkshire Association" });
            // date, tower, method, changes, minutes, association, first ringer, last ringer, conductor
            int[][] peals = {
                new[] { 20220115, 1, 1, 5056, 185, 1, 1, 8, 1 }, new[] { 20220320, 1, 2, 5088, 190, 1, 1, 8, 2 }, new[] { 20220327, 2, 3, 5040, 160, 2, 1, 6, 1 },
                new[] { 20220704, 2, 4, 5040, 170, 2, 2, 7, 3 }, new[] { 20230211, 1, 5, 5040, 180, 1, 1, 8, 1 }, new[] { 20230506, 1, 1, 5024, 200, 1, 1, 8, 2 },
                new[] { 20230520, 2, 3, 5040, 150, 2, 3, 8, 3 }, new[] { 20231111, 1, 2, 5184, 195, 1, 1, 8, 1 }, new[] { 20240101, 2, 4, 5040, 175, 2, 1, 6, 1 },
                new[] { 20240615, 1, 1, 5056, 210, 1, 1, 8, 2 }, new[] { 20241226, 3, 3, 5040, 140, 1, 1, 3, 1 }, new[] { 20250303, 2, 3, 5040, 165, 2, 1, 6, 4 } };
            // Performances are added in array order, so ids run 1 to 12. The filter and length
            // tests depend on those ids.
            foreach (int[] p in peals)
            {
                // The date is unpacked from yyyymmdd by digits: 20220115 / 10000 = 2022, 20220115
                // / 100 % 100 = 1 and 20220115 % 100 = 15. Only tower 3 is marked as handbells,
                // and only the 2025 performance is withdrawn. Default filters drop it, which is
                // why most counts below are 11 and not 12.
                PealData peal = new PealData { date = new PerformanceDate(new DateTime(p[0] / 10000, p[0] / 100 % 100, p[0] % 100)), towerId = (uint)p[1], ringId = p[1] == 3 ? ObjectId.InvalidId : 0, methodId = (uint)p[2], changes = (uint)p[3], time = (uint)p[4], associationId = (uint)p[5], handbell = p[1] == 3, withdrawn = p[0] == 20250303 };
                // Bells are numbered from 1 at the first ringer. In performance 4, ringers 2 to 7
                // ring bells 1 to 6, and ringer 3 (Cat) is flagged as conductor.
                for (int ringer = p[6]; ringer <= p[7]; ++ringer)
                    peal.ringers.Add(new PealRinger { bell = (uint)(ringer - p[6] + 1), ringerId = (uint)ringer, conductor = ringer == p[8] });
                DatabaseManagerTests.Add(&db->peals, peal);
            }
        }

        /// <summary>
        /// Searches all nested controls. Single throws if the name matches no control or more than
        /// one, so a renamed or duplicated control fails the test here.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>Lets the screen's worker and the window messages run until the table is built.</summary>
        internal static void WaitFor(Func<bool> done)
        {
            // The 20-second limit keeps a worker that never finishes from hanging the run. The
            // final assert then turns the timeout into a failure.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents lets the worker's completion messages and cursor changes reach the form
                // on this thread. Without it the condition could never turn true.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            // One last pump flushes any message queued just as the condition came true, before the
            // caller reads the grid.
            Application.DoEvents();
            Assert.True(done());
        }

        /// <summary>Each row as its header (where it has one) then its cells' text.</summary>
        internal static string[] Rows(DataGridView grid, bool header = true)
        {
            // A null header converts to an empty string, so a row with no header still starts with
            // a space. The Grandsire type row reads " 1 5040 3:00" for this reason. Hidden columns
            // are skipped, so only visible figures are compared.
            return grid.Rows.Cast<DataGridViewRow>().Select(row => string.Join(" ", (header ? new[] { Convert.ToString(row.HeaderCell.Value) } : new string[0]).Concat(row.Cells.Cast<DataGridViewCell>().Where(cell => cell.Visible).Select(cell => Convert.ToString(cell.Value))))).ToArray();
        }

        /// <summary>
        /// The block from Alloc must be handed back to StatisticFilters.Delete, as each caller
        /// below does.
        /// </summary>
        private static StatisticFilters* NewFilters(DatabaseManager database) => StatisticFilters.Alloc()->Construct(database.Database());

        /// <summary>Double-clicks a row as Mono raises it (no content double click on text) and gives the name in the method window opened.</summary>
        private static string OpenMethod(DataGridView grid, int row)
        {
            // The call goes through the protected OnCellDoubleClick by reflection, on column 1 of
            // the given row, so the grid's CellDoubleClick handlers run as for a real double
            // click.
            typeof(DataGridView).GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, row) });
            // Single requires that exactly one method window has opened. The window is closed
            // again so the next call's Single still holds.
            MethodUI method = Application.OpenForms.OfType<MethodUI>().Single();
            string name = Find<ComboBox>(method, "nameEditor").Text;
            method.Close();
            return name;
        }

        /// <summary>
        /// Each method row is name, type and stage followed by count, changes and time in hours and
        /// minutes. Cambridge Surprise Major comes from performances 1, 6 and 10: 5056 + 5024 +
        /// 5056 = 15136 changes and 185 + 200 + 210 = 595 minutes, shown as 9:55.
        /// </summary>
        [Fact]
        public void MethodStatisticsCountEachMethodNameTypeAndStageAndFollowTheFilters()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                using (MethodStatsUI form = new MethodStatsUI(database))
                {
                    form.Show();
                    DataGridView methods = Find<DataGridView>(form, "methodData");
                    // Five rows alone are not enough to read the grid. The wait also needs the
                    // arrow cursor back, which signals the worker has finished.
                    WaitFor(() => methods.Rows.Count == 5 && form.Cursor == Cursors.Arrow);
                    // Rows come in falling count order. The withdrawn performance is left out, so
                    // Plain Bob Minor has 3 and not 4.
                    Assert.Equal(new[] { "Cambridge Surprise Major 3 15136 9:55", "Plain Bob Minor 3 15120 7:30", "Cambridge Surprise Minor 2 10080 5:45", "Yorkshire Surprise Major 2 10272 6:25", "Grandsire Triples 1 5040 3:00" }, Rows(methods, false));
                    // Row 1 is Plain Bob Minor in the order above, so its double click must open
                    // that method.
                    Assert.Equal("Plain", OpenMethod(methods, 1));
                    TabControl tabs = Find<TabControl>(form, "tabbedControl");
                    // Tabs 1 to 3 group by name, type and stage. The name and type tabs fall by
                    // count, while the stage tab runs Minor, Triples, Major, which is stage 6, 7,
                    // 8. Cambridge covers both stages: performances 1, 4, 6, 9 and 10 give 25216
                    // changes and 940 minutes, shown as 15:40.
                    string[][] expected = { new[] { "Cambridge 5 25216 15:40", "Plain 3 15120 7:30", "Yorkshire 2 10272 6:25", "Grandsire 1 5040 3:00" },
                        new[] { "Surprise 7 35488 22:05", "Bob 3 15120 7:30", " 1 5040 3:00" }, new[] { "Minor 5 25200 13:15", "Triples 1 5040 3:00", "Major 5 25408 16:20" } };
                    for (int tab = 1; tab <= 3; ++tab)
                    {
                        // Selecting a tab starts that tab's count, so each grid is waited for on
                        // its own.
                        tabs.SelectedIndex = tab;
                        DataGridView grid = (DataGridView)tabs.TabPages[tab].Controls[0];
                        WaitFor(() => grid.Rows.Count == expected[tab - 1].Length && form.Cursor == Cursors.Arrow);
                        Assert.Equal(expected[tab - 1], Rows(grid));
                    }
                }
                // With conductor 2 on, only performances 2, 6 and 10 count. Performances 6 and 10
                // make 10080 changes in 410 minutes (6:50), and performance 2 makes 5088 in 190
                // minutes (3:10).
                StatisticFilters* filters = NewFilters(database);
                filters->Data.conductorEnabled = true;
                filters->Data.conductorId = 2;
                using (MethodStatsUI form = new MethodStatsUI(database, filters))
                {
                    form.Show();
                    DataGridView methods = Find<DataGridView>(form, "methodData");
                    WaitFor(() => methods.Rows.Count == 2 && form.Cursor == Cursors.Arrow);
                    Assert.Equal(new[] { "Cambridge Surprise Major 2 10080 6:50", "Yorkshire Surprise Major 1 5088 3:10" }, Rows(methods, false));
                }
                // The form is disposed by then, so the filters block can be freed without a window
                // still using it.
                StatisticFilters.Delete(filters);
            }
        }

        [Fact]
        public void MethodStatisticsBuildTheTableShownAgainWhenItsRunIsCancelledAndAskedForAgain()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                // The extra performances use method 3 with no association and a 2021 date, so
                // default filters keep them.
                Sample(database.Database());
                // Enough performances that the first count is still running when the tabs change.
                for (int copy = 0; copy < 20000; ++copy)
                    DatabaseManagerTests.Add(&database.Database()->peals, new PealData { date = new PerformanceDate(new DateTime(2021, 1, 1)), towerId = 1, ringId = 0, methodId = 3, changes = 5040, time = 180 });
                using (MethodStatsUI form = new MethodStatsUI(database))
                {
                    form.Show();
                    TabControl tabs = Find<TabControl>(form, "tabbedControl");
                    // Switching to tab 1 and straight back leaves the first method count cancelled
                    // partway. The table must still be built in full when asked for again.
                    tabs.SelectedIndex = 1;
                    tabs.SelectedIndex = 0;
                    DataGridView methods = Find<DataGridView>(form, "methodData");
                    WaitFor(() => methods.Rows.Count == 5 && form.Cursor == Cursors.Arrow);
                    // Traced figures: 3 + 20000 = 20003 performances, 15120 + 20000 × 5040 =
                    // 100815120 changes, and 450 + 20000 × 180 = 3600450 minutes, shown as
                    // 60007:30.
                    Assert.Equal("Plain Bob Minor 20003 100815120 60007:30", Rows(methods, false)[0]);
                }
            }
        }

        [Fact]
        public void ConductedStatisticsCountTheMethodsAndStagesConductedByTheConductorTheFiltersMustName()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                // This extra Cambridge Surprise Major performance has no conductor. Cambridge
                // still shows 3 in the conducted table, so unconducted performances are not
                // counted.
                PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { methodId = 1, changes = 5000, time = 200, ringers = { new PealRinger { bell = 1, ringerId = 1 } } });
                using (ConductedStatsUI form = new ConductedStatsUI(database))
                {
                    form.Show();
                    DataGridView methods = Find<DataGridView>(form, "methodsConductedData");
                    WaitFor(() => methods.Rows.Count == 5 && form.Cursor == Cursors.Arrow);
                    Assert.Equal("Cambridge Surprise Major 3 15136 9:55", Rows(methods, false)[0]);
                    Assert.Equal("Cambridge", OpenMethod(methods, 0));
                    Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
                    DataGridView stages = Find<DataGridView>(form, "ordersConductedData");
                    WaitFor(() => stages.Rows.Count == 3 && form.Cursor == Cursors.Arrow);
                    // With no conductor chosen, every conducted performance counts. Major is 1, 2,
                    // 6, 8 and 10, giving 25408 changes and 980 minutes (16:20).
                    Assert.Equal(new[] { "Minor 5 25200 13:15", "Triples 1 5040 3:00", "Major 5 25408 16:20" }, Rows(stages));

                    // Save with no conductor, then, where the dialog is still open a tick later, with one.
                    bool keptOpen = false, saved = false;
                    // The filters button opens its dialog while this code waits, so the dialog can
                    // only be driven from a timer. The timer's ticks still run while that dialog
                    // is open.
                    Timer choose = new Timer { Interval = 100 };
                    choose.Tick += (sender, e) =>
                    {
                        FiltersUI dialog = Application.OpenForms.OfType<FiltersUI>().FirstOrDefault(open => open.Visible);
                        if (dialog == null)
                            return;
                        // The first tick saves with no conductor. The dialog is expected to stay
                        // visible, so a later tick finds it again and sets keptOpen. That is how
                        // the test shows a conductor is required.
                        if (!saved)
                        {
                            saved = true;
                            Find<Button>(dialog, "closeBtn").PerformClick();
                            return;
                        }
                        choose.Stop();
                        keptOpen = true;
                        ComboBox conductor = Find<ComboBox>(dialog, "conductorSelector");
                        // Cat (ringer 3) conducted performances 4 and 7, both Minor. They give
                        // 10080 changes in 170 + 150 = 320 minutes, shown as 5:20.
                        conductor.SelectedIndex = conductor.FindStringExact("Cat Ringer");
                        Find<Button>(dialog, "closeBtn").PerformClick();
                    };
                    choose.Start();
                    Find<ToolStrip>(form, "toolStrip1").Items.OfType<ToolStripButton>().Single(item => item.Text == "&Filters").PerformClick();
                    // Stops the timer if the dialog closed before the second tick, so it cannot
                    // fire into later steps.
                    choose.Stop();
                    Assert.True(keptOpen);
                    WaitFor(() => stages.Rows.Count == 1 && form.Cursor == Cursors.Arrow);
                    Assert.Equal(new[] { "Minor 2 10080 5:20" }, Rows(stages));

                    // Closed while a count runs, the window closes once the count has stopped, not under it.
                    Find<TabControl>(form, "tabControl1").SelectedIndex = 0;
                    form.Close();
                    // The form is expected to stay undisposed at first and be disposed only once
                    // the count has stopped.
                    Assert.False(form.IsDisposed);
                    WaitFor(() => form.IsDisposed);
                }
            }
        }

        [Fact]
        public void PealSpeedsListSlowestOrFastestFirstAndOpenThePeal()
        {
            // This test runs inside the main window because the performance window opened from the
            // list must appear among its MDI children.
            using (Form1 main = new Form1(null))
            {
                main.Show();
                Sample(main.Database.Database());
                PealSpeedUI form = new PealSpeedUI(main.Database);
                main.ShowChild(form);
                DataGridView peals = Find<DataGridView>(form, "pealsDisplay");
                // No wait is needed here, so the list is expected to be filled by the time
                // ShowChild returns. The withdrawn performance is left out, giving 11 rows.
                Assert.Equal(11, peals.Rows.Count);
                // Slowest first: performance 10 rang 5056 changes in 210 minutes, which is 24.076
                // changes per minute, shown as 24.08, with a time of 3:30.
                Assert.Equal(new[] { "10", "24.08", "3:30" }, new[] { 0, 1, 6 }.Select(cell => Convert.ToString(peals.Rows[0].Cells[cell].Value)));
                ToolStripMenuItem fastest = (ToolStripMenuItem)((ToolStripDropDownButton)Find<ToolStrip>(form, "toolStrip1").Items["toolStripDropDownButton1"]).DropDownItems["fastestBtn"];
                fastest.PerformClick();
                // Fastest first: 5040 / 140 = 36.00 from the handbell performance, then 5040 / 150
                // = 33.60 from performance 7.
                Assert.Equal(new[] { "36.00", "33.60" }, new[] { 0, 1 }.Select(row => Convert.ToString(peals.Rows[row].Cells[1].Value)));
                typeof(PealSpeedUI).GetMethod("dataGridView_CellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { peals, new DataGridViewCellEventArgs(1, 0) });
                Application.DoEvents();
                PealUI peal = main.MdiChildren.OfType<PealUI>().Single();
                Assert.Equal("2:20", Find<TextBox>(peal, "timeEditor").Text);
                peal.Close();
                // These hundred bare performances all come to 33.60. They lengthen the list so the
                // printed output runs to more than one page.
                for (int i = 0; i < 100; ++i)
                    DatabaseManagerTests.Add(&main.Database.Database()->peals, new PealData { changes = 5040, time = 150 });
                fastest.PerformClick();
                System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument();
                // The private printData method is bound as the document's PrintPage handler, so
                // the preview draws the list the way the screen prints it.
                document.PrintPage += (System.Drawing.Printing.PrintPageEventHandler)Delegate.CreateDelegate(typeof(System.Drawing.Printing.PrintPageEventHandler), form, typeof(PealSpeedUI).GetMethod("printData", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance));
                // The preview result must have between 2 and 5 entries for the 111 rows.
                Assert.InRange(PrintTests.Preview(document).Length, 2, 5);
                form.Close();
                Application.DoEvents();
                // The closed screen must have left the main window after one message pump.
                Assert.Empty(main.MdiChildren);
            }
        }

        [Fact]
        public void MonthsCountEachMonthOfEachYearWithARunningTotal()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                using (MonthsUI form = new MonthsUI(database))
                {
                    form.Show();
                    DataGridView grid = Find<DataGridView>(form, "dataGridView");
                    WaitFor(() => grid.Rows.Count == 3);
                    // Each row is the year, twelve monthly counts, the year's total, then the
                    // running total. For example, 2022 has January 1, March 2 and July 1, so 4 and
                    // 4, and 2023 adds 4 to reach 8. 2025 has no row because its only performance
                    // is withdrawn.
                    Assert.Equal(new[] { "2022 1 0 2 0 0 0 1 0 0 0 0 0 4 4", "2023 0 1 0 0 2 0 0 0 0 0 1 0 4 8", "2024 1 0 0 0 0 1 0 0 0 0 0 1 3 11" }, Rows(grid));
                }
            }
        }

        [Fact]
        public void GraphsDrawTheCountsOfEachChart()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                using (GraphsUI form = new GraphsUI(database))
                {
                    form.Show();
                    System.Windows.Forms.DataVisualization.Charting.Chart chart = Find<System.Windows.Forms.DataVisualization.Charting.Chart>(form, "chart");
                    // Each point is read as series name, label (or the X value where there is no
                    // label) and Y value, so a whole chart compares as one array.
                    Func<string[]> points = () => chart.Series.SelectMany(series => series.Points.Select(point => series.Name + " " + (point.AxisLabel.Length > 0 ? point.AxisLabel : point.XValue.ToString()) + " " + point.YValues[0])).ToArray();
                    Assert.Equal(new[] { "Peals 2022 4", "Peals 2023 4", "Peals 2024 3" }, points());
                    ToolStripItemCollection graphs = ((ToolStripDropDownButton)Find<ToolStrip>(form, "toolStrip1").Items["graphsBtn"]).DropDownItems;
                    ((ToolStripMenuItem)graphs["ringers"]).Checked = true;
                    // Ringer bars rise by count: Hal rang in 7 performances, Guy in 8, Ann in 9,
                    // and Cat in all 11, so Cat comes last.
                    Assert.Equal(new[] { "Peals Hal Ringer 7", "Peals Guy Ringer 8", "Peals Ann Ringer 9" }, points().Take(3));
                    Assert.Equal("Peals Cat Ringer 11", points().Last());
                    ((ToolStripMenuItem)graphs["towers"]).Checked = true;
                    Assert.Equal(new[] { "Peals Handbells, Home 1", "Peals All Saints, York 4", "Peals St Mary, Oxford 6" }, points());
                    ((ToolStripMenuItem)graphs["stages"]).Checked = true;
                    Assert.Equal(new[] { "Peals Minor 5", "Peals Triples 1", "Peals Major 5" }, points());
                    ((ToolStripMenuItem)graphs["uniqueCounts"]).Checked = true;
                    // The unique counts are running totals across years. 2023 alone has four
                    // distinct methods, but counted together with 2022's four it reaches all 5.
                    // The towers reach 3 in 2024 when the handbell tower first appears.
                    Assert.Equal(new[] { "Ringers 2022 8", "Ringers 2023 8", "Ringers 2024 8", "Towers 2022 2", "Towers 2023 2", "Towers 2024 3", "Methods 2022 4", "Methods 2023 5", "Methods 2024 5" }, points());
                    Assert.Equal("Unique counts", form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
                }
            }
        }

        [Fact]
        public void LengthsFindTheRecordsTotalsAndAveragesWithTheirPeals()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                StatisticFilters* filters = NewFilters(database);
                // The block is raw memory of the struct's size with no constructor run. Generate
                // fills it, and Module1.delete must free it with the same size.
                PealLengthInfo* info = (PealLengthInfo*)Module1.@new((ulong)sizeof(PealLengthInfo));
                info->Generate(filters->Data.Performances());
                Assert.Equal(new[] { 11u, 210u, 140u, 5184u, 5024u }, new[] { info->noOfPeals, info->longestTime, info->shortestTime, info->mostChanges, info->fewestChanges });
                Assert.Equal(new[] { 1955ul, 55648ul }, new[] { info->totalTime, info->totalChanges });
                // The average changes per minute is total changes over total time, 55648 / 1955 =
                // 28.46, not a mean of each performance's rate. The average time is 1955 / 11 =
                // 177.73 minutes.
                Assert.Equal(new[] { "177.73", "5058.91", "36.00", "24.08", "28.46" }, new[] { info->averageTime, info->averageChanges, info->fastestCPM, info->slowestCPM, info->averageCPM }.Select(value => value.ToString("0.00")));
                // Traced ids: longest time is 10 (210 minutes), shortest is 11 (140), most changes
                // is 8 (5184), fewest is 6 (5024), fastest rate is 11, slowest is 10, and first
                // and last by date are 1 and 11.
                Assert.Equal(new[] { 10u, 11u, 8u, 6u, 11u, 10u, 1u, 11u }, new[] { info->LongestPealId->objectId, info->ShortestPealId->objectId, info->MostChangesPealId->objectId, info->FewestChangesPealId->objectId, info->FirstCPMId->objectId, info->SlowestCPMId->objectId, info->FirstPealId->objectId, info->LastPealId->objectId });
                filters->Data.ringerEnabled = true;
                // No ringer has id 99, so nothing passes. The longest-performance id must come
                // back invalid and the count zero, not keep the last run's values.
                filters->Data.ringerId = 99;
                info->Generate(filters->Data.Performances());
                Assert.False(info->LongestPealId->isValid());
                Assert.Equal(0u, info->noOfPeals);
                Module1.delete(info, (ulong)sizeof(PealLengthInfo));
                StatisticFilters.Delete(filters);
            }
        }

        [Fact]
        public void LengthsScreenShowsTheFiguresAndOpensTheLongestPeal()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                Sample(main.Database.Database());
                ((ToolStripMenuItem)main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "&Statistics")).DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "&Lengths").PerformClick();
                Form form = main.MdiChildren.Single();
                string[] boxes = { "longestTime", "shortestTime", "averageTime", "totalTime", "longestChanges", "shortestChanges", "averageChanges", "totalChanges", "longestCPM", "shortestCPM", "averageCPM" };
                // The text boxes show minutes as hours and minutes (1955 minutes is 32:35) and
                // round the average changes 5058.91 to 5059.
                Assert.Equal("3:30 2:20 2:58 32:35 5184 5024 5059 55648 36.00 24.08 28.46", string.Join(" ", boxes.Select(box => Find<TextBox>(form, box).Text)));
                // The mouse-down handler is called by reflection with null sender and arguments,
                // so it must need neither to open the longest performance.
                typeof(PealLengthUI).GetMethod("longestTime_MouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { null, null });
                PealUI peal = main.MdiChildren.OfType<PealUI>().Single();
                Assert.Equal("3:30", Find<TextBox>(peal, "timeEditor").Text);
                peal.Close();
            }
        }

        [Fact]
        public void FiltersPassOnlyThePerformancesThatMeetEveryFilterThatIsOn()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                // The three links set up next make tower 2, ringer 1 and association 2 count with
                // tower 1, ringer 8 and association 1 once the matching include-linked option is
                // on.
                RingingDatabaseData db = database.Database()->Data;
                ((TowerData)db.Towers.FindObject(2)).linkedTowerId = 1;
                ((RingerData)db.Ringers.FindObject(8)).linkedRingerIds.Add(1);
                ((AssociationData)db.Associations.FindObject(1)).linkedAssociationIds.Add(2);
                StatisticFilters* filters = NewFilters(database);
                StatisticFiltersData data = filters->Data;
                // The lambda captures data, so each call re-runs the filters with whatever
                // settings were changed since the last call.
                Func<uint[]> ids = () => data.Performances().Select(entry => entry.id).ToArray();
                Assert.Equal(11, ids().Length);
                data.includeWithdrawn = true;
                Assert.Equal(12, ids().Length);
                data.excludeValid = true;
                // With excludeValid on, only the withdrawn performance 12 passes.
                Assert.Equal(new[] { 12u }, ids());
                data.Reset();
                data.startDateEnabled = data.endDateEnabled = true;
                data.startDate = new PerformanceDate(new DateTime(2023, 2, 11));
                data.endDate = new PerformanceDate(new DateTime(2023, 5, 20));
                // Both bounds are inclusive: performances dated 11 February and 20 May 2023 are
                // kept.
                Assert.Equal(new[] { 5u, 6u, 7u }, ids());
                data.Reset();
                data.ringerEnabled = true;
                data.ringerId = 8;
                Assert.Equal(new[] { 1u, 2u, 5u, 6u, 7u, 8u, 10u }, ids());
                data.includeLinkedRingers = true;
                // Linking Ann to Hal adds the performances Ann rang without Hal: 3, 9 and 11.
                Assert.Equal(new[] { 1u, 2u, 3u, 5u, 6u, 7u, 8u, 9u, 10u, 11u }, ids());
                data.Reset();
                data.towerEnabled = true;
                data.towerId = 1;
                Assert.Equal(new[] { 1u, 2u, 5u, 6u, 8u, 10u }, ids());
                data.includeLinkedTowers = true;
                // The link from tower 2 adds its four valid performances (3, 4, 7 and 9) to tower
                // 1's six.
                Assert.Equal(10, ids().Length);
                data.Reset();
                data.associationEnabled = true;
                data.associationId = 2;
                Assert.Equal(new[] { 3u, 4u, 7u, 9u }, ids());
                data.associationId = 1;
                // Association 1 alone has seven performances, and its link to association 2 adds
                // the other four, giving all 11 valid ones.
                Assert.Equal(11, ids().Length);
                data.Reset();
                data.handBells = false;
                Assert.DoesNotContain(11u, ids());
                data.towerBells = false;
                // Turning off both handbells and tower bells leaves nothing, so one of the two
                // must be on for any result.
                Assert.Empty(ids());
                data.Reset();
                data.typeEnabled = data.stageEnabled = true;
                data.type = "Surprise";
                data.stage = 6;
                // The type and stage filters must both match, so only Cambridge Surprise Minor (4
                // and 9) passes, and Surprise Major does not.
                Assert.Equal(new[] { 4u, 9u }, ids());
                data.Reset();
                data.methodEnabled = data.conductorEnabled = true;
                data.methodId = 3;
                data.conductorId = 1;
                // Method 3 conducted by ringer 1 gives performances 3 and 11. Performance 7 is
                // method 3 but conducted by Cat.
                Assert.Equal(new[] { 3u, 11u }, ids());
                data.Reset();
                // Added through the database manager, this performance gets id 13. It has changes
                // but no time, so it passes until excludeInvalidTimeOrChanges is turned on.
                PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { changes = 5040 });
                Assert.Contains(13u, ids());
                data.excludeInvalidTimeOrChanges = true;
                Assert.DoesNotContain(13u, ids());
                StatisticFilters.Delete(filters);
            }
        }

        [Fact]
        public void FiltersDialogSavesItsControlsIntoTheFiltersAndClearsThem()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                StatisticFilters shared = new StatisticFilters(database.Database());
                using (FiltersUI dialog = new FiltersUI(shared, database))
                {
                    dialog.Show();
                    ComboBox ringer = Find<ComboBox>(dialog, "ringerSelector");
                    ringer.SelectedIndex = ringer.FindStringExact("Guy Ringer");
                    // Choosing a ringer ticks that ringer's checkbox, with no separate click
                    // needed.
                    Assert.True(Find<CheckBox>(dialog, "ringerCheckbox").Checked);
                    ComboBox stage = Find<ComboBox>(dialog, "stageSelector");
                    stage.SelectedIndex = stage.FindStringExact("Major");
                    Find<CheckBox>(dialog, "startCheckBox").Checked = true;
                    Find<DateTimePicker>(dialog, "startDate").Value = new DateTime(2023, 1, 1);
                    Find<CheckBox>(dialog, "includeWithdrawn").Checked = true;
                    Find<Button>(dialog, "closeBtn").PerformClick();
                }
                StatisticFiltersData data = shared.Data;
                Assert.Equal(new object[] { true, 7u, true, 8u, true, 2023, true, false }, new object[] { data.ringerEnabled, data.ringerId, data.stageEnabled, data.stage, data.startDateEnabled, data.startDate.year, data.includeWithdrawn, data.endDateEnabled });
                // Guy, Major and from 2023 leave performances 6, 8 and 10. Performance 5 is
                // Triples, so the stage filter removes it.
                Assert.Equal(new[] { 6u, 8u, 10u }, data.Performances().Select(entry => entry.id));
                using (FiltersUI dialog = new FiltersUI(shared, database))
                {
                    dialog.Show();
                    Assert.Equal("Guy Ringer", Find<ComboBox>(dialog, "ringerSelector").Text);
                    // Clearing acts on the shared filters at once. data.ringerEnabled is already
                    // false while the dialog is still open.
                    Find<Button>(dialog, "clearBtn").PerformClick();
                    Assert.False(Find<CheckBox>(dialog, "ringerCheckbox").Checked);
                    Assert.False(data.ringerEnabled);
                    Find<ComboBox>(dialog, "ringerSelector").Text = "nobody";
                    // Called with lower-case text, the handler restores the selector to the listed
                    // "Guy Ringer".
                    typeof(FiltersUI).GetMethod("RingerChangedToUnknown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dialog, new object[] { "guy ringer" });
                    Assert.Equal("Guy Ringer", Find<ComboBox>(dialog, "ringerSelector").Text);
                }
                shared.Dispose();
            }
        }

        [Fact]
        public void SortingOrdersNumbersDatesAndTimesAsSuch()
        {
            DataGridView grid = new DataGridView { AllowUserToAddRows = false };
            grid.Columns.Add("count", "count");
            grid.Columns.Add("date", "date");
            grid.Columns.Add("time", "time");
            grid.Rows.Add(DucoUIUtils.NewRow(null, "10", new DateTime(2020, 2, 1).ToShortDateString(), "10:05"));
            grid.Rows.Add(DucoUIUtils.NewRow(null, "9", new DateTime(2019, 12, 25).ToShortDateString(), "9:55"));
            grid.Rows.Add(DucoUIUtils.NewRow(null, "100", new DateTime(2020, 1, 10).ToShortDateString(), "2:58"));
            Func<int, string[]> column = cell => grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[cell].Value)).ToArray();
            // Each sorter adds one column rule. The three values in each column are chosen so that
            // text order would give a different result.
            DucoTableSorter sorter = new DucoTableSorter(true, TSortType.Alphabetic);
            sorter.AddSortObject(TSortType.Numeric, true, 0);
            grid.Sort(sorter);
            Assert.Equal(new[] { "9", "10", "100" }, column(0));
            sorter = new DucoTableSorter(true, TSortType.Alphabetic);
            sorter.AddSortObject(TSortType.EDate, false, 1);
            grid.Sort(sorter);
            // The date sort is descending: 1 February 2020, then 10 January 2020, then 25 December
            // 2019, which puts the counts in the order 10, 100, 9.
            Assert.Equal(new[] { "10", "100", "9" }, column(0));
            foreach (TSortType time in new[] { TSortType.kSortTime, TSortType.Numeric })
            {
                sorter = new DucoTableSorter(true, TSortType.Alphabetic);
                sorter.AddSortObject(time, true, 2);
                grid.Sort(sorter);
                // Both time and numeric sorts must order 2:58 before 9:55 before 10:05, where text
                // order would put 10:05 first.
                Assert.Equal(new[] { "2:58", "9:55", "10:05" }, column(2));
            }
        }

        [Fact]
        public void StatisticsMenuOpensEachScreenInTheMainWindow()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                Sample(main.Database.Database());
                ToolStripMenuItem statistics = (ToolStripMenuItem)main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(item => item.Text == "&Statistics");
                foreach (ToolStripMenuItem item in statistics.DropDownItems.OfType<ToolStripMenuItem>())
                {
                    item.PerformClick();
                    Form screen = main.MdiChildren.Single();
                    // A screen is closed only once its wait cursor is gone, so no count is running
                    // when it closes.
                    WaitFor(() => screen.Cursor != Cursors.WaitCursor);
                    // The close is tried again on each pass until the screen is disposed, which
                    // covers screens that only finish closing once their work stops.
                    WaitFor(() => { screen.Close(); Application.DoEvents(); return screen.IsDisposed; });
                    Assert.Empty(main.MdiChildren);
                }
                // Counting the items after the loop means a new or removed screen fails the test
                // even if each screen opened and closed cleanly.
                Assert.Equal(13, statistics.DropDownItems.OfType<ToolStripMenuItem>().Count());
            }
        }
    }
}
