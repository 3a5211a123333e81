/*
 * A dialog that fills in missing place notation for a database's methods from a method collection
 * file. On load it lists every method whose place notation is empty and keeps their ids in a
 * parallel list. Import runs on a BackgroundWorker that calls the database importer with a
 * progress wrapper, whose Step and Complete calls become worker progress reports. While the import
 * runs, the Close, Import and Download buttons are disabled and closing is refused. On completion
 * the list is rebuilt and the count shown. Separately, Download fetches the collection zip to a
 * temp file and opens it on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Net;
using Duco;

namespace DucoUI
{
	public partial class ImportNotationUI : Form, ProgressCallbackUI
	{
        /// <summary>
        /// If designer setup or wrapper creation throws, the base form is disposed before the
        /// exception is rethrown, so a half-built form does not keep its resources.
        /// </summary>
        public ImportNotationUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                // The wrapper is built around this form as its ProgressCallbackUI and is handed to
                // the importer in DoWork.
                progressWrapper = new ProgressCallbackWrapper(this);
                methods = new List<uint>();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        // To items that implement ProgressCallbackUI
        public virtual void Initialised() { }
        /// <summary>
        /// ReportProgress raises ProgressChanged on the UI thread, so the bar can be set from
        /// whichever thread the importer reports on. It needs WorkerReportsProgress, which the
        /// designer code sets.
        /// </summary>
        public virtual void Step(int progressPercent)
        {
            importMethodsWorker.ReportProgress(progressPercent);
        }
        public virtual void Complete()
        {
            // Reporting 0 resets the bar when the importer finishes.
            importMethodsWorker.ReportProgress(0);
        }

        private void DisposeResources()
        {
            // Both dispose paths come through ReleaseNativeData, so the wrapper is disposed
            // whether or not managed components are.
            ReleaseNativeData();
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>The address of the collection zip, from the database settings.</summary>
        private unsafe string CollectionAddress()
        {
            // The setting overrides the built-in address. The same value feeds both the download
            // and the Download button's tooltip.
            return database.Settings()->Data.Get("MethodCollectionURL", "https://www.methods.org.uk/method-collections/xml-zip-files/allmeths-xml.zip");
        }

        /// <summary>Imports in the background, for every method listed or the chosen one (none chosen: the error sound); Close waits for it.</summary>
        protected void importBtn_Click(System.Object sender, EventArgs e)
        {
            // With one method chosen but nothing selected, there is no id to import, so only the
            // error sound plays.
            if (oneMethod.Checked && methodList.SelectedIndex == -1)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            // These stay disabled until RunWorkerCompleted. With closeBtn disabled, FormClosing
            // refuses to close.
            closeBtn.Enabled = false;
            importBtn.Enabled = false;
            downloadFileBtn.Enabled = false;
            ImportNotationUIArgs args = new ImportNotationUIArgs();
            args.fileName = fileNameEditor.Text;
            // A copy is passed because GenerateMethodOptions clears methods on completion. For one
            // method, the combo index picks the id at the same position, e.g. index 2 gives
            // methods[2].
            args.methods = allMethods.Checked ? new List<uint>(methods) : new List<uint> { methods[methodList.SelectedIndex] };
            importMethodsWorker.RunWorkerAsync(args);
        }

        /// <summary>Lists the methods without place notation; methods holds their ids in the same order.</summary>
        protected unsafe void GenerateMethodOptions()
        {
            // Items and ids are cleared together so combo index i always matches methods[i].
            methodList.Items.Clear();
            methods.Clear();
            ObjectId id = new ObjectId();
            for (bool found = database.FirstMethod(&id, false); found; found = database.NextMethod(&id, true, false))
            {
                // Only methods with an empty notation string are offered, so methods that already
                // have notation are never overwritten from this list.
                if (((MethodData)database.Database()->methods.Data.FindObject(id.objectId)).placeNotation.Length == 0)
                {
                    methodList.Items.Add(database.FullName(TObjectType.kMethod, &id));
                    methods.Add(id.objectId);
                }
            }
        }

        private void ReleaseNativeData()
        {
            // Called from both the disposing and the finalizer path of Dispose.
            progressWrapper.Dispose();
        }

        #region Windows Form Designer generated code
		/// <summary>
		/// Besides layout, this wires the worker, download, Load and FormClosing events to the
		/// handlers below.
		/// </summary>
		protected void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportNotationUI));
            this.closeBtn = new System.Windows.Forms.Button();
            this.fileNameEditor = new System.Windows.Forms.TextBox();
            this.importBtn = new System.Windows.Forms.Button();
            this.allMethods = new System.Windows.Forms.RadioButton();
            this.oneMethod = new System.Windows.Forms.RadioButton();
            this.methodList = new System.Windows.Forms.ComboBox();
            this.openFileBtn = new System.Windows.Forms.Button();
            this.downloadFileBtn = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.noOfMethodsUpdated = new System.Windows.Forms.ToolStripStatusLabel();
            this.importMethodsWorker = new System.ComponentModel.BackgroundWorker();
            this.websiteBtn = new System.Windows.Forms.Button();
            this.downloadClient = new System.Net.WebClient();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            //
            // closeBtn
            //
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.Location = new Point(383, 89);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.TabIndex = 9;
            this.closeBtn.Text = "&Close";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            //
            // fileNameEditor
            //
            this.fileNameEditor.Location = new Point(9, 12);
            this.fileNameEditor.Name = "fileNameEditor";
            this.fileNameEditor.ReadOnly = true;
            this.fileNameEditor.Size = new System.Drawing.Size(374, 20);
            this.fileNameEditor.TabIndex = 1;
            this.toolTip.SetToolTip(this.fileNameEditor, "Name of the file containing the CC method collection");
            //
            // importBtn
            //
            this.importBtn.Location = new Point(308, 89);
            this.importBtn.Name = "importBtn";
            this.importBtn.Size = new System.Drawing.Size(75, 23);
            this.importBtn.TabIndex = 8;
            this.importBtn.Text = "Import";
            this.toolTip.SetToolTip(this.importBtn, "Start importing the selected methods");
            this.importBtn.UseVisualStyleBackColor = true;
            this.importBtn.Click += new System.EventHandler(this.importBtn_Click);
            //
            // allMethods
            //
            this.allMethods.AutoSize = true;
            this.allMethods.Location = new Point(9, 40);
            this.allMethods.Name = "allMethods";
            this.allMethods.Size = new System.Drawing.Size(311, 17);
            this.allMethods.TabIndex = 3;
            this.allMethods.Text = "Import place notation for all existing methods without notation";
            this.toolTip.SetToolTip(this.allMethods, "Update all methods without notation");
            this.allMethods.UseVisualStyleBackColor = true;
            this.allMethods.CheckedChanged += new System.EventHandler(this.allMethods_CheckedChanged);
            //
            // oneMethod
            //
            this.oneMethod.AutoSize = true;
            this.oneMethod.Checked = true;
            this.oneMethod.Location = new Point(9, 63);
            this.oneMethod.Name = "oneMethod";
            this.oneMethod.Size = new System.Drawing.Size(198, 17);
            this.oneMethod.TabIndex = 4;
            this.oneMethod.TabStop = true;
            this.oneMethod.Text = "Import place notation for one method";
            this.toolTip.SetToolTip(this.oneMethod, "Update only the selected method");
            this.oneMethod.UseVisualStyleBackColor = true;
            this.oneMethod.CheckedChanged += new System.EventHandler(this.oneMethod_CheckedChanged);
            //
            // methodList
            //
            this.methodList.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            this.methodList.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.methodList.FormattingEnabled = true;
            this.methodList.Location = new Point(260, 62);
            this.methodList.Name = "methodList";
            this.methodList.Size = new System.Drawing.Size(198, 21);
            this.methodList.TabIndex = 5;
            this.methodList.SelectedIndexChanged += new System.EventHandler(this.methodList_SelectedIndexChanged);
            //
            // openFileBtn
            //
            this.openFileBtn.Location = new Point(386, 10);
            this.openFileBtn.Margin = new System.Windows.Forms.Padding(0, 2, 2, 0);
            this.openFileBtn.Name = "openFileBtn";
            this.openFileBtn.Size = new System.Drawing.Size(75, 23);
            this.openFileBtn.TabIndex = 2;
            this.openFileBtn.Text = "Choose file";
            this.toolTip.SetToolTip(this.openFileBtn, "Choose the file to import");
            this.openFileBtn.UseVisualStyleBackColor = true;
            this.openFileBtn.Click += new System.EventHandler(this.openFileBtn_Click);
            //
            // downloadFileBtn
            //
            this.downloadFileBtn.Location = new Point(185, 89);
            this.downloadFileBtn.Margin = new System.Windows.Forms.Padding(0, 2, 2, 0);
            this.downloadFileBtn.Name = "downloadFileBtn";
            this.downloadFileBtn.Size = new System.Drawing.Size(75, 23);
            this.downloadFileBtn.TabIndex = 7;
            this.downloadFileBtn.Text = "Download";
            this.downloadFileBtn.UseVisualStyleBackColor = true;
            this.downloadFileBtn.Click += new System.EventHandler(this.downloadFileBtn_Click);
            //
            // statusStrip1
            //
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.noOfMethodsUpdated});
            this.statusStrip1.Location = new System.Drawing.Point(0, 123);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(470, 22);
            this.statusStrip1.TabIndex = 6;
            this.statusStrip1.Text = "statusStrip1";
            //
            // progressBar
            //
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            //
            // noOfMethodsUpdated
            //
            this.noOfMethodsUpdated.Name = "noOfMethodsUpdated";
            this.noOfMethodsUpdated.Size = new System.Drawing.Size(0, 17);
            //
            // importMethodsWorker
            //
            this.importMethodsWorker.WorkerReportsProgress = true;
            this.importMethodsWorker.WorkerSupportsCancellation = true;
            this.importMethodsWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.importMethodsWorker_DoWork);
            this.importMethodsWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.importMethodsWorker_ProgressChanged);
            this.importMethodsWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.importMethodsWorker_RunWorkerCompleted);
            //
            // websiteBtn
            //
            this.websiteBtn.Location = new Point(9, 89);
            this.websiteBtn.Name = "websiteBtn";
            this.websiteBtn.Size = new System.Drawing.Size(171, 23);
            this.websiteBtn.TabIndex = 6;
            this.websiteBtn.Text = "Central Council Methods website";
            this.toolTip.SetToolTip(this.websiteBtn, "Go to the Central Council method collections website");
            this.websiteBtn.UseVisualStyleBackColor = true;
            this.websiteBtn.Click += new System.EventHandler(this.websiteBtn_Click);
            //
            // downloadClient
            //
            this.downloadClient.BaseAddress = "";
            this.downloadClient.CachePolicy = null;
            this.downloadClient.Credentials = null;
            this.downloadClient.Encoding = ((System.Text.Encoding)(resources.GetObject("downloadClient.Encoding")));
            this.downloadClient.Headers = ((System.Net.WebHeaderCollection)(resources.GetObject("downloadClient.Headers")));
            this.downloadClient.QueryString = ((System.Collections.Specialized.NameValueCollection)(resources.GetObject("downloadClient.QueryString")));
            this.downloadClient.UseDefaultCredentials = false;
            this.downloadClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(this.downloadClient_DownloadFileCompleted);
            //
            // ImportNotationUI
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeBtn;
            this.ClientSize = new System.Drawing.Size(470, 145);
            this.Controls.Add(this.websiteBtn);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.methodList);
            this.Controls.Add(this.oneMethod);
            this.Controls.Add(this.allMethods);
            this.Controls.Add(this.importBtn);
            this.Controls.Add(this.openFileBtn);
            this.Controls.Add(this.downloadFileBtn);
            this.Controls.Add(this.fileNameEditor);
            this.Controls.Add(this.closeBtn);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportNotationUI_FormClosing);
            this.HelpButton = true;
            this.Load += new System.EventHandler(this.ImportNotationUI_Load);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportNotationUI";
            this.Text = "Import place notation from libraries";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        protected bool OpenFileSelectionDlg()
        {
            // The dialog accepts only .xml files. It starts from the database's current collection
            // file when there is one.
            OpenFileDialog errorDlg = new OpenFileDialog();
            errorDlg.Filter = "Xml files (*.xml)|*.xml";
            try
            {
                // Errors from the path calls, such as an empty file name, are ignored so the
                // dialog still opens with its defaults.
                errorDlg.FileName = Path.GetFileName(database.XmlMethodCollectionFile());
                errorDlg.InitialDirectory = Path.GetDirectoryName(database.XmlMethodCollectionFile());
            }
            catch (System.Exception)
            { }

            errorDlg.RestoreDirectory = true;
            DialogResult result = errorDlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                try
                {
                    string fileName = errorDlg.FileName;
                    // The file is opened and closed at once to check it can be read before its
                    // name is accepted. On failure the box keeps its old text.
                    errorDlg.OpenFile().Close();
                    fileNameEditor.Text = fileName;
                }
                catch(System.Exception e)
                {
                    SoundUtils.PlayErrorSound();
                    string errorString = e.Message;
                    string str = "Error: Could not open file: ";
                    MessageBox.Show(this, str + errorString);
                }
            }
            else if (result == DialogResult.Cancel)
            {
                // Cancelling with no file chosen leaves nothing to import, so Import is disabled.
                if (fileNameEditor.Text.Length == 0)
                {
                    importBtn.Enabled = false;
                }
                // Only a cancel returns false. OK returns true even when the file could not be
                // opened.
                return false;
            }
            return true;
        }

        protected void closeBtn_Click(System.Object sender, EventArgs e)
        {
            Close();
        }

        protected void downloadFileBtn_Click(System.Object sender, EventArgs e)
        {
            downloadFileBtn.Enabled = false;
            importBtn.Enabled = false;
            // GetTempFileName creates a unique temp file, and only its name is kept with a .zip
            // extension. For example, tmp1A2B.tmp becomes tmp1A2B.zip, joined onto the temp folder
            // path, which ends with a separator.
            string tempPath = Path.GetFileName(Path.GetTempFileName());
            tempPath = Path.ChangeExtension(tempPath, ".zip");
            string tmpDirectory = Path.GetTempPath();
            tmpDirectory = tmpDirectory + tempPath;

            Uri uri = new Uri(CollectionAddress());
            // The target path is also passed as the user state so the completion handler knows
            // which file to open.
            downloadClient.DownloadFileAsync(uri, tmpDirectory, tmpDirectory);
        }

        protected unsafe void websiteBtn_Click(System.Object sender, EventArgs e)
        {
            // The address comes from settings with a built-in fallback.
            string site = database.Settings()->Data.Get("MethodCollectionsWebsiteURL", "http://www.methods.org.uk/method-collections/xml-zip-files/index.htm");
            try
            {
                // Failures to launch the browser are ignored, and the dialog stays as it is.
                System.Diagnostics.Process.Start(site);
            }
            catch (System.Exception)
            { }
        }

        protected void openFileBtn_Click(System.Object sender, EventArgs e)
        {
            OpenFileSelectionDlg();
        }

        protected void oneMethod_CheckedChanged(System.Object sender, EventArgs e)
        {
            methodList.Enabled = oneMethod.Checked;
            // Switching to one method leaves Import usable only while a method is selected.
            importBtn.Enabled = methodList.SelectedIndex != -1;
        }
        
        protected void allMethods_CheckedChanged(System.Object sender, EventArgs e)
        {
            methodList.Enabled = !allMethods.Checked;
            // Import of all listed methods needs no selection.
            importBtn.Enabled = true;
        }

        protected void methodList_SelectedIndexChanged(System.Object sender, EventArgs e)
        {
            importBtn.Enabled = methodList.SelectedIndex != -1;
        }

        protected void ImportNotationUI_Load(System.Object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();

            string tip = "Download the default file from the Central Council so you can extract it somewhere to use: ";
            tip += CollectionAddress();
            toolTip.SetToolTip(downloadFileBtn, tip);

            // Import starts enabled only when the database already names a collection file.
            importBtn.Enabled = database.XmlMethodCollectionFile().Length > 0;
            fileNameEditor.Text = database.XmlMethodCollectionFile();
            GenerateMethodOptions();
            if (fileNameEditor.Text.Length <= 0)
            {
                // With no known file, the user is asked for one straight away.
                OpenFileSelectionDlg();
            }
        }

        protected void ImportNotationUI_FormClosing(System.Object sender, FormClosingEventArgs e)
        {
            // Each busy case refuses the close. The download and the import also get a
            // cancellation request, so the user must close again afterwards.
            if (!closeBtn.Enabled)
            {
                e.Cancel = true;
            }
            if(downloadClient.IsBusy)
            {
                downloadClient.CancelAsync();
                e.Cancel = true;
            }
            if (importMethodsWorker.IsBusy)
            {
                importMethodsWorker.CancelAsync();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// This runs off the UI thread, so label changes go through Invoke.
        /// </summary>
        protected void importMethodsWorker_DoWork(System.Object sender, DoWorkEventArgs e)
        {
            ImportNotationUIArgs args = (ImportNotationUIArgs)e.Argument;
            uint importCount = database.ImportMethodPlaceNotations(progressWrapper, args.fileName, args.methods);

            // importCount is unsigned, so this branch is taken only when it is 0.
            if(importCount <= 0)
            {
                Invoke((MethodInvoker)delegate { noOfMethodsUpdated.Text = "No methods updated"; });
                SoundUtils.PlayErrorSound();
            }
            else
            {
                Invoke((MethodInvoker)delegate { noOfMethodsUpdated.Text = Convert.ToString(importCount) + " methods updated"; });
                SoundUtils.PlayFinishedSound();
            }
        }

        protected void importMethodsWorker_ProgressChanged(System.Object sender, ProgressChangedEventArgs e)
        {
            // Values above 100 are clamped because ToolStripProgressBar.Value throws when set
            // above its Maximum, which defaults to 100.
            if (e.ProgressPercentage > 100)
            {
                progressBar.Value = 100;
            }
            else
            {
                progressBar.Value = e.ProgressPercentage;
            }
        }

        protected void importMethodsWorker_RunWorkerCompleted(System.Object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread after DoWork ends, and restores the controls disabled in
            // importBtn_Click.
            progressBar.Value = 0;
            closeBtn.Enabled = true;
            downloadFileBtn.Enabled = true;
            // The methods still without notation are listed again, and counted.
            GenerateMethodOptions();
            // Rebuilding the list clears the selection, so only the all-methods mode can import
            // straight away.
            importBtn.Enabled = allMethods.Checked;
            // This extends DoWork's text, e.g. "3 methods updated, 5 without notation".
            noOfMethodsUpdated.Text += ", " + methods.Count + " without notation";
        }

        protected void downloadClient_DownloadFileCompleted(System.Object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            downloadFileBtn.Enabled = true;
            importBtn.Enabled = true;
            // On success the downloaded zip is opened with the shell's default handler. A
            // cancelled download with no error gets only the error sound.
            if (!e.Cancelled && (e.Error == null))
            {
                if (e.UserState != null)
                {
                    System.Diagnostics.Process.Start((string)e.UserState);
                }
            }
            else
            {
                SoundUtils.PlayErrorSound();
                if (e.Error != null)
                {
                    MessageBox.Show(this, e.Error.ToString(), "Error downloading file");
                }
            }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The disposing path frees the wrapper and the designer components. The finalizer path
            // frees only the wrapper. base.Dispose runs in finally so it happens even if releasing
            // throws.
            if (disposing)
            {
                try
                {
                    DisposeResources();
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
                    ReleaseNativeData();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private DatabaseManager database;
        
        /// <summary>
        /// This is created in the constructor and disposed in ReleaseNativeData.
        /// </summary>
        private ProgressCallbackWrapper progressWrapper;

        private TextBox fileNameEditor;
        
        private Button importBtn;
        
        /// <summary>
        /// Ids of the listed methods, in the same order as methodList's items.
        /// </summary>
        private List<uint> methods;
        
        private static ManualResetEvent allDone;
        
        private RadioButton allMethods;

        private RadioButton oneMethod;
        
        private ComboBox methodList;
        
        private Button closeBtn;
        
        private Button openFileBtn;
        
        private Button downloadFileBtn;
        
        private ToolStripProgressBar progressBar;
        
        private ToolStripStatusLabel noOfMethodsUpdated;
        
        private BackgroundWorker importMethodsWorker;
        
        private WebClient downloadClient;
        
        private Button websiteBtn;

        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.StatusStrip statusStrip1;

        private System.Windows.Forms.ToolTip toolTip;
    }
}
