/*
 * Keeps the program's one database and sends every new, open, save and import request to it, with
 * this window taking the progress callbacks for both database loading and saving and the import
 * from other programs. A load or save can still be running after its call returns, so the commands
 * check InternaliseExternaliseInProgress, and the result arrives later through
 * ImportExportComplete or ImportExportFailed, which set the status strip and title. Commands that
 * replace the database refuse while a load or save is running, then ask about unsaved changes,
 * then close every child screen. The closeAfterSave flag ties the closing prompt to the save's
 * completion callback, and importer lives from ImportFile until the import's Complete callback.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// The main window: an MDI parent that holds the program's one DatabaseManager, the menu
    /// from which the screens are opened, and a status strip that follows loading and saving.
    /// </summary>
    public unsafe class Form1 : Form, ImportExportProgressCallbackUI, WinRkImportProgressCallback
    {
        /// <summary>
        /// Shared by Open and Save As; Save As also sets DefaultExt, so a name typed as "peals" is
        /// saved as "peals.duc".
        /// </summary>
        private const string FileFilter = "Duco databases (*.duc)|*.duc";

        private readonly DatabaseManager database;
        /// <summary>
        /// Created in the constructor around this form and passed, cast, to Internalise and
        /// Externalise; Dispose deletes it whether or not disposing is true, then nulls it.
        /// </summary>
        private ImportExportProgressWrapper* progressWrapper;
        private readonly string startFile;
        /// <summary>
        /// True only while a save should close the window on success: set by choosing Yes at close
        /// or by closing during a save, and cleared by a save that fails to start, a cancelled Save
        /// As, or ImportExportFailed.
        /// </summary>
        private bool closeAfterSave;
        /// <summary>
        /// Kept as a field because the import reports back through the Complete callback, which
        /// disposes it and sets it to null.
        /// </summary>
        private GenericImport importer;

        private MenuStrip menuStrip;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem newCmd;
        private ToolStripMenuItem openCmd;
        private ToolStripMenuItem saveCmd;
        private ToolStripMenuItem saveAsCmd;
        private ToolStripMenuItem exitCmd;
        private ToolStripMenuItem pealsMenu;
        private ToolStripMenuItem ringersMenu;
        private ToolStripMenuItem methodsMenu;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem towersMenu;
        private ToolStripMenuItem webMenu;
        private readonly System.ComponentModel.Container components = new System.ComponentModel.Container();
        private ToolStripMenuItem seriesMenu;
        private ToolStripMenuItem associationsMenu;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar progressBar;

        /// <summary>
        /// The database takes this window as its callback and starts empty, so the menus work
        /// before any file is opened; the start file is opened later, in Load.
        /// </summary>
        public Form1(string fileToOpen)
        {
            startFile = fileToOpen;
            InitializeComponent();
            database = new DatabaseManager(this);
            database.CreateDatabase(true);
            progressWrapper = ImportExportProgressWrapper.Create(this);
            UpdateTitle();
        }

        public DatabaseManager Database => database;

        private void InitializeComponent()
        {
            menuStrip = new MenuStrip();
            fileMenu = new ToolStripMenuItem("&File");
            newCmd = new ToolStripMenuItem("&New", null, NewCmd_Click, Keys.Control | Keys.N);
            openCmd = new ToolStripMenuItem("&Open...", null, OpenCmd_Click, Keys.Control | Keys.O);
            saveCmd = new ToolStripMenuItem("&Save", null, SaveCmd_Click, Keys.Control | Keys.S);
            saveAsCmd = new ToolStripMenuItem("Save &As...", null, SaveAsCmd_Click);
            exitCmd = new ToolStripMenuItem("E&xit", null, (sender, e) => Close());
            fileMenu.DropDownItems.AddRange(new ToolStripItem[] { newCmd, openCmd, saveCmd, saveAsCmd, new ToolStripMenuItem("&Import...", null, ImportCmd_Click), new ToolStripSeparator(), exitCmd });
            pealsMenu = new ToolStripMenuItem("&Peals");
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("&Browse", null, (sender, e) => ShowChild(new PealUI(database, DucoWindowState.VIEW)), Keys.Control | Keys.P));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("&New", null, (sender, e) => ShowChild(new PealUI(database, DucoWindowState.NEW))));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("&Search...", null, (sender, e) => ShowChild(new PealSearchUI(database, false))));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("With &errors...", null, (sender, e) => ShowChild(new PealSearchUI(database, true))));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("&All peals", null, (sender, e) => PealTableUI.ShowAllPeals(database, this)));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("Find by &date...", null, (sender, e) => FindPealByDate()));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("&Print...", null, (sender, e) => { using (PrintPealsUI dialog = new PrintPealsUI(database)) dialog.ShowDialog(this); }));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("On this &day", null, (sender, e) => ShowChild(new OnThisDay(database))));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("Search and &replace...", null, (sender, e) => ShowChild(new SearchAndReplaceUI(database))));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("&Unpaid fees...", null, (sender, e) => ShowChild(new UnpaidPealFeesUI(database))));
            ringersMenu = new ToolStripMenuItem("&Ringers");
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("&Browse", null, (sender, e) => ShowRinger(true)));
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("&New", null, (sender, e) => ShowRinger(false)));
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("&Search...", null, (sender, e) => ShowChild(new RingerSearchUI(database, false))));
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("Ringers with &errors...", null, (sender, e) => ShowChild(new RingerSearchUI(database, true))));
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("&Replace...", null, (sender, e) => ShowChild(new ReplaceRingerUI(database))));
            methodsMenu = new ToolStripMenuItem("&Methods");
            methodsMenu.DropDownItems.Add(new ToolStripMenuItem("&Browse", null, (sender, e) => ShowFirstMethod()));
            methodsMenu.DropDownItems.Add(new ToolStripMenuItem("&New", null, (sender, e) => ShowChild(new MethodUI(database, DucoWindowState.create))));
            methodsMenu.DropDownItems.Add(new ToolStripMenuItem("Import place &notations...", null, (sender, e) => ShowChild(new ImportNotationUI(database))));
            methodsMenu.DropDownItems.Add(new ToolStripMenuItem("&Import a method...", null, (sender, e) => ShowChild(new ImportSingleMethod(database))));
            methodsMenu.DropDownItems.Add(new ToolStripMenuItem("&Stage names...", null, (sender, e) => ShowChild(new StagesUI(database))));
            toolsMenu = new ToolStripMenuItem("&Tools");
            toolsMenu.DropDownItems.Add(new ToolStripMenuItem("&Picture manager", null, (sender, e) => ShowChild(new PictureManagerUI(database))));
            toolsMenu.DropDownItems.Add(new ToolStripMenuItem("&Settings...", null, (sender, e) => ShowChild(new SettingsUI(database))));
            toolsMenu.DropDownItems.Add(new ToolStripMenuItem("&Renumber...", null, (sender, e) => Renumber()));
            toolsMenu.DropDownItems.Add(new ToolStripMenuItem("&Delete unused...", null, (sender, e) => DeleteUnused()));
            toolsMenu.DropDownItems.Add(new ToolStripMenuItem("&Merge database...", null, (sender, e) => ShowChild(new MergeUI(database))));
            towersMenu = new ToolStripMenuItem("&Towers");
            towersMenu.DropDownItems.Add(new ToolStripMenuItem("&Search...", null, (sender, e) => ShowChild(new TowerSearchUI(database, false))));
            towersMenu.DropDownItems.Add(new ToolStripMenuItem("Towers with &errors...", null, (sender, e) => ShowChild(new TowerSearchUI(database, true))));
            towersMenu.DropDownItems.Add(new ToolStripMenuItem("Rename &bells...", null, (sender, e) => { if (!(ActiveMdiChild is TowerSearchUI search && search.RenameBells())) ShowChild(new TowerSearchUI(database, false)); }));
            towersMenu.DropDownItems.Add(new ToolStripMenuItem("&Tenors from the tower data file...", null, (sender, e) => ShowChild(new ImportDoveTowerTenorUI(database))));
            webMenu = new ToolStripMenuItem("&Web");
            webMenu.DropDownItems.Add(new ToolStripMenuItem("&Search performance site...", null, (sender, e) => ShowChild(new BellboardSearchUI(database))));
            webMenu.DropDownItems.Add(new ToolStripMenuItem("&Update references...", null, (sender, e) => ShowChild(new BellboardUpdate(database))));
            webMenu.DropDownItems.Add(new ToolStripMenuItem("U&pload current peal...", null, (sender, e) => UploadCurrentPeal()));
            webMenu.DropDownItems.Add(new ToolStripMenuItem("Peal &map...", null, (sender, e) => ShowChild(new PealMapUI(database))));
            webMenu.DropDownItems.Add(new ToolStripMenuItem("&Check for a new version", null, (sender, e) => components.Add(new CheckLatestVersion(this, database, true))));
            ToolStripMenuItem statisticsMenu = new ToolStripMenuItem("&Statistics");
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("&Methods", null, (sender, e) => ShowChild(new MethodStatsUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("&Conducted", null, (sender, e) => ShowChild(new ConductedStatsUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("&Fastest and slowest", null, (sender, e) => ShowChild(new PealSpeedUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("&Lengths", null, (sender, e) => ShowChild(new PealLengthUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("Months and &years", null, (sender, e) => ShowChild(new MonthsUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("&Graphs", null, (sender, e) => ShowChild(new GraphsUI(database))));
            seriesMenu = new ToolStripMenuItem("&Series");
            seriesMenu.DropDownItems.Add(new ToolStripMenuItem("&Method series", null, (sender, e) => ShowChild(new MethodSeriesUI(database))));
            seriesMenu.DropDownItems.Add(new ToolStripMenuItem("&Search method series...", null, (sender, e) => ShowChild(new MethodSeriesSearch(database, false))));
            seriesMenu.DropDownItems.Add(new ToolStripMenuItem("Method series with &errors...", null, (sender, e) => ShowChild(new MethodSeriesSearch(database, true))));
            seriesMenu.DropDownItems.Add(new ToolStripMenuItem("&Completed series", null, (sender, e) => ShowChild(new CompletedSeriesUI(database))));
            seriesMenu.DropDownItems.Add(new ToolStripSeparator());
            seriesMenu.DropDownItems.Add(new ToolStripMenuItem("Search c&ompositions...", null, (sender, e) => ShowChild(new CompositionSearchUI(database, false))));
            seriesMenu.DropDownItems.Add(new ToolStripMenuItem("Compositions with e&rrors...", null, (sender, e) => ShowChild(new CompositionSearchUI(database, true))));
            associationsMenu = new ToolStripMenuItem("&Associations");
            associationsMenu.DropDownItems.Add(new ToolStripMenuItem("&Browse", null, (sender, e) => ShowFirstAssociation()));
            associationsMenu.DropDownItems.Add(new ToolStripMenuItem("&New", null, (sender, e) => ShowChild(new AssociationsUI(database, DucoWindowState.TNewWindow))));
            associationsMenu.DropDownItems.Add(new ToolStripMenuItem("&Replace...", null, (sender, e) => ShowChild(new ReplaceAssociationUI(database))));
            associationsMenu.DropDownItems.Add(new ToolStripMenuItem("&Statistics", null, (sender, e) => ShowChild(new AssociationStatsUI(database))));
            associationsMenu.DropDownItems.Add(new ToolStripMenuItem("Re&port...", null, (sender, e) => ShowChild(new AssociationReportOptions(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripSeparator());
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("&Towers circled", null, (sender, e) => ShowChild(new TowersCircledUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("Methods c&ircled", null, (sender, e) => ShowChild(new MethodsCircledUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("&Year circling", null, (sender, e) => ShowChild(new YearCirclingUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("C&hanges", null, (sender, e) => ShowChild(new ChangesCirclingUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("Method &alphabets", null, (sender, e) => ShowChild(new MethodAlphabetsUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("To&wer alphabets", null, (sender, e) => ShowChild(new TowerAlphabetsUI(database))));
            statisticsMenu.DropDownItems.Add(new ToolStripMenuItem("Alphabet com&pletions", null, (sender, e) => ShowChild(new AlphabetsUI(database))));
            menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, pealsMenu, ringersMenu, methodsMenu, seriesMenu, towersMenu, associationsMenu, statisticsMenu, webMenu, toolsMenu });
            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            progressBar = new ToolStripProgressBar { Visible = false };
            statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel, progressBar });
            IsMdiContainer = true;
            MainMenuStrip = menuStrip;
            Controls.Add(statusStrip);
            Controls.Add(menuStrip);
            ClientSize = new System.Drawing.Size(900, 650);
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            Load += Form1_Load;
            FormClosing += Form1_FormClosing;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // A null or empty start file keeps the empty database made in the constructor.
            new CheckLatestVersion(components, this, database);
            if (!string.IsNullOrEmpty(startFile))
            {
                OpenDatabase(startFile);
            }
        }

        /// <summary>Shows a screen inside the main window.</summary>
        public void ShowChild(Form child)
        {
            // Setting MdiParent before Show opens the screen inside this window, which is what
            // CloseChildWindows relies on to close it before the database is replaced.
            child.MdiParent = this;
            child.Show();
        }

        /// <summary>Opens the upload of the peal shown in the active peal window.</summary>
        private void UploadCurrentPeal()
        {
            // The peal comes only from an active PealUI; any other active screen, or none, plays
            // the error sound.
            PealUI pealWindow = ActiveMdiChild as PealUI;
            if (pealWindow == null)
                SoundUtils.PlayErrorSound();
            else
                ShowChild(new UploadPealUI(database, pealWindow.CurrentPeal()));
        }

        /// <summary>Shows the first ringer, or a window for a new one.</summary>
        private void ShowRinger(bool browse)
        {
            // A new ringer gets a blank id; browsing opens a window only when FirstRinger finds a
            // ringer, and does nothing on an empty database.
            ObjectId id = new ObjectId();
            if (!browse)
                ShowChild(new RingerUI(database, &id));
            else if (database.FirstRinger(&id, false))
                RingerUI.ShowRinger(database, this, &id);
        }

        private void ShowFirstMethod()
        {
            ObjectId id = new ObjectId();
            if (database.FirstMethod(&id, false))
                MethodUI.ShowMethod(database, this, &id);
        }

        private void ShowFirstAssociation()
        {
            ObjectId id = new ObjectId();
            if (database.FirstAssociation(&id, false))
                AssociationsUI.ShowAssociation(database, this, &id);
        }

        /// <summary>Asks for a date and opens the performance rung that day.</summary>
        private void FindPealByDate()
        {
            ObjectId id = new ObjectId();
            using (InputDateQueryUI dialog = new InputDateQueryUI(database, &id, DateTime.MinValue))
            {
                // The dialog fills id through its address, and the peal opens only on OK.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    PealUI.ShowPeal(database, this, &id);
            }
        }

        /// <summary>Renumbers the database once every screen is closed, as their ids change; the list of peals follows.</summary>
        private void Renumber()
        {
            // Refused with the error sound while a load or save runs, or when any screen will not
            // close.
            if (database.InternaliseExternaliseInProgress() || !CloseChildWindows())
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            using (RenumberUI renumber = new RenumberUI(database, this))
                renumber.ShowDialog(this);
        }

        private void DeleteUnused()
        {
            bool changesMade = false;
            using (DeleteUnusedUI dialog = new DeleteUnusedUI(database, &changesMade))
                dialog.ShowDialog(this);
        }

        private void UpdateTitle()
        {
            // For example a file name of "C:\Data\peals.duc" gives "Duco - peals.duc"; an empty
            // name gives "Duco - New database".
            string name = database.Filename().Length > 0 ? Path.GetFileName(database.Filename()) : "New database";
            Text = "Duco - " + name;
        }

        /// <summary>Closes every screen; false when one will not close.</summary>
        private bool CloseChildWindows()
        {
            foreach (Form child in MdiChildren)
            {
                child.Close();
            }
            // A screen's Close can be refused, so the children are counted again afterwards: any
            // that stayed open make the result false.
            return MdiChildren.Length == 0;
        }

        /// <summary>
        /// Asks whether to save unsaved changes: true to go on without saving; a save started
        /// here can close the window when it ends.
        /// </summary>
        private bool ConfirmDiscard(bool closeWhenSaved)
        {
            if (!database.DataChanged())
            {
                return true;
            }
            DialogResult answer = MessageBox.Show(this, "Do you want to save the changes to the database?", "Unsaved changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes returns false even though a save starts, so New, Open or Import stops there;
            // with closeWhenSaved the window closes once the save completes. No returns true;
            // Cancel returns false.
            if (answer == DialogResult.Yes)
            {
                // Set before the save starts, because StartSave and a cancelled Save As clear it
                // again when no save goes ahead.
                closeAfterSave = closeWhenSaved;
                SaveCmd_Click(this, EventArgs.Empty);
                return false;
            }
            return answer == DialogResult.No;
        }

        private void NewCmd_Click(object sender, EventArgs e)
        {
            // The order matters: Cancel in ConfirmDiscard leaves the screens open, and the
            // database is only replaced once every screen built on it has closed.
            if (database.InternaliseExternaliseInProgress() || !ConfirmDiscard(false) || !CloseChildWindows())
            {
                return;
            }
            database.DeleteDatabase();
            database.CreateDatabase(true);
            statusLabel.Text = "New database";
            UpdateTitle();
        }

        private void OpenCmd_Click(object sender, EventArgs e)
        {
            if (database.InternaliseExternaliseInProgress() || !ConfirmDiscard(false) || !CloseChildWindows())
            {
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenDatabase(dialog.FileName);
                }
            }
        }

        public void OpenDatabase(string fileName)
        {
            statusLabel.Text = "Opening " + Path.GetFileName(fileName);
            // GetFullPath turns a relative name, such as one given at start-up, into a full path;
            // a false result only plays the error sound.
            if (!database.Internalise((ImportExportProgressCallback*)progressWrapper, Path.GetFullPath(fileName)))
            {
                SoundUtils.PlayErrorSound();
            }
        }

        private void ImportCmd_Click(object sender, EventArgs e)
        {
            if (database.InternaliseExternaliseInProgress() || !ConfirmDiscard(false) || !CloseChildWindows())
            {
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Other programs' data (*.csv;*.tsv;*.pbr;*.plf)|*.csv;*.tsv;*.pbr;*.plf|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ImportFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Imports another program's data as a new database: a file of a type the import can't
        /// take is refused; CSV and TSV files show their field settings first.
        /// </summary>
        public void ImportFile(string fileName)
        {
            TFileType fileType;
            using (FileTypeDetector detector = new FileTypeDetector())
            {
                fileType = detector.FileType(fileName);
            }
            NativeInstallPath installPath = new NativeInstallPath(Application.StartupPath);
            importer = new GenericImport(database, this, fileName, &installPath, fileType);
            installPath.Destruct();
            // The importer's own type name decides refusal; as this comes before DeleteDatabase, a
            // refused file leaves the current database as it was.
            if (importer.FileType() == "Unknown file type")
            {
                importer.Dispose();
                importer = null;
                SoundUtils.PlayErrorSound();
                MessageBox.Show(this, Path.GetFileName(fileName) + ": Unknown file type", "Cannot import", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (fileType == TFileType.ECSV || fileType == TFileType.EPealbaseTSV)
            {
                // The CSV settings are shown modally before the database is cleared, for CSV and
                // Pealbase TSV files only.
                using (CSVImportSettingsUI settingsUI = new CSVImportSettingsUI())
                {
                    settingsUI.ShowDialog(this);
                }
            }
            // The current database is replaced by an empty one before the import fills it.
            database.DeleteDatabase();
            database.CreateDatabase(true);
            UpdateTitle();
            statusLabel.Text = "Importing " + Path.GetFileName(fileName) + " (" + importer.FileType() + ")";
            importer.StartImport();
        }

        void WinRkImportProgressCallback.Initialised(WinRkImportProgressCallback.TImportStage stage)
        {
            // Runs for each import stage, so the bar restarts at zero every time.
            progressBar.Value = 0;
            progressBar.Visible = true;
        }

        void WinRkImportProgressCallback.Step(int progressPercent)
        {
            // ProgressBar.Value throws above Maximum, so a report of 104 with the default Maximum
            // of 100 shows 100.
            progressBar.Value = Math.Min(progressPercent, progressBar.Maximum);
        }

        /// <summary>Editing works again, and the imported performances show in the peal window.</summary>
        void WinRkImportProgressCallback.Complete(bool cancelled)
        {
            progressBar.Visible = false;
            importer.Dispose();
            importer = null;
            // Called on both cancelled and finished imports; for example a cancel after 12 peals
            // shows "Import cancelled: 12 " followed by the performance word plus "s", and no peal
            // window opens when the count is zero.
            database.ConvertComplete();
            ulong peals = database.NumberOfObjects(TObjectType.kPeal);
            statusLabel.Text = (cancelled ? "Import cancelled: " : "Imported ") + peals + " " + database.PerformanceString(false) + "s";
            if (peals > 0)
            {
                ShowChild(new PealUI(database, DucoWindowState.VIEW));
            }
        }

        private void SaveCmd_Click(object sender, EventArgs e)
        {
            // A database with no file name goes through Save As instead.
            if (database.Filename().Length == 0)
            {
                SaveAsCmd_Click(sender, e);
                return;
            }
            bool fileNameValid = false;
            // Externalise sets fileNameValid through its address, and StartSave reads both
            // results.
            StartSave(database.Externalise((ImportExportProgressCallback*)progressWrapper, &fileNameValid), fileNameValid);
        }

        private void SaveAsCmd_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = FileFilter, DefaultExt = "duc" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    bool fileNameValid = false;
                    StartSave(database.Externalise(dialog.FileName, (ImportExportProgressCallback*)progressWrapper, &fileNameValid), fileNameValid);
                }
                else
                {
                    // A cancelled Save As clears the flag so a later save does not close the
                    // window.
                    closeAfterSave = false;
                }
            }
        }

        /// <summary>
        /// When the save starts, the status shows "Saving" until the callbacks; otherwise the close
        /// is dropped and the sound plays, with the folder message only when the file name was
        /// invalid.
        /// </summary>
        private void StartSave(bool started, bool fileNameValid)
        {
            if (started)
            {
                statusLabel.Text = "Saving";
            }
            else
            {
                closeAfterSave = false;
                SoundUtils.PlayErrorSound();
                if (!fileNameValid)
                {
                    MessageBox.Show(this, "The folder to save the database in does not exist.", "Cannot save", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing during a load or save is always refused; during a save the window closes
            // itself when the save completes, and during a load the flag is cleared.
            if (database.InternaliseExternaliseInProgress())
            {
                closeAfterSave = database.ExternaliseInProgress();
                e.Cancel = true;
                return;
            }
            e.Cancel = !ConfirmDiscard(true);
        }

        protected override void Dispose(bool disposing)
        {
            // The database and components are disposed only when disposing, while the progress
            // wrapper is deleted on both paths.
            if (disposing)
            {
                components.Dispose();
                database.Dispose();
            }
            ImportExportProgressWrapper.Delete(progressWrapper);
            progressWrapper = null;
            base.Dispose(disposing);
        }

        public void InitialisingImportExport(bool internalising, uint versionNumber, ulong totalNumberOfObjects)
        {
            // Resets the bar for both loading and saving.
            progressBar.Value = 0;
            progressBar.Visible = true;
        }

        public void ObjectProcessed(bool internalising, TObjectType objectType, ObjectId* objectId, ulong objectsOfThisType, int percentComplete)
        {
            progressBar.Value = Math.Min(percentComplete, progressBar.Maximum);
        }

        public void ImportExportComplete(bool internalising)
        {
            progressBar.Visible = false;
            statusLabel.Text = (internalising ? "Opened " : "Saved ") + Path.GetFileName(database.Filename());
            UpdateTitle();
            // Close runs FormClosing again, which asks about changes only if DataChanged is still
            // true.
            if (!internalising && closeAfterSave)
            {
                Close();
            }
        }

        /// <summary>A file that could not be read leaves a new, empty database.</summary>
        public void ImportExportFailed(bool internalising, int errorCode)
        {
            // A failed save keeps the database and its changes, while a failed load leaves a new,
            // empty database.
            progressBar.Visible = false;
            closeAfterSave = false;
            // Read before the reset, so the message names the file that failed.
            string fileName = database.Filename();
            if (internalising)
            {
                database.DeleteDatabase();
                database.CreateDatabase(true);
            }
            statusLabel.Text = (internalising ? "Could not open " : "Could not save ") + Path.GetFileName(fileName);
            UpdateTitle();
            SoundUtils.PlayErrorSound();
            // For example a file that is not a database gives "Could not open peals.duc: it is not
            // a database."; any other error code ends with a full stop.
            MessageBox.Show(this, statusLabel.Text + (errorCode == RingingDatabaseData.ErrorNotADatabase ? ": it is not a database." : "."), "Database error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
