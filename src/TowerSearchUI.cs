/*
 * Searches the towers of a database and lists them in a virtual grid. On load, the pickers are
 * filled from the towers. The search button turns each filled field into a predicate on a native
 * search object. A background worker runs that search and gathers tower ids into foundTowerIds,
 * and the grid reads each row's text from that list when it needs it. A native progress wrapper,
 * built around this form, reports back through Initialised, Step and Complete. Several actions
 * return early while the worker runs, so only one search is active at a time.
 */
using Duco;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DucoUI
{
	public partial class TowerSearchUI : Form, ProgressCallbackUI
	{
		/// <summary>
		/// Native progress callback, built around this form in the constructor and freed in
		/// ReleaseUnmanagedResources; it is also handed to the update dialog.
		/// </summary>
		unsafe private ProgressCallbackWrapper* progressWrapper;
		private System.ComponentModel.BackgroundWorker backgroundWorker;
		/// <summary>
		/// When set, Load ticks the error box and starts a search at once; ShowTowers clears it.
		/// </summary>
		private bool startSearchInvalid;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds the tower ids in the same order as the items of towerSelector and
		/// linkedTowerSelector, so a selected index i means tower allTowerIds[i].
		/// </summary>
		private List<short> allTowerIds;
		/// <summary>
		/// Row style for removed towers: a copy of the grid's default with only the text colour
		/// greyed.
		/// </summary>
		private DataGridViewCellStyle removedTowerStyle;
		private DataGridView towersData;
		private ComboBox nameEditor;
		private CheckBox nameIncludesAka;
		private ComboBox cityEditor;
		private CheckBox cityIncludesAka;
		private ComboBox countyEditor;
		private CheckBox countyIncludesAka;
		private TextBox bellsEditor;
		private RadioButton bellsLessThan;
		private RadioButton bellsEqualTo;
		private RadioButton bellsMoreThan;
		private TextBox ringNameEditor;
		private CheckBox multipleRings;
		private CheckBox specialBells;
		private TextBox tenorWeight;
		private TextBox tenorKey;
		private TextBox notes;
		private TextBox doveRef;
		private CheckBox blankDoveRef;
		private CheckBox removed;
		private CheckBox invalid;
		private ComboBox towerSelector;
		private TextBox results;
		private ProgressBar progressBar;
		private DatabaseManager database;
		private Button searchBtn;
		private Button clearBtn;
		/// <summary>
		/// Row i of the grid shows tower foundTowerIds[i]; the worker fills the list, and the
		/// grid's row count is set from it only once the worker completes.
		/// </summary>
		private List<ulong> foundTowerIds;
		/// <summary>
		/// Lives across the pages of one print job: it is built on the first page and dropped after
		/// the last.
		/// </summary>
		private GenericTablePrintUtil printUtil;
		private ComboBox linkedTowerSelector;
		private CheckBox linkedTowersOnly;
		private CheckBox immediateLinkedTowersOnly;
		private Button updateBtn;
		private Button statisticBtn;
		private RadioButton withAndWithoutPictures;
		private RadioButton doesNotHavePicture;
		private RadioButton hasPicture;
		private CheckBox blankTowerbaseReference;
		private TextBox towerbaseReference;
		private CheckBox nameOrCity;
		private RadioButton allVenueTypes;
		private RadioButton handbells;
		private RadioButton towerBells;
		private DataGridViewTextBoxColumn NameColumn;
		private DataGridViewTextBoxColumn CityColumn;
		private DataGridViewTextBoxColumn CountColumn;
		private DataGridViewTextBoxColumn towerBellsColumn;
		private DataGridViewTextBoxColumn BellsColumn;
		private DataGridViewTextBoxColumn TenorColumn;
		private DataGridViewTextBoxColumn KeyColumn;
		private DataGridViewTextBoxColumn DoveRefColumn;
		private DataGridViewTextBoxColumn FirstPealColumn;
		private DataGridViewTextBoxColumn lastPealDateColumn;
		private DataGridViewTextBoxColumn distanceColumn;
		private DataGridViewTextBoxColumn errorColumn;
		private CheckBox antiClockwise;
		private CheckBox invalidPosition;
		/// <summary>
		/// Set by KeyDown and read by the KeyPress that follows it for the same key.
		/// </summary>
		private bool nonNumberEntered;
		unsafe public TowerSearchUI(DatabaseManager newDatabase, [MarshalAs(UnmanagedType.U1)] bool setSearchInvalid)
		{
			this.startSearchInvalid = setSearchInvalid;
			this.database = newDatabase;
			try
			{
				unsafe
				{
					// The wrapper is allocated first and constructed second; if construction
					// throws, the memory is freed and the pointer nulled before rethrowing, so
					// Dispose never sees a half-built wrapper.
					this.progressWrapper = ProgressCallbackWrapper.__CreateInstance(ProgressCallbackWrapper.__New());
				}
				try
				{
					unsafe
					{
						this.progressWrapper->__Construct(this);
					}
				}
				catch
				{
					unsafe
					{
						ProgressCallbackWrapper.__Delete(this.progressWrapper);
						this.progressWrapper = null;
					}
					throw;
				}
				this.foundTowerIds = new List<ulong>();
				this.allTowerIds = new List<short>();
				this.InitializeComponent();
				// The style is derived from the grid's default, so InitializeComponent must run
				// first; only the text colour differs.
				DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle(this.towersData.DefaultCellStyle);
				this.removedTowerStyle = dataGridViewCellStyle;
				dataGridViewCellStyle.ForeColor = SystemColors.GrayText;
			}
			catch
			{
				// Any failure after base construction disposes the form before rethrowing.
				base.Dispose(disposing: true);
				throw;
			}
		}
		/// <summary>
		/// Shows a given list of towers without searching: the worker runs with no argument, so
		/// DoWork returns at once and the completion handler sizes the grid from towerIds.
		/// </summary>
		public void ShowTowers(Form parent, List<ulong> towerIds)
		{
			if (!this.backgroundWorker.IsBusy)
			{
				this.startSearchInvalid = false;
				this.foundTowerIds = towerIds;
				base.MdiParent = parent;
				base.Show();
				this.backgroundWorker.RunWorkerAsync();
			}
		}
		/// <summary>
		/// Progress callbacks may come from the worker thread, so while it runs they go through
		/// ReportProgress; otherwise the bar is set directly, which assumes the caller is on the
		/// form's thread.
		/// </summary>
		virtual public void Initialised()
		{
			if (this.backgroundWorker.IsBusy)
			{
				this.backgroundWorker.ReportProgress(0);
			}
			else
			{
				this.progressBar.Value = 0;
			}
		}
		virtual public void Step(int progressPercent)
		{
			if (this.backgroundWorker.IsBusy)
			{
				this.backgroundWorker.ReportProgress(progressPercent);
			}
			else
			{
				this.progressBar.Value = progressPercent;
			}
		}
		/// <summary>
		/// While the worker runs, nothing is done here; the completion handler resets the bar
		/// instead.
		/// </summary>
		virtual public void Complete()
		{
			if (!this.backgroundWorker.IsBusy)
			{
				this.progressBar.Value = 0;
			}
		}
		private void DisposeManagedResources()
		{
			this.ReleaseUnmanagedResources();
			System.ComponentModel.IContainer container = this.components;
			if (container != null)
			{
				container.Dispose();
			}
		}
		/// <summary>
		/// Both paths free the native wrapper. The base Dispose sits in a finally block, so it
		/// still runs if the release throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeManagedResources();
					return;
				}
				finally
				{
					base.Dispose(true);
				}
			}
			try
			{
				this.ReleaseUnmanagedResources();
			}
			finally
			{
				base.Dispose(false);
			}
		}
		/// <summary>
		/// Closing is refused while a search runs; cancellation is requested, and the form must be
		/// closed again after the worker completes.
		/// </summary>
		protected void ClosingEvent(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.backgroundWorker.IsBusy) 
			{
				this.backgroundWorker.CancelAsync();
				e.Cancel = true;
			}
		}
		private void closeBtn_Click(object sender, EventArgs e)
		{
			base.Close();
		}
		private void clearBtn_Click(object sender, EventArgs e)
		{
			if (this.backgroundWorker.IsBusy)
			{
				return;
			}
			// With VirtualMode on, setting RowCount to 0 empties the grid without touching
			// foundTowerIds.
			this.towersData.RowCount = 0;
			this.towersData.Rows.Clear();
			this.ringNameEditor.Text = "";
			this.bellsEditor.Text = "";
			this.countyEditor.Text = "";
			this.cityEditor.Text = "";
			this.nameEditor.Text = "";
			this.tenorWeight.Text = "";
			this.tenorKey.Text = "";
			this.notes.Text = "";
			this.doveRef.Text = "";
			this.towerbaseReference.Text = "";
			this.towerSelector.Text = "";
			// SelectedIndex is reset as well as Text, because CreateSearchParameters reads the
			// index, not the text.
			this.towerSelector.SelectedIndex = -1;
			this.blankDoveRef.Checked = false;
			this.blankTowerbaseReference.Checked = false;
			this.bellsEqualTo.Checked = true;
			this.results.Text = "";
			this.removed.Checked = false;
			this.invalid.Checked = false;
			this.multipleRings.Checked = false;
			this.nameIncludesAka.Checked = false;
			this.cityIncludesAka.Checked = false;
			this.countyIncludesAka.Checked = false;
			this.linkedTowerSelector.Text = "";
			this.linkedTowerSelector.SelectedIndex = -1;
			this.linkedTowersOnly.Checked = false;
			// These restore the same defaults that InitializeComponent sets for these boxes.
			this.immediateLinkedTowersOnly.Checked = true;
			this.withAndWithoutPictures.Checked = true;
			this.allVenueTypes.Checked = true;
			antiClockwise.Checked = false;
			invalidPosition.Checked = false;
		}

		/// <summary>
		/// Called once per page. The first call builds printUtil from the grid, and the last page
		/// (HasMorePages false) drops it so the next print starts afresh.
		/// </summary>
		private void printTowers(object sender, System.Drawing.Printing.PrintPageEventArgs args)
		{
			if (backgroundWorker.IsBusy) 
			{
				return;
			}
			if(this.printUtil == null)
			{
				printUtil = new GenericTablePrintUtil(database, args, "Results of tower search");
				printUtil.SetObjects(towersData, false);
			}
			this.printUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
			if(!args.HasMorePages)
			{
				printUtil = null;
			}
		}
		private void copyTowersCmd_Click(object sender, System.EventArgs e)
		{
			// Copies only when cells are selected, since GetClipboardContent has nothing to give
			// otherwise.
			if(this.towersData.GetCellCount(DataGridViewElementStates.Selected) > 0)
			{
				Clipboard.SetDataObject(this.towersData.GetClipboardContent());
			}
		}
		private void statisticBtn_Click(object sender, EventArgs e)
		{
			SingleObjectStatsUI singleObjectStatsUI = new SingleObjectStatsUI(database, this.foundTowerIds, Duco.TObjectType.eTower);
			singleObjectStatsUI.MdiParent = MdiParent;
			singleObjectStatsUI.Show();
		}
		private void blankDoveRef_CheckedChanged(object sender, System.EventArgs e)
		{
			// Ticking blank clears and locks the text box, so a typed reference and the blank
			// filter are never both applied.
			this.doveRef.Enabled = !blankDoveRef.Checked;
			if (blankDoveRef.Checked)
			{
				this.doveRef.Text = "";
			}
		}
		private void blankPealBaseOrFelsteadReference_CheckedChanged(object sender, System.EventArgs e)
		{
			this.towerbaseReference.Enabled = !blankTowerbaseReference.Checked;
			if (blankTowerbaseReference.Checked)
			{
				this.towerbaseReference.Text = "";
			}
		}
		private void BellsEditor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyDown decides whether the key is numeric, and KeyPress then swallows the
			// character. Pasted text can still get through; a non-number then fails to parse, and
			// no bells filter is added.
			this.nonNumberEntered = !DucoUIUtils.NumericKey(ref e, Control.ModifierKeys);
		}
		private void BellsEditor_KeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (this.nonNumberEntered == true)
			{
				e.Handled = true;
			}
		}

		private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			this.progressBar.Value = e.ProgressPercentage;
		}

		private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// RowCount is set only here, once the worker has finished filling the list; the grid
			// then asks CellValueNeeded for each shown cell.
			this.searchBtn.Enabled = true;
			this.towersData.RowCount = this.foundTowerIds.Count;
			progressBar.Value = 0;
			this.results.Text = Convert.ToString(this.foundTowerIds.Count);
			if(this.foundTowerIds.Count == 0)
			{
				SoundUtils.PlayErrorSound();
			}
			else
			{
				SoundUtils.PlayFinishedSound();
			}
		}

		/// <summary>
		/// Widens columns to fit the rows now on screen but never narrows them; auto-size is
		/// switched off so the widths hold. Example: a column 41 wide whose shown cells need 80
		/// becomes 80, and rows needing only 60 later leave it at 80.
		/// </summary>
		private void towersData_Scroll(object sender, ScrollEventArgs e)
		{
			this.towersData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
			foreach (DataGridViewColumn dataGridViewColumn in this.towersData.Columns)
			{
				int preferredWidth = dataGridViewColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.DisplayedCells, true);
				int width = dataGridViewColumn.Width;
				if (preferredWidth > width)
				{
					dataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
					dataGridViewColumn.Width = preferredWidth;
				}
			}
		}

		private void TowerSearchUI_Scroll(object sender, ScrollEventArgs e)
		{
			// A scroll of the form reuses the grid's column widening.
			this.towersData_Scroll(sender, new ScrollEventArgs(ScrollEventType.EndScroll, 0));
		}

		private void nameOrCity_CheckedChanged(object sender, EventArgs e)
		{
			// When checked, the name text is also matched against the town, so the town field and
			// its AKA box are disabled and the town filter is skipped.
			this.cityEditor.Enabled = !this.nameOrCity.Checked;
			this.cityIncludesAka.Enabled = !this.nameOrCity.Checked;
		}

		/// <summary>The tower the towers found are measured from and sorted by, when one is chosen; else null.</summary>
		private TowerData distanceFrom;

		private unsafe void ReleaseUnmanagedResources()
		{
			ProgressCallbackWrapper.__Delete(this.progressWrapper);
			this.progressWrapper = null;
		}

		/// <summary>
		/// The ulong ids kept in the lists are narrowed to uint for the lookup.
		/// </summary>
		private unsafe TowerData FindTower(ulong towerId) => (TowerData)database.Database()->towers.Data.FindObject((uint)towerId);

		/// <summary>
		/// Offers the names, towns and counties the towers have, and the towers to measure from or
		/// to be linked to; opened for towers with errors, it searches for them at once.
		/// </summary>
		private unsafe void TowerSearchUI_Load(object sender, EventArgs e)
		{
			base.Icon = SystemDefaultIcon.DefaultSystemIcon();
			List<TowerData> towers = database.Database()->towers.Data.Bodies<TowerData>().ToList();
			// Builds the distinct, sorted, non-blank values of one field. Example: names "St
			// Mary", " " and "St Mary" give the single item "St Mary".
			Func<Func<TowerData, string>, object[]> texts = field => towers.Select(field).Where(text => text.Trim().Length > 0).Distinct().OrderBy(text => text).ToArray<object>();
			this.nameEditor.Items.AddRange(texts(tower => tower.name));
			this.cityEditor.Items.AddRange(texts(tower => tower.city));
			this.countyEditor.Items.AddRange(texts(tower => tower.county));
			ObjectId id = new ObjectId();
			for (bool found = database.FirstTower(&id, false); found; found = database.NextTower(&id, true, false))
			{
				// Each call adds one option to towerSelector and its id to allTowerIds, which
				// keeps index and id in step.
				DatabaseGenUtils.AddTowerOption(this.towerSelector, &id, this.allTowerIds, database);
			}
			// The linked tower picker takes the same items in the same order, so its indices map
			// through allTowerIds too.
			this.linkedTowerSelector.Items.AddRange(this.towerSelector.Items.Cast<object>().ToArray());
			this.towersData.ContextMenuStrip.Items.Add(new ToolStripMenuItem("Print summary", null, this.printSummaryCmd_Click) { Name = "printSummaryCmd" });
			if (this.startSearchInvalid)
			{
				// Ticking the error box before searching makes the search add the error predicate
				// and show the error column.
				this.invalid.Checked = true;
				this.searchBtn_Click(sender, e);
			}
		}

		/// <summary>Only one search at a time: the worker owns the search handed to it, and frees it.</summary>
		private unsafe void searchBtn_Click(object sender, EventArgs e)
		{
			if (this.backgroundWorker.IsBusy)
			{
				return;
			}
			this.searchBtn.Enabled = false;
			// A fresh list and a zero row count keep the grid from reading ids while the worker
			// adds to them.
			this.foundTowerIds = new List<ulong>();
			this.towersData.RowCount = 0;
			this.results.Text = "";
			// Allocated natively here and freed by DoWork in its finally block, whether or not the
			// search succeeds.
			DatabaseSearch* search = (DatabaseSearch*)Module1.@new((ulong)sizeof(DatabaseSearch));
			*search = new DatabaseSearch(database.Database());
			this.CreateSearchParameters(search);
			// Must come after CreateSearchParameters, which sets distanceFrom.
			this.distanceColumn.Visible = this.distanceFrom != null;
			this.errorColumn.Visible = this.invalid.Checked;
			this.backgroundWorker.RunWorkerAsync(new SearchUIArgs { search = search });
		}

		/// <summary>Adds to the search an argument for each field filled in and each box ticked; with none, every tower is found.</summary>
		private unsafe void CreateSearchParameters(DatabaseSearch* search)
		{
			DatabaseSearchData arguments = search->Data;
			ObjectDatabaseData towers = database.Database()->towers.Data;
			Action<Func<TowerData, bool>> add = arguments.AddArgument;
			Func<string, string, bool> contains = DatabaseSearchData.Contains;
			// Text is trimmed, so a field holding only spaces adds no filter.
			string name = nameEditor.Text.Trim(), city = cityEditor.Text.Trim(), county = countyEditor.Text.Trim(), ringName = ringNameEditor.Text.Trim(), weight = tenorWeight.Text.Trim(), key = tenorKey.Text.Trim(), notesText = notes.Text.Trim(), dove = doveRef.Text.Trim(), towerbase = towerbaseReference.Text.Trim();
			// Control states are copied into locals, so the predicates, which run on the worker
			// thread, never read the controls.
			bool nameAka = nameIncludesAka.Checked, cityAka = cityIncludesAka.Checked, countyAka = countyIncludesAka.Checked, andCity = nameOrCity.Checked;
			uint bells;
			if (name.Length > 0)
				add(tower => contains(tower.name, name) || (nameAka && contains(tower.alsoKnownAs, name)) || (andCity && contains(tower.city, name)));
			if (city.Length > 0 && !andCity)
				add(tower => contains(tower.city, city) || (cityAka && contains(tower.alsoKnownAs, city)));
			if (county.Length > 0)
				add(tower => contains(tower.county, county) || (countyAka && contains(tower.alsoKnownAs, county)));
			if (uint.TryParse(bellsEditor.Text.Trim(), out bells))
			{
				// Maps the radio buttons to the sign of a comparison. Example: with "Less than"
				// and 8, a tower of 6 compares negative, giving -1, which matches; a tower of 8
				// gives 0 and is dropped.
				int sign = bellsLessThan.Checked ? -1 : bellsMoreThan.Checked ? 1 : 0;
				add(tower => Math.Sign(tower.noOfBells.CompareTo(bells)) == sign);
			}
			if (ringName.Length > 0)
				add(tower => tower.rings.Any(ring => contains(ring.name, ringName)));
			if (multipleRings.Checked)
				add(tower => tower.rings.Count > 1);
			if (specialBells.Checked)
				add(tower => tower.bellNames.Any(type => type != (uint)TRenameBellType.ERenameNormal));
			// Towers without a tenor ring fail the weight and key filters instead of throwing.
			if (weight.Length > 0)
				add(tower => tower.TenorRing() != null && contains(tower.TenorRing().tenorWeight, weight));
			if (key.Length > 0)
				add(tower => tower.TenorRing() != null && contains(tower.TenorRing().tenorKey, key));
			// With "Both" selected, neither box is checked and no venue filter is added.
			if (towerBells.Checked || handbells.Checked)
			{
				bool hand = handbells.Checked;
				add(tower => tower.handbell == hand);
			}
			if (antiClockwise.Checked)
				add(tower => tower.antiClockwise);
			if (linkedTowerSelector.SelectedIndex >= 0)
				add(arguments.LinkedTowers((uint)allTowerIds[linkedTowerSelector.SelectedIndex], immediateLinkedTowersOnly.Checked).Contains);
			if (linkedTowersOnly.Checked)
			{
				// Collects every tower that some other tower links to. Example: if A links to B, A
				// matches by its own link and B matches because it is in this set.
				HashSet<RingingObject> linkedTo = new HashSet<RingingObject>(towers.Bodies<TowerData>().Select(tower => towers.FindObject(tower.linkedTowerId)).Where(tower => tower != null));
				add(tower => tower.linkedTowerId != ObjectId.InvalidId || linkedTo.Contains(tower));
			}
			if (dove.Length > 0)
				add(tower => contains(tower.doveReference, dove));
			if (blankDoveRef.Checked)
				add(tower => tower.doveReference.Trim().Length == 0);
			if (towerbase.Length > 0)
				add(tower => contains(tower.towerbaseId, towerbase));
			if (blankTowerbaseReference.Checked)
				add(tower => tower.towerbaseId.Trim().Length == 0);
			if (hasPicture.Checked || doesNotHavePicture.Checked)
			{
				bool picture = hasPicture.Checked;
				add(tower => (tower.pictureId != ObjectId.InvalidId) == picture);
			}
			if (notesText.Length > 0)
				add(tower => contains(tower.notes, notesText));
			if (removed.Checked)
				add(tower => tower.removed);
			if (invalid.Checked)
				add(tower => tower.ErrorString().Length > 0);
			if (invalidPosition.Checked)
				add(tower => !tower.HasPosition());
			// distanceFrom is set here on the UI thread and read later by DoWork and
			// CellValueNeeded. Towers whose distance comes back NaN are dropped, so the sort and
			// the distance column only ever see numbers.
			TowerData from = distanceFrom = towerSelector.SelectedIndex >= 0 ? FindTower((ulong)allTowerIds[towerSelector.SelectedIndex]) : null;
			if (from != null)
				add(tower => !double.IsNaN(from.DistanceTo(tower)));
		}

		/// <summary>
		/// Runs the search handed over, nearest first when measuring from a tower, and frees it.
		/// Started by ShowTowers, it has no search: the towers are given.
		/// </summary>
		private unsafe void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			SearchUIArgs args = e.Argument as SearchUIArgs;
			if (args == null)
			{
				return;
			}
			AssociationIdList* found = AssociationIdList.Create();
			try
			{
				// The search reports progress through the wrapper, which calls Step, which goes
				// through ReportProgress to the bar.
				args.search->Data.Search((ProgressCallback*)progressWrapper, found, TObjectType.kTower);
				IEnumerable<uint> ids = found->Data;
				if (distanceFrom != null)
					ids = ids.OrderBy(id => distanceFrom.DistanceTo(FindTower(id)));
				foundTowerIds.AddRange(ids.Select(id => (ulong)id));
			}
			finally
			{
				// Frees the result list and the search handed over by searchBtn_Click, even when
				// the search throws.
				AssociationIdList.Delete(found);
				args.search->Dispose();
				Module1.delete(args.search, (ulong)sizeof(DatabaseSearch));
			}
		}

		/// <summary>The text of a cell of the virtual grid, from the tower found for its row; a removed tower is greyed.</summary>
		private unsafe void towersData_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			// Rows beyond the list get no value.
			TowerData tower = e.RowIndex < foundTowerIds.Count ? FindTower(foundTowerIds[e.RowIndex]) : null;
			if (tower == null)
			{
				return;
			}
			Ring tenor = tower.TenorRing();
			List<PealData> performances = database.Database()->Data.PerformancesIn((uint)foundTowerIds[e.RowIndex]);
			// The order of these values must match the order of the grid's columns, since the
			// column index picks the entry. The first and last entries of the performance list
			// give the two dates, or blanks when there are none. Distance is shown to one decimal,
			// so 3.456 shows as 3.5.
			object[] values = { tower.name, tower.city, tower.county, tower.handbell ? "H" : "T", tower.noOfBells, tenor?.tenorWeight, tenor?.tenorKey, tower.doveReference,
				performances.Count > 0 ? performances.First().date.ToDateTime().ToShortDateString() : "", performances.Count > 0 ? performances.Last().date.ToDateTime().ToShortDateString() : "",
				distanceFrom == null ? "" : distanceFrom.DistanceTo(tower).ToString("0.0"), tower.ErrorString() };
			e.Value = values[e.ColumnIndex];
			// The shared style is compared by reference, so it is assigned only once per removed
			// row.
			if (tower.removed && towersData.Rows[e.RowIndex].DefaultCellStyle != removedTowerStyle)
			{
				towersData.Rows[e.RowIndex].DefaultCellStyle = removedTowerStyle;
			}
		}

		/// <summary>There is no tower window: a tower found opens the renaming of its bells, which saves the tower.</summary>
		private void towersData_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// The header row (-1) and rows past the list are ignored.
			if (e.RowIndex >= 0 && e.RowIndex < foundTowerIds.Count)
			{
				RenameBellsUI.RenameTowerBells(database, (uint)foundTowerIds[e.RowIndex], this);
				// Invalidating the row makes the grid ask for its values again after the rename.
				this.towersData.InvalidateRow(e.RowIndex);
			}
		}

		/// <summary>Renames the bells of the tower in the current row, as a double click does; false where no row is current.</summary>
		public bool RenameBells()
		{
			// With no current cell, -1 is passed, which the double-click guard ignores.
			int row = this.towersData.CurrentCell == null ? -1 : this.towersData.CurrentCell.RowIndex;
			this.towersData_CellDoubleClick(this, new DataGridViewCellEventArgs(0, row));
			return row >= 0;
		}

		/// <summary>Changes a field of the towers found, with the progress shown here.</summary>
		private unsafe void updateBtn_Click(object sender, EventArgs e)
		{
			if (this.backgroundWorker.IsBusy || this.foundTowerIds.Count == 0)
			{
				SoundUtils.PlayErrorSound();
				return;
			}
			// The native wrapper is passed on, so the dialog's progress shows on this form's bar.
			// The modal dialog is disposed when it closes.
			using (SearchAndReplaceUI update = new SearchAndReplaceUI(database, this.progressWrapper, this.foundTowerIds, TObjectType.eTower))
			{
				update.ShowDialog(this);
			}
		}

		private void printBtn_Click(object sender, EventArgs e)
		{
			PrintDocument document = new PrintDocument();
			document.PrintPage += this.printTowers;
			DucoUIUtils.PrintOrPreview(database, document, this);
		}

		/// <summary>Prints the summary of the tower in the current row.</summary>
		private void printSummaryCmd_Click(object sender, EventArgs e)
		{
			if (this.towersData.CurrentCell == null)
			{
				return;
			}
			// The id is read at click time and captured, so later changes to the selection do not
			// alter what is printed.
			uint towerId = (uint)foundTowerIds[this.towersData.CurrentCell.RowIndex];
			PrintDocument document = new PrintDocument();
			document.PrintPage += (printer, args) => this.PrintSummaryPage(towerId, args, ((PrintDocument)printer).PrinterSettings);
			DucoUIUtils.PrintOrPreview(database, document, this);
		}

		private unsafe void PrintSummaryPage(uint towerId, PrintPageEventArgs args, PrinterSettings settings)
		{
			ObjectId id = new ObjectId(towerId);
			// Each page builds and disposes its own summary printer.
			using (PrintTowerSummaryUtil printUtil = new PrintTowerSummaryUtil(database, args, &id))
			{
				printUtil.printObject(args, settings);
			}
		}

		/// <summary>
		/// Lays out the form; the grid runs in VirtualMode, so CellValueNeeded supplies all its
		/// text. Its twelve columns must stay in the order of the values array in CellValueNeeded.
		/// The distance and error columns start hidden, and the town editor starts disabled to
		/// match the checked name-and-town box.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.GroupBox containingGrp;
			System.Windows.Forms.Panel resultsPanel;
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
			System.Windows.Forms.TabPage bellsTab;
			System.Windows.Forms.GroupBox positionGroup;
			System.Windows.Forms.GroupBox notesGroup;
			System.Windows.Forms.GroupBox picturesGroup;
			System.Windows.Forms.TabControl tabbedControl;
			System.Windows.Forms.TabPage otherPage;
			System.Windows.Forms.GroupBox tenorGroup;
			System.Windows.Forms.GroupBox ringsGroup;
			System.Windows.Forms.GroupBox bellsGroup;
			System.Windows.Forms.TabPage linkedTowersPage;
			System.Windows.Forms.GroupBox towerTypeGroup;
			System.Windows.Forms.Button closeBtn;
			System.Windows.Forms.GroupBox doveGroup;
			System.Windows.Forms.GroupBox towerbaseIdGroup;
			System.Windows.Forms.TabPage webLinksPage;
			System.Windows.Forms.GroupBox linkedTowersGrp;
			System.Windows.Forms.TabPage namePage;
			System.Windows.Forms.Button printBtn;
			System.Windows.Forms.Label resultsLbl;
			System.Windows.Forms.Label towerSelectorLbl;
			System.Windows.Forms.Label notesLbl;
			System.Windows.Forms.Label tenorWeightLbl;
			System.Windows.Forms.Label tenorKeyLbl;
			System.Windows.Forms.Label ringNameLbl;
			System.Windows.Forms.Label countyLbl;
			System.Windows.Forms.Label townLbl;
			System.Windows.Forms.Label nameLbl;
			System.Windows.Forms.ContextMenuStrip copyTowerDataCmd;
			System.Windows.Forms.ToolStripMenuItem copyTowersCmd;
			System.Windows.Forms.ToolTip toolTip;
			System.Windows.Forms.ToolStripItem[] copyMenuItems;
			DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			this.towersData = new System.Windows.Forms.DataGridView();
			this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.towerBellsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.BellsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.TenorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.KeyColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DoveRefColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.FirstPealColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lastPealDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.distanceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.errorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.nameOrCity = new System.Windows.Forms.CheckBox();
			this.nameEditor = new System.Windows.Forms.ComboBox();
			this.cityEditor = new System.Windows.Forms.ComboBox();
			this.countyEditor = new System.Windows.Forms.ComboBox();
			this.nameIncludesAka = new System.Windows.Forms.CheckBox();
			this.cityIncludesAka = new System.Windows.Forms.CheckBox();
			this.countyIncludesAka = new System.Windows.Forms.CheckBox();
			this.antiClockwise = new System.Windows.Forms.CheckBox();
			this.allVenueTypes = new System.Windows.Forms.RadioButton();
			this.handbells = new System.Windows.Forms.RadioButton();
			this.towerBells = new System.Windows.Forms.RadioButton();
			this.bellsMoreThan = new System.Windows.Forms.RadioButton();
			this.bellsEqualTo = new System.Windows.Forms.RadioButton();
			this.bellsLessThan = new System.Windows.Forms.RadioButton();
			this.bellsEditor = new System.Windows.Forms.TextBox();
			this.ringNameEditor = new System.Windows.Forms.TextBox();
			this.multipleRings = new System.Windows.Forms.CheckBox();
			this.specialBells = new System.Windows.Forms.CheckBox();
			this.tenorKey = new System.Windows.Forms.TextBox();
			this.tenorWeight = new System.Windows.Forms.TextBox();
			this.linkedTowersOnly = new System.Windows.Forms.CheckBox();
			this.immediateLinkedTowersOnly = new System.Windows.Forms.CheckBox();
			this.linkedTowerSelector = new System.Windows.Forms.ComboBox();
			this.blankTowerbaseReference = new System.Windows.Forms.CheckBox();
			this.towerbaseReference = new System.Windows.Forms.TextBox();
			this.blankDoveRef = new System.Windows.Forms.CheckBox();
			this.doveRef = new System.Windows.Forms.TextBox();
			this.withAndWithoutPictures = new System.Windows.Forms.RadioButton();
			this.doesNotHavePicture = new System.Windows.Forms.RadioButton();
			this.hasPicture = new System.Windows.Forms.RadioButton();
			this.notes = new System.Windows.Forms.TextBox();
			this.removed = new System.Windows.Forms.CheckBox();
			this.invalid = new System.Windows.Forms.CheckBox();
			this.towerSelector = new System.Windows.Forms.ComboBox();
			this.statisticBtn = new System.Windows.Forms.Button();
			this.updateBtn = new System.Windows.Forms.Button();
			this.clearBtn = new System.Windows.Forms.Button();
			this.results = new System.Windows.Forms.TextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.searchBtn = new System.Windows.Forms.Button();
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.invalidPosition = new System.Windows.Forms.CheckBox();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			copyTowerDataCmd = new System.Windows.Forms.ContextMenuStrip(this.components);
			copyTowersCmd = new System.Windows.Forms.ToolStripMenuItem();
			tabbedControl = new System.Windows.Forms.TabControl();
			namePage = new System.Windows.Forms.TabPage();
			containingGrp = new System.Windows.Forms.GroupBox();
			nameLbl = new System.Windows.Forms.Label();
			townLbl = new System.Windows.Forms.Label();
			countyLbl = new System.Windows.Forms.Label();
			bellsTab = new System.Windows.Forms.TabPage();
			towerTypeGroup = new System.Windows.Forms.GroupBox();
			bellsGroup = new System.Windows.Forms.GroupBox();
			ringsGroup = new System.Windows.Forms.GroupBox();
			ringNameLbl = new System.Windows.Forms.Label();
			tenorGroup = new System.Windows.Forms.GroupBox();
			tenorKeyLbl = new System.Windows.Forms.Label();
			tenorWeightLbl = new System.Windows.Forms.Label();
			linkedTowersPage = new System.Windows.Forms.TabPage();
			linkedTowersGrp = new System.Windows.Forms.GroupBox();
			webLinksPage = new System.Windows.Forms.TabPage();
			towerbaseIdGroup = new System.Windows.Forms.GroupBox();
			doveGroup = new System.Windows.Forms.GroupBox();
			otherPage = new System.Windows.Forms.TabPage();
			picturesGroup = new System.Windows.Forms.GroupBox();
			notesGroup = new System.Windows.Forms.GroupBox();
			notesLbl = new System.Windows.Forms.Label();
			positionGroup = new System.Windows.Forms.GroupBox();
			towerSelectorLbl = new System.Windows.Forms.Label();
			resultsPanel = new System.Windows.Forms.Panel();
			printBtn = new System.Windows.Forms.Button();
			resultsLbl = new System.Windows.Forms.Label();
			closeBtn = new System.Windows.Forms.Button();
			toolTip = new System.Windows.Forms.ToolTip(this.components);
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.towersData)).BeginInit();
			copyTowerDataCmd.SuspendLayout();
			tabbedControl.SuspendLayout();
			namePage.SuspendLayout();
			containingGrp.SuspendLayout();
			bellsTab.SuspendLayout();
			towerTypeGroup.SuspendLayout();
			bellsGroup.SuspendLayout();
			ringsGroup.SuspendLayout();
			tenorGroup.SuspendLayout();
			linkedTowersPage.SuspendLayout();
			linkedTowersGrp.SuspendLayout();
			webLinksPage.SuspendLayout();
			towerbaseIdGroup.SuspendLayout();
			doveGroup.SuspendLayout();
			otherPage.SuspendLayout();
			picturesGroup.SuspendLayout();
			notesGroup.SuspendLayout();
			positionGroup.SuspendLayout();
			resultsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(towersData, 0, 1);
			tableLayoutPanel1.Controls.Add(tabbedControl, 0, 0);
			tableLayoutPanel1.Controls.Add(resultsPanel, 0, 2);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
			tableLayoutPanel1.Size = new System.Drawing.Size(837, 369);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// towersData
			// 
			this.towersData.AllowUserToAddRows = false;
			this.towersData.AllowUserToDeleteRows = false;
			this.towersData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this.towersData.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.towersData.Columns.AddRange(new DataGridViewColumn[] {
            this.NameColumn, 
            this.CityColumn, 
            this.CountColumn, 
            this.towerBellsColumn,
            this.BellsColumn, 
            this.TenorColumn, 
            this.KeyColumn, 
            this.DoveRefColumn, 
            this.FirstPealColumn, 
            this.lastPealDateColumn, 
            this.distanceColumn, 
            this.errorColumn});
			this.towersData.ContextMenuStrip = copyTowerDataCmd;
			this.towersData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.towersData.Location = new System.Drawing.Point(3, 152);
			this.towersData.Name = "towersData";
			this.towersData.ReadOnly = true;
			this.towersData.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
			this.towersData.Size = new System.Drawing.Size(831, 180);
			this.towersData.TabIndex = 1;
			this.towersData.VirtualMode = true;
			this.towersData.CellDoubleClick += new DataGridViewCellEventHandler(this.towersData_CellDoubleClick);
			this.towersData.CellValueNeeded += new DataGridViewCellValueEventHandler(this.towersData_CellValueNeeded);
			this.towersData.Scroll += new ScrollEventHandler(this.towersData_Scroll);
			// 
			// NameColumn
			// 
			this.NameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.NameColumn.DefaultCellStyle = dataGridViewCellStyle1;
			this.NameColumn.HeaderText = "Name";
			this.NameColumn.Name = "NameColumn";
			this.NameColumn.ReadOnly = true;
			this.NameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.NameColumn.Width = 41;
			// 
			// CityColumn
			// 
			this.CityColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.CityColumn.DefaultCellStyle = dataGridViewCellStyle2;
			this.CityColumn.HeaderText = "City";
			this.CityColumn.Name = "CityColumn";
			this.CityColumn.ReadOnly = true;
			this.CityColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.CityColumn.Width = 30;
			// 
			// CountColumn
			// 
			this.CountColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.CountColumn.DefaultCellStyle = dataGridViewCellStyle3;
			this.CountColumn.HeaderText = "County";
			this.CountColumn.Name = "CountColumn";
			this.CountColumn.ReadOnly = true;
			this.CountColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.CountColumn.Width = 46;
			// 
			// towerBellsColumn
			// 
			this.towerBellsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.towerBellsColumn.HeaderText = "T";
			this.towerBellsColumn.Name = "towerBellsColumn";
			this.towerBellsColumn.ReadOnly = true;
			this.towerBellsColumn.Width = 25;
			// 
			// BellsColumn
			// 
			this.BellsColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.BellsColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.BellsColumn.HeaderText = "Bells";
			this.BellsColumn.Name = "BellsColumn";
			this.BellsColumn.ReadOnly = true;
			this.BellsColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.BellsColumn.Width = 35;
			// 
			// TenorColumn
			// 
			this.TenorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.TenorColumn.DefaultCellStyle = dataGridViewCellStyle5;
			this.TenorColumn.HeaderText = "Tenor";
			this.TenorColumn.Name = "TenorColumn";
			this.TenorColumn.ReadOnly = true;
			this.TenorColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.TenorColumn.Width = 50;
			// 
			// KeyColumn
			// 
			this.KeyColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.KeyColumn.DefaultCellStyle = dataGridViewCellStyle6;
			this.KeyColumn.HeaderText = "Key";
			this.KeyColumn.MinimumWidth = 30;
			this.KeyColumn.Name = "KeyColumn";
			this.KeyColumn.ReadOnly = true;
			this.KeyColumn.Width = 30;
			// 
			// DoveRefColumn
			// 
			this.DoveRefColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.DoveRefColumn.DefaultCellStyle = dataGridViewCellStyle7;
			this.DoveRefColumn.HeaderText = "Dove";
			this.DoveRefColumn.MinimumWidth = 50;
			this.DoveRefColumn.Name = "DoveRefColumn";
			this.DoveRefColumn.ReadOnly = true;
			this.DoveRefColumn.Width = 50;
			// 
			// FirstPealColumn
			// 
			this.FirstPealColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.FirstPealColumn.DefaultCellStyle = dataGridViewCellStyle8;
			this.FirstPealColumn.HeaderText = "First performance";
			this.FirstPealColumn.MinimumWidth = 25;
			this.FirstPealColumn.Name = "FirstPealColumn";
			this.FirstPealColumn.ReadOnly = true;
			this.FirstPealColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.FirstPealColumn.Width = 94;
			// 
			// lastPealDateColumn
			// 
			this.lastPealDateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.lastPealDateColumn.HeaderText = "Last Performance";
			this.lastPealDateColumn.Name = "lastPealDateColumn";
			this.lastPealDateColumn.ReadOnly = true;
			this.lastPealDateColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.lastPealDateColumn.Width = 96;
			// 
			// distanceColumn
			// 
			this.distanceColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.distanceColumn.DefaultCellStyle = dataGridViewCellStyle9;
			this.distanceColumn.HeaderText = "Distance";
			this.distanceColumn.MinimumWidth = 25;
			this.distanceColumn.Name = "distanceColumn";
			this.distanceColumn.ReadOnly = true;
			this.distanceColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.distanceColumn.Visible = false;
			// 
			// errorColumn
			// 
			this.errorColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.errorColumn.DefaultCellStyle = dataGridViewCellStyle10;
			this.errorColumn.HeaderText = "Error";
			this.errorColumn.MinimumWidth = 25;
			this.errorColumn.Name = "errorColumn";
			this.errorColumn.ReadOnly = true;
			this.errorColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.errorColumn.Visible = false;
			// 
			// copyTowerDataCmd
			// 
			copyMenuItems = new System.Windows.Forms.ToolStripItem[] {
            copyTowersCmd};
			copyTowerDataCmd.Items.AddRange(copyMenuItems);
			copyTowerDataCmd.Name = "copyTowerDataCmd";
			copyTowerDataCmd.Size = new System.Drawing.Size(103, 26);
			copyTowerDataCmd.Text = "Copy";
			// 
			// copyTowersCmd
			// 
			copyTowersCmd.Name = "copyTowersCmd";
			copyTowersCmd.Size = new System.Drawing.Size(102, 22);
			copyTowersCmd.Text = "Copy";
			copyTowersCmd.Click += new System.EventHandler(this.copyTowersCmd_Click);
			// 
			// tabbedControl
			// 
			tabbedControl.Controls.Add(namePage);
			tabbedControl.Controls.Add(bellsTab);
			tabbedControl.Controls.Add(linkedTowersPage);
			tabbedControl.Controls.Add(webLinksPage);
			tabbedControl.Controls.Add(otherPage);
			tabbedControl.Dock = System.Windows.Forms.DockStyle.Fill;
			tabbedControl.Location = new System.Drawing.Point(1, 1);
			tabbedControl.Margin = new System.Windows.Forms.Padding(1);
			tabbedControl.Name = "tabbedControl";
			tabbedControl.SelectedIndex = 0;
			tabbedControl.Size = new System.Drawing.Size(835, 147);
			tabbedControl.TabIndex = 0;
			// 
			// namePage
			// 
			namePage.Controls.Add(containingGrp);
			namePage.Location = new System.Drawing.Point(4, 22);
			namePage.Name = "namePage";
			namePage.Padding = new System.Windows.Forms.Padding(3);
			namePage.Size = new System.Drawing.Size(827, 121);
			namePage.TabIndex = 0;
			namePage.Text = "Name and details";
			namePage.UseVisualStyleBackColor = true;
			// 
			// containingGrp
			// 
			containingGrp.Controls.Add(this.nameOrCity);
			containingGrp.Controls.Add(nameLbl);
			containingGrp.Controls.Add(townLbl);
			containingGrp.Controls.Add(countyLbl);
			containingGrp.Controls.Add(this.nameEditor);
			containingGrp.Controls.Add(this.cityEditor);
			containingGrp.Controls.Add(this.countyEditor);
			containingGrp.Controls.Add(this.nameIncludesAka);
			containingGrp.Controls.Add(this.cityIncludesAka);
			containingGrp.Controls.Add(this.countyIncludesAka);
			containingGrp.Location = new System.Drawing.Point(3, 3);
			containingGrp.Name = "nameGroup";
			containingGrp.Size = new System.Drawing.Size(747, 112);
			containingGrp.TabIndex = 0;
			containingGrp.TabStop = false;
			containingGrp.Text = "Tower name";
			// 
			// nameOrCity
			// 
			this.nameOrCity.AutoSize = true;
			this.nameOrCity.Checked = true;
			this.nameOrCity.CheckState = CheckState.Checked;
			this.nameOrCity.Location = new System.Drawing.Point(9, 83);
			this.nameOrCity.Name = "nameOrCity";
			this.nameOrCity.Size = new System.Drawing.Size(133, 17);
			this.nameOrCity.TabIndex = 9;
			this.nameOrCity.Text = "Check name and town";
			this.nameOrCity.UseVisualStyleBackColor = true;
			this.nameOrCity.CheckedChanged += new EventHandler(this.nameOrCity_CheckedChanged);
			// 
			// nameLbl
			// 
			nameLbl.AutoSize = true;
			nameLbl.Location = new System.Drawing.Point(6, 16);
			nameLbl.Name = "nameLbl";
			nameLbl.Size = new System.Drawing.Size(91, 13);
			nameLbl.TabIndex = 0;
			nameLbl.Text = "Name/Dedication";
			// 
			// townLbl
			// 
			townLbl.AutoSize = true;
			townLbl.Location = new System.Drawing.Point(272, 16);
			townLbl.Name = "townLbl";
			townLbl.Size = new System.Drawing.Size(34, 13);
			townLbl.TabIndex = 1;
			townLbl.Text = "Town";
			// 
			// countyLbl
			// 
			countyLbl.AutoSize = true;
			countyLbl.Location = new System.Drawing.Point(513, 16);
			countyLbl.Name = "countyLbl";
			countyLbl.Size = new System.Drawing.Size(40, 13);
			countyLbl.TabIndex = 2;
			countyLbl.Text = "County";
			// 
			// nameEditor
			// 
			this.nameEditor.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.nameEditor.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.nameEditor.FormattingEnabled = true;
			this.nameEditor.Location = new System.Drawing.Point(9, 32);
			this.nameEditor.Name = "nameEditor";
			this.nameEditor.Size = new System.Drawing.Size(260, 21);
			this.nameEditor.TabIndex = 3;
			// 
			// cityEditor
			// 
			this.cityEditor.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.cityEditor.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.cityEditor.Enabled = false;
			this.cityEditor.FormattingEnabled = true;
			this.cityEditor.Location = new System.Drawing.Point(275, 32);
			this.cityEditor.Name = "cityEditor";
			this.cityEditor.Size = new System.Drawing.Size(235, 21);
			this.cityEditor.TabIndex = 4;
			// 
			// countyEditor
			// 
			this.countyEditor.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.countyEditor.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.countyEditor.FormattingEnabled = true;
			this.countyEditor.Location = new System.Drawing.Point(516, 32);
			this.countyEditor.Name = "countyEditor";
			this.countyEditor.Size = new System.Drawing.Size(216, 21);
			this.countyEditor.TabIndex = 5;
			// 
			// nameIncludesAka
			// 
			this.nameIncludesAka.AutoSize = true;
			this.nameIncludesAka.Checked = true;
			this.nameIncludesAka.CheckState = CheckState.Checked;
			this.nameIncludesAka.Location = new System.Drawing.Point(9, 59);
			this.nameIncludesAka.Name = "nameIncludesAka";
			this.nameIncludesAka.Size = new System.Drawing.Size(132, 17);
			this.nameIncludesAka.TabIndex = 6;
			this.nameIncludesAka.Text = "Also check tower AKA";
			this.nameIncludesAka.UseVisualStyleBackColor = true;
			// 
			// cityIncludesAka
			// 
			this.cityIncludesAka.AutoSize = true;
			this.cityIncludesAka.Enabled = false;
			this.cityIncludesAka.Location = new System.Drawing.Point(275, 59);
			this.cityIncludesAka.Name = "cityIncludesAka";
			this.cityIncludesAka.Size = new System.Drawing.Size(132, 17);
			this.cityIncludesAka.TabIndex = 7;
			this.cityIncludesAka.Text = "Also check tower AKA";
			this.cityIncludesAka.UseVisualStyleBackColor = true;
			// 
			// countyIncludesAka
			// 
			this.countyIncludesAka.AutoSize = true;
			this.countyIncludesAka.Location = new System.Drawing.Point(516, 59);
			this.countyIncludesAka.Name = "countyIncludesAka";
			this.countyIncludesAka.Size = new System.Drawing.Size(132, 17);
			this.countyIncludesAka.TabIndex = 8;
			this.countyIncludesAka.Text = "Also check tower AKA";
			this.countyIncludesAka.UseVisualStyleBackColor = true;
			// 
			// bellsTab
			// 
			bellsTab.Controls.Add(this.antiClockwise);
			bellsTab.Controls.Add(towerTypeGroup);
			bellsTab.Controls.Add(bellsGroup);
			bellsTab.Controls.Add(ringsGroup);
			bellsTab.Controls.Add(tenorGroup);
			bellsTab.Location = new System.Drawing.Point(4, 22);
			bellsTab.Name = "bellsPage";
			bellsTab.Padding = new System.Windows.Forms.Padding(3);
			bellsTab.Size = new System.Drawing.Size(827, 121);
			bellsTab.TabIndex = 0;
			bellsTab.Text = "Bells";
			bellsTab.UseVisualStyleBackColor = true;
			// 
			// antiClockwise
			// 
			this.antiClockwise.AutoSize = true;
			this.antiClockwise.Location = new System.Drawing.Point(627, 24);
			this.antiClockwise.Name = "antiClockwise";
			this.antiClockwise.Size = new System.Drawing.Size(95, 17);
			this.antiClockwise.TabIndex = 28;
			this.antiClockwise.Text = "Anti Clockwise";
			this.antiClockwise.UseVisualStyleBackColor = true;
			// 
			// towerTypeGroup
			// 
			towerTypeGroup.Controls.Add(this.allVenueTypes);
			towerTypeGroup.Controls.Add(this.handbells);
			towerTypeGroup.Controls.Add(this.towerBells);
			towerTypeGroup.Location = new System.Drawing.Point(7, 6);
			towerTypeGroup.Name = "towerTypeGroup";
			towerTypeGroup.Size = new System.Drawing.Size(82, 97);
			towerTypeGroup.TabIndex = 4;
			towerTypeGroup.TabStop = false;
			towerTypeGroup.Text = "Venue type";
			// 
			// allVenueTypes
			// 
			this.allVenueTypes.AutoSize = true;
			this.allVenueTypes.Location = new System.Drawing.Point(7, 66);
			this.allVenueTypes.Name = "allVenueTypes";
			this.allVenueTypes.Size = new System.Drawing.Size(47, 17);
			this.allVenueTypes.TabIndex = 2;
			this.allVenueTypes.TabStop = true;
			this.allVenueTypes.Text = "Both";
			this.allVenueTypes.UseVisualStyleBackColor = true;
			// 
			// handbells
			// 
			this.handbells.AutoSize = true;
			this.handbells.BackColor = System.Drawing.Color.Transparent;
			this.handbells.Location = new System.Drawing.Point(7, 43);
			this.handbells.Name = "handbells";
			this.handbells.Size = new System.Drawing.Size(75, 17);
			this.handbells.TabIndex = 1;
			this.handbells.TabStop = true;
			this.handbells.Text = "Hand bells";
			this.handbells.UseVisualStyleBackColor = false;
			// 
			// towerBells
			// 
			this.towerBells.AutoSize = true;
			this.towerBells.Location = new System.Drawing.Point(7, 20);
			this.towerBells.Name = "towerBells";
			this.towerBells.Size = new System.Drawing.Size(60, 17);
			this.towerBells.TabIndex = 0;
			this.towerBells.TabStop = true;
			this.towerBells.Text = "Towers";
			this.towerBells.UseVisualStyleBackColor = true;
			// 
			// bellsGroup
			// 
			bellsGroup.Controls.Add(this.bellsMoreThan);
			bellsGroup.Controls.Add(this.bellsEqualTo);
			bellsGroup.Controls.Add(this.bellsLessThan);
			bellsGroup.Controls.Add(this.bellsEditor);
			bellsGroup.Location = new System.Drawing.Point(95, 6);
			bellsGroup.Name = "bellsGroup";
			bellsGroup.Size = new System.Drawing.Size(128, 97);
			bellsGroup.TabIndex = 0;
			bellsGroup.TabStop = false;
			bellsGroup.Text = "No of Bells";
			// 
			// bellsMoreThan
			// 
			this.bellsMoreThan.AutoSize = true;
			this.bellsMoreThan.Location = new System.Drawing.Point(49, 68);
			this.bellsMoreThan.Name = "bellsMoreThan";
			this.bellsMoreThan.Size = new System.Drawing.Size(73, 17);
			this.bellsMoreThan.TabIndex = 3;
			this.bellsMoreThan.Text = "More than";
			this.bellsMoreThan.UseVisualStyleBackColor = true;
			// 
			// bellsEqualTo
			// 
			this.bellsEqualTo.AutoSize = true;
			this.bellsEqualTo.Checked = true;
			this.bellsEqualTo.Location = new System.Drawing.Point(49, 45);
			this.bellsEqualTo.Name = "bellsEqualTo";
			this.bellsEqualTo.Size = new System.Drawing.Size(64, 17);
			this.bellsEqualTo.TabIndex = 2;
			this.bellsEqualTo.TabStop = true;
			this.bellsEqualTo.Text = "Equal to";
			this.bellsEqualTo.UseVisualStyleBackColor = true;
			// 
			// bellsLessThan
			// 
			this.bellsLessThan.AutoSize = true;
			this.bellsLessThan.Location = new System.Drawing.Point(49, 20);
			this.bellsLessThan.Name = "bellsLessThan";
			this.bellsLessThan.Size = new System.Drawing.Size(71, 17);
			this.bellsLessThan.TabIndex = 1;
			this.bellsLessThan.Text = "Less than";
			this.bellsLessThan.UseVisualStyleBackColor = true;
			// 
			// bellsEditor
			// 
			this.bellsEditor.Location = new System.Drawing.Point(6, 19);
			this.bellsEditor.Name = "bellsEditor";
			this.bellsEditor.Size = new System.Drawing.Size(37, 20);
			this.bellsEditor.TabIndex = 0;
			this.bellsEditor.KeyDown += new KeyEventHandler(this.BellsEditor_KeyDown);
			this.bellsEditor.KeyPress += new KeyPressEventHandler(this.BellsEditor_KeyPressed);
			// 
			// ringsGroup
			// 
			ringsGroup.Controls.Add(this.ringNameEditor);
			ringsGroup.Controls.Add(ringNameLbl);
			ringsGroup.Controls.Add(this.multipleRings);
			ringsGroup.Controls.Add(this.specialBells);
			ringsGroup.Location = new System.Drawing.Point(229, 6);
			ringsGroup.Name = "ringsGroup";
			ringsGroup.Size = new System.Drawing.Size(193, 97);
			ringsGroup.TabIndex = 1;
			ringsGroup.TabStop = false;
			ringsGroup.Text = "Rings";
			// 
			// ringNameEditor
			// 
			this.ringNameEditor.Location = new System.Drawing.Point(70, 19);
			this.ringNameEditor.Name = "ringNameEditor";
			this.ringNameEditor.Size = new System.Drawing.Size(100, 20);
			this.ringNameEditor.TabIndex = 1;
			// 
			// ringNameLbl
			// 
			ringNameLbl.AutoSize = true;
			ringNameLbl.Location = new System.Drawing.Point(6, 22);
			ringNameLbl.Name = "ringNameLbl";
			ringNameLbl.Size = new System.Drawing.Size(58, 13);
			ringNameLbl.TabIndex = 0;
			ringNameLbl.Text = "Ring name";
			// 
			// multipleRings
			// 
			this.multipleRings.AutoSize = true;
			this.multipleRings.Location = new System.Drawing.Point(70, 68);
			this.multipleRings.Name = "multipleRings";
			this.multipleRings.Size = new System.Drawing.Size(87, 17);
			this.multipleRings.TabIndex = 3;
			this.multipleRings.Text = "Multiple rings";
			this.multipleRings.UseVisualStyleBackColor = true;
			// 
			// specialBells
			// 
			this.specialBells.AutoSize = true;
			this.specialBells.Location = new System.Drawing.Point(70, 45);
			this.specialBells.Name = "specialBells";
			this.specialBells.Size = new System.Drawing.Size(74, 17);
			this.specialBells.TabIndex = 2;
			this.specialBells.Text = "Extra bells";
			this.specialBells.UseVisualStyleBackColor = true;
			// 
			// tenorGroup
			// 
			tenorGroup.Controls.Add(tenorKeyLbl);
			tenorGroup.Controls.Add(this.tenorKey);
			tenorGroup.Controls.Add(tenorWeightLbl);
			tenorGroup.Controls.Add(this.tenorWeight);
			tenorGroup.Location = new System.Drawing.Point(428, 6);
			tenorGroup.Name = "tenorGroup";
			tenorGroup.Size = new System.Drawing.Size(193, 97);
			tenorGroup.TabIndex = 2;
			tenorGroup.TabStop = false;
			tenorGroup.Text = "Tenor";
			// 
			// tenorKeyLbl
			// 
			tenorKeyLbl.AutoSize = true;
			tenorKeyLbl.Location = new System.Drawing.Point(27, 22);
			tenorKeyLbl.Name = "tenorKeyLbl";
			tenorKeyLbl.Size = new System.Drawing.Size(25, 13);
			tenorKeyLbl.TabIndex = 0;
			tenorKeyLbl.Text = "Key";
			// 
			// tenorKey
			// 
			this.tenorKey.Location = new System.Drawing.Point(55, 19);
			this.tenorKey.Name = "tenorKey";
			this.tenorKey.Size = new System.Drawing.Size(100, 20);
			this.tenorKey.TabIndex = 1;
			// 
			// tenorWeightLbl
			// 
			tenorWeightLbl.AutoSize = true;
			tenorWeightLbl.Location = new System.Drawing.Point(12, 48);
			tenorWeightLbl.Name = "tenorWeightLbl";
			tenorWeightLbl.Size = new System.Drawing.Size(41, 13);
			tenorWeightLbl.TabIndex = 2;
			tenorWeightLbl.Text = "Weight";
			// 
			// tenorWeight
			// 
			this.tenorWeight.Location = new System.Drawing.Point(55, 45);
			this.tenorWeight.Name = "tenorWeight";
			this.tenorWeight.Size = new System.Drawing.Size(100, 20);
			this.tenorWeight.TabIndex = 3;
			// 
			// linkedTowersPage
			// 
			linkedTowersPage.Controls.Add(this.linkedTowersOnly);
			linkedTowersPage.Controls.Add(linkedTowersGrp);
			linkedTowersPage.Location = new System.Drawing.Point(4, 22);
			linkedTowersPage.Name = "linkedTowersPage";
			linkedTowersPage.Padding = new System.Windows.Forms.Padding(3);
			linkedTowersPage.Size = new System.Drawing.Size(827, 121);
			linkedTowersPage.TabIndex = 1;
			linkedTowersPage.Text = "Linked towers";
			linkedTowersPage.UseVisualStyleBackColor = true;
			// 
			// linkedTowersOnly
			// 
			this.linkedTowersOnly.AutoSize = true;
			this.linkedTowersOnly.Location = new System.Drawing.Point(15, 84);
			this.linkedTowersOnly.Name = "linkedTowersOnly";
			this.linkedTowersOnly.Size = new System.Drawing.Size(176, 17);
			this.linkedTowersOnly.TabIndex = 1;
			this.linkedTowersOnly.Text = "Only towers with a Linked tower";
			toolTip.SetToolTip(this.linkedTowersOnly, "Only show towers with a linked tower");
			this.linkedTowersOnly.UseVisualStyleBackColor = true;
			// 
			// linkedTowersGrp
			// 
			linkedTowersGrp.Controls.Add(this.immediateLinkedTowersOnly);
			linkedTowersGrp.Controls.Add(this.linkedTowerSelector);
			linkedTowersGrp.Location = new System.Drawing.Point(8, 7);
			linkedTowersGrp.Name = "linkedTowersGrp";
			linkedTowersGrp.Size = new System.Drawing.Size(342, 71);
			linkedTowersGrp.TabIndex = 0;
			linkedTowersGrp.TabStop = false;
			linkedTowersGrp.Text = "Linked to tower";
			// 
			// immediateLinkedTowersOnly
			// 
			this.immediateLinkedTowersOnly.AutoSize = true;
			this.immediateLinkedTowersOnly.Checked = true;
			this.immediateLinkedTowersOnly.CheckState = CheckState.Checked;
			this.immediateLinkedTowersOnly.Location = new System.Drawing.Point(7, 48);
			this.immediateLinkedTowersOnly.Name = "immediateLinkedTowersOnly";
			this.immediateLinkedTowersOnly.Size = new System.Drawing.Size(153, 17);
			this.immediateLinkedTowersOnly.TabIndex = 1;
			this.immediateLinkedTowersOnly.Text = "Check immediate links only";
			toolTip.SetToolTip(this.immediateLinkedTowersOnly, "Check for links of linked towers. ");
			this.immediateLinkedTowersOnly.UseVisualStyleBackColor = true;
			// 
			// linkedTowerSelector
			// 
			this.linkedTowerSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.linkedTowerSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.linkedTowerSelector.FormattingEnabled = true;
			this.linkedTowerSelector.Location = new System.Drawing.Point(7, 20);
			this.linkedTowerSelector.Name = "linkedTowerSelector";
			this.linkedTowerSelector.Size = new System.Drawing.Size(322, 21);
			this.linkedTowerSelector.TabIndex = 0;
			toolTip.SetToolTip(this.linkedTowerSelector, "Find all towers linked to the tower specified here.");
			// 
			// webLinksPage
			// 
			webLinksPage.Controls.Add(towerbaseIdGroup);
			webLinksPage.Controls.Add(doveGroup);
			webLinksPage.Location = new System.Drawing.Point(4, 22);
			webLinksPage.Name = "webLinksPage";
			webLinksPage.Padding = new System.Windows.Forms.Padding(3);
			webLinksPage.Size = new System.Drawing.Size(827, 121);
			webLinksPage.TabIndex = 2;
			webLinksPage.Text = "Web links";
			webLinksPage.UseVisualStyleBackColor = true;
			// 
			// towerbaseIdGroup
			// 
			towerbaseIdGroup.Controls.Add(this.blankTowerbaseReference);
			towerbaseIdGroup.Controls.Add(this.towerbaseReference);
			towerbaseIdGroup.Location = new System.Drawing.Point(145, 6);
			towerbaseIdGroup.Name = "towerbaseIdGroup";
			towerbaseIdGroup.Size = new System.Drawing.Size(175, 64);
			towerbaseIdGroup.TabIndex = 2;
			towerbaseIdGroup.TabStop = false;
			towerbaseIdGroup.Text = "Towerbase reference";
			// 
			// blankTowerbaseReference
			// 
			this.blankTowerbaseReference.AutoSize = true;
			this.blankTowerbaseReference.Location = new System.Drawing.Point(8, 43);
			this.blankTowerbaseReference.Name = "blankTowerbaseReference";
			this.blankTowerbaseReference.Size = new System.Drawing.Size(101, 17);
			this.blankTowerbaseReference.TabIndex = 1;
			this.blankTowerbaseReference.Text = "Blank reference";
			this.blankTowerbaseReference.UseVisualStyleBackColor = true;
			this.blankTowerbaseReference.CheckedChanged += new EventHandler(this.blankPealBaseOrFelsteadReference_CheckedChanged);
			// 
			// towerbaseReference
			// 
			this.towerbaseReference.Location = new System.Drawing.Point(8, 19);
			this.towerbaseReference.Name = "towerbaseReference";
			this.towerbaseReference.Size = new System.Drawing.Size(155, 20);
			this.towerbaseReference.TabIndex = 0;
			// 
			// doveGroup
			// 
			doveGroup.Controls.Add(this.blankDoveRef);
			doveGroup.Controls.Add(this.doveRef);
			doveGroup.Location = new System.Drawing.Point(6, 6);
			doveGroup.Name = "doveGroup";
			doveGroup.Size = new System.Drawing.Size(133, 64);
			doveGroup.TabIndex = 1;
			doveGroup.TabStop = false;
			doveGroup.Text = "Dove reference";
			// 
			// blankDoveRef
			// 
			this.blankDoveRef.AutoSize = true;
			this.blankDoveRef.Location = new System.Drawing.Point(8, 43);
			this.blankDoveRef.Name = "blankDoveRef";
			this.blankDoveRef.Size = new System.Drawing.Size(101, 17);
			this.blankDoveRef.TabIndex = 1;
			this.blankDoveRef.Text = "Blank reference";
			this.blankDoveRef.UseVisualStyleBackColor = true;
			this.blankDoveRef.CheckedChanged += new EventHandler(this.blankDoveRef_CheckedChanged);
			// 
			// doveRef
			// 
			this.doveRef.Location = new System.Drawing.Point(8, 19);
			this.doveRef.Name = "doveRef";
			this.doveRef.Size = new System.Drawing.Size(115, 20);
			this.doveRef.TabIndex = 0;
			// 
			// otherPage
			// 
			otherPage.Controls.Add(picturesGroup);
			otherPage.Controls.Add(notesGroup);
			otherPage.Controls.Add(positionGroup);
			otherPage.Location = new System.Drawing.Point(4, 22);
			otherPage.Name = "otherPage";
			otherPage.Padding = new System.Windows.Forms.Padding(3);
			otherPage.Size = new System.Drawing.Size(827, 121);
			otherPage.TabIndex = 0;
			otherPage.Text = "Other";
			otherPage.UseVisualStyleBackColor = true;
			// 
			// picturesGroup
			// 
			picturesGroup.AutoSize = true;
			picturesGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			picturesGroup.Controls.Add(this.withAndWithoutPictures);
			picturesGroup.Controls.Add(this.doesNotHavePicture);
			picturesGroup.Controls.Add(this.hasPicture);
			picturesGroup.Location = new System.Drawing.Point(210, 6);
			picturesGroup.Name = "picturesGroup";
			picturesGroup.Size = new System.Drawing.Size(114, 102);
			picturesGroup.TabIndex = 26;
			picturesGroup.TabStop = false;
			picturesGroup.Text = "Pictures";
			// 
			// withAndWithoutPictures
			// 
			this.withAndWithoutPictures.AutoSize = true;
			this.withAndWithoutPictures.Checked = true;
			this.withAndWithoutPictures.Location = new System.Drawing.Point(7, 66);
			this.withAndWithoutPictures.Name = "withAndWithoutPictures";
			this.withAndWithoutPictures.Size = new System.Drawing.Size(52, 17);
			this.withAndWithoutPictures.TabIndex = 2;
			this.withAndWithoutPictures.TabStop = true;
			this.withAndWithoutPictures.Text = "Either";
			this.withAndWithoutPictures.UseVisualStyleBackColor = true;
			// 
			// doesNotHavePicture
			// 
			this.doesNotHavePicture.AutoSize = true;
			this.doesNotHavePicture.Location = new System.Drawing.Point(7, 43);
			this.doesNotHavePicture.Name = "doesNotHavePicture";
			this.doesNotHavePicture.Size = new System.Drawing.Size(94, 17);
			this.doesNotHavePicture.TabIndex = 1;
			this.doesNotHavePicture.Text = "Has no picture";
			this.doesNotHavePicture.UseVisualStyleBackColor = true;
			// 
			// hasPicture
			// 
			this.hasPicture.AutoSize = true;
			this.hasPicture.Location = new System.Drawing.Point(7, 20);
			this.hasPicture.Name = "hasPicture";
			this.hasPicture.Size = new System.Drawing.Size(101, 17);
			this.hasPicture.TabIndex = 0;
			this.hasPicture.Text = "Contains picture";
			this.hasPicture.UseVisualStyleBackColor = true;
			// 
			// notesGroup
			// 
			notesGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			notesGroup.Controls.Add(notesLbl);
			notesGroup.Controls.Add(this.notes);
			notesGroup.Controls.Add(this.removed);
			notesGroup.Controls.Add(this.invalid);
			notesGroup.Location = new System.Drawing.Point(6, 6);
			notesGroup.Name = "notesGroup";
			notesGroup.Size = new System.Drawing.Size(198, 102);
			notesGroup.TabIndex = 0;
			notesGroup.TabStop = false;
			notesGroup.Text = "Notes";
			// 
			// notesLbl
			// 
			notesLbl.AutoSize = true;
			notesLbl.Location = new System.Drawing.Point(3, 22);
			notesLbl.Name = "notesLbl";
			notesLbl.Size = new System.Drawing.Size(35, 13);
			notesLbl.TabIndex = 0;
			notesLbl.Text = "Notes";
			// 
			// notes
			// 
			this.notes.Location = new System.Drawing.Point(43, 19);
			this.notes.Name = "notes";
			this.notes.Size = new System.Drawing.Size(149, 20);
			this.notes.TabIndex = 1;
			// 
			// removed
			// 
			this.removed.AutoSize = true;
			this.removed.Location = new System.Drawing.Point(43, 45);
			this.removed.Name = "removed";
			this.removed.Size = new System.Drawing.Size(95, 17);
			this.removed.TabIndex = 2;
			this.removed.Text = "Removed peal";
			this.removed.UseVisualStyleBackColor = true;
			// 
			// invalid
			// 
			this.invalid.AutoSize = true;
			this.invalid.Location = new System.Drawing.Point(43, 68);
			this.invalid.Name = "invalid";
			this.invalid.Size = new System.Drawing.Size(91, 17);
			this.invalid.TabIndex = 3;
			this.invalid.Text = "Contains error";
			this.invalid.UseVisualStyleBackColor = true;
			// 
			// positionGroup
			// 
			positionGroup.AutoSize = true;
			positionGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			positionGroup.Controls.Add(this.invalidPosition);
			positionGroup.Controls.Add(towerSelectorLbl);
			positionGroup.Controls.Add(this.towerSelector);
			positionGroup.Location = new System.Drawing.Point(330, 6);
			positionGroup.Name = "positionGroup";
			positionGroup.Size = new System.Drawing.Size(419, 82);
			positionGroup.TabIndex = 3;
			positionGroup.TabStop = false;
			positionGroup.Text = "Position";
			// 
			// towerSelectorLbl
			// 
			towerSelectorLbl.AutoSize = true;
			towerSelectorLbl.Location = new System.Drawing.Point(6, 22);
			towerSelectorLbl.Name = "towerSelectorLbl";
			towerSelectorLbl.Size = new System.Drawing.Size(106, 13);
			towerSelectorLbl.TabIndex = 0;
			towerSelectorLbl.Text = "Sort by distance from";
			// 
			// towerSelector
			// 
			this.towerSelector.AutoCompleteMode = AutoCompleteMode.Suggest;
			this.towerSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.towerSelector.FormattingEnabled = true;
			this.towerSelector.Location = new System.Drawing.Point(118, 19);
			this.towerSelector.Name = "towerSelector";
			this.towerSelector.Size = new System.Drawing.Size(295, 21);
			this.towerSelector.TabIndex = 1;
			toolTip.SetToolTip(this.towerSelector, "Limit result to towers with Dove positions set and sort by distance from this tow" +
        "er.");
			// 
			// resultsPanel
			// 
			resultsPanel.Controls.Add(this.statisticBtn);
			resultsPanel.Controls.Add(this.updateBtn);
			resultsPanel.Controls.Add(printBtn);
			resultsPanel.Controls.Add(this.clearBtn);
			resultsPanel.Controls.Add(this.results);
			resultsPanel.Controls.Add(resultsLbl);
			resultsPanel.Controls.Add(this.progressBar);
			resultsPanel.Controls.Add(closeBtn);
			resultsPanel.Controls.Add(this.searchBtn);
			resultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			resultsPanel.Location = new System.Drawing.Point(3, 338);
			resultsPanel.Name = "resultsPanel";
			resultsPanel.Size = new System.Drawing.Size(831, 28);
			resultsPanel.TabIndex = 2;
			// 
			// statisticBtn
			// 
			this.statisticBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.statisticBtn.Location = new System.Drawing.Point(440, 2);
			this.statisticBtn.Name = "statisticBtn";
			this.statisticBtn.Size = new System.Drawing.Size(75, 23);
			this.statisticBtn.TabIndex = 7;
			this.statisticBtn.Text = "Statistics";
			this.statisticBtn.UseVisualStyleBackColor = true;
			this.statisticBtn.Click += new EventHandler(this.statisticBtn_Click);
			// 
			// updateBtn
			// 
			this.updateBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.updateBtn.Location = new System.Drawing.Point(359, 2);
			this.updateBtn.Name = "updateBtn";
			this.updateBtn.Size = new System.Drawing.Size(75, 23);
			this.updateBtn.TabIndex = 3;
			this.updateBtn.Text = "Update";
			this.updateBtn.UseVisualStyleBackColor = true;
			this.updateBtn.Click += new EventHandler(this.updateBtn_Click);
			// 
			// printBtn
			// 
			printBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			printBtn.Location = new System.Drawing.Point(521, 2);
			printBtn.Name = "printBtn";
			printBtn.Size = new System.Drawing.Size(75, 23);
			printBtn.TabIndex = 4;
			printBtn.Text = "Print";
			printBtn.UseVisualStyleBackColor = true;
			printBtn.Click += new System.EventHandler(this.printBtn_Click);
			// 
			// clearBtn
			// 
			this.clearBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.clearBtn.Location = new System.Drawing.Point(602, 2);
			this.clearBtn.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.clearBtn.Name = "clearBtn";
			this.clearBtn.Size = new System.Drawing.Size(75, 23);
			this.clearBtn.TabIndex = 5;
			this.clearBtn.Text = "Clear";
			this.clearBtn.UseVisualStyleBackColor = true;
			this.clearBtn.Click += new EventHandler(this.clearBtn_Click);
			// 
			// results
			// 
			this.results.Location = new System.Drawing.Point(160, 4);
			this.results.Name = "results";
			this.results.ReadOnly = true;
			this.results.Size = new System.Drawing.Size(34, 20);
			this.results.TabIndex = 2;
			// 
			// resultsLbl
			// 
			resultsLbl.AutoSize = true;
			resultsLbl.Location = new System.Drawing.Point(111, 8);
			resultsLbl.Name = "resultsLbl";
			resultsLbl.Size = new System.Drawing.Size(42, 13);
			resultsLbl.TabIndex = 1;
			resultsLbl.Text = "Results";
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(4, 5);
			this.progressBar.Margin = new System.Windows.Forms.Padding(5, 5, 4, 4);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(100, 18);
			this.progressBar.TabIndex = 0;
			// 
			// closeBtn
			// 
			closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			closeBtn.Location = new System.Drawing.Point(756, 2);
			closeBtn.Margin = new System.Windows.Forms.Padding(1, 2, 3, 3);
			closeBtn.Name = "closeBtn";
			closeBtn.Size = new System.Drawing.Size(75, 23);
			closeBtn.TabIndex = 6;
			closeBtn.Text = "Close";
			closeBtn.UseVisualStyleBackColor = true;
			closeBtn.Click += new EventHandler(this.closeBtn_Click);
			// 
			// searchBtn
			// 
			this.searchBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.searchBtn.Location = new System.Drawing.Point(677, 2);
			this.searchBtn.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.searchBtn.Name = "searchBtn";
			this.searchBtn.Size = new System.Drawing.Size(75, 23);
			this.searchBtn.TabIndex = 5;
			this.searchBtn.Text = "Search";
			this.searchBtn.UseVisualStyleBackColor = true;
			this.searchBtn.Click += new EventHandler(this.searchBtn_Click);
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerReportsProgress = true;
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
			this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
			// 
			// invalidPosition
			// 
			this.invalidPosition.AutoSize = true;
			this.invalidPosition.Location = new System.Drawing.Point(118, 46);
			this.invalidPosition.Name = "invalidPosition";
			this.invalidPosition.Size = new System.Drawing.Size(96, 17);
			this.invalidPosition.TabIndex = 2;
			this.invalidPosition.Text = "Invalid position";
			this.invalidPosition.UseVisualStyleBackColor = true;
			// 
			// TowerSearchUI
			// 
			this.AcceptButton = this.searchBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = closeBtn;
			this.ClientSize = new System.Drawing.Size(837, 369);
			this.Controls.Add(tableLayoutPanel1);
			this.MinimumSize = new System.Drawing.Size(612, 323);
			this.Name = "TowerSearchUI";
			this.Text = "Search towers";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ClosingEvent);
			this.Load += new System.EventHandler(this.TowerSearchUI_Load);
			this.Scroll += new ScrollEventHandler(this.TowerSearchUI_Scroll);
			tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.towersData)).EndInit();
			copyTowerDataCmd.ResumeLayout(false);
			tabbedControl.ResumeLayout(false);
			namePage.ResumeLayout(false);
			containingGrp.ResumeLayout(false);
			containingGrp.PerformLayout();
			bellsTab.ResumeLayout(false);
			bellsTab.PerformLayout();
			towerTypeGroup.ResumeLayout(false);
			towerTypeGroup.PerformLayout();
			bellsGroup.ResumeLayout(false);
			bellsGroup.PerformLayout();
			ringsGroup.ResumeLayout(false);
			ringsGroup.PerformLayout();
			tenorGroup.ResumeLayout(false);
			tenorGroup.PerformLayout();
			linkedTowersPage.ResumeLayout(false);
			linkedTowersPage.PerformLayout();
			linkedTowersGrp.ResumeLayout(false);
			linkedTowersGrp.PerformLayout();
			webLinksPage.ResumeLayout(false);
			towerbaseIdGroup.ResumeLayout(false);
			towerbaseIdGroup.PerformLayout();
			doveGroup.ResumeLayout(false);
			doveGroup.PerformLayout();
			otherPage.ResumeLayout(false);
			otherPage.PerformLayout();
			picturesGroup.ResumeLayout(false);
			picturesGroup.PerformLayout();
			notesGroup.ResumeLayout(false);
			notesGroup.PerformLayout();
			positionGroup.ResumeLayout(false);
			positionGroup.PerformLayout();
			resultsPanel.ResumeLayout(false);
			resultsPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
