/*
 * Pages through the pictures in the ringing database, showing as many 150-pixel tiles as fit in
 * the flow panel, with buttons to move between pages, create, paste, find, delete and select
 * pictures. The control registers as a database observer when built and unregisters when disposed,
 * redrawing its page when method, performance or picture objects change. RefreshList does the
 * paging: it picks a start id from pictureIdToShow, firstShowPictureOnCurrentPage or
 * lastShownPictureId, rebuilds the tiles, then stores the page's first and last ids for the next
 * move. SetSingleSelectionMode hides the editing buttons so one selected tile can be passed out
 * through pictureSelectedHandler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public unsafe partial class PictureListControl : UserControl, RingingDatabaseObserver
    {
        public PictureListControl(DatabaseManager theDatabase, IOpenObjectCallback theCallback)
        {
            // Placeholder until the first RefreshList works out the real count from the panel
            // size.
            picturesToShowPerPage = 1;

            database = theDatabase;
            callback = theCallback;
            singleSelectionMode = false;
            updateInProgress = false;

            // On failure base.Dispose is called directly, so the override below is skipped and
            // RemoveObserver is not run for an observer that may never have been added.
            try
            {
                InitializeComponent();

                // An invalid id fails the ObjectExists check in RefreshList, so the first refresh
                // looks for a next picture or falls back to the first one.
                pictureIdToShow = new ObjectId(ObjectId.InvalidId);
                lastShownPictureId = new ObjectId(ObjectId.InvalidId);
                firstShowPictureOnCurrentPage = new ObjectId(ObjectId.InvalidId);

                database.AddObserver(this);
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Hides every button that adds or removes pictures and shows Select; FindSelectedPicture
        /// and PictureSelected do nothing until this has been called.
        /// </summary>
        public void SetSingleSelectionMode()
        {
            deleteUnusedBtn.Visible = false;
            deleteBtn.Visible = false;
            newBtn.Visible = false;
            pasteBtn.Visible = false;

            selectBtn.Visible = true;

            singleSelectionMode = true;
        }

        /// <summary>
        /// Hooked to each tile's Click in RefreshList; in single selection mode it clears every
        /// other selected tile, so only the clicked one can stay selected, while in multi mode
        /// tiles keep their own selections for Find and Delete.
        /// </summary>
        public void PictureSelected(UserControl selectedPicture)
        {
            // Unselect any other picture control
            if (singleSelectionMode)
            {
                foreach (PictureControl p in flowLayoutPanel1.Controls)
                {
                    if (selectedPicture != p)
                    {
                        if (p.Selected() == true)
                        {
                            p.Unselect();
                        }
                    }
                }
            }
        }

        public event EventHandler closeHandler;
        protected void raise_closeHandler(object sender, System.EventArgs e)
        {
            // The handler is copied first so an unsubscribe between the null check and the call
            // cannot leave a null delegate.
            EventHandler handler = this.closeHandler;
            if ((handler != null))
            {
                handler(sender, e);
            }
        }

        public event EventHandler pictureSelectedHandler;
        protected void raise_pictureSelectedHandler(object sender, System.EventArgs e)
        {
            EventHandler handler = this.pictureSelectedHandler;
            if ((handler != null))
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Only records the id; it takes effect at the next RefreshList that is not a page change.
        /// </summary>
        public void ShowPicture(ObjectId pictureId)
        {
            pictureIdToShow = pictureId;
        }

        /// <summary>
        /// The disposing flag is not read, so the finalizer path also unregisters the observer.
        /// </summary>
        private void dispose(bool disposing)
        {
            database.RemoveObserver(this);

            lastShownPictureId.Dispose();
            firstShowPictureOnCurrentPage.Dispose();
        }

         /// <summary>
         /// Both branches release this control's resources and then always reach base.Dispose
         /// through finally; only the disposing path also disposes components.
         /// </summary>
         protected override void Dispose(bool disposing)
         {
            if (disposing)
            {
                try
                {
                    dispose();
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
                    dispose(disposing);
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// The event kind and ids are not looked at: any change to these object types redraws the
        /// current page from pictureIdToShow, and other types are ignored.
        /// </summary>
        public virtual void DatabaseChanged(TEventType eventId, Duco.TObjectType type, Duco.ObjectId* id, Duco.ObjectId* id2)
        {
            switch (type)
            {
                case TObjectType.EMethodObject:
                case TObjectType.EPerformanceObject:
                case TObjectType.EPictureObject:
                    RefreshList(false, false, false);
                    break;
                default:
                    break;
            }

        }

        private void dispose()
        {
            dispose(true);
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void startBtn_Click(object sender, System.EventArgs e)
        {
            IntPtr pictureDatabase = (IntPtr)database.Database();
            PictureDatabase pictures = new PictureDatabase(ref pictureDatabase);
            // findFirstPicture writes the found id into pictureIdToShow by ref, and the page is
            // redrawn from it only when a picture was found.
            if (new PictureAccessor(ref pictures).findFirstPicture(ref pictureIdToShow, false))
            {
                RefreshList(false, false, false);
            };
        }

        private void previousPageBtn_Click(object sender, System.EventArgs e)
        {
            RefreshList(false, true, false);
        }

        private void nextPageBtn_Click(object sender, System.EventArgs e)
        {
            RefreshList(false, true, true);
        }

        private void endBtn_Click(object sender, System.EventArgs e)
        {
            IntPtr pictureDatabase = (IntPtr)database.Database();
            PictureDatabase pictures = new PictureDatabase(ref pictureDatabase);
            if (new PictureAccessor(ref pictures).findLastPicture(ref pictureIdToShow, false))
            {
                RefreshList(false, false, false);
            }
        }

        private void newBtn_Click(object sender, System.EventArgs e)
        {
            // A temporary tile, never added to the panel, is made only to reuse its own
            // new-picture handler.
            PictureControl p = new PictureControl(database);
            p.newBtn_Click(sender, e);
        }

        private void pasteBtn_Click(object sender, System.EventArgs e)
        {
            PictureControl p = new PictureControl(database);
            p.pasteBtn_Click(sender, e);
        }

        private void selectBtn_Click(object sender, System.EventArgs e)
        {
            // If nothing is selected, or not in single selection mode, the event is raised with
            // the default pictureId.
            PictureEventArgs pictureId = new PictureEventArgs();
            {
                UserControl selected_picture = FindSelectedPicture();
                if (selected_picture != null)
                {
                    pictureId.pictureId = ((PictureControl)selected_picture).PictureId(new ObjectId(ObjectId.InvalidId));
                };
            };
            raise_pictureSelectedHandler(this, pictureId);
        }

        private void cancelBtn_Click(object sender, System.EventArgs e)
        {
            raise_closeHandler(this, e);
        }

        private UInt16 NumberOfSelectedControls()
        {
            // Counts every tile on the page, selected or not.
            return (UInt16)flowLayoutPanel1.Controls.Count;
        }

        private UserControl FindSelectedPicture()
        {
            // Returns the first selected tile, or null, including when tiles are selected outside
            // single selection mode.
            if (singleSelectionMode)
            {
                foreach(PictureControl p in flowLayoutPanel1.Controls)
                {
                    if (p.Selected())
                    {
                        return p;
                    }
                }
            }

            return null;
        }
       
        /// <summary>
        /// Size of a grid cell in pixels; tiles are 6 pixels smaller to leave room for their
        /// margins.
        /// </summary>
        private const int PictureSize = 150;

        /// <summary>
        /// Shows a page of pictures, as many as fit the panel: from the first picture
        /// (resetToStart), one page on or back (changePage), else from the picture to show.
        /// </summary>
        public void RefreshList(bool resetToStart, bool changePage, bool forwards)
        {
            // Stops reentry, for example a database notification arriving while the tiles are
            // rebuilt.
            if (updateInProgress)
                return;
            updateInProgress = true;
            // Columns times rows, each at least one: an 844 by 281 panel gives 5 columns and 1
            // row, so 5 pictures per page.
            picturesToShowPerPage = (UInt16)Math.Max(1, (flowLayoutPanel1.ClientSize.Width / PictureSize) * Math.Max(1, flowLayoutPanel1.ClientSize.Height / PictureSize));
            ObjectId start = changePage ? (forwards ? lastShownPictureId : firstShowPictureOnCurrentPage) : pictureIdToShow;
            if (resetToStart)
            {
                database.FirstPicture(&start, false);
            }
            else if (changePage && !forwards)
            {
                // Previous page steps back from the current page's first picture up to one page's
                // worth of times, stopping early at the start.
                for (int i = 0; i < picturesToShowPerPage && database.NextPicture(&start, false, false); ++i)
                {
                }
            }
            else if (changePage)
            {
                // Next page steps once past the last shown picture; at the end it stays on the
                // current first picture so the page is redrawn unchanged.
                if (!database.NextPicture(&start, true, false))
                    start = firstShowPictureOnCurrentPage;
            }
            else if (!database.ObjectExists(TObjectType.kFile, &start) && !database.NextPicture(&start, true, false))
            {
                // The start picture no longer exists, for example after a delete, so the next one
                // is used, or the first if there is none.
                database.FirstPicture(&start, false);
            }

            flowLayoutPanel1.SuspendLayout();
            // Disposing a child removes it from the panel, so index 0 always holds the next
            // remaining tile and the loop ends when none are left.
            while (flowLayoutPanel1.Controls.Count > 0)
                flowLayoutPanel1.Controls[0].Dispose();
            ObjectId id = start;
            bool found = database.ObjectExists(TObjectType.kFile, &id);
            for (int shown = 0; found && shown < picturesToShowPerPage; ++shown)
            {
                PictureControl picture = new PictureControl(database) { Size = new Size(PictureSize - 6, PictureSize - 6) };
                picture.SetPicture(id.objectId, false);
                picture.SetSelectable();
                picture.Click += (sender, e) => PictureSelected((UserControl)sender);
                flowLayoutPanel1.Controls.Add(picture);
                // Left holding the last tile's id, which the next page steps from.
                lastShownPictureId = id;
                found = database.NextPicture(&id, true, false);
            }
            flowLayoutPanel1.ResumeLayout();
            // Both are set to start so a later database change redraws this page and the previous
            // page counts back from here.
            pictureIdToShow = firstShowPictureOnCurrentPage = start;

            int first = 0;
            // The position is how many picture ids are below start's: with ids 3, 7, 9 and 12, a
            // start of 9 and two tiles gives "3 - 4 of 4".
            foreach (uint pictureId in database.Database()->pictures.Data.Ids)
            {
                if (pictureId < start.objectId)
                    ++first;
            }
            int count = flowLayoutPanel1.Controls.Count;
            locationLbl.Text = count == 0 ? "No pictures" : (first + 1) + " - " + (first + count) + " of " + database.NumberOfObjects(TObjectType.kFile);
            updateInProgress = false;
        }

        /// <summary>The ids of the pictures selected on this page.</summary>
        private System.Collections.Generic.List<uint> SelectedPictureIds()
        {
            System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>();
            foreach (PictureControl picture in flowLayoutPanel1.Controls)
            {
                // Collects selected tiles in either selection mode.
                if (picture.Selected())
                    ids.Add(picture.PictureId());
            }
            return ids;
        }

        /// <summary>
        /// Wraps the database's raw pointer in a new accessor on each call.
        /// </summary>
        private PictureAccessor Pictures()
        {
            IntPtr pictureDatabase = (IntPtr)database.Database();
            PictureDatabase pictures = new PictureDatabase(ref pictureDatabase);
            return new PictureAccessor(ref pictures);
        }

        /// <summary>Deletes the pictures, with their links from performances and towers, and tells the windows.</summary>
        private void DeletePictures(System.Collections.Generic.List<uint> ids)
        {
            // An empty list plays the error sound without asking; a declined confirmation returns
            // silently.
            if (ids.Count == 0 || !DucoUtils.ConfirmChanges(FindForm()))
            {
                if (ids.Count == 0)
                    SoundUtils.PlayErrorSound();
                return;
            }
            Pictures().DeletePictures(ids);
            // Observers are told once per deleted id.
            foreach (uint pictureId in ids)
            {
                ObjectId id = new ObjectId(pictureId);
                database.CallObservers(TEventType.EDeleted, TObjectType.EPictureObject, &id, null);
            }
        }

        /// <summary>Opens the performances that show the selected pictures.</summary>
        private void findBtn_Click(object sender, EventArgs e)
        {
            bool found = false;
            foreach (uint pictureId in SelectedPictureIds())
            {
                // Every performance using every selected picture is opened; the error sound plays
                // only when none were found.
                foreach (uint pealId in Pictures().PerformancesUsing(pictureId))
                {
                    ObjectId id = new ObjectId(pealId);
                    callback.OpenObject(TObjectType.kPeal, &id);
                    found = true;
                }
            }
            if (!found)
                SoundUtils.PlayErrorSound();
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            DeletePictures(SelectedPictureIds());
        }

        private void deleteUnusedBtn_Click(object sender, EventArgs e)
        {
            // An empty unused list plays the error sound through DeletePictures.
            DeletePictures(Pictures().UnusedPictures());
        }

        private void locationLbl_Click(object sender, EventArgs e)
        {
            RefreshList(false, false, false);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The thirteen-column table puts the picture panel across all of row 0 and the buttons in
        /// row 1, with column 4, the position label, taking the spare width.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pasteBtn = new System.Windows.Forms.Button();
            this.findBtn = new System.Windows.Forms.Button();
            this.startBtn = new System.Windows.Forms.Button();
            this.endBtn = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.previousPageBtn = new System.Windows.Forms.Button();
            this.nextPageBtn = new System.Windows.Forms.Button();
            this.newBtn = new System.Windows.Forms.Button();
            this.deleteBtn = new System.Windows.Forms.Button();
            this.deleteUnusedBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.selectBtn = new System.Windows.Forms.Button();
            this.locationLbl = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            var browserLayoutPanel = new TableLayoutPanel();
            browserLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // browserLayoutPanel
            // 
            browserLayoutPanel.ColumnCount = 13;
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            browserLayoutPanel.Controls.Add(this.pasteBtn, 9, 1);
            browserLayoutPanel.Controls.Add(this.findBtn, 6, 1);
            browserLayoutPanel.Controls.Add(this.startBtn, 0, 1);
            browserLayoutPanel.Controls.Add(this.endBtn, 3, 1);
            browserLayoutPanel.Controls.Add(this.flowLayoutPanel1, 0, 0);
            browserLayoutPanel.Controls.Add(this.previousPageBtn, 1, 1);
            browserLayoutPanel.Controls.Add(this.nextPageBtn, 2, 1);
            browserLayoutPanel.Controls.Add(this.newBtn, 8, 1);
            browserLayoutPanel.Controls.Add(this.deleteBtn, 10, 1);
            browserLayoutPanel.Controls.Add(this.deleteUnusedBtn, 11, 1);
            browserLayoutPanel.Controls.Add(this.cancelBtn, 12, 1);
            browserLayoutPanel.Controls.Add(this.selectBtn, 7, 1);
            browserLayoutPanel.Controls.Add(this.locationLbl, 4, 1);
            browserLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            browserLayoutPanel.Location = new System.Drawing.Point(0, 0);
            browserLayoutPanel.Name = "tableLayoutPanel1";
            browserLayoutPanel.RowCount = 3;
            browserLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            browserLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            browserLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            browserLayoutPanel.Size = new System.Drawing.Size(844, 310);
            browserLayoutPanel.TabIndex = 0;
            // 
            // pasteBtn
            // 
            this.pasteBtn.Location = new System.Drawing.Point(523, 284);
            this.pasteBtn.Name = "pasteBtn";
            browserLayoutPanel.SetRowSpan(this.pasteBtn, 2);
            this.pasteBtn.Size = new System.Drawing.Size(75, 23);
            this.pasteBtn.TabIndex = 11;
            this.pasteBtn.Text = "Paste";
            this.toolTip1.SetToolTip(this.pasteBtn, "Create new picture");
            this.pasteBtn.UseVisualStyleBackColor = true;
            this.pasteBtn.Click += new System.EventHandler(this.pasteBtn_Click);
            // 
            // findBtn
            // 
            this.findBtn.Location = new System.Drawing.Point(280, 284);
            this.findBtn.Name = "findBtn";
            browserLayoutPanel.SetRowSpan(this.findBtn, 2);
            this.findBtn.Size = new System.Drawing.Size(75, 23);
            this.findBtn.TabIndex = 6;
            this.findBtn.Text = "Find";
            this.findBtn.UseVisualStyleBackColor = true;
            this.findBtn.Click += new System.EventHandler(this.findBtn_Click);
            // 
            // startBtn
            // 
            this.startBtn.AutoSize = true;
            this.startBtn.Location = new System.Drawing.Point(3, 284);
            this.startBtn.Margin = new Padding(3,3,0,3);
            this.startBtn.Name = "startBtn";
            browserLayoutPanel.SetRowSpan(this.startBtn, 2);
            this.startBtn.Size = new System.Drawing.Size(29, 23);
            this.startBtn.TabIndex = 2;
            this.startBtn.Text = "|<";
            this.toolTip1.SetToolTip(this.startBtn, "Back to the first picture");
            this.startBtn.UseVisualStyleBackColor = true;
            this.startBtn.Click += new System.EventHandler(this.startBtn_Click);
            // 
            // endBtn
            // 
            this.endBtn.AutoSize = true;
            this.endBtn.Location = new System.Drawing.Point(96, 284);
            this.endBtn.Margin = new Padding(0,3,3,3);
            this.endBtn.Name = "endBtn";
            browserLayoutPanel.SetRowSpan(this.endBtn, 2);
            this.endBtn.Size = new System.Drawing.Size(29, 23);
            this.endBtn.TabIndex = 5;
            this.endBtn.Text = ">|";
            this.toolTip1.SetToolTip(this.endBtn, "Forward to the last picture");
            this.endBtn.UseVisualStyleBackColor = true;
            this.endBtn.Click += new System.EventHandler(this.endBtn_Click);
            // 
            // flowLayoutPanel1
            // 
            browserLayoutPanel.SetColumnSpan(this.flowLayoutPanel1, 13);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(844, 281);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // previousPageBtn
            // 
            this.previousPageBtn.AutoSize = true;
            this.previousPageBtn.Location = new System.Drawing.Point(32, 284);
            this.previousPageBtn.Margin = new Padding(0, 3, 3, 3);
            this.previousPageBtn.Name = "previousPageBtn";
            browserLayoutPanel.SetRowSpan(this.previousPageBtn, 2);
            this.previousPageBtn.Size = new System.Drawing.Size(29, 23);
            this.previousPageBtn.TabIndex = 3;
            this.previousPageBtn.Text = "<<";
            this.toolTip1.SetToolTip(this.previousPageBtn, "Backwards one page of pictures");
            this.previousPageBtn.UseVisualStyleBackColor = true;
            this.previousPageBtn.Click += new System.EventHandler(this.previousPageBtn_Click);
            // 
            // nextPageBtn
            // 
            this.nextPageBtn.AutoSize = true;
            this.nextPageBtn.Location = new System.Drawing.Point(67, 284);
            this.nextPageBtn.Margin = new Padding(3, 3, 0,3);
            this.nextPageBtn.Name = "nextPageBtn";
            browserLayoutPanel.SetRowSpan(this.nextPageBtn, 2);
            this.nextPageBtn.Size = new System.Drawing.Size(29, 23);
            this.nextPageBtn.TabIndex = 4;
            this.nextPageBtn.Text = ">>";
            this.toolTip1.SetToolTip(this.nextPageBtn, "Forward one page of pictures");
            this.nextPageBtn.UseVisualStyleBackColor = true;
            this.nextPageBtn.Click += new System.EventHandler(this.nextPageBtn_Click);
            // 
            // newBtn
            // 
            this.newBtn.Location = new System.Drawing.Point(442, 284);
            this.newBtn.Name = "newBtn";
            browserLayoutPanel.SetRowSpan(this.newBtn, 2);
            this.newBtn.Size = new System.Drawing.Size(75, 23);
            this.newBtn.TabIndex = 7;
            this.newBtn.Text = "New";
            this.toolTip1.SetToolTip(this.newBtn, "Create new picture");
            this.newBtn.UseVisualStyleBackColor = true;
            this.newBtn.Click += new System.EventHandler(this.newBtn_Click);
            // 
            // deleteBtn
            // 
            this.deleteBtn.Location = new System.Drawing.Point(604, 284);
            this.deleteBtn.Name = "deleteBtn";
            browserLayoutPanel.SetRowSpan(this.deleteBtn, 2);
            this.deleteBtn.Size = new System.Drawing.Size(75, 23);
            this.deleteBtn.TabIndex = 8;
            this.deleteBtn.Text = "Delete";
            this.toolTip1.SetToolTip(this.deleteBtn, "Delete selected pictures - including removing them from performanes.");
            this.deleteBtn.UseVisualStyleBackColor = true;
            this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
            // 
            // deleteUnusedBtn
            // 
            this.deleteUnusedBtn.Location = new System.Drawing.Point(685, 284);
            this.deleteUnusedBtn.Name = "deleteUnusedBtn";
            this.deleteUnusedBtn.Size = new System.Drawing.Size(75, 23);
            this.deleteUnusedBtn.TabIndex = 9;
            this.deleteUnusedBtn.Text = "Del. Unused";
            this.toolTip1.SetToolTip(this.deleteUnusedBtn, "Delete all unused pictures");
            this.deleteUnusedBtn.UseVisualStyleBackColor = true;
            this.deleteUnusedBtn.Click += new System.EventHandler(this.deleteUnusedBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(766, 284);
            this.cancelBtn.Name = "cancelBtn";
            browserLayoutPanel.SetRowSpan(this.cancelBtn, 2);
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // selectBtn
            // 
            this.selectBtn.Location = new System.Drawing.Point(361, 284);
            this.selectBtn.Name = "selectBtn";
            this.selectBtn.Size = new System.Drawing.Size(75, 23);
            this.selectBtn.TabIndex = 10;
            this.selectBtn.Text = "Select";
            this.selectBtn.UseVisualStyleBackColor = true;
            this.selectBtn.Visible = false;
            this.selectBtn.Click += new System.EventHandler(this.selectBtn_Click);
            // 
            // locationLbl
            // 
            this.locationLbl.AutoSize = true;
            this.locationLbl.Location = new System.Drawing.Point(131, 289);
            this.locationLbl.Margin = new Padding(3, 8, 3, 0);
            this.locationLbl.Name = "locationLbl";
            browserLayoutPanel.SetRowSpan(this.locationLbl, 2);
            this.locationLbl.Size = new System.Drawing.Size(35, 13);
            this.locationLbl.TabIndex = 5;
            this.locationLbl.Text = "label1";
            this.locationLbl.Click += new System.EventHandler(this.locationLbl_Click);
            // 
            // PictureListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(browserLayoutPanel);
            this.Name = "PictureListControl";
            this.Size = new System.Drawing.Size(844, 310);
            browserLayoutPanel.ResumeLayout(false);
            browserLayoutPanel.PerformLayout();
            ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// Recomputed from the panel size at the start of every RefreshList.
        /// </summary>
        private UInt16 picturesToShowPerPage;

        private DatabaseManager database;
        /// <summary>
        /// Start of the page for a redraw that is not a page change; set by ShowPicture, the start
        /// and end buttons and RefreshList.
        /// </summary>
        private Duco.ObjectId pictureIdToShow;
        /// <summary>
        /// Last tile on the current page, the starting point for the next page.
        /// </summary>
        private Duco.ObjectId lastShownPictureId;
        /// <summary>
        /// First tile on the current page, the starting point for the previous page.
        /// </summary>
        private Duco.ObjectId firstShowPictureOnCurrentPage;

        private IOpenObjectCallback callback;

        /// <summary>
        /// Set only by SetSingleSelectionMode and never cleared.
        /// </summary>
        bool singleSelectionMode;

        private Button previousPageBtn;
        private Button nextPageBtn;
        private Button newBtn;
        private Button deleteBtn;
        private ToolTip toolTip1;
        private Button deleteUnusedBtn;
        private Button selectBtn;
        private Button cancelBtn;
        private bool updateInProgress;
        private Label locationLbl;
        private Button startBtn;
        private Button endBtn;
        private Button findBtn;
        private Button pasteBtn;
        private System.ComponentModel.IContainer components;
    }
}
