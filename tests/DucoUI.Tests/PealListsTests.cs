using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>On this day, print peals, search and replace, and the rules the performance search's arguments follow.</summary>
    [Collection("Forms")]
    public unsafe class PealListsTests
    {
        /// <summary>
        /// St Mary (a six) and All Saints, linked to it; seven ringers; four performances:
        /// 1 (2010) and 3 (2020, withdrawn) at St Mary, 2 (2015) and 4 (2021) at All Saints.
        /// </summary>
        internal static DatabaseManager Database(DatabaseManager database = null)
        {
            // Passing an existing manager fills the database a window already uses.
            database = database ?? new DatabaseManager(null);
            RingingDatabase* db = database.Database();
            // The ids follow insertion order: association 1, towers 1 and 2, methods 1 and 2,
            // ringers 1 to 7, peals 1 to 4.
            DatabaseManagerTests.Add(&db->associations, new AssociationData { name = "Guild" });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "St Mary", city = "Town", rings = { new Ring { id = 0, name = "Back 6", noOfBells = 6, bells = { 3, 4, 5, 6, 7, 8 } } } });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "All Saints", city = "Village", linkedTowerId = 1 });
            DatabaseManagerTests.Add(&db->methods, new MethodData { name = "Cambridge", type = "Surprise", order = 6 });
            DatabaseManagerTests.Add(&db->methods, new MethodData { name = "Plain Bob", order = 6 });
            foreach (string name in new[] { "Ann Smith", "Bob Jones", "Cat Brown", "Dan White", "Eve Green", "Fred Black", "Gail Gray" })
                DatabaseManagerTests.Add(&db->ringers, new RingerData { forename = name.Split(' ')[0], surname = name.Split(' ')[1] });
            // Bell numbers follow list order from 1, and the ringer on bell 1 conducts. For
            // example, { 2, 1, ... } puts ringer 2 on the treble.
            Func<uint[], List<PealRinger>> band = ids => ids.Select((id, i) => new PealRinger { bell = (uint)i + 1, ringerId = id, conductor = i == 0 }).ToList();
            DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(new DateTime(2010, 6, 1)), associationId = 1, towerId = 1, ringId = 0, methodId = 1, changes = 5040, time = 180, footnotes = "Rung for a birthday",
                ringers = band(new uint[] { 1, 2, 3, 4, 5, 6 }), fees = { new PealFee { bell = 1, feePayerId = 1, amountPaid = 300 }, new PealFee { bell = 2, feePayerId = 2 } } });
            DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(new DateTime(2015, 3, 10)), associationId = 1, towerId = 2, methodId = 2, changes = 5088, time = 170, ringers = band(new uint[] { 2, 1, 3, 4, 5, 7 }) });
            DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(new DateTime(2020, 9, 20)), towerId = 1, ringId = 0, methodId = 2, changes = 5000, time = 160, withdrawn = true, ringers = band(new uint[] { 7, 6, 5, 4, 3, 2 }) });
            DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(new DateTime(2021, 1, 5)), towerId = 2, methodId = 1, changes = 5056, time = 175, footnotes = "Birthday of Bob", ringers = band(new uint[] { 1, 3, 5, 2, 4, 7 }) });
            return database;
        }

        private static PealData Peal(DatabaseManager database, uint id) => (PealData)database.Database()->peals.Data.FindObject(id);

        /// <summary>The ids of the performances that every argument added matches.</summary>
        private static List<uint> Search(DatabaseManager database, Action<DatabaseSearchData> addArguments)
        {
            DatabaseSearch search = new DatabaseSearch(database.Database());
            addArguments(search.Data);
            ProgressCallbackWrapper progress = new ProgressCallbackWrapper(new NoProgress());
            AssociationIdList* found = AssociationIdList.Create();
            search.Data.Search((ProgressCallback*)&progress, found, TObjectType.kPeal);
            List<uint> ids = new List<uint>(found->Data);
            // The ids are copied out before the list is freed.
            AssociationIdList.Delete(found);
            progress.Dispose();
            search.Dispose();
            return ids;
        }

        private class NoProgress : ProgressCallbackUI
        {
            public void Initialised() { }
            public void Step(int progressPercent) { }
            public void Complete() { }
        }

        [Fact]
        public void OnThisDayListsEarlierYearsOfTodayAndOpensAPeal()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                RingingDatabase* db = main.Database.Database();
                // These become peals 1 to 4: one year ago, today, three years ago, and two years
                // ago plus a day.
                foreach (DateTime date in new[] { DateTime.Today.AddYears(-1), DateTime.Today, DateTime.Today.AddYears(-3), DateTime.Today.AddYears(-2).AddDays(1) })
                    DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(date), changes = 5040 });
                List<uint> ids = new List<uint>();
                main.Database.OnThisDay(ids);
                // Only earlier years on today's day and month count, oldest first: peal 3, then
                // peal 1. Today's peal and the one a day off are left out.
                Assert.Equal(new uint[] { 3, 1 }, ids);

                main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == "&Peals").DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "On this &day").PerformClick();
                Form window = main.MdiChildren.Single();
                // Activation is raised by hand because the test never focuses the window; the rows
                // below depend on it.
                typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(window, new object[] { EventArgs.Empty });
                PealSummaryControl[] rows = window.Controls.Find("pealsPanel", true).Single().Controls.OfType<PealSummaryControl>().ToArray();
                // Ten characters is a four-digit year, ": " and four-digit changes, such as "2021:
                // 5040".
                Assert.Equal(new[] { DateTime.Today.Year - 3 + ": 5040", DateTime.Today.Year - 1 + ": 5040" }, rows.Select(row => PealUITests.Find<Label>(row, "pealSummary").Text.Substring(0, 10)));
                // rows[1] is the peal from one year ago, which is peal 1.
                PealUITests.Find<Button>(rows[1], "openBtn").PerformClick();
                Assert.Equal("Id: 1", PealUITests.Find<StatusStrip>(main.MdiChildren.OfType<PealUI>().Single(), "statusStrip1").Items["pealIdLbl"].Text);
                foreach (Form child in main.MdiChildren)
                    child.Close();
                // Close only posts the work; pumping messages lets the children actually go before
                // the check.
                Application.DoEvents();
                Assert.Empty(main.MdiChildren);
            }
        }

        [Fact]
        public void PrintPealsPrintsEachPealOfTheRangeLeavingOutWithdrawnOnes()
        {
            using (DatabaseManager database = Database())
            using (PrintPealsUI dialog = new PrintPealsUI(database))
            {
                dialog.Show();
                NumericUpDown from = PealUITests.Find<NumericUpDown>(dialog, "fromSelector"), to = PealUITests.Find<NumericUpDown>(dialog, "toSelector");
                // The range bounds are the lowest and highest peal ids, 1 and 4.
                Assert.Equal(new[] { 1m, 4m }, new[] { from.Minimum, to.Maximum });
                from.Value = 2;
                to.Value = 3;
                // Peals 2 to 3 include withdrawn peal 3, so only peal 2 is printed.
                Assert.Single(RingerSearchTests.Print(dialog));
                PealUITests.Find<CheckBox>(dialog, "includeWithdrawn").Checked = true;
                Assert.Equal(2, RingerSearchTests.Print(dialog).Count(page => PrintTests.HasInk(page.Image)));
            }
        }

        [Fact]
        public void SearchAndReplaceChangesTheChosenFieldOfEveryMatchingRecord()
        {
            using (DatabaseManager database = Database())
            using (SearchAndReplaceUI window = new SearchAndReplaceUI(database))
            {
                window.Show();
                ComboBox field = PealUITests.Find<ComboBox>(window, "fieldChooser");
                // The whole database offers seven fields. The window opened on a single peal below
                // offers three.
                Assert.Equal(7, field.Items.Count);
                field.SelectedItem = "Peal: Footnotes";
                PealUITests.Find<TextBox>(window, "searchString").Text = "BIRTHDAY";
                PealUITests.Find<TextBox>(window, "replaceWith").Text = "wedding";
                // Answers are queued first for the confirmation and result boxes the click raises.
                PealUITests.Answer("Yes");
                PealUITests.Answer("OK");
                PealUITests.Find<Button>(window, "updateBtn").PerformClick();
                // The match ignores case, and the replacement keeps its own case: "Birthday of
                // Bob" becomes "wedding of Bob". Peals 2 and 3 have no footnotes.
                Assert.Equal(new[] { "Rung for a wedding", "", "", "wedding of Bob" }, new uint[] { 1, 2, 3, 4 }.Select(id => Peal(database, id).footnotes));
                using (SearchAndReplaceUI found = new SearchAndReplaceUI(database, null, new List<ulong> { 2 }, TObjectType.EPeal))
                    Assert.Equal(new object[] { "Peal: Association", "Peal: Composer", "Peal: Footnotes" }, PealUITests.Find<ComboBox>(found, "fieldChooser").Items.Cast<object>());
            }
        }

        [Fact]
        public void ReplacingMatchesWholeOrPartTextWhateverTheCaseAndCapitalisesWords()
        {
            Assert.Equal("St Mary the Virgin", SearchAndReplace.Replace("st mary the Virgin", "ST MARY", "St Mary", false));
            // With the last argument true, only the whole text matches, so a longer text is left
            // alone. Case is still ignored, as the next line shows.
            Assert.Equal("St Mary the Virgin", SearchAndReplace.Replace("St Mary the Virgin", "St Mary", "St Michael", true));
            Assert.Equal("St Michael", SearchAndReplace.Replace("st mary", "St Mary", "St Michael", true));
            // "$5" is inserted literally in every match, not read as a group reference.
            Assert.Equal("Cost $5 $5", SearchAndReplace.Replace("Cost x x", "x", "$5", false));
            // The letter after an apostrophe is capitalised too, as in "O'Neil".
            Assert.Equal("All Saints, O'Neil Road", SearchAndReplace.Capitalise("all saints, o'neil Road"));
            using (DatabaseManager database = Database())
            {
                // Of peals 2 and 3, only peal 2 has an association, so one record changes. The
                // association itself is renamed.
                Assert.Equal(1UL, SearchAndReplace.Run(database.Database()->Data, ChangeType.PealAssociation, new List<uint> { 2, 3 }, "guild", "Society", false, false, null));
                Assert.Equal("Society", database.FindAssociationName(&((RingingRecord*)database.Database()->associations.Data.Records.First())->objectId));
                // Tower 2, where peal 2 was rung, has the city "Village", which does not contain
                // "Town".
                Assert.Equal(0UL, SearchAndReplace.Run(database.Database()->Data, ChangeType.TowerCity, new List<uint> { 2 }, "Town", "City", false, false, null));
                ((TowerData)database.Database()->towers.Data.FindObject(2)).name = "all saints";
                // A null id list covers every record. An empty search with capitalising on changes
                // only the one lower-case name.
                Assert.Equal(1UL, SearchAndReplace.Run(database.Database()->Data, ChangeType.TowerName, null, "", "", false, true, null));
                Assert.Equal("All Saints", ((TowerData)database.Database()->towers.Data.FindObject(2)).name);
            }
        }

        [Fact]
        public void SearchArgumentsMatchTowersRingersBellsAndFees()
        {
            using (DatabaseManager database = Database())
            {
                RingingDatabaseData data = database.Database()->Data;
                Assert.Equal(new uint[] { 1, 2, 3, 4 }, Search(database, arguments => { }));
                // Without linked towers, only St Mary's peals, 1 and 3, match. With them, All
                // Saints' peals 2 and 4 are added.
                Assert.Equal(new uint[] { 1, 3 }, Search(database, arguments => arguments.AddArgument<PealData>(peal => PealArguments.InTower(peal, 1, false, data))));
                Assert.Equal(new uint[] { 1, 2, 3, 4 }, Search(database, arguments => arguments.AddArgument<PealData>(peal => PealArguments.InTower(peal, 1, true, data))));
                Assert.Equal(new uint[] { 2, 4 }, Search(database, arguments => arguments.AddArgument<PealData>(peal => PealArguments.InTower(peal, 2, true, data) && !PealArguments.InTower(peal, 1, false, data))));
                Func<uint, string, string, List<uint>> ringerOnBell = (ringerId, name, bell) => Search(database, arguments =>
                {
                    TSearchFieldRingerArgument* argument = new TSearchFieldRingerArgument(ringerId, name, bell);
                    arguments.AddArgument((TSearchArgument*)argument);
                });
                // Ringer 7 rings bell 6, the tenor of a six, in peals 2 and 4; in peal 3 ringer 7
                // is on the treble.
                Assert.Equal(new uint[] { 2, 4 }, ringerOnBell(7, "", "Tenor"));
                Assert.Equal(new uint[] { 3 }, ringerOnBell(7, "", "Treble"));
                // Ringer 4 is on bell 4 in peals 1 to 3; in peal 4 that bell has ringer 2.
                Assert.Equal(new uint[] { 1, 2, 3 }, ringerOnBell(4, "", "4"));
                // The name is matched ignoring case. On six bells "N-4" is bell 2, which Bob Jones
                // rings only in peal 1.
                Assert.Equal(new uint[] { 1 }, ringerOnBell(ObjectId.InvalidId, "JONES", "N-4"));
                Assert.Equal(new uint[] { 2, 3, 4 }, ringerOnBell(ObjectId.InvalidId, "gail", "Any bell"));
                Peal(database, 3).ringers[2].strapperId = 1;
                Assert.Equal(new uint[] { 3 }, Search(database, arguments => arguments.AddArgument<PealData>(peal => PealArguments.Rang(peal, id => id == 1, true))));
                // Bell 1 conducts, and peal 4 has ringer 1 on bell 1.
                Assert.True(PealArguments.ConductedBy(Peal(database, 4), 1) && !PealArguments.ConductedBy(Peal(database, 4), 3));
                foreach (uint id in new uint[] { 2, 3 })
                {
                    Peal(database, id).associationId = 1;
                    Peal(database, id).date = Peal(database, 1).date;
                    // Peals 2 and 3 now share peal 1's association and date. Peal 2 pays 300 for
                    // bell 1 like peal 1, but peal 3 pays 200, so only peal 3 is inconsistent.
                    Peal(database, id).fees.Add(new PealFee { bell = 1, feePayerId = 1, amountPaid = id == 2 ? 300u : 200u });
                }
                Assert.Equal(new uint[] { 3 }, Search(database, arguments => arguments.AddArgument(PealArguments.InconsistentFees(data, 1))));
                Assert.Equal(6u, PealArguments.NumberOfBells(Peal(database, 2), data));
            }
        }

        [Fact]
        public void SearchRulesReadTimesReferencesSplicedMethodsAndDuplicates()
        {
            uint minutes;
            // "3:05" is 3 × 60 + 5 = 185 minutes. A bare number is taken as minutes.
            Assert.True(PealArguments.ParseTime("3:05", out minutes) && minutes == 185);
            Assert.True(PealArguments.ParseTime("185", out minutes) && minutes == 185);
            Assert.False(PealArguments.ParseTime("3h", out minutes));
            // The last argument picks the test: 1 means greater, 0 means equal, and -1 means less.
            Assert.True(PealArguments.Compare(5040, 5000, 1) && PealArguments.Compare(5000, 5000, 0) && !PealArguments.Compare(5040, 5000, -1));
            // A full reference needs the part after the dot.
            Assert.True(PealArguments.FullRingingWorldReference("5012.1234"));
            Assert.False(PealArguments.FullRingingWorldReference("5012"));
            using (DatabaseManager database = Database())
            {
                RingingDatabaseData data = database.Database()->Data;
                DatabaseManagerTests.Add(&database.Database()->methodSeries, new MethodSeriesData { name = "Two", methodIds = { 1, 2 } });
                Peal(database, 2).methodSeriesId = 1;
                Peal(database, 4).multiMethods = "Cambridge, Yorkshire";
                // Peal 2 rings method 2, but its series holds method 1, so it matches only when
                // series count. Peals 1 and 4 ring method 1 directly, so the second clause drops
                // them.
                Assert.Equal(new uint[] { 2 }, Search(database, arguments => arguments.AddArgument<PealData>(peal => PealArguments.OfMethod(peal, 1, true, data) && !PealArguments.OfMethod(peal, 1, false, data))));
                Assert.Equal(new uint[] { 4 }, Search(database, arguments => arguments.AddArgument<PealData>(peal => PealArguments.Spliced(peal, data))));
                Peal(database, 4).date = Peal(database, 2).date;
                // Once peal 4 shares peal 2's date, each is reported as a duplicate of the other.
                Assert.Equal(new uint[] { 2, 4 }, Search(database, arguments => arguments.AddArgument<PealData>(peal => PealArguments.Duplicate(peal, data))));
            }
        }

        [Fact]
        public void FeePayersAreTheRingersWhoPayForABellAfterABlank()
        {
            using (DatabaseManager database = Database())
            using (RingerDisplayCache payers = RingerDisplayCache.CreateDisplayCacheWithFeePayers(database, true))
            using (ComboBox box = new ComboBox())
            using (Form form = new Form())
            {
                form.Controls.Add(box);
                payers.PopulateControl(box, false);
                // Only ringers named as payers in a fee appear, after a leading blank entry. Bob
                // counts even though his fee has no amount.
                Assert.Equal(new[] { "", "Ann Smith", "Bob Jones" }, box.Items.Cast<RingerItem>().Select(item => item.DisplayName()));
            }
        }

        [Fact]
        public void UnpaidFeesListThePealsOfTheAssociationAndPayerNotPaidFor()
        {
            using (Form1 main = new Form1(null))
            {
                main.Show();
                // Peal 2 gains an unpaid fee for bell 3 paid by Ann.
                Peal(Database(main.Database), 2).fees.Add(new PealFee { bell = 3, feePayerId = 1 });
                main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == "&Peals").DropDownItems.Cast<ToolStripItem>().Single(item => item.Text == "&Unpaid fees...").PerformClick();
                Form window = main.MdiChildren.Single();
                DataGridView rows = PealUITests.Find<DataGridView>(window, "dataGridView1");
                // Columns 0, 3, 4 and 5 are read. Hundredths show with two decimals, so 300
                // appears as "3.00".
                Assert.Equal(new[] { "1 Bob Jones 3.00 3.00", "2 Ann Smith 0.00 0.00" }, rows.Rows.Cast<DataGridViewRow>().Select(row => string.Join(" ", new[] { 0, 3, 4, 5 }.Select(i => row.Cells[i].Value))));
                ComboBox payer = PealUITests.Find<ComboBox>(window, "feePayers");
                payer.SelectedIndex = payer.FindStringExact("Ann Smith");
                Assert.Equal(new object[] { 2u }, rows.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value));
                PealUITests.Find<CheckBox>(window, "enableYear").Checked = true;
                Assert.Empty(rows.Rows);
                window.Close();
                // Pump messages so the close completes before the check.
                Application.DoEvents();
                Assert.Empty(main.MdiChildren);
            }
        }
    }
}
