/*
 * Searches a performance site by the criteria on the Search tab, lists what it finds, and imports
 * the ticked performances into the ringing database. The Search button starts a background worker;
 * it copies the criteria from the controls on the window's thread, runs the search, and its
 * completion handler fills the grid. Each row keeps the site id in its Tag, and the hidden id
 * column shows the matching database peal where one exists. Import parses each ticked row through
 * the parser and its two callback wrappers, then either attaches the site id to a likely duplicate
 * or opens the peal editor. As a database observer, the form fills in peal ids as peals change,
 * and Dispose releases the native objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Xml.Linq;
using Duco;

namespace DucoUI
{
    /// \brief Implement a UI to allow searching of peals and quarteral peals from bellboard
    public partial class BellboardSearchUI : Form, RingingDatabaseObserver, BellboardParserUIWrapper, BellboardPerformanceParserConfirmRingerCallbackUIWrapper        
    {
        System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TableLayoutPanel searchLayoutPanel;
        private System.Windows.Forms.Button searchBtn;
        private System.Windows.Forms.TextBox ringerName;        
		private System.Windows.Forms.Button importBtn;
        private DatabaseManager database;
        /// <summary>
        /// Native search object; its Data holds the criteria and runs the search, and DeleteObjects
        /// destructs it.
        /// </summary>
        private Duco.BellboardSearch search = new Duco.BellboardSearch();
        DataGridView results;
        private System.Windows.Forms.DateTimePicker fromDate;
        private System.Windows.Forms.DateTimePicker toDate;
        BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.TabPage resultsPage;
        private System.Windows.Forms.TextBox placename;
        private System.Windows.Forms.TextBox association;
        private System.Windows.Forms.TextBox method;
        private System.Windows.Forms.Label statusLbl;
        /// <summary>
        /// Holds the last parsed performance, which ImportPerformance reads, so it must run
        /// straight after a successful Parse.
        /// </summary>
        private Duco.BellboardPerformanceParser parser = new Duco.BellboardPerformanceParser();
        BellboardParserWrapper callbackWrapper;
        /// <summary>
        /// Counts both site ids attached to existing peals and editors opened during one Import
        /// click.
        /// </summary>
        UInt32 numberDownloaded;		
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set when the duplicate dialog is cancelled; the remaining ticked rows are then skipped
        /// and stay ticked.
        /// </summary>
        private bool stopHere;
        private System.Windows.Forms.TextBox placeDedication;
        /// <summary>
        /// Hidden column holding the database peal id as a uint, or null where no peal has the
        /// row's site id.
        /// </summary>
        private DataGridViewTextBoxColumn DucoId;
        private DataGridViewCheckBoxColumn importColumn;
        private DataGridViewTextBoxColumn dateColumn;
        private DataGridViewTextBoxColumn locationColumn;
        private DataGridViewTextBoxColumn methodColumn;
        private RadioButton handBellsType;
        private RadioButton towerBellsType;
        private RadioButton bothBellsType;
        private RadioButton quarterPeals;
        private RadioButton peals;
        private RadioButton allLengths;
        private TextBox county;
        private BellboardRingerParserWrapper ringerCallbackWrapper = new BellboardRingerParserWrapper();

        /// \brief Call-back function when a performance has been cancelled due to an error
        public virtual void Cancelled(string bellboardId, string errorMessage)
        {
            // Process error
            SoundUtils.PlayErrorSound();
            DucoUILog.PrintError(errorMessage);
            statusLbl.Text = "Download of performance " + bellboardId + " cancelled due to error";
            // Keeps the form reachable until this point in the method.
            GC.KeepAlive(this);
        }        

        private void searchBtn_Click(object sender, EventArgs e)
        {
            // While a search runs, a click asks it to stop; the flag is only read after the search
            // call returns.
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
                SoundUtils.PlayErrorSound();
            }
            else
            {
                results.Rows.Clear();
                searchBtn.Enabled = false;
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// \brief Append text to the status label
        /// \param nextText is the next string to append to the status label
        private void AppendStatusLabelText(string nextText)
        {
            // Joins texts with "; ", and only the first text is trimmed: "" then "3 imported"
            // gives "3 imported", then "x" gives "3 imported; x". Empty text is ignored.
            if (statusLbl.Text.Length > 0 && nextText.Length > 0)
            {
                Label label = statusLbl;
                label.Text = label.Text + "; " + nextText;
            }
            else if (nextText.Length > 0)
                statusLbl.Text = nextText.Trim();
        }

        public BellboardSearchUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            InitializeComponent();
            // The wrappers take this form, so they are built after the controls; the observer
            // registered next is removed in DeleteObjects.
            callbackWrapper = new BellboardParserWrapper(this);
            ringerCallbackWrapper = new BellboardRingerParserWrapper(this);
            database.AddObserver(this);
        }

        private void BellboardSearchUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            // Defaults to no bell-type or length filter and the year up to today, replacing the
            // designer's date.
            bothBellsType.Checked = true;
            allLengths.Checked = true;
            fromDate.Value = DateTime.Today.AddYears(-1);
            toDate.Value = DateTime.Today;
        }

        /// <summary>Copies the criteria from the controls into the search, on the window's thread.</summary>
        private void SetSearchCriteria()
        {
            BellboardSearchData criteria = search.Data;
            criteria.association = association.Text;
            criteria.ringer = ringerName.Text;
            criteria.place = placename.Text;
            criteria.dedication = placeDedication.Text;
            criteria.county = county.Text;
            criteria.method = method.Text;
            criteria.from = fromDate.Value.Date;
            criteria.to = toDate.Value.Date;
            // Three-way choice: hand bells gives true, tower gives false, and Both gives null; the
            // length choice below follows the same pattern.
            criteria.handbells = handBellsType.Checked ? true : towerBellsType.Checked ? false : (bool?)null;
            criteria.peals = peals.Checked ? true : quarterPeals.Checked ? false : (bool?)null;
        }

        private unsafe void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork runs off the window's thread, so the controls are read through Invoke, which
            // blocks until every criterion is set.
            Invoke(new Action(SetSearchCriteria));
            e.Result = search.Data.Search(BellboardSearchData.SiteAddress(database.Settings()->Data));
            // Cancellation is reported only after the search has finished, so its result is then
            // dropped.
            e.Cancel = backgroundWorker1.CancellationPending;
        }

        /// <summary>Lists the performances found; one already in the database shows its id.</summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            searchBtn.Enabled = true;
            statusLbl.Text = "";
            // Checked before e.Result is read, because reading Result throws when the work failed
            // or was cancelled.
            if (e.Error != null || e.Cancelled)
            {
                SoundUtils.PlayErrorSound();
                AppendStatusLabelText(e.Cancelled ? "Search stopped" : "Search failed: " + e.Error.Message);
                return;
            }
            List<XElement> found = (List<XElement>)e.Result;
            foreach (XElement performance in found)
            {
                // A performance without an id gets "", which PealWithId never matches, so its row
                // shows no peal id.
                string bellboardId = (string)performance.Attribute("id") ?? "";
                // Values follow the column order: peal id, import box, date, place, and the title
                // in the Method column.
                int row = results.Rows.Add(PealWithId(bellboardId), CheckState.Unchecked, BellboardPerformanceParserData.Date(performance).ToDateTime().ToShortDateString(), BellboardPerformanceParserData.Place(performance), BellboardPerformanceParserData.Title(performance));
                // The site id in Tag is what Import and DatabaseChanged match rows by.
                results.Rows[row].Tag = bellboardId;
            }
            AppendStatusLabelText(found.Count + " performances found");
            tabControl.SelectedTab = resultsPage;
            results.AutoResizeColumns();
        }

        /// <summary>The id of the peal with this site id, or null where none has it.</summary>
        private unsafe object PealWithId(string bellboardId)
        {
            // Scans every peal record for each result row, so the cost is rows times records.
            foreach (IntPtr record in database.Database()->peals.Data.Records)
            {
                // An empty site id matches nothing, not even records whose own id is empty.
                if (bellboardId.Length > 0 && ((PealData)((RingingRecord*)record)->Body).bellBoardId == bellboardId)
                    return ((RingingRecord*)record)->objectId.objectId;
            }
            return null;
        }

        /// <summary>A click on the import box ticks it; on a performance already in the database, opens its peal.</summary>
        private unsafe void results_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have a row index of -1.
            if (e.RowIndex < 0)
                return;
            // Commits the checkbox edit at once, so Import reads Checked without the user leaving
            // the cell.
            if (e.ColumnIndex == importColumn.Index)
                results.EndEdit();
            else if (results.Rows[e.RowIndex].Cells[DucoId.Index].Value is uint pealId)
            {
                ObjectId id = new ObjectId(pealId);
                PealUI.ShowPeal(database, MdiParent, &id);
            }
        }

        /// <summary>Downloads each ticked performance and imports it, until one is stopped.</summary>
        private unsafe void importBtn_Click(object sender, EventArgs e)
        {
            stopHere = false;
            numberDownloaded = 0;
            statusLbl.Text = "";
            foreach (DataGridViewRow row in results.Rows)
            {
                // The three-state column holds CheckState values, so the comparison is with
                // CheckState.Checked and not true.
                if (stopHere || !Equals(row.Cells[importColumn.Index].Value, CheckState.Checked))
                    continue;
                // Unticked before parsing, so a row that fails to parse is not tried again on the
                // next click.
                row.Cells[importColumn.Index].Value = CheckState.Unchecked;
                // Only when Parse succeeds is the performance it leaves in parser.Data imported.
                if (parser.Data.Parse(BellboardSearchData.SiteAddress(database.Settings()->Data), (string)row.Tag, database.Database()->Data, callbackWrapper, ringerCallbackWrapper))
                    ImportPerformance((string)row.Tag);
            }
            AppendStatusLabelText(numberDownloaded + " imported");
        }

        /// <summary>
        /// Opens the peal editor on the performance, with what the database lacks marked; where
        /// the database may hold it already, asks first whether to give that peal the site id.
        /// </summary>
        private unsafe void ImportPerformance(string bellboardId)
        {
            BellboardPerformanceParserData download = parser.Data;
            RingingRecord* existing = download.PossibleDuplicate(database.Database()->Data);
            // A possible duplicate that already has this site id is skipped and not counted.
            if (existing != null && ((PealData)existing->Body).bellBoardId == bellboardId)
            {
                AppendStatusLabelText("Performance " + bellboardId + " is already in the database");
                return;
            }
            if (existing != null)
            {
                using (BellBoardConfirmIdUpdate confirm = new BellBoardConfirmIdUpdate(database))
                {
                    // Shows the downloaded performance beside the existing peal; Yes attaches the
                    // id, No opens the editor anyway, and Cancel stops the rest of the import.
                    confirm.SetPeals((Peal*)download.Performance(), (Peal*)existing);
                    DialogResult answer = confirm.ShowDialog(this);
                    stopHere = answer == DialogResult.Cancel;
                    if (answer == DialogResult.Yes)
                    {
                        // The existing record is not edited in place: a copy gets the id, is
                        // written back through UpdatePeal, then destructed.
                        Peal peal = new Peal();
                        DucoNative.AssignPeal(&peal, (Peal*)existing);
                        peal.Data.bellBoardId = bellboardId;
                        database.UpdatePeal(&peal, true);
                        peal.Destruct();
                        ++numberDownloaded;
                    }
                    // Any answer but No ends here, so only No falls through to the editor.
                    if (answer != DialogResult.No)
                        return;
                }
            }
            PealUI editor = PealUI.PreparePealUI(database, MdiParent, download.Performance());
            editor.Show();
            // The missing items are marked after Show and before DownloadComplete.
            if (download.missingAssociation.Length > 0)
                editor.SetMissingAssociationFromDownload(download.missingAssociation);
            if (download.missingTower.Length > 0)
                editor.SetMissingTowerFromDownload(download.missingTower, download.tenorWeight, download.tenorKey, download.towerbaseId, download.doveId);
            if (download.missingRing.Length > 0)
                editor.SetMissingRingFromDownload(download.missingRing);
            if (download.missingMethod.Length > 0)
                editor.SetMissingMethodFromDownload(download.missingMethod);
            foreach (DownloadedRinger ringer in download.missingRingers)
                editor.SetMissingRingerFromDownload((int)ringer.bell, ringer.name, ringer.strapper, ringer.conductor);
            editor.DownloadComplete();
            ++numberDownloaded;
        }

        public bool ConfirmRinger(string downloadedName, string databaseName)
        {
            // Yes confirms that the two names are the same ringer.
            return MessageBox.Show(this, "Is " + downloadedName + " in the downloaded performance the ringer " + databaseName + "?", "Confirm ringer", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>A peal given a site id shows its id on that performance's row.</summary>
        public unsafe void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            // Only added or changed peals matter; deletions and other object types leave the grid
            // alone.
            if (type != TObjectType.kPeal || id == null || eventId == TEventType.EDeleted)
                return;
            string bellboardId = database.BellboardId(id);
            foreach (DataGridViewRow row in results.Rows)
            {
                // Fills the id column on rows with this site id, so performances imported through
                // the editor show as already present.
                if (bellboardId.Length > 0 && Equals(row.Tag, bellboardId))
                    row.Cells[DucoId.Index].Value = id->objectId;
            }
        }

        private void DeleteObjects()
        {
            // Unregisters the observer and releases the native search, the parser and both
            // wrappers; it runs on both Dispose paths.
            database?.RemoveObserver(this);
            search.Destruct();
            parser.Destruct();
            callbackWrapper.Dispose();
            ringerCallbackWrapper.Dispose();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.importBtn = new System.Windows.Forms.Button();
            this.results = new System.Windows.Forms.DataGridView();
            this.DucoId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.importColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.locationColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.methodColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusLbl = new System.Windows.Forms.Label();
            this.searchLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.association = new System.Windows.Forms.TextBox();
            this.method = new System.Windows.Forms.TextBox();
            this.ringerName = new System.Windows.Forms.TextBox();
            this.searchBtn = new System.Windows.Forms.Button();
            this.fromDate = new System.Windows.Forms.DateTimePicker();
            this.toDate = new System.Windows.Forms.DateTimePicker();
            this.placename = new System.Windows.Forms.TextBox();
            this.placeDedication = new System.Windows.Forms.TextBox();
            this.county = new System.Windows.Forms.TextBox();
            this.handBellsType = new System.Windows.Forms.RadioButton();
            this.towerBellsType = new System.Windows.Forms.RadioButton();
            this.bothBellsType = new System.Windows.Forms.RadioButton();
            this.quarterPeals = new System.Windows.Forms.RadioButton();
            this.peals = new System.Windows.Forms.RadioButton();
            this.allLengths = new System.Windows.Forms.RadioButton();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.resultsPage = new System.Windows.Forms.TabPage();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            System.Windows.Forms.TableLayoutPanel resultsLayoutPanel;
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
            System.Windows.Forms.FlowLayoutPanel bellsTypeLayoutPanel;
            System.Windows.Forms.GroupBox groupBox1;
            System.Windows.Forms.FlowLayoutPanel performanceLengthLayout;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label ringerNameLbl;
            System.Windows.Forms.Label fromLbl;
            System.Windows.Forms.Label toLbl;
            System.Windows.Forms.Label associationLbl;
            System.Windows.Forms.Label methodLbl;
            System.Windows.Forms.GroupBox groupBox4;
            System.Windows.Forms.Label townLbl;
            System.Windows.Forms.Label dedicationLbl;
            System.Windows.Forms.Label countyLbl;
            resultsLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            bellsTypeLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            performanceLengthLayout = new System.Windows.Forms.FlowLayoutPanel();
            groupBox2 = new System.Windows.Forms.GroupBox();
            ringerNameLbl = new System.Windows.Forms.Label();
            fromLbl = new System.Windows.Forms.Label();
            toLbl = new System.Windows.Forms.Label();
            associationLbl = new System.Windows.Forms.Label();
            methodLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.TabPage SearchPage = new System.Windows.Forms.TabPage();
            groupBox4 = new System.Windows.Forms.GroupBox();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            townLbl = new System.Windows.Forms.Label();
            dedicationLbl = new System.Windows.Forms.Label();
            countyLbl = new System.Windows.Forms.Label();
            resultsLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.results)).BeginInit();
            SearchPage.SuspendLayout();
            this.searchLayoutPanel.SuspendLayout();
            groupBox4.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox1.SuspendLayout();
            bellsTypeLayoutPanel.SuspendLayout();
            groupBox2.SuspendLayout();
            performanceLengthLayout.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.resultsPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // resultsLayoutPanel
            // 
            resultsLayoutPanel.ColumnCount = 2;
            resultsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            resultsLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            resultsLayoutPanel.Controls.Add(this.importBtn, 1, 1);
            resultsLayoutPanel.Controls.Add(this.results, 0, 0);
            resultsLayoutPanel.Controls.Add(this.statusLbl, 0, 1);
            resultsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            resultsLayoutPanel.Location = new System.Drawing.Point(3, 3);
            resultsLayoutPanel.Name = "resultsLayoutPanel";
            resultsLayoutPanel.RowCount = 2;
            resultsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            resultsLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            resultsLayoutPanel.Size = new System.Drawing.Size(608, 353);
            resultsLayoutPanel.TabIndex = 1;
            // 
            // importBtn
            // 
            this.importBtn.Location = new System.Drawing.Point(530, 327);
            this.importBtn.Name = "importBtn";
            this.importBtn.Size = new System.Drawing.Size(75, 23);
            this.importBtn.TabIndex = 1;
            this.importBtn.Text = "Import";
            this.importBtn.UseVisualStyleBackColor = true;
            this.importBtn.Click += new System.EventHandler(this.importBtn_Click);
            // 
            // results
            // 
            this.results.AllowUserToAddRows = false;
            this.results.AllowUserToDeleteRows = false;
            this.results.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.results.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.results.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DucoId,
            this.importColumn,
            this.dateColumn,
            this.locationColumn,
            this.methodColumn});
            resultsLayoutPanel.SetColumnSpan(this.results, 2);
            this.results.Dock = System.Windows.Forms.DockStyle.Fill;
            this.results.Location = new System.Drawing.Point(3, 3);
            this.results.Name = "results";
            this.results.RowHeadersVisible = false;
            this.results.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.results.Size = new System.Drawing.Size(602, 318);
            this.results.TabIndex = 2;
            this.results.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.results_CellContentClick);
            // 
            // DucoId
            // 
            this.DucoId.HeaderText = "DucoId";
            this.DucoId.Name = "DucoId";
            this.DucoId.Visible = false;
            this.DucoId.Width = 48;
            // 
            // importColumn
            // 
            this.importColumn.HeaderText = "";
            this.importColumn.MinimumWidth = 20;
            this.importColumn.Name = "importColumn";
            this.importColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.importColumn.ThreeState = true;
            this.importColumn.Width = 20;
            // 
            // dateColumn
            // 
            this.dateColumn.HeaderText = "Date";
            this.dateColumn.Name = "dateColumn";
            this.dateColumn.ReadOnly = true;
            this.dateColumn.Width = 55;
            // 
            // locationColumn
            // 
            this.locationColumn.HeaderText = "Place";
            this.locationColumn.Name = "locationColumn";
            this.locationColumn.ReadOnly = true;
            this.locationColumn.Width = 59;
            // 
            // methodColumn
            // 
            this.methodColumn.HeaderText = "Method";
            this.methodColumn.Name = "methodColumn";
            this.methodColumn.ReadOnly = true;
            this.methodColumn.Width = 68;
            // 
            // statusLbl
            // 
            this.statusLbl.AutoSize = true;
            this.statusLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusLbl.Location = new System.Drawing.Point(3, 327);
            this.statusLbl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.statusLbl.Name = "statusLbl";
            this.statusLbl.Size = new System.Drawing.Size(521, 26);
            this.statusLbl.TabIndex = 3;
            // 
            // SearchPage
            // 
            SearchPage.Controls.Add(this.searchLayoutPanel);
            SearchPage.Location = new System.Drawing.Point(4, 22);
            SearchPage.Name = "SearchPage";
            SearchPage.Padding = new System.Windows.Forms.Padding(3);
            SearchPage.Size = new System.Drawing.Size(614, 359);
            SearchPage.TabIndex = 0;
            SearchPage.Text = "Search";
            SearchPage.UseVisualStyleBackColor = true;
            // 
            // searchLayoutPanel
            // 
            this.searchLayoutPanel.ColumnCount = 4;
            this.searchLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.searchLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.searchLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.searchLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.searchLayoutPanel.Controls.Add(this.association, 1, 0);
            this.searchLayoutPanel.Controls.Add(this.method, 1, 4);
            this.searchLayoutPanel.Controls.Add(ringerNameLbl, 0, 1);
            this.searchLayoutPanel.Controls.Add(this.ringerName, 1, 1);
            this.searchLayoutPanel.Controls.Add(this.searchBtn, 3, 8);
            this.searchLayoutPanel.Controls.Add(fromLbl, 0, 2);
            this.searchLayoutPanel.Controls.Add(toLbl, 2, 2);
            this.searchLayoutPanel.Controls.Add(this.fromDate, 1, 2);
            this.searchLayoutPanel.Controls.Add(this.toDate, 3, 2);
            this.searchLayoutPanel.Controls.Add(associationLbl, 0, 0);
            this.searchLayoutPanel.Controls.Add(methodLbl, 0, 4);
            this.searchLayoutPanel.Controls.Add(groupBox4, 0, 3);
            this.searchLayoutPanel.Controls.Add(groupBox1, 0, 5);
            this.searchLayoutPanel.Controls.Add(groupBox2, 0, 6);
            this.searchLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.searchLayoutPanel.Name = "searchLayoutPanel";
            this.searchLayoutPanel.RowCount = 9;
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.searchLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.searchLayoutPanel.Size = new System.Drawing.Size(608, 353);
            this.searchLayoutPanel.TabIndex = 0;
            // 
            // association
            // 
            this.searchLayoutPanel.SetColumnSpan(this.association, 3);
            this.association.Dock = System.Windows.Forms.DockStyle.Fill;
            this.association.Location = new System.Drawing.Point(70, 3);
            this.association.Name = "association";
            this.association.Size = new System.Drawing.Size(535, 20);
            this.association.TabIndex = 14;
            // 
            // method
            // 
            this.searchLayoutPanel.SetColumnSpan(this.method, 3);
            this.method.Dock = System.Windows.Forms.DockStyle.Fill;
            this.method.Location = new System.Drawing.Point(70, 186);
            this.method.Name = "method";
            this.method.Size = new System.Drawing.Size(535, 20);
            this.method.TabIndex = 13;
            // 
            // ringerNameLbl
            // 
            ringerNameLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            ringerNameLbl.AutoSize = true;
            ringerNameLbl.Location = new System.Drawing.Point(26, 32);
            ringerNameLbl.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            ringerNameLbl.Name = "ringerNameLbl";
            ringerNameLbl.Size = new System.Drawing.Size(38, 13);
            ringerNameLbl.TabIndex = 1;
            ringerNameLbl.Text = "Ringer";
            // 
            // ringerName
            // 
            this.searchLayoutPanel.SetColumnSpan(this.ringerName, 3);
            this.ringerName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ringerName.Location = new System.Drawing.Point(70, 29);
            this.ringerName.Name = "ringerName";
            this.ringerName.Size = new System.Drawing.Size(535, 20);
            this.ringerName.TabIndex = 2;
            // 
            // searchBtn
            // 
            this.searchBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBtn.Location = new System.Drawing.Point(530, 327);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.Size = new System.Drawing.Size(75, 23);
            this.searchBtn.TabIndex = 0;
            this.searchBtn.Text = "Search";
            this.searchBtn.UseVisualStyleBackColor = true;
            this.searchBtn.Click += new System.EventHandler(this.searchBtn_Click);
            // 
            // fromLbl
            // 
            fromLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            fromLbl.AutoSize = true;
            fromLbl.Location = new System.Drawing.Point(34, 59);
            fromLbl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            fromLbl.Name = "fromLbl";
            fromLbl.Size = new System.Drawing.Size(30, 13);
            fromLbl.TabIndex = 3;
            fromLbl.Text = "From";
            // 
            // fromDate
            // 
            this.fromDate.Location = new System.Drawing.Point(70, 55);
            this.fromDate.Name = "fromDate";
            this.fromDate.Size = new System.Drawing.Size(146, 20);
            this.fromDate.TabIndex = 5;
            this.fromDate.Value = new System.DateTime(2025, 12, 22, 0, 0, 0, 0);
            // 
            // toLbl
            // 
            toLbl.AutoSize = true;
            toLbl.Location = new System.Drawing.Point(327, 59);
            toLbl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            toLbl.Name = "toLbl";
            toLbl.Size = new System.Drawing.Size(20, 13);
            toLbl.TabIndex = 4;
            toLbl.Text = "To";
            // 
            // toDate
            // 
            this.toDate.Location = new System.Drawing.Point(353, 55);
            this.toDate.Name = "toDate";
            this.toDate.Size = new System.Drawing.Size(146, 20);
            this.toDate.TabIndex = 6;
            // 
            // associationLbl
            // 
            associationLbl.AutoSize = true;
            associationLbl.Location = new System.Drawing.Point(3, 7);
            associationLbl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            associationLbl.Name = "associationLbl";
            associationLbl.Size = new System.Drawing.Size(61, 13);
            associationLbl.TabIndex = 7;
            associationLbl.Text = "Association";
            // 
            // methodLbl
            // 
            methodLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            methodLbl.AutoSize = true;
            methodLbl.Location = new System.Drawing.Point(21, 190);
            methodLbl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            methodLbl.Name = "methodLbl";
            methodLbl.Size = new System.Drawing.Size(43, 13);
            methodLbl.TabIndex = 10;
            methodLbl.Text = "Method";
            // 
            // groupBox4
            // 
            this.searchLayoutPanel.SetColumnSpan(groupBox4, 4);
            groupBox4.Controls.Add(tableLayoutPanel1);
            groupBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox4.Location = new System.Drawing.Point(3, 81);
            groupBox4.Name = "placeGroup";
            groupBox4.Size = new System.Drawing.Size(602, 99);
            groupBox4.TabIndex = 18;
            groupBox4.TabStop = false;
            groupBox4.Text = "Place";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(townLbl, 0, 0);
            tableLayoutPanel1.Controls.Add(dedicationLbl, 0, 1);
            tableLayoutPanel1.Controls.Add(this.placename, 1, 0);
            tableLayoutPanel1.Controls.Add(this.placeDedication, 1, 1);
            tableLayoutPanel1.Controls.Add(countyLbl, 0, 2);
            tableLayoutPanel1.Controls.Add(this.county, 1, 2);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tableLayoutPanel1.Size = new System.Drawing.Size(596, 80);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // townLbl
            // 
            townLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            townLbl.AutoSize = true;
            townLbl.Location = new System.Drawing.Point(27, 7);
            townLbl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            townLbl.Name = "townLbl";
            townLbl.Size = new System.Drawing.Size(34, 13);
            townLbl.TabIndex = 15;
            townLbl.Text = "Town";
            // 
            // dedicationLbl
            // 
            dedicationLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            dedicationLbl.AutoSize = true;
            dedicationLbl.Location = new System.Drawing.Point(3, 33);
            dedicationLbl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            dedicationLbl.Name = "dedicationLbl";
            dedicationLbl.Size = new System.Drawing.Size(58, 13);
            dedicationLbl.TabIndex = 16;
            dedicationLbl.Text = "Dedication";
            // 
            // placename
            // 
            this.placename.Dock = System.Windows.Forms.DockStyle.Fill;
            this.placename.Location = new System.Drawing.Point(67, 3);
            this.placename.Name = "placename";
            this.placename.Size = new System.Drawing.Size(526, 20);
            this.placename.TabIndex = 11;
            // 
            // placeDedication
            // 
            this.placeDedication.Dock = System.Windows.Forms.DockStyle.Fill;
            this.placeDedication.Location = new System.Drawing.Point(67, 29);
            this.placeDedication.Name = "placeDedication";
            this.placeDedication.Size = new System.Drawing.Size(526, 20);
            this.placeDedication.TabIndex = 17;
            // 
            // countyLbl
            // 
            countyLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            countyLbl.AutoSize = true;
            countyLbl.Location = new System.Drawing.Point(21, 59);
            countyLbl.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            countyLbl.Name = "countyLbl";
            countyLbl.Size = new System.Drawing.Size(40, 13);
            countyLbl.TabIndex = 9;
            countyLbl.Text = "County";
            // 
            // county
            // 
            this.county.Dock = System.Windows.Forms.DockStyle.Fill;
            this.county.Location = new System.Drawing.Point(67, 55);
            this.county.Name = "county";
            this.county.Size = new System.Drawing.Size(526, 20);
            this.county.TabIndex = 18;
            // 
            // groupBox1
            // 
            this.searchLayoutPanel.SetColumnSpan(groupBox1, 4);
            groupBox1.Controls.Add(bellsTypeLayoutPanel);
            groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(3, 212);
            groupBox1.Name = "bellTypeGroup";
            groupBox1.Size = new System.Drawing.Size(602, 44);
            groupBox1.TabIndex = 19;
            groupBox1.TabStop = false;
            groupBox1.Text = "Bells";
            // 
            // bellsTypeLayoutPanel
            // 
            bellsTypeLayoutPanel.Controls.Add(this.handBellsType);
            bellsTypeLayoutPanel.Controls.Add(this.towerBellsType);
            bellsTypeLayoutPanel.Controls.Add(this.bothBellsType);
            bellsTypeLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            bellsTypeLayoutPanel.Location = new System.Drawing.Point(3, 16);
            bellsTypeLayoutPanel.Name = "bellsTypeLayoutPanel";
            bellsTypeLayoutPanel.Size = new System.Drawing.Size(596, 25);
            bellsTypeLayoutPanel.TabIndex = 0;
            // 
            // handBellsType
            // 
            this.handBellsType.AutoSize = true;
            this.handBellsType.Location = new System.Drawing.Point(3, 3);
            this.handBellsType.Name = "handBellsType";
            this.handBellsType.Size = new System.Drawing.Size(75, 17);
            this.handBellsType.TabIndex = 0;
            this.handBellsType.TabStop = true;
            this.handBellsType.Text = "Hand bells";
            this.handBellsType.UseVisualStyleBackColor = true;
            // 
            // towerBellsType
            // 
            this.towerBellsType.AutoSize = true;
            this.towerBellsType.Location = new System.Drawing.Point(84, 3);
            this.towerBellsType.Name = "towerBellsType";
            this.towerBellsType.Size = new System.Drawing.Size(55, 17);
            this.towerBellsType.TabIndex = 1;
            this.towerBellsType.TabStop = true;
            this.towerBellsType.Text = "Tower";
            this.towerBellsType.UseVisualStyleBackColor = true;
            // 
            // bothBellsType
            // 
            this.bothBellsType.AutoSize = true;
            this.bothBellsType.Location = new System.Drawing.Point(145, 3);
            this.bothBellsType.Name = "bothBellsType";
            this.bothBellsType.Size = new System.Drawing.Size(47, 17);
            this.bothBellsType.TabIndex = 2;
            this.bothBellsType.TabStop = true;
            this.bothBellsType.Text = "Both";
            this.bothBellsType.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.searchLayoutPanel.SetColumnSpan(groupBox2, 4);
            groupBox2.Controls.Add(performanceLengthLayout);
            groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            groupBox2.Location = new System.Drawing.Point(3, 262);
            groupBox2.Name = "performanceLengthGroupBox";
            groupBox2.Size = new System.Drawing.Size(602, 44);
            groupBox2.TabIndex = 20;
            groupBox2.TabStop = false;
            groupBox2.Text = "Performance length";
            // 
            // performanceLengthLayout
            // 
            performanceLengthLayout.Controls.Add(this.quarterPeals);
            performanceLengthLayout.Controls.Add(this.peals);
            performanceLengthLayout.Controls.Add(this.allLengths);
            performanceLengthLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            performanceLengthLayout.Location = new System.Drawing.Point(3, 16);
            performanceLengthLayout.Name = "performanceLengthLayout";
            performanceLengthLayout.Size = new System.Drawing.Size(596, 25);
            performanceLengthLayout.TabIndex = 0;
            // 
            // quarterPeals
            // 
            this.quarterPeals.AutoSize = true;
            this.quarterPeals.Location = new System.Drawing.Point(3, 3);
            this.quarterPeals.Name = "quarterPeals";
            this.quarterPeals.Size = new System.Drawing.Size(88, 17);
            this.quarterPeals.TabIndex = 0;
            this.quarterPeals.TabStop = true;
            this.quarterPeals.Text = "Quarter peals";
            this.quarterPeals.UseVisualStyleBackColor = true;
            // 
            // peals
            // 
            this.peals.AutoSize = true;
            this.peals.Location = new System.Drawing.Point(97, 3);
            this.peals.Name = "peals";
            this.peals.Size = new System.Drawing.Size(51, 17);
            this.peals.TabIndex = 1;
            this.peals.TabStop = true;
            this.peals.Text = "Peals";
            this.peals.UseVisualStyleBackColor = true;
            // 
            // allLengths
            // 
            this.allLengths.AutoSize = true;
            this.allLengths.Location = new System.Drawing.Point(154, 3);
            this.allLengths.Name = "allLengths";
            this.allLengths.Size = new System.Drawing.Size(36, 17);
            this.allLengths.TabIndex = 2;
            this.allLengths.TabStop = true;
            this.allLengths.Text = "All";
            this.allLengths.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(SearchPage);
            this.tabControl.Controls.Add(this.resultsPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(622, 385);
            this.tabControl.TabIndex = 0;
            // 
            // resultsPage
            // 
            this.resultsPage.Controls.Add(resultsLayoutPanel);
            this.resultsPage.Location = new System.Drawing.Point(4, 22);
            this.resultsPage.Name = "resultsPage";
            this.resultsPage.Padding = new System.Windows.Forms.Padding(3);
            this.resultsPage.Size = new System.Drawing.Size(614, 359);
            this.resultsPage.TabIndex = 1;
            this.resultsPage.Text = "Performances";
            this.resultsPage.UseVisualStyleBackColor = true;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // BellboardSearchUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(622, 385);
            this.Controls.Add(this.tabControl);
            this.Name = "BellboardSearchUI";
            this.Text = "Search bellboard";
            this.Load += new System.EventHandler(this.BellboardSearchUI_Load);
            resultsLayoutPanel.ResumeLayout(false);
            resultsLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.results)).EndInit();
            SearchPage.ResumeLayout(false);
            this.searchLayoutPanel.ResumeLayout(false);
            this.searchLayoutPanel.PerformLayout();
            groupBox4.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            groupBox1.ResumeLayout(false);
            bellsTypeLayoutPanel.ResumeLayout(false);
            bellsTypeLayoutPanel.PerformLayout();
            groupBox2.ResumeLayout(false);
            performanceLengthLayout.ResumeLayout(false);
            performanceLengthLayout.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.resultsPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only when called from Dispose; DeleteObjects runs on either
            // path, and finally makes sure the base disposal still happens.
            if (disposing)
            {
                try
                {
                    DeleteObjects();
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
                    DeleteObjects();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        #endregion
    }
}
