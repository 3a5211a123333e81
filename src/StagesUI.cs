/*
 * Lists each stage that has a name, one grid row per stage, with the stage number in the row
 * header and the name in the editable cell. On load the grid is filled, editing is enabled, and
 * only then is the form registered as a database observer. From then on, any order-name change in
 * the database rebuilds the grid. A cell edit writes the new name back under the stage number
 * taken from its row header. Add and Delete are refused with an error sound while a load or save
 * is running. Disposing the form unregisters the observer on both dispose paths.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Duco;

namespace DucoUI {
    public partial class StagesUI : Form, RingingDatabaseObserver {
        private DatabaseManager database;
        /// <summary>
        /// When false, cell edits are not written to the database. It is cleared while the observer
        /// rebuilds the grid.
        /// </summary>
        private bool loadingComplete;
        private Button closeBtn;
        private Button addBtn;
        private Button deleteBtn;
        private TableLayoutPanel tableLayoutPanel1;
        private DataGridView ordersDisplay;
        private DataGridViewTextBoxColumn nameColumn;
        private System.ComponentModel.Container components;

        public StagesUI(DatabaseManager theDatabase) {
            database = theDatabase;
            loadingComplete = false;
            bool succeeded = false;
            try {
                InitializeComponent();
                succeeded = true;
            } finally {
                if (!succeeded) {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Every event type on order names triggers a full rebuild. Changes to any other object
        /// type are ignored.
        /// </summary>
        public unsafe virtual void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2) {
            if (type == TObjectType.EOrderName) {
                loadingComplete = false;
                GenerateOrders();
                loadingComplete = true;
             }
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                try {
                    DatabaseGone();
                    components?.Dispose();
                    GC.KeepAlive(this);
                } finally {
                    base.Dispose(true);
                }
            } else {
                try {
                    DatabaseGone();
                } finally {
                    base.Dispose(false);
                }
            }            
        }

        /// <summary>
        /// Called from both dispose paths, so the database stops notifying a form that is being
        /// torn down.
        /// </summary>
        private void DatabaseGone() {
            database.RemoveObserver(this);
        }

        protected void StagesUI_Load(object sender, EventArgs e) {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            GenerateOrders();
            loadingComplete = true;
            // Registration comes after the first fill, so a notification cannot rebuild a grid
            // that is still half built.
            database.AddObserver(this);
        }

        protected void closeBtn_Click(object sender, EventArgs e) {
            base.Close();
        }

        protected void addBtn_Click(object sender, EventArgs e) {
            if (database.InternaliseExternaliseInProgress())
                SoundUtils.PlayErrorSound();
            else {
                NewStageUI newStageUI = new NewStageUI(database);
                newStageUI.ShowDialog();
                // The grid is rebuilt however the dialog was closed, whether or not a stage was
                // added.
                GenerateOrders();
            }
        }

        protected void ordersDisplay_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (loadingComplete) {
                try {
                    DataGridViewRowCollection rows = ordersDisplay.Rows;
                    DataGridViewRow row = rows[e.RowIndex];
                    DataGridViewCellCollection cells = row.Cells;
                    int index = e.ColumnIndex;
                    DataGridViewCell cell = cells[index];
                    // The stage number is parsed from the header text, for example "6" gives 6. A
                    // header that does not parse lands in the catch below and plays the error
                    // sound.
                    uint stage = (uint)Convert.ToInt16(row.HeaderCell.Value);
                    string name = Convert.ToString(cell.Value);
                    database.UpdateOrderName(stage, name, true);
                } catch (Exception) {
                    SoundUtils.PlayErrorSound();
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Deletes the selected stage's name when no method is of that stage; otherwise, or while
        /// a load or save runs, plays the error sound. The observer rebuilds the grid.
        /// </summary>
        protected void deleteBtn_Click(object sender, EventArgs e) {
            if (database.InternaliseExternaliseInProgress() || ordersDisplay.SelectedCells.Count != 1 ||
                !database.DeleteOrderName(Convert.ToUInt32(ordersDisplay.Rows[ordersDisplay.SelectedCells[0].RowIndex].HeaderCell.Value)))
                SoundUtils.PlayErrorSound();
        }

        protected void ordersDisplay_SelectionChanged(object sender, EventArgs e) {
            // deleteBtn_Click checks the selection count again, because the button can also be
            // pressed with the Enter key.
            deleteBtn.Enabled = ordersDisplay.SelectedCells.Count == 1;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Probes stage numbers from 0 upward and adds a row for each stage that has a name,
        /// stopping once as many rows exist as the database reports order names. For example, with
        /// names at stages 4 and 6 and a count of 2, stages 0 to 6 are probed. With a count of 0
        /// nothing is probed.
        /// </summary>
        protected void GenerateOrders() {
            string name = null;
            ordersDisplay.Rows.Clear();
            uint stage = 0U;
            uint found = 0U;
            if (0L < (long)database.NumberOfObjects(TObjectType.EOrderName)) {
                do {
                    // Reset before each lookup so a name found for the previous stage is not
                    // carried into this one.
                    name = "";
                    if (database.FindOrderName(stage, ref name)) {
                        var dataGridViewRow = new DataGridViewRow();
                        // The header keeps the stage number as text. The edit and delete handlers
                        // read it back from there.
                        dataGridViewRow.HeaderCell.Value = Convert.ToString(stage);
                        var dataGridViewCells = dataGridViewRow.Cells;
                        var dataGridViewTextBoxCell = new DataGridViewTextBoxCell();
                        dataGridViewTextBoxCell.Value = name;
                        dataGridViewCells.Add(dataGridViewTextBoxCell);
                        ordersDisplay.Rows.Add(dataGridViewRow);
                        found += 1U;
                    }
                    stage += 1U;
                } while (found < (long)database.NumberOfObjects(TObjectType.EOrderName));
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Enter presses Delete unused and Escape presses Close, through AcceptButton and
        /// CancelButton.
        /// </summary>
        private void InitializeComponent() {
            Panel panel1 = new Panel();
            closeBtn = new Button();
            deleteBtn = new Button();
            addBtn = new Button();
            tableLayoutPanel1 = new TableLayoutPanel();
            ordersDisplay = new DataGridView();
            nameColumn = new DataGridViewTextBoxColumn();
            panel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ordersDisplay).BeginInit();
            SuspendLayout();
            panel1.Controls.Add(closeBtn);
            panel1.Controls.Add(deleteBtn);
            panel1.Controls.Add(addBtn);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(3, 318);
            panel1.Name = "panel1";
            panel1.Size = new Size(239, 25);
            panel1.TabIndex = 2;
            closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeBtn.DialogResult = DialogResult.Cancel;
            closeBtn.Location = new Point(164, 2);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(75, 23);
            closeBtn.TabIndex = 2;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += closeBtn_Click;
            deleteBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            deleteBtn.Enabled = false;
            deleteBtn.Location = new Point(2, 2);
            deleteBtn.Name = "deleteBtn";
            deleteBtn.Size = new Size(75, 23);
            deleteBtn.TabIndex = 0;
            deleteBtn.Text = "Delete unused";
            deleteBtn.UseVisualStyleBackColor = true;
            deleteBtn.Click += deleteBtn_Click;
            addBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            addBtn.Location = new Point(83, 2);
            addBtn.Name = "addBtn";
            addBtn.Size = new Size(75, 23);
            addBtn.TabIndex = 1;
            addBtn.Text = "Add";
            addBtn.UseVisualStyleBackColor = true;
            addBtn.Click += addBtn_Click;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(ordersDisplay, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 31f));
            tableLayoutPanel1.Size = new Size(245, 346);
            tableLayoutPanel1.TabIndex = 0;
            ordersDisplay.AllowUserToAddRows = false;
            ordersDisplay.AllowUserToDeleteRows = false;
            ordersDisplay.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            ordersDisplay.Columns.AddRange(new DataGridViewColumn[] { nameColumn });
            ordersDisplay.Dock = DockStyle.Fill;
            ordersDisplay.Location = new Point(3, 3);
            ordersDisplay.Name = "ordersDisplay";
            ordersDisplay.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
            ordersDisplay.Size = new Size(239, 309);
            ordersDisplay.TabIndex = 1;
            ordersDisplay.CellValueChanged += ordersDisplay_CellValueChanged;
            ordersDisplay.SelectionChanged += ordersDisplay_SelectionChanged;
            nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            nameColumn.HeaderText = "Stage name";
            nameColumn.Name = "nameColumn";
            nameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            nameColumn.Width = 150;
            AcceptButton = deleteBtn;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeBtn;
            ClientSize = new Size(245, 346);
            Controls.Add(tableLayoutPanel1);
            MinimumSize = new Size(253, 373);
            Name = "StagesUI";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Stages";
            Load += StagesUI_Load;
            panel1.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ordersDisplay).EndInit();
            ResumeLayout(false);
        }
    }
}
