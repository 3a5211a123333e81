/*
 * Tests the circling and alphabet statistics windows over one shared sample database, and checks
 * BellCircle, Circling.TowerBell and AlphabetResult directly. Each window test fills the database
 * with Sample and opens the window, either as a child of the main window or on its own
 * DatabaseManager. It then waits on the window's background worker or status text and compares
 * grid cells, status text and printed pages. Field and Call reach the private members. Filters
 * reads the filter pointer through IL, so a ringer can be picked before Show starts the count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>
    /// Shares the "Forms" collection with the other window tests, so xUnit runs them one after
    /// another rather than in parallel.
    /// </summary>
    [Collection("Forms")]
    public unsafe class CirclingTests
    {
        /// <summary>
        /// The date of the sixth sample performance, the one that completes each ringer's circle of
        /// tower 1. It is formatted in the current culture, as the grids show it.
        /// </summary>
        private static readonly string circledDate = new DateTime(2025, 12, 26).ToShortDateString();

        /// <summary>
        /// Ringers 1 to 6 (Ann, Bob, Cat, Dan, Eve, Fay) ring six peals in 2025 at All Saints, York (6
        /// bells); in the k-th (from 0) ringer r rings bell (r - 1 + k) % 6 + 1, so each rings each
        /// bell once; Plain Bob Minor (even k, 5040) and Cambridge Surprise Minor (odd k, 5088). A
        /// seventh, Kent Treble Bob Minor (5056) on the back six of St Mary, Oxford (8 bells), is
        /// rung on 14 February this year, ringer r on bell r. Bob conducts each.
        /// </summary>
        internal static void Sample(RingingDatabase* db)
        {
            // The ringers get ids 1 to 6 in this order, which the performances below use as
            // ringerId.
            foreach (string name in new[] { "Ann", "Bob", "Cat", "Dan", "Eve", "Fay" })
                DatabaseManagerTests.Add(&db->ringers, new RingerData { forename = name, surname = "Ringer" });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "All Saints", city = "York", noOfBells = 6, rings = { new Ring { id = 0, name = "Six", noOfBells = 6, bells = { 1, 2, 3, 4, 5, 6 } } } });
            // The ring covers tower bells 3 to 8, so ring bell 1 is tower bell 3.
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "St Mary", city = "Oxford", noOfBells = 8, rings = { new Ring { id = 0, name = "Back six", noOfBells = 6, bells = { 3, 4, 5, 6, 7, 8 } } } });
            foreach (string[] method in new[] { new[] { "Plain", "Bob" }, new[] { "Cambridge", "Surprise" }, new[] { "Kent", "Treble Bob" } })
                DatabaseManagerTests.Add(&db->methods, new MethodData { name = method[0], type = method[1], order = 6 });
            DateTime[] dates = { new DateTime(2025, 1, 1), new DateTime(2025, 3, 15), new DateTime(2025, 5, 1), new DateTime(2025, 7, 4), new DateTime(2025, 9, 9), new DateTime(2025, 12, 26), new DateTime(DateTime.Today.Year, 2, 14) };
            for (uint k = 0; k < 7; ++k)
            {
                // For k < 6: tower 1; method k % 2 + 1, so 1 for even k and 2 for odd k; changes
                // 5040 + (k % 2) × 48, so 5040 or 5088. The seventh performance is tower 2, method
                // 3, 5056 changes. Every performance lasts 180 minutes.
                PealData peal = new PealData { date = new PerformanceDate(dates[k]), towerId = k < 6 ? 1u : 2u, ringId = 0, methodId = k < 6 ? k % 2 + 1 : 3, changes = k < 6 ? 5040 + k % 2 * 48 : 5056, time = 180 };
                for (uint r = 1; r <= 6; ++r)
                    peal.ringers.Add(new PealRinger { bell = k < 6 ? (r - 1 + k) % 6 + 1 : r, ringerId = r, conductor = r == 2 });
                DatabaseManagerTests.Add(&db->peals, peal);
            }
        }

        /// <summary>
        /// Reads a private instance field, by name, declared on the form's own type.
        /// </summary>
        private static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Invokes a private instance method, by name, with the given arguments.
        /// </summary>
        private static void Call(object form, string name, params object[] arguments) => form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, arguments);

        /// <summary>The screen's filters, to pick a ringer before it is shown; read through IL, as Mono's reflection boxes a pointer to another assembly's struct wrongly.</summary>
        private static StatisticFiltersData Filters(Form form)
        {
            // The final true lets the dynamic method skip visibility checks, so it can load the
            // private field and return it unchanged as an IntPtr.
            DynamicMethod read = new DynamicMethod("ReadFilters", typeof(IntPtr), new[] { typeof(object) }, typeof(CirclingTests), true);
            ILGenerator il = read.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldfld, form.GetType().GetField("filters", BindingFlags.NonPublic | BindingFlags.Instance));
            il.Emit(OpCodes.Ret);
            // The IntPtr is cast back to the filters pointer, and its Data is returned for
            // PickRinger to change.
            return ((StatisticFilters*)(IntPtr)read.Invoke(null, new object[] { form }))->Data;
        }

        /// <summary>
        /// Turns the ringer filter on for the given ringer id; the tests call it before the
        /// window's first count.
        /// </summary>
        private static void PickRinger(StatisticFiltersData filters, uint ringerId)
        {
            filters.ringerEnabled = true;
            filters.ringerId = ringerId;
        }

        /// <summary>The pages the screen's printData prints, each with ink.</summary>
        private static int Printed(Form form)
        {
            // printData becomes the PrintPage handler, and PrintTests.Preview renders the pages.
            // Each page must carry ink; the page count is returned.
            PrintDocument document = new PrintDocument();
            document.PrintPage += (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), form, form.GetType().GetMethod("printData", BindingFlags.NonPublic | BindingFlags.Instance));
            PreviewPageInfo[] pages = PrintTests.Preview(document);
            Assert.All(pages, page => Assert.True(PrintTests.HasInk(page.Image)));
            return pages.Length;
        }

        /// <summary>
        /// Returns `count` cells of one row from index `first`, as strings; Convert.ToString turns
        /// a null cell into "".
        /// </summary>
        private static string[] Cells(DataGridView grid, int row, int first, int count) => Enumerable.Range(first, count).Select(cell => Convert.ToString(grid.Rows[row].Cells[cell].Value)).ToArray();

        [Fact]
        public void TowersCircledShowTheRingersCirclesPrintAndOpenTheTowersRingers()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                Sample(main.Database.Database());
                TowersCircledUI form = new TowersCircledUI(main.Database);
                // Ringer 1 is picked before ShowChild, so the window's first count already uses
                // the filter.
                PickRinger(Filters(form), 1);
                main.ShowChild(form);
                DataGridView grid = Field<DataGridView>(form, "circledTowerData");
                // The status label is empty until the count finishes.
                StatisticsTests.WaitFor(() => Field<ToolStripStatusLabel>(form, "towersCircled").Text.Length > 0);
                Assert.Equal("1 towers circled", Field<ToolStripStatusLabel>(form, "towersCircled").Text);
                // Tower 1: circled once in 6 performances, on the sixth one, with each of bells 1
                // to 6 rung once. The last two cells are blank because the tower has 6 bells.
                Assert.Equal(new[] { "All Saints, York", "1", "6", circledDate, "1", "1", "1", "1", "1", "1", "", "" }, Cells(grid, 0, 1, 12));
                // Tower 2: not circled, 1 performance. Ringer 1 rang ring bell 1, which is tower
                // bell 3, so only the third bell cell shows 1.
                Assert.Equal(new[] { "St Mary, Oxford", "0", "1", "", "0", "0", "1", "0", "0", "0", "0", "0" }, Cells(grid, 1, 1, 12));
                Assert.Equal(1, Printed(form));
                // Double-clicking row 0's name cell opens the ringers' circling window for tower
                // 1.
                Call(form, "circledTowerData_CellContentDoubleClick", grid, new DataGridViewCellEventArgs(1, 0));
                SingleTowerCirclingUI ringers = main.MdiChildren.OfType<SingleTowerCirclingUI>().Single();
                Assert.Equal("Ringers who have circled All Saints, York", ringers.Text);
                form.Close();
                ringers.Close();
                Application.DoEvents();
                Assert.Empty(main.MdiChildren);
            }
        }

        [Fact]
        public void SingleTowerCirclingCountsEachRingersBellsUnderTheChoicesAndPrints()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                ObjectId york = new ObjectId(1);
                // Opens the single-tower window for tower 1.
                using (SingleTowerCirclingUI form = new SingleTowerCirclingUI(database, &york, false))
                {
                    form.Show();
                    DataGridView grid = Field<DataGridView>(form, "dataGridView");
                    // The wait ends once there is a row for each of the six ringers and the worker
                    // is idle.
                    StatisticsTests.WaitFor(() => grid.Rows.Count == 6 && !Field<BackgroundWorker>(form, "backgroundWorker1").IsBusy);
                    // Ringer 1: circled once in 6 performances. The circle closes on the sixth
                    // performance, 359 days after the first, with each bell rung once.
                    Assert.Equal(new[] { "Ann Ringer", "1", "6", circledDate, "359 days", "1", "1", "1", "1", "1", "1" }, Cells(grid, 0, 1, 11));
                    Assert.Equal(1, Printed(form));
                    // With the conducted box checked, only ringer 2, who conducts every
                    // performance, is left.
                    Field<CheckBox>(form, "conducted").Checked = true;
                    StatisticsTests.WaitFor(() => grid.Rows.Count == 1 && !Field<BackgroundWorker>(form, "backgroundWorker1").IsBusy);
                    Assert.Equal("Bob Ringer", Cells(grid, 0, 1, 1)[0]);
                    // Ringer 2's three performances of method 1 (k = 0, 2, 4) are on bells 2, 4
                    // and 6, and the grid ends empty.
                    Field<ComboBox>(form, "methodSelector").SelectedItem = "Plain Bob Minor";
                    StatisticsTests.WaitFor(() => !Field<BackgroundWorker>(form, "backgroundWorker1").IsBusy);
                    Assert.Equal(0, grid.Rows.Count);
                }
            }
        }

        [Fact]
        public void MethodsCircledCountTheRingersBellsOfEachMethodAndPrint()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                // The test owns the filters: it allocates and constructs them here and deletes
                // them only after both windows are disposed.
                StatisticFilters* filters = StatisticFilters.Alloc()->Construct(database.Database());
                PickRinger(filters->Data, 1);
                using (MethodsCircledUI form = new MethodsCircledUI(database, filters))
                {
                    form.Show();
                    DataGridView grid = Field<DataGridView>(form, "dataGridView");
                    StatisticsTests.WaitFor(() => Field<ToolStripStatusLabel>(form, "resultsCount").Text.Length > 0);
                    Assert.Equal("0 methods circled", Field<ToolStripStatusLabel>(form, "resultsCount").Text);
                    // Ringer 1 rang method 2 at k = 1, 3, 5, on bells 2, 4 and 6, and method 1 at
                    // k = 0, 2, 4, on bells 1, 3 and 5. In method 3 the bell counted is ring bell
                    // 1, not tower bell 3.
                    Assert.Equal(new[] { "Cambridge Surprise Minor 0 3  0 1 0 1 0 1", "Plain Bob Minor 0 3  1 0 1 0 1 0", "Kent Treble Bob Minor 0 1  1 0 0 0 0 0" }, StatisticsTests.Rows(grid, false));
                    Assert.Equal(1, Printed(form));
                }
                // With the ringer filter off, every ringer counts and all three methods are
                // circled.
                filters->Data.ringerEnabled = false;
                using (MethodsCircledUI form = new MethodsCircledUI(database, filters))
                {
                    form.Show();
                    StatisticsTests.WaitFor(() => Field<ToolStripStatusLabel>(form, "resultsCount").Text == "3 methods circled");
                    // Row 1 reads 3, 3 and the date of the first performance: each of that
                    // method's three performances covers all six bells.
                    Assert.Equal(new[] { "3", "3", new DateTime(2025, 1, 1).ToShortDateString() }, Cells(Field<DataGridView>(form, "dataGridView"), 1, 2, 3));
                }
                StatisticFilters.Delete(filters);
            }
        }

        [Fact]
        public void YearCirclingCountsEachDayTheRingerRangAndPrints()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                using (YearCirclingUI form = new YearCirclingUI(database))
                {
                    // The ringer is picked before Show, so the first count is ringer 1's.
                    PickRinger(Filters(form), 1);
                    form.Show();
                    StatisticsTests.WaitFor(() => !Field<BackgroundWorker>(form, "statsGenerator").IsBusy);
                    Application.DoEvents();
                    DataGridView grid = Field<DataGridView>(form, "yearCirclingData");
                    // Seven cells hold 1, one for each performance, since no two performances
                    // share a day.
                    Assert.Equal(7, grid.Rows.Cast<DataGridViewRow>().SelectMany(row => row.Cells.Cast<DataGridViewCell>()).Count(cell => Convert.ToString(cell.Value) == "1"));
                    // Rows are months and columns are days, both counted from 0, so the sixth
                    // performance lands at row 11, column 25.
                    Assert.Equal("1", grid.Rows[11].Cells[25].Value);
                    // The seventh performance's cell is highlighted; the first performance's cell,
                    // at row 0, column 0, is not.
                    Assert.Equal(SystemColors.Highlight, grid.Rows[1].Cells[13].Style.BackColor);
                    Assert.NotEqual(SystemColors.Highlight, grid.Rows[0].Cells[0].Style.BackColor);
                    Assert.Equal("Year not circled", Field<ToolStripStatusLabel>(form, "yearCircledEditor").Text);
                    Assert.Equal("358 days remaining", Field<ToolStripStatusLabel>(form, "remainingDaysEditor").Text);
                    Assert.Equal(1, Printed(form));
                }
            }
        }

        [Fact]
        public void ChangesCountThePerformancesOfEachLengthAndSortByTheColumnClicked()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                using (ChangesCirclingUI form = new ChangesCirclingUI(database))
                {
                    form.Show();
                    DataGridView grid = Field<DataGridView>(form, "dataGridView");
                    StatisticsTests.WaitFor(() => grid.Rows.Count == 3 && !Field<BackgroundWorker>(form, "backgroundWorker").IsBusy);
                    // Each row gives a count, a length and the total time. Three performances of
                    // 5040 at 180 minutes each make 540 minutes, shown as 9:00; the single 5056
                    // performance shows 3:00.
                    Assert.Equal(new[] { "3 5040 9:00", "1 5056 3:00", "3 5088 9:00" }, StatisticsTests.Rows(grid, false));
                    // A click on header 0 sorts by count, which puts the single 5056 performance
                    // first.
                    Call(form, "dataGridView_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    Assert.Equal("1 5056 3:00", StatisticsTests.Rows(grid, false)[0]);
                    Call(form, "dataGridView_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(1, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    // After a second click on header 1, the 5088 row is first, so this second
                    // click sorts by length in descending order.
                    Call(form, "dataGridView_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(1, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                    Assert.Equal("3 5088 9:00", StatisticsTests.Rows(grid, false)[0]);
                }
            }
        }

        [Fact]
        public void MethodAlphabetsFillALetterAPerformanceAndOpenItsPeal()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                Sample(main.Database.Database());
                MethodAlphabetsUI form = new MethodAlphabetsUI(main.Database);
                main.ShowChild(form);
                DataGridView grid = Field<DataGridView>(form, "dataView");
                StatisticsTests.WaitFor(() => form.Text.EndsWith("complete"));
                Assert.Equal("Method alphabets: 0 complete", form.Text);
                // Three alphabets, with row headers 1 to 3.
                Assert.Equal(new[] { "1", "2", "3" }, grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.HeaderCell.Value)));
                // A column's index is the place of the method's first letter counting a as 0: C is
                // 2, K is 10, P is 15.
                Assert.Equal(new[] { "Cambridge Surprise Minor", "", "", "", "", "", "", "", "Kent Treble Bob Minor" }, Cells(grid, 0, 2, 9));
                Assert.Equal("Plain Bob Minor", grid.Rows[2].Cells[15].Value);
                // Double-clicking row 0, column 10 opens the method 3 performance, whose changes
                // editor shows 5056.
                Call(form, "dataView_CellContentDoubleClick", grid, new DataGridViewCellEventArgs(10, 0));
                Application.DoEvents();
                PealUI peal = main.MdiChildren.OfType<PealUI>().Single();
                Assert.Equal("5056", ((TextBox)peal.Controls.Find("changesEditor", true).Single()).Text);
                peal.Close();
                // The uniqueMethods menu item leaves a single row.
                Field<ToolStripMenuItem>(form, "uniqueMethods").PerformClick();
                StatisticsTests.WaitFor(() => grid.Rows.Count == 1 && !Field<BackgroundWorker>(form, "backgroundGenerator").IsBusy);
                form.Close();
                Application.DoEvents();
                Assert.Empty(main.MdiChildren);
            }
        }

        [Fact]
        public void TowerAlphabetsFillALetterATownAndCountTheTowersOnce()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                using (TowerAlphabetsUI form = new TowerAlphabetsUI(database))
                {
                    form.Show();
                    DataGridView grid = Field<DataGridView>(form, "dataView");
                    StatisticsTests.WaitFor(() => form.Text == "Tower alphabets: 0 complete");
                    // Six rows, as tower 1 was rung six times.
                    Assert.Equal(6, grid.Rows.Count);
                    // Towers are placed by the town's first letter: the town of tower 2 at 14 and
                    // the town of tower 1 at 24.
                    Assert.Equal(new[] { "St Mary, Oxford", "", "", "", "", "", "", "", "", "", "All Saints, York" }, Cells(grid, 0, 14, 11));
                    Field<ToolStripMenuItem>(form, "uniqueTowers").PerformClick();
                    StatisticsTests.WaitFor(() => grid.Rows.Count == 1 && !Field<BackgroundWorker>(form, "backgroundGenerator").IsBusy);
                }
            }
        }

        [Fact]
        public void AlphabetCompletionsLeaveOutTheRingersTrebleWhereInsideOnly()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                using (AlphabetsUI form = new AlphabetsUI(database))
                {
                    PickRinger(Filters(form), 1);
                    // With inside bells only, the performances where ringer 1 rang bell 1 are
                    // dropped: k = 0 (method 1) and the method 3 performance.
                    Field<ToolStripMenuItem>(form, "insideBellOnly").Checked = true;
                    form.Show();
                    DataGridView grid = Field<DataGridView>(form, "dataView");
                    StatisticsTests.WaitFor(() => form.Text == "Alphabet completions: 0 complete");
                    Assert.Equal(new[] { "Cambridge Surprise Minor", "Cambridge Surprise Minor", "Cambridge Surprise Minor" }, grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[2].Value)));
                    // Ringer 1's two remaining method 1 performances (k = 2, 4) fill only two
                    // rows. The three method 2 performances fill all three, and method 3's column
                    // at cell 10 stays blank.
                    Assert.Equal(new[] { "Plain Bob Minor", "Plain Bob Minor", "" }, grid.Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[15].Value)));
                    Assert.Equal("", Convert.ToString(grid.Rows[0].Cells[10].Value));
                }
            }
        }

        [Fact]
        public void ACircleClosesWhenTheLastOfItsBellsIsRungOnTheTowersBells()
        {
            PealData first = new PealData { date = new PerformanceDate(new DateTime(2020, 1, 1)) }, second = new PealData { date = new PerformanceDate(new DateTime(2020, 1, 11)) }, third = new PealData { date = new PerformanceDate(new DateTime(2020, 2, 1)) };
            BellCircle circle = BellCircle.OfBells(3);
            // Bell 9 is outside a 3-bell circle and does not change any count.
            circle.Add(first, new uint[] { 1, 2, 9 });
            Assert.Equal(0u, circle.TimesCircled());
            Assert.False(circle.circledDate.Valid());
            // Bell 3 given twice in one performance counts once: after the third performance the
            // counts are 2, 2, 2.
            circle.Add(second, new uint[] { 3, 3 });
            circle.Add(third, new uint[] { 1, 2, 3 });
            Assert.Equal(new uint[] { 2, 2, 2 }, circle.counts);
            // The number of circles is 2, the lowest bell count. The first circle closes with the
            // second performance, 10 days after the first one.
            Assert.Equal(2u, circle.TimesCircled());
            Assert.Equal(new DateTime(2020, 1, 11), circle.circledDate.ToDateTime());
            Assert.Equal(10ul, circle.DaysToCircle());
            Assert.Equal(3u, circle.performances);
            // A circle over the back six of an 8-bell tower is completed by a single performance
            // on bells 3 to 8.
            BellCircle backSix = new BellCircle(8, new uint[] { 3, 4, 5, 6, 7, 8 });
            backSix.Add(first, new uint[] { 3, 4, 5, 6, 7, 8 });
            Assert.Equal(1u, backSix.TimesCircled());
            Assert.Equal(0u, new BellCircle(0, new uint[0]).TimesCircled());
            TowerData tower = new TowerData { noOfBells = 8, rings = { new Ring { id = 4, bells = { 8, 3, 4, 5, 6, 7 } } } };
            // Ring 4 lists tower bells 8, 3, 4, 5, 6, 7 yet maps ring bell 1 to 3 and ring bell 6
            // to 8, in ascending order. An unknown ring (id 9) leaves bell 2 unchanged.
            Assert.Equal(3u, Circling.TowerBell(tower, new PealData { ringId = 4 }, 1));
            Assert.Equal(8u, Circling.TowerBell(tower, new PealData { ringId = 4 }, 6));
            Assert.Equal(2u, Circling.TowerBell(tower, new PealData { ringId = 9 }, 2));
        }

        [Fact]
        public void AnAlphabetTakesEachLetterOnceByTheFirstLetterOfTheName()
        {
            AlphabetResult result = new AlphabetResult();
            // Every name starts with a space, yet alphabet 0 completes, so the letter is taken
            // after any leading spaces.
            for (char letter = 'a'; letter <= 'z'; ++letter)
                result.Add(letter, " " + letter + "ame", letter.ToString(), 100u + letter, false);
            result.Add(1, "Another", "Another", 1, true);
            // The repeat with first argument 1 and true is not placed. Alphabet 1 keeps peal 1 at
            // A, and only two alphabets exist.
            result.Add(1, "Another", "Another", 2, true);
            result.Add(2, "Bristol", "Bristol", 3, false);
            // "1st" starts with no letter and fills no slot. Alphabet 1 then holds only A and B,
            // leaving 24 empty slots.
            result.Add(3, "1st", "1st", 4, false);
            Assert.Equal(2, result.alphabets.Count);
            Assert.Equal(1, result.Complete());
            Assert.Equal(1u, result.alphabets[1][0].pealId);
            Assert.Equal("Bristol", result.alphabets[1][1].name);
            Assert.Equal(24, result.alphabets[1].Count(letter => letter == null));
        }
    }
}
