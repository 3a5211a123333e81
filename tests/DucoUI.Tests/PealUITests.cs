/*
 * Drives the peal editor through its controls and holds helpers that other UI tests share. Find
 * and AllControls reach nested controls, Validation reads the status message, Rows lists the
 * ringer rows, Open shows a window, Answer clicks a message box button and AddPeals seeds a
 * database. Each test creates its own database, so the first tower, method and ringer each get id
 * 1, and the tests rely on those numbers. Windows are opened in view or new state, edited as a
 * user would, then checked on screen and in the database, once after a save and reload.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The peal editor, driven through its controls as a user drives it.</summary>
    public unsafe class PealUITests : IDisposable
    {
        private readonly DatabaseManager database = new DatabaseManager(null);

        /// <summary>
        /// xUnit builds a new instance per test, so each test creates a fresh database here and
        /// Dispose frees it.
        /// </summary>
        public PealUITests() => database.CreateDatabase(true);

        public void Dispose() => database.Dispose();

        /// <summary>
        /// All descendants are searched and the first control of that name is taken. A missing name
        /// throws from First, and a control of another type fails the cast.
        /// </summary>
        internal static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).First();

        /// <summary>
        /// Empty text means the peal passes validation; otherwise it holds a message such as "No
        /// conductor".
        /// </summary>
        internal static string Validation(Control root) => Find<StatusStrip>(root, "statusStrip1").Items["validationLabel"].Text;

        /// <summary>
        /// Rows come in the list's Controls order, and tests index them by bell from zero.
        /// </summary>
        internal static RingerObject[] Rows(Control root) => Find<RingerList>(root, "ringerList").Controls.OfType<RingerObject>().ToArray();

        internal static PealUI Open(DatabaseManager database, DucoWindowState state)
        {
            PealUI window = new PealUI(database, state);
            window.Show();
            Application.DoEvents();
            return window;
        }

        /// <summary>Answers the next message box with the button of this text.</summary>
        internal static void Answer(string button)
        {
            // Call this before the action that shows the box, because the box blocks that call.
            // The timer ticks inside the box's message loop every 200 ms until it clicks a match,
            // and it keeps running if no box ever appears.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The open forms are copied first, so a click that closes one does not change the
                // collection being walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // Ampersands mark keyboard shortcuts in button text, so "&Yes" still matches
                    // "Yes".
                    Button found = AllControls(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == button);
                    // Only a modal form counts, so an ordinary window with a same-named button is
                    // passed over.
                    if (form.Modal && found != null)
                    {
                        timer.Stop();
                        found.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Walks depth-first, each control before its children, over the whole tree below root;
        /// root itself is left out.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Control> AllControls(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>A tower with an 8-bell ring, a method, eight ringers and a peal on each of the dates.</summary>
        internal static void AddPeals(DatabaseManager database, params DateTime[] dates)
        {
            // The tower is added before the peals so they can read the object id AddTower gives
            // it.
            Tower tower = new Tower();
            tower.Data.name = "St Mary";
            tower.Data.city = "Town";
            tower.Data.rings.Add(new Ring { id = 0, name = "Back 8", noOfBells = 8, bells = { 1, 2, 3, 4, 5, 6, 7, 8 }, tenorWeight = "20-1-4", tenorKey = "D" });
            database.AddTower(&tower);
            Method method = new Method();
            method.Data.name = "Cambridge";
            method.Data.type = "Surprise";
            method.Data.order = 8;
            database.AddMethod(&method);
            // Peals below use the bell number as ringer id, which matches these ringers only if
            // they are numbered 1 to 8 in this order.
            for (int bell = 1; bell <= 8; ++bell)
            {
                Ringer ringer = new Ringer();
                ringer.Data.forename = "Ringer";
                ringer.Data.surname = "Number" + bell;
                database.AddRinger(&ringer);
            }
            // Changes start at 5040 and rise by one per date, so each peal can be told apart by
            // changes and footnote: three dates give 5040, 5041 and 5042.
            uint changes = 5040;
            foreach (DateTime date in dates)
            {
                Peal peal = new Peal();
                PealData data = peal.Data;
                data.date = new PerformanceDate(date);
                data.towerId = tower.objectId.objectId;
                data.ringId = 0;
                data.methodId = method.objectId.objectId;
                data.changes = changes++;
                data.time = 180;
                data.footnotes = "Footnote " + data.changes;
                for (uint bell = 1; bell <= 8; ++bell)
                    data.ringers.Add(new PealRinger { bell = bell, ringerId = bell, conductor = bell == 8 });
                database.AddPeal(&peal);
            }
        }

        [Fact]
        public void BrowseShowsEachPealInTurn()
        {
            AddPeals(database, new DateTime(2020, 1, 4), new DateTime(2020, 2, 1), new DateTime(2020, 3, 7));
            using (PealUI window = Open(database, DucoWindowState.VIEW))
            {
                Assert.Equal("5040", Find<TextBox>(window, "changesEditor").Text);
                Assert.Equal("St Mary, Town", Find<ComboBox>(window, "towerEditor").Text);
                Assert.Equal("Back 8", Find<ComboBox>(window, "ringSelector").Text);
                Assert.Equal("Cambridge Surprise Major", Find<ComboBox>(window, "methodEditor").Text);
                // The 180-minute time is shown as hours and minutes.
                Assert.Equal("3:00", Find<TextBox>(window, "timeEditor").Text);
                Assert.Equal(new DateTime(2020, 1, 4), Find<DateTimePicker>(window, "dateEditor").Value.Date);
                Assert.Equal("Footnote 5040", Find<TextBox>(window, "footnotesEditor").Text);
                RingerObject[] rows = Rows(window);
                Assert.Equal(8, rows.Length);
                Assert.Equal("Ringer Number3", rows[2].RingerText());
                Assert.True(rows[7].IsConductor());
                Assert.Equal("", Validation(window));

                Find<Button>(window, "nextBtn").PerformClick();
                Assert.Equal("5041", Find<TextBox>(window, "changesEditor").Text);
                Find<Button>(window, "endBtn").PerformClick();
                Assert.Equal("5042", Find<TextBox>(window, "changesEditor").Text);
                Find<Button>(window, "previousBtn").PerformClick();
                Assert.Equal("5041", Find<TextBox>(window, "changesEditor").Text);
                Find<Button>(window, "startBtn").PerformClick();
                Assert.Equal("5040", Find<TextBox>(window, "changesEditor").Text);
                // OnDoubleClick is protected, so it is called by reflection on the third row's
                // editor, which opens that ringer's window.
                typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(rows[2].Editor(), new object[] { EventArgs.Empty });
                RingerUI ringer = Application.OpenForms.OfType<RingerUI>().Single();
                Assert.Equal("Number3", Find<TextBox>(ringer, "surnameEditor").Text);
                ringer.Close();

                // With only three peals, forward ten stops at the last, 5042, and back ten at the
                // first.
                Find<Button>(window, "forward10Btn").PerformClick();
                Assert.Equal("5042", Find<TextBox>(window, "changesEditor").Text);
                Find<Button>(window, "back10Btn").PerformClick();
                Assert.Equal("5040", Find<TextBox>(window, "changesEditor").Text);
            }
        }

        [Fact]
        public void NewPealCreatesTheTowerMethodAndRingersTypedIn()
        {
            using (PealUI window = Open(database, DucoWindowState.NEW))
            {
                Find<DateTimePicker>(window, "dateEditor").Value = new DateTime(2024, 5, 18);
                Find<ComboBox>(window, "towerEditor").Text = "All Saints, Newtown, Kent";
                // Typing 6 as the ring gives six ringer rows.
                Find<ComboBox>(window, "ringSelector").Text = "6";
                Find<ComboBox>(window, "methodEditor").Text = "Plain Bob Minor";
                Find<TextBox>(window, "changesEditor").Text = "5040";
                Find<TextBox>(window, "timeEditor").Text = "2:55";
                RingerObject[] rows = Rows(window);
                Assert.Equal(6, rows.Length);
                // bell % 5 + 1 names rows 1 to 5 and gives row 6 "New Ringer1" again, so only five
                // ringers are expected.
                for (int bell = 0; bell < 6; ++bell)
                    rows[bell].Editor().Text = "New Ringer" + (bell % 5 + 1);
                Find<CheckBox>(rows[5], "conductor").Checked = true;
                Find<TabControl>(window, "tabControl1").SelectedIndex = 1;
                // This button, on the second tab, creates ringers for names not yet in the
                // database; after it the validation text is empty.
                Find<Button>(window, "createMissingRingersBtn").PerformClick();
                Assert.Equal("", Validation(window));
                Find<Button>(window, "saveBtn").PerformClick();
                // The edit button showing again means the window went back to view mode after
                // saving.
                Assert.True(Find<Button>(window, "editBtn").Visible);
            }
            Assert.Equal(1UL, database.NumberOfObjects(TObjectType.kPeal));
            Assert.Equal(5UL, database.NumberOfObjects(TObjectType.kRinger));
            // The tower and method are each the first of their kind, so both have id 1.
            ObjectId id = new ObjectId(1);
            Assert.Equal("All Saints, Newtown, Kent", database.FullName(TObjectType.kTower, &id));
            Assert.Equal("Plain Bob Minor", database.FullName(TObjectType.kMethod, &id));

            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".duc");
            Assert.Equal(0, DatabaseManagerTests.Save(database, file));
            using (DatabaseManager reopened = new DatabaseManager(null))
            {
                Assert.Equal(0, DatabaseManagerTests.Load(reopened, file));
                using (PealUI window = Open(reopened, DucoWindowState.VIEW))
                {
                    Assert.Equal("All Saints, Newtown, Kent", Find<ComboBox>(window, "towerEditor").Text);
                    // "2:55" is split at the colon and turned back into minutes: 2 * 60 + 55 =
                    // 175.
                    Assert.Equal("175", (Find<TextBox>(window, "timeEditor").Text.Split(':').Select(int.Parse).Aggregate((h, m) => h * 60 + m)).ToString());
                    // The sixth row, typed with the repeated name, keeps that name and the
                    // conductor tick after reload.
                    Assert.Equal("New Ringer1", Rows(window)[5].RingerText());
                    Assert.True(Rows(window)[5].IsConductor());
                }
            }
            System.IO.File.Delete(file);
        }

        [Fact]
        public void NamesOfExistingRingersTypedInAPealBeforeTheirLastCreateNoOthers()
        {
            AddPeals(database, new DateTime(2022, 3, 5));
            using (PealUI window = Open(database, DucoWindowState.NEW))
            {
                Find<DateTimePicker>(window, "dateEditor").Value = new DateTime(2021, 5, 18);
                Find<ComboBox>(window, "ringSelector").Text = "6";
                RingerObject[] rows = Rows(window);
                // Five names of existing ringers plus one new one; only "Brand New" is created, so
                // 8 ringers become 9.
                for (int bell = 0; bell < 6; ++bell)
                    rows[bell].Editor().Text = bell < 5 ? "Ringer Number" + (bell + 1) : "Brand New";
                Find<TabControl>(window, "tabControl1").SelectedIndex = 1;
                Find<Button>(window, "createMissingRingersBtn").PerformClick();
                Assert.Equal("Ringer Number3", Rows(window)[2].RingerText());
            }
            Assert.Equal(9UL, database.NumberOfObjects(TObjectType.kRinger));
        }

        [Fact]
        public void SurnameFirstShowsRingersSoAndReadsTheNamesTypedSo()
        {
            AddPeals(database, new DateTime(2022, 3, 5));
            database.Settings()->Data.Set("SurnameFirst", "True");
            // This window is not in a using block, so it is closed by hand before the next one
            // opens.
            PealUI shown = Open(database, DucoWindowState.VIEW);
            Assert.Equal("Number3, Ringer", Rows(shown)[2].RingerText());
            shown.Close();
            using (PealUI window = Open(database, DucoWindowState.NEW))
            {
                Find<ComboBox>(window, "ringSelector").Text = "6";
                // The lower-case "number3, ringer" matches the existing ringer and is shown in its
                // stored case.
                Rows(window)[0].Editor().Text = "number3, ringer";
                Rows(window)[1].Editor().Text = "Brand, New";
                // Without a comma the name is read forename first: "Site Order" becomes "Order,
                // Site" and "ringer Number4" finds Ringer Number4.
                Rows(window)[2].Editor().Text = "Site Order";
                Rows(window)[3].Editor().Text = "ringer Number4";
                Find<TabControl>(window, "tabControl1").SelectedIndex = 1;
                Find<Button>(window, "createMissingRingersBtn").PerformClick();
                Assert.Equal(new[] { "Number3, Ringer", "Brand, New", "Order, Site", "Number4, Ringer" }, Rows(window).Take(4).Select(row => row.RingerText()));
            }
            // Two ringers are created, Brand, New and Site Order, which takes 8 to 10.
            Assert.Equal(10UL, database.NumberOfObjects(TObjectType.kRinger));
            database.Settings()->Data.Set("SurnameFirst", "False");
            ObjectId added = new ObjectId(9);
            // Id 9 is the first ringer created, surname Brand and forename New; with the setting
            // off it is written forename first.
            Assert.Equal("New Brand", database.RingerName(&added, null));
        }

        [Fact]
        public void EditThenCancelRestoresAndEditThenSaveKeeps()
        {
            AddPeals(database, new DateTime(2020, 1, 4));
            ObjectId id = new ObjectId(1);
            Peal stored = new Peal();
            using (PealUI window = Open(database, DucoWindowState.VIEW))
            {
                // Entering edit mode is registered with the database, which NothingInEditMode
                // reports.
                Find<Button>(window, "editBtn").PerformClick();
                Assert.False(database.NothingInEditMode());
                Find<TextBox>(window, "changesEditor").Text = "5056";
                // Cancelling with a changed field brings up a confirmation box, so Answer is set
                // up first to click Yes in it.
                Answer("Yes");
                Find<Button>(window, "cancelBtn").PerformClick();
                Assert.Equal("5040", Find<TextBox>(window, "changesEditor").Text);
                Assert.True(database.NothingInEditMode());

                Find<Button>(window, "editBtn").PerformClick();
                Find<TextBox>(window, "changesEditor").Text = "5056";
                // Row 0 gets Ringer Number2, id 2, which is checked in the stored peal after
                // saving.
                Rows(window)[0].Editor().SelectedIndex = Rows(window)[0].Editor().FindStringExact("Ringer Number2");
                Find<Button>(window, "saveBtn").PerformClick();
                Assert.True(database.NothingInEditMode());
            }
            Assert.True(database.FindPeal(&id, &stored, false));
            Assert.Equal(5056u, stored.Data.changes);
            Assert.Equal(2u, stored.Data.ringers[0].ringerId);
            stored.Destruct();
        }

        [Fact]
        public void DeleteRemovesThePeal()
        {
            AddPeals(database, new DateTime(2020, 1, 4), new DateTime(2020, 2, 1));
            using (PealUI window = Open(database, DucoWindowState.VIEW))
            {
                Find<Button>(window, "editBtn").PerformClick();
                // Deleting asks for confirmation; after it the window shows the next peal, 5041.
                Answer("Yes");
                Find<Button>(window, "deleteBtn").PerformClick();
                Assert.Equal("5041", Find<TextBox>(window, "changesEditor").Text);
            }
            Assert.Equal(1UL, database.NumberOfObjects(TObjectType.kPeal));
            Assert.True(database.NothingInEditMode());
        }

        [Fact]
        public void IncompletePealIsNotSaved()
        {
            // With no dates this adds a tower, a method and eight ringers but no peals, so the
            // lists have entries to pick.
            AddPeals(database);
            using (PealUI window = Open(database, DucoWindowState.NEW))
            {
                Assert.Equal(PealData.NoTower, Validation(window));
                Find<ComboBox>(window, "towerEditor").SelectedIndex = 0;
                Find<ComboBox>(window, "methodEditor").SelectedIndex = 0;
                Find<TextBox>(window, "changesEditor").Text = "5040";
                Find<TextBox>(window, "timeEditor").Text = "180";
                Assert.Equal(8, Rows(window).Length);
                Assert.Equal("No ringers", Validation(window));
                // Saving while validation fails adds nothing.
                Find<Button>(window, "saveBtn").PerformClick();
                Assert.Equal(0UL, database.NumberOfObjects(TObjectType.kPeal));
                for (int bell = 0; bell < 7; ++bell)
                    Rows(window)[bell].Editor().SelectedIndex = bell + 1;
                Assert.Equal("No ringer on bell 8", Validation(window));
                Rows(window)[7].Editor().SelectedIndex = 8;
                Assert.Equal("No conductor", Validation(window));
                // A silent conductor clears the last check, so this save goes through.
                Find<RadioButton>(window, "silentConductor").Checked = true;
                Assert.Equal("", Validation(window));
                Find<Button>(window, "saveBtn").PerformClick();
                Assert.Equal(1UL, database.NumberOfObjects(TObjectType.kPeal));
            }
        }
    }
}
