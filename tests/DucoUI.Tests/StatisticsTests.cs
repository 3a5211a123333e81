using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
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
            foreach (string name in new[] { "Ann", "Bob", "Cat", "Dan", "Eve", "Fay", "Guy", "Hal" })
                DatabaseManagerTests.Add(&db->ringers, new RingerData { forename = name, surname = "Ringer", gender = TGender.Female });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "St Mary", city = "Oxford", rings = { new Ring { id = 0, name = "Back 8", noOfBells = 8, bells = { 3, 4, 5, 6, 7, 8, 9, 10 }, tenorWeight = "12-0-0", tenorKey = "F" } } });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "All Saints", city = "York", rings = { new Ring { id = 0, name = "Six", noOfBells = 6, bells = { 1, 2, 3, 4, 5, 6 }, tenorWeight = "8-0-0" } } });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "Handbells", city = "Home", handbell = true });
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
            foreach (int[] p in peals)
            {
                PealData peal = new PealData { date = new PerformanceDate(new DateTime(p[0] / 10000, p[0] / 100 % 100, p[0] % 100)), towerId = (uint)p[1], ringId = p[1] == 3 ? ObjectId.InvalidId : 0, methodId = (uint)p[2], changes = (uint)p[3], time = (uint)p[4], associationId = (uint)p[5], handbell = p[1] == 3, withdrawn = p[0] == 20250303 };
                for (int ringer = p[6]; ringer <= p[7]; ++ringer)
                    peal.ringers.Add(new PealRinger { bell = (uint)(ringer - p[6] + 1), ringerId = (uint)ringer, conductor = ringer == p[8] });
                DatabaseManagerTests.Add(&db->peals, peal);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>Lets the screen's worker and the window messages run until the table is built.</summary>
        internal static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Application.DoEvents();
            Assert.True(done());
        }

        /// <summary>Each row as its header (where it has one) then its cells' text.</summary>
        internal static string[] Rows(DataGridView grid, bool header = true)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(row => string.Join(" ", (header ? new[] { Convert.ToString(row.HeaderCell.Value) } : new string[0]).Concat(row.Cells.Cast<DataGridViewCell>().Where(cell => cell.Visible).Select(cell => Convert.ToString(cell.Value))))).ToArray();
        }

        private static StatisticFilters* NewFilters(DatabaseManager database) => StatisticFilters.Alloc()->Construct(database.Database());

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
                    WaitFor(() => methods.Rows.Count == 5 && form.Cursor == Cursors.Arrow);
                    Assert.Equal(new[] { "Cambridge Surprise Major 3 15136 9:55", "Plain Bob Minor 3 15120 7:30", "Cambridge Surprise Minor 2 10080 5:45", "Yorkshire Surprise Major 2 10272 6:25", "Grandsire Triples 1 5040 3:00" }, Rows(methods, false));
                    TabControl tabs = Find<TabControl>(form, "tabbedControl");
                    string[][] expected = { new[] { "Cambridge 5 25216 15:40", "Plain 3 15120 7:30", "Yorkshire 2 10272 6:25", "Grandsire 1 5040 3:00" },
                        new[] { "Surprise 7 35488 22:05", "Bob 3 15120 7:30", " 1 5040 3:00" }, new[] { "Minor 5 25200 13:15", "Triples 1 5040 3:00", "Major 5 25408 16:20" } };
                    for (int tab = 1; tab <= 3; ++tab)
                    {
                        tabs.SelectedIndex = tab;
                        DataGridView grid = (DataGridView)tabs.TabPages[tab].Controls[0];
                        WaitFor(() => grid.Rows.Count == expected[tab - 1].Length && form.Cursor == Cursors.Arrow);
                        Assert.Equal(expected[tab - 1], Rows(grid));
                    }
                }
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
                StatisticFilters.Delete(filters);
            }
        }

        [Fact]
        public void ConductedStatisticsCountTheMethodsAndStagesConducted()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Sample(database.Database());
                PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { methodId = 1, changes = 5000, time = 200, ringers = { new PealRinger { bell = 1, ringerId = 1 } } });
                using (ConductedStatsUI form = new ConductedStatsUI(database))
                {
                    form.Show();
                    DataGridView methods = Find<DataGridView>(form, "methodsConductedData");
                    WaitFor(() => methods.Rows.Count == 5 && form.Cursor == Cursors.Arrow);
                    Assert.Equal("Cambridge Surprise Major 3 15136 9:55", Rows(methods, false)[0]);
                    Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
                    DataGridView stages = Find<DataGridView>(form, "ordersConductedData");
                    WaitFor(() => stages.Rows.Count == 3 && form.Cursor == Cursors.Arrow);
                    Assert.Equal(new[] { "Minor 5 25200 13:15", "Triples 1 5040 3:00", "Major 5 25408 16:20" }, Rows(stages));
                }
            }
        }
    }
}
