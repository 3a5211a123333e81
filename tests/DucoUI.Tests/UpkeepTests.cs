/*
 * Drives the upkeep screens of a shown main window. A test seeds records, either through the
 * database manager or straight into a store with Add. It then opens a screen through Menu or by
 * constructing it, works its controls, and checks the records through Data, which reads the live
 * data behind the window. Replies to confirmation questions are set beforehand through
 * PealUITests.Answer. A dialog opened by a menu click is worked by a forms timer that ticks while
 * the click is still running.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The upkeep screens, opened as the main window opens them and driven through their controls.</summary>
    [Collection("Forms")]
    public unsafe class UpkeepTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "duco-upkeep-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Created with each test instance and shown in the constructor, so menus and MDI children
        /// behave as in use. Dispose closes it before the folder is removed.
        /// </summary>
        private readonly Form1 main = new Form1(null);

        public UpkeepTests()
        {
            Directory.CreateDirectory(folder);
            main.Show();
        }

        public void Dispose()
        {
            main.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Reads through to the data the window's database manager holds, so edits made here are
        /// what the screens see.
        /// </summary>
        private RingingDatabaseData Data => main.Database.Database()->Data;

        private static T Find<T>(Control root, string name) where T : Control => PealUITests.Find<T>(root, name);

        /// <summary>Clicks an item of one of the main window's menus.</summary>
        private void Menu(string menu, string item)
        {
            // Menu text is matched with the & mnemonic markers removed. Single fails the test if
            // no item, or more than one, has that text.
            ToolStripMenuItem top = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text.Replace("&", "") == menu);
            top.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text.Replace("&", "") == item).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// An 8 by 8 PNG whose top-left pixel has the given colour, so pictures made with different
        /// colours have different bytes.
        /// </summary>
        internal static byte[] Png(Color colour)
        {
            using (Bitmap bitmap = new Bitmap(8, 8))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.SetPixel(0, 0, colour);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Adds straight into the given store and takes the store's last id as the new record's id,
        /// which holds while ids are appended in order.
        /// </summary>
        private static uint Add(ObjectDatabase* store, RingingObject body)
        {
            DatabaseManagerTests.Add(store, body);
            return store->Data.Ids.Last();
        }

        [Fact]
        public void PictureManagerShowsThePictureAPealUsesAndDeletesOnlyUnusedOnes()
        {
            PealUITests.AddPeals(main.Database, new DateTime(2020, 1, 4));
            uint used = PealFeesTests.Add(r => main.Database.AddPicture((Picture*)r), new PictureData { imageData = Png(Color.Red) });
            PealFeesTests.Add(r => main.Database.AddPicture((Picture*)r), new PictureData { imageData = Png(Color.Blue) });
            Peal peal = new Peal();
            // Peal 1 is loaded, pointed at the first picture and saved, so only the second picture
            // is unused. The local copy is destructed afterwards.
            ObjectId pealId = new ObjectId(1);
            main.Database.FindPeal(&pealId, &peal, false);
            peal.Data.pictureId = used;
            main.Database.UpdatePeal(&peal, true);
            peal.Destruct();

            Menu("Tools", "Picture manager");
            PictureManagerUI manager = main.MdiChildren.OfType<PictureManagerUI>().Single();
            FlowLayoutPanel pictures = Find<FlowLayoutPanel>(manager, "flowLayoutPanel1");
            Assert.Equal(2, pictures.Controls.Count);
            Assert.Equal("1 - 2 of 2", Find<Label>(manager, "locationLbl").Text);

            PealUITests.Answer("Yes");
            Find<Button>(manager, "deleteUnusedBtn").PerformClick();
            // After the delete, only the used picture remains, both in the store and on the panel,
            // and the peal still points at it.
            Assert.Equal(new[] { used }, Data.Pictures.Ids);
            Assert.Equal(used, pictures.Controls.OfType<PictureControl>().Single().PictureId());
            Assert.Equal(used, ((PealData)Data.Peals.FindObject(1)).pictureId);
            manager.Close();
            Application.DoEvents();
            Assert.Empty(main.MdiChildren);
        }

        [Fact]
        public void SettingsSavedStayAfterTheProgramIsOpenedAgain()
        {
            // Settings go to the default configuration file. Its text is therefore kept and
            // restored in finally, or the file is deleted if there was none.
            string configuration = DucoConfigurationData.DefaultFileName();
            string kept = File.Exists(configuration) ? File.ReadAllText(configuration) : null;
            string file = Path.Combine(folder, "settings.duc");
            try
            {
                foreach (string name in new[] { "Ann", "Bob" })
                    PealFeesTests.Add(r => main.Database.AddRinger((Ringer*)r), new RingerData { forename = name, surname = "Smith" });
                Menu("Tools", "Settings...");
                SettingsUI settings = main.MdiChildren.OfType<SettingsUI>().Single();
                ComboBox ringer = Find<ComboBox>(settings, "defaultRingerSelector");
                ringer.SelectedIndex = ringer.FindStringExact("Bob Smith");
                Find<CheckBox>(settings, "surnamesFirst").Checked = true;
                Find<CheckBox>(settings, "disablePerformance").Checked = true;
                Find<Button>(settings, "saveBtn").PerformClick();
                Application.DoEvents();
                Assert.True(settings.IsDisposed);
                // Saving to a file lets a second window load the database fresh. 0 is the result
                // the save must give.
                Assert.Equal(0, DatabaseManagerTests.Save(main.Database, file));

                using (Form1 reopened = new Form1(file))
                {
                    reopened.Show();
                    // The reopened window loads its file in the background. Messages are pumped
                    // for up to 20 seconds until that work ends, then once more for anything it
                    // posted on finishing.
                    for (DateTime end = DateTime.Now.AddSeconds(20); reopened.Database.InternaliseExternaliseInProgress() && DateTime.Now < end;)
                        Application.DoEvents();
                    Application.DoEvents();
                    using (SettingsUI again = new SettingsUI(reopened.Database))
                    {
                        reopened.ShowChild(again);
                        // With surnames first now on, the chosen ringer reads surname first.
                        Assert.Equal("Smith, Bob", Find<ComboBox>(again, "defaultRingerSelector").Text);
                        Assert.True(Find<CheckBox>(again, "surnamesFirst").Checked);
                        Assert.True(Find<CheckBox>(again, "disablePerformance").Checked);
                        // Save stays off because nothing has changed since the window opened.
                        Assert.False(Find<Button>(again, "saveBtn").Enabled);
                    }
                }
            }
            finally
            {
                if (kept == null)
                    File.Delete(configuration);
                else
                    File.WriteAllText(configuration, kept);
            }
        }

        [Fact]
        public void WebsiteLinksOpenFromSettingsAndSaveTheAddressesThePealEditorAndMethodWindowOpen()
        {
            Menu("Tools", "Settings...");
            SettingsUI settings = main.MdiChildren.OfType<SettingsUI>().Single();
            Find<Button>(settings, "websitesBtn").PerformClick();
            WebsiteLinksUI links = main.MdiChildren.OfType<WebsiteLinksUI>().Single();
            // The saved address is the editor's text with this suffix appended, as the
            // BellBoardURL check below shows.
            Assert.Equal("view.php?id=", Find<TextBox>(links, "bellBoardSuffixEditor").Text);
            Find<TextBox>(links, "bellBoardEditor").Text = "http://127.0.0.1:8080/";
            Find<Button>(links, "saveBtn").PerformClick();
            Application.DoEvents();
            Assert.True(links.IsDisposed);
            Assert.Equal("http://127.0.0.1:8080/view.php?id=", Data.Settings.Get("BellBoardURL", ""));
            // Saving also writes the CompLibURL setting, which the test never edited.
            Assert.Equal("https://complib.org/search?q=", Data.Settings.Get("CompLibURL", ""));
            settings.Close();
        }

        [Fact]
        public void RenumberPutsThePealsInDateOrderAndShowsThemAll()
        {
            // Added latest, earliest, then middle. The asserts show they were given 5040, 5041 and
            // 5042 changes in that order.
            PealUITests.AddPeals(main.Database, new DateTime(2021, 6, 1), new DateTime(2019, 2, 3), new DateTime(2020, 4, 5));
            // Peal 2, the earliest, gets another first ringer, to show that renumbering moves a
            // peal's ringers with it.
            uint other = PealFeesTests.Add(r => main.Database.AddRinger((Ringer*)r), new RingerData { forename = "Cat", surname = "Jones" });
            ((PealData)Data.Peals.FindObject(2)).ringers[0].ringerId = other;

            Menu("Tools", "Renumber...");
            // Renumbering goes by date. The earliest (5041) becomes peal 1, the middle (5042)
            // becomes peal 2 and the latest (5040) becomes peal 3.
            Assert.Equal(new[] { 5041u, 5042u, 5040u }, Data.Peals.Bodies<PealData>().Select(peal => peal.changes));
            PealData first = (PealData)Data.Peals.FindObject(1);
            Assert.Equal("Cat Jones", ((RingerData)Data.Ringers.FindObject(first.ringers[0].ringerId)).Name(null));
            Assert.Equal("St Mary, Town", ((TowerData)Data.Towers.FindObject(first.towerId)).FullName());
            // Renumbering also opens the peal table, whose fourth column lists the changes in the
            // new order.
            DataGridView table = Find<DataGridView>(main.MdiChildren.OfType<PealTableUI>().Single(), "pealsGrid");
            Assert.Equal(new[] { "5041", "5042", "5040" }, table.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[3].Value.ToString()));
        }

        [Fact]
        public void DeleteUnusedRemovesExactlyTheRecordsNoPealUses()
        {
            PealUITests.AddPeals(main.Database, new DateTime(2020, 1, 4));
            RingingDatabase* db = main.Database.Database();
            // Seeds one record of each kind that no peal uses. The composition's composer is the
            // spare ringer, and the spare series holds the new method.
            uint spare = Add(&db->ringers, new RingerData { forename = "Spare", surname = "Ringer" });
            Add(&db->towers, new TowerData { name = "Empty", city = "Nowhere" });
            uint plain = Add(&db->methods, new MethodData { name = "Plain Bob", order = 6 });
            uint series = Add(&db->methodSeries, new MethodSeriesData { name = "Spare series", methodIds = { plain } });
            Add(&db->compositions, new CompositionData { name = "Spare comp", composerId = spare });
            Add(&db->associations, new AssociationData { name = "Spare society" });
            ((TowerData)Data.Towers.FindObject(1)).rings.Add(new Ring { id = 1, name = "Front 6", noOfBells = 6 });
            ((PealData)Data.Peals.FindObject(1)).methodSeriesId = Add(&db->methodSeries, new MethodSeriesData { name = "Rung series", methodIds = { plain } });

            // Tower 1 has also gained a ring no peal uses. Peal 1 was given a series holding the
            // new method, so that series and the method count as used. The dialog reports a
            // deletion through the changesMade pointer.
            bool changesMade = false;
            using (DeleteUnusedUI dialog = new DeleteUnusedUI(main.Database, &changesMade))
            {
                dialog.Show();
                // The spare ringer is listed even though the spare composition names it as
                // composer.
                Assert.Equal("Spare Ringer", Find<CheckedListBox>(dialog, "ringerList").Items.Cast<string>().Single());
                Assert.Equal("St Mary, Town: Front 6", Find<CheckedListBox>(dialog, "ringsList").Items.Cast<string>().Single());
                Assert.Equal("Spare series", Find<CheckedListBox>(dialog, "seriesList").Items.Cast<string>().Single());
                // No method is listed, because the series peal 1 uses holds the new method.
                Assert.Empty(Find<CheckedListBox>(dialog, "methodList").Items);
                Find<Button>(dialog, "selectAllBtn").PerformClick();
                PealUITests.Answer("Yes");
                Find<Button>(dialog, "deleteBtn").PerformClick();
                Assert.True(changesMade);
                // After the delete, the shown count of unused towers reads 0.
                Assert.Equal("0", Find<TextBox>(dialog, "towersEditor").Text);
            }
            // What is left: 8 ringers, one tower, the peal's method plus the new one, the series
            // peal 1 uses, and no composition or association.
            Assert.Equal(new[] { 8UL, 1UL, 2UL, 1UL, 0UL, 0UL }, new[] { TObjectType.kRinger, TObjectType.kTower, TObjectType.kMethod, TObjectType.kMethodSeries, TObjectType.kComposition, TObjectType.kAssociation }.Select(main.Database.NumberOfObjects));
            Assert.Single(((TowerData)Data.Towers.FindObject(1)).rings);
            Assert.Equal(plain, ((MethodSeriesData)Data.MethodSeries.Bodies<MethodSeriesData>().Single()).methodIds.Single());
        }

        [Fact]
        public void MergeAddsTheChosenPealsReusingTheRingersAndTowersThatExist()
        {
            string file = Path.Combine(folder, "other.duc");
            // The file gets two peals. The second is given a first ringer and a tower that the
            // main database lacks.
            using (DatabaseManager other = new DatabaseManager(null))
            {
                PealUITests.AddPeals(other, new DateTime(2020, 1, 4), new DateTime(2022, 3, 5));
                RingingDatabase* db = other.Database();
                uint newcomer = Add(&db->ringers, new RingerData { forename = "New", surname = "Person" });
                ((PealData)other.Database()->peals.Data.FindObject(2)).ringers[0].ringerId = newcomer;
                ((PealData)other.Database()->peals.Data.FindObject(2)).towerId = Add(&db->towers, new TowerData { name = "New Tower", city = "Leeds" });
                Assert.Equal(0, DatabaseManagerTests.Save(other, file));
            }
            // The main database gets a peal matching the file's first, so only the file's second
            // peal is offered.
            PealUITests.AddPeals(main.Database, new DateTime(2020, 1, 4));

            using (MergeUI merge = new MergeUI(main.Database))
            {
                Find<TextBox>(merge, "fileNameEditor").Text = file;
                // The button handlers are private, so they are invoked by reflection with no
                // sender.
                typeof(MergeUI).GetMethod("readBtn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(merge, new object[] { null, EventArgs.Empty });
                DataGridView grid = Find<DataGridView>(merge, "dataGridView1");
                // Only the file's second peal is listed, with its new tower in the sixth column.
                Assert.Equal("New Tower, Leeds", grid.Rows.Cast<DataGridViewRow>().Single().Cells[5].Value);
                Assert.StartsWith("1 performances", Find<Label>(merge, "warningLbl").Text);
                typeof(MergeUI).GetMethod("mergeBtn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(merge, new object[] { null, EventArgs.Empty });
            }
            // After merging there are 2 peals, one ringer added to the 8, the new tower added, and
            // no method added.
            Assert.Equal(new[] { 2UL, 9UL, 2UL, 1UL }, new[] { TObjectType.kPeal, TObjectType.kRinger, TObjectType.kTower, TObjectType.kMethod }.Select(main.Database.NumberOfObjects));
            PealData merged = (PealData)Data.Peals.FindObject(2);
            // The new ringer is first, and the existing second ringer was reused by name.
            Assert.Equal(new[] { "New Person", "Ringer Number2" }, merged.ringers.Take(2).Select(r => ((RingerData)Data.Ringers.FindObject(r.ringerId)).Name(null)));
            Assert.Equal(1u, merged.methodId);
        }

        [Fact]
        public void FindPealByDateOpensThePealRungThatDayAndRefusesADayWithNone()
        {
            PealUITests.AddPeals(main.Database, new DateTime(2020, 1, 4), new DateTime(2021, 7, 9));
            bool refused = false;
            // The date dialog runs while the menu click below is still executing, so this timer
            // works it. A day with no peal is entered first and refused, which leaves the dialog
            // up. Then the day of the second peal is entered. The timer is stopped before the
            // second OK so it cannot tick again.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                InputDateQueryUI dialog = Application.OpenForms.OfType<InputDateQueryUI>().FirstOrDefault();
                if (dialog == null)
                    return;
                DateTimePicker date = Find<DateTimePicker>(dialog, "dateTimePicker1");
                Button ok = Find<Button>(dialog, "okBtn");
                date.Value = new DateTime(2021, 7, 10);
                ok.PerformClick();
                refused = dialog.Visible;
                date.Value = new DateTime(2021, 7, 9);
                timer.Stop();
                ok.PerformClick();
            };
            timer.Start();
            Menu("Peals", "Find by date...");
            Assert.True(refused);
            PealUI opened = main.MdiChildren.OfType<PealUI>().Single();
            // The second peal added is the one opened, shown with 5041 changes.
            Assert.Equal("5041", Find<TextBox>(opened, "changesEditor").Text);
            opened.Close();
        }
    }
}
