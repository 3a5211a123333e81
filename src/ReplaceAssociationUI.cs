/*
 * Runs a dialog that replaces one association with another in the database, doing the work on a
 * background worker. On load, both combo boxes get the same association list, while
 * allAssociationNames is filled alongside so that DatabaseGenUtils.FindId can turn a selected
 * index into an ObjectId. Each selection change recomputes the performance counts beside the boxes
 * and whether Replace is enabled. Clicking Replace allocates unmanaged id copies that the worker
 * frees after the database call, and the native progress wrapper forwards Step and Complete into
 * the worker's progress reports until Dispose frees it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Duco;
using System.Runtime.InteropServices;


namespace DucoUI
{
    public partial class ReplaceAssociationUI : Form, ProgressCallbackUI
    {
        /// <summary>
        /// Native callback created in the constructor with this form as its target;
        /// ReplaceAssociation receives it cast to ProgressCallback*, and Destroy releases it.
        /// </summary>
        private unsafe ProgressCallbackWrapper* progressWrapper;
        private DatabaseManager database;

        private System.ComponentModel.Container components;
        private System.Windows.Forms.ComboBox oldAssociation;
        private System.Windows.Forms.ComboBox newAssociation;
        private System.Windows.Forms.Button replaceBtn;
        private System.Windows.Forms.Button closeBtn;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.Button swapBtn;
        private Label oldAssociationLbl;
        private Label newAssociationLbl;

        /// <summary>
        /// Filled by AddAssociationOption as each association is added to oldAssociation; FindId
        /// reads it with a box's selected index, so it must stay in step with the box items.
        /// </summary>
        private List<Int16> allAssociationNames;

        public unsafe ReplaceAssociationUI(DatabaseManager theDatabase)
        {
            database = theDatabase;

            unsafe
            {
                progressWrapper = ProgressCallbackWrapper.Alloc(this);
            }

            allAssociationNames = new List<Int16>();

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        #region ProgressCallbackNI

        /// <summary>
        /// Called on the worker thread during ReplaceAssociation; ReportProgress raises
        /// ProgressChanged on the UI thread, where the value goes into progressBar, which throws if
        /// it is outside 0 to 100.
        /// </summary>
        public virtual void Step(Int32 progressPercent)
        {
            backgroundWorker1.ReportProgress(progressPercent);
            GC.KeepAlive(this);
        }

        public virtual void Initialised()
        {
        }

        /// <summary>
        /// Forces the bar to full even if the last Step reported less.
        /// </summary>
        public virtual void Complete()
        {
            backgroundWorker1.ReportProgress(100);
            GC.KeepAlive(this);
        }


        #endregion


        protected void ReplaceAssociationUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while the worker runs, because the worker still uses
            // progressWrapper and frees the id copies only after ReplaceAssociation returns.
            if (backgroundWorker1.IsBusy)
            {
                e.Cancel = true;
            }
            GC.KeepAlive(this);
        }

        protected unsafe void EnableReplaceBtn(ObjectId* oldAssociationId, ObjectId* newAssociationId)
        {
            // Replace needs two valid, different ids. The same association in both boxes shows
            // "Same association", and a missing selection clears the status.
            replaceBtn.Enabled = ObjectId.IsValid(oldAssociationId) && ObjectId.IsValid(newAssociationId) && ObjectId.NotEqual(newAssociationId, oldAssociationId);
            if (replaceBtn.Enabled)
            {
                statusLabel.Text = "Replace " + database.FindAssociationName(oldAssociationId) + " with " + database.FindAssociationName(newAssociationId);
            }
            else if (ObjectId.Equal(newAssociationId, oldAssociationId) && ObjectId.IsValid(newAssociationId))
            {
               statusLabel.Text= "Same association";
            }
            else
            {
                statusLabel.Text = "";
            }

            GC.KeepAlive(this);
        }

        protected unsafe void backgroundWorker1_DoWork(object sender,
          DoWorkEventArgs e)
        {
            ReplaceAssociationUIArgs args = (ReplaceAssociationUIArgs)e.Argument;
            // Runs on the worker thread and owns the two HGlobal blocks allocated in
            // replaceBtn_Click, freeing them once the call returns.
            database.ReplaceAssociation((ProgressCallback*)progressWrapper, args.oldAssociationId, args.newAssociationId);
            if (args.oldAssociationId != null)
            {
                Marshal.FreeHGlobal((IntPtr)args.oldAssociationId);
            }
            if (args.newAssociationId != null)
            {
                Marshal.FreeHGlobal((IntPtr)args.newAssociationId);
            }

            GC.KeepAlive(this);
        }

        protected void backgroundWorker1_ProgressChanged(object sender,
            ProgressChangedEventArgs e)
        {
            // This event handler updates the progress bar.
            progressBar.Value = e.ProgressPercentage;
            GC.KeepAlive(this);
        }

        protected void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected unsafe void replaceBtn_Click(object sender, EventArgs e)
        {
            // Plays the error sound instead of starting a second run or overlapping an internalise
            // or externalise operation.
            if (database.InternaliseExternaliseInProgress() || backgroundWorker1.IsBusy)
            {
                SoundUtils.PlayErrorSound();
                GC.KeepAlive(this);
                return;
            }

            if (DucoUtils.ConfirmChanges(this))
            {
                // Stays disabled until RunWorkerCompleted re-enables it.
                closeBtn.Enabled = false;

                ReplaceAssociationUIArgs args = new ReplaceAssociationUIArgs();
                // Each id gets its own unmanaged block of sizeof(ObjectId), which FindId fills
                // from the selected index; ownership passes to DoWork.
                args.oldAssociationId = DatabaseGenUtils.FindId((ObjectId*)Marshal.AllocHGlobal(sizeof(ObjectId)), allAssociationNames, oldAssociation.SelectedIndex);
                args.newAssociationId = DatabaseGenUtils.FindId((ObjectId*)Marshal.AllocHGlobal(sizeof(ObjectId)), allAssociationNames, newAssociation.SelectedIndex);

                backgroundWorker1.RunWorkerAsync(args);
            }
            GC.KeepAlive(this);
        }

        protected void swapBtn_Click(object sender, EventArgs e)
        {
            // Each assignment raises SelectedIndexChanged, so ShowChoice runs twice. With old on 2
            // and new on 5, the first run sees both on 5 and briefly shows "Same association", and
            // the second settles on old 5 and new 2.
            int tempIndex = oldAssociation.SelectedIndex;

            oldAssociation.SelectedIndex = newAssociation.SelectedIndex;
            newAssociation.SelectedIndex = tempIndex;
            GC.KeepAlive(this);
        }
   

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Destroy runs on both paths so the native wrapper is released either way, and
            // components are disposed only when disposing is true.
            if (disposing)
            {
                try
                {
                    Destroy();
                    if (components != null) 
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                try
                {
                    Destroy();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        protected void ReplaceAssociationUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            FillAssociations();
        }

        /// <summary>Lists every association in both boxes, in the order of allAssociationNames; none is chosen yet.</summary>
        private unsafe void FillAssociations()
        {
            ObjectId id = new ObjectId();
            // The id is filled in place on each step, and the loop stops when no further
            // association is found; an empty database leaves both boxes empty and Replace
            // disabled.
            for (bool found = database.FirstAssociation(&id, false); found; found = database.NextAssociation(&id, true, false))
            {
                DatabaseGenUtils.AddAssociationOption(&id, allAssociationNames, database, oldAssociation);
            }
            // The new box gets the same items in the same order, so one index means the same entry
            // of allAssociationNames in either box.
            newAssociation.Items.AddRange(oldAssociation.Items.Cast<object>().ToArray());
            replaceBtn.Enabled = false;
        }

        protected void oldAssociation_SelectedIndexChanged(object sender, EventArgs e) => ShowChoice();

        protected void newAssociation_SelectedIndexChanged(object sender, EventArgs e) => ShowChoice();

        /// <summary>Shows how many performances each chosen association has, and whether the one can replace the other.</summary>
        private unsafe void ShowChoice()
        {
            ObjectId oldId = new ObjectId(), newId = new ObjectId();
            DatabaseGenUtils.FindId(&oldId, allAssociationNames, oldAssociation.SelectedIndex);
            DatabaseGenUtils.FindId(&newId, allAssociationNames, newAssociation.SelectedIndex);
            // PerformanceCount shows an empty label for an id that is not valid.
            oldAssociationLbl.Text = PerformanceCount(&oldId);
            newAssociationLbl.Text = PerformanceCount(&newId);
            EnableReplaceBtn(&oldId, &newId);
        }

        /// <summary>
        /// Counts the performances that the native data holds for this association's objectId.
        /// </summary>
        private unsafe string PerformanceCount(ObjectId* id) => id->isValid() ? database.Database()->Data.PerformancesOfAssociation(id->objectId).Count.ToString() : "";

        protected void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            closeBtn.Enabled = true;
            progressBar.Value = 0;
            // ShowChoice refreshes the counts after the replacement and rewrites the status text,
            // so the completion message has to be set after it.
            ShowChoice();
            statusLabel.Text = "Association replaced";
            SoundUtils.PlayFinishedSound();
        }

        /// <summary>Frees the progress wrapper, once.</summary>
        private unsafe void Destroy()
        {
            // Dispose can reach here on either path, and the field is nulled after the wrapper is
            // deleted.
            ProgressCallbackWrapper.__Delete(progressWrapper);
            progressWrapper = null;
        }

        /// <summary>
        /// Carries the two unmanaged id pointers from the click handler to DoWork, which frees
        /// them.
        /// </summary>
        protected class ReplaceAssociationUIArgs
        {
            public unsafe ObjectId* oldAssociationId;
            public unsafe ObjectId* newAssociationId;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            progressBar = new ToolStripProgressBar();
            statusLabel = new ToolStripStatusLabel();

            Label label6 = new Label();

            closeBtn = new Button();
            newAssociation = new ComboBox();
            oldAssociation = new ComboBox();
            StatusStrip statusStrip1;
            TableLayoutPanel tableLayoutPanel1;
                Label label4;
                label4 = new Label();
                statusStrip1 = new StatusStrip();
            tableLayoutPanel1 = new TableLayoutPanel();
                            replaceBtn = new Button();
                            swapBtn = new Button();
                            oldAssociationLbl = new Label();
                            newAssociationLbl = new Label();
                            backgroundWorker1 = new BackgroundWorker();
                            statusStrip1.SuspendLayout();
                            tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label6.AutoSize = true;
            label6.Dock = DockStyle.Fill;
            label6.Location = new System.Drawing.Point(3, 0);
            label6.Name = "label1";
            label6.Size = new System.Drawing.Size(111, 27);
            label6.TabIndex = 0;
            label6.Text = "Association to remove";
            label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Fill;
            label4.Location = new System.Drawing.Point(3, 27);
            label4.Name = "label2";
            label4.Size = new System.Drawing.Size(111, 27);
            label4.TabIndex = 1;
            label4.Text = "New Association";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] {
            progressBar,
            statusLabel});
            statusStrip1.Location = new System.Drawing.Point(0, 81);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(489, 22);
            statusStrip1.TabIndex = 6;
            statusStrip1.Text = "statusStrip1";
            // 
            // progressBar
            // 
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // statusLabel
            // 
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new System.Drawing.Size(372, 17);
            statusLabel.Spring = true;
            statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(label6, 0, 0);
            tableLayoutPanel1.Controls.Add(label4, 0, 1);
            tableLayoutPanel1.Controls.Add(newAssociation, 1, 1);
            tableLayoutPanel1.Controls.Add(replaceBtn, 1, 3);
            tableLayoutPanel1.Controls.Add(oldAssociation, 1, 0);
            tableLayoutPanel1.Controls.Add(closeBtn, 2, 3);
            tableLayoutPanel1.Controls.Add(swapBtn, 0, 3);
            tableLayoutPanel1.Controls.Add(oldAssociationLbl, 2, 0);
            tableLayoutPanel1.Controls.Add(newAssociationLbl, 2, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 4;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(489, 81);
            tableLayoutPanel1.TabIndex = 7;
            // 
            // oldAssociation
            // 
            oldAssociation.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            oldAssociation.AutoCompleteSource = AutoCompleteSource.ListItems;
            oldAssociation.Dock = DockStyle.Fill;
            oldAssociation.FormattingEnabled = true;
            oldAssociation.Location = new System.Drawing.Point(120, 3);
            oldAssociation.Name = "oldAssociation";
            oldAssociation.Size = new System.Drawing.Size(285, 21);
            oldAssociation.TabIndex = 2;
            oldAssociation.SelectedIndexChanged += new EventHandler(oldAssociation_SelectedIndexChanged);
            // 
            // newAssociation
            // 
            newAssociation.AutoCompleteMode = AutoCompleteMode.Suggest;
            newAssociation.AutoCompleteSource = AutoCompleteSource.ListItems;
            newAssociation.Dock = DockStyle.Fill;
            newAssociation.FormattingEnabled = true;
            newAssociation.Location = new System.Drawing.Point(120, 30);
            newAssociation.Name = "newAssociation";
            newAssociation.Size = new System.Drawing.Size(285, 21);
            newAssociation.TabIndex = 3;
            newAssociation.SelectedIndexChanged += new EventHandler(newAssociation_SelectedIndexChanged);
            // 
            // replaceBtn
            // 
            replaceBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            replaceBtn.Location = new System.Drawing.Point(330, 55);
            replaceBtn.Name = "replaceBtn";
            replaceBtn.Size = new System.Drawing.Size(75, 23);
            replaceBtn.TabIndex = 4;
            replaceBtn.Text = "Replace";
            replaceBtn.UseVisualStyleBackColor = true;
            replaceBtn.Click += new EventHandler(replaceBtn_Click);
            // 
            // closeBtn
            // 
            closeBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            closeBtn.Location = new System.Drawing.Point(411, 55);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 23);
            closeBtn.TabIndex = 5;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new EventHandler(closeBtn_Click);
            // 
            // swapBtn
            // 
            swapBtn.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            swapBtn.Location = new System.Drawing.Point(39, 55);
            swapBtn.Name = "swapBtn";
            swapBtn.Size = new System.Drawing.Size(75, 23);
            swapBtn.TabIndex = 6;
            swapBtn.Text = "Swap";
            swapBtn.UseVisualStyleBackColor = true;
            swapBtn.Click += new EventHandler(swapBtn_Click);
            // 
            // oldAssociationLbl
            // 
            oldAssociationLbl.AutoSize = true;
            oldAssociationLbl.Dock = DockStyle.Fill;
            oldAssociationLbl.Location = new System.Drawing.Point(411, 0);
            oldAssociationLbl.Name = "oldAssociationLbl";
            oldAssociationLbl.Size = new System.Drawing.Size(75, 27);
            oldAssociationLbl.TabIndex = 7;
            oldAssociationLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // newAssociationLbl
            // 
            newAssociationLbl.AutoSize = true;
            newAssociationLbl.Dock = DockStyle.Fill;
            newAssociationLbl.Location = new System.Drawing.Point(411, 27);
            newAssociationLbl.Name = "newAssociationLbl";
            newAssociationLbl.Size = new System.Drawing.Size(75, 27);
            newAssociationLbl.TabIndex = 8;
            newAssociationLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // backgroundWorker1
            // 
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
            // 
            // ReplaceAssociationUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 103);
            this.Controls.Add(tableLayoutPanel1);
            this.Controls.Add(statusStrip1);
            this.Name = "ReplaceAssociationUI";
            this.Text = "Replace association";
            this.FormClosing += new FormClosingEventHandler(ReplaceAssociationUI_FormClosing);
            this.Load += new EventHandler(ReplaceAssociationUI_Load);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
