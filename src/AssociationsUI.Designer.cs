namespace DucoUI
{
    partial class AssociationsUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptionsAttribute()]
        protected override unsafe void Dispose([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean @disposing)
        {
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssociationsUI));
            this.numberOfObjectsLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.nameEditor = new System.Windows.Forms.TextBox();
            this.notesEditor = new System.Windows.Forms.RichTextBox();
            this.pealbaseEditor = new System.Windows.Forms.TextBox();
            this.openBtn = new System.Windows.Forms.Button();
            this.linkedAssociations = new System.Windows.Forms.CheckedListBox();
            this.saveBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.editBtn = new System.Windows.Forms.Button();
            this.endBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.forward10Btn = new System.Windows.Forms.Button();
            this.startBtn = new System.Windows.Forms.Button();
            this.forwardBtn = new System.Windows.Forms.Button();
            this.back10Btn = new System.Windows.Forms.Button();
            this.backBtn = new System.Windows.Forms.Button();
            this.statisticsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.StatusStrip statusStrip1 = new System.Windows.Forms.StatusStrip();
            System.Windows.Forms.Label nameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.TabControl associationDetails = new System.Windows.Forms.TabControl();
            System.Windows.Forms.TabPage detailsPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Label notesLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.TabPage referencesTab = new System.Windows.Forms.TabPage();
            System.Windows.Forms.GroupBox pealbaseGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.TabPage linksTab = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TableLayoutPanel linkedAssociationsLayout = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TextBox linkedDescriptionLbl = new System.Windows.Forms.TextBox();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.MenuStrip menuStrip1 = new System.Windows.Forms.MenuStrip();
            statusStrip1.SuspendLayout();
            associationDetails.SuspendLayout();
            detailsPage.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            referencesTab.SuspendLayout();
            pealbaseGroup.SuspendLayout();
            linksTab.SuspendLayout();
            linkedAssociationsLayout.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // numberOfObjectsLbl
            // 
            this.numberOfObjectsLbl.Name = "numberOfObjectsLbl";
            this.numberOfObjectsLbl.Size = new System.Drawing.Size(422, 17);
            this.numberOfObjectsLbl.Spring = true;
            this.numberOfObjectsLbl.Text = "1/1";
            this.numberOfObjectsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nameEditor
            // 
            this.nameEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameEditor.Location = new System.Drawing.Point(44, 3);
            this.nameEditor.Name = "nameEditor";
            this.nameEditor.ReadOnly = true;
            this.nameEditor.Size = new System.Drawing.Size(370, 20);
            this.nameEditor.TabIndex = 4;
            this.nameEditor.TextChanged += new System.EventHandler(this.nameEditor_TextChanged);
            // 
            // notesEditor
            // 
            this.notesEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesEditor.Location = new System.Drawing.Point(44, 29);
            this.notesEditor.Name = "notesEditor";
            this.notesEditor.ReadOnly = true;
            this.notesEditor.Size = new System.Drawing.Size(370, 104);
            this.notesEditor.TabIndex = 6;
            this.notesEditor.Text = "";
            // 
            // pealbaseEditor
            // 
            this.pealbaseEditor.Location = new System.Drawing.Point(6, 19);
            this.pealbaseEditor.Name = "pealbaseEditor";
            this.pealbaseEditor.ReadOnly = true;
            this.pealbaseEditor.Size = new System.Drawing.Size(307, 20);
            this.pealbaseEditor.TabIndex = 2;
            this.pealbaseEditor.TextChanged += new System.EventHandler(this.pealbaseEditor_TextChanged);
            // 
            // openBtn
            // 
            this.openBtn.Location = new System.Drawing.Point(238, 45);
            this.openBtn.Name = "openBtn";
            this.openBtn.Size = new System.Drawing.Size(75, 23);
            this.openBtn.TabIndex = 3;
            this.openBtn.Text = "Open";
            this.openBtn.UseVisualStyleBackColor = true;
            this.openBtn.Click += new System.EventHandler(this.openBtn_Click);
            // 
            // linkedAssociations
            // 
            this.linkedAssociations.CheckOnClick = true;
            this.linkedAssociations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkedAssociations.Enabled = false;
            this.linkedAssociations.FormattingEnabled = true;
            this.linkedAssociations.Location = new System.Drawing.Point(3, 3);
            this.linkedAssociations.Name = "linkedAssociations";
            this.linkedAssociations.Size = new System.Drawing.Size(411, 89);
            this.linkedAssociations.TabIndex = 0;
            this.linkedAssociations.ThreeDCheckBoxes = true;
            this.linkedAssociations.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.linkedAssociations_ItemCheck);
            // 
            // saveBtn
            // 
            this.saveBtn.AutoSize = true;
            this.saveBtn.Location = new System.Drawing.Point(278, 206);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 13;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Visible = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.AutoSize = true;
            this.cancelBtn.Location = new System.Drawing.Point(359, 206);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 12;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Visible = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // editBtn
            // 
            this.editBtn.AutoSize = true;
            this.editBtn.Location = new System.Drawing.Point(278, 177);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(75, 23);
            this.editBtn.TabIndex = 2;
            this.editBtn.Text = "Edit";
            this.editBtn.UseVisualStyleBackColor = true;
            this.editBtn.Click += new System.EventHandler(this.editBtn_Click);
            // 
            // endBtn
            // 
            this.endBtn.Location = new System.Drawing.Point(164, 177);
            this.endBtn.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.endBtn.Name = "endBtn";
            this.endBtn.Size = new System.Drawing.Size(31, 23);
            this.endBtn.TabIndex = 5;
            this.endBtn.Text = ">|";
            this.endBtn.UseVisualStyleBackColor = true;
            this.endBtn.Click += new System.EventHandler(this.endBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.AutoSize = true;
            this.closeBtn.Location = new System.Drawing.Point(359, 177);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.TabIndex = 1;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // forward10Btn
            // 
            this.forward10Btn.Location = new System.Drawing.Point(133, 177);
            this.forward10Btn.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.forward10Btn.Name = "forward10Btn";
            this.forward10Btn.Size = new System.Drawing.Size(31, 23);
            this.forward10Btn.TabIndex = 10;
            this.forward10Btn.Text = ">>";
            this.forward10Btn.UseVisualStyleBackColor = true;
            this.forward10Btn.Click += new System.EventHandler(this.forward10Btn_Click);
            // 
            // startBtn
            // 
            this.startBtn.Location = new System.Drawing.Point(1, 177);
            this.startBtn.Margin = new System.Windows.Forms.Padding(1, 3, 0, 3);
            this.startBtn.Name = "startBtn";
            this.startBtn.Size = new System.Drawing.Size(31, 23);
            this.startBtn.TabIndex = 6;
            this.startBtn.Text = "|<";
            this.startBtn.UseVisualStyleBackColor = true;
            this.startBtn.Click += new System.EventHandler(this.startBtn_Click);
            // 
            // forwardBtn
            // 
            this.forwardBtn.Location = new System.Drawing.Point(102, 177);
            this.forwardBtn.Margin = new System.Windows.Forms.Padding(8, 3, 0, 3);
            this.forwardBtn.Name = "forwardBtn";
            this.forwardBtn.Size = new System.Drawing.Size(31, 23);
            this.forwardBtn.TabIndex = 9;
            this.forwardBtn.Text = ">";
            this.forwardBtn.UseVisualStyleBackColor = true;
            this.forwardBtn.Click += new System.EventHandler(this.forwardBtn_Click);
            // 
            // back10Btn
            // 
            this.back10Btn.Location = new System.Drawing.Point(32, 177);
            this.back10Btn.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.back10Btn.Name = "back10Btn";
            this.back10Btn.Size = new System.Drawing.Size(31, 23);
            this.back10Btn.TabIndex = 7;
            this.back10Btn.Text = "<<";
            this.back10Btn.UseVisualStyleBackColor = true;
            this.back10Btn.Click += new System.EventHandler(this.back10Btn_Click);
            // 
            // backBtn
            // 
            this.backBtn.Location = new System.Drawing.Point(63, 177);
            this.backBtn.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.backBtn.Name = "backBtn";
            this.backBtn.Size = new System.Drawing.Size(31, 23);
            this.backBtn.TabIndex = 8;
            this.backBtn.Text = "<";
            this.backBtn.UseVisualStyleBackColor = true;
            this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
            // 
            // statisticsToolStripMenuItem
            // 
            this.statisticsToolStripMenuItem.Name = "statisticsToolStripMenuItem";
            this.statisticsToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.statisticsToolStripMenuItem.Text = "Statistics";
            this.statisticsToolStripMenuItem.Click += new System.EventHandler(this.statisticsToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.numberOfObjectsLbl});
            statusStrip1.Location = new System.Drawing.Point(0, 256);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(437, 22);
            statusStrip1.TabIndex = 0;
            statusStrip1.Text = "statusStrip1";
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            nameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            nameLabel.Location = new System.Drawing.Point(3, 3);
            nameLabel.Margin = new System.Windows.Forms.Padding(3);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size(35, 20);
            nameLabel.TabIndex = 3;
            nameLabel.Text = "Name";
            nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // associationDetails
            // 
            tableLayoutPanel1.SetColumnSpan(associationDetails, 9);
            associationDetails.Controls.Add(detailsPage);
            associationDetails.Controls.Add(referencesTab);
            associationDetails.Controls.Add(linksTab);
            associationDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            associationDetails.Location = new System.Drawing.Point(3, 3);
            associationDetails.Name = "associationDetails";
            associationDetails.SelectedIndex = 0;
            associationDetails.Size = new System.Drawing.Size(431, 168);
            associationDetails.TabIndex = 11;
            // 
            // detailsPage
            // 
            detailsPage.Controls.Add(tableLayoutPanel2);
            detailsPage.Location = new System.Drawing.Point(4, 22);
            detailsPage.Name = "detailsPage";
            detailsPage.Padding = new System.Windows.Forms.Padding(3);
            detailsPage.Size = new System.Drawing.Size(423, 142);
            detailsPage.TabIndex = 0;
            detailsPage.Text = "Details";
            detailsPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Controls.Add(this.nameEditor, 1, 0);
            tableLayoutPanel2.Controls.Add(notesLbl, 0, 1);
            tableLayoutPanel2.Controls.Add(nameLabel, 0, 0);
            tableLayoutPanel2.Controls.Add(this.notesEditor, 1, 1);
            tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 2;
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new System.Drawing.Size(417, 136);
            tableLayoutPanel2.TabIndex = 7;
            // 
            // notesLbl
            // 
            notesLbl.AutoSize = true;
            notesLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            notesLbl.Location = new System.Drawing.Point(3, 29);
            notesLbl.Margin = new System.Windows.Forms.Padding(3);
            notesLbl.Name = "notesLbl";
            notesLbl.Size = new System.Drawing.Size(35, 104);
            notesLbl.TabIndex = 5;
            notesLbl.Text = "Notes";
            notesLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // referencesTab
            // 
            referencesTab.Controls.Add(pealbaseGroup);
            referencesTab.Location = new System.Drawing.Point(4, 22);
            referencesTab.Name = "referencesTab";
            referencesTab.Padding = new System.Windows.Forms.Padding(3);
            referencesTab.Size = new System.Drawing.Size(423, 142);
            referencesTab.TabIndex = 1;
            referencesTab.Text = "Web links";
            referencesTab.UseVisualStyleBackColor = true;
            // 
            // pealbaseGroup
            // 
            pealbaseGroup.AutoSize = true;
            pealbaseGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            pealbaseGroup.Controls.Add(this.pealbaseEditor);
            pealbaseGroup.Controls.Add(this.openBtn);
            pealbaseGroup.Location = new System.Drawing.Point(6, 6);
            pealbaseGroup.Name = "pealbaseGroup";
            pealbaseGroup.Size = new System.Drawing.Size(319, 87);
            pealbaseGroup.TabIndex = 4;
            pealbaseGroup.TabStop = false;
            pealbaseGroup.Text = "Pealbase";
            // 
            // linksTab
            // 
            linksTab.Controls.Add(linkedAssociationsLayout);
            linksTab.Location = new System.Drawing.Point(4, 22);
            linksTab.Name = "linksTab";
            linksTab.Padding = new System.Windows.Forms.Padding(3);
            linksTab.Size = new System.Drawing.Size(423, 142);
            linksTab.TabIndex = 2;
            linksTab.Text = "Linked associations";
            linksTab.UseVisualStyleBackColor = true;
            // 
            // linkedAssociationsLayout
            // 
            linkedAssociationsLayout.ColumnCount = 1;
            linkedAssociationsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            linkedAssociationsLayout.Controls.Add(this.linkedAssociations, 0, 0);
            linkedAssociationsLayout.Controls.Add(linkedDescriptionLbl, 0, 1);
            linkedAssociationsLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            linkedAssociationsLayout.Location = new System.Drawing.Point(3, 3);
            linkedAssociationsLayout.Name = "linkedAssociationsLayout";
            linkedAssociationsLayout.RowCount = 2;
            linkedAssociationsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            linkedAssociationsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            linkedAssociationsLayout.Size = new System.Drawing.Size(417, 136);
            linkedAssociationsLayout.TabIndex = 1;
            // 
            // linkedDescriptionLbl
            // 
            linkedDescriptionLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            linkedDescriptionLbl.Location = new System.Drawing.Point(3, 98);
            linkedDescriptionLbl.Multiline = true;
            linkedDescriptionLbl.Name = "linkedDescriptionLbl";
            linkedDescriptionLbl.ReadOnly = true;
            linkedDescriptionLbl.Size = new System.Drawing.Size(411, 35);
            linkedDescriptionLbl.TabIndex = 1;
            linkedDescriptionLbl.Text = "Association listed here, will have the performance count for this association add" +
    "ed to them, and this association removed from the statistics.";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 9;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(this.saveBtn, 7, 2);
            tableLayoutPanel1.Controls.Add(this.cancelBtn, 8, 2);
            tableLayoutPanel1.Controls.Add(associationDetails, 0, 0);
            tableLayoutPanel1.Controls.Add(this.editBtn, 7, 1);
            tableLayoutPanel1.Controls.Add(this.endBtn, 5, 1);
            tableLayoutPanel1.Controls.Add(this.closeBtn, 8, 1);
            tableLayoutPanel1.Controls.Add(this.forward10Btn, 4, 1);
            tableLayoutPanel1.Controls.Add(this.startBtn, 0, 1);
            tableLayoutPanel1.Controls.Add(this.forwardBtn, 3, 1);
            tableLayoutPanel1.Controls.Add(this.back10Btn, 1, 1);
            tableLayoutPanel1.Controls.Add(this.backBtn, 2, 1);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(437, 232);
            tableLayoutPanel1.TabIndex = 12;
            // 
            // menuStrip1
            // 
            menuStrip1.AllowMerge = false;
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statisticsToolStripMenuItem});
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(437, 24);
            menuStrip1.TabIndex = 13;
            menuStrip1.Text = "menuStrip1";
            // 
            // AssociationsUI
            // 
            this.ClientSize = new System.Drawing.Size(437, 278);
            this.Controls.Add(tableLayoutPanel1);
            this.Controls.Add(statusStrip1);
            this.Controls.Add(menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AssociationsUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Association";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ClosingEvent);
            this.Load += new System.EventHandler(this.AssociationsUI_Load);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            associationDetails.ResumeLayout(false);
            detailsPage.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            referencesTab.ResumeLayout(false);
            referencesTab.PerformLayout();
            pealbaseGroup.ResumeLayout(false);
            pealbaseGroup.PerformLayout();
            linksTab.ResumeLayout(false);
            linkedAssociationsLayout.ResumeLayout(false);
            linkedAssociationsLayout.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
