/*
 * Shows a peal downloaded from the site next to a peal already in the database, so the user can
 * confirm they are the same performance before the existing one gets the site's id. The caller
 * fills in the details with SetPeals, which adds two rows of labels into a fixed grid, and then
 * reads the dialog result. Accept gives Yes, Decline or Escape gives No, and Stop closes the form
 * with neither. The site id in each row is a link that opens that performance's page through the
 * view address in the settings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DucoUI {
    public partial class BellBoardConfirmIdUpdate : Form {
        /// <summary>
        /// The database is kept for naming towers and methods and for reading the site address. If
        /// building the controls throws, the base form is disposed and the exception rethrown.
        /// </summary>
        public BellBoardConfirmIdUpdate (DatabaseManager theDatabase) {
            this.database = theDatabase;
            try {
                this.InitializeComponent();
            } catch {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Disposing components also disposes the tooltip, which was created inside that container.
        /// </summary>
        protected override void Dispose (bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds a caption at the given cell of the details grid. Because the grid has a fixed size,
        /// column must stay within 0 to 9 and row within 0 to 1. The grid's layout decides where
        /// the label actually sits.
        /// </summary>
        protected void AddLabel (string text, Int32 column, Int32 row) {
            Label    theLabel = new System.Windows.Forms.Label();

            this.layoutPanel.Controls.Add(theLabel, column, row);
            theLabel.AutoSize = true;
            theLabel.Location = new System.Drawing.Point(3, 32);
            theLabel.Size = new System.Drawing.Size(35, 13);
            theLabel.Text = text;
            theLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        }

        /// <summary>
        /// Empty text adds nothing, so a peal with no site id leaves its cell blank. Text must not
        /// be null, because Length is read first. The link's own text is what the click handler
        /// appends to the site address.
        /// </summary>
        protected void AddClickableLabel (string text, Int32 column, Int32 row) {
            if (text.Length > 0) {
                LinkLabel    theLabel = new System.Windows.Forms.LinkLabel();

                this.layoutPanel.Controls.Add(theLabel, column, row);
                theLabel.AutoSize = true;
                theLabel.Location = new System.Drawing.Point(3, 32);
                theLabel.Size = new System.Drawing.Size(35, 13);
                theLabel.Text = text;
                theLabel.Text = text;
                theLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
                theLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
            }
        }

        /// <summary>
        /// Shows the downloaded peal in row 0 and the existing one in row 1: date, tower, method,
        /// changes, time and, as a link to its page, the site id.
        /// </summary>
        public unsafe void SetPeals(Duco.Peal* downloaded, Duco.Peal* existing) {
            // Row 0 is the downloaded peal and row 1 the existing one, matching the captions in
            // column 0 of the same rows. Both pointers must point at valid peals.
            Duco.Peal*[] peals = { downloaded, existing };
            for (int row = 0; row < 2; ++row) {
                Duco.PealData peal = peals[row]->Data;
                // The raw ids are wrapped in ObjectId locals so that their addresses can be passed
                // to FullName.
                Duco.ObjectId towerId = new Duco.ObjectId(peal.towerId), methodId = new Duco.ObjectId(peal.methodId);
                AddLabel(peal.date.ToDateTime().ToShortDateString(), 1, row);
                AddLabel(database.FullName(Duco.TObjectType.kTower, &towerId), 2, row);
                AddLabel(database.FullName(Duco.TObjectType.kMethod, &methodId), 3, row);
                AddLabel(peal.changes.ToString(), 4, row);
                // The time is held in minutes and shown as hours and two-digit minutes: 185 gives
                // 185 / 60 = 3 and 185 % 60 = 5, shown as 3:05.
                AddLabel((peal.time / 60) + ":" + (peal.time % 60).ToString("00"), 5, row);
                // Columns 6 to 8 stay empty, and column 6 takes all the spare width, which pushes
                // the link to the right edge.
                AddClickableLabel(peal.bellBoardId, 9, row);
            }
        }

        /// <summary>Opens the performance's page on the site.</summary>
        protected unsafe void linkLabel_LinkClicked (object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                // The link text is escaped with Uri.EscapeDataString before it is appended, so a
                // space becomes %20 and a slash %2F. Process.Start hands the full address to the
                // system's default handler.
                System.Diagnostics.Process.Start(Duco.BellboardSearchData.ViewAddress(database.Settings()->Data) + Uri.EscapeDataString(((LinkLabel)sender).Text));
            } catch (Exception ex) {
                DucoUILog.PrintError(ex.Message);
                SoundUtils.PlayErrorSound();
            }
        }

        /// <summary>
        /// Stop sets no DialogResult of its own, so closing here leaves the result neither Yes nor
        /// No, which lets the caller tell it apart from Accept and Decline.
        /// </summary>
        protected void cancelButton_Click (object sender, EventArgs e) {
            Close();
        }

        private void InitializeComponent () {
            // The container is created first so the tooltip below registers with it and is
            // disposed along with it.
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BellBoardConfirmIdUpdate));
            Label label1 = new Label();
            Label label2 = new Label();
            GroupBox groupBox1 = new GroupBox();
            Label label4 = new Label();
            Label label3 = new Label();
            TableLayoutPanel pageLayoutPanel = new TableLayoutPanel();
            this.acceptButton = new Button();
            this.declineButton = new Button();
            this.cancelButton = new Button();
            this.layoutPanel = new TableLayoutPanel();

            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
 
            // Layout is suspended on every panel while controls are added and resumed at the end,
            // so each panel lays out once with all its children in place.
            pageLayoutPanel.SuspendLayout();
            groupBox1.SuspendLayout();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
           
            // 
            // label1
            // 
            label1.AutoSize = true;
            pageLayoutPanel.SetColumnSpan(label1, 4);
            label1.Dock = DockStyle.Fill;
            label1.Location = new System.Drawing.Point(3, 3);
            label1.Margin = new Padding(3);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(1090, 13);
            label1.TabIndex = 2;
            label1.Text = "This peal might already exist in the database. ";
            // 
            // label2
            // 
            label2.AutoSize = true;
            pageLayoutPanel.SetColumnSpan(label2, 4);
            label2.Dock = DockStyle.Fill;
            label2.Location = new System.Drawing.Point(3, 22);
            label2.Margin = new Padding(3, 3, 3, 10);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(1090, 13);
            label2.TabIndex = 3;
            label2.Text = "Confirm the two peals below are the same performance to update or add the bell board id to the existing peal.";
            // 
            // pageLayoutPanel
            // 
            pageLayoutPanel.AutoSize = true;
            pageLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pageLayoutPanel.ColumnCount = 4;
            pageLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            pageLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            pageLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            pageLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            pageLayoutPanel.Controls.Add(label2, 0, 1);
            pageLayoutPanel.Controls.Add(this.acceptButton, 2, 3);
            pageLayoutPanel.Controls.Add(this.declineButton, 3, 3);
            pageLayoutPanel.Controls.Add(label1, 0, 0);
            pageLayoutPanel.Controls.Add(this.cancelButton, 0, 3);
            pageLayoutPanel.Controls.Add(groupBox1, 0, 2);
            pageLayoutPanel.Dock = DockStyle.Fill;
            pageLayoutPanel.Location = new System.Drawing.Point(0, 0);
            pageLayoutPanel.Name = "pageLayoutPanel";
            pageLayoutPanel.RowCount = 4;
            pageLayoutPanel.RowStyles.Add(new RowStyle());
            pageLayoutPanel.RowStyles.Add(new RowStyle());
            pageLayoutPanel.RowStyles.Add(new RowStyle());
            pageLayoutPanel.RowStyles.Add(new RowStyle());
            pageLayoutPanel.Size = new System.Drawing.Size(1096, 146);
            pageLayoutPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // Clicking Accept closes the modal dialog with Yes, with no click handler needed.
            this.acceptButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.acceptButton.Location = new System.Drawing.Point(920, 114);
            this.acceptButton.Margin = new Padding(3, 3, 20, 3);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Accept";
            this.toolTip1.SetToolTip(acceptButton, "Update bellboard id on this peal and continue");
            this.acceptButton.UseVisualStyleBackColor = true;
            // 
            // declineButton
            // 
            this.declineButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.declineButton.Location = new System.Drawing.Point(1018, 114);
            this.declineButton.Name = "declineButton";
            this.declineButton.Size = new System.Drawing.Size(75, 23);
            this.declineButton.TabIndex = 1;
            this.declineButton.Text = "Decline";
            this.toolTip1.SetToolTip(declineButton, "Decline this peal update, but continue downloads");
            this.declineButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(3, 114);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Stop";
            this.toolTip1.SetToolTip(cancelButton, "Cancel this download, and stop all others");
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);            
            // 
            // groupBox1
            // 
            groupBox1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            pageLayoutPanel.SetColumnSpan(groupBox1, 4);
            groupBox1.Controls.Add(this.layoutPanel);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(3, 48);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(1090, 60);
            groupBox1.TabIndex = 7;
            groupBox1.TabStop = false;
            groupBox1.Text = "Performance details";
            // 
            // layoutPanel
            // 
            this.layoutPanel.ColumnCount = 10;
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.Controls.Add(label4, 0, 1);
            this.layoutPanel.Controls.Add(label3, 0, 0);
            this.layoutPanel.Dock = DockStyle.Fill;
            this.layoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
            this.layoutPanel.Location = new System.Drawing.Point(3, 16);
            this.layoutPanel.Name = "layoutPanel";
            this.layoutPanel.RowCount = 2;
            this.layoutPanel.RowStyles.Add(new RowStyle());
            this.layoutPanel.RowStyles.Add(new RowStyle());
            this.layoutPanel.Size = new System.Drawing.Size(1084, 41);
            this.layoutPanel.TabIndex = 0;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Fill;
            label4.Location = new System.Drawing.Point(3, 22);
            label4.Margin = new Padding(3);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(77, 16);
            label4.TabIndex = 6;
            label4.Text = "Existing peal:";
            label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Location = new System.Drawing.Point(3, 3);
            label3.Margin = new Padding(3);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(77, 13);
            label3.TabIndex = 5;
            label3.Text = "Bellboard peal:";
            label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // BellBoardConfirmIdUpdate
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.declineButton;
            this.ClientSize = new System.Drawing.Size(1096, 146);
            this.Controls.Add(pageLayoutPanel);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "BellBoardConfirmIdUpdate";
            // Centres the dialog on its owner form when it is shown with one.
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Confirm bellboard id update";
            
            pageLayoutPanel.ResumeLayout(false);
            pageLayoutPanel.PerformLayout();
            groupBox1.ResumeLayout(false);
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Used to name towers and methods and to read the site address from the settings.
        /// </summary>
        private DatabaseManager database;

        private System.Windows.Forms.Button   acceptButton;
        private System.Windows.Forms.Button   declineButton;
        private System.Windows.Forms.Button   cancelButton;

        private ToolTip                               toolTip1;
        /// <summary>
        /// The details grid that AddLabel and AddClickableLabel fill.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel layoutPanel;

        private System.ComponentModel.IContainer       components;
    }
}
