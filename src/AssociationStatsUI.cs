/*
 * Shows each association's performance totals in a read-only grid, worked out on a background
 * worker. The form owns an unmanaged StatisticFilters block: the filters dialog edits it in place,
 * the worker reads it, and Dispose frees it. Loading the form, the Filters button and the Combine
 * toggle each start a pass. A request made while a pass is running sets restartGeneration and
 * cancels, and the completed handler then starts the new pass. Each pass first reports progress 0
 * to clear the grid, then makes one progress report per row, carrying that row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using Duco;

namespace DucoUI
{
  public partial class AssociationStatsUI : System.Windows.Forms.Form
  {
    /// <summary>
    /// Points to unmanaged memory that this form owns; it is set to null once freed, so a second
    /// release does nothing.
    /// </summary>
    unsafe private StatisticFilters* filters;
    private DatabaseManager database;
    /// <summary>
    /// Set when a new pass is asked for while the worker is busy; the completed handler reads it
    /// and clears it.
    /// </summary>
    private bool restartGeneration = false;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ToolStripProgressBar progressBar;
    private System.Windows.Forms.ToolStripStatusLabel noOfAssociations;
    private System.Windows.Forms.DataGridViewTextBoxColumn idColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn associationColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn societyCount;
    private System.Windows.Forms.DataGridViewTextBoxColumn changesColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn timeColumn;
    private System.Windows.Forms.ToolStripButton combineBtn;
    private System.ComponentModel.BackgroundWorker backgroundGenerator;
    private System.Windows.Forms.DataGridView dataGridView;

    unsafe public AssociationStatsUI(DatabaseManager theDatabase)
    {
      database = theDatabase;

      // The filters live in HGlobal memory so their address stays fixed for the pointer handed to
      // FiltersUI; the struct is built in place over the uninitialised block.
      StatisticFilters* newFilters = (StatisticFilters*)Marshal.AllocHGlobal(sizeof(StatisticFilters));
      *newFilters = new StatisticFilters(database.Database());
      filters = newFilters;

      InitializeComponent();
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssociationStatsUI));
      this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
      this.noOfAssociations = new System.Windows.Forms.ToolStripStatusLabel();
      this.dataGridView = new System.Windows.Forms.DataGridView();
      this.idColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.associationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.societyCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.changesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.timeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.backgroundGenerator = new System.ComponentModel.BackgroundWorker();
      this.combineBtn = new System.Windows.Forms.ToolStripButton();
      System.Windows.Forms.StatusStrip statusStrip1 = new System.Windows.Forms.StatusStrip();
      System.Windows.Forms.ToolStrip toolStrip1 = new System.Windows.Forms.ToolStrip();
      System.Windows.Forms.ToolStripButton filtersBtn = new System.Windows.Forms.ToolStripButton();
      statusStrip1.SuspendLayout();
      toolStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
      this.SuspendLayout();
      //
      // Status Strip
      //
      statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.progressBar, this.noOfAssociations });
      statusStrip1.Location = new System.Drawing.Point(0, 365);
      statusStrip1.Name = "statusStrip1";
      statusStrip1.Size = new System.Drawing.Size(715, 22);
      statusStrip1.TabIndex = 1;
      statusStrip1.Text = "statusStrip1";
      // 
      // progressBar
      // 
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(100, 16);
      // 
      // noOfAssociations
      // 
      this.noOfAssociations.Name = "noOfAssociations";
      this.noOfAssociations.Size = new System.Drawing.Size(598, 17);
      this.noOfAssociations.Spring = true;
      this.noOfAssociations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // toolStrip1
      // 
      toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            filtersBtn,
            this.combineBtn});
      toolStrip1.Location = new System.Drawing.Point(0, 0);
      toolStrip1.Name = "toolStrip1";
      toolStrip1.Size = new System.Drawing.Size(715, 25);
      toolStrip1.TabIndex = 3;
      toolStrip1.Text = "toolStrip1";
      // 
      // filtersBtn
      // 
      filtersBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      filtersBtn.Image = ((System.Drawing.Image)(resources.GetObject("filtersBtn.Image")));
      filtersBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
      filtersBtn.Name = "filtersBtn";
      filtersBtn.Size = new System.Drawing.Size(42, 22);
      filtersBtn.Text = "&Filters";
      filtersBtn.Click += new System.EventHandler(this.filtersBtn_Click);
      // 
      // dataGridView
      // 
      this.dataGridView.AllowUserToAddRows = false;
      this.dataGridView.AllowUserToDeleteRows = false;
      this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idColumn,
            this.associationColumn,
            this.societyCount,
            this.changesColumn,
            this.timeColumn});
      this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dataGridView.Location = new System.Drawing.Point(0, 25);
      this.dataGridView.Name = "dataGridView";
      this.dataGridView.ReadOnly = true;
      this.dataGridView.RowHeadersWidth = 55;
      this.dataGridView.Size = new System.Drawing.Size(715, 340);
      this.dataGridView.TabIndex = 2;
      this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_ColumnHeaderMouseClick);
      this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
      // 
      // idColumn
      // 
      this.idColumn.HeaderText = "ID";
      this.idColumn.Name = "idColumn";
      this.idColumn.ReadOnly = true;
      this.idColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.idColumn.Visible = false;
      // 
      // associationColumn
      // 
      this.associationColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
      this.associationColumn.HeaderText = "Association";
      this.associationColumn.Name = "associationColumn";
      this.associationColumn.ReadOnly = true;
      this.associationColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // societyCount
      // 
      this.societyCount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      this.societyCount.HeaderText = "Performances";
      this.societyCount.Name = "societyCount";
      this.societyCount.ReadOnly = true;
      this.societyCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.societyCount.Width = 97;
      // 
      // changesColumn
      // 
      this.changesColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
      DataGridViewCellStyle style2 = new DataGridViewCellStyle();
      style2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.changesColumn.DefaultCellStyle = style2;
      this.changesColumn.HeaderText = "Changes";
      this.changesColumn.Name = "changesColumn";
      this.changesColumn.ReadOnly = true;
      this.changesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.changesColumn.Width = 74;
      // 
      // timeColumn
      // 
      this.timeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
      DataGridViewCellStyle style3 = new DataGridViewCellStyle();
      style3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.timeColumn.DefaultCellStyle = style3;
      this.timeColumn.HeaderText = "Time";
      this.timeColumn.Name = "timeColumn";
      this.timeColumn.ReadOnly = true;
      this.timeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.timeColumn.Width = 55;
      // 
      // backgroundGenerator
      // 
      this.backgroundGenerator.WorkerReportsProgress = true;
      this.backgroundGenerator.WorkerSupportsCancellation = true;
      this.backgroundGenerator.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundGenerator_DoWork);
      this.backgroundGenerator.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundGenerator_ProgressChanged);
      this.backgroundGenerator.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundGenerator_RunWorkerCompleted);
      // 
      // combineBtn
      // 
      this.combineBtn.Checked = true;
      this.combineBtn.CheckOnClick = true;
      this.combineBtn.CheckState = System.Windows.Forms.CheckState.Checked;
      this.combineBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.combineBtn.Image = ((System.Drawing.Image)(resources.GetObject("combineBtn.Image")));
      this.combineBtn.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.combineBtn.Name = "combineBtn";
      this.combineBtn.Size = new System.Drawing.Size(60, 22);
      this.combineBtn.Text = "Combine";
      this.combineBtn.Click += new System.EventHandler(this.combineBtn_Click);
      // 
      // AssociationStatsUI
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSize = true;
      this.ClientSize = new System.Drawing.Size(715, 387);
      this.Controls.Add(this.dataGridView);
      this.Controls.Add(toolStrip1);
      this.Controls.Add(statusStrip1);
      this.Name = "AssociationStatsUI";
      this.Text = "Associations";
      this.Load += new System.EventHandler(this.AssociationStatsUI_Load);
      this.FormClosing += (sender, e) => DucoUIUtils.CloseWhenWorkerDone(this, backgroundGenerator, e);
      statusStrip1.ResumeLayout(false);
      statusStrip1.PerformLayout();
      toolStrip1.ResumeLayout(false);
      toolStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    /// <summary>
    /// Both the disposing path and the finalizer path release the filter block, and the finally
    /// blocks let the base dispose run even if that release throws.
    /// </summary>
    unsafe
    protected override void Dispose(Boolean disposing)
    {
      if (disposing)
      {
        try
        {
          DisposeUnmanagedResources();
          //
          // free all managed resources
          //
          if (components != null)
            components.Dispose();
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
          DisposeUnmanagedResources();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }

    unsafe
    private void DisposeUnmanagedResources()
    {
      if (filters != null)
      {
        // The struct is disposed before its memory is freed, so its own resources are released
        // while it is still valid.
        filters->Dispose();

        Marshal.FreeHGlobal((IntPtr)filters);
        filters = null;
      }
    }

    //Form Event Display
    protected void AssociationStatsUI_Load(object sender, EventArgs e)
    {
      this.Icon = SystemDefaultIcon.DefaultSystemIcon();

      // The first pass starts as soon as the form loads; the grid stays empty until the worker
      // reports.
      backgroundGenerator.RunWorkerAsync(this);
    }

    //Form Event Display
    unsafe
    protected void filtersBtn_Click(object sender, EventArgs e)
    {
      // The dialog gets the same pointer, so after OK the new filter settings are already in place
      // for the next pass.
      FiltersUI dialog = new FiltersUI(filters, database);
      if (dialog.ShowDialog(this) == DialogResult.OK)
      {
        dataGridView.Rows.Clear();

        StartGeneration();
      }
    }
    //Form Event Display
    protected void backgroundGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
      progressBar.Value = e.ProgressPercentage;

      // Progress 0 is the worker's signal to clear the grid; row reports are kept at 1 or more, so
      // they never take this branch.
      if (e.ProgressPercentage == 0)
      {
        dataGridView.Rows.Clear();
        dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
      }
      else
        dataGridView.Rows.Add((DataGridViewRow)e.UserState);
    }

    //Worker: clears the grid, then one row for each association with performances the filters
    //count; combined, an association linked to others adds its performances to theirs and has no row.
    unsafe
    protected void backgroundGenerator_DoWork(object sender, DoWorkEventArgs e)
    {
      BackgroundWorker worker = (BackgroundWorker)sender;
      worker.ReportProgress(0);
      RingingDatabaseData data = database.Database()->Data;
      // own maps every association id to those of its performances that pass the filters; shown
      // starts as a separate copy of each list, so merging into shown leaves own's lists as they
      // were.
      Dictionary<uint, List<PealData>> own = data.Associations.Ids.ToDictionary(id => id, id => data.PerformancesOfAssociation(id).Where(peal => filters->Data.Includes(peal)).ToList());
      Dictionary<uint, List<PealData>> shown = own.ToDictionary(pair => pair.Key, pair => new List<PealData>(pair.Value));
      // Combining walks ids in dictionary order and merges only into links still in shown.
      // Example: A has 3 performances and links to B, which has 2; A's 3 are appended to B, giving
      // 5, and A is dropped. If B also links to A, A is gone by B's turn, so B keeps its row. With
      // Combine unchecked nothing moves.
      foreach (uint id in own.Keys)
      {
        List<uint> links = ((AssociationData)data.Associations.FindObject(id)).linkedAssociationIds.Where(shown.ContainsKey).ToList();
        if (combineBtn.Checked && links.Count > 0)
        {
          links.ForEach(linked => shown[linked].AddRange(shown[id]));
          shown.Remove(id);
        }
      }
      int done = 0;
      foreach (KeyValuePair<uint, List<PealData>> association in shown)
      {
        ++done;
        // An association with no counted performances gets no row but still counts towards done,
        // so the bar can still reach 100.
        if (association.Value.Count > 0)
        {
          DataGridViewRow row = new DataGridViewRow();
          // Changes and times are summed as long, and the time total is cast to uint only for
          // formatting.
          row.CreateCells(dataGridView, association.Key, ((AssociationData)data.Associations.FindObject(association.Key)).name, association.Value.Count,
                          association.Value.Sum(peal => (long)peal.changes), PrintPealUtil.TimeString((uint)association.Value.Sum(peal => (long)peal.time)));
          // The floor of 1 stops a row report from being read as the clear signal: with 250
          // entries, done = 1 gives 100 / 250 = 0, which is sent as 1.
          worker.ReportProgress(Math.Max(1, done * 100 / shown.Count), row);
        }
      }
    }

    //Form Event Display
    unsafe
    protected void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      if (e.RowIndex >= 0)
      {
        // Column 0 is the hidden ID column, filled from the association key.
        ObjectId id = new ObjectId(Convert.ToUInt32(dataGridView.Rows[e.RowIndex].Cells[0].Value));
        // The id lives on this stack frame, so its address is only valid during this call.
        AssociationsUI.ShowAssociation(database, MdiParent, &id);
      }
    }

    //Form Event Display
    protected void backgroundGenerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      progressBar.Value = 0;

      // When a restart is pending, the rows from the finished pass are cleared and a new pass
      // starts, and the count label is not updated.
      if (restartGeneration)
      {
        restartGeneration = false;
        dataGridView.Rows.Clear();
        backgroundGenerator.RunWorkerAsync(this);
        return;
      }

      // Only associations with performances get rows, so this counts just those.
      uint count = (uint)dataGridView.Rows.Count;

      if (count == 1)
        noOfAssociations.Text = "1 Association";
      else
        noOfAssociations.Text = System.Convert.ToString(count) + " Associations";
    }

    //Form Event Display
    protected void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      DataGridViewColumn column = dataGridView.Columns[e.ColumnIndex];

      // The clicked column's current glyph decides the new direction: none or descending becomes
      // ascending, and ascending becomes descending.
      SortOrder so = column.HeaderCell.SortGlyphDirection;

      societyCount.HeaderCell.SortGlyphDirection = SortOrder.None;

      if (column.SortMode == DataGridViewColumnSortMode.Programmatic)
      {
        SortOrder order;
        switch (so)
        {
          case SortOrder.None:
          case SortOrder.Descending:
            order = SortOrder.Ascending;
            break;
          default:
            order = SortOrder.Descending;
            break;
        }

        associationColumn.HeaderCell.SortGlyphDirection = SortOrder.None;

        column.HeaderCell.SortGlyphDirection = order;

        DucoTableSorter sorter = new DucoTableSorter(order == SortOrder.Ascending ? true : false,
                                                      TSortType.SORT_BY_NAME);

        int col = e.ColumnIndex;

        switch (col)
        {
          // Association Name Column
          case 1:
            sorter.AddSortObject(TSortType.SORT_BY_NAME, order == SortOrder.Ascending ? true : false, e.ColumnIndex);
            break;

          // Performances Column
          case 2:
            sorter.AddSortObject(TSortType.SORT_BY_COUNT, order == SortOrder.Ascending ? true : false, e.ColumnIndex);
            break;
        }

        dataGridView.Sort(sorter);
      }
    }

    //Form Event Display
    protected void combineBtn_Click(object sender, EventArgs e)
    {
      dataGridView.Rows.Clear();

      StartGeneration();
    }

    private void StartGeneration()
    {
      // A busy worker cannot be started again, so the request is recorded and the completed
      // handler starts the new pass.
      if (backgroundGenerator.IsBusy)
      {
        restartGeneration = true;
        backgroundGenerator.CancelAsync();
      }
      else
        backgroundGenerator.RunWorkerAsync(this);
    }
  }
}
