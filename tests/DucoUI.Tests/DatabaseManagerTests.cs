/*
 * Tests DatabaseManager's save and load round trip, its failures and its per-type edit locks. Run
 * drives any asynchronous load or save: it wraps a ProgressRecorder in a native progress wrapper
 * and starts the operation. It then pumps this thread's Windows Forms message loop until the
 * recorder has an outcome and the manager is idle, and returns the error code. Save and Load are
 * thin wrappers over Run that ImportTests also calls. Fill builds a database of two objects of
 * each of eight kinds through Add. Each test instance works in its own temporary folder, which
 * Dispose deletes.
 */
using System;
using System.IO;
using System.Threading;
using Duco;
using Xunit;

// Mono's Windows Forms runs one window thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The C# compiler recognises this attribute by its full name, so declaring it here makes
    /// [ModuleInitializer] on OwnConfiguration.Use usable.
    /// </summary>
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace DucoUI.Tests
{
    /// <summary>Receives load and save progress as a caller of DatabaseManager does.</summary>
    public unsafe class ProgressRecorder : ImportExportProgressCallbackUI
    {
        /// <summary>
        /// Set by whichever of the complete or failed callbacks arrives; Run polls it while pumping
        /// messages.
        /// </summary>
        public readonly ManualResetEventSlim Done = new ManualResetEventSlim();
        /// <summary>
        /// Stays -1 until an outcome arrives; then 0 on success or the reported error code.
        /// </summary>
        public int Error = -1;
        public uint Version;
        /// <summary>
        /// Incremented atomically per processed object; a load of Fill's data gives 16, which is
        /// two objects for each of eight stores.
        /// </summary>
        public int Objects;

        public void InitialisingImportExport(bool internalising, uint versionNumber, ulong totalNumberOfObjects) => Version = versionNumber;
        public void ObjectProcessed(bool internalising, TObjectType objectType, ObjectId* objectId, ulong objectsOfThisType, int percentComplete) => Interlocked.Increment(ref Objects);
        /// <summary>
        /// Error is written before Done is set, so Run, which reads Error once Done is set, gets
        /// the outcome.
        /// </summary>
        public void ImportExportComplete(bool internalising) { Error = 0; Done.Set(); }
        public void ImportExportFailed(bool internalising, int errorCode) { Error = errorCode; Done.Set(); }
    }

    internal static class OwnConfiguration
    {
        /// <summary>
        /// The tests keep their configuration (Mono: XDG_CONFIG_HOME/DucoUI) in a new folder, so that the
        /// user's ~/.config/DucoUI/configuration.txt, such as a server offering a new version at start,
        /// neither steers nor is written by them.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Use() => Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "duco-tests-" + Guid.NewGuid().ToString("N")));
    }

    public unsafe class DatabaseManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "duco-tests-" + Guid.NewGuid().ToString("N"));

        public DatabaseManagerTests() => Directory.CreateDirectory(folder);

        /// <summary>
        /// Recursive, so saved databases and their backup files go too.
        /// </summary>
        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>Runs a load or save to its end and returns its error (0: none).</summary>
        internal static int Run(DatabaseManager database, Func<IntPtr, bool> start, ProgressRecorder recorder = null)
        {
            recorder = recorder ?? new ProgressRecorder();
            // As in the program, progress comes in order through this thread's message loop.
            if (!(SynchronizationContext.Current is System.Windows.Forms.WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
            // The wrapper is native memory around the managed recorder and is freed with Delete
            // once the operation has ended.
            ImportExportProgressWrapper* wrapper = ImportExportProgressWrapper.Create(recorder);
            // Pointer types can't be generic type arguments, so the wrapper goes through the Func
            // as an IntPtr and Save or Load casts it back; a start that returns false fails the
            // test.
            Assert.True(start((IntPtr)wrapper));
            DateTime end = DateTime.Now.AddSeconds(20);
            // Both conditions are needed: the completion callback can arrive while the manager
            // still reports the operation in progress. The 20-second cap turns a hung operation
            // into a failed assertion.
            while ((!recorder.Done.IsSet || database.InternaliseExternaliseInProgress()) && DateTime.Now < end)
            {
                // Delivers the progress callbacks posted to the context installed above.
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(recorder.Done.IsSet);
            ImportExportProgressWrapper.Delete(wrapper);
            return recorder.Error;
        }

        internal static int Save(DatabaseManager database, string file)
        {
            // The flag lives in this stack frame; Run doesn't return until the operation has
            // ended, so the pointer stays in scope throughout. Its value isn't checked here.
            bool* valid = stackalloc bool[1];
            IntPtr validFlag = (IntPtr)valid;
            return Run(database, w => database.Externalise(file, (ImportExportProgressCallback*)w, (bool*)validFlag));
        }

        internal static int Load(DatabaseManager database, string file, ProgressRecorder recorder = null)
        {
            return Run(database, w => database.Internalise((ImportExportProgressCallback*)w, file), recorder);
        }

        /// <summary>
        /// Wraps the body in a temporary record, adds it to the store, then destructs the temporary
        /// and frees it with the record struct's size.
        /// </summary>
        internal static void Add(ObjectDatabase* store, RingingObject body)
        {
            RingingRecord* record = RingingRecord.New(body);
            store->Data.Add(record);
            RingingRecord.Destruct(record);
            Module1.delete(record, (ulong)sizeof(RingingRecord));
        }

        private static void Fill(RingingDatabase* db)
        {
            // Ids 1 and 2 double as references: peal i points to tower i, and all peals point to
            // method 2, ringer 2 and fee payer 1.
            for (uint i = 1; i <= 2; ++i)
            {
                Add(&db->associations, new AssociationData { name = "Guild " + i, linkedAssociationIds = { i } });
                Add(&db->pictures, new PictureData { imageData = new byte[] { 1, 2, (byte)i } });
                Add(&db->ringers, new RingerData { forename = "Ann" + i, surname = "Smith", gender = TGender.Female, names = { new RingerName { surname = "Jones", fromDate = new PerformanceDate(new DateTime(2001, 2, 3)) } } });
                Add(&db->towers, new TowerData { name = "St Mary", city = "Town " + i, latitude = 51.5, rings = { new Ring { id = 0, name = "Back 8", noOfBells = 8, bells = { 3, 4, 5, 6, 7, 8, 9, 10 }, tenorWeight = "20-1-4" } } });
                Add(&db->methods, new MethodData { name = "Cambridge", type = "Surprise", order = 6 + i, placeNotation = "x36x14" });
                Add(&db->methodSeries, new MethodSeriesData { name = "Standard " + i, methodIds = { 1, 2 } });
                Add(&db->compositions, new CompositionData { name = "Comp " + i, composerId = 1, length = 5040 });
                Add(&db->peals, new PealData { date = new PerformanceDate(new DateTime(2020, 1, (int)i)), towerId = i, ringId = 0, methodId = 2, changes = 5040, time = 180, footnotes = "First " + i, conductedType = TConductorType.JOINT, ringers = { new PealRinger { bell = 1, ringerId = 2, conductor = true } }, fees = { new PealFee { bell = 1, feePayerId = 1, amountPaid = 450 } } });
            }
        }

        [Fact]
        public void SavedDatabaseLoadsBackEqual()
        {
            string first = Path.Combine(folder, "first.duc"), second = Path.Combine(folder, "second.duc");
            // Two managers, so that the second load starts from an empty database.
            using (DatabaseManager original = new DatabaseManager(null))
            using (DatabaseManager loaded = new DatabaseManager(null))
            {
                Fill(original.Database());
                Assert.True(original.DataChanged());
                Assert.Equal(0, Save(original, first));
                // A successful save clears the changed flag and makes the saved file the current
                // filename.
                Assert.False(original.DataChanged());
                Assert.Equal(first, original.Filename());

                ProgressRecorder recorder = new ProgressRecorder();
                Assert.Equal(0, Load(loaded, first, recorder));
                Assert.Equal(RingingDatabaseData.CurrentVersion, recorder.Version);
                // Two objects for each of the eight stores that Fill writes.
                Assert.Equal(16, recorder.Objects);
                foreach (TObjectType type in new[] { TObjectType.kPeal, TObjectType.kMethod, TObjectType.kMethodSeries, TObjectType.kTower, TObjectType.kRinger, TObjectType.kComposition, TObjectType.kAssociation, TObjectType.kFile })
                {
                    Assert.Equal(2UL, loaded.NumberOfObjects(type));
                }
                Peal peal = new Peal();
                // The second peal Fill added, whose footnote is "First 2".
                ObjectId id = new ObjectId(2);
                Assert.True(loaded.FindPeal(&id, &peal, false));
                Assert.Equal("First 2", peal.Data.footnotes);
                Assert.Equal(450u, peal.Data.fees[0].amountPaid);
                Assert.Equal(2u, peal.objectId.objectId);
                // Releases the native data that FindPeal copied into the peal.
                peal.Destruct();

                Assert.Equal(0, Save(loaded, second));
                // Saving what was loaded gives the same bytes, so nothing is lost or reordered in
                // the round trip.
                Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(second));
                // A second save over the same file leaves the previous copy in the backup, and
                // that copy equals the first file.
                Assert.Equal(0, Save(loaded, second));
                Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(loaded.BackupFileName()));
            }
        }

        [Fact]
        public void FileThatIsNotADatabaseFailsAndLeavesAnEmptyDatabase()
        {
            string notADatabase = Path.Combine(folder, "notes.duc"), afterwards = Path.Combine(folder, "after.duc");
            File.WriteAllText(notADatabase, "These are not the bells you are looking for");
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Fill(database.Database());
                Assert.Equal(RingingDatabaseData.ErrorNotADatabase, Load(database, notADatabase));
                Assert.Equal(0UL, database.NumberOfObjects(TObjectType.kPeal));
                // Refilling, saving and reloading show that the manager still works after the
                // failure.
                Fill(database.Database());
                Assert.Equal(0, Save(database, afterwards));
                Assert.Equal(0, Load(database, afterwards));
                Assert.Equal(2UL, database.NumberOfObjects(TObjectType.kRinger));
            }
        }

        [Fact]
        public void DamagedDatabaseFailsToLoad()
        {
            string file = Path.Combine(folder, "damaged.duc");
            using (DatabaseManager database = new DatabaseManager(null))
            {
                Fill(database.Database());
                Assert.Equal(0, Save(database, file));
                byte[] bytes = File.ReadAllBytes(file);
                // Keeps the first half of the bytes, so the header reads but the data is cut off.
                File.WriteAllBytes(file, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(bytes, bytes.Length / 2)));
                Assert.Equal(RingingDatabaseData.ErrorUnreadable, Load(database, file));
                Assert.Equal(0UL, database.NumberOfObjects(TObjectType.kTower));
            }
        }

        [Fact]
        public void SaveToMissingFolderIsRefused()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                bool valid = true;
                // Refused at once for a missing folder and again for an empty name: false is
                // returned and valid is cleared. The callback is null here, and Run is not used.
                Assert.False(database.Externalise(Path.Combine(folder, "missing", "x.duc"), null, &valid));
                Assert.False(valid);
                Assert.False(database.Externalise("", null, &valid));
                Assert.False(valid);
            }
        }

        [Fact]
        public void EditLocksAreOnePerType()
        {
            using (DatabaseManager database = new DatabaseManager(null))
            {
                ObjectId first = new ObjectId(1), second = new ObjectId(2), none = new ObjectId();
                Assert.True(database.NothingInEditMode());
                Assert.True(database.StartEdit(TObjectType.kPeal, &first));
                // Only one object per type may be in edit: a second peal is refused while peal 1
                // holds the lock.
                Assert.False(database.StartEdit(TObjectType.kPeal, &second));
                // Locks of other types are independent.
                Assert.True(database.StartEdit(TObjectType.kRinger, &second));
                Assert.True(database.StartEdit(TObjectType.kPeal, &none));
                // Cancelling with an id that holds no lock leaves peal 1 locked, so peal 2 is
                // still refused.
                database.CancelEdit(TObjectType.kPeal, &second);
                Assert.False(database.StartEdit(TObjectType.kPeal, &second));
                database.CancelEdit(TObjectType.kPeal, &first);
                database.CancelEdit(TObjectType.kRinger, &second);
                Assert.True(database.NothingInEditMode());
                Assert.True(database.StartEdit(TObjectType.kAssociation, &second));
                // Reset releases every lock, including one left open.
                database.Reset();
                Assert.True(database.NothingInEditMode());
            }
        }
    }
}
