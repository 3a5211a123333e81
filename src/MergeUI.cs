/*
 * A window that merges performances from another database file into the open one. On load the user
 * picks a file; Read loads it into a native merge database, filters it and fills the grid with one
 * ticked row per candidate performance, with the performance id kept in the row's Tag. Merge
 * collects the ids of the ticked rows into a native id list and passes that list to the merge
 * database. Progress reaches the form through Initialised, Step and Complete. Any database change
 * other than an addition, and any change to the ringer filter, clears the list so it has to be
 * read again.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    
    public partial class MergeUI : Form, ProgressCallbackUI, RingingDatabaseObserver
    {
        
        public unsafe MergeUI(DatabaseManager theDatabase)
        {
            this.database = theDatabase;
            this.mergeStarted = false;
            bool constructed = false;
            try
            {
                ProgressCallbackWrapper* newWrapper;
                ProgressCallbackWrapper* wrapper;
                AssociationIdList* newIds;
                AssociationIdList* ids;
                MergeDatabase* newMergeDatabase;
                MergeDatabase* mergeDatabase;
                // Raw native allocation of 16 bytes, which CreateProgressCallbackWrapper then
                // initialises in place. If that call throws, wrapperCreated stays false and the
                // finally block frees the block with the same size.
                newWrapper = (ProgressCallbackWrapper*)NativeModule.@new((ulong)16);
                bool wrapperCreated = false;
                try
                {
                    if (newWrapper != null)
                    {
                        wrapper = NativeModule.CreateProgressCallbackWrapper(newWrapper, this);
                        wrapperCreated = true;
                    }
                    else
                    {
                        wrapper = null;
                        wrapperCreated = true;
                    }
                }
                finally
                {
                    if (!wrapperCreated)
                    {
                        NativeModule.delete((void*)newWrapper, (ulong)16);
                    }
                }
                this.progressWrapper = wrapper;
                // Same pattern as the wrapper: the size given to delete must match the size given
                // to @new.
                newIds = (AssociationIdList*)NativeModule.@new((ulong)16);
                bool idsCreated = false;
                try
                {
                    if (newIds != null)
                    {
                        ids = NativeModule.CreateAssociationIdList(newIds);
                        idsCreated = true;
                    }
                    else
                    {
                        ids = null;
                        idsCreated = true;
                    }
                }
                finally
                {
                    if (!idsCreated)
                    {
                        NativeModule.delete((void*)newIds, (ulong)16);
                    }
                }
                this.pealIdsToImport = ids;
                // The merge database needs the wrapper and this database's native database, so
                // both must already exist at this point.
                newMergeDatabase = (MergeDatabase*)NativeModule.@new((ulong)352);
                bool mergeDatabaseCreated = false;
                try
                {
                    if (newMergeDatabase != null)
                    {
                        mergeDatabase = NativeModule.CreateMergeDatabase(newMergeDatabase, (ProgressCallback*)this.progressWrapper, this.database.Database());
                        mergeDatabaseCreated = true;
                    }
                    else
                    {
                        mergeDatabase = null;
                        mergeDatabaseCreated = true;
                    }
                }
                finally
                {
                    if (!mergeDatabaseCreated)
                    {
                        NativeModule.delete((void*)newMergeDatabase, (ulong)352);
                    }
                }
                this.externalDatabase = mergeDatabase;
                this.InitializeComponent();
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
        /// Progress callback that resets the bar to 0 at the start of an operation.
        /// </summary>
        public virtual void Initialised()
        {
            this.progressBar.Value = 0;
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// ToolStripProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum
        /// (0..100 by default), so progressPercent must stay in that range.
        /// </summary>
        public virtual void Step(int progressPercent)
        {
            this.progressBar.Value = progressPercent;
            GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Added objects leave the list alone. Any other event, including the EComplete that
        /// Complete raises, makes the shown candidates stale, so the grid and the id list are
        /// cleared and Read is enabled again.
        /// </summary>
        public virtual unsafe void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            if (eventId != TEventType.EAdded)
            {
                this.readBtn.Enabled = true;
                this.mergeBtn.Enabled = false;
                NativeModule.ClearIdList((NativeIdList*)this.pealIdsToImport);
                this.dataGridView1.Rows.Clear();
            }
            GC.KeepAlive(this);
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing true, native objects and components are freed first, then the base
            // form is disposed. With false, only the native objects are freed.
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
                this.FreeNativeResources();
            }
            finally
            {
                base.Dispose(false);
            }
        }
        
        private void DisposeManagedResources()
        {
            this.FreeNativeResources();
            IContainer iContainer = this.components;
            if (iContainer != null)
            {
                iContainer.Dispose();
            }
            GC.KeepAlive(this);
        }
        
        protected void InitializeComponent()
        {
            this.components = new Container();
            this.warningLbl = new Label();
            this.towerbaseId = new TextBox();
            this.towerLbl = new Label();
            this.defaultRingerLbl = new Label();
            this.dataGridView1 = new DataGridView();
            this.importColumn = new DataGridViewCheckBoxColumn();
            this.associationColumn = new DataGridViewTextBoxColumn();
            this.dateColumn = new DataGridViewTextBoxColumn();
            this.changesColumn = new DataGridViewTextBoxColumn();
            this.methodColumn = new DataGridViewTextBoxColumn();
            this.towerColumn = new DataGridViewTextBoxColumn();
            this.progressBar = new ToolStripProgressBar();
            this.fileNameEditor = new TextBox();
            this.defaultRinger = new CheckBox();
            this.mergeBtn = new Button();
            this.readBtn = new Button();
            this.toolTip1 = new ToolTip(this.components);
            TableLayoutPanel tableLayoutPanel = new TableLayoutPanel();
            Button button = new Button();
            StatusStrip statusStrip = new StatusStrip();
            Label label = new Label();
            tableLayoutPanel.SuspendLayout();
            ((ISupportInitialize)this.dataGridView1).BeginInit();
            statusStrip.SuspendLayout();
            base.SuspendLayout();
            tableLayoutPanel.ColumnCount = 6;
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel.Controls.Add(this.towerLbl, 2, 2);
            tableLayoutPanel.Controls.Add(this.warningLbl, 0, 3);
            tableLayoutPanel.Controls.Add(this.defaultRingerLbl, 2, 1);
            tableLayoutPanel.Controls.Add(label, 0, 2);
            tableLayoutPanel.Controls.Add(this.dataGridView1, 0, 4);
            tableLayoutPanel.Controls.Add(statusStrip, 0, 5);
            tableLayoutPanel.Controls.Add(this.fileNameEditor, 0, 0);
            tableLayoutPanel.Controls.Add(this.defaultRinger, 0, 1);
            tableLayoutPanel.Controls.Add(button, 5, 3);
            tableLayoutPanel.Controls.Add(this.mergeBtn, 4, 3);
            tableLayoutPanel.Controls.Add(this.readBtn, 3, 3);
            tableLayoutPanel.Controls.Add(this.towerbaseId, 1, 2);
            tableLayoutPanel.Dock = DockStyle.Fill;
            tableLayoutPanel.Location = new Point(0, 0);
            tableLayoutPanel.Name = "tableLayoutPanel1";
            tableLayoutPanel.RowCount = 6;
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle());
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableLayoutPanel.Size = new Size(892, 578);
            tableLayoutPanel.TabIndex = 0;
            this.warningLbl.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(this.warningLbl, 3);
            this.warningLbl.Dock = DockStyle.Fill;
            this.warningLbl.Location = new Point(3, 78);
            this.warningLbl.Margin = new Padding(3);
            this.warningLbl.Name = "warningLbl";
            this.warningLbl.Size = new Size(643, 23);
            this.warningLbl.TabIndex = 9;
            this.towerbaseId.Location = new Point(84, 52);
            this.towerbaseId.Name = "towerbaseId";
            this.towerbaseId.Size = new Size(100, 20);
            this.towerbaseId.TabIndex = 3;
            this.toolTip1.SetToolTip(this.towerbaseId, "Only import performances, where the tower matches the towerbase id");
            this.towerLbl.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(this.towerLbl, 4);
            this.towerLbl.Dock = DockStyle.Fill;
            this.towerLbl.Location = new Point(209, 52);
            this.towerLbl.Margin = new Padding(3);
            this.towerLbl.Name = "towerLbl";
            this.towerLbl.Size = new Size(680, 20);
            this.towerLbl.TabIndex = 8;
            this.towerLbl.TextAlign = ContentAlignment.MiddleLeft;
            this.defaultRingerLbl.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(this.defaultRingerLbl, 4);
            this.defaultRingerLbl.Dock = DockStyle.Fill;
            this.defaultRingerLbl.Location = new Point(209, 29);
            this.defaultRingerLbl.Margin = new Padding(3);
            this.defaultRingerLbl.Name = "defaultRingerLbl";
            this.defaultRingerLbl.Size = new Size(680, 17);
            this.defaultRingerLbl.TabIndex = 5;
            this.defaultRingerLbl.TextAlign = ContentAlignment.MiddleLeft;
            label.AutoSize = true;
            label.Dock = DockStyle.Fill;
            label.Location = new Point(3, 52);
            label.Margin = new Padding(3);
            label.Name = "towerBaseLbl";
            label.Size = new Size(75, 20);
            label.TabIndex = 6;
            label.Text = "Towerbase Id:";
            label.TextAlign = ContentAlignment.MiddleRight;
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[]
            {
                this.importColumn,
                this.associationColumn,
                this.dateColumn,
                this.changesColumn,
                this.methodColumn,
                this.towerColumn
            });
            tableLayoutPanel.SetColumnSpan(this.dataGridView1, 6);
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(3, 107);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            this.dataGridView1.Size = new Size(886, 448);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellContentDoubleClick += this.dataGridView1_CellContentDoubleClick;
            this.importColumn.Frozen = true;
            this.importColumn.HeaderText = "Import";
            this.importColumn.Name = "importColumn";
            this.importColumn.Width = 42;
            this.associationColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.associationColumn.Frozen = true;
            this.associationColumn.HeaderText = "Association";
            this.associationColumn.Name = "associationColumn";
            this.associationColumn.ReadOnly = true;
            this.associationColumn.Width = 86;
            this.dateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.dateColumn.HeaderText = "Date";
            this.dateColumn.Name = "dateColumn";
            this.dateColumn.ReadOnly = true;
            this.dateColumn.Width = 55;
            this.changesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.changesColumn.HeaderText = "Changes";
            this.changesColumn.Name = "changesColumn";
            this.changesColumn.ReadOnly = true;
            this.changesColumn.Width = 74;
            this.methodColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.methodColumn.HeaderText = "Method";
            this.methodColumn.Name = "methodColumn";
            this.methodColumn.ReadOnly = true;
            this.methodColumn.Width = 68;
            this.towerColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.towerColumn.HeaderText = "Tower";
            this.towerColumn.Name = "towerColumn";
            this.towerColumn.ReadOnly = true;
            this.towerColumn.Width = 62;
            tableLayoutPanel.SetColumnSpan(statusStrip, 6);
            statusStrip.Items.AddRange(new ToolStripItem[]
            {
                this.progressBar
            });
            statusStrip.Location = new Point(0, 558);
            statusStrip.Name = "statusStrip1";
            statusStrip.Size = new Size(892, 20);
            statusStrip.TabIndex = 2;
            statusStrip.Text = "statusStrip1";
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(100, 14);
            tableLayoutPanel.SetColumnSpan(this.fileNameEditor, 6);
            this.fileNameEditor.Dock = DockStyle.Fill;
            this.fileNameEditor.Location = new Point(3, 3);
            this.fileNameEditor.Name = "fileNameEditor";
            this.fileNameEditor.ReadOnly = true;
            this.fileNameEditor.Size = new Size(886, 20);
            this.fileNameEditor.TabIndex = 1;
            this.fileNameEditor.Click += this.fileNameEditor_Click;
            this.defaultRinger.AutoSize = true;
            tableLayoutPanel.SetColumnSpan(this.defaultRinger, 2);
            this.defaultRinger.Location = new Point(3, 29);
            this.defaultRinger.Name = "defaultRinger";
            this.defaultRinger.Size = new Size(200, 17);
            this.defaultRinger.TabIndex = 2;
            this.defaultRinger.Text = "Only performances with default ringer";
            this.toolTip1.SetToolTip(this.defaultRinger, "Try to find a ringer in the other database, which matches the default ringer in this database");
            this.defaultRinger.UseVisualStyleBackColor = true;
            this.defaultRinger.CheckedChanged += this.defaultRinger_CheckedChanged;
            button.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            button.DialogResult = DialogResult.Cancel;
            button.Location = new Point(814, 78);
            button.Name = "closeBtn";
            button.Size = new Size(75, 23);
            button.TabIndex = 6;
            button.Text = "Close";
            button.UseVisualStyleBackColor = true;
            button.Click += new EventHandler(this.closeBtn_Click);
            this.mergeBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.mergeBtn.Enabled = false;
            this.mergeBtn.Location = new Point(733, 78);
            this.mergeBtn.Name = "mergeBtn";
            this.mergeBtn.Size = new Size(75, 23);
            this.mergeBtn.TabIndex = 5;
            this.mergeBtn.Text = "Merge";
            this.mergeBtn.UseVisualStyleBackColor = true;
            this.mergeBtn.Click += new EventHandler(this.mergeBtn_Click);
            this.readBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.readBtn.Location = new Point(652, 78);
            this.readBtn.Name = "readBtn";
            this.readBtn.Size = new Size(75, 23);
            this.readBtn.TabIndex = 4;
            this.readBtn.Text = "Read";
            this.readBtn.UseVisualStyleBackColor = true;
            this.readBtn.Click += new EventHandler(this.readBtn_Click);
            this.AcceptButton = this.mergeBtn;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = button;
            this.ClientSize = new Size(892, 578);
            base.Controls.Add(tableLayoutPanel);
            this.MinimumSize = new Size(594, 296);
            base.Name = "MergeUI";
            this.Text = "Merge database";
            base.Load += new EventHandler(this.MergeUI_Load);
            base.Shown += new EventHandler(this.MergeUI_Shown);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            ((ISupportInitialize)this.dataGridView1).EndInit();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            base.ResumeLayout(false);
        }
        
        /// <summary>The merge has ended: the open database's windows are told, and this list is read again.</summary>
        public virtual unsafe void Complete()
        {
            this.mergeStarted = false;
            this.progressBar.Value = this.progressBar.Maximum;
            SoundUtils.PlayFinishedSound();
            this.database.CallObservers(TEventType.EComplete, TObjectType.EAllObjects, null, null);
        }

        /// <summary>Frees the merge database, the id list and the wrapper; a second call finds nothing to free.</summary>
        private unsafe void FreeNativeResources()
        {
            // The observer is removed first so that no DatabaseChanged call arrives while the id
            // list is being freed. The merge database was given the wrapper when it was created,
            // so it is destroyed before the wrapper.
            this.database.RemoveObserver(this);
            if (this.externalDatabase != null)
            {
                this.externalDatabase->Destroy();
                NativeModule.delete((void*)this.externalDatabase, (ulong)352);
                this.externalDatabase = null;
            }
            if (this.pealIdsToImport != null)
            {
                NativeModule.DestroyIdList((NativeIdList*)this.pealIdsToImport);
                NativeModule.delete((void*)this.pealIdsToImport, (ulong)16);
                this.pealIdsToImport = null;
            }
            if (this.progressWrapper != null)
            {
                this.progressWrapper->Dispose();
                NativeModule.delete((void*)this.progressWrapper, (ulong)16);
                this.progressWrapper = null;
            }
        }

        /// <summary>Asks for the database to merge from; with none chosen the window closes once shown.</summary>
        protected void MergeUI_Load(object sender, EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();
            this.database.AddObserver(this);
            // asyncCancel is true when the dialog was cancelled or the file could not be opened;
            // MergeUI_Shown then closes the window.
            this.asyncCancel = !this.OpenFileSelectionDlg();
        }

        /// <summary>
        /// Reads the chosen file and lists its performances that pass the filters (rung by the
        /// ringer matching this database's default ringer; at the tower with the towerbase id)
        /// and that this database does not hold yet.
        /// </summary>
        protected unsafe void readBtn_Click(object sender, EventArgs e)
        {
            // Earlier results, selected ids and labels are cleared first, so a failed read never
            // leaves stale rows that Merge could pick up.
            this.dataGridView1.Rows.Clear();
            NativeModule.ClearIdList((NativeIdList*)this.pealIdsToImport);
            this.defaultRingerLbl.Text = "";
            this.towerLbl.Text = "";
            MergeDatabaseData merge = this.externalDatabase->Data;
            if (this.fileNameEditor.Text.Length == 0 || !merge.Read(this.fileNameEditor.Text))
            {
                SoundUtils.PlayErrorSound();
                this.warningLbl.Text = "Could not read the database";
                return;
            }
            // Stays InvalidId when the ringer box is unticked and is passed to Candidates that
            // way.
            uint otherRingerId = ObjectId.InvalidId;
            if (this.defaultRinger.Checked)
            {
                uint ringerId;
                // Stops early if the DefaultRinger setting is not a number or names no ringer in
                // the target database.
                if (!uint.TryParse(this.database.Settings()->Data.Get("DefaultRinger", ""), out ringerId) || merge.Target.Ringers.FindObject(ringerId) == null)
                {
                    this.database.NoDefaultRinger();
                    return;
                }
                // Example: if the default ringer here is 12 and FindMatch returns 40, the label
                // reads "<name> is ringer 40 in the other database", and Candidates receives 40.
                otherRingerId = MergeDatabaseData.FindMatch(merge.Target, merge.Other, TObjectType.kRinger, ringerId);
                string name = ((RingerData)merge.Target.Ringers.FindObject(ringerId)).Name(null);
                this.defaultRingerLbl.Text = otherRingerId == ObjectId.InvalidId ? name + " is not in the other database" : name + " is ringer " + otherRingerId + " in the other database";
                if (otherRingerId == ObjectId.InvalidId)
                {
                    SoundUtils.PlayErrorSound();
                    return;
                }
            }
            // The tower lookup only sets the label. The trimmed text goes to Candidates whether or
            // not a tower with that id was found.
            string towerbase = this.towerbaseId.Text.Trim();
            if (towerbase.Length > 0)
            {
                TowerData tower = merge.Other.Towers.Bodies<TowerData>().FirstOrDefault(other => other.towerbaseId == towerbase);
                this.towerLbl.Text = tower == null ? "No tower has this towerbase id" : tower.FullName();
            }
            int alreadyHeld;
            foreach (uint id in merge.Candidates(otherRingerId, towerbase, out alreadyHeld))
            {
                PealData peal = (PealData)merge.Other.Peals.FindObject(id);
                // New rows start ticked. A missing association, method or tower leaves its cell
                // empty through ?., and an invalid date gives an empty date cell.
                int row = this.dataGridView1.Rows.Add(true, (merge.Other.Associations.FindObject(peal.associationId) as AssociationData)?.name,
                    peal.date.Valid() ? peal.date.ToDateTime().ToShortDateString() : "", peal.changes,
                    (merge.Other.Methods.FindObject(peal.methodId) as MethodData)?.FullName(merge.Other.Settings), (merge.Other.Towers.FindObject(peal.towerId) as TowerData)?.FullName());
                // The Tag holds the performance id as a boxed uint; mergeBtn_Click unboxes it with
                // (uint) to rebuild the id list.
                this.dataGridView1.Rows[row].Tag = id;
            }
            this.dataGridView1.AutoResizeColumns();
            this.warningLbl.Text = alreadyHeld > 0 ? alreadyHeld + " performances of the other database are in this one already" : "";
            // Read stays disabled until a file, filter or database change enables it again. Merge
            // is enabled only when at least one row was listed.
            this.readBtn.Enabled = false;
            this.mergeBtn.Enabled = this.dataGridView1.Rows.Count > 0;
        }

        /// <summary>Merges the ticked performances into this database.</summary>
        protected unsafe void mergeBtn_Click(object sender, EventArgs e)
        {
            // EndEdit commits a checkbox the user has just clicked, so that tick is counted below.
            this.dataGridView1.EndEdit();
            NativeModule.ClearIdList((NativeIdList*)this.pealIdsToImport);
            foreach (DataGridViewRow row in this.dataGridView1.Rows)
            {
                // Equals compares the boxed cell value with true, so a null or unticked cell is
                // skipped without a cast.
                if (Equals(row.Cells[this.importColumn.Index].Value, true))
                    this.pealIdsToImport->Data.Add((uint)row.Tag);
            }
            // With nothing ticked, an error sound plays and no merge starts.
            if (this.pealIdsToImport->Data.Count == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            this.mergeStarted = true;
            this.mergeBtn.Enabled = false;
            // The merge runs with the id list built above, and progress arrives through Step and
            // Complete. Merge stays disabled until the list is read again.
            this.externalDatabase->Data.Merge(this.pealIdsToImport->Data);
        }

        protected void MergeUI_Shown(object sender, EventArgs e)
        {
            if (this.asyncCancel)
            {
                base.Close();
            }
        }
        
        /// <summary>
        /// Changing the ringer filter makes the listed candidates stale, so the list is cleared and
        /// must be read again.
        /// </summary>
        protected unsafe void defaultRinger_CheckedChanged(object sender, EventArgs e)
        {
            this.readBtn.Enabled = true;
            this.mergeBtn.Enabled = false;
            this.dataGridView1.Rows.Clear();
            NativeModule.ClearIdList((NativeIdList*)this.pealIdsToImport);
            GC.KeepAlive(this);
        }
        
        protected void fileNameEditor_Click(object sender, EventArgs e)
        {
            // Only a file that was actually chosen resets the buttons; a cancelled dialog leaves
            // the current state alone.
            if (this.OpenFileSelectionDlg())
            {
                this.mergeBtn.Enabled = false;
                this.readBtn.Enabled = true;
            }
            GC.KeepAlive(this);
        }
        
        protected void closeBtn_Click(object sender, EventArgs e)
        {
            base.Close();
        }
        
        protected void dataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            GC.KeepAlive(this);
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe bool OpenFileSelectionDlg()
        {
            // The filter limits the choice to .duc files, and RestoreDirectory puts the working
            // directory back after the dialog closes.
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Duco databases (*.duc)|*.duc";
            openFileDialog.RestoreDirectory = true;
            DialogResult dialogResult = openFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                try
                {
                    string fileName = openFileDialog.FileName;
                    // The file is opened and closed straight away to check that it can be read. A
                    // failure lands in the catch below, shows the message and leaves the old file
                    // name in place.
                    openFileDialog.OpenFile().Close();
                    this.fileNameEditor.Text = fileName;
                    this.defaultRingerLbl.Text = "";
                    this.readBtn.Enabled = true;
                }
                catch (Exception ex)
                {
                    SoundUtils.PlayErrorSound();
                    string message = ex.Message;
                    string msg = "Error: Could not open file: ";
                    MessageBox.Show(this, msg + message);
                    GC.KeepAlive(this);
                    return false;
                }
            }
            else if (dialogResult == DialogResult.Cancel)
            {
                GC.KeepAlive(this);
                return false;
            }
            // Reached after a successful choice. Rows and ids from any previous file are dropped
            // so they cannot be merged by mistake.
            this.dataGridView1.Rows.Clear();
            NativeModule.ClearIdList((NativeIdList*)this.pealIdsToImport);
            GC.KeepAlive(this);
            return true;
        }
        
        /// <summary>
        /// Native object that passes progress calls back to this form. The merge database receives
        /// it as its ProgressCallback.
        /// </summary>
        private unsafe ProgressCallbackWrapper* progressWrapper;
        
        private DatabaseManager database;
        
        /// <summary>
        /// Native merge database built over this database. It reads the other file and carries out
        /// the merge.
        /// </summary>
        private unsafe MergeDatabase* externalDatabase;
        
        /// <summary>
        /// Set in MergeUI_Load from the file dialog result and read in MergeUI_Shown.
        /// </summary>
        private bool asyncCancel;
        
        private bool mergeStarted;
        
        /// <summary>
        /// Native list of the performance ids to merge. It is filled from the ticked rows and
        /// cleared whenever the shown list goes stale.
        /// </summary>
        private unsafe AssociationIdList* pealIdsToImport;
        
        private TextBox fileNameEditor;
        
        private IContainer components;
        
        private Button readBtn;
        
        private Button mergeBtn;
        
        private CheckBox defaultRinger;
        
        private ToolStripProgressBar progressBar;
        
        private Label defaultRingerLbl;
        
        private DataGridViewCheckBoxColumn importColumn;
        
        private DataGridViewTextBoxColumn associationColumn;
        
        private DataGridViewTextBoxColumn dateColumn;
        
        private DataGridViewTextBoxColumn changesColumn;
        
        private DataGridViewTextBoxColumn methodColumn;
        
        private DataGridViewTextBoxColumn towerColumn;
        
        private ToolTip toolTip1;
        
        private TextBox towerbaseId;
        
        private Label towerLbl;
        
        private Label warningLbl;
        
        private DataGridView dataGridView1;
    }
}
