/*
 * Shows progress while the database is rebuilt on a BackgroundWorker, then reopens the peal table
 * when the form closes. The constructor places a RenumberProgressWrapper built around this form in
 * unmanaged memory, and DoWork passes it to RebuildDatabase as the progress callback.
 * RenumberInitialised and RenumberStep set the shared stage and updateText fields and call
 * ReportProgress. Label and bar updates therefore run in backgroundWorker1_ProgressChanged on the
 * UI thread. Closing is refused while the worker is busy, and the completion handler closes the
 * form itself.
 */
using System;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public unsafe partial class RenumberUI : Form, RenumberProgressCallbackUI
    {
        /// <summary>
        /// Unmanaged memory owned by this form; null when allocation failed or after InnerFinalise
        /// has freed it.
        /// </summary>
        protected RenumberProgressWrapper* progressWrapper;

        protected DatabaseManager database;
        /// <summary>
        /// Written by the progress callbacks and read by the ProgressChanged handler; stage selects
        /// the label text and the base of total progress.
        /// </summary>
        protected RenumberProgressCallback.TRenumberStage stage;
        protected bool updateText;
        /// <summary>
        /// Share of the total bar already reached by stages before the current one, recomputed only
        /// when the stage changes.
        /// </summary>
        protected int previousTotalProgressPercent;

        private ProgressBar totalProgress;
        private ProgressBar taskProgress;
        private Label taskLbl;
        private BackgroundWorker backgroundWorker1;
        
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Parent passed to PealTableUI.ShowAllPeals when this form closes.
        /// </summary>
        private Form mainForm;

        public RenumberUI(DatabaseManager theDatabase, Form parent)
        {
            database = theDatabase;
            stage = RenumberProgressCallback.TRenumberStage.NotStarted;
            mainForm = parent;
            try
            {
                // If Construct throws, the catch below frees this block before rethrowing, so a
                // failed constructor leaves no allocation behind.
                var wrapper = (RenumberProgressWrapper*)Marshal.AllocHGlobal(16).ToPointer();
                try
                {
                    progressWrapper = wrapper != null
                        ? RenumberProgressWrapper.Construct(wrapper, this)
                        : (RenumberProgressWrapper*)null;
                }
                catch
                {
                    Marshal.FreeHGlobal((IntPtr)wrapper);
                    throw;
                }

                InitializeComponent();
            }
            catch
            {
                // Releases whatever the partly built form holds before the exception propagates to
                // the caller.
                base.Dispose(true);
                throw;
            }
        }

        public virtual void RenumberInitialised(RenumberProgressCallback.TRenumberStage newStage)
        {
            // A repeated stage is ignored, so the label is only rewritten and the base percentage
            // recomputed on a real change.
            if (newStage != stage)
            {
                stage = newStage;
                updateText = true;
                // Both fields are set before this call so the handler sees the new stage;
                // reporting 0 also resets the task bar for the new stage.
                this.backgroundWorker1.ReportProgress(0);
            }
            GC.KeepAlive(this);
        }

        public virtual void RenumberStep(ulong progress, ulong total)
        {
            // The result stays in 0..99: progress 3 of total 4 reports 75. When total is 0, or
            // progress has reached total, 99 is reported, which also avoids dividing by zero.
            if (progress < total)
            {
                this.backgroundWorker1.ReportProgress((int)(((double)progress / (double)total) * 100));
            }
            else
            {
                this.backgroundWorker1.ReportProgress(99);
            }
            GC.KeepAlive(this);
        }

        public virtual void RenumberComplete()
        {
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Managed teardown only happens on an explicit Dispose; the finaliser path frees
                // just the unmanaged wrapper.
                if (disposing)
                {
                    InnerDispose();
                }
                else
                {
                    InnerFinalise();
                }
            }
            finally
            {
                // In finally so the base form is disposed even if freeing the wrapper throws.
                base.Dispose(disposing);
            }
        }

        private void InnerDispose()
        {
            InnerFinalise();
            // Only raises CancellationPending; WorkerSupportsCancellation is set in
            // InitializeComponent, without which this call would throw.
            this.backgroundWorker1.CancelAsync();
            if (components != null)
            {
                components.Dispose();
            }
            GC.KeepAlive(this);
        }

        /// <summary>Frees the progress wrapper; a second call (Mono disposes twice) finds nothing to free.</summary>
        private void InnerFinalise()
        {
            if (progressWrapper != null)
            {
                // The wrapper is disposed before its memory is returned, so it never runs on freed
                // memory.
                progressWrapper->Dispose();
                Marshal.FreeHGlobal((IntPtr)progressWrapper);
                progressWrapper = null;
            }
        }

        protected void RenumberUI_Load(Object sender, EventArgs e)
        {
            // Replaces the resource icon assigned in InitializeComponent.
            this.Icon = SystemDefaultIcon.DefaultSystemIcon(); 
            // When a record is still being edited, no rebuild starts; the form stays open showing
            // "Starting..." and can be closed at once, since the worker is not busy.
            if (this.database.NothingInEditMode())
            {
                this.backgroundWorker1.RunWorkerAsync(this);
            }
            else
            {
                SoundUtils.PlayErrorSound();
            }
            GC.KeepAlive(this);
        }

        protected void RenumberUI_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Also reached from the completion handler's Close; by then the worker is no longer
            // busy, so that close goes through and the peal table is shown.
            if (this.backgroundWorker1.IsBusy)
            {
                MessageBox.Show(this, "Cannot close while rebuild is in progress", "Rebuild in progress", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
            }
            else
            {
                PealTableUI.ShowAllPeals(this.database, mainForm);
            }
            GC.KeepAlive(this);
        }

        protected void backgroundWorker1_DoWork(object sender,  DoWorkEventArgs e)
        {
            if ((sender as BackgroundWorker).CancellationPending == true)
            {
                e.Cancel = true;
            }
             
            // DoWork runs off the UI thread, so the bars are reset through Invoke, which blocks
            // until the reset is done and so finishes it before the rebuild starts reporting.
            this.Invoke((MethodInvoker)delegate
            {
                this.totalProgress.Value = 0;
                this.totalProgress.Minimum = 0;
                this.totalProgress.Maximum = 100;
                this.taskProgress.Value = 0;
                this.taskProgress.Minimum = 0;
                this.taskProgress.Maximum = 100;
            });


            // Runs the whole rebuild synchronously on the worker thread; the worker completes when
            // this call returns.
            this.database.RebuildDatabase((RenumberProgressCallback*)this.progressWrapper);
            // Keeps the form reachable until the rebuild, which holds the wrapper built around it,
            // has returned.
            GC.KeepAlive(this);
        }

        protected void backgroundWorker1_ProgressChanged(object sender,  ProgressChangedEventArgs e)
        {
            if (updateText == true)
            {
                switch(stage)
                {
                    case RenumberProgressCallback.TRenumberStage.NotStarted:
                        taskLbl.Text = "Starting";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RenumberPeals:
                        taskLbl.Text = "Renumber Peals";
                        break;
                    case RenumberProgressCallback.TRenumberStage.PealSort:
                        taskLbl.Text = "Sorting Peals";
                        break;
                    case RenumberProgressCallback.TRenumberStage.ReIndexTowers:
                        taskLbl.Text = "Reindexing Towers";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RenumberTowers:
                        taskLbl.Text = "Renumber Towers";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RebuildTowers:
                        taskLbl.Text = "Rebuilding Towers";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RebuildRings:
                        taskLbl.Text = "Rebuilding Rings";
                        break;
                    case RenumberProgressCallback.TRenumberStage.ReindexMethods:
                        taskLbl.Text = "Reindexing methods";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RenumberMethods:
                        taskLbl.Text = "Renumber methods";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RebuildMethods:
                        taskLbl.Text = "Rebuilding methods";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RebuildMethodSeries:
                        taskLbl.Text = "Rebuilding method series";
                        break;
                    case RenumberProgressCallback.TRenumberStage.ReindexRingers:
                        taskLbl.Text = "Reindexing ringers";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RenumberRingers:
                        taskLbl.Text = "Renumber ringers";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RebuildRingers:
                        taskLbl.Text = "Rebuilding ringers";
                        break;
                    case RenumberProgressCallback.TRenumberStage.ReindexMethodSeries:
                        taskLbl.Text = "Reindexing method series";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RenumberMethodSeries:
                        taskLbl.Text = "Renumber method series";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RebuildMethodSeriesLinks:
                        taskLbl.Text = "Rebuilding method series";
                        break;
                    case RenumberProgressCallback.TRenumberStage.ReindexComposition:
                        taskLbl.Text = "Reindexing compositions";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RenumberCompositions:
                        taskLbl.Text = "Renumber compositions";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RebuildComposition:
                        taskLbl.Text = "Rebuilding compositions";
                        break;
                    case RenumberProgressCallback.TRenumberStage.ReindexPicture:
                        taskLbl.Text = "Reindexing pictures";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RenumberPictures:
                        taskLbl.Text = "Renumber pictures";
                        break;
                    case RenumberProgressCallback.TRenumberStage.RebuildPictureLinks:
                        taskLbl.Text = "Rebuilding picture references in peals";
                        break;
                    // Unlisted stages keep the previous label text.
                    default:
                        break;
                }

                updateText = false;
                // The base assumes 26 equal stages. For a stage whose underlying value is 5, this
                // gives 4 × 3.846 = 15.38, truncated to 15.
                previousTotalProgressPercent = (int)(((int)stage - 1) * (100d / 26d));
            }
            int totalPercent;
            int taskProgressPercent;
            taskProgressPercent = e.ProgressPercentage;
            taskProgress.Value = taskProgressPercent;
            // A full task adds at most one stage's share. Task percent 50 gives 50 / 26 = 1.92,
            // truncated to 1, so with base 15 the total bar shows 16.
            int fractionProgress = (int)(((double)taskProgressPercent) / 26d);
            totalPercent = previousTotalProgressPercent + fractionProgress;
            // Totals of 100 or more are held at 100, the bar's Maximum.
            if (totalPercent < 100)
            {
                totalProgress.Value = totalPercent;
            }
            else
            {
                totalProgress.Value = 100;
            }
            GC.KeepAlive(this);
        }

        protected void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Both bars are cleared before Close; FormClosing then shows the peal table.
            taskProgress.Value = 0;
            totalProgress.Value = 0;
            taskLbl.Text = "Completed";
            this.Close();
        }

        /// <summary>
        /// ProgressChanged only fires because WorkerReportsProgress is true; without it,
        /// ReportProgress throws. The Load and FormClosing handlers are wired here too, so the
        /// rebuild starts when the form is first shown.
        /// </summary>
        protected void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RenumberUI));
            this.totalProgress = new ProgressBar();
            this.taskProgress = new ProgressBar();
            this.taskLbl = new Label();
            this.backgroundWorker1 = new BackgroundWorker();
            Label progressLbl = new Label();
            Label label2 = new Label();
            this.SuspendLayout();
            // 
            // progressLbl
            // 
            progressLbl.AutoSize = true;
            progressLbl.Location = new System.Drawing.Point(12, 70);
            progressLbl.Name = "progressLbl";
            progressLbl.Size = new System.Drawing.Size(78, 13);
            progressLbl.TabIndex = 2;
            progressLbl.Text = "Total Progress:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 14);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(110, 13);
            label2.TabIndex = 3;
            label2.Text = "Current task progress:";
            // 
            // totalProgress
            // 
            this.totalProgress.Location = new System.Drawing.Point(12, 89);
            this.totalProgress.Margin = new Padding(10);
            this.totalProgress.Name = "totalProgress";
            this.totalProgress.Size = new System.Drawing.Size(437, 23);
            this.totalProgress.TabIndex = 0;
            // 
            // taskProgress
            // 
            this.taskProgress.Location = new System.Drawing.Point(12, 33);
            this.taskProgress.Margin = new Padding(10);
            this.taskProgress.Name = "taskProgress";
            this.taskProgress.Size = new System.Drawing.Size(437, 23);
            this.taskProgress.TabIndex = 1;
            // 
            // taskLbl
            // 
            this.taskLbl.Location = new System.Drawing.Point(221, 14);
            this.taskLbl.Name = "taskLbl";
            this.taskLbl.Size = new System.Drawing.Size(228, 13);
            this.taskLbl.TabIndex = 4;
            this.taskLbl.Text = "Starting...";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // RenumberUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(462, 121);
            this.Controls.Add(this.taskLbl);
            this.Controls.Add(label2);
            this.Controls.Add(progressLbl);
            this.Controls.Add(this.taskProgress);
            this.Controls.Add(this.totalProgress);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RenumberUI";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reindexing database";
            this.TopMost = true;
            this.Load += new EventHandler(this.RenumberUI_Load);
            this.FormClosing += new FormClosingEventHandler(this.RenumberUI_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
