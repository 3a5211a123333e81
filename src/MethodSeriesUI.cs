/*
 * Shows, creates and edits method series held in the database, one series at a time, in a window
 * that is viewing, editing or creating. The series on screen lives in currentMethodSeries. Control
 * handlers write the user's changes straight into its data and set dataChanged, and Save hands the
 * whole struct to the database. Editing a stored series must begin with StartEdit and ends with
 * CancelEdit on save, cancel or close. As a database observer, the window reloads the shown series
 * or its id label when data changes, except while the user is editing.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Duco;

namespace DucoUI
{
	public unsafe partial class MethodSeriesUI : System.Windows.Forms.Form, RingingDatabaseObserver
	{
		/// <summary>
		/// Source of all series, methods and performances. The window registers itself with it as
		/// an observer on load and unregisters when it really closes.
		/// </summary>
		private DatabaseManager database;
		/// <summary>
		/// Which of view, edit or new the window is in. IsEditState treats edit and new alike, and
		/// the change handlers only write to the series in those two states.
		/// </summary>
		private DucoWindowState windowState;
		/// <summary>
		/// Set by any change the user makes to the series, and cleared when the view is reloaded or
		/// saved. While it is set, closing the window first asks before the changes are lost.
		/// </summary>
		private bool dataChanged;
		/// <summary>
		/// The series shown before New was pressed, so that Cancel can return to it.
		/// </summary>
		private Duco.ObjectId previousSeriesId;
		/// <summary>
		/// True only when the window was built from a list of method ids. A successful save then
		/// also closes the window.
		/// </summary>
		private bool populatingFromPealUIDialog;
		private List <Int16> allMethodSeriesIds;
		/// <summary>
		/// The series on screen, held as a struct. Because it is a field of this form, its address
		/// is taken inside fixed blocks whenever the database or a dialog must read or fill it in
		/// place.
		/// </summary>
		private Duco.MethodSeries currentMethodSeries;

		/// <summary>
		/// Starts in the new state with a series built from the given method ids; CreateSeries uses
		/// this constructor.
		/// </summary>
		protected MethodSeriesUI(DatabaseManager theDatabase
                                      , AssociationIdList methodIds)
		{
            database = theDatabase;
            previousSeriesId = new ObjectId();
            windowState = DucoWindowState.NEW;
            populatingFromPealUIDialog = true;
			currentMethodSeries = new MethodSeries(methodIds, database.Database());
			allMethodSeriesIds = new List<Int16>();
			InitializeComponent();
		}
 
		/// <summary>
		/// Opens in view state on the stored series with this id. The field is pinned so that
		/// FindMethodSeries can fill it directly.
		/// </summary>
		protected MethodSeriesUI(DatabaseManager theDatabase,
                                        Duco.ObjectId methodSeriesId)
		{
            database = theDatabase;
            previousSeriesId = new ObjectId();
            windowState = DucoWindowState.VIEW;
            populatingFromPealUIDialog = false;
			currentMethodSeries = new MethodSeries();
			fixed (MethodSeries* series = &currentMethodSeries) database.FindMethodSeries(&methodSeriesId, series, false);
			allMethodSeriesIds = new List<Int16>();
			InitializeComponent();
		}
		/// <summary>
		/// Opens in view state with an empty series. Because its id is not valid, Load moves to the
		/// first stored series.
		/// </summary>
		public MethodSeriesUI(DatabaseManager theDatabase)
		{
			database = theDatabase;
            previousSeriesId = new ObjectId();
            windowState = DucoWindowState.VIEW;
            populatingFromPealUIDialog = false;
			currentMethodSeries = new MethodSeries();
			allMethodSeriesIds = new List<Int16>();
			InitializeComponent();
		}

		/// <summary>
		/// Ids that are not valid are ignored. Otherwise the window opens without blocking, as a
		/// child of the given MDI parent.
		/// </summary>
		public static void ShowSeries(DatabaseManager theDatabase,
                                             System.Windows.Forms.Form parent, 
                                             Duco.ObjectId methodSeriesId)
		{
			// Sanity check
			if (methodSeriesId.IsValid())
			{
				MethodSeriesUI details = new MethodSeriesUI(theDatabase, methodSeriesId);
				details.MdiParent = parent;
				details.Show();
			}
		}

		/// <summary>
		/// Blocks until the window closes, then writes back the id of whatever series the window
		/// then holds, whether or not it was saved.
		/// </summary>
		public static void CreateSeries(DatabaseManager theDatabase,
                                               System.Windows.Forms.Form parent, 
                                               AssociationIdList methodIds,
                                               ObjectId* methodSeriesId)
		{
			MethodSeriesUI details = new MethodSeriesUI(theDatabase, methodIds);
			details.ShowDialog();
			methodSeriesId->setId(details.currentMethodSeries.getId());
			details.Dispose();
		}

		/// <summary>
		/// Reloads the view or relabels the id after database events. Reloading is held back while
		/// the user is editing, so their unsaved changes are not overwritten.
		/// </summary>
		public virtual void DatabaseChanged(TEventType eventId,
                                                    Duco.TObjectType type, 
                                                    Duco.ObjectId* id,
                                                    Duco.ObjectId* id2)
		{
			switch (type)
			{
                case TObjectType.ALL_OBJECTS:
					// Any all-objects event other than an add reloads the shown series, unless the
					// user is editing or creating one.
					if (!eventId.Equals(TEventType.OBJECT_ADDED))
					{
						if (windowState != DucoWindowState.EDIT
                        && windowState != DucoWindowState.NEW)
                        {
							PopulateView(currentMethodSeries.getId());
                        }
					}
                    break;
                case TObjectType.METHOD_SERIES:
					switch (eventId)
					{
                        case TEventType.OBJECT_CHANGED:
                            {
                                // Only a change to the series on screen matters, and not while it
                                // is being edited here.
                                if (windowState != DucoWindowState.EDIT
                                 && id->Equals(currentMethodSeries.getId()))
                                {
                                    PopulateView(currentMethodSeries.getId());
                                }
                                break;
                            }
                        case TEventType.OBJECT_ADDED:
						case TEventType.OBJECT_DELETED:
                            {
                                // Adding or deleting any series changes the series count shown in
                                // the id label.
                                UpdateIdLabel();
                                break;
                            }
					}
					break;
			}
		}

        /// <summary>
        /// Called when this form is really closing.
        /// </summary>
        protected void ClosingEvent(Object @object, System.ComponentModel.CancelEventArgs e)
        {
            // When ConfirmLooseChanges returns true for unsaved changes, the close is cancelled.
            if ( dataChanged
             && DucoUtils.ConfirmLooseChanges("method series", this)
               )
            {
                e.Cancel = true;
            }

            // On a real close, any edit is released and the observer removed, so the database no
            // longer calls a closed window.
            if (!e.Cancel)
            {
                // Cancel any edit
                ObjectId seriesId = currentMethodSeries.getId();
                database.CancelEdit(TObjectType.METHOD_SERIES, &seriesId);
                database.RemoveObserver(this);
            }
        }

        protected void EditBtn_Click(Object sender, System.EventArgs e)
        {
            ObjectId seriesId = currentMethodSeries.getId();
            // The database may refuse to start an edit. In that case only an error sound plays and
            // the window stays in view state.
            bool result = database.StartEdit(TObjectType.METHOD_SERIES, &seriesId);
            if (result)
            {
                SetEditState();
            }
            else
            {
                SoundUtils.PlayErrorSound();
            }
        }

        protected void StatsBtn_Click(Object  sender, System.EventArgs  e)
        {
            ObjectId seriesId = currentMethodSeries.getId();
            // Opens the ringers window for this series as a sibling MDI child, without blocking.
            SeriesRingersUI aDialog = new SeriesRingersUI(database, &seriesId);
            aDialog.MdiParent = this.MdiParent;
            aDialog.Show();
        }

        protected void CloseBtn_Click(Object  sender, System.EventArgs  e)
        {
            // In view state the button closes the window. In edit and new states it is labelled
            // Cancel and discards changes instead.
            switch (windowState)
            {
                case DucoWindowState.VIEW:
                    this.Close();
                    break;
                case DucoWindowState.EDIT:
                    {
                        ObjectId seriesId = currentMethodSeries.getId();
                        // Releases the edit and reloads the stored copy, which drops the changes
                        // held in currentMethodSeries.
                        database.CancelEdit(TObjectType.METHOD_SERIES,
                                            &seriesId);
                        PopulateView(currentMethodSeries.getId());
                        SetViewState();
                        break;
                    }
                case DucoWindowState.NEW:
                    {
                        // Returns to the series shown before New. When CreateSeries shows the
                        // window modally, the button's Cancel dialog result also closes it.
                        PopulateView(previousSeriesId);
                        SetViewState();
                    }
                    break;
            }
        }

        protected void SingleOrder_CheckedChanged(Object  sender, System.EventArgs  e)
        {
            if (IsEditState())
            {
                // The series decides, against the database, whether the new stage rule is allowed.
                if (currentMethodSeries.setSingleOrder(singleOrder.Checked
                                                      , database.Database()))
                {
                    dataChanged = true;
                }
                else
                {
                    // Single order change was illegal, so change it back
                    singleOrder.Checked = !singleOrder.Checked;
                }
            }
        }

        /// <summary>
        /// Edit and new states show the same controls. Save and Edit sit at the same place in the
        /// panel, so only one of them is shown at a time.
        /// </summary>
        protected void SetEditState()
        {
            windowState = DucoWindowState.EDIT;
            seriesName.Enabled = true;
            noOfMethods.Enabled = true;
            singleOrder.Enabled = true;
            createNewSeriesButton.Visible = false;
            statsBtn.Visible = false;
            printBtn.Visible = false;
            startBtn.Visible = false;
            back10Btn.Visible = false;
            previousBtn.Visible = false;
            nextBtn.Visible = false;
            forward10Btn.Visible = false;
            endBtn.Visible = false;
            editBtn.Visible = false;
            saveBtn.Visible = true;
            addMethodBtn.Enabled = true;
            removeMethodBtn.Enabled = true;
            dataGridView.ReadOnly = false;
            deleteColumn.Visible = true;

            closeBtn.Text = "Cancel";
        }

        protected void SetViewState()
        {
            this.windowState = DucoWindowState.VIEW;
            seriesName.Enabled = false;
            noOfMethods.Enabled = false;
            singleOrder.Enabled = false;
            createNewSeriesButton.Visible = true;
            statsBtn.Visible = true;
            printBtn.Visible = true;
            startBtn.Visible = true;
            back10Btn.Visible = true;
            previousBtn.Visible = true;
            nextBtn.Visible = true;
            forward10Btn.Visible = true;
            endBtn.Visible = true;
            editBtn.Visible = true;
            saveBtn.Visible = false;
            closeBtn.Text = "Close";
            addMethodBtn.Enabled = false;
            removeMethodBtn.Enabled = false;
            dataGridView.ReadOnly = true;
            deleteColumn.Visible = false;

            // Navigation and Edit are enabled only when the database holds at least one series;
            // with none, there is nothing to move to or edit.
            bool anyMethodSeries = (database.NumberOfObjects(TObjectType.METHOD_SERIES) != 0);
            startBtn.Enabled = anyMethodSeries;
            back10Btn.Enabled = anyMethodSeries;
            previousBtn.Enabled = anyMethodSeries;
            nextBtn.Enabled = anyMethodSeries;
            forward10Btn.Enabled = anyMethodSeries;
            endBtn.Enabled = anyMethodSeries;
            editBtn.Enabled = anyMethodSeries;
        }

        /// <summary>
        /// Shows the same controls as edit state; only the stored state differs, and Save uses it
        /// to choose between adding and updating.
        /// </summary>
        protected void SetNewState()
        {
            windowState = DucoWindowState.NEW;
            seriesName.Enabled = true;
            noOfMethods.Enabled = true;
            singleOrder.Enabled = true;
            createNewSeriesButton.Visible = false;
            startBtn.Visible = false;
            back10Btn.Visible = false;
            previousBtn.Visible = false;
            nextBtn.Visible = false;
            forward10Btn.Visible = false;
            endBtn.Visible = false;
            statsBtn.Visible = false;
            printBtn.Visible = false;
            editBtn.Visible = false;
            saveBtn.Visible = true;
            addMethodBtn.Enabled = true;
            removeMethodBtn.Enabled = true;
            dataGridView.ReadOnly = false;
            deleteColumn.Visible = true;

            closeBtn.Text = "Cancel";
        }

        /// <summary>
        /// Each shown caller runs this while in view state, so the change handlers ignore these
        /// resets. dataChanged is cleared at the end all the same.
        /// </summary>
        protected void ClearView()
        {
            seriesName.Text = "";
            noOfMethods.Value = 0;
            dataGridView.Rows.Clear();
            completedDateDisplay.Text = "";
            noOfActualMethodsLbl.Text = "";
            singleOrder.Checked = true;
            seriesIdLabel.Text = "";
            dataChanged = false;
        }

        protected bool IsEditState()
        {
            return (windowState.Equals(DucoWindowState.EDIT)
                 || windowState.Equals(DucoWindowState.NEW)
                   );
        }

        /// <summary>
        /// Sorts the grid on the date rung and number of peals columns, which the grid cannot sort
        /// by itself. The glyph is read before any reset, so clicks cycle: none or descending
        /// becomes ascending, and ascending becomes descending. For example, a first click on Date
        /// rung sorts ascending and a second click sorts descending.
        /// </summary>
        protected void DataGridView_ColumnHeaderMouseClick(Object  sender,
                                                           System.Windows.Forms.DataGridViewCellMouseEventArgs  e)
        {
            DataGridViewColumnCollection columns = dataGridView.Columns;
            DataGridViewColumn thisColumn = columns[e.ColumnIndex];

            SortOrder columnSortOrder = thisColumn.HeaderCell.SortGlyphDirection;

            // Clearing these glyphs first means a click on an automatically sorted column leaves
            // no stale arrow on the date or count columns.
            ResetProgrammicSortGlyphs();

            // We are only interested in Programmic sorts, as these are for columns that are calculated and therefore
            // do not suport sorting natively
            if (thisColumn.SortMode != DataGridViewColumnSortMode.Programmatic)
            {
                return;
            }

            // Leaves only one column showing a sort arrow.
            ResetAllSortGlyphs();

            switch (columnSortOrder)
            {
                case SortOrder.None:
                case SortOrder.Descending:
                    thisColumn.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    break;
                default:
                    thisColumn.HeaderCell.SortGlyphDirection = SortOrder.Descending;
                    break;
            }

            // Series id is the base sort key, and the clicked column's key is added in the same
            // direction.
            DucoTableSorter sorter = new DucoTableSorter((thisColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending) ? true : false
                                                                , TSortType.SORT_BY_METHOD_SERIES_ID);

            // The case numbers are grid column positions: 0 hidden id, 1 delete box, 2 method, 3
            // date rung, 4 number of peals. Reordering the columns means these numbers must change
            // too.
            switch (e.ColumnIndex)
            {
                case 3:
                    sorter.AddSortObject(TSortType.SORT_BY_DATE
                                        , (thisColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending) ? true : false
                                        , e.ColumnIndex);
                    break;
                case 4:
                    sorter.AddSortObject(TSortType.SORT_BY_NUMBER
                                        , (thisColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending) ? true : false
                                        , e.ColumnIndex);
                    break;
            }

            // Sort the table
            dataGridView.Sort(sorter);
        }

        /// <summary>
        /// The hidden id column is left out.
        /// </summary>
        protected void ResetAllSortGlyphs()
        {
            deleteColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            methodName.HeaderCell.SortGlyphDirection = SortOrder.None;
            rungDateColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            numberRungColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
        }
        
        protected void ResetProgrammicSortGlyphs()
        {
            rungDateColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            numberRungColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        protected void PrintMethodSeries(Object  sender, 
                                                System.Drawing.Printing.PrintPageEventArgs  args)
        {
            // One util spans all pages of a job, so each page goes on from where the last ended.
            if (printMethodSeriesUtil == null)
            {
                // Built on the first page of a job, from that page's arguments.
                printMethodSeriesUtil = new PrintMethodSeriesUtil(database, args);
                printMethodSeriesUtil.SetObjects(currentMethodSeries);
            }
            // The util sets HasMorePages. Once it is false the field is cleared, so the next print
            // job builds a new util.
            printMethodSeriesUtil.printObject(args, ((System.Drawing.Printing.PrintDocument)sender).PrinterSettings);
            if (!args.HasMorePages)
                printMethodSeriesUtil = null;
        }

        /// <summary>
        /// Kept between PrintPage calls within one job, and null when no job is in progress.
        /// </summary>
        private PrintMethodSeriesUtil printMethodSeriesUtil;

        /// <summary>
        /// A new window shows the series built from the method ids. Any other window starts on its
        /// given series or, with no valid id, on the first series, and shows an empty view if
        /// nothing is found.
        /// </summary>
        protected void MethodSeriesUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            database.AddObserver(this);
            if (windowState == DucoWindowState.NEW)
            {
                PopulateView();
                SetNewState();
                return;
            }
            ObjectId id = currentMethodSeries.getId();
            if (!id.IsValid())
                database.FirstMethodSeries(&id, false);
            PopulateView(id);
            SetViewState();
        }

        /// <summary>Shows the stored series with this id; with no such series, an empty view.</summary>
        protected void PopulateView(ObjectId id)
        {
            bool found;
            fixed (MethodSeries* series = &currentMethodSeries)
                found = database.FindMethodSeries(&id, series, false);
            if (!found)
            {
                // The old series is destructed before it is replaced, and the view is then
                // emptied.
                currentMethodSeries.Destruct();
                currentMethodSeries = new MethodSeries();
                ClearView();
                UpdateIdLabel();
                return;
            }
            PopulateView();
        }

        /// <summary>Shows the series held in the window: its name, number of methods, stage rule and methods.</summary>
        protected void PopulateView()
        {
            MethodSeriesData series = currentMethodSeries.Data;
            seriesName.Text = series.name;
            // Clamped to the control's Maximum, because setting a NumericUpDown above it throws.
            // For example, a count of 150 against a maximum of 100 shows 100.
            noOfMethods.Value = Math.Min(series.noOfMethods, (uint)noOfMethods.Maximum);
            singleOrder.Checked = series.singleOrder;
            ShowMethods();
            UpdateIdLabel();
            // Setting the controls may have fired their change handlers in new state, so the flag
            // is cleared after they run.
            dataChanged = false;
        }

        /// <summary>Fills the grid with the series' methods, each with the date it was first rung and the number of performances of it.</summary>
        protected void ShowMethods()
        {
            MethodSeriesData series = currentMethodSeries.Data;
            // Returns one list of performances per method of the series, by position, so row i
            // pairs methodIds[i] with rung[i].
            List<PealData>[] rung = series.PerformancesOfMethods(database.Database()->Data, currentMethodSeries.objectId.objectId, ObjectId.InvalidId);
            dataGridView.Rows.Clear();
            for (int i = 0; i < rung.Length; ++i)
            {
                ObjectId methodId = new ObjectId(series.methodIds[i]);
                // The first entry's date fills Date rung. A method with no performances gets a
                // blank date and a count of 0.
                string first = rung[i].Count > 0 ? rung[i][0].date.ToDateTime().ToShortDateString() : "";
                // Values follow the column order: hidden id, unticked delete box, full method
                // name, date, count.
                dataGridView.Rows.Add(methodId.objectId, false, database.FullName(TObjectType.kMethod, &methodId), first, rung[i].Count);
            }
            // An invalid completed date shows as blank.
            PerformanceDate completed = series.CompletedDate(rung);
            completedDateDisplay.Text = completed.Valid() ? completed.ToDateTime().ToShortDateString() : "";
            // Counts the methods actually in the series, beside the target count in the number
            // box.
            noOfActualMethodsLbl.Text = "Actual methods: " + rung.Length;
            dataGridView.AutoResizeColumns();
        }

        /// <summary>
        /// Shows text such as "Id: 12 (40 series)". A new unsaved series shows "New series";
        /// otherwise the label is blank.
        /// </summary>
        protected void UpdateIdLabel()
        {
            ObjectId id = currentMethodSeries.getId();
            if (id.IsValid())
                seriesIdLabel.Text = "Id: " + id.objectId + " (" + database.NumberOfObjects(TObjectType.METHOD_SERIES) + " series)";
            else
                seriesIdLabel.Text = windowState == DucoWindowState.NEW ? "New series" : "";
        }

        protected void SeriesIdLabel_Click(object sender, EventArgs e)
        {
            // Copies only the number, and only for a series with a valid id.
            if (currentMethodSeries.getId().IsValid())
                Clipboard.SetText(currentMethodSeries.objectId.objectId.ToString());
        }

        protected void SeriesName_TextChanged(object sender, EventArgs e)
        {
            if (IsEditState())
            {
                // The name is stored trimmed, so a name of only spaces counts as empty when
                // saving.
                currentMethodSeries.Data.name = seriesName.Text.Trim();
                dataChanged = true;
            }
        }

        protected void NoOfMethods_ValueChanged(object sender, EventArgs e)
        {
            if (IsEditState())
            {
                // ShowMethods then recomputes the grid and the completed date from the series with
                // its new count.
                currentMethodSeries.Data.noOfMethods = (uint)noOfMethods.Value;
                dataChanged = true;
                ShowMethods();
            }
        }

        /// <summary>Stores the series, new or changed, and shows it; a series needs a name. Opened from a performance, the window then closes.</summary>
        protected void SaveBtn_Click(object sender, EventArgs e)
        {
            // Reading the value takes in a number typed and not yet entered.
            currentMethodSeries.Data.noOfMethods = (uint)noOfMethods.Value;
            // A nameless series is not saved; the window keeps its state and plays an error sound.
            if (currentMethodSeries.Data.name.Length == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            fixed (MethodSeries* series = &currentMethodSeries)
            {
                // An update is followed by CancelEdit to end the edit begun with StartEdit; a new
                // series is added instead.
                if (windowState == DucoWindowState.EDIT)
                {
                    database.UpdateMethodSeries(series, true);
                    database.CancelEdit(TObjectType.METHOD_SERIES, &series->objectId);
                }
                else
                {
                    database.AddMethodSeries(series);
                }
            }
            dataChanged = false;
            // View state is set before reloading, so the handlers fired while the controls refill
            // do not mark the series as changed, and the label does not read "New series".
            SetViewState();
            PopulateView(currentMethodSeries.getId());
            // With dataChanged clear, closing does not ask about lost changes.
            if (populatingFromPealUIDialog)
                Close();
        }

        protected void CreateNewSeriesButton_Click(object sender, EventArgs e)
        {
            // Remembered so that Cancel can go back to this series.
            previousSeriesId = currentMethodSeries.getId();
            currentMethodSeries.Destruct();
            currentMethodSeries = new MethodSeries();
            ClearView();
            // ClearView ticked the box while still in view state, when the handler ignores it, so
            // the value is copied into the series here.
            currentMethodSeries.Data.singleOrder = singleOrder.Checked;
            SetNewState();
            UpdateIdLabel();
        }

        // Navigation: each moves a copy of the current id, and shows the series it reaches.
        private void ShowSeriesAt(Func<IntPtr, bool> move)
        {
            // A local copy, whose address needs no pinning, is moved. Pointer types cannot be
            // generic arguments in C#, so the address passes through an IntPtr. On failure the
            // view stays as it is and an error sound plays.
            ObjectId id = currentMethodSeries.getId();
            if (move((IntPtr)(&id)))
                PopulateView(id);
            else
                SoundUtils.PlayErrorSound();
        }

        protected void StartBtn_Click(object sender, EventArgs e) => ShowSeriesAt(id => database.FirstMethodSeries((ObjectId*)id, true));

        /// <summary>
        /// Back ten uses the same multi-step move, with its direction flag false.
        /// </summary>
        protected void Back10Btn_Click(object sender, EventArgs e) => ShowSeriesAt(id => database.ForwardMultipleMethodSeries((ObjectId*)id, false));

        protected void PreviousBtn_Click(object sender, EventArgs e) => ShowSeriesAt(id => database.NextMethodSeries((ObjectId*)id, false, true));

        protected void NextBtn_Click(object sender, EventArgs e) => ShowSeriesAt(id => database.NextMethodSeries((ObjectId*)id, true, true));

        protected void Forward10Btn_Click(object sender, EventArgs e) => ShowSeriesAt(id => database.ForwardMultipleMethodSeries((ObjectId*)id, true));

        protected void EndBtn_Click(object sender, EventArgs e) => ShowSeriesAt(id => database.LastMethodSeries((ObjectId*)id));

        /// <summary>Prints the series, previewed where the database settings ask for a preview.</summary>
        protected void PrintBtn_Click(object sender, EventArgs e)
        {
            // Each click builds a new document; the page handler keeps its own state across pages.
            System.Drawing.Printing.PrintDocument document = new System.Drawing.Printing.PrintDocument();
            document.PrintPage += PrintMethodSeries;
            DucoUIUtils.PrintOrPreview(database, document, this);
        }

        /// <summary>Adds the method chosen, where the series may take it.</summary>
        protected void AddMethodToSeriesBtn_Click(object sender, EventArgs e)
        {
            ObjectId methodId = new ObjectId();
            fixed (MethodSeries* series = &currentMethodSeries)
            {
                // The series stays pinned while the selection dialog, which is given its address,
                // is open. The chosen id is written into methodId.
                using (SelectMethodUI dialog = new SelectMethodUI(database, &methodId, series))
                    dialog.ShowDialog(this);
            }
            // Closing the dialog without a choice leaves the id invalid, and nothing happens.
            if (!methodId.IsValid())
                return;
            // The series may refuse the method. In that case an error sound plays and nothing
            // changes.
            if (currentMethodSeries.Data.AddMethod(methodId.objectId, database.Database()->Data))
            {
                dataChanged = true;
                ShowMethods();
            }
            else
            {
                SoundUtils.PlayErrorSound();
            }
        }

        /// <summary>Takes the methods whose delete box is ticked out of the series.</summary>
        protected void RemoveMethodFromSeriesBtn_Click(object sender, EventArgs e)
        {
            // Commits a checkbox still being edited, so a box just ticked is counted.
            dataGridView.EndEdit();
            foreach (DataGridViewRow row in dataGridView.Rows)
            {
                // The loop walks the grid rows, not the id list it removes from. ShowMethods then
                // rebuilds the rows from the series.
                if (Convert.ToBoolean(row.Cells[deleteColumn.Index].Value))
                {
                    currentMethodSeries.Data.methodIds.Remove(Convert.ToUInt32(row.Cells[methodId.Index].Value));
                    dataChanged = true;
                }
            }
            ShowMethods();
        }

        protected void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 is the header. Clicks in the delete column are left for ticking the box.
            if (e.RowIndex >= 0 && e.ColumnIndex != deleteColumn.Index)
            {
                ObjectId id = new ObjectId(Convert.ToUInt32(dataGridView.Rows[e.RowIndex].Cells[methodId.Index].Value));
                // Opens the method from the row's hidden id, under the same MDI parent.
                MethodUI.ShowMethod(database, MdiParent, &id);
            }
        }
	}
}
