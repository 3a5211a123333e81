/*
 * Shows, browses and edits one performance held in native Duco objects, in an MDI child window
 * whose state is VIEW, EDIT, NEW or FROMDOWNLOAD. ShowPealValues fills every control from
 * currentPeal, and each editor's change handler writes back into currentPeal->Data through
 * Validate, which acts only in an editing state and not while values are being shown. Each combo
 * box is paired with a parallel id list, so a picked or typed name maps to a database id. Saving
 * first creates any tower, ring, method, association, series or composition that was typed in but
 * not found, then checks the performance and stores it. The window observes the database to keep
 * its lists and the shown performance current, takes and releases the database's edit hold around
 * editing, and frees its native peal and tower when disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

using Duco;

namespace DucoUI
{
    public partial class PealUI : System.Windows.Forms.Form, RingingDatabaseObserver
    {
        /// <summary>
        /// The designer container; Dispose disposes it, and the tool tip is created inside it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Every lookup, edit hold and write goes through this manager; PealUI_Load registers the
        /// window as its observer and ClosingEvent removes it.
        /// </summary>
        private DatabaseManager database;
        /// <summary>
        /// Decides whether change handlers write into the peal, which buttons show, and what Save
        /// does: update in EDIT, add in any other editing state.
        /// </summary>
        private DucoWindowState state;

        /// <summary>
        /// Native object owned by the window, allocated in a constructor or in PealUI_Load and
        /// freed by ReleaseNativeObjects; nearly every handler dereferences it, so it must be set
        /// before the window is used.
        /// </summary>
        unsafe private Duco.Peal* currentPeal;
        /// <summary>
        /// The tower of the shown performance, refilled by LoadTower; the ring list, the tenor
        /// label and new rings come from it.
        /// </summary>
        unsafe private Duco.Tower* currentTower;
        private PictureControl pictureCtrl;
        /// <summary>
        /// Kept between PrintPage calls so that a multi-page band summary carries on where the
        /// previous page stopped.
        /// </summary>
        DucoUI.PrintBandSummaryUtil printBandStatsUtil;

        /// <summary>
        /// Tower ids parallel to towerEditor's items: entry i is the id of item i. SelectOption and
        /// SelectedId depend on this pairing, so each list is cleared and filled together with its
        /// box. Ids are narrowed to Int16.
        /// </summary>
        private List<Int16> allTowerNames;
        /// <summary>
        /// Ring ids of currentTower, parallel to ringSelector's items and rebuilt by
        /// GenerateRingOptions whenever the tower changes.
        /// </summary>
        private List<Int16> allRingNames;
        private List<Int16> allMethodNames;
        private List<Int16> allCompositionNames;
        private List<Int16> allAssociationNames;
        private List<Int16> allSeriesNames;

        /// <summary>
        /// Set by NumericEditor_KeyDown and read by NumericEditor_KeyPressed for the same
        /// keystroke, so a rejected key's character is swallowed.
        /// </summary>
        private bool nonNumberEntered;
        private bool generatingNewMethod;
        private bool generatingNewSeries;
        private bool generatingNewComposition;
        private bool generatingNewTower;
        private bool updatingExistingTower;
        /// <summary>
        /// Set by edits and cleared when a performance is shown, saved, deleted or a cancel is
        /// confirmed; the close and cancel prompts ask only while it is true.
        /// </summary>
        private bool dataChanged;

        // If the UI was created from a downloaded peal, store temporary data about this peal here,
        // so that we can create a new tower/method if necessary.
        private bool populatingFromDownload;
        /// <summary>
        /// Set by SetMissingTowerFromDownload and read by CreateMissingTower; they stay null
        /// without a download, where an empty string is used instead.
        /// </summary>
        private string downloadTenorWeight;
        private string downloadTenorKey;
        private string downloadTowerbaseId;
        private string downloadDoveId;

        private TabControl tabControl1;
        private TabPage picturePage;

        private TextBox changesEditor;
        private TextBox timeEditor;
        private TextBox footnotesEditor;
        private TextBox multiMethodEditor;
        private ComboBox towerEditor;
        private ComboBox associationEditor;
        private ComboBox methodEditor;
        private ComboBox ringSelector;
        private GroupBox conductorGroup;
        private ComboBox composerEditor;
        private ComboBox seriesEditor;
        private ComboBox compositionEditor;
        private CheckBox handbellSelector;
        private CheckBox wrongStagesSelector;
        private CheckBox doubleHanded;
        private DateTimePicker dateEditor;
        private RadioButton jointConductor;
        private RadioButton silentConductor;
        private RadioButton singleConductor;

        private Button startBtn;
        private Button previousBtn;
        private Button back10Btn;
        private Button nextBtn;
        private Button forward10Btn;
        private Button endBtn;
        private Button editBtn;
        private Button saveBtn;
        private Button closeBtn;

        private Label ringTenorLbl;
        private RingerList ringerList;
        private TabPage otherPage;
        private Button cancelBtn;
        private Button findMethodBtn;
        private Button findTowerBtn;
        private Button deleteBtn;
        private Button createMissingRingersBtn;
        private Button findSeriesBtn;
        private Button findCompositionBtn;
        private Button pealFeesBtn;

        private ToolStripMenuItem printCmd;
        private ToolStripStatusLabel pealIdLbl;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem viewOnlineBtn;
        private ToolStripMenuItem statisticsToolStripMenuItem1;
        private ToolStripMenuItem bandStatsBtn;
        private ToolStripMenuItem pealSpeedBtn;
        private ToolStripStatusLabel validationLabel;

        private Button openBellboardBtn;
        private Label footNotesLbl;
        private Label multiMethodLbl;
        private Label label4;
        private Label label3;
        private GroupBox compositionGroup;

        private Button openRingingWorldBtn;

        private TextBox rwReference;
        private TextBox bellBoardReference;
        private CheckBox simulatedSound;
        private TextBox notesEditor;
        private CheckBox withdrawnEditor;
        private TableLayoutPanel ringerTabLayoutPanel;
        private CheckBox notable;

        private ToolTip toolTip;
        private GroupBox seriesGroup;

        /// <summary>
        /// Builds the window around a downloaded performance; the state starts as NEW and
        /// PreparePealUI changes it to FROMDOWNLOAD.
        /// </summary>
        unsafe protected PealUI(DatabaseManager theDatabase, Duco.DownloadedPeal* thePeal)
        {
            database = theDatabase;
            state = DucoWindowState.NEW;
            generatingNewMethod = false;
            generatingNewSeries = false;
            generatingNewComposition = false;
            generatingNewTower = false;
            dataChanged = false;
            // While true, UpdateValidationLabel does nothing, so the values filled in one by one
            // from the download show no error until DownloadComplete.
            populatingFromDownload = true;

            try
            {
                allTowerNames = new List<Int16>();
                allRingNames = new List<Int16>();
                allMethodNames = new List<Int16>();
                allSeriesNames = new List<Int16>();
                allCompositionNames = new List<Int16>();
                allAssociationNames = new List<Int16>();

                // Allocated in every constructor so that LoadTower always has a tower to fill.
                currentTower = new Tower();

                // InitializeComponent comes first because InitializePictureControl and
                // CreateRingersList add their controls to picturePage and ringerTabLayoutPanel,
                // which it creates.
                InitializeComponent();
                InitializePictureControl();
                SetWindowTitle();

                // A new DownloadedPeal is built from thePeal and held through a Peal pointer; this
                // new object is the one ReleaseNativeObjects frees.
                currentPeal = (Duco.Peal*)new Duco.DownloadedPeal(thePeal);

                CreateRingersList();
            }
            catch
            {
                // The form's own resources are released, then the exception reaches the caller.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Builds a view of the stored performance with this id; ShowPeal uses it.
        /// </summary>
        unsafe protected PealUI(DatabaseManager theDatabase, Duco.ObjectId* pealId)
        {
            database = theDatabase;
            state = DucoWindowState.VIEW;
            generatingNewMethod = false;
            generatingNewSeries = false;
            generatingNewComposition = false;
            generatingNewTower = false;
            dataChanged = false;
            populatingFromDownload = false;

            try
            {
                allTowerNames = new List<Int16>();
                allRingNames = new List<Int16>();
                allMethodNames = new List<Int16>();
                allSeriesNames = new List<Int16>();
                allCompositionNames = new List<Int16>();
                allAssociationNames = new List<Int16>();

                currentTower = new Tower();

                InitializeComponent();
                InitializePictureControl();
                SetWindowTitle();

                currentPeal = new Duco.Peal();
                // The result is not checked here; if the id is left invalid, PealUI_Load falls
                // back to the first performance.
                database.FindPeal(pealId, currentPeal, false);

                CreateRingersList();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// With this constructor currentPeal stays null until PealUI_Load creates an empty one; in
        /// VIEW that empty peal has an invalid id, so the first performance is shown.
        /// </summary>
        unsafe public PealUI(DatabaseManager theDatabase, DucoWindowState state)
        {
            database = theDatabase;
            this.state = state;
            currentPeal = null;
            generatingNewMethod = false;
            generatingNewSeries = false;
            generatingNewComposition = false;
            generatingNewTower = false;
            dataChanged = false;
            populatingFromDownload = false;

            try
            {
                allTowerNames = new List<Int16>();
                allRingNames = new List<Int16>();
                allMethodNames = new List<Int16>();
                allSeriesNames = new List<Int16>();
                allCompositionNames = new List<Int16>();
                allAssociationNames = new List<Int16>();

                currentTower = new Tower();

                InitializeComponent();
                InitializePictureControl();
                SetWindowTitle();

                CreateRingersList();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Returns the window unshown; PealUI_Load treats FROMDOWNLOAD like the other editing
        /// states, and the caller marks missing values through the SetMissing methods and ends with
        /// DownloadComplete.
        /// </summary>
        unsafe public static PealUI PreparePealUI(DatabaseManager theDatabase,  Form parent, Duco.DownloadedPeal* thePeal)
        {
            PealUI aWindow = new PealUI(theDatabase, thePeal);
            aWindow.MdiParent = parent;
            // Set after construction, since the constructor sets NEW.
            aWindow.state = DucoWindowState.FROMDOWNLOAD;

            return aWindow;
        }

        /// <summary>
        /// Pink marks a value the database lacks; ValueChanged restores the normal colour once the
        /// user edits it, and Save creates the association through CreateMissingAssociation.
        /// </summary>
        public void SetMissingAssociationFromDownload(string newAssociation)
        {
            associationEditor.Text = newAssociation;
            associationEditor.BackColor = Color.LightPink;
        }

        /// <summary>
        /// Save creates this method through CreateMissingMethod, unless the user picks a known one
        /// first.
        /// </summary>
        public void SetMissingMethodFromDownload(string methodName)
        {
            methodEditor.Text = methodName;
            methodEditor.BackColor = Color.LightPink;
        }

        /// <summary>
        /// The tenor, towerbase and Dove values are kept for CreateMissingTower, which puts them on
        /// the new tower and ring; the ring box turns pink too, since the ring will be new as well.
        /// </summary>
        public void SetMissingTowerFromDownload(string towerName, string tenorWeight, string tenorKey, string towerbaseId, string doveId)
        {
            downloadTenorWeight = tenorWeight;
            downloadTenorKey = tenorKey;
            downloadTowerbaseId = towerbaseId;
            downloadDoveId = doveId;

            towerEditor.Text = towerName;
            ringSelector.BackColor = Color.LightPink;
            towerEditor.BackColor = Color.LightPink;
        }

        public void SetMissingRingFromDownload(string ringName)
        {
            ringSelector.Text = ringName;
            ringSelector.BackColor = Color.LightPink;
            // The ringer list is given uint.MaxValue, the same value ShowPealValues passes where
            // no ring is known.
            ringerList.UpdateNoOfBells(uint.MaxValue);
        }

        public void SetMissingRingerFromDownload(int bellNumber, string name, bool strapper, bool conductor)
        {
            // AddMissingRinger takes conductor before strapper, the other way round from this
            // method's parameters.
            ringerList.AddMissingRinger(bellNumber, name, conductor, strapper);
        }

        /// <summary>
        /// Ends the quiet period begun in the download constructor and shows the first validation
        /// error, if any.
        /// </summary>
        public void DownloadComplete()
        {
            populatingFromDownload = false;
            UpdateValidationLabel();
        }

        /// <summary>The performance the window shows; the window owns it.</summary>
        unsafe public Duco.Peal* CurrentPeal() => currentPeal;

        /// <summary>
        /// The ringer list is created in code and put in row 0 of the ringer tab's layout, the row
        /// that takes the spare height; its change events reach RingerObjectChanged.
        /// </summary>
        protected void CreateRingersList()
        {
            ringerList = new RingerList(database);
            ringerTabLayoutPanel.Controls.Add(ringerList, 0, 0);

            ringerList.Dock = DockStyle.Fill;
            ringerList.Location = new System.Drawing.Point(9, 5);
            ringerList.Name = "ringerList";
            ringerList.TabIndex = 43;
            ringerList.Text = "Ringers";
            ringerList.AutoScroll = true;

            ringerList.dataChangedEventHandler += new EventHandler(RingerObjectChanged);
        }

        protected void SetWindowTitle()
        {
            // The title comes from the database's performance wording rather than a fixed string.
            Text = database.PerformanceString(true);
        }

        /// <summary>
        /// Native objects are released on both paths, whether called from Dispose or from the
        /// finalizer, while managed components are disposed only when disposing; base.Dispose sits
        /// in finally so it runs even if a release throws.
        /// </summary>
        unsafe protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseNativeObjects();
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                    ReleaseNativeObjects();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// The picture control fills the Picture tab; its events reach PictureEvent, which copies
        /// the picture id into the peal while editing.
        /// </summary>
        protected void InitializePictureControl()
        {
            pictureCtrl = new PictureControl(database);
            pictureCtrl.Dock = DockStyle.Fill;

            pictureCtrl.Location = new System.Drawing.Point(39, 55);
            pictureCtrl.Name = "pictureCtrl";
            pictureCtrl.Size = new System.Drawing.Size(100, 100);
            pictureCtrl.TabIndex = 1;

            pictureCtrl.pictureEventHandler += new EventHandler(PictureEvent);

            picturePage.Controls.Add(pictureCtrl);
        }

        /// <summary>
        /// Makes every editor read-only and shows navigation; SetEditState is its mirror, so a
        /// control added to one needs a matching line in the other.
        /// </summary>
        protected void SetViewState()
        {
            state = DucoWindowState.VIEW;
            printCmd.Visible = true;
            previousBtn.Visible = true;
            back10Btn.Visible = true;
            forward10Btn.Visible = true;
            startBtn.Visible = true;
            endBtn.Visible = true;
            nextBtn.Visible = true;
            editBtn.Visible = true;
            pictureCtrl.SetViewMode();
            saveBtn.Visible = false;
            closeBtn.Visible = true;
            cancelBtn.Visible = false;
            findMethodBtn.Visible = true;
            findMethodBtn.Enabled = true;

            findTowerBtn.Visible = true;
            createMissingRingersBtn.Visible = false;
            deleteBtn.Visible = false;
            pealSpeedBtn.Visible = true;
            bandStatsBtn.Visible = true;
            pealFeesBtn.Visible = true;
            notable.Enabled = false;
            simulatedSound.Enabled = false;

            closeBtn.Text = "Close";

            // The ringer list is told the state so that its own editors follow the window.
            ringerList.SetState(state);

            towerEditor.Enabled = false;
            associationEditor.Enabled = false;
            changesEditor.ReadOnly = true;
            timeEditor.ReadOnly = true;
            methodEditor.Enabled = false;
            dateEditor.Enabled = false;
            composerEditor.Enabled = false;
            seriesEditor.Enabled = false;
            compositionEditor.Enabled = false;
            footnotesEditor.ReadOnly = true;
            handbellSelector.Enabled = false;
            wrongStagesSelector.Enabled = false;
            doubleHanded.Enabled = false;
            ringSelector.Enabled = false;
            multiMethodEditor.ReadOnly = true;
            jointConductor.Enabled = false;
            silentConductor.Enabled = false;
            singleConductor.Enabled = false;
            rwReference.ReadOnly = true;
            bellBoardReference.ReadOnly = true;
            openBellboardBtn.Visible = true;
            openRingingWorldBtn.Visible = true;
            notesEditor.ReadOnly = true;
            withdrawnEditor.Enabled = false;
        }

        /// <summary>
        /// Ringer edits mark the performance changed and recheck it only in an editing state; in
        /// VIEW they are ignored.
        /// </summary>
        protected void RingerObjectChanged(Object sender, EventArgs e)
        {
            switch (state)
            {
                case DucoWindowState.EDIT:
                case DucoWindowState.NEW:
                case DucoWindowState.FROMDOWNLOAD:
                    UpdateValidationLabel();
                    dataChanged = true;
                    break;
            }
        }

        /// <summary>
        /// Answering No keeps the window open; otherwise the edit hold is cancelled and the
        /// observer removed on every close, including in VIEW where no edit was started.
        /// </summary>
        unsafe protected void ClosingEvent(Object @object, CancelEventArgs e)
        {
            if (dataChanged)
            {
                if (MessageBox.Show(this, "Do you want to continue and lose changes?", "Duco - Unsaved changes to peal", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }

            if (!e.Cancel)
            {
                database.CancelEdit(TObjectType.PEALTYPE, currentPeal->pealIdValue());
                database.RemoveObserver(this);
            }
        }

        /// <summary>
        /// Editing needs the database's edit hold on this performance; when StartEdit refuses, the
        /// window plays the error sound and stays in VIEW. Save, Cancel, Delete and Close release
        /// the hold with CancelEdit.
        /// </summary>
        unsafe protected void EditBtn_Click(object sender, EventArgs e)
        {
            if (database.StartEdit(TObjectType.PEALTYPE, currentPeal->pealIdValue()))
            {
                SetEditState();
            }
            else
            {
                DucoUI.SoundUtils.PlayErrorSound();
            }
        }

        /// <summary>
        /// A NEW or downloaded performance has nothing stored to return to, so cancelling closes
        /// the window and ClosingEvent asks about unsaved changes.
        /// </summary>
        unsafe protected void CancelBtn_Click(object sender, EventArgs e)
        {
            switch(state)
            {
                case DucoWindowState.NEW:
                case DucoWindowState.FROMDOWNLOAD:
                    Close();
                    return;
                default:
                    if (dataChanged)
                    {
                        // When ConfirmLooseChanges returns true the window stays in its editing
                        // state with the changes kept.
                        if (DucoUtils.ConfirmLooseChanges("Performance", this))
                        {
                            return;
                        }
                        dataChanged = false;
                    }

                    // Only EDIT holds the database's edit hold, taken in EditBtn_Click.
                    if (state == DucoWindowState.EDIT)
                    {
                        database.CancelEdit(TObjectType.PEALTYPE, currentPeal->pealIdValue());
                    }

                    SetViewState();
                    // Reloading from the database drops whatever was changed in currentPeal.
                    PopulateViewWithPeal(currentPeal->pealIdValue());
                    break;
            }
        }

        protected void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected void CreateMissingRingersBtn_Click(object sender, EventArgs e)
        {
            // The ringer list is handed the tab control for the creation of the missing ringers.
            ringerList.CreateNewRingers(tabControl1);
        }

        unsafe protected void StatsBtn_Click(object sender, EventArgs e)
        {
            // Opened from the Statistics menu's peal speed item, as an MDI sibling rather than a
            // dialog.
            PealStatsUI statsWindow = new PealStatsUI(database, currentPeal->pealIdValue());
            statsWindow.MdiParent = MdiParent;
            statsWindow.Show();
        }

        /// <summary>
        /// This is called once per printed page. The util is created on the first page and prints
        /// every page while more remain. It is cleared after the last page so that the next print
        /// job starts again from page one.
        /// </summary>
        unsafe protected void PrintBandStatsInTower(object sender, System.Drawing.Printing.PrintPageEventArgs args)
        {
            if (printBandStatsUtil == null)
            {
                printBandStatsUtil = new DucoUI.PrintBandSummaryUtil(database, args, currentPeal->pealIdValue());
            }
            printBandStatsUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);

            if (printBandStatsUtil.morePages)
            {
                args.HasMorePages = true;
            }
            else
            {
                printBandStatsUtil = null;
            }
        }

        unsafe protected void PrintPeal(object sender, System.Drawing.Printing.PrintPageEventArgs args)
        {
            // A fresh util is made for each call, and the performance is printed on a single page;
            // PrintDocument decides whether band statistics follow.
            PrintPealUtil printUtil = new DucoUI.PrintPealUtil(database, args);
            printUtil.SetObjects(currentPeal, currentTower);
            printUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
        }

        unsafe protected void SingleConductor_CheckedChanged(object sender, EventArgs e)
        {
            // Only the radio being checked acts, since the one being unchecked raises
            // CheckedChanged too. The type is set before RefreshConductorControls so the ringer
            // list redraws with it.
            if (((RadioButton)sender).Checked == true)
            {
                switch (state)
                {
                    case DucoWindowState.EDIT:
                    case DucoWindowState.NEW:
                    case DucoWindowState.FROMDOWNLOAD:
                        currentPeal->setConductedType(Duco.TConductorType.NORMAL);
                        ringerList.RefreshConductorControls();
                        UpdateValidationLabel();
                        dataChanged = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Same as SingleConductor_CheckedChanged, for silent conducting.
        /// </summary>
        unsafe protected void SilentConductor_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked == true)
            {
                switch (state)
                {
                    case DucoWindowState.EDIT:
                    case DucoWindowState.NEW:
                    case DucoWindowState.FROMDOWNLOAD:
                        currentPeal->setConductedType(Duco.TConductorType.SILENT);
                        ringerList.RefreshConductorControls();
                        UpdateValidationLabel();
                        dataChanged = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Same as SingleConductor_CheckedChanged, for joint conducting.
        /// </summary>
        unsafe protected void JointConductor_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked == true)
            {
                switch (state)
                {
                    case DucoWindowState.EDIT:
                    case DucoWindowState.NEW:
                    case DucoWindowState.FROMDOWNLOAD:
                        currentPeal->setConductedType(Duco.TConductorType.JOINT);
                        ringerList.RefreshConductorControls();
                        UpdateValidationLabel();
                        dataChanged = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Runs after KeyDown for the same key; swallowing the character here is what keeps
        /// rejected keys out of the text.
        /// </summary>
        protected void NumericEditor_KeyPressed(object sender, KeyPressEventArgs e)
        {
            if (nonNumberEntered == true)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Every key starts as rejected and is accepted only by the rules below: numeric keys as
        /// DucoUIUtils.NumericKey decides, Shift with the semicolon key in the time editor, Ctrl+V
        /// while the clipboard holds text, Ctrl+C, and four punctuation keys in the Ringing World
        /// reference.
        /// </summary>
        protected void NumericEditor_KeyDown(object sender, KeyEventArgs e)
        {
            Keys modifierKeys = Control.ModifierKeys;

            nonNumberEntered = true;
            if (DucoUIUtils.NumericKey(ref e, modifierKeys) == true)
            {
                nonNumberEntered = false;
            }
            else if (e.KeyCode == Keys.OemSemicolon)
            {
                // Shift with the semicolon key is accepted in the time editor alone, for times
                // typed as "3:02".
                if ((sender == timeEditor) && (modifierKeys == Keys.Shift))
                {
                    nonNumberEntered = false;
                }
            }
            else if (e.KeyCode == Keys.V)
            {
                // Paste is allowed only when the clipboard holds text; the pasted text itself is
                // not filtered here.
                if ((modifierKeys == Keys.Control) && (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text)))
                {
                    nonNumberEntered = false;
                }
            }
            else if (e.KeyCode == Keys.C)
            {
                if (modifierKeys == Keys.Control)
                {
                    nonNumberEntered = false;
                }
            }
            else if ((e.KeyCode == Keys.OemPeriod) || (e.KeyCode == Keys.Decimal) || (e.KeyCode == Keys.Oem5) || (e.KeyCode == Keys.OemQuestion))
            {
                // The OEM period, decimal, Oem5 and OemQuestion keys are accepted in the Ringing
                // World reference only; other numeric editors reject them.
                if ((sender == rwReference))
                {
                    nonNumberEntered = false;
                }
            }
        }

        /// <summary>Opens a window on the performance with this id.</summary>
        unsafe public static void ShowPeal(DatabaseManager theDatabase, Form parent, Duco.ObjectId* pealId)
        {
            // The window is made an MDI child of parent before it is shown.
            PealUI pealUI = new PealUI(theDatabase, pealId);
            pealUI.MdiParent = parent;
            pealUI.Show();
        }

        /// <summary>
        /// The three states in which change handlers write into currentPeal.
        /// </summary>
        private bool Editing()
        {
            return state == DucoWindowState.EDIT || state == DucoWindowState.NEW || state == DucoWindowState.FROMDOWNLOAD;
        }

        /// <summary>
        /// Fills the lists, then shows the performance: the one found at construction, the first
        /// one when browsing, or a new, empty one.
        /// </summary>
        unsafe protected void PealUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            // Mono sizes the auto-sized button row from its buttons that are not anchored, which
            // in the editing states are none, so the row keeps the buttons' height.
            saveBtn.Parent.MinimumSize = new Size(0, saveBtn.Bottom + 3);
            // ClosingEvent asks about unsaved changes and releases the edit hold and observer.
            Closing += ClosingEvent;
            // Registered here and removed in ClosingEvent, so lists update while the window is
            // open.
            database.AddObserver(this);
            // The lists must be filled before any performance is shown, since SelectOption looks
            // ids up in them.
            GenerateOptions();
            if (currentPeal == null)
            {
                currentPeal = new Duco.Peal();
            }
            switch (state)
            {
                case DucoWindowState.VIEW:
                    // An empty peal or one not found has an invalid id, so browsing starts from
                    // the first performance.
                    if (!currentPeal->pealIdValue()->isValid())
                    {
                        database.FirstPeal(currentPeal->pealIdValue(), false);
                    }
                    SetViewState();
                    PopulateViewWithPeal(currentPeal->pealIdValue());
                    break;
                case DucoWindowState.NEW:
                    // A new performance starts dated today; the date editor shows it through
                    // ShowPealValues.
                    currentPeal->Data.date = new PerformanceDate(DateTime.Today);
                    SetEditState();
                    ShowPealValues();
                    break;
                // EDIT and FROMDOWNLOAD show the peal already held, with the editors open.
                default:
                    SetEditState();
                    ShowPealValues();
                    break;
            }
        }

        /// <summary>Fills the tower, method, association, composer, series and composition lists.</summary>
        unsafe private void GenerateOptions()
        {
            // Boxes and id lists are cleared together so item i and id i stay paired; the ring
            // list is left, as it belongs to one tower.
            foreach (ComboBox box in new[] { towerEditor, methodEditor, associationEditor, composerEditor, seriesEditor, compositionEditor })
            {
                box.Items.Clear();
            }
            foreach (List<Int16> ids in new[] { allTowerNames, allMethodNames, allAssociationNames, allSeriesNames, allCompositionNames })
            {
                ids.Clear();
            }
            // One ObjectId serves as the cursor: each First call sets it and each Next call moves
            // it until none remains.
            ObjectId id = new ObjectId();
            for (bool found = database.FirstTower(&id, false); found; found = database.NextTower(&id, true, false))
                DatabaseGenUtils.AddTowerOption(towerEditor, &id, allTowerNames, database);
            for (bool found = database.FirstMethod(&id, false); found; found = database.NextMethod(&id, true, false))
                DatabaseGenUtils.AddMethodOption(&id, allMethodNames, UInt32.MaxValue, database, methodEditor);
            for (bool found = database.FirstAssociation(&id, false); found; found = database.NextAssociation(&id, true, false))
                DatabaseGenUtils.AddAssociationOption(&id, allAssociationNames, database, associationEditor);
            for (bool found = database.FirstMethodSeries(&id, false); found; found = database.NextMethodSeries(&id, true, false))
                DatabaseGenUtils.AddMethodSeriesOption(&id, allSeriesNames, UInt32.MaxValue, database, seriesEditor);
            for (bool found = database.FirstComposition(&id, false); found; found = database.NextComposition(&id, true, false))
                DatabaseGenUtils.AddCompositionOption(&id, allCompositionNames, UInt32.MaxValue, database, compositionEditor);
            // Composers come from the text of every stored performance, sorted and compared
            // without case, so "smith" and "Smith" give one entry, the first met; empty names are
            // skipped.
            SortedSet<string> composers = new SortedSet<string>(StringComparer.CurrentCultureIgnoreCase);
            foreach (PealData peal in database.Database()->peals.Data.Bodies<PealData>())
            {
                if (peal.composer.Length > 0)
                    composers.Add(peal.composer);
            }
            composerEditor.Items.AddRange(new List<string>(composers).ToArray());
        }

        /// <summary>Fills the ring list with the rings of the current tower.</summary>
        unsafe private void GenerateRingOptions()
        {
            // Items and ids are added in the same order, keeping the pairing SelectOption and
            // SelectedId rely on.
            ringSelector.Items.Clear();
            allRingNames.Clear();
            foreach (Ring ring in currentTower->Data.rings)
            {
                ringSelector.Items.Add(ring.name);
                allRingNames.Add((Int16)ring.id);
            }
        }

        /// <summary>Loads the performance and its tower and shows them.</summary>
        unsafe protected void PopulateViewWithPeal(Duco.ObjectId* pealId)
        {
            // When the performance is not found the error sound plays, but the controls are still
            // refilled from whatever currentPeal holds.
            if (!database.FindPeal(pealId, currentPeal, false))
            {
                SoundUtils.PlayErrorSound();
            }
            ShowPealValues();
        }

        /// <summary>True while ShowPealValues fills the controls, whose change handlers then do nothing.</summary>
        private bool showingPeal;

        /// <summary>Shows currentPeal in every control; nothing is then changed.</summary>
        unsafe private void ShowPealValues()
        {
            // While set, ValueChanged returns false, so filling the controls writes nothing back
            // into the peal.
            showingPeal = true;
            PealData peal = currentPeal->Data;
            // The tower is loaded and the ring list rebuilt before the ring is selected, because
            // the ring ids belong to this tower.
            LoadTower(peal.towerId);
            SelectOption(towerEditor, allTowerNames, peal.towerId);
            GenerateRingOptions();
            SelectOption(ringSelector, allRingNames, peal.ringId);
            Ring ring = currentTower->Data.FindRing(peal.ringId);
            // Weight and key are joined by a space, and Trim drops the space when either is empty;
            // an unknown ring leaves the label blank.
            ringTenorLbl.Text = ring == null ? "" : (ring.tenorWeight + " " + ring.tenorKey).Trim();
            ringerList.SetPeal(currentPeal, ring == null ? uint.MaxValue : ring.noOfBells);
            if (peal.date.Valid())
                dateEditor.Value = peal.date.ToDateTime();
            // Zero changes shows as an empty box rather than "0".
            changesEditor.Text = peal.changes == 0 ? "" : peal.changes.ToString();
            // Minutes shown as hours and minutes: 182 gives 182 / 60 = 3 and 182 % 60 = 2, shown
            // "3:02"; zero shows empty.
            timeEditor.Text = peal.time == 0 ? "" : (peal.time / 60) + ":" + (peal.time % 60).ToString("00");
            SelectOption(methodEditor, allMethodNames, peal.methodId);
            SelectOption(associationEditor, allAssociationNames, peal.associationId);
            composerEditor.Text = peal.composer;
            SelectOption(seriesEditor, allSeriesNames, peal.methodSeriesId);
            SelectOption(compositionEditor, allCompositionNames, peal.compositionId);
            footnotesEditor.Text = peal.footnotes;
            multiMethodEditor.Text = peal.multiMethods;
            notesEditor.Text = peal.notes;
            rwReference.Text = peal.ringingWorldReference;
            bellBoardReference.Text = peal.bellBoardId;
            handbellSelector.Checked = peal.handbell;
            wrongStagesSelector.Checked = peal.anyStage;
            doubleHanded.Checked = peal.doubleHanded;
            withdrawnEditor.Checked = peal.withdrawn;
            notable.Checked = peal.notable;
            simulatedSound.Checked = peal.simulatedSound;
            // Checking these radios fires the conductor handlers, which in an editing state write
            // the same type back and set dataChanged; that is why dataChanged is cleared after.
            singleConductor.Checked = peal.conductedType == TConductorType.NORMAL;
            silentConductor.Checked = peal.conductedType == TConductorType.SILENT;
            jointConductor.Checked = peal.conductedType == TConductorType.JOINT;
            pictureCtrl.SetPicture(peal.pictureId, false);
            ringerList.SetState(state);
            // A stored performance shows its id; one not yet stored shows "New" with the
            // database's performance wording.
            pealIdLbl.Text = currentPeal->pealIdValue()->isValid() ? "Id: " + currentPeal->pealIdValue()->objectId : "New " + database.PerformanceString(false);
            showingPeal = false;
            // Cleared last, after every control is set, so that the show itself never counts as a
            // change.
            dataChanged = false;
            UpdateValidationLabel();
        }

        /// <summary>
        /// Selects the item whose id is given. With allIds [12, 5, 9], id 5 selects item 1; id 7 or
        /// InvalidId selects none and the text is cleared so no stale name remains.
        /// </summary>
        private static void SelectOption(ComboBox box, List<Int16> allIds, uint id)
        {
            int index = allIds.IndexOf((Int16)id);
            box.SelectedIndex = id == ObjectId.InvalidId ? -1 : index;
            if (box.SelectedIndex == -1)
                box.Text = "";
        }

        /// <summary>The id of the item whose name is in the box, or InvalidId where none is.</summary>
        private static uint SelectedId(ComboBox box, List<Int16> allIds)
        {
            // The trimmed text is matched to an item and the id at that index returned. With items
            // Alpha and Beta and ids [4, 9], " Beta " gives 9; unmatched or blank text gives
            // InvalidId.
            int index = box.FindStringExact(box.Text.Trim());
            return index < 0 || box.Text.Trim().Length == 0 ? ObjectId.InvalidId : (uint)allIds[index];
        }

        /// <summary>Loads the tower into currentTower; an unknown tower leaves it empty.</summary>
        unsafe private void LoadTower(uint towerId)
        {
            // An unknown tower leaves an empty tower with a fresh id, so its ring list is empty
            // and no stale rings remain.
            ObjectId id = new ObjectId(towerId);
            if (!database.FindTower(&id, currentTower, false))
            {
                currentTower->Data.CopyFrom(new TowerData());
                currentTower->objectId = new ObjectId();
            }
        }

        unsafe protected void ReleaseNativeObjects()
        {
            if (currentPeal != null)
            {
                // Each object is destructed, freed with its size, then nulled, so a second call
                // does nothing.
                currentPeal->Destruct();
                Module1.delete(currentPeal, (ulong)sizeof(Duco.Peal));
                currentPeal = null;
            }
            if (currentTower != null)
            {
                currentTower->Destruct();
                Module1.delete(currentTower, (ulong)sizeof(Tower));
                currentTower = null;
            }
        }

        /// <summary>
        /// Shows the first thing the performance lacks. A tower, ring or method typed in counts
        /// as given, since saving creates it.
        /// </summary>
        unsafe protected void UpdateValidationLabel()
        {
            // Quiet while a download is being filled in; DownloadComplete runs it once that ends.
            if (populatingFromDownload)
            {
                return;
            }
            List<string> errors = ValidationErrors();
            validationLabel.Text = errors.Count > 0 ? errors[0] : "";
        }

        unsafe private List<string> ValidationErrors()
        {
            // The peal data lists its own errors against the database; the lines below drop the
            // tower, ring and method errors where a name is typed, since Save creates those.
            List<string> errors = currentPeal->Data.ValidationErrors(database.Database()->Data);
            if (towerEditor.Text.Trim().Length > 0)
                errors.Remove(PealData.NoTower);
            if (ringSelector.Text.Trim().Length > 0)
                errors.Remove(PealData.NoRing);
            if (methodEditor.Text.Trim().Length > 0)
                errors.Remove(PealData.NoMethod);
            return errors;
        }

        /// <summary>The mirror of SetViewState: the editors take input and navigation is hidden.</summary>
        protected void SetEditState()
        {
            // NEW and FROMDOWNLOAD keep their state; only a stored performance in VIEW becomes
            // EDIT.
            if (state == DucoWindowState.VIEW)
            {
                state = DucoWindowState.EDIT;
            }
            printCmd.Visible = false;
            previousBtn.Visible = false;
            back10Btn.Visible = false;
            forward10Btn.Visible = false;
            startBtn.Visible = false;
            endBtn.Visible = false;
            nextBtn.Visible = false;
            editBtn.Visible = false;
            pictureCtrl.SetEditMode();
            saveBtn.Visible = true;
            closeBtn.Visible = false;
            cancelBtn.Visible = true;
            findMethodBtn.Visible = true;
            findMethodBtn.Enabled = true;
            findTowerBtn.Visible = true;
            createMissingRingersBtn.Visible = true;
            // Delete is offered only in EDIT, where a stored performance and its edit hold exist.
            deleteBtn.Visible = state == DucoWindowState.EDIT;
            pealSpeedBtn.Visible = false;
            bandStatsBtn.Visible = false;
            pealFeesBtn.Visible = false;
            notable.Enabled = true;
            simulatedSound.Enabled = true;

            closeBtn.Text = "Cancel";

            ringerList.SetState(state);

            towerEditor.Enabled = true;
            associationEditor.Enabled = true;
            changesEditor.ReadOnly = false;
            timeEditor.ReadOnly = false;
            methodEditor.Enabled = true;
            dateEditor.Enabled = true;
            composerEditor.Enabled = true;
            seriesEditor.Enabled = true;
            compositionEditor.Enabled = true;
            footnotesEditor.ReadOnly = false;
            handbellSelector.Enabled = true;
            wrongStagesSelector.Enabled = true;
            doubleHanded.Enabled = true;
            ringSelector.Enabled = true;
            multiMethodEditor.ReadOnly = false;
            jointConductor.Enabled = true;
            silentConductor.Enabled = true;
            singleConductor.Enabled = true;
            rwReference.ReadOnly = false;
            bellBoardReference.ReadOnly = false;
            openBellboardBtn.Visible = false;
            openRingingWorldBtn.Visible = false;
            notesEditor.ReadOnly = false;
            withdrawnEditor.Enabled = true;
        }

        /// <summary>Keeps the lists in step with the database, and shows the performance again when it changes.</summary>
        unsafe public void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            // Each object type updates its own box and id list: EAdded adds an item, EUpdated
            // updates it and any other event removes it, keeping box and list paired.
            switch (type)
            {
                case TObjectType.kTower:
                    if (eventId == TEventType.EAdded)
                        DatabaseGenUtils.AddTowerOption(towerEditor, id, allTowerNames, database);
                    else if (eventId == TEventType.EUpdated)
                        DatabaseGenUtils.UpdateTowerOption(towerEditor, id, allTowerNames, database);
                    else
                        DatabaseGenUtils.RemoveTowerOption(towerEditor, id, allTowerNames);
                    break;
                case TObjectType.kMethod:
                    if (eventId == TEventType.EAdded)
                        DatabaseGenUtils.AddMethodOption(id, allMethodNames, UInt32.MaxValue, database, methodEditor);
                    else if (eventId == TEventType.EUpdated)
                        DatabaseGenUtils.UpdateMethodOption(id, allMethodNames, UInt32.MaxValue, database, methodEditor);
                    else
                        DatabaseGenUtils.RemoveMethodOption(id, allMethodNames, UInt32.MaxValue, methodEditor);
                    break;
                case TObjectType.kMethodSeries:
                    if (eventId == TEventType.EAdded)
                        DatabaseGenUtils.AddMethodSeriesOption(id, allSeriesNames, UInt32.MaxValue, database, seriesEditor);
                    else if (eventId == TEventType.EUpdated)
                        DatabaseGenUtils.UpdateMethodSeriesOption(id, allSeriesNames, UInt32.MaxValue, database, seriesEditor);
                    else
                        DatabaseGenUtils.RemoveMethodSeriesOption(id, allSeriesNames, UInt32.MaxValue, seriesEditor);
                    break;
                case TObjectType.kComposition:
                    if (eventId == TEventType.EAdded)
                        DatabaseGenUtils.AddCompositionOption(id, allCompositionNames, UInt32.MaxValue, database, compositionEditor);
                    else if (eventId == TEventType.EUpdated)
                        DatabaseGenUtils.UpdateCompositionOption(id, allCompositionNames, UInt32.MaxValue, database, compositionEditor);
                    else
                        DatabaseGenUtils.RemoveCompositionOption(id, allCompositionNames, UInt32.MaxValue, compositionEditor);
                    break;
                case TObjectType.kAssociation:
                    if (eventId == TEventType.EAdded)
                        DatabaseGenUtils.AddAssociationOption(id, allAssociationNames, database, associationEditor);
                    else if (eventId == TEventType.EUpdated)
                        DatabaseGenUtils.UpdateAssociationOption(id, allAssociationNames, database, associationEditor);
                    else
                        DatabaseGenUtils.RemoveAssociationOption(id, allAssociationNames, associationEditor);
                    break;
                // A change to all objects rebuilds the lists and reshows the performance only in
                // VIEW; an editing window keeps its values, and the return skips the refresh
                // below.
                case TObjectType.EAllObjects:
                    if (state == DucoWindowState.VIEW)
                    {
                        GenerateOptions();
                        PopulateViewWithPeal(currentPeal->pealIdValue());
                    }
                    return;
            }
            // In VIEW, any change except one to another performance reshows the current one, as
            // names shown may have changed.
            if (state == DucoWindowState.VIEW && (type != TObjectType.kPeal || DucoNative.IdsEqual(id, currentPeal->pealIdValue())))
            {
                // When the shown performance was deleted, the next one is shown, or the last one
                // where none follows.
                if (type == TObjectType.kPeal && eventId == TEventType.EDeleted && !database.NextPeal(currentPeal->pealIdValue(), true, false))
                    database.LastPeal(currentPeal->pealIdValue());
                PopulateViewWithPeal(currentPeal->pealIdValue());
            }
        }

        /// <summary>
        /// The picture id is written into the peal only while editing; in VIEW the control's events
        /// change nothing.
        /// </summary>
        unsafe protected void PictureEvent(object sender, EventArgs e)
        {
            if (Editing())
            {
                currentPeal->Data.pictureId = pictureCtrl.PictureId();
                dataChanged = true;
            }
        }

        // Navigation: each moves a copy of the current id, and shows the performance it reaches.
        unsafe private void ShowPealAt(Func<IntPtr, bool> move)
        {
            // The move works on a copy, so a failed move leaves currentPeal's id unchanged. The
            // pointer passes as IntPtr because a pointer type cannot be a type argument of Func.
            ObjectId id = *currentPeal->pealIdValue();
            if (move((IntPtr)(&id)))
                PopulateViewWithPeal(&id);
            else
                SoundUtils.PlayErrorSound();
        }

        /// <summary>
        /// Each button supplies only the move; ShowPealAt shows the result or plays the error
        /// sound.
        /// </summary>
        unsafe protected void StartBtn_Click(object sender, EventArgs e) => ShowPealAt(id => database.FirstPeal((ObjectId*)id, true));

        unsafe protected void PreviousPeal(object sender, EventArgs e) => ShowPealAt(id => database.NextPeal((ObjectId*)id, false, true));

        unsafe protected void NextPeal(object sender, EventArgs e) => ShowPealAt(id => database.NextPeal((ObjectId*)id, true, true));

        /// <summary>
        /// Back and forward use ForwardMultiplePeals, with the flag giving the direction.
        /// </summary>
        unsafe protected void Back10Btn_Click(object sender, EventArgs e) => ShowPealAt(id => database.ForwardMultiplePeals((ObjectId*)id, false));

        unsafe protected void Forward10Btn_Click(object sender, EventArgs e) => ShowPealAt(id => database.ForwardMultiplePeals((ObjectId*)id, true));

        unsafe protected void EndBtn_Click(object sender, EventArgs e) => ShowPealAt(id => database.LastPeal((ObjectId*)id));

        /// <summary>
        /// Creates what was typed in that the database lacks, then stores the performance,
        /// unless it is incomplete and the database does not allow errors.
        /// </summary>
        unsafe protected void SaveBtn_Click(object sender, EventArgs e)
        {
            // Creation comes before validation so that ids are filled in; the tower comes first
            // for the ring id, and the method comes before the composition, which takes its method
            // id from the peal.
            CreateMissingTower(sender, e);
            CreateMissingMethod(sender, e);
            // Association, series and composition are created only when their boxes hold text; the
            // tower and method checks test for text themselves.
            if (associationEditor.Text.Trim().Length > 0)
                CreateMissingAssociation();
            if (seriesEditor.Text.Trim().Length > 0)
                CreateMissingSeries(sender, e);
            if (compositionEditor.Text.Trim().Length > 0)
                FindCompositionBtn_Click(sender, e);
            List<string> errors = ValidationErrors();
            // Errors block the save unless the AllowErrors setting reads exactly "True". Objects
            // created above remain even when the save stops here.
            if (errors.Count > 0 && database.Settings()->Data.Get("AllowErrors", "False") != "True")
            {
                validationLabel.Text = errors[0];
                SoundUtils.PlayErrorSound();
                return;
            }
            if (state == DucoWindowState.EDIT)
            {
                // The update is followed by CancelEdit to release the hold taken in EditBtn_Click.
                database.UpdatePeal(currentPeal, true);
                database.CancelEdit(TObjectType.PEALTYPE, currentPeal->pealIdValue());
            }
            else
            {
                // NEW and downloaded performances are added rather than updated.
                database.AddPeal(currentPeal);
            }
            dataChanged = false;
            // Back to VIEW with dataChanged cleared, so the closing prompt does not ask again.
            SetViewState();
            PopulateViewWithPeal(currentPeal->pealIdValue());
        }

        unsafe protected void DeleteBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, "Do you want to delete this " + database.PerformanceString(false) + "?", "Delete " + database.PerformanceString(false), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // The id is copied first, as it is still needed after the view switches.
            ObjectId deletedId = *currentPeal->pealIdValue();
            database.CancelEdit(TObjectType.PEALTYPE, &deletedId);
            dataChanged = false;
            // The view state is set before the delete because DatabaseChanged moves on from a
            // deleted performance only in VIEW.
            SetViewState();
            database.DeletePeal(&deletedId);
        }

        /// <summary>The number of bells in a ring's name, such as "8" or "Back 8"; 0 where it has none.</summary>
        private static uint BellsInName(string ringName)
        {
            uint bells;
            // The first run of digits is taken: "Back 8" gives 8, "10" gives 10, "8 and 10" gives
            // 8; "Front six" has none and gives 0, as does a run too long for a uint.
            string digits = new string(ringName.SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).ToArray());
            return uint.TryParse(digits, out bells) ? bells : 0;
        }

        /// <summary>
        /// Creates the tower typed in, with the ring typed in, where the database lacks it; a
        /// ring typed in for a known tower is added to that tower.
        /// </summary>
        unsafe protected void CreateMissingTower(object sender, EventArgs e)
        {
            // Also the tower button's handler, so it can run in any state.
            string towerName = towerEditor.Text.Trim();
            string ringName = ringSelector.Text.Trim();
            uint noOfBells = BellsInName(ringName);
            bool newTower = SelectedId(towerEditor, allTowerNames) == ObjectId.InvalidId;
            // Nothing is done with no tower name, or with a known tower whose ring is blank or
            // already known.
            if (towerName.Length == 0 || (!newTower && (ringName.Length == 0 || SelectedId(ringSelector, allRingNames) != ObjectId.InvalidId)))
            {
                return;
            }
            // A ring is made only when its name holds a bell count, with the downloaded tenor
            // where there was one; the tower is still created without it.
            Ring ring = noOfBells == 0 ? null : new Ring { id = 0, name = ringName, noOfBells = noOfBells, tenorWeight = downloadTenorWeight ?? "", tenorKey = downloadTenorKey ?? "" };
            // The ring's bells are numbered 1 to noOfBells; "Back 8" gives bells 1 to 8.
            for (uint bell = 1; ring != null && bell <= noOfBells; ++bell)
                ring.bells.Add(bell);
            if (newTower)
            {
                generatingNewTower = true;
                Tower tower = new Tower();
                // The name is split at commas: "Tower, Town, County, Region" gives name "Tower",
                // city "Town" and county "County, Region"; a name with no comma leaves city and
                // county empty.
                string[] parts = towerName.Split(',');
                tower.Data.name = parts[0].Trim();
                tower.Data.city = parts.Length > 1 ? parts[1].Trim() : "";
                tower.Data.county = parts.Length > 2 ? string.Join(",", parts, 2, parts.Length - 2).Trim() : "";
                tower.Data.noOfBells = noOfBells;
                tower.Data.handbell = currentPeal->Data.handbell;
                tower.Data.towerbaseId = downloadTowerbaseId ?? "";
                tower.Data.doveReference = downloadDoveId ?? "";
                if (ring != null)
                    tower.Data.rings.Add(ring);
                database.AddTower(&tower);
                // The new tower's id is read after AddTower; the local tower is then destructed,
                // as only its id is kept.
                currentPeal->Data.towerId = tower.objectId.objectId;
                tower.Destruct();
                generatingNewTower = false;
            }
            else if (ring != null)
            {
                updatingExistingTower = true;
                // The new ring's id is one more than the highest in the tower: ids 0, 1 and 3 give
                // 4, no rings give 0.
                ring.id = currentTower->Data.rings.Select(r => r.id + 1).DefaultIfEmpty(0u).Max();
                currentTower->Data.rings.Add(ring);
                // The tower's bell count only grows, so a smaller new ring leaves it as it was.
                currentTower->Data.noOfBells = Math.Max(currentTower->Data.noOfBells, noOfBells);
                database.UpdateTower(currentTower, true);
                updatingExistingTower = false;
            }
            // A new tower's ring keeps id 0; either way the peal takes the new ring's id.
            if (ring != null)
                currentPeal->Data.ringId = ring.id;
            // The tower is reloaded and the boxes reselected so that they show what was created.
            LoadTower(currentPeal->Data.towerId);
            SelectOption(towerEditor, allTowerNames, currentPeal->Data.towerId);
            GenerateRingOptions();
            SelectOption(ringSelector, allRingNames, currentPeal->Data.ringId);
        }

        /// <summary>
        /// Creates the method typed in where the database lacks it: its last word names the
        /// stage, and a word such as Surprise before that its type. The method button opens a
        /// known method, and with none typed in while editing, lets one be picked.
        /// </summary>
        unsafe protected void CreateMissingMethod(object sender, EventArgs e)
        {
            // Serves both the Save path and the method button, told apart by sender.
            string methodName = methodEditor.Text.Trim();
            ObjectId methodId = new ObjectId(SelectedId(methodEditor, allMethodNames));
            // The button with a known method opens that method's window.
            if (sender == findMethodBtn && methodId.isValid())
            {
                MethodUI.ShowMethod(database, MdiParent, &methodId);
                return;
            }
            // The button with no method typed, while editing, opens a picker; the choice is
            // selected in the box, whose handler writes it into the peal.
            if (sender == findMethodBtn && methodName.Length == 0 && state != DucoWindowState.VIEW)
            {
                using (SelectMethodUI selector = new SelectMethodUI(database, &methodId, null))
                {
                    if (selector.ShowDialog(this) == DialogResult.OK && methodId.isValid())
                        SelectOption(methodEditor, allMethodNames, methodId.objectId);
                }
                return;
            }
            // Blank text or a known method needs nothing created.
            if (methodName.Length == 0 || SelectedId(methodEditor, allMethodNames) != ObjectId.InvalidId)
            {
                return;
            }
            generatingNewMethod = true;
            Method method = new Method();
            // The full name is parsed under the database settings, which set the stage and type.
            method.Data.SetFullName(methodName, database.Settings()->Data);
            database.AddMethod(&method);
            currentPeal->Data.methodId = method.objectId.objectId;
            method.Destruct();
            generatingNewMethod = false;
            SelectOption(methodEditor, allMethodNames, currentPeal->Data.methodId);
        }

        /// <summary>
        /// Opens the series chosen. While editing with none chosen, opens the series window on a
        /// new series of the methods named in the methods box, and chooses the series it saves.
        /// </summary>
        unsafe protected void FindSeriesBtn_Click(object sender, EventArgs e)
        {
            // An existing series opens in its own window.
            ObjectId id = new ObjectId(SelectedId(seriesEditor, allSeriesNames));
            if (id.isValid())
            {
                MethodSeriesUI.ShowSeries(database, MdiParent, id);
                return;
            }
            if (!Editing())
                return;
            RingingDatabaseData data = database.Database()->Data;
            // The stage is that of the performance's method, or 0 without one, which matches any
            // stage.
            uint order = (data.Methods.FindObject(currentPeal->Data.methodId) as MethodData)?.order ?? 0;
            AssociationIdList* methodIds = AssociationIdList.Create();
            // Names are split at commas, semicolons and line breaks, empty pieces dropped:
            // "Cambridge; Yorkshire" gives two names.
            foreach (string name in currentPeal->Data.multiMethods.Split(new[] { ',', ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // The first record with a matching name at that stage is taken; names with no
                // match are skipped.
                IntPtr method = data.Methods.Records.FirstOrDefault(record => MethodNamed((MethodData)((RingingRecord*)record)->Body, name.Trim(), order, data));
                if (method != IntPtr.Zero)
                    methodIds->Data.Add(((RingingRecord*)method)->objectId.objectId);
            }
            // The series window gets the method ids and sets id to the series it saves, or leaves
            // it invalid.
            MethodSeriesUI.CreateSeries(database, this, *methodIds, &id);
            // The native list is deleted once the window has returned.
            AssociationIdList.Delete(methodIds);
            if (id.isValid())
                SelectOption(seriesEditor, allSeriesNames, id.objectId);
        }

        /// <summary>Whether the method has the name (or full name) given, and is of the stage where one is given.</summary>
        private static bool MethodNamed(MethodData method, string name, uint order, RingingDatabaseData data)
        {
            // A stage of 0 matches methods of any stage; both names are compared without case.
            return (order == 0 || method.order == order) && (string.Equals(method.name, name, StringComparison.CurrentCultureIgnoreCase) || string.Equals(method.FullName(data.Settings), name, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>Creates the association typed in (as a download gives it) where the database lacks it.</summary>
        unsafe protected void CreateMissingAssociation()
        {
            // Save calls this only with text in the box, so the blank case needs no test.
            if (SelectedId(associationEditor, allAssociationNames) != ObjectId.InvalidId)
            {
                return;
            }
            Association association = new Association();
            association.Data.name = associationEditor.Text.Trim();
            database.AddAssociation(&association);
            currentPeal->Data.associationId = association.objectId.objectId;
            association.Destruct();
            SelectOption(associationEditor, allAssociationNames, currentPeal->Data.associationId);
        }

        /// <summary>Creates the method series typed in where the database lacks it.</summary>
        unsafe protected void CreateMissingSeries(object sender, EventArgs e)
        {
            // Blank text or a known series needs nothing created.
            string seriesName = seriesEditor.Text.Trim();
            if (seriesName.Length == 0 || SelectedId(seriesEditor, allSeriesNames) != ObjectId.InvalidId)
            {
                return;
            }
            generatingNewSeries = true;
            MethodSeries series = new MethodSeries();
            series.Data.name = seriesName;
            database.AddMethodSeries(&series);
            currentPeal->Data.methodSeriesId = series.objectId.objectId;
            series.Destruct();
            generatingNewSeries = false;
            SelectOption(seriesEditor, allSeriesNames, currentPeal->Data.methodSeriesId);
        }

        /// <summary>Creates the composition typed in where the database lacks it, of this performance's method.</summary>
        unsafe protected void FindCompositionBtn_Click(object sender, EventArgs e)
        {
            // Also the composition button's handler.
            string compositionName = compositionEditor.Text.Trim();
            if (compositionName.Length == 0 || SelectedId(compositionEditor, allCompositionNames) != ObjectId.InvalidId)
            {
                return;
            }
            generatingNewComposition = true;
            Composition composition = new Composition();
            composition.Data.name = compositionName;
            composition.Data.methodId = currentPeal->Data.methodId;
            // The composition's length is the performance's change count.
            composition.Data.length = currentPeal->Data.changes;
            PerformanceDate date = currentPeal->Data.date;
            // The composer's text is looked up as a ringer on the performance's date.
            composition.Data.composerId = database.FindRinger(currentPeal->Data.composer, &date, true);
            database.AddComposition(&composition);
            currentPeal->Data.compositionId = composition.objectId.objectId;
            composition.Destruct();
            generatingNewComposition = false;
            SelectOption(compositionEditor, allCompositionNames, currentPeal->Data.compositionId);
        }

        /// <summary>In an editing state: marks the change, clears the pink of a downloaded value and checks the performance again.</summary>
        private bool ValueChanged(Control control)
        {
            // Nothing changes in VIEW, or while ShowPealValues fills the controls; otherwise the
            // control loses its download pink and the performance is marked changed.
            if (!Editing() || showingPeal)
            {
                return false;
            }
            control.BackColor = SystemColors.Window;
            dataChanged = true;
            return true;
        }

        /// <summary>
        /// The change is applied and the performance rechecked only when ValueChanged allows it.
        /// </summary>
        private void Validate(Control control, Action change)
        {
            if (ValueChanged(control))
            {
                change();
                UpdateValidationLabel();
            }
        }

        /// <summary>
        /// Both the selection and the text events lead here, so picking and typing behave alike.
        /// </summary>
        unsafe protected void TowerChanged(object sender, EventArgs e)
        {
            uint towerId = SelectedId(towerEditor, allTowerNames);
            // ValueChanged is called first, so the performance is marked changed even when the
            // tower id stays the same.
            if (!ValueChanged(towerEditor) || towerId == currentPeal->Data.towerId)
            {
                return;
            }
            currentPeal->Data.towerId = towerId;
            LoadTower(towerId);
            GenerateRingOptions();
            // A tower with a single ring has it selected at once.
            if (currentTower->Data.rings.Count == 1)
                ringSelector.SelectedIndex = 0;
            // Called directly so the ring id and bell count follow even when the selection did not
            // change, as with a tower with no rings.
            RingChanged(sender, e);
        }

        protected void TowerTextChanged(object sender, EventArgs e) => TowerChanged(sender, e);

        unsafe protected void RingChanged(object sender, EventArgs e)
        {
            // Both the selection and the text events lead here.
            Validate(ringSelector, () =>
            {
                currentPeal->Data.ringId = SelectedId(ringSelector, allRingNames);
                Ring ring = currentTower->Data.FindRing(currentPeal->Data.ringId);
                ringTenorLbl.Text = ring == null ? "" : (ring.tenorWeight + " " + ring.tenorKey).Trim();
                // A ring not in the tower takes its bell count from the typed name: "Back 8" gives
                // 8; with none, the ringer list keeps its size.
                uint noOfBells = ring == null ? BellsInName(ringSelector.Text) : ring.noOfBells;
                if (noOfBells > 0)
                    ringerList.UpdateNoOfBells(noOfBells);
            });
        }

        protected void RingTextChanged(object sender, EventArgs e) => RingChanged(sender, e);

        unsafe protected void MethodEditor_SelectedIndexChanged(object sender, EventArgs e) => Validate(methodEditor, () => currentPeal->Data.methodId = SelectedId(methodEditor, allMethodNames));

        protected void MethodEditor_TextChanged(object sender, EventArgs e) => MethodEditor_SelectedIndexChanged(sender, e);

        unsafe protected void AssociationEditor_SelectedIndexChanged(object sender, EventArgs e) => Validate(associationEditor, () => currentPeal->Data.associationId = SelectedId(associationEditor, allAssociationNames));

        protected void AssociationEditor_ValueChanged(object sender, EventArgs e) => AssociationEditor_SelectedIndexChanged(sender, e);

        /// <summary>
        /// The composer is stored as trimmed text, not as an id.
        /// </summary>
        unsafe protected void ComposerEditor_ValueChanged(object sender, EventArgs e) => Validate(composerEditor, () => currentPeal->Data.composer = composerEditor.Text.Trim());

        unsafe protected void SeriesEditor_SelectedIndexChanged(object sender, EventArgs e) => Validate(seriesEditor, () => currentPeal->Data.methodSeriesId = SelectedId(seriesEditor, allSeriesNames));

        protected void SeriesEditor_TextChanged(object sender, EventArgs e) => SeriesEditor_SelectedIndexChanged(sender, e);

        unsafe protected void CompositionEditor_SelectedIndexChanged(object sender, EventArgs e) => Validate(compositionEditor, () => currentPeal->Data.compositionId = SelectedId(compositionEditor, allCompositionNames));

        protected void CompositionEditor_TextChanged(object sender, EventArgs e) => CompositionEditor_SelectedIndexChanged(sender, e);

        unsafe protected void ChangesEditor_TextChanged(object sender, EventArgs e)
        {
            uint changes;
            // Text that does not parse, including an empty box, stores 0.
            Validate(changesEditor, () => currentPeal->Data.changes = uint.TryParse(changesEditor.Text, out changes) ? changes : 0);
        }

        /// <summary>The time is typed as hours and minutes ("3:02") or as minutes.</summary>
        unsafe protected void TimeEditor_TextChanged(object sender, EventArgs e)
        {
            // "3:02" gives 3 * 60 + 2 = 182 minutes and "95" gives 95; "1:2:3", an empty box or
            // other text stores 0.
            string[] parts = timeEditor.Text.Split(':');
            uint hours = 0, minutes = 0;
            bool valid = parts.Length <= 2 && uint.TryParse(parts[parts.Length - 1], out minutes) && (parts.Length == 1 || uint.TryParse(parts[0], out hours));
            Validate(timeEditor, () => currentPeal->Data.time = valid ? hours * 60 + minutes : 0);
        }

        unsafe protected void DateEditor_ValueChanged(object sender, EventArgs e)
        {
            Validate(dateEditor, () =>
            {
                // The ringer list is told, since the names it shows depend on the date.
                currentPeal->Data.date = new PerformanceDate(dateEditor.Value);
                ringerList.DateChanged();
            });
        }

        /// <summary>
        /// Footnotes, methods and notes are stored untrimmed, keeping their line breaks.
        /// </summary>
        unsafe protected void FootnotesEditor_TextChanged(object sender, EventArgs e) => Validate(footnotesEditor, () => currentPeal->Data.footnotes = footnotesEditor.Text);

        unsafe protected void MultiMethodEditor_TextChanged(object sender, EventArgs e) => Validate(multiMethodEditor, () => currentPeal->Data.multiMethods = multiMethodEditor.Text);

        unsafe protected void NotesEditor_TextChanged(object sender, EventArgs e) => Validate(notesEditor, () => currentPeal->Data.notes = notesEditor.Text);

        /// <summary>
        /// Both references are stored trimmed.
        /// </summary>
        unsafe protected void RwReference_TextChanged(object sender, EventArgs e) => Validate(rwReference, () => currentPeal->Data.ringingWorldReference = rwReference.Text.Trim());

        unsafe protected void BellBoardReference_TextChanged(object sender, EventArgs e) => Validate(bellBoardReference, () => currentPeal->Data.bellBoardId = bellBoardReference.Text.Trim());

        /// <summary>A handbell peal has a ringer to each pair of bells, and no strappers.</summary>
        unsafe protected void HandbellSelector_CheckedChanged(object sender, EventArgs e)
        {
            Validate(handbellSelector, () =>
            {
                currentPeal->Data.handbell = handbellSelector.Checked;
                ringerList.SetHandbell(handbellSelector.Checked);
            });
        }

        unsafe protected void WrongStagesSelector_CheckedChanged(object sender, EventArgs e) => Validate(wrongStagesSelector, () => currentPeal->Data.anyStage = wrongStagesSelector.Checked);

        unsafe protected void DoubleHanded_CheckedChanged(object sender, EventArgs e) => Validate(doubleHanded, () => currentPeal->Data.doubleHanded = doubleHanded.Checked);

        unsafe protected void WithdrawnEditor_CheckedChanged(object sender, EventArgs e) => Validate(withdrawnEditor, () => currentPeal->Data.withdrawn = withdrawnEditor.Checked);

        unsafe protected void notable_CheckedChanged(object sender, EventArgs e) => Validate(notable, () => currentPeal->Data.notable = notable.Checked);

        unsafe protected void SimulatedSound_CheckedChanged(object sender, EventArgs e) => Validate(simulatedSound, () => currentPeal->Data.simulatedSound = simulatedSound.Checked);

        unsafe protected void BandStatsBtn_Click(object sender, EventArgs e)
        {
            // The band statistics are for the tower of the shown performance.
            ObjectId towerId = new ObjectId(currentPeal->Data.towerId);
            BandStats bandStats = new BandStats(database, &towerId);
            bandStats.MdiParent = MdiParent;
            bandStats.Show();
        }

        unsafe protected void PealFeesBtn_Click(object sender, EventArgs e)
        {
            // The fees screen edits this window's peal, which must outlive it.
            using (PealFeesUI feesUI = new PealFeesUI(database, currentPeal))
                feesUI.ShowDialog(this);
        }

        /// <summary>The performance as text, as it is copied: association, place, date, title, band and footnotes.</summary>
        unsafe protected string PealText()
        {
            PealData peal = currentPeal->Data;
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            // Empty lines are left out: changes "5040" with no method gives "5040", and a time
            // "3:02" gives "in 3:02".
            foreach (string line in new[] { associationEditor.Text, towerEditor.Text, peal.date.Valid() ? peal.date.ToDateTime().ToString("dddd, d MMMM yyyy") : "", (changesEditor.Text + " " + methodEditor.Text).Trim(), timeEditor.Text.Length > 0 ? "in " + timeEditor.Text : "", composerEditor.Text.Length > 0 ? "Composed by " + composerEditor.Text : "" })
            {
                if (line.Length > 0)
                    text.AppendLine(line);
            }
            return text.Append(BandText(database, peal)).ToString();
        }

        /// <summary>The band, a line for each bell with the ringer and any strapper as named on the day, then the footnotes.</summary>
        unsafe internal static string BandText(DatabaseManager database, PealData peal)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            // Each line holds the bell, the ringer's name on the date, "(C)" for a conductor, then
            // a strapper after a comma with its own "(C)".
            foreach (PealRinger ringer in peal.ringers)
            {
                PerformanceDate date = peal.date;
                ObjectId ringerId = new ObjectId(ringer.ringerId), strapperId = new ObjectId(ringer.strapperId);
                text.Append(ringer.bell).Append(' ').Append(database.RingerName(&ringerId, &date)).Append(ringer.conductor ? " (C)" : "");
                if (strapperId.isValid())
                    text.Append(", ").Append(database.RingerName(&strapperId, &date)).Append(ringer.strapperConductor ? " (C)" : "");
                text.AppendLine();
            }
            if (peal.footnotes.Length > 0)
                text.AppendLine(peal.footnotes);
            return text.ToString();
        }

        protected void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(PealText());
        }

        /// <summary>
        /// Prints the performance, followed, once it is stored, by the summary of its band at its tower: previewed
        /// where the database settings ask for a preview.
        /// </summary>
        unsafe protected void PrintCmd_Click(object sender, EventArgs e)
        {
            // PrintOrPreview prints the document or previews it as the database settings ask.
            DucoUIUtils.PrintOrPreview(database, PrintDocument(), this);
        }

        unsafe protected PrintDocument PrintDocument()
        {
            PrintDocument document = new PrintDocument();
            bool pealPrinted = false;
            // The flag resets at each job's start, so a second print or preview begins with the
            // performance again.
            document.BeginPrint += (sender, e) => pealPrinted = false;
            document.PrintPage += (sender, e) =>
            {
                if (pealPrinted)
                {
                    PrintBandStatsInTower(sender, e);
                }
                else
                {
                    PrintPeal(sender, e);
                    pealPrinted = true;
                    // Band statistics follow only for a performance stored in the database.
                    e.HasMorePages = database.ObjectExists(TObjectType.kPeal, currentPeal->pealIdValue());
                }
            };
            return document;
        }

        /// <summary>Opens a page of the web site the database settings name, for this reference.</summary>
        unsafe private void OpenWebPage(string setting, string defaultAddress, string reference)
        {
            // A blank reference plays the error sound and opens nothing.
            if (reference.Trim().Length == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            try
            {
                // The address is the setting's value, or the default, followed by the escaped
                // reference; any failure to start it is logged.
                System.Diagnostics.Process.Start(database.Settings()->Data.Get(setting, defaultAddress) + Uri.EscapeDataString(reference.Trim()));
            }
            catch (Exception ex)
            {
                DucoUILog.PrintError(ex.Message);
                SoundUtils.PlayErrorSound();
            }
        }

        /// <summary>
        /// The menu uses the reference stored in the database for this performance, not the text
        /// box.
        /// </summary>
        unsafe protected void ViewOnlineToolStripMenuItem_Click(object sender, EventArgs e) => OpenWebPage("BellBoardURL", "https://bb.ringingworld.co.uk/view.php?id=", database.BellboardId(currentPeal->pealIdValue()));

        protected void openBellboardBtn_Click(object sender, EventArgs e) => OpenWebPage("BellBoardURL", "https://bb.ringingworld.co.uk/view.php?id=", bellBoardReference.Text);

        protected void openRingingWorldBtn_Click(object sender, EventArgs e) => OpenWebPage("RingingWorldURL", "https://bb.ringingworld.co.uk/search.php?rwref=", rwReference.Text);

        /// <summary>Copies the performance's id.</summary>
        unsafe protected void PealIdLabel_Click(object sender, EventArgs e)
        {
            // A performance not yet stored has no id, and nothing is copied.
            if (currentPeal->pealIdValue()->isValid())
                Clipboard.SetText(currentPeal->pealIdValue()->objectId.ToString());
        }

        /// <summary>A click beside the editors ends the editing of the one in use.</summary>
        protected void TabPage1_MouseDown(object sender, MouseEventArgs e)
        {
            ((Control)sender).Focus();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls and wires their events: each combo's selection and text events go to
        /// the same handler, the four numeric editors share the key filter, Save is the accept
        /// button and Close the cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.footNotesLbl = new System.Windows.Forms.Label();
            this.footnotesEditor = new System.Windows.Forms.TextBox();
            this.multiMethodEditor = new System.Windows.Forms.TextBox();
            this.composerEditor = new System.Windows.Forms.ComboBox();
            this.multiMethodLbl = new System.Windows.Forms.Label();
            this.methodEditor = new System.Windows.Forms.ComboBox();
            this.changesEditor = new System.Windows.Forms.TextBox();
            this.dateEditor = new System.Windows.Forms.DateTimePicker();
            this.ringTenorLbl = new System.Windows.Forms.Label();
            this.towerEditor = new System.Windows.Forms.ComboBox();
            this.associationEditor = new System.Windows.Forms.ComboBox();
            this.timeEditor = new System.Windows.Forms.TextBox();
            this.ringSelector = new System.Windows.Forms.ComboBox();
            this.findTowerBtn = new System.Windows.Forms.Button();
            this.findMethodBtn = new System.Windows.Forms.Button();
            this.viewOnlineBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.statisticsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.bandStatsBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.pealSpeedBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printCmd = new System.Windows.Forms.ToolStripMenuItem();
            this.validationLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.pealIdLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.openRingingWorldBtn = new System.Windows.Forms.Button();
            this.rwReference = new System.Windows.Forms.TextBox();
            this.notesEditor = new System.Windows.Forms.TextBox();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.endBtn = new System.Windows.Forms.Button();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.nextBtn = new System.Windows.Forms.Button();
            this.forward10Btn = new System.Windows.Forms.Button();
            this.back10Btn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.previousBtn = new System.Windows.Forms.Button();
            this.saveBtn = new System.Windows.Forms.Button();
            this.startBtn = new System.Windows.Forms.Button();
            this.editBtn = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.ringerTabLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.conductorGroup = new System.Windows.Forms.GroupBox();
            this.singleConductor = new System.Windows.Forms.RadioButton();
            this.silentConductor = new System.Windows.Forms.RadioButton();
            this.jointConductor = new System.Windows.Forms.RadioButton();
            this.createMissingRingersBtn = new System.Windows.Forms.Button();
            this.pealFeesBtn = new System.Windows.Forms.Button();
            this.otherPage = new System.Windows.Forms.TabPage();
            this.simulatedSound = new System.Windows.Forms.CheckBox();
            this.notable = new System.Windows.Forms.CheckBox();
            this.withdrawnEditor = new System.Windows.Forms.CheckBox();
            this.doubleHanded = new System.Windows.Forms.CheckBox();
            this.wrongStagesSelector = new System.Windows.Forms.CheckBox();
            this.handbellSelector = new System.Windows.Forms.CheckBox();
            this.compositionGroup = new System.Windows.Forms.GroupBox();
            this.compositionEditor = new System.Windows.Forms.ComboBox();
            this.findCompositionBtn = new System.Windows.Forms.Button();
            this.openBellboardBtn = new System.Windows.Forms.Button();
            this.bellBoardReference = new System.Windows.Forms.TextBox();
            this.seriesGroup = new System.Windows.Forms.GroupBox();
            this.seriesEditor = new System.Windows.Forms.ComboBox();
            this.findSeriesBtn = new System.Windows.Forms.Button();
            this.picturePage = new System.Windows.Forms.TabPage();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            System.Windows.Forms.TabPage tabPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label AssociationLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label ComposerLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label MethodLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label TowerLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label DateLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label TimeLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label RingLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.MenuStrip pealUIMenu = new System.Windows.Forms.MenuStrip();
            System.Windows.Forms.ToolStripMenuItem moreMenu = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.StatusStrip pealStatusStrip = new System.Windows.Forms.StatusStrip();
            System.Windows.Forms.Label bellboardReferenceLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox rwGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox notesGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel buttonsPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.TabPage ringerTab = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TableLayoutPanel otherPageLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel otherSettingdPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.GroupBox bellboardGroup = new System.Windows.Forms.GroupBox();
            tabPage.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            pealUIMenu.SuspendLayout();
            pealStatusStrip.SuspendLayout();
            rwGroup.SuspendLayout();
            notesGroup.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            buttonsPanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            ringerTab.SuspendLayout();
            this.ringerTabLayoutPanel.SuspendLayout();
            this.conductorGroup.SuspendLayout();
            this.otherPage.SuspendLayout();
            otherPageLayoutPanel.SuspendLayout();
            otherSettingdPanel.SuspendLayout();
            this.compositionGroup.SuspendLayout();
            bellboardGroup.SuspendLayout();
            this.seriesGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            tabPage.Controls.Add(tableLayoutPanel1);
            tabPage.Location = new System.Drawing.Point(4, 22);
            tabPage.Name = "tabPage1";
            tabPage.Padding = new System.Windows.Forms.Padding(3);
            tabPage.Size = new System.Drawing.Size(377, 387);
            tabPage.TabIndex = 0;
            tabPage.Text = "Details";
            tabPage.UseVisualStyleBackColor = true;
            tabPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabPage1_MouseDown);
            //
            // tableLayoutPanel1
            //
            tableLayoutPanel1.ColumnCount = 7;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(AssociationLbl, 0, 0);
            tableLayoutPanel1.Controls.Add(this.footNotesLbl, 0, 7);
            tableLayoutPanel1.Controls.Add(this.footnotesEditor, 1, 7);
            tableLayoutPanel1.Controls.Add(this.multiMethodEditor, 1, 6);
            tableLayoutPanel1.Controls.Add(this.composerEditor, 1, 5);
            tableLayoutPanel1.Controls.Add(this.multiMethodLbl, 0, 6);
            tableLayoutPanel1.Controls.Add(ComposerLbl, 0, 5);
            tableLayoutPanel1.Controls.Add(this.methodEditor, 2, 4);
            tableLayoutPanel1.Controls.Add(this.changesEditor, 1, 4);
            tableLayoutPanel1.Controls.Add(this.dateEditor, 1, 3);
            tableLayoutPanel1.Controls.Add(this.ringTenorLbl, 3, 2);
            tableLayoutPanel1.Controls.Add(MethodLbl, 0, 4);
            tableLayoutPanel1.Controls.Add(TowerLbl, 0, 1);
            tableLayoutPanel1.Controls.Add(this.towerEditor, 1, 1);
            tableLayoutPanel1.Controls.Add(DateLbl, 0, 3);
            tableLayoutPanel1.Controls.Add(this.associationEditor, 1, 0);
            tableLayoutPanel1.Controls.Add(TimeLbl, 4, 3);
            tableLayoutPanel1.Controls.Add(RingLbl, 0, 2);
            tableLayoutPanel1.Controls.Add(this.timeEditor, 5, 3);
            tableLayoutPanel1.Controls.Add(this.ringSelector, 1, 2);
            tableLayoutPanel1.Controls.Add(this.findTowerBtn, 6, 2);
            tableLayoutPanel1.Controls.Add(this.findMethodBtn, 6, 4);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 8;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(371, 381);
            tableLayoutPanel1.TabIndex = 23;
            tableLayoutPanel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabPage1_MouseDown);
            // 
            // AssociationLbl
            // 
            AssociationLbl.AutoSize = true;
            AssociationLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            AssociationLbl.Location = new System.Drawing.Point(3, 0);
            AssociationLbl.Name = "AssociationLbl";
            AssociationLbl.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            AssociationLbl.Size = new System.Drawing.Size(61, 35);
            AssociationLbl.TabIndex = 0;
            AssociationLbl.Text = "Association";
            AssociationLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // footNotesLbl
            // 
            this.footNotesLbl.AutoSize = true;
            this.footNotesLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footNotesLbl.Location = new System.Drawing.Point(3, 267);
            this.footNotesLbl.Name = "footNotesLbl";
            this.footNotesLbl.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.footNotesLbl.Size = new System.Drawing.Size(61, 117);
            this.footNotesLbl.TabIndex = 11;
            this.footNotesLbl.Text = "Footnotes";
            this.footNotesLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // footnotesEditor
            // 
            this.footnotesEditor.AcceptsReturn = true;
            this.footnotesEditor.AllowDrop = true;
            tableLayoutPanel1.SetColumnSpan(this.footnotesEditor, 6);
            this.footnotesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footnotesEditor.Location = new System.Drawing.Point(70, 270);
            this.footnotesEditor.Multiline = true;
            this.footnotesEditor.Name = "footnotesEditor";
            this.footnotesEditor.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.footnotesEditor.Size = new System.Drawing.Size(298, 111);
            this.footnotesEditor.TabIndex = 12;
            this.footnotesEditor.TextChanged += new System.EventHandler(this.FootnotesEditor_TextChanged);
            // 
            // multiMethodEditor
            // 
            this.multiMethodEditor.AcceptsReturn = true;
            this.multiMethodEditor.AllowDrop = true;
            tableLayoutPanel1.SetColumnSpan(this.multiMethodEditor, 6);
            this.multiMethodEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiMethodEditor.Location = new System.Drawing.Point(70, 189);
            this.multiMethodEditor.Multiline = true;
            this.multiMethodEditor.Name = "multiMethodEditor";
            this.multiMethodEditor.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.multiMethodEditor.Size = new System.Drawing.Size(298, 75);
            this.multiMethodEditor.TabIndex = 11;
            this.multiMethodEditor.TextChanged += new System.EventHandler(this.MultiMethodEditor_TextChanged);
            // 
            // composerEditor
            // 
            this.composerEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.composerEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            tableLayoutPanel1.SetColumnSpan(this.composerEditor, 6);
            this.composerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.composerEditor.FormattingEnabled = true;
            this.composerEditor.Location = new System.Drawing.Point(70, 162);
            this.composerEditor.Name = "composerEditor";
            this.composerEditor.Size = new System.Drawing.Size(298, 21);
            this.composerEditor.TabIndex = 10;
            this.composerEditor.TextChanged += new System.EventHandler(this.ComposerEditor_ValueChanged);
            // 
            // multiMethodLbl
            // 
            this.multiMethodLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.multiMethodLbl.Location = new System.Drawing.Point(3, 186);
            this.multiMethodLbl.Name = "multiMethodLbl";
            this.multiMethodLbl.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.multiMethodLbl.Size = new System.Drawing.Size(61, 81);
            this.multiMethodLbl.TabIndex = 21;
            this.multiMethodLbl.Text = "Multi methods";
            this.multiMethodLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ComposerLbl
            // 
            ComposerLbl.AutoSize = true;
            ComposerLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            ComposerLbl.Location = new System.Drawing.Point(3, 159);
            ComposerLbl.Name = "ComposerLbl";
            ComposerLbl.Size = new System.Drawing.Size(61, 27);
            ComposerLbl.TabIndex = 9;
            ComposerLbl.Text = "Composer";
            ComposerLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // methodEditor
            // 
            this.methodEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.methodEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            tableLayoutPanel1.SetColumnSpan(this.methodEditor, 4);
            this.methodEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.methodEditor.FormattingEnabled = true;
            this.methodEditor.Location = new System.Drawing.Point(120, 135);
            this.methodEditor.Name = "methodEditor";
            this.methodEditor.Size = new System.Drawing.Size(215, 21);
            this.methodEditor.TabIndex = 8;
            this.methodEditor.SelectedIndexChanged += new System.EventHandler(this.MethodEditor_SelectedIndexChanged);
            this.methodEditor.TextChanged += new System.EventHandler(this.MethodEditor_TextChanged);
            // 
            // changesEditor
            // 
            this.changesEditor.Location = new System.Drawing.Point(70, 135);
            this.changesEditor.Name = "changesEditor";
            this.changesEditor.Size = new System.Drawing.Size(44, 20);
            this.changesEditor.TabIndex = 7;
            this.changesEditor.TextChanged += new System.EventHandler(this.ChangesEditor_TextChanged);
            this.changesEditor.KeyDown += new KeyEventHandler(NumericEditor_KeyDown);
            this.changesEditor.KeyPress += new KeyPressEventHandler(NumericEditor_KeyPressed);
            // 
            // dateEditor
            // 
            tableLayoutPanel1.SetColumnSpan(this.dateEditor, 3);
            this.dateEditor.CustomFormat = "dddd, d MMMM yyyy";
            this.dateEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateEditor.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateEditor.Location = new System.Drawing.Point(70, 100);
            this.dateEditor.Name = "dateEditor";
            this.dateEditor.Size = new System.Drawing.Size(194, 20);
            this.dateEditor.TabIndex = 5;
            this.dateEditor.ValueChanged += new System.EventHandler(this.DateEditor_ValueChanged);
            // 
            // ringTenorLbl
            // 
            this.ringTenorLbl.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(this.ringTenorLbl, 3);
            this.ringTenorLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ringTenorLbl.Location = new System.Drawing.Point(250, 62);
            this.ringTenorLbl.Name = "ringTenorLbl";
            this.ringTenorLbl.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.ringTenorLbl.Size = new System.Drawing.Size(85, 35);
            this.ringTenorLbl.TabIndex = 22;
            // 
            // MethodLbl
            // 
            MethodLbl.AutoSize = true;
            MethodLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            MethodLbl.Location = new System.Drawing.Point(3, 132);
            MethodLbl.Name = "MethodLbl";
            MethodLbl.Size = new System.Drawing.Size(61, 27);
            MethodLbl.TabIndex = 8;
            MethodLbl.Text = "Method";
            MethodLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TowerLbl
            // 
            TowerLbl.AutoSize = true;
            TowerLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            TowerLbl.Location = new System.Drawing.Point(3, 35);
            TowerLbl.Name = "TowerLbl";
            TowerLbl.Size = new System.Drawing.Size(61, 27);
            TowerLbl.TabIndex = 2;
            TowerLbl.Text = "Tower";
            TowerLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // towerEditor
            // 
            this.towerEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.towerEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            tableLayoutPanel1.SetColumnSpan(this.towerEditor, 6);
            this.towerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.towerEditor.FormattingEnabled = true;
            this.towerEditor.Location = new System.Drawing.Point(70, 38);
            this.towerEditor.Name = "towerEditor";
            this.towerEditor.Size = new System.Drawing.Size(298, 21);
            this.towerEditor.TabIndex = 2;
            this.towerEditor.SelectedValueChanged += new System.EventHandler(this.TowerChanged);
            this.towerEditor.TextChanged += new System.EventHandler(this.TowerTextChanged);
            // 
            // DateLbl
            // 
            DateLbl.AutoSize = true;
            DateLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            DateLbl.Location = new System.Drawing.Point(3, 97);
            DateLbl.Name = "DateLbl";
            DateLbl.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            DateLbl.Size = new System.Drawing.Size(61, 35);
            DateLbl.TabIndex = 7;
            DateLbl.Text = "Date";
            DateLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // associationEditor
            // 
            this.associationEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.associationEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            tableLayoutPanel1.SetColumnSpan(this.associationEditor, 6);
            this.associationEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.associationEditor.FormattingEnabled = true;
            this.associationEditor.Location = new System.Drawing.Point(70, 3);
            this.associationEditor.Name = "associationEditor";
            this.associationEditor.Size = new System.Drawing.Size(298, 21);
            this.associationEditor.TabIndex = 1;
            this.associationEditor.SelectedIndexChanged += new System.EventHandler(this.AssociationEditor_SelectedIndexChanged);
            this.associationEditor.TextChanged += new System.EventHandler(this.AssociationEditor_ValueChanged);
            // 
            // TimeLbl
            // 
            TimeLbl.AutoSize = true;
            TimeLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            TimeLbl.Location = new System.Drawing.Point(270, 97);
            TimeLbl.Name = "TimeLbl";
            TimeLbl.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            TimeLbl.Size = new System.Drawing.Size(44, 35);
            TimeLbl.TabIndex = 16;
            TimeLbl.Text = "Time";
            TimeLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RingLbl
            // 
            RingLbl.AutoSize = true;
            RingLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            RingLbl.Location = new System.Drawing.Point(3, 62);
            RingLbl.Name = "RingLbl";
            RingLbl.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            RingLbl.Size = new System.Drawing.Size(61, 35);
            RingLbl.TabIndex = 18;
            RingLbl.Text = "Ring";
            RingLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timeEditor
            // 
            tableLayoutPanel1.SetColumnSpan(this.timeEditor, 2);
            this.timeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.timeEditor.Location = new System.Drawing.Point(320, 100);
            this.timeEditor.Name = "timeEditor";
            this.timeEditor.Size = new System.Drawing.Size(48, 20);
            this.timeEditor.TabIndex = 6;
            this.timeEditor.TextChanged += new System.EventHandler(this.TimeEditor_TextChanged);
            this.timeEditor.KeyDown += new KeyEventHandler(NumericEditor_KeyDown);
            this.timeEditor.KeyPress += new KeyPressEventHandler(NumericEditor_KeyPressed);
            // 
            // ringSelector
            // 
            tableLayoutPanel1.SetColumnSpan(this.ringSelector, 2);
            this.ringSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ringSelector.FormattingEnabled = true;
            this.ringSelector.Location = new System.Drawing.Point(70, 65);
            this.ringSelector.Name = "ringSelector";
            this.ringSelector.Size = new System.Drawing.Size(174, 21);
            this.ringSelector.TabIndex = 3;
            this.ringSelector.SelectedIndexChanged += new System.EventHandler(this.RingChanged);
            this.ringSelector.TextChanged += new System.EventHandler(this.RingTextChanged);
            // 
            // findTowerBtn
            // 
            this.findTowerBtn.Location = new System.Drawing.Point(341, 65);
            this.findTowerBtn.Name = "findTowerBtn";
            this.findTowerBtn.Size = new System.Drawing.Size(27, 20);
            this.findTowerBtn.TabIndex = 4;
            this.findTowerBtn.Text = ">>";
            this.findTowerBtn.UseVisualStyleBackColor = true;
            this.findTowerBtn.Click += new System.EventHandler(this.CreateMissingTower);
            // 
            // findMethodBtn
            // 
            this.findMethodBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.findMethodBtn.Enabled = false;
            this.findMethodBtn.Location = new System.Drawing.Point(341, 135);
            this.findMethodBtn.Name = "findMethodBtn";
            this.findMethodBtn.Size = new System.Drawing.Size(27, 21);
            this.findMethodBtn.TabIndex = 9;
            this.findMethodBtn.Text = ">>";
            this.findMethodBtn.UseVisualStyleBackColor = true;
            this.findMethodBtn.Click += new System.EventHandler(this.CreateMissingMethod);
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(7, 18);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(57, 13);
            label1.TabIndex = 0;
            label1.Text = "Reference";
            // 
            // pealUIMenu
            // 
            pealUIMenu.AllowMerge = false;
            pealUIMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewOnlineBtn,
            this.statisticsToolStripMenuItem1,
            moreMenu});
            pealUIMenu.Location = new System.Drawing.Point(0, 0);
            pealUIMenu.Name = "pealUIMenu";
            pealUIMenu.Size = new System.Drawing.Size(391, 24);
            pealUIMenu.TabIndex = 85;
            // 
            // viewOnlineBtn
            // 
            this.viewOnlineBtn.Name = "viewOnlineBtn";
            this.viewOnlineBtn.Size = new System.Drawing.Size(80, 20);
            this.viewOnlineBtn.Text = "&View online";
            this.viewOnlineBtn.ToolTipText = "View peal on bell board";
            this.viewOnlineBtn.Click += new System.EventHandler(this.ViewOnlineToolStripMenuItem_Click);
            // 
            // statisticsToolStripMenuItem1
            // 
            this.statisticsToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bandStatsBtn,
            this.pealSpeedBtn});
            this.statisticsToolStripMenuItem1.Name = "statisticsToolStripMenuItem1";
            this.statisticsToolStripMenuItem1.Size = new System.Drawing.Size(65, 20);
            this.statisticsToolStripMenuItem1.Text = "Statistics";
            // 
            // bandStatsBtn
            // 
            this.bandStatsBtn.Name = "bandStatsBtn";
            this.bandStatsBtn.Size = new System.Drawing.Size(180, 22);
            this.bandStatsBtn.Text = "Band statistics";
            this.bandStatsBtn.Click += new System.EventHandler(this.BandStatsBtn_Click);
            // 
            // pealSpeedBtn
            // 
            this.pealSpeedBtn.Name = "pealSpeedBtn";
            this.pealSpeedBtn.Size = new System.Drawing.Size(180, 22);
            this.pealSpeedBtn.Text = "Peal speed";
            this.pealSpeedBtn.Click += new System.EventHandler(this.StatsBtn_Click);
            // 
            // moreMenu
            // 
            moreMenu.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            moreMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.printCmd});
            moreMenu.Name = "moreMenu";
            moreMenu.Size = new System.Drawing.Size(47, 20);
            moreMenu.Text = "&More";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // printCmd
            // 
            this.printCmd.Name = "printCmd";
            this.printCmd.Size = new System.Drawing.Size(102, 22);
            this.printCmd.Text = "Print";
            this.printCmd.Click += new System.EventHandler(this.PrintCmd_Click);
            // 
            // statusStrip1
            // 
            pealStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.validationLabel,
            this.pealIdLbl});
            pealStatusStrip.Location = new System.Drawing.Point(0, 478);
            pealStatusStrip.Name = "statusStrip1";
            pealStatusStrip.Size = new System.Drawing.Size(391, 22);
            pealStatusStrip.TabIndex = 86;
            pealStatusStrip.Text = "statusStrip1";
            // 
            // validationLabel
            // 
            this.validationLabel.AutoSize = false;
            this.validationLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.validationLabel.Name = "validationLabel";
            this.validationLabel.Size = new System.Drawing.Size(290, 17);
            this.validationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pealIdLbl
            // 
            this.pealIdLbl.AutoSize = false;
            this.pealIdLbl.Name = "pealIdLbl";
            this.pealIdLbl.Size = new System.Drawing.Size(80, 17);
            this.pealIdLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.pealIdLbl.Click += new System.EventHandler(this.PealIdLabel_Click);
            // 
            // bellboardReferenceLbl
            // 
            bellboardReferenceLbl.AutoSize = true;
            bellboardReferenceLbl.Location = new System.Drawing.Point(7, 18);
            bellboardReferenceLbl.Name = "bellboardReferenceLbl";
            bellboardReferenceLbl.Size = new System.Drawing.Size(57, 13);
            bellboardReferenceLbl.TabIndex = 5;
            bellboardReferenceLbl.Text = "Reference";
            // 
            // rwGroup
            // 
            rwGroup.AutoSize = true;
            rwGroup.Controls.Add(this.openRingingWorldBtn);
            rwGroup.Controls.Add(this.rwReference);
            rwGroup.Controls.Add(label1);
            rwGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            rwGroup.Location = new System.Drawing.Point(3, 3);
            rwGroup.Name = "rwGroup";
            rwGroup.Size = new System.Drawing.Size(252, 55);
            rwGroup.TabIndex = 47;
            rwGroup.TabStop = false;
            rwGroup.Text = "Ringing world";
            // 
            // openRingingWorldBtn
            // 
            this.openRingingWorldBtn.Location = new System.Drawing.Point(176, 13);
            this.openRingingWorldBtn.Name = "openRingingWorldBtn";
            this.openRingingWorldBtn.Size = new System.Drawing.Size(75, 23);
            this.openRingingWorldBtn.TabIndex = 2;
            this.openRingingWorldBtn.Text = "Open";
            this.openRingingWorldBtn.UseVisualStyleBackColor = true;
            this.openRingingWorldBtn.Click += new System.EventHandler(this.openRingingWorldBtn_Click);
            // 
            // rwReference
            // 
            this.rwReference.Location = new System.Drawing.Point(70, 15);
            this.rwReference.Name = "rwReference";
            this.rwReference.Size = new System.Drawing.Size(100, 20);
            this.rwReference.TabIndex = 1;
            this.rwReference.TextChanged += new System.EventHandler(this.RwReference_TextChanged);
            this.rwReference.KeyDown += new KeyEventHandler(NumericEditor_KeyDown);
            this.rwReference.KeyPress += new KeyPressEventHandler(NumericEditor_KeyPressed);
            // 
            // notesGroup
            // 
            notesGroup.AutoSize = true;
            otherPageLayoutPanel.SetColumnSpan(notesGroup, 2);
            notesGroup.Controls.Add(this.notesEditor);
            notesGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            notesGroup.Location = new System.Drawing.Point(3, 119);
            notesGroup.Name = "notesGroup";
            notesGroup.Size = new System.Drawing.Size(365, 157);
            notesGroup.TabIndex = 7;
            notesGroup.TabStop = false;
            notesGroup.Text = "Notes";
            // 
            // notesEditor
            // 
            this.notesEditor.AcceptsReturn = true;
            this.notesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesEditor.Location = new System.Drawing.Point(3, 16);
            this.notesEditor.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.notesEditor.MinimumSize = new System.Drawing.Size(4, 100);
            this.notesEditor.Multiline = true;
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.Size = new System.Drawing.Size(359, 138);
            this.notesEditor.TabIndex = 8;
            this.notesEditor.TextChanged += new System.EventHandler(this.NotesEditor_TextChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(tabPage);
            this.tabControl1.Controls.Add(ringerTab);
            this.tabControl1.Controls.Add(this.otherPage);
            this.tabControl1.Controls.Add(this.picturePage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 3);
            this.tabControl1.MinimumSize = new System.Drawing.Size(385, 413);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(385, 413);
            this.tabControl1.TabIndex = 84;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 1;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(buttonsPanel, 0, 1);
            tableLayoutPanel2.Controls.Add(this.tabControl1, 0, 0);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(0, 24);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel2.Size = new System.Drawing.Size(391, 454);
            tableLayoutPanel2.TabIndex = 87;
            // 
            // buttonsPanel
            // 
            buttonsPanel.AutoSize = true;
            buttonsPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            buttonsPanel.Controls.Add(this.cancelBtn);
            buttonsPanel.Controls.Add(this.endBtn);
            buttonsPanel.Controls.Add(this.deleteBtn);
            buttonsPanel.Controls.Add(this.nextBtn);
            buttonsPanel.Controls.Add(this.forward10Btn);
            buttonsPanel.Controls.Add(this.back10Btn);
            buttonsPanel.Controls.Add(this.closeBtn);
            buttonsPanel.Controls.Add(this.previousBtn);
            buttonsPanel.Controls.Add(this.saveBtn);
            buttonsPanel.Controls.Add(this.startBtn);
            buttonsPanel.Controls.Add(this.editBtn);
            buttonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            buttonsPanel.Location = new System.Drawing.Point(3, 422);
            buttonsPanel.Name = "buttonsPanel";
            buttonsPanel.Size = new System.Drawing.Size(385, 29);
            buttonsPanel.TabIndex = 0;
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.Location = new System.Drawing.Point(307, 3);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 61;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // endBtn
            // 
            this.endBtn.AutoSize = true;
            this.endBtn.Location = new System.Drawing.Point(171, 3);
            this.endBtn.Name = "endBtn";
            this.endBtn.Size = new System.Drawing.Size(31, 23);
            this.endBtn.TabIndex = 17;
            this.endBtn.Text = ">|";
            this.endBtn.UseVisualStyleBackColor = true;
            this.endBtn.Click += new System.EventHandler(this.EndBtn_Click);
            // 
            // deleteBtn
            // 
            this.deleteBtn.Location = new System.Drawing.Point(4, 3);
            this.deleteBtn.Name = "deleteBtn";
            this.deleteBtn.Size = new System.Drawing.Size(75, 23);
            this.deleteBtn.TabIndex = 48;
            this.deleteBtn.Text = "Delete";
            this.deleteBtn.UseVisualStyleBackColor = true;
            this.deleteBtn.Visible = false;
            this.deleteBtn.Click += new System.EventHandler(this.DeleteBtn_Click);
            // 
            // nextBtn
            // 
            this.nextBtn.AutoSize = true;
            this.nextBtn.Location = new System.Drawing.Point(109, 3);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(31, 23);
            this.nextBtn.TabIndex = 15;
            this.nextBtn.Text = ">";
            this.nextBtn.UseVisualStyleBackColor = true;
            this.nextBtn.Click += new System.EventHandler(this.NextPeal);
            // 
            // forward10Btn
            // 
            this.forward10Btn.AutoSize = true;
            this.forward10Btn.Location = new System.Drawing.Point(140, 3);
            this.forward10Btn.Name = "forward10Btn";
            this.forward10Btn.Size = new System.Drawing.Size(31, 23);
            this.forward10Btn.TabIndex = 16;
            this.forward10Btn.Text = ">>";
            this.forward10Btn.UseVisualStyleBackColor = true;
            this.forward10Btn.Click += new System.EventHandler(this.Forward10Btn_Click);
            // 
            // back10Btn
            // 
            this.back10Btn.AutoSize = true;
            this.back10Btn.Location = new System.Drawing.Point(35, 3);
            this.back10Btn.Name = "back10Btn";
            this.back10Btn.Size = new System.Drawing.Size(31, 23);
            this.back10Btn.TabIndex = 13;
            this.back10Btn.Text = "<<";
            this.back10Btn.UseVisualStyleBackColor = true;
            this.back10Btn.Click += new System.EventHandler(this.Back10Btn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.Location = new System.Drawing.Point(307, 3);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.TabIndex = 21;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // previousBtn
            // 
            this.previousBtn.AutoSize = true;
            this.previousBtn.Location = new System.Drawing.Point(66, 3);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.Size = new System.Drawing.Size(31, 23);
            this.previousBtn.TabIndex = 14;
            this.previousBtn.Text = "<";
            this.previousBtn.UseVisualStyleBackColor = true;
            this.previousBtn.Click += new System.EventHandler(this.PreviousPeal);
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.Location = new System.Drawing.Point(232, 3);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 60;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // startBtn
            // 
            this.startBtn.AutoSize = true;
            this.startBtn.Location = new System.Drawing.Point(4, 3);
            this.startBtn.Name = "startBtn";
            this.startBtn.Size = new System.Drawing.Size(31, 23);
            this.startBtn.TabIndex = 13;
            this.startBtn.Text = "|<";
            this.startBtn.UseVisualStyleBackColor = true;
            this.startBtn.Click += new System.EventHandler(this.StartBtn_Click);
            // 
            // editBtn
            // 
            this.editBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editBtn.Location = new System.Drawing.Point(232, 3);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(75, 23);
            this.editBtn.TabIndex = 19;
            this.editBtn.Text = "Edit";
            this.editBtn.UseVisualStyleBackColor = true;
            this.editBtn.Click += new System.EventHandler(this.EditBtn_Click);
            // 
            // ringerTab
            // 
            ringerTab.Controls.Add(this.ringerTabLayoutPanel);
            ringerTab.Location = new System.Drawing.Point(4, 22);
            ringerTab.Name = "ringerTab";
            ringerTab.Padding = new System.Windows.Forms.Padding(3);
            ringerTab.Size = new System.Drawing.Size(377, 387);
            ringerTab.TabIndex = 1;
            ringerTab.Text = "Ringers";
            ringerTab.UseVisualStyleBackColor = true;
            //
            // ringerTabLayoutPanel
            //
            this.ringerTabLayoutPanel.ColumnCount = 1;
            this.ringerTabLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ringerTabLayoutPanel.Controls.Add(this.conductorGroup, 0, 3);
            this.ringerTabLayoutPanel.Controls.Add(this.createMissingRingersBtn, 0, 1);
            this.ringerTabLayoutPanel.Controls.Add(this.pealFeesBtn, 0, 2);
            this.ringerTabLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ringerTabLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.ringerTabLayoutPanel.Name = "ringerTabLayoutPanel";
            this.ringerTabLayoutPanel.RowCount = 4;
            this.ringerTabLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ringerTabLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ringerTabLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ringerTabLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ringerTabLayoutPanel.Size = new System.Drawing.Size(371, 381);
            this.ringerTabLayoutPanel.TabIndex = 49;
            // 
            // conductorGroup
            // 
            this.conductorGroup.Controls.Add(this.singleConductor);
            this.conductorGroup.Controls.Add(this.silentConductor);
            this.conductorGroup.Controls.Add(this.jointConductor);
            this.conductorGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conductorGroup.Location = new System.Drawing.Point(3, 329);
            this.conductorGroup.Name = "conductorGroup";
            this.conductorGroup.Size = new System.Drawing.Size(365, 49);
            this.conductorGroup.TabIndex = 47;
            this.conductorGroup.TabStop = false;
            this.conductorGroup.Text = "Conductor";
            // 
            // singleConductor
            // 
            this.singleConductor.AutoSize = true;
            this.singleConductor.Checked = true;
            this.singleConductor.Location = new System.Drawing.Point(20, 19);
            this.singleConductor.Name = "singleConductor";
            this.singleConductor.Size = new System.Drawing.Size(58, 17);
            this.singleConductor.TabIndex = 47;
            this.singleConductor.TabStop = true;
            this.singleConductor.Text = "Normal";
            this.singleConductor.UseVisualStyleBackColor = true;
            this.singleConductor.CheckedChanged += new System.EventHandler(this.SingleConductor_CheckedChanged);
            // 
            // silentConductor
            // 
            this.silentConductor.AutoSize = true;
            this.silentConductor.Location = new System.Drawing.Point(136, 19);
            this.silentConductor.Name = "silentConductor";
            this.silentConductor.Size = new System.Drawing.Size(95, 17);
            this.silentConductor.TabIndex = 48;
            this.silentConductor.Text = "Silent and Non";
            this.silentConductor.UseVisualStyleBackColor = true;
            this.silentConductor.CheckedChanged += new System.EventHandler(this.SilentConductor_CheckedChanged);
            // 
            // jointConductor
            // 
            this.jointConductor.AutoSize = true;
            this.jointConductor.Location = new System.Drawing.Point(289, 19);
            this.jointConductor.Name = "jointConductor";
            this.jointConductor.Size = new System.Drawing.Size(47, 17);
            this.jointConductor.TabIndex = 49;
            this.jointConductor.Text = "Joint";
            this.jointConductor.UseVisualStyleBackColor = true;
            this.jointConductor.CheckedChanged += new System.EventHandler(this.JointConductor_CheckedChanged);
            // 
            // createMissingRingersBtn
            // 
            this.createMissingRingersBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
            this.createMissingRingersBtn.Location = new System.Drawing.Point(293, 271);
            this.createMissingRingersBtn.Name = "createMissingRingersBtn";
            this.createMissingRingersBtn.Size = new System.Drawing.Size(75, 23);
            this.createMissingRingersBtn.TabIndex = 46;
            this.createMissingRingersBtn.Text = "Create";
            this.createMissingRingersBtn.UseVisualStyleBackColor = true;
            this.createMissingRingersBtn.Click += new System.EventHandler(this.CreateMissingRingersBtn_Click);
            // 
            // pealFeesBtn
            // 
            this.pealFeesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pealFeesBtn.Location = new System.Drawing.Point(3, 300);
            this.pealFeesBtn.Name = "pealFeesBtn";
            this.pealFeesBtn.Size = new System.Drawing.Size(75, 23);
            this.pealFeesBtn.TabIndex = 48;
            this.pealFeesBtn.Text = "Peal fees";
            this.pealFeesBtn.UseVisualStyleBackColor = true;
            this.pealFeesBtn.Click += new System.EventHandler(this.PealFeesBtn_Click);
            //
            // otherPage
            // 
            this.otherPage.Controls.Add(otherPageLayoutPanel);
            this.otherPage.Location = new System.Drawing.Point(4, 22);
            this.otherPage.Name = "otherPage";
            this.otherPage.Padding = new System.Windows.Forms.Padding(3);
            this.otherPage.Size = new System.Drawing.Size(377, 387);
            this.otherPage.TabIndex = 2;
            this.otherPage.Text = "Other";
            this.otherPage.UseVisualStyleBackColor = true;
            //
            // otherPageLayoutPanel
            // 
            otherPageLayoutPanel.ColumnCount = 2;
            otherPageLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            otherPageLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            otherPageLayoutPanel.Controls.Add(notesGroup, 0, 2);
            otherPageLayoutPanel.Controls.Add(otherSettingdPanel, 1, 0);
            otherPageLayoutPanel.Controls.Add(this.compositionGroup, 0, 3);
            otherPageLayoutPanel.Controls.Add(bellboardGroup, 0, 1);
            otherPageLayoutPanel.Controls.Add(this.seriesGroup, 0, 4);
            otherPageLayoutPanel.Controls.Add(rwGroup, 0, 0);
            otherPageLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            otherPageLayoutPanel.Location = new System.Drawing.Point(3, 3);
            otherPageLayoutPanel.Name = "otherPageLayoutPanel";
            otherPageLayoutPanel.RowCount = 5;
            otherPageLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            otherPageLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            otherPageLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            otherPageLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            otherPageLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            otherPageLayoutPanel.Size = new System.Drawing.Size(371, 381);
            otherPageLayoutPanel.TabIndex = 50;
            //
            // otherSettingdPanel
            // 
            otherSettingdPanel.Controls.Add(this.simulatedSound);
            otherSettingdPanel.Controls.Add(this.notable);
            otherSettingdPanel.Controls.Add(this.withdrawnEditor);
            otherSettingdPanel.Controls.Add(this.doubleHanded);
            otherSettingdPanel.Controls.Add(this.wrongStagesSelector);
            otherSettingdPanel.Controls.Add(this.handbellSelector);
            otherSettingdPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            otherSettingdPanel.Location = new System.Drawing.Point(261, 3);
            otherSettingdPanel.Name = "otherSettingdPanel";
            otherPageLayoutPanel.SetRowSpan(otherSettingdPanel, 2);
            otherSettingdPanel.Size = new System.Drawing.Size(107, 110);
            otherSettingdPanel.TabIndex = 49;
            // 
            // simulatedSound
            // 
            this.simulatedSound.AutoSize = true;
            this.simulatedSound.Location = new System.Drawing.Point(3, 93);
            this.simulatedSound.Name = "simulatedSound";
            this.simulatedSound.Size = new System.Drawing.Size(104, 17);
            this.simulatedSound.TabIndex = 47;
            this.simulatedSound.Text = "Simulated sound";
            this.simulatedSound.UseVisualStyleBackColor = true;
            this.simulatedSound.CheckedChanged += new System.EventHandler(this.SimulatedSound_CheckedChanged);
            // 
            // notable
            // 
            this.notable.AutoSize = true;
            this.notable.Location = new System.Drawing.Point(3, 75);
            this.notable.Name = "notable";
            this.notable.Size = new System.Drawing.Size(63, 17);
            this.notable.TabIndex = 46;
            this.notable.Text = "Notable";
            this.notable.UseVisualStyleBackColor = true;
            this.notable.CheckedChanged += new System.EventHandler(this.notable_CheckedChanged);
            // 
            // withdrawnEditor
            // 
            this.withdrawnEditor.AutoSize = true;
            this.withdrawnEditor.Location = new System.Drawing.Point(3, 3);
            this.withdrawnEditor.Name = "withdrawnEditor";
            this.withdrawnEditor.Size = new System.Drawing.Size(77, 17);
            this.withdrawnEditor.TabIndex = 9;
            this.withdrawnEditor.Text = "Withdrawn";
            this.withdrawnEditor.UseVisualStyleBackColor = true;
            this.withdrawnEditor.CheckedChanged += new System.EventHandler(this.WithdrawnEditor_CheckedChanged);
            // 
            // doubleHanded
            // 
            this.doubleHanded.AutoSize = true;
            this.doubleHanded.Location = new System.Drawing.Point(3, 57);
            this.doubleHanded.Name = "doubleHanded";
            this.doubleHanded.Size = new System.Drawing.Size(99, 17);
            this.doubleHanded.TabIndex = 45;
            this.doubleHanded.Text = "Double handed";
            this.doubleHanded.UseVisualStyleBackColor = true;
            this.doubleHanded.CheckedChanged += new System.EventHandler(this.DoubleHanded_CheckedChanged);
            // 
            // wrongStagesSelector
            // 
            this.wrongStagesSelector.AutoSize = true;
            this.wrongStagesSelector.Location = new System.Drawing.Point(3, 39);
            this.wrongStagesSelector.Name = "wrongStagesSelector";
            this.wrongStagesSelector.Size = new System.Drawing.Size(73, 17);
            this.wrongStagesSelector.TabIndex = 45;
            this.wrongStagesSelector.Text = "Any stage";
            this.wrongStagesSelector.UseVisualStyleBackColor = true;
            this.wrongStagesSelector.CheckedChanged += new System.EventHandler(this.WrongStagesSelector_CheckedChanged);
            // 
            // handbellSelector
            // 
            this.handbellSelector.AutoSize = true;
            this.handbellSelector.Location = new System.Drawing.Point(3, 21);
            this.handbellSelector.Name = "handbellSelector";
            this.handbellSelector.Size = new System.Drawing.Size(91, 17);
            this.handbellSelector.TabIndex = 45;
            this.handbellSelector.Text = "Handbell peal";
            this.handbellSelector.UseVisualStyleBackColor = true;
            this.handbellSelector.CheckedChanged += new System.EventHandler(this.HandbellSelector_CheckedChanged);
            //
            // compositionGroup
            //
            this.compositionGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            otherPageLayoutPanel.SetColumnSpan(this.compositionGroup, 2);
            this.compositionGroup.Controls.Add(this.compositionEditor);
            this.compositionGroup.Controls.Add(this.findCompositionBtn);
            this.compositionGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.compositionGroup.Location = new System.Drawing.Point(3, 282);
            this.compositionGroup.Name = "compositionGroup";
            this.compositionGroup.Size = new System.Drawing.Size(365, 45);
            this.compositionGroup.TabIndex = 7;
            this.compositionGroup.TabStop = false;
            this.compositionGroup.Text = "Composition";
            //
            // compositionEditor
            //
            this.compositionEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.compositionEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.compositionEditor.FormattingEnabled = true;
            this.compositionEditor.Location = new System.Drawing.Point(5, 15);
            this.compositionEditor.Name = "compositionEditor";
            this.compositionEditor.Size = new System.Drawing.Size(324, 21);
            this.compositionEditor.TabIndex = 10;
            this.compositionEditor.SelectedIndexChanged += new System.EventHandler(this.CompositionEditor_SelectedIndexChanged);
            this.compositionEditor.TextChanged += new System.EventHandler(this.CompositionEditor_TextChanged);
            //
            // findCompositionBtn
            // 
            this.findCompositionBtn.Location = new System.Drawing.Point(333, 15);
            this.findCompositionBtn.Name = "findCompositionBtn";
            this.findCompositionBtn.Size = new System.Drawing.Size(27, 20);
            this.findCompositionBtn.TabIndex = 9;
            this.findCompositionBtn.Text = ">>";
            this.findCompositionBtn.UseVisualStyleBackColor = true;
            this.findCompositionBtn.Click += new System.EventHandler(this.FindCompositionBtn_Click);
            // 
            // bellboardGroup
            // 
            bellboardGroup.Controls.Add(this.openBellboardBtn);
            bellboardGroup.Controls.Add(this.bellBoardReference);
            bellboardGroup.Controls.Add(bellboardReferenceLbl);
            bellboardGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            bellboardGroup.Location = new System.Drawing.Point(3, 64);
            bellboardGroup.Name = "bellboardGroup";
            bellboardGroup.Size = new System.Drawing.Size(252, 49);
            bellboardGroup.TabIndex = 48;
            bellboardGroup.TabStop = false;
            bellboardGroup.Text = "Bellboard";
            // 
            // openBellboardBtn
            // 
            this.openBellboardBtn.Location = new System.Drawing.Point(176, 13);
            this.openBellboardBtn.Name = "openBellboardBtn";
            this.openBellboardBtn.Size = new System.Drawing.Size(75, 23);
            this.openBellboardBtn.TabIndex = 6;
            this.openBellboardBtn.Text = "Open";
            this.openBellboardBtn.UseVisualStyleBackColor = true;
            this.openBellboardBtn.Click += new System.EventHandler(this.openBellboardBtn_Click);
            // 
            // bellBoardReference
            // 
            this.bellBoardReference.Location = new System.Drawing.Point(70, 15);
            this.bellBoardReference.Name = "bellBoardReference";
            this.bellBoardReference.Size = new System.Drawing.Size(100, 20);
            this.bellBoardReference.TabIndex = 4;
            this.bellBoardReference.TextChanged += new System.EventHandler(this.BellBoardReference_TextChanged);
            this.bellBoardReference.KeyDown += new KeyEventHandler(NumericEditor_KeyDown);
            this.bellBoardReference.KeyPress += new KeyPressEventHandler(NumericEditor_KeyPressed);
            // 
            // seriesGroup
            // 
            otherPageLayoutPanel.SetColumnSpan(this.seriesGroup, 2);
            this.seriesGroup.Controls.Add(this.seriesEditor);
            this.seriesGroup.Controls.Add(this.findSeriesBtn);
            this.seriesGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.seriesGroup.Location = new System.Drawing.Point(3, 333);
            this.seriesGroup.Name = "seriesGroup";
            this.seriesGroup.Size = new System.Drawing.Size(365, 45);
            this.seriesGroup.TabIndex = 7;
            this.seriesGroup.TabStop = false;
            this.seriesGroup.Text = "Spliced series";
            // 
            // seriesEditor
            // 
            this.seriesEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.seriesEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.seriesEditor.FormattingEnabled = true;
            this.seriesEditor.Location = new System.Drawing.Point(5, 15);
            this.seriesEditor.Name = "seriesEditor";
            this.seriesEditor.Size = new System.Drawing.Size(324, 21);
            this.seriesEditor.TabIndex = 10;
            this.seriesEditor.SelectedIndexChanged += new System.EventHandler(this.SeriesEditor_SelectedIndexChanged);
            this.seriesEditor.TextChanged += new System.EventHandler(this.SeriesEditor_TextChanged);
            // 
            // findSeriesBtn
            // 
            this.findSeriesBtn.Location = new System.Drawing.Point(333, 15);
            this.findSeriesBtn.Name = "findSeriesBtn";
            this.findSeriesBtn.Size = new System.Drawing.Size(27, 20);
            this.findSeriesBtn.TabIndex = 9;
            this.findSeriesBtn.Text = ">>";
            this.findSeriesBtn.UseVisualStyleBackColor = true;
            this.findSeriesBtn.Click += new System.EventHandler(this.FindSeriesBtn_Click);
            // 
            // picturePage
            // 
            this.picturePage.Location = new System.Drawing.Point(4, 22);
            this.picturePage.Name = "picturePage";
            this.picturePage.Padding = new System.Windows.Forms.Padding(3);
            this.picturePage.Size = new System.Drawing.Size(377, 387);
            this.picturePage.TabIndex = 0;
            this.picturePage.Text = "Picture";
            this.picturePage.UseVisualStyleBackColor = true;
            // 
            // PealUI
            // 
            this.AcceptButton = this.saveBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.closeBtn;
            this.ClientSize = new System.Drawing.Size(391, 500);
            this.Controls.Add(tableLayoutPanel2);
            this.Controls.Add(pealStatusStrip);
            this.Controls.Add(pealUIMenu);
            this.MainMenuStrip = pealUIMenu;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(407, 539);
            this.Name = "PealUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.PealUI_Load);
            tabPage.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            pealUIMenu.ResumeLayout(false);
            pealUIMenu.PerformLayout();
            pealStatusStrip.ResumeLayout(false);
            pealStatusStrip.PerformLayout();
            rwGroup.ResumeLayout(false);
            rwGroup.PerformLayout();
            notesGroup.ResumeLayout(false);
            notesGroup.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            buttonsPanel.ResumeLayout(false);
            buttonsPanel.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            ringerTab.ResumeLayout(false);
            this.ringerTabLayoutPanel.ResumeLayout(false);
            this.conductorGroup.ResumeLayout(false);
            this.conductorGroup.PerformLayout();
            this.otherPage.ResumeLayout(false);
            otherPageLayoutPanel.ResumeLayout(false);
            otherPageLayoutPanel.PerformLayout();
            otherSettingdPanel.ResumeLayout(false);
            otherSettingdPanel.PerformLayout();
            this.compositionGroup.ResumeLayout(false);
            bellboardGroup.ResumeLayout(false);
            bellboardGroup.PerformLayout();
            this.seriesGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
