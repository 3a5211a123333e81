/*
 * Builds a form listing the ringers who have circled one tower, meaning they rang each bell of it
 * (or of a chosen ring) in the performances that match the stage, ring, method and conducted
 * choices. Load fills the selectors and adds one column per bell, then StartGenerator hands a
 * snapshot of the choices to a BackgroundWorker. DoWork counts bells per ringer through Circling
 * and reports finished rows, ProgressChanged adds them on the UI thread, and RunWorkerCompleted
 * sorts the table and re-enables the controls. Any filter change, or a database change to
 * performances, ringers, towers or methods, starts a rebuild; if a run is still going it is
 * cancelled and restarted from RunWorkerCompleted. The form owns a native ObjectId for the tower,
 * freed on dispose along with its observer registration.
 */
using Duco;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class BellsRungUIArgs
{
	public bool fromBack;
}

namespace DucoUI
{
	public partial class SingleTowerCirclingUI : Form, RingingDatabaseObserver
	{
		private Container components;

		private DatabaseManager database;

		/// <summary>
		/// Set when a rebuild is asked for while the worker is busy; RunWorkerCompleted then starts
		/// a fresh run instead of sorting the stale rows.
		/// </summary>
		private bool restartGenerator;

		/// <summary>
		/// Allocated in the constructor and owned by this form; DoWork reads it through the args,
		/// and ReleaseUnmanagedResources frees it.
		/// </summary>
		private unsafe ObjectId* towerId;

		private bool includeLinkedTowers;

		/// <summary>
		/// Null between print jobs; created on the first page and kept until the last so pages
		/// continue one table.
		/// </summary>
		private GenericTablePrintUtil printingUtil;

		/// <summary>
		/// While true, StartGenerator does nothing, so the SelectedIndexChanged events fired during
		/// Load do not each start a run.
		/// </summary>
		private bool populatingView;

		private DataGridView dataGridView;

		private ComboBox stageSelector;

		private ComboBox ringSelector;

		private CheckBox conducted;

		private ToolStripProgressBar progressBar;

		private CheckBox printLandscape;

		private BackgroundWorker backgroundWorker1;

		private Panel settingsPanel;

		private DataGridViewTextBoxColumn ringerId;

		private DataGridViewTextBoxColumn ringerName;

		private DataGridViewTextBoxColumn circledCount;

		private DataGridViewTextBoxColumn pealCount;

		private DataGridViewTextBoxColumn circledDate;

		private DataGridViewTextBoxColumn numberOfDaysColumn;

		/// <summary>
		/// Parallel to ringSelector from item 1, since item 0 is "All rings": item i maps to
		/// allRingIds[i - 1].
		/// </summary>
		private List<short> allRingIds;

		/// <summary>
		/// Parallel to methodSelector in the same way, item 0 being "All methods".
		/// </summary>
		private List<short> allMethodIds;

		private ComboBox methodSelector;

		private Panel buttonPanel;

		/// <summary>The ringers who have circled the tower, on its own or with the towers linked to it.</summary>
		public unsafe SingleTowerCirclingUI(DatabaseManager theDatabase, ObjectId* newTowerId, bool includeLinked)
		{
			database = theDatabase;
			// The caller's id is copied by value into an ObjectId the form allocates itself.
			towerId = ObjectId.New();
			*towerId = *newTowerId;
			includeLinkedTowers = includeLinked;
			allRingIds = new List<short>();
			allMethodIds = new List<short>();
			InitializeComponent();
			// Undone in ReleaseUnmanagedResources.
			database.AddObserver(this);
		}

		public unsafe void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
		{
			// Only these object types trigger a rebuild; the event kind and both ids are ignored.
			if (type == TObjectType.kPeal || type == TObjectType.kRinger || type == TObjectType.kTower || type == TObjectType.kMethod)
				StartGenerator();
		}

		/// <summary>
		/// Falls back to an empty TowerData when the id is not found or is not a tower, so callers
		/// never get null.
		/// </summary>
		private unsafe TowerData Tower() => database.Database()->Data.Towers.FindObject(towerId->objectId) as TowerData ?? new TowerData();

		/// <summary>Fills the choices (every stage, ring and method by default) and a column for each bell of the tower, then builds the table.</summary>
		protected unsafe void SingleTowerCirclingUI_Load(object sender, EventArgs e)
		{
			Icon = SystemDefaultIcon.DefaultSystemIcon();
			TowerData tower = Tower();
			Text += tower.FullName();
			populatingView = true;
			stageSelector.Items.Add("All stages");
			// Stages start at order 3, so selector item i (i > 0) means order i + 2, which
			// StartGenerator relies on.
			for (uint order = 3; order <= database.HighestValidOrderNumber(); ++order)
				stageSelector.Items.Add(database.Settings()->Data.OrderName(order));
			ringSelector.Items.Add("All rings");
			foreach (Ring ring in tower.rings)
			{
				ringSelector.Items.Add(ring.name);
				allRingIds.Add((short)ring.id);
			}
			methodSelector.Items.Add("All methods");
			RingingDatabaseData data = database.Database()->Data;
			// Only methods rung in this tower's performances are offered, one per method id,
			// skipping ids with no method record, sorted by full name; allMethodIds follows the
			// same order.
			foreach (IGrouping<uint, PealData> method in data.PerformancesIn(towerId->objectId).GroupBy(peal => peal.methodId).Where(method => data.Methods.FindObject(method.Key) != null).OrderBy(method => ((MethodData)data.Methods.FindObject(method.Key)).FullName(data.Settings)))
			{
				methodSelector.Items.Add(((MethodData)data.Methods.FindObject(method.Key)).FullName(data.Settings));
				allMethodIds.Add((short)method.Key);
			}
			// Setting the indexes fires the change handlers, but populatingView is still true, so
			// the single run starts at the end of Load.
			stageSelector.SelectedIndex = ringSelector.SelectedIndex = methodSelector.SelectedIndex = 0;
			// Bell columns follow the six fixed columns, so bell n sits at index n + 5;
			// Programmatic sort mode routes header clicks to the custom sorter.
			for (uint bell = 1; bell <= tower.noOfBells; ++bell)
			{
				DataGridViewColumn column = dataGridView.Columns[dataGridView.Columns.Add("Bell" + bell, tower.BellName(bell))];
				column.Width = 30;
				column.SortMode = DataGridViewColumnSortMode.Programmatic;
			}
			populatingView = false;
			StartGenerator();
		}

		protected unsafe void StartGenerator()
		{
			if (populatingView)
				return;
			// A busy worker is cancelled and flagged; its RunWorkerCompleted calls back here once
			// it has stopped.
			if (backgroundWorker1.IsBusy)
			{
				restartGenerator = true;
				backgroundWorker1.CancelAsync();
				return;
			}
			restartGenerator = false;
			dataGridView.Rows.Clear();
			// These stay disabled until RunWorkerCompleted finishes a run without a pending
			// restart.
			stageSelector.Enabled = conducted.Enabled = ringSelector.Enabled = false;
			SingleTowerCirclingUIArgs args = new SingleTowerCirclingUIArgs { towerId = towerId, includeLinked = includeLinkedTowers, conducted = conducted.Checked };
			// Zero means no stage filter; for example item 4 gives order 6.
			args.orderNumber = stageSelector.SelectedIndex > 0 ? (uint)stageSelector.SelectedIndex + 2 : 0;
			// Fresh ids for each run; an id left unset means "all", which DoWork detects with
			// isValid before freeing both.
			args.ringId = ObjectId.New();
			args.methodId = ObjectId.New();
			if (ringSelector.SelectedIndex > 0)
				args.ringId->objectId = (uint)allRingIds[ringSelector.SelectedIndex - 1];
			if (methodSelector.SelectedIndex > 0)
				args.methodId->objectId = (uint)allMethodIds[methodSelector.SelectedIndex - 1];
			backgroundWorker1.RunWorkerAsync(args);
		}

		/// <summary>
		/// Counts, on the worker thread, each ringer's bells of the tower in the performances chosen;
		/// a row for each who has circled it (the bells of the ring chosen, else all its bells).
		/// </summary>
		protected unsafe void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			SingleTowerCirclingUIArgs args = (SingleTowerCirclingUIArgs)e.Argument;
			RingingDatabaseData data = database.Database()->Data;
			uint theTower = args.towerId->objectId;
			TowerData tower = Tower();
			// No ring chosen means the circle is taken over all the tower's bells.
			Ring ring = args.ringId->isValid() ? tower.FindRing(args.ringId->objectId) : null;
			StatisticFiltersData filters = new StatisticFiltersData { Database = data, towerEnabled = true, towerId = theTower, includeLinkedTowers = args.includeLinked, stageEnabled = args.orderNumber != 0, stage = args.orderNumber, methodEnabled = args.methodId->isValid(), methodId = args.methodId->objectId };
			// The args' ids are freed once their values are in locals and filters; StartGenerator
			// allocates new ones for the next run.
			ObjectId.Delete(args.ringId);
			ObjectId.Delete(args.methodId);
			// With a ring chosen, only performances in this exact tower and ring count, so linked
			// towers drop out.
			IEnumerable<PealData> peals = Circling.InDateOrder(filters).Select(entry => entry.peal).Where(peal => ring == null || (peal.towerId == theTower && peal.ringId == ring.id));
			// For example an eight-bell tower with no ring chosen gives bells 1 to 8.
			IEnumerable<uint> circleBells = ring != null ? ring.bells : Enumerable.Range(1, (int)tower.noOfBells).Select(bell => (uint)bell);
			List<DataGridViewRow> rows = new List<DataGridViewRow>();
			// Each ringer gets a BellCircle from the factory; only those who have completed at
			// least one circle become rows.
			foreach (KeyValuePair<uint, BellCircle> ringer in Circling.Ringers(data, peals, args.conducted, () => new BellCircle(tower.noOfBells, circleBells)).Where(ringer => ringer.Value.TimesCircled() > 0))
			{
				ObjectId id = new ObjectId(ringer.Key);
				BellCircle circle = ringer.Value;
				// Cell order matches the grid: hidden id, name, circles, performances, first
				// circled date, days to circle, then one count per bell.
				rows.Add(DucoUIUtils.NewRow(null, new object[] { ringer.Key, database.RingerName(&id, null), circle.TimesCircled(), circle.performances, circle.circledDate.ToDateTime().ToShortDateString(), DaysToString(circle.DaysToCircle()) }.Concat(circle.BellCounts((int)tower.noOfBells)).ToArray()));
			}
			DucoUIUtils.ReportRows((BackgroundWorker)sender, e, rows);
		}

		/// <summary>Prints the table, in landscape where asked, previewed where the database settings ask for a preview.</summary>
		protected void printBtn_Click(object sender, EventArgs e)
		{
			PrintDocument document = new PrintDocument();
			document.DefaultPageSettings.Landscape = printLandscape.Checked;
			document.PrintPage += printData;
			DucoUIUtils.PrintOrPreview(database, document, this);
		}

		/// <summary>Prints a page; the print helper is kept from the first page to the last.</summary>
		protected void printData(object sender, PrintPageEventArgs args)
		{
			// The first page snapshots the grid into the print helper.
			if (printingUtil == null)
			{
				printingUtil = new GenericTablePrintUtil(database, args, Text);
				printingUtil.SetObjects(dataGridView, false);
			}
			printingUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
			// Cleared after the last page so the next print starts again from the top.
			if (!args.HasMorePages)
				printingUtil = null;
		}

		/// <summary>Opens the row's ringer; wired to CellDoubleClick, as Mono raises no CellContentDoubleClick for text.</summary>
		protected unsafe void dataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				// Cell 0 is the hidden ringer id column.
				ObjectId id = new ObjectId(Convert.ToUInt32(dataGridView.Rows[e.RowIndex].Cells[0].Value));
				RingerUI.ShowRinger(database, MdiParent, &id);
			}
		}

		/// <summary>
		/// Both paths release the native tower id and the observer; only the disposing path also
		/// disposes the components container.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeManagedResources();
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
					ReleaseUnmanagedResources();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}

		private void DisposeManagedResources()
		{
			ReleaseUnmanagedResources();
			Container container = components;
			if (container != null)
			{
				((IDisposable)container).Dispose();
			}
			GC.KeepAlive(this);
		}

		private unsafe void ReleaseUnmanagedResources()
		{
			// The id is overwritten, freed and the field nulled, so a later call does not free it
			// again.
			ObjectId* id = towerId;
			if (id != null)
			{
				*(long*)id = 4294967295L;
				NativeModule.delete((void*)id, 8ul);
				towerId = null;
			}
			database.RemoveObserver(this);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			Label methodLbl = new Label();
			this.settingsPanel = new Panel();
			this.methodSelector = new ComboBox();
			this.stageSelector = new ComboBox();
			this.ringSelector = new ComboBox();
			this.conducted = new CheckBox();
			this.dataGridView = new DataGridView();
			this.ringerId = new DataGridViewTextBoxColumn();
			this.ringerName = new DataGridViewTextBoxColumn();
			this.circledCount = new DataGridViewTextBoxColumn();
			this.pealCount = new DataGridViewTextBoxColumn();
			this.circledDate = new DataGridViewTextBoxColumn();
			this.numberOfDaysColumn = new DataGridViewTextBoxColumn();
			this.buttonPanel = new Panel();
			this.printLandscape = new CheckBox();
			Button printBtn = new Button();
			Button closeBtn = new Button();
			StatusStrip statusStrip = new StatusStrip();
			this.progressBar = new ToolStripProgressBar();
			this.backgroundWorker1 = new BackgroundWorker();
			TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
			tableLayoutPanel.SuspendLayout();
			this.settingsPanel.SuspendLayout();
			((ISupportInitialize)this.dataGridView).BeginInit();
			this.buttonPanel.SuspendLayout();
			statusStrip.SuspendLayout();
			this.SuspendLayout();
			tableLayoutPanel.ColumnCount = 1;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableLayoutPanel.Controls.Add(this.settingsPanel, 0, 0);
			tableLayoutPanel.Controls.Add(this.dataGridView, 0, 1);
			tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 2);
			tableLayoutPanel.Dock = DockStyle.Fill;
			tableLayoutPanel.Location = new Point(0, 0);
			tableLayoutPanel.Name = "tableLayoutPanel1";
			tableLayoutPanel.RowCount = 4;
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 62f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 34f));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
			tableLayoutPanel.Size = new Size(731, 495);
			tableLayoutPanel.TabIndex = 0;
			this.settingsPanel.Controls.Add(methodLbl);
			this.settingsPanel.Controls.Add(this.methodSelector);
			this.settingsPanel.Controls.Add(this.stageSelector);
			this.settingsPanel.Controls.Add(this.ringSelector);
			this.settingsPanel.Controls.Add(this.conducted);
			this.settingsPanel.Dock = DockStyle.Fill;
			this.settingsPanel.Location = new Point(3, 3);
			this.settingsPanel.Name = "settingsPanel";
			this.settingsPanel.Size = new Size(725, 56);
			this.settingsPanel.TabIndex = 2;
			methodLbl.AutoSize = true;
			methodLbl.Location = new Point(221, 33);
			methodLbl.Name = "methodLbl";
			methodLbl.Size = new Size(46, 13);
			methodLbl.TabIndex = 39;
			methodLbl.Text = "Method:";
			this.methodSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.methodSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.methodSelector.FormattingEnabled = true;
			this.methodSelector.Location = new Point(274, 30);
			this.methodSelector.Name = "methodSelector";
			this.methodSelector.Size = new Size(276, 21);
			this.methodSelector.TabIndex = 38;
			this.methodSelector.SelectedIndexChanged += new EventHandler(methodSelector_SelectedIndexChanged);
			this.stageSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.stageSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.stageSelector.FormattingEnabled = true;
			this.stageSelector.Location = new Point(3, 3);
			this.stageSelector.Name = "stageSelector";
			this.stageSelector.Size = new Size(182, 21);
			this.stageSelector.TabIndex = 37;
			this.stageSelector.SelectedIndexChanged += new EventHandler(stageSelector_SelectedIndexChanged);
			this.ringSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
			this.ringSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
			this.ringSelector.FormattingEnabled = true;
			this.ringSelector.Location = new Point(274, 3);
			this.ringSelector.Name = "ringSelector";
			this.ringSelector.Size = new Size(182, 21);
			this.ringSelector.TabIndex = 37;
			this.ringSelector.SelectedIndexChanged += new EventHandler(ringSelector_SelectedIndexChanged);
			this.conducted.AutoSize = true;
			this.conducted.Location = new Point(3, 30);
			this.conducted.Name = "conducted";
			this.conducted.Size = new Size(78, 17);
			this.conducted.TabIndex = 5;
			this.conducted.Text = "Conducted";
			this.conducted.UseVisualStyleBackColor = true;
			this.conducted.CheckedChanged += new EventHandler(conducted_CheckedChanged);
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new DataGridViewColumn[6]
			{
				this.ringerId,
				this.ringerName,
				this.circledCount,
				this.pealCount,
				this.circledDate,
				this.numberOfDaysColumn
			});
			this.dataGridView.Dock = DockStyle.Fill;
			this.dataGridView.Location = new Point(3, 65);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.Size = new Size(725, 373);
			this.dataGridView.TabIndex = 1;
			this.dataGridView.CellDoubleClick += new DataGridViewCellEventHandler(dataGridView_CellContentDoubleClick);
			this.dataGridView.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(circledTowerData_ColumnHeaderMouseClick);
			this.buttonPanel.Controls.Add(this.printLandscape);
			this.buttonPanel.Controls.Add(printBtn);
			this.buttonPanel.Controls.Add(closeBtn);
			this.buttonPanel.Dock = DockStyle.Fill;
			this.buttonPanel.Location = new Point(3, 444);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new Size(725, 28);
			this.buttonPanel.TabIndex = 2;
			this.printLandscape.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.printLandscape.AutoSize = true;
			this.printLandscape.Location = new Point(446, 7);
			this.printLandscape.Name = "printLandscape";
			this.printLandscape.Size = new Size(114, 17);
			this.printLandscape.TabIndex = 2;
			this.printLandscape.Text = "Print in Landscape";
			this.printLandscape.UseVisualStyleBackColor = true;
			printBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			printBtn.Location = new Point(566, 3);
			printBtn.Name = "printBtn";
			printBtn.Size = new Size(75, 23);
			printBtn.TabIndex = 1;
			printBtn.Text = "Print";
			printBtn.UseVisualStyleBackColor = true;
			printBtn.Click += new EventHandler(printBtn_Click);
			closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			closeBtn.DialogResult = DialogResult.Cancel;
			closeBtn.Location = new Point(647, 3);
			closeBtn.Name = "closeBtn";
			closeBtn.Size = new Size(75, 22);
			closeBtn.TabIndex = 0;
			closeBtn.Text = "Close";
			closeBtn.UseVisualStyleBackColor = true;
			closeBtn.Click += new EventHandler(closeBtn_Click);
			statusStrip.Items.AddRange(new ToolStripItem[1]
			{
				this.progressBar
			});
			statusStrip.Location = new Point(0, 473);
			statusStrip.Name = "statusStrip1";
			statusStrip.Size = new Size(731, 22);
			statusStrip.TabIndex = 1;
			statusStrip.Text = "statusStrip1";
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(100, 16);
			this.backgroundWorker1.WorkerReportsProgress = true;
			this.backgroundWorker1.WorkerSupportsCancellation = true;
			this.backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
			this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
			this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
			this.ringerId.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.ringerId.Frozen = true;
			this.ringerId.HeaderText = "Id";
			this.ringerId.Name = "ringerId";
			this.ringerId.ReadOnly = true;
			this.ringerId.Visible = false;
			this.ringerName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.ringerName.Frozen = true;
			this.ringerName.HeaderText = "Ringer";
			this.ringerName.Name = "ringerName";
			this.ringerName.ReadOnly = true;
			this.ringerName.Width = 63;
			this.circledCount.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.circledCount.Frozen = true;
			this.circledCount.HeaderText = "Circles";
			this.circledCount.Name = "circledCount";
			this.circledCount.ReadOnly = true;
			this.circledCount.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.circledCount.Width = 63;
			this.pealCount.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			this.pealCount.Frozen = true;
			this.pealCount.HeaderText = database.PerformanceString(false) + "s";
			this.pealCount.Name = "pealCount";
			this.pealCount.ReadOnly = true;
			this.pealCount.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.pealCount.Width = 58;
			this.circledDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader;
			this.circledDate.Frozen = true;
			this.circledDate.HeaderText = "First circled";
			this.circledDate.MinimumWidth = 50;
			this.circledDate.Name = "circledDate";
			this.circledDate.ReadOnly = true;
			this.circledDate.SortMode = DataGridViewColumnSortMode.Programmatic;
			this.circledDate.Width = 50;
			this.numberOfDaysColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.numberOfDaysColumn.Frozen = true;
			this.numberOfDaysColumn.HeaderText = "Days to circle";
			this.numberOfDaysColumn.Name = "numberOfDaysColumn";
			this.numberOfDaysColumn.ReadOnly = true;
			this.numberOfDaysColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.numberOfDaysColumn.Width = 69;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = closeBtn;
			this.ClientSize = new Size(731, 495);
			this.Controls.Add(statusStrip);
			this.Controls.Add(tableLayoutPanel);
			this.Name = "SingleTowerCirclingUI";
			this.Text = "Ringers who have circled ";
			this.Load += new EventHandler(SingleTowerCirclingUI_Load);
			this.FormClosing += (sender, e) => DucoUIUtils.CloseWhenWorkerDone(this, backgroundWorker1, e);
			tableLayoutPanel.ResumeLayout(false);
			this.settingsPanel.ResumeLayout(false);
			this.settingsPanel.PerformLayout();
			((ISupportInitialize)this.dataGridView).EndInit();
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Each report may carry one finished row, added here on the UI thread.
		/// </summary>
		protected void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			progressBar.Value = e.ProgressPercentage;
			if (e.UserState != null)
			{
				DataGridViewRow row = (DataGridViewRow)e.UserState;
				dataGridView.Rows.Add(row);
			}
			GC.KeepAlive(this);
		}

		protected void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// A restart skips sorting and leaves the controls disabled for the new run.
			if (restartGenerator)
			{
				StartGenerator();
			}
			else
			{
				progressBar.Value = 0;
				// Default order: performances descending, then circles descending, then ringer
				// name ascending, with the glyph shown on the performances column.
				DucoTableSorter sorter = new DucoTableSorter(true, TSortType.EString);
				sorter.AddSortObject(TSortType.EInteger, false, 3);
				sorter.AddSortObject(TSortType.EInteger, false, 2);
				sorter.AddSortObject(TSortType.EString, true, 1);
				dataGridView.Sort((IComparer)sorter);
				stageSelector.Enabled = true;
				conducted.Enabled = true;
				ringSelector.Enabled = true;
				dataGridView.Columns[3].HeaderCell.SortGlyphDirection = SortOrder.Descending;
			}
			GC.KeepAlive(this);
		}

		protected void ResetAllSortGlyphs()
		{
			ringerId.HeaderCell.SortGlyphDirection = SortOrder.None;
			ringerName.HeaderCell.SortGlyphDirection = SortOrder.None;
			pealCount.HeaderCell.SortGlyphDirection = SortOrder.None;
			circledCount.HeaderCell.SortGlyphDirection = SortOrder.None;
			circledDate.HeaderCell.SortGlyphDirection = SortOrder.None;
			numberOfDaysColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
			// Bell columns start at index 6, after the six fixed columns.
			for (int i = 6; i < dataGridView.ColumnCount; i++)
			{
				dataGridView.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
			}
			GC.KeepAlive(this);
		}

		protected void closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The days column is NotSortable and ignored; Automatic columns, such as the name column
		/// left at the grid default, are sorted by the grid itself, so only the glyphs are cleared.
		/// </summary>
		protected void circledTowerData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			DataGridViewColumnCollection columns = dataGridView.Columns;
			int columnIndex = e.ColumnIndex;
			DataGridViewColumn column = columns[columnIndex];
			if (column.SortMode == DataGridViewColumnSortMode.NotSortable)
			{
				this.Cursor = Cursors.Arrow;
			}
			else if (column.SortMode == DataGridViewColumnSortMode.Automatic)
			{
				ResetAllSortGlyphs();
				this.Cursor = Cursors.Arrow;
			}
			else
			{
				DataGridViewColumn sortedColumn = dataGridView.SortedColumn;
				if (sortedColumn != null && sortedColumn != column)
				{
					sortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
				}
				SortOrder sortGlyphDirection = column.HeaderCell.SortGlyphDirection;
				bool ascending;
				// Toggles direction: a column with no glyph or a descending glyph sorts ascending,
				// so the first click on Circles sorts it ascending.
				switch (sortGlyphDirection)
				{
				case SortOrder.None:
				case SortOrder.Descending:
					sortGlyphDirection = SortOrder.Ascending;
					ascending = true;
					break;
				default:
					sortGlyphDirection = SortOrder.Descending;
					ascending = false;
					break;
				}
				ResetAllSortGlyphs();
				column.HeaderCell.SortGlyphDirection = sortGlyphDirection;
				DucoTableSorter sorter = new DucoTableSorter(true, TSortType.EString);
				// Column 4 holds the first circled date, so it is compared as a date; every other
				// programmatic column, bells included, is compared as an integer, with ties broken
				// by name ascending.
				if (e.ColumnIndex == 4)
				{
					sorter.AddSortObject(TSortType.EDate, ascending, e.ColumnIndex);
				}
				else
				{
					sorter.AddSortObject(TSortType.EInteger, ascending, e.ColumnIndex);
				}
				sorter.AddSortObject(TSortType.EString, true, 1);
				dataGridView.Sort((IComparer)sorter);
				this.Cursor = Cursors.Arrow;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Every filter change rebuilds the table through StartGenerator.
		/// </summary>
		protected void stageSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			StartGenerator();
		}

		protected void ringSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			StartGenerator();
		}

		protected void methodSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			StartGenerator();
		}

		protected void conducted_CheckedChanged(object sender, EventArgs e)
		{
			StartGenerator();
		}

		/// <summary>
		/// Years are counted as 365 days each: 400 gives "1 year and 35 days", 730 gives "2 years",
		/// and 1 gives "1 day".
		/// </summary>
		protected string DaysToString(ulong days)
		{
			ulong years = days / 365;
			ulong remainingDays = days - years * 365;
			string dayUnit = "day";
			string yearUnit = "year";
			// The unit is plural for every count but one, so 0 gives "0 days".
			if (remainingDays != 1)
			{
				dayUnit = dayUnit + "s";
			}
			if (years == 0)
			{
				string daysOnly = string.Format("{0} {1}", remainingDays, dayUnit);
				GC.KeepAlive(this);
				return daysOnly;
			}
			if (years != 1)
			{
				yearUnit = yearUnit + "s";
			}
			if (remainingDays == 0)
			{
				string yearsOnly = string.Format("{0} {1}", years, yearUnit);
				GC.KeepAlive(this);
				return yearsOnly;
			}
			string yearsAndDays = string.Format("{0} {1} and {2} {3}", years, yearUnit, remainingDays, dayUnit);
			GC.KeepAlive(this);
			return yearsAndDays;
		}
	}
}
