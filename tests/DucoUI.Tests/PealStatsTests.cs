/*
 * Checks the speed statistics for one peal. Changes per minute come from changes and time, and the
 * peal is placed between the slowest and fastest speeds of all peals and of its own tower.
 */
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    [Collection("Forms")]
    public unsafe class PealStatsTests
    {
        [Fact]
        public void StatisticsPlaceThePealAmongAllPealsAndThoseOfItsTower()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                uint here = PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "Here" });
                uint there = PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "There" });
                ObjectId pealId = new ObjectId(PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { towerId = here, changes = 5040, time = 180 }));
                PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { towerId = here, changes = 5000, time = 200 });
                // This peal has no time, so it counts towards the tower's three peals but adds no
                // speed.
                PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { towerId = here, changes = 5040 });
                PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { towerId = there, changes = 5040, time = 160 });

                using (PealStatsUI form = new PealStatsUI(database, &pealId))
                {
                    form.Show();
                    string Text(string name) => form.Controls.Find(name, true).Single().Text;
                    // 5040 changes in 180 minutes is 28.00 per minute. The other timed peals give
                    // 5000/200 = 25.00 and, at the other tower, 5040/160 = 31.50.
                    Assert.Equal("28.00", Text("changesPerMinute"));
                    Assert.Equal("3", Text("totalPeals"));
                    Assert.Equal(new[] { "25.00", "31.50", "25.00", "28.00" }, new[] { Text("allPealsSlowestLbl"), Text("allPealsFastestLbl"), Text("thisTowerSlowestLbl"), Text("thisTowerFastestLbl") });
                    TrackBar all = (TrackBar)form.Controls.Find("allPealsComparision", true).Single();
                    TrackBar tower = (TrackBar)form.Controls.Find("towerComparision", true).Single();
                    // The track bars hold speeds times 100. All peals span 25.00 to 31.50 and the
                    // tower only 25.00 to 28.00, with this peal at 28.00 on both.
                    Assert.Equal(new[] { 2500, 3150, 2800 }, new[] { all.Minimum, all.Maximum, all.Value });
                    Assert.Equal(new[] { 2500, 2800, 2800 }, new[] { tower.Minimum, tower.Maximum, tower.Value });
                }
            }
        }
    }
}
