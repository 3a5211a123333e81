/*
 * Drives the method series, series ringers, completed series and the series and composition
 * searches through their controls, and calls a few series data methods directly. Database builds
 * the fixture by writing records straight into the native store, and Series reads a saved series
 * back by id. Searches run on a worker: Search clicks the button, then WaitFor pumps messages
 * until the button is enabled again. Dialogs that a click opens are answered by a Windows Forms
 * timer, which is started before the click, finds the dialog, fills it in and accepts it. The
 * "Forms" collection keeps these tests from running in parallel with the other tests in that
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The method series and composition screens, driven through their controls as a user drives them.</summary>
    [Collection("Forms")]
    public unsafe class SeriesTests
    {
        /// <summary>
        /// Ann, Bob, Cat and Dan; Cambridge, Yorkshire and Bristol Surprise Major and Plain Bob
        /// Minor; four peals of the three Major methods, and compositions by Ann and Dan and one
        /// with errors. With series, "Standard three" of the Major methods and "Mixed" of
        /// Cambridge and Plain Bob, which it says has three methods.
        /// </summary>
        internal static DatabaseManager Database(bool withSeries)
        {
            // Records are added to the native store in order, and the tests rely on the ids that
            // follow from it. Ringers are Ann 1, Bob 2, Cat 3 and Dan 4; methods are Cambridge 1,
            // Yorkshire 2, Bristol 3 and Plain Bob 4.
            DatabaseManager database = new DatabaseManager(null);
            RingingDatabase* db = database.Database();
            foreach (string name in new[] { "Ann", "Bob", "Cat", "Dan" })
                DatabaseManagerTests.Add(&db->ringers, new RingerData { forename = name, surname = "Smith" });
            foreach (string name in new[] { "Cambridge", "Yorkshire", "Bristol" })
                DatabaseManagerTests.Add(&db->methods, new MethodData { name = name, type = "Surprise", order = 8 });
            // With order 6, name "Plain" and type "Bob", this method is shown as "Plain Bob
            // Minor".
            DatabaseManagerTests.Add(&db->methods, new MethodData { name = "Plain", type = "Bob", order = 6 });
            // In these peals Cambridge is rung twice (Ann with Bob, then Dan with Bob), and
            // Yorkshire and Bristol once each. Ann rings all three methods, while Bob never rings
            // Bristol.
            Peal(db, new DateTime(2020, 1, 10), 1, 1, 2);
            Peal(db, new DateTime(2020, 5, 2), 2, 1, 2);
            Peal(db, new DateTime(2021, 3, 15), 3, 1, 3);
            Peal(db, new DateTime(2022, 6, 1), 1, 4, 2);
            DatabaseManagerTests.Add(&db->compositions, new CompositionData { name = "Middleton's", composerId = 1, methodId = 1, length = 5056 });
            DatabaseManagerTests.Add(&db->compositions, new CompositionData { name = "Pitman's No. 1", composerId = 4, methodId = 3, length = 5088, snapStart = true });
            // This composition has no composer, which is what the error searches find it by.
            DatabaseManagerTests.Add(&db->compositions, new CompositionData { name = "Unnamed", methodId = 2, length = 5024 });
            if (withSeries)
            {
                DatabaseManagerTests.Add(&db->methodSeries, new MethodSeriesData { name = "Standard three", noOfMethods = 3, singleOrder = true, methodIds = { 1, 2, 3 } });
                // "Mixed" claims three methods but lists two, which gives its error "2 of 3
                // methods" and means it can never be completed.
                DatabaseManagerTests.Add(&db->methodSeries, new MethodSeriesData { name = "Mixed", noOfMethods = 3, methodIds = { 1, 4 } });
            }
            return database;
        }

        /// <summary>A peal of the method, conducted by the first ringer.</summary>
        private static void Peal(RingingDatabase* db, DateTime date, uint methodId, uint conductor, uint other)
        {
            // Ringer 1 on bell 1 is the conductor, and the other ringer rings bell 2.
            DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(date), methodId = methodId, changes = 5056, time = 180,
                ringers = { new PealRinger { bell = 1, ringerId = conductor, conductor = true }, new PealRinger { bell = 2, ringerId = other } } });
        }

        private static T Find<T>(Control root, string name) where T : Control => PealUITests.Find<T>(root, name);

        /// <summary>
        /// Expected dates are formatted with the current culture, just as the grids and boxes show
        /// them.
        /// </summary>
        private static string Date(int year, int month, int day) => new DateTime(year, month, day).ToShortDateString();

        /// <summary>The text of each cell of each row of the grid, from the column given on.</summary>
        private static string[][] Rows(DataGridView grid, int firstColumn = 1)
        {
            // Uses FormattedValue, so cells are compared as their displayed text; a check box
            // reads "False". Skipping firstColumn leaves out the leading columns that the tests do
            // not check.
            return grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells.Cast<DataGridViewCell>().Skip(firstColumn).Select(cell => Convert.ToString(cell.FormattedValue)).ToArray()).ToArray();
        }

        /// <summary>Waits until the condition holds, as it does when a worker has ended.</summary>
        private static void WaitFor(Func<bool> done)
        {
            // Polls for up to 20 seconds, pumping messages so that events raised when the worker
            // finishes get handled. The final assert fails the test if the time runs out.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        /// <summary>Clicks Search, waits for the search to end, and gives the rows found.</summary>
        private static string[][] Search(Form window, string grid)
        {
            Button search = Find<Button>(window, "searchBtn");
            search.PerformClick();
            // The search counts as finished once its button is enabled again.
            WaitFor(() => search.Enabled);
            return Rows(Find<DataGridView>(window, grid));
        }

        /// <summary>
        /// Reads the series straight from the native store, so the test sees what a save wrote
        /// rather than what the window shows.
        /// </summary>
        private static MethodSeriesData Series(DatabaseManager database, uint id) => (MethodSeriesData)database.Database()->methodSeries.Data.FindObject(id);

        [Fact]
        public void SeriesIsBrowsedEditedCreatedAndPrinted()
        {
            using (DatabaseManager database = Database(true))
            using (MethodSeriesUI window = new MethodSeriesUI(database))
            {
                window.Show();
                DataGridView grid = Find<DataGridView>(window, "dataGridView");
                Assert.Equal("Standard three", Find<ComboBox>(window, "seriesName").Text);
                // Cambridge's count of 2 covers the peals of 2020 and 2022. The completed date is
                // 15 March 2021, when Bristol, the last of the three, was first rung.
                Assert.Equal(new[] { new[] { "False", "Cambridge Surprise Major", Date(2020, 1, 10), "2" }, new[] { "False", "Yorkshire Surprise Major", Date(2020, 5, 2), "1" },
                    new[] { "False", "Bristol Surprise Major", Date(2021, 3, 15), "1" } }, Rows(grid));
                Assert.Equal(Date(2021, 3, 15), Find<TextBox>(window, "completedDateDisplay").Text);
                Assert.Single(RingerSearchTests.Print(window));

                Find<Button>(window, "nextBtn").PerformClick();
                Assert.Equal("Mixed", Find<ComboBox>(window, "seriesName").Text);
                Assert.Equal("", Find<TextBox>(window, "completedDateDisplay").Text);
                Find<Button>(window, "editBtn").PerformClick();
                // Row 1 is Plain Bob Minor, so removing the ticked row leaves Cambridge in the
                // series.
                grid.Rows[1].Cells["deleteColumn"].Value = true;
                Find<Button>(window, "removeMethodBtn").PerformClick();
                int pickerWidth = 0;
                // The picker is filled in from a timer tick, which runs while the Add click is
                // still showing it. pickerWidth is therefore set by the time PerformClick returns,
                // and it also shows the picker was laid out at a usable width.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    SelectMethodUI picker = Application.OpenForms.OfType<SelectMethodUI>().FirstOrDefault();
                    if (picker != null && picker.Visible)
                    {
                        timer.Stop();
                        pickerWidth = picker.Width;
                        ComboBox methods = Find<ComboBox>(picker, "methodSelector");
                        methods.SelectedIndex = methods.FindStringExact("Yorkshire Surprise Major");
                        Find<Button>(picker, "acceptBtn").PerformClick();
                    }
                };
                timer.Start();
                Find<Button>(window, "addBtn").PerformClick();
                Assert.InRange(pickerWidth, 100, 1000);
                // Controls.Find searches nested containers, so the box is found wherever it sits
                // in the layout.
                window.Controls.Find("noOfMethods", true).OfType<NumericUpDown>().Single().Value = 2;
                Find<Button>(window, "saveBtn").PerformClick();
                Assert.Equal(new List<uint> { 1, 2 }, Series(database, 2).methodIds);
                Assert.Equal(2u, Series(database, 2).noOfMethods);
                // With Cambridge and Yorkshire making up the two methods, the series is completed
                // on 2 May 2020, when Yorkshire was first rung.
                Assert.Equal(Date(2020, 5, 2), Find<TextBox>(window, "completedDateDisplay").Text);
                Assert.True(database.NothingInEditMode());

                Find<Button>(window, "createNewSeriesButton").PerformClick();
                Find<ComboBox>(window, "seriesName").Text = "Surprise Major";
                Find<Button>(window, "saveBtn").PerformClick();
                // The new series is the third one saved, so it gets id 3.
                Assert.Equal("Surprise Major", Series(database, 3).name);
                Find<Button>(window, "startBtn").PerformClick();
                Assert.Equal("Standard three", Find<ComboBox>(window, "seriesName").Text);
            }
        }

        [Fact]
        public void PealEditorsSeriesButtonCreatesASeriesOfThePealsMethodsThenOpensIt()
        {
            using (DatabaseManager database = Database(false))
            using (PealUI window = PealUITests.Open(database, DucoWindowState.NEW))
            {
                // "yorkshire" is in lower case and "Unknown" matches no method, yet the series is
                // still built of all three Major methods (ids 1, 2, 3).
                Find<TextBox>(window, "multiMethodEditor").Text = "Cambridge, yorkshire\r\nBristol Surprise Major, Unknown";
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    MethodSeriesUI dialog = Application.OpenForms.OfType<MethodSeriesUI>().FirstOrDefault();
                    if (dialog != null)
                    {
                        timer.Stop();
                        Find<ComboBox>(dialog, "seriesName").Text = "Standard three";
                        Find<Button>(dialog, "saveBtn").PerformClick();
                    }
                };
                timer.Start();
                Button findSeries = Find<Button>(window, "findSeriesBtn");
                // Brings the button's tab page to the front, because PerformClick does nothing for
                // a button that cannot be selected.
                TabPage page = (TabPage)findSeries.Parent.Parent.Parent;
                ((TabControl)page.Parent).SelectedTab = page;
                findSeries.PerformClick();
                Assert.Equal(new List<uint> { 1, 2, 3 }, Series(database, 1).methodIds);
                Assert.Equal("Standard three", Find<ComboBox>(window, "seriesEditor").Text);

                // Now that the peal's methods form a series, the second click opens that series
                // instead of creating one. Single checks that only one series window is open.
                findSeries.PerformClick();
                MethodSeriesUI opened = Application.OpenForms.OfType<MethodSeriesUI>().Single();
                Assert.Equal("Standard three", Find<ComboBox>(opened, "seriesName").Text);
                opened.Close();
            }
        }

        [Fact]
        public void SeriesRingersShowsWhichMethodsEachRingerRang()
        {
            using (DatabaseManager database = Database(true))
            {
                ObjectId id = new ObjectId(1);
                using (SeriesRingersUI window = new SeriesRingersUI(database, &id))
                {
                    window.Show();
                    DataGridView grid = Find<DataGridView>(window, "dataGridView1");
                    Assert.Equal(new[] { "Ringer", "Methods rung", "Cambridge Surprise Major", "Yorkshire Surprise Major", "Bristol Surprise Major" }, grid.Columns.Cast<DataGridViewColumn>().Skip(1).Select(column => column.HeaderText));
                    // Ann rang each method once. Bob rang Cambridge twice and Yorkshire once but
                    // not Bristol, so he has 2 methods and an empty Bristol cell.
                    Assert.Equal(new[] { new[] { "Ann Smith", "3", "1", "1", "1" }, new[] { "Bob Smith", "2", "2", "1", "" } }, Rows(grid).Take(2));
                    // Cat and Dan are sorted before the comparison, because the test does not
                    // depend on their order.
                    Assert.Equal(new[] { "Cat Smith", "Dan Smith" }, Rows(grid).Skip(2).Select(row => row[0]).OrderBy(name => name));
                    Assert.Single(RingerSearchTests.Print(window));

                    ComboBox selector = Find<ComboBox>(window, "seriesSelector");
                    selector.SelectedIndex = selector.FindStringExact("Mixed");
                    Assert.Equal(new[] { "Cambridge Surprise Major", "Plain Bob Minor" }, grid.Columns.Cast<DataGridViewColumn>().Skip(3).Select(column => column.HeaderText));
                    // Only Ann, Bob and Dan rang Cambridge, and nobody rang Plain Bob Minor, so
                    // the grid has three rows.
                    Assert.Equal(3, grid.Rows.Count);
                }
            }
        }

        [Fact]
        public void CompletedSeriesShowsHowFarEachSeriesHasGone()
        {
            using (DatabaseManager database = Database(true))
            using (CompletedSeriesUI window = new CompletedSeriesUI(database))
            {
                window.Show();
                DataGridView grid = Find<DataGridView>(window, "dataGridView");
                // The sort glyph appears once the worker has filled and sorted the grid, so it is
                // the sign that the results are ready.
                WaitFor(() => grid.Columns["NoOfMethods"].HeaderCell.SortGlyphDirection == SortOrder.Ascending);
                // For "Standard three", 430 is the number of days from the first peal on 10
                // January 2020 to completion on 15 March 2021: 366 days to 10 January 2021, then
                // 31, 28 and 5 more. For "Mixed", 2 is its 3 claimed methods less the 1 rung, and
                // it has no completion.
                Assert.Equal(new[] { new[] { "Mixed", "1", "2", Date(2020, 1, 10), Date(2022, 6, 1), "2", "", "" },
                    new[] { "Standard three", "3", "4", Date(2020, 1, 10), Date(2022, 6, 1), "0", Date(2021, 3, 15), "430" } }, Rows(grid));
            }
        }

        /// <summary>
        /// A series is completed on the day the last of its methods is first rung; it is not while
        /// it lacks any of its number of methods or one is not rung. A performance rung as the
        /// series rings all its methods, and with a ringer only their performances count.
        /// </summary>
        [Fact]
        public void SeriesIsCompletedWhenEachOfItsMethodsIsRung()
        {
            using (DatabaseManager database = Database(true))
            {
                RingingDatabaseData data = database.Database()->Data;
                MethodSeriesData series = Series(database, 1);
                // InvalidId as the ringer counts everyone's performances. The lambda captures
                // series, so changing noOfMethods below changes what it reports.
                Func<uint, PerformanceDate> completed = ringerId => series.CompletedDate(series.PerformancesOfMethods(data, 1, ringerId));
                Assert.Equal(new DateTime(2021, 3, 15), completed(ObjectId.InvalidId).ToDateTime());
                Assert.Equal(new DateTime(2021, 3, 15), completed(1).ToDateTime());
                // Bob never rang Bristol, so he has no completion and one method remaining.
                Assert.False(completed(2).Valid());
                Assert.Equal(1u, series.Remaining(series.PerformancesOfMethods(data, 1, 2)));

                // With four methods required but only three listed and rung, the series stays
                // incomplete with one method remaining. The count is set back to 3 so that the
                // checks below see the fixture's series.
                series.noOfMethods = 4;
                Assert.False(completed(ObjectId.InvalidId).Valid());
                Assert.Equal(1u, series.Remaining(series.PerformancesOfMethods(data, 1, ObjectId.InvalidId)));
                series.noOfMethods = 3;

                // The peal is rung as series 1 and dated before Bristol's first peal, so the
                // series is completed on 1 February 2020, both for everyone and for Bob, the
                // peal's only ringer.
                DatabaseManagerTests.Add(&database.Database()->peals, new PealData { date = new PerformanceDate(new DateTime(2020, 2, 1)), methodSeriesId = 1, ringers = { new PealRinger { bell = 1, ringerId = 2 } } });
                Assert.Equal(new DateTime(2020, 2, 1), completed(ObjectId.InvalidId).ToDateTime());
                Assert.Equal(new DateTime(2020, 2, 1), completed(2).ToDateTime());
                Assert.False(Series(database, 2).CompletedDate(Series(database, 2).PerformancesOfMethods(data, 2, ObjectId.InvalidId)).Valid());
            }
        }

        [Fact]
        public void SingleStageSeriesTakesMethodsOfOneStageOnly()
        {
            using (DatabaseManager database = Database(true))
            {
                RingingDatabaseData data = database.Database()->Data;
                MethodSeries series = new MethodSeries();
                ObjectId id = new ObjectId(1);
                Assert.True(database.FindMethodSeries(&id, &series, false));
                // Method 4 is Minor and the series is single-stage Major, so it is refused. Method
                // 2 is refused because it is already in the series.
                Assert.False(series.Data.AddMethod(4, data));
                Assert.False(series.Data.AddMethod(2, data));
                Assert.True(series.setSingleOrder(false, database.Database()));
                Assert.True(series.Data.AddMethod(4, data));
                // Once Plain Bob Minor is in the series it mixes two stages, so single-stage
                // cannot be switched back on. Its four methods against a count of 3 give "4 of 3
                // methods".
                Assert.False(series.setSingleOrder(true, database.Database()));
                Assert.Equal("4 of 3 methods", series.Data.ErrorString(data));
                series.Destruct();
            }
        }

        [Fact]
        public void SeriesSearchFindsByNameCompletionAndError()
        {
            using (DatabaseManager database = Database(true))
            using (MethodSeriesSearch window = new MethodSeriesSearch(database, false))
            {
                window.Show();
                Func<string[][]> results = () => Search(window, "dataGridView1");
                // With no criteria set, the search finds nothing.
                Assert.Empty(results());
                Find<TextBox>(window, "nameEditor").Text = "standard";
                // "standard" matches the name whatever its case. "Mixed" shows 8 in this column as
                // well, although it includes a Minor method.
                Assert.Equal(new[] { new[] { "Standard three", "8", "3", "Cambridge Surprise Major, Yorkshire Surprise Major, Bristol Surprise Major", "" } }, results());
                // Clearing between searches keeps the criteria from combining.
                Find<Button>(window, "clearBtn").PerformClick();
                Find<CheckBox>(window, "completed").Checked = true;
                Assert.Equal(new[] { "Standard three" }, results().Select(row => row[0]));
                Find<Button>(window, "clearBtn").PerformClick();
                Find<CheckBox>(window, "containsError").Checked = true;
                Assert.Equal(new[] { new[] { "Mixed", "8", "3", "Cambridge Surprise Major, Plain Bob Minor", "2 of 3 methods" } }, results());
                Assert.Equal("1", Find<TextBox>(window, "resultsEditor").Text);
            }
        }

        [Fact]
        public void CompositionSearchFindsByComposerNameOrError()
        {
            using (DatabaseManager database = Database(false))
            using (CompositionSearchUI window = new CompositionSearchUI(database, false))
            {
                window.Show();
                Func<string[][]> results = () => Search(window, "dataGridView");
                ComboBox composer = Find<ComboBox>(window, "composerEditor");
                composer.SelectedIndex = composer.FindStringExact("Ann Smith");
                Assert.Equal(new[] { new[] { "Middleton's", "5056", "Cambridge Surprise Major", "Ann Smith" } }, results());
                Find<Button>(window, "clearBtn").PerformClick();
                // Matches part of the name in any case.
                Find<TextBox>(window, "nameEditor").Text = "PITMAN";
                Assert.Equal(new[] { new[] { "Pitman's No. 1", "5088", "Bristol Surprise Major", "Dan Smith" } }, results());
                Find<Button>(window, "clearBtn").PerformClick();
                Find<CheckBox>(window, "error").Checked = true;
                Assert.Equal(new[] { "Unnamed" }, results().Select(row => row[0]));
            }
        }

        [Fact]
        public void CompositionCreatedInThePealEditorTakesThePealsComposer()
        {
            using (DatabaseManager database = Database(false))
            {
                using (PealUI peal = PealUITests.Open(database, DucoWindowState.NEW))
                {
                    Find<ComboBox>(peal, "methodEditor").Text = "Cambridge Surprise Major";
                    Find<TextBox>(peal, "changesEditor").Text = "5152";
                    Find<ComboBox>(peal, "composerEditor").Text = "Cat Smith";
                    Find<TabControl>(peal, "tabControl1").SelectedIndex = 2;
                    Find<ComboBox>(peal, "compositionEditor").Text = "Cat's No. 2";
                    // The composition is built from the peal's method, its changes (as the length
                    // 5152) and its composer.
                    Find<Button>(peal, "findCompositionBtn").PerformClick();
                }
                using (CompositionSearchUI window = new CompositionSearchUI(database, false))
                {
                    window.Show();
                    Find<ComboBox>(window, "composerEditor").Text = "Cat Smith";
                    Assert.Equal(new[] { new[] { "Cat's No. 2", "5152", "Cambridge Surprise Major", "Cat Smith" } }, Search(window, "dataGridView"));
                    Find<Button>(window, "clearBtn").PerformClick();
                    Find<CheckBox>(window, "error").Checked = true;
                    // The error search still finds only "Unnamed", so the composition built from
                    // the peal has no error.
                    Assert.Equal(new[] { "Unnamed" }, Search(window, "dataGridView").Select(row => row[0]));
                }
            }
        }

        /// <summary>Mono disposes a closed MDI child twice; the screens' native blocks must survive that.</summary>
        [Fact]
        public void SeriesMenuOpensEachScreenAndEachClosesInTheMainWindow()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                ToolStripMenuItem menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == "&Series");
                // Clicking every item under "&Series" opens each screen. The stats button below
                // opens one more.
                foreach (ToolStripMenuItem item in menu.DropDownItems.OfType<ToolStripMenuItem>())
                    item.PerformClick();
                Application.DoEvents();
                Find<Button>(main.MdiChildren.OfType<MethodSeriesUI>().Single(), "statsBtn").PerformClick();
                // Names are sorted, so the order the screens opened in does not matter. Two menu
                // items each open a composition search and a series search.
                Assert.Equal(new[] { "CompletedSeriesUI", "CompositionSearchUI", "CompositionSearchUI", "MethodSeriesSearch", "MethodSeriesSearch", "MethodSeriesUI", "SeriesRingersUI" }, main.MdiChildren.Select(child => child.GetType().Name).OrderBy(name => name));
                foreach (Form child in main.MdiChildren)
                {
                    // Each screen is closed only once none of its search buttons is disabled, so
                    // no search is still running when it closes.
                    WaitFor(() => !child.Controls.Find("searchBtn", true).Any(button => !button.Enabled));
                    child.Close();
                }
                Application.DoEvents();
                Assert.Empty(main.MdiChildren);
            }
        }
    }
}
