/*
 * Tests ReplaceRingerUI on two peals made by PealUITests.AddPeals, plus a ringer who rang in
 * neither. Open shows the window for a pair of ringer ids and lets it handle its pending messages.
 * The tests then read its labels, queue the answer to its confirmation with PealUITests.Answer,
 * and click Replace. RingerOnBell3 reads a peal back from the database to see who rang bell 3.
 */
using System;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>Replacing one ringer with another through the replace ringer window.</summary>
    public unsafe class ReplaceRingerTests : IDisposable
    {
        private readonly DatabaseManager database = new DatabaseManager(null);
        /// <summary>
        /// These are the dates of the two peals. The window's first and last labels must show them
        /// in short date format.
        /// </summary>
        private static readonly DateTime First = new DateTime(2020, 1, 4), Last = new DateTime(2020, 2, 1);

        /// <summary>Two peals with ringers 1 to 8 on bells 1 to 8, and ringer 9, who rang in neither.</summary>
        public ReplaceRingerTests()
        {
            database.CreateDatabase(true);
            PealUITests.AddPeals(database, First, Last);
            Ringer ringer = new Ringer();
            ringer.Data.forename = "New";
            ringer.Data.surname = "Ringer";
            database.AddRinger(&ringer);
        }

        public void Dispose() => database.Dispose();

        private ReplaceRingerUI Open(uint oldRinger, uint newRinger)
        {
            ObjectId oldId = new ObjectId(oldRinger), newId = new ObjectId(newRinger);
            ReplaceRingerUI window = new ReplaceRingerUI(database, &oldId, &newId);
            window.Show();
            // Pending messages are handled before the test reads the labels.
            Application.DoEvents();
            return window;
        }

        private static string Text(Control window, string label) => PealUITests.Find<Label>(window, label).Text;

        private uint RingerOnBell3(uint pealId)
        {
            ObjectId id = new ObjectId(pealId);
            Peal peal = new Peal();
            database.FindPeal(&id, &peal, false);
            // Entry 2 is the third ringer of the peal, the one on bell 3, because the peals put
            // ringers 1 to 8 on bells 1 to 8.
            uint ringerId = peal.Data.ringers[2].ringerId;
            peal.Destruct();
            return ringerId;
        }

        [Fact]
        public void ReplaceMovesEveryPerformanceToTheNewRingerAndDeletesTheOld()
        {
            using (ReplaceRingerUI window = Open(3, 9))
            {
                // Ringer 3 rang both peals and ringer 9 rang neither, so the counts start at 2 and
                // 0.
                Assert.Equal("2", Text(window, "oldRingerPerfCountLbl"));
                Assert.Equal(First.ToShortDateString(), Text(window, "oldRingerFirstLbl"));
                Assert.Equal(Last.ToShortDateString(), Text(window, "oldRingerLastLbl"));
                Assert.Equal("0", Text(window, "newRingerPerfCountLbl"));
                PealUITests.Find<CheckBox>(window, "deleteRinger").Checked = true;
                // The answer is queued before the click so that the confirmation the click raises
                // gets "Yes".
                PealUITests.Answer("Yes");
                PealUITests.Find<Button>(window, "replaceBtn").PerformClick();
                Assert.Equal("2", Text(window, "newRingerPerfCountLbl"));
                // The deleted ringer no longer appears in the old ringer list.
                Assert.Equal(-1, PealUITests.Find<ComboBox>(window, "oldRinger").FindStringExact("Ringer Number3"));
                Assert.Equal("Ringer 'Ringer Number3' replaced with 'New Ringer' and deleted", PealUITests.Find<StatusStrip>(window, "statusStrip1").Items["statusLabel"].Text);
            }
            // These checks run after the window is disposed. Both peals must now have ringer 9 on
            // bell 3, and because deleteRinger was checked, ringer 3 must be gone.
            Assert.Equal(9u, RingerOnBell3(1));
            Assert.Equal(9u, RingerOnBell3(2));
            ObjectId oldId = new ObjectId(3);
            Assert.False(database.ObjectExists(TObjectType.kRinger, &oldId));
        }

        [Fact]
        public void DeclinedReplaceChangesNothingAndTheOldRingerCanBeKept()
        {
            using (ReplaceRingerUI window = Open(3, 9))
            {
                // Answering "No" must leave peal 1 unchanged. The second click, answered "Yes"
                // with deleteRinger unchecked, then moves both peals.
                PealUITests.Answer("No");
                PealUITests.Find<Button>(window, "replaceBtn").PerformClick();
                Assert.Equal(3u, RingerOnBell3(1));
                PealUITests.Answer("Yes");
                PealUITests.Find<Button>(window, "replaceBtn").PerformClick();
                Assert.Equal("0", Text(window, "oldRingerPerfCountLbl"));
            }
            Assert.Equal(9u, RingerOnBell3(2));
            ObjectId oldId = new ObjectId(3);
            // Ringer 3 has no performances left but still exists, because deletion was not asked
            // for.
            Assert.True(database.ObjectExists(TObjectType.kRinger, &oldId));
        }
    }
}
