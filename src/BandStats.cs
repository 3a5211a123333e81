/*
 * Lets the user pick one tower and any number of ringers, then prints or previews a band summary
 * for that choice. The form keeps its own native copies of the tower id and the ringer id list.
 * SetRingers refreshes both from the two list boxes, and NewDocument calls it before every print
 * or preview. Each page event goes to PrintBandStatsInTower, which builds one PrintBandSummaryUtil
 * on the first page, reuses it for later pages and drops it after the last. Dispose frees the
 * native copies.
 */
using Duco;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DucoUI {
    public partial class BandStats : Form {
        /// <summary>
        /// Takes the tower id by pointer and copies its value into a newly allocated ObjectId. The
        /// caller keeps its own id and this form owns the copy, which Dispose deletes. The ringer
        /// cache is built before the controls exist and is used to fill them on Load.
        /// </summary>
        public unsafe BandStats (DatabaseManager theDatabase, ObjectId* towerId) {
            this.database = theDatabase;

            try {
                this.ringerCache = RingerDisplayCache.CreateDisplayCacheWithRingers(this.database, false, true);

                this.towerId = ObjectId.New();
                *this.towerId = *towerId;

                this.ringerIds = StlVector.AllocStlVectorPtr();
                InitializeComponent();

                this.allTowerIds = new List<Int16>();
            } catch {      
                // If any step throws, the base form is disposed and the exception rethrown, so the
                // caller never receives a half-built form.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Lets this method's handlers deal with corrupted-state exceptions that the native
        /// releases below could raise, rather than the runtime skipping them.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose (bool disposing) {
            // Native memory is released only on an explicit dispose; a finalizer pass goes
            // straight to the base class.
            if (disposing) {
                try {
                    // Each pointer is nulled after it is freed, so a second Dispose call skips it
                    // instead of deleting the same memory twice.
                    if (this.towerId != null) {
                        ObjectId.Delete(this.towerId);
                        this.towerId = null;
                    }

                    if (this.ringerIds != null) {
                        StlVector.ReleaseAndDelete(this.ringerIds);
                        this.ringerIds = null;
                    }

                    if (components != null) {
                        components.Dispose();
                    }
                } finally {
                    // The finally makes sure the base form is disposed even when a native release
                    // throws.
                    base.Dispose(true);
                }
            } else {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Fills the ringer list from the cache, and fills the tower list together with
        /// allTowerIds. SetRingers indexes allTowerIds by the tower list's selected position, so
        /// both must hold their entries in the same order.
        /// </summary>
        private unsafe void BandStats_Load (object sender, EventArgs e) {
            ringerCache.PopulateControl(this.ringersCtrl, false);
            DatabaseGenUtils.GenerateTowerOptions(this.towerCtrl, this.allTowerIds, database, towerId, false, false, false);
        }

        private void closeBtn_Click (object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Keeps towerId in step with the tower list as the user changes it. Ringer selections
        /// raise nothing here and are read when a document is made.
        /// </summary>
        private void towerCtrl_SelectedIndexChanged (object sender, EventArgs e) {
            SetRingers();
        }

        /// <summary>
        /// Copies the selected tower into towerId and the selected ringers into ringerIds; the
        /// list's blank entry is no ringer.
        /// </summary>
        private unsafe void SetRingers () {
            // SelectedIndex is -1 when no tower is selected. towerId then keeps its last value,
            // which at first is the one passed to the constructor.
            if (towerCtrl.SelectedIndex != -1) {
                towerId->objectId = (uint)allTowerIds[towerCtrl.SelectedIndex];
            }
            // The list is rebuilt from scratch each time, so deselected ringers drop out. Example:
            // with three rows selected, one of them the blank entry, two ids end up in ringerIds.
            ringerIds->Data.Clear();
            foreach (RingerItem ringer in ringersCtrl.SelectedItems) {
                if (ringer.Id() != ObjectId.InvalidId) {
                    ringerIds->Data.Add((uint)ringer.Id());
                }
            }
        }

        private void printBtn_Click (object sender, EventArgs e) {
            PrintDialog printDialog = new PrintDialog();
            // Asks for the newer style of print dialog.
            printDialog.UseEXDialog = true;
            printDialog.Document = NewDocument();
            // Printing starts only when the user confirms the dialog; cancelling discards the
            // document.
            if (printDialog.ShowDialog() == DialogResult.OK) {
                printDialog.Document.Print();
            }
        }

        /// <summary>
        /// The preview renders its pages by raising the same PrintPage handler, so it goes through
        /// the same per-page sequence as a real print.
        /// </summary>
        private void previewBtn_Click (object sender, EventArgs e) {
            PrintPreviewDialog previewDialog = new PrintPreviewDialog();
            previewDialog.Icon = this.Icon;
            previewDialog.Document = NewDocument();
            previewDialog.ShowDialog();
        }

        /// <summary>
        /// A document that prints the summary for the tower and ringers selected now.
        /// </summary>
        private PrintDocument NewDocument () {
            // Refreshes towerId and ringerIds first, so the document reflects both lists as they
            // are now, including ringer selections that raised no event.
            SetRingers();
            PrintDocument document = new PrintDocument();
            document.PrintPage += PrintBandStatsInTower;
            return document;
        }

        /// <summary>
        /// The print document raises this once per page. The first call builds the summary and lays
        /// out the whole job; every call prints the next page from that state while pages remain.
        /// </summary>
        private unsafe void PrintBandStatsInTower (object sender, PrintPageEventArgs args)
        {
            // Null marks the start of a job. The first page builds the util from this page's
            // settings and the form's two native ids, so those ids must stay allocated until the
            // job ends.
            if (printBandStatsUtil == null)
            {
                printBandStatsUtil = new PrintBandSummaryUtil(database, args, towerId, ringerIds);
            }
            printBandStatsUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);

            // Setting HasMorePages makes the print document raise this handler again for the next
            // page.
            if (printBandStatsUtil.morePages)
            {
                args.HasMorePages = true;
            }
            else
            {
                // After the last page the util is dropped, so the next print or preview, or a
                // second render of the same document, builds a fresh summary.
                printBandStatsUtil = null;
            }
        }

        private void InitializeComponent () {
            // Builds a three-row grid: the tower list in a 40-pixel row, the ringer list filling
            // the remaining height, and a 28-pixel row with Print, Preview and Close in columns 1
            // to 3. Column 1 stretches with the form.
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BandStats));
            towerCtrl = new ListBox();
            ringersCtrl = new ListBox();
            TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
            Label towerLbl = new Label();
            Label ringerLbl = new Label();
            Button closeBtn = new Button();
            Button printBtn = new Button();
            Button previewBtn = new Button();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(towerLbl, 0, 0);
            tableLayoutPanel1.Controls.Add(towerCtrl, 1, 0);
            tableLayoutPanel1.Controls.Add(ringersCtrl, 1, 1);
            tableLayoutPanel1.Controls.Add(ringerLbl, 0, 1);
            tableLayoutPanel1.Controls.Add(closeBtn, 3, 2);
            tableLayoutPanel1.Controls.Add(printBtn, 1, 2);
            tableLayoutPanel1.Controls.Add(previewBtn, 2, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tableLayoutPanel1.Size = new System.Drawing.Size(827, 371);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // towerLbl
            // 
            towerLbl.AutoSize = true;
            towerLbl.Dock = DockStyle.Fill;
            towerLbl.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            towerLbl.Location = new System.Drawing.Point(3, 0);
            towerLbl.Name = "towerLbl";
            towerLbl.Padding = new Padding(0, 4, 0, 0);
            towerLbl.Size = new System.Drawing.Size(43, 40);
            towerLbl.TabIndex = 0;
            towerLbl.Text = "Tower:";
            towerLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // towerCtrl
            // 
            towerCtrl.CausesValidation = false;
            // The tower list spans columns 1 to 3, lining up with the buttons below.
            tableLayoutPanel1.SetColumnSpan(towerCtrl, 3);
            towerCtrl.Dock = DockStyle.Fill;
            towerCtrl.FormattingEnabled = true;
            towerCtrl.Location = new System.Drawing.Point(52, 3);
            towerCtrl.Name = "towerCtrl";
            towerCtrl.Size = new System.Drawing.Size(772, 34);
            towerCtrl.TabIndex = 1;
            towerCtrl.SelectedIndexChanged += new EventHandler(towerCtrl_SelectedIndexChanged);
            // 
            // ringersCtrl
            // 
            tableLayoutPanel1.SetColumnSpan(ringersCtrl, 3);
            ringersCtrl.Dock = DockStyle.Fill;
            ringersCtrl.FormattingEnabled = true;
            ringersCtrl.Location = new System.Drawing.Point(52, 43);
            ringersCtrl.MultiColumn = true;
            ringersCtrl.Name = "ringersCtrl";
            // MultiExtended allows Shift and Ctrl selection of many ringers, which SetRingers
            // reads back through SelectedItems.
            ringersCtrl.SelectionMode = SelectionMode.MultiExtended;
            ringersCtrl.Size = new System.Drawing.Size(772, 297);
            ringersCtrl.TabIndex = 2;
            // 
            // ringerLbl
            // 
            ringerLbl.AutoSize = true;
            ringerLbl.Dock = DockStyle.Fill;
            ringerLbl.Location = new System.Drawing.Point(3, 40);
            ringerLbl.Name = "ringerLbl";
            ringerLbl.Padding = new Padding(0, 4, 0, 0);
            ringerLbl.Size = new System.Drawing.Size(43, 303);
            ringerLbl.TabIndex = 3;
            ringerLbl.Text = "Ringers";
            ringerLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // closeBtn
            // 
            closeBtn.Location = new System.Drawing.Point(749, 346);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 22);
            closeBtn.TabIndex = 4;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            // 
            // printBtn
            // 
            printBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            printBtn.Location = new System.Drawing.Point(587, 346);
            printBtn.Name = "printBtn";
            printBtn.Size = new System.Drawing.Size(75, 22);
            printBtn.TabIndex = 5;
            printBtn.Text = "Print";
            printBtn.UseVisualStyleBackColor = true;
            printBtn.Click += new EventHandler(printBtn_Click);
            // 
            // previewBtn
            // 
            previewBtn.Location = new System.Drawing.Point(668, 346);
            previewBtn.Name = "previewBtn";
            previewBtn.Size = new System.Drawing.Size(75, 22);
            previewBtn.TabIndex = 6;
            previewBtn.Text = "Preview";
            previewBtn.UseVisualStyleBackColor = true;
            previewBtn.Click += new EventHandler(previewBtn_Click);
            // 
            // BandStats
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(827, 371);
            Controls.Add(tableLayoutPanel1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "BandStats";
            Text = "BandStats";
            // The lists are filled on Load, once the handle and layout exist, rather than in the
            // constructor.
            Load += new System.EventHandler(BandStats_Load);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        private ListBox       towerCtrl;
        private ListBox       ringersCtrl;

        /// <summary>
        /// Tower ids in the same order as towerCtrl's entries, filled on Load.
        /// </summary>
        private List<Int16>   allTowerIds;

        private RingerDisplayCache ringerCache;
        private DatabaseManager database;

        /// <summary>
        /// Non-null only from a print job's first page until its last.
        /// </summary>
        private PrintBandSummaryUtil printBandStatsUtil;

        /// <summary>
        /// Native objects owned by this form: allocated in the constructor, then freed and nulled
        /// in Dispose.
        /// </summary>
        private unsafe ObjectId*                  towerId;
        private unsafe AssociationIdList*         ringerIds;

        private Container    components = null;
    }
}
