/*
 * Tests printing by sending each PrintDocument through a PreviewPrintController, so every page is
 * drawn as an image in memory and not on a printer. Database builds the records the tests print.
 * Preview runs a job and stops it if it will not end. HasInk looks for dark pixels on a page
 * image. The tests reach the documents through reflection, then check how many pages come out,
 * that the first and last pages carry ink, or that two renderings give the same PNG bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>Prints through a preview controller, as Print preview does, on the PDF printer the README sets up.</summary>
    public unsafe class PrintTests
    {
        /// <summary>Tower 1 with the given number of peals by ringers 1 to 3 (3 straps bell 2), and one other peal.</summary>
        private static DatabaseManager Database(int peals)
        {
            DatabaseManager database = new DatabaseManager(null);
            RingingDatabase* db = database.Database();
            // The peals below refer to these records by id: association 1, towers 1 and 2, method
            // 1 and ringers 1 to 3. The order of adding must therefore stay as it is.
            DatabaseManagerTests.Add(&db->associations, new AssociationData { name = "Guild" });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "St Mary", city = "Town" });
            DatabaseManagerTests.Add(&db->towers, new TowerData { name = "All Saints" });
            DatabaseManagerTests.Add(&db->methods, new MethodData { name = "Cambridge", type = "Surprise", order = 8 });
            foreach (string name in new[] { "Ann", "Bob", "Cat" })
                DatabaseManagerTests.Add(&db->ringers, new RingerData { forename = name, surname = "Smith" });
            // The loop runs peals + 1 times, with i going from 0 to peals inclusive. For example,
            // Database(150) gives 151 peals on consecutive days from 1 January 2000. The first 150
            // are in tower 1 and the last, where i == peals, is in tower 2.
            for (int i = 0; i <= peals; ++i)
                DatabaseManagerTests.Add(&db->peals, new PealData { date = new PerformanceDate(new DateTime(2000, 1, 1).AddDays(i)), associationId = 1, towerId = i < peals ? 1u : 2u, methodId = 1, changes = 5056, time = 182, composer = "A Composer", footnotes = "Rung for a test.",
                    ringers = { new PealRinger { bell = 1, ringerId = 1, conductor = true }, new PealRinger { bell = 2, ringerId = 2, strapperId = 3 } } });
            return database;
        }

        /// <summary>Runs the document through a preview; a guard stops a job that never ends at 20 pages.</summary>
        internal static PreviewPageInfo[] Preview(PrintDocument document)
        {
            PreviewPrintController controller = new PreviewPrintController();
            document.PrintController = controller;
            int pages = 0;
            // The handler is added after the document was built, so it runs after any handlers
            // already attached and sees the HasMorePages they set. Because of &&, the counter only
            // moves on pages that ask for more. On the 20th such page Cancel ends the job, so a
            // preview never passes 20 pages. The tests' upper bound of 19 makes a job that reaches
            // the guard count as a failure.
            document.PrintPage += (sender, args) => args.Cancel = args.HasMorePages && ++pages >= 20;
            document.Print();
            return controller.GetPreviewPageInfo();
        }

        /// <summary>
        /// Preview pages are metafiles, so each is drawn into a Bitmap before GetPixel is used.
        /// Every second row and every column is checked. A pixel counts as ink when it is not fully
        /// transparent and its red value is below 64. A white or transparent page returns false.
        /// </summary>
        internal static bool HasInk(Image page)
        {
            using (Bitmap bitmap = new Bitmap(page))
                for (int y = 0; y < bitmap.Height; y += 2)
                    for (int x = 0; x < bitmap.Width; ++x)
                        if (bitmap.GetPixel(x, y).A > 0 && bitmap.GetPixel(x, y).R < 64)
                            return true;
            return false;
        }

        [Fact]
        public void PealPrintsOnOnePageThenItsBandSummary()
        {
            using (DatabaseManager database = Database(150))
            using (PealUI window = PealUITests.Open(database, DucoWindowState.VIEW))
            {
                // The non-public instance method is found by name. If it is renamed, GetMethod
                // returns null and Invoke throws.
                PrintDocument document = (PrintDocument)typeof(PealUI).GetMethod("PrintDocument", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
                PreviewPageInfo[] pages = Preview(document);
                // With 150 peals in tower 1, at least three pages are expected: the peal itself,
                // then a band summary over two or more pages. The limit of 19 stays below the
                // Preview guard.
                Assert.InRange(pages.Length, 3, 19);
                Assert.True(HasInk(pages[0].Image));
                Assert.True(HasInk(pages[pages.Length - 1].Image));
            }
        }

        [Fact]
        public void PealPrintsItsBandSurnameFirstWhereThePrintSettingAsks()
        {
            using (DatabaseManager database = Database(1))
            {
                // Both settings are written before a new window opens, and each call builds its
                // own document. Each image therefore reflects only the pair of values passed in.
                // Its PNG bytes are returned so pages can be compared exactly.
                Func<string, string, byte[]> firstPage = (printSurnameFirst, surnameFirst) =>
                {
                    database.Settings()->Data.Set("PrintSurnameFirst", printSurnameFirst);
                    database.Settings()->Data.Set("SurnameFirst", surnameFirst);
                    using (PealUI window = PealUITests.Open(database, DucoWindowState.VIEW))
                    using (System.IO.MemoryStream png = new System.IO.MemoryStream())
                    {
                        PrintDocument document = (PrintDocument)typeof(PealUI).GetMethod("PrintDocument", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
                        Preview(document)[0].Image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                        return png.ToArray();
                    }
                };
                byte[] forenameFirst = firstPage("False", "False");
                // Changing SurnameFirst alone must leave the printed page byte for byte the same,
                // while PrintSurnameFirst must change it. The check relies on identical input
                // rendering identically.
                Assert.Equal(forenameFirst, firstPage("False", "True"));
                Assert.NotEqual(forenameFirst, firstPage("True", "False"));
            }
        }

        [Fact]
        public void BandSummaryRunsOverSeveralPagesAndEnds()
        {
            using (DatabaseManager database = Database(150))
            {
                ObjectId towerId = new ObjectId(1);
                // The tower is tower 1, where the 150 peals were rung.
                using (BandStats form = new BandStats(database, &towerId))
                {
                    // Showing the form raises its Load event before the ringers list is read and
                    // selected.
                    form.Show();
                    ListBox ringers = (ListBox)typeof(BandStats).GetField("ringersCtrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // Every ringer is selected so the summary covers the whole band.
                    for (int i = 0; i < ringers.Items.Count; ++i)
                        ringers.SetSelected(i, true);
                    PrintDocument document = (PrintDocument)typeof(BandStats).GetMethod("NewDocument", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                    PreviewPageInfo[] pages = Preview(document);
                    Assert.InRange(pages.Length, 2, 19);
                    Assert.True(HasInk(pages[pages.Length - 1].Image));
                }
            }
        }
    }
}
