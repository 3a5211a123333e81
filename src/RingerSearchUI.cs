/*
 * A ringer search window: it turns the filter controls into a native database search, runs that
 * search on a background worker and lists the matching ringers in a virtual grid. The search
 * button builds the search through CreateSearchParameters and hands it to backgroundWorker_DoWork.
 * DoWork runs it with progressWrapper, which reports back through Initialised and Step, and stores
 * the matching ids in foundRingerIds. RunWorkerCompleted then sets the grid's row count, and
 * ringersData_CellValueNeeded looks up each row's ringer by its index in that list. Context menu
 * commands change the selected ringers through UpdateRinger, and closing is refused while a search
 * is still running.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;
using DucoUI;
using unsignedLong = System.UInt64;

namespace DucoUI
{
    public partial class RingerSearchUI : Form, ProgressCallbackUI
    {
        private Button searchBtn;

        private Button clearBtn;

        private bool errorsFound;

        private IContainer components;

        private DataGridViewTextBoxColumn forenameColumn;

        private DataGridViewTextBoxColumn surnameColumn;

        private DataGridViewTextBoxColumn CurrentnameColumn;

        private DataGridViewTextBoxColumn FirstPealColumn;

        private DataGridViewTextBoxColumn LastPeal;

        private DataGridViewTextBoxColumn PealCount;

        private DataGridViewTextBoxColumn genderColumn;

        private DataGridViewTextBoxColumn invalidColumn;

        private ProgressBar progressBar;

        private TextBox resultCount;

        private TextBox surnameEditor;

        private TextBox forenameEditor;

        private CheckBox withAkas;

        private CheckBox showAll;

        private CheckBox invalid;

        private CheckBox male;

        private CheckBox female;

        private CheckBox nonBlankNotes;

        private CheckBox allReferencesBlank;

        private CheckBox nonBlankReferences;

        private TextBox notesEditor;

        private TextBox referencesEditor;

        private ToolStripMenuItem linkRingersMenuItem;

        private ToolStripMenuItem swapRingersMenuItem;

        private DataGridView ringersData;

        private DatabaseManager database;

        /// <summary>
        /// Ids found by the last search, in the order the search gave them, so grid row i shows
        /// foundRingerIds[i]. The worker fills it, and the UI thread clears it only while the
        /// worker is idle.
        /// </summary>
        private List<unsignedLong> foundRingerIds;

        /// <summary>
        /// When true, Load ticks the error box and starts a search straight away.
        /// </summary>
        private bool startSearchInvalid;

        /// <summary>
        /// A block of unmanaged memory holding a ProgressCallbackWrapper around this form. It is
        /// given to each search as its progress callback and is freed by Disposer.
        /// </summary>
        private unsafe ProgressCallbackWrapper* progressWrapper;

        private CheckBox nonHuman;

        private CheckBox links;

        private ComboBox similarRinger;

        private BackgroundWorker backgroundWorker;

        /// <summary>
        /// Fills the similar-ringer combo and maps ringer ids to combo indexes.
        /// </summary>
        private RingerDisplayCache ringerCache;

        /// <summary>
        /// Keeps the print state across the pages of one print job, and is null between jobs.
        /// </summary>
        private GenericTablePrintUtil printUtil;

[HandleProcessCorruptedStateExceptions]
protected override unsafe void Dispose(bool disposing)
{
    // Both paths run Disposer, and only the disposing path also disposes the components.
    // base.Dispose sits in finally so the form is torn down even if the native cleanup throws.
    if (disposing)
    {
        try
        {
            Dispose1(disposing);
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
            Disposer(disposing);
        }
        finally
        {
            base.Dispose(disposing);
        }
    }
}

    public unsafe RingerSearchUI(DatabaseManager newDatabase, bool setStartSearchInvalid)
    {
        database = newDatabase;
        startSearchInvalid = setStartSearchInvalid;
        bool constructed = false;
        try
        {
            foundRingerIds = new List<ulong>();
            // The cache is built before the controls, and InitializeComponent must run before
            // PopulateControl because it creates similarRinger.
            ringerCache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, true, true);
            InitializeComponent();
            // The wrapper lives in unmanaged memory from AllocHGlobal, so its address stays fixed
            // while native code holds the pointer. Disposer frees it.
            ProgressCallbackWrapper* wrapper = (ProgressCallbackWrapper*)Marshal.AllocHGlobal(sizeof(ProgressCallbackWrapper));
            *wrapper = new ProgressCallbackWrapper(this);
            progressWrapper = wrapper;
            ringerCache.PopulateControl(similarRinger, false);
            GC.KeepAlive(this);
            constructed = true;
        }
        finally
        {
            // If any construction step throws, constructed stays false and the base form is
            // disposed, so a half-built window does not keep its controls.
            if (!constructed)
            {
                base.Dispose(true);
            }
        }
    }

        /// <summary>
        /// Called from the search, through the wrapper, on the worker thread. ReportProgress passes
        /// the value on to ProgressChanged so the bar is set on the UI thread.
        /// </summary>
        public virtual void Initialised()
        {
            backgroundWorker.ReportProgress(0);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// progressPercent ends up as progressBar.Value, so it must stay within the bar's default
        /// range of 0 to 100.
        /// </summary>
        public virtual void Step(int progressPercent)
        {
            backgroundWorker.ReportProgress(progressPercent);
            GC.KeepAlive(this);
        }

        public virtual void Complete()
        {
        }

        /// <summary>
        /// FindIndexOrAdd adds the ringer to the combo if the cache lacks it. Setting SelectedIndex
        /// raises similarRinger_SelectedIndexChanged, and an index above zero makes Load start a
        /// search.
        /// </summary>
        public unsafe void SetSimilarRingerId(ObjectId* ringerId)
        {
            similarRinger.SelectedIndex = ringerCache.FindIndexOrAdd(ringerId);
            GC.KeepAlive(this);
        }

        private void Dispose1(bool disposing)
        {
            Disposer(disposing);
            if (components != null)
            {
                components.Dispose();
            }
            GC.KeepAlive(this);
        }

        protected void RingerSearchUI_Load(object sender, EventArgs e)
        {
            base.Icon = SystemDefaultIcon.DefaultSystemIcon();
            // The error search comes first. Ticking invalid raises invalid_CheckedChanged, which
            // disables the combo, so the similarity filter is left out of this search.
            if (startSearchInvalid)
            {
                invalid.Checked = true;
                searchBtn_Click(sender, e);
            }
            else if (similarRinger.SelectedIndex > 0)
            {
                searchBtn_Click(sender, e);
            }
        }

        protected void ClosingEvent(object sender, CancelEventArgs e)
        {
            // The close is refused while the worker is running, because DoWork still uses
            // progressWrapper, which disposal frees. The user has to close the window again once
            // the search ends.
            if (backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
                e.Cancel = true;
            }
            GC.KeepAlive(this);
        }

        protected void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected unsafe void searchBtn_Click(object sender, EventArgs e)
        {
            // Only one search runs at a time, and a click during a search does nothing, so
            // foundRingerIds is never cleared under the worker.
            if (backgroundWorker.IsBusy)
            {
                GC.KeepAlive(this);
                return;
            }
            errorsFound = false;
            searchBtn.Enabled = false;
            foundRingerIds.Clear();
            ringersData.Rows.Clear();
            resultCount.Text = "";
            // The search is unmanaged memory. On success it belongs to DoWork, which frees it.
            // Otherwise it is disposed and freed below, and the button is enabled again.
            DatabaseSearch* search = (DatabaseSearch*)Marshal.AllocHGlobal(sizeof(DatabaseSearch));
            *search = new DatabaseSearch(database.Database());
            if (CreateSearchParameters(search))
            {
                // searchBtn stays disabled until RunWorkerCompleted.
                SearchUIArgs args = new SearchUIArgs();
                args.search = search;
                backgroundWorker.RunWorkerAsync(args);
            }
            else
            {
                SoundUtils.PlayErrorSound();
                if (search != null)
                {
                    search->Dispose();
                    Marshal.FreeHGlobal((IntPtr)search);
                }
                searchBtn.Enabled = true;
            }
            GC.KeepAlive(this);
        }

        protected void clearBtn_Click(object sender, EventArgs e)
        {
            resultCount.Text = "";
            surnameEditor.Text = "";
            forenameEditor.Text = "";
            notesEditor.Text = "";
            referencesEditor.Text = "";
            male.Checked = false;
            female.Checked = false;
            nonHuman.Checked = false;
            withAkas.Checked = false;
            links.Checked = false;
            showAll.Checked = false;
            invalid.Checked = false;
            nonBlankNotes.Checked = false;
            allReferencesBlank.Checked = false;
            nonBlankReferences.Checked = false;
            similarRinger.Text = "";
            ringersData.Rows.Clear();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Called once for each printed page. The first page builds printUtil from the grid, later
        /// pages reuse it, and after the last page it is reset so the next job starts afresh. While
        /// a search runs nothing is drawn, and HasMorePages keeps its default of false.
        /// </summary>
        protected void printTowers(object sender, PrintPageEventArgs args)
        {
            if (!backgroundWorker.IsBusy)
            {
                if (printUtil == null)
                {
                    GenericTablePrintUtil util = (printUtil = new GenericTablePrintUtil(database, args, "Results of ringer search"));
                    util.SetObjects(ringersData, false);
                }
                PrinterSettings printerSettings = ((PrintDocument)sender).PrinterSettings;
                printUtil.printObject(args, printerSettings);
                if (!args.HasMorePages)
                {
                    printUtil = null;
                }
            }
        }

        protected void ringersData_Scroll(object sender, ScrollEventArgs e)
        {
            // DisplayedCells sizing measures only the visible rows, so the columns are sized again
            // each time other rows scroll into view.
            ringersData.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            GC.KeepAlive(this);
        }

        protected void RingerSearchUI_Scroll(object sender, ScrollEventArgs e)
        {
            // A scroll of the form reuses the grid's handler as an end-of-scroll event.
            ringersData_Scroll(sender, new ScrollEventArgs(ScrollEventType.EndScroll, 0));
        }

        protected void MenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Link and swap both work on a pair, so they are enabled only when exactly two rows
            // are selected.
            linkRingersMenuItem.Enabled = ringersData.SelectedRows.Count == 2;
            swapRingersMenuItem.Enabled = ringersData.SelectedRows.Count == 2;
            GC.KeepAlive(this);
        }

        protected void copyFromTableCmd_Click(object sender, EventArgs e)
        {
            if (ringersData.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                Clipboard.SetDataObject(ringersData.GetClipboardContent());
            }
            GC.KeepAlive(this);
        }

        protected void showAll_CheckedChanged(object sender, EventArgs e)
        {
            // Each control is flipped rather than set from showAll.Checked, so this only works if
            // they flip in step with the box. links, nonHuman and similarRinger are not flipped,
            // and CreateSearchParameters still applies those filters under Show all.
            surnameEditor.Enabled = !surnameEditor.Enabled;
            forenameEditor.Enabled = !forenameEditor.Enabled;
            notesEditor.Enabled = !notesEditor.Enabled;
            referencesEditor.Enabled = !referencesEditor.Enabled;
            withAkas.Enabled = !withAkas.Enabled;
            male.Enabled = !male.Enabled;
            female.Enabled = !female.Enabled;
            nonBlankNotes.Enabled = !nonBlankNotes.Enabled;
            allReferencesBlank.Enabled = !allReferencesBlank.Enabled;
            nonBlankReferences.Enabled = !nonBlankReferences.Enabled;
            invalid.Enabled = !invalid.Enabled;
            GC.KeepAlive(this);
        }

        protected void allReferencesBlank_CheckedChanged(object sender, EventArgs e)
        {
            // The two reference boxes rule each other out. A blank-only search also clears the
            // reference text and locks the editor, so no text filter is added alongside it.
            if (allReferencesBlank.Checked)
            {
                referencesEditor.Text = "";
                nonBlankReferences.Checked = false;
            }
            referencesEditor.Enabled = !allReferencesBlank.Checked;
            GC.KeepAlive(this);
        }

        protected void nonBlankReferences_CheckedChanged(object sender, EventArgs e)
        {
            if (nonBlankReferences.Checked)
            {
                // Unticking allReferencesBlank raises its own handler, which enables the reference
                // editor again.
                allReferencesBlank.Checked = false;
            }
            GC.KeepAlive(this);
        }

        protected void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            GC.KeepAlive(this);
        }

        protected void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // In virtual mode, setting RowCount makes the grid call CellValueNeeded for the rows
            // it shows. No matches plays the error sound.
            ringersData.RowCount = foundRingerIds.Count;
            searchBtn.Enabled = true;
            progressBar.Value = 0;
            resultCount.Text = Convert.ToString(foundRingerIds.Count);
            if (foundRingerIds.Count == 0)
            {
                SoundUtils.PlayErrorSound();
            }
            GC.KeepAlive(this);
        }

        protected void invalid_CheckedChanged(object sender, EventArgs e)
        {
            // While the error box is ticked the combo is disabled, and CreateSearchParameters
            // ignores a disabled combo.
            similarRinger.Enabled = !invalid.Checked;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The cleanup both disposal paths share: lets go of the progress wrapper and frees its
        /// block and, when disposing, the ringer cache.
        /// </summary>
        private unsafe void Disposer(bool disposing)
        {
            // The null checks and resets mean a second call does nothing.
            if (progressWrapper != null)
            {
                progressWrapper->Dispose();
                Marshal.FreeHGlobal((IntPtr)progressWrapper);
                progressWrapper = null;
            }
            // The managed cache is disposed only on the disposing path. The finalizer path frees
            // just the unmanaged wrapper.
            if (disposing && ringerCache != null)
            {
                ringerCache.Dispose();
                ringerCache = null;
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Adds to the search an argument for each filter set, and says whether any is: with none
        /// there is nothing to search for. Show all stands in for the filters it turns off.
        /// </summary>
        protected unsafe bool CreateSearchParameters(DatabaseSearch* search)
        {
            DatabaseSearchData arguments = search->Data;
            // valid starts as showAll, because Show all alone is a search even if no argument is
            // added.
            bool valid = showAll.Checked;
            // Each filter goes through add, which both records the argument and marks the search
            // as valid.
            Action<Func<RingerData, bool>> add = matches =>
            {
                arguments.AddArgument(matches);
                valid = true;
            };
            if (!showAll.Checked)
            {
                // The text fields are trimmed, so text made only of spaces adds no filter. The
                // values are copied into locals because the lambdas run later on the worker thread
                // and must not read the controls.
                string forename = forenameEditor.Text.Trim(), surname = surnameEditor.Text.Trim(), reference = referencesEditor.Text.Trim(), notes = notesEditor.Text.Trim();
                bool akas = withAkas.Checked, males = male.Checked, females = female.Checked;
                if (forename.Length > 0 || surname.Length > 0)
                    add(ringer => DatabaseSearchData.RingerNameContains(ringer, forename, surname, akas));
                if (reference.Length > 0)
                    add(ringer => DatabaseSearchData.Contains(ringer.pealbaseReference, reference));
                if (allReferencesBlank.Checked)
                    add(ringer => ringer.pealbaseReference.Trim().Length == 0);
                if (nonBlankReferences.Checked)
                    add(ringer => ringer.pealbaseReference.Trim().Length > 0);
                if (notes.Length > 0)
                    add(ringer => DatabaseSearchData.Contains(ringer.notes, notes));
                if (nonBlankNotes.Checked)
                    add(ringer => ringer.notes.Trim().Length > 0);
                // Male alone keeps ringers whose gender is Male. With both boxes ticked it keeps
                // Male or Female, so Unknown is left out.
                if (males || females)
                    add(ringer => (males && ringer.gender == TGender.Male) || (females && ringer.gender == TGender.Female));
                if (invalid.Checked)
                    add(ringer => ringer.ErrorString().Length > 0);
            }
            // These two filters and the similarity filter apply even under Show all.
            if (links.Checked)
                add(ringer => ringer.linkedRingerIds.Count > 0);
            if (nonHuman.Checked)
                add(ringer => ringer.nonHuman);
            RingerItem similar = similarRinger.Enabled ? similarRinger.SelectedItem as RingerItem : null;
            // The selected item's id is looked up in the database. If no ringer is found, no
            // similarity filter is added.
            RingerData chosen = similar == null ? null : (RingerData)database.Database()->ringers.Data.FindObject((uint)similar.Id());
            if (chosen != null)
                add(ringer => DatabaseSearchData.SimilarRingers(ringer, chosen));
            GC.KeepAlive(this);
            return valid;
        }

        /// <summary>
        /// Runs on the worker thread. It owns the search handed over by searchBtn_Click, and
        /// disposes and frees it once the ringers found are in foundRingerIds.
        /// </summary>
        protected unsafe void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DatabaseSearch* search = ((SearchUIArgs)e.Argument).search;
            AssociationIdList* found = AssociationIdList.Create();
            try
            {
                // While the search runs, the wrapper calls Initialised and Step on this thread.
                search->Data.Search((ProgressCallback*)progressWrapper, found, TObjectType.kRinger);
                foreach (uint id in found->Data)
                {
                    // The UI thread does not read the list until RunWorkerCompleted, so adding
                    // here does not race with the grid.
                    foundRingerIds.Add(id);
                }
            }
            finally
            {
                // The id list and the search are freed even if the search throws.
                AssociationIdList.Delete(found);
                search->Dispose();
                Marshal.FreeHGlobal((IntPtr)search);
            }
            GC.KeepAlive(this);
        }

        /// <summary>The text of a cell of the virtual grid, from the ringer found for its row.</summary>
        protected unsafe void ringersData_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // The row index picks the id from foundRingerIds, which has exactly RowCount entries.
            ObjectId id = new ObjectId((uint)foundRingerIds[e.RowIndex]);
            RingerData ringer = (RingerData)database.Database()->ringers.Data.FindObject(id.objectId);
            PerformanceDate first, last;
            // A ringer that is no longer found leaves its row's cells empty.
            if (ringer == null)
            {
                return;
            }
            switch (e.ColumnIndex)
            {
                case 0:
                    e.Value = ringer.forename;
                    break;
                case 1:
                    e.Value = ringer.surname;
                    break;
                case 2:
                    e.Value = database.RingerName(&id, null);
                    break;
                case 3:
                case 4:
                    // RingerPerformances returns the count and gives back the first and last
                    // dates. Columns 3 and 4 take one of the dates, and an invalid date shows as
                    // blank. Each of these cells asks for the performances again.
                    database.RingerPerformances(&id, out first, out last);
                    PerformanceDate date = e.ColumnIndex == 3 ? first : last;
                    e.Value = date.Valid() ? date.ToDateTime().ToShortDateString() : "";
                    break;
                case 5:
                    e.Value = database.RingerPerformances(&id, out first, out last);
                    break;
                case 6:
                    e.Value = ringer.gender == TGender.Unknown ? "" : ringer.gender.ToString();
                    break;
                case 7:
                    e.Value = ringer.ErrorString();
                    break;
            }
            GC.KeepAlive(this);
        }

        protected unsafe void ringersData_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on the header has row index -1 and is ignored.
            if (e.RowIndex >= 0)
            {
                ObjectId id = new ObjectId((uint)foundRingerIds[e.RowIndex]);
                RingerUI.ShowRinger(database, MdiParent, &id);
            }
            GC.KeepAlive(this);
        }

        /// <summary>Error search and similarity search are not combined: choosing a ringer clears the error box.</summary>
        protected void similarRinger_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (similarRinger.SelectedIndex > 0)
            {
                invalid.Checked = false;
            }
            GC.KeepAlive(this);
        }

        protected void SetSelectionMale(object sender, EventArgs e)
        {
            SetSelectionGender(TGender.Male);
        }

        protected void SetSelectionFemale(object sender, EventArgs e)
        {
            SetSelectionGender(TGender.Female);
        }

        private void SetSelectionGender(TGender gender)
        {
            // Each selected ringer is changed through UpdateRinger.
            foreach (uint id in SelectedRingerIds())
            {
                UpdateRinger(id, ringer => ringer.gender = gender);
            }
            // Invalidate makes the grid request its cells again, so the new gender shows.
            ringersData.Invalidate();
            GC.KeepAlive(this);
        }

        /// <summary>Links the two ringers selected to each other, as records of one ringer.</summary>
        protected void LinkRingers(object sender, EventArgs e)
        {
            // The menu item is enabled only with exactly two rows selected, so ids holds two
            // entries.
            List<uint> ids = SelectedRingerIds();
            for (int i = 0; i < 2; ++i)
            {
                // With ids 7 and 12, pass 0 adds 12 to ringer 7 and pass 1 adds 7 to ringer 12.
                // The Contains check keeps an existing link from being added twice.
                uint other = ids[1 - i];
                UpdateRinger(ids[i], ringer =>
                {
                    if (!ringer.linkedRingerIds.Contains(other))
                        ringer.linkedRingerIds.Add(other);
                });
            }
            GC.KeepAlive(this);
        }

        /// <summary>Opens the replacing of one of the two ringers selected by the other, which can swap them first.</summary>
        protected unsafe void SwapRingers(object sender, EventArgs e)
        {
            List<uint> ids = SelectedRingerIds();
            // SelectedRingerIds sorts the ids, so the lower id is always passed first.
            ObjectId first = new ObjectId(ids[0]), second = new ObjectId(ids[1]);
            ReplaceRingerUI replaceUI = new ReplaceRingerUI(database, &first, &second);
            replaceUI.MdiParent = MdiParent;
            replaceUI.Show();
            GC.KeepAlive(this);
        }

        private List<uint> SelectedRingerIds()
        {
            List<uint> ids = new List<uint>();
            foreach (DataGridViewRow row in ringersData.SelectedRows)
            {
                ids.Add((uint)foundRingerIds[row.Index]);
            }
            // The sort makes the result independent of the order in which rows were selected.
            ids.Sort();
            return ids;
        }

        /// <summary>Changes a stored ringer through a copy, as the ringer editor does, so the other windows are told.</summary>
        private unsafe void UpdateRinger(uint ringerId, Action<RingerData> change)
        {
            ObjectId id = new ObjectId(ringerId);
            Ringer ringer = new Ringer();
            // FindRinger fills a copy of the stored ringer. The change is made to that copy and
            // written back with UpdateRinger. Destruct runs whether or not the ringer was found.
            if (database.FindRinger(&id, &ringer, false))
            {
                change(ringer.Data);
                database.UpdateRinger(&ringer, true);
            }
            ringer.Destruct();
        }

        /// <summary>Prints the results, previewed where the database settings ask for a preview.</summary>
        protected unsafe void printBtn_Click(object sender, EventArgs e)
        {
            PrintDocument document = new PrintDocument();
            document.PrintPage += printTowers;
            // DucoUIUtils decides between printing and previewing. Each page is drawn by
            // printTowers.
            DucoUIUtils.PrintOrPreview(database, document, this);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds the tabs of filters, the read-only virtual grid with its context menu, and the
        /// button panel, and wires up every event handler named above. It also sets the worker to
        /// report progress and to accept cancellation.
        /// </summary>
        protected void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            links = new CheckBox();
            surnameEditor = new TextBox();
            forenameEditor = new TextBox();
            withAkas = new CheckBox();
            referencesEditor = new TextBox();
            allReferencesBlank = new CheckBox();
            nonBlankReferences = new CheckBox();
            similarRinger = new ComboBox();
            nonHuman = new CheckBox();
            invalid = new CheckBox();
            male = new CheckBox();
            female = new CheckBox();
            notesEditor = new TextBox();
            nonBlankNotes = new CheckBox();
            showAll = new CheckBox();
            ringersData = new DataGridView();
            forenameColumn = new DataGridViewTextBoxColumn();
            surnameColumn = new DataGridViewTextBoxColumn();
            CurrentnameColumn = new DataGridViewTextBoxColumn();
            FirstPealColumn = new DataGridViewTextBoxColumn();
            LastPeal = new DataGridViewTextBoxColumn();
            PealCount = new DataGridViewTextBoxColumn();
            genderColumn = new DataGridViewTextBoxColumn();
            invalidColumn = new DataGridViewTextBoxColumn();
            linkRingersMenuItem = new ToolStripMenuItem();
            swapRingersMenuItem = new ToolStripMenuItem();
            clearBtn = new Button();
            progressBar = new ProgressBar();
            resultCount = new TextBox();
            searchBtn = new Button();
            backgroundWorker = new BackgroundWorker();
            TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
            TabControl tabControl = new TabControl();
            TabPage tabPage = new TabPage();
            Label surnameLbl = new Label();
            Label forenameLbl = new Label();
            TabPage tabPage2 = new TabPage();
            Label referencesLbl = new Label();
            TabPage tabPage3 = new TabPage();
            Label similarRingerLbl = new Label();
            TabPage tabPage4 = new TabPage();
            GroupBox groupBox = new GroupBox();
            GroupBox groupBox2 = new GroupBox();
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip(components);
            ToolStripMenuItem setSelectedAsMale = new ToolStripMenuItem();
            ToolStripMenuItem setSelectedAsFemale = new ToolStripMenuItem();
            ToolStripSeparator dataContextMenuSeperator = new ToolStripSeparator();
            ToolStripSeparator dataContextMenuSeperator2 = new ToolStripSeparator();
            ToolStripMenuItem copyFromTableCmd = new ToolStripMenuItem();
            Panel panel = new Panel();
            Button printBtn = new Button();
            Label resultsLbl = new Label();
            Button closeBtn = new Button();
            tableLayoutPanel.SuspendLayout();
            tabControl.SuspendLayout();
            tabPage.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage3.SuspendLayout();
            tabPage4.SuspendLayout();
            groupBox.SuspendLayout();
            groupBox2.SuspendLayout();
            ((ISupportInitialize)ringersData).BeginInit();
            contextMenuStrip.SuspendLayout();
            panel.SuspendLayout();
            SuspendLayout();
            tableLayoutPanel.ColumnCount = 1;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel.Controls.Add(tabControl, 0, 0);
            tableLayoutPanel.Controls.Add(ringersData, 0, 1);
            tableLayoutPanel.Controls.Add(panel, 0, 2);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel1";
            tableLayoutPanel.RowCount = 3;
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 104f));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            tableLayoutPanel.Size = new Size(613, 248);
            tableLayoutPanel.TabIndex = 0;
            tabControl.Controls.Add(tabPage);
            tabControl.Controls.Add(tabPage2);
            tabControl.Controls.Add(tabPage3);
            tabControl.Controls.Add(tabPage4);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new Point(3, 3);
            tabControl.Name = "tabControl1";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(607, 98);
            tabControl.TabIndex = 0;
            tabPage.Controls.Add(links);
            tabPage.Controls.Add(surnameLbl);
            tabPage.Controls.Add(surnameEditor);
            tabPage.Controls.Add(forenameLbl);
            tabPage.Controls.Add(forenameEditor);
            tabPage.Controls.Add(withAkas);
            tabPage.Location = new Point(4, 22);
            tabPage.Name = "namePage";
            tabPage.Padding = new Padding(3);
            tabPage.Size = new Size(599, 72);
            tabPage.TabIndex = 0;
            tabPage.Text = "Names";
            tabPage.UseVisualStyleBackColor = true;
            links.AutoSize = true;
            links.Location = new Point(190, 47);
            links.Name = "links";
            links.Size = new Size(131, 17);
            links.TabIndex = 5;
            links.Text = "Linked to other ringers";
            links.UseVisualStyleBackColor = true;
            surnameLbl.AutoSize = true;
            surnameLbl.Location = new Point(187, 4);
            surnameLbl.Name = "surnameLbl";
            surnameLbl.Size = new Size(49, 13);
            surnameLbl.TabIndex = 1;
            surnameLbl.Text = "Surname";
            surnameEditor.Location = new Point(190, 21);
            surnameEditor.Name = "surnameEditor";
            surnameEditor.Size = new Size(180, 20);
            surnameEditor.TabIndex = 3;
            forenameLbl.AutoSize = true;
            forenameLbl.Location = new Point(4, 4);
            forenameLbl.Name = "forenameLbl";
            forenameLbl.Size = new Size(54, 13);
            forenameLbl.TabIndex = 0;
            forenameLbl.Text = "Forename";
            forenameEditor.Location = new Point(4, 21);
            forenameEditor.Name = "forenameEditor";
            forenameEditor.Size = new Size(180, 20);
            forenameEditor.TabIndex = 2;
            withAkas.AutoSize = true;
            withAkas.Location = new Point(4, 48);
            withAkas.Name = "withAkas";
            withAkas.Size = new Size(75, 17);
            withAkas.TabIndex = 4;
            withAkas.Text = "With Akas";
            withAkas.UseVisualStyleBackColor = true;
            tabPage2.Controls.Add(referencesLbl);
            tabPage2.Controls.Add(referencesEditor);
            tabPage2.Controls.Add(allReferencesBlank);
            tabPage2.Controls.Add(nonBlankReferences);
            tabPage2.Location = new Point(4, 22);
            tabPage2.Name = "referencesPage";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(599, 72);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "References";
            tabPage2.UseVisualStyleBackColor = true;
            referencesLbl.AutoSize = true;
            referencesLbl.Location = new Point(6, 3);
            referencesLbl.Name = "referencesLbl";
            referencesLbl.Size = new Size(57, 13);
            referencesLbl.TabIndex = 0;
            referencesLbl.Text = "Reference";
            referencesEditor.Location = new Point(9, 19);
            referencesEditor.Name = "referencesEditor";
            referencesEditor.Size = new Size(180, 20);
            referencesEditor.TabIndex = 1;
            allReferencesBlank.AutoSize = true;
            allReferencesBlank.Location = new Point(9, 45);
            allReferencesBlank.Name = "allReferencesBlank";
            allReferencesBlank.Size = new Size(119, 17);
            allReferencesBlank.TabIndex = 2;
            allReferencesBlank.Text = "All references blank";
            allReferencesBlank.UseVisualStyleBackColor = true;
            allReferencesBlank.CheckedChanged += allReferencesBlank_CheckedChanged;
            nonBlankReferences.AutoSize = true;
            nonBlankReferences.Location = new Point(134, 45);
            nonBlankReferences.Name = "nonBlankReferences";
            nonBlankReferences.Size = new Size(142, 17);
            nonBlankReferences.TabIndex = 3;
            nonBlankReferences.Text = "Any reference non blank";
            nonBlankReferences.UseVisualStyleBackColor = true;
            nonBlankReferences.CheckedChanged += nonBlankReferences_CheckedChanged;
            tabPage3.Controls.Add(similarRingerLbl);
            tabPage3.Controls.Add(similarRinger);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Name = "similarPage";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(599, 72);
            tabPage3.TabIndex = 3;
            tabPage3.Text = "Similar";
            tabPage3.UseVisualStyleBackColor = true;
            similarRingerLbl.AutoSize = true;
            similarRingerLbl.Location = new Point(6, 3);
            similarRingerLbl.Name = "similarRingerLbl";
            similarRingerLbl.Size = new Size(38, 13);
            similarRingerLbl.TabIndex = 1;
            similarRingerLbl.Text = "Ringer";
            similarRinger.FormattingEnabled = true;
            similarRinger.Location = new Point(9, 19);
            similarRinger.Name = "similarRinger";
            similarRinger.Size = new Size(354, 21);
            similarRinger.TabIndex = 0;
            similarRinger.SelectedIndexChanged += similarRinger_SelectedIndexChanged;
            tabPage4.Controls.Add(nonHuman);
            tabPage4.Controls.Add(invalid);
            tabPage4.Controls.Add(groupBox);
            tabPage4.Controls.Add(groupBox2);
            tabPage4.Controls.Add(showAll);
            tabPage4.Location = new Point(4, 22);
            tabPage4.Name = "otherPage";
            tabPage4.Padding = new Padding(3);
            tabPage4.Size = new Size(599, 72);
            tabPage4.TabIndex = 2;
            tabPage4.Text = "Other";
            tabPage4.UseVisualStyleBackColor = true;
            nonHuman.AutoSize = true;
            nonHuman.Location = new Point(377, 10);
            nonHuman.Name = "nonHuman";
            nonHuman.Size = new Size(140, 17);
            nonHuman.TabIndex = 4;
            nonHuman.Text = "Non human or computer";
            nonHuman.UseVisualStyleBackColor = true;
            invalid.AutoSize = true;
            invalid.Location = new Point(280, 33);
            invalid.Name = "invalid";
            invalid.Size = new Size(91, 17);
            invalid.TabIndex = 3;
            invalid.Text = "Contains error";
            invalid.UseVisualStyleBackColor = true;
            invalid.CheckedChanged += invalid_CheckedChanged;
            groupBox.Controls.Add(male);
            groupBox.Controls.Add(female);
            groupBox.Location = new Point(200, 5);
            groupBox.Name = "genderGroup";
            groupBox.Size = new Size(65, 60);
            groupBox.TabIndex = 1;
            groupBox.TabStop = false;
            groupBox.Text = "Gender";
            male.AutoSize = true;
            male.Location = new Point(5, 15);
            male.Name = "male";
            male.Size = new Size(49, 17);
            male.TabIndex = 0;
            male.Text = "Male";
            male.UseVisualStyleBackColor = true;
            female.AutoSize = true;
            female.Location = new Point(5, 38);
            female.Name = "female";
            female.Size = new Size(60, 17);
            female.TabIndex = 1;
            female.Text = "Female";
            female.UseVisualStyleBackColor = true;
            groupBox2.Controls.Add(notesEditor);
            groupBox2.Controls.Add(nonBlankNotes);
            groupBox2.Location = new Point(5, 5);
            groupBox2.Name = "notesGroup";
            groupBox2.Size = new Size(190, 60);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            groupBox2.Text = "Notes";
            notesEditor.Location = new Point(5, 18);
            notesEditor.Name = "notesEditor";
            notesEditor.Size = new Size(180, 20);
            notesEditor.TabIndex = 0;
            nonBlankNotes.AutoSize = true;
            nonBlankNotes.Location = new Point(5, 40);
            nonBlankNotes.Name = "nonBlankNotes";
            nonBlankNotes.Size = new Size(75, 17);
            nonBlankNotes.TabIndex = 1;
            nonBlankNotes.Text = "Non blank";
            nonBlankNotes.UseVisualStyleBackColor = true;
            showAll.AutoSize = true;
            showAll.Location = new Point(280, 10);
            showAll.Name = "showAll";
            showAll.Size = new Size(66, 17);
            showAll.TabIndex = 2;
            showAll.Text = "Show all";
            showAll.UseVisualStyleBackColor = true;
            showAll.CheckedChanged += showAll_CheckedChanged;
            ringersData.AllowUserToAddRows = false;
            ringersData.AllowUserToDeleteRows = false;
            ringersData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            ringersData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ringersData.Columns.AddRange(forenameColumn, surnameColumn, CurrentnameColumn, FirstPealColumn, LastPeal, PealCount, genderColumn, invalidColumn);
            ringersData.ContextMenuStrip = contextMenuStrip;
            ringersData.Dock = DockStyle.Fill;
            ringersData.Location = new Point(3, 107);
            ringersData.Name = "ringersData";
            ringersData.ReadOnly = true;
            ringersData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            ringersData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ringersData.Size = new Size(607, 103);
            ringersData.TabIndex = 1;
            ringersData.VirtualMode = true;
            ringersData.CellDoubleClick += ringersData_CellDoubleClick;
            ringersData.CellValueNeeded += ringersData_CellValueNeeded;
            ringersData.Scroll += ringersData_Scroll;
            forenameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            forenameColumn.HeaderText = "Forename";
            forenameColumn.Name = "forenameColumn";
            forenameColumn.ReadOnly = true;
            forenameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            forenameColumn.Width = 60;
            surnameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            surnameColumn.HeaderText = "Surname";
            surnameColumn.Name = "surnameColumn";
            surnameColumn.ReadOnly = true;
            surnameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            surnameColumn.Width = 55;
            CurrentnameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            CurrentnameColumn.HeaderText = "Current name";
            CurrentnameColumn.Name = "CurrentnameColumn";
            CurrentnameColumn.ReadOnly = true;
            CurrentnameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            CurrentnameColumn.Width = 76;
            FirstPealColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            FirstPealColumn.HeaderText = "First Peal";
            FirstPealColumn.Name = "FirstPealColumn";
            FirstPealColumn.ReadOnly = true;
            FirstPealColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            FirstPealColumn.Width = 56;
            LastPeal.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            LastPeal.HeaderText = "Last Peal";
            LastPeal.Name = "LastPeal";
            LastPeal.ReadOnly = true;
            LastPeal.Width = 76;
            PealCount.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            PealCount.DefaultCellStyle = dataGridViewCellStyle;
            PealCount.HeaderText = "Perfs";
            PealCount.MinimumWidth = 30;
            PealCount.Name = "PealCount";
            PealCount.ReadOnly = true;
            PealCount.Width = 50;
            genderColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            genderColumn.HeaderText = "Gender";
            genderColumn.Name = "genderColumn";
            genderColumn.ReadOnly = true;
            genderColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            genderColumn.Width = 48;
            invalidColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            invalidColumn.HeaderText = "Error";
            invalidColumn.Name = "invalidColumn";
            invalidColumn.ReadOnly = true;
            invalidColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            invalidColumn.Width = 35;
            contextMenuStrip.Items.AddRange(new ToolStripItem[7] { setSelectedAsMale, setSelectedAsFemale, dataContextMenuSeperator, linkRingersMenuItem, swapRingersMenuItem, dataContextMenuSeperator2, copyFromTableCmd });
            contextMenuStrip.Name = "contextMenuStrip1";
            contextMenuStrip.Size = new Size(194, 126);
            contextMenuStrip.Opening += MenuStrip_Opening;
            setSelectedAsMale.Name = "setSelectedAsMale";
            setSelectedAsMale.Size = new Size(193, 22);
            setSelectedAsMale.Text = "Set selection as male";
            setSelectedAsMale.Click += SetSelectionMale;
            setSelectedAsFemale.Name = "setSelectedAsFemale";
            setSelectedAsFemale.Size = new Size(193, 22);
            setSelectedAsFemale.Text = "Set selection as female";
            setSelectedAsFemale.Click += SetSelectionFemale;
            dataContextMenuSeperator.Name = "dataContextMenuSeperator1";
            dataContextMenuSeperator.Size = new Size(190, 6);
            linkRingersMenuItem.Name = "linkRingersMenuItem";
            linkRingersMenuItem.Size = new Size(193, 22);
            linkRingersMenuItem.Text = "Link ringers";
            linkRingersMenuItem.Click += LinkRingers;
            swapRingersMenuItem.Name = "swapRingersMenuItem";
            swapRingersMenuItem.Size = new Size(193, 22);
            swapRingersMenuItem.Text = "Swap ringers";
            swapRingersMenuItem.Click += SwapRingers;
            dataContextMenuSeperator2.Name = "dataContextMenuSeperator2";
            dataContextMenuSeperator2.Size = new Size(190, 6);
            copyFromTableCmd.Name = "copyFromTableCmd";
            copyFromTableCmd.Size = new Size(193, 22);
            copyFromTableCmd.Text = "Copy";
            copyFromTableCmd.Click += copyFromTableCmd_Click;
            panel.Controls.Add(printBtn);
            panel.Controls.Add(clearBtn);
            panel.Controls.Add(progressBar);
            panel.Controls.Add(resultCount);
            panel.Controls.Add(resultsLbl);
            panel.Controls.Add(searchBtn);
            panel.Controls.Add(closeBtn);
            panel.Dock = DockStyle.Fill;
            panel.Location = new Point(3, 216);
            panel.Name = "btnPanel";
            panel.Size = new Size(607, 29);
            panel.TabIndex = 2;
            printBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            printBtn.Location = new Point(292, 3);
            printBtn.Name = "printBtn";
            printBtn.Size = new Size(75, 23);
            printBtn.TabIndex = 13;
            printBtn.Text = "Print";
            printBtn.UseVisualStyleBackColor = true;
            printBtn.Click += printBtn_Click;
            clearBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            clearBtn.Location = new Point(373, 3);
            clearBtn.Margin = new Padding(3, 3, 0, 3);
            clearBtn.Name = "clearBtn";
            clearBtn.Size = new Size(75, 23);
            clearBtn.TabIndex = 2;
            clearBtn.Text = "Clear";
            clearBtn.UseVisualStyleBackColor = true;
            clearBtn.Click += clearBtn_Click;
            progressBar.Location = new Point(3, 5);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(88, 18);
            progressBar.Step = 1;
            progressBar.TabIndex = 12;
            resultCount.Location = new Point(145, 5);
            resultCount.Name = "resultCount";
            resultCount.ReadOnly = true;
            resultCount.Size = new Size(43, 20);
            resultCount.TabIndex = 1;
            resultsLbl.AutoSize = true;
            resultsLbl.Location = new Point(97, 8);
            resultsLbl.Name = "resultsLbl";
            resultsLbl.Size = new Size(42, 13);
            resultsLbl.TabIndex = 0;
            resultsLbl.Text = "Results";
            searchBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            searchBtn.Location = new Point(448, 3);
            searchBtn.Margin = new Padding(0, 3, 3, 3);
            searchBtn.Name = "searchBtn";
            searchBtn.Size = new Size(75, 23);
            searchBtn.TabIndex = 3;
            searchBtn.Text = "Search";
            searchBtn.UseVisualStyleBackColor = true;
            searchBtn.Click += searchBtn_Click;
            closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeBtn.DialogResult = DialogResult.Cancel;
            closeBtn.Location = new Point(529, 3);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(75, 23);
            closeBtn.TabIndex = 4;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += closeBtn_Click;
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            base.AcceptButton = searchBtn;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = closeBtn;
            base.ClientSize = new Size(613, 248);
            base.Controls.Add(tableLayoutPanel);
            base.MinimumSize = new Size(532, 287);
            base.Name = "RingerSearchUI";
            base.Text = "Search ringers";
            base.Closing += ClosingEvent;
            base.Load += RingerSearchUI_Load;
            base.Scroll += RingerSearchUI_Scroll;
            tableLayoutPanel.ResumeLayout(performLayout: false);
            tabControl.ResumeLayout(performLayout: false);
            tabPage.ResumeLayout(performLayout: false);
            tabPage.PerformLayout();
            tabPage2.ResumeLayout(performLayout: false);
            tabPage2.PerformLayout();
            tabPage3.ResumeLayout(performLayout: false);
            tabPage3.PerformLayout();
            tabPage4.ResumeLayout(performLayout: false);
            tabPage4.PerformLayout();
            groupBox.ResumeLayout(performLayout: false);
            groupBox.PerformLayout();
            groupBox2.ResumeLayout(performLayout: false);
            groupBox2.PerformLayout();
            ((ISupportInitialize)ringersData).EndInit();
            contextMenuStrip.ResumeLayout(performLayout: false);
            panel.ResumeLayout(performLayout: false);
            panel.PerformLayout();
            ResumeLayout(performLayout: false);
        }
    }
}
