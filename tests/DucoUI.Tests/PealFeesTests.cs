using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>
    /// Tests in one xunit collection never run in parallel, so only one test at a time drives forms
    /// and the message loop.
    /// </summary>
    [Collection("Forms")]
    public unsafe class PealFeesTests : IDisposable
    {
        /// <summary>
        /// xunit makes a new instance for each test, so each test gets its own folder and files
        /// never clash.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "duco-fees-" + Guid.NewGuid().ToString("N"));

        public PealFeesTests() => Directory.CreateDirectory(folder);

        /// <summary>
        /// The recursive delete also removes anything the save writes beside the file.
        /// </summary>
        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>Adds the object through the DatabaseManager member given and returns its new id.</summary>
        internal static uint Add(Action<IntPtr> add, RingingObject body)
        {
            RingingRecord* record = RingingRecord.New(body);
            add((IntPtr)record);
            // Read the id before Destruct and delete free the record; afterwards the pointer is
            // dangling.
            uint id = record->objectId.objectId;
            RingingRecord.Destruct(record);
            Module1.delete(record, (ulong)sizeof(RingingRecord));
            return id;
        }

        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>Opens the fees screen on the peal, as the peal editor does, and returns its rows.</summary>
        private static PealFeeObject[] Open(DatabaseManager database, Peal* peal, out PealFeesUI form)
        {
            // The form must be shown so its child controls exist for Find.
            form = new PealFeesUI(database, peal);
            form.Show();
            return Find<PealFeeList>(form, "ringerList").Controls.OfType<PealFeeObject>().ToArray();
        }

        /// <summary>
        /// Runs a load or save as the main window does: the forms' context hands its reports to
        /// this thread's message loop, in order, and all before the wrapper is freed.
        /// </summary>
        private static int Run(DatabaseManager database, Func<IntPtr, bool> start)
        {
            ProgressRecorder recorder = new ProgressRecorder();
            ImportExportProgressWrapper* wrapper = ImportExportProgressWrapper.Create(recorder);
            // If start returns false, the loop below would not wait for anything, so fail here.
            Assert.True(start((IntPtr)wrapper));
            while (database.InternaliseExternaliseInProgress())
                Application.DoEvents();
            // Free the wrapper only after the loop has drained every report; freeing it earlier
            // would leave queued reports pointing at freed memory.
            ImportExportProgressWrapper.Delete(wrapper);
            return recorder.Error;
        }

        [Fact]
        public void FeesEnteredAreSavedWithThePealAndShowAfterReopening()
        {
            string file = Path.Combine(folder, "fees.duc");
            ObjectId pealId;
            using (DatabaseManager database = new DatabaseManager(null))
            {
                // A fresh database gives these ringers ids 1, 2 and 3, which the band below relies
                // on.
                foreach (string name in new[] { "Ann", "Bob", "Cat" })
                    Add(r => database.AddRinger((Ringer*)r), new RingerData { forename = name, surname = "Smith" });
                pealId = new ObjectId(Add(r => database.AddPeal((Peal*)r), new PealData { changes = 5040, time = 180, ringers = { new PealRinger { bell = 1, ringerId = 1 }, new PealRinger { bell = 2, ringerId = 2 }, new PealRinger { bell = 3, ringerId = 3 } } }));
                Peal* peal = new Peal();
                Assert.True(database.FindPeal(&pealId, peal, false));

                PealFeesUI form;
                PealFeeObject[] rows = Open(database, peal, out form);
                Assert.Equal(3, rows.Length);
                // Before a fee is entered, the payer for bell 2 defaults to the ringer of that
                // bell.
                Assert.Equal("Bob Smith", Find<ComboBox>(rows[1], "feePayerEditor").Text);
                ObjectId other = new ObjectId(1);
                // While the fees screen is open, peal 1 is in edit mode, so a second StartEdit on
                // it is refused.
                Assert.False(database.StartEdit(TObjectType.kPeal, &other));

                ComboBox payer = Find<ComboBox>(rows[1], "feePayerEditor");
                payer.SelectedIndex = payer.FindStringExact("Ann Smith");
                Find<NumericUpDown>(rows[1], "amountPaidEditor").Value = 4.50m;
                Find<Button>(form, "saveBtn").PerformClick();
                Assert.True(form.IsDisposed || !form.Visible);
                // Save must end the edit, or later edits of the peal would be refused.
                Assert.True(database.NothingInEditMode());
                peal->Destruct();
                Module1.delete(peal, (ulong)sizeof(Peal));

                bool* valid = stackalloc bool[1];
                IntPtr validFlag = (IntPtr)valid;
                Assert.Equal(0, Run(database, w => database.Externalise(file, (ImportExportProgressCallback*)w, (bool*)validFlag)));
            }
            using (DatabaseManager reopened = new DatabaseManager(null))
            {
                Assert.Equal(0, Run(reopened, w => reopened.Internalise((ImportExportProgressCallback*)w, file)));
                Peal* peal = new Peal();
                Assert.True(reopened.FindPeal(&pealId, peal, false));
                PealFee fee = peal->Data.fees.Single();
                // Amounts are stored in hundredths: 4.50 is kept as 450. Bell 2 now has payer 1,
                // Ann.
                Assert.Equal(new[] { 2u, 1u, 450u }, new[] { fee.bell, fee.feePayerId, fee.amountPaid });

                PealFeesUI form;
                PealFeeObject[] rows = Open(reopened, peal, out form);
                Assert.Equal("Ann Smith", Find<ComboBox>(rows[1], "feePayerEditor").Text);
                Assert.Equal(4.50m, Find<NumericUpDown>(rows[1], "amountPaidEditor").Value);
                // Bell 3 had no fee entered, yet its row still shows its own ringer.
                Assert.Equal("Cat Smith", Find<ComboBox>(rows[2], "feePayerEditor").Text);
                form.Close();
                form.Dispose();
            }
        }
    }
}
