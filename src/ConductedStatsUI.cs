/*
 * Shows, in two tabbed grids, the methods and the stages conducted under the current statistic
 * filters, each with a count, changes and time. Counting runs on a BackgroundWorker. Restart
 * starts or queues a run, DoWork builds the rows, ProgressChanged adds each row to the grid on the
 * UI thread, and RunWorkerCompleted sorts the result, marks it generated and starts any queued
 * state. The two generated flags act as a cache: database events and the filters dialog clear
 * them, and a grid that becomes visible while its flag is false is rebuilt. The form owns an
 * unmanaged filters object from construction until Dispose, and observes the database from Load
 * until then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Duco;



namespace DucoUI
{
   /// <summary>
   /// Displays counts of the methods and stages conducted, restricted by the statistic filters.
   /// </summary>
   public partial class ConductedStatsUI : System.Windows.Forms.Form, RingingDatabaseObserver
   {
      /// <summary>
      /// Which count is running; ENon means the worker is idle or nothing is queued, and as the
      /// enum's first member it is also the default of state and nextState.
      /// </summary>
      protected enum TState
      {
         ENon,
         EConductedOrders,
         EConductedMethod,
      };

      /// <summary>
      /// Argument handed to RunWorkerAsync and read back in DoWork on the worker thread.
      /// </summary>
      class ConductedStatsUIArgs
      {
         public TState newState;
         public unsafe Duco.ObjectId* ringerId;
      }
      /// <summary>
      /// Unmanaged filters owned by this form, created in the constructor and freed in
      /// ReleaseFilters; both count methods read it on the worker thread.
      /// </summary>
      private unsafe Duco.StatisticFilters* filters;
      private System.Windows.Forms.ToolStripProgressBar progressBar;
      private System.ComponentModel.BackgroundWorker backgroundWorker;
      protected TState state;
      private System.Windows.Forms.DataGridView ordersConductedData;
      private System.Windows.Forms.DataGridView methodsConductedData;
      private System.Windows.Forms.DataGridViewTextBoxColumn MethodId;
      private System.Windows.Forms.DataGridViewTextBoxColumn MethodNameColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn methodsConductedColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn methodsChangesColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn methodsTimeColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn OrdersConductedColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn stagesChangesColumn;
      private System.Windows.Forms.DataGridViewTextBoxColumn stagesTimeColumn;
      private System.ComponentModel.Container components;

      DatabaseManager database;
      /// <summary>
      /// True once the stages grid holds rows that match the current filters and data, so showing
      /// its tab again does not recount.
      /// </summary>
      bool ordersConductedGenerated;
      bool conductedMethodGenerated;
      /// <summary>
      /// While true, Restart ignores every request, so nothing is counted before Load has run.
      /// </summary>
      bool loading;
      /// <summary>
      /// State to start once a cancelled run has finished; ENon when none is waiting.
      /// </summary>
      TState nextState;

      public unsafe ConductedStatsUI(DatabaseManager theDatabase)
      {
         database = theDatabase;
         ordersConductedGenerated = false;
         conductedMethodGenerated = false;
         loading = true;

         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();
         filters = DucoUtils.ConvertStatisticFilter(database.Database());
         CppDucoConstWrapper.STouchProperty();
      }


      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConductedStatsUI));
         System.Windows.Forms.ToolStrip toolStrip;
         System.Windows.Forms.TabPage methodsConductedTab;
         System.Windows.Forms.TabPage ordersConductedTab;
         System.Windows.Forms.TabControl innerTabControl;
         System.Windows.Forms.StatusStrip statusStrip;
         System.Windows.Forms.ToolStripButton filtersBtn;
         System.Windows.Forms.DataGridViewCellStyle methodsChangesColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle methodsTimeColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();      
         System.Windows.Forms.DataGridViewCellStyle stagesChangesColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle stagesTimeColumnStyle = new System.Windows.Forms.DataGridViewCellStyle();

         this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
         this.methodsConductedData = new System.Windows.Forms.DataGridView();
         this.ordersConductedData = new System.Windows.Forms.DataGridView();
         this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
         MethodId = new System.Windows.Forms.DataGridViewTextBoxColumn();
         MethodNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         methodsConductedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         methodsChangesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         methodsTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         OrdersConductedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         stagesChangesColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         stagesTimeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
         statusStrip = new System.Windows.Forms.StatusStrip();
         innerTabControl = new System.Windows.Forms.TabControl();
         methodsConductedTab = new System.Windows.Forms.TabPage();
         ordersConductedTab = new System.Windows.Forms.TabPage();
         toolStrip = new System.Windows.Forms.ToolStrip();
         filtersBtn = new System.Windows.Forms.ToolStripButton();
         statusStrip.SuspendLayout();
         innerTabControl.SuspendLayout();
         methodsConductedTab.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.methodsConductedData)).BeginInit();
         ordersConductedTab.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ordersConductedData)).BeginInit();
         toolStrip.SuspendLayout();
         this.SuspendLayout();
         // 
         // statusStrip1
         // 
         statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar});
         statusStrip.Location = new System.Drawing.Point(0, 470);
         statusStrip.Name = "statusStrip1";
         statusStrip.Size = new System.Drawing.Size(474, 22);
         statusStrip.TabIndex = 1;
         statusStrip.Text = "statusStrip1";
         // 
         // progressBar
         // 
         this.progressBar.Name = "progressBar";
         this.progressBar.Size = new System.Drawing.Size(100, 16);
         // 
         // innerTabControl
         // 
         innerTabControl.Controls.Add(methodsConductedTab);
         innerTabControl.Controls.Add(ordersConductedTab);
         innerTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
         innerTabControl.Location = new System.Drawing.Point(0, 25);
         innerTabControl.Name = "tabControl1";
         innerTabControl.SelectedIndex = 0;
         innerTabControl.Size = new System.Drawing.Size(474, 445);
         innerTabControl.TabIndex = 0;
         // 
         // methodsConductedTab
         // 
         methodsConductedTab.Controls.Add(this.methodsConductedData);
         methodsConductedTab.Location = new System.Drawing.Point(4, 22);
         methodsConductedTab.Name = "methodsConductedTab";
         methodsConductedTab.Padding = new System.Windows.Forms.Padding(3);
         methodsConductedTab.Size = new System.Drawing.Size(376, 419);
         methodsConductedTab.TabIndex = 2;
         methodsConductedTab.Text = "Methods Conducted";
         methodsConductedTab.UseVisualStyleBackColor = true;
         // 
         // methodsConductedData
         // 
         this.methodsConductedData.AllowUserToAddRows = false;
         this.methodsConductedData.AllowUserToDeleteRows = false;
         this.methodsConductedData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
         this.methodsConductedData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
         this.methodsConductedData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         this.methodsConductedData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {MethodId, MethodNameColumn, methodsConductedColumn, methodsChangesColumn, methodsTimeColumn});
         this.methodsConductedData.Dock = System.Windows.Forms.DockStyle.Fill;
         this.methodsConductedData.Location = new System.Drawing.Point(3, 3);
         this.methodsConductedData.Name = "methodsConductedData";
         this.methodsConductedData.ReadOnly = true;
         this.methodsConductedData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
         this.methodsConductedData.Size = new System.Drawing.Size(370, 413);
         this.methodsConductedData.TabIndex = 0;
         this.methodsConductedData.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.methodsConductedData_CellContentDoubleClick);
         this.methodsConductedData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.methodsConductedData_ColumnHeaderMouseClick);
         this.methodsConductedData.VisibleChanged += new System.EventHandler(this.TabChangedMethodsConducted);
         // 
         // ordersConductedTab
         // 
         ordersConductedTab.Controls.Add(this.ordersConductedData);
         ordersConductedTab.Location = new System.Drawing.Point(4, 22);
         ordersConductedTab.Name = "ordersConductedTab";
         ordersConductedTab.Padding = new System.Windows.Forms.Padding(3);
         ordersConductedTab.Size = new System.Drawing.Size(466, 419);
         ordersConductedTab.TabIndex = 1;
         ordersConductedTab.Text = "Stages Conducted";
         ordersConductedTab.UseVisualStyleBackColor = true;
         // 
         // ordersConductedData
         // 
         this.ordersConductedData.AllowUserToAddRows = false;
         this.ordersConductedData.AllowUserToDeleteRows = false;
         this.ordersConductedData.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
         this.ordersConductedData.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
        this.ordersConductedData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.ordersConductedData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { OrdersConductedColumn, stagesChangesColumn, stagesTimeColumn });
        this.ordersConductedData.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ordersConductedData.Location = new System.Drawing.Point(3, 3);
        this.ordersConductedData.Name = "ordersConductedData";
        this.ordersConductedData.ReadOnly = true;
        this.ordersConductedData.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
        this.ordersConductedData.Size = new System.Drawing.Size(460, 413);
        this.ordersConductedData.TabIndex = 1;
        this.ordersConductedData.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.ordersConductedData_ColumnHeaderMouseClick);
        this.ordersConductedData.VisibleChanged += new System.EventHandler(this.TabChangedOrdersConducted);
        // 
        // toolStrip1
        // 
        toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            filtersBtn});
        toolStrip.Location = new System.Drawing.Point(0, 0);
        toolStrip.Name = "toolStrip1";
        toolStrip.Size = new System.Drawing.Size(474, 25);
        toolStrip.TabIndex = 3;
        toolStrip.Text = "toolStrip1";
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
        // backgroundWorker
        // 
        this.backgroundWorker.WorkerReportsProgress = true;
        this.backgroundWorker.WorkerSupportsCancellation = true;
        this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
        this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
        this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
        // 
        // MethodId
        // 
        this.MethodId.HeaderText = "Id";
        this.MethodId.Name = "MethodId";
        this.MethodId.ReadOnly = true;
        this.MethodId.Visible = false;
        this.MethodId.Width = 41;
        // 
        // MethodNameColumn
        // 
        this.MethodNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.MethodNameColumn.HeaderText = "Method";
        this.MethodNameColumn.Name = "MethodNameColumn";
        this.MethodNameColumn.ReadOnly = true;
        // 
        // methodsConductedColumn
        // 
        this.methodsConductedColumn.HeaderText = "Count";
        this.methodsConductedColumn.Name = "methodsConductedColumn";
        this.methodsConductedColumn.ReadOnly = true;
        this.methodsConductedColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.methodsConductedColumn.Width = 60;
        // 
        // methodsChangesColumn
        // 
        this.methodsChangesColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
        methodsChangesColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        this.methodsChangesColumn.DefaultCellStyle = methodsChangesColumnStyle;
        this.methodsChangesColumn.HeaderText = "Changes";
        this.methodsChangesColumn.Name = "methodsChangesColumn";
        this.methodsChangesColumn.ReadOnly = true;
        this.methodsChangesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.methodsChangesColumn.Width = 74;
        // 
        // methodsTimeColumn
        // 
        this.methodsTimeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
        methodsTimeColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        this.methodsTimeColumn.DefaultCellStyle = methodsTimeColumnStyle;
        this.methodsTimeColumn.HeaderText = "Time";
        this.methodsTimeColumn.Name = "methodsTimeColumn";
        this.methodsTimeColumn.ReadOnly = true;
        this.methodsTimeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.methodsTimeColumn.Width = 55;
        // 
        // OrdersConductedColumn
        // 
        this.OrdersConductedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
        this.OrdersConductedColumn.HeaderText = "Count";
        this.OrdersConductedColumn.Name = "OrdersConductedColumn";
        this.OrdersConductedColumn.ReadOnly = true;
        this.OrdersConductedColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.OrdersConductedColumn.Width = 60;
        // 
        // stagesChangesColumn
        // 
        this.stagesChangesColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
        stagesChangesColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        this.stagesChangesColumn.DefaultCellStyle = stagesChangesColumnStyle;
        this.stagesChangesColumn.HeaderText = "Changes";
        this.stagesChangesColumn.Name = "stagesChangesColumn";
        this.stagesChangesColumn.ReadOnly = true;
        this.stagesChangesColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.stagesChangesColumn.Width = 74;
        // 
        // stagesTimeColumn
        // 
        this.stagesTimeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
        stagesTimeColumnStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
        this.stagesTimeColumn.DefaultCellStyle = stagesTimeColumnStyle;
        this.stagesTimeColumn.HeaderText = "Time";
        this.stagesTimeColumn.Name = "stagesTimeColumn";
        this.stagesTimeColumn.ReadOnly = true;
        this.stagesTimeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.stagesTimeColumn.Width = 55;
        // 
        // ConductedStatsUI
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(474, 492);
        this.Controls.Add(innerTabControl);
        this.Controls.Add(toolStrip);
        this.Controls.Add(statusStrip);
        this.Name = "ConductedStatsUI";
        this.Text = "Conducted statistics";
        this.Load += new System.EventHandler(this.ConductedStatsUI_Load);
        this.FormClosing += (sender, e) => DucoUIUtils.CloseWhenWorkerDone(this, backgroundWorker, e);
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        innerTabControl.ResumeLayout(false);
        methodsConductedTab.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.methodsConductedData)).EndInit();
        ordersConductedTab.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.ordersConductedData)).EndInit();
        toolStrip.ResumeLayout(false);
        toolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

      }
      #endregion
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected unsafe override void Dispose(bool disposing)
      {
         // Runs whether or not disposing is true, because the filters are unmanaged memory that
         // components does not track.
         ReleaseFilters();
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      private unsafe void ReleaseFilters()
      {
         // Setting the pointer to null afterwards makes a second call skip the delete.
         if (filters != null)
         {
            filters->Dispose();
            Duco.StatisticFilters.Delete(filters);
            filters = null;
         }

         database.RemoveObserver(this);
      }

      public void ConductedStatsUI_Load(object sender, EventArgs e)
      {
         this.Icon = DucoUI.SystemDefaultIcon.DefaultSystemIcon();

         // Cleared before Restart, which would otherwise drop the first request.
         loading = false;
         database.AddObserver(this);
         Restart(TState.EConductedMethod);
      }

      /// <inheritdoc/>
      virtual public unsafe void DatabaseChanged(TEventType eventId, Duco.TObjectType type, Duco.ObjectId* id, Duco.ObjectId* id2)
      {
         // Only the cache flags change here; the stale grid is recounted when it next becomes
         // visible. A method change affects only the methods grid, a ringer change affects both,
         // and other object types are ignored.
         switch (type)
         {
            case Duco.TObjectType.EMethod:
               conductedMethodGenerated = false;
               break;
            case Duco.TObjectType.ERinger:
               conductedMethodGenerated = false;
               ordersConductedGenerated = false;
               break;
         }
      }

      public unsafe void filtersBtn_Click(object sender, System.EventArgs e)
      {
         var filtersDlg = new FiltersUI(filters, database);
         filtersDlg.RequireConductor();
         if (filtersDlg.ShowDialog(this) == DialogResult.OK)
         {
            // New filters make both grids stale, so both are emptied now and the hidden one is
            // rebuilt when its tab is shown.
            ordersConductedGenerated = false;
            conductedMethodGenerated = false;
            ordersConductedData.Rows.Clear();
            methodsConductedData.Rows.Clear();
            // The methods grid is visible only while its tab is selected, so otherwise the stages
            // tab is showing.
            TState newState = methodsConductedData.Visible ? TState.EConductedMethod : TState.EConductedOrders;
            Restart(newState);
         }

      }

      /// <summary>
      /// Starts a count for newState unless that count is already the current state of an idle
      /// worker or the form is still loading. If the worker is busy, it is cancelled and newState
      /// is kept in nextState, so RunWorkerCompleted can start it once the old run has ended.
      /// </summary>
      protected void Restart(TState newState)
      {
         // Example: while a method count runs, Restart(EConductedOrders) is let through by IsBusy,
         // cancels the run and waits in nextState. When idle, a different state starts at once.
         if ((state != newState || backgroundWorker.IsBusy) && !loading)
         {
            if (backgroundWorker.IsBusy)
            {
               // Need to stop the thread first
               backgroundWorker.CancelAsync();
               nextState = newState;
            }
            else
            {
               state = newState;
               ConductedStatsUIArgs args = new ConductedStatsUIArgs();
               args.newState = newState;
               backgroundWorker.RunWorkerAsync(args);
               // The arrow cursor comes back in RunWorkerCompleted.
               Cursor = Cursors.WaitCursor;
            }
         }
      }

      protected unsafe void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
      {
         ConductedStatsUIArgs args = (ConductedStatsUIArgs)e.Argument;

         switch (args.newState)
         {
            // ENon matches no case, so a run for it does nothing.
            case TState.EConductedOrders: GenerateConductedOrderCounts(e); break;
            case TState.EConductedMethod: GenerateConductedMethodCounts(e); break;
         }

         // Delete owned data
         if (args.ringerId != null)
         {
            args.ringerId->Clear();
            Duco.ObjectId.Delete(args.ringerId);
         }
      }

      /// <summary>
      /// This runs on the UI thread. UserState carries one row built by the worker, which is
      /// appended to the grid for the running state unless that run is being cancelled.
      /// </summary>
      protected void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
      {
         // Rows from a run being cancelled are dropped here, so they never reach a grid that a
         // queued run will fill.
         progressBar.Value = e.ProgressPercentage;
         if (backgroundWorker.CancellationPending)
            return;
         switch (state)
         {
            case TState.EConductedOrders:
               DataGridViewRow row = (DataGridViewRow)e.UserState;
               ordersConductedData.Rows.Add(row);
               break;
            case TState.EConductedMethod:
               DataGridViewRow methodRow = (DataGridViewRow)e.UserState;
               methodsConductedData.Rows.Add(methodRow);
               break;
         }
      }

      protected void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {
         // On cancel, or a cancel asked too late, nextState is cleared before Restart so that a
         // later cancel cannot replay the same request.
         if (e.Cancelled || nextState != TState.ENon)
         {
            // Switch to the next state
            TState tmp = nextState;
            nextState = TState.ENon;
            // State must be ENon before Restart, or a queued state equal to the old one would fail
            // Restart's state check. If there was a cancel with nothing queued, Restart(ENon)
            // finds state already ENon and the worker idle, and does nothing.
            state = TState.ENon;
            Restart(tmp);
         }
         else
         {
            switch (state)
            {
               case TState.EConductedOrders:
                  // Mono sizes the headers to the stage names only when asked.
                  ordersConductedData.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders);
                  break;

               case TState.EConductedMethod:
                  // The new method list is shown by Count, column 2, highest first, and the header
                  // glyph is set to match that order.
                  var sorter = new DucoTableSorter(true, TSortType.ENumber);
                  sorter.AddSortObject(TSortType.EInteger, false, 2);
                  methodsConductedData.Sort(sorter);
                  methodsConductedData.Columns[2].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.Descending;
                  // An empty result is not cached, so the next showing of the tab counts again.
                  if (methodsConductedData.Rows.Count > 0)
                     conductedMethodGenerated = true;
                  break;
            }

            if (state == TState.EConductedOrders && ordersConductedData.Rows.Count > 0)
               ordersConductedGenerated = true;
            // Back to idle, so a later Restart for the same state is not skipped.
            state = TState.ENon;
            Cursor = Cursors.Arrow;
            progressBar.Value = 0;
         }
      }

      
      protected void TabChangedOrdersConducted(object sender, EventArgs e)
      {
         // VisibleChanged fires on hide as well as on show; the Visible test acts only on show.
         if (!ordersConductedGenerated && ordersConductedData.Visible)
         {
            ordersConductedData.Rows.Clear();
            Restart(TState.EConductedOrders);
         }
      }

      protected void TabChangedMethodsConducted(object sender, EventArgs e)
      {
         if (!conductedMethodGenerated && methodsConductedData.Visible)
         {
            methodsConductedData.Rows.Clear();
            Restart(TState.EConductedMethod);
         }

      }

      protected void methodsConductedData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
      {
         DataGridViewColumn newColumn = methodsConductedData.Columns[e.ColumnIndex];

         // Id and Method are not Programmatic, so their sorting is left to the grid. Only the
         // Count glyph, column 2, is cleared, because it is the one RunWorkerCompleted sets.
         if (newColumn.SortMode != DataGridViewColumnSortMode.Programmatic)
         {
            methodsConductedData.Columns[2].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
            return;
         }

         System.Windows.Forms.SortOrder newSortingOrder = newColumn.HeaderCell.SortGlyphDirection;
         // Each click flips the order: None or Descending becomes Ascending, and Ascending becomes
         // Descending.
         switch (newSortingOrder)
         {
            case System.Windows.Forms.SortOrder.None:
            case System.Windows.Forms.SortOrder.Descending:
               newSortingOrder = System.Windows.Forms.SortOrder.Ascending;
               break;
            default:
               newSortingOrder = System.Windows.Forms.SortOrder.Descending;
               break;
         }

         newColumn.HeaderCell.SortGlyphDirection = newSortingOrder;
         DucoTableSorter sorter = new DucoTableSorter(newSortingOrder == System.Windows.Forms.SortOrder.Ascending,
                  TSortType.ENumber);
         sorter.AddSortObject(TSortType.EInteger, newSortingOrder == System.Windows.Forms.SortOrder.Ascending, e.ColumnIndex);
         // Column 1, the method name, is added as a further sort object after the clicked column,
         // always ascending.
         sorter.AddSortObject(TSortType.ENumber, true, 1);
         methodsConductedData.Sort(sorter);
      }


      protected void ordersConductedData_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
      {
         DataGridViewColumn newColumn = ordersConductedData.Columns[e.ColumnIndex];

         // All three columns of the stages grid are Programmatic, so a click on any of them goes
         // on to the toggle below.
         if (newColumn.SortMode != DataGridViewColumnSortMode.Programmatic)
         {
            ordersConductedData.Columns[0].HeaderCell.SortGlyphDirection = System.Windows.Forms.SortOrder.None;
            return;
         }

         System.Windows.Forms.SortOrder newSortingOrder = newColumn.HeaderCell.SortGlyphDirection;
         switch (newSortingOrder)
         {
            case System.Windows.Forms.SortOrder.None:
            case System.Windows.Forms.SortOrder.Descending:
               newSortingOrder = System.Windows.Forms.SortOrder.Ascending;
               break;
            default:
               newSortingOrder = System.Windows.Forms.SortOrder.Descending;
               break;
         }

         newColumn.HeaderCell.SortGlyphDirection = newSortingOrder;
         DucoTableSorter sorter = new DucoTableSorter(newSortingOrder == System.Windows.Forms.SortOrder.Ascending,
                  TSortType.ENumber);
         sorter.AddSortObject(TSortType.EInteger, newSortingOrder == System.Windows.Forms.SortOrder.Ascending, e.ColumnIndex);
         ordersConductedData.Sort(sorter);
      }

      /// <summary>Each stage conducted under the filters, named in the row header: performances, changes and time.</summary>
      private unsafe void GenerateConductedOrderCounts(DoWorkEventArgs e)
      {
         StatisticFiltersData data = filters->Data;
         DatabaseSettingsData settings = database.Database()->Data.Settings;
         // Each conducted performance adds one tally under the stage of its method, or under 0
         // when Method returns null. A performance that is not conducted returns an empty array
         // and adds nothing. Each stage number becomes a row named by the settings' OrderName.
         DucoUIUtils.ReportRows(backgroundWorker, e, data.TallyEach(peal => StatisticFiltersData.Conducted(peal) ? new[] { data.Method(peal)?.order ?? 0 } : new uint[0])
            .Select(stage => DucoUIUtils.TallyRow(settings.OrderName(stage.Key), stage.Value)).ToList());
      }

      /// <summary>Each method conducted under the filters: its id, name, performances, changes and time.</summary>
      private unsafe void GenerateConductedMethodCounts(DoWorkEventArgs e)
      {
         RingingDatabaseData engine = database.Database()->Data;
         // Same tally as the stages count, keyed by each conducted performance's method id;
         // MethodRow looks up each method in the engine to build its row.
         DucoUIUtils.ReportRows(backgroundWorker, e, filters->Data.TallyEach(peal => StatisticFiltersData.Conducted(peal) ? new[] { peal.methodId } : new uint[0])
            .Select(method => DucoUIUtils.MethodRow(engine, method.Key, method.Value)).ToList());
      }

      /// <summary>
      /// Opens the method named in the row (its id is in column 0); also wired to CellDoubleClick, as
      /// Mono raises no CellContentDoubleClick for text.
      /// </summary>
      protected unsafe void methodsConductedData_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
      {
         // A row index of -1 is the column header, which has no method.
         if (e.RowIndex >= 0)
         {
            ObjectId id = new ObjectId(Convert.ToUInt32(methodsConductedData.Rows[e.RowIndex].Cells[0].Value));
            // Passes the address of a stack local, valid only for the length of this call.
            MethodUI.ShowMethod(database, MdiParent, &id);
         }
      }

      protected void ringerSelector_SelectedIndexChanged(object sender, EventArgs e)
      {
         ordersConductedGenerated = false;
         conductedMethodGenerated = false;
         ordersConductedData.Rows.Clear();
         methodsConductedData.Rows.Clear();
         TState newState = methodsConductedData.Visible ? TState.EConductedMethod : TState.EConductedOrders;
         Restart(newState);
      }
   }
}
