/*
 * Gives a window that searches the performances of a ringing database by many criteria spread over
 * tabbed pages, runs the search on a BackgroundWorker and lists the matches in a virtual grid. A
 * click on Search creates a native DatabaseSearch, CreateSearchParameters adds one predicate for
 * each filled criterion, and searchThread_DoWork runs it. The worker fills foundPealIds and counts
 * the withdrawn performances, then searchThread_RunWorkerCompleted sets the grid's row count, and
 * dataGridView_CellValueNeeded builds each cell on demand from foundPealIds. Statistics, print,
 * save and update all read foundPealIds, and most of them first check that the worker is idle. The
 * form also observes the database so the method, series, tower and composition lists stay in step
 * with it. The native progress wrappers made in the constructor are freed in
 * ReleaseNativeResources when the form is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Duco;

/*
 * File:			PealSearchUI.cs
 *
 * Description:		Class for form that allows the user to search the ringing database.
 */

namespace DucoUI
{
    public partial class PealSearchUI : Form, RingingDatabaseObserver, ImportExportProgressCallbackUI, ProgressCallbackUI
    {
        /// <summary>
        /// When true, PealSearchUI_Load ticks "Contains error" and clicks Search at once; Show and
        /// SearchPealsInTower set it false.
        /// </summary>
        protected bool startInvalidSearch = false;
        /// <summary>
        /// Tower to preselect on load; PealSearchUI_Load narrows it to uint, so this start value
        /// and the UInt32.MaxValue set later give the same id.
        /// </summary>
        protected ulong startTowerId = UInt64.MaxValue;
        /// <summary>
        /// Number of withdrawn performances among foundPealIds, counted by the worker and taken off
        /// the total shown in resultCount.
        /// </summary>
        protected uint withdrawnCount = 0;
        /// <summary>
        /// Set when a typed number cannot be read and the search is refused.
        /// </summary>
        protected bool errorFound = false;
        /// <summary>
        /// Native import/export progress callback that reports back to this form; saveAsBtn_Click
        /// passes it to Externalise.
        /// </summary>
        protected unsafe ImportExportProgressWrapper* progressWrapper;
        /// <summary>
        /// Native progress callback handed to SearchAndReplaceUI in updateBtn_Click.
        /// </summary>
        protected unsafe ProgressCallbackWrapper* updateWrapper;
        DatabaseManager database;
        /// <summary>
        /// Each of these lists runs parallel to its selector's items: the id at index i belongs to
        /// item i, so a list and its control must always be changed together.
        /// </summary>
        List<Int16> allTowerNames;
        List<Int16> allRingNames;
        List<Int16> allMethodNames;
        List<Int16> allMethodSeriesNames;
        List<Int16> allCompositionNames;
        List<Int16> allAssociationNames;
        /// <summary>
        /// Set by Editor_KeyDown and read by Editor_KeyPressed for the same key, which it then
        /// swallows.
        /// </summary>
        protected bool nonNumberEntered = false;
        private IContainer components;
        private Button searchBtn;
        private Button updateBtn;
        private Button clearbtn;
        private Button printBtn;
        private Button statsBtn;
        private Button saveAsBtn;
        private TextBox changesEditor;
        private RadioButton changesMoreThan;
        private RadioButton changesEqualTo;
        private RadioButton changesLessThan;
        private CheckedListBox ringerSelector;
        private TextBox ringerEditor;
        private ComboBox conductorSelector;
        private RadioButton timeMoreThan;
        private RadioButton timeEqualTo;
        private RadioButton timeLessThan;
        private TextBox pealTimeEditor;
        private ProgressBar progressBar;
        private CheckBox asStrapper;
        private RadioButton dateOff;
        private RadioButton dateAfter;
        private RadioButton dateOn;
        private RadioButton dateBefore;
        private RadioButton dateBetween;
        private DateTimePicker pealDate1;
        private DateTimePicker pealDate2;
        private TextBox composerEditor;
        private RadioButton conducted;
        private RadioButton silentConductor;
        private RadioButton jointConductor;
        private ComboBox associationEditor;
        private CheckBox excludingRinger;
        private TextBox footnotesEditor;
        private CheckBox dualOrder;
        private CheckBox invalid;
        private ComboBox methodSelector;
        private ComboBox methodSeriesSelector;
        private ComboBox ringSelector;
        private ComboBox towerSelector;
        private ComboBox compositionSelector;
        private TextBox bellsEditor;
        private RadioButton bellsMoreThan;
        private RadioButton bellsEqualTo;
        private RadioButton bellsLessThan;
        /// <summary>
        /// Native progress callback passed to the search run in searchThread_DoWork; it calls
        /// Initialised, Step and Complete on this form.
        /// </summary>
        protected unsafe ProgressCallbackWrapper* populateWrapper = null;
        private DataGridView dataGridView;
        /// <summary>
        /// A copy of the grid's default style with grey text, given to the rows of withdrawn
        /// performances.
        /// </summary>
        private DataGridViewCellStyle withdrawnPealStyle;
        /// <summary>
        /// Runs the search and the withdrawn count. IsBusy is the guard most handlers check before
        /// they touch foundPealIds or the grid.
        /// </summary>
        private BackgroundWorker searchThread;
        private CheckBox blankAssociation;
        private CheckBox splicedMethods;
        private TextBox bellBoardRef;
        private CheckBox blankBellBoardRef;
        private TextBox rwRef;
        private CheckBox emptyRWRef;
        private CheckBox nonBlankNotes;
        private TextBox notes;
        private Panel buttonPanel;
        private Label resultLbl;
        private TabPage detailsPage;
        private GroupBox footnoteGroup;
        private GroupBox associationGroup;
        private GroupBox pealDateGroup;
        private GroupBox changesGroup;
        private GroupBox timeGroup;
        private TabPage ringersPage;
        private GroupBox composerGroup;
        private GroupBox ringerGroup;
        private GroupBox conductedGroup;
        private TabPage towerTab;
        private GroupBox towerGroup;
        private GroupBox bellsGroup;
        private TabPage methodTab;
        private GroupBox methodGroup;
        private GroupBox methodSeriesGroup;
        private Label noOfSeriesLbl;
        private GroupBox compositionGroup;
        private TabPage referencesPage;
        private GroupBox notesGroup;
        private GroupBox rwGroup;
        private GroupBox bellBoardGroup;
        private CheckBox inconsistantPealFees;
        private CheckBox unpaidPealFees;
        private ToolTip toolTip1;
        private TabPage advancedRingersTab;
        private Button addAdvancedRinger;
        private ComboBox advRingerName;
        private ComboBox advBellNo;
        private FlowLayoutPanel ringerAdvSearchParams;
        private Button removeAdvancedRingers;
        private CheckBox nonBlankBellBoardRef;
        private CheckBox doubleHanded;
        private CheckBox containsMethodSeries;
        private CheckBox duplicate;
        private TextBox tenorKeyEditor;
        private TextBox tenorWeightEditor;
        private CheckBox splicedMethod;
        private CheckBox nonEmptyRWRef;
        private RadioButton withAndWithoutPictures;
        private RadioButton doesNotHavePicture;
        private RadioButton hasPicture;
        private CheckBox realBellNumber;
        private GroupBox towerTypeGroup;
        private RadioButton handbellSelector;
        private RadioButton towerBellSelector;
        private RadioButton allPealsSelector;
        private Label resultCount;
        private RadioButton bothValidAndWithdrawnBtn;
        private RadioButton validOnlyBtn;
        private RadioButton withdrawnOnlyBtn;
        private CheckBox nonEmptyFootnotes;
        private CheckBox emptyFootnotes;
        private CheckBox notable;
        private CheckBox antiClockwise;
        private CheckBox linkedTowers;
        private RadioButton bothStrapperOptions;
        private RadioButton withoutStrapper;
        private RadioButton withStrapper;
        private CheckBox showBellRungColumn;
        private CheckBox showComposerColumn;
        private CheckBox showAssociationColumn;
        private CheckBox showRingColumn;
        private CheckBox showConductorColumn;
        private CheckBox fullValidRWReference;
        private CheckBox invalidRWReference;
        private CheckBox showReferencesColumns;
        private DataGridViewTextBoxColumn rowCountColumn;
        private DataGridViewTextBoxColumn pealIdColumn;
        private DataGridViewTextBoxColumn dateColumn;
        private DataGridViewTextBoxColumn associationColumn;
        private DataGridViewTextBoxColumn changesColumn;
        private DataGridViewTextBoxColumn methodColumn;
        private DataGridViewTextBoxColumn towerColumn;
        private DataGridViewTextBoxColumn ringColumn;
        private DataGridViewTextBoxColumn timeColumn;
        private DataGridViewTextBoxColumn conductorColumn;
        private DataGridViewTextBoxColumn composerColumn;
        private DataGridViewTextBoxColumn ringingWorldColumn;
        private DataGridViewTextBoxColumn bellboardColumn;
        private DataGridViewTextBoxColumn bellRungColumn;
        private DataGridViewTextBoxColumn errorColumn;
        private CheckBox simulatedSound;
        private NumericUpDown noOfMethodsInSeries;
        /// <summary>
        /// Ids of the performances found, one per grid row in order; the worker writes it and the
        /// UI thread reads it only once the worker has finished.
        /// </summary>
        List<UInt64> foundPealIds;
        /// <summary>
        /// Display cache that fills the ringer check list and the advanced ringer box.
        /// </summary>
        RingerDisplayCache ringerCache;
        /// <summary>
        /// Display cache that fills the conductor box.
        /// </summary>
        RingerDisplayCache conductorCache;
        /// <summary>
        /// Print state kept across the PrintPage calls of one print job, and dropped after the last
        /// page.
        /// </summary>
        protected PrintPealSearchUtil printUtil = null;
        /// <summary>
        /// True while PealSearchUI_Load copies column settings into the display boxes, so their
        /// handlers do not write the same values back.
        /// </summary>
        protected bool populating;

        /// <summary>
        /// Constructor for the peal search dialog
        /// </summary>
        public unsafe PealSearchUI(DatabaseManager theDatabase, bool setStartInvalidSearch)
        {
            // The constructor only records the arguments and builds controls; the lists are filled
            // in PealSearchUI_Load.
            startInvalidSearch = setStartInvalidSearch;
            database = theDatabase;

            populating = false;

            try
            {
                // Reset to UInt32.MaxValue, which PealSearchUI_Load reads the same as the field's
                // start value once both are narrowed to uint.
                startTowerId = UInt32.MaxValue;
                // Each wrapper is a native object that calls back into this form;
                // ReleaseNativeResources deletes all three.
                NativeMethods.createImportExportProgressWrapper(this, out progressWrapper);
                NativeMethods.createManagedProgressCallback(this, out updateWrapper);
                NativeMethods.createManagedProgressCallback(this, out populateWrapper);

                // The two caches are built once here and used in PealSearchUI_Load to fill the
                // ringer and conductor controls.
                ringerCache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, false, true);
                conductorCache = RingerDisplayCache.CreateDisplayCacheWithConductors(database, true);

                allTowerNames = new List<Int16>();
                allRingNames = new List<Int16>();
                allMethodNames = new List<Int16>();
                allMethodSeriesNames = new List<Int16>();
                allCompositionNames = new List<Int16>();
                allAssociationNames = new List<Int16>();

                // InitializeComponent must run before the lines below it, which use dataGridView
                // and advBellNo.
                InitializeComponent();
                foundPealIds = new List<UInt64>();
                // Copying the default style keeps the grid's font and colours, and only the fore
                // colour turns grey.
                DataGridViewCellStyle style = new DataGridViewCellStyle(dataGridView.DefaultCellStyle);
                style.ForeColor = System.Drawing.SystemColors.GrayText;
                withdrawnPealStyle = style;
                // The bell choices are added as list items because advBellNo autocompletes from
                // ListItems; AddAdvancedRinger_Click reads the text as given, with "Any bell" used
                // when the text is empty.
                advBellNo.Items.Add("Any bell");
                advBellNo.Items.Add("Treble");
                advBellNo.Items.Add("2");
                advBellNo.Items.Add("3");
                advBellNo.Items.Add("4");
                advBellNo.Items.Add("5");
                advBellNo.Items.Add("6");
                advBellNo.Items.Add("N-5");
                advBellNo.Items.Add("N-4");
                advBellNo.Items.Add("N-3");
                advBellNo.Items.Add("N-2");
                advBellNo.Items.Add("N-1");
                advBellNo.Items.Add("Tenor");
            }
            catch
            {
                // Disposes the form's base resources and rethrows the original exception, so a
                // failed construction still reaches the caller.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Shows a list of ids from the caller without building a search. The worker then runs with
        /// no argument, so DoWork only counts the withdrawn performances. The caller's list object
        /// itself is kept, so a later Search clears and refills it.
        /// </summary>
        public void Show(Form parent, List<UInt64> newPealIds)
        {
            if (searchThread.IsBusy == false)
            {
                startInvalidSearch = false;
                foundPealIds = newPealIds;
                MdiParent = parent;
                Show();
                searchThread.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Opens the form on one tower. startTowerId is set before Show so that PealSearchUI_Load,
        /// run by the first Show, selects the tower, and the click then searches with it.
        /// </summary>
        public void SearchPealsInTower(Form parent, UInt64 towerId)
        {
            if (searchThread.IsBusy == false)
            {
                startInvalidSearch = false;
                MdiParent = parent;
                startTowerId = towerId;
                Show();
                // Click the search button after all the components
                // of the form have been loaded.
                searchBtn.PerformClick();
            }
        }

        /// <summary>
        /// Callback to handle a change in the peal database. 
        /// </summary>
        /// <param name="eventId">the type of event in the change.</param>
        /// <param name="type">the type of object changed.</param>
        /// <param name="id">the identifer for the object.</param>
        /// <param name="id2">metadata used for an updated change, contains the old identifer value.</param>
        public unsafe virtual void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            // Routes add, update and remove events for methods, method series, towers and
            // compositions to helpers that change a selector and its id list together. Events for
            // any other object type leave the form unchanged.
            if (type == TObjectType.eMethod)
            {
                if (eventId == TEventType.eAdd)
                {
                    DatabaseGenUtils.AddMethodOption(id, allMethodNames, UInt32.MaxValue, database, methodSelector);
                }
                else if (eventId == TEventType.eUpdate)
                {
                    DatabaseGenUtils.UpdateMethodOption(id, allMethodNames, UInt32.MaxValue, database, methodSelector);
                }
                else if (eventId == TEventType.eRemove)
                {
                    DatabaseGenUtils.RemoveMethodOption(id, allMethodNames, UInt32.MaxValue, methodSelector);
                }
            }
            else if (type == TObjectType.eMethodSeries)
            {
                if (eventId == TEventType.eAdd)
                {
                    DatabaseGenUtils.AddMethodSeriesOption(id, allMethodSeriesNames, UInt32.MaxValue, database, methodSeriesSelector);
                }
                else if (eventId == TEventType.eUpdate)
                {
                    DatabaseGenUtils.UpdateMethodSeriesOption(id, allMethodSeriesNames, UInt32.MaxValue, database, methodSeriesSelector);
                }
                else if (eventId == TEventType.eRemove)
                {
                    DatabaseGenUtils.RemoveMethodSeriesOption(id, allMethodSeriesNames, UInt32.MaxValue, methodSeriesSelector);
                }
            }
            else if (type == TObjectType.eTower)
            {
                if (eventId == TEventType.eAdd)
                {
                    DatabaseGenUtils.AddTowerOption(towerSelector, id, allTowerNames, database);
                }
                else if (eventId == TEventType.eUpdate)
                {
                    DatabaseGenUtils.UpdateTowerOption(towerSelector, id, allTowerNames, database);
                }
                else if (eventId == TEventType.eRemove)
                {
                    DatabaseGenUtils.RemoveTowerOption(towerSelector, id, allTowerNames);
                }
            }
            else if (type == TObjectType.eComposition)
            {
                if (eventId == TEventType.eAdd)
                {
                    DatabaseGenUtils.AddCompositionOption(id, allCompositionNames, UInt32.MaxValue, database, compositionSelector);
                }
                else if (eventId == TEventType.eUpdate)
                {
                    DatabaseGenUtils.UpdateCompositionOption(id, allCompositionNames, UInt32.MaxValue, database, compositionSelector);
                }
                else if (eventId == TEventType.eRemove)
                {
                    DatabaseGenUtils.RemoveCompositionOption(id, allCompositionNames, UInt32.MaxValue, compositionSelector);
                }
            }
        }

        public virtual void InitialisingImportExport(bool internalising, UInt32 versionNumber, UInt64 totalNumberOfObjects)
        {
            // Resets the bar to a 0 to 100 range before an export such as Save as starts
            // reporting.
            progressBar.Minimum = 0;
            progressBar.Value = 0;
            progressBar.Maximum = 100;
        }
        /// <summary>
        /// Only the value and maximum are reset; the minimum stays at the 0 set when the export
        /// started.
        /// </summary>
        public virtual void ImportExportComplete(bool internalising)
        {
            progressBar.Value = 0;
            progressBar.Maximum = 100;
        }
        /// <summary>
        /// A failed import or export resets the bar the same way a finished one does.
        /// </summary>
        public virtual void ImportExportFailed(bool internalising, int errorCode)
        {
            ImportExportComplete(internalising);
        }

        /// <summary>
        /// During a search this runs on the worker thread, so it reports through ReportProgress,
        /// which updates the bar on the UI thread; otherwise it sets the bar directly.
        /// </summary>
        public virtual void Initialised()
        {
            if (searchThread.IsBusy == true)
            {
                searchThread.ReportProgress(0);
            }
            else
            {
                progressBar.Value = 0;
            }
        }
        /// <summary>
        /// The search fills only the lower half of the bar, so a search at 60% reports 30; the
        /// worker's withdrawn count fills 50 to 100.
        /// </summary>
        public virtual void Step(int progressPercent)
        {
            if (searchThread.IsBusy == true)
            {
                searchThread.ReportProgress(progressPercent / 2);
            }
            else
            {
                progressBar.Value = progressPercent;
            }

        }
        /// <summary>
        /// While the worker is busy the bar is left alone, because RunWorkerCompleted resets it.
        /// </summary>
        public virtual void Complete()
        {
            if (searchThread.IsBusy == false)
            {
                progressBar.Value = 0;
            }
        }

        /// <summary>
        /// Called from Dispose(true): it frees the native objects, then the components container
        /// that holds the tooltip and the context menu.
        /// </summary>
        private void ReleaseResources()
        {
            ReleaseNativeResources();
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so CheckedItems still holds the old
        /// count and is adjusted by one. With one ringer ticked, ticking a second gives 2, which
        /// turns the strapper option off.
        /// </summary>
        protected void ringerSelector_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            int noOfRingers = ringerSelector.CheckedItems.Count;
            if (e.NewValue == CheckState.Checked)
            {
                noOfRingers++;
            }
            else
            {
                noOfRingers--;
            }
            SetAsStrapperAvailability(noOfRingers, ringerEditor.Text.Length);
        }

        /// <summary>
        /// The sender is the ringer text box, and its new length feeds the same rule as the check
        /// list.
        /// </summary>
        protected void ringerEditor_TextChanged(object sender, EventArgs e)
        {
            TextBox editor = sender as TextBox;
            int length = editor.Text.Length;
            int noOfRingers = ringerSelector.CheckedItems.Count;
            SetAsStrapperAvailability(noOfRingers, length);
        }

        /// <summary>
        /// The fee check needs a chosen association, because CreateSearchParameters only adds it
        /// when an association id is known.
        /// </summary>
        protected void AssociationEditor_SelectedIndexChanged(object sender, EventArgs e)
        {
            inconsistantPealFees.Enabled = ((associationEditor.SelectedIndex != -1) && (associationEditor.Text != ""));
        }

        /// <summary>
        /// "As strapper" applies to a single ringer, so it is enabled only when exactly one source
        /// is given: one ticked ringer with no text, or typed text with nothing ticked. In every
        /// other case it is unticked as well as disabled, so no hidden tick stays in the search.
        /// </summary>
        protected void SetAsStrapperAvailability(int noOfRingersSelected, int ringerTextLength)
        {
            if (((noOfRingersSelected == 1) && (ringerTextLength == 0))
                 || ((ringerTextLength > 0) && (noOfRingersSelected == 0)))
            {
                asStrapper.Enabled = true;
            }
            else
            {
                asStrapper.Checked = false;
                asStrapper.Enabled = false;
            }
        }

        /// <summary>
        /// While the worker runs, closing is refused and cancellation is asked for instead; the
        /// user must close again once the worker stops.
        /// </summary>
        protected void ClosingEvent(object sender, CancelEventArgs e)
        {
            if (searchThread.IsBusy == true)
            {
                searchThread.CancelAsync();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Builds a native search from the criteria and hands it to the worker, which frees it.
        /// When the criteria cannot be read, the search is freed here instead.
        /// </summary>
        protected unsafe void searchBtn_Click(object sender, EventArgs e)
        {
            if (searchThread.IsBusy == true)
            {
                return;
            }

            // Every action that reads foundPealIds is disabled until
            // searchThread_RunWorkerCompleted turns them back on.
            updateBtn.Enabled = false;
            clearbtn.Enabled = false;
            statsBtn.Enabled = false;
            printBtn.Enabled = false;
            saveAsBtn.Enabled = false;
            searchBtn.Enabled = false;

            // Old results are cleared before the search starts, so the virtual grid asks for no
            // rows while the list is refilled.
            foundPealIds.Clear();
            dataGridView.RowCount = 0;
            dataGridView.Rows.Clear();
            resultCount.Text = "";

            withdrawnCount = 0;
            DatabaseSearch* search;
            // The search is bound to the database's native data; CreateSearchParameters only adds
            // arguments to it.
            NativeMethods.createDatabaseSearch(database.Database(), out search);
            // On false, no worker runs, so the search is freed here and the buttons come back at
            // once.
            if (CreateSearchParameters(search) == true)
            {
                errorFound = false;
                // The row-number column stays hidden for the results of a search.
                rowCountColumn.Visible = false;
                SearchUIArgs parameters = new SearchUIArgs();
                parameters.search = search;
                searchThread.RunWorkerAsync(parameters);
                searchBtn.Enabled = false;
            }
            else
            {
                SoundUtils.PlayErrorSound();
                if (search != null)
                {
                    NativeMethods.deallocateDatabaseSearch(search);
                }
                updateBtn.Enabled = true;
                clearbtn.Enabled = true;
                statsBtn.Enabled = true;
                printBtn.Enabled = true;
                saveAsBtn.Enabled = true;
                searchBtn.Enabled = true;
            }
        }

        protected void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected void statsBtn_Click(object sender, EventArgs e)
        {
            if (searchThread.IsBusy == false)
            {
                // Statistics work on the same list of ids the grid shows; the call is skipped
                // while the worker is still filling it.
                SingleObjectStatsUI stats = new SingleObjectStatsUI(database, foundPealIds, TObjectType.ePeal);
                stats.MdiParent = MdiParent;
                stats.Show();
            }
        }

        /// <summary>
        /// Removes every advanced ringer row ticked for removal. Removing a control changes the
        /// collection, so the enumerator is taken again after each removal and the walk restarts.
        /// Every control in the panel is cast to RingerSearchControl.
        /// </summary>
        protected void RemoveAdvancedRingers_Click(object sender, EventArgs e)
        {
            IEnumerator enumerator = ringerAdvSearchParams.Controls.GetEnumerator();
            while (enumerator.MoveNext())
            {
                RingerSearchControl ringControl = (RingerSearchControl)enumerator.Current;
                if (ringControl.ShouldBeRemoved() == true)
                {
                    ringerAdvSearchParams.Controls.Remove(ringControl);
                    enumerator = ringerAdvSearchParams.Controls.GetEnumerator();
                }
            };
        }

        protected void copyPealDataCmd_Click(object sender, EventArgs e)
        {
            // GetClipboardContent copies only the selected cells, so nothing is put on the
            // clipboard when none are selected.
            if (dataGridView.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                Clipboard.SetDataObject(dataGridView.GetClipboardContent());
            }
        }

        /// <summary>
        /// PrintPage handler, called once for each page. printUtil is built from the grid on the
        /// first page and reused until HasMorePages is false, and then it is dropped so the next
        /// print job starts again from the first row.
        /// </summary>
        protected void printPeals(object sender, System.Drawing.Printing.PrintPageEventArgs args)
        {
            if (searchThread.IsBusy == false)
            {
                if (printUtil == null)
                {
                    printUtil = new PrintPealSearchUtil(database, args);
                    printUtil.SetObjects(dataGridView);
                }
                printUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
                if (args.HasMorePages == false)
                {
                    printUtil = null;
                }
            }
        }

        /// <summary>
        /// Text typed that is not one of the listed towers leaves SelectedIndex at -1, so the ring
        /// choice is cleared and turned off.
        /// </summary>
        protected void towerSelector_TextChanged(object sender, EventArgs e)
        {
            if ((searchThread.IsBusy == false) && (towerSelector.SelectedIndex == -1))
            {
                ringSelector.Text = "";
                ringSelector.Enabled = false;
            }
        }

        /// <summary>
        /// DucoUIUtils.NumericKey decides whether the key is numeric. Three exceptions then let
        /// through Shift+; for ":" in the time box, a decimal point in the Ringing World reference,
        /// and Ctrl+V anywhere.
        /// </summary>
        protected void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            Keys modifier = ModifierKeys;
            nonNumberEntered = !DucoUIUtils.NumericKey(ref e, modifier);
            if (nonNumberEntered == true)
            {
                // Treat the ; key with shift key as numeric to enable access to ":"
                if ((e.KeyCode == Keys.OemSemicolon) && (sender == pealTimeEditor) && (modifier == Keys.Shift))
                {
                    nonNumberEntered = false;
                }

                // Allow a decimal point in the Ringing World reference.
                if (((e.KeyCode == Keys.OemPeriod) || (e.KeyCode == Keys.Decimal)) && (sender == rwRef) && (modifier == Keys.None))
                {
                    nonNumberEntered = false;
                }

                // Allow paste.
                if ((e.KeyCode == Keys.V) && (modifier == Keys.Control))
                {
                    nonNumberEntered = false;
                }
            }
        }

        /// <summary>
        /// KeyDown runs before KeyPress for the same key, so the flag set there decides whether
        /// this character is swallowed.
        /// </summary>
        protected void Editor_KeyPressed(object sender, KeyPressEventArgs e)
        {
            if (nonNumberEntered == true)
            {
                e.Handled = true;
            }
        }

        protected void dateBefore_CheckedChanged(object sender, EventArgs e)
        {
            // "Before", "On" and "After" each use only the first date picker.
            pealDate1.Enabled = true;
            pealDate2.Visible = false;
        }

        protected void dateOn_CheckedChanged(object sender, EventArgs e)
        {
            pealDate1.Enabled = true;
            pealDate2.Visible = false;
        }

        protected void dateAfter_CheckedChanged(object sender, EventArgs e)
        {
            pealDate1.Enabled = true;
            pealDate2.Visible = false;
        }

        protected void dateOff_CheckedChanged(object sender, EventArgs e)
        {
            // "Ignore date" turns the first picker off as well; CreateSearchParameters adds no
            // date argument in that case.
            pealDate1.Enabled = false;
            pealDate2.Visible = false;
        }

        protected void dateBetween_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires both when Between is ticked and when it is unticked, so
            // toggling shows the second picker on entry and hides it on exit.
            pealDate2.Visible = !pealDate2.Visible;
            pealDate1.Enabled = true;
        }

        protected void blankAssociation_CheckedChanged(object sender, EventArgs e)
        {
            // With "blank association" ticked, the chosen or typed association is ignored by the
            // search.
            associationEditor.Enabled = !blankAssociation.Checked;
        }

        protected void emptyFootnotes_CheckedChanged(object sender, EventArgs e)
        {
            // Either footnote box makes the text unused, because CreateSearchParameters checks
            // blank and non-blank before any text typed.
            footnotesEditor.Enabled = !emptyFootnotes.Checked;
        }

        protected void nonEmptyFootnotes_CheckedChanged(object sender, EventArgs e)
        {
            footnotesEditor.Enabled = !nonEmptyFootnotes.Checked;
        }

        protected void linkedTowers_CheckedChanged(object sender, EventArgs e)
        {
            // Linked towers and a single ring are exclusive; ringSelector_SelectedIndexChanged
            // unticks this box when a ring is chosen.
            if (linkedTowers.Checked == true)
            {
                ringSelector.SelectedIndex = -1;
            }
        }

        protected void conducted_CheckedChanged(object sender, EventArgs e)
        {
            conductorSelector.Enabled = true;
        }

        protected void silentConductor_CheckedChanged(object sender, EventArgs e)
        {
            // With the selector off, CreateSearchParameters adds no conductor argument even when a
            // conductor is still selected.
            conductorSelector.Enabled = false;
        }

        protected void jointConductor_CheckedChanged(object sender, EventArgs e)
        {
            conductorSelector.Enabled = true;
        }

        protected void emptyRWRef_CheckedChanged(object sender, EventArgs e)
        {
            // Blank and non-blank references are exclusive, and both make the typed reference
            // unused.
            rwRef.Enabled = !emptyRWRef.Checked;
            nonEmptyRWRef.Enabled = !emptyRWRef.Checked;
        }

        protected void nonEmptyRWRef_CheckedChanged(object sender, EventArgs e)
        {
            rwRef.Enabled = !nonEmptyRWRef.Checked;
            emptyRWRef.Enabled = !nonEmptyRWRef.Checked;
        }

        protected void fullValidRWReference_CheckedChanged(object sender, EventArgs e)
        {
            // Full valid and invalid Ringing World references cannot both be searched for, so each
            // box turns off the other.
            invalidRWReference.Enabled = !fullValidRWReference.Checked;
        }

        protected void invalidRWReference_CheckedChanged(object sender, EventArgs e)
        {
            fullValidRWReference.Enabled = !invalidRWReference.Checked;
        }

        protected void blankBellBoardRef_CheckedChanged(object sender, EventArgs e)
        {
            // Same pairing as the Ringing World boxes, for the Bell Board reference.
            bellBoardRef.Enabled = !blankBellBoardRef.Checked;
            nonBlankBellBoardRef.Enabled = !blankBellBoardRef.Checked;
        }

        protected void nonBlankBellBoardRef_CheckedChanged(object sender, EventArgs e)
        {
            bellBoardRef.Enabled = !nonBlankBellBoardRef.Checked;
            blankBellBoardRef.Enabled = !nonBlankBellBoardRef.Checked;
        }

        protected void nonBlankNotes_CheckedChanged(object sender, EventArgs e)
        {
            // Non-blank notes takes the place of typed notes in the search.
            notes.Enabled = !nonBlankNotes.Checked;
        }

        /// <summary>
        /// Stores the column choice in the database settings unless PealSearchUI_Load is setting
        /// the box from those settings.
        /// </summary>
        protected unsafe void showAssociationColumn_CheckedChanged(object sender, EventArgs e)
        {
            if (populating == false)
            {
                NativeMethods.setShowsAssociationsInSearch(database.Settings(), ((CheckBox)sender).Checked);
            }
        }

        protected unsafe void showComposerColumn_CheckedChanged(object sender, EventArgs e)
        {
            if (populating == false)
            {
                NativeMethods.setShowsComposerInSearch(database.Settings(), ((CheckBox)sender).Checked);
            }
        }

        protected unsafe void showConductorColumn_CheckedChanged(object sender, EventArgs e)
        {
            if (populating == false)
            {
                NativeMethods.setShowsConductorInSearch(database.Settings(), ((CheckBox)sender).Checked);
            }
        }

        protected unsafe void showRingColumn_CheckedChanged(object sender, EventArgs e)
        {
            if (populating == false)
            {
                NativeMethods.setShowsRingInSearch(database.Settings(), ((CheckBox)sender).Checked);
            }
        }

        protected unsafe void showBellRungColumn_CheckedChanged(object sender, EventArgs e)
        {
            if (populating == false)
            {
                NativeMethods.setShowsBellRungAsInSearch(database.Settings(), ((CheckBox)sender).Checked);
            }
        }

        protected unsafe void showReferencesColumns_CheckedChanged(object sender, EventArgs e)
        {
            if (populating == false)
            {
                NativeMethods.setShowsReferencesInSearch(database.Settings(), ((CheckBox)sender).Checked);
            }
        }

        protected void updateThread_DoWork(object sender, DoWorkEventArgs e)
        {

        }

        protected void updateThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        protected void updateThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Value = 0;
            SoundUtils.PlayFinishedSound();
        }

        /// <summary>
        /// Runs on the UI thread, so it can set the bar directly from values the worker reports.
        /// </summary>
        protected void searchThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on the UI thread once DoWork ends, including after a cancel. It turns the buttons
        /// back on, shows the count of performances that are not withdrawn, and only then gives the
        /// grid its rows.
        /// </summary>
        protected void searchThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            updateBtn.Enabled = true;
            clearbtn.Enabled = true;
            statsBtn.Enabled = true;
            printBtn.Enabled = true;
            saveAsBtn.Enabled = true;
            searchBtn.Enabled = true;
            progressBar.Value = 0;

            // With 12 found and 2 withdrawn, the label reads "10 (2 withdrawn)".
            resultCount.Text = System.Convert.ToString(foundPealIds.Count - withdrawnCount);
            if (withdrawnCount > 0)
            {
                resultCount.Text = resultCount.Text + " (" + System.Convert.ToString(withdrawnCount) + " withdrawn)";
            }

            // Setting RowCount makes the virtual grid ask for the values of the rows it shows.
            dataGridView.RowCount = foundPealIds.Count;
            if (foundPealIds.Count == 0)
            {
                SoundUtils.PlayErrorSound();
            }
        }

        /// <summary>The ringer whose bell the "Bell rung" column shows: the one ringer ticked in the last search, if any.</summary>
        private uint searchedRingerId = ObjectId.InvalidId;

        /// <summary>
        /// Fills the lists to choose from, shows the columns the database settings ask for and
        /// starts watching the database. Opened on a tower, it chooses the tower; opened for
        /// errors, it searches for them at once.
        /// </summary>
        protected unsafe void PealSearchUI_Load(object sender, EventArgs e)
        {
            // The same id buffer is reused by each First/Next walk, and every object found adds
            // one item to its selector and id list.
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            ObjectId id = new ObjectId();
            for (bool found = database.FirstTower(&id, false); found; found = database.NextTower(&id, true, false))
                DatabaseGenUtils.AddTowerOption(towerSelector, &id, allTowerNames, database);
            for (bool found = database.FirstMethod(&id, false); found; found = database.NextMethod(&id, true, false))
                DatabaseGenUtils.AddMethodOption(&id, allMethodNames, UInt32.MaxValue, database, methodSelector);
            for (bool found = database.FirstMethodSeries(&id, false); found; found = database.NextMethodSeries(&id, true, false))
                DatabaseGenUtils.AddMethodSeriesOption(&id, allMethodSeriesNames, UInt32.MaxValue, database, methodSeriesSelector);
            for (bool found = database.FirstComposition(&id, false); found; found = database.NextComposition(&id, true, false))
                DatabaseGenUtils.AddCompositionOption(&id, allCompositionNames, UInt32.MaxValue, database, compositionSelector);
            for (bool found = database.FirstAssociation(&id, false); found; found = database.NextAssociation(&id, true, false))
                DatabaseGenUtils.AddAssociationOption(&id, allAssociationNames, database, associationEditor);
            ringerCache.PopulateControl(ringerSelector, false);
            ringerCache.PopulateControl(advRingerName, false);
            conductorCache.PopulateControl(conductorSelector, false);
            // Set before the boxes are changed, so their CheckedChanged handlers do not save the
            // values just read.
            populating = true;
            showAssociationColumn.Checked = NativeMethods.showsInSearch(database.Settings(), "Associations");
            showComposerColumn.Checked = NativeMethods.showsInSearch(database.Settings(), "Composer");
            showConductorColumn.Checked = NativeMethods.showsInSearch(database.Settings(), "Conductor");
            showRingColumn.Checked = NativeMethods.showsInSearch(database.Settings(), "Ring");
            showBellRungColumn.Checked = NativeMethods.showsInSearch(database.Settings(), "BellRungAs");
            showReferencesColumns.Checked = NativeMethods.showsInSearch(database.Settings(), "References");
            populating = false;
            // Observing starts only after the lists are filled, so DatabaseChanged handles only
            // later changes.
            database.AddObserver(this);
            ObjectId towerId = new ObjectId((uint)startTowerId);
            // Setting SelectedIndex fires towerSelector_SelectedIndexChanged, which fills the
            // rings of the chosen tower.
            towerSelector.SelectedIndex = towerId.isValid() ? DatabaseGenUtils.FindIndex(allTowerNames, &towerId) : -1;
            invalid.Checked = startInvalidSearch;
            ShowColumns();
            // A search for errors starts at once, with the error column already shown by
            // ShowColumns.
            if (startInvalidSearch)
                searchBtn.PerformClick();
        }

        /// <summary>Shows the columns the display boxes ask for, and the error column in a search for errors.</summary>
        private void ShowColumns()
        {
            associationColumn.Visible = showAssociationColumn.Checked;
            composerColumn.Visible = showComposerColumn.Checked;
            conductorColumn.Visible = showConductorColumn.Checked;
            ringColumn.Visible = showRingColumn.Checked;
            bellRungColumn.Visible = showBellRungColumn.Checked;
            ringingWorldColumn.Visible = bellboardColumn.Visible = showReferencesColumns.Checked;
            errorColumn.Visible = invalid.Checked;
        }

        /// <summary>
        /// Gives -1 for "less than", 1 for "more than" and 0 for "equal to", checked in that order.
        /// </summary>
        private static int Comparison(RadioButton lessThan, RadioButton moreThan) => lessThan.Checked ? -1 : moreThan.Checked ? 1 : 0;

        /// <summary>
        /// Adds to the search an argument for each criterion given; with none, every performance
        /// matches. The arguments run on the search's thread, so they hold the values, not the
        /// controls. False where a number typed cannot be read.
        /// </summary>
        protected unsafe bool CreateSearchParameters(DatabaseSearch* search)
        {
            // Every lambda added here keeps only plain values and database data, never a control,
            // because the search runs on the worker thread.
            DatabaseSearchData arguments = search->Data;
            RingingDatabaseData data = arguments.Database;
            // add always appends an argument; addIf appends one only when its condition is true at
            // build time.
            Action<Func<PealData, bool>> add = matches => arguments.AddArgument(matches);
            Action<bool, Func<PealData, bool>> addIf = (on, matches) => { if (on) add(matches); };
            // A text criterion takes the blank box first, then the non-blank box, then the typed
            // text; with all three unused it adds nothing. Either box may be null when the field
            // has no such option.
            Action<Control, CheckBox, CheckBox, Func<PealData, string>> addText = (editor, blank, nonBlank, field) =>
            {
                string typed = editor.Text.Trim();
                if (blank != null && blank.Checked)
                    add(peal => field(peal).Trim().Length == 0);
                else if (nonBlank != null && nonBlank.Checked)
                    add(peal => field(peal).Trim().Length > 0);
                else if (typed.Length > 0)
                    add(peal => DatabaseSearchData.Contains(field(peal), typed));
            };
            // A selector maps to an id through its parallel list. Text that matches no item leaves
            // the index at -1, and that gives InvalidId, so a text match is used instead.
            Func<ComboBox, List<Int16>, uint> chosen = (selector, ids) => selector.SelectedIndex == -1 ? ObjectId.InvalidId : (uint)ids[selector.SelectedIndex];
            Func<TObjectType, uint, string> name = (type, objectId) => { ObjectId id = new ObjectId(objectId); return database.FullName(type, &id); };
            // Yields null when the performance's tower or ring is missing, so the lambdas that use
            // it fall back to an empty value.
            Func<PealData, Ring> ring = peal => (data.Towers.FindObject(peal.towerId) as TowerData)?.FindRing(peal.ringId);
            // Called here so the error column follows the state of "Contains error" for this
            // search.
            ShowColumns();

            // Any number box that is filled but cannot be read refuses the whole search before any
            // argument is added. Empty boxes add no criterion.
            uint changes = 0, time = 0, bells = 0;
            if ((changesEditor.Text.Trim().Length > 0 && !uint.TryParse(changesEditor.Text.Trim(), out changes))
                || (pealTimeEditor.Text.Trim().Length > 0 && !PealArguments.ParseTime(pealTimeEditor.Text, out time))
                || (bellsEditor.Text.Trim().Length > 0 && !uint.TryParse(bellsEditor.Text.Trim(), out bells)))
            {
                errorFound = true;
                return false;
            }
            // Each comparison is read once here and captured as an int, so the lambdas never read
            // the radio buttons.
            int changesComparison = Comparison(changesLessThan, changesMoreThan), timeComparison = Comparison(timeLessThan, timeMoreThan), bellsComparison = Comparison(bellsLessThan, bellsMoreThan);
            addIf(changesEditor.Text.Trim().Length > 0, peal => PealArguments.Compare(peal.changes, changes, changesComparison));
            addIf(pealTimeEditor.Text.Trim().Length > 0, peal => PealArguments.Compare(peal.time, time, timeComparison));
            addIf(bellsEditor.Text.Trim().Length > 0, peal => PealArguments.Compare(PealArguments.NumberOfBells(peal, data), bells, bellsComparison));
            if (!dateOff.Checked)
            {
                // Without Between, the second date equals the first, so "On" becomes a range of
                // one day.
                DateTime first = pealDate1.Value.Date, second = dateBetween.Checked ? pealDate2.Value.Date : first;
                // The two days are ordered, so a Between range works whichever picker holds the
                // earlier date.
                DateTime from = first < second ? first : second, to = first < second ? second : first;
                int dateComparison = dateBefore.Checked ? -1 : dateAfter.Checked ? 1 : 0;
                // Performances without a valid date never match a date criterion. Before and After
                // compare with the first picker's day and exclude that day itself.
                add(peal => peal.date.Valid() && (dateComparison == 0 ? peal.date.ToDateTime() >= from && peal.date.ToDateTime() <= to : peal.date.ToDateTime().CompareTo(first) == dateComparison));
            }

            // An association chosen from the list is matched by id, blank matches performances
            // whose association is not found, and otherwise any typed text is matched against the
            // association name.
            uint associationId = chosen(associationEditor, allAssociationNames);
            addIf(blankAssociation.Checked, peal => data.Associations.FindObject(peal.associationId) == null);
            addIf(!blankAssociation.Checked && associationId != ObjectId.InvalidId, peal => peal.associationId == associationId);
            if (!blankAssociation.Checked && associationId == ObjectId.InvalidId)
                addText(associationEditor, null, null, peal => (data.Associations.FindObject(peal.associationId) as AssociationData)?.name ?? "");
            // The fee check needs a chosen association id, besides the box being enabled and
            // ticked.
            if (inconsistantPealFees.Enabled && inconsistantPealFees.Checked && associationId != ObjectId.InvalidId)
                add(PealArguments.InconsistentFees(data, associationId));
            addText(footnotesEditor, emptyFootnotes, nonEmptyFootnotes, peal => peal.footnotes);
            // Neither picture argument is added when "Both" is chosen.
            addIf(hasPicture.Checked, peal => peal.pictureId != ObjectId.InvalidId);
            addIf(doesNotHavePicture.Checked, peal => peal.pictureId == ObjectId.InvalidId);

            addIf(handbellSelector.Checked, peal => peal.handbell);
            addIf(towerBellSelector.Checked, peal => !peal.handbell);
            // With linked towers, any chosen ring is ignored and only the tower filters.
            uint towerId = chosen(towerSelector, allTowerNames), ringId = linkedTowers.Checked ? ObjectId.InvalidId : chosen(ringSelector, allRingNames);
            bool linked = linkedTowers.Checked;
            addIf(towerId != ObjectId.InvalidId, peal => PealArguments.InTower(peal, towerId, linked, data));
            // A ring id only has meaning inside a tower, so it is tested only when a tower is
            // chosen.
            addIf(towerId != ObjectId.InvalidId && ringId != ObjectId.InvalidId, peal => peal.ringId == ringId);
            // Typed tower text that matches no list item is matched against each performance's
            // full tower name.
            if (towerId == ObjectId.InvalidId)
                addText(towerSelector, null, null, peal => name(TObjectType.kTower, peal.towerId));
            // A missing tower counts as not anti-clockwise.
            addIf(antiClockwise.Checked, peal => (data.Towers.FindObject(peal.towerId) as TowerData)?.antiClockwise ?? false);
            addIf(simulatedSound.Checked, peal => peal.simulatedSound);
            // The tenor fields come from the performance's ring; when the ring is missing, the
            // empty string never contains typed text.
            addText(tenorWeightEditor, null, null, peal => ring(peal)?.tenorWeight ?? "");
            addText(tenorKeyEditor, null, null, peal => ring(peal)?.tenorKey ?? "");

            uint methodId = chosen(methodSelector, allMethodNames), seriesId = chosen(methodSeriesSelector, allMethodSeriesNames), compositionId = chosen(compositionSelector, allCompositionNames);
            bool alsoSpliced = splicedMethods.Checked;
            // The spliced flag is passed on so that OfMethod can also match performances where the
            // method is only one of several.
            addIf(methodId != ObjectId.InvalidId, peal => PealArguments.OfMethod(peal, methodId, alsoSpliced, data));
            if (methodId == ObjectId.InvalidId)
                addText(methodSelector, null, null, peal => name(TObjectType.kMethod, peal.methodId) + (alsoSpliced ? " " + peal.multiMethods : ""));
            addIf(splicedMethod.Checked, peal => PealArguments.Spliced(peal, data));
            addIf(dualOrder.Checked, peal => (data.Methods.FindObject(peal.methodId) as MethodData)?.dualOrder ?? false);
            addIf(seriesId != ObjectId.InvalidId, peal => peal.methodSeriesId == seriesId);
            if (seriesId == ObjectId.InvalidId)
                addText(methodSeriesSelector, null, null, peal => name(TObjectType.kMethodSeries, peal.methodSeriesId));
            addIf(containsMethodSeries.Checked, peal => data.MethodSeries.FindObject(peal.methodSeriesId) != null);
            uint methodsInSeries = (uint)noOfMethodsInSeries.Value;
            // 0 means no criterion; any other count must equal the number of methods in the
            // performance's series.
            addIf(methodsInSeries > 0, peal => (data.MethodSeries.FindObject(peal.methodSeriesId) as MethodSeriesData)?.noOfMethods == methodsInSeries);
            addIf(compositionId != ObjectId.InvalidId, peal => peal.compositionId == compositionId);
            if (compositionId == ObjectId.InvalidId)
                addText(compositionSelector, null, null, peal => name(TObjectType.kComposition, peal.compositionId));

            // Ticked items that are not RingerItems, or that carry InvalidId, are skipped.
            List<uint> ringerIds = ringerSelector.CheckedItems.OfType<RingerItem>().Select(item => (uint)item.Id()).Where(id => id != ObjectId.InvalidId).ToList();
            string ringerText = ringerEditor.Text.Trim();
            bool asStrapperOnly = asStrapper.Checked, excluding = excludingRinger.Checked;
            // Each ticked ringer adds its own argument, so every one of them must have rung, or
            // with Excluding, none of them.
            foreach (uint ringerId in ringerIds)
                add(peal => PealArguments.Rang(peal, id => id == ringerId, asStrapperOnly) != excluding);
            addIf(ringerText.Length > 0, peal => PealArguments.Rang(peal, id => PealArguments.Named(id, peal, ringerText, data), asStrapperOnly) != excluding);
            // Only a single ticked ringer who is not excluded fills the "Bell rung" column,
            // because that column shows one ringer's bell.
            searchedRingerId = ringerIds.Count == 1 && !excluding ? ringerIds[0] : ObjectId.InvalidId;
            RingerItem conductor = conductorSelector.SelectedItem as RingerItem;
            // "Silent" turns the selector off, so a selected conductor is then ignored.
            uint conductorId = conductorSelector.Enabled && conductor != null ? (uint)conductor.Id() : ObjectId.InvalidId;
            addIf(conductorId != ObjectId.InvalidId, peal => PealArguments.ConductedBy(peal, conductorId));
            addIf(silentConductor.Checked, peal => peal.conductedType == TConductorType.SILENT);
            addIf(jointConductor.Checked, peal => peal.conductedType == TConductorType.JOINT);
            addText(composerEditor, null, null, peal => peal.composer);
            addIf(doubleHanded.Checked, peal => peal.doubleHanded);
            addIf(withStrapper.Checked, peal => peal.ringers.Any(ringer => ringer.strapperId != ObjectId.InvalidId));
            addIf(withoutStrapper.Checked, peal => peal.ringers.All(ringer => ringer.strapperId == ObjectId.InvalidId));
            // Each advanced ringer row adds its own argument to the native search; rows ticked for
            // removal are left out.
            foreach (RingerSearchControl row in ringerAdvSearchParams.Controls)
            {
                if (!row.ShouldBeRemoved())
                    row.AddSearchControl(search);
            }

            // Neither withdrawn argument is added when "Both" is chosen.
            addIf(withdrawnOnlyBtn.Checked, peal => peal.withdrawn);
            addIf(validOnlyBtn.Checked, peal => !peal.withdrawn);
            addIf(duplicate.Checked, peal => PealArguments.Duplicate(peal, data));
            addIf(invalid.Checked, peal => peal.ValidationErrors(data).Count > 0);
            // Matches any performance that has at least one fee with nothing paid.
            addIf(unpaidPealFees.Checked, peal => peal.fees.Any(fee => fee.amountPaid == 0));
            // Notes have no "blank" box, so only non-blank or typed notes can filter.
            addText(notes, null, nonBlankNotes, peal => peal.notes);
            addIf(notable.Checked, peal => peal.notable);
            addText(rwRef, emptyRWRef, nonEmptyRWRef, peal => peal.ringingWorldReference);
            addIf(fullValidRWReference.Checked, peal => PealArguments.FullRingingWorldReference(peal.ringingWorldReference));
            // Blank references are left out, so "invalid" means filled but not a full valid
            // reference.
            addIf(invalidRWReference.Checked, peal => peal.ringingWorldReference.Trim().Length > 0 && !PealArguments.FullRingingWorldReference(peal.ringingWorldReference));
            addText(bellBoardRef, blankBellBoardRef, nonBlankBellBoardRef, peal => peal.bellBoardId);
            return true;
        }

        /// <summary>
        /// Runs on the worker thread: the search handed over, if any, which it then frees, fills
        /// the lower half of the progress bar; counting the withdrawn performances found fills
        /// the rest. A list shown without a search is only counted.
        /// </summary>
        protected unsafe void searchThread_DoWork(object sender, DoWorkEventArgs e)
        {
            SearchUIArgs args = e.Argument as SearchUIArgs;
            if (args != null)
            {
                // The native result list is always deleted, and the search freed, even when the
                // search throws.
                AssociationIdList* found = AssociationIdList.Create();
                try
                {
                    args.search->Data.Search((ProgressCallback*)populateWrapper, found, TObjectType.kPeal);
                    // Ids come back as uint and are widened to the ulong the list holds.
                    foundPealIds.AddRange(found->Data.Select(id => (ulong)id));
                }
                finally
                {
                    AssociationIdList.Delete(found);
                    NativeMethods.deallocateDatabaseSearch(args.search);
                }
            }
            ObjectDatabaseData peals = database.Database()->peals.Data;
            // The withdrawn count fills the bar from 50 to 100 and reports only when the
            // percentage changes. With 200 found, the fourth id gives 50 + 4 * 50 / 200 = 51. The
            // loop stops early on cancel.
            for (int i = 0, reported = 50; i < foundPealIds.Count && !searchThread.CancellationPending; ++i)
            {
                // A performance no longer in the database counts as not withdrawn.
                if ((peals.FindObject((uint)foundPealIds[i]) as PealData)?.withdrawn ?? false)
                    ++withdrawnCount;
                if (50 + (i + 1) * 50 / foundPealIds.Count != reported)
                    searchThread.ReportProgress(reported = 50 + (i + 1) * 50 / foundPealIds.Count);
            }
            // Tells RunWorkerCompleted whether the count was cut short.
            e.Cancel = searchThread.CancellationPending;
        }

        /// <summary>The text of a cell of the virtual grid, from the performance found for its row; withdrawn ones are greyed.</summary>
        protected unsafe void dataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            RingingDatabaseData data = database.Database()->Data;
            // A row past the end of the list, or a performance since removed, shows blank cells.
            PealData peal = e.RowIndex < foundPealIds.Count ? data.Peals.FindObject((uint)foundPealIds[e.RowIndex]) as PealData : null;
            if (peal == null)
            {
                e.Value = "";
                return;
            }
            // The style is set only when it differs, since this runs for every cell that needs a
            // value.
            if (peal.withdrawn && dataGridView.Rows[e.RowIndex].DefaultCellStyle != withdrawnPealStyle)
                dataGridView.Rows[e.RowIndex].DefaultCellStyle = withdrawnPealStyle;
            ObjectId associationId = new ObjectId(peal.associationId), methodId = new ObjectId(peal.methodId), towerId = new ObjectId(peal.towerId);
            TowerData tower = data.Towers.FindObject(peal.towerId) as TowerData;
            Ring ring = tower?.FindRing(peal.ringId);
            PerformanceDate date = peal.date;
            // The column index is read as a DisplayResultsOptions value, so the grid's column
            // order must match that order.
            switch ((DucoEngineUtils.DisplayResultsOptions)e.ColumnIndex)
            {
                case DucoEngineUtils.DisplayResultsOptions.ColRowNumber: e.Value = e.RowIndex + 1; break;
                case DucoEngineUtils.DisplayResultsOptions.ColId: e.Value = foundPealIds[e.RowIndex]; break;
                case DucoEngineUtils.DisplayResultsOptions.ColDate: e.Value = date.Valid() ? date.ToDateTime().ToShortDateString() : ""; break;
                case DucoEngineUtils.DisplayResultsOptions.ColAssociation: e.Value = associationId.isValid() ? database.FindAssociationName(&associationId) : ""; break;
                case DucoEngineUtils.DisplayResultsOptions.ColChanges: e.Value = peal.changes; break;
                case DucoEngineUtils.DisplayResultsOptions.ColMethod: e.Value = database.FullName(TObjectType.kMethod, &methodId); break;
                case DucoEngineUtils.DisplayResultsOptions.ColTower: e.Value = database.FullName(TObjectType.kTower, &towerId); break;
                case DucoEngineUtils.DisplayResultsOptions.ColRing: e.Value = ring?.name ?? ""; break;
                // Time is held in minutes: 185 shows "3:05", and 0 shows blank.
                case DucoEngineUtils.DisplayResultsOptions.ColDuration: e.Value = peal.time == 0 ? "" : (peal.time / 60) + ":" + (peal.time % 60).ToString("00"); break;
                case DucoEngineUtils.DisplayResultsOptions.ColConductor:
                    // Each ringer gives up to two ids, the ringer when marked as conductor and the
                    // strapper when marked as strapper conductor. Invalid ids are dropped, and
                    // names are taken as at the performance's date.
                    e.Value = peal.conductedType == TConductorType.SILENT ? "Silent" : string.Join(", ", peal.ringers.SelectMany(ringer => new[] { ringer.conductor ? ringer.ringerId : ObjectId.InvalidId, ringer.strapperConductor ? ringer.strapperId : ObjectId.InvalidId })
                        .Where(id => id != ObjectId.InvalidId).Select(id => { ObjectId ringerId = new ObjectId(id); PerformanceDate day = peal.date; return database.RingerName(&ringerId, &day); }));
                    break;
                case DucoEngineUtils.DisplayResultsOptions.ColComposer: e.Value = peal.composer; break;
                case DucoEngineUtils.DisplayResultsOptions.ColRingingWorld: e.Value = peal.ringingWorldReference; break;
                case DucoEngineUtils.DisplayResultsOptions.ColBellBoard: e.Value = peal.bellBoardId; break;
                // Empty unless a single ringer was ticked. For "real bell number", ring bell n
                // shows ring.bells[n - 1], for example bell 3 shows ring.bells[2]; a missing ring
                // or a bell out of range shows the ring number.
                case DucoEngineUtils.DisplayResultsOptions.ColBellRung:
                    // The bell in the ring, or with "Display real bell number" the tower's bell it is.
                    e.Value = string.Join(", ", peal.ringers.Where(ringer => searchedRingerId != ObjectId.InvalidId && ringer.Rang(searchedRingerId))
                        .Select(ringer => realBellNumber.Checked && ring != null && ringer.bell >= 1 && ringer.bell <= ring.bells.Count ? ring.bells[(int)ringer.bell - 1] : ringer.bell));
                    break;
                case DucoEngineUtils.DisplayResultsOptions.ColError: e.Value = string.Join(", ", peal.ValidationErrors(data)); break;
            }
        }

        protected unsafe void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // The header row has index -1, so double-clicking it opens nothing.
            if (e.RowIndex >= 0 && e.RowIndex < foundPealIds.Count)
            {
                ObjectId id = new ObjectId((uint)foundPealIds[e.RowIndex]);
                PealUI.ShowPeal(database, MdiParent, &id);
            }
        }

        /// <summary>Puts every criterion back as it starts, and empties the results.</summary>
        protected void clearbtn_Click(object sender, EventArgs e)
        {
            if (searchThread.IsBusy)
                return;
            // The parent of the details page is the tab control, so the walk covers every criteria
            // tab.
            Control page = detailsPage.Parent;
            // The tab holding the display boxes is skipped, so column choices survive a clear.
            Stack<Control> controls = new Stack<Control>(page.Controls.Cast<Control>().Where(tab => !tab.Contains(showAssociationColumn)));
            // Walks every nested control depth-first through an explicit stack, clearing each kind
            // of input it meets.
            while (controls.Count > 0)
            {
                Control control = controls.Pop();
                if (control is TextBox)
                    control.Text = "";
                else if (control is ComboBox box)
                {
                    box.SelectedIndex = -1;
                    box.Text = "";
                }
                else if (control is CheckedListBox list)
                {
                    // The checked indices are copied first, since unchecking an item changes
                    // CheckedIndices.
                    foreach (int index in list.CheckedIndices.Cast<int>().ToList())
                        list.SetItemChecked(index, false);
                }
                else if (control is CheckBox check)
                    check.Checked = false;
                else if (control is RadioButton radio)
                    radio.Checked = false;
                foreach (Control child in control.Controls)
                    controls.Push(child);
            }
            // Every radio button was unticked above, so each group's default is ticked again here.
            foreach (RadioButton radio in new[] { dateOff, changesEqualTo, timeEqualTo, bellsEqualTo, allPealsSelector, conducted, bothValidAndWithdrawnBtn, withAndWithoutPictures })
                radio.Checked = true;
            // The rows are copied first because disposing a control removes it from the panel's
            // collection.
            foreach (Control row in ringerAdvSearchParams.Controls.Cast<Control>().ToList())
                row.Dispose();
            noOfMethodsInSeries.Value = 0;
            // Stops a later load or search from reusing the tower the form was opened on.
            startTowerId = UInt32.MaxValue;
            foundPealIds.Clear();
            dataGridView.RowCount = 0;
            withdrawnCount = 0;
            resultCount.Text = "0";
        }

        /// <summary>Prints the results, previewed where the database settings ask for a preview.</summary>
        protected void printBtn_Click(object sender, EventArgs e)
        {
            PrintDocument document = new PrintDocument();
            // printPeals is called once for each page printed or previewed.
            document.PrintPage += printPeals;
            DucoUIUtils.PrintOrPreview(database, document, this);
        }

        /// <summary>Saves the performances found, with everything else in the database, to a new database file.</summary>
        protected unsafe void saveAsBtn_Click(object sender, EventArgs e)
        {
            // Nothing is saved while the worker fills the list, or when nothing was found.
            if (searchThread.IsBusy || foundPealIds.Count == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Duco databases (*.duc)|*.duc", DefaultExt = "duc" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The copy holds the performances found, with ids narrowed to uint, together
                    // with the rest of the database.
                    RingingDatabaseData copy = database.Database()->Data.CopyWithPeals(foundPealIds.ConvertAll(id => (uint)id));
                    // Progress comes back through progressWrapper to InitialisingImportExport,
                    // ObjectProcessed and ImportExportComplete.
                    copy.Externalise(dialog.FileName, (ImportExportProgressCallback*)progressWrapper);
                    // The copy is cleared once written, so its data is not kept after the save.
                    copy.Clear();
                }
            }
        }

        /// <summary>Changes a field of the performances found, with the progress shown here.</summary>
        protected unsafe void updateBtn_Click(object sender, EventArgs e)
        {
            if (searchThread.IsBusy || foundPealIds.Count == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            // The dialog is modal and is disposed when it closes; it changes the performances in
            // foundPealIds.
            using (SearchAndReplaceUI update = new SearchAndReplaceUI(database, updateWrapper, foundPealIds, TObjectType.ePeal))
                update.ShowDialog(this);
        }

        /// <summary>Adds a row for the ringer chosen, or the name typed, on the bell chosen (any bell if none).</summary>
        protected unsafe void AddAdvancedRinger_Click(object sender, EventArgs e)
        {
            RingerItem item = advRingerName.SelectedItem as RingerItem;
            // A ringer picked from the list gives an id; typed text alone gives InvalidId, and the
            // row then matches by name.
            uint ringerId = item == null ? ObjectId.InvalidId : (uint)item.Id();
            // An empty bell box means "Any bell"; empty ringer text refuses the row.
            string ringer = advRingerName.Text.Trim(), bellText = advBellNo.Text.Trim().Length > 0 ? advBellNo.Text.Trim() : "Any bell";
            if (ringer.Length == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            TSearchFieldRingerArgument* argument = new TSearchFieldRingerArgument(ringerId, ringer, bellText);
            // The row's label tells which match it uses, by ringer or by name text.
            ringerAdvSearchParams.Controls.Add(new RingerSearchControl(argument, ringerId == ObjectId.InvalidId ? "Name containing" : "Ringer", ringer, bellText));
        }

        /// <summary>Offers the rings of the tower chosen.</summary>
        protected unsafe void towerSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            ringSelector.Items.Clear();
            // The ring list and its id list are cleared together to keep them parallel.
            allRingNames.Clear();
            // No selection, or a tower no longer found, leaves the ring list empty.
            TowerData tower = towerSelector.SelectedIndex == -1 ? null : database.Database()->towers.Data.FindObject((uint)allTowerNames[towerSelector.SelectedIndex]) as TowerData;
            foreach (Ring ring in tower?.rings ?? new List<Ring>())
            {
                ringSelector.Items.Add(ring.name);
                allRingNames.Add((Int16)ring.id);
            }
            // A tower with no rings leaves the ring choice turned off.
            ringSelector.Enabled = ringSelector.Items.Count > 0;
        }

        /// <summary>A ring is of one tower, so choosing one stops the linked towers being searched.</summary>
        protected void ringSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unticking linked towers fires linkedTowers_CheckedChanged, which acts only when
            // ticked, so the two handlers do not loop.
            if (ringSelector.SelectedIndex != -1)
                linkedTowers.Checked = false;
        }

        public virtual unsafe void ObjectProcessed(bool internalising, TObjectType objectType, ObjectId* objectId, ulong objectsOfThisType, int percentComplete)
        {
            // The percentage is clamped to the bar's range, so 105 shows as 100 and -3 as 0.
            progressBar.Value = Math.Min(Math.Max(percentComplete, 0), 100);
        }

        /// <summary>Frees the progress wrappers and the ringer lists and stops watching the database; a second call finds nothing to free.</summary>
        private unsafe void ReleaseNativeResources()
        {
            ImportExportProgressWrapper.Delete(progressWrapper);
            progressWrapper = null;
            NativeMethods.deleteManagedProgressCallback(updateWrapper);
            updateWrapper = null;
            NativeMethods.deleteManagedProgressCallback(populateWrapper);
            populateWrapper = null;
            ringerCache?.Dispose();
            ringerCache = null;
            conductorCache?.Dispose();
            conductorCache = null;
            // With the observer removed, DatabaseChanged is no longer called on a form that is
            // being disposed.
            database?.RemoveObserver(this);
        }

        /// <summary>
        /// Builds every control, lays it out and wires each event handler. The grid runs in virtual
        /// mode, so its cells come from dataGridView_CellValueNeeded, and the column order set here
        /// is the order that handler's enum cast depends on.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            detailsPage = new TabPage();
            withAndWithoutPictures = new RadioButton();
            doesNotHavePicture = new RadioButton();
            hasPicture = new RadioButton();
            footnoteGroup = new GroupBox();
            nonEmptyFootnotes = new CheckBox();
            emptyFootnotes = new CheckBox();
            footnotesEditor = new TextBox();
            associationGroup = new GroupBox();
            blankAssociation = new CheckBox();
            associationEditor = new ComboBox();
            pealDateGroup = new GroupBox();
            dateOff = new RadioButton();
            pealDate2 = new DateTimePicker();
            pealDate1 = new DateTimePicker();
            dateBetween = new RadioButton();
            dateAfter = new RadioButton();
            dateOn = new RadioButton();
            dateBefore = new RadioButton();
            changesGroup = new GroupBox();
            changesEditor = new TextBox();
            changesMoreThan = new RadioButton();
            changesEqualTo = new RadioButton();
            changesLessThan = new RadioButton();
            timeGroup = new GroupBox();
            pealTimeEditor = new TextBox();
            timeMoreThan = new RadioButton();
            timeEqualTo = new RadioButton();
            timeLessThan = new RadioButton();
            towerTab = new TabPage();
            towerTypeGroup = new GroupBox();
            handbellSelector = new RadioButton();
            towerBellSelector = new RadioButton();
            allPealsSelector = new RadioButton();
            tenorKeyEditor = new TextBox();
            tenorWeightEditor = new TextBox();
            towerGroup = new GroupBox();
            linkedTowers = new CheckBox();
            antiClockwise = new CheckBox();
            ringSelector = new ComboBox();
            towerSelector = new ComboBox();
            bellsGroup = new GroupBox();
            bellsEditor = new TextBox();
            bellsMoreThan = new RadioButton();
            bellsEqualTo = new RadioButton();
            bellsLessThan = new RadioButton();
            methodTab = new TabPage();
            methodGroup = new GroupBox();
            splicedMethod = new CheckBox();
            splicedMethods = new CheckBox();
            dualOrder = new CheckBox();
            methodSelector = new ComboBox();
            methodSeriesGroup = new GroupBox();
            containsMethodSeries = new CheckBox();
            methodSeriesSelector = new ComboBox();
            noOfMethodsInSeries = new NumericUpDown();
            noOfSeriesLbl = new Label();
            compositionGroup = new GroupBox();
            compositionSelector = new ComboBox();
            ringersPage = new TabPage();
            conductedGroup = new GroupBox();
            jointConductor = new RadioButton();
            silentConductor = new RadioButton();
            conducted = new RadioButton();
            conductorSelector = new ComboBox();
            ringerGroup = new GroupBox();
            asStrapper = new CheckBox();
            ringerSelector = new CheckedListBox();
            ringerEditor = new TextBox();
            excludingRinger = new CheckBox();
            composerGroup = new GroupBox();
            composerEditor = new TextBox();
            realBellNumber = new CheckBox();
            doubleHanded = new CheckBox();
            bothStrapperOptions = new RadioButton();
            withoutStrapper = new RadioButton();
            withStrapper = new RadioButton();
            referencesPage = new TabPage();
            bothValidAndWithdrawnBtn = new RadioButton();
            validOnlyBtn = new RadioButton();
            withdrawnOnlyBtn = new RadioButton();
            duplicate = new CheckBox();
            invalid = new CheckBox();
            inconsistantPealFees = new CheckBox();
            unpaidPealFees = new CheckBox();
            notesGroup = new GroupBox();
            notable = new CheckBox();
            nonBlankNotes = new CheckBox();
            notes = new TextBox();
            rwGroup = new GroupBox();
            invalidRWReference = new CheckBox();
            fullValidRWReference = new CheckBox();
            nonEmptyRWRef = new CheckBox();
            rwRef = new TextBox();
            emptyRWRef = new CheckBox();
            bellBoardGroup = new GroupBox();
            nonBlankBellBoardRef = new CheckBox();
            bellBoardRef = new TextBox();
            blankBellBoardRef = new CheckBox();
            advancedRingersTab = new TabPage();
            removeAdvancedRingers = new Button();
            advBellNo = new ComboBox();
            advRingerName = new ComboBox();
            addAdvancedRinger = new Button();
            ringerAdvSearchParams = new FlowLayoutPanel();
            showReferencesColumns = new CheckBox();
            showRingColumn = new CheckBox();
            showConductorColumn = new CheckBox();
            showBellRungColumn = new CheckBox();
            showComposerColumn = new CheckBox();
            showAssociationColumn = new CheckBox();
            dataGridView = new DataGridView();
            rowCountColumn = new DataGridViewTextBoxColumn();
            pealIdColumn = new DataGridViewTextBoxColumn();
            dateColumn = new DataGridViewTextBoxColumn();
            associationColumn = new DataGridViewTextBoxColumn();
            changesColumn = new DataGridViewTextBoxColumn();
            methodColumn = new DataGridViewTextBoxColumn();
            towerColumn = new DataGridViewTextBoxColumn();
            ringColumn = new DataGridViewTextBoxColumn();
            timeColumn = new DataGridViewTextBoxColumn();
            conductorColumn = new DataGridViewTextBoxColumn();
            composerColumn = new DataGridViewTextBoxColumn();
            ringingWorldColumn = new DataGridViewTextBoxColumn();
            bellboardColumn = new DataGridViewTextBoxColumn();
            bellRungColumn = new DataGridViewTextBoxColumn();
            errorColumn = new DataGridViewTextBoxColumn();
            buttonPanel = new Panel();
            resultCount = new Label();
            printBtn = new Button();
            statsBtn = new Button();
            clearbtn = new Button();
            progressBar = new ProgressBar();
            searchBtn = new Button();
            resultLbl = new Label();
            updateBtn = new Button();
            saveAsBtn = new Button();
            searchThread = new BackgroundWorker();
            toolTip1 = new ToolTip(components);
            simulatedSound = new CheckBox();
            Button closeBtn = new Button();
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
            SplitContainer splitContainer1 = new SplitContainer();
            TabControl tabbedControl = new TabControl();
            GroupBox picturesGroup = new GroupBox();
            GroupBox tenorGroup = new GroupBox();
            Label tenorKeyLbl = new Label();
            Label tenorWeightLbl = new Label();
            Label ringLbl = new Label();
            TableLayoutPanel ringersPageLayoutPanel = new TableLayoutPanel();
            TableLayoutPanel tableLayoutPanel2 = new TableLayoutPanel();
            GroupBox settingsGroup = new GroupBox();
            GroupBox strapperGroup = new GroupBox();
            GroupBox withdrawnBox = new GroupBox();
            GroupBox errorsGroupBox = new GroupBox();
            GroupBox pealFeesGroup = new GroupBox();
            TableLayoutPanel advancedRingerGrp = new TableLayoutPanel();
            GroupBox newRinger = new GroupBox();
            TabPage displayTab = new TabPage();
            GroupBox fieldsGroup = new GroupBox();
            ContextMenuStrip pealDataMenu = new ContextMenuStrip(components);
            ToolStripMenuItem copyPealDataCmd = new ToolStripMenuItem();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            tabbedControl.SuspendLayout();
            detailsPage.SuspendLayout();
            picturesGroup.SuspendLayout();
            footnoteGroup.SuspendLayout();
            associationGroup.SuspendLayout();
            pealDateGroup.SuspendLayout();
            changesGroup.SuspendLayout();
            timeGroup.SuspendLayout();
            towerTab.SuspendLayout();
            towerTypeGroup.SuspendLayout();
            tenorGroup.SuspendLayout();
            towerGroup.SuspendLayout();
            bellsGroup.SuspendLayout();
            methodTab.SuspendLayout();
            methodGroup.SuspendLayout();
            methodSeriesGroup.SuspendLayout();
            ((ISupportInitialize)noOfMethodsInSeries).BeginInit();
            compositionGroup.SuspendLayout();
            ringersPage.SuspendLayout();
            ringersPageLayoutPanel.SuspendLayout();
            conductedGroup.SuspendLayout();
            ringerGroup.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            composerGroup.SuspendLayout();
            settingsGroup.SuspendLayout();
            strapperGroup.SuspendLayout();
            referencesPage.SuspendLayout();
            withdrawnBox.SuspendLayout();
            errorsGroupBox.SuspendLayout();
            pealFeesGroup.SuspendLayout();
            notesGroup.SuspendLayout();
            rwGroup.SuspendLayout();
            bellBoardGroup.SuspendLayout();
            advancedRingersTab.SuspendLayout();
            advancedRingerGrp.SuspendLayout();
            newRinger.SuspendLayout();
            displayTab.SuspendLayout();
            fieldsGroup.SuspendLayout();
            ((ISupportInitialize)dataGridView).BeginInit();
            pealDataMenu.SuspendLayout();
            buttonPanel.SuspendLayout();
            SuspendLayout();
            // 
            // closeBtn
            // 
            closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeBtn.DialogResult = DialogResult.Cancel;
            closeBtn.Location = new System.Drawing.Point(1063, 1);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(74, 23);
            closeBtn.TabIndex = 90;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(splitContainer1, 0, 0);
            tableLayoutPanel1.Controls.Add(buttonPanel, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new System.Drawing.Size(1143, 568);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(3, 3);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(tabbedControl);
            splitContainer1.Panel1MinSize = 200;
            splitContainer1.Panel2.Controls.Add(dataGridView);
            splitContainer1.Panel2MinSize = 50;
            splitContainer1.Size = new System.Drawing.Size(1137, 532);
            splitContainer1.SplitterDistance = 208;
            splitContainer1.TabIndex = 1;
            // 
            // tabbedControl
            // 
            tabbedControl.Controls.Add(detailsPage);
            tabbedControl.Controls.Add(towerTab);
            tabbedControl.Controls.Add(methodTab);
            tabbedControl.Controls.Add(ringersPage);
            tabbedControl.Controls.Add(referencesPage);
            tabbedControl.Controls.Add(advancedRingersTab);
            tabbedControl.Controls.Add(displayTab);
            tabbedControl.Dock = DockStyle.Fill;
            tabbedControl.Location = new System.Drawing.Point(0, 0);
            tabbedControl.Margin = new Padding(1);
            tabbedControl.Name = "tabbedControl";
            tabbedControl.SelectedIndex = 0;
            tabbedControl.Size = new System.Drawing.Size(1137, 208);
            tabbedControl.TabIndex = 1;
            // 
            // detailsPage
            // 
            detailsPage.Controls.Add(picturesGroup);
            detailsPage.Controls.Add(footnoteGroup);
            detailsPage.Controls.Add(associationGroup);
            detailsPage.Controls.Add(pealDateGroup);
            detailsPage.Controls.Add(changesGroup);
            detailsPage.Controls.Add(timeGroup);
            detailsPage.Location = new System.Drawing.Point(4, 22);
            detailsPage.Name = "detailsPage";
            detailsPage.Padding = new Padding(3);
            detailsPage.Size = new System.Drawing.Size(1129, 182);
            detailsPage.TabIndex = 2;
            detailsPage.Text = "Performance details";
            detailsPage.UseVisualStyleBackColor = true;
            // 
            // picturesGroup
            // 
            picturesGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            picturesGroup.Controls.Add(withAndWithoutPictures);
            picturesGroup.Controls.Add(doesNotHavePicture);
            picturesGroup.Controls.Add(hasPicture);
            picturesGroup.Location = new System.Drawing.Point(416, 6);
            picturesGroup.Name = "picturesGroup";
            picturesGroup.Size = new System.Drawing.Size(114, 120);
            picturesGroup.TabIndex = 25;
            picturesGroup.TabStop = false;
            picturesGroup.Text = "Pictures";
            // 
            // withAndWithoutPictures
            // 
            withAndWithoutPictures.AutoSize = true;
            withAndWithoutPictures.Checked = true;
            withAndWithoutPictures.Location = new System.Drawing.Point(7, 66);
            withAndWithoutPictures.Name = "withAndWithoutPictures";
            withAndWithoutPictures.Size = new System.Drawing.Size(47, 17);
            withAndWithoutPictures.TabIndex = 2;
            withAndWithoutPictures.TabStop = true;
            withAndWithoutPictures.Text = "Both";
            withAndWithoutPictures.UseVisualStyleBackColor = true;
            // 
            // doesNotHavePicture
            // 
            doesNotHavePicture.AutoSize = true;
            doesNotHavePicture.Location = new System.Drawing.Point(7, 43);
            doesNotHavePicture.Name = "doesNotHavePicture";
            doesNotHavePicture.Size = new System.Drawing.Size(94, 17);
            doesNotHavePicture.TabIndex = 1;
            doesNotHavePicture.TabStop = true;
            doesNotHavePicture.Text = "Has no picture";
            doesNotHavePicture.UseVisualStyleBackColor = true;
            // 
            // hasPicture
            // 
            hasPicture.AutoSize = true;
            hasPicture.Location = new System.Drawing.Point(7, 20);
            hasPicture.Name = "hasPicture";
            hasPicture.Size = new System.Drawing.Size(101, 17);
            hasPicture.TabIndex = 0;
            hasPicture.TabStop = true;
            hasPicture.Text = "Contains picture";
            hasPicture.UseVisualStyleBackColor = true;
            // 
            // footnoteGroup
            // 
            footnoteGroup.Controls.Add(nonEmptyFootnotes);
            footnoteGroup.Controls.Add(emptyFootnotes);
            footnoteGroup.Controls.Add(footnotesEditor);
            footnoteGroup.Location = new System.Drawing.Point(536, 79);
            footnoteGroup.Name = "footnoteGroup";
            footnoteGroup.Size = new System.Drawing.Size(441, 74);
            footnoteGroup.TabIndex = 24;
            footnoteGroup.TabStop = false;
            footnoteGroup.Text = "Footnote";
            // 
            // nonEmptyFootnotes
            // 
            nonEmptyFootnotes.AutoSize = true;
            nonEmptyFootnotes.Location = new System.Drawing.Point(68, 46);
            nonEmptyFootnotes.Name = "nonEmptyFootnotes";
            nonEmptyFootnotes.Size = new System.Drawing.Size(77, 17);
            nonEmptyFootnotes.TabIndex = 27;
            nonEmptyFootnotes.Text = "Non empty";
            nonEmptyFootnotes.UseVisualStyleBackColor = true;
            nonEmptyFootnotes.CheckedChanged += new EventHandler(nonEmptyFootnotes_CheckedChanged);
            // 
            // emptyFootnotes
            // 
            emptyFootnotes.AutoSize = true;
            emptyFootnotes.Location = new System.Drawing.Point(7, 46);
            emptyFootnotes.Name = "emptyFootnotes";
            emptyFootnotes.Size = new System.Drawing.Size(55, 17);
            emptyFootnotes.TabIndex = 26;
            emptyFootnotes.Text = "Empty";
            emptyFootnotes.UseVisualStyleBackColor = true;
            emptyFootnotes.CheckedChanged += new EventHandler(emptyFootnotes_CheckedChanged);
            // 
            // footnotesEditor
            // 
            footnotesEditor.Location = new System.Drawing.Point(6, 19);
            footnotesEditor.Name = "footnotesEditor";
            footnotesEditor.Size = new System.Drawing.Size(429, 20);
            footnotesEditor.TabIndex = 25;
            // 
            // associationGroup
            // 
            associationGroup.Controls.Add(blankAssociation);
            associationGroup.Controls.Add(associationEditor);
            associationGroup.Location = new System.Drawing.Point(536, 6);
            associationGroup.Name = "associationGroup";
            associationGroup.Size = new System.Drawing.Size(441, 67);
            associationGroup.TabIndex = 21;
            associationGroup.TabStop = false;
            associationGroup.Text = "Association";
            // 
            // blankAssociation
            // 
            blankAssociation.AutoSize = true;
            blankAssociation.Location = new System.Drawing.Point(6, 44);
            blankAssociation.Name = "blankAssociation";
            blankAssociation.Size = new System.Drawing.Size(160, 17);
            blankAssociation.TabIndex = 23;
            blankAssociation.Text = "Search for blank association";
            blankAssociation.UseVisualStyleBackColor = true;
            blankAssociation.CheckedChanged += new EventHandler(blankAssociation_CheckedChanged);
            // 
            // associationEditor
            // 
            associationEditor.AutoCompleteMode = AutoCompleteMode.Suggest;
            associationEditor.AutoCompleteSource = AutoCompleteSource.ListItems;
            associationEditor.FormattingEnabled = true;
            associationEditor.Location = new System.Drawing.Point(6, 20);
            associationEditor.Name = "associationEditor";
            associationEditor.Size = new System.Drawing.Size(429, 21);
            associationEditor.TabIndex = 22;
            associationEditor.SelectedIndexChanged += new EventHandler(AssociationEditor_SelectedIndexChanged);
            // 
            // pealDateGroup
            // 
            pealDateGroup.Controls.Add(dateOff);
            pealDateGroup.Controls.Add(pealDate2);
            pealDateGroup.Controls.Add(pealDate1);
            pealDateGroup.Controls.Add(dateBetween);
            pealDateGroup.Controls.Add(dateAfter);
            pealDateGroup.Controls.Add(dateOn);
            pealDateGroup.Controls.Add(dateBefore);
            pealDateGroup.Location = new System.Drawing.Point(201, 6);
            pealDateGroup.Name = "pealDateGroup";
            pealDateGroup.Size = new System.Drawing.Size(209, 119);
            pealDateGroup.TabIndex = 13;
            pealDateGroup.TabStop = false;
            pealDateGroup.Text = "Date";
            // 
            // dateOff
            // 
            dateOff.AutoSize = true;
            dateOff.Checked = true;
            dateOff.Location = new System.Drawing.Point(7, 91);
            dateOff.Name = "dateOff";
            dateOff.Size = new System.Drawing.Size(79, 17);
            dateOff.TabIndex = 16;
            dateOff.TabStop = true;
            dateOff.Text = "Ignore date";
            dateOff.UseVisualStyleBackColor = true;
            dateOff.CheckedChanged += new EventHandler(dateOff_CheckedChanged);
            // 
            // pealDate2
            // 
            pealDate2.Location = new System.Drawing.Point(7, 47);
            pealDate2.Name = "pealDate2";
            pealDate2.Size = new System.Drawing.Size(126, 20);
            pealDate2.TabIndex = 15;
            pealDate2.Visible = false;
            // 
            // pealDate1
            // 
            pealDate1.Enabled = false;
            pealDate1.Location = new System.Drawing.Point(7, 20);
            pealDate1.Name = "pealDate1";
            pealDate1.Size = new System.Drawing.Size(126, 20);
            pealDate1.TabIndex = 14;
            // 
            // dateBetween
            // 
            dateBetween.AutoSize = true;
            dateBetween.Location = new System.Drawing.Point(139, 91);
            dateBetween.Name = "dateBetween";
            dateBetween.Size = new System.Drawing.Size(67, 17);
            dateBetween.TabIndex = 20;
            dateBetween.Text = "Between";
            dateBetween.UseVisualStyleBackColor = true;
            dateBetween.CheckedChanged += new EventHandler(dateBetween_CheckedChanged);
            // 
            // dateAfter
            // 
            dateAfter.AutoSize = true;
            dateAfter.Location = new System.Drawing.Point(139, 68);
            dateAfter.Name = "dateAfter";
            dateAfter.Size = new System.Drawing.Size(47, 17);
            dateAfter.TabIndex = 19;
            dateAfter.Text = "After";
            dateAfter.UseVisualStyleBackColor = true;
            dateAfter.CheckedChanged += new EventHandler(dateAfter_CheckedChanged);
            // 
            // dateOn
            // 
            dateOn.AutoSize = true;
            dateOn.Location = new System.Drawing.Point(139, 45);
            dateOn.Name = "dateOn";
            dateOn.Size = new System.Drawing.Size(39, 17);
            dateOn.TabIndex = 18;
            dateOn.Text = "On";
            dateOn.UseVisualStyleBackColor = true;
            dateOn.CheckedChanged += new EventHandler(dateOn_CheckedChanged);
            // 
            // dateBefore
            // 
            dateBefore.AutoSize = true;
            dateBefore.Location = new System.Drawing.Point(139, 22);
            dateBefore.Name = "dateBefore";
            dateBefore.Size = new System.Drawing.Size(56, 17);
            dateBefore.TabIndex = 17;
            dateBefore.Text = "Before";
            dateBefore.UseVisualStyleBackColor = true;
            dateBefore.CheckedChanged += new EventHandler(dateBefore_CheckedChanged);
            // 
            // changesGroup
            // 
            changesGroup.Controls.Add(changesEditor);
            changesGroup.Controls.Add(changesMoreThan);
            changesGroup.Controls.Add(changesEqualTo);
            changesGroup.Controls.Add(changesLessThan);
            changesGroup.Location = new System.Drawing.Point(6, 6);
            changesGroup.Name = "changesGroup";
            changesGroup.Size = new System.Drawing.Size(90, 119);
            changesGroup.TabIndex = 3;
            changesGroup.TabStop = false;
            changesGroup.Text = "Changes";
            // 
            // changesEditor
            // 
            changesEditor.Location = new System.Drawing.Point(6, 19);
            changesEditor.Name = "changesEditor";
            changesEditor.Size = new System.Drawing.Size(73, 20);
            changesEditor.TabIndex = 4;
            changesEditor.KeyDown += new KeyEventHandler(Editor_KeyDown);
            changesEditor.KeyPress += new KeyPressEventHandler(Editor_KeyPressed);
            // 
            // changesMoreThan
            // 
            changesMoreThan.AutoSize = true;
            changesMoreThan.Location = new System.Drawing.Point(6, 91);
            changesMoreThan.Name = "changesMoreThan";
            changesMoreThan.Size = new System.Drawing.Size(73, 17);
            changesMoreThan.TabIndex = 5;
            changesMoreThan.Text = "More than";
            changesMoreThan.UseVisualStyleBackColor = true;
            // 
            // changesEqualTo
            // 
            changesEqualTo.AutoSize = true;
            changesEqualTo.Checked = true;
            changesEqualTo.Location = new System.Drawing.Point(6, 68);
            changesEqualTo.Name = "changesEqualTo";
            changesEqualTo.Size = new System.Drawing.Size(64, 17);
            changesEqualTo.TabIndex = 6;
            changesEqualTo.TabStop = true;
            changesEqualTo.Text = "Equal to";
            changesEqualTo.UseVisualStyleBackColor = true;
            // 
            // changesLessThan
            // 
            changesLessThan.AutoSize = true;
            changesLessThan.Location = new System.Drawing.Point(6, 45);
            changesLessThan.Name = "changesLessThan";
            changesLessThan.Size = new System.Drawing.Size(71, 17);
            changesLessThan.TabIndex = 7;
            changesLessThan.Text = "Less than";
            changesLessThan.UseVisualStyleBackColor = true;
            // 
            // timeGroup
            // 
            timeGroup.Controls.Add(pealTimeEditor);
            timeGroup.Controls.Add(timeMoreThan);
            timeGroup.Controls.Add(timeEqualTo);
            timeGroup.Controls.Add(timeLessThan);
            timeGroup.Location = new System.Drawing.Point(104, 6);
            timeGroup.Name = "timeGroup";
            timeGroup.Size = new System.Drawing.Size(90, 119);
            timeGroup.TabIndex = 8;
            timeGroup.TabStop = false;
            timeGroup.Text = "Time";
            // 
            // pealTimeEditor
            // 
            pealTimeEditor.Location = new System.Drawing.Point(6, 19);
            pealTimeEditor.Name = "pealTimeEditor";
            pealTimeEditor.Size = new System.Drawing.Size(71, 20);
            pealTimeEditor.TabIndex = 9;
            pealTimeEditor.KeyDown += new KeyEventHandler(Editor_KeyDown);
            pealTimeEditor.KeyPress += new KeyPressEventHandler(Editor_KeyPressed);
            // 
            // timeMoreThan
            // 
            timeMoreThan.AutoSize = true;
            timeMoreThan.Location = new System.Drawing.Point(6, 91);
            timeMoreThan.Name = "timeMoreThan";
            timeMoreThan.Size = new System.Drawing.Size(73, 17);
            timeMoreThan.TabIndex = 10;
            timeMoreThan.Text = "More than";
            timeMoreThan.UseVisualStyleBackColor = true;
            // 
            // timeEqualTo
            // 
            timeEqualTo.AutoSize = true;
            timeEqualTo.Checked = true;
            timeEqualTo.Location = new System.Drawing.Point(6, 68);
            timeEqualTo.Name = "timeEqualTo";
            timeEqualTo.Size = new System.Drawing.Size(64, 17);
            timeEqualTo.TabIndex = 11;
            timeEqualTo.TabStop = true;
            timeEqualTo.Text = "Equal to";
            timeEqualTo.UseVisualStyleBackColor = true;
            // 
            // timeLessThan
            // 
            timeLessThan.AutoSize = true;
            timeLessThan.Location = new System.Drawing.Point(6, 45);
            timeLessThan.Name = "timeLessThan";
            timeLessThan.Size = new System.Drawing.Size(71, 17);
            timeLessThan.TabIndex = 12;
            timeLessThan.Text = "Less than";
            timeLessThan.UseVisualStyleBackColor = true;
            // 
            // towerTab
            // 
            towerTab.Controls.Add(towerTypeGroup);
            towerTab.Controls.Add(tenorGroup);
            towerTab.Controls.Add(towerGroup);
            towerTab.Controls.Add(bellsGroup);
            towerTab.Location = new System.Drawing.Point(4, 22);
            towerTab.Name = "towerTab";
            towerTab.Padding = new Padding(3);
            towerTab.Size = new System.Drawing.Size(1129, 182);
            towerTab.TabIndex = 40;
            towerTab.Text = "Tower";
            towerTab.UseVisualStyleBackColor = true;
            // 
            // towerTypeGroup
            // 
            towerTypeGroup.Controls.Add(handbellSelector);
            towerTypeGroup.Controls.Add(towerBellSelector);
            towerTypeGroup.Controls.Add(allPealsSelector);
            towerTypeGroup.Location = new System.Drawing.Point(5, 6);
            towerTypeGroup.Name = "towerTypeGroup";
            towerTypeGroup.Size = new System.Drawing.Size(99, 119);
            towerTypeGroup.TabIndex = 85;
            towerTypeGroup.TabStop = false;
            towerTypeGroup.Text = "Venue type";
            // 
            // handbellSelector
            // 
            handbellSelector.AutoSize = true;
            handbellSelector.Location = new System.Drawing.Point(6, 42);
            handbellSelector.Name = "handbellSelector";
            handbellSelector.Size = new System.Drawing.Size(75, 17);
            handbellSelector.TabIndex = 52;
            handbellSelector.Text = "Hand bells";
            handbellSelector.UseVisualStyleBackColor = true;
            // 
            // towerBellSelector
            // 
            towerBellSelector.AutoSize = true;
            towerBellSelector.Location = new System.Drawing.Point(6, 19);
            towerBellSelector.Name = "towerBellSelector";
            towerBellSelector.Size = new System.Drawing.Size(79, 17);
            towerBellSelector.TabIndex = 51;
            towerBellSelector.Text = "Tower bells";
            towerBellSelector.UseVisualStyleBackColor = true;
            // 
            // allPealsSelector
            // 
            allPealsSelector.AutoSize = true;
            allPealsSelector.Checked = true;
            allPealsSelector.Location = new System.Drawing.Point(6, 65);
            allPealsSelector.Name = "allPealsSelector";
            allPealsSelector.Size = new System.Drawing.Size(47, 17);
            allPealsSelector.TabIndex = 50;
            allPealsSelector.TabStop = true;
            allPealsSelector.Text = "Both";
            allPealsSelector.UseVisualStyleBackColor = true;
            // 
            // tenorGroup
            // 
            tenorGroup.Controls.Add(tenorKeyEditor);
            tenorGroup.Controls.Add(tenorWeightEditor);
            tenorGroup.Controls.Add(tenorKeyLbl);
            tenorGroup.Controls.Add(tenorWeightLbl);
            tenorGroup.Location = new System.Drawing.Point(204, 6);
            tenorGroup.Name = "tenorGroup";
            tenorGroup.Size = new System.Drawing.Size(175, 85);
            tenorGroup.TabIndex = 50;
            tenorGroup.TabStop = false;
            tenorGroup.Text = "Tenor";
            // 
            // tenorKeyEditor
            // 
            tenorKeyEditor.Location = new System.Drawing.Point(58, 50);
            tenorKeyEditor.Name = "tenorKeyEditor";
            tenorKeyEditor.Size = new System.Drawing.Size(100, 20);
            tenorKeyEditor.TabIndex = 3;
            // 
            // tenorWeightEditor
            // 
            tenorWeightEditor.Location = new System.Drawing.Point(58, 20);
            tenorWeightEditor.Name = "tenorWeightEditor";
            tenorWeightEditor.Size = new System.Drawing.Size(100, 20);
            tenorWeightEditor.TabIndex = 2;
            // 
            // tenorKeyLbl
            // 
            tenorKeyLbl.AutoSize = true;
            tenorKeyLbl.Location = new System.Drawing.Point(24, 53);
            tenorKeyLbl.Name = "tenorKeyLbl";
            tenorKeyLbl.Size = new System.Drawing.Size(28, 13);
            tenorKeyLbl.TabIndex = 1;
            tenorKeyLbl.Text = "Key:";
            // 
            // tenorWeightLbl
            // 
            tenorWeightLbl.AutoSize = true;
            tenorWeightLbl.Location = new System.Drawing.Point(8, 23);
            tenorWeightLbl.Name = "tenorWeightLbl";
            tenorWeightLbl.Size = new System.Drawing.Size(44, 13);
            tenorWeightLbl.TabIndex = 0;
            tenorWeightLbl.Text = "Weight:";
            // 
            // towerGroup
            // 
            towerGroup.Controls.Add(simulatedSound);
            towerGroup.Controls.Add(linkedTowers);
            towerGroup.Controls.Add(antiClockwise);
            towerGroup.Controls.Add(ringLbl);
            towerGroup.Controls.Add(ringSelector);
            towerGroup.Controls.Add(towerSelector);
            towerGroup.Location = new System.Drawing.Point(385, 6);
            towerGroup.Name = "towerGroup";
            towerGroup.Size = new System.Drawing.Size(452, 125);
            towerGroup.TabIndex = 46;
            towerGroup.TabStop = false;
            towerGroup.Text = "Tower";
            // 
            // linkedTowers
            // 
            linkedTowers.AutoSize = true;
            linkedTowers.Location = new System.Drawing.Point(7, 49);
            linkedTowers.Name = "linkedTowers";
            linkedTowers.Size = new System.Drawing.Size(126, 17);
            linkedTowers.TabIndex = 87;
            linkedTowers.Text = "Include linked towers";
            linkedTowers.UseVisualStyleBackColor = true;
            linkedTowers.CheckedChanged += new EventHandler(linkedTowers_CheckedChanged);
            // 
            // antiClockwise
            // 
            antiClockwise.AutoSize = true;
            antiClockwise.Location = new System.Drawing.Point(7, 72);
            antiClockwise.Name = "antiClockwise";
            antiClockwise.Size = new System.Drawing.Size(94, 17);
            antiClockwise.TabIndex = 86;
            antiClockwise.Text = "Anti clockwise";
            antiClockwise.UseVisualStyleBackColor = true;
            // 
            // ringLbl
            // 
            ringLbl.AutoSize = true;
            ringLbl.Location = new System.Drawing.Point(242, 50);
            ringLbl.Name = "ringLbl";
            ringLbl.Size = new System.Drawing.Size(32, 13);
            ringLbl.TabIndex = 0;
            ringLbl.Text = "Ring:";
            // 
            // ringSelector
            // 
            ringSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            ringSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            ringSelector.Enabled = false;
            ringSelector.FormattingEnabled = true;
            ringSelector.Location = new System.Drawing.Point(280, 47);
            ringSelector.Name = "ringSelector";
            ringSelector.Size = new System.Drawing.Size(158, 21);
            ringSelector.TabIndex = 48;
            ringSelector.SelectedIndexChanged += new EventHandler(ringSelector_SelectedIndexChanged);
            // 
            // towerSelector
            // 
            towerSelector.AutoCompleteMode = AutoCompleteMode.Suggest;
            towerSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            towerSelector.FormattingEnabled = true;
            towerSelector.Location = new System.Drawing.Point(7, 20);
            towerSelector.Name = "towerSelector";
            towerSelector.Size = new System.Drawing.Size(431, 21);
            towerSelector.TabIndex = 47;
            towerSelector.SelectedIndexChanged += new EventHandler(towerSelector_SelectedIndexChanged);
            // 
            // bellsGroup
            // 
            bellsGroup.Controls.Add(bellsEditor);
            bellsGroup.Controls.Add(bellsMoreThan);
            bellsGroup.Controls.Add(bellsEqualTo);
            bellsGroup.Controls.Add(bellsLessThan);
            bellsGroup.Location = new System.Drawing.Point(110, 6);
            bellsGroup.Name = "bellsGroup";
            bellsGroup.Size = new System.Drawing.Size(88, 119);
            bellsGroup.TabIndex = 41;
            bellsGroup.TabStop = false;
            bellsGroup.Text = "Bells";
            // 
            // bellsEditor
            // 
            bellsEditor.Location = new System.Drawing.Point(6, 19);
            bellsEditor.Name = "bellsEditor";
            bellsEditor.Size = new System.Drawing.Size(44, 20);
            bellsEditor.TabIndex = 42;
            bellsEditor.KeyDown += new KeyEventHandler(Editor_KeyDown);
            bellsEditor.KeyPress += new KeyPressEventHandler(Editor_KeyPressed);
            // 
            // bellsMoreThan
            // 
            bellsMoreThan.AutoSize = true;
            bellsMoreThan.Location = new System.Drawing.Point(6, 91);
            bellsMoreThan.Name = "bellsMoreThan";
            bellsMoreThan.Size = new System.Drawing.Size(73, 17);
            bellsMoreThan.TabIndex = 43;
            bellsMoreThan.Text = "More than";
            bellsMoreThan.UseVisualStyleBackColor = true;
            // 
            // bellsEqualTo
            // 
            bellsEqualTo.AutoSize = true;
            bellsEqualTo.Checked = true;
            bellsEqualTo.Location = new System.Drawing.Point(6, 68);
            bellsEqualTo.Name = "bellsEqualTo";
            bellsEqualTo.Size = new System.Drawing.Size(64, 17);
            bellsEqualTo.TabIndex = 44;
            bellsEqualTo.TabStop = true;
            bellsEqualTo.Text = "Equal to";
            bellsEqualTo.UseVisualStyleBackColor = true;
            // 
            // bellsLessThan
            // 
            bellsLessThan.AutoSize = true;
            bellsLessThan.Location = new System.Drawing.Point(6, 45);
            bellsLessThan.Name = "bellsLessThan";
            bellsLessThan.Size = new System.Drawing.Size(71, 17);
            bellsLessThan.TabIndex = 45;
            bellsLessThan.Text = "Less than";
            bellsLessThan.UseVisualStyleBackColor = true;
            // 
            // methodTab
            // 
            methodTab.Controls.Add(methodGroup);
            methodTab.Controls.Add(methodSeriesGroup);
            methodTab.Controls.Add(compositionGroup);
            methodTab.Location = new System.Drawing.Point(4, 22);
            methodTab.Name = "methodTab";
            methodTab.Padding = new Padding(3);
            methodTab.Size = new System.Drawing.Size(1129, 182);
            methodTab.TabIndex = 53;
            methodTab.Text = "Method";
            methodTab.UseVisualStyleBackColor = true;
            // 
            // methodGroup
            // 
            methodGroup.Controls.Add(splicedMethod);
            methodGroup.Controls.Add(splicedMethods);
            methodGroup.Controls.Add(dualOrder);
            methodGroup.Controls.Add(methodSelector);
            methodGroup.Location = new System.Drawing.Point(4, 6);
            methodGroup.Name = "methodGroup";
            methodGroup.Size = new System.Drawing.Size(235, 129);
            methodGroup.TabIndex = 54;
            methodGroup.TabStop = false;
            methodGroup.Text = "Method";
            // 
            // splicedMethod
            // 
            splicedMethod.AutoSize = true;
            splicedMethod.Location = new System.Drawing.Point(7, 98);
            splicedMethod.Name = "splicedMethod";
            splicedMethod.Size = new System.Drawing.Size(118, 17);
            splicedMethod.TabIndex = 58;
            splicedMethod.Text = "Any spliced method";
            splicedMethod.UseVisualStyleBackColor = true;
            // 
            // splicedMethods
            // 
            splicedMethods.AutoSize = true;
            splicedMethods.Location = new System.Drawing.Point(7, 75);
            splicedMethods.Name = "splicedMethods";
            splicedMethods.Size = new System.Drawing.Size(198, 17);
            splicedMethods.TabIndex = 57;
            splicedMethods.Text = "Also search spliced methods / series";
            splicedMethods.UseVisualStyleBackColor = true;
            // 
            // dualOrder
            // 
            dualOrder.AutoSize = true;
            dualOrder.Location = new System.Drawing.Point(7, 51);
            dualOrder.Name = "dualOrder";
            dualOrder.Size = new System.Drawing.Size(223, 17);
            dualOrder.TabIndex = 56;
            dualOrder.Text = "Spliced Order (e.g. Cinques and Maximus)";
            dualOrder.UseVisualStyleBackColor = true;
            // 
            // methodSelector
            // 
            methodSelector.AutoCompleteMode = AutoCompleteMode.Suggest;
            methodSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            methodSelector.FormattingEnabled = true;
            methodSelector.Location = new System.Drawing.Point(7, 20);
            methodSelector.Name = "methodSelector";
            methodSelector.Size = new System.Drawing.Size(214, 21);
            methodSelector.TabIndex = 55;
            // 
            // methodSeriesGroup
            // 
            methodSeriesGroup.Controls.Add(containsMethodSeries);
            methodSeriesGroup.Controls.Add(methodSeriesSelector);
            methodSeriesGroup.Controls.Add(noOfMethodsInSeries);
            methodSeriesGroup.Controls.Add(noOfSeriesLbl);
            methodSeriesGroup.Location = new System.Drawing.Point(243, 6);
            methodSeriesGroup.Name = "methodSeriesGroup";
            methodSeriesGroup.Size = new System.Drawing.Size(335, 75);
            methodSeriesGroup.TabIndex = 58;
            methodSeriesGroup.TabStop = false;
            methodSeriesGroup.Text = "Method Series";
            // 
            // containsMethodSeries
            // 
            containsMethodSeries.AutoSize = true;
            containsMethodSeries.Location = new System.Drawing.Point(166, 49);
            containsMethodSeries.Name = "containsMethodSeries";
            containsMethodSeries.Size = new System.Drawing.Size(135, 17);
            containsMethodSeries.TabIndex = 62;
            containsMethodSeries.Text = "Contains method series";
            containsMethodSeries.UseVisualStyleBackColor = true;
            // 
            // methodSeriesSelector
            // 
            methodSeriesSelector.AutoCompleteMode = AutoCompleteMode.Suggest;
            methodSeriesSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            methodSeriesSelector.FormattingEnabled = true;
            methodSeriesSelector.Location = new System.Drawing.Point(7, 20);
            methodSeriesSelector.Name = "methodSeriesSelector";
            methodSeriesSelector.Size = new System.Drawing.Size(314, 21);
            methodSeriesSelector.TabIndex = 59;
            // 
            // noOfMethodsInSeries
            // 
            noOfMethodsInSeries.Location = new System.Drawing.Point(110, 47);
            noOfMethodsInSeries.Name = "noOfMethodsInSeries";
            noOfMethodsInSeries.Size = new System.Drawing.Size(50, 20);
            noOfMethodsInSeries.TabIndex = 60;
            // 
            // noOfSeriesLbl
            // 
            noOfSeriesLbl.AutoSize = true;
            noOfSeriesLbl.Location = new System.Drawing.Point(5, 49);
            noOfSeriesLbl.Name = "noOfSeriesLbl";
            noOfSeriesLbl.Size = new System.Drawing.Size(102, 13);
            noOfSeriesLbl.TabIndex = 61;
            noOfSeriesLbl.Text = "Number of methods:";
            // 
            // compositionGroup
            // 
            compositionGroup.Controls.Add(compositionSelector);
            compositionGroup.Location = new System.Drawing.Point(243, 85);
            compositionGroup.Name = "compositionGroup";
            compositionGroup.Size = new System.Drawing.Size(435, 50);
            compositionGroup.TabIndex = 60;
            compositionGroup.TabStop = false;
            compositionGroup.Text = "Composition";
            // 
            // compositionSelector
            // 
            compositionSelector.AutoCompleteMode = AutoCompleteMode.Suggest;
            compositionSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            compositionSelector.FormattingEnabled = true;
            compositionSelector.Location = new System.Drawing.Point(7, 20);
            compositionSelector.Name = "compositionSelector";
            compositionSelector.Size = new System.Drawing.Size(414, 21);
            compositionSelector.TabIndex = 61;
            // 
            // ringersPage
            // 
            ringersPage.Controls.Add(ringersPageLayoutPanel);
            ringersPage.Location = new System.Drawing.Point(4, 22);
            ringersPage.Name = "ringersPage";
            ringersPage.Padding = new Padding(3);
            ringersPage.Size = new System.Drawing.Size(1129, 182);
            ringersPage.TabIndex = 26;
            ringersPage.Text = "Ringers";
            ringersPage.UseVisualStyleBackColor = true;
            // 
            // ringersPageLayoutPanel
            // 
            ringersPageLayoutPanel.ColumnCount = 3;
            ringersPageLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            ringersPageLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            ringersPageLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            ringersPageLayoutPanel.Controls.Add(conductedGroup, 1, 0);
            ringersPageLayoutPanel.Controls.Add(ringerGroup, 0, 0);
            ringersPageLayoutPanel.Controls.Add(composerGroup, 2, 0);
            ringersPageLayoutPanel.Controls.Add(settingsGroup, 2, 1);
            ringersPageLayoutPanel.Controls.Add(strapperGroup, 1, 2);
            ringersPageLayoutPanel.Dock = DockStyle.Fill;
            ringersPageLayoutPanel.Location = new System.Drawing.Point(3, 3);
            ringersPageLayoutPanel.Name = "ringersPageLayoutPanel";
            ringersPageLayoutPanel.RowCount = 3;
            ringersPageLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 55F));
            ringersPageLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 75F));
            ringersPageLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            ringersPageLayoutPanel.Size = new System.Drawing.Size(1123, 176);
            ringersPageLayoutPanel.TabIndex = 3;
            // 
            // conductedGroup
            // 
            conductedGroup.Controls.Add(jointConductor);
            conductedGroup.Controls.Add(silentConductor);
            conductedGroup.Controls.Add(conducted);
            conductedGroup.Controls.Add(conductorSelector);
            conductedGroup.Dock = DockStyle.Fill;
            conductedGroup.Location = new System.Drawing.Point(679, 3);
            conductedGroup.Name = "conductedGroup";
            ringersPageLayoutPanel.SetRowSpan(conductedGroup, 2);
            conductedGroup.Size = new System.Drawing.Size(203, 124);
            conductedGroup.TabIndex = 1;
            conductedGroup.TabStop = false;
            conductedGroup.Text = "Conductor";
            // 
            // jointConductor
            // 
            jointConductor.AutoSize = true;
            jointConductor.Location = new System.Drawing.Point(7, 95);
            jointConductor.Name = "jointConductor";
            jointConductor.Size = new System.Drawing.Size(108, 17);
            jointConductor.TabIndex = 3;
            jointConductor.Text = "Jointly conducted";
            jointConductor.UseVisualStyleBackColor = true;
            jointConductor.CheckedChanged += new EventHandler(jointConductor_CheckedChanged);
            // 
            // silentConductor
            // 
            silentConductor.AutoSize = true;
            silentConductor.Location = new System.Drawing.Point(7, 72);
            silentConductor.Name = "silentConductor";
            silentConductor.Size = new System.Drawing.Size(147, 17);
            silentConductor.TabIndex = 2;
            silentConductor.Text = "Silent and non conducted";
            silentConductor.UseVisualStyleBackColor = true;
            silentConductor.CheckedChanged += new EventHandler(silentConductor_CheckedChanged);
            // 
            // conducted
            // 
            conducted.AutoSize = true;
            conducted.Checked = true;
            conducted.Location = new System.Drawing.Point(7, 48);
            conducted.Name = "conducted";
            conducted.Size = new System.Drawing.Size(77, 17);
            conducted.TabIndex = 1;
            conducted.TabStop = true;
            conducted.Text = "Conducted";
            conducted.UseVisualStyleBackColor = true;
            conducted.CheckedChanged += new EventHandler(conducted_CheckedChanged);
            // 
            // conductorSelector
            // 
            conductorSelector.AutoCompleteMode = AutoCompleteMode.Suggest;
            conductorSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            conductorSelector.FormattingEnabled = true;
            conductorSelector.Location = new System.Drawing.Point(6, 20);
            conductorSelector.Name = "conductorSelector";
            conductorSelector.Size = new System.Drawing.Size(187, 21);
            conductorSelector.TabIndex = 0;
            // 
            // ringerGroup
            // 
            ringerGroup.Controls.Add(tableLayoutPanel2);
            ringerGroup.Dock = DockStyle.Fill;
            ringerGroup.Location = new System.Drawing.Point(3, 3);
            ringerGroup.Name = "ringerGroup";
            ringersPageLayoutPanel.SetRowSpan(ringerGroup, 3);
            ringerGroup.Size = new System.Drawing.Size(670, 170);
            ringerGroup.TabIndex = 0;
            ringerGroup.TabStop = false;
            ringerGroup.Text = "Ringers";
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.Controls.Add(asStrapper, 1, 0);
            tableLayoutPanel2.Controls.Add(ringerSelector, 0, 0);
            tableLayoutPanel2.Controls.Add(ringerEditor, 0, 2);
            tableLayoutPanel2.Controls.Add(excludingRinger, 1, 1);
            tableLayoutPanel2.Dock = DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 3;
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.RowStyles.Add(new RowStyle());
            tableLayoutPanel2.Size = new System.Drawing.Size(664, 151);
            tableLayoutPanel2.TabIndex = 6;
            // 
            // asStrapper
            // 
            asStrapper.AutoSize = true;
            asStrapper.Enabled = false;
            asStrapper.Location = new System.Drawing.Point(580, 3);
            asStrapper.Name = "asStrapper";
            asStrapper.Size = new System.Drawing.Size(81, 17);
            asStrapper.TabIndex = 2;
            asStrapper.Text = "As Strapper";
            asStrapper.UseVisualStyleBackColor = true;
            // 
            // ringerSelector
            // 
            ringerSelector.Dock = DockStyle.Fill;
            ringerSelector.FormattingEnabled = true;
            ringerSelector.Location = new System.Drawing.Point(3, 3);
            ringerSelector.MultiColumn = true;
            ringerSelector.Name = "ringerSelector";
            tableLayoutPanel2.SetRowSpan(ringerSelector, 2);
            ringerSelector.Size = new System.Drawing.Size(571, 119);
            ringerSelector.TabIndex = 0;
            ringerSelector.ItemCheck += new ItemCheckEventHandler(ringerSelector_ItemCheck);
            // 
            // ringerEditor
            // 
            ringerEditor.Dock = DockStyle.Fill;
            ringerEditor.Location = new System.Drawing.Point(3, 128);
            ringerEditor.Name = "ringerEditor";
            ringerEditor.Size = new System.Drawing.Size(571, 20);
            ringerEditor.TabIndex = 1;
            ringerEditor.TextChanged += new EventHandler(ringerEditor_TextChanged);
            // 
            // excludingRinger
            // 
            excludingRinger.AutoSize = true;
            excludingRinger.Location = new System.Drawing.Point(580, 26);
            excludingRinger.Name = "excludingRinger";
            excludingRinger.Size = new System.Drawing.Size(72, 17);
            excludingRinger.TabIndex = 3;
            excludingRinger.Text = "Excluding";
            excludingRinger.UseVisualStyleBackColor = true;
            // 
            // composerGroup
            // 
            composerGroup.Controls.Add(composerEditor);
            composerGroup.Location = new System.Drawing.Point(888, 3);
            composerGroup.Name = "composerGroup";
            composerGroup.Size = new System.Drawing.Size(232, 49);
            composerGroup.TabIndex = 2;
            composerGroup.TabStop = false;
            composerGroup.Text = "Composer";
            // 
            // composerEditor
            // 
            composerEditor.Location = new System.Drawing.Point(6, 19);
            composerEditor.Name = "composerEditor";
            composerEditor.Size = new System.Drawing.Size(215, 20);
            composerEditor.TabIndex = 0;
            // 
            // settingsGroup
            // 
            settingsGroup.Controls.Add(realBellNumber);
            settingsGroup.Controls.Add(doubleHanded);
            settingsGroup.Dock = DockStyle.Fill;
            settingsGroup.Location = new System.Drawing.Point(888, 58);
            settingsGroup.Name = "settingsGroup";
            settingsGroup.Size = new System.Drawing.Size(232, 69);
            settingsGroup.TabIndex = 82;
            settingsGroup.TabStop = false;
            settingsGroup.Text = "Other";
            // 
            // realBellNumber
            // 
            realBellNumber.AutoSize = true;
            realBellNumber.Location = new System.Drawing.Point(6, 19);
            realBellNumber.Name = "realBellNumber";
            realBellNumber.Size = new System.Drawing.Size(137, 17);
            realBellNumber.TabIndex = 81;
            realBellNumber.Text = "Display real bell number";
            toolTip1.SetToolTip(realBellNumber, "Show bell number in tower, rather than bell number in ring");
            realBellNumber.UseVisualStyleBackColor = true;
            // 
            // doubleHanded
            // 
            doubleHanded.AutoSize = true;
            doubleHanded.Location = new System.Drawing.Point(6, 39);
            doubleHanded.Name = "doubleHanded";
            doubleHanded.Padding = new Padding(0, 5, 0, 0);
            doubleHanded.Size = new System.Drawing.Size(99, 22);
            doubleHanded.TabIndex = 4;
            doubleHanded.Text = "Double handed";
            doubleHanded.UseVisualStyleBackColor = true;
            // 
            // strapperGroup
            // 
            ringersPageLayoutPanel.SetColumnSpan(strapperGroup, 2);
            strapperGroup.Controls.Add(bothStrapperOptions);
            strapperGroup.Controls.Add(withoutStrapper);
            strapperGroup.Controls.Add(withStrapper);
            strapperGroup.Dock = DockStyle.Fill;
            strapperGroup.Location = new System.Drawing.Point(679, 133);
            strapperGroup.Name = "strapperGroup";
            strapperGroup.Size = new System.Drawing.Size(441, 40);
            strapperGroup.TabIndex = 83;
            strapperGroup.TabStop = false;
            strapperGroup.Text = "Strapper";
            // 
            // bothStrapperOptions
            // 
            bothStrapperOptions.AutoSize = true;
            bothStrapperOptions.Location = new System.Drawing.Point(303, 15);
            bothStrapperOptions.Name = "bothStrapperOptions";
            bothStrapperOptions.Size = new System.Drawing.Size(47, 17);
            bothStrapperOptions.TabIndex = 2;
            bothStrapperOptions.TabStop = true;
            bothStrapperOptions.Text = "Both";
            bothStrapperOptions.UseVisualStyleBackColor = true;
            // 
            // withoutStrapper
            // 
            withoutStrapper.AutoSize = true;
            withoutStrapper.Location = new System.Drawing.Point(148, 15);
            withoutStrapper.Name = "withoutStrapper";
            withoutStrapper.Size = new System.Drawing.Size(105, 17);
            withoutStrapper.TabIndex = 1;
            withoutStrapper.TabStop = true;
            withoutStrapper.Text = "Without Strapper";
            withoutStrapper.UseVisualStyleBackColor = true;
            // 
            // withStrapper
            // 
            withStrapper.AutoSize = true;
            withStrapper.Location = new System.Drawing.Point(7, 15);
            withStrapper.Name = "withStrapper";
            withStrapper.Size = new System.Drawing.Size(88, 17);
            withStrapper.TabIndex = 0;
            withStrapper.TabStop = true;
            withStrapper.Text = "With strapper";
            withStrapper.UseVisualStyleBackColor = true;
            // 
            // referencesPage
            // 
            referencesPage.Controls.Add(withdrawnBox);
            referencesPage.Controls.Add(errorsGroupBox);
            referencesPage.Controls.Add(pealFeesGroup);
            referencesPage.Controls.Add(notesGroup);
            referencesPage.Controls.Add(rwGroup);
            referencesPage.Controls.Add(bellBoardGroup);
            referencesPage.Location = new System.Drawing.Point(4, 22);
            referencesPage.Name = "referencesPage";
            referencesPage.Padding = new Padding(3);
            referencesPage.Size = new System.Drawing.Size(1129, 182);
            referencesPage.TabIndex = 62;
            referencesPage.Text = "Other";
            referencesPage.UseVisualStyleBackColor = true;
            // 
            // withdrawnBox
            // 
            withdrawnBox.Controls.Add(bothValidAndWithdrawnBtn);
            withdrawnBox.Controls.Add(validOnlyBtn);
            withdrawnBox.Controls.Add(withdrawnOnlyBtn);
            withdrawnBox.Location = new System.Drawing.Point(521, 81);
            withdrawnBox.Name = "withdrawnBox";
            withdrawnBox.Size = new System.Drawing.Size(147, 72);
            withdrawnBox.TabIndex = 84;
            withdrawnBox.TabStop = false;
            withdrawnBox.Text = "Withdrawn";
            // 
            // bothValidAndWithdrawnBtn
            // 
            bothValidAndWithdrawnBtn.AutoSize = true;
            bothValidAndWithdrawnBtn.Checked = true;
            bothValidAndWithdrawnBtn.Location = new System.Drawing.Point(88, 19);
            bothValidAndWithdrawnBtn.Name = "bothValidAndWithdrawnBtn";
            bothValidAndWithdrawnBtn.Size = new System.Drawing.Size(47, 17);
            bothValidAndWithdrawnBtn.TabIndex = 2;
            bothValidAndWithdrawnBtn.TabStop = true;
            bothValidAndWithdrawnBtn.Text = "Both";
            bothValidAndWithdrawnBtn.UseVisualStyleBackColor = true;
            // 
            // validOnlyBtn
            // 
            validOnlyBtn.AutoSize = true;
            validOnlyBtn.Location = new System.Drawing.Point(6, 40);
            validOnlyBtn.Name = "validOnlyBtn";
            validOnlyBtn.Size = new System.Drawing.Size(48, 17);
            validOnlyBtn.TabIndex = 1;
            validOnlyBtn.Text = "Valid";
            validOnlyBtn.UseVisualStyleBackColor = true;
            // 
            // withdrawnOnlyBtn
            // 
            withdrawnOnlyBtn.AutoSize = true;
            withdrawnOnlyBtn.Location = new System.Drawing.Point(6, 19);
            withdrawnOnlyBtn.Name = "withdrawnOnlyBtn";
            withdrawnOnlyBtn.Size = new System.Drawing.Size(76, 17);
            withdrawnOnlyBtn.TabIndex = 0;
            withdrawnOnlyBtn.Text = "Withdrawn";
            withdrawnOnlyBtn.UseVisualStyleBackColor = true;
            // 
            // errorsGroupBox
            // 
            errorsGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            errorsGroupBox.Controls.Add(duplicate);
            errorsGroupBox.Controls.Add(invalid);
            errorsGroupBox.Location = new System.Drawing.Point(383, 81);
            errorsGroupBox.Name = "errorsGroupBox";
            errorsGroupBox.Size = new System.Drawing.Size(132, 72);
            errorsGroupBox.TabIndex = 83;
            errorsGroupBox.TabStop = false;
            errorsGroupBox.Text = "Errors";
            // 
            // duplicate
            // 
            duplicate.AutoSize = true;
            duplicate.Location = new System.Drawing.Point(7, 18);
            duplicate.Name = "duplicate";
            duplicate.Size = new System.Drawing.Size(111, 17);
            duplicate.TabIndex = 82;
            duplicate.Text = "Possible duplicate";
            toolTip1.SetToolTip(duplicate, "Display performances with are a possible duplicate");
            duplicate.UseVisualStyleBackColor = true;
            // 
            // invalid
            // 
            invalid.AutoSize = true;
            invalid.Location = new System.Drawing.Point(7, 41);
            invalid.Name = "invalid";
            invalid.Size = new System.Drawing.Size(91, 17);
            invalid.TabIndex = 79;
            invalid.Text = "Contains error";
            invalid.UseVisualStyleBackColor = true;
            // 
            // pealFeesGroup
            // 
            pealFeesGroup.Controls.Add(inconsistantPealFees);
            pealFeesGroup.Controls.Add(unpaidPealFees);
            pealFeesGroup.Location = new System.Drawing.Point(674, 81);
            pealFeesGroup.Name = "pealFeesGroup";
            pealFeesGroup.Size = new System.Drawing.Size(143, 72);
            pealFeesGroup.TabIndex = 81;
            pealFeesGroup.TabStop = false;
            pealFeesGroup.Text = "Peal fees";
            // 
            // inconsistantPealFees
            // 
            inconsistantPealFees.AutoSize = true;
            inconsistantPealFees.Enabled = false;
            inconsistantPealFees.Location = new System.Drawing.Point(6, 42);
            inconsistantPealFees.Name = "inconsistantPealFees";
            inconsistantPealFees.Size = new System.Drawing.Size(129, 17);
            inconsistantPealFees.TabIndex = 1;
            inconsistantPealFees.Text = "Inconsistant peal fees";
            toolTip1.SetToolTip(inconsistantPealFees, "Show peals with fees that are lower than a median for that society in that year. This option isn't enabled until an association is selected.");
            inconsistantPealFees.UseVisualStyleBackColor = true;
            // 
            // unpaidPealFees
            // 
            unpaidPealFees.AutoSize = true;
            unpaidPealFees.Location = new System.Drawing.Point(6, 19);
            unpaidPealFees.Name = "unpaidPealFees";
            unpaidPealFees.Size = new System.Drawing.Size(106, 17);
            unpaidPealFees.TabIndex = 0;
            unpaidPealFees.Text = "Unpaid peal fees";
            toolTip1.SetToolTip(unpaidPealFees, "Show peals with no peal fees at all.");
            unpaidPealFees.UseVisualStyleBackColor = true;
            // 
            // notesGroup
            // 
            notesGroup.Controls.Add(notable);
            notesGroup.Controls.Add(nonBlankNotes);
            notesGroup.Controls.Add(notes);
            notesGroup.Location = new System.Drawing.Point(383, 6);
            notesGroup.Name = "notesGroup";
            notesGroup.Size = new System.Drawing.Size(434, 68);
            notesGroup.TabIndex = 75;
            notesGroup.TabStop = false;
            notesGroup.Text = "Notes";
            // 
            // notable
            // 
            notable.AutoSize = true;
            notable.Location = new System.Drawing.Point(365, 45);
            notable.Name = "notable";
            notable.Size = new System.Drawing.Size(63, 17);
            notable.TabIndex = 78;
            notable.Text = "Notable";
            notable.UseVisualStyleBackColor = true;
            // 
            // nonBlankNotes
            // 
            nonBlankNotes.AutoSize = true;
            nonBlankNotes.Location = new System.Drawing.Point(7, 45);
            nonBlankNotes.Name = "nonBlankNotes";
            nonBlankNotes.Size = new System.Drawing.Size(104, 17);
            nonBlankNotes.TabIndex = 77;
            nonBlankNotes.Text = "Non-blank notes";
            nonBlankNotes.UseVisualStyleBackColor = true;
            nonBlankNotes.CheckedChanged += new EventHandler(nonBlankNotes_CheckedChanged);
            // 
            // notes
            // 
            notes.Location = new System.Drawing.Point(6, 19);
            notes.Name = "notes";
            notes.Size = new System.Drawing.Size(422, 20);
            notes.TabIndex = 76;
            // 
            // rwGroup
            // 
            rwGroup.Controls.Add(invalidRWReference);
            rwGroup.Controls.Add(fullValidRWReference);
            rwGroup.Controls.Add(nonEmptyRWRef);
            rwGroup.Controls.Add(rwRef);
            rwGroup.Controls.Add(emptyRWRef);
            rwGroup.Location = new System.Drawing.Point(5, 6);
            rwGroup.Name = "rwGroup";
            rwGroup.Size = new System.Drawing.Size(183, 147);
            rwGroup.TabIndex = 63;
            rwGroup.TabStop = false;
            rwGroup.Text = "Ringing world";
            // 
            // invalidRWReference
            // 
            invalidRWReference.AutoSize = true;
            invalidRWReference.Location = new System.Drawing.Point(6, 114);
            invalidRWReference.Name = "invalidRWReference";
            invalidRWReference.Size = new System.Drawing.Size(156, 17);
            invalidRWReference.TabIndex = 68;
            invalidRWReference.Text = "Search for invalid reference";
            invalidRWReference.UseVisualStyleBackColor = true;
            invalidRWReference.CheckedChanged += new EventHandler(invalidRWReference_CheckedChanged);
            // 
            // fullValidRWReference
            // 
            fullValidRWReference.AutoSize = true;
            fullValidRWReference.Location = new System.Drawing.Point(6, 91);
            fullValidRWReference.Name = "fullValidRWReference";
            fullValidRWReference.Size = new System.Drawing.Size(164, 17);
            fullValidRWReference.TabIndex = 67;
            fullValidRWReference.Text = "Search for full valid reference";
            fullValidRWReference.UseVisualStyleBackColor = true;
            fullValidRWReference.CheckedChanged += new EventHandler(fullValidRWReference_CheckedChanged);
            // 
            // nonEmptyRWRef
            // 
            nonEmptyRWRef.AutoSize = true;
            nonEmptyRWRef.Location = new System.Drawing.Point(6, 68);
            nonEmptyRWRef.Name = "nonEmptyRWRef";
            nonEmptyRWRef.Size = new System.Drawing.Size(173, 17);
            nonEmptyRWRef.TabIndex = 66;
            nonEmptyRWRef.Text = "Search for non blank reference";
            nonEmptyRWRef.UseVisualStyleBackColor = true;
            nonEmptyRWRef.CheckedChanged += new EventHandler(nonEmptyRWRef_CheckedChanged);
            // 
            // rwRef
            // 
            rwRef.Location = new System.Drawing.Point(6, 19);
            rwRef.Name = "rwRef";
            rwRef.Size = new System.Drawing.Size(170, 20);
            rwRef.TabIndex = 64;
            rwRef.KeyDown += new KeyEventHandler(Editor_KeyDown);
            rwRef.KeyPress += new KeyPressEventHandler(Editor_KeyPressed);
            // 
            // emptyRWRef
            // 
            emptyRWRef.AutoSize = true;
            emptyRWRef.Location = new System.Drawing.Point(6, 45);
            emptyRWRef.Name = "emptyRWRef";
            emptyRWRef.Size = new System.Drawing.Size(152, 17);
            emptyRWRef.TabIndex = 65;
            emptyRWRef.Text = "Search for blank reference";
            emptyRWRef.UseVisualStyleBackColor = true;
            emptyRWRef.CheckedChanged += new EventHandler(emptyRWRef_CheckedChanged);
            // 
            // bellBoardGroup
            // 
            bellBoardGroup.Controls.Add(nonBlankBellBoardRef);
            bellBoardGroup.Controls.Add(bellBoardRef);
            bellBoardGroup.Controls.Add(blankBellBoardRef);
            bellBoardGroup.Location = new System.Drawing.Point(194, 6);
            bellBoardGroup.Name = "bellBoardGroup";
            bellBoardGroup.Size = new System.Drawing.Size(183, 91);
            bellBoardGroup.TabIndex = 72;
            bellBoardGroup.TabStop = false;
            bellBoardGroup.Text = "Bell Board";
            // 
            // nonBlankBellBoardRef
            // 
            nonBlankBellBoardRef.AutoSize = true;
            nonBlankBellBoardRef.Location = new System.Drawing.Point(6, 68);
            nonBlankBellBoardRef.Name = "nonBlankBellBoardRef";
            nonBlankBellBoardRef.Size = new System.Drawing.Size(173, 17);
            nonBlankBellBoardRef.TabIndex = 75;
            nonBlankBellBoardRef.Text = "Search for non blank reference";
            nonBlankBellBoardRef.UseVisualStyleBackColor = true;
            nonBlankBellBoardRef.CheckedChanged += new EventHandler(nonBlankBellBoardRef_CheckedChanged);
            // 
            // bellBoardRef
            // 
            bellBoardRef.Location = new System.Drawing.Point(6, 19);
            bellBoardRef.Name = "bellBoardRef";
            bellBoardRef.Size = new System.Drawing.Size(171, 20);
            bellBoardRef.TabIndex = 73;
            bellBoardRef.KeyDown += new KeyEventHandler(Editor_KeyDown);
            bellBoardRef.KeyPress += new KeyPressEventHandler(Editor_KeyPressed);
            // 
            // blankBellBoardRef
            // 
            blankBellBoardRef.AutoSize = true;
            blankBellBoardRef.Location = new System.Drawing.Point(6, 45);
            blankBellBoardRef.Name = "blankBellBoardRef";
            blankBellBoardRef.Size = new System.Drawing.Size(152, 17);
            blankBellBoardRef.TabIndex = 74;
            blankBellBoardRef.Text = "Search for blank reference";
            blankBellBoardRef.UseVisualStyleBackColor = true;
            blankBellBoardRef.CheckedChanged += new EventHandler(blankBellBoardRef_CheckedChanged);
            // 
            // advancedRingersTab
            // 
            advancedRingersTab.Controls.Add(advancedRingerGrp);
            advancedRingersTab.Location = new System.Drawing.Point(4, 22);
            advancedRingersTab.Name = "advancedRingersTab";
            advancedRingersTab.Padding = new Padding(3);
            advancedRingersTab.Size = new System.Drawing.Size(1129, 182);
            advancedRingersTab.TabIndex = 63;
            advancedRingersTab.Text = "Advanced ringers";
            advancedRingersTab.UseVisualStyleBackColor = true;
            // 
            // advancedRingerGrp
            // 
            advancedRingerGrp.ColumnCount = 1;
            advancedRingerGrp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            advancedRingerGrp.Controls.Add(newRinger, 0, 0);
            advancedRingerGrp.Controls.Add(ringerAdvSearchParams, 0, 1);
            advancedRingerGrp.Dock = DockStyle.Fill;
            advancedRingerGrp.Location = new System.Drawing.Point(3, 3);
            advancedRingerGrp.Name = "advancedRingerGrp";
            advancedRingerGrp.RowCount = 2;
            advancedRingerGrp.RowStyles.Add(new RowStyle(SizeType.Absolute, 52F));
            advancedRingerGrp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            advancedRingerGrp.Size = new System.Drawing.Size(1123, 176);
            advancedRingerGrp.TabIndex = 2;
            // 
            // newRinger
            // 
            newRinger.Controls.Add(removeAdvancedRingers);
            newRinger.Controls.Add(advBellNo);
            newRinger.Controls.Add(advRingerName);
            newRinger.Controls.Add(addAdvancedRinger);
            newRinger.Dock = DockStyle.Fill;
            newRinger.Location = new System.Drawing.Point(3, 3);
            newRinger.Name = "newRinger";
            newRinger.Size = new System.Drawing.Size(1117, 46);
            newRinger.TabIndex = 0;
            newRinger.TabStop = false;
            newRinger.Text = "Add ringer";
            // 
            // removeAdvancedRingers
            // 
            removeAdvancedRingers.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            removeAdvancedRingers.Location = new System.Drawing.Point(1036, 17);
            removeAdvancedRingers.Name = "removeAdvancedRingers";
            removeAdvancedRingers.Size = new System.Drawing.Size(75, 23);
            removeAdvancedRingers.TabIndex = 4;
            removeAdvancedRingers.Text = "Remove checked";
            toolTip1.SetToolTip(removeAdvancedRingers, "Remove checked ringers, or ignore on search");
            removeAdvancedRingers.UseVisualStyleBackColor = true;
            removeAdvancedRingers.Click += new EventHandler(RemoveAdvancedRingers_Click);
            // 
            // advBellNo
            // 
            advBellNo.AutoCompleteCustomSource.AddRange(new string[] {
                "Any bell",
                "Treble",
                "2",
                "3",
                "4",
                "5",
                "6",
                "N-5",
                "N-4",
                "N-3",
                "N-2",
                "N-1",
                "Tenor"});
            advBellNo.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            advBellNo.AutoCompleteSource = AutoCompleteSource.ListItems;
            advBellNo.FormattingEnabled = true;
            advBellNo.Location = new System.Drawing.Point(423, 20);
            advBellNo.Name = "advBellNo";
            advBellNo.Size = new System.Drawing.Size(121, 21);
            advBellNo.TabIndex = 2;
            // 
            // advRingerName
            // 
            advRingerName.AutoCompleteMode = AutoCompleteMode.Suggest;
            advRingerName.AutoCompleteSource = AutoCompleteSource.ListItems;
            advRingerName.FormattingEnabled = true;
            advRingerName.Location = new System.Drawing.Point(7, 20);
            advRingerName.Name = "advRingerName";
            advRingerName.Size = new System.Drawing.Size(410, 21);
            advRingerName.TabIndex = 1;
            toolTip1.SetToolTip(advRingerName, "Choose ringer or enter text");
            // 
            // addAdvancedRinger
            // 
            addAdvancedRinger.Location = new System.Drawing.Point(550, 18);
            addAdvancedRinger.Name = "addAdvancedRinger";
            addAdvancedRinger.Size = new System.Drawing.Size(75, 23);
            addAdvancedRinger.TabIndex = 3;
            addAdvancedRinger.Text = "Add";
            addAdvancedRinger.UseVisualStyleBackColor = true;
            addAdvancedRinger.Click += new EventHandler(AddAdvancedRinger_Click);
            // 
            // ringerAdvSearchParams
            // 
            ringerAdvSearchParams.AutoScroll = true;
            ringerAdvSearchParams.Dock = DockStyle.Fill;
            ringerAdvSearchParams.FlowDirection = FlowDirection.TopDown;
            ringerAdvSearchParams.Location = new System.Drawing.Point(3, 55);
            ringerAdvSearchParams.MaximumSize = new System.Drawing.Size(900, 0);
            ringerAdvSearchParams.Name = "ringerAdvSearchParams";
            ringerAdvSearchParams.Size = new System.Drawing.Size(900, 118);
            ringerAdvSearchParams.TabIndex = 1;
            ringerAdvSearchParams.WrapContents = false;
            // 
            // displayTab
            // 
            displayTab.Controls.Add(fieldsGroup);
            displayTab.Location = new System.Drawing.Point(4, 22);
            displayTab.Name = "displayTab";
            displayTab.Padding = new Padding(3);
            displayTab.Size = new System.Drawing.Size(1129, 182);
            displayTab.TabIndex = 64;
            displayTab.Text = "Display";
            displayTab.UseVisualStyleBackColor = true;
            // 
            // fieldsGroup
            // 
            fieldsGroup.AutoSize = true;
            fieldsGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            fieldsGroup.Controls.Add(showReferencesColumns);
            fieldsGroup.Controls.Add(showRingColumn);
            fieldsGroup.Controls.Add(showConductorColumn);
            fieldsGroup.Controls.Add(showBellRungColumn);
            fieldsGroup.Controls.Add(showComposerColumn);
            fieldsGroup.Controls.Add(showAssociationColumn);
            fieldsGroup.Location = new System.Drawing.Point(6, 6);
            fieldsGroup.Name = "fieldsGroup";
            fieldsGroup.Padding = new Padding(3, 3, 3, 0);
            fieldsGroup.Size = new System.Drawing.Size(119, 168);
            fieldsGroup.TabIndex = 0;
            fieldsGroup.TabStop = false;
            fieldsGroup.Text = "Field display";
            // 
            // showReferencesColumns
            // 
            showReferencesColumns.AutoSize = true;
            showReferencesColumns.Checked = true;
            showReferencesColumns.CheckState = CheckState.Checked;
            showReferencesColumns.Location = new System.Drawing.Point(6, 135);
            showReferencesColumns.Name = "showReferencesColumns";
            showReferencesColumns.Size = new System.Drawing.Size(107, 17);
            showReferencesColumns.TabIndex = 5;
            showReferencesColumns.Text = "Web References";
            showReferencesColumns.UseVisualStyleBackColor = true;
            showReferencesColumns.CheckedChanged += new EventHandler(showReferencesColumns_CheckedChanged);
            // 
            // showRingColumn
            // 
            showRingColumn.AutoSize = true;
            showRingColumn.Checked = true;
            showRingColumn.CheckState = CheckState.Checked;
            showRingColumn.Location = new System.Drawing.Point(6, 43);
            showRingColumn.Name = "showRingColumn";
            showRingColumn.Size = new System.Drawing.Size(48, 17);
            showRingColumn.TabIndex = 4;
            showRingColumn.Text = "Ring";
            showRingColumn.UseVisualStyleBackColor = true;
            showRingColumn.CheckStateChanged += new EventHandler(showRingColumn_CheckedChanged);
            // 
            // showConductorColumn
            // 
            showConductorColumn.AutoSize = true;
            showConductorColumn.Checked = true;
            showConductorColumn.CheckState = CheckState.Checked;
            showConductorColumn.Location = new System.Drawing.Point(6, 66);
            showConductorColumn.Name = "showConductorColumn";
            showConductorColumn.Size = new System.Drawing.Size(75, 17);
            showConductorColumn.TabIndex = 3;
            showConductorColumn.Text = "Conductor";
            showConductorColumn.UseVisualStyleBackColor = true;
            showConductorColumn.CheckStateChanged += new EventHandler(showConductorColumn_CheckedChanged);
            // 
            // showBellRungColumn
            // 
            showBellRungColumn.AutoSize = true;
            showBellRungColumn.Checked = true;
            showBellRungColumn.CheckState = CheckState.Checked;
            showBellRungColumn.Location = new System.Drawing.Point(6, 112);
            showBellRungColumn.Name = "showBellRungColumn";
            showBellRungColumn.Size = new System.Drawing.Size(67, 17);
            showBellRungColumn.TabIndex = 2;
            showBellRungColumn.Text = "Bell rung";
            showBellRungColumn.UseVisualStyleBackColor = true;
            showBellRungColumn.CheckedChanged += new EventHandler(showBellRungColumn_CheckedChanged);
            // 
            // showComposerColumn
            // 
            showComposerColumn.AutoSize = true;
            showComposerColumn.Checked = true;
            showComposerColumn.CheckState = CheckState.Checked;
            showComposerColumn.Location = new System.Drawing.Point(6, 89);
            showComposerColumn.Name = "showComposerColumn";
            showComposerColumn.Size = new System.Drawing.Size(73, 17);
            showComposerColumn.TabIndex = 1;
            showComposerColumn.Text = "Composer";
            showComposerColumn.UseVisualStyleBackColor = true;
            showComposerColumn.CheckedChanged += new EventHandler(showComposerColumn_CheckedChanged);
            // 
            // showAssociationColumn
            // 
            showAssociationColumn.AutoSize = true;
            showAssociationColumn.Checked = true;
            showAssociationColumn.CheckState = CheckState.Checked;
            showAssociationColumn.Location = new System.Drawing.Point(6, 20);
            showAssociationColumn.Name = "showAssociationColumn";
            showAssociationColumn.Size = new System.Drawing.Size(80, 17);
            showAssociationColumn.TabIndex = 0;
            showAssociationColumn.Text = "Association";
            showAssociationColumn.UseVisualStyleBackColor = true;
            showAssociationColumn.CheckedChanged += new EventHandler(showAssociationColumn_CheckedChanged);
            // 
            // dataGridView
            // 
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AllowUserToResizeColumns = false;
            dataGridView.AllowUserToResizeRows = false;
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                rowCountColumn,
                pealIdColumn,
                dateColumn,
                associationColumn,
                changesColumn,
                methodColumn,
                towerColumn,
                ringColumn,
                timeColumn,
                conductorColumn,
                composerColumn,
                ringingWorldColumn,
                bellboardColumn,
                bellRungColumn,
                errorColumn});
            dataGridView.ContextMenuStrip = pealDataMenu;
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.Location = new System.Drawing.Point(0, 0);
            dataGridView.Name = "dataGridView";
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersVisible = false;
            dataGridView.RowHeadersWidth = 35;
            dataGridView.Size = new System.Drawing.Size(1137, 320);
            dataGridView.TabIndex = 81;
            dataGridView.VirtualMode = true;
            dataGridView.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView_CellDoubleClick);
            dataGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(dataGridView_CellValueNeeded);
            // 
            // rowCountColumn
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.MenuBar;
            rowCountColumn.DefaultCellStyle = dataGridViewCellStyle1;
            rowCountColumn.HeaderText = "#";
            rowCountColumn.MinimumWidth = 25;
            rowCountColumn.Name = "rowCountColumn";
            rowCountColumn.ReadOnly = true;
            rowCountColumn.Width = 39;
            // 
            // pealIdColumn
            // 
            pealIdColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            pealIdColumn.DefaultCellStyle = dataGridViewCellStyle2;
            pealIdColumn.HeaderText = "Id";
            pealIdColumn.MinimumWidth = 50;
            pealIdColumn.Name = "pealIdColumn";
            pealIdColumn.ReadOnly = true;
            pealIdColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            pealIdColumn.Width = 50;
            // 
            // dateColumn
            // 
            dateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleRight;
            dateColumn.DefaultCellStyle = dataGridViewCellStyle3;
            dateColumn.HeaderText = "Date";
            dateColumn.MinimumWidth = 25;
            dateColumn.Name = "dateColumn";
            dateColumn.ReadOnly = true;
            dateColumn.Resizable = DataGridViewTriState.False;
            dateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            dateColumn.Width = 75;
            // 
            // associationColumn
            // 
            associationColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            associationColumn.HeaderText = "Association";
            associationColumn.Name = "associationColumn";
            associationColumn.ReadOnly = true;
            associationColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            associationColumn.Width = 67;
            // 
            // changesColumn
            // 
            changesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            changesColumn.DefaultCellStyle = dataGridViewCellStyle4;
            changesColumn.HeaderText = "Changes";
            changesColumn.MinimumWidth = 25;
            changesColumn.Name = "changesColumn";
            changesColumn.ReadOnly = true;
            changesColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            changesColumn.Width = 55;
            // 
            // methodColumn
            // 
            methodColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            methodColumn.HeaderText = "Method";
            methodColumn.MinimumWidth = 25;
            methodColumn.Name = "methodColumn";
            methodColumn.ReadOnly = true;
            methodColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            methodColumn.Width = 25;
            // 
            // towerColumn
            // 
            towerColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            towerColumn.HeaderText = "Tower";
            towerColumn.MinimumWidth = 25;
            towerColumn.Name = "towerColumn";
            towerColumn.ReadOnly = true;
            towerColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            towerColumn.Width = 25;
            // 
            // ringColumn
            // 
            ringColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            ringColumn.HeaderText = "Ring";
            ringColumn.MinimumWidth = 25;
            ringColumn.Name = "ringColumn";
            ringColumn.ReadOnly = true;
            ringColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            ringColumn.Width = 35;
            // 
            // timeColumn
            // 
            timeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            timeColumn.HeaderText = "Time";
            timeColumn.MinimumWidth = 25;
            timeColumn.Name = "timeColumn";
            timeColumn.ReadOnly = true;
            timeColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            timeColumn.Width = 36;
            // 
            // conductorColumn
            // 
            conductorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            conductorColumn.HeaderText = "Conductor";
            conductorColumn.MinimumWidth = 25;
            conductorColumn.Name = "conductorColumn";
            conductorColumn.ReadOnly = true;
            conductorColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            conductorColumn.Width = 25;
            // 
            // composerColumn
            // 
            composerColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
            composerColumn.HeaderText = "Composer";
            composerColumn.MinimumWidth = 45;
            composerColumn.Name = "composerColumn";
            composerColumn.ReadOnly = true;
            composerColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            composerColumn.Width = 45;
            // 
            // ringingWorldColumn
            // 
            ringingWorldColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ringingWorldColumn.HeaderText = "RW";
            ringingWorldColumn.Name = "ringingWorldColumn";
            ringingWorldColumn.ReadOnly = true;
            ringingWorldColumn.Width = 60;
            // 
            // bellboardColumn
            // 
            bellboardColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            bellboardColumn.HeaderText = "Bellboard";
            bellboardColumn.Name = "bellboardColumn";
            bellboardColumn.ReadOnly = true;
            bellboardColumn.Width = 60;
            // 
            // bellRungColumn
            // 
            bellRungColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            bellRungColumn.HeaderText = "Bell rung";
            bellRungColumn.MinimumWidth = 25;
            bellRungColumn.Name = "bellRungColumn";
            bellRungColumn.ReadOnly = true;
            bellRungColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            bellRungColumn.Width = 54;
            // 
            // errorColumn
            // 
            errorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            errorColumn.HeaderText = "Error";
            errorColumn.Name = "errorColumn";
            errorColumn.ReadOnly = true;
            errorColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            errorColumn.Visible = false;
            // 
            // pealDataMenu
            // 
            pealDataMenu.Items.AddRange(new ToolStripItem[] {
                copyPealDataCmd});
            pealDataMenu.Name = "pealDataMenu";
            pealDataMenu.Size = new System.Drawing.Size(103, 26);
            // 
            // copyPealDataCmd
            // 
            copyPealDataCmd.Name = "copyPealDataCmd";
            copyPealDataCmd.Size = new System.Drawing.Size(102, 22);
            copyPealDataCmd.Text = "Copy";
            copyPealDataCmd.Click += new EventHandler(copyPealDataCmd_Click);
            // 
            // buttonPanel
            // 
            buttonPanel.Controls.Add(resultCount);
            buttonPanel.Controls.Add(printBtn);
            buttonPanel.Controls.Add(statsBtn);
            buttonPanel.Controls.Add(clearbtn);
            buttonPanel.Controls.Add(progressBar);
            buttonPanel.Controls.Add(closeBtn);
            buttonPanel.Controls.Add(searchBtn);
            buttonPanel.Controls.Add(resultLbl);
            buttonPanel.Controls.Add(updateBtn);
            buttonPanel.Controls.Add(saveAsBtn);
            buttonPanel.Dock = DockStyle.Fill;
            buttonPanel.Location = new System.Drawing.Point(3, 541);
            buttonPanel.Name = "buttonPanel";
            buttonPanel.Size = new System.Drawing.Size(1137, 24);
            buttonPanel.TabIndex = 82;
            // 
            // resultCount
            // 
            resultCount.AutoSize = true;
            resultCount.Location = new System.Drawing.Point(148, 5);
            resultCount.Name = "resultCount";
            resultCount.Size = new System.Drawing.Size(13, 13);
            resultCount.TabIndex = 92;
            resultCount.Text = "0";
            // 
            // printBtn
            // 
            printBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            printBtn.Location = new System.Drawing.Point(834, 1);
            printBtn.Name = "printBtn";
            printBtn.Size = new System.Drawing.Size(75, 23);
            printBtn.TabIndex = 87;
            printBtn.Text = "Print";
            printBtn.UseVisualStyleBackColor = true;
            printBtn.Click += new EventHandler(printBtn_Click);
            // 
            // statsBtn
            // 
            statsBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            statsBtn.Location = new System.Drawing.Point(759, 1);
            statsBtn.Name = "statsBtn";
            statsBtn.Size = new System.Drawing.Size(75, 23);
            statsBtn.TabIndex = 86;
            statsBtn.Text = "Statistics";
            statsBtn.UseVisualStyleBackColor = true;
            statsBtn.Click += new EventHandler(statsBtn_Click);
            // 
            // clearbtn
            // 
            clearbtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            clearbtn.Location = new System.Drawing.Point(678, 1);
            clearbtn.Name = "clearbtn";
            clearbtn.Size = new System.Drawing.Size(75, 23);
            clearbtn.TabIndex = 85;
            clearbtn.Text = "Clear";
            clearbtn.UseVisualStyleBackColor = true;
            clearbtn.Click += new EventHandler(clearbtn_Click);
            // 
            // progressBar
            // 
            progressBar.Location = new System.Drawing.Point(3, 2);
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(88, 18);
            progressBar.Step = 1;
            progressBar.TabIndex = 82;
            // 
            // searchBtn
            // 
            searchBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            searchBtn.Location = new System.Drawing.Point(989, 1);
            searchBtn.Name = "searchBtn";
            searchBtn.Size = new System.Drawing.Size(74, 23);
            searchBtn.TabIndex = 89;
            searchBtn.Text = "Search";
            searchBtn.UseVisualStyleBackColor = true;
            searchBtn.Click += new EventHandler(searchBtn_Click);
            // 
            // resultLbl
            // 
            resultLbl.AutoSize = true;
            resultLbl.Location = new System.Drawing.Point(97, 5);
            resultLbl.Name = "resultLbl";
            resultLbl.Size = new System.Drawing.Size(45, 13);
            resultLbl.TabIndex = 91;
            resultLbl.Text = "Results:";
            // 
            // updateBtn
            // 
            updateBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            updateBtn.Location = new System.Drawing.Point(598, 1);
            updateBtn.Name = "updateBtn";
            updateBtn.Size = new System.Drawing.Size(74, 23);
            updateBtn.TabIndex = 84;
            updateBtn.Text = "Update";
            toolTip1.SetToolTip(updateBtn, "Make changes to the peals found.");
            updateBtn.UseVisualStyleBackColor = true;
            updateBtn.Click += new EventHandler(updateBtn_Click);
            // 
            // saveAsBtn
            // 
            saveAsBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            saveAsBtn.Location = new System.Drawing.Point(909, 1);
            saveAsBtn.Name = "saveAsBtn";
            saveAsBtn.Size = new System.Drawing.Size(74, 23);
            saveAsBtn.TabIndex = 88;
            saveAsBtn.Text = "Save as";
            toolTip1.SetToolTip(saveAsBtn, "Save peals to a different file.");
            saveAsBtn.UseVisualStyleBackColor = true;
            saveAsBtn.Click += new EventHandler(saveAsBtn_Click);
            // 
            // searchThread
            // 
            searchThread.WorkerReportsProgress = true;
            searchThread.WorkerSupportsCancellation = true;
            searchThread.DoWork += new DoWorkEventHandler(searchThread_DoWork);
            searchThread.ProgressChanged += new ProgressChangedEventHandler(searchThread_ProgressChanged);
            searchThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(searchThread_RunWorkerCompleted);
            // 
            // simulatedSound
            // 
            simulatedSound.AutoSize = true;
            simulatedSound.Location = new System.Drawing.Point(7, 95);
            simulatedSound.Name = "simulatedSound";
            simulatedSound.Size = new System.Drawing.Size(104, 17);
            simulatedSound.TabIndex = 88;
            simulatedSound.Text = "Simulated sound";
            simulatedSound.UseVisualStyleBackColor = true;
            // 
            // PealSearchUI
            // 
            AcceptButton = searchBtn;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeBtn;
            ClientSize = new System.Drawing.Size(1143, 568);
            Controls.Add(tableLayoutPanel1);
            MinimumSize = new System.Drawing.Size(850, 470);
            Name = "PealSearchUI";
            SizeGripStyle = SizeGripStyle.Show;
            Text = "Search performances";
            Closing += new CancelEventHandler(ClosingEvent);
            Load += new EventHandler(PealSearchUI_Load);
            tableLayoutPanel1.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            tabbedControl.ResumeLayout(false);
            detailsPage.ResumeLayout(false);
            picturesGroup.ResumeLayout(false);
            picturesGroup.PerformLayout();
            footnoteGroup.ResumeLayout(false);
            footnoteGroup.PerformLayout();
            associationGroup.ResumeLayout(false);
            associationGroup.PerformLayout();
            pealDateGroup.ResumeLayout(false);
            pealDateGroup.PerformLayout();
            changesGroup.ResumeLayout(false);
            changesGroup.PerformLayout();
            timeGroup.ResumeLayout(false);
            timeGroup.PerformLayout();
            towerTab.ResumeLayout(false);
            towerTypeGroup.ResumeLayout(false);
            towerTypeGroup.PerformLayout();
            tenorGroup.ResumeLayout(false);
            tenorGroup.PerformLayout();
            towerGroup.ResumeLayout(false);
            towerGroup.PerformLayout();
            bellsGroup.ResumeLayout(false);
            bellsGroup.PerformLayout();
            methodTab.ResumeLayout(false);
            methodGroup.ResumeLayout(false);
            methodGroup.PerformLayout();
            methodSeriesGroup.ResumeLayout(false);
            methodSeriesGroup.PerformLayout();
            ((ISupportInitialize)noOfMethodsInSeries).EndInit();
            compositionGroup.ResumeLayout(false);
            ringersPage.ResumeLayout(false);
            ringersPageLayoutPanel.ResumeLayout(false);
            conductedGroup.ResumeLayout(false);
            conductedGroup.PerformLayout();
            ringerGroup.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            composerGroup.ResumeLayout(false);
            composerGroup.PerformLayout();
            settingsGroup.ResumeLayout(false);
            settingsGroup.PerformLayout();
            strapperGroup.ResumeLayout(false);
            strapperGroup.PerformLayout();
            referencesPage.ResumeLayout(false);
            withdrawnBox.ResumeLayout(false);
            withdrawnBox.PerformLayout();
            errorsGroupBox.ResumeLayout(false);
            errorsGroupBox.PerformLayout();
            pealFeesGroup.ResumeLayout(false);
            pealFeesGroup.PerformLayout();
            notesGroup.ResumeLayout(false);
            notesGroup.PerformLayout();
            rwGroup.ResumeLayout(false);
            rwGroup.PerformLayout();
            bellBoardGroup.ResumeLayout(false);
            bellBoardGroup.PerformLayout();
            advancedRingersTab.ResumeLayout(false);
            advancedRingerGrp.ResumeLayout(false);
            newRinger.ResumeLayout(false);
            displayTab.ResumeLayout(false);
            displayTab.PerformLayout();
            fieldsGroup.ResumeLayout(false);
            fieldsGroup.PerformLayout();
            ((ISupportInitialize)dataGridView).EndInit();
            pealDataMenu.ResumeLayout(false);
            buttonPanel.ResumeLayout(false);
            buttonPanel.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// When disposing, managed components are released with the native objects; on the
        /// finaliser path only the native objects are freed, because other managed objects must not
        /// be touched then. The base class is disposed in finally, so it runs even when the release
        /// throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    ReleaseNativeResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
