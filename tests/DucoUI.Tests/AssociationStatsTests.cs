/*
 * Drives the association statistics window, opened through the main window's menu. The data is
 * three associations, where the first two name each other as linked, and six performances: two for
 * association 1, one for association 2 and three for association 3. The test checks the table with
 * the linked pair combined, then apart after a toolbar toggle. It checks that two quick toggles
 * end on the last choice, and that clicking a name opens that association's editor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>Association statistics, opened from the main window's Associations menu.</summary>
    [Collection("Forms")]
    public unsafe class AssociationStatsTests
    {
        /// <summary>
        /// Pumps the message loop until busy() is false or 20 seconds pass, then pumps once more so
        /// the worker's finished results reach the grid. Rows are joined with "|" and cells with
        /// ",".
        /// </summary>
        private static string Rows(DataGridView grid, Func<bool> busy)
        {
            for (DateTime end = DateTime.Now.AddSeconds(20); busy() && DateTime.Now < end;)
                Application.DoEvents();
            Application.DoEvents();
            return string.Join("|", grid.Rows.Cast<DataGridViewRow>().Select(row => string.Join(",", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.Value))));
        }

        [Fact]
        public void StatisticsCountThePerformancesOfEachAssociationAndCombineThoseLinkedEitherWay()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                // Associations 1 and 2 each list the other as linked, so the link holds in both
                // directions.
                PealFeesTests.Add(r => main.Database.AddAssociation((Association*)r), new AssociationData { name = "Guild", linkedAssociationIds = { 2 } });
                PealFeesTests.Add(r => main.Database.AddAssociation((Association*)r), new AssociationData { name = "Society", linkedAssociationIds = { 1 } });
                PealFeesTests.Add(r => main.Database.AddAssociation((Association*)r), new AssociationData { name = "Youths" });
                // Ids 1, 1, 2, 3, 3, 3 give association 1 two performances, association 2 one and
                // association 3 three, each of 5000 changes and 60 minutes.
                foreach (uint id in new uint[] { 1, 1, 2, 3, 3, 3 })
                    PealFeesTests.Add(r => main.Database.AddPeal((Peal*)r), new PealData { associationId = id, changes = 5000, time = 60 });
                ToolStripMenuItem menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Associations");
                menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Statistics").PerformClick();
                AssociationStatsUI stats = main.MdiChildren.OfType<AssociationStatsUI>().Single();
                DataGridView grid = PealUITests.Find<DataGridView>(stats, "dataGridView");
                // The private worker is read by reflection so that Rows can wait until it is idle.
                System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)typeof(AssociationStatsUI).GetField("backgroundGenerator", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(stats);
                // Combined, the linked pair is one row under id 2: 2 + 1 = 3 performances, 3 ×
                // 5000 = 15000 changes and 3 × 60 minutes = 3 hrs.
                Assert.Equal("2,Society,3,15000,3 hrs|3,Youths,3,15000,3 hrs", Rows(grid, () => worker.IsBusy));
                // The second toolbar item separates the linked pair, so each association gets its
                // own row.
                PealUITests.Find<ToolStrip>(stats, "toolStrip1").Items[1].PerformClick();
                Assert.Equal("1,Guild,2,10000,2 hrs|2,Society,1,5000,1 hr|3,Youths,3,15000,3 hrs", Rows(grid, () => worker.IsBusy));
                // Toggled again while the count runs, the count starts again for the last choice.
                PealUITests.Find<ToolStrip>(stats, "toolStrip1").Items[1].PerformClick();
                PealUITests.Find<ToolStrip>(stats, "toolStrip1").Items[1].PerformClick();
                Assert.Equal("1,Guild,2,10000,2 hrs|2,Society,1,5000,1 hr|3,Youths,3,15000,3 hrs", Rows(grid, () => worker.IsBusy));

                // The private click handler is invoked for column 1, row 0, which is the first
                // association's name cell.
                typeof(AssociationStatsUI).GetMethod("dataGridView_CellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(stats, new object[] { grid, new DataGridViewCellEventArgs(1, 0) });
                AssociationsUI association = main.MdiChildren.OfType<AssociationsUI>().Single();
                Assert.Equal("Guild", PealUITests.Find<TextBox>(association, "nameEditor").Text);
                stats.Close();
                association.Close();
                Application.DoEvents();
                // DoEvents lets both closes finish before the main window is checked for children.
                Assert.Empty(main.MdiChildren);
            }
        }
    }
}
