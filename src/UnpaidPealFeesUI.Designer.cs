using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace DucoUI
{
    public partial class UnpaidPealFeesUI : Form
    {
        private void InitializeComponent()
        {
            this.enableYear = new CheckBox();
            this.yearSelector = new NumericUpDown();
            this.association = new ComboBox();
            this.feePayers = new ComboBox();
            this.dataGridView1 = new DataGridView();
            this.idColumn = new DataGridViewTextBoxColumn();
            this.pealNameColumn = new DataGridViewTextBoxColumn();
            this.dateColumn = new DataGridViewTextBoxColumn();
            this.FeePayerColumn = new DataGridViewTextBoxColumn();
            this.paidColumn = new DataGridViewTextBoxColumn();
            this.owingColumn = new DataGridViewTextBoxColumn();
            TableLayoutPanel cmpPanel = new TableLayoutPanel();
            Panel pnlSettings = new Panel();
            Label yearLbl = new Label();
            Label feePayerLbl = new Label();
            Label associationLbl = new Label();
            Button copyBtn = new Button(), closeBtn = new Button();
            cmpPanel.SuspendLayout();
            pnlSettings.SuspendLayout();
            ((ISupportInitialize)(this.yearSelector)).BeginInit();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();

            // Column headers 
            DataGridViewColumn[] columns = new DataGridViewColumn[6];
            columns[0] = this.idColumn;
            columns[1] = this.pealNameColumn;
            columns[2] = this.dateColumn;
            columns[3] = this.FeePayerColumn;
            columns[4] = this.paidColumn;
            columns[5] = this.owingColumn;

            // Control Panel table
            cmpPanel.ColumnCount = 2;
            cmpPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            cmpPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 84));
            cmpPanel.Controls.Add(pnlSettings, 0, 0);
            cmpPanel.Controls.Add(copyBtn, 0, 2);
            cmpPanel.Controls.Add(closeBtn, 1, 2);
            cmpPanel.Controls.Add(dataGridView1, 0, 1);
            cmpPanel.Dock = DockStyle.Fill;
            cmpPanel.Location = new Point(0, 0);
            cmpPanel.Name = "tableLayoutPanel1";
            cmpPanel.RowCount = 3;
            cmpPanel.RowStyles.Add(new RowStyle());
            cmpPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            cmpPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 29f));
            cmpPanel.Size = new Size(677, 436);
            cmpPanel.TabIndex = 0;

            // Settings panel
            pnlSettings.AutoSize = true;
            pnlSettings.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            cmpPanel.SetColumnSpan(pnlSettings, 2);
            pnlSettings.Controls.Add(enableYear);
            pnlSettings.Controls.Add(yearSelector);
            pnlSettings.Controls.Add(yearLbl);
            pnlSettings.Controls.Add(this.association);
            pnlSettings.Controls.Add(feePayerLbl);
            pnlSettings.Controls.Add(associationLbl);
            pnlSettings.Controls.Add(this.feePayers);
            pnlSettings.Dock = DockStyle.Fill;
            pnlSettings.Location = new Point(0, 0);
            pnlSettings.Margin = new Padding(0);
            pnlSettings.Name = "settingsPanel";
            pnlSettings.Size = new Size(677, 83);
            pnlSettings.TabIndex = 0;

            // enableYear
            this.enableYear.AutoSize = true;
            this.enableYear.Location = new Point(134, 62);
            this.enableYear.Name = "enableYear";
            this.enableYear.Size = new Size(82, 17);
            this.enableYear.TabIndex = 7;
            this.enableYear.Text = "Enable year";
            this.enableYear.UseVisualStyleBackColor = true;
            this.enableYear.CheckedChanged += new EventHandler(ItemChanged);

            // yearSelector
            this.yearSelector.Location = new Point(70, 60);
            this.yearSelector.Name = "yearSelector";
            this.yearSelector.Size = new Size(58, 20);
            this.yearSelector.TabIndex = 6;
            this.yearSelector.ValueChanged += new EventHandler(ItemChanged);

            // yearLbl
            yearLbl.AutoSize = true;
            yearLbl.Location = new Point(35, 62);
            yearLbl.Name = "yearLbl";
            yearLbl.Size = new Size(29, 13);
            yearLbl.TabIndex = 5;
            yearLbl.Text = "Year";

            // association Label
            associationLbl.AutoSize = true;
            associationLbl.Location = new Point(3, 9);
            associationLbl.Name = "associationLbl";
            associationLbl.Size = new Size(61, 13);
            associationLbl.TabIndex = 2;
            associationLbl.Text = "Association";

            // association
            this.association.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.association.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.association.FormattingEnabled = true;
            this.association.Location = new Point(70, 6);
            this.association.Name = "association";
            this.association.Size = new Size(379, 21);
            this.association.TabIndex = 4;
            this.association.SelectedIndexChanged += new EventHandler(this.Association_SelectedIndexChanged);

            // feePayerLbl
            feePayerLbl.AutoSize = true;
            feePayerLbl.Location = new Point(10, 36);
            feePayerLbl.Name = "feePayerLbl";
            feePayerLbl.Size = new Size(54, 13);
            feePayerLbl.TabIndex = 3;
            feePayerLbl.Text = "Fee payer";

            // feePayers
            this.feePayers.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.feePayers.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.feePayers.FormattingEnabled = true;
            this.feePayers.Location = new Point(70, 33);
            this.feePayers.Name = "feePayers";
            this.feePayers.Size = new Size(379, 21);
            this.feePayers.TabIndex = 1;
            this.feePayers.SelectedIndexChanged += new EventHandler(this.ItemChanged);

            // Copy Btn
            copyBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            copyBtn.Location = new Point(515, 410);
            copyBtn.Name = "copyBtn";
            copyBtn.Size = new Size(75, 23);
            copyBtn.TabIndex = 9;
            copyBtn.Text = "Copy";
            copyBtn.UseVisualStyleBackColor = true;
            copyBtn.Click += new EventHandler(this.CopyBtn_Click);

            // closeBtn
            closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeBtn.DialogResult = DialogResult.Cancel;
            closeBtn.Location = new Point(599, 410);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new Size(75, 23);
            closeBtn.TabIndex = 10;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(this.CloseBtn_Click);

            // dataGridView1
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(columns);
            cmpPanel.SetColumnSpan(this.dataGridView1, 2);
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Location = new Point(3, 86);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.Size = new Size(671, 318);
            this.dataGridView1.TabIndex = 11;
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.DataGridView1_CellContentDoubleClick);
            this.dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dataGridView1_ColumnHeaderMouseClick);

            // Column stuff
            this.idColumn.HeaderText = "Id";
            this.idColumn.Name = "idColumn";
            this.idColumn.ReadOnly = true;
            this.idColumn.Visible = false;

            this.pealNameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.pealNameColumn.HeaderText = "Peal";
            this.pealNameColumn.Name = "pealNameColumn";
            this.pealNameColumn.ReadOnly = true;
            this.pealNameColumn.Width = 53;

            this.dateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.dateColumn.HeaderText = "Date";
            this.dateColumn.Name = "dateColumn";
            this.dateColumn.ReadOnly = true;
            this.dateColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            this.dateColumn.Width = 55;

            this.FeePayerColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.FeePayerColumn.HeaderText = "Fee Payer";
            this.FeePayerColumn.Name = "FeePayerColumn";
            this.FeePayerColumn.ReadOnly = true;
            this.FeePayerColumn.Width = 80;

            this.paidColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.paidColumn.HeaderText = "Paid";
            this.paidColumn.Name = "paidColumn";
            this.paidColumn.ReadOnly = true;
            this.paidColumn.Width = 53;

            this.owingColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.owingColumn.HeaderText = "Owing";
            this.owingColumn.Name = "owingColumn";
            this.owingColumn.ReadOnly = true;
            this.owingColumn.Width = 62;

            AcceptButton = closeBtn;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = closeBtn;
            ClientSize = new Size(677, 436);
            Controls.Add(cmpPanel);
            Name = "UnpaidPealFeesUI";
            Text = "Unpaid peal fees";

            this.Load += new EventHandler(this.UnpaidPealFeesUI_Load);
            cmpPanel.ResumeLayout(false);
            cmpPanel.PerformLayout();
            pnlSettings.ResumeLayout(false);
            pnlSettings.PerformLayout();
            ((ISupportInitialize)(this.yearSelector)).EndInit();
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs base disposal even when disposing components throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Components are released only on explicit disposal, not from the finalizer path.
                if (disposing)
                {
                    this.DisposeComponents();
                }
            }
            finally
            {
                // In finally so the form's handle and controls are always released.
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Hidden column holding the row id, used as the sort key column.
        /// </summary>
        protected DataGridViewTextBoxColumn idColumn;
        private DataGridViewTextBoxColumn pealNameColumn;
        private DataGridViewTextBoxColumn dateColumn;
        private DataGridViewTextBoxColumn FeePayerColumn;
        private DataGridViewTextBoxColumn paidColumn;
        private NumericUpDown yearSelector;
        private CheckBox enableYear;
        private DataGridViewTextBoxColumn owingColumn;
    }
}
