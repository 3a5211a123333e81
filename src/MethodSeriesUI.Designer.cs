namespace DucoUI
{
	partial class MethodSeriesUI
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button startBtn;
		private System.Windows.Forms.Button back10Btn;
		private System.Windows.Forms.Button nextBtn;
		private System.Windows.Forms.Button previousBtn;
		private System.Windows.Forms.Button forward10Btn;
		private System.Windows.Forms.Button endBtn;
		private System.Windows.Forms.Button addMethodBtn;
		private System.Windows.Forms.Button removeMethodBtn;
		private System.Windows.Forms.Button createNewSeriesButton;
		private System.Windows.Forms.Button editBtn;
		private System.Windows.Forms.Button saveBtn;
		private System.Windows.Forms.Button closeBtn;
		private System.Windows.Forms.Button statsBtn;
		private System.Windows.Forms.Button printBtn;
		private System.Windows.Forms.ComboBox seriesName;
		private System.Windows.Forms.NumericUpDown noOfMethods;
		private System.Windows.Forms.DataGridView dataGridView;
		private System.Windows.Forms.CheckBox singleOrder;
		private System.Windows.Forms.TextBox completedDateDisplay;
		private System.Windows.Forms.Label completedDateLbl;
		private System.Windows.Forms.Label noOfActualMethodsLbl;
		private System.Windows.Forms.ToolStripStatusLabel seriesIdLabel;
		private System.Windows.Forms.DataGridViewTextBoxColumn methodId;
		private System.Windows.Forms.DataGridViewCheckBoxColumn deleteColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn methodName;
		private System.Windows.Forms.DataGridViewTextBoxColumn rungDateColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn numberRungColumn;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodSeriesUI));
			System.Windows.Forms.Label nameLbl;
			System.Windows.Forms.Label noOfMethodsLbl;
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
			System.Windows.Forms.Panel panel1;
			System.Windows.Forms.Panel panel2;
			System.Windows.Forms.Panel panel3;
			System.Windows.Forms.StatusStrip statusStrip1;
			System.Windows.Forms.GroupBox groupBox1;
			System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
			this.seriesName = new System.Windows.Forms.ComboBox();
			this.noOfMethods = new System.Windows.Forms.NumericUpDown();
			this.completedDateDisplay = new System.Windows.Forms.TextBox();
			this.singleOrder = new System.Windows.Forms.CheckBox();
			this.closeBtn = new System.Windows.Forms.Button();
			this.saveBtn = new System.Windows.Forms.Button();
			this.statsBtn = new System.Windows.Forms.Button();
			this.printBtn = new System.Windows.Forms.Button();
			this.createNewSeriesButton = new System.Windows.Forms.Button();
			this.editBtn = new System.Windows.Forms.Button();
			this.startBtn = new System.Windows.Forms.Button();
			this.back10Btn = new System.Windows.Forms.Button();
			this.previousBtn = new System.Windows.Forms.Button();
			this.nextBtn = new System.Windows.Forms.Button();
			this.forward10Btn = new System.Windows.Forms.Button();
			this.endBtn = new System.Windows.Forms.Button();
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.methodId = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.deleteColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.methodName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.rungDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.numberRungColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.removeMethodBtn = new System.Windows.Forms.Button();
			this.addMethodBtn = new System.Windows.Forms.Button();
			this.seriesIdLabel = new System.Windows.Forms.ToolStripStatusLabel();
			nameLbl = new System.Windows.Forms.Label();
			this.noOfActualMethodsLbl = new System.Windows.Forms.Label();
			this.completedDateLbl = new System.Windows.Forms.Label();
			noOfMethodsLbl = new System.Windows.Forms.Label();
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			panel1 = new System.Windows.Forms.Panel();
			panel2 = new System.Windows.Forms.Panel();
			panel3 = new System.Windows.Forms.Panel();
			statusStrip1 = new System.Windows.Forms.StatusStrip();
			groupBox1 = new System.Windows.Forms.GroupBox();
			tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			tableLayoutPanel1.SuspendLayout();
			panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.noOfMethods)).BeginInit();
			panel2.SuspendLayout();
			panel3.SuspendLayout();
			statusStrip1.SuspendLayout();
			groupBox1.SuspendLayout();
			tableLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// nameLbl
			// 
			nameLbl.AutoSize = true;
			nameLbl.Location = new System.Drawing.Point(3, 6);
			nameLbl.Name = "nameLbl";
			nameLbl.Size = new System.Drawing.Size(35, 13);
			nameLbl.Text = "Name";
			// 
			// noOfActualMethodsLbl
			// 
			this.noOfActualMethodsLbl.AutoSize = true;
			this.noOfActualMethodsLbl.Location = new System.Drawing.Point(2, 2);
			nameLbl.Name = "noOfActualMethodsLbl";
			this.noOfActualMethodsLbl.Size = new System.Drawing.Size(35, 13);
			this.noOfActualMethodsLbl.Text = "Actual methods";
			this.noOfActualMethodsLbl.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
			// 
			// completedDateLbl
			// 
			this.completedDateLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.completedDateLbl.AutoSize = true;
			this.completedDateLbl.Location = new System.Drawing.Point(262, 5);
			this.completedDateLbl.Name = "completedDateLbl";
			this.completedDateLbl.Size = new System.Drawing.Size(57, 13);
			this.completedDateLbl.Text = "Completed";
			// 
			// noOfMethodsLbl
			// 
			noOfMethodsLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			noOfMethodsLbl.AutoSize = true;
			noOfMethodsLbl.Location = new System.Drawing.Point(298, 5);
			noOfMethodsLbl.Name = "noOfMethodsLbl";
			noOfMethodsLbl.Size = new System.Drawing.Size(76, 13);
			noOfMethodsLbl.Text = "No of methods";
			// 
			// statusStrip1
			// 
			statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.seriesIdLabel});
			statusStrip1.Location = new System.Drawing.Point(0, 124);
			statusStrip1.Name = "statusStrip1";
			statusStrip1.Size = new System.Drawing.Size(502, 22);
			statusStrip1.TabIndex = 20;
			statusStrip1.Text = "statusStrip1";
			// 
			// seriesIdLabel
			// 
			this.seriesIdLabel.Name = "seriesIdLabel";
			this.seriesIdLabel.Size = new System.Drawing.Size(456, 17);
			this.seriesIdLabel.Spring = true;
			this.seriesIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.seriesIdLabel.Click += new System.EventHandler(this.SeriesIdLabel_Click);
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(panel1, 0, 0);
			tableLayoutPanel1.Controls.Add(groupBox1, 0, 1);
			tableLayoutPanel1.Controls.Add(panel2, 0, 2);
			tableLayoutPanel1.Controls.Add(panel3, 0, 3);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 4;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
			tableLayoutPanel1.Size = new System.Drawing.Size(434, 273);
			// 
			// panel1
			// 
			panel1.Controls.Add(this.seriesName);
			panel1.Controls.Add(noOfMethodsLbl);
			panel1.Controls.Add(nameLbl);
			panel1.Controls.Add(this.noOfMethods);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(3, 3);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(428, 27);
			// 
			// seriesName
			// 
			this.seriesName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.seriesName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.seriesName.FormattingEnabled = true;
			this.seriesName.Location = new System.Drawing.Point(44, 3);
			this.seriesName.Name = "seriesName";
			this.seriesName.Size = new System.Drawing.Size(248, 21);
			this.seriesName.TabIndex = 1;
			this.seriesName.TextChanged += new System.EventHandler(this.SeriesName_TextChanged);
			// 
			// noOfMethods
			// 
			this.noOfMethods.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.noOfMethods.Location = new System.Drawing.Point(377, 3);
			this.noOfMethods.Name = "noOfMethods";
			this.noOfMethods.Size = new System.Drawing.Size(42, 20);
			this.noOfMethods.TabIndex = 2;
			this.noOfMethods.ValueChanged += new System.EventHandler(this.NoOfMethods_ValueChanged);
			// 
			// singleOrder
			// 
			this.singleOrder.AutoSize = true;
			this.singleOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.singleOrder.Location = new System.Drawing.Point(80, 3);
			this.singleOrder.Name = "noOfMethods";
			this.singleOrder.Size = new System.Drawing.Size(42, 20);
			this.singleOrder.TabIndex = 4;
			this.singleOrder.CheckedChanged += new System.EventHandler(this.SingleOrder_CheckedChanged);
			this.singleOrder.Text = "Single stage";
			this.singleOrder.Margin = new System.Windows.Forms.Padding(3, 3, 8, 3);
			// 
			// panel2
			// 
			panel2.Controls.Add(this.statsBtn);
			panel2.Controls.Add(this.printBtn);
			panel2.Controls.Add(this.completedDateDisplay);
			panel2.Controls.Add(this.completedDateLbl);
			panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			panel2.Location = new System.Drawing.Point(3, 212);
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size(428, 24);
			// 
			// completedDateDisplay
			// 
			this.completedDateDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.completedDateDisplay.Location = new System.Drawing.Point(325, 2);
			this.completedDateDisplay.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.completedDateDisplay.Name = "completedDateDisplay";
			this.completedDateDisplay.ReadOnly = true;
			this.completedDateDisplay.Size = new System.Drawing.Size(100, 20);
			this.completedDateDisplay.TabIndex = 19;
			// 
			// panel3
			// 
			panel3.Controls.Add(this.closeBtn);
			panel3.Controls.Add(this.saveBtn);
			panel3.Controls.Add(this.createNewSeriesButton);
			panel3.Controls.Add(this.editBtn);
			panel3.Controls.Add(this.startBtn);
			panel3.Controls.Add(this.back10Btn);
			panel3.Controls.Add(this.previousBtn);
			panel3.Controls.Add(this.nextBtn);
			panel3.Controls.Add(this.forward10Btn);
			panel3.Controls.Add(this.endBtn);
			panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			panel3.Location = new System.Drawing.Point(3, 242);
			panel3.Name = "panel3";
			panel3.Size = new System.Drawing.Size(428, 28);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Location = new System.Drawing.Point(350, 3);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(75, 23);
			this.closeBtn.TabIndex = 16;
			this.closeBtn.Text = "Close";
			this.closeBtn.UseVisualStyleBackColor = true;
			this.closeBtn.Click += new System.EventHandler(this.CloseBtn_Click);
			// 
			// saveBtn
			// 
			this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.saveBtn.Location = new System.Drawing.Point(275, 3);
			this.saveBtn.Name = "saveBtn";
			this.saveBtn.Size = new System.Drawing.Size(75, 23);
			this.saveBtn.TabIndex = 15;
			this.saveBtn.Text = "Save";
			this.saveBtn.UseVisualStyleBackColor = true;
			this.saveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
			// 
			// startBtn
			// 
			this.startBtn.AutoSize = true;
			this.startBtn.Location = new System.Drawing.Point(1, 3);
			this.startBtn.Name = "startBtn";
			this.startBtn.Size = new System.Drawing.Size(31, 23);
			this.startBtn.TabIndex = 7;
			this.startBtn.Text = "|<";
			this.startBtn.UseVisualStyleBackColor = true;
			this.startBtn.Click += new System.EventHandler(this.StartBtn_Click);
			// 
			// back10Btn
			// 
			this.back10Btn.Enabled = false;
			this.back10Btn.Location = new System.Drawing.Point(32, 3);
			this.back10Btn.Name = "back10Btn";
			this.back10Btn.Size = new System.Drawing.Size(31, 23);
			this.back10Btn.TabIndex = 8;
			this.back10Btn.Text = "<<";
			this.back10Btn.UseVisualStyleBackColor = true;
			this.back10Btn.Click += new System.EventHandler(this.Back10Btn_Click);
			// 
			// previousBtn
			// 
			this.previousBtn.Enabled = false;
			this.previousBtn.Location = new System.Drawing.Point(63, 3);
			this.previousBtn.Name = "previousBtn";
			this.previousBtn.Size = new System.Drawing.Size(31, 23);
			this.previousBtn.TabIndex = 9;
			this.previousBtn.Text = "<";
			this.previousBtn.UseVisualStyleBackColor = true;
			this.previousBtn.Click += new System.EventHandler(this.PreviousBtn_Click);
			// 
			// nextBtn
			// 
			this.nextBtn.Location = new System.Drawing.Point(106, 3);
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.Size = new System.Drawing.Size(31, 23);
			this.nextBtn.TabIndex = 10;
			this.nextBtn.Text = ">";
			this.nextBtn.UseVisualStyleBackColor = true;
			this.nextBtn.Click += new System.EventHandler(this.NextBtn_Click);
			// 
			// forward10Btn
			// 
			this.forward10Btn.Location = new System.Drawing.Point(137, 3);
			this.forward10Btn.Name = "forward10Btn";
			this.forward10Btn.Size = new System.Drawing.Size(31, 23);
			this.forward10Btn.TabIndex = 11;
			this.forward10Btn.Text = ">>";
			this.forward10Btn.UseVisualStyleBackColor = true;
			this.forward10Btn.Click += new System.EventHandler(this.Forward10Btn_Click);
			// 
			// endBtn
			// 
			this.endBtn.AutoSize = true;
			this.endBtn.Location = new System.Drawing.Point(168, 3);
			this.endBtn.Name = "endBtn";
			this.endBtn.Size = new System.Drawing.Size(31, 23);
			this.endBtn.TabIndex = 12;
			this.endBtn.Text = ">|";
			this.endBtn.UseVisualStyleBackColor = true;
			this.endBtn.Click += new System.EventHandler(this.EndBtn_Click);
			// 
			// statsBtn
			// 
			this.statsBtn.Location = new System.Drawing.Point(3, 2);
			this.statsBtn.Name = "statsBtn";
			this.statsBtn.Size = new System.Drawing.Size(75, 23);
			this.statsBtn.TabIndex = 17;
			this.statsBtn.Text = "Ringers";
			this.statsBtn.UseVisualStyleBackColor = true;
			this.statsBtn.Click += new System.EventHandler(this.StatsBtn_Click);
			// 
			// printBtn
			// 
			this.printBtn.Location = new System.Drawing.Point(83, 2);
			this.printBtn.Name = "printBtn";
			this.printBtn.Size = new System.Drawing.Size(75, 23);
			this.printBtn.TabIndex = 18;
			this.printBtn.Text = "Print";
			this.printBtn.UseVisualStyleBackColor = true;
			this.printBtn.Click += new System.EventHandler(this.PrintBtn_Click);
			// 
			// createNewSeriesButton
			// 
			this.createNewSeriesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.createNewSeriesButton.Location = new System.Drawing.Point(200, 3);
			this.createNewSeriesButton.Name = "createNewSeriesButton";
			this.createNewSeriesButton.Size = new System.Drawing.Size(75, 23);
			this.createNewSeriesButton.TabIndex = 14;
			this.createNewSeriesButton.Text = "New";
			this.createNewSeriesButton.UseVisualStyleBackColor = true;
			this.createNewSeriesButton.Click += new System.EventHandler(this.CreateNewSeriesButton_Click);
			// 
			// editBtn
			// 
			this.editBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.editBtn.Location = new System.Drawing.Point(275, 3);
			this.editBtn.Name = "editBtn";
			this.editBtn.Size = new System.Drawing.Size(75, 23);
			this.editBtn.TabIndex = 13;
			this.editBtn.Text = "Edit";
			this.editBtn.UseVisualStyleBackColor = true;
			this.editBtn.Click += new System.EventHandler(this.EditBtn_Click);
			// 
			// groupBox1
			// 
			groupBox1.Controls.Add(tableLayoutPanel2);
			groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			groupBox1.Location = new System.Drawing.Point(3, 36);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new System.Drawing.Size(428, 170);
			groupBox1.TabStop = false;
			groupBox1.Text = "Methods";
			// 
			// tableLayoutPanel2
			// 
			tableLayoutPanel2.ColumnCount = 4;
			tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			tableLayoutPanel2.Controls.Add(this.dataGridView, 0, 0);
			tableLayoutPanel2.Controls.Add(this.noOfActualMethodsLbl, 0, 1);
			tableLayoutPanel2.Controls.Add(this.singleOrder, 1, 1);
			tableLayoutPanel2.Controls.Add(this.removeMethodBtn, 3, 1);
			tableLayoutPanel2.Controls.Add(this.addMethodBtn, 2, 1);
			tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
			tableLayoutPanel2.Name = "tableLayoutPanel2";
			tableLayoutPanel2.RowCount = 2;
			tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			tableLayoutPanel2.Size = new System.Drawing.Size(422, 151);
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.methodId,
			this.deleteColumn,
			this.methodName,
			this.rungDateColumn,
			this.numberRungColumn});
			tableLayoutPanel2.SetColumnSpan(this.dataGridView, 4);
			this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridView.Location = new System.Drawing.Point(3, 3);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.ReadOnly = true;
			this.dataGridView.Size = new System.Drawing.Size(416, 117);
			this.dataGridView.TabIndex = 3;
			this.dataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView_CellDoubleClick);
			this.dataGridView.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DataGridView_ColumnHeaderMouseClick);
			// 
			// methodId
			// 
			this.methodId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.methodId.HeaderText = "Id";
			this.methodId.Name = "methodId";
			this.methodId.ReadOnly = true;
			this.methodId.Visible = false;
			// 
			// deleteColumn
			// 
			this.deleteColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.deleteColumn.HeaderText = "Delete";
			this.deleteColumn.Name = "deleteColumn";
			this.deleteColumn.ReadOnly = false;
			this.deleteColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.deleteColumn.Width = 44;
			// 
			// methodName
			// 
			this.methodName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.methodName.HeaderText = "Method";
			this.methodName.Name = "methodName";
			this.methodName.ReadOnly = true;
			this.methodName.Width = 68;
			// 
			// rungDateColumn
			// 
			this.rungDateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.rungDateColumn.HeaderText = "Date rung";
			this.rungDateColumn.Name = "rungDateColumn";
			this.rungDateColumn.ReadOnly = true;
			this.rungDateColumn.Width = 79;
			this.rungDateColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// numberRungColumn
			// 
			this.numberRungColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.numberRungColumn.HeaderText = "Number of peals";
			this.numberRungColumn.Name = "numberRungColumn";
			this.numberRungColumn.ReadOnly = true;
			this.numberRungColumn.Width = 79;
			this.numberRungColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// removeMethodBtn
			// 
			this.removeMethodBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.removeMethodBtn.AutoSize = true;
			this.removeMethodBtn.Location = new System.Drawing.Point(347, 126);
			this.removeMethodBtn.Name = "removeMethodBtn";
			this.removeMethodBtn.Size = new System.Drawing.Size(75, 22);
			this.removeMethodBtn.TabIndex = 6;
			this.removeMethodBtn.Text = "Remove";
			this.removeMethodBtn.UseVisualStyleBackColor = true;
			this.removeMethodBtn.Click += new System.EventHandler(this.RemoveMethodFromSeriesBtn_Click);
			// 
			// addMethodBtn
			// 
			this.addMethodBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.addMethodBtn.AutoSize = true;
			this.addMethodBtn.Location = new System.Drawing.Point(272, 126);
			this.addMethodBtn.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.addMethodBtn.Name = "addBtn";
			this.addMethodBtn.Size = new System.Drawing.Size(75, 22);
			this.addMethodBtn.TabIndex = 5;
			this.addMethodBtn.Text = "Add";
			this.addMethodBtn.UseVisualStyleBackColor = true;
			this.addMethodBtn.Click += new System.EventHandler(this.AddMethodToSeriesBtn_Click);
			// 
			// MethodSeriesUI
			// 
			this.AcceptButton = this.saveBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeBtn;
			this.ClientSize = new System.Drawing.Size(482, 303);
			this.Controls.Add(statusStrip1);
			this.Controls.Add(tableLayoutPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(482, 303);
			this.Name = "MethodSeriesUI";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Method Series";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ClosingEvent);
			this.Load += new System.EventHandler(this.MethodSeriesUI_Load);
			tableLayoutPanel1.ResumeLayout(false);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.noOfMethods)).EndInit();
			panel2.ResumeLayout(false);
			statusStrip1.ResumeLayout(false);
			panel2.PerformLayout();
			panel3.ResumeLayout(false);
			groupBox1.ResumeLayout(false);
			tableLayoutPanel2.ResumeLayout(false);
			tableLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
