/*
 * A window that lists, for a chosen method series, each ringer who rang any of its methods, with
 * how many of those methods they rang and per-method performance counts. The form owns an
 * unmanaged copy of the series id: the constructor allocates it, the selector writes to it, the
 * print util reads it, and disposal frees it. Picking a series rebuilds every column and row.
 * Header painting turns method names on their side and widens narrow columns, header clicks sort
 * through DucoTableSorter, and Print reuses one PrintSeriesCirclingUtil across all pages of a job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Duco;
using System.Drawing;
using System.Drawing.Printing;

namespace DucoUI
{
	public partial class SeriesRingersUI : Form
	{
		private Button closeBtn;
		
		private DataGridView dataGridView1;
		
		private Container components;
		
		private ComboBox seriesSelector;
		
		/// <summary>
		/// Series ids in the same order as the seriesSelector items, indexed by SelectedIndex.
		/// </summary>
		private List<short> allSeriesNames;
		
		private Button printBtn;
		private DatabaseManager database;
		/// <summary>
		/// Points to memory this form allocates and frees, so later selections never write to the
		/// caller's id.
		/// </summary>
		unsafe private Duco.ObjectId *currentSeriesId;
		
		unsafe public SeriesRingersUI(DatabaseManager theDatabase, Duco.ObjectId* newSeriesId)
		{
			database = theDatabase;
			bool constructed = false;
			try
			{
				// Copies the caller's id into the new block, leaving the caller's own value
				// untouched.
				currentSeriesId = (Duco.ObjectId*)Marshal.AllocHGlobal(sizeof(Duco.ObjectId)).ToPointer();
				*currentSeriesId = *newSeriesId;
				allSeriesNames = new List<short>();
				InitializeComponent();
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
		/// Both paths free the unmanaged id; the finalizer path (disposing false) touches nothing
		/// managed.
		/// </summary>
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
				return;
			}
			try
			{
				FreeSeriesId();
			}
			finally
			{
				base.Dispose(false);
			}
		}
		
		private void DisposeManagedResources()
		{
			FreeSeriesId();
			IContainer container = components;
			if (container != null)
			{
				container.Dispose();
			}
			GC.KeepAlive(this);
		}
		
		private unsafe void FreeSeriesId()
		{
			Duco.ObjectId* seriesId = currentSeriesId;
			// The null check, along with nulling the field afterwards, makes a second call do
			// nothing.
			if (seriesId != null)
			{
				*(long*)seriesId = 4294967295L;
				Marshal.FreeHGlobal(new IntPtr(seriesId));
				currentSeriesId = null;
			}
			GC.KeepAlive(this);
		}
		
		protected unsafe void SeriesRingersUI_Load(object sender, EventArgs e)
		{
			Icon = SystemDefaultIcon.DefaultSystemIcon();
			// The selector and allSeriesNames are filled in one call, and the selection handler
			// indexes one by the other's position.
			DatabaseGenUtils.GenerateMethodSeriesOptions(seriesSelector, allSeriesNames, database, currentSeriesId, uint.MaxValue, false);
			GC.KeepAlive(this);
		}
		
		protected void closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		protected void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			DataGridViewColumnCollection columns = dataGridView1.Columns;
			int columnIndex = e.ColumnIndex;
			DataGridViewColumn column = columns[columnIndex];
			// The glyph is read before the reset below clears it.
			SortOrder sortGlyphDirection = column.HeaderCell.SortGlyphDirection;
			ResetProgrammaticColumnsSortGlyphs();
			// Only column 0, the hidden id, is left non-programmatic, so clicks on it do not sort.
			if (column.SortMode != DataGridViewColumnSortMode.Programmatic)
			{
				GC.KeepAlive(this);
			}
			else
			{
				ResetNonProgrammaticColumnsSortGlyphs();
				SortOrder sortOrder;
				// None or Descending turns into Ascending, and Ascending turns into Descending, so
				// the first click sorts ascending and later clicks toggle.
				switch (sortGlyphDirection)
				{
				case SortOrder.None:
				case SortOrder.Descending:
				{
					sortOrder = SortOrder.Ascending;
					break;
				}
				default:
				{
					sortOrder = SortOrder.Descending;
					break;
				}
				}
                column.HeaderCell.SortGlyphDirection = sortOrder;
				DucoTableSorter ducoTableSorter = new DucoTableSorter(true, TSortType.eRowId);
				// Column 1 holds names: sort by surname, then by the methods-rung score in column
				// 2, both in the same direction. Any other column sorts by its own score, with
				// ties broken by the id in column 0, ascending.
				if (e.ColumnIndex != 1)
				{
					int scoreColumnIndex = e.ColumnIndex;
					sbyte ascending = (sortOrder == SortOrder.Ascending ? checked((sbyte)1) : (sbyte)0);
					ducoTableSorter.AddSortObject(TSortType.eScore, ascending != 0, scoreColumnIndex);
					ducoTableSorter.AddSortObject(TSortType.eRowId, true, 0);
				}
				else
				{
					int surnameColumnIndex = e.ColumnIndex;
					sbyte ascending = (sortOrder == SortOrder.Ascending ? checked((sbyte)1) : (sbyte)0);
					ducoTableSorter.AddSortObject(TSortType.eSurname, ascending != 0, surnameColumnIndex);
					sbyte scoreAscending = (sortOrder == SortOrder.Ascending ? checked((sbyte)1) : (sbyte)0);
					ducoTableSorter.AddSortObject(TSortType.eScore, scoreAscending != 0, 2);
				}
				dataGridView1.Sort(ducoTableSorter);
				GC.KeepAlive(this);
			}
		}
		
		protected void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// Row -1 is the header row, and columns past 2 are the method columns.
			if (e.RowIndex == -1 && e.ColumnIndex > 2)
			{
				Rectangle cellBounds = e.CellBounds;
				e.PaintBackground(cellBounds, true);
				// The 100 px layout width makes long names wrap, and the wrapped block's height
				// becomes the width the column needs once turned.
				SizeF textSize = new SizeF(100f, 1000f);
				Graphics measureGraphics = e.Graphics;
				SizeF layoutSize = textSize;
				Font font = e.CellStyle.Font;
				string measuredText = e.FormattedValue.ToString();
				textSize = measureGraphics.MeasureString(measuredText, font, layoutSize);
				float textHeight = textSize.Height;
				float width = textSize.Width;
				RectangleF rectangle = new RectangleF(0f, 0f, width, textHeight);
				Graphics translateGraphics = e.Graphics;
				cellBounds = e.CellBounds;
				int bottom = cellBounds.Bottom;
				cellBounds = e.CellBounds;
				int left = cellBounds.Left;
				// Moves the origin to the cell's bottom-left and rotates by 270°, so the text
				// reads upward from there.
				translateGraphics.TranslateTransform(left, bottom);
				e.Graphics.RotateTransform(270f);
				Graphics drawGraphics = e.Graphics;
				RectangleF drawBounds = rectangle;
				Brush black = Brushes.Black;
				Font drawFont = e.CellStyle.Font;
				string drawnText = e.FormattedValue.ToString();
				drawGraphics.DrawString(drawnText, drawFont, black, drawBounds);
				// Restores the transform so later cells draw upright.
				e.Graphics.ResetTransform();
				DataGridViewColumnCollection columns = dataGridView1.Columns;
				int columnIndex = e.ColumnIndex;
				float columnWidth = columns[columnIndex].Width;
				// Columns only ever widen. For example, text 26 px high in a 20 px column makes
				// the column 31 px.
				if (columnWidth < textSize.Height + 5)
				{
					DataGridViewColumnCollection dataGridViewColumnCollection = dataGridView1.Columns;
					int headerColumnIndex = e.ColumnIndex;
					DataGridViewColumn dataGridViewColumn = dataGridViewColumnCollection[headerColumnIndex];
					int fittedWidth = (int)textSize.Height + 5;
					dataGridViewColumn.Width = fittedWidth;
				}
				// Stops the grid from painting its own header over the turned text.
				e.Handled = true;
			}
			GC.KeepAlive(this);
		}
		
		unsafe protected void printSeries(object sender, PrintPageEventArgs args)
		{
			// One util spans all pages of a job, so each page goes on from where the last ended.
			if (printSeriesCirclingUtil == null)
			{
				printSeriesCirclingUtil = new PrintSeriesCirclingUtil(database, args);
				printSeriesCirclingUtil.SetObjects(dataGridView1, currentSeriesId);
			}
			printSeriesCirclingUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
			// Once the last page is done the util is dropped, so the next job starts with a fresh
			// one.
			if (!args.HasMorePages)
			{
				printSeriesCirclingUtil.Dispose();
				printSeriesCirclingUtil = null;
			}
			GC.KeepAlive(this);
		}

		private PrintSeriesCirclingUtil printSeriesCirclingUtil;

		/// <summary>
		/// Shows the series chosen: a row for each ringer who rang any of its methods, with the
		/// number of its methods they rang and, under each method, the performances of it they rang in.
		/// </summary>
		protected unsafe void seriesSelector_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing before the index check leaves an empty grid when nothing is selected.
			dataGridView1.Rows.Clear();
			dataGridView1.Columns.Clear();
			if (seriesSelector.SelectedIndex < 0)
				return;
			currentSeriesId->objectId = (uint)allSeriesNames[seriesSelector.SelectedIndex];
			RingingDatabaseData data = database.Database()->Data;
			MethodSeriesData series = (MethodSeriesData)data.MethodSeries.FindObject(currentSeriesId->objectId);
			// One list of performances per method. The rows below depend on its order matching
			// series.methodIds, which the columns follow.
			List<PealData>[] rung = series.PerformancesOfMethods(data, currentSeriesId->objectId, ObjectId.InvalidId);
			dataGridView1.Columns.Add("idColumn", "Id");
			// The hidden id column serves only as the sort tie-break.
			dataGridView1.Columns[0].Visible = false;
			dataGridView1.Columns.Add("ringerColumn", "Ringer");
			dataGridView1.Columns.Add("scoreColumn", "Methods rung");
			foreach (uint methodId in series.methodIds)
			{
				ObjectId id = new ObjectId(methodId);
				DataGridViewColumn column = dataGridView1.Columns[dataGridView1.Columns.Add("method" + methodId, database.FullName(TObjectType.kMethod, &id))];
				// Narrow at first: painting the header turned up the page widens it to its text.
				column.Width = 20;
				// With the "#" format, a count of zero shows as a blank cell.
				column.DefaultCellStyle.Format = "#";
			}
			// The turned headers are wrapped at 100 px, so they fit a header row that high.
			dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dataGridView1.ColumnHeadersHeight = 105;
			// Making these columns programmatic routes their header clicks into
			// dataGridView_ColumnHeaderMouseClick.
			for (int i = 1; i < dataGridView1.Columns.Count; ++i)
				dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic;
			// Takes both the ringer and the strapper of every ringer entry in every performance,
			// drops invalid ids, and removes duplicates, so each person gets one row.
			IEnumerable<uint> ringerIds = rung.SelectMany(peals => peals).SelectMany(peal => peal.ringers).SelectMany(ringer => new[] { ringer.ringerId, ringer.strapperId }).Where(id => id != ObjectId.InvalidId).Distinct();
			foreach (uint ringerId in ringerIds)
			{
				ObjectId id = new ObjectId(ringerId);
				// Counts, for each method, the performances in which Rang(ringerId) is true, boxed
				// so they can become row cells.
				object[] counts = rung.Select(peals => (object)peals.Count(peal => peal.Rang(ringerId))).ToArray();
				// Row cells are id, name, number of methods with a nonzero count, then the counts
				// themselves. For counts [2,0,1] the score is 2 and the cells read 2, blank, 1.
				dataGridView1.Rows.Add(new object[] { ringerId, database.RingerName(&id, null), counts.Count(count => (int)count > 0) }.Concat(counts).ToArray());
			}
			// Starts with the grid sorted by methods rung, highest first.
			dataGridView1.Sort(dataGridView1.Columns[2], ListSortDirection.Descending);
		}

		protected void printBtn_Click(object sender, EventArgs e)
		{
			PrintDocument document = new PrintDocument();
			document.PrintPage += printSeries;
			DucoUIUtils.PrintOrPreview(database, document, this);
		}
		
		protected void ResetProgrammaticColumnsSortGlyphs()
		{
			int count = dataGridView1.Columns.Count;
			// Starts at 1 because ResetNonProgrammaticColumnsSortGlyphs resets column 0.
			for (int i = 1; i < count; i = checked(i + 1))
			{
				dataGridView1.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
			}
			GC.KeepAlive(this);
		}
		
		protected void ResetNonProgrammaticColumnsSortGlyphs()
		{
			dataGridView1.Columns[0].HeaderCell.SortGlyphDirection = SortOrder.None;
			GC.KeepAlive(this);
		}
		
		private void InitializeComponent()
		{
			closeBtn = new Button();
			dataGridView1 = new DataGridView();
			seriesSelector = new ComboBox();
			printBtn = new Button();
			TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
			tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)dataGridView1).BeginInit();
			SuspendLayout();
			tableLayoutPanel1.ColumnCount = 2;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.Controls.Add(closeBtn, 1, 2);
			tableLayoutPanel1.Controls.Add(dataGridView1, 0, 1);
			tableLayoutPanel1.Controls.Add(seriesSelector, 0, 0);
			tableLayoutPanel1.Controls.Add(printBtn, 0, 2);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 24f));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31f));
			tableLayoutPanel1.Size = new Size(717, 325);
			tableLayoutPanel1.TabIndex = 1;
			closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			closeBtn.DialogResult = DialogResult.Cancel;
			closeBtn.Location = new Point(639, 299);
			closeBtn.Name = "closeBtn";
			closeBtn.Size = new Size(75, 23);
			closeBtn.TabIndex = 0;
			closeBtn.Text = "Close";
			closeBtn.UseVisualStyleBackColor = true;
			closeBtn.Click += new EventHandler(closeBtn_Click);
			dataGridView1.AllowUserToAddRows = false;
			dataGridView1.AllowUserToDeleteRows = false;
			dataGridView1.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
			tableLayoutPanel1.SetColumnSpan(dataGridView1, 2);
			dataGridView1.Dock = DockStyle.Fill;
			dataGridView1.Location = new Point(3, 27);
			dataGridView1.Name = "dataGridView1";
			dataGridView1.ReadOnly = true;
			dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			dataGridView1.Size = new Size(711, 264);
			dataGridView1.TabIndex = 1;
			dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView1_CellPainting);
			dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dataGridView_ColumnHeaderMouseClick);
			seriesSelector.FormattingEnabled = true;
			seriesSelector.Location = new Point(3, 3);
			seriesSelector.Name = "seriesSelector";
			seriesSelector.Size = new Size(319, 21);
			seriesSelector.TabIndex = 2;
			seriesSelector.SelectedIndexChanged += new EventHandler(seriesSelector_SelectedIndexChanged);
			printBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			printBtn.Location = new Point(558, 299);
			printBtn.Name = "printBtn";
			printBtn.Size = new Size(75, 23);
			printBtn.TabIndex = 3;
			printBtn.Text = "Print";
			printBtn.UseVisualStyleBackColor = true;
			printBtn.Click += new EventHandler(printBtn_Click);
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = closeBtn;
			ClientSize = new Size(717, 325);
			Controls.Add(tableLayoutPanel1);
			MinimumSize = new Size(434, 218);
			Name = "SeriesRingersUI";
			Text = "Series ringers";
			Load += new EventHandler(SeriesRingersUI_Load);
			tableLayoutPanel1.ResumeLayout(false);
			((ISupportInitialize)dataGridView1).EndInit();
			ResumeLayout(false);
		}
	}
}
