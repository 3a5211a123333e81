/*
 * Drives the tower search as a child of a main window, covering name, county, bell, distance and
 * error searches, printing, statistics of the towers found and bulk field replacement. The
 * constructor shows the main window and adds four towers to its database, and Dispose disposes
 * that window. Open shows a search window as an MDI child. Search reads one column of the
 * towersData grid after running the search through RingerSearchTests.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The tower search, driven through its controls as a user drives it.</summary>
    [Collection("Forms")]
    public unsafe class TowerSearchTests : IDisposable
    {
        private readonly Form1 main = new Form1(null);

        public TowerSearchTests()
        {
            main.Show();
            // Towers get ids in order: Oxford 1 (8 bells), Cambridge 2 (10), Marybourne 3 (6,
            // latitude NaN, so no position) and Abingdon 4 (6). Every tower has the same
            // longitude, so the distance between two of them depends on latitude alone.
            foreach (var tower in new[] { Tuple.Create("St Mary", "Oxford", "Oxfordshire", 8u, 51.752), Tuple.Create("St Mary", "Cambridge", "Cambridgeshire", 10u, 52.205), Tuple.Create("All Saints", "Marybourne", "Kent", 6u, double.NaN), Tuple.Create("St Peter", "Abingdon", "Oxfordshire", 6u, 51.671) })
                TowerTests.AddTower(main.Database, tower.Item1, tower.Item4, set: data => { data.city = tower.Item2; data.county = tower.Item3; data.latitude = tower.Item5; data.longitude = -1.25; });
        }

        public void Dispose() => main.Dispose();

        private TowerSearchUI Open(bool errors = false)
        {
            TowerSearchUI window = new TowerSearchUI(main.Database, errors);
            main.ShowChild(window);
            Application.DoEvents();
            return window;
        }

        /// <summary>
        /// Column 1 is the city, 10 the distance and 11 the error text.
        /// </summary>
        private static string[] Search(TowerSearchUI window, int column = 1) => RingerSearchTests.Search(window, column, "towersData");

        [Fact]
        public void NameCountyAndBellsFindExactlyTheMatchingTowers()
        {
            TowerSearchUI window = Open();
            PealUITests.Find<ComboBox>(window, "nameEditor").Text = "mary";
            // While nameOrCity is ticked, "mary" also matches the city Marybourne, whose tower is
            // named All Saints.
            Assert.Equal(new[] { "Oxford", "Cambridge", "Marybourne" }, Search(window));
            PealUITests.Find<CheckBox>(window, "nameOrCity").Checked = false;
            Assert.Equal(new[] { "Oxford", "Cambridge" }, Search(window));
            PealUITests.Find<ComboBox>(window, "nameEditor").Text = "";
            // "oxford" matches part of "Oxfordshire".
            PealUITests.Find<ComboBox>(window, "countyEditor").Text = "oxford";
            Assert.Equal(new[] { "Oxford", "Abingdon" }, Search(window));
            PealUITests.Find<TextBox>(window, "bellsEditor").Text = "6";
            Assert.Equal(new[] { "Abingdon" }, Search(window));
            // More than 6 bells within Oxfordshire leaves only Oxford, with 8; Cambridge's 10
            // bells fall outside the county.
            PealUITests.Find<RadioButton>(window, "bellsMoreThan").Checked = true;
            Assert.Equal(new[] { "Oxford" }, Search(window));
            window.Close();
            Application.DoEvents();
            Assert.True(window.IsDisposed);
        }

        [Fact]
        public void DistanceFromATowerFindsThePositionedTowersNearestFirst()
        {
            TowerSearchUI window = Open();
            ComboBox from = PealUITests.Find<ComboBox>(window, "towerSelector");
            from.SelectedIndex = from.FindStringExact("St Mary, Cambridge, Cambridgeshire");
            // Marybourne has no latitude and is left out. From Cambridge, Oxford is 0.453 degrees
            // of latitude away and Abingdon 0.534; at about 69.1 miles a degree these give 31.3
            // and 36.9.
            Assert.Equal(new[] { "Cambridge", "Oxford", "Abingdon" }, Search(window));
            Assert.Equal(new[] { "0.0", "31.3", "36.9" }, Search(window, 10));
        }

        [Fact]
        public void TowersWithErrorsAreFoundWhenTheSearchIsOpenedForThem()
        {
            // A tower with no name, no bells and no rings, which the search opened for errors
            // reports in one cell.
            TowerTests.AddTower(main.Database, "", 0, set: tower => tower.rings.Clear());
            TowerSearchUI window = Open(true);
            Assert.Equal(new[] { "No name, No bells, No rings" }, Search(window, 11));
        }

        [Fact]
        public void ResultsAndATowerSummaryPrintAndEnd()
        {
            TowerSearchUI window = Open();
            Search(window);
            Assert.Single(RingerSearchTests.Print(window));
            DataGridView grid = PealUITests.Find<DataGridView>(window, "towersData");
            // Selects row 1 so the summary is printed for that tower.
            grid.CurrentCell = grid.Rows[1].Cells[0];
            PreviewPageInfo[] pages = RingerSearchTests.Print(window, () => grid.ContextMenuStrip.Items["printSummaryCmd"].PerformClick());
            Assert.True(PrintTests.HasInk(Assert.Single(pages).Image));
        }

        [Fact]
        public void StatisticsOfTheTowersFoundCoverTheirPerformancesAndOpenThem()
        {
            RingingDatabase* db = main.Database.Database();
            // tower, changes, minutes, date; the last is withdrawn
            foreach (int[] p in new[] { new[] { 1, 5040, 180, 20190501 }, new[] { 4, 5088, 200, 20210302 }, new[] { 1, 5000, 160, 20200704 }, new[] { 2, 5056, 150, 20180101 }, new[] { 4, 6000, 150, 20220101 } })
                DatabaseManagerTests.Add(&db->peals, new PealData { towerId = (uint)p[0], changes = (uint)p[1], time = (uint)p[2], date = new PerformanceDate(new DateTime(p[3] / 10000, p[3] / 100 % 100, p[3] % 100)), withdrawn = p[1] == 6000 });
            TowerSearchUI window = Open();
            PealUITests.Find<ComboBox>(window, "countyEditor").Text = "oxford";
            Assert.Equal(new[] { "Oxford", "Abingdon" }, Search(window));
            PealUITests.Find<Button>(window, "statisticBtn").PerformClick();
            SingleObjectStatsUI stats = main.MdiChildren.OfType<SingleObjectStatsUI>().Single();
            string[] boxes = { "longestTime", "shortestTime", "averageTime", "totalTime", "longestChanges", "shortestChanges", "averageChanges", "totalChanges", "longestCPM", "shortestCPM", "averageCPM", "totalNumberOfPeals" };
            // Counting Oxford and Abingdon without the withdrawn peal: 180, 200 and 160 minutes;
            // 5040, 5088 and 5000 changes. The average rate is 15128 changes over 540 minutes,
            // which is 28.01 per minute, not the mean of the three rates.
            Assert.Equal("3:20 2:40 3:00 9:00 5088 5000 5043 15128 31.25 25.44 28.01 3", string.Join(" ", boxes.Select(box => PealUITests.Find<TextBox>(stats, box).Text)));
            // The last peal is 2 March 2021, because the withdrawn peal of 2022 is left out.
            Assert.Equal(new[] { new DateTime(2019, 5, 1).ToShortDateString(), new DateTime(2021, 3, 2).ToShortDateString() }, new[] { "firstPeal", "lastPeal" }.Select(box => PealUITests.Find<TextBox>(stats, box).Text));
            PealUITests.Find<CheckBox>(stats, "includeWithdrawn").Checked = true;
            Assert.Equal("6000 4", PealUITests.Find<TextBox>(stats, "longestChanges").Text + " " + PealUITests.Find<TextBox>(stats, "totalNumberOfPeals").Text);
            // Invokes the private handler through reflection with null arguments; it opens the
            // longest peal in a peal window.
            typeof(SingleObjectStatsUI).GetMethod("longestTime_MouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(stats, new object[] { null, null });
            Assert.Equal("3:20", PealUITests.Find<TextBox>(main.MdiChildren.OfType<PealUI>().Single(), "timeEditor").Text);
            typeof(SingleObjectStatsUI).GetMethod("totalNumberOfPeals_MouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(stats, new object[] { null, null });
            DataGridView listed = PealUITests.Find<DataGridView>(main.MdiChildren.OfType<PealSearchUI>().Single(), "dataGridView");
            // The listing fills asynchronously, so messages are pumped for up to 20 seconds until
            // it shows all four peals, the withdrawn one included.
            for (DateTime end = DateTime.Now.AddSeconds(20); listed.RowCount != 4 && DateTime.Now < end; Application.DoEvents()) { }
            Assert.Equal(4, listed.RowCount);
            stats.Close();
            Application.DoEvents();
            Assert.True(stats.IsDisposed);
        }

        [Fact]
        public void UpdateChangesAFieldOfTheTowersFoundOnly()
        {
            TowerSearchUI window = Open();
            PealUITests.Find<ComboBox>(window, "countyEditor").Text = "oxford";
            Search(window);
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                SearchAndReplaceUI dialog = Application.OpenForms.OfType<SearchAndReplaceUI>().FirstOrDefault();
                if (dialog == null)
                    return;
                timer.Stop();
                // The Yes and OK replies are set up before Update is clicked, so the prompts it
                // raises are answered without a user.
                PealUITests.Find<ComboBox>(dialog, "fieldChooser").SelectedItem = "Tower: Name";
                PealUITests.Find<TextBox>(dialog, "searchString").Text = "St";
                PealUITests.Find<TextBox>(dialog, "replaceWith").Text = "Saint";
                PealUITests.Answer("Yes");
                PealUITests.Answer("OK");
                PealUITests.Find<Button>(dialog, "updateBtn").PerformClick();
                dialog.Close();
            };
            timer.Start();
            PealUITests.Find<Button>(window, "updateBtn").PerformClick();
            // Only Oxford and Abingdon were found, so Cambridge's "St Mary" keeps its name.
            Assert.Equal(new[] { "Saint Mary", "St Mary", "All Saints", "Saint Peter" }, main.Database.Database()->towers.Data.Bodies<TowerData>().Select(tower => tower.name));
        }
    }
}
