/*
 * Runs the database's BellBoard reference check on a background worker and shows its progress and
 * result in a small form. Start clears a native cancellation flag and starts backgroundWorker.
 * DoWork hands the database the progress wrapper and that flag, and the database reports back
 * through Initialised and Step. ReportProgress carries each percentage to the UI thread for the
 * bar. Stop, or Close while the worker is busy, sets the shared flag for the database to read. The
 * constructor allocates the flag and the wrapper, and Dispose frees them through
 * ReleaseUnmanagedResources.
 */
namespace DucoUI
{
    using System;
    using System.Windows.Forms;

    public partial class BellboardUpdate : Form, ProgressCallbackUI
    {
        private System.ComponentModel.IContainer components;
        private Button startBtn;
        private Button stopBtn;
        private Button closeBtn;
        private ProgressBar progressBar;
        /// <summary>
        /// Native bool shared with the database call. It is cleared at each Start and set true by
        /// Stop, or by Close while the worker runs.
        /// </summary>
        private unsafe bool* cancellationFlag;
        private DatabaseManager database;
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        private Label resultLbl;
        private CheckBox rwPagesOnly;
        /// <summary>
        /// Wraps this form as a ProgressCallbackUI, so the database call can report to Initialised,
        /// Step and Complete.
        /// </summary>
        private unsafe ProgressCallbackWrapper* progressWrapper;

        public unsafe BellboardUpdate(DatabaseManager theDatabase)
        {
            this.database = theDatabase;
            // Both blocks come from Module1.@new and are released with Module1.delete, using the
            // same sizes, in ReleaseUnmanagedResources.
            this.cancellationFlag = (bool*)Module1.@new(sizeof(bool));
            this.progressWrapper = (ProgressCallbackWrapper*)Module1.@new(16);
            *this.progressWrapper = new ProgressCallbackWrapper(this);
            this.InitializeComponent();
        }

        protected unsafe void startBtn_Click(object sender, EventArgs e)
        {
            *this.cancellationFlag = false;
            // The flag is cleared first so that a stop from an earlier run doesn't end this one at
            // once. Close stays disabled until backgroundWorker_RunWorkerCompleted enables it
            // again.
            this.closeBtn.Enabled = false;
            this.startBtn.Enabled = false;
            this.stopBtn.Visible = true;
            this.resultLbl.Text = "";
            this.backgroundWorker.RunWorkerAsync();
        }

        private unsafe void ReleaseUnmanagedResources()
        {
            if (this.progressWrapper != null)
            {
                // The null check keeps a second call from disposing or freeing the wrapper again.
                this.progressWrapper->Dispose();
                Module1.delete(this.progressWrapper, 16);
                this.progressWrapper = null;
            }
            Module1.delete(this.cancellationFlag, sizeof(bool));
            this.cancellationFlag = null;
        }

        public unsafe virtual void Initialised()
        {
            this.backgroundWorker.ReportProgress(0);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Runs on the worker thread, and ReportProgress hands the value to
        /// backgroundWorker_ProgressChanged on the UI thread.
        /// </summary>
        public unsafe virtual void Step(int progressPercent)
        {
            this.backgroundWorker.ReportProgress(progressPercent);
            GC.KeepAlive(this);
        }

        public virtual void Complete()
        {
        }

        protected void BellboardUpdate_Load(object sender, EventArgs e)
        {
            base.Icon = SystemDefaultIcon.DefaultSystemIcon();
            GC.KeepAlive(this);
        }

        protected unsafe void closeBtn_Click(object sender, EventArgs e)
        {
            // While the worker is busy, this only sets the flag and the form stays open.
            if (this.backgroundWorker.IsBusy)
            {
                *this.cancellationFlag = true;
            }
            else
            {
                this.Close();
            }
        }

        protected unsafe void stopBtn_Click(object sender, EventArgs e)
        {
            *this.cancellationFlag = true;
        }

        protected unsafe void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool rwPagesOnlyChecked = this.rwPagesOnly.Checked;
            // The database reads cancellationFlag and reports through progressWrapper. The
            // returned number becomes the worker's result.
            ulong Num = this.database.CheckBellBoardForUpdatedReferences((Duco.ProgressCallback*) this.progressWrapper, rwPagesOnlyChecked, this.cancellationFlag);
            // Example: 3 plays the finished sound and shows "3 updated". 0 plays the error sound
            // and leaves e.Result null, which shows "Completed - no updates".
            if (Num > 0L)
            {
                SoundUtils.PlayFinishedSound();
                e.Result = Num;
            }
            else
            {
                SoundUtils.PlayErrorSound();
            }
            GC.KeepAlive(this);
        }

        protected void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The ProgressBar keeps its default range of 0 to 100, so a Step value outside that
            // range makes this assignment throw.
            this.progressBar.Value = e.ProgressPercentage;
            GC.KeepAlive(this);
        }

        protected void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Resets the bar and the buttons whether the run finished or was stopped.
            this.progressBar.Value = 0;
            this.closeBtn.Enabled = true;
            this.stopBtn.Visible = false;
            this.resultLbl.Text = "";
            if (e.Result != null)
            {
                Label resultLabel = this.resultLbl;
                resultLabel.Text = string.Concat(new object[] { e.Result, " updated" });
            }
            else
            {
                this.resultLbl.Text = "Completed - no updates";
            }
            GC.KeepAlive(this);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.startBtn = new Button();
            this.progressBar = new ProgressBar();
            this.stopBtn = new Button();
            this.closeBtn = new Button();
            this.resultLbl = new Label();
            this.rwPagesOnly = new CheckBox();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            TableLayoutPanel firstColumn2ndRowTable = new TableLayoutPanel();
            ToolTip toolTip = new ToolTip(this.components);
            firstColumn2ndRowTable.SuspendLayout();
            this.SuspendLayout();
            firstColumn2ndRowTable.ColumnCount = 4;
            firstColumn2ndRowTable.ColumnStyles.Add(new ColumnStyle());
            firstColumn2ndRowTable.ColumnStyles.Add(new ColumnStyle());
            firstColumn2ndRowTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            firstColumn2ndRowTable.ColumnStyles.Add(new ColumnStyle());
            firstColumn2ndRowTable.Controls.Add(this.startBtn, 0, 2);
            firstColumn2ndRowTable.Controls.Add(this.progressBar, 0, 1);
            firstColumn2ndRowTable.Controls.Add(this.stopBtn, 1, 2);
            firstColumn2ndRowTable.Controls.Add(this.closeBtn, 3, 2);
            firstColumn2ndRowTable.Controls.Add(this.resultLbl, 2, 2);
            firstColumn2ndRowTable.Controls.Add(this.rwPagesOnly, 0, 0);
            firstColumn2ndRowTable.Dock = DockStyle.Fill;
            firstColumn2ndRowTable.Location = new System.Drawing.Point(0, 0);
            firstColumn2ndRowTable.Name = "tableLayoutPanel1";
            firstColumn2ndRowTable.RowCount = 3;
            firstColumn2ndRowTable.RowStyles.Add(new RowStyle());
            firstColumn2ndRowTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            firstColumn2ndRowTable.RowStyles.Add(new RowStyle());
            firstColumn2ndRowTable.Size = new System.Drawing.Size(0x178, 0x55);
            firstColumn2ndRowTable.TabIndex = 0;
            this.startBtn.Location = new System.Drawing.Point(3, 0x38);
            this.startBtn.Name = "startBtn";
            this.startBtn.Size = new System.Drawing.Size(0x4b, 0x17);
            this.startBtn.TabIndex = 1;
            this.startBtn.Text = "Start";
            this.startBtn.UseVisualStyleBackColor = true;
            this.startBtn.Click += new EventHandler(this.startBtn_Click);
            firstColumn2ndRowTable.SetColumnSpan(this.progressBar, 4);
            this.progressBar.Dock = DockStyle.Fill;
            this.progressBar.Location = new System.Drawing.Point(0x19, 0x21);
            this.progressBar.Margin = new Padding(0x19, 10, 0x19, 10);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(0x146, 10);
            this.progressBar.TabIndex = 2;
            this.stopBtn.Location = new System.Drawing.Point(0x54, 0x38);
            this.stopBtn.Name = "stopBtn";
            this.stopBtn.Size = new System.Drawing.Size(0x4b, 0x17);
            this.stopBtn.TabIndex = 3;
            this.stopBtn.Text = "Stop";
            this.stopBtn.UseVisualStyleBackColor = true;
            this.stopBtn.Visible = false;
            this.stopBtn.Click += new EventHandler(this.stopBtn_Click);
            this.closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.closeBtn.Location = new System.Drawing.Point(0x12a, 0x38);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(0x4b, 0x17);
            this.closeBtn.TabIndex = 0;
            this.closeBtn.Text = "Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
            this.resultLbl.AutoSize = true;
            this.resultLbl.Dock = DockStyle.Fill;
            this.resultLbl.Location = new System.Drawing.Point(0xa5, 0x35);
            this.resultLbl.Name = "resultLbl";
            this.resultLbl.Size = new System.Drawing.Size(0x7f, 0x20);
            this.resultLbl.TabIndex = 5;
            this.resultLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rwPagesOnly.AutoSize = true;
            firstColumn2ndRowTable.SetColumnSpan(this.rwPagesOnly, 4);
            this.rwPagesOnly.Location = new System.Drawing.Point(3, 3);
            this.rwPagesOnly.Name = "rwPagesOnly";
            this.rwPagesOnly.Size = new System.Drawing.Size(0xa5, 0x11);
            this.rwPagesOnly.TabIndex = 6;
            this.rwPagesOnly.Text = "Peals missing RW pages only";
            toolTip.SetToolTip(this.rwPagesOnly, "If you have a big database, just updating RW pages rather than every performance will be a lot faster because every performance doesnt have to be checked against bell board.");
            this.rwPagesOnly.UseVisualStyleBackColor = true;
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0x178, 0x55);
            base.Controls.Add(firstColumn2ndRowTable);
            this.Name = "BellboardUpdate";
            this.Text = "Update bellboard ids and Ringing World page nos.";
            base.Load += new EventHandler(this.BellboardUpdate_Load);
            firstColumn2ndRowTable.ResumeLayout(false);
            firstColumn2ndRowTable.PerformLayout();
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Both paths free the native blocks, but only the disposing path also disposes
            // components, which holds the tool tip.
            if (disposing)
            {
                try
                {
                    this.ReleaseUnmanagedResources();
                    System.ComponentModel.IContainer components = this.components;
                    if (components != null)
                    {
                        components.Dispose();
                    }
                    GC.KeepAlive(this);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
