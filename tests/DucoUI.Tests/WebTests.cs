/*
 * Runs the program's web features against an HttpListener on a free local port. The listener
 * answers each path with the page a test set through Page and records every path and query. The
 * constructor gives the database a configuration in a temporary file and points the BellBoardURL
 * setting at the listener. Serve re-arms itself for each request and shares pages and requests
 * with the test thread under one lock. Tests drive the windows, pumping messages with WaitFor
 * while background work and browser loads finish, then check the stored peals and the requests
 * made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using Duco;
using Xunit;

namespace DucoUI.Tests
{
    /// <summary>The web jobs, against a site on this machine that answers each path with the page the test gives.</summary>
    [Collection("Forms")]
    public unsafe class WebTests : IDisposable
    {
        /// <summary>
        /// A performance with a tower base id, a tenor given with its key, a duration, two ringers
        /// flagged as conductors, a second ringer on bell 6, two footnotes and a reference.
        /// </summary>
        private const string Performance = @"<performance id=""2101""><association>Kent County Association</association>
<place towerbase-id=""2345""><place-name type=""place"">Canterbury</place-name><place-name type=""dedication"">St Stephen</place-name><place-name type=""county"">Kent</place-name><ring type=""tower"" tenor=""12-2-20 in F""/></place>
<date>2026-03-14</date><duration>2h 58m</duration><title><changes>5040</changes> <method>Cambridge Surprise Minor</method></title><composer>John Bloggs</composer>
<ringers><ringer bell=""1"">Ann Smith</ringer><ringer bell=""2"" conductor=""true"">Bob Green</ringer><ringer bell=""3"">Cat White</ringer><ringer bell=""4"">Dan Black</ringer>
<ringer bell=""5"">Eve Gray</ringer><ringer bell=""6"" conductor=""true"">Tom Reed</ringer><ringer bell=""6"">James Hill</ringer></ringers>
<footnote>First peal on the bells.</footnote><footnote>For Margaret's birthday.</footnote><rwref>2026/1412</rwref></performance>";

        /// <summary>
        /// A second performance on handbells, with one ringer on a pair of bells. It serves as
        /// another search result and as the export page of the reference update.
        /// </summary>
        private const string Other = @"<performance id=""2102""><place><place-name type=""place"">Oxford</place-name><place-name type=""dedication"">St Giles</place-name><ring type=""hand""/></place>
<date>2026-09-05</date><title><changes>5040</changes> <method>Plain Bob Major</method></title><ringers><ringer bell=""1-2"">Ann Smith</ringer></ringers></performance>";

        private readonly DatabaseManager database = new DatabaseManager(null);
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> pages = new Dictionary<string, string>();
        private readonly List<string> requests = new List<string>();
        private readonly string site;
        /// <summary>
        /// A temporary file for the configuration, so settings the tests write never reach the
        /// default configuration.
        /// </summary>
        private readonly string configFile = Path.GetTempFileName();

        public WebTests()
        {
            database.CreateDatabase(true);
            // The configuration is rebuilt on the temporary file before any setting is written.
            database.Config()->Destruct();
            database.Config()->Construct(configFile);
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Starts at a random port and moves up one at a time until Start succeeds. A taken
            // port throws HttpListenerException, which is ignored. The prefix list is cleared each
            // time so only the current address is kept.
            for (int port = new Random().Next(20000, 60000); !listener.IsListening; ++port)
            {
                site = "http://127.0.0.1:" + port + "/";
                listener.Prefixes.Clear();
                listener.Prefixes.Add(site);
                try { listener.Start(); } catch (HttpListenerException) { }
            }
            listener.BeginGetContext(Serve, null);
            // The program's site requests reach the listener through this setting, as the recorded
            // paths in the tests show.
            database.Settings()->Data.Set("BellBoardURL", site + "view.php?id=");
        }

        public void Dispose()
        {
            listener.Close();
            database.Dispose();
            File.Delete(configFile);
        }

        /// <summary>Answers a request with the page given for its path, and keeps the request.</summary>
        private void Serve(IAsyncResult result)
        {
            HttpListenerContext context;
            // Once Dispose closes the listener, the pending accept ends with an exception, and
            // returning here stops the loop.
            try { context = listener.EndGetContext(result); } catch (Exception) { return; }
            // The next accept starts before this request is answered, so requests arriving
            // meanwhile are picked up.
            listener.BeginGetContext(Serve, null);
            string page;
            // One lock, on pages, guards both collections. Serve runs on a listener thread while
            // the test thread sets pages and reads requests.
            lock (pages)
            {
                requests.Add(context.Request.Url.PathAndQuery);
                // Pages are keyed by path alone, while the request is recorded with its query. So
                // the page set for /export.php answers /export.php?id=2101.
                pages.TryGetValue(context.Request.Url.AbsolutePath, out page);
            }
            byte[] body = Encoding.UTF8.GetBytes(page ?? "Not found");
            // A path with no page gets status 404 and a plain text body.
            context.Response.StatusCode = page == null ? 404 : 200;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private void Page(string path, string page)
        {
            lock (pages)
                pages[path] = page;
        }

        private string[] Requests()
        {
            lock (pages)
                return requests.ToArray();
        }

        /// <summary>
        /// Pumps messages until done is true or 20 seconds pass, then asserts it, so background
        /// work and browser loads posted to this thread can finish.
        /// </summary>
        internal static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(done());
        }

        private uint AddRinger(string forename, string surname, params RingerName[] laterNames)
        {
            RingerData ringer = new RingerData { forename = forename, surname = surname };
            ringer.names.AddRange(laterNames);
            return PealFeesTests.Add(r => database.AddRinger((Ringer*)r), ringer);
        }

        private PealData StoredPeal(uint id) => (PealData)database.Database()->peals.Data.FindObject(id);

        /// <summary>Searches in the search window; the results' places.</summary>
        private static string[] Search(BellboardSearchUI window)
        {
            PealUITests.Find<Button>(window, "searchBtn").PerformClick();
            WaitFor(() => PealUITests.Find<Button>(window, "searchBtn").Enabled);
            // Waits on the search button, which is off while a search runs, then returns each
            // row's location cell.
            return PealUITests.Find<DataGridView>(window, "results").Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["locationColumn"].Value).ToArray();
        }

        /// <summary>Ticks the row's box as a click does, editing its cell, then presses Import.</summary>
        private static void Import(BellboardSearchUI window, int row)
        {
            DataGridView grid = PealUITests.Find<DataGridView>(window, "results");
            // The cell is made current and put in edit mode so its editing value can be set to
            // checked. The private click handler is then invoked by reflection as a click would.
            grid.CurrentCell = grid.Rows[row].Cells["importColumn"];
            grid.BeginEdit(false);
            ((IDataGridViewEditingCell)grid.CurrentCell).EditingCellFormattedValue = CheckState.Checked;
            typeof(BellboardSearchUI).GetMethod("results_CellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(window, new object[] { grid, new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, row) });
            PealUITests.Find<Button>(window, "importBtn").PerformClick();
        }

        [Fact]
        public void SearchByRingerListsTheSitesPerformancesAndImportingOneOpensTheEditorWithTheUnknownMarked()
        {
            AddRinger("Ann", "Smith");
            AddRinger("Tom", "Reed");
            Page("/search.php", "<performances>" + Performance + Other + "</performances>");
            Page("/export.php", Performance);
            using (BellboardSearchUI window = new BellboardSearchUI(database))
            {
                window.Show();
                PealUITests.Find<TextBox>(window, "ringerName").Text = "Ann Smith";
                Assert.Equal(new[] { "St Stephen, Canterbury, Kent", "St Giles, Oxford" }, Search(window));
                // Only one request is made. The ringer name is escaped with %20, and a date_from
                // parameter follows.
                Assert.StartsWith("/search.php?ringer=Ann%20Smith&date_from=", Requests().Single());

                Import(window, 0);
                // Importing the ticked first row fetches the export page with that performance's
                // id.
                Assert.Equal("/export.php?id=2101", Requests().Last());
                using (PealUI editor = Application.OpenForms.OfType<PealUI>().Single())
                {
                    Assert.Equal("St Stephen, Canterbury, Kent", PealUITests.Find<ComboBox>(editor, "towerEditor").Text);
                    // The tower and method are not in the database, so their boxes are marked
                    // light pink.
                    Assert.Equal(Color.LightPink, PealUITests.Find<ComboBox>(editor, "towerEditor").BackColor);
                    Assert.Equal(Color.LightPink, PealUITests.Find<ComboBox>(editor, "methodEditor").BackColor);
                    // Six rows, one per bell. The second name on bell 6 is not among these texts.
                    Assert.Equal(new[] { "Ann Smith", "Bob Green", "Cat White", "Dan Black", "Eve Gray", "Tom Reed" }, PealUITests.Rows(editor).Select(row => row.RingerText()));
                    PealUITests.Find<TabControl>(editor, "tabControl1").SelectedIndex = 1;
                    // The button that creates the missing ringers is on the second tab. Saving
                    // afterwards leaves no validation message.
                    PealUITests.Find<Button>(editor, "createMissingRingersBtn").PerformClick();
                    PealUITests.Find<Button>(editor, "saveBtn").PerformClick();
                    Assert.Equal("", PealUITests.Validation(editor));
                }
                PealData peal = StoredPeal(1);
                Assert.Equal("2101", peal.bellBoardId);
                Assert.Equal("St Stephen, Canterbury, Kent", ((TowerData)database.Database()->towers.Data.FindObject(peal.towerId)).FullName());
                Assert.Equal("Kent County Association", ((AssociationData)database.Database()->associations.Data.FindObject(peal.associationId)).name);
                // Seven people in all: six ringers and one strapper.
                Assert.Equal(7, peal.ringers.Count(ringer => ringer.ringerId != ObjectId.InvalidId) + peal.ringers.Count(ringer => ringer.strapperId != ObjectId.InvalidId));
                // The result row now carries the id of the new peal.
                Assert.Equal(1u, (uint)PealUITests.Find<DataGridView>(window, "results").Rows[0].Cells["DucoId"].Value);
            }
        }

        [Fact]
        public void ImportingAPerformanceThatMayBeInTheDatabaseAsksAndAcceptGivesThePealTheSiteIdOnce()
        {
            // An existing peal on the same day, at a tower with the same name and place, with the
            // same changes. The import therefore asks whether it is that peal.
            uint tower = PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "St Stephen", city = "Canterbury" });
            PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { date = new PerformanceDate(new DateTime(2026, 3, 14)), towerId = tower, changes = 5040 });
            Page("/search.php", "<performances>" + Performance + Other + "</performances>");
            Page("/export.php", Performance);
            using (BellboardSearchUI window = new BellboardSearchUI(database))
            {
                window.Show();
                Search(window);
                // Accept makes the import give the existing peal the site id, instead of opening
                // an editor or adding a peal.
                PealUITests.Answer("Accept");
                Import(window, 0);
                Assert.Equal("2101", StoredPeal(1).bellBoardId);
                Assert.Empty(Application.OpenForms.OfType<PealUI>());
                Assert.Equal(1ul, database.NumberOfObjects(TObjectType.kPeal));

                DataGridView grid = PealUITests.Find<DataGridView>(window, "results");
                // Making the second row current without ticking it, then pressing Import again,
                // fetches nothing: the export page has been requested once only.
                grid.CurrentCell = grid.Rows[1].Cells["locationColumn"];
                PealUITests.Find<Button>(window, "importBtn").PerformClick();
                Assert.Single(Requests(), request => request.StartsWith("/export.php"));
            }
        }

        [Fact]
        public void TheParserReadsFootnotesOneALineAStrapperJointConductorsAndConfirmsARingerByAnEarlierName()
        {
            uint ann = AddRinger("Ann", "Smith");
            uint tom = AddRinger("Tom", "Reed");
            uint eve = AddRinger("Eve", "Gray", new RingerName { forename = "Eve", surname = "Stone", fromDate = new PerformanceDate(new DateTime(2020, 1, 1)) });
            using (BellboardSearchUI window = new BellboardSearchUI(database))
            {
                BellboardPerformanceParser parser = new BellboardPerformanceParser();
                // Ringer matches that need confirming are asked through the window, and Yes is set
                // as the reply in advance.
                BellboardRingerParserWrapper confirm = new BellboardRingerParserWrapper(window);
                PealUITests.Answer("Yes");
                parser.Data.Read(System.Xml.Linq.XElement.Parse(Performance), database.Database()->Data, confirm);
                BellboardPerformanceParserData read = parser.Data;
                PealData peal = read.Peal;
                // The two footnotes are joined with a carriage return and line feed between them.
                Assert.Equal("First peal on the bells.\r\nFor Margaret's birthday.", peal.footnotes);
                // A duration of 2h 58m is read as 2×60 + 58 = 178 minutes.
                Assert.Equal(178u, peal.time);
                // Two ringers carry the conductor flag, so the peal is joint conducted.
                Assert.Equal(TConductorType.JOINT, peal.conductedType);
                // Only known ringers get ids, on bells 1, 5 and 6. The ringer on bell 5 matches
                // through an earlier surname, because the later name applies from before the
                // performance. That match is taken after the Yes.
                Assert.Equal(new[] { ann, eve, tom }, peal.ringers.Select(ringer => ringer.ringerId));
                Assert.True(peal.ringers.Last().conductor);
                DownloadedRinger strapper = read.missingRingers.Last();
                // The second ringer on bell 6 is kept among the missing ringers as a strapper who
                // does not conduct.
                Assert.Equal(new object[] { 6u, "James Hill", true, false }, new object[] { strapper.bell, strapper.name, strapper.strapper, strapper.conductor });
                Assert.Equal(new[] { "St Stephen, Canterbury, Kent", "6 bells", "12-2-20", "F", "2345", "Cambridge Surprise Minor", "Kent County Association" },
                    new[] { read.missingTower, read.missingRing, read.tenorWeight, read.tenorKey, read.towerbaseId, read.missingMethod, read.missingAssociation });
                Assert.Equal(new[] { "2101", "2026/1412" }, new[] { peal.bellBoardId, peal.ringingWorldReference });
                confirm.Dispose();
                parser.Destruct();
            }
        }

        [Fact]
        public void ReferenceUpdateFillsTheSiteIdsAndRingingWorldReferencesOfMatchingPeals()
        {
            // Peal 1 matches the first performance by day, tower and changes. Peal 2 already has
            // the second performance's id. Peal 3 matches neither.
            uint canterbury = PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "St Stephen", city = "Canterbury" });
            uint oxford = PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "St Giles", city = "Oxford" });
            PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { date = new PerformanceDate(new DateTime(2026, 3, 14)), towerId = canterbury, changes = 5040 });
            PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { date = new PerformanceDate(new DateTime(2026, 9, 5)), towerId = oxford, bellBoardId = "2102", handbell = true });
            PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { date = new PerformanceDate(new DateTime(2025, 1, 1)), towerId = oxford });
            // Searches find only the first performance. The export page gives the second
            // performance with a reference added.
            Page("/search.php", "<performances>" + Performance + "</performances>");
            Page("/export.php", Other.Replace("</performance>", "<rwref>2026/1633</rwref></performance>"));
            using (BellboardUpdate window = new BellboardUpdate(database))
            {
                window.Show();
                PealUITests.Find<Button>(window, "startBtn").PerformClick();
                WaitFor(() => PealUITests.Find<Button>(window, "closeBtn").Enabled);
                // Peal 1 gains the id and reference from the search, and peal 2 the reference from
                // the export, so two are updated.
                Assert.Equal("2 updated", PealUITests.Find<Label>(window, "resultLbl").Text);
            }
            // Gives the id and reference of peals 1, 2 and 3 in turn. Peal 3 is left without
            // either.
            Assert.Equal(new[] { "2101", "2026/1412", "2102", "2026/1633", "", "" },
                new[] { 1u, 2u, 3u }.SelectMany(id => new[] { StoredPeal(id).bellBoardId, StoredPeal(id).ringingWorldReference }));
            // The search for peal 1 uses its tower's place and dedication, its day as both ends of
            // the range, and the tower bell type.
            Assert.Contains("/search.php?place=Canterbury&dedication=St%20Stephen&date_from=2026-03-14&date_to=2026-03-14&bells=tower", Requests());
        }

        [Fact]
        public void UploadLoadsTheSubmissionAddressHandsTheBrowserThePealAndSavesTheIdOfItsViewAddress()
        {
            Page("/submit.php", "<form></form>");
            using (Form1 main = new Form1(null))
            {
                main.Show();
                // The main window's own database also gets the temporary configuration and the
                // listener address.
                main.Database.Config()->Destruct();
                main.Database.Config()->Construct(configFile);
                main.Database.Settings()->Data.Set("BellBoardURL", site + "view.php?id=");
                PealUITests.AddPeals(main.Database, new DateTime(2026, 5, 2));
                main.ShowChild(new PealUI(main.Database, DucoWindowState.VIEW));
                Application.DoEvents();
                ToolStripMenuItem web = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(item => item.Text == "&Web");
                web.DropDownItems.OfType<ToolStripMenuItem>().Single(item => item.Text.StartsWith("U&pload")).PerformClick();
                UploadPealUI upload = main.MdiChildren.OfType<UploadPealUI>().Single();
                ChromiumWebBrowser browser = PealUITests.Find<ChromiumWebBrowser>(upload, "chromeBrowser");
                // The upload window loads the submission page, then hands the browser one script
                // that fills the form.
                WaitFor(() => browser.Scripts.Count == 1);
                Assert.Contains("/submit.php", Requests());
                string script = browser.Scripts[0];
                // The fields the script must set: tower, date, changes, method, duration,
                // footnotes, a ringer name, and the conductor flags, on for bell 8 and off for
                // bell 7.
                foreach (string field in new[] { "'dedication', 'St Mary'", "'place', 'Town'", "'date', '2026-05-02'", "'changes', '5040'", "'method', 'Cambridge Surprise Major'", "'duration', '3h 00m'", "'footnotes', 'Footnote 5040'", "'ringer3', 'Ringer Number3'", "'conductor8', true", "'conductor7', false" })
                    Assert.Contains("setField(" + field + ");", script);

                // Browsing to a view address ends the upload. No page is set for it, so the
                // listener answers 404, yet the id in the address is stored on peal 1.
                browser.Load(site + "view.php?id=4711");
                WaitFor(() => !browser.IsLoading);
                ObjectId pealId = new ObjectId(1);
                Assert.Equal("4711", main.Database.BellboardId(&pealId));
            }
        }

        [Fact]
        public void ThePealMapLoadsAnAddressOfTheLocatedTowersTheFiltersAndDatesKeep()
        {
            // Map images are requested under this address with map/ after it.
            database.Settings()->Data.Set("MapBoxURL", site + "map/");
            // Three towers have a position. The fourth, in Kent, has none and never appears on the
            // map. Only the first tower has peals, one in each of two years.
            uint kent = PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "A", county = "Kent", latitude = 51.25, longitude = 1.5 });
            PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "B", county = "Essex", latitude = 51.75, longitude = 0.5 });
            PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "C", county = "New York", latitude = 40.5, longitude = -74 });
            PealFeesTests.Add(r => database.AddTower((Tower*)r), new TowerData { name = "D", county = "Kent" });
            foreach (int year in new[] { 2019, 2024 })
                PealFeesTests.Add(r => database.AddPeal((Peal*)r), new PealData { date = new PerformanceDate(new DateTime(year, 6, 1)), towerId = kent });
            using (PealMapUI window = new PealMapUI(database))
            {
                window.Show();
                ChromiumWebBrowser browser = PealUITests.Find<ChromiumWebBrowser>(window, "chromeBrowser");
                // Waits for the load to finish, then strips the site and map/ from the address,
                // leaving the pins and image size.
                Func<string> map = () => { WaitFor(() => !browser.IsLoading); return browser.Address.Substring(site.Length + 4); };
                // The tower with peals gets its own colour and the others share another. The
                // unplaced tower is absent, hence 3 locations.
                Assert.Equal("pin-s+dd2222(1.5,51.25),pin-s+999999(0.5,51.75),pin-s+999999(-74,40.5)/auto/800x600?access_token=", map());
                Assert.Equal("3 locations", PealUITests.Find<StatusStrip>(window, "statusStrip1").Items["statusLabel"].Text);
                // With Europe only on and the start date moved up, the New York tower is gone and
                // the first tower's pin changes colour.
                PealUITests.Find<CheckBox>(window, "europeOnly").Checked = true;
                PealUITests.Find<Button>(window, "startDateUpBtn").PerformClick();
                Assert.Equal("pin-s+3388ff(1.5,51.25),pin-s+999999(0.5,51.75)/auto/800x600?access_token=", map());
                // Hiding towers with no performances and picking Kent leaves only the first tower.
                PealUITests.Find<CheckBox>(window, "zeroPerformances").Checked = false;
                ComboBox county = PealUITests.Find<ComboBox>(window, "countySelector");
                county.SelectedIndex = county.FindStringExact("Kent");
                Assert.Equal("pin-s+3388ff(1.5,51.25)/auto/800x600?access_token=", map());
                Assert.Contains("/map/pin-s+3388ff(1.5,51.25)/auto/800x600?access_token=", Requests());
            }
        }

        [Fact]
        public void ANewerVersionOnTheSiteIsOfferedAnOlderIsNotAndIgnoreStopsLaterOffers()
        {
            DucoVersionNumber older, newer;
            // 1.10 is newer than 1.9.5, so the parts compare as numbers. No version is newer than
            // itself.
            Assert.True(DucoVersionNumber.TryParse("1.9.5", out older));
            Assert.True(DucoVersionNumber.TryParse("1.10", out newer));
            Assert.True(newer.NewerThan(older) && !older.NewerThan(newer) && !newer.NewerThan(newer));
            // The site's file gives the latest version on its first line and the setup file on its
            // second. 0.9.0 is not newer, so no offer is made.
            Page("/latestversion.txt", "0.9.0\nSetup-0.9.0.exe\n");
            database.Config()->Data.Set("UpdatesHostNameAndPath", site.Substring(7).TrimEnd('/'));
            using (Form owner = new Form())
            using (Container container = new Container())
            {
                owner.Show();
                string offer = null;
                // Any download dialog that appears has its label recorded and Ignore pressed.
                System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 50 };
                watch.Tick += (sender, e) =>
                {
                    foreach (DownloadNewVersionUI dialog in Application.OpenForms.OfType<DownloadNewVersionUI>().ToArray())
                    {
                        offer = PealUITests.Find<Label>(dialog, "newDownloadLabel").Text;
                        PealUITests.Find<Button>(dialog, "ignoreButton").PerformClick();
                    }
                };
                watch.Start();
                // Polled until it gives text, which the assert below checks.
                Func<string> message = ImportTests.AnswerMessage();
                // The container owns each check and disposes them at the end of the using block.
                container.Add(new CheckLatestVersion(owner, database, true));
                WaitFor(() => message() != null);
                Assert.Equal("Check for a new version: This is the latest version of Duco.", message());
                Assert.Null(offer);

                Page("/latestversion.txt", "99.1.0\nSetup-99.1.0.exe\n");
                container.Add(new CheckLatestVersion(owner, database, true));
                WaitFor(() => offer != null);
                Assert.Contains("99.1.0", offer);
                // Pressing Ignore stores that choice in the configuration.
                Assert.True(IgnoreVersionUpgrade.Ignored(database.Config()));

                offer = null;
                // The check made through the constructor that takes the container still fetches
                // the version file, but the ignored version is not offered again.
                CheckLatestVersion atStart = new CheckLatestVersion(container, owner, database);
                WaitFor(() => !atStart.ShowingUpgradeDialog());
                // A short pause and one more message pump give a late dialog the chance to appear
                // before offer is checked.
                Thread.Sleep(100);
                Application.DoEvents();
                watch.Stop();
                Assert.Null(offer);
                // All three checks fetched the version file.
                Assert.Equal(3, Requests().Count(request => request == "/latestversion.txt"));
            }
        }
    }
}
