/*
 * Exercises the tower screens and the tower search rules against live databases. Each test stores
 * towers through AddTower, drives a form or calls the data layer, and reads the stored tower back
 * through Tower. Screens that work on a background worker are awaited with WaitFor, which pumps
 * Windows messages until the screen turns its button back on. Windows opened during a blocking
 * call are handled by a forms timer that ticks on the same message loop. The per-test temporary
 * folder holds any input file and is removed in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The tower screens that stand on their own, and the rules the tower search rests on.</summary>
    [Collection("Forms")]
    public unsafe class TowerTests : IDisposable
    {
        /// <summary>
        /// A fresh folder name for each instance. xUnit builds a new instance for each test, so one
        /// test's files never meet another's, and Dispose deletes the folder with its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "duco-towers-" + Guid.NewGuid().ToString("N"));

        public TowerTests()
        {
            Directory.CreateDirectory(folder);
            // Work that the screens hand to the current synchronization context is then posted to
            // this thread's message queue, where the Application.DoEvents loops run it. The check
            // keeps any forms context already in place.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>
        /// Stores a tower with one ring named All that holds every bell from 1 up, so bells = 8
        /// gives a ring of bells 1 to 8 with the given tenor. The caller's set action runs before
        /// storing, so its changes are saved too, and the stored tower's id is returned.
        /// </summary>
        internal static uint AddTower(DatabaseManager database, string name, uint bells, string doveReference = "", string tenorWeight = "", string tenorKey = "", Action<TowerData> set = null)
        {
            TowerData tower = new TowerData { name = name, city = "Town", noOfBells = bells, doveReference = doveReference };
            tower.rings.Add(new Ring { name = "All", noOfBells = bells, bells = Enumerable.Range(1, (int)bells).Select(bell => (uint)bell).ToList(), tenorWeight = tenorWeight, tenorKey = tenorKey });
            set?.Invoke(tower);
            return PealFeesTests.Add(r => database.AddTower((Tower*)r), tower);
        }

        /// <summary>
        /// Reads the body kept in the database's tower store, so asserts see what was saved rather
        /// than a local copy.
        /// </summary>
        private static TowerData Tower(DatabaseManager database, uint id) => (TowerData)database.Database()->towers.Data.FindObject(id);

        /// <summary>Waits for the worker the button's screen started, which disables the button until it ends.</summary>
        private static void WaitFor(Button button)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!button.Enabled && DateTime.Now < end)
            {
                // Pumping messages lets the worker's completion, posted to this thread, run and
                // turn the button back on. If 20 seconds pass first, the assert fails the test
                // instead of hanging.
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(button.Enabled);
        }

        [Fact]
        public void TenorImportListsTheTowersWhoseTenorDiffersOpensOneAndUpdatesThem()
        {
            string file = Path.Combine(folder, "dove.csv");
            // Tower 101 has two rows, and the first has a quoted dedication containing a comma.
            // Row 102 has 896, which as 8×112 matches the stored 8-0-0. No tower carries reference
            // 103. The expected row turns 1428 into 12-3-0, since 12×112 + 3×28 = 1428, with key E
            // from the eight-bell row.
            File.WriteAllLines(file, new[] { "TowerID,Place,Dedicn,Bells,Wt,Note", "101,Town,\"St Mary, the Virgin\",8,1428,E", "101,Town,St Mary,6,300,A", "102,Village,All Saints,6,896,G", "103,Else,St John,5,620,A" });
            using (Form1 main = new Form1(null))
            {
                main.Show();
                DatabaseManager database = main.Database;
                // The configured file is kept and put back in the finally block, so the setting
                // does not outlast this test.
                string before = database.DoveDataFile();
                AddTower(database, "St Mary", 8, "101", "12-0-0", "F");
                AddTower(database, "All Saints", 6, "102", "8-0-0", "G");
                AddTower(database, "St John", 5, "", "5-2-4", "A");
                database.SetDoveDataFile(file);
                try
                {
                    ImportDoveTowerTenorUI form = new ImportDoveTowerTenorUI(database);
                    main.ShowChild(form);
                    Button import = PealUITests.Find<Button>(form, "importbtn");
                    WaitFor(import);
                    DataGridView grid = PealUITests.Find<DataGridView>(form, "dataGridView");
                    Assert.Equal(new object[] { 1u }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value));
                    Assert.Equal("St Mary, Town: 12-0-0 F to 12-3-0 E", grid.Rows[0].Cells[1].Value);
                    string renamed = null;
                    // Double-clicking the row opens the rename window, and the reflective call
                    // below returns only after that window closes. Meanwhile this timer, ticking
                    // on this thread's message loop, records the window's title and closes it.
                    System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 100 };
                    close.Tick += (sender, e) =>
                    {
                        RenameBellsUI rename = Application.OpenForms.OfType<RenameBellsUI>().FirstOrDefault(open => open.Visible);
                        if (rename == null)
                            return;
                        close.Stop();
                        renamed = rename.Text;
                        rename.Close();
                    };
                    close.Start();
                    // OnCellDoubleClick is protected, so it is invoked by reflection on column 1,
                    // row 0, raising the grid's double-click as a user would.
                    typeof(DataGridView).GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, 0) });
                    close.Stop();
                    Assert.NotNull(renamed);

                    import.PerformClick();
                    WaitFor(import);
                    Assert.Equal(0, grid.Rows.Count);
                    Assert.Equal(new[] { "12-3-0", "E" }, new[] { Tower(database, 1).rings[0].tenorWeight, Tower(database, 1).rings[0].tenorKey });
                    Assert.Equal("8-0-0", Tower(database, 2).rings[0].tenorWeight);
                    form.Close();
                    Application.DoEvents();
                    Assert.True(form.IsDisposed);
                }
                finally
                {
                    database.SetDoveDataFile(before);
                }
            }
        }

        [Fact]
        public void RenameBellsRenamesTheBellsOfARingAndSavesTheTower()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                // Ten bells, but the ring lacks bell 1, so it holds bells 2 to 10.
                uint id = AddTower(database, "St Mary", 10, set: tower => tower.rings[0].bells.RemoveAt(0));
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (sender, e) =>
                {
                    RenameBellsUI form = Application.OpenForms.OfType<RenameBellsUI>().FirstOrDefault(open => open.Visible);
                    if (form == null)
                        return;
                    timer.Stop();
                    // Each pair is an index in bellList and the button then checked. Bell 1
                    // becomes an extra treble, bell 3 sharp and bell 8 flat, while bell 10 is set
                    // flat and then back to normal, so only its last choice counts. Plain bells
                    // number on past the others: bell 2 is 1, bell 3 is 2#, bell 8 is 5b and bell
                    // 10 ends at 7.
                    foreach (var bell in new[] { Tuple.Create(0, "extraTrebleBtn"), Tuple.Create(2, "sharpBtn"), Tuple.Create(7, "flatBtn"), Tuple.Create(9, "flatBtn"), Tuple.Create(9, "normalBtn") })
                    {
                        PealUITests.Find<ComboBox>(form, "bellList").SelectedIndex = bell.Item1;
                        PealUITests.Find<RadioButton>(form, bell.Item2).Checked = true;
                    }
                    PealUITests.Find<Button>(form, "saveBtn").PerformClick();
                };
                timer.Start();
                RenameBellsUI.RenameTowerBells(database, id, null);
                TowerData tower = Tower(database, id);
                Assert.Equal(new[] { "ET", "1", "2#", "2", "3", "4", "5", "5b", "6", "7" }, Enumerable.Range(1, 10).Select(bell => tower.BellName((uint)bell)));
                Assert.Equal("1 2# 2 3 4 5 5b 6 7", string.Join(" ", tower.rings[0].bells.Select(tower.BellName)));
            }
        }

        [Fact]
        public void DistanceIsInMilesAndUnknownWithoutAPosition()
        {
            TowerData here = new TowerData { latitude = 52, longitude = 0 };
            // One degree north along a meridian comes to 69.09 miles at two decimal places. A
            // tower with no position set gives NaN.
            Assert.Equal(69.09, here.DistanceTo(new TowerData { latitude = 53, longitude = 0 }), 2);
            Assert.True(double.IsNaN(here.DistanceTo(new TowerData())));
        }

        [Fact]
        public void LinkedTowersAreTheImmediateLinksOrTheWholeChain()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                // Towers 1 to 5 link to 2, 3, none, 1 and none. Tower 1's immediate links are 2,
                // which it names, and 4, which names it. Following the chain also reaches 3
                // through 2. Tower 5 links nowhere, and nothing links to it.
                foreach (uint linked in new[] { 2u, 3u, ObjectId.InvalidId, 1u, ObjectId.InvalidId })
                    AddTower(database, "Tower linked to " + linked, 6, set: tower => tower.linkedTowerId = linked);
                DatabaseSearch search = new DatabaseSearch(database.Database());
                // Turns each tower found back into an id by its position in the store plus one,
                // matching ids given in insertion order. The ids are sorted so the search's own
                // order does not matter.
                Func<uint, bool, uint[]> linkedTo = (id, immediate) => search.Data.LinkedTowers(id, immediate).Select(tower => (uint)database.Database()->towers.Data.Bodies<TowerData>().ToList().IndexOf(tower) + 1).OrderBy(found => found).ToArray();
                Assert.Equal(new uint[] { 2, 4 }, linkedTo(1, true));
                Assert.Equal(new uint[] { 2, 3, 4 }, linkedTo(1, false));
                Assert.Equal(new uint[] { 2 }, linkedTo(3, true));
                Assert.Empty(linkedTo(5, false));
                search.Dispose();
            }
        }
    }
}
