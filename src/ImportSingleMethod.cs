/*
 * Lets the user pick an XML method collection file, a stage and a filter text, lists the matching
 * methods in a grid, and adds the highlighted rows to the database. Changing the file, stage or
 * filter calls Restart. Restart cancels a listing that is still running and sets restart, so
 * RunWorkerCompleted starts a fresh listing. The form is wrapped in a ProgressCallbackWrapper that
 * is handed to the native importer, and Initialised, Step and Complete forward percentages to the
 * worker. The importer and the wrapper live in native memory and are freed in Dispose.
 */
namespace DucoUI;

using Duco;

public partial class ImportSingleMethod : System.Windows.Forms.Form, ProgressCallbackUI
{
	/// <summary>
	/// Allocated in the constructor and released only through ReleaseNativeWrapper, which nulls it
	/// so a second release does nothing.
	/// </summary>
	private unsafe ProgressCallbackWrapper* progressWrapper;

	private System.ComponentModel.IContainer components = null;

	private DatabaseManager database;

	/// <summary>
	/// Null until the first listing. DoWork creates it on the worker thread, and importBtn_Click
	/// reads it only while the worker is idle.
	/// </summary>
	private unsafe MethodNotationDatabaseSingleImporter* methodCollectionDatabase;

	private System.Windows.Forms.ComboBox stageSelector;

	private System.Windows.Forms.OpenFileDialog openFileDialog1;

	private System.Windows.Forms.TextBox filter;

	/// <summary>
	/// Set when a new listing is asked for while one is still running. RunWorkerCompleted clears it
	/// and starts the new listing.
	/// </summary>
	private bool restart=false;

	private System.Windows.Forms.StatusStrip statusStrip1;

	private System.Windows.Forms.Button importBtn;

	private System.Windows.Forms.Button openFileBtn;

	private System.Windows.Forms.ToolStripProgressBar progressBar;

	private System.Windows.Forms.ToolStripStatusLabel progressLbl;

	private System.Windows.Forms.DataGridView methodDisplay;

	private bool importSingleMethod=false;

	/// <summary>
	/// Starts from the database's stored collection file and is replaced by the file dialog. Null
	/// or empty means nothing is listed.
	/// </summary>
	private string databaseFilename;

	private unsafe ObjectId* selectedMethodId;

	private System.ComponentModel.BackgroundWorker backgroundWorker;

	private System.Windows.Forms.DataGridViewTextBoxColumn idColumn;

	private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;

	private System.Windows.Forms.DataGridViewTextBoxColumn notationColumn;

	private System.Windows.Forms.ToolTip toolTip1;

	/// <summary>The number of bells of each stage in stageSelector, in the same order.</summary>
	private System.Collections.Generic.List<uint> stages = new System.Collections.Generic.List<uint>();

	public unsafe ImportSingleMethod(DatabaseManager theDatabase)
	{
		database = theDatabase;
		InitializeComponent();
		// Raw native allocation of the wrapper's exact size. It must be released with
		// Module1.delete and the same size, which ReleaseNativeWrapper does.
		progressWrapper = (ProgressCallbackWrapper*)Module1.@new((ulong)sizeof(ProgressCallbackWrapper));
		*progressWrapper = new ProgressCallbackWrapper(this);
		databaseFilename = database.XmlMethodCollectionFile();
		// Names go into the combo box and keys into stages in the same order, so SelectedIndex
		// also indexes stages.
		foreach (System.Collections.Generic.KeyValuePair<uint, string> stage in database.Settings()->Data.orderNames)
		{
			stageSelector.Items.Add(stage.Value);
			stages.Add(stage.Key);
		}
	}

	/// <summary>Lists the collection's methods of the chosen stage and filter again, once the listing running now has stopped.</summary>
	private void Restart()
	{
		// Calling RunWorkerAsync on a busy worker throws, so the running listing is cancelled
		// instead and RunWorkerCompleted calls Restart again.
		if (backgroundWorker.IsBusy)
		{
			restart = true;
			StopProcessing();
			return;
		}
		methodDisplay.Rows.Clear();
		// Without a stage or a file the grid stays empty and no work starts.
		if (stageSelector.SelectedIndex == -1 || string.IsNullOrEmpty(databaseFilename))
			return;
		Cursor = System.Windows.Forms.Cursors.WaitCursor;
		// The stage, file and filter are read here on the UI thread, so the worker never touches
		// the controls.
		backgroundWorker.RunWorkerAsync(new ImportSingleMethodUIArgs { stage = stages[stageSelector.SelectedIndex], methodDatabaseFilename = databaseFilename, filterText = filter.Text });
	}

	private void StopProcessing()
	{
		backgroundWorker.CancelAsync();
	}

	/// <summary>Reads the collection file where it is not the one read already, then lists its methods that match.</summary>
	private unsafe void backgroundWorker_DoWork(System.Object sender, System.ComponentModel.DoWorkEventArgs e)
	{
		ImportSingleMethodUIArgs args = (ImportSingleMethodUIArgs)e.Argument;
		// Keeps the parsed collection while the file name is unchanged, so a new stage or filter
		// does not read the file again.
		if (methodCollectionDatabase == null || methodCollectionDatabase->Data.FileName != args.methodDatabaseFilename)
		{
			FreeNativeMethodCollectionDatabase();
			methodCollectionDatabase = MethodNotationDatabaseSingleImporter.Create(args.methodDatabaseFilename, (ProgressCallback*)progressWrapper);
		}
		System.Collections.Generic.List<ExternalMethodData> found = methodCollectionDatabase->Data.Find(args.stage, args.filterText);
		// Cancellation is checked only between rows. A long Find call runs to its end before the
		// loop can stop.
		for (int i = 0; i < found.Count && !backgroundWorker.CancellationPending; ++i)
		{
			ExternalMethod method = new ExternalMethod(found[i]);
			// Passing i + 1 of found.Count gives the percent: the 3rd of 4 results reports 75.
			AddMethod(&method, i + 1, found.Count);
			method.Dispose();
		}
		// Marks the run as cancelled, so RunWorkerCompleted can tell a stopped listing from a
		// finished one.
		e.Cancel = backgroundWorker.CancellationPending;
	}

	/// <summary>Adds each highlighted method of the collection to the database.</summary>
	private unsafe void importBtn_Click(System.Object sender, System.EventArgs e)
	{
		// A set is used because several selected cells in one row must import that row only once.
		System.Collections.Generic.HashSet<int> rows = new System.Collections.Generic.HashSet<int>();
		foreach (System.Windows.Forms.DataGridViewCell cell in methodDisplay.SelectedCells)
			rows.Add(cell.RowIndex);
		// Plays the error sound when no collection is loaded, a listing is running, or nothing is
		// highlighted.
		if (methodCollectionDatabase == null || backgroundWorker.IsBusy || rows.Count == 0)
		{
			SoundUtils.PlayErrorSound();
			return;
		}
		foreach (int row in rows)
		{
			Method method = new Method();
			// Cell 0 is the hidden Id column. The matching entry is copied into a new Method
			// before that Method is added.
			methodCollectionDatabase->Data.FindById((string)methodDisplay.Rows[row].Cells[0].Value).CopyTo(method.Data);
			database.AddMethod(&method);
			method.Destruct();
		}
		// For example, 1 row gives "1 method imported" and 3 rows give "3 methods imported".
		progressLbl.Text = rows.Count + (rows.Count == 1 ? " method" : " methods") + " imported";
		SoundUtils.PlayFinishedSound();
	}

	private unsafe void FreeNativeMethodCollectionDatabase()
	{
		MethodNotationDatabaseSingleImporter.Delete(methodCollectionDatabase);
		// Nulling the field makes the next DoWork create a new importer.
		methodCollectionDatabase = null;
	}

	private unsafe void ReleaseNativeWrapper()
	{
		if (progressWrapper != null)
		{
			progressWrapper->Dispose();
			Module1.delete(progressWrapper, (ulong)sizeof(ProgressCallbackWrapper));
			progressWrapper = null;
		}
	}

	public virtual void Initialised()
	{
		// ReportProgress hands the percentage to ProgressChanged on the UI thread, so these
		// callbacks never touch the controls themselves.
		backgroundWorker.ReportProgress(0);
		System.GC.KeepAlive(this);
	}

	public virtual void Step(int progressPercent)
	{
		backgroundWorker.ReportProgress(progressPercent);
		System.GC.KeepAlive(this);
	}

	public virtual void Complete()
	{
		backgroundWorker.ReportProgress(0);
		System.GC.KeepAlive(this);
	}

	private void openFileBtn_Click(System.Object sender, System.EventArgs e)
	{
		if ((openFileDialog1.ShowDialog(this.Parent) == System.Windows.Forms.DialogResult.OK))
		{
			string filename=openFileDialog1.FileName;
			databaseFilename=filename;
			// Also stores the file in the database, which the constructor reads next time the form
			// opens.
			database.SetXmlMethodCollectionFile(filename);
			Restart();
		}
	}

	private void filter_TextChanged(System.Object sender, System.EventArgs e)
	{
		Restart();
	}

	private void stageSelector_SelectedIndexChanged(System.Object sender, System.EventArgs e)
	{
		Restart();
	}

	private void ImportSingleMethod_Load(System.Object sender, System.EventArgs e)
	{
		Icon=SystemDefaultIcon.DefaultSystemIcon();
		importBtn.Enabled=false;
		// GetDirectoryName and GetFileName throw on a malformed stored path. In that case the
		// dialog keeps its defaults.
		try
		{
			openFileDialog1.InitialDirectory=System.IO.Path.GetDirectoryName(database.XmlMethodCollectionFile());
			openFileDialog1.FileName=System.IO.Path.GetFileName(database.XmlMethodCollectionFile());
		}
		catch(System.Exception)
		{
		}
		System.GC.KeepAlive(this);
	}

	private void ImportSingleMethod_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
	{
		// The form will not close mid-listing. The first close request only cancels the listing,
		// and restart stays false so nothing starts again.
		if (backgroundWorker.IsBusy)
		{
			StopProcessing();
			e.Cancel=true;
		}
		System.GC.KeepAlive(this);
	}

	private void methodDisplay_SelectionChanged(System.Object sender, System.EventArgs e)
	{
		importBtn.Enabled=((methodDisplay.SelectedCells.Count >= 1) || (methodDisplay.SelectedRows.Count >= 1));
		System.GC.KeepAlive(this);
	}

	private unsafe void AddMethod(ExternalMethod* methodToAdd, double count, double noOfResults)
	{
		System.Windows.Forms.DataGridViewRow methodRow=new System.Windows.Forms.DataGridViewRow();
		System.Windows.Forms.DataGridViewTextBoxCell textBoxCell;
		textBoxCell=new System.Windows.Forms.DataGridViewTextBoxCell();
		textBoxCell.Value=(DucoUtils.ConvertString(methodToAdd->MethodId));
		methodRow.Cells.Add(textBoxCell);
		textBoxCell=new System.Windows.Forms.DataGridViewTextBoxCell();
		textBoxCell.Value=(DucoUtils.ConvertString(methodToAdd->Name));
		methodRow.Cells.Add(textBoxCell);
		textBoxCell=new System.Windows.Forms.DataGridViewTextBoxCell();
		textBoxCell.Value=(DucoUtils.ConvertString(methodToAdd->PlaceNotation));
		methodRow.Cells.Add(textBoxCell);
		// The finished row travels as UserState, so it is added to the grid on the UI thread.
		backgroundWorker.ReportProgress((int)((count / noOfResults) * 100),methodRow);
		System.GC.KeepAlive(this);
	}

	private void backgroundWorker_ProgressChanged(System.Object sender, System.ComponentModel.ProgressChangedEventArgs e)
	{
		// Values above 100 are clamped to the bar's maximum.
		if (e.ProgressPercentage <= 100)
		{
			progressBar.Value=e.ProgressPercentage;
		}
		else
		{
			progressBar.Value=100;
		}
		if (e.UserState != null)
		{
			methodDisplay.Rows.Add((System.Windows.Forms.DataGridViewRow)e.UserState);
		}
		System.GC.KeepAlive(this);
	}

	private void backgroundWorker_RunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
	{

		progressBar.Value=0;
		// On a restart the wait cursor stays and a new listing begins. Otherwise the cursor is
		// reset and the label shows the error or the row count.
		if (restart)
		{
			restart=false;
			Restart();
		}
		else
		{
			methodDisplay.RowHeadersWidthSizeMode=System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
			this.Cursor=System.Windows.Forms.Cursors.Arrow;
			progressLbl.Text = e.Error != null ? e.Error.Message : methodDisplay.Rows.Count + " methods";
		}
		System.GC.KeepAlive(this);
	}

	/// <summary>
	/// DO NOT modify the contents of this method with the
	/// code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components=new System.ComponentModel.Container();
		this.filter=new System.Windows.Forms.TextBox();
		this.stageSelector=new System.Windows.Forms.ComboBox();
		this.openFileBtn=new System.Windows.Forms.Button();
		this.importBtn=new System.Windows.Forms.Button();
		this.methodDisplay=new System.Windows.Forms.DataGridView();
		this.idColumn=new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.nameColumn=new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.notationColumn=new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.openFileDialog1=new System.Windows.Forms.OpenFileDialog();
		this.statusStrip1=new System.Windows.Forms.StatusStrip();
		this.progressBar=new System.Windows.Forms.ToolStripProgressBar();
		this.progressLbl=new System.Windows.Forms.ToolStripStatusLabel();
		this.backgroundWorker=new System.ComponentModel.BackgroundWorker();
		this.toolTip1=new System.Windows.Forms.ToolTip(this.components);
		System.Windows.Forms.TableLayoutPanel tableLayoutPanel1=new System.Windows.Forms.TableLayoutPanel();
		System.Windows.Forms.Label filterLbl=new System.Windows.Forms.Label();
		System.Windows.Forms.Label stageLbl=new System.Windows.Forms.Label();
		tableLayoutPanel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.methodDisplay)).BeginInit();
		this.statusStrip1.SuspendLayout();
		this.SuspendLayout();
		stageLbl.AutoSize=true;
		stageLbl.Location=new System.Drawing.Point(3,6);
		stageLbl.Margin=new System.Windows.Forms.Padding(3,6,3,0);
		stageLbl.Name="stageLbl";
		stageLbl.Size=new System.Drawing.Size(72,13);
		stageLbl.TabIndex=0;
		stageLbl.Text="Choose stage";
		filterLbl.AutoSize=true;
		filterLbl.Location=new System.Drawing.Point(3,32);
		filterLbl.Margin=new System.Windows.Forms.Padding(3,6,3,0);
		filterLbl.Name="filterLbl";
		filterLbl.Size=new System.Drawing.Size(29,13);
		filterLbl.TabIndex=3;
		filterLbl.Text="Filter";
		tableLayoutPanel1.ColumnCount=3;
		tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,101F));
		tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent,100F));
		tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute,78F));
		tableLayoutPanel1.Controls.Add(stageLbl,0,0);
		tableLayoutPanel1.Controls.Add(filterLbl,0,1);
		tableLayoutPanel1.Controls.Add(this.filter,1,1);
		tableLayoutPanel1.Controls.Add(this.stageSelector,1,0);
		tableLayoutPanel1.Controls.Add(this.openFileBtn,2,0);
		tableLayoutPanel1.Controls.Add(this.importBtn,2,3);
		tableLayoutPanel1.Controls.Add(this.methodDisplay,0,2);
		tableLayoutPanel1.Dock=System.Windows.Forms.DockStyle.Fill;
		tableLayoutPanel1.Location=new System.Drawing.Point(0,0);
		tableLayoutPanel1.Name="tableLayoutPanel1";
		tableLayoutPanel1.RowCount=5;
		tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,26F));
		tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,25F));
		tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent,100F));
		tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,26F));
		tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute,22F));
		tableLayoutPanel1.Size=new System.Drawing.Size(545,316);
		tableLayoutPanel1.TabIndex=6;
		tableLayoutPanel1.SetColumnSpan(this.filter,2);
		this.filter.Dock=System.Windows.Forms.DockStyle.Fill;
		this.filter.Location=new System.Drawing.Point(101,29);
		this.filter.Margin=new System.Windows.Forms.Padding(0,3,3,0);
		this.filter.Name="filter";
		this.filter.Size=new System.Drawing.Size(441,20);
		this.filter.TabIndex=4;
		this.filter.TextChanged+=this.filter_TextChanged;
		this.stageSelector.AutoCompleteMode=System.Windows.Forms.AutoCompleteMode.SuggestAppend;
		this.stageSelector.AutoCompleteSource=System.Windows.Forms.AutoCompleteSource.ListItems;
		this.stageSelector.Dock=System.Windows.Forms.DockStyle.Fill;
		this.stageSelector.FormattingEnabled=true;
		this.stageSelector.Location=new System.Drawing.Point(101,3);
		this.stageSelector.Margin=new System.Windows.Forms.Padding(0,3,0,0);
		this.stageSelector.Name="stageSelector";
		this.stageSelector.Size=new System.Drawing.Size(366,21);
		this.stageSelector.TabIndex=1;
		this.stageSelector.SelectedIndexChanged+=this.stageSelector_SelectedIndexChanged;
		this.openFileBtn.Anchor=((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top|System.Windows.Forms.AnchorStyles.Right)));
		this.openFileBtn.Location=new System.Drawing.Point(468,2);
		this.openFileBtn.Margin=new System.Windows.Forms.Padding(0,2,2,0);
		this.openFileBtn.Name="openFileBtn";
		this.openFileBtn.Size=new System.Drawing.Size(75,23);
		this.openFileBtn.TabIndex=2;
		this.openFileBtn.Text="Choose file";
		this.toolTip1.SetToolTip(this.openFileBtn,"Choose the file to import methods from (Download from the CC website)");
		this.openFileBtn.UseVisualStyleBackColor=true;
		this.openFileBtn.Click+=this.openFileBtn_Click;
		this.importBtn.Location=new System.Drawing.Point(467,270);
		this.importBtn.Margin=new System.Windows.Forms.Padding(0,2,2,0);
		this.importBtn.Name="importBtn";
		this.importBtn.Size=new System.Drawing.Size(75,23);
		this.importBtn.TabIndex=6;
		this.importBtn.Text="Import";
		this.toolTip1.SetToolTip(this.importBtn,"Import the highlighted method or methods");
		this.importBtn.UseVisualStyleBackColor=true;
		this.importBtn.Click+=this.importBtn_Click;
		this.methodDisplay.AllowUserToAddRows=false;
		this.methodDisplay.AllowUserToDeleteRows=false;
		this.methodDisplay.AutoSizeColumnsMode=System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
		this.methodDisplay.ColumnHeadersHeightSizeMode=System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.methodDisplay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.idColumn,
			this.nameColumn,
			this.notationColumn});
		tableLayoutPanel1.SetColumnSpan(this.methodDisplay,3);
		this.methodDisplay.Dock=System.Windows.Forms.DockStyle.Fill;
		this.methodDisplay.Location=new System.Drawing.Point(3,54);
		this.methodDisplay.Name="methodDisplay";
		this.methodDisplay.ReadOnly=true;
		this.methodDisplay.Size=new System.Drawing.Size(539,211);
		this.methodDisplay.TabIndex=5;
		this.methodDisplay.SelectionChanged+=this.methodDisplay_SelectionChanged;
		this.idColumn.AutoSizeMode=System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
		this.idColumn.HeaderText="Id";
		this.idColumn.Name="idColumn";
		this.idColumn.ReadOnly=true;
		this.idColumn.Visible=false;
		this.nameColumn.AutoSizeMode=System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
		this.nameColumn.HeaderText="Name";
		this.nameColumn.Name="nameColumn";
		this.nameColumn.ReadOnly=true;
		this.nameColumn.Width=60;
		this.notationColumn.AutoSizeMode=System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
		this.notationColumn.HeaderText="Place notation";
		this.notationColumn.Name="notationColumn";
		this.notationColumn.ReadOnly=true;
		this.openFileDialog1.DefaultExt="xml";
		this.openFileDialog1.Filter="XML files (*.xml)|*.xml";
		this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.progressBar,
			this.progressLbl});
		this.statusStrip1.Location=new System.Drawing.Point(0,294);
		this.statusStrip1.Name="statusStrip1";
		this.statusStrip1.Size=new System.Drawing.Size(545,22);
		this.statusStrip1.TabIndex=7;
		this.statusStrip1.Text="statusStrip1";
		this.progressBar.Name="progressBar";
		this.progressBar.Size=new System.Drawing.Size(100,16);
		this.progressBar.Step=1;
		this.progressLbl.Name="progressLbl";
		this.progressLbl.Size=new System.Drawing.Size(428,17);
		this.progressLbl.Spring=true;
		this.progressLbl.TextAlign=System.Drawing.ContentAlignment.MiddleRight;
		this.backgroundWorker.WorkerReportsProgress=true;
		this.backgroundWorker.WorkerSupportsCancellation=true;
		this.backgroundWorker.DoWork+=this.backgroundWorker_DoWork;
		this.backgroundWorker.ProgressChanged+=this.backgroundWorker_ProgressChanged;
		this.backgroundWorker.RunWorkerCompleted+=this.backgroundWorker_RunWorkerCompleted;
		this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
		this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize=new System.Drawing.Size(545,316);
		this.Controls.Add(this.statusStrip1);
		this.Controls.Add(tableLayoutPanel1);
		this.MinimumSize=new System.Drawing.Size(471,260);
		this.Name="ImportSingleMethod";
		this.Text="Import single method from library";
		this.FormClosing+=this.ImportSingleMethod_FormClosing;
		this.Load+=this.ImportSingleMethod_Load;
		tableLayoutPanel1.ResumeLayout(false);
		tableLayoutPanel1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.methodDisplay)).EndInit();
		this.statusStrip1.ResumeLayout(false);
		this.statusStrip1.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	} // end method InitializeComponent

	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
	{
		// Disposing frees the importer, the wrapper and the components. The finalizer path
		// releases only the native wrapper, and the base class is always disposed.
		if (disposing)
		{
			try
			{
				FreeNativeMethodCollectionDatabase();
				ReleaseNativeWrapper();
				components?.Dispose();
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
				ReleaseNativeWrapper();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}
} // end partial class ImportSingleMethod
