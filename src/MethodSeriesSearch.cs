/*
 * Lets the user search method series by bell count, number of methods, name text, a contained
 * method, completion and error state, running the search on a BackgroundWorker. A Search click
 * builds a native DatabaseSearch, CreateSearchParameters adds one predicate per criterion that is
 * set, and DoWork runs SearchForMethodSeries into the native list foundSeriesIds. Initialised and
 * Step map the search's progress onto the first half of the bar. PopulateResults then turns each
 * found id into a grid row, reported through the second half. ProgressChanged adds the rows on the
 * UI thread, and RunWorkerCompleted restores the controls. The constructor creates the id list and
 * progress wrapper, which ReleaseUnmanaged frees from Dispose.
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
    public unsafe partial class MethodSeriesSearch : System.Windows.Forms.Form, ProgressCallbackUI 
    {
        DatabaseManager database;
        /// <summary>
        /// When set, Load ticks "Contains error" and starts a search at once.
        /// </summary>
        bool startSearchForInvalid;
        /// <summary>
        /// Filled in Load together with the method selector's items. CreateSearchParameters indexes
        /// it by the selector's SelectedIndex, so both must keep the same order.
        /// </summary>
        List<Int16> allMethodIds;

        /// <summary>
        /// Native list of the series ids the search found. It is cleared at each search start, read
        /// by PopulateResults and freed by ReleaseUnmanaged.
        /// </summary>
        unsafe AssociationIdList* foundSeriesIds;
        /// <summary>
        /// Native wrapper created around this form as its ProgressCallbackUI. It is passed to the
        /// search in DoWork and freed by ReleaseUnmanaged.
        /// </summary>
        unsafe ProgressCallbackWrapper* progressWrapper;

        private System.Windows.Forms.TextBox resultsEditor;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button clearBtn;
        private System.Windows.Forms.Button searchBtn;
        private System.Windows.Forms.DataGridViewTextBoxColumn idColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn bellsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn methodCountColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn methodsStringColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn errorColumn;
        private System.Windows.Forms.CheckBox completed;
        private System.Windows.Forms.CheckBox containsError;
        private System.Windows.Forms.ComboBox methodSelector;
        private System.Windows.Forms.NumericUpDown noOfMethodsEditor;
        private System.Windows.Forms.NumericUpDown bellsEditor;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private System.Windows.Forms.TextBox nameEditor;
        private System.ComponentModel.Container components;

        public unsafe MethodSeriesSearch(DatabaseManager theDatabase, bool setStartSearchForInvalid)
        {
            database = theDatabase;
            startSearchForInvalid = setStartSearchForInvalid;
            InitializeComponent();
            // Both native objects are owned by the form and are freed only through Dispose.
            foundSeriesIds = AssociationIdList.Create();
            progressWrapper = ProgressCallbackWrapper.Create(this);
            allMethodIds = new List<Int16>();
        }

        public virtual void Initialised()
        {
            // KeepAlive holds the form reachable until this point of the call.
            backgroundWorker.ReportProgress(0);
            GC.KeepAlive(this);
        }

        public virtual void Step(int progressPercent)
        {
            // The search fills only the first half of the bar, because PopulateResults reports 50
            // to 100; a search step of 60% shows as 30.
            backgroundWorker.ReportProgress(progressPercent / 2);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Nothing to do here; the end of the whole run is handled in
        /// backgroundWorker1_RunWorkerCompleted.
        /// </summary>
        public virtual void Complete()
        {
        }

        private void DisposeManaged()
        {
            // Native memory is released before the designer's components are disposed.
            ReleaseUnmanaged();
            System.ComponentModel.Container container = components;
            if (container != null) {
                ((IDisposable)container).Dispose();
            }
            GC.KeepAlive(this);
        }

        protected void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }
        protected unsafe void searchBtn_Click(object sender, EventArgs e)
        {
            // Clicks while a search is running are ignored, so only one search and one use of
            // foundSeriesIds happens at a time.
            if (backgroundWorker.IsBusy == false) {
                searchBtn.Enabled = false;
                ((NativeIdList*)foundSeriesIds)->Clear();

                // The new rows arrive unsorted, so no header may show a sort arrow.
                nameColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                bellsColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                methodCountColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                methodsStringColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                errorColumn.HeaderCell.SortGlyphDirection = SortOrder.None;

                dataGridView1.Rows.Clear();
                resultsEditor.Text = "";
                dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.EnableResizing;
                dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;

                // The search is destroyed here when no criterion is set; otherwise DoWork destroys
                // it after the rows are built.
                Duco.DatabaseSearch* search = Duco.DatabaseSearch.Create(database.Database());
                // False when every criterion is empty, which gives an error sound and re-enables
                // the button.
                if (CreateSearchParameters(search)) {
                    SearchUIArgs args = new SearchUIArgs();
                    args.search = search;
                    backgroundWorker.RunWorkerAsync(args);
                }
                else {
                    SoundUtils.PlayErrorSound();
                    if (search != null) {
                        search->Destroy();
                    }
                    searchBtn.Enabled = true;
                }
            }
            GC.KeepAlive(this);
        }

        protected void clearBtn_Click(object sender, EventArgs e)
        {
            // Resets each criterion to the value CreateSearchParameters treats as unset: 0, empty
            // text, or index -1.
            if (backgroundWorker.IsBusy == false) {
                resultsEditor.Text = "";
                progressBar1.Value = 0;
                dataGridView1.Rows.Clear();
                searchBtn.Enabled = true;

                completed.Checked = false;
                containsError.Checked = false;
                nameEditor.Text = "";
                methodSelector.Text = "";
                methodSelector.SelectedIndex = -1;
                noOfMethodsEditor.Value = 0;
                bellsEditor.Value = 0;
            }
            GC.KeepAlive(this);
        }

        protected void ClosingEvent(System.Object sender, CancelEventArgs e)
        {
            // Closing is refused while a search runs; the window can be closed once the worker has
            // finished.
            if (backgroundWorker.IsBusy == true) {
                backgroundWorker.CancelAsync();
                e.Cancel = true;
            }
            GC.KeepAlive(this);
        }

        protected void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumnCollection columns = dataGridView1.Columns;
            int columnIndex = e.ColumnIndex;
            DataGridViewColumn newColumn = columns[columnIndex];

            // Only the Bells and method-count columns have Programmatic sort mode. A click on any
            // other column just clears the arrows of columns 2 and 3, which are those two.
            if (newColumn.SortMode != DataGridViewColumnSortMode.Programmatic) {
                dataGridView1.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                dataGridView1.Columns[3].HeaderCell.SortGlyphDirection = SortOrder.None;
                GC.KeepAlive(this);
                return;
            }
            DataGridViewColumn oldColumn = dataGridView1.SortedColumn;

            SortOrder sortOrder;
            // The direction toggles: no arrow or descending becomes ascending, and ascending
            // becomes descending.
            switch (newColumn.HeaderCell.SortGlyphDirection) {
                case SortOrder.None:
                case SortOrder.Descending:
                    sortOrder = SortOrder.Ascending;
                    break;

                default:
                    sortOrder = SortOrder.Descending;
                    break;
            }

            // When another column was sorted, only its arrow is cleared. Otherwise both numeric
            // columns are cleared before the new arrow is set.
            if (oldColumn != null && oldColumn != newColumn) {
                oldColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
            else {
                // Reset the 'other' columns
                dataGridView1.Columns[2].HeaderCell.SortGlyphDirection = SortOrder.None;
                dataGridView1.Columns[3].HeaderCell.SortGlyphDirection = SortOrder.None;
            }

            newColumn.HeaderCell.SortGlyphDirection = sortOrder;
            bool numAscending = (sortOrder == SortOrder.Ascending);

            // Sort objects are added in order: the clicked column as a number of methods, then the
            // name column, both in the same direction.
            DucoTableSorter sorter = new DucoTableSorter(numAscending, TSortType.Sort_ByName);
            bool ascending = (sortOrder == SortOrder.Ascending);
            sorter.AddSortObject(TSortType.Sort_ByNoOfMethods, ascending, e.ColumnIndex);
            sorter.AddSortObject(TSortType.Sort_ByName, ascending, nameColumn.Index);

            dataGridView1.Sort(sorter);
            GC.KeepAlive(this);
        }
        protected unsafe void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            SearchUIArgs workerArgs = (SearchUIArgs)e.Argument;

            // Runs on the worker thread and fills foundSeriesIds with method-series ids, calling
            // back through progressWrapper.
            workerArgs.search->SearchForMethodSeries( (Duco.ProgressCallback*)progressWrapper, foundSeriesIds, Duco.TObjectType.EMethodSeries);

            // The rows are built before the search object is destroyed below.
            PopulateResults( (BackgroundWorker)sender);

            Duco.DatabaseSearch* search = workerArgs.search;
            if (search != null) {
                search->Destroy();
            }
            GC.KeepAlive(this);
        }
        protected void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread. UserState is null for search steps and carries a ready row
            // from PopulateResults.
            progressBar1.Value = e.ProgressPercentage;

            if (e.UserState != null) {
                DataGridViewRow row = (DataGridViewRow)e.UserState;
                dataGridView1.Rows.Add(row);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Lays out the criteria panel on top (113 px), the grid in the middle and the button strip
        /// at the bottom (29 px). The grid's column order id, name, bells, method count matches the
        /// indices 2 and 3 used in the header-click handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodSeriesSearch));
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
            System.Windows.Forms.Panel btnPanel;
            System.Windows.Forms.Button closeBtn;
            System.Windows.Forms.Label resultsLbl;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.GroupBox otherGroup;
            System.Windows.Forms.GroupBox methodsGroup;
            System.Windows.Forms.GroupBox nameGroup;
            System.Windows.Forms.GroupBox noOfMethodsGroup;
            System.Windows.Forms.GroupBox bellsGroup;
            this.clearBtn = new System.Windows.Forms.Button();
            this.searchBtn = new System.Windows.Forms.Button();
            this.resultsEditor = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.idColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bellsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.methodCountColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.methodsStringColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.errorColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.completed = new System.Windows.Forms.CheckBox();
            this.containsError = new System.Windows.Forms.CheckBox();
            this.methodSelector = new System.Windows.Forms.ComboBox();
            this.noOfMethodsEditor = new System.Windows.Forms.NumericUpDown();
            this.bellsEditor = new System.Windows.Forms.NumericUpDown();
            this.nameEditor = new System.Windows.Forms.TextBox();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            btnPanel = new System.Windows.Forms.Panel();
            closeBtn = new System.Windows.Forms.Button();
            resultsLbl = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            otherGroup = new System.Windows.Forms.GroupBox();
            methodsGroup = new System.Windows.Forms.GroupBox();
            nameGroup = new System.Windows.Forms.GroupBox();
            noOfMethodsGroup = new System.Windows.Forms.GroupBox();
            bellsGroup = new System.Windows.Forms.GroupBox();
            tableLayoutPanel1.SuspendLayout();
            btnPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            panel1.SuspendLayout();
            otherGroup.SuspendLayout();
            methodsGroup.SuspendLayout();
            nameGroup.SuspendLayout();
            noOfMethodsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.noOfMethodsEditor)).BeginInit();
            bellsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bellsEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(btnPanel, 0, 2);
            tableLayoutPanel1.Controls.Add(this.dataGridView1, 0, 1);
            tableLayoutPanel1.Controls.Add(panel1, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            tableLayoutPanel1.Size = new System.Drawing.Size(677, 347);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // btnPanel
            // 
            btnPanel.Controls.Add(this.clearBtn);
            btnPanel.Controls.Add(this.searchBtn);
            btnPanel.Controls.Add(closeBtn);
            btnPanel.Controls.Add(this.resultsEditor);
            btnPanel.Controls.Add(resultsLbl);
            btnPanel.Controls.Add(this.progressBar1);
            btnPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            btnPanel.Location = new System.Drawing.Point(0, 318);
            btnPanel.Margin = new System.Windows.Forms.Padding(0);
            btnPanel.Name = "btnPanel";
            btnPanel.Size = new System.Drawing.Size(677, 29);
            btnPanel.TabIndex = 0;
            // 
            // clearBtn
            // 
            this.clearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearBtn.Location = new System.Drawing.Point(407, 4);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(75, 23);
            this.clearBtn.TabIndex = 5;
            this.clearBtn.Text = "Clear";
            this.clearBtn.UseVisualStyleBackColor = true;
            this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
            // 
            // searchBtn
            // 
            this.searchBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBtn.Location = new System.Drawing.Point(488, 4);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.Size = new System.Drawing.Size(75, 23);
            this.searchBtn.TabIndex = 4;
            this.searchBtn.Text = "Search";
            this.searchBtn.UseVisualStyleBackColor = true;
            this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
            // 
            // closeBtn
            // 
            closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            closeBtn.Location = new System.Drawing.Point(569, 4);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 23);
            closeBtn.TabIndex = 3;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // resultsEditor
            // 
            this.resultsEditor.Location = new System.Drawing.Point(157, 3);
            this.resultsEditor.Name = "resultsEditor";
            this.resultsEditor.ReadOnly = true;
            this.resultsEditor.Size = new System.Drawing.Size(53, 20);
            this.resultsEditor.TabIndex = 2;
            // 
            // resultsLbl
            // 
            resultsLbl.AutoSize = true;
            resultsLbl.Location = new System.Drawing.Point(109, 6);
            resultsLbl.Name = "resultsLbl";
            resultsLbl.Size = new System.Drawing.Size(42, 13);
            resultsLbl.TabIndex = 1;
            resultsLbl.Text = "Results";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(3, 4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(100, 18);
            this.progressBar1.TabIndex = 0;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.idColumn,
            this.nameColumn,
            this.bellsColumn,
            this.methodCountColumn,
            this.methodsStringColumn,
            this.errorColumn});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 116);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new System.Drawing.Size(671, 199);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_ColumnHeaderMouseClick);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentDoubleClick);
            // 
            // idColumn
            // 
            this.idColumn.HeaderText = "Column1";
            this.idColumn.Name = "idColumn";
            this.idColumn.ReadOnly = true;
            this.idColumn.Visible = false;
            // 
            // nameColumn
            // 
            this.nameColumn.HeaderText = "Series name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.ReadOnly = true;
            this.nameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            // 
            // bellsColumn
            // 
            this.bellsColumn.HeaderText = "Bells";
            this.bellsColumn.Name = "bellsColumn";
            this.bellsColumn.ReadOnly = true;
            this.bellsColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.bellsColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // methodCountColumn
            // 
            this.methodCountColumn.HeaderText = "Methods";
            this.methodCountColumn.Name = "methodCountColumn";
            this.methodCountColumn.ReadOnly = true;
            this.methodCountColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.methodCountColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // methodsStringColumn
            // 
            this.methodsStringColumn.HeaderText = "Methods";
            this.methodsStringColumn.Name = "methodsStringColumn";
            this.methodsStringColumn.ReadOnly = true;
            this.methodsStringColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            // 
            // errorColumn
            // 
            this.errorColumn.HeaderText = "Error";
            this.errorColumn.Name = "methodsStringColumn";
            this.errorColumn.ReadOnly = true;
            this.errorColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            // 
            // panel1
            // 
            panel1.Controls.Add(otherGroup);
            panel1.Controls.Add(methodsGroup);
            panel1.Controls.Add(nameGroup);
            panel1.Controls.Add(noOfMethodsGroup);
            panel1.Controls.Add(bellsGroup);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Margin = new System.Windows.Forms.Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(677, 113);
            panel1.TabIndex = 2;
            // 
            // otherGroup
            // 
            otherGroup.Controls.Add(this.completed);
            otherGroup.Controls.Add(this.containsError);
            otherGroup.Location = new System.Drawing.Point(382, 3);
            otherGroup.Name = "otherGroup";
            otherGroup.Size = new System.Drawing.Size(278, 51);
            otherGroup.TabIndex = 3;
            otherGroup.TabStop = false;
            otherGroup.Text = "Other";
            // 
            // completed
            // 
            this.completed.AutoSize = true;
            this.completed.Location = new System.Drawing.Point(120, 19);
            this.completed.Name = "completed";
            this.completed.Size = new System.Drawing.Size(76, 17);
            this.completed.TabIndex = 1;
            this.completed.Text = "Completed";
            this.completed.UseVisualStyleBackColor = true;
            // 
            // containsError
            // 
            this.containsError.AutoSize = true;
            this.containsError.Location = new System.Drawing.Point(6, 19);
            this.containsError.Name = "containsError";
            this.containsError.Size = new System.Drawing.Size(91, 17);
            this.containsError.TabIndex = 0;
            this.containsError.Text = "Contains error";
            this.containsError.UseVisualStyleBackColor = true;
            // 
            // methodsGroup
            // 
            methodsGroup.Controls.Add(this.methodSelector);
            methodsGroup.Location = new System.Drawing.Point(101, 60);
            methodsGroup.Name = "methodsGroup";
            methodsGroup.Size = new System.Drawing.Size(278, 51);
            methodsGroup.TabIndex = 2;
            methodsGroup.TabStop = false;
            methodsGroup.Text = "Methods";
            // 
            // nameGroup
            // 
            nameGroup.Controls.Add(this.nameEditor);
            nameGroup.Location = new System.Drawing.Point(101, 3);
            nameGroup.Name = "nameGroup";
            nameGroup.Size = new System.Drawing.Size(278, 51);
            nameGroup.TabIndex = 2;
            nameGroup.TabStop = false;
            nameGroup.Text = "Name";
            // 
            // nameEditor
            // 
            this.nameEditor.Location = new System.Drawing.Point(6, 19);
            this.nameEditor.Name = "nameEditor";
            this.nameEditor.Size = new System.Drawing.Size(266, 20);
            this.nameEditor.TabIndex = 1;
            // 
            // methodSelector
            // 
            this.methodSelector.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.methodSelector.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.methodSelector.FormattingEnabled = true;
            this.methodSelector.Location = new System.Drawing.Point(6, 19);
            this.methodSelector.Name = "methodSelector";
            this.methodSelector.Size = new System.Drawing.Size(266, 21);
            this.methodSelector.TabIndex = 0;
            // 
            // noOfMethodsGroup
            // 
            noOfMethodsGroup.Controls.Add(this.noOfMethodsEditor);
            noOfMethodsGroup.Location = new System.Drawing.Point(3, 60);
            noOfMethodsGroup.Name = "noOfMethodsGroup";
            noOfMethodsGroup.Size = new System.Drawing.Size(92, 51);
            noOfMethodsGroup.TabIndex = 1;
            noOfMethodsGroup.TabStop = false;
            noOfMethodsGroup.Text = "No of methods";
            // 
            // noOfMethodsEditor
            // 
            this.noOfMethodsEditor.Location = new System.Drawing.Point(9, 19);
            this.noOfMethodsEditor.Name = "noOfMethodsEditor";
            this.noOfMethodsEditor.Size = new System.Drawing.Size(53, 20);
            this.noOfMethodsEditor.TabIndex = 0;
            // 
            // bellsGroup
            // 
            bellsGroup.Controls.Add(this.bellsEditor);
            bellsGroup.Location = new System.Drawing.Point(3, 3);
            bellsGroup.Name = "bellsGroup";
            bellsGroup.Size = new System.Drawing.Size(92, 51);
            bellsGroup.TabIndex = 0;
            bellsGroup.TabStop = false;
            bellsGroup.Text = "No of bells";
            // 
            // bellsEditor
            // 
            this.bellsEditor.Location = new System.Drawing.Point(9, 19);
            this.bellsEditor.Name = "bellsEditor";
            this.bellsEditor.Size = new System.Drawing.Size(53, 20);
            this.bellsEditor.TabIndex = 0;
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // MethodSeriesSearch
            // 
            this.AcceptButton = this.searchBtn;
            this.CancelButton = closeBtn;
            this.ClientSize = new System.Drawing.Size(677, 347);
            this.Controls.Add(tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(582, 280);
            this.Name = "MethodSeriesSearch";
            this.Text = "Search method series";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ClosingEvent);
            this.Load += new System.EventHandler(this.MethodSeriesSearch_Load);
            tableLayoutPanel1.ResumeLayout(false);
            btnPanel.ResumeLayout(false);
            btnPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            panel1.ResumeLayout(false);
            otherGroup.ResumeLayout(false);
            otherGroup.PerformLayout();
            methodsGroup.ResumeLayout(false);
            nameGroup.ResumeLayout(false);
            noOfMethodsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.noOfMethodsEditor)).EndInit();
            bellsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bellsEditor)).EndInit();
            this.ResumeLayout(false);
        }

        protected void MethodSeriesSearch_Load(object sender, EventArgs e)
        {
            // Replaces the icon loaded from resources in InitializeComponent.
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            ObjectId id = new ObjectId();
            // Walks every method by moving id forward in place, adding each one as a selector
            // option.
            for (bool found = database.FirstMethod(&id, false); found; found = database.NextMethod(&id, true, false))
                DatabaseGenUtils.AddMethodOption(&id, allMethodIds, UInt32.MaxValue, database, methodSelector);
            if (startSearchForInvalid) {
                containsError.Checked = true;
                // Runs the search directly, so the "Contains error" box must be ticked first.
                searchBtn_Click(sender, e);
            }
        }

        /// <summary>
        /// Adds to the search an argument for each criterion set, and says whether any is: with
        /// none there is nothing to search for.
        /// </summary>
        protected bool CreateSearchParameters(Duco.DatabaseSearch* search)
        {
            if (search == null)
                return false;
            DatabaseSearchData arguments = search->Data;
            RingingDatabaseData data = database.Database()->Data;
            bool valid = false;
            // Each call both stores a predicate and records that at least one criterion exists.
            Action<Func<MethodSeriesData, bool>> add = matches => {
                arguments.AddArgument(matches);
                valid = true;
            };
            // A value of 0 in either box means that criterion is not set.
            uint bells = (uint)bellsEditor.Value, methods = (uint)noOfMethodsEditor.Value;
            string name = nameEditor.Text.Trim();
            if (bells > 0)
                add(series => series.NoOfBells(data) == bells);
            if (methods > 0)
                add(series => series.noOfMethods == methods);
            if (name.Length > 0)
                add(series => DatabaseSearchData.Contains(series.name, name));
            if (methodSelector.SelectedIndex >= 0) {
                // Turns the selector position into the method id held at the same position in
                // allMethodIds.
                uint methodId = (uint)allMethodIds[methodSelector.SelectedIndex];
                add(series => series.methodIds.Contains(methodId));
            }
            if (completed.Checked) {
                // Maps each series body to its record id, because PerformancesOfMethods needs the
                // id; the map is built once, not for each series.
                Dictionary<MethodSeriesData, uint> seriesIds = data.MethodSeries.Records.ToDictionary(record => (MethodSeriesData)((RingingRecord*)record)->Body, record => ((RingingRecord*)record)->objectId.objectId);
                // A series matches when the completed date computed from its performances is
                // valid.
                add(series => series.CompletedDate(series.PerformancesOfMethods(data, seriesIds[series], ObjectId.InvalidId)).Valid());
            }
            if (containsError.Checked)
                add(series => series.ErrorString(data).Length > 0);
            return valid;
        }

        /// <summary>Runs on the worker: a row for each series found, handed to the UI thread with the second half of the progress.</summary>
        protected void PopulateResults(BackgroundWorker worker)
        {
            RingingDatabaseData data = database.Database()->Data;
            // With no ids found the loop is skipped, so the division below never sees a count of
            // zero.
            List<uint> found = foundSeriesIds->Data;
            for (int i = 0; i < found.Count; ++i) {
                MethodSeriesData series = (MethodSeriesData)data.MethodSeries.FindObject(found[i]);
                List<string> methodNames = new List<string>();
                foreach (uint methodId in series.methodIds) {
                    ObjectId id = new ObjectId(methodId);
                    methodNames.Add(database.FullName(TObjectType.kMethod, &id));
                }
                DataGridViewRow row = new DataGridViewRow();
                // Cell values follow the column order: hidden id, name, bells, method count,
                // joined method names, error.
                row.CreateCells(dataGridView1, found[i], series.name, series.NoOfBells(data), series.noOfMethods, string.Join(", ", methodNames), series.ErrorString(data));
                // Integer progress from 50 to 100; with 4 series found the steps are 62, 75, 87
                // and 100. The row is passed as UserState so that the UI thread adds it.
                worker.ReportProgress(50 + (i + 1) * 50 / found.Count, row);
            }
        }

        protected void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            searchBtn.Enabled = true;
            // The count comes from the grid, which by now holds every row that was reported.
            resultsEditor.Text = dataGridView1.Rows.Count.ToString();
            progressBar1.Value = 0;
            if (dataGridView1.Rows.Count == 0)
                SoundUtils.PlayErrorSound();
            else
                SoundUtils.PlayFinishedSound();
        }

        protected void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the header. The series id is read from the hidden id column, so the
            // row can be found whatever sort is in use.
            if (e.RowIndex >= 0)
                MethodSeriesUI.ShowSeries(database, MdiParent, new ObjectId(Convert.ToUInt32(dataGridView1.Rows[e.RowIndex].Cells[idColumn.Index].Value)));
        }

        /// <summary>Frees the result list and the progress wrapper; a second call frees nothing.</summary>
        private void ReleaseUnmanaged()
        {
            if (foundSeriesIds != null) {
                // Each pointer is set to null after it is freed, so that a later call skips it.
                AssociationIdList.Delete(foundSeriesIds);
                foundSeriesIds = null;
            }
            if (progressWrapper != null) {
                // The wrapper is disposed before its memory is freed with its size.
                progressWrapper->Dispose();
                Module1.delete(progressWrapper, (ulong)sizeof(ProgressCallbackWrapper));
                progressWrapper = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose touches managed components; the finalizer path frees native
            // memory alone. Both branches call the base in finally so that it runs even if
            // releasing throws.
            if (disposing) {
                try {
                    DisposeManaged();
                }
                finally {
                    base.Dispose(true);
                }
            }
            else {
                try {
                    ReleaseUnmanaged();
                }
                finally {
                    base.Dispose(false);
                }
            }
        }
    }
}
