/*
 * Drives the ringer editor by setting its controls and clicking its buttons, then checks the name
 * it shows and what the database keeps. Each test gets its own database, built in the constructor
 * and released in Dispose. Helpers open a RingerUI on an id, add ringers straight to the database
 * with any later names, and read the shown name back. Some tests then open the peal or
 * leading-bells windows to check that the ringer's data reaches them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The ringer editor, driven through its controls as a user drives it.</summary>
    public unsafe class RingerUITests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so no test sees the ringers or peals another
        /// one added.
        /// </summary>
        private readonly DatabaseManager database = new DatabaseManager(null);

        public RingerUITests() => database.CreateDatabase(true);

        public void Dispose() => database.Dispose();

        /// <summary>
        /// Controls are looked up through PealUITests, so every test class finds them by name the
        /// same way.
        /// </summary>
        private static T Find<T>(Control root, string name) where T : Control => PealUITests.Find<T>(root, name);

        private static void Click(Control root, string button) => Find<Button>(root, button).PerformClick();

        /// <summary>
        /// Joins the forename and surname with one space, so forename "Ann" and surname "Smith"
        /// read "Ann Smith". The tests compare this string to see which of a ringer's names the
        /// window is showing.
        /// </summary>
        private static string Name(Control window) => Find<TextBox>(window, "forenameEditor").Text + " " + Find<TextBox>(window, "surnameEditor").Text;

        /// <summary>The window on the ringer with this id; InvalidId: for a new ringer.</summary>
        private RingerUI Open(uint id)
        {
            // RingerUI takes a pointer to the id, so the id is held in a local whose address can
            // be taken.
            ObjectId ringerId = new ObjectId(id);
            RingerUI window = new RingerUI(database, &ringerId);
            window.Show();
            // Lets the shown window handle its pending messages before the test reads or clicks
            // its controls.
            Application.DoEvents();
            return window;
        }

        private void AddRinger(string forename, string surname, params RingerName[] laterNames)
        {
            Ringer ringer = new Ringer();
            ringer.Data.forename = forename;
            ringer.Data.surname = surname;
            // Later names keep the order they are given in. The first ringer added to the empty
            // database is the one the tests open as id 1.
            ringer.Data.names.AddRange(laterNames);
            database.AddRinger(&ringer);
        }

        private static RingerName Later(string forename, string surname, DateTime from) => new RingerName { forename = forename, surname = surname, fromDate = new PerformanceDate(from) };

        [Fact]
        public void BrowseShowsEachRingerInTurn()
        {
            PealUITests.AddPeals(database);
            using (RingerUI window = Open(1))
            {
                Assert.Equal("Ringer Number1", Name(window));
                Assert.Equal("Id: 1 (8 ringers)", Find<StatusStrip>(window, "statusStrip1").Items["ringerIdLabel"].Text);
                Click(window, "nextBtn");
                Assert.Equal("Ringer Number2", Name(window));
                Click(window, "endBtn");
                Assert.Equal("Ringer Number8", Name(window));
                Click(window, "previousBtn");
                Assert.Equal("Ringer Number7", Name(window));
                Click(window, "startBtn");
                Assert.Equal("Ringer Number1", Name(window));
                // There are only eight ringers, so a jump of ten forward from 1 stops at the last
                // one (8), and a jump back from 8 stops at the first one (1).
                Click(window, "forward10Btn");
                Assert.Equal("Ringer Number8", Name(window));
                Click(window, "back10Btn");
                Assert.Equal("Ringer Number1", Name(window));
            }
        }

        [Fact]
        public void NewRingerWithALaterNameIsNamedByThePealsDate()
        {
            // The window is closed explicitly rather than disposed by a using block, because the
            // database is used again afterwards.
            RingerUI window = Open(ObjectId.InvalidId);
            {
                Find<TextBox>(window, "forenameEditor").Text = "Mary";
                Find<TextBox>(window, "surnameEditor").Text = "Smith";
                Click(window, "addAkaBtn");
                Assert.Equal("Mary Smith", Name(window));
                Find<TextBox>(window, "surnameEditor").Text = "Jones";
                Find<DateTimePicker>(window, "akaChangedDate").Value = new DateTime(2010, 6, 1);
                Click(window, "saveBtn");
                Assert.True(Find<Button>(window, "editBtn").Visible);
                Assert.Equal("Mary Smith", Name(window));
                // The track bar counts a ringer's names from 1, so 1 is the first name and 2 is
                // the first later name.
                Find<TrackBar>(window, "ringerNameChanges").Value = 2;
                Assert.Equal("Mary Jones", Name(window));
                Assert.Equal(new DateTime(2010, 6, 1), Find<DateTimePicker>(window, "akaChangedDate").Value.Date);
                window.Close();
            }
            // The first peal falls the day before the change and the second falls on it, which
            // shows that the change date itself already uses the new name.
            PealUITests.AddPeals(database, new DateTime(2010, 5, 31), new DateTime(2010, 6, 1));
            using (PealUI pealWindow = PealUITests.Open(database, DucoWindowState.VIEW))
            {
                Assert.Equal("Mary Smith", PealUITests.Rows(pealWindow)[0].RingerText());
                Click(pealWindow, "nextBtn");
                Assert.Equal("Mary Jones", PealUITests.Rows(pealWindow)[0].RingerText());
            }
        }

        [Fact]
        public void EditThenCancelRestoresAndEditThenSaveKeeps()
        {
            AddRinger("Ann", "Smith");
            using (RingerUI window = Open(1))
            {
                Click(window, "editBtn");
                Assert.False(database.NothingInEditMode());
                Find<TextBox>(window, "surnameEditor").Text = "Changed";
                Find<TextBox>(window, "notesEditor").Text = "A note";
                // The Yes reply is set up before Cancel is clicked, so a prompt raised by Cancel
                // is answered without a user.
                PealUITests.Answer("Yes");
                Click(window, "cancelBtn");
                Assert.Equal("Ann Smith", Name(window));
                Assert.Equal("", Find<TextBox>(window, "notesEditor").Text);
                Assert.True(database.NothingInEditMode());

                Click(window, "editBtn");
                Find<TextBox>(window, "surnameEditor").Text = "Changed";
                Find<RadioButton>(window, "female").Checked = true;
                Click(window, "saveBtn");
                Assert.True(database.NothingInEditMode());
                Assert.Equal("Ann Changed", Name(window));
            }
            ObjectId id = new ObjectId(1);
            Ringer stored = new Ringer();
            Assert.True(database.FindRinger(&id, &stored, false));
            Assert.Equal("Changed", stored.Data.surname);
            Assert.Equal(TGender.Female, stored.Data.gender);
            // Releases the native data of the copy that FindRinger filled.
            stored.Destruct();
        }

        [Fact]
        public void DeletingALaterNameShowsThePreviousOne()
        {
            AddRinger("Ann", "Smith", Later("Ann", "Jones", new DateTime(2000, 1, 1)), Later("Ann", "Brown", new DateTime(2010, 1, 1)));
            using (RingerUI window = Open(1))
            {
                Click(window, "editBtn");
                TrackBar names = Find<TrackBar>(window, "ringerNameChanges");
                // Position 3 is the second later name, Brown, from 2010. Jones from 2000 is at 2
                // and Smith is at 1.
                names.Value = 3;
                Assert.Equal("Ann Brown", Name(window));
                Click(window, "deleteAkaBtn");
                Assert.Equal("Ann Jones", Name(window));
                Assert.Equal(2, names.Value);
                Click(window, "saveBtn");
            }
            ObjectId id = new ObjectId(1);
            // Today is later than both change dates. Had Brown been kept, the name today would be
            // "Ann Brown".
            PerformanceDate today = new PerformanceDate(DateTime.Today);
            Assert.Equal("Ann Jones", database.RingerName(&id, &today));
        }

        [Fact]
        public void LeadingBellsCountThePerformancesOnEachBell()
        {
            AddRinger("Ann", "Smith");
            AddRinger("Bob", "Smith");
            // Ringer 1 rings the first three peals, on bells 2, 5 and 5, and ringer 2 rings the
            // last one on bell 1. Ringer 1's grid therefore reads "2:1" and "5:2", and bell 1 does
            // not appear.
            uint[] bells = { 2, 5, 5, 1 };
            for (int i = 0; i < bells.Length; ++i)
            {
                Peal peal = new Peal();
                // Each peal gets its own day, 1 to 4 January 2020.
                peal.Data.date = new PerformanceDate(new DateTime(2020, 1, 1 + i));
                peal.Data.ringers.Add(new PealRinger { bell = bells[i], ringerId = i < 3 ? 1u : 2u });
                database.AddPeal(&peal);
            }
            using (RingerUI window = Open(1))
            {
                Find<MenuStrip>(window, "menuStrip1").Items["bellsBtn"].PerformClick();
                Application.DoEvents();
                // Single also checks that the menu item opened exactly one leading-bells window.
                using (LeadingBellsUI leadingBells = Application.OpenForms.OfType<LeadingBellsUI>().Single())
                {
                    DataGridView grid = Find<DataGridView>(leadingBells, "bellsData");
                    Assert.Equal(new[] { "2:1", "5:2" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value + ":" + row.Cells[1].Value));
                }
            }
        }
    }
}
