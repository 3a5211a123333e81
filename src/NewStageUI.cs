/*
 * A dialog for choosing a number of bells (3 to 24, starting at 4) and typing a stage name for it,
 * which it adds through the database manager. The Add handler first asks the manager whether a
 * name already exists for that number. If one does, it shows an error and leaves the dialog open.
 * Otherwise it adds the typed name and closes. Enter and Escape act as Add and Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DucoUI
{
	public class NewStageUI : System.Windows.Forms.Form
	{
        private System.ComponentModel.Container components;
		private System.Windows.Forms.Button addBtn;
        private NumericUpDown noOfBellsEditor;
        private TextBox stageNameEditor;
        private DatabaseManager database;

        public NewStageUI(DatabaseManager theManager)
        {
            //
            // Required for Windows Form Designer support
            //
            database = theManager;
            InitializeComponent();

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
	            if( disposing )
	                        {
	                            if (components != null) 
	                            {
	                                components.Dispose();
	                            }
	                        }
	            base.Dispose( disposing );
	        }

		protected void addBtn_Click(object sender, System.EventArgs e)
		{
            UInt32 theNumber;
            string theName = "";
            // Minimum and Maximum keep Value between 3 and 24, so neither the Int16 conversion nor
            // the cast to UInt32 can go out of range.
            theNumber = (UInt32)Convert.ToInt16(noOfBellsEditor.Value);
            if (database.FindOrderName(theNumber, ref theName))
            {
                MessageBox.Show(this, "An order name for this number of bells already exists",
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The text is used exactly as typed: an empty or blank name is not rejected here.
                theName = stageNameEditor.Text;
                // The order matters: a failure is reported before the dialog closes.
                if (!database.AddOrderName(theNumber, ref theName))
                {
                    MessageBox.Show(this, "Could not create order name",
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The dialog closes whether or not AddOrderName succeeded.
                Close();
            }
        }
		protected void cancelBtn_Click(object sender, System.EventArgs e)
		{
            Close();
		}

        protected void NewStageUI_Load(object sender, System.EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.addBtn = new System.Windows.Forms.Button();
            Button cancelBtn = new System.Windows.Forms.Button();
            this.noOfBellsEditor = new System.Windows.Forms.NumericUpDown();
            this.stageNameEditor = new System.Windows.Forms.TextBox();
            Label label1 = new System.Windows.Forms.Label();
            Label label2 = new System.Windows.Forms.Label();
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.noOfBellsEditor)).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelBtn
            // 
            cancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(205, 56);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(75, 23);
            cancelBtn.TabIndex = 5;
            cancelBtn.Text = "Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Location = new Point(10, 7);
            label1.Margin = new Padding(3, 7, 3, 0);
            label1.Name = "label1";
            label1.Size = new Size(57, 13);
            label1.TabIndex = 0;
            label1.Text = "No of bells";
            // 
            // label2
            // 
            label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Location = new Point(3, 33);
            label2.Margin = new Padding(3, 7, 3, 0);
            label2.Name = "label2";
            label2.Size = new Size(64, 13);
            label2.TabIndex = 2;
            label2.Text = "Stage name";
            // 
            // addBtn
            // 
            this.addBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.addBtn.Location = new System.Drawing.Point(124, 56);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(75, 23);
            this.addBtn.TabIndex = 4;
            this.addBtn.Text = "Add";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // noOfBellsEditor
            // 
            this.noOfBellsEditor.Dock = DockStyle.Fill;
            this.noOfBellsEditor.Location = new System.Drawing.Point(73, 3);
            this.noOfBellsEditor.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.noOfBellsEditor.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.noOfBellsEditor.Name = "noOfBellsEditor";
            this.noOfBellsEditor.Size = new System.Drawing.Size(126, 20);
            this.noOfBellsEditor.TabIndex = 1;
            this.noOfBellsEditor.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // stageNameEditor
            // 
            tableLayoutPanel1.SetColumnSpan(this.stageNameEditor, 2);
            this.stageNameEditor.Dock = DockStyle.Fill;
            this.stageNameEditor.Location = new System.Drawing.Point(73, 29);
            this.stageNameEditor.Name = "stageNameEditor";
            this.stageNameEditor.Size = new System.Drawing.Size(207, 20);
            this.stageNameEditor.TabIndex = 3;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(this.addBtn, 1, 2);
            tableLayoutPanel1.Controls.Add(label2, 0, 1);
            tableLayoutPanel1.Controls.Add(cancelBtn, 2, 2);
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(this.stageNameEditor, 1, 1);
            tableLayoutPanel1.Controls.Add(this.noOfBellsEditor, 1, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(283, 82);
            tableLayoutPanel1.TabIndex = 6;
            // 
            // NewStageUI
            // 
            this.AcceptButton = this.addBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = cancelBtn;
            this.ClientSize = new System.Drawing.Size(283, 82);
            this.Controls.Add(tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(299, 121);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(299, 121);
            this.Name = "NewStageUI";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "New stage";
            this.Load += new System.EventHandler(this.NewStageUI_Load);
            ((System.ComponentModel.ISupportInitialize)(this.noOfBellsEditor)).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
