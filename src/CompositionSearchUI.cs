/*
 * Runs a composition search on a background thread and lists each match in a grid. The constructor
 * allocates a native result id list and a native progress wrapper that calls back into this form.
 * Both are freed in Dispose, or at once if construction fails. Clicking Search builds a native
 * DatabaseSearch and fills it through CreateSearchParameters, then hands it to the worker. The
 * worker runs the search, builds one row per id in PopulateResults, and frees the search. Progress
 * is split in halves: the search's own steps fill 0 to 50 and row building fills 50 to 100.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.ComponentModel;
using Duco;

namespace DucoUI
{
	public partial class CompositionSearchUI : Form, ProgressCallbackUI
	{
		/// <summary>
		/// The constructor allocates two 16-byte native blocks and the ringer cache; if any step
		/// throws, the outer finally disposes the base form.
		/// </summary>
		public unsafe CompositionSearchUI(DatabaseManager theDatabase, [MarshalAs(UnmanagedType.U1)] bool setStartSearchForInvalid)
		{
			this.database              = theDatabase;
			this.startSearchForInvalid = setStartSearchForInvalid;
			
			// Set only as the last step, so the finally calls base.Dispose(true) only when
			// something above threw.
			bool constructed = false;
			try
			{
				this.InitializeComponent();
				// Allocation is kept apart from construction so that a throwing
				// ConstructAssociationIdList frees the raw block; once built, the field owns it
				// until ReleaseNativeResources.
				AssociationIdList* newIds     = (AssociationIdList*)Duco.Methods.@new(16UL);
				bool               idsCreated = false;
				AssociationIdList* ids;
				try
				{
					if (newIds != null)
					{
						ids = Duco.Methods.ConstructAssociationIdList(newIds);
					}
					else
					{
						ids = null;
					}
					idsCreated = true;
				}
				finally
				{
					if (!idsCreated)
					{
						Duco.Methods.delete((void*)newIds, 16UL);
					}
				}
				this.foundCompositionIds = ids;

				ProgressCallbackWrapper* newWrapper     = (ProgressCallbackWrapper*)Duco.Methods.@new(16UL);
				bool                     wrapperCreated = false;
				ProgressCallbackWrapper* wrapper;
				try
				{
					if (newWrapper != null)
					{
						// The wrapper is given this form, so the native search reports through
						// Initialised, Step and Complete.
						wrapper = Duco.Methods.ConstructProgressCallbackWrapper(newWrapper, this);
					}
					else
					{
						wrapper = null;
					}
					wrapperCreated = true;
				}
				finally
				{
					if (!wrapperCreated)
					{
						Duco.Methods.delete((void*)newWrapper, 16UL);
					}
				}
				this.progressWrapper = wrapper;
				
				this.allMethodIds  = new List<short>();
				// The cache fills composerEditor on Load, and its items are read back as
				// RingerItem in CreateSearchParameters.
				this.ringerCache = RingerDisplayCache.CreateDisplayCacheWithConductors(this.database, true);
				GC.KeepAlive(this);
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// ReportProgress hands the value to the UI thread, where backgroundWorker_ProgressChanged
		/// sets the bar; here the bar is reset to 0.
		/// </summary>
		public virtual void Initialised()
		{
			this.backgroundWorker.ReportProgress(0);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// The search gets only the first half of the bar: 60 from the search shows as 30, and
		/// PopulateResults fills 50 to 100.
		/// </summary>
		public virtual void Step(int progressPercent)
		{
			this.backgroundWorker.ReportProgress(progressPercent / 2);
			GC.KeepAlive(this);
		}

		public virtual void Complete()
		{
		}

		/// <summary>
		/// Native blocks are freed before the component container is disposed.
		/// </summary>
		private void DisposeResources()
		{
			this.ReleaseNativeResources();
			IContainer container = this.components;
			if (container != null)
			{
				container.Dispose();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// While the worker runs, the close is refused and cancellation is asked for; the user must
		/// close again once the worker has ended.
		/// </summary>
		protected void ClosingEvent(object sender, CancelEventArgs e)
		{
			if (this.backgroundWorker.IsBusy)
			{
				this.backgroundWorker.CancelAsync();
				e.Cancel = true;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This runs on the worker thread and takes ownership of args.search, destroying it and
		/// freeing its 112 bytes after the rows are built.
		/// </summary>
		protected unsafe void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			SearchUIArgs args = (SearchUIArgs)e.Argument;
			Duco.Methods.RunSearch(args.search, (ProgressCallback*)this.progressWrapper, this.foundCompositionIds, TObjectType.oCompositionObject);
			this.PopulateResults((BackgroundWorker)sender);
			DatabaseSearch* search = args.search;
			if (search != null)
			{
				Duco.Methods.DestroyDatabaseSearch(search);
				Duco.Methods.delete((void*)search, 112UL);
			}
			GC.KeepAlive(this);
		}

		protected void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// This runs on the UI thread; UserState is set only for rows sent by PopulateResults,
			// so each is added to the grid here.
			ProgressBar bar = this.progressBar;
			int percentage = e.ProgressPercentage;
			bar.Value = percentage;
			if (e.UserState != null)
			{
				DataGridViewRow row = (DataGridViewRow)e.UserState;
				this.dataGridView.Rows.Add(row);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Only columns with Programmatic sort mode (idColumn and lengthColumn) are sorted here;
		/// for the others the grid sorts by itself and only the glyph on column 2, the length
		/// column, is cleared.
		/// </summary>
		protected void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
            DataGridViewColumn sortColumn = this.dataGridView.Columns[e.ColumnIndex];
			if (sortColumn.SortMode != DataGridViewColumnSortMode.Programmatic)
			{
				this.dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
				GC.KeepAlive(this);
			}
			else
			{
				DataGridViewColumn sortedColumn = this.dataGridView.SortedColumn;
				SortOrder          sortOrder    = sortColumn.HeaderCell.SortGlyphDirection;
				// The direction toggles from the current glyph: None or Descending gives
				// Ascending, so a first click sorts up and a second click sorts down.
				sortOrder = ((sortOrder != SortOrder.None && sortOrder != SortOrder.Descending) ? SortOrder.Descending : SortOrder.Ascending);
				// Clears the glyph of a different column sorted before; otherwise the length
				// column's glyph is cleared before the new one is set.
				if (sortedColumn != null && sortedColumn != sortColumn)
				{
					sortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
				}
				else
				{
					this.dataGridView.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
				}
				sortColumn.HeaderCell.SortGlyphDirection = sortOrder;
				bool ascending = sortOrder == SortOrder.Ascending;
				DucoTableSorter ducoTableSorter = new DucoTableSorter(ascending, TSortType.sUnknown);
				int columnIndex = e.ColumnIndex;
				bool countAscending = sortOrder == SortOrder.Ascending;
				ducoTableSorter.AddSortObject(TSortType.COUNT_SORT, countAscending, columnIndex);
				this.dataGridView.Sort(ducoTableSorter);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This does nothing while a search runs; SelectedIndex -1 makes CreateSearchParameters
		/// treat method and composer as unset.
		/// </summary>
		protected void clearBtn_Click(object sender, EventArgs e)
		{
			if (!this.backgroundWorker.IsBusy)
			{
				this.results.Text                  = "";
				this.progressBar.Value             = 0;
				this.dataGridView.Rows.Clear();
				this.searchBtn.Enabled             = true;
				this.snapStart.Checked             = false;
				this.snapFinish.Checked            = false;
				this.error.Checked                 = false;
				this.provenFalse.Checked           = false;
				this.notesEditor.Text              = "";
				this.nameEditor.Text               = "";
				this.methodEditor.Text             = "";
				this.methodEditor.SelectedIndex    = -1;
				this.composerEditor.Text 		   = "";
				this.composerEditor.SelectedIndex  = -1;
			}
			GC.KeepAlive(this);
		}

		protected unsafe void searchBtn_Click(object sender, EventArgs e)
		{
			if (!this.backgroundWorker.IsBusy)
			{
				// Disabled to stop a second start; it is enabled again in
				// backgroundWorker_RunWorkerCompleted or in the failure branch below.
				this.searchBtn.Enabled = false;
				// The same native list is reused by every search, so the ids from the last run are
				// emptied first.
				Duco.Methods.ClearIdList((NativeIdList*)this.foundCompositionIds);
				this.nameColumn.HeaderCell.SortGlyphDirection   = SortOrder.None;
				this.lengthColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
				this.methodColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
				this.composerColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
				this.dataGridView.Rows.Clear();
				this.results.Text                               = "";
				this.dataGridView.RowHeadersWidthSizeMode       = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
				this.dataGridView.ColumnHeadersHeightSizeMode   = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;

				// The allocation follows the constructor's pattern: the 112-byte block is freed
				// here only if construction throws.
				DatabaseSearch* newSearch     = (DatabaseSearch*)Duco.Methods.@new(112UL);
				bool            searchCreated = false;
				DatabaseSearch* search;
				try
				{
					if (newSearch != null)
					{
						search = Duco.Methods.ConstructDatabaseSearch(newSearch, this.database.Database());
					}
					else
					{
						search = null;
					}
					searchCreated = true;
				}
				finally
				{
					// Frees the raw block only if ConstructDatabaseSearch threw. Otherwise search
					// owns it.
					if (!searchCreated)
					{
						Duco.Methods.delete((void*)newSearch, 112UL);
					}
				}
				// With no criterion set, or no search, nothing runs: an error sound plays, the
				// search is freed here and the button comes back.
				if (this.CreateSearchParameters(search))
				{
					SearchUIArgs argument = new SearchUIArgs
					{
						search = search
					};
					// Ownership of search moves to backgroundWorker_DoWork, which frees it.
					this.backgroundWorker.RunWorkerAsync(argument);
				}
				else
				{
					SoundUtils.PlayErrorSound();
					if (search != null)
					{
						Duco.Methods.DestroyDatabaseSearch(search);
						Duco.Methods.delete((void*)search, 112UL);
					}
					this.searchBtn.Enabled = true;
				}
			}
			GC.KeepAlive(this);
		}

		protected void closeBtn_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>Frees the result list, the progress wrapper and the composer list; a second call frees nothing.</summary>
		private unsafe void ReleaseNativeResources()
		{
			if (this.foundCompositionIds != null)
			{
				((NativeIdList*)this.foundCompositionIds)->Destroy();
				Duco.Methods.delete((void*)this.foundCompositionIds, 16UL);
				this.foundCompositionIds = null;
			}
			if (this.progressWrapper != null)
			{
				this.progressWrapper->Dispose();
				Duco.Methods.delete((void*)this.progressWrapper, 16UL);
				this.progressWrapper = null;
			}
			if (this.ringerCache != null)
			{
				this.ringerCache.Dispose();
				this.ringerCache = null;
			}
		}

		protected unsafe void CompositionSearchUI_Load(object sender, EventArgs e)
		{
			this.Icon = SystemDefaultIcon.DefaultSystemIcon();
			ObjectId id = new ObjectId();
			// Each method is added in turn; CreateSearchParameters relies on allMethodIds lining
			// up index for index with methodEditor's items.
			for (bool found = this.database.FirstMethod(&id, false); found; found = this.database.NextMethod(&id, true, false))
				DatabaseGenUtils.AddMethodOption(&id, this.allMethodIds, UInt32.MaxValue, this.database, this.methodEditor);
			this.ringerCache.PopulateControl(this.composerEditor, false);
			// When the form is opened to find invalid compositions, the error box is ticked and a
			// search starts at once.
			if (this.startSearchForInvalid)
			{
				this.error.Checked = true;
				this.searchBtn_Click(sender, e);
			}
		}

		/// <summary>
		/// Adds to the search an argument for each criterion set, and says whether any is. A
		/// composer not in the list is matched by the name typed. Whether a composition is false
		/// cannot be told, as a composition holds no calling.
		/// </summary>
		protected unsafe bool CreateSearchParameters(DatabaseSearch* search)
		{
			if (search == null)
				return false;
			DatabaseSearchData arguments = search->Data;
			RingingDatabaseData data = this.database.Database()->Data;
			bool valid = false;
			// Each criterion adds one predicate over CompositionData and marks the search valid,
			// so valid ends true when at least one criterion is set.
			Action<Func<CompositionData, bool>> add = matches =>
			{
				arguments.AddArgument(matches);
				valid = true;
			};
			// Text is trimmed, so a field holding only spaces counts as unset.
			string name = this.nameEditor.Text.Trim(), composer = this.composerEditor.Text.Trim(), notes = this.notesEditor.Text.Trim();
			RingerItem composerItem = this.composerEditor.SelectedItem as RingerItem;
			if (name.Length > 0)
				add(composition => DatabaseSearchData.Contains(composition.name, name));
			// A composer picked from the list is matched by id and wins over typed text; typed
			// text is matched against the ringer's name, which is empty when the id is not found.
			if (composerItem != null && composerItem.Id() != ObjectId.InvalidId)
				add(composition => composition.composerId == composerItem.Id());
			else if (composer.Length > 0)
				add(composition => DatabaseSearchData.Contains((data.Ringers.FindObject(composition.composerId) as RingerData)?.Name(null) ?? "", composer));
			if (this.methodEditor.SelectedIndex >= 0)
			{
				// The combo index is mapped back to a method id through allMethodIds.
				uint methodId = (uint)this.allMethodIds[this.methodEditor.SelectedIndex];
				add(composition => composition.methodId == methodId);
			}
			if (notes.Length > 0)
				add(composition => DatabaseSearchData.Contains(composition.notes, notes));
			if (this.snapStart.Checked)
				add(composition => composition.snapStart);
			if (this.snapFinish.Checked)
				add(composition => composition.snapFinish);
			if (this.error.Checked)
				add(composition => composition.ErrorString(data).Length > 0);
			return valid;
		}

		/// <summary>Runs on the worker: a row for each composition found, handed to the UI thread with the second half of the progress.</summary>
		protected unsafe void PopulateResults(BackgroundWorker worker)
		{
			// Progress for row i is 50 + (i+1)*50/count: with 4 ids it runs 62, 75, 87, 100. With
			// no ids the loop never runs, so there is no division by zero.
			RingingDatabaseData data = this.database.Database()->Data;
			List<uint> found = this.foundCompositionIds->Data;
			for (int i = 0; i < found.Count; ++i)
			{
				CompositionData composition = (CompositionData)data.Compositions.FindObject(found[i]);
				ObjectId methodId = new ObjectId(composition.methodId), composerId = new ObjectId(composition.composerId);
				DataGridViewRow row = new DataGridViewRow();
				// Cells follow the column order: id, name, length, method, composer.
				row.CreateCells(this.dataGridView, found[i], composition.name, composition.length, this.database.FullName(TObjectType.kMethod, &methodId), this.database.FullName(TObjectType.kRinger, &composerId));
				worker.ReportProgress(50 + (i + 1) * 50 / found.Count, row);
			}
		}

		protected void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Shows the row count and resets the bar; an error sound plays when nothing was found.
			this.results.Text = this.dataGridView.Rows.Count.ToString();
			this.progressBar.Value = 0;
			this.searchBtn.Enabled = true;
			if (this.dataGridView.Rows.Count == 0)
				SoundUtils.PlayErrorSound();
			else
				SoundUtils.PlayFinishedSound();
		}

		/// <summary>No window shows a single composition, so there is nothing to open.</summary>
		protected void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
		}

		/// <summary>
		/// Lays out a three-row table (criteria 118 px, grid filling the rest, buttons 27 px) and
		/// wires every event handler used above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components                           = new Container();
			this.closeBtn                             = new Button();
			this.searchBtn                            = new Button();
			this.clearBtn                             = new Button();
			this.results                              = new TextBox();
			this.progressBar                          = new ProgressBar();
			this.provenFalse                          = new CheckBox();
			this.error                                = new CheckBox();
			this.snapFinish                           = new CheckBox();
			this.snapStart                            = new CheckBox();
			this.methodEditor                         = new ComboBox();
			this.notesEditor                          = new TextBox();
			this.composerEditor                       = new ComboBox();
			this.nameEditor                           = new TextBox();
			this.dataGridView                         = new DataGridView();

			this.idColumn                             = new DataGridViewTextBoxColumn();
			this.nameColumn                           = new DataGridViewTextBoxColumn();
			this.lengthColumn                         = new DataGridViewTextBoxColumn();
			this.methodColumn                         = new DataGridViewTextBoxColumn();
			this.composerColumn                       = new DataGridViewTextBoxColumn();

			this.backgroundWorker                     = new BackgroundWorker();

			TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
			Panel btnPanel                    = new Panel();
			GroupBox otherGroup               = new GroupBox();
			Panel settingsPanel               = new Panel();
			GroupBox methodGroup              = new GroupBox();
			GroupBox notesGroup               = new GroupBox();
			GroupBox composerGroup            = new GroupBox();
			GroupBox nameGroup                = new GroupBox();
			Label resultsLbl                  = new Label();
			ToolTip controlToolTip            = new ToolTip(this.components);
			tableLayoutPanel.SuspendLayout();
			btnPanel.SuspendLayout();
			settingsPanel.SuspendLayout();
			otherGroup.SuspendLayout();
			methodGroup.SuspendLayout();
			notesGroup.SuspendLayout();
			composerGroup.SuspendLayout();
			nameGroup.SuspendLayout();
			((ISupportInitialize)this.dataGridView).BeginInit();
			base.SuspendLayout();
			tableLayoutPanel.ColumnCount = 1;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableLayoutPanel.Controls.Add(btnPanel, 0, 2);
			tableLayoutPanel.Controls.Add(settingsPanel, 0, 0);
			tableLayoutPanel.Controls.Add(this.dataGridView, 0, 1);
			tableLayoutPanel.Dock                           = DockStyle.Fill;
			tableLayoutPanel.Location                       = new Point(0, 0);
			tableLayoutPanel.Name                           = "tableLayoutPanel1";
			tableLayoutPanel.RowCount                       = 3;
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 118f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 27f));
			tableLayoutPanel.Size                           = new Size(654, 294);
			tableLayoutPanel.TabIndex                       = 0;
			btnPanel.Controls.Add(this.closeBtn);
			btnPanel.Controls.Add(this.searchBtn);
			btnPanel.Controls.Add(this.clearBtn);
			btnPanel.Controls.Add(this.results);
			btnPanel.Controls.Add(resultsLbl);
			btnPanel.Controls.Add(this.progressBar);
			btnPanel.Dock                                   = DockStyle.Fill;
			btnPanel.Location                               = new Point(0, 267);
			btnPanel.Margin                                 = new Padding(0);
			btnPanel.Name                                   = "btnPanel";
			btnPanel.Size                                   = new Size(654, 27);
			btnPanel.TabIndex                               = 0;
			
			this.closeBtn.Anchor                            = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.closeBtn.DialogResult                      = DialogResult.Cancel;
			this.closeBtn.Location                          = new Point(576, 1);
			this.closeBtn.Name                              = "closeBtn";
			this.closeBtn.Size                              = new Size(75, 23);
			this.closeBtn.TabIndex                          = 5;
			this.closeBtn.Text                              = "Close";
			this.closeBtn.UseVisualStyleBackColor           = true;
			this.closeBtn.Click                            += closeBtn_Click;
			
			this.searchBtn.Anchor                           = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.searchBtn.Location                         = new Point(495, 1);
			this.searchBtn.Name                             = "searchBtn";
			this.searchBtn.Size                             = new Size(75, 23);
			this.searchBtn.TabIndex                         = 4;
			this.searchBtn.Text                             = "Search";
			this.searchBtn.UseVisualStyleBackColor          = true;
			this.searchBtn.Click                           += searchBtn_Click;
			
			this.clearBtn.Anchor                            = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.clearBtn.Location                          = new Point(414, 1);
			this.clearBtn.Name                              = "clearBtn";
			this.clearBtn.Size                              = new Size(75, 23);
			this.clearBtn.TabIndex                          = 3;
			this.clearBtn.Text                              = "Clear";
			this.clearBtn.UseVisualStyleBackColor           = true;
			this.clearBtn.Click                            += clearBtn_Click;
			
			this.results.Location                           = new Point(158, 3);
			this.results.Name                               = "results";
			this.results.ReadOnly                           = true;
			this.results.Size                               = new Size(37, 20);
			this.results.TabIndex                           = 2;
			
			resultsLbl.AutoSize                             = true;
			resultsLbl.Location                             = new Point(110, 6);
			resultsLbl.Name                                 = "resultsLbl";
			resultsLbl.Size                                 = new Size(42, 13);
			resultsLbl.TabIndex                             = 1;
			resultsLbl.Text                                 = "Results";
			
			this.progressBar.Location                       = new Point(4, 3);
			this.progressBar.Name                           = "progressBar";
			this.progressBar.Size                           = new Size(100, 17);
			this.progressBar.TabIndex                       = 0;
			
			settingsPanel.Controls.Add(otherGroup);
			settingsPanel.Controls.Add(methodGroup);
			settingsPanel.Controls.Add(notesGroup);
			settingsPanel.Controls.Add(composerGroup);
			settingsPanel.Controls.Add(nameGroup);
			settingsPanel.Dock                              = DockStyle.Fill;
			settingsPanel.Location                          = new Point(0, 0);
			settingsPanel.Margin                            = new Padding(0);
			settingsPanel.Name                              = "settingsPanel";
			settingsPanel.Size                              = new Size(654, 118);
			settingsPanel.TabIndex                          = 1;
			
			otherGroup.Controls.Add(this.provenFalse);
			otherGroup.Controls.Add(this.error);
			otherGroup.Controls.Add(this.snapFinish);
			otherGroup.Controls.Add(this.snapStart);
			otherGroup.Location                             = new Point(547, 4);
			otherGroup.Name                                 = "otherGroup";
			otherGroup.Size                                 = new Size(99, 110);
			otherGroup.TabIndex                             = 4;
			otherGroup.TabStop                              = false;
			otherGroup.Text                                 = "Other";
			
			this.provenFalse.AutoSize                       = true;
			this.provenFalse.Location                       = new Point(7, 91);
			this.provenFalse.Name                           = "provenFalse";
			this.provenFalse.Size                           = new Size(51, 17);
			this.provenFalse.TabIndex                       = 3;
			this.provenFalse.Text                           = "False";
			controlToolTip.SetToolTip(this.provenFalse, "Peals proven false or doesn't ends with rounds, warning this could extend the time your search takes to complete significantly.");
			this.provenFalse.UseVisualStyleBackColor        = true;
			
			this.error.AutoSize                             = true;
			this.error.Location                             = new Point(7, 68);
			this.error.Name                                 = "error";
			this.error.Size                                 = new Size(91, 17);
			this.error.TabIndex                             = 2;
			this.error.Text                                 = "Contains error";
			this.error.UseVisualStyleBackColor              = true;
			
			this.snapFinish.AutoSize                        = true;
			this.snapFinish.Location                        = new Point(7, 44);
			this.snapFinish.Name                            = "snapFinish";
			this.snapFinish.Size                            = new Size(78, 17);
			this.snapFinish.TabIndex                        = 1;
			this.snapFinish.Text                            = "Snap finish";
			this.snapFinish.UseVisualStyleBackColor         = true;
			
			this.snapStart.AutoSize                         = true;
			this.snapStart.Location                         = new Point(7, 20);
			this.snapStart.Name                             = "snapStart";
			this.snapStart.Size                             = new Size(74, 17);
			this.snapStart.TabIndex                         = 0;
			this.snapStart.Text                             = "Snap start";
			this.snapStart.UseVisualStyleBackColor          = true;
			
			methodGroup.Controls.Add(this.methodEditor);
			methodGroup.Location                            = new Point(275, 4);
			methodGroup.Name                                = "methodGroup";
			methodGroup.Size                                = new Size(265, 52);
			methodGroup.TabIndex                            = 2;
			methodGroup.TabStop                             = false;
			methodGroup.Text                                = "Method";
			
			this.methodEditor.AutoCompleteMode              = AutoCompleteMode.SuggestAppend;
			this.methodEditor.AutoCompleteSource            = AutoCompleteSource.ListItems;
			this.methodEditor.FormattingEnabled             = true;
			this.methodEditor.Location                      = new Point(7, 20);
			this.methodEditor.Name                          = "methodEditor";
			this.methodEditor.Size                          = new Size(252, 21);
			this.methodEditor.TabIndex                      = 1;
			
			notesGroup.Controls.Add(this.notesEditor);
			notesGroup.Location                             = new Point(275, 63);
			notesGroup.Name                                 = "notesGroup";
			notesGroup.Size                                 = new Size(265, 51);
			notesGroup.TabIndex                             = 3;
			notesGroup.TabStop                              = false;
			notesGroup.Text                                 = "Notes";

			this.notesEditor.Location                       = new Point(7, 20);
			this.notesEditor.Name                           = "notesEditor";
			this.notesEditor.Size                           = new Size(252, 20);
			this.notesEditor.TabIndex                       = 1;

			composerGroup.Controls.Add(this.composerEditor);
			composerGroup.Location                          = new Point(4, 63);
			composerGroup.Name                              = "composerGroup";
			composerGroup.Size                              = new Size(265, 51);
			composerGroup.TabIndex                          = 1;
			composerGroup.TabStop                           = false;
			composerGroup.Text                              = "Composer";
			
			this.composerEditor.AutoCompleteMode            = AutoCompleteMode.SuggestAppend;
			this.composerEditor.AutoCompleteSource          = AutoCompleteSource.ListItems;
			this.composerEditor.FormattingEnabled           = true;
			this.composerEditor.Location                    = new Point(7, 20);
			this.composerEditor.Name                        = "composerEditor";
			this.composerEditor.Size                        = new Size(252, 21);
			this.composerEditor.TabIndex                    = 0;
			
			nameGroup.Controls.Add(this.nameEditor);
			nameGroup.Location                              = new Point(4, 4);
			nameGroup.Name                                  = "nameGroup";
			nameGroup.Size                                  = new Size(265, 52);
			nameGroup.TabIndex                              = 0;
			nameGroup.TabStop                               = false;
			nameGroup.Text                                  = "Name";
			this.nameEditor.Location                        = new Point(7, 20);
			this.nameEditor.Name                            = "nameEditor";
			this.nameEditor.Size                            = new Size(252, 20);
			this.nameEditor.TabIndex                        = 0;
			
			this.dataGridView.AllowUserToAddRows            = false;
			this.dataGridView.AllowUserToDeleteRows         = false;
			this.dataGridView.ColumnHeadersHeightSizeMode   = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new DataGridViewColumn[]
			{
				this.idColumn,
				this.nameColumn,
				this.lengthColumn,
				this.methodColumn,
				this.composerColumn
			});
			this.dataGridView.Dock                          = DockStyle.Fill;
			this.dataGridView.Location                      = new Point(3, 121);
			this.dataGridView.Name                          = "dataGridView";
			this.dataGridView.ReadOnly                      = true;
			this.dataGridView.Size                          = new Size(648, 143);
			this.dataGridView.TabIndex                      = 2;
			this.dataGridView.CellDoubleClick              += dataGridView_CellDoubleClick;
			this.dataGridView.ColumnHeaderMouseClick       += dataGridView_ColumnHeaderMouseClick;
			this.idColumn.AutoSizeMode                      = DataGridViewAutoSizeColumnMode.AllCells;
			this.idColumn.HeaderText                        = "ID";
			this.idColumn.Name                              = "idColumn";
			this.idColumn.ReadOnly                          = true;
			this.idColumn.SortMode                          = DataGridViewColumnSortMode.Programmatic;
			this.idColumn.Visible                           = false;
			this.nameColumn.AutoSizeMode                    = DataGridViewAutoSizeColumnMode.AllCells;
			this.nameColumn.HeaderText                      = "Name";
			this.nameColumn.Name                            = "nameColumn";
			this.nameColumn.ReadOnly                        = true;
			this.nameColumn.Width                           = 60;
			
			this.lengthColumn.AutoSizeMode                  = DataGridViewAutoSizeColumnMode.AllCells;
			this.lengthColumn.HeaderText                    = "Length";
			this.lengthColumn.Name                          = "lengthColumn";
			this.lengthColumn.ReadOnly                      = true;
			this.lengthColumn.SortMode                      = DataGridViewColumnSortMode.Programmatic;
			this.lengthColumn.Width                         = 65;
			
			this.methodColumn.AutoSizeMode                  = DataGridViewAutoSizeColumnMode.AllCells;
			this.methodColumn.HeaderText                    = "Method";
			this.methodColumn.Name                          = "methodColumn";
			this.methodColumn.ReadOnly                      = true;
			this.methodColumn.Width                         = 68;
			
			this.composerColumn.AutoSizeMode                = DataGridViewAutoSizeColumnMode.AllCells;
			this.composerColumn.HeaderText                  = "Composer";
			this.composerColumn.Name                        = "composerColumn";
			this.composerColumn.ReadOnly                    = true;
			this.composerColumn.Width                       = 79;
			
			this.backgroundWorker.WorkerReportsProgress    =  true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork                   += backgroundWorker_DoWork;
			this.backgroundWorker.ProgressChanged          += backgroundWorker_ProgressChanged;
			this.backgroundWorker.RunWorkerCompleted       += backgroundWorker_RunWorkerCompleted;
			
			base.AcceptButton                               = this.searchBtn;
			base.CancelButton                               = this.closeBtn;
			base.ClientSize                                 = new Size(654, 294);
			base.Controls.Add(tableLayoutPanel);
			base.MinimumSize                                = new Size(670, 329);
			base.Name                                       = "CompositionSearchUI";
			base.Text                                       = "Search compositions";
			base.Closing                                   += ClosingEvent;
			base.Load                                      += CompositionSearchUI_Load;
			tableLayoutPanel.ResumeLayout(false);
			btnPanel.ResumeLayout(false);
			btnPanel.PerformLayout();
			settingsPanel.ResumeLayout(false);
			otherGroup.ResumeLayout(false);
			otherGroup.PerformLayout();
			methodGroup.ResumeLayout(false);
			notesGroup.ResumeLayout(false);
			notesGroup.PerformLayout();
			composerGroup.ResumeLayout(false);
			nameGroup.ResumeLayout(false);
			nameGroup.PerformLayout();
			((ISupportInitialize)this.dataGridView).EndInit();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// With disposing true, both managed and native resources go; from a finalizer only the
		/// native blocks go. The base is disposed in a finally either way, and a repeat call frees
		/// nothing.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeResources();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			try
			{
				this.ReleaseNativeResources();
			}
			finally
			{
				base.Dispose(false);
			}
		}

		private IContainer components;

		private Button closeBtn;

		private Button searchBtn;

		private Button clearBtn;

		private TextBox results;

		private ProgressBar progressBar;

		private CheckBox snapFinish;

		private CheckBox snapStart;

		private ComboBox methodEditor;

		private TextBox notesEditor;

		private ComboBox composerEditor;
		
		private TextBox nameEditor;

		private DataGridView dataGridView;

		private DataGridViewTextBoxColumn idColumn;

		private DataGridViewTextBoxColumn nameColumn;

		private DataGridViewTextBoxColumn lengthColumn;

		private DataGridViewTextBoxColumn methodColumn;

		private DataGridViewTextBoxColumn composerColumn;

		private BackgroundWorker backgroundWorker;

		/// <summary>
		/// This is owned by the form; RunSearch fills it on the worker thread, and PopulateResults
		/// reads it there.
		/// </summary>
		private unsafe AssociationIdList* foundCompositionIds;

		private DatabaseManager database;

		/// <summary>
		/// This holds method ids in the same order as methodEditor's items.
		/// </summary>
		private List<short> allMethodIds;

		private bool startSearchForInvalid;
		
		private RingerDisplayCache ringerCache;
		
		private CheckBox error;

		private CheckBox provenFalse;

		/// <summary>
		/// This is owned by the form and passed to RunSearch as its progress callback.
		/// </summary>
		private unsafe ProgressCallbackWrapper* progressWrapper;
	}
}
