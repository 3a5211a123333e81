/*
 * Collects the options for an association report and prints or previews it through one shared
 * PrintDocument. Choosing a year or editing the extra ids runs fieldsUpdated, which parses the ids
 * into additionalPealIds, drops any built report and shows the performance count. Print and
 * preview attach printAssociationReport and clearReport to the document. The first page of a run
 * builds a PrintAssociationReportUtil from the current settings, and the rest of the run reuses
 * it. When the run ends, the util is dropped and the document is replaced with a fresh one.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Duco;


namespace DucoUI

{
	public partial class AssociationReportOptions : Form
	{
        protected ToolStripStatusLabel statusLabel;
        protected TextBox numberingStart;
        protected ListBox reportYear;
        protected TextBox extraPealIds;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// When null, the next PrintPage builds a new report from the form's current settings.
        /// </summary>
        protected PrintAssociationReportUtil printAssociationReportUtil = null;
        protected DatabaseManager database;
        protected ErrorProvider errorProvider1;
        protected NumericUpDown fontSize;
        protected AssociationIdList additionalPealIds = new AssociationIdList();
        protected NumericUpDown columnCount;
        /// <summary>
        /// Reused across print and preview until clearReport swaps it for a fresh document after a
        /// print or preview ends.
        /// </summary>
        protected PrintDocument document;
        protected NumericUpDown columnSpacing;
        protected ComboBox fontSelector;

        public AssociationReportOptions(DatabaseManager newDatabase)
        {
            this.database = newDatabase;
            InitializeComponent();
            // Runs after InitializeComponent because it fills controls that must already exist;
            // selecting the last year raises SelectedIndexChanged, so fieldsUpdated sets the
            // status text. With no dated performances the index stays -1 and nothing is selected.
            SetDefaults();
            this.document = new PrintDocument();
            // Margins are in hundredths of an inch, so each side gets 0.24 inch.
            this.document.DefaultPageSettings.Margins = new Margins(24, 24, 24, 24);
        }
		

        /// <summary>
        /// Lists the installed fonts, choosing Tahoma where there is one, and the years of the
        /// performances, choosing the latest.
        /// </summary>
        protected unsafe void SetDefaults()
        {
            string[] fonts = FontFamily.Families.Select(family => family.Name).ToArray();
            fontSelector.Items.AddRange(fonts);
            fontSelector.Text = fonts.Contains("Tahoma") ? "Tahoma" : FontFamily.GenericSansSerif.Name;
            // Years are sorted as numbers, not text, so 999 comes before 2001.
            reportYear.Items.AddRange(database.Database()->Data.Peals.Bodies<PealData>().Where(peal => peal.date.Valid()).Select(peal => peal.date.year.ToString()).Distinct().OrderBy(year => int.Parse(year)).ToArray());
            reportYear.SelectedIndex = reportYear.Items.Count - 1;
        }

        /// <summary>Reads the extra peal ids; the next print or preview builds the report afresh, and the status tells how many performances it holds.</summary>
        protected unsafe void fieldsUpdated(object sender, EventArgs e)
        {
            additionalPealIds.Data.Clear();
            // Pieces that are not numbers are skipped, so "12, x,7" gives 12 and 7; empty text
            // gives an empty list, and a repeated id is added twice.
            foreach (string id in extraPealIds.Text.Split(','))
            {
                uint pealId;
                if (uint.TryParse(id.Trim(), out pealId))
                {
                    additionalPealIds.Data.Add(pealId);
                }
            }
            printAssociationReportUtil = null;
            uint year;
            // If the year text does not parse, the count is 0 and the label reads 0 with the
            // plural "s".
            int count = uint.TryParse(reportYear.Text, out year) ? PrintAssociationReportUtil.PealIds(database.Database()->Data, year, additionalPealIds.Data).Count : 0;
            statusLabel.Text = count + " " + database.PerformanceString(false) + (count == 1 ? "" : "s");
        }

		protected void closeBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected void printBtn_Click(object sender, EventArgs e)
        {
            var printDialog = new PrintDialog();
            printDialog.UseEXDialog = true;
            printDialog.AllowSomePages = true;
            printDialog.Document = document;
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                // Clears the built report after printing so the next preview or print rebuilds it
                // from the current settings on a fresh document.
                printDialog.Document.PrintPage += this.printAssociationReport;
                printDialog.Document.EndPrint += this.clearReport;
                printDialog.Document.Print();
            }
        }

        protected void printPreviewBtn_Click(object sender, EventArgs e)
        {
            var printDialog = new PrintPreviewDialog();
            printDialog.Icon = this.Icon;
            // Handlers are added on every click; clearReport then replaces the document, so they
            // never pile up on the document that is reused.
            printDialog.Document = this.document;
            printDialog.Document.PrintPage += this.printAssociationReport;
            printDialog.Document.EndPrint += this.clearReport;

            printDialog.ShowDialog();
        }

        protected void pageSetupBtn_Click(object sender, EventArgs e)
        {
            PageSetupDialog PageSetupDlg = new PageSetupDialog();

            // The dialog edits the live document's page settings, and clearReport carries them
            // over to the next document.
            PageSetupDlg.PageSettings = this.document.DefaultPageSettings;
            PageSetupDlg.EnableMetric = true;
            PageSetupDlg.ShowNetwork = false;

            PageSetupDlg.ShowDialog();
        }

        protected void numberingStart_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            long newValue = 4294967295L;
            if (numberingStart.Text.Length > 0)
            {
                // Empty text is never rejected; only text that is not a whole number cancels,
                // which keeps focus in the box.
                e.Cancel = !long.TryParse(((TextBox)sender).Text, out newValue);
            }
            if (e.Cancel)
            {
                var currentText = numberingStart.Text;
                var tempString = String.Format("Cannot convert {0} to number", currentText);
                errorProvider1.SetError(numberingStart, tempString);
            }
        }

        protected void numberingStart_Validated(object sender, EventArgs e)
        {
            // Clears the error icon once the text passes validation.
            errorProvider1.SetError(numberingStart, "");
        }

        /// <summary>
        /// Only the year list and the extra ids box are wired to fieldsUpdated; Close skips
        /// validation, so the form can be closed while the numbering box is invalid.
        /// </summary>
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssociationReportOptions));
            this.fontSelector = new ComboBox();
            this.columnSpacing = new NumericUpDown();
            this.fontSize = new NumericUpDown();
            this.columnCount = new NumericUpDown();
            this.reportYear = new ListBox();
            this.numberingStart = new TextBox();
            this.extraPealIds = new TextBox();
            this.statusLabel = new ToolStripStatusLabel();
            this.errorProvider1 = new ErrorProvider(this.components);
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
            Button closeBtn = new Button();
            Button previewBtn = new Button();
            Button printBtn = new Button();
            GroupBox groupBox1 = new GroupBox();
            Label fontLbl = new Label();
            Label columSpacingLabel = new Label();
            Label fontSizeLabel = new Label();
            Label NoOfColumnsLabel = new Label();
            GroupBox groupBox2 = new GroupBox();
            Label yearLabel = new Label();
            Label numberingLabel = new Label();
            Label extraIdsLabel = new Label();
            ToolTip toolTip1 = new ToolTip(this.components);
            StatusStrip statusStrip1 = new StatusStrip();
            Button pageSetupButton = new Button();
            tableLayoutPanel1.SuspendLayout();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnCount)).BeginInit();
            groupBox2.SuspendLayout();
            statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(closeBtn, 3, 3);
            tableLayoutPanel1.Controls.Add(previewBtn, 0, 3);
            tableLayoutPanel1.Controls.Add(printBtn, 1, 3);
            tableLayoutPanel1.Controls.Add(groupBox1, 0, 1);
            tableLayoutPanel1.Controls.Add(groupBox2, 0, 0);
            tableLayoutPanel1.Controls.Add(pageSetupButton, 2, 3);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 21);
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(519, 247);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // closeBtn
            // 
            closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            closeBtn.CausesValidation = false;
            closeBtn.Location = new System.Drawing.Point(441, 200);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 23);
            closeBtn.TabIndex = 6;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new System.EventHandler(closeBtn_Click);
            // 
            // previewBtn
            // 
            previewBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            previewBtn.Location = new System.Drawing.Point(3, 200);
            previewBtn.Name = "previewBtn";
            previewBtn.Size = new System.Drawing.Size(75, 23);
            previewBtn.TabIndex = 3;
            previewBtn.Text = "Preview";
            previewBtn.UseVisualStyleBackColor = true;
            previewBtn.Click += new System.EventHandler(printPreviewBtn_Click);
            // 
            // printBtn
            // 
            printBtn.Location = new System.Drawing.Point(84, 200);
            printBtn.Name = "printBtn";
            printBtn.Size = new System.Drawing.Size(75, 23);
            printBtn.TabIndex = 4;
            printBtn.Text = "Print";
            printBtn.UseVisualStyleBackColor = true;
            printBtn.Click += new System.EventHandler(printBtn_Click);
            // 
            // groupBox1
            // 
            groupBox1.AutoSize = true;
            groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.SetColumnSpan(groupBox1, 4);
            groupBox1.Controls.Add(fontLbl);
            groupBox1.Controls.Add(this.fontSelector);
            groupBox1.Controls.Add(this.columnSpacing);
            groupBox1.Controls.Add(columSpacingLabel);
            groupBox1.Controls.Add(fontSizeLabel);
            groupBox1.Controls.Add(this.fontSize);
            groupBox1.Controls.Add(NoOfColumnsLabel);
            groupBox1.Controls.Add(this.columnCount);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(3, 109);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(513, 85);
            groupBox1.TabIndex = 2;
            groupBox1.TabStop = false;
            groupBox1.Text = "Settings";
            // 
            // fontLbl
            // 
            fontLbl.AutoSize = true;
            fontLbl.Location = new System.Drawing.Point(30, 48);
            fontLbl.Name = "fontLbl";
            fontLbl.Size = new System.Drawing.Size(31, 13);
            fontLbl.TabIndex = 14;
            fontLbl.Text = "Font:";
            fontLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fontSelector
            // 
            this.fontSelector.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.fontSelector.FormattingEnabled = true;
            this.fontSelector.Location = new System.Drawing.Point(67, 45);
            this.fontSelector.Name = "fontSelector";
            this.fontSelector.Size = new System.Drawing.Size(190, 21);
            this.fontSelector.TabIndex = 3;
            // 
            // columnSpacing
            // 
            this.columnSpacing.Location = new System.Drawing.Point(355, 45);
            this.columnSpacing.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.columnSpacing.Name = "columnSpacing";
            this.columnSpacing.Size = new System.Drawing.Size(55, 20);
            this.columnSpacing.TabIndex = 4;
            this.columnSpacing.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // columSpacingLabel
            // 
            columSpacingLabel.AutoSize = true;
            columSpacingLabel.Location = new System.Drawing.Point(264, 47);
            columSpacingLabel.Name = "columSpacingLabel";
            columSpacingLabel.Size = new System.Drawing.Size(85, 13);
            columSpacingLabel.TabIndex = 11;
            columSpacingLabel.Text = "Column spacing:";
            // 
            // fontSizeLabel
            // 
            fontSizeLabel.AutoSize = true;
            fontSizeLabel.Location = new System.Drawing.Point(9, 21);
            fontSizeLabel.Name = "fontSizeLabel";
            fontSizeLabel.Size = new System.Drawing.Size(52, 13);
            fontSizeLabel.TabIndex = 8;
            fontSizeLabel.Text = "Font size:";
            fontSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fontSize
            // 
            this.fontSize.DecimalPlaces = 1;
            this.fontSize.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.fontSize.Location = new System.Drawing.Point(67, 19);
            this.fontSize.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.fontSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.fontSize.Name = "fontSize";
            this.fontSize.Size = new System.Drawing.Size(45, 20);
            this.fontSize.TabIndex = 1;
            toolTip1.SetToolTip(this.fontSize, "Report font size");
            this.fontSize.Value = new decimal(new int[] {
            110,
            0,
            0,
            65536});
            // 
            // NoOfColumnsLabel
            // 
            NoOfColumnsLabel.AutoSize = true;
            NoOfColumnsLabel.Location = new System.Drawing.Point(268, 21);
            NoOfColumnsLabel.Name = "NoOfColumnsLabel";
            NoOfColumnsLabel.Size = new System.Drawing.Size(81, 13);
            NoOfColumnsLabel.TabIndex = 9;
            NoOfColumnsLabel.Text = "No. of columns:";
            NoOfColumnsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // columnCount
            // 
            this.columnCount.Location = new System.Drawing.Point(355, 19);
            this.columnCount.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.columnCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.columnCount.Name = "columnCount";
            this.columnCount.Size = new System.Drawing.Size(52, 20);
            this.columnCount.TabIndex = 2;
            this.columnCount.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // groupBox2
            // 
            tableLayoutPanel1.SetColumnSpan(groupBox2, 4);
            groupBox2.Controls.Add(yearLabel);
            groupBox2.Controls.Add(this.reportYear);
            groupBox2.Controls.Add(this.numberingStart);
            groupBox2.Controls.Add(numberingLabel);
            groupBox2.Controls.Add(extraIdsLabel);
            groupBox2.Controls.Add(this.extraPealIds);
            groupBox2.Dock = DockStyle.Fill;
            groupBox2.Location = new System.Drawing.Point(3, 3);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(513, 100);
            groupBox2.TabIndex = 1;
            groupBox2.TabStop = false;
            groupBox2.Text = "Data selection";
            // 
            // yearLabel
            // 
            yearLabel.AutoSize = true;
            yearLabel.Location = new System.Drawing.Point(9, 21);
            yearLabel.Name = "yearLabel";
            yearLabel.Size = new System.Drawing.Size(65, 13);
            yearLabel.TabIndex = 3;
            yearLabel.Text = "Report year:";
            yearLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // reportYear
            // 
            this.reportYear.FormatString = "N0";
            this.reportYear.FormattingEnabled = true;
            this.reportYear.Location = new System.Drawing.Point(80, 16);
            this.reportYear.Name = "reportYear";
            this.reportYear.Size = new System.Drawing.Size(75, 69);
            this.reportYear.TabIndex = 1;
            toolTip1.SetToolTip(this.reportYear, "Enter the year for the report - the entire year will be printed");
            this.reportYear.SelectedIndexChanged += new System.EventHandler(fieldsUpdated);
            // 
            // numberingStart
            // 
            this.numberingStart.Location = new System.Drawing.Point(263, 18);
            this.numberingStart.Margin = new System.Windows.Forms.Padding(3, 9, 20, 3);
            this.numberingStart.Name = "numberingStart";
            this.numberingStart.Size = new System.Drawing.Size(58, 20);
            this.numberingStart.TabIndex = 2;
            toolTip1.SetToolTip(this.numberingStart, "For peals in the year chosen, start the peal numbering at this number, if empty u" +
        "ses the peal number in the database.");
            this.numberingStart.Validating += new System.ComponentModel.CancelEventHandler(numberingStart_Validating);
            this.numberingStart.Validated += new System.EventHandler(numberingStart_Validated);
            // 
            // numberingLabel
            // 
            numberingLabel.AutoSize = true;
            numberingLabel.Location = new System.Drawing.Point(161, 21);
            numberingLabel.Name = "numberingLabel";
            numberingLabel.Size = new System.Drawing.Size(96, 13);
            numberingLabel.TabIndex = 6;
            numberingLabel.Text = "Start numbering at:";
            numberingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // extraIdsLabel
            // 
            extraIdsLabel.AutoSize = true;
            extraIdsLabel.Location = new System.Drawing.Point(184, 65);
            extraIdsLabel.Name = "extraIdsLabel";
            extraIdsLabel.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            extraIdsLabel.Size = new System.Drawing.Size(73, 17);
            extraIdsLabel.TabIndex = 4;
            extraIdsLabel.Text = "Extra peal ids:";
            extraIdsLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            toolTip1.SetToolTip(extraIdsLabel, "List the extra peals that need to be printed in addition to the year above. Seper" +
        "ate each peal id with a comma.");
            // 
            // extraPealIds
            // 
            this.extraPealIds.Location = new System.Drawing.Point(263, 65);
            this.extraPealIds.Name = "extraPealIds";
            this.extraPealIds.Size = new System.Drawing.Size(242, 20);
            this.extraPealIds.TabIndex = 3;
            toolTip1.SetToolTip(this.extraPealIds, "Extra peals to be printed in the report. They\'ll be printed without IDs and they\'" +
        "ll be printed in date order. List them with a comma between each id.");
            this.extraPealIds.TextChanged += new System.EventHandler(this.fieldsUpdated);
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.statusLabel});
            statusStrip1.Location = new System.Drawing.Point(0, 225);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(519, 22);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // pageSetupButton
            // 
            pageSetupButton.Location = new System.Drawing.Point(360, 200);
            pageSetupButton.Name = "pageSetupButton";
            pageSetupButton.Size = new System.Drawing.Size(75, 23);
            pageSetupButton.TabIndex = 5;
            pageSetupButton.Text = "Page Setup";
            pageSetupButton.UseVisualStyleBackColor = true;
            pageSetupButton.Click += new System.EventHandler(pageSetupBtn_Click);
            // 
            // AssociationReportOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(519, 247);
            this.Controls.Add(statusStrip1);
            this.Controls.Add(tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AssociationReportOptions";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Association report options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(AssociationReportOptions_FormClosing);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.columnSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnCount)).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected void printAssociationReport(Object sender, PrintPageEventArgs args)
        {
            if (printAssociationReportUtil == null)
            {
                printAssociationReportUtil = new PrintAssociationReportUtil(
                    database, args, (float)this.fontSize.Value, Decimal.ToInt32(this.columnCount.Value), (float)this.columnSpacing.Value, fontSelector.Text);

                // Empty text leaves -1, which the uint cast makes 4294967295; text that does not
                // parse makes TryParse write 0.
                var startNumber = -1;
                if (this.numberingStart.Text.Length > 0)
                {
                    int.TryParse(this.numberingStart.Text, out startNumber);
                }

                var year = -1;
                // A year that does not parse becomes 0 and skips FindPeals.
                if(int.TryParse(this.reportYear.Text, out year) && year != -1)
                {
                    printAssociationReportUtil.FindPeals((uint)year, additionalPealIds, (uint)startNumber);
                }
            }
            // Runs for every page, using the report built on the first page of the run.
            printAssociationReportUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
        }

        protected void clearReport(Object sender, PrintEventArgs args)
        {
            this.printAssociationReportUtil = null;

            var oldDocument = document;
            // The new document keeps the printer and page settings but has no handlers attached.
            this.document = new PrintDocument
            {
                PrinterSettings = oldDocument.PrinterSettings,
                DefaultPageSettings = oldDocument.DefaultPageSettings,
            };
        }

        protected void AssociationReportOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is never cancelled, even while numberingStart has failed validation.
            e.Cancel = false;
        }
    }
}
