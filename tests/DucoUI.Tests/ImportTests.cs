/*
 * Tests File → Import as the main window Form1 runs it, driving dialogs as a user would. Dialogs
 * that an import shows modally are answered by Windows Forms timers started before the import.
 * WhenShown acts on the next visible form of a type; here it fills in and saves the CSV import
 * settings. AnswerMessage closes the next message box and keeps its caption and text for the test
 * to check. Import calls Form1.ImportFile and pumps messages until the database is no longer busy.
 * The constructor keeps the import settings file's text and Dispose restores it, or deletes the
 * file if none existed, so that saved field settings don't outlast the tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>File → Import as the main window runs it. The CSV field settings the tests save are put back afterwards.</summary>
    [Collection("Forms")]
    public unsafe class ImportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "duco-import-" + Guid.NewGuid().ToString("N"));
        private readonly string settingsFile = SettingsFileData.DefaultFileName();
        /// <summary>
        /// Null when no settings file existed before the test; Dispose then deletes the file the
        /// test created.
        /// </summary>
        private readonly string savedSettings;

        public ImportTests()
        {
            Directory.CreateDirectory(folder);
            savedSettings = File.Exists(settingsFile) ? File.ReadAllText(settingsFile) : null;
        }

        public void Dispose()
        {
            if (savedSettings != null)
                File.WriteAllText(settingsFile, savedSettings);
            else
                File.Delete(settingsFile);
            Directory.Delete(folder, true);
        }

        /// <summary>Runs the action on the next window of this type to show, as a user would on the screen.</summary>
        private static void WhenShown<T>(Action<T> action) where T : Form
        {
            // A Forms timer ticks through the message loop, so it still fires while a modal dialog
            // runs its own loop.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Only a visible form counts, so one that is built but not yet shown is passed
                // over.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(shown => shown.Visible);
                if (form != null)
                {
                    // Stopping before the action means that a tick delivered during the action's
                    // own message handling can't run it twice.
                    timer.Stop();
                    action(form);
                }
            };
            timer.Start();
        }

        /// <summary>Answers the next message box, from whichever thread shows it, and returns a getter of its caption and text.</summary>
        internal static Func<string> AnswerMessage()
        {
            string message = null;
            // Mono shows a message box as this non-public nested form, and its text is read from a
            // private field of it; if the type isn't found, no box ever matches.
            Type messageBox = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType() == messageBox && form.Visible);
                if (box != null)
                {
                    timer.Stop();
                    // The getter's result has the form "caption: text", which the tests compare
                    // against.
                    message = box.Text + ": " + messageBox.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    // Posts the close to the box's own thread, since the box may not be on the
                    // timer's thread.
                    box.BeginInvoke(new Action(box.Close));
                }
            };
            timer.Start();
            // Returns null until a box has been answered.
            return () => message;
        }

        /// <summary>
        /// Searches the whole control tree; Single throws unless exactly one control has that name.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>Presses a preset's button on the presets page, then checks the options named, then Save.</summary>
        private static void SaveWithPreset(CSVImportSettingsUI settings, string preset, params string[] options)
        {
            TabControl pages = Find<TabControl>(settings, "tabControl1");
            // PerformClick acts only on a control that can be selected, so the presets page is
            // shown before its button is pressed.
            pages.SelectedTab = pages.TabPages["defaultsPage"];
            Find<Button>(settings, preset).PerformClick();
            foreach (string option in options)
                Find<CheckBox>(settings, option).Checked = true;
            Find<Button>(settings, "saveBtn").PerformClick();
        }

        /// <summary>Imports the file through the main window and waits for the import to end.</summary>
        private static void Import(Form1 main, string file)
        {
            // ImportFile returns while the import may still run, so the loop waits up to 20
            // seconds for it to end.
            main.ImportFile(file);
            DateTime end = DateTime.Now.AddSeconds(20);
            while (main.Database.InternaliseExternaliseInProgress() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
            Assert.False(main.Database.InternaliseExternaliseInProgress());
        }

        /// <summary>
        /// Peal ids follow import order, starting at 1.
        /// </summary>
        private static PealData Peal(DatabaseManager database, uint id) => (PealData)database.Database()->peals.Data.FindObject(id);

        private static string Name(DatabaseManager database, TObjectType type, uint id)
        {
            ObjectId objectId = new ObjectId(id);
            // Associations have their own name lookup; every other type uses FullName.
            return type == TObjectType.kAssociation ? database.FindAssociationName(&objectId) : database.FullName(type, &objectId);
        }

        [Fact]
        public void CsvFileImportsThreePealsThroughItsFieldSettingsAndKeepsThemAfterSaveAndReopen()
        {
            string csv = Path.Combine(folder, "peals.csv"), saved = Path.Combine(folder, "imported.duc");
            // The three time formats give minutes: "2h 52m" is 120 + 52 = 172, "2:58" is 178 and
            // "185" stays 185. The quoted footnote keeps its comma, and dates are read day before
            // month.
            File.WriteAllLines(csv, new[]
            {
                "Date,Dedication,Town,County,Changes,Method,Time,Composer,Conductor,Association,Footnotes,R1,R2,R3,R4,R5,R6",
                "11/05/2024,St Mary,Oxford,Oxon,5040,Plain Bob Minor,2h 52m,Jane Doe,Carol White,Oxford Guild,\"After restoration, with thanks\",Ann Brown,Bill Green,Carol White,David Black,Emma Grey,Frank Stone",
                "18/06/2024,St Giles,Cambridge,Cambs,5056,Cambridge Surprise Minor,2:58,,Ann Brown,Ely Association,,Ann Brown,Bill Green,Carol White,David Black,Emma Grey,Frank Stone",
                "02/07/2024,St Mary,Oxford,Oxon,5040,Kent Treble Bob Minor,185,,Carol White,Oxford Guild,,Ann Brown,Bill Green,Carol White,Ivy Lane,Emma Grey,Frank Stone",
            });
            using (Form1 main = new Form1(null))
            {
                main.Show();
                // The settings dialog appears during the import; answering it with the default
                // preset lets the import go on.
                WhenShown<CSVImportSettingsUI>(settings => SaveWithPreset(settings, "defaultsBtn"));
                Import(main, csv);
                DatabaseManager database = main.Database;
                // 3 peals; 2 towers, because the first and third rows share a tower; 3 methods; 7
                // ringers, the six of the first row plus one new name in the third; 2
                // associations.
                Assert.Equal(new ulong[] { 3, 2, 3, 7, 2 }, new[] { TObjectType.kPeal, TObjectType.kTower, TObjectType.kMethod, TObjectType.kRinger, TObjectType.kAssociation }.Select(database.NumberOfObjects));
                // The import opens one peal window as an MDI child.
                Assert.IsType<PealUI>(main.MdiChildren.Single());
                PealData first = Peal(database, 1);
                Assert.Equal(new DateTime(2024, 5, 11), first.date.ToDateTime());
                // The tower's full name joins dedication, town and county.
                Assert.Equal("St Mary, Oxford, Oxon", Name(database, TObjectType.kTower, first.towerId));
                Assert.Equal("Plain Bob Minor", Name(database, TObjectType.kMethod, first.methodId));
                Assert.Equal("Oxford Guild", Name(database, TObjectType.kAssociation, first.associationId));
                Assert.Equal(new object[] { 5040u, 172u, "Jane Doe", "After restoration, with thanks" }, new object[] { first.changes, first.time, first.composer, first.footnotes });
                Assert.Equal(new[] { "Ann Brown", "Bill Green", "Carol White", "David Black", "Emma Grey", "Frank Stone" }, first.ringers.Select(ringer => Name(database, TObjectType.kRinger, ringer.ringerId)));
                // The conductor is placed on bell 3, where the conductor column's name appears
                // among the ringer columns.
                Assert.Equal(new uint[] { 3 }, first.ringers.Where(ringer => ringer.conductor).Select(ringer => ringer.bell));
                Assert.Equal(new uint[] { 178, 185 }, new[] { Peal(database, 2).time, Peal(database, 3).time });
                Assert.Equal(first.towerId, Peal(database, 3).towerId);
                Assert.Empty(first.ValidationErrors(database.Database()->Data));
                ObjectId pealId = new ObjectId(1);
                // The imported peal can be locked and released, so the import leaves no edit open.
                Assert.True(database.StartEdit(TObjectType.kPeal, &pealId));
                database.CancelEdit(TObjectType.kPeal, &pealId);

                // The import must survive a save and reload through DatabaseManagerTests' helpers.
                Assert.Equal(0, DatabaseManagerTests.Save(database, saved));
                Assert.Equal(0, DatabaseManagerTests.Load(database, saved));
                Assert.Equal(3UL, database.NumberOfObjects(TObjectType.kPeal));
                Assert.Equal("Kent Treble Bob Minor", Name(database, TObjectType.kMethod, Peal(database, 3).methodId));
            }
        }

        [Fact]
        public void TsvFileWithThePealbookLayoutReadsEachFieldInItsParts()
        {
            string tsv = Path.Combine(folder, "peals.tsv");
            // The layout splits fields into parts: the date into day, month and year, the tenor
            // weight into cwt, quarters and pounds, the method into name, type and stage, and the
            // time into hours and minutes.
            string[] heading = { "Assoc", "D", "M", "Y", "Town", "Dedication", "County", "Cwt", "Qrs", "Lbs", "Key", "Changes", "Method", "Type", "Stage", "H", "Min", "Composer", "Cond", "HB", "Notes" };
            string[] row = { "Ely Association", "18", "6", "2024", "Cambridge", "St Giles", "Cambs", "12", "1", "4", "F", "5040", "Cambridge", "Surprise", "6", "2", "58", "", "2 5", "", "Footnote, with comma" };
            // A handbell row: HB is "H", the stage is given as a word, and the ringer columns hold
            // bell pairs such as "1-2" with blank columns between them.
            string[] handbells = { "Ely Association", "19", "6", "2024", "Cambridge", "Hall", "", "", "", "", "", "5040", "Plain", "Bob", "Major", "2", "10", "", "1", "H", "" };
            File.WriteAllLines(tsv, new[]
            {
                string.Join("\t", heading.Concat(new[] { "R1", "R2", "R3", "R4", "R5", "R6", "R7", "R8" })),
                string.Join("\t", row.Concat(new[] { "1 Ann Brown", "2 Bill Green", "3 Carol White", "4 David Black", "5 Emma Grey", "6 Frank Stone" })),
                string.Join("\t", handbells.Concat(new[] { "1-2 Ann Brown", "", "3-4 Bill Green", "", "5-6 Carol White", "", "7-8 David Black" })),
            });
            using (Form1 main = new Form1(null))
            {
                main.Show();
                // The handbellAlternate option makes the pair columns on the handbell row be read
                // from every other column.
                WhenShown<CSVImportSettingsUI>(settings => SaveWithPreset(settings, "pealBookSettingsBtn", "handbellAlternate"));
                Import(main, tsv);
                DatabaseManager database = main.Database;
                PealData tower = Peal(database, 1), handbell = Peal(database, 2);
                Assert.Equal(new DateTime(2024, 6, 18), tower.date.ToDateTime());
                Assert.Equal("Cambridge Surprise Minor", Name(database, TObjectType.kMethod, tower.methodId));
                // Time 2 h 58 min gives 178; the tower row's empty HB column leaves handbell
                // false.
                Assert.Equal(new object[] { 178u, "Footnote, with comma", false }, new object[] { tower.time, tower.footnotes, tower.handbell });
                Ring ring = ((TowerData)database.Database()->towers.Data.FindObject(tower.towerId)).FindRing(tower.ringId);
                // The weight parts 12, 1 and 4 are joined as "12-1-4", and the key is kept as
                // given.
                Assert.Equal(new object[] { 6u, "12-1-4", "F" }, new object[] { ring.noOfBells, ring.tenorWeight, ring.tenorKey });
                // The conductor column "2 5" marks the ringers on bells 2 and 5.
                Assert.Equal(new uint[] { 2, 5 }, tower.ringers.Where(ringer => ringer.conductor).Select(ringer => ringer.bell));
                // The leading number in "1 Ann Brown" is the bell, and the rest is the name.
                Assert.Equal("Ann Brown", Name(database, TObjectType.kRinger, tower.ringers[0].ringerId));
                Assert.True(handbell.handbell);
                // Blank alternate columns add no ringers, so the four pairs give four ringers.
                Assert.Equal(new[] { "Ann Brown", "Bill Green", "Carol White", "David Black" }, handbell.ringers.Select(ringer => Name(database, TObjectType.kRinger, ringer.ringerId)));
                Assert.Equal("Plain Bob Major", Name(database, TObjectType.kMethod, handbell.methodId));
                // The handbell ringers match names already imported, so only six ringers exist in
                // all.
                Assert.Equal(6UL, database.NumberOfObjects(TObjectType.kRinger));
            }
        }

        [Fact]
        public void PbrFileIsRefusedThroughTheImportsFailureAndTheProgramGoesOn()
        {
            string pbr = Path.Combine(folder, "old.PBR");
            File.WriteAllText(pbr, "a PealBase file");
            using (Form1 main = new Form1(null))
            {
                main.Show();
                PealUITests.AddPeals(main.Database, new DateTime(2020, 1, 1));
                Func<string> message = AnswerMessage();
                Import(main, pbr);
                // The NotSupportedException reaches the user through the import's failure message.
                Assert.StartsWith("Error during file import: System.NotSupportedException: The format of old.PBR can't be read", message());
                Assert.Equal(0UL, main.Database.NumberOfObjects(TObjectType.kPeal));
                Assert.Empty(main.MdiChildren);
                ObjectId none = new ObjectId();
                // No edit lock is left behind, so a new peal edit can start.
                Assert.True(main.Database.StartEdit(TObjectType.kPeal, &none));
            }
        }

        [Fact]
        public void FileOfUnknownTypeIsRefusedAndTheDatabaseIsKept()
        {
            string notes = Path.Combine(folder, "notes.txt");
            File.WriteAllText(notes, "not peals");
            using (Form1 main = new Form1(null))
            {
                main.Show();
                PealUITests.AddPeals(main.Database, new DateTime(2020, 1, 1));
                Func<string> message = AnswerMessage();
                // The unknown type is refused before anything is read, so the peal added
                // beforehand is still there.
                Import(main, notes);
                Assert.Equal("Cannot import: notes.txt: Unknown file type", message());
                Assert.Equal(1UL, main.Database.NumberOfObjects(TObjectType.kPeal));
            }
        }

        [Fact]
        public void FileTypeIsTheExtensionsInAnyCaseAndAnyOtherNameIsNoneOfThem()
        {
            // FileTypeDetector isn't public, so it is created and called through reflection.
            Type detectorType = typeof(Form1).Assembly.GetType("DucoUI.FileTypeDetector");
            using (IDisposable detector = (IDisposable)Activator.CreateInstance(detectorType))
            {
                Func<string, TFileType> fileType = name => (TFileType)detectorType.GetMethod("FileType").Invoke(detector, new object[] { name });
                TFileType[] types = { TFileType.EPealbasePBR, TFileType.EPealbaseTSV, TFileType.ECSV, TFileType.EWinRkSql };
                // The extension decides the type whatever its case.
                Assert.Equal(types, new[] { "a.PBR", "b.tsv", "c.Csv", "d.plf" }.Select(fileType).ToArray());
                // An extension outside the four gives none of their types.
                Assert.DoesNotContain(fileType(Path.Combine(folder, "peals.mdb")), types);
            }
        }
    }
}
