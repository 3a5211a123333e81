/*
 * Tests that drive the association screens through their named controls, after the main window's
 * Associations menu has opened them, and then check the database and the windows' labels. Each
 * test gets a new main window with no database file, because xUnit builds the class once per test,
 * and Dispose releases it. The helpers add associations and peals straight through
 * DatabaseManager, so the ids follow the order of adding: the first association added in a test is
 * 1. The Forms collection keeps these tests from running in parallel with the other window tests.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The association screens, opened from the main window's Associations menu and driven through their controls.</summary>
    [Collection("Forms")]
    public unsafe class AssociationTests : IDisposable
    {
        private readonly Form1 main = new Form1(null);

        public AssociationTests() => main.Show();

        public void Dispose() => main.Dispose();

        /// <summary>
        /// This is read again at each use, so it always shows the database as it is now.
        /// </summary>
        private RingingDatabaseData Data => main.Database.Database()->Data;

        private static T Find<T>(Control root, string name) where T : Control => PealUITests.Find<T>(root, name);

        /// <summary>
        /// Ampersands are stripped from the item text before it is matched, so "Replace..." finds
        /// "&amp;Replace...". DoEvents lets the window open before the most recent MDI child of
        /// type T is returned.
        /// </summary>
        private T Open<T>(string item) where T : Form
        {
            ToolStripMenuItem menu = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "&Associations");
            menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text.Replace("&", "") == item).PerformClick();
            Application.DoEvents();
            return main.MdiChildren.OfType<T>().Last();
        }

        private uint AddAssociation(string name, params uint[] links) => PealFeesTests.Add(r => main.Database.AddAssociation((Association*)r), new AssociationData { name = name, linkedAssociationIds = links.ToList() });

        /// <summary>A peal in each given year (Jan 1st on), of the association given for it.</summary>
        private void AddPeals(int year, params uint[] associations)
        {
            // The i-th peal falls on 1 January plus i days, so peals added in one call are a day
            // apart and keep the order given. For example, AddPeals(2020, 1, 2, 2, 3) gives four
            // peals, on 1 to 4 January.
            for (int i = 0; i < associations.Length; ++i)
                PealFeesTests.Add(r => main.Database.AddPeal((Peal*)r), new PealData { date = new PerformanceDate(new DateTime(year, 1, 1).AddDays(i)), associationId = associations[i], changes = 5040, ringers = { new PealRinger { bell = 1, ringerId = 1, conductor = true } } });
        }

        /// <summary>
        /// This is the first label of the window's status strip.
        /// </summary>
        private static string Status(Form window) => Find<StatusStrip>(window, "statusStrip1").Items.OfType<ToolStripStatusLabel>().First().Text;

        [Fact]
        public void AssociationsAreCreatedBrowsedLinkedAndEdited()
        {
            foreach (string name in new[] { "Guild", "Society" })
            {
                AssociationsUI created = Open<AssociationsUI>("New");
                Assert.Equal("New Association", Status(created));
                Find<TextBox>(created, "nameEditor").Text = name;
                Find<TextBox>(created, "pealbaseEditor").Text = "7";
                Find<Button>(created, "saveBtn").PerformClick();
                created.Close();
            }
            Assert.Equal(new[] { "Guild", "Society" }, Data.Associations.Bodies<AssociationData>().Select(a => a.name));
            ObjectId society = new ObjectId(2), none = new ObjectId(3);
            // The two saved windows made ids 1 and 2, so id 3 does not exist.
            Assert.True(main.Database.ObjectExists(TObjectType.kAssociation, &society) && !main.Database.ObjectExists(TObjectType.kAssociation, &none));

            AssociationsUI window = Open<AssociationsUI>("Browse");
            Assert.Equal("Guild", Find<TextBox>(window, "nameEditor").Text);
            Assert.Equal("1/2", Status(window));
            Find<Button>(window, "forwardBtn").PerformClick();
            Assert.Equal("Society", Find<TextBox>(window, "nameEditor").Text);
            Find<Button>(window, "backBtn").PerformClick();
            CheckedListBox links = Find<CheckedListBox>(window, "linkedAssociations");
            // Guild has no links yet, so the list is empty when it is only viewed.
            Assert.Empty(links.Items);

            // Editing lists every other association to link to, never the one edited.
            Find<Button>(window, "editBtn").PerformClick();
            Assert.Equal(new object[] { "Society" }, links.Items.Cast<object>());
            links.SetItemChecked(0, true);
            Find<RichTextBox>(window, "notesEditor").Text = "Founded long ago";
            Find<Button>(window, "saveBtn").PerformClick();
            AssociationData guild = (AssociationData)Data.Associations.FindObject(1);
            // Checking Society links Guild to id 2, and saving keeps Society listed and checked.
            Assert.Equal(new[] { 2u }, guild.linkedAssociationIds);
            Assert.Equal("Founded long ago", guild.notes);
            Assert.Equal(new object[] { "Society" }, links.Items.Cast<object>());
            Assert.True(links.GetItemChecked(0));

            Find<Button>(window, "editBtn").PerformClick();
            links.SetItemChecked(0, false);
            // Cancel throws away the unchecking, so the saved link stays.
            Find<Button>(window, "cancelBtn").PerformClick();
            Assert.Equal(new[] { 2u }, guild.linkedAssociationIds);
            Find<Button>(window, "closeBtn").PerformClick();
            // DoEvents lets the closed window leave MdiChildren.
            Application.DoEvents();
            Assert.Empty(main.MdiChildren);
        }

        [Fact]
        public void ReplaceMovesEveryPerformanceAndEveryLinkToTheNewAssociation()
        {
            AddAssociation("Guild", 2);
            AddAssociation("Society");
            AddAssociation("Youths", 2);
            // Guild and Youths both link to Society (id 2). The peals belong to Guild, Society,
            // Society and Youths.
            AddPeals(2020, 1, 2, 2, 3);
            ReplaceAssociationUI window = Open<ReplaceAssociationUI>("Replace...");
            ComboBox oldAssociation = Find<ComboBox>(window, "oldAssociation"), newAssociation = Find<ComboBox>(window, "newAssociation");
            Button replace = Find<Button>(window, "replaceBtn");
            Assert.False(replace.Enabled);
            // Index 1 is Society and index 2 is Youths, as the peal counts in the labels show:
            // Society has two peals and Youths has one.
            oldAssociation.SelectedIndex = 1;
            newAssociation.SelectedIndex = 1;
            Assert.Equal("Same association", Status(window));
            Assert.False(replace.Enabled);
            newAssociation.SelectedIndex = 2;
            Assert.Equal("2", Find<Label>(window, "oldAssociationLbl").Text);
            Assert.Equal("1", Find<Label>(window, "newAssociationLbl").Text);

            PealUITests.Answer("Yes");
            replace.PerformClick();
            // Messages are pumped until closeBtn is enabled again, which is taken as the end of
            // the replace. The loop gives up after 20 seconds, so a hang fails the asserts below
            // instead of blocking the run.
            for (DateTime end = DateTime.Now.AddSeconds(20); !Find<Button>(window, "closeBtn").Enabled && DateTime.Now < end;)
                Application.DoEvents();
            // Society's two peals now belong to Youths (3), and Guild's peal is left alone.
            Assert.Equal(new uint[] { 1, 3, 3, 3 }, Data.Peals.Bodies<PealData>().Select(peal => peal.associationId));
            Assert.Equal("0", Find<Label>(window, "oldAssociationLbl").Text);
            Assert.Equal("3", Find<Label>(window, "newAssociationLbl").Text);
            // Links to the old association now go to the new one; one that would link to itself goes.
            Assert.Equal(new[] { 3u }, ((AssociationData)Data.Associations.FindObject(1)).linkedAssociationIds);
            Assert.Empty(((AssociationData)Data.Associations.FindObject(3)).linkedAssociationIds);
            // The old association is not deleted, so three associations remain.
            Assert.Equal(3ul, main.Database.NumberOfObjects(TObjectType.kAssociation));
            window.Close();
        }

        [Fact]
        public void ReportPrintsTheChosenYearAndTheExtraPealsInDateOrderOverAsManyPagesAsItTakes()
        {
            AddAssociation("Guild");
            AddPeals(2024, 1);
            AddPeals(2023, 1, 1);
            // This makes peal 1 in 2024, peals 2 and 3 in 2023, and peals 4 to 63 in 2025.
            AddPeals(2025, Enumerable.Repeat(1u, 60).ToArray());
            AssociationReportOptions window = Open<AssociationReportOptions>("Report...");
            ListBox years = Find<ListBox>(window, "reportYear");
            Assert.Equal(new object[] { "2023", "2024", "2025" }, years.Items.Cast<object>());
            // The years are listed in ascending order, the latest year is chosen at the start, and
            // the status counts its peals.
            Assert.Equal("2025", years.Text);
            Assert.Equal("60 peals", Status(window));
            years.SelectedIndex = 0;
            // The "x" is skipped, so ids 9 and 1 join the two peals of 2023: four in all.
            Find<TextBox>(window, "extraPealIds").Text = "9, 1, x";
            Assert.Equal("4 peals", Status(window));
            // The ids come in date order: 2 and 3 (1 and 2 January 2023), then 1 (2024), then 9 (6
            // January 2025, the sixth peal of that year).
            Assert.Equal(new uint[] { 2, 3, 1, 9 }, PrintAssociationReportUtil.PealIds(Data, 2023, new System.Collections.Generic.List<uint> { 9, 1 }));

            years.SelectedIndex = 2;
            // The window's private document and its private page handler are joined by reflection,
            // so that PrintTests.Preview can render the report.
            PrintDocument document = (PrintDocument)typeof(AssociationReportOptions).GetField("document", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            MethodInfo print = typeof(AssociationReportOptions).GetMethod("printAssociationReport", BindingFlags.NonPublic | BindingFlags.Instance);
            document.PrintPage += (PrintPageEventHandler)Delegate.CreateDelegate(typeof(PrintPageEventHandler), window, print);
            PreviewPageInfo[] pages = PrintTests.Preview(document);
            // The sixty peals of 2025 need more than one page.
            Assert.InRange(pages.Length, 2, 19);
            // Ink on the last page shows that the final page is not blank.
            Assert.True(PrintTests.HasInk(pages[pages.Length - 1].Image));
            window.Close();
        }
    }
}
