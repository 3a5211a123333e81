/*
 * Tests RingerSearchUI by setting its text boxes and check boxes and clicking its buttons. Each
 * test starts from a new database with ringers added through AddRinger. Search clicks the search
 * button, pumps messages until the button is enabled again, and returns one column of the rows
 * found. Click selects grid rows and runs a context menu item. Print takes the document from the
 * print preview window and previews it again, so its pages can be counted.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The ringer search, driven through its controls as a user drives it.</summary>
    public unsafe class RingerSearchTests : IDisposable
    {
        private readonly DatabaseManager database = new DatabaseManager(null);

        public RingerSearchTests()
        {
            database.CreateDatabase(true);
            // Installing a Windows Forms context on the test thread means work posted to the
            // current context runs when Application.DoEvents pumps messages in the wait loops.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose() => database.Dispose();

        private void AddRinger(string forename, string surname, Action<RingerData> set = null)
        {
            Ringer ringer = new Ringer();
            ringer.Data.forename = forename;
            ringer.Data.surname = surname;
            // Male is the default, so a ringer only shows up in the invalid search when the set
            // action changes something.
            ringer.Data.gender = TGender.Male;
            set?.Invoke(ringer.Data);
            database.AddRinger(&ringer);
            ringer.Destruct();
        }

        private RingerSearchUI Open()
        {
            RingerSearchUI window = new RingerSearchUI(database, false);
            window.Show();
            Application.DoEvents();
            return window;
        }

        private static DataGridView Grid(Form window, string grid = "ringersData") => PealUITests.Find<DataGridView>(window, grid);

        /// <summary>Clicks Search, waits for the search to end, and gives the column of each row found.</summary>
        internal static string[] Search(Form window, int column = 2, string grid = "ringersData")
        {
            Button search = PealUITests.Find<Button>(window, "searchBtn");
            // The button stays disabled until the search ends, so messages are pumped until it is
            // enabled again, for at most 20 seconds. The assert fails if that time runs out.
            // Column 2 holds the full name, column 1 the surname, column 6 the gender and column 7
            // the error text.
            search.PerformClick();
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!search.Enabled && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(search.Enabled);
            return Grid(window, grid).Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[column].Value)).ToArray();
        }

        /// <summary>Selects the rows, then clicks the item of the grid's context menu.</summary>
        private static void Click(Form window, string menuItem, params int[] rows)
        {
            // The selection is cleared first, so the menu item acts only on the rows given.
            Grid(window).ClearSelection();
            foreach (int row in rows)
                Grid(window).Rows[row].Selected = true;
            Grid(window).ContextMenuStrip.Items[menuItem].PerformClick();
        }

        [Fact]
        public void SurnameFindsTheMatchingRingersOnly()
        {
            AddRinger("John", "Smith");
            AddRinger("John", "Brown");
            AddRinger("Jane", "Smith");
            using (RingerSearchUI window = Open())
            {
                PealUITests.Find<TextBox>(window, "surnameEditor").Text = "smith";
                // Lower-case "smith" finds both Smiths, so the surname match ignores case. "2" in
                // the count box matches the rows.
                Assert.Equal(new[] { "John Smith", "Jane Smith" }, Search(window));
                Assert.Equal("2", PealUITests.Find<TextBox>(window, "resultCount").Text);
            }
        }

        [Fact]
        public void SimilarOnTheFirstRingerListedFindsARingerEnteredTwiceAtOnce()
        {
            // Ringer 1 is Jonathan Smith. The test expects Similar to find the spelling Jonathon
            // Smith, but not Smithson or Jones.
            AddRinger("Jonathan", "Smith");
            AddRinger("Zoe", "Jones");
            AddRinger("Jonathon", "Smith");
            AddRinger("Jonathan", "Smithson");
            ObjectId id = new ObjectId(1);
            RingerUI.ShowRinger(database, null, &id);
            RingerUI ringer = Application.OpenForms.OfType<RingerUI>().Single();
            // The second tab is selected before similarBtn is clicked.
            PealUITests.Find<TabControl>(ringer, "tabControl1").SelectedIndex = 1;
            PealUITests.Find<Button>(ringer, "similarBtn").PerformClick();
            RingerSearchUI window = Application.OpenForms.OfType<RingerSearchUI>().Single();
            // The search is started by RingerUI rather than by Search, so the test waits until
            // rows appear and the button is enabled again.
            StatisticsTests.WaitFor(() => Grid(window).Rows.Count > 0 && PealUITests.Find<Button>(window, "searchBtn").Enabled);
            Assert.Equal(new[] { "Jonathan Smith", "Jonathon Smith" }, Grid(window).Rows.Cast<DataGridViewRow>().Select(row => Convert.ToString(row.Cells[2].Value)));
            // Neither form is in a using block, so both are closed here.
            window.Close();
            ringer.Close();
        }

        [Fact]
        public void EmptySearchIsRefusedAndShowAllIsNot()
        {
            AddRinger("John", "Smith");
            using (RingerSearchUI window = Open())
            {
                // withAkas alone gives no name to search on, so no rows come back and the count
                // box stays empty. showAll then lists every ringer.
                PealUITests.Find<CheckBox>(window, "withAkas").Checked = true;
                Assert.Empty(Search(window));
                Assert.Equal("", PealUITests.Find<TextBox>(window, "resultCount").Text);
                PealUITests.Find<CheckBox>(window, "showAll").Checked = true;
                Assert.Equal(new[] { "John Smith" }, Search(window));
            }
        }

        [Fact]
        public void NamesMatchLaterNamesAndAkasOnlyWhenAsked()
        {
            // Ann Jones takes the surname Smith from 2010, and Robert Brown is also known as Bob
            // Brown.
            AddRinger("Ann", "Jones", ringer => ringer.names.Add(new RingerName { forename = "Ann", surname = "Smith", fromDate = new PerformanceDate(new DateTime(2010, 6, 1)) }));
            AddRinger("Robert", "Brown", ringer => ringer.alsoKnownAs = "Bob Brown");
            using (RingerSearchUI window = Open())
            {
                PealUITests.Find<TextBox>(window, "surnameEditor").Text = "Smith";
                // Searching for Smith finds Ann through her later name, while column 1 still shows
                // Jones.
                Assert.Equal(new[] { "Jones" }, Search(window, 1));
                PealUITests.Find<TextBox>(window, "surnameEditor").Text = "";
                PealUITests.Find<TextBox>(window, "forenameEditor").Text = "bob";
                // "bob" finds nothing until withAkas is checked, then matches Robert Brown through
                // his also known as name.
                Assert.Empty(Search(window));
                PealUITests.Find<CheckBox>(window, "withAkas").Checked = true;
                Assert.Equal(new[] { "Robert Brown" }, Search(window));
            }
        }

        [Fact]
        public void ErrorsFoundAreMendedBySettingTheGender()
        {
            // The invalid search is expected to list John and Mary for no gender and Brown for no
            // forename, but not the non-human Clock Tower.
            AddRinger("John", "Smith", ringer => ringer.gender = TGender.Unknown);
            AddRinger("Mary", "Smith", ringer => ringer.gender = TGender.Unknown);
            AddRinger("", "Brown");
            AddRinger("Clock", "Tower", ringer => { ringer.gender = TGender.Unknown; ringer.nonHuman = true; });
            using (RingerSearchUI window = Open())
            {
                PealUITests.Find<CheckBox>(window, "invalid").Checked = true;
                Assert.Equal(new[] { "No gender", "No gender", "No forename" }, Search(window, 7));
                // Setting row 1, Mary, as female mends her error. Searching again then leaves only
                // John Smith and Brown.
                Click(window, "setSelectedAsFemale", 1);
                Assert.Equal("Female", Grid(window).Rows[1].Cells[6].Value);
                Assert.Equal(new[] { "John Smith", "Brown" }, Search(window));
            }
        }

        [Fact]
        public void LinkedRingersAreFoundAsLinked()
        {
            AddRinger("Ann", "Jones");
            AddRinger("Ann", "Smith");
            AddRinger("Bob", "Smith");
            using (RingerSearchUI window = Open())
            {
                PealUITests.Find<TextBox>(window, "forenameEditor").Text = "Ann";
                Search(window);
                // Rows 0 and 1 are Ann Jones and Ann Smith. The links search then finds exactly
                // these two, and once the window has closed, ringer 1 is stored as linked to
                // ringer 2.
                Click(window, "linkRingersMenuItem", 0, 1);
                PealUITests.Find<TextBox>(window, "forenameEditor").Text = "";
                PealUITests.Find<CheckBox>(window, "links").Checked = true;
                Assert.Equal(new[] { "Ann Jones", "Ann Smith" }, Search(window));
            }
            Assert.Equal(new uint[] { 2 }, ((RingerData)database.Database()->ringers.Data.FindObject(1)).linkedRingerIds);
        }

        [Fact]
        public void PrintedResultsRunOverPagesAsTheRowsFoundNeed()
        {
            // 120 Smiths and one Jones. The single Jones row must fit on one page, while the 120
            // Smith rows must run over 2 to 19 pages.
            for (int i = 0; i < 120; ++i)
                AddRinger("Ringer" + i, "Smith");
            AddRinger("Ann", "Jones");
            using (RingerSearchUI window = Open())
            {
                PealUITests.Find<TextBox>(window, "surnameEditor").Text = "Jones";
                Search(window);
                Assert.Single(Print(window));
                PealUITests.Find<TextBox>(window, "surnameEditor").Text = "Smith";
                Search(window);
                PreviewPageInfo[] pages = Print(window);
                Assert.InRange(pages.Length, 2, 19);
                Assert.True(PrintTests.HasInk(pages[pages.Length - 1].Image));
            }
        }

        /// <summary>Clicks Print (or what is given), takes the document from the preview window and closes it, and previews the document again.</summary>
        internal static PreviewPageInfo[] Print(Form window, Action click = null)
        {
            PrintDocument document = null;
            // A Windows Forms timer ticks on this thread's message loop, so it can run while the
            // click is still being handled. It stops itself the first time it finds a preview
            // open, keeps that preview's document and closes the preview.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
                if (preview != null)
                {
                    timer.Stop();
                    document = preview.Document;
                    preview.Close();
                }
            };
            timer.Start();
            (click ?? (Action)PealUITests.Find<Button>(window, "printBtn").PerformClick)();
            // A null document means no preview window opened while the click ran. The captured
            // document is then previewed again to count its pages.
            Assert.NotNull(document);
            return PrintTests.Preview(document);
        }
    }
}
