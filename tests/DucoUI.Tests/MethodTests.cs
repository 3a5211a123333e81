using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The method editor and its line drawing, selecting a method, and the place-notation rules they rest on.</summary>
    [Collection("Forms")]
    public unsafe class MethodTests : IDisposable
    {
        private readonly DatabaseManager database = new DatabaseManager(null);

        public MethodTests() => database.CreateDatabase(true);

        public void Dispose() => database.Dispose();

        private static T Find<T>(Control root, string name) where T : Control => PealUITests.Find<T>(root, name);

        /// <summary>
        /// The notation defaults to empty, and the new method's id is returned.
        /// </summary>
        internal static uint AddMethod(DatabaseManager database, string name, string type, uint order, string notation = "")
        {
            return PealFeesTests.Add(r => database.AddMethod((Method*)r), new MethodData { name = name, type = type, order = order, placeNotation = notation });
        }

        private static MethodData Stored(DatabaseManager database, uint id) => (MethodData)database.Database()->methods.Data.FindObject(id);

        /// <summary>Opens the method window as the main window does, and waits for its drawing.</summary>
        private MethodUI Open(uint id)
        {
            ObjectId methodId = new ObjectId(id);
            MethodUI.ShowMethod(database, null, &methodId);
            // Last picks the newest method window if another one is open.
            MethodUI window = Application.OpenForms.OfType<MethodUI>().Last();
            WaitForDrawing(window);
            return window;
        }

        /// <summary>Lets the line drawing run; returns the picture, or null where none was drawn.</summary>
        private static Bitmap WaitForDrawing(MethodUI window)
        {
            BackgroundWorker worker = (BackgroundWorker)typeof(MethodUI).GetField("lineGenerator", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            // The loop also keeps pumping until some form is open, up to the 20-second limit.
            for (DateTime end = DateTime.Now.AddSeconds(20); (worker.IsBusy || Application.OpenForms.Count == 0) && DateTime.Now < end;)
                Application.DoEvents();
            Application.DoEvents();
            // The image is null when no drawing was made, for example for a method without
            // notation.
            return (Bitmap)Find<PictureBox>(window, "methodPicture").Image;
        }

        private static bool Blue(Bitmap image, float x, float y)
        {
            // Drawn at 3 pixels a unit: a place is 6 units from 7.5, a row 3 units below 10.
            Color pixel = image.GetPixel((int)Math.Round(x * 3), (int)Math.Round(y * 3));
            // A pixel counts as line blue only when blue is strong and both red and green are
            // weak.
            return pixel.B > 150 && pixel.R < 150 && pixel.G < 150;
        }

        [Fact]
        public void NotationsOfKnownMethodsGiveTheirLeadEndsAndLeads()
        {
            PlaceNotationData cambridge = new PlaceNotationData("x38x14x1258x36x14x58x16x78,12", 8);
            Assert.True(cambridge.Valid);
            // There are 16 changes before the comma. Mirrored without the last one they give 31,
            // and "12" makes 32.
            Assert.Equal(32, cambridge.LeadLength);
            Assert.Equal("15738264", cambridge.LeadEnd());
            // The lead end moves all seven bells other than the treble in one cycle, so it takes 7
            // leads to come round.
            Assert.Equal(7u, cambridge.NumberOfLeads());
            PlaceNotationData grandsire = new PlaceNotationData("3,1.5.1.5.1", 5);
            // Each part is mirrored: "3" stays 1 change and "1.5.1.5.1" becomes 9, giving 10.
            Assert.Equal(10, grandsire.LeadLength);
            Assert.Equal("12534", grandsire.LeadEnd());
            Assert.Equal(3u, grandsire.NumberOfLeads());
            // With no comma, nothing is mirrored, so the 12 changes are taken as written.
            PlaceNotationData stedman = new PlaceNotationData("3.1.7.3.1.3.1.3.7.1.3.1", 7);
            Assert.Equal(12, stedman.LeadLength);
            Assert.Equal("6347251", stedman.LeadEnd());
            Assert.Equal(7u, stedman.NumberOfLeads());
        }

        [Fact]
        public void SymmetricPartsAndImpliedPlacesGiveTheSameChanges()
        {
            string[] plainBob = { "-16-16-16,12", "x1x1x1,2", "&x1x1x1,+2", "X.16.X.16.X.16.X.16.X.16.X.12" };
            foreach (string notation in plainBob)
            {
                PlaceNotationData parsed = new PlaceNotationData(notation, 6);
                Assert.True(parsed.Valid, notation);
                // A cross with no places is written "x". Places at the outer bells are implied, so
                // "1" on six bells becomes "16" and "2" becomes "12".
                Assert.Equal("x16x16x16x16x16x12", string.Concat(parsed.Changes.Select(places => places.Length == 0 ? "x" : string.Concat(places))));
                Assert.Equal("135264", parsed.LeadEnd());
                // The lead end cycles the five working bells, so there are 5 leads.
                Assert.Equal(5u, parsed.NumberOfLeads());
            }
        }

        [Fact]
        public void NotationsThatAreNotChangesOfTheStageAreInvalid()
        {
            // Each of these fails: it is empty, has a place beyond six bells, leaves a bell with
            // no partner to swap with, or has a third part.
            foreach (string notation in new[] { "", "x17x16,12", "x13x16,12", "x1x1x1,2,y" })
                Assert.False(new PlaceNotationData(notation, 6).Valid, notation);
            // A cross cannot be made on an odd number of bells.
            Assert.False(new PlaceNotationData("x1", 5).Valid);
            Assert.True(new PlaceNotationData("5.1.5.1.5,125", 5).Valid);
        }

        [Fact]
        public void NewMethodIsSavedAndItsPlainCourseDrawnFromItsNotation()
        {
            MethodUI window = new MethodUI(database, DucoWindowState.create);
            window.Show();
            Application.DoEvents();
            Find<ComboBox>(window, "nameEditor").Text = "Plain";
            Find<ComboBox>(window, "typeEditor").Text = "Bob";
            Find<ComboBox>(window, "orderEditor").Text = "Minor";
            Find<TextBox>(window, "placeNotationEditor").Text = "x16x16x16,12";
            Find<Button>(window, "saveBtn").PerformClick();
            Assert.Equal("x16x16x16,12", Stored(database, 1).placeNotation);
            // Typing "Minor" stores order 6.
            Assert.Equal(6u, Stored(database, 1).order);
            Assert.True(Find<Button>(window, "editBtn").Visible);
            // Drawing starts from bell 2 instead of the treble.
            Find<NumericUpDown>(window, "drawFrom").Value = 2;
            Bitmap image = WaitForDrawing(window);
            // By hand: bell 2 starts in 2nds, the cross puts it in 1sts; the second lead starts
            // from 135264, with 2 in 4ths, one lead (6 * 6 + 9 units) to the right.
            Assert.True(Blue(image, 13.5f, 10));
            Assert.True(Blue(image, 7.5f, 13));
            Assert.True(Blue(image, 45 + 3 * 6 + 7.5f, 10));
            Assert.False(Blue(image, 45 + 1 * 6 + 7.5f, 10));
            // Five leads of 45 units plus the 7.5 margin, at 3 pixels a unit: (5 * 45 + 7.5) * 3 =
            // 697.5, stored as 697.
            Assert.Equal((int)((5 * 45 + 7.5) * 3), image.Width);
            window.Close();
        }

        [Fact]
        public void BackgroundLinesAreDrawnWhereTheSettingShowsThem()
        {
            uint id = AddMethod(database, "Plain", "Bob", 6, "x16x16x16,12");
            foreach (bool shown in new[] { true, false })
            {
                // The setting is stored as the text "True" or "False".
                database.Settings()->Data.Set("ShowGridLines", shown.ToString());
                using (MethodUI window = Open(id))
                {
                    // Sixths' line, two rows down, where neither the treble nor the bell drawn is.
                    Bitmap image = WaitForDrawing(window);
                    // Pixel 48 is 16 units down, which is 10 + 2 * 3, two rows. Pixels 111 to 114
                    // are about 37 to 38 units across, which is sixths at 7.5 + 5 * 6. Any shade
                    // short of white counts as a line.
                    Assert.Equal(shown, Enumerable.Range(111, 4).Any(x => image.GetPixel(x, 48).R < 250));
                }
            }
        }

        [Fact]
        public void BrowseEditAndSaveAMethod()
        {
            uint first = AddMethod(database, "Cambridge", "Surprise", 8, "x38x14x1258x36x14x58x16x78,12");
            AddMethod(database, "Yorkshire", "Surprise", 8);
            using (MethodUI window = Open(first))
            {
                Assert.NotNull(Find<PictureBox>(window, "methodPicture").Image);
                Find<Button>(window, "nextBtn").PerformClick();
                Assert.Equal("Yorkshire", Find<ComboBox>(window, "nameEditor").Text);
                // Yorkshire was added without notation, so no picture is drawn.
                Assert.Null(WaitForDrawing(window));
                Find<Button>(window, "editBtn").PerformClick();
                Find<TextBox>(window, "placeNotationEditor").Text = "x38x14x58x16x12x38x14x78,12";
                // The typed notation is drawn before it is saved.
                Assert.NotNull(WaitForDrawing(window));
                Find<Button>(window, "saveBtn").PerformClick();
                Assert.Equal("x38x14x58x16x12x38x14x78,12", Stored(database, 2).placeNotation);
                Assert.True(database.NothingInEditMode());
                // Cancelled, the changes kept: the method stays locked for this edit until they are lost.
                Find<Button>(window, "editBtn").PerformClick();
                Find<TextBox>(window, "placeNotationEditor").Text = "x38x14x58x16,12";
                // The question blocks the click, so its answer is armed before the button is
                // pressed.
                PealUITests.Answer("No");
                Find<Button>(window, "cancelBtn").PerformClick();
                Assert.False(database.NothingInEditMode());
                PealUITests.Answer("Yes");
                Find<Button>(window, "cancelBtn").PerformClick();
                Assert.True(database.NothingInEditMode());
                Find<Button>(window, "startBtn").PerformClick();
                Assert.Equal("Cambridge", Find<ComboBox>(window, "nameEditor").Text);
            }
        }

        [Fact]
        public void InvalidNotationCannotBeTyped()
        {
            uint id = AddMethod(database, "Plain", "Bob", 6, "x16x16x16,12");
            using (MethodUI window = Open(id))
            {
                Find<Button>(window, "editBtn").PerformClick();
                MethodInfo keyDown = typeof(MethodUI).GetMethod("NotationEditor_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo keyPress = typeof(MethodUI).GetMethod("NotationEditor_KeyPressed", BindingFlags.NonPublic | BindingFlags.Instance);
                // Every press uses the same '?' character, so only the key down before it decides
                // whether the press is refused.
                foreach (var key in new[] { new { code = Keys.I, refused = true }, new { code = Keys.OemQuestion, refused = true }, new { code = Keys.E, refused = false }, new { code = Keys.D1, refused = false }, new { code = Keys.OemMinus, refused = false } })
                {
                    keyDown.Invoke(window, new object[] { null, new KeyEventArgs(key.code) });
                    KeyPressEventArgs press = new KeyPressEventArgs('?');
                    keyPress.Invoke(window, new object[] { null, press });
                    Assert.Equal(key.refused, press.Handled);
                }
                Find<Button>(window, "cancelBtn").PerformClick();
            }
        }

        [Fact]
        public void PrintPreviewShowsTheMethodOnOnePage()
        {
            uint id = AddMethod(database, "Cambridge", "Surprise", 8, "x38x14x1258x36x14x58x16x78,12");
            using (MethodUI window = Open(id))
            {
                PrintDocument document = (PrintDocument)typeof(MethodUI).GetMethod("NewDocument", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
                PreviewPageInfo[] pages = PrintTests.Preview(document);
                Assert.Single(pages);
                Assert.True(PrintTests.HasInk(pages[0].Image));
            }
        }

        [Fact]
        public void PealEditorsMethodButtonOpensTheMethodOrLetsOneBeChosen()
        {
            // The added peal rings Cambridge, so in view mode the button opens that method.
            PealUITests.AddPeals(database, new DateTime(2020, 1, 4));
            AddMethod(database, "Plain", "Bob", 6, "x16x16x16,12");
            using (PealUI peal = PealUITests.Open(database, DucoWindowState.VIEW))
            {
                Find<Button>(peal, "findMethodBtn").PerformClick();
                MethodUI opened = Application.OpenForms.OfType<MethodUI>().Single();
                Assert.Equal("Cambridge", Find<ComboBox>(opened, "nameEditor").Text);
                opened.Close();
                Find<Button>(peal, "editBtn").PerformClick();
                // An emptied method box makes the button open the selector instead, and it is
                // answered by the timer.
                Find<ComboBox>(peal, "methodEditor").Text = "";
                Timer choose = new Timer { Interval = 200 };
                choose.Tick += (sender, e) =>
                {
                    SelectMethodUI selector = Application.OpenForms.OfType<SelectMethodUI>().FirstOrDefault();
                    if (selector == null)
                        return;
                    choose.Stop();
                    ComboBox methods = Find<ComboBox>(selector, "methodSelector");
                    methods.SelectedIndex = methods.Items.IndexOf("Plain Bob Minor");
                    Find<Button>(selector, "acceptBtn").PerformClick();
                };
                choose.Start();
                Find<Button>(peal, "findMethodBtn").PerformClick();
                Assert.Equal("Plain Bob Minor", Find<ComboBox>(peal, "methodEditor").Text);
                // "Yes" lets the cancel discard the chosen method and end the edit.
                PealUITests.Answer("Yes");
                Find<Button>(peal, "cancelBtn").PerformClick();
            }
        }
    }
}
