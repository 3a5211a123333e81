using System;
using System.Windows.Forms;

namespace DucoUI
{
    partial class PrintPealsUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toSelector = new System.Windows.Forms.NumericUpDown();
            this.fromSelector = new System.Windows.Forms.NumericUpDown();
            this.toLbl = new System.Windows.Forms.Label();
            this.allCheckBox = new System.Windows.Forms.CheckBox();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.closeBtn = new System.Windows.Forms.Button();
            this.printBtn = new System.Windows.Forms.Button();
            this.includeWithdrawn = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.GroupBox pealsGrpBox = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label fromLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.StatusStrip statusStrip1 = new System.Windows.Forms.StatusStrip();
            pealsGrpBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromSelector)).BeginInit();
            statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pealsGrpBox
            // 
            pealsGrpBox.AutoSize = true;
            pealsGrpBox.Controls.Add(this.includeWithdrawn);
            pealsGrpBox.Controls.Add(this.toSelector);
            pealsGrpBox.Controls.Add(this.fromSelector);
            pealsGrpBox.Controls.Add(this.toLbl);
            pealsGrpBox.Controls.Add(fromLbl);
            pealsGrpBox.Controls.Add(this.allCheckBox);
            pealsGrpBox.Location = new System.Drawing.Point(9, 9);
            pealsGrpBox.Margin = new System.Windows.Forms.Padding(3, 3, 9, 3);
            pealsGrpBox.Name = "pealsGrpBox";
            pealsGrpBox.Size = new System.Drawing.Size(220, 112);
            pealsGrpBox.TabIndex = 0;
            pealsGrpBox.TabStop = false;
            pealsGrpBox.Text = "Peals";
            // 
            // toSelector
            // 
            this.toSelector.Location = new System.Drawing.Point(141, 43);
            this.toSelector.Name = "toSelector";
            this.toSelector.Size = new System.Drawing.Size(67, 20);
            this.toSelector.TabIndex = 4;
            // 
            // fromSelector
            // 
            this.fromSelector.Location = new System.Drawing.Point(42, 42);
            this.fromSelector.Name = "fromSelector";
            this.fromSelector.Size = new System.Drawing.Size(67, 20);
            this.fromSelector.TabIndex = 2;
            // 
            // toLbl
            // 
            this.toLbl.AutoSize = true;
            this.toLbl.Location = new System.Drawing.Point(115, 45);
            this.toLbl.Name = "toLbl";
            this.toLbl.Size = new System.Drawing.Size(20, 13);
            this.toLbl.TabIndex = 3;
            this.toLbl.Text = "To";
            // 
            // fromLbl
            // 
            fromLbl.AutoSize = true;
            fromLbl.Location = new System.Drawing.Point(6, 45);
            fromLbl.Name = "fromLbl";
            fromLbl.Size = new System.Drawing.Size(30, 13);
            fromLbl.TabIndex = 1;
            fromLbl.Text = "From";
            // 
            // allCheckBox
            // 
            this.allCheckBox.AutoSize = true;
            this.allCheckBox.Location = new System.Drawing.Point(44, 19);
            this.allCheckBox.Name = "allCheckBox";
            this.allCheckBox.Size = new System.Drawing.Size(65, 17);
            this.allCheckBox.TabIndex = 0;
            this.allCheckBox.Text = "All peals";
            this.allCheckBox.UseVisualStyleBackColor = true;
            this.allCheckBox.CheckedChanged += new System.EventHandler(this.allCheckBox_CheckedChanged);
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar});
            statusStrip1.Location = new System.Drawing.Point(0, 157);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(238, 22);
            statusStrip1.TabIndex = 4;
            statusStrip1.Text = "statusStrip1";
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // closeBtn
            // 
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.Location = new System.Drawing.Point(154, 127);
            this.closeBtn.Margin = new System.Windows.Forms.Padding(3, 3, 3, 31);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.TabIndex = 2;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // printBtn
            // 
            this.printBtn.Location = new System.Drawing.Point(69, 127);
            this.printBtn.Margin = new System.Windows.Forms.Padding(3, 3, 3, 31);
            this.printBtn.Name = "printBtn";
            this.printBtn.Size = new System.Drawing.Size(75, 23);
            this.printBtn.TabIndex = 1;
            this.printBtn.Text = "Print";
            this.printBtn.UseVisualStyleBackColor = true;
            this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
            // 
            // includeWithdrawn
            // 
            this.includeWithdrawn.AutoSize = true;
            this.includeWithdrawn.Location = new System.Drawing.Point(44, 69);
            this.includeWithdrawn.Name = "includeWithdrawn";
            this.includeWithdrawn.Size = new System.Drawing.Size(112, 17);
            this.includeWithdrawn.TabIndex = 5;
            this.includeWithdrawn.Text = "Include withdrawn";
            this.includeWithdrawn.UseVisualStyleBackColor = true;
            // 
            // PrintPealsUI
            // 
            this.AcceptButton = this.printBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.closeBtn;
            this.ClientSize = new System.Drawing.Size(238, 179);
            this.Controls.Add(statusStrip1);
            this.Controls.Add(pealsGrpBox);
            this.Controls.Add(this.printBtn);
            this.Controls.Add(this.closeBtn);
            this.MaximizeBox = false;
            this.Name = "PrintPealsUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Print peals";
            this.Load += new System.EventHandler(this.PrintPealsUI_Load);
            pealsGrpBox.ResumeLayout(false);
            pealsGrpBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromSelector)).EndInit();
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        
        private System.Windows.Forms.Button  closeBtn;
        private System.Windows.Forms.Button  printBtn;
        private System.Windows.Forms.CheckBox  allCheckBox;
        private System.Windows.Forms.NumericUpDown  toSelector;
        private System.Windows.Forms.NumericUpDown  fromSelector;
        private System.Windows.Forms.Label  toLbl;
        private System.Windows.Forms.CheckBox  includeWithdrawn;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
    }
}
