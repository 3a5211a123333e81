/*
 * Drives the performance search window the way a user would. Each test opens it on a database from
 * PealListsTests.Database, sets criteria through named controls, clicks Search and reads the ids
 * back from the results grid. Run pumps the message loop until the Search button is enabled again,
 * so rows are read only once the search has ended. Search does the same and then clicks Clear, so
 * each check starts from empty criteria. The save test answers the modal save dialog from a timer,
 * because the click that opens the dialog does not return until it closes.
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
    /// <summary>The performance search, driven through its controls as a user drives it.</summary>
    [Collection("Forms")]
    public unsafe class PealSearchTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own database and
        /// Dispose frees it afterwards.
        /// </summary>
        private readonly DatabaseManager database = PealListsTests.Database();

        public PealSearchTests()
        {
            // The Windows Forms context is installed only when missing. Work posted through
            // SynchronizationContext.Current then goes to this thread's message queue, where the
            // DoEvents calls in Run process it.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose() => database.Dispose();

        private static T Find<T>(Control window, string name) where T : Control => PealUITests.Find<T>(window, name);

        private PealSearchUI Open()
        {
            PealSearchUI window = new PealSearchUI(database, false);
            window.Show();
            // Pumping once lets the window's load handlers run before a test reads any control.
            Application.DoEvents();
            return window;
        }

        /// <summary>Clicks Search, waits for the search to end and gives the ids found.</summary>
        private static uint[] Run(Form window)
        {
            Button search = Find<Button>(window, "searchBtn");
            search.PerformClick();
            // After 20 seconds the wait gives up without failing, so a search that never ends
            // shows up as a wrong id list in the caller's assertion.
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!search.Enabled && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            // Column 1 of each row holds the id, and ids come back in grid order, so expected
            // arrays list them in the order the grid shows.
            return Find<DataGridView>(window, "dataGridView").Rows.Cast<DataGridViewRow>().Select(row => Convert.ToUInt32(row.Cells[1].Value)).ToArray();
        }

        /// <summary>Runs the search, then clears the criteria.</summary>
        private static uint[] Search(Form window)
        {
            uint[] ids = Run(window);
            // Because the criteria are cleared after each read, a later check must set again every
            // criterion it wants, as the tower is reselected below.
            Find<Button>(window, "clearbtn").PerformClick();
            return ids;
        }

        [Fact]
        public void SearchFindsByTowerRingerDateAndTextAndOpensThePealFound()
        {
            using (PealSearchUI window = Open())
            {
                Assert.Equal(new uint[] { 1, 2, 3, 4 }, Search(window));
                Find<ComboBox>(window, "towerSelector").SelectedIndex = 0;
                Assert.Equal(new uint[] { 1, 3 }, Search(window));
                // Clear reset the tower, so it is chosen again. With linked towers ticked, that
                // tower now matches all four peals instead of 1 and 3.
                Find<ComboBox>(window, "towerSelector").SelectedIndex = 0;
                Find<CheckBox>(window, "linkedTowers").Checked = true;
                Assert.Equal(new uint[] { 1, 2, 3, 4 }, Search(window));
                CheckedListBox ringers = Find<CheckedListBox>(window, "ringerSelector");
                ringers.SetItemChecked(ringers.FindStringExact("Fred Black"), true);
                Assert.Equal(new uint[] { 1, 3 }, Search(window));
                Find<RadioButton>(window, "dateBetween").Checked = true;
                // The later date goes in the first picker and the earlier in the second, and peals
                // 2 and 3 are still found.
                Find<DateTimePicker>(window, "pealDate1").Value = new DateTime(2020, 12, 31);
                Find<DateTimePicker>(window, "pealDate2").Value = new DateTime(2015, 3, 10);
                Assert.Equal(new uint[] { 2, 3 }, Search(window));
                Find<TextBox>(window, "footnotesEditor").Text = "birthday";
                Assert.Equal(new uint[] { 1, 4 }, Search(window));

                // A changes value that is not a number finds nothing; the field is not ignored.
                Find<TextBox>(window, "changesEditor").Text = "50x0";
                Assert.Empty(Search(window));
                Find<TextBox>(window, "changesEditor").Text = "5000";
                // Run is used rather than Search so the criteria and results stay on screen for
                // the count label and the double click that follow.
                Assert.Equal(new uint[] { 3 }, Run(window));
                // Peal 3 is listed in the grid but counted as withdrawn, so the total reads 0 with
                // the withdrawn one shown apart.
                Assert.Equal("0 (1 withdrawn)", Find<Label>(window, "resultCount").Text);
                // OnCellDoubleClick is protected, so it is called by reflection on column 1 of row
                // 0, as a user double-clicking the peal found.
                Find<DataGridView>(window, "dataGridView").GetType().GetMethod("OnCellDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(Find<DataGridView>(window, "dataGridView"), new object[] { new DataGridViewCellEventArgs(1, 0) });
            }
            // The peal window outlives the disposed search window. Single also checks that exactly
            // one opened, and closing it keeps later tests in the collection from finding it.
            PealUI peal = Application.OpenForms.OfType<PealUI>().Single();
            Assert.Equal("5000", Find<TextBox>(peal, "changesEditor").Text);
            peal.Close();
        }

        [Fact]
        public void AdvancedRingerRowsFindTheRingerOnTheBellUnlessTicked()
        {
            using (PealSearchUI window = Open())
            {
                Find<TabControl>(window, "tabbedControl").SelectedTab = Find<TabPage>(window, "advancedRingersTab");
                ComboBox ringer = Find<ComboBox>(window, "advRingerName");
                ringer.SelectedIndex = ringer.FindStringExact("Dan White");
                Find<ComboBox>(window, "advBellNo").Text = "4";
                Find<Button>(window, "addAdvancedRinger").PerformClick();
                // The selection is cleared before typing, so a name not picked from the list is
                // added; the row keeps it as typed, in lower case.
                ringer.SelectedIndex = -1;
                ringer.Text = "gail";
                Find<ComboBox>(window, "advBellNo").Text = "Tenor";
                Find<Button>(window, "addAdvancedRinger").PerformClick();
                RingerSearchControl[] rows = Find<FlowLayoutPanel>(window, "ringerAdvSearchParams").Controls.OfType<RingerSearchControl>().ToArray();
                Assert.Equal(new[] { "Dan White", "gail" }, rows.Select(row => Find<TextBox>(row, "ringerName").Text));
                // Both rows together match only peal 2.
                Assert.Equal(new uint[] { 2 }, Run(window));
                Find<CheckBox>(rows[1], "remove").Checked = true;
                // Ticking the second row's remove box and clicking Remove drops the "gail" row.
                // Dan White on bell 4 alone then matches peals 1 to 3.
                Find<Button>(window, "removeAdvancedRingers").PerformClick();
                Assert.Equal(new uint[] { 1, 2, 3 }, Search(window));
            }
        }

        [Fact]
        public void ResultsPrintAndSaveToANewDatabase()
        {
            string file = Path.Combine(Path.GetTempPath(), "duco-search-" + Guid.NewGuid().ToString("N") + ".duc");
            using (PealSearchUI window = Open())
            {
                Find<ComboBox>(window, "towerSelector").SelectedIndex = 1;
                Assert.Equal(new uint[] { 2, 4 }, Run(window));
                // The page printed from the results must not be blank.
                Assert.True(PrintTests.HasInk(RingerSearchTests.Print(window).Single().Image));
                // The save dialog is modal, so clicking Save As blocks. This timer, started before
                // the click, ticks inside the dialog's message loop, types the path into its
                // editable combo box and presses Save.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal);
                    if (dialog != null)
                    {
                        timer.Stop();
                        PealUITests.AllControls(dialog).OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        PealUITests.AllControls(dialog).OfType<Button>().First(button => button.Text == "Save").PerformClick();
                    }
                };
                timer.Start();
                Find<Button>(window, "saveAsBtn").PerformClick();
            }
            using (DatabaseManager saved = new DatabaseManager(null))
            {
                Assert.Equal(0, DatabaseManagerTests.Load(saved, file));
                // The new database keeps ids 2 and 4 of the peals found, rather than renumbering
                // them.
                Assert.Equal(new uint[] { 2, 4 }, saved.Database()->peals.Data.Records.Select(record => ((RingingRecord*)record)->objectId.objectId));
                Assert.Equal(7UL, saved.NumberOfObjects(TObjectType.kRinger));
            }
            File.Delete(file);
            // The path BackupFileName derives is deleted too, so no temporary files remain.
            File.Delete(RingingDatabaseData.BackupFileName(file));
        }
    }
}
