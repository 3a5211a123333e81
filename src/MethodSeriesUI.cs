using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Duco;

namespace DucoUI
{
	public partial class MethodSeriesUI : System.Windows.Forms.Form, RingingDatabaseObserver
	{
		private DatabaseManager database;
		private DucoWindowState windowState;
		private bool dataChanged;
		private Duco.ObjectId previousSeriesId;
		private bool populatingFromPealUIDialog;
		private List <Int16> allMethodSeriesIds;
		private Duco.MethodSeries currentMethodSeries;

		/// <summary>
		/// This constructor builds a series from the given method ids and starts in new state.
		/// </summary>
		protected MethodSeriesUI(DatabaseManager theDatabase
                                      , AssociationIdList methodIds)
		{
            database = theDatabase;
            previousSeriesId = new ObjectId();
            windowState = DucoWindowState.NEW;
            // This flag marks that the window was opened from the peal dialog.
            populatingFromPealUIDialog = true;
			currentMethodSeries = new MethodSeries(methodIds, database.Database());
			allMethodSeriesIds = new List<Int16>();
			InitializeComponent();
		}
 
		protected MethodSeriesUI(DatabaseManager theDatabase,
                                        Duco.ObjectId methodSeriesId)
		{
            database = theDatabase;
            previousSeriesId = new ObjectId();
            windowState = DucoWindowState.VIEW;
            populatingFromPealUIDialog = false;
			currentMethodSeries = new MethodSeries();
			// FindMethodSeries fills the supplied object in place, so it must be created first.
			database.FindMethodSeries(methodSeriesId, currentMethodSeries, false);
			allMethodSeriesIds = new List<Int16>();
			InitializeComponent();
		}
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

		public static void ShowSeries(DatabaseManager theDatabase,
                                             System.Windows.Forms.Form parent, 
                                             Duco.ObjectId methodSeriesId)
		{
			// Sanity check
			if (methodSeriesId.IsValid())
			{
				// The window is non-modal and owned by the MDI parent, so several series windows
				// can be open at once.
				MethodSeriesUI details = new MethodSeriesUI(theDatabase, methodSeriesId);
				details.MdiParent = parent;
				details.Show();
			}
		}

		public static void CreateSeries(DatabaseManager theDatabase,
                                               System.Windows.Forms.Form parent, 
                                               AssociationIdList methodIds,
                                               ObjectId methodSeriesId)
		{
			// The window is modal, so the id below is read only after the user has finished.
			MethodSeriesUI details = new MethodSeriesUI(theDatabase, methodIds);
			details.ShowDialog();
			// The caller's ObjectId is updated in place with the id the dialog ends with. This is
			// how the new series id reaches the caller.
			methodSeriesId.setId(details.currentMethodSeries.getId());
			// ShowDialog does not dispose the form on close, so it is disposed here.
			details.Dispose();
		}

		public virtual void DatabaseChanged(TEventType eventId,
                                                    Duco.TObjectType type, 
                                                    Duco.ObjectId id,
                                                    Duco.ObjectId id2)
		{
			switch (type)
			{
                case TObjectType.ALL_OBJECTS:
					if (!eventId.Equals(TEventType.OBJECT_ADDED))
					{
						// A bulk change reloads the view only outside edit and new states, so
						// unsaved input is never overwritten.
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
                                // Only a change to the series shown here triggers a reload, and
                                // not while it is being edited.
                                if (windowState != DucoWindowState.EDIT
                                 && id.Equals(currentMethodSeries.getId()))
                                {
                                    PopulateView(currentMethodSeries.getId());
                                }
                                break;
                            }
                        case TEventType.OBJECT_ADDED:
						case TEventType.OBJECT_DELETED:
                            {
                                // An add or delete changes the series count, so only the id label
                                // needs refreshing.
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
            // ConfirmLooseChanges returning true keeps the form open. With no unsaved data the
            // close always proceeds.
            if ( dataChanged
             && DucoUtils.ConfirmLooseChanges("method series", this)
               )
            {
                e.Cancel = true;
            }

            // The edit is released and the observer removed only when the form really closes. A
            // form that stays open keeps its lock and keeps getting notifications.
            if (!e.Cancel)
            {
                // Cancel any edit
                database.CancelEdit(TObjectType.METHOD_SERIES, currentMethodSeries.getId());
                database.RemoveObserver(this);
            }
        }

        protected void EditBtn_Click(Object sender, System.EventArgs e)
        {
            // StartEdit fails when the series cannot be edited. In that case the window stays in
            // view state and an error sound plays.
            bool result = database.StartEdit(TObjectType.METHOD_SERIES, currentMethodSeries.getId());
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
            // The ringers window shares this form's MDI parent rather than being modal.
            SeriesRingersUI aDialog = new SeriesRingersUI(database, currentMethodSeries.getId());
            aDialog.MdiParent = this.MdiParent;
            aDialog.Show();
        }

        protected void CloseBtn_Click(Object  sender, System.EventArgs  e)
        {
            switch (windowState)
            {
                case DucoWindowState.VIEW:
                    this.Close();
                    break;
                case DucoWindowState.EDIT:
                    {
                        // The edit is cancelled before the view reloads, so the reload shows the
                        // stored series rather than the discarded changes.
                        database.CancelEdit(TObjectType.METHOD_SERIES,
                                            currentMethodSeries.getId());
                        PopulateView(currentMethodSeries.getId());
                        SetViewState();
                        break;
                    }
                case DucoWindowState.NEW:
                    {
                        // Leaving a new series returns to the series shown before it, identified
                        // by previousSeriesId.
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
                // setSingleOrder can refuse the change for the series' current methods. Reverting
                // the checkbox raises CheckedChanged again, which passes the old value back to
                // setSingleOrder.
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

            // With no series in the database, navigation and Edit are disabled, as there is
            // nothing to move to or change.
            bool anyMethodSeries = (database.NumberOfObjects(TObjectType.METHOD_SERIES) != 0);
            startBtn.Enabled = anyMethodSeries;
            back10Btn.Enabled = anyMethodSeries;
            previousBtn.Enabled = anyMethodSeries;
            nextBtn.Enabled = anyMethodSeries;
            forward10Btn.Enabled = anyMethodSeries;
            endBtn.Enabled = anyMethodSeries;
            editBtn.Enabled = anyMethodSeries;
        }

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

        protected void ClearView()
        {
            seriesName.Text = "";
            noOfMethods.Value = 0;
            dataGridView.Rows.Clear();
            completedDateDisplay.Text = "";
            noOfActualMethodsLbl.Text = "";
            // Setting Checked here may fire SingleOrder_CheckedChanged, which only acts in edit or
            // new state. dataChanged is cleared last so that nothing set during the clear
            // survives.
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

        protected void DataGridView_ColumnHeaderMouseClick(Object  sender,
                                                           System.Windows.Forms.DataGridViewCellMouseEventArgs  e)
        {
            DataGridViewColumnCollection columns = dataGridView.Columns;
            DataGridViewColumn thisColumn = columns[e.ColumnIndex];

            // The glyph has to be read before ResetProgrammicSortGlyphs clears it. Without that,
            // every click would see None and always sort ascending.
            SortOrder columnSortOrder = thisColumn.HeaderCell.SortGlyphDirection;

            // Stale glyphs on the date and count columns are cleared even when a non-programmatic
            // column was clicked, because that column sorts natively and the old arrows no longer
            // apply.
            ResetProgrammicSortGlyphs();

            // We are only interested in Programmic sorts, as these are for columns that are calculated and therefore
            // do not suport sorting natively
            if (thisColumn.SortMode != DataGridViewColumnSortMode.Programmatic)
            {
                return;
            }

            ResetAllSortGlyphs();

            // This toggles the sort direction: None or Descending becomes Ascending, and Ascending
            // becomes Descending.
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

            // The series id is the base sort key and carries the same direction as the clicked
            // column. The column's own key is added on top of it, so rows with equal dates or
            // counts still come out in a fixed order.
            DucoTableSorter sorter = new DucoTableSorter((thisColumn.HeaderCell.SortGlyphDirection == SortOrder.Ascending) ? true : false
                                                                , TSortType.SORT_BY_METHOD_SERIES_ID);

            // Indexes follow the column order in the grid: 0 id (hidden), 1 delete, 2 method, 3
            // date rung, 4 number of peals. Reordering the columns breaks this mapping.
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
            PrintMethodSeriesUtil printMethodSeriesUtil = new PrintMethodSeriesUtil(database, args);
            printMethodSeriesUtil.SetObjects(currentMethodSeries);
            // sender must be the PrintDocument raising PrintPage. Any other sender makes the cast
            // throw.
            printMethodSeriesUtil.printObject(args, ((System.Drawing.Printing.PrintDocument)sender).PrinterSettings);
        }
	}
}
