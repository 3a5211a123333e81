using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>Importing notations and methods from a method collection file, and the stage names.</summary>
    [Collection("Forms")]
    public unsafe class MethodImportTests : IDisposable
    {
        /// <summary>
        /// A stage is set per methodSet, not per method. Kent is in the stage 6 set, so it is
        /// Minor.
        /// </summary>
        private const string Collection = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<collection xmlns=""http://www.cccbr.org.uk/methods/schemas/2007/05/methods"">
  <methodSet><properties><stage>6</stage></properties>
    <method id=""m1""><title>Plain Bob Minor</title><name>Plain</name><notation>-16-16-16,12</notation></method>
    <method id=""m2""><title>Cambridge Surprise Minor</title><name>Cambridge</name><notation>-36-14-12-36-14-56,12</notation></method>
    <method id=""m4""><title>Kent Treble Bob Minor</title><name>Kent</name><notation>34-34.16-12-16-12-16,16</notation></method>
  </methodSet>
  <methodSet><properties><stage>8</stage></properties>
    <method id=""m3""><title>Cambridge Surprise Major</title><name>Cambridge</name><notation>-38-14-1258-36-14-58-16-78,12</notation></method>
  </methodSet>
</collection>";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "duco-methods-" + Guid.NewGuid().ToString("N"));
        private readonly DatabaseManager database = new DatabaseManager(null);

        /// <summary>A database whose configuration, kept in a file of the test's own, names the collection file.</summary>
        public MethodImportTests()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "allmeths.xml"), Collection);
            // The default configuration is destructed before the test file is constructed in its
            // place. SetXmlMethodCollectionFile then writes only to the test's own configuration
            // file.
            database.CreateDatabase(true);
            database.Config()->Destruct();
            database.Config()->Construct(Path.Combine(folder, "configuration.txt"));
            database.SetXmlMethodCollectionFile(Path.Combine(folder, "allmeths.xml"));
        }

        public void Dispose()
        {
            // The database is disposed before the folder is deleted, because its configuration
            // file is inside that folder.
            database.Dispose();
            Directory.Delete(folder, true);
        }

        private static T Find<T>(Control root, string name) where T : Control => PealUITests.Find<T>(root, name);

        private static MethodData Stored(DatabaseManager database, uint id) => (MethodData)database.Database()->methods.Data.FindObject(id);

        private static void WaitFor(Form form, string worker)
        {
            // The worker field is looked up by name. A wrong name fails on IsBusy, not on the
            // cast.
            BackgroundWorker running = (BackgroundWorker)form.GetType().GetField(worker, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            for (DateTime end = DateTime.Now.AddSeconds(20); running.IsBusy && DateTime.Now < end;)
                Application.DoEvents();
            // One more pump after the worker stops lets its completion, posted to this thread,
            // update the window.
            Application.DoEvents();
        }

        /// <summary>Mono disposes a closed MDI child twice; the screens' native blocks must survive that.</summary>
        [Fact]
        public void EachMethodsMenuScreenOpensInTheMainWindowAndCloses()
        {
            using (Form1 main = new Form1(null))
            {
                // The main window gets the same configuration swap, so its method screens never
                // touch the user's file.
                main.Database.Config()->Destruct();
                main.Database.Config()->Construct(Path.Combine(folder, "configuration.txt"));
                main.Show();
                MethodTests.AddMethod(main.Database, "Plain", "Bob", 6, "x16x16x16,12");
                ToolStripMenuItem methods = main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().Single(item => item.Text == "&Methods");
                foreach (ToolStripMenuItem item in methods.DropDownItems)
                {
                    item.PerformClick();
                    Application.DoEvents();
                    // Each menu item must open exactly one MDI child.
                    Form screen = Assert.Single(main.MdiChildren);
                    screen.Close();
                    Application.DoEvents();
                    Assert.True(screen.IsDisposed, item.Text);
                }
            }
        }

        [Fact]
        public void ImportNotationsSetsTheMethodsTheCollectionHoldsShowsThemAndCountsTheRest()
        {
            uint cambridge = MethodTests.AddMethod(database, "Cambridge", "Surprise", 6);
            // The lowercase name still matches Plain Bob Minor in the collection.
            uint plain = MethodTests.AddMethod(database, "plain", "bob", 6);
            uint unknown = MethodTests.AddMethod(database, "Nowhere", "Surprise", 6);
            // This method already has notation and is left out of the list, which holds only
            // methods without notation.
            MethodTests.AddMethod(database, "Cambridge", "Surprise", 8, "x38x14x1258x36x14x58x16x78,12");
            ObjectId cambridgeId = new ObjectId(cambridge);
            MethodUI.ShowMethod(database, null, &cambridgeId);
            using (MethodUI shown = Application.OpenForms.OfType<MethodUI>().Single())
            using (ImportNotationUI window = new ImportNotationUI(database))
            {
                window.Show();
                Application.DoEvents();
                // Names are shown with the stage name for order 6, "Minor", appended.
                Assert.Equal(new object[] { "Cambridge Surprise Minor", "plain bob Minor", "Nowhere Surprise Minor" }, Find<ComboBox>(window, "methodList").Items.Cast<object>());
                Find<RadioButton>(window, "allMethods").Checked = true;
                Find<Button>(window, "importBtn").PerformClick();
                WaitFor(window, "importMethodsWorker");
                Assert.Equal("-36-14-12-36-14-56,12", Stored(database, cambridge).placeNotation);
                // The open method window shows the imported notation as well.
                Assert.Equal("-36-14-12-36-14-56,12", Find<TextBox>(shown, "placeNotationEditor").Text);
                Assert.Equal("-16-16-16,12", Stored(database, plain).placeNotation);
                Assert.Equal("", Stored(database, unknown).placeNotation);
                // Two methods were found in the collection. Nowhere Surprise is not in it, so it
                // counts as without notation.
                Assert.Equal("2 methods updated, 1 without notation", Find<StatusStrip>(window, "statusStrip1").Items["noOfMethodsUpdated"].Text);
                Assert.Equal(new object[] { "Nowhere Surprise Minor" }, Find<ComboBox>(window, "methodList").Items.Cast<object>());
            }
        }

        [Fact]
        public void TrebleBobTypedInThePealEditorIsOfItsTypeAndTakesItsNotation()
        {
            using (PealUI window = PealUITests.Open(database, DucoWindowState.NEW))
            {
                // The last three words name the stage and the type, so "Kent Treble Bob Minor" is
                // stored as name "Kent" with type "Treble Bob".
                Find<ComboBox>(window, "methodEditor").Text = "Kent Treble Bob Minor";
                Find<Button>(window, "findMethodBtn").PerformClick();
            }
            MethodData kent = Stored(database, 1);
            Assert.Equal(new[] { "Kent", "Treble Bob" }, new[] { kent.name, kent.type });
            using (ImportNotationUI window = new ImportNotationUI(database))
            {
                window.Show();
                Find<RadioButton>(window, "allMethods").Checked = true;
                Find<Button>(window, "importBtn").PerformClick();
                WaitFor(window, "importMethodsWorker");
            }
            Assert.Equal("34-34.16-12-16-12-16,16", kent.placeNotation);
        }

        [Fact]
        public void ImportingOneMethodAddsItFromTheListOfItsStage()
        {
            using (ImportSingleMethod window = new ImportSingleMethod(database))
            {
                window.Show();
                ComboBox stages = Find<ComboBox>(window, "stageSelector");
                stages.SelectedIndex = stages.Items.IndexOf("Minor");
                // Choosing a stage starts the worker loading that stage's methods; the collection
                // has three Minor methods.
                WaitFor(window, "backgroundWorker");
                DataGridView methods = Find<DataGridView>(window, "methodDisplay");
                Assert.Equal(3, methods.Rows.Count);
                // The filter matches part of the title in any letter case.
                Find<TextBox>(window, "filter").Text = "camb";
                WaitFor(window, "backgroundWorker");
                Assert.Equal("Cambridge Surprise Minor", methods.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
                methods.Rows[0].Cells[1].Selected = true;
                Find<Button>(window, "importBtn").PerformClick();
            }
            MethodData added = Stored(database, 1);
            Assert.Equal(new[] { "Cambridge", "Surprise", "-36-14-12-36-14-56,12" }, new[] { added.name, added.type, added.placeNotation });
            // The order comes from the stage of the methodSet holding the method.
            Assert.Equal(6u, added.order);
        }

        [Fact]
        public void StageNamesAreAddedRenamedAndDeletedWhenUnused()
        {
            MethodTests.AddMethod(database, "Plain", "Bob", 6);
            using (StagesUI window = new StagesUI(database))
            {
                window.Show();
                Application.DoEvents();
                DataGridView stages = Find<DataGridView>(window, "ordersDisplay");
                Assert.Equal(14, stages.Rows.Count);
                // The add button shows the new-stage dialog and returns only once it closes, so
                // the answer must be armed before the click.
                Timer answer = new Timer { Interval = 200 };
                answer.Tick += (sender, e) =>
                {
                    NewStageUI dialog = Application.OpenForms.OfType<NewStageUI>().FirstOrDefault();
                    if (dialog == null)
                        return;
                    answer.Stop();
                    Find<NumericUpDown>(dialog, "noOfBellsEditor").Value = 17;
                    Find<TextBox>(dialog, "stageNameEditor").Text = "Seventeen";
                    Find<Button>(dialog, "addBtn").PerformClick();
                };
                answer.Start();
                Find<Button>(window, "addBtn").PerformClick();
                Assert.Equal(15, stages.Rows.Count);
                Assert.Equal(15ul, database.NumberOfObjects(TObjectType.EOrderName));

                DataGridViewRow seventeen = stages.Rows.Cast<DataGridViewRow>().Single(row => (string)row.HeaderCell.Value == "17");
                // Editing the cell renames the stage in the database straight away.
                seventeen.Cells[0].Value = "Seventeen bells";
                string name = "";
                Assert.True(database.FindOrderName(17, ref name));
                Assert.Equal("Seventeen bells", name);

                stages.CurrentCell = stages.Rows.Cast<DataGridViewRow>().Single(row => (string)row.HeaderCell.Value == "17").Cells[0];
                Find<Button>(window, "deleteBtn").PerformClick();
                Assert.Equal(14, stages.Rows.Count);
                Assert.False(database.FindOrderName(17, ref name));

                // Stage 6 is in use by Plain Bob, so the delete is refused and the count stays 14.
                stages.CurrentCell = stages.Rows.Cast<DataGridViewRow>().Single(row => (string)row.HeaderCell.Value == "6").Cells[0];
                Find<Button>(window, "deleteBtn").PerformClick();
                Assert.Equal(14ul, database.NumberOfObjects(TObjectType.EOrderName));
            }
        }
    }
}
