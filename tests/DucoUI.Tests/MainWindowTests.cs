using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    [Collection("Forms")]
    public unsafe class MainWindowTests
    {
        /// <summary>Mono disposes a closed MDI child twice; the screen's native blocks must survive that.</summary>
        [Fact]
        public void ClosingBandStatisticsInTheMainWindowLeavesTheProgramRunning()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                // The tower is stored first so the statistics screen has an id to open with.
                ObjectId towerId = new ObjectId(PealFeesTests.Add(r => main.Database.AddTower((Tower*)r), new TowerData { name = "Here" }));
                BandStats stats = new BandStats(main.Database, &towerId);
                main.ShowChild(stats);
                Application.DoEvents();
                // The extra pumping after Close lets the deferred disposal run before IsDisposed
                // is checked.
                stats.Close();
                Application.DoEvents();
                Assert.True(stats.IsDisposed);
                Assert.Empty(main.MdiChildren);
            }
        }
    }
}
