/*
 * Runs a dialog where the user picks one ringer to remove and another to put in its place, then
 * asks the database to replace the first with the second and, if the box is ticked, delete the
 * first. Both combo boxes are filled from one shared display cache built at construction. The form
 * registers as a database observer so ringer adds, updates and removals reach that cache, and it
 * unregisters on explicit disposal. Each change of selection refreshes that side's performance
 * count and first and last dates, then decides whether Replace is allowed and what the status bar
 * says. Two natively allocated eight-byte ids carry any preselected ringers from construction to
 * the Load handler, which selects them once the lists are filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public partial class ReplaceRingerUI : System.Windows.Forms.Form, RingingDatabaseObserver
    {
        /// <summary>
        /// Preselects the given old and new ringers. Their ids are copied into newly allocated
        /// eight-byte blocks, so the caller's pointers are not kept after this call.
        /// </summary>
        public unsafe ReplaceRingerUI(DatabaseManager theDatabase, Duco.ObjectId* oldRingerId, Duco.ObjectId* newRingerId)
        {
            database = theDatabase;

            try
            {
                // One cache feeds both combo boxes, so a given index means the same ringer in
                // each. EnableButtons and swapBtn_Click both rely on that.
                this.ringerCache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, false, true);
                InitializeComponent();

                // The designer gives these labels the text "0". Blanking them keeps the panel
                // empty until a ringer is chosen.
                this.oldRingerPerfCountLbl.Text = "";
                this.oldRingerFirstLbl.Text = "";
                this.oldRingerLastLbl.Text = "";

                this.newRingerPerfCountLbl.Text = "";
                this.newRingerFirstLbl.Text = "";
                this.newRingerLastLbl.Text = "";

                // Registration comes after InitializeComponent because DatabaseChanged uses the
                // combo boxes. DisposeManagedResources removes it.
                database.AddObserver(this);
                this.idOne = ((Duco.ObjectId*)Module1.@new(8UL));
                *(long*)this.idOne = *(long*)oldRingerId;
                this.idTwo = ((Duco.ObjectId*)Module1.@new(8UL));
                *(long*)this.idTwo = *(long*)newRingerId;
            }
            catch
            {
                // If any step fails, the half-built form's base resources are disposed before the
                // original exception is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Opens with no preselection. The Load handler selects a ringer only for an id that
        /// Module1.IsValidId accepts.
        /// </summary>
        public unsafe ReplaceRingerUI(DatabaseManager theDatabase)
        {
            database = theDatabase;

            try
            {
                this.ringerCache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, false, true);
                InitializeComponent();

                this.oldRingerPerfCountLbl.Text = "";
                this.oldRingerFirstLbl.Text = "";
                this.oldRingerLastLbl.Text = "";

                this.newRingerPerfCountLbl.Text = "";
                this.newRingerFirstLbl.Text = "";
                this.newRingerLastLbl.Text = "";

                database.AddObserver(this);
                this.idOne = ((Duco.ObjectId*)Module1.@new(8UL));
                *(long*)this.idOne = 4294967295L;
                this.idTwo = ((Duco.ObjectId*)Module1.@new(8UL));
                *(long*)this.idTwo = 4294967295L;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool disposing)
        {
            // Explicit disposal drops the observer registration and the designer container, while
            // finalizer-time disposal frees the two native id blocks. The finally blocks ensure
            // the base form is disposed even if that cleanup throws.
            if (disposing)
            {
                try
                {
                    this.DisposeManagedResources();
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
                    ReleaseNativeResources();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Each block is freed with the same eight-byte size it was allocated with. A null field is
        /// skipped, so a constructor that threw before allocating leaves nothing to free here.
        /// </summary>
        private unsafe void ReleaseNativeResources()
        {
            Duco.ObjectId* oldRingerId;
            Duco.ObjectId* newRingerId;
            
            oldRingerId = this.idOne; // oldRingerId = Value from idOne
            if (oldRingerId != null) // If oldRingerId is not null
            {
                *(long*)oldRingerId = 4294967295L; // Set value of oldRingerId to 4294967295
                Module1.delete((void*)oldRingerId, 8UL); // delete the oldRingerId
            }
            newRingerId = this.idTwo; // newRingerId = Value from idTwo
            if (newRingerId != null) // If newRingerId is not null
            {
                *(long*)newRingerId = 4294967295L; // Set value of newRingerId to 4294967295
                Module1.delete((void*)newRingerId, 8UL); // delete the newRingerId
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Receives every database change, but only ringer events are handled. id is the ringer
        /// concerned.
        /// </summary>
        public unsafe virtual void DatabaseChanged(TEventType eventId, Duco.TObjectType type, Duco.ObjectId* id, Duco.ObjectId* id2)
        {
            if (type == Duco.TObjectType.kRinger)
            {
                switch (eventId)
                {
                    case TEventType.kAdd:
                    {
                        this.ringerCache.AddRingerOption(id);
                        break;
                    }
                    case TEventType.kUpdate:
                    {
                        // The lists are rebuilt only when id2 fails Module1.IsValidId; any other
                        // update is ignored here.
                        if (!Module1.IsValidId(id2))
                        {
                            this.tableLayoutPanel1.SuspendLayout();
                            int oldSelectedIndex;
                            int newSelectedIndex;
                            
                            // Clearing DataSource resets both selections, so both indices are
                            // saved first and reapplied after repopulation. Selections therefore
                            // follow list position rather than ringer identity.
                            oldSelectedIndex = oldRinger.SelectedIndex;
                            newSelectedIndex = this.newRinger.SelectedIndex;
                            oldRinger.BeginUpdate();
                            this.newRinger.BeginUpdate();
                            // Both boxes are detached from the cache before it is edited and
                            // rebound afterwards.
                            oldRinger.DataSource = null;
                            this.newRinger.DataSource = null;
                            this.ringerCache.UpdateRingerOption(id);
                            oldRinger.EndUpdate();
                            this.newRinger.EndUpdate();
                            this.ringerCache.PopulateControl(this.newRinger, false);
                            this.ringerCache.PopulateControl(oldRinger, false);
                            // Setting SelectedIndex raises SelectedIndexChanged, which refreshes
                            // the labels and the Replace button for each side.
                            oldRinger.SelectedIndex = oldSelectedIndex;
                            this.newRinger.SelectedIndex = newSelectedIndex;
                            this.tableLayoutPanel1.ResumeLayout();
                        }
                        break;
                    }
                    case TEventType.kRemove:
                    {
                        this.ringerCache.RemoveRingerOption(id);
                        break;
                    }
                }
            }
            GC.KeepAlive(this);
        }
        

        /// <summary>
        /// Unregisters first, so no later database event reaches a form being torn down. The
        /// designer container is then disposed if one was created.
        /// </summary>
        private void DisposeManagedResources()
        {
            database.RemoveObserver(this);

            System.ComponentModel.Container selfRef = this.components;
            
            if (selfRef != null)
            {
                selfRef.Dispose();
            }
            GC.KeepAlive(this);
        }

        // Event handlers:

        protected unsafe void ReplaceRingerUI_Load(object sender, System.EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            
            // Both lists must be filled before FindIndexOrAdd is used, because the index it
            // returns is applied to these populated controls.
            ringerCache.PopulateControl(oldRinger, false);
            ringerCache.PopulateControl(newRinger, false);
            // Setting SelectedIndex fires the selection handlers, so a preselected ringer opens
            // with its count and dates already shown.
            if (Module1.IsValidId(idOne))
                oldRinger.SelectedIndex = ringerCache.FindIndexOrAdd(idOne);
            if (Module1.IsValidId(idTwo))
                newRinger.SelectedIndex = ringerCache.FindIndexOrAdd(idTwo);
            GC.KeepAlive(this);
        }

        protected void CloseBtn_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Swapping raw indices works only because both boxes hold the same list. Each assignment
        /// fires its box's handler, and the second call sees both new values.
        /// </summary>
        protected void swapBtn_Click(object sender, System.EventArgs e)
        {
            int oldSelectedIndex;
            int newSelectedIndex;
            
            oldSelectedIndex = this.oldRinger.SelectedIndex;
            newSelectedIndex = this.newRinger.SelectedIndex;
            this.oldRinger.SelectedIndex = newSelectedIndex;
            this.newRinger.SelectedIndex = oldSelectedIndex;
            GC.KeepAlive(this);
        }

        protected void EnableButtons()
        {
            // Replace needs two selections at different positions. Example: old 3 and new 5
            // enables it and names both ringers; 3 and 3 disables it with "Same ringer selected";
            // either at -1 disables it and leaves the status text unchanged.
            replaceBtn.Enabled = (((newRinger.SelectedIndex != -1) && (oldRinger.SelectedIndex != -1)) && (newRinger.SelectedIndex != oldRinger.SelectedIndex));
            if (replaceBtn.Enabled)
            {
                RingerItem newRingerItem=  ((RingerItem)newRinger.SelectedItem);
                RingerItem oldRingerItem = ((RingerItem)this.oldRinger.SelectedItem);
                statusLabel.Text = ("Replace ringer '" + oldRingerItem.DisplayName() + "' with '" + newRingerItem.DisplayName() + "'");
            }
            else
            {
                if (newRinger.SelectedIndex == this.oldRinger.SelectedIndex)
                {
                    statusLabel.Text = "Same ringer selected";
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>Puts the new ringer in the old one's place in every performance, once the user confirms.</summary>
        protected unsafe void ReplaceBtn_Click(object sender, System.EventArgs e)
        {
            // Ids come from the current selections, not from idOne and idTwo, which hold only the
            // initial preselection.
            RingerItem oldRingerItem = (RingerItem)oldRinger.SelectedItem;
            RingerItem newRingerItem = (RingerItem)newRinger.SelectedItem;
            ObjectId oldId = new ObjectId((uint)oldRingerItem.Id());
            ObjectId newId = new ObjectId((uint)newRingerItem.Id());
            // While the database is internalising or externalising, or if either id is invalid, an
            // error sound plays and nothing is changed or prompted.
            if (database.InternaliseExternaliseInProgress() || !oldId.isValid() || !newId.isValid())
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            if (DucoUtils.ConfirmChanges(this))
            {
                // The replacement happens only after the user confirms; declining leaves the
                // database and the selections untouched.
                database.ReplaceRinger(&oldId, &newId, deleteRinger.Checked);
                // A deleted ringer leaves the lists, which can clear both selections.
                if (!deleteRinger.Checked)
                    oldRinger.SelectedIndex = ringerCache.FindIndexOrAdd(&oldId);
                // Reselects both ringers by id. The handlers are then called directly so counts
                // and dates are recomputed even when the index is unchanged and no event fires.
                newRinger.SelectedIndex = ringerCache.FindIndexOrAdd(&newId);
                OldRinger_SelectedIndexChanged(sender, e);
                NewRinger_SelectedIndexChanged(sender, e);
                // The message uses the items captured before the replace, so it names the old
                // ringer even when it was deleted.
                statusLabel.Text = "Ringer '" + oldRingerItem.DisplayName() + "' replaced with '" + newRingerItem.DisplayName() + "'" + (deleteRinger.Checked ? " and deleted" : "");
            }
        }

        /// <summary>
        /// Both selection handlers share ShowPerformances and EnableButtons and differ only in
        /// which box and labels they pass.
        /// </summary>
        protected void OldRinger_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ShowPerformances(oldRinger, oldRingerPerfCountLbl, oldRingerFirstLbl, oldRingerLastLbl);
            EnableButtons();
        }

        protected void NewRinger_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            ShowPerformances(newRinger, newRingerPerfCountLbl, newRingerFirstLbl, newRingerLastLbl);
            EnableButtons();
        }

        /// <summary>Shows how many performances the selected ringer rang in, and the dates of the first and the last.</summary>
        private unsafe void ShowPerformances(ComboBox ringer, Label countLbl, Label firstLbl, Label lastLbl)
        {
            // With nothing selected SelectedItem is null, so the id becomes ObjectId.InvalidId.
            // The database is then not queried, the count is blank, and both dates keep their
            // default values.
            RingerItem item = ringer.SelectedItem as RingerItem;
            ObjectId id = new ObjectId(item == null ? ObjectId.InvalidId : (uint)item.Id());
            PerformanceDate first = new PerformanceDate(), last = new PerformanceDate();
            ulong count = id.isValid() ? database.RingerPerformances(&id, out first, out last) : 0;
            countLbl.Text = id.isValid() ? count.ToString() : "";
            // Each date label is filled only when the returned date reports itself valid;
            // otherwise it is left blank.
            firstLbl.Text = first.Valid() ? first.ToDateTime().ToShortDateString() : "";
            lastLbl.Text = last.Valid() ? last.ToDateTime().ToShortDateString() : "";
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.newRingerLastLbl = new System.Windows.Forms.Label();
            this.oldRingerLastLbl = new System.Windows.Forms.Label();
            this.newRingerFirstLbl = new System.Windows.Forms.Label();
            this.oldRingerFirstLbl = new System.Windows.Forms.Label();
            this.replaceBtn = new System.Windows.Forms.Button();
            this.oldRinger = new System.Windows.Forms.ComboBox();
            this.newRingerPerfCountLbl = new System.Windows.Forms.Label();
            this.oldRingerPerfCountLbl = new System.Windows.Forms.Label();
            this.deleteRinger = new System.Windows.Forms.CheckBox();
            this.newRinger = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Button closeBtn;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.StatusStrip statusStrip1;
            System.Windows.Forms.Button swapBtn;
            closeBtn = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            swapBtn = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label6;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label5;
            label6 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            statusStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(closeBtn, 2);
            closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            closeBtn.Location = new System.Drawing.Point(522, 99);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 23);
            closeBtn.TabIndex = 10;
            closeBtn.Text = "Close";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Location = new System.Drawing.Point(3, 13);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(98, 27);
            label1.TabIndex = 1;
            label1.Text = "Remove ringer";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = System.Windows.Forms.DockStyle.Fill;
            label2.Location = new System.Drawing.Point(3, 40);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(98, 27);
            label2.TabIndex = 4;
            label2.Text = "Replace with ringer";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            statusStrip1.Location = new System.Drawing.Point(0, 126);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(600, 22);
            statusStrip1.TabIndex = 11;
            statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(585, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(554, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(27, 13);
            label6.TabIndex = 19;
            label6.Text = "Last";
            // 
            // swapBtn
            // 
            swapBtn.Location = new System.Drawing.Point(3, 99);
            swapBtn.Name = "swapBtn";
            swapBtn.Size = new System.Drawing.Size(75, 23);
            swapBtn.TabIndex = 11;
            swapBtn.Text = "Swap";
            swapBtn.UseVisualStyleBackColor = true;
            swapBtn.Click += new System.EventHandler(this.swapBtn_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(441, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(72, 13);
            label3.TabIndex = 12;
            label3.Text = "Performances";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(522, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(26, 13);
            label5.TabIndex = 14;
            label5.Text = "First";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(label6, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.newRingerLastLbl, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.oldRingerLastLbl, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.newRingerFirstLbl, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.oldRingerFirstLbl, 3, 1);
            this.tableLayoutPanel1.Controls.Add(closeBtn, 3, 4);
            this.tableLayoutPanel1.Controls.Add(this.replaceBtn, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.oldRinger, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.newRingerPerfCountLbl, 2, 2);
            this.tableLayoutPanel1.Controls.Add(label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.oldRingerPerfCountLbl, 2, 1);
            this.tableLayoutPanel1.Controls.Add(label2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.deleteRinger, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.newRinger, 1, 2);
            this.tableLayoutPanel1.Controls.Add(swapBtn, 0, 4);
            this.tableLayoutPanel1.Controls.Add(label3, 2, 0);
            this.tableLayoutPanel1.Controls.Add(label5, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 23);
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(600, 148);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // newRingerLastLbl
            // 
            this.newRingerLastLbl.AutoSize = true;
            this.newRingerLastLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newRingerLastLbl.Location = new System.Drawing.Point(554, 40);
            this.newRingerLastLbl.Name = "newRingerLastLbl";
            this.newRingerLastLbl.Size = new System.Drawing.Size(43, 27);
            this.newRingerLastLbl.TabIndex = 18;
            this.newRingerLastLbl.Text = "0";
            this.newRingerLastLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oldRingerLastLbl
            // 
            this.oldRingerLastLbl.AutoSize = true;
            this.oldRingerLastLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oldRingerLastLbl.Location = new System.Drawing.Point(554, 13);
            this.oldRingerLastLbl.Name = "oldRingerLastLbl";
            this.oldRingerLastLbl.Size = new System.Drawing.Size(43, 27);
            this.oldRingerLastLbl.TabIndex = 17;
            this.oldRingerLastLbl.Text = "0";
            this.oldRingerLastLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // newRingerFirstLbl
            // 
            this.newRingerFirstLbl.AutoSize = true;
            this.newRingerFirstLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newRingerFirstLbl.Location = new System.Drawing.Point(522, 40);
            this.newRingerFirstLbl.Name = "newRingerFirstLbl";
            this.newRingerFirstLbl.Size = new System.Drawing.Size(26, 27);
            this.newRingerFirstLbl.TabIndex = 16;
            this.newRingerFirstLbl.Text = "0";
            this.newRingerFirstLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oldRingerFirstLbl
            // 
            this.oldRingerFirstLbl.AutoSize = true;
            this.oldRingerFirstLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oldRingerFirstLbl.Location = new System.Drawing.Point(522, 13);
            this.oldRingerFirstLbl.Name = "oldRingerFirstLbl";
            this.oldRingerFirstLbl.Size = new System.Drawing.Size(26, 27);
            this.oldRingerFirstLbl.TabIndex = 15;
            this.oldRingerFirstLbl.Text = "0";
            this.oldRingerFirstLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // replaceBtn
            // 
            this.replaceBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.replaceBtn.Enabled = false;
            this.replaceBtn.Location = new System.Drawing.Point(441, 99);
            this.replaceBtn.Name = "replaceBtn";
            this.replaceBtn.Size = new System.Drawing.Size(75, 23);
            this.replaceBtn.TabIndex = 9;
            this.replaceBtn.Text = "Replace";
            this.replaceBtn.UseVisualStyleBackColor = true;
            this.replaceBtn.Click += new System.EventHandler(this.ReplaceBtn_Click);
            // 
            // oldRinger
            // 
            this.oldRinger.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.oldRinger.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.oldRinger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oldRinger.FormattingEnabled = true;
            this.oldRinger.Location = new System.Drawing.Point(107, 16);
            this.oldRinger.Name = "oldRinger";
            this.oldRinger.Size = new System.Drawing.Size(328, 21);
            this.oldRinger.TabIndex = 2;
            this.oldRinger.SelectedIndexChanged += new System.EventHandler(this.OldRinger_SelectedIndexChanged);
            // 
            // newRingerPerfCountLbl
            // 
            this.newRingerPerfCountLbl.AutoSize = true;
            this.newRingerPerfCountLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newRingerPerfCountLbl.Location = new System.Drawing.Point(441, 40);
            this.newRingerPerfCountLbl.Name = "newRingerPerfCountLbl";
            this.newRingerPerfCountLbl.Size = new System.Drawing.Size(75, 27);
            this.newRingerPerfCountLbl.TabIndex = 6;
            this.newRingerPerfCountLbl.Text = "0";
            this.newRingerPerfCountLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oldRingerPerfCountLbl
            // 
            this.oldRingerPerfCountLbl.AutoSize = true;
            this.oldRingerPerfCountLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.oldRingerPerfCountLbl.Location = new System.Drawing.Point(441, 13);
            this.oldRingerPerfCountLbl.Name = "oldRingerPerfCountLbl";
            this.oldRingerPerfCountLbl.Size = new System.Drawing.Size(75, 27);
            this.oldRingerPerfCountLbl.TabIndex = 3;
            this.oldRingerPerfCountLbl.Text = "0";
            this.oldRingerPerfCountLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deleteRinger
            // 
            this.deleteRinger.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.deleteRinger, 2);
            this.deleteRinger.Location = new System.Drawing.Point(107, 70);
            this.deleteRinger.Name = "deleteRinger";
            this.deleteRinger.Size = new System.Drawing.Size(130, 17);
            this.deleteRinger.TabIndex = 7;
            this.deleteRinger.Text = "Delete replaced ringer";
            this.deleteRinger.UseVisualStyleBackColor = true;
            // 
            // newRinger
            // 
            this.newRinger.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.newRinger.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.newRinger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newRinger.FormattingEnabled = true;
            this.newRinger.Location = new System.Drawing.Point(107, 43);
            this.newRinger.Name = "newRinger";
            this.newRinger.Size = new System.Drawing.Size(328, 21);
            this.newRinger.TabIndex = 5;
            this.newRinger.SelectedIndexChanged += new System.EventHandler(this.NewRinger_SelectedIndexChanged);
            // 
            // ReplaceRingerUI
            // 
            this.AcceptButton = this.replaceBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = closeBtn;
            this.ClientSize = new System.Drawing.Size(600, 148);
            this.Controls.Add(statusStrip1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimumSize = new System.Drawing.Size(465, 159);
            this.Name = "ReplaceRingerUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Replace ringer";
            this.Load += new System.EventHandler(this.ReplaceRingerUI_Load);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Native eight-byte ids holding the constructor's preselection. Only the Load handler
        /// reads them, and ReleaseNativeResources frees them.
        /// </summary>
        private unsafe Duco.ObjectId* idOne;
        private unsafe Duco.ObjectId* idTwo;
        private DatabaseManager database;
        /// <summary>
        /// Shared source for both combo boxes, updated by DatabaseChanged when ringers are added,
        /// updated or removed.
        /// </summary>
        private RingerDisplayCache ringerCache;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.ComboBox oldRinger;
        private System.Windows.Forms.ComboBox newRinger;
        private System.Windows.Forms.CheckBox deleteRinger;
        private System.Windows.Forms.Label oldRingerPerfCountLbl;
        private System.Windows.Forms.Label newRingerPerfCountLbl;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.Label newRingerLastLbl;
        private System.Windows.Forms.Label oldRingerLastLbl;
        private System.Windows.Forms.Label newRingerFirstLbl;
        private System.Windows.Forms.Label oldRingerFirstLbl;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button replaceBtn;

    } /* ReplaceRingerUI */

} /* DucoUI */
