/*
 * A statistics window over a set of performances taken from search results. It shows their
 * longest, shortest, average and total time, changes and changes per minute, the first and last
 * dates, and the count. The constructor copies the ids and allocates two native buffers. Load
 * registers the form as a database observer and calls GenerateStats, which filters the
 * performances through CountedPeals, feeds them to the PealLengthInfo buffer and writes the
 * results into the text boxes. Clicking a value opens the performance recorded for it. Dispose
 * unregisters the form and frees the native memory.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Duco;
using System.Drawing.Printing;
using System.Runtime.ExceptionServices;


namespace DucoUI
{
    public partial class SingleObjectStatsUI : Form, RingingDatabaseObserver
    {
        /// <summary>
        /// Copies the caller's id list, so later changes to that list don't alter what is counted,
        /// and hides the menu items and the link-towers box. If any step throws, the Form is
        /// disposed before the exception propagates. When objectType is eTower, the ids are matched
        /// against each performance's tower id rather than its own id.
        /// </summary>
        public unsafe SingleObjectStatsUI(DatabaseManager theDatabase, List<UInt64> pealIds, TObjectType theObjectType)
        {
            database = theDatabase;
            objectType = theObjectType;
            try
            {
                objectIds = new List<UInt64>(pealIds);
                this.pealIds = new List<UInt64>(pealIds);
                {
                    var invalidId = new ObjectId();
                    invalidId.setId(UInt32.MaxValue);
                    // objectId holds a native copy of an id set to UInt32.MaxValue; it is passed
                    // to printing and to BandStats.
                    objectId = newObjectId(invalidId);
                }
                // Required for Windows Form Designer support
                InitializeComponent();

                pealInfo = newPealLengthInfo();
                // The title is built from the database's performance word with an "s" added.
                this.Text = "Stats for all " + database.PerformanceString(false) + "s in search results" ;
                ringersCircledBtn.Visible = false;
                methodsBtn.Visible = false;
                summaryBtn.Visible = false;
                linkTowers.Enabled = false;
                linkTowers.Visible = false;
                // Keeps the form reachable until the constructor ends, as the methods that touch
                // native pointers also do.
                GC.KeepAlive(this);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Shared by both Dispose paths. It unregisters the observer and frees objectId, then nulls
        /// the field so it no longer points at freed memory.
        /// </summary>
        private unsafe void OnDispose()
        {
            database.RemoveObserver(this);
            (objectIds as IDisposable)?.Dispose();
            (pealIds as IDisposable)?.Dispose();
            delete(objectId); objectId = null;
            GC.KeepAlive(this);
        }

        /******************************************************
        *
        * Update observers
        * 
        *******************************************************/
        unsafe public virtual void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            // Only a change reported for all objects triggers a recount; events for a single
            // object type are ignored.
            if (type == TObjectType.EAllObjects)
                GenerateStats();
        }

        public void SingleObjectStatsUI_Load(object sender, System.EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();

            // Registers before the first count, so a change arriving from then on refreshes the
            // figures.
            database.AddObserver(this);
            GenerateStats();
        }

        public void SingleObjectStatsUI_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Unregisters on closing, so a database change after the window closes does not
            // recount into its controls.
            database.RemoveObserver(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override unsafe void Dispose(bool disposing)
        {
            // Both branches run OnDispose, with base.Dispose in a finally so the Form's own
            // cleanup still happens if OnDispose throws. Only the disposing branch also disposes
            // components and frees pealInfo.
            if (disposing)
            {
                try
                {
                    OnDispose();
                    components?.Dispose(); components = null;
                    delete(pealInfo); pealInfo = null;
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
                    OnDispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        protected void closeBtn_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        protected unsafe void printSummary(object sender, PrintPageEventArgs args)
        {
            // The using block disposes the print helper once this page has been printed.
            using (PrintTowerSummaryUtil printUtil = new PrintTowerSummaryUtil(database,args,objectId))
                printUtil.printObject(args, ((PrintDocument)sender).PrinterSettings);
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Each of these handlers is wired to MouseClick on its text box. It opens the performance
        /// whose id the last GenerateStats stored in pealInfo, under the same MDI parent as this
        /// window.
        /// </summary>
        protected unsafe void longestTime_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Form  form = MdiParent;
            PealUI.ShowPeal(database,form, pealInfoLongestTime(pealInfo));
            GC.KeepAlive(this);
        }

        protected unsafe void longestChanges_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Form  form = MdiParent;
            PealUI.ShowPeal(database, form, pealInfoLongestChanges(pealInfo));
            GC.KeepAlive(this);
        }

        protected unsafe void longestCPM_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Form  form = MdiParent;
            PealUI.ShowPeal(database, form, pealInfoLongestCPM(pealInfo));
            GC.KeepAlive(this);
        }

        protected unsafe void shortestTime_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Form  form = MdiParent;
            PealUI.ShowPeal(database, form, pealInfoShortestTime(pealInfo));
            GC.KeepAlive(this);
        }

        protected unsafe void shortestChanges_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Form  form = MdiParent;
            PealUI.ShowPeal(database, form, pealInfoShortestChanges(pealInfo));
            GC.KeepAlive(this);
        }

        protected unsafe void shortestCPM_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Form  form = MdiParent;
            PealUI.ShowPeal(database, form, pealInfoShortestCPM(pealInfo));
            GC.KeepAlive(this);
        }

        protected unsafe void firstPeal_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Form  form = MdiParent;
            PealUI.ShowPeal(database, form, pealInfoFirstPeal(pealInfo));
            GC.KeepAlive(this);
        }

        protected unsafe void lastPeal_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Form  form = MdiParent;
            PealUI.ShowPeal(database, form, pealInfoLastPeal(pealInfo));
            GC.KeepAlive(this);
        }

        
        /// <summary>
        /// Also wired to includeWithdrawn, so toggling either box recounts. CountedPeals reads the
        /// box state each time it runs.
        /// </summary>
        protected void linkTowers_CheckedChanged(object sender, System.EventArgs e)
        {
            GenerateStats();
        }

        protected unsafe void bandMetricsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The band metrics window gets objectId and joins this window's MDI parent.
            BandStats statsWindow = new BandStats(database, objectId);
            statsWindow.MdiParent = MdiParent;
            statsWindow.Show();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The set of ids the performances are filtered by; see CountedPeals.
        /// </summary>
        private List<UInt64> objectIds;
        private unsafe ObjectId *objectId;
        private List<UInt64> pealIds;

        /// <summary>
        /// Allocates through ObjectId.New and copies the value in. The caller owns the result and
        /// frees it with delete.
        /// </summary>
        private static unsafe ObjectId* newObjectId(ObjectId id)
        {
            ObjectId* copy = ObjectId.New();
            *copy = id;
            return copy;
        }

        /// <summary>
        /// Allocates a buffer the size of PealLengthInfo through Module1. It is freed by the
        /// PealLengthInfo overload of delete, only on the disposing path.
        /// </summary>
        private static unsafe PealLengthInfo* newPealLengthInfo() => (PealLengthInfo*)Module1.@new((ulong)sizeof(PealLengthInfo));

        private static unsafe void delete(ObjectId* id) => ObjectId.Delete(id);

        private static unsafe void delete(PealLengthInfo* info) => DucoEngineUtils.Dispose(ref info);

        /// <summary>
        /// These accessors return id pointers held inside pealInfo for the click handlers. The CPM
        /// pair maps longest to FirstCPMId and shortest to SlowestCPMId.
        /// </summary>
        private static unsafe ObjectId* pealInfoLongestTime(PealLengthInfo* info) => info->LongestPealId;
        private static unsafe ObjectId* pealInfoLongestChanges(PealLengthInfo* info) => info->MostChangesPealId;
        private static unsafe ObjectId* pealInfoLongestCPM(PealLengthInfo* info) => info->FirstCPMId;
        private static unsafe ObjectId* pealInfoShortestTime(PealLengthInfo* info) => info->ShortestPealId;
        private static unsafe ObjectId* pealInfoShortestChanges(PealLengthInfo* info) => info->FewestChangesPealId;
        private static unsafe ObjectId* pealInfoShortestCPM(PealLengthInfo* info) => info->SlowestCPMId;
        private static unsafe ObjectId* pealInfoFirstPeal(PealLengthInfo* info) => info->FirstPealId;
        private static unsafe ObjectId* pealInfoLastPeal(PealLengthInfo* info) => info->LastPealId;

        /// <summary>
        /// Works out the lengths of the performances given, or of those rung in the towers given,
        /// leaving out the withdrawn ones unless asked, and shows them.
        /// </summary>
        private unsafe void GenerateStats()
        {
            // Generate receives the lazy query, so the filter is evaluated at this moment with the
            // current state of the check box.
            pealInfo->Generate(CountedPeals());
            // ShowLengths writes the eleven time, change and changes-per-minute boxes from the
            // buffer.
            PealLengthUI.ShowLengths(pealInfo, longestTime, shortestTime, averageTime, totalTime, longestChanges, shortestChanges, averageChanges, totalChanges, longestCPM, shortestCPM, averageCPM);
            // A date that is not Valid leaves its box empty rather than showing a default date.
            firstPeal.Text = pealInfo->firstDate.Valid() ? pealInfo->firstDate.ToDateTime().ToShortDateString() : "";
            lastPeal.Text = pealInfo->lastDate.Valid() ? pealInfo->lastDate.ToDateTime().ToShortDateString() : "";
            totalNumberOfPeals.Text = pealInfo->noOfPeals.ToString();
        }

        /// <summary>The performances counted: the given ones, or those rung in the given towers; withdrawn ones only when asked.</summary>
        private unsafe IEnumerable<(uint id, PealData peal)> CountedPeals()
        {
            // Walks every performance in the database and looks each one up, rather than looking
            // up only the given ids. This lets tower mode match on tower id. The HashSet makes
            // each membership test constant time. Example: with ids {5, 9}, a type other than
            // eTower, and performances 5 (withdrawn), 7 and 9, only 9 is kept while
            // includeWithdrawn is unchecked; checking it keeps 5 and 9.
            ObjectDatabaseData peals = database.Database()->peals.Data;
            HashSet<ulong> ids = new HashSet<ulong>(objectIds);
            return peals.Ids.Select(id => (id, peal: (PealData)peals.FindObject(id)))
                .Where(entry => ids.Contains(objectType == TObjectType.eTower ? entry.peal.towerId : entry.id) && (includeWithdrawn.Checked || !entry.peal.withdrawn));
        }

        /// <summary>Lists the performances counted in a performance search window.</summary>
        protected void totalNumberOfPeals_MouseDown(object sender, MouseEventArgs e)
        {
            // Runs the query again, so the search window lists exactly the performances behind the
            // current count and check box state.
            new PealSearchUI(database, false).Show(MdiParent, CountedPeals().Select(entry => (UInt64)entry.id).ToList());
        }

        /// <summary>The summary, methods and ringer circling serve one object; the only constructor, for many, hides them.</summary>
        protected void summaryBtn_Click(object sender, EventArgs e)
        {
        }

        protected void methodsBtn_Click(object sender, EventArgs e)
        {
        }

        protected void ringersCircledBtn_Click(object sender, EventArgs e)
        {
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            this.linkTowers = new System.Windows.Forms.CheckBox();
            this.includeWithdrawn = new System.Windows.Forms.CheckBox();
            this.longestCPM = new System.Windows.Forms.TextBox();
            this.shortestCPM = new System.Windows.Forms.TextBox();
            this.totalNumberOfPeals = new System.Windows.Forms.TextBox();
            this.averageCPM = new System.Windows.Forms.TextBox();
            this.shortestChanges = new System.Windows.Forms.TextBox();
            this.lastPeal = new System.Windows.Forms.TextBox();
            this.firstPeal = new System.Windows.Forms.TextBox();
            this.longestChanges = new System.Windows.Forms.TextBox();
            this.averageChanges = new System.Windows.Forms.TextBox();
            this.totalChanges = new System.Windows.Forms.TextBox();
            this.totalTime = new System.Windows.Forms.TextBox();
            this.longestTime = new System.Windows.Forms.TextBox();
            this.shortestTime = new System.Windows.Forms.TextBox();
            this.averageTime = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.summaryBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.methodsBtn = new System.Windows.Forms.ToolStripMenuItem();
            this.ringersCircledBtn = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Button closeBtn = new System.Windows.Forms.Button();
            System.Windows.Forms.Label firstPealLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lastPealLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label totalPealsLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label averagePealLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label totalChangesLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label shortestPealLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label longestPealLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label changePerMinuteLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label changesLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label timeLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.ToolStripMenuItem bandMetricsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            tableLayoutPanel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // linkTowers
            //
            this.linkTowers.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(this.linkTowers, 2);
            this.linkTowers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkTowers.Location = new System.Drawing.Point(190, 163);
            this.linkTowers.Name = "linkTowers";
            this.linkTowers.Size = new System.Drawing.Size(222, 20);
            this.linkTowers.TabIndex = 23;
            this.linkTowers.Text = "Combine Linked towers";
            this.linkTowers.UseVisualStyleBackColor = true;
            this.linkTowers.CheckedChanged += new System.EventHandler(this.linkTowers_CheckedChanged);
            //
            // includeWithdrawn
            // 
            this.includeWithdrawn.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(this.includeWithdrawn, 2);
            this.includeWithdrawn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.includeWithdrawn.Location = new System.Drawing.Point(190, 137);
            this.includeWithdrawn.Name = "includeWithdrawn";
            this.includeWithdrawn.Size = new System.Drawing.Size(222, 20);
            this.includeWithdrawn.TabIndex = 20;
            this.includeWithdrawn.Text = "Include withdrawn performances";
            this.includeWithdrawn.UseVisualStyleBackColor = true;
            this.includeWithdrawn.CheckedChanged += new System.EventHandler(this.linkTowers_CheckedChanged);
            // 
            // longestCPM
            // 
            this.longestCPM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.longestCPM.Location = new System.Drawing.Point(301, 22);
            this.longestCPM.MinimumSize = new System.Drawing.Size(75, 20);
            this.longestCPM.Name = "longestCPM";
            this.longestCPM.ReadOnly = true;
            this.longestCPM.Size = new System.Drawing.Size(111, 20);
            this.longestCPM.TabIndex = 6;
            this.longestCPM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.longestCPM.MouseClick += new System.Windows.Forms.MouseEventHandler(this.longestCPM_MouseDown);
            // 
            // shortestCPM
            // 
            this.shortestCPM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shortestCPM.Location = new System.Drawing.Point(301, 48);
            this.shortestCPM.Name = "shortestCPM";
            this.shortestCPM.ReadOnly = true;
            this.shortestCPM.Size = new System.Drawing.Size(111, 20);
            this.shortestCPM.TabIndex = 10;
            this.shortestCPM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.shortestCPM.MouseClick += new System.Windows.Forms.MouseEventHandler(this.shortestCPM_MouseDown);
            // 
            // totalNumberOfPeals
            // 
            this.totalNumberOfPeals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalNumberOfPeals.Location = new System.Drawing.Point(79, 189);
            this.totalNumberOfPeals.Name = "totalNumberOfPeals";
            this.totalNumberOfPeals.ReadOnly = true;
            this.totalNumberOfPeals.Size = new System.Drawing.Size(105, 20);
            this.totalNumberOfPeals.TabIndex = 25;
            this.totalNumberOfPeals.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.totalNumberOfPeals.MouseClick += new System.Windows.Forms.MouseEventHandler(this.totalNumberOfPeals_MouseDown);
            // 
            // averageCPM
            // 
            this.averageCPM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.averageCPM.Location = new System.Drawing.Point(301, 74);
            this.averageCPM.Name = "averageCPM";
            this.averageCPM.ReadOnly = true;
            this.averageCPM.Size = new System.Drawing.Size(111, 20);
            this.averageCPM.TabIndex = 14;
            this.averageCPM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // shortestChanges
            // 
            this.shortestChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shortestChanges.Location = new System.Drawing.Point(190, 48);
            this.shortestChanges.Name = "shortestChanges";
            this.shortestChanges.ReadOnly = true;
            this.shortestChanges.Size = new System.Drawing.Size(105, 20);
            this.shortestChanges.TabIndex = 9;
            this.shortestChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.shortestChanges.MouseClick += new System.Windows.Forms.MouseEventHandler(this.shortestChanges_MouseDown);
            // 
            // lastPeal
            // 
            this.lastPeal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lastPeal.Location = new System.Drawing.Point(79, 163);
            this.lastPeal.Name = "lastPeal";
            this.lastPeal.ReadOnly = true;
            this.lastPeal.Size = new System.Drawing.Size(105, 20);
            this.lastPeal.TabIndex = 22;
            this.lastPeal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lastPeal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lastPeal_MouseDown);
            // 
            // firstPeal
            // 
            this.firstPeal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.firstPeal.Location = new System.Drawing.Point(79, 137);
            this.firstPeal.Name = "firstPeal";
            this.firstPeal.ReadOnly = true;
            this.firstPeal.Size = new System.Drawing.Size(105, 20);
            this.firstPeal.TabIndex = 19;
            this.firstPeal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.firstPeal.MouseClick += new System.Windows.Forms.MouseEventHandler(this.firstPeal_MouseDown);
            // 
            // longestChanges
            // 
            this.longestChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.longestChanges.Location = new System.Drawing.Point(190, 22);
            this.longestChanges.MinimumSize = new System.Drawing.Size(75, 20);
            this.longestChanges.Name = "longestChanges";
            this.longestChanges.ReadOnly = true;
            this.longestChanges.Size = new System.Drawing.Size(105, 20);
            this.longestChanges.TabIndex = 5;
            this.longestChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.longestChanges.MouseClick += new System.Windows.Forms.MouseEventHandler(this.longestChanges_MouseDown);
            // 
            // averageChanges
            // 
            this.averageChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.averageChanges.Location = new System.Drawing.Point(190, 74);
            this.averageChanges.Name = "averageChanges";
            this.averageChanges.ReadOnly = true;
            this.averageChanges.Size = new System.Drawing.Size(105, 20);
            this.averageChanges.TabIndex = 13;
            this.averageChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // totalChanges
            // 
            this.totalChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalChanges.Location = new System.Drawing.Point(190, 100);
            this.totalChanges.Name = "totalChanges";
            this.totalChanges.ReadOnly = true;
            this.totalChanges.Size = new System.Drawing.Size(105, 20);
            this.totalChanges.TabIndex = 17;
            this.totalChanges.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // totalTime
            // 
            this.totalTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.totalTime.Location = new System.Drawing.Point(79, 100);
            this.totalTime.Name = "totalTime";
            this.totalTime.ReadOnly = true;
            this.totalTime.Size = new System.Drawing.Size(105, 20);
            this.totalTime.TabIndex = 16;
            this.totalTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // longestTime
            // 
            this.longestTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.longestTime.Location = new System.Drawing.Point(79, 22);
            this.longestTime.Name = "longestTime";
            this.longestTime.ReadOnly = true;
            this.longestTime.Size = new System.Drawing.Size(105, 20);
            this.longestTime.TabIndex = 4;
            this.longestTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.longestTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.longestTime_MouseDown);
            // 
            // shortestTime
            // 
            this.shortestTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.shortestTime.Location = new System.Drawing.Point(79, 48);
            this.shortestTime.Name = "shortestTime";
            this.shortestTime.ReadOnly = true;
            this.shortestTime.Size = new System.Drawing.Size(105, 20);
            this.shortestTime.TabIndex = 8;
            this.shortestTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.shortestTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.shortestTime_MouseDown);
            // 
            // averageTime
            // 
            this.averageTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.averageTime.Location = new System.Drawing.Point(79, 74);
            this.averageTime.Name = "averageTime";
            this.averageTime.ReadOnly = true;
            this.averageTime.Size = new System.Drawing.Size(105, 20);
            this.averageTime.TabIndex = 12;
            this.averageTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // menuStrip1
            // 
            this.menuStrip1.AllowMerge = false;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.summaryBtn,
            this.methodsBtn,
            this.ringersCircledBtn,
            bandMetricsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(415, 24);
            this.menuStrip1.TabIndex = 31;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // summaryBtn
            // 
            this.summaryBtn.Name = "summaryBtn";
            this.summaryBtn.Size = new System.Drawing.Size(70, 20);
            this.summaryBtn.Text = "Summary";
            this.summaryBtn.Click += new System.EventHandler(this.summaryBtn_Click);
            // 
            // methodsBtn
            // 
            this.methodsBtn.Name = "methodsBtn";
            this.methodsBtn.Size = new System.Drawing.Size(66, 20);
            this.methodsBtn.Text = "Methods";
            this.methodsBtn.Click += new System.EventHandler(this.methodsBtn_Click);
            // 
            // ringersCircledBtn
            // 
            this.ringersCircledBtn.Name = "ringersCircledBtn";
            this.ringersCircledBtn.Size = new System.Drawing.Size(95, 20);
            this.ringersCircledBtn.Text = "Ringer circling";
            this.ringersCircledBtn.Click += new System.EventHandler(this.ringersCircledBtn_Click);
            //
            // bandMetricsToolStripMenuItem
            //
            bandMetricsToolStripMenuItem.Name = "bandMetricsToolStripMenuItem";
            bandMetricsToolStripMenuItem.Size = new System.Drawing.Size(88, 20);
            bandMetricsToolStripMenuItem.Text = "Band metrics";
            bandMetricsToolStripMenuItem.Click += new System.EventHandler(this.bandMetricsToolStripMenuItem_Click);
            // 
            // closeBtn
            // 
            closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            closeBtn.AutoSize = true;
            closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            closeBtn.Location = new System.Drawing.Point(339, 215);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(73, 23);
            closeBtn.TabIndex = 29;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
            // 
            // firstPealLbl
            // 
            firstPealLbl.AutoSize = true;
            firstPealLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            firstPealLbl.Location = new System.Drawing.Point(3, 137);
            firstPealLbl.Margin = new System.Windows.Forms.Padding(3);
            firstPealLbl.Name = "firstPealLbl";
            firstPealLbl.Size = new System.Drawing.Size(70, 20);
            firstPealLbl.TabIndex = 18;
            firstPealLbl.Text = "First peal";
            firstPealLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lastPealLbl
            // 
            lastPealLbl.AutoSize = true;
            lastPealLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            lastPealLbl.Location = new System.Drawing.Point(3, 163);
            lastPealLbl.Margin = new System.Windows.Forms.Padding(3);
            lastPealLbl.Name = "lastPealLbl";
            lastPealLbl.Size = new System.Drawing.Size(70, 20);
            lastPealLbl.TabIndex = 21;
            lastPealLbl.Text = "Last peal";
            lastPealLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // totalPealsLbl
            // 
            totalPealsLbl.AutoSize = true;
            totalPealsLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            totalPealsLbl.Location = new System.Drawing.Point(3, 189);
            totalPealsLbl.Margin = new System.Windows.Forms.Padding(3);
            totalPealsLbl.Name = "totalPealsLbl";
            totalPealsLbl.Size = new System.Drawing.Size(70, 20);
            totalPealsLbl.TabIndex = 24;
            totalPealsLbl.Text = "Total peals";
            totalPealsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // averagePealLbl
            // 
            averagePealLbl.AutoSize = true;
            averagePealLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            averagePealLbl.Location = new System.Drawing.Point(3, 74);
            averagePealLbl.Margin = new System.Windows.Forms.Padding(3);
            averagePealLbl.Name = "averagePealLbl";
            averagePealLbl.Size = new System.Drawing.Size(70, 20);
            averagePealLbl.TabIndex = 11;
            averagePealLbl.Text = "Average peal";
            averagePealLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // totalChangesLbl
            // 
            totalChangesLbl.AutoSize = true;
            totalChangesLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            totalChangesLbl.Location = new System.Drawing.Point(3, 100);
            totalChangesLbl.Margin = new System.Windows.Forms.Padding(3);
            totalChangesLbl.Name = "totalChangesLbl";
            totalChangesLbl.Size = new System.Drawing.Size(70, 20);
            totalChangesLbl.TabIndex = 15;
            totalChangesLbl.Text = "Total";
            totalChangesLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // shortestPealLbl
            // 
            shortestPealLbl.AutoSize = true;
            shortestPealLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            shortestPealLbl.Location = new System.Drawing.Point(3, 48);
            shortestPealLbl.Margin = new System.Windows.Forms.Padding(3);
            shortestPealLbl.Name = "shortestPealLbl";
            shortestPealLbl.Size = new System.Drawing.Size(70, 20);
            shortestPealLbl.TabIndex = 7;
            shortestPealLbl.Text = "Shortest peal";
            shortestPealLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // longestPealLbl
            // 
            longestPealLbl.AutoSize = true;
            longestPealLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            longestPealLbl.Location = new System.Drawing.Point(3, 22);
            longestPealLbl.Margin = new System.Windows.Forms.Padding(3);
            longestPealLbl.Name = "longestPealLbl";
            longestPealLbl.Size = new System.Drawing.Size(70, 20);
            longestPealLbl.TabIndex = 3;
            longestPealLbl.Text = "Longest peal";
            longestPealLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // changePerMinuteLbl
            // 
            changePerMinuteLbl.AutoSize = true;
            changePerMinuteLbl.Location = new System.Drawing.Point(301, 3);
            changePerMinuteLbl.Margin = new System.Windows.Forms.Padding(3);
            changePerMinuteLbl.Name = "changesPerMinuteLbl";
            changePerMinuteLbl.Size = new System.Drawing.Size(101, 13);
            changePerMinuteLbl.TabIndex = 2;
            changePerMinuteLbl.Text = "Changes per minute";
            // 
            // changesLbl
            // 
            changesLbl.AutoSize = true;
            changesLbl.Location = new System.Drawing.Point(190, 3);
            changesLbl.Margin = new System.Windows.Forms.Padding(3);
            changesLbl.Name = "changesLbl";
            changesLbl.Size = new System.Drawing.Size(49, 13);
            changesLbl.TabIndex = 1;
            changesLbl.Text = "Changes";
            //
            // timeLbl
            //
            timeLbl.AutoSize = true;
            timeLbl.Location = new System.Drawing.Point(79, 3);
            timeLbl.Margin = new System.Windows.Forms.Padding(3);
            timeLbl.Name = "timeLbl";
            timeLbl.Size = new System.Drawing.Size(30, 13);
            timeLbl.TabIndex = 0;
            timeLbl.Text = "Time";
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33F));
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
            tableLayoutPanel1.Controls.Add(changePerMinuteLbl, 3, 0);
            tableLayoutPanel1.Controls.Add(this.linkTowers, 2, 7);
            tableLayoutPanel1.Controls.Add(this.includeWithdrawn, 2, 6);
            tableLayoutPanel1.Controls.Add(this.longestCPM, 3, 1);
            tableLayoutPanel1.Controls.Add(this.shortestCPM, 3, 2);
            tableLayoutPanel1.Controls.Add(this.totalNumberOfPeals, 1, 8);
            tableLayoutPanel1.Controls.Add(totalPealsLbl, 0, 8);
            tableLayoutPanel1.Controls.Add(shortestPealLbl, 0, 2);
            tableLayoutPanel1.Controls.Add(totalChangesLbl, 0, 4);
            tableLayoutPanel1.Controls.Add(this.averageCPM, 3, 3);
            tableLayoutPanel1.Controls.Add(lastPealLbl, 0, 7);
            tableLayoutPanel1.Controls.Add(this.shortestChanges, 2, 2);
            tableLayoutPanel1.Controls.Add(this.lastPeal, 1, 7);
            tableLayoutPanel1.Controls.Add(this.firstPeal, 1, 6);
            tableLayoutPanel1.Controls.Add(averagePealLbl, 0, 3);
            tableLayoutPanel1.Controls.Add(firstPealLbl, 0, 6);
            tableLayoutPanel1.Controls.Add(longestPealLbl, 0, 1);
            tableLayoutPanel1.Controls.Add(changesLbl, 2, 0);
            tableLayoutPanel1.Controls.Add(this.longestChanges, 2, 1);
            tableLayoutPanel1.Controls.Add(this.averageChanges, 2, 3);
            tableLayoutPanel1.Controls.Add(this.totalChanges, 2, 4);
            tableLayoutPanel1.Controls.Add(timeLbl, 1, 0);
            tableLayoutPanel1.Controls.Add(this.totalTime, 1, 4);
            tableLayoutPanel1.Controls.Add(this.longestTime, 1, 1);
            tableLayoutPanel1.Controls.Add(this.shortestTime, 1, 2);
            tableLayoutPanel1.Controls.Add(this.averageTime, 1, 3);
            tableLayoutPanel1.Controls.Add(closeBtn, 3, 9);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 10;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(415, 241);
            tableLayoutPanel1.TabIndex = 30;
            // 
            // SingleObjectStatsUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = closeBtn;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(415, 265);
            this.Controls.Add(tableLayoutPanel1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(411, 304);
            this.Name = "SingleObjectStatsUI";
            this.Text = "Statistics";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SingleObjectStatsUI_FormClosing);
            this.Load += new System.EventHandler(this.SingleObjectStatsUI_Load);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Native buffer refilled by each GenerateStats call and read by the click handlers through
        /// the accessors.
        /// </summary>
        private unsafe PealLengthInfo *pealInfo;
        private System.ComponentModel.Container components;
        private DatabaseManager database;
        private System.Windows.Forms.TextBox averageCPM;
        private System.Windows.Forms.TextBox shortestCPM;
        private System.Windows.Forms.TextBox longestCPM;
        private System.Windows.Forms.TextBox totalChanges;
        private System.Windows.Forms.TextBox averageChanges;
        private System.Windows.Forms.TextBox shortestChanges;
        private System.Windows.Forms.TextBox longestChanges;
        private System.Windows.Forms.TextBox totalTime;
        private System.Windows.Forms.TextBox averageTime;
        private System.Windows.Forms.TextBox shortestTime;
        private System.Windows.Forms.TextBox longestTime;
        private System.Windows.Forms.TextBox firstPeal;
        private System.Windows.Forms.TextBox lastPeal;
        private System.Windows.Forms.TextBox totalNumberOfPeals;
        private System.Windows.Forms.CheckBox linkTowers;
        private System.Windows.Forms.CheckBox includeWithdrawn;
        /// <summary>
        /// Chooses whether CountedPeals compares ids with the performance id or with its tower id.
        /// </summary>
        private TObjectType objectType;
        private System.Windows.Forms.ToolStripMenuItem summaryBtn;
        private System.Windows.Forms.ToolStripMenuItem methodsBtn;
        private System.Windows.Forms.ToolStripMenuItem ringersCircledBtn;
        private System.Windows.Forms.MenuStrip menuStrip1;
    }
}
