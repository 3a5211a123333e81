/*
 * Finds the towers in the open database whose tenor weight or key differs from a tower data file,
 * lists them in a grid and, on request, writes the file's values into those towers. Every scan and
 * import runs on backgroundWorker1 through StartGeneration, which disables the buttons;
 * RunWorkerCompleted enables them again. DoWork loads the native file database into doveDatabase
 * once, then reports one progress step per tower, with an optional grid row. The native loader
 * reports through callback, which wraps this form as a ProgressCallbackUI. Choosing a new file, a
 * cancelled run and disposal each destroy doveDatabase, so the next run loads the file again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public partial class ImportDoveTowerTenorUI : System.Windows.Forms.Form, ProgressCallbackUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.Button chooseFileBtn;
        private System.Windows.Forms.Button importbtn;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Created in the constructor around this form and deleted in ReleaseUnmanagedResources; it
        /// is passed to the loader so that load progress can reach this form.
        /// </summary>
        private unsafe ProgressCallbackWrapper* callback;
        /// <summary>
        /// Owned by this form; null means the next DoWork loads the file from args.doveFile,
        /// otherwise later scans and imports reuse it.
        /// </summary>
        private unsafe Duco.DoveDatabase* doveDatabase;
        private DatabaseManager database;
        /// <summary>
        /// Mode of the current run; RunWorkerCompleted reads it to clear the grid after a
        /// successful import, then resets it.
        /// </summary>
        private bool importTenors;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ToolStripStatusLabel statusLbl;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripStatusLabel doveFilenameLbl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridViewTextBoxColumn towerId;
        private System.Windows.Forms.DataGridViewTextBoxColumn towerNameColumn;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private Button findTowersBtn;
        private DataGridViewCellStyle towerAlreadyUsedCellStyle;

        public unsafe ImportDoveTowerTenorUI(DatabaseManager theDatabase)
        {
            doveDatabase = null;
            database = theDatabase;
            callback = NativeCallback.CreateCallback(this);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            towerAlreadyUsedCellStyle = new DataGridViewCellStyle(dataGridView.DefaultCellStyle);
            towerAlreadyUsedCellStyle.ForeColor = SystemColors.GrayText;
            GC.KeepAlive(this);
        }

        public virtual void Initialised()
        {
            // ReportProgress raises ProgressChanged on the UI thread, so the bar is reset to 0
            // there rather than from the loader's thread.
            backgroundWorker1.ReportProgress(0);
            GC.KeepAlive(this);
        }

        public virtual void Step(int progressPercent)
        {
            // Load progress uses the same bar as the per-tower progress in DoWork, so the bar can
            // run to 100 once for loading and again for the scan.
            backgroundWorker1.ReportProgress(progressPercent);
            GC.KeepAlive(this);
        }

        public virtual void Complete()
        {

        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The native database and callback wrapper are raw pointers the GC never frees, so
            // they are released on both paths; managed components are disposed only when
            // disposing.
            if (disposing)
            {
                try
                {
                    ReleaseUnmanagedResources();
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    GC.KeepAlive(this);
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

        protected void findTowersBtn_Click(object sender, System.EventArgs e)
        {      
            // ProgressChanged appends rows to the grid, so without this clear a rescan would list
            // each tower twice.
            dataGridView.Rows.Clear();
            StartGeneration(false);
        }

        protected unsafe void chooseFileBtn_Click(object sender, System.EventArgs e)
        {
            // A new file would destroy doveDatabase while DoWork may still read it, so a busy
            // worker only gets the error sound.
            if (backgroundWorker1.IsBusy)
            {
                SoundUtils.PlayErrorSound();
            }
            else if(openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                dataGridView.Rows.Clear();

                // Destroying the loaded database makes the next DoWork load the newly chosen file
                // instead of reusing the old one.
                if (doveDatabase != null)
                {
                    Duco.ObjectModel.Method.DestroyDoveDatabase((Duco.DoveDatabase*)doveDatabase);
                    doveDatabase = null;
                }

                database.SetDoveDataFile(openFileDialog1.FileName);

                StartGeneration(false);
            }
        }

        protected void importbtn_Click(object sender, System.EventArgs e)
        {
            // Import needs a finished scan that listed at least one tower; the import itself walks
            // every tower again rather than using the grid rows.
            if (!backgroundWorker1.IsBusy && dataGridView.Rows.Count > 0)
            {
                statusLbl.Text = "";
                findTowersBtn.Enabled = false;
                chooseFileBtn.Enabled = false;
                importbtn.Enabled = false;
                closeBtn.Enabled = false;
                StartGeneration(true);
            }
            else
            {
                SoundUtils.PlayErrorSound();
            }
        }

        protected void closeBtn_Click(object sender, System.EventArgs e)
        {
            // While running, this button reads Cancel, so it only requests cancellation; DoWork
            // checks the request once per tower.
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
            }
            else
            {
                Close();
            }
        }

        protected void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            this.closeBtn.Text = "Cancel";

            // UserState is the row that DoWork builds for a differing tower during a scan; every
            // other step passes null and only moves the bar.
            if (e.UserState != null)
            {
                var newRow = (DataGridViewRow)e.UserState;

                if (newRow != null)
                {
                    dataGridView.Rows.Add(newRow);
                }

                statusLbl.Text = "Found " + Convert.ToString(dataGridView.Rows.Count) + " towers with no tenor key";
            }

            GC.KeepAlive(this);
        }

        protected unsafe void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            progressBar.Value = 0;

            // A cancelled run clears the partial list and drops the loaded database, so the next
            // run starts with a fresh load.
            if (e == null || e.Cancelled)
            {
                dataGridView.Rows.Clear();

                if (doveDatabase != null)
                {
                    Duco.ObjectModel.Method.DestroyDoveDatabase((Duco.DoveDatabase*)doveDatabase);
                    doveDatabase = null;
                }
            }
            else
            {
                // After an import the listed differences have been written, so the rows are
                // cleared; after a scan they stay for Import.
                if(importTenors)
                {
                    dataGridView.Rows.Clear();
                    importTenors = false;
                }
            }

            this.closeBtn.Text = "Close";
            findTowersBtn.Enabled = true;
            chooseFileBtn.Enabled = true;
            importbtn.Enabled = true;
            closeBtn.Enabled = true;
            statusLbl.Text = "Found " + Convert.ToString(dataGridView.Rows.Count) + " towers";
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Runs on the worker: loads the tower data file unless it is loaded already, then lists
        /// each tower whose tenor differs from the file's tower of the same reference or, when
        /// importing, gives those towers the file's tenor weight and key.
        /// </summary>
        protected unsafe void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            DoveUpdateTenorUiArgs args = (DoveUpdateTenorUiArgs)e.Argument;
            if (doveDatabase == null)
            {
                // Loading runs here, off the UI thread. An exception thrown by the load ends the
                // run and reaches RunWorkerCompleted in e.Error.
                doveDatabase = Duco.DoveDatabase.Load(args.doveFile, (ProgressCallback*)callback);
            }
            // The list is copied once, so indexing and the progress count work on a fixed set of
            // tower pointers.
            List<IntPtr> towers = database.Database()->towers.Data.Records.ToList();
            for (int i = 0; i < towers.Count; ++i)
            {
                if (backgroundWorker1.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                Tower* tower = (Tower*)towers[i];
                // dove is null when the file has no tower with this tower's reference.
                DoveTower dove = doveDatabase->Data.Find(tower->Data.doveReference);
                Ring tenor = tower->Data.TenorRing();
                // Each value falls back to the tower's own value when the file has none or an
                // empty one, so a missing file value never counts as a difference. Example: the
                // tower has 10-2-3 in D and the file has 10-2-3 in Eb. The weights match and the
                // keys differ, so the tower is listed as "10-2-3 D to 10-2-3 Eb".
                string weight = dove == null || dove.TenorWeight().Length == 0 ? tenor?.tenorWeight : dove.TenorWeight();
                string key = dove == null || dove.tenorKey.Length == 0 ? tenor?.tenorKey : dove.tenorKey;
                DataGridViewRow row = null;
                // Towers with no tenor ring are skipped. The weight must match exactly, while the
                // key comparison ignores case, so "eb" and "Eb" count as the same key.
                if (tenor != null && (weight != tenor.tenorWeight || !string.Equals(key, tenor.tenorKey, StringComparison.OrdinalIgnoreCase)))
                {
                    if (args.importTenors)
                    {
                        // The change goes through a copy: the copy takes the tower's data,
                        // receives the new tenor values and is passed to UpdateTower, then
                        // Destruct releases it.
                        Tower changed = new Tower();
                        DucoNative.AssignTower(&changed, tower);
                        changed.Data.TenorRing().tenorWeight = weight;
                        changed.Data.TenorRing().tenorKey = key;
                        database.UpdateTower(&changed, false);
                        changed.Destruct();
                    }
                    else
                    {
                        // The cell order must match the grid's columns: the Id column first, then
                        // the Tower column.
                        row = new DataGridViewRow();
                        row.Cells.Add(new DataGridViewTextBoxCell { Value = tower->objectId.objectId });
                        row.Cells.Add(new DataGridViewTextBoxCell { Value = tower->Data.FullName() + ": " + tenor.tenorWeight + " " + tenor.tenorKey + " to " + weight + " " + key });
                    }
                }
                // (i + 1) * 100 / towers.Count reaches 100 on the last tower; for example, 3
                // towers give 33, 66 and 100. An empty list skips the loop, so nothing divides by
                // zero.
                backgroundWorker1.ReportProgress((i + 1) * 100 / towers.Count, row);
            }
            GC.KeepAlive(this);
        }

        /// <summary>There is no tower window: a tower listed opens the renaming of its bells.</summary>
        protected void dataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                // A RowIndex of -1 is the header row. The Id cell holds the tower's objectId,
                // which is converted back to uint for RenameTowerBells.
                RenameBellsUI.RenameTowerBells(database, Convert.ToUInt32(dataGridView.Rows[e.RowIndex].Cells[towerId.Index].Value), this);
            }
        }

        private unsafe void ReleaseUnmanagedResources()
        {
            if (doveDatabase != null)
            {
                Duco.ObjectModel.Method.DestroyDoveDatabase(doveDatabase);
                doveDatabase = null;
            }
            // The callback is deleted here, so nothing may start a load after the form is
            // disposed.
            ProgressCallbackWrapper.__Delete(callback);
            callback = null;
        }

        private class DoveUpdateTenorUiArgs
        {
            /// <summary>
            /// These values are handed to DoWork as its argument.
            /// </summary>
            public string doveFile;
            public bool importTenors;
        }

        protected void ImportDoveTowerTenorUI_Load(object sender, EventArgs e)
        {
            doveFilenameLbl.Text = "";
            Icon = SystemDefaultIcon.DefaultSystemIcon();

            try
            {
                // A stored path that the Path methods reject is ignored, and the dialog keeps its
                // defaults.
                openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(database.DoveDataFile());
                openFileDialog1.FileName = System.IO.Path.GetFileName(database.DoveDataFile());
            }
            catch (Exception)
            {
            }

            // Only when the stored file exists does the form show its name and start a scan
            // straight away.
            if (System.IO.File.Exists(database.DoveDataFile()))
            {
                openFileDialog1.InitialDirectory = System.IO.Path.GetDirectoryName(database.DoveDataFile());
                openFileDialog1.FileName = database.DoveDataFile();
                // pos points just after the last backslash; with no backslash, LastIndexOf gives
                // -1, pos becomes 0 and the whole path is shown.
                int pos = database.DoveDataFile().LastIndexOf("\\") + 1;
                doveFilenameLbl.Text = database.DoveDataFile().Substring(pos);
                doveFilenameLbl.ToolTipText = database.DoveDataFile();
                StartGeneration(false);
            }
            else
            {
                doveFilenameLbl.Text = "Choose dove data file";
            }

            GC.KeepAlive(this);
        }

        protected void ImportDoveTowerTenorUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing during a run only requests cancellation and keeps the form open; the user
            // can close it once RunWorkerCompleted has run.
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
                e.Cancel = true;
                SoundUtils.PlayErrorSound();
            }
            GC.KeepAlive(this);
        }

        protected void StartGeneration(bool importTowers)
        {
            statusLbl.Text = "";
            importTenors = importTowers;

            // Nothing starts when the stored file is missing. Otherwise the dialog's file name is
            // stored first, so args.doveFile names the file that DoWork loads when doveDatabase is
            // null.
            if (System.IO.File.Exists(database.DoveDataFile()))
            {
                database.SetDoveDataFile(openFileDialog1.FileName);

                DoveUpdateTenorUiArgs args = new DoveUpdateTenorUiArgs();
                args.doveFile = database.DoveDataFile();
                args.importTenors = importTenors;
                // Start the asynchronous operation.
                findTowersBtn.Enabled = false;
                chooseFileBtn.Enabled = false;
                importbtn.Enabled = false;
                closeBtn.Enabled = false;
                this.backgroundWorker1.RunWorkerAsync(args);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds the grid with Id and Tower columns above a row of four buttons, adds a status
        /// strip, and wires the worker, button and form events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            dataGridView = new System.Windows.Forms.DataGridView();
            towerId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            towerNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            importbtn = new System.Windows.Forms.Button();
            closeBtn = new System.Windows.Forms.Button();
            chooseFileBtn = new System.Windows.Forms.Button();
            findTowersBtn = new System.Windows.Forms.Button();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            progressBar = new System.Windows.Forms.ToolStripProgressBar();
            statusLbl = new System.Windows.Forms.ToolStripStatusLabel();
            doveFilenameLbl = new System.Windows.Forms.ToolStripStatusLabel();
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridView)).BeginInit();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.Controls.Add(dataGridView, 0, 0);
            tableLayoutPanel1.Controls.Add(importbtn, 2, 1);
            tableLayoutPanel1.Controls.Add(closeBtn, 3, 1);
            tableLayoutPanel1.Controls.Add(chooseFileBtn, 1, 1);
            tableLayoutPanel1.Controls.Add(findTowersBtn, 0, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            tableLayoutPanel1.Size = new System.Drawing.Size(542, 536);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // dataGridView
            // 
            dataGridView.AllowUserToAddRows = false;
            dataGridView.AllowUserToDeleteRows = false;
            dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { towerId, towerNameColumn });
            tableLayoutPanel1.SetColumnSpan(dataGridView, 4);
            dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridView.Location = new System.Drawing.Point(3, 3);
            dataGridView.Name = "dataGridView";
            dataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridView.Size = new System.Drawing.Size(536, 479);
            dataGridView.TabIndex = 4;
            dataGridView.CellDoubleClick += dataGridView_CellContentDoubleClick;
            // 
            // towerId
            // 
            towerId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            towerId.HeaderText = "Id";
            towerId.Name = "towerId";
            towerId.ReadOnly = true;
            towerId.Width = 41;
            // 
            // towerNameColumn
            // 
            towerNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            towerNameColumn.HeaderText = "Tower";
            towerNameColumn.Name = "towerNameColumn";
            towerNameColumn.ReadOnly = true;
            towerNameColumn.Width = 62;
            // 
            // importbtn
            // 
            importbtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            importbtn.Enabled = false;
            importbtn.Location = new System.Drawing.Point(383, 488);
            importbtn.Name = "importbtn";
            importbtn.Size = new System.Drawing.Size(75, 23);
            importbtn.TabIndex = 3;
            importbtn.Text = "Import";
            toolTip1.SetToolTip(importbtn, "With update tenor keys, where the weight exactly matches");
            importbtn.UseVisualStyleBackColor = true;
            importbtn.Click += importbtn_Click;
            // 
            // closeBtn
            // 
            closeBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            closeBtn.Location = new System.Drawing.Point(464, 488);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 23);
            closeBtn.TabIndex = 0;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += closeBtn_Click;
            // 
            // chooseFileBtn
            // 
            chooseFileBtn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            chooseFileBtn.Location = new System.Drawing.Point(302, 488);
            chooseFileBtn.Name = "chooseFileBtn";
            chooseFileBtn.Size = new System.Drawing.Size(75, 23);
            chooseFileBtn.TabIndex = 1;
            chooseFileBtn.Text = "Choose file";
            toolTip1.SetToolTip(chooseFileBtn, "Download the latest Dove datafile from \"https://dove.cccbr.org.uk/home.php\" and then tell Duco where to find it");
            chooseFileBtn.UseVisualStyleBackColor = true;
            chooseFileBtn.Click += chooseFileBtn_Click;
            // 
            // findTowersBtn
            // 
            findTowersBtn.Location = new System.Drawing.Point(3, 488);
            findTowersBtn.Name = "findTowersBtn";
            findTowersBtn.Size = new System.Drawing.Size(75, 23);
            findTowersBtn.TabIndex = 5;
            findTowersBtn.Text = "Find towers";
            findTowersBtn.UseVisualStyleBackColor = true;
            findTowersBtn.Click += findTowersBtn_Click;
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] { progressBar, statusLbl, doveFilenameLbl });
            statusStrip1.Location = new System.Drawing.Point(0, 514);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(542, 22);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            // 
            // progressBar
            // 
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // statusLbl
            // 
            statusLbl.Name = "statusLbl";
            statusLbl.Size = new System.Drawing.Size(375, 17);
            statusLbl.Spring = true;
            statusLbl.Text = "status text";
            // 
            // doveFilenameLbl
            // 
            doveFilenameLbl.Name = "doveFilenameLbl";
            doveFilenameLbl.Size = new System.Drawing.Size(50, 17);
            doveFilenameLbl.Text = "dove.csv";
            // 
            // openFileDialog1
            // 
            openFileDialog1.DefaultExt = "*.csv";
            openFileDialog1.Filter = "CSV files|*.csv|All files|*.*";
            // 
            // backgroundWorker1
            // 
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.ProgressChanged += backgroundWorker1_ProgressChanged;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_RunWorkerCompleted;
            // 
            // ImportDoveTowerTenorUI
            // 
            AcceptButton = importbtn;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = closeBtn;
            ClientSize = new System.Drawing.Size(542, 536);
            Controls.Add(statusStrip1);
            Controls.Add(tableLayoutPanel1);
            MinimumSize = new System.Drawing.Size(459, 157);
            Name = "ImportDoveTowerTenorUI";
            Text = "Update tower tenor keys";
            toolTip1.SetToolTip(this, "Updates the tenor in the tower from Dove, not rings how ever which dont incllude the heaviest bell in the tower");
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(ImportDoveTowerTenorUI_FormClosing);
            Load += new System.EventHandler(ImportDoveTowerTenorUI_Load);
            tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dataGridView)).EndInit();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
