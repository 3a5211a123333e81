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
        private const string FileFilter = "Duco databases (*.duc)|*.duc";

        private readonly DatabaseManager database;
        private ImportExportProgressWrapper* progressWrapper;
        private readonly string startFile;
        private bool closeAfterSave;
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
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripProgressBar progressBar;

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
            fileMenu.DropDownItems.AddRange(new ToolStripItem[] { newCmd, openCmd, saveCmd, saveAsCmd, new ToolStripSeparator(), exitCmd });
            fileMenu.DropDownItems.Insert(fileMenu.DropDownItems.IndexOf(saveAsCmd) + 1, new ToolStripMenuItem("&Import...", null, ImportCmd_Click));
            pealsMenu = new ToolStripMenuItem("&Peals");
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("&Browse", null, (sender, e) => ShowChild(new PealUI(database, DucoWindowState.VIEW)), Keys.Control | Keys.P));
            pealsMenu.DropDownItems.Add(new ToolStripMenuItem("&New", null, (sender, e) => ShowChild(new PealUI(database, DucoWindowState.NEW))));
            ringersMenu = new ToolStripMenuItem("&Ringers");
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("&Browse", null, (sender, e) => ShowRinger(true)));
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("&New", null, (sender, e) => ShowRinger(false)));
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("&Search...", null, (sender, e) => ShowChild(new RingerSearchUI(database, false))));
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("Ringers with &errors...", null, (sender, e) => ShowChild(new RingerSearchUI(database, true))));
            ringersMenu.DropDownItems.Add(new ToolStripMenuItem("&Replace...", null, (sender, e) => ShowChild(new ReplaceRingerUI(database))));
            menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, pealsMenu, ringersMenu });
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
            if (!string.IsNullOrEmpty(startFile))
            {
                OpenDatabase(startFile);
            }
        }

        /// <summary>Shows a screen inside the main window.</summary>
        public void ShowChild(Form child)
        {
            child.MdiParent = this;
            child.Show();
        }

        /// <summary>Shows the first ringer, or a window for a new one.</summary>
        private void ShowRinger(bool browse)
        {
            ObjectId id = new ObjectId();
            if (!browse)
                ShowChild(new RingerUI(database, &id));
            else if (database.FirstRinger(&id, false))
                RingerUI.ShowRinger(database, this, &id);
        }

        private void UpdateTitle()
        {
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
            if (answer == DialogResult.Yes)
            {
                closeAfterSave = closeWhenSaved;
                SaveCmd_Click(this, EventArgs.Empty);
                return false;
            }
            return answer == DialogResult.No;
        }

        private void NewCmd_Click(object sender, EventArgs e)
        {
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
                using (CSVImportSettingsUI settingsUI = new CSVImportSettingsUI())
                {
                    settingsUI.ShowDialog(this);
                }
            }
            database.DeleteDatabase();
            database.CreateDatabase(true);
            UpdateTitle();
            statusLabel.Text = "Importing " + Path.GetFileName(fileName) + " (" + importer.FileType() + ")";
            importer.StartImport();
        }

        void WinRkImportProgressCallback.Initialised(WinRkImportProgressCallback.TImportStage stage)
        {
            progressBar.Value = 0;
            progressBar.Visible = true;
        }

        void WinRkImportProgressCallback.Step(int progressPercent)
        {
            progressBar.Value = Math.Min(progressPercent, progressBar.Maximum);
        }

        /// <summary>Editing works again, and the imported performances show in the peal window.</summary>
        void WinRkImportProgressCallback.Complete(bool cancelled)
        {
            progressBar.Visible = false;
            importer.Dispose();
            importer = null;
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
            if (database.Filename().Length == 0)
            {
                SaveAsCmd_Click(sender, e);
                return;
            }
            bool fileNameValid = false;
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
                    closeAfterSave = false;
                }
            }
        }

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
            if (disposing)
            {
                database.Dispose();
            }
            ImportExportProgressWrapper.Delete(progressWrapper);
            progressWrapper = null;
            base.Dispose(disposing);
        }

        public void InitialisingImportExport(bool internalising, uint versionNumber, ulong totalNumberOfObjects)
        {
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
            if (!internalising && closeAfterSave)
            {
                Close();
            }
        }

        /// <summary>A file that could not be read leaves a new, empty database.</summary>
        public void ImportExportFailed(bool internalising, int errorCode)
        {
            progressBar.Visible = false;
            closeAfterSave = false;
            string fileName = database.Filename();
            if (internalising)
            {
                database.DeleteDatabase();
                database.CreateDatabase(true);
            }
            statusLabel.Text = (internalising ? "Could not open " : "Could not save ") + Path.GetFileName(fileName);
            UpdateTitle();
            SoundUtils.PlayErrorSound();
            MessageBox.Show(this, statusLabel.Text + (errorCode == RingingDatabaseData.ErrorNotADatabase ? ": it is not a database." : "."), "Database error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
