/*
 * Shows one method record from the database, lets the user step through the stored methods, edit
 * one or create a new one, and draws the method's line in the background. A native Method record
 * behind currentMethod carries the data throughout: FindMethod fills it, PopulateView copies it
 * into the editors, EditorChanged copies the editors back, and Dispose frees it. The window is in
 * one of three states, view, create or edit; edit holds a database edit lock from StartEdit until
 * CancelEdit. StartLineDrawing hands drawing to the lineGenerator worker, and DrawLineCompleted
 * shows the result or starts again if a newer request arrived meanwhile. MethodUI_Load must run
 * before any drawing, because it registers the observer, wires the worker and creates
 * methodDrawing, without which StartLineDrawing refuses to start.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.Generic;
using System.Linq;
using Duco;

namespace DucoUI
{
    public unsafe partial class MethodUI : Form, RingingDatabaseObserver
    {
        /// <summary>
        /// The form registers itself with this database as an observer on Load and removes itself
        /// when closing is not cancelled.
        /// </summary>
        private DatabaseManager database;
        /// <summary>
        /// Allocated by each constructor and freed, then set to null, by ReleaseNativeResources;
        /// the editors, id label and drawing all read from it, and EditorChanged writes into it.
        /// </summary>
        private Method* currentMethod;
        /// <summary>
        /// Decides which buttons show, whether database updates repopulate the editors, and whether
        /// Cancel and Close release an edit lock.
        /// </summary>
        private DucoWindowState windowState;
        /// <summary>
        /// Set by EditorChanged outside PopulateView; cleared after a populate, a save or a
        /// confirmed discard; while set, closing and Cancel ask before losing changes.
        /// </summary>
        private bool dataChanged;
        /// <summary>
        /// Set when a drawing is requested while the worker is busy; DrawLineCompleted then starts
        /// a new drawing instead of showing the older result.
        /// </summary>
        private bool restartLineDrawing;
        /// <summary>
        /// Set for each key in NotationEditor_KeyDown and read by NotationEditor_KeyPressed, which
        /// follows KeyDown for the same key.
        /// </summary>
        private bool invalidCharEntered;
        /// <summary>
        /// True while PopulateView writes the editors, so the TextChanged handlers it fires neither
        /// mark the data changed nor copy the editors back.
        /// </summary>
        private bool populatingView;
        /// <summary>
        /// Set when StartLineDrawing is called before MethodUI_Load has created methodDrawing;
        /// cleared when a drawing request gets past that check.
        /// </summary>
        private bool triedToStartDrawing;

        /// <summary>
        /// Constructor for the method form.
        /// </summary>
        /// <param name="theDatabase">The database should be open, and hold the method to show.</param>
        /// <param name="methodId">The sdatabase id of the method to show</param>
        protected MethodUI (DatabaseManager theDatabase, ObjectId* methodId)
        {
            this.database = theDatabase;
            this.windowState = DucoWindowState.view;
            populatingView = false;

            // FindMethod fills the newly allocated record; its result is not checked here, and
            // ShowMethod only calls this constructor after checking that the id is valid.
            currentMethod = pointerHelper.allocateMethod();
            database.FindMethod(methodId, currentMethod, false);
            // Controls exist only after this call; nothing from the record reaches them until
            // MethodUI_Load calls PopulateView.
            InitializeComponent();
        }

        /// <summary>
        /// A window for a new method; the method record is allocated here as in the other constructor.
        /// </summary>
        public MethodUI (DatabaseManager theDatabase, DucoWindowState state)
        {
            this.database = theDatabase;
            this.windowState = state;
            // The new record is left as allocated; PopulateView reloads only records with a valid
            // id, so a create window shows this one as it stands.
            currentMethod = pointerHelper.allocateMethod();

            populatingView = false;
            triedToStartDrawing = false;
            InitializeComponent();
        }

        /// <summary>
        /// Opens a read-only child window for a stored method inside the given MDI parent; an
        /// invalid id opens nothing and gives no feedback.
        /// </summary>
        public static void ShowMethod(DatabaseManager theDatabase, Form parent, ObjectId *methodId)
        {
            if (methodId->isValid()) {
                MethodUI methodView = new MethodUI(theDatabase, methodId);
                methodView.MdiParent = parent;
                methodView.Show();
            }
        }

        #region RingingDatabaseObserver

        /// <summary>
        /// Only method and last-update notifications matter. A deletion or addition refreshes just
        /// the id label, whose text includes the method count. An update repopulates the editors
        /// when it names this method or is a last-update event, but never in edit state, so the
        /// user's unsaved text is not overwritten.
        /// </summary>
        public virtual void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
            if (type == TObjectType.tMethod ||
                type == TObjectType.tLastUpdate)
            {
                switch (eventId)
                {
                    case TEventType.tObjectDeleted:
                    case TEventType.tMethodAdded:
                        UpdateIdLabel();
                        break;
                    case TEventType.tMethodUpdated:
                        if (windowState != DucoWindowState.edit &&
                            ((id->equals(currentMethod->getId()) &&
                             type == TObjectType.tMethod) || type == TObjectType.tLastUpdate))
                            PopulateView();
                        break;
                }
            }
        }
        #endregion

        #region event handling methods
        /// <summary>
        /// A true result from ConfirmLooseChanges cancels the close. Otherwise any edit lock on the
        /// method is released and the observer removed, so the closed form receives no further
        /// notifications.
        /// </summary>
        protected void ClosingEvent(object @object, CancelEventArgs e)
        {
            if (dataChanged)
                if (DucoUtils.ConfirmLooseChanges("method", this))
                    e.Cancel = true;
            if (!e.Cancel)
            {
                database.CancelEdit(TObjectType.tMethod, currentMethod->getId());
                database.RemoveObserver(this);
            }
        }

        protected void EditBtn_Click(object sender, EventArgs e)
        {
            // The editors open only when the database grants the edit lock; otherwise an error
            // sound plays and the window stays read-only.
            if (database.StartEdit(TObjectType.tMethod, currentMethod->getId()))
                SetEditState();
            else
                SoundUtils.PlayErrorSound();
        }

        protected void CloseBtn_Click(object sender, EventArgs e)
        {
            // In view state this closes the window. In create or edit state it acts as a cancel
            // without asking: an edit lock is released, and the view returns to read-only and
            // reloads the method.
            switch (windowState)
            {
                case DucoWindowState.view:
                    Close();
                    break;
                default:
                    if (windowState == DucoWindowState.edit)
                        database.CancelEdit(TObjectType.tMethod, 
                            currentMethod->getId());
                    SetViewState();
                    PopulateView();
                    break;
            }
        }

        /// <summary>
        /// A cancel during create closes the form, because there is no stored method to go back to.
        /// In edit mode the user is asked about losing changes before the edit lock is released. If
        /// the user keeps the changes, the method returns while the window is still in edit state.
        /// </summary>
        protected void CancelBtn_Click(object sender, EventArgs e)
        {
            switch (windowState)
            {
                case DucoWindowState.create:
                    Close();
                    return;
                default:
                    if (dataChanged)
                    {
                        if (DucoUtils.ConfirmLooseChanges("method", this))
                            return;
                        // Cleared so that the Closing handler does not ask a second time if the
                        // window is closed afterwards.
                        dataChanged = false;
                        
                    }

                    if (windowState == DucoWindowState.edit)
                        database.CancelEdit(TObjectType.tMethod,
                            currentMethod->getId());
                    SetViewState();
                    // Reloading by id is needed because EditorChanged has already written the
                    // edits into currentMethod; the lookup replaces them with the stored values.
                    PopulateViewWithId(currentMethod->getId());
                    break;
            }
        }


        protected void CopyToClipboardCmd_Click(object sender, EventArgs e)
        {
            if (methodPicture.Image != null)
                Clipboard.SetImage(methodPicture.Image);
        }

        /// <summary>
        /// PrintPage handler for documents built by NewDocument; prints the method's details with
        /// the picture now on screen, and prints nothing before a drawing has been shown.
        /// </summary>
        protected void PrintMethod(object sender, PrintPageEventArgs args)
        {
            if (methodPicture.Image != null)
            {
                PrintMethodUtil util = new PrintMethodUtil(database, args);

                Image methodImage = methodPicture.Image;
                util.SetObjects(currentMethod, methodImage);
                util.printObject(args, ((PrintDocument)sender).PrinterSettings);
            }
        }
        
        protected void NotationEditor_KeyPressed(object sender, KeyPressEventArgs e)
        {
            // Setting Handled stops the character from reaching the text box, so keys rejected in
            // KeyDown are never typed.
            if (invalidCharEntered == true)
                e.Handled = true;
        }
        #endregion

        #region View management methods

        /// <summary>
        /// Set the display to read only state
        /// </summary>
        protected void SetViewState()
        {
            // Cancellation is only requested; if the worker is still busy when PopulateView asks
            // for a new drawing, StartLineDrawing turns that request into a restart.
            lineGenerator.CancelAsync();
            dataChanged = false;
            windowState = DucoWindowState.view;

            closeBtn.Text = "Close";

            nameEditor.Enabled = false;
            typeEditor.Enabled = false;
            orderEditor.Enabled = false;
            placeNotationEditor.ReadOnly = true;
            bobNotationEditor.ReadOnly = true;
            singleNotationEditor.ReadOnly = true;
            altBobNotationEditor.ReadOnly = true;
            altSingleNotationEditor.ReadOnly = true;
            dualOrder.Enabled = false;
            drawFrom.Enabled = true;

            startBtn.Visible = true;
            back10Btn.Visible = true;
            nextBtn.Visible = true;
            previousBtn.Visible = true;
            forward10Btn.Visible = true;
            endBtn.Visible = true;
            editBtn.Visible = true;
            cancelBtn.Visible = false;
            closeBtn.Visible = true;
            saveBtn.Visible = false;
            printCmd.Visible = true;
            statsCmd.Visible = true;
        }

        /// <summary>
        /// Initialising the view following a cancel for an add.
        /// </summary>        
        protected void SetNewState()
        {
            // drawFrom is disabled here until the method is stored and shown again.
            lineGenerator.CancelAsync();
            windowState = DucoWindowState.create;

            nameEditor.Enabled = true;
            typeEditor.Enabled = true;
            orderEditor.Enabled = true;
            placeNotationEditor.ReadOnly = false;
            bobNotationEditor.ReadOnly = false;
            singleNotationEditor.ReadOnly = false;
            altBobNotationEditor.ReadOnly = false;
            altSingleNotationEditor.ReadOnly = false;
            drawFrom.Enabled = false;
            dualOrder.Enabled = true;

            startBtn.Visible = false;
            back10Btn.Visible = false;
            nextBtn.Visible = false;
            previousBtn.Visible = false;
            forward10Btn.Visible = false;
            endBtn.Visible = false;
            editBtn.Visible = false;
            cancelBtn.Visible = true;
            closeBtn.Visible = false;
            saveBtn.Visible = true;
            onlineBtn.Visible = false;
            printCmd.Visible = false;
            statsCmd.Visible = false;

            dataChanged = false;
        }


        /// <summary>
        /// Populates editboxes with the details of the current method
        /// </summary>
        protected void PopulateViewWithId(ObjectId* methodId)
        {
            // The id may be currentMethod's own or a local copy from navigation; on a failed
            // lookup the editors are not refreshed and an error sound plays.
            if (database.FindMethod(methodId, currentMethod, false))
                PopulateView();
            else
                SoundUtils.PlayErrorSound();
        }


        /// <summary>
        /// Runs on the UI thread after every worker run. Any error is shown in a message box. A
        /// pending restart takes priority and draws again from the current drawFrom value, so the
        /// result of the older run is dropped. Otherwise a completed result replaces the picture,
        /// enables Print and resizes the form; a failed or incomplete run hides the picture,
        /// including one whose notation was invalid and so left completed false.
        /// </summary>
        protected void DrawLineCompleted(object sender, RunWorkerCompletedEventArgs args)
        {
            LineDrawingResultArgs results;

            // report any errors
            if (args.Error != null)
            {
                string errorMessage;
                string caption = "Error drawing method";

                errorMessage = args.Error.ToString();

                MessageBox.Show(this, errorMessage, caption);
            }
            if (restartLineDrawing)
            {
                restartLineDrawing = false;
                decimal newStartingBell = drawFrom.Value;
                StartLineDrawing(Convert.ToUInt16(newStartingBell));
            }
            else if (args.Error == null && args.Result != null)
            {
                results = args.Result as LineDrawingResultArgs;
                if (results.completed == true)
                {
                    methodPicture.Image = results.image;
                    methodPicture.Visible = true;
                    printCmd.Enabled = true;
                    // Sort out the size after the image is drawn so that we can show it all at the same time.
                    Size size = new System.Drawing.Size(554, 228);
                    // The proposed size equals the form's MinimumSize, and GetPreferredSize lets
                    // the layout grow the form to fit the new picture.
                    this.Size = GetPreferredSize(size);
                    this.Invalidate(false);
                }
                else
                    RemoveMethodDrawing();
            }
            else
                RemoveMethodDrawing();
        }

        /// <summary>
        /// Returns true only when a worker run starts now. Before MethodUI_Load has created
        /// methodDrawing it does nothing. When the worker is busy it requests cancellation and
        /// flags a restart, which DrawLineCompleted carries out with drawFrom's value at that
        /// moment, so several requests during one run lead to a single redraw and the argument
        /// passed here is not used.
        /// </summary>
        protected bool StartLineDrawing(uint startingFromBell) 
        {

            if (methodDrawing == null) 
            {
                triedToStartDrawing = true;
                return false;
            }

            restartLineDrawing = false;
            triedToStartDrawing = false;

            // Print stays disabled until DrawLineCompleted shows a completed drawing.
            printCmd.Enabled = false;

            if (!lineGenerator.IsBusy)
            {
                lineGenerator.RunWorkerAsync(startingFromBell);
                return true;
            } 
            else
            {   // Line generator is busy, so causes it to restart when it is complete
                lineGenerator.CancelAsync();
                restartLineDrawing = true;
                return false;
            }
        }

        /// <summary>
        /// Used whenever a run ends without a usable image, so an old picture never remains beside
        /// changed data.
        /// </summary>
        protected void RemoveMethodDrawing()
        {
            methodPicture.Visible = false;
            methodPicture.Image = null;
            printCmd.Enabled = false;
        }
        #endregion

        #region Loading, editing and navigation
        /// <summary>
        /// Handlers that need the controls or a window handle are bound here rather than in the
        /// constructor. The name and type lists hold every stored method's values, without empty
        /// ones or duplicates, sorted; the stage list holds the names from the settings. The state
        /// is set and methodDrawing created before PopulateView, whose drawing request would
        /// otherwise be refused.
        /// </summary>
        protected void MethodUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            database.AddObserver(this);
            Closing += ClosingEvent;
            lineGenerator.DoWork += LineGenerator_DoWork;
            lineGenerator.RunWorkerCompleted += DrawLineCompleted;
            // Each change of the starting bell asks for a new drawing; during a run,
            // StartLineDrawing turns this into a restart.
            drawFrom.ValueChanged += (changed, args) => StartLineDrawing((uint)drawFrom.Value);
            RingingDatabaseData data = database.Database()->Data;
            List<MethodData> methods = data.Methods.Bodies<MethodData>().ToList();
            // For example, stored names "Cambridge", "", "Cambridge" and "Bristol" fill the list
            // with "Bristol" then "Cambridge".
            nameEditor.Items.AddRange(methods.Select(method => method.name).Where(name => name.Length > 0).Distinct().OrderBy(name => name).ToArray<object>());
            typeEditor.Items.AddRange(methods.Select(method => method.type).Where(type => type.Length > 0).Distinct().OrderBy(type => type).ToArray<object>());
            orderEditor.Items.AddRange(data.Settings.orderNames.Values.ToArray<object>());
            // The drawing waits for the window's device context: the metafile is recorded against
            // it. Mono's GDI+ plays no metafile back, so the worker draws into a bitmap.
            using (Graphics reference = CreateGraphics())
            {
                IntPtr deviceContext = reference.GetHdc();
                methodDrawing = new System.Drawing.Imaging.Metafile(deviceContext, System.Drawing.Imaging.EmfType.EmfPlusDual);
                reference.ReleaseHdc(deviceContext);
            }
            // Only a create window opens editable; every other window starts read-only, and edit
            // state is reached only through the Edit button.
            if (windowState == DucoWindowState.create)
                SetNewState();
            else
                SetViewState();
            PopulateView();
        }

        /// <summary>Draws the plain course of a copy of the method, so closing the window cannot free what is being drawn.</summary>
        protected void LineGenerator_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each drawing unit becomes three pixels, so the bitmap is three times DrawingSize in
            // each direction.
            const float scale = 3.0f;
            LineDrawingResultArgs result = new LineDrawingResultArgs();
            e.Result = result;
            Method* method = pointerHelper.allocateMethod();
            DucoNative.AssignMethod(method, currentMethod);
            PlaceNotationData notation = new PlaceNotationData(method->Data.placeNotation, method->Data.order);
            // Drawing needs valid notation and a starting bell within the method's stage: drawFrom
            // at 10 on a six-bell method draws nothing, completed stays false and the picture is
            // hidden.
            if (notation.Valid && (uint)e.Argument <= notation.Order)
            {
                SizeF size = MethodLineDrawer.DrawingSize(notation);
                Bitmap image = new Bitmap((int)(size.Width * scale), (int)(size.Height * scale));
                // The grid-line setting must be exactly the string "True" to choose the annotated
                // drawer; any other value gives the normal one.
                using (Graphics graphics = Graphics.FromImage(image))
                using (NormalMethodLineDrawer drawer = database.Settings()->Data.Get("ShowGridLines", "False") == "True" ? new AnnotatedMethodLineDrawer(graphics, method, database, lineGenerator) : new NormalMethodLineDrawer(graphics, method, database, lineGenerator))
                {
                    graphics.Clear(Color.White);
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    graphics.ScaleTransform(scale, scale);
                    // The drawer is given the database and the worker as well; Draw's result
                    // becomes completed, which DrawLineCompleted checks before showing the image.
                    result.completed = drawer.Draw((uint)e.Argument);
                }
                result.image = image;
            }
            // The copy is destroyed and freed whether or not anything was drawn.
            method->Destruct();
            Module1.delete(method, (ulong)sizeof(Method));
        }

        /// <summary>Editing: the editors open, as for a new method, on the stored one.</summary>
        protected void SetEditState()
        {
            SetNewState();
            windowState = DucoWindowState.edit;
            // Unlike create, editing a stored method keeps the starting-bell control available.
            drawFrom.Enabled = true;
        }

        /// <summary>Fills every editor from the current method as stored (a new one as it stands), then draws it.</summary>
        protected void PopulateView()
        {
            if (currentMethod->getId()->isValid())
                database.FindMethod(currentMethod->getId(), currentMethod, false);
            // The data is read once; the editor writes below fire TextChanged handlers, which
            // populatingView turns into no-ops.
            MethodData method = currentMethod->Data;
            populatingView = true;
            nameEditor.Text = method.name;
            typeEditor.Text = method.type;
            // The stage number is shown by its name from the settings; EditorChanged maps that
            // text back through OrderNumber.
            orderEditor.Text = database.Settings()->Data.OrderName(method.order);
            dualOrder.Checked = method.dualOrder;
            placeNotationEditor.Text = method.placeNotation;
            bobNotationEditor.Text = method.bobPlaceNotation;
            singleNotationEditor.Text = method.singlePlaceNotation;
            altBobNotationEditor.Text = method.altBobPlaceNotation;
            altSingleNotationEditor.Text = method.altSinglePlaceNotation;
            populatingView = false;
            UpdateIdLabel();
            dataChanged = false;
            // The current drawFrom value is kept, so stepping to another method draws it from the
            // same bell.
            StartLineDrawing((uint)drawFrom.Value);
        }

        protected void UpdateIdLabel()
        {
            // For example, "Id: 42 (120 methods)" for a stored record, or "New method" for one
            // without a valid id; the spliced text is cleared when the record is not spliced.
            if (currentMethod->getId()->isValid())
                methodIdLabel.Text = "Id: " + currentMethod->getId()->objectId + " (" + database.NumberOfObjects(TObjectType.kMethod) + " methods)";
            else
                methodIdLabel.Text = "New method";
            isSplicedLbl.Text = currentMethod->Data.Spliced() ? "Spliced" : "";
        }

        private void ReleaseNativeResources()
        {
            // Setting the pointer to null makes any later call do nothing, so both Dispose paths
            // may call this.
            if (currentMethod != null)
            {
                currentMethod->Destruct();
                Module1.delete(currentMethod, (ulong)sizeof(Method));
                currentMethod = null;
            }
        }

        /// <summary>The stage that the text names, or its number of bells; 0 for neither.</summary>
        private uint OrderNumber(string text)
        {
            uint order;
            foreach (KeyValuePair<uint, string> name in database.Settings()->Data.orderNames)
            {
                // Names match ignoring case and surrounding spaces, so " major " finds a name
                // "Major"; text that matches no name is read as a number, so "8" gives 8, and text
                // that is neither gives 0.
                if (string.Equals(name.Value, text.Trim(), StringComparison.CurrentCultureIgnoreCase))
                    return name.Key;
            }
            return uint.TryParse(text.Trim(), out order) ? order : 0;
        }

        /// <summary>Copies the editors into the current method; where its line may change, draws it again.</summary>
        private void EditorChanged(bool redraw)
        {
            // Ignored while PopulateView fills the editors, so loading a method neither marks it
            // changed nor writes it back.
            if (populatingView)
                return;
            dataChanged = true;
            // Every editor is copied on each call, whichever one changed; text is trimmed, and a
            // stage that OrderNumber cannot read becomes 0.
            MethodData method = currentMethod->Data;
            method.name = nameEditor.Text.Trim();
            method.type = typeEditor.Text.Trim();
            method.order = OrderNumber(orderEditor.Text);
            method.dualOrder = dualOrder.Checked;
            method.placeNotation = placeNotationEditor.Text.Trim();
            method.bobPlaceNotation = bobNotationEditor.Text.Trim();
            method.singlePlaceNotation = singleNotationEditor.Text.Trim();
            method.altBobPlaceNotation = altBobNotationEditor.Text.Trim();
            method.altSinglePlaceNotation = altSingleNotationEditor.Text.Trim();
            // Only name, type, stage and place-notation changes redraw; dual order and the call
            // notations do not, as the handlers below show.
            if (redraw)
                StartLineDrawing((uint)drawFrom.Value);
        }

        protected void DualOrder_CheckedChanged(object sender, EventArgs e) => EditorChanged(false);

        /// <summary>
        /// Bound to the name, type and stage editors in InitializeComponent.
        /// </summary>
        protected void MethodDataChanged(object sender, EventArgs e) => EditorChanged(true);

        protected void PlaceNotationChanged(object sender, EventArgs e) => EditorChanged(true);

        protected void SinglePlaceNotationChanged(object sender, EventArgs e) => EditorChanged(false);

        protected void BobPlaceNotationChanged(object sender, EventArgs e) => EditorChanged(false);

        protected void AltSingleNotationEditor_TextChanged(object sender, EventArgs e) => EditorChanged(false);

        protected void AltBobNotationEditor_TextChanged(object sender, EventArgs e) => EditorChanged(false);

        /// <summary>Only bell symbols, x, -, dots and commas are typed into a notation, besides the keys that edit.</summary>
        protected void NotationEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys.A to Keys.Z share their codes with the upper-case letters, so a letter key
            // passes only when that letter is a bell symbol or X.
            bool symbol = e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z && (PlaceNotationData.BellSymbols + "X").IndexOf((char)e.KeyCode) >= 0;
            bool separator = e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Subtract || e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal || e.KeyCode == Keys.Oemcomma;
            // Control chords, Shift and whatever NumericKey accepts also pass; anything else is
            // swallowed at KeyPress. Only the main place-notation editor is wired to these two
            // handlers.
            invalidCharEntered = !(symbol || separator || e.Control || e.KeyCode == Keys.ShiftKey || DucoUIUtils.NumericKey(ref e, e.Modifiers));
        }

        /// <summary>Stores the method, unless it has no name or stage.</summary>
        protected void SaveBtn_Click(object sender, EventArgs e)
        {
            // Copies the editors once more so that the checks and the store see their current
            // text.
            EditorChanged(false);
            MethodData method = currentMethod->Data;
            // An unreadable stage is 0 and blocks the save just like an empty name; the window
            // then stays in its editing state.
            if (method.name.Length == 0 || method.order == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            if (windowState == DucoWindowState.edit)
            {
                // The update is stored before the lock is released; a new method holds no lock and
                // is added instead.
                database.UpdateMethod(currentMethod, true);
                database.CancelEdit(TObjectType.tMethod, currentMethod->getId());
            }
            else
                database.AddMethod(currentMethod);
            dataChanged = false;
            SetViewState();
            // If this lookup fails, an error sound plays and the editors keep their text while the
            // window is already read-only.
            PopulateViewWithId(currentMethod->getId());
        }

        // Navigation: each moves a copy of the current id, and shows the method it reaches.
        private void ShowMethodAt(Func<IntPtr, bool> move)
        {
            // Moving a copy leaves currentMethod's own id unchanged when the move fails. The
            // address goes through IntPtr because C# does not allow a pointer type as a generic
            // type argument of Func.
            ObjectId id = *currentMethod->getId();
            if (move((IntPtr)(&id)))
                PopulateViewWithId(&id);
            else
                SoundUtils.PlayErrorSound();
        }

        protected void StartBtn_Click(object sender, EventArgs e) => ShowMethodAt(id => database.FirstMethod((ObjectId*)id, true));

        protected void Back10Btn_Click(object sender, EventArgs e) => ShowMethodAt(id => database.ForwardMultipleMethods((ObjectId*)id, false));

        protected void PreviousBtn_Click(object sender, EventArgs e) => ShowMethodAt(id => database.NextMethod((ObjectId*)id, false, true));

        protected void NextBtn_Click(object sender, EventArgs e) => ShowMethodAt(id => database.NextMethod((ObjectId*)id, true, true));

        protected void Forward10Btn_Click(object sender, EventArgs e) => ShowMethodAt(id => database.ForwardMultipleMethods((ObjectId*)id, true));

        protected void EndBtn_Click(object sender, EventArgs e) => ShowMethodAt(id => database.LastMethod((ObjectId*)id));

        protected void OnlineBtn_Click(object sender, EventArgs e) => compLibToolStripMenuItem_Click(sender, e);

        /// <summary>Looks the method up on the composition library site the database settings name.</summary>
        protected void compLibToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The method's full name is escaped and appended to the search address from the
                // settings, which has a default; a failure to launch is logged and sounded, not
                // thrown.
                System.Diagnostics.Process.Start(database.Settings()->Data.Get("CompLibURL", "https://complib.org/search?q=") + Uri.EscapeDataString(database.FullName(TObjectType.kMethod, currentMethod->getId())));
            }
            catch (Exception ex)
            {
                DucoUILog.PrintError(ex.Message);
                SoundUtils.PlayErrorSound();
            }
        }

        /// <summary>Copies the method's id.</summary>
        protected void MethodIdLabel_Click(object sender, EventArgs e)
        {
            if (currentMethod->getId()->isValid())
                Clipboard.SetText(currentMethod->getId()->objectId.ToString());
        }

        /// <summary>
        /// A new PrintDocument is built for every click, each with PrintMethod attached.
        /// </summary>
        protected void PrintCmd_Click(object sender, EventArgs e) => DucoUIUtils.PrintOrPreview(database, NewDocument(), this);

        private PrintDocument NewDocument()
        {
            PrintDocument document = new PrintDocument();
            document.PrintPage += PrintMethod;
            return document;
        }

        /// <summary>Tells how many performances were rung in the method, and the first and the last.</summary>
        protected void StatsCmd_Click(object sender, EventArgs e)
        {
            uint id = currentMethod->getId()->objectId;
            // Performances are matched on method id and sorted by date, so the first and last
            // entries are the earliest and latest.
            List<PealData> rung = database.Database()->Data.Peals.Bodies<PealData>().Where(peal => peal.methodId == id).OrderBy(peal => peal.date.ToDateTime()).ToList();
            // The performance word takes an "s" unless the count is exactly one, so 0 and 2 both
            // read as plural.
            string text = database.FullName(TObjectType.kMethod, currentMethod->getId()) + ": " + rung.Count + " " + database.PerformanceString(false) + (rung.Count == 1 ? "" : "s");
            if (rung.Count > 0)
                text += ", from " + rung[0].date.ToDateTime().ToShortDateString() + " to " + rung[rung.Count - 1].date.ToDateTime().ToShortDateString();
            MessageBox.Show(this, text, "Method statistics", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region Disposal
        /// <summary>
        /// Called only from Dispose(true); cancellation of a running drawing is requested, not
        /// waited for.
        /// </summary>
        private void DisposeManagedResources()
        {
            ReleaseNativeResources();
            if (lineGenerator.IsBusy)
                lineGenerator.CancelAsync();
            if (components != null)
                components.Dispose();
        }

        /// <summary>
        /// Both branches free the native record and still reach the base Dispose if that release
        /// throws; only the disposing branch also cancels the worker and disposes the components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResources();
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
        #endregion

        /// <summary>
        /// Builds a five-row table holding the tabbed editors, the button panel and the picture,
        /// plus the menu and status strips. Change, key and click handlers are bound here;
        /// drawFrom, Closing and the worker handlers are bound in MethodUI_Load. drawFrom is
        /// limited to 1 through 16.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.detailsPage = new System.Windows.Forms.TabPage();
            this.methodDetailPanel = new System.Windows.Forms.Panel();
            this.drawFrom = new System.Windows.Forms.NumericUpDown();
            this.drawFromLbl = new System.Windows.Forms.Label();
            this.dualOrder = new System.Windows.Forms.CheckBox();
            this.typeEditor = new System.Windows.Forms.ComboBox();
            this.placeNotationEditor = new System.Windows.Forms.TextBox();
            this.placeNotationLbl = new System.Windows.Forms.Label();
            this.orderEditor = new System.Windows.Forms.ComboBox();
            this.nameEditor = new System.Windows.Forms.ComboBox();
            this.altSingleNotationEditor = new System.Windows.Forms.TextBox();
            this.altBobNotationEditor = new System.Windows.Forms.TextBox();
            this.singleNotationEditor = new System.Windows.Forms.TextBox();
            this.bobNotationEditor = new System.Windows.Forms.TextBox();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.saveBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.startBtn = new System.Windows.Forms.Button();
            this.back10Btn = new System.Windows.Forms.Button();
            this.previousBtn = new System.Windows.Forms.Button();
            this.nextBtn = new System.Windows.Forms.Button();
            this.forward10Btn = new System.Windows.Forms.Button();
            this.endBtn = new System.Windows.Forms.Button();
            this.editBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.onlineBtn = new System.Windows.Forms.Button();
            this.methodPicture = new System.Windows.Forms.PictureBox();
            this.pictureMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToClipboardCmd = new System.Windows.Forms.ToolStripMenuItem();
            this.isSplicedLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.methodIdLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.printCmd = new System.Windows.Forms.ToolStripMenuItem();
            this.statsCmd = new System.Windows.Forms.ToolStripMenuItem();
            this.lineGenerator = new System.ComponentModel.BackgroundWorker();
            this.compLibToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TabControl tabControl1 = new System.Windows.Forms.TabControl();
            System.Windows.Forms.TabPage callingsPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.Panel callingsPanel = new System.Windows.Forms.Panel();
            System.Windows.Forms.GroupBox altCallingGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label altSingleLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label altBobLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox normalCallingGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label singleLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.Label bobLbl = new System.Windows.Forms.Label();
            System.Windows.Forms.StatusStrip statusStrip1 = new System.Windows.Forms.StatusStrip();
            System.Windows.Forms.MenuStrip menuStrip1 = new System.Windows.Forms.MenuStrip();
            tableLayoutPanel1.SuspendLayout();
            tabControl1.SuspendLayout();
            this.detailsPage.SuspendLayout();
            this.methodDetailPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawFrom)).BeginInit();
            callingsPage.SuspendLayout();
            callingsPanel.SuspendLayout();
            altCallingGroup.SuspendLayout();
            normalCallingGroup.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.methodPicture)).BeginInit();
            this.pictureMenu.SuspendLayout();
            statusStrip1.SuspendLayout();
            menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(tabControl1, 0, 1);
            tableLayoutPanel1.Controls.Add(this.buttonPanel, 0, 2);
            tableLayoutPanel1.Controls.Add(this.methodPicture, 0, 3);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 5;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            tableLayoutPanel1.Size = new System.Drawing.Size(538, 195);
            tableLayoutPanel1.TabIndex = 22;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(this.detailsPage);
            tabControl1.Controls.Add(callingsPage);
            tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl1.Location = new System.Drawing.Point(3, 28);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(532, 109);
            tabControl1.TabIndex = 22;
            // 
            // detailsPage
            // 
            this.detailsPage.Controls.Add(this.methodDetailPanel);
            this.detailsPage.Location = new System.Drawing.Point(4, 22);
            this.detailsPage.Name = "detailsPage";
            this.detailsPage.Padding = new System.Windows.Forms.Padding(3);
            this.detailsPage.Size = new System.Drawing.Size(524, 83);
            this.detailsPage.TabIndex = 0;
            this.detailsPage.Text = "Details";
            this.detailsPage.UseVisualStyleBackColor = true;
            // 
            // methodDetailPanel
            // 
            this.methodDetailPanel.AutoSize = true;
            this.methodDetailPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.methodDetailPanel.Controls.Add(this.drawFrom);
            this.methodDetailPanel.Controls.Add(this.drawFromLbl);
            this.methodDetailPanel.Controls.Add(this.dualOrder);
            this.methodDetailPanel.Controls.Add(this.typeEditor);
            this.methodDetailPanel.Controls.Add(this.placeNotationEditor);
            this.methodDetailPanel.Controls.Add(this.placeNotationLbl);
            this.methodDetailPanel.Controls.Add(this.orderEditor);
            this.methodDetailPanel.Controls.Add(this.nameEditor);
            this.methodDetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.methodDetailPanel.Location = new System.Drawing.Point(3, 3);
            this.methodDetailPanel.Name = "methodDetailPanel";
            this.methodDetailPanel.Size = new System.Drawing.Size(518, 77);
            this.methodDetailPanel.TabIndex = 0;
            // 
            // drawFrom
            // 
            this.drawFrom.Location = new System.Drawing.Point(451, 57);
            this.drawFrom.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.drawFrom.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.drawFrom.Name = "drawFrom";
            this.drawFrom.Size = new System.Drawing.Size(38, 20);
            this.drawFrom.TabIndex = 17;
            this.drawFrom.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // drawFromLbl
            // 
            this.drawFromLbl.AutoSize = true;
            this.drawFromLbl.Location = new System.Drawing.Point(391, 60);
            this.drawFromLbl.Name = "drawFromLbl";
            this.drawFromLbl.Size = new System.Drawing.Size(58, 13);
            this.drawFromLbl.TabIndex = 16;
            this.drawFromLbl.Text = "Draw from:";
            // 
            // dualOrder
            // 
            this.dualOrder.AutoSize = true;
            this.dualOrder.Location = new System.Drawing.Point(4, 60);
            this.dualOrder.Name = "dualOrder";
            this.dualOrder.Size = new System.Drawing.Size(15, 14);
            this.dualOrder.TabIndex = 10;
            this.dualOrder.UseVisualStyleBackColor = true;
            this.dualOrder.CheckedChanged += new System.EventHandler(this.DualOrder_CheckedChanged);
            // 
            // typeEditor
            // 
            this.typeEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.typeEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.typeEditor.FormattingEnabled = true;
            this.typeEditor.Location = new System.Drawing.Point(170, 3);
            this.typeEditor.Name = "typeEditor";
            this.typeEditor.Size = new System.Drawing.Size(160, 21);
            this.typeEditor.TabIndex = 2;
            this.typeEditor.TextChanged += new System.EventHandler(this.MethodDataChanged);
            // 
            // placeNotationEditor
            // 
            this.placeNotationEditor.Location = new System.Drawing.Point(87, 30);
            this.placeNotationEditor.Name = "placeNotationEditor";
            this.placeNotationEditor.Size = new System.Drawing.Size(404, 20);
            this.placeNotationEditor.TabIndex = 5;
            this.placeNotationEditor.TextChanged += new System.EventHandler(this.PlaceNotationChanged);
            this.placeNotationEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NotationEditor_KeyDown);
            this.placeNotationEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NotationEditor_KeyPressed);
            // 
            // placeNotationLbl
            // 
            this.placeNotationLbl.AutoSize = true;
            this.placeNotationLbl.Location = new System.Drawing.Point(1, 33);
            this.placeNotationLbl.Name = "placeNotationLbl";
            this.placeNotationLbl.Size = new System.Drawing.Size(80, 13);
            this.placeNotationLbl.TabIndex = 4;
            this.placeNotationLbl.Text = "Place Notation:";
            // 
            // orderEditor
            // 
            this.orderEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.orderEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.orderEditor.FormattingEnabled = true;
            this.orderEditor.Location = new System.Drawing.Point(336, 3);
            this.orderEditor.Name = "orderEditor";
            this.orderEditor.Size = new System.Drawing.Size(155, 21);
            this.orderEditor.TabIndex = 3;
            this.orderEditor.TextChanged += new System.EventHandler(this.MethodDataChanged);
            // 
            // nameEditor
            // 
            this.nameEditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.nameEditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.nameEditor.FormattingEnabled = true;
            this.nameEditor.Location = new System.Drawing.Point(4, 3);
            this.nameEditor.Name = "nameEditor";
            this.nameEditor.Size = new System.Drawing.Size(160, 21);
            this.nameEditor.TabIndex = 1;
            this.nameEditor.TextChanged += new System.EventHandler(this.MethodDataChanged);
            // 
            // callingsPage
            // 
            callingsPage.Controls.Add(callingsPanel);
            callingsPage.Location = new System.Drawing.Point(4, 22);
            callingsPage.Name = "callingsPage";
            callingsPage.Padding = new System.Windows.Forms.Padding(3);
            callingsPage.Size = new System.Drawing.Size(524, 83);
            callingsPage.TabIndex = 2;
            callingsPage.Text = "Callings";
            callingsPage.UseVisualStyleBackColor = true;
            // 
            // callingsPanel
            // 
            callingsPanel.Controls.Add(altCallingGroup);
            callingsPanel.Controls.Add(normalCallingGroup);
            callingsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            callingsPanel.Location = new System.Drawing.Point(3, 3);
            callingsPanel.Margin = new System.Windows.Forms.Padding(0);
            callingsPanel.Name = "callingsPanel";
            callingsPanel.Size = new System.Drawing.Size(518, 77);
            callingsPanel.TabIndex = 0;
            // 
            // altCallingGroup
            // 
            altCallingGroup.Controls.Add(this.altSingleNotationEditor);
            altCallingGroup.Controls.Add(this.altBobNotationEditor);
            altCallingGroup.Controls.Add(altSingleLbl);
            altCallingGroup.Controls.Add(altBobLbl);
            altCallingGroup.Location = new System.Drawing.Point(195, 3);
            altCallingGroup.Name = "altCallingGroup";
            altCallingGroup.Size = new System.Drawing.Size(186, 50);
            altCallingGroup.TabIndex = 15;
            altCallingGroup.TabStop = false;
            altCallingGroup.Text = "Alternative calling";
            // 
            // altSingleNotationEditor
            // 
            this.altSingleNotationEditor.Location = new System.Drawing.Point(124, 19);
            this.altSingleNotationEditor.Name = "altSingleNotationEditor";
            this.altSingleNotationEditor.Size = new System.Drawing.Size(40, 20);
            this.altSingleNotationEditor.TabIndex = 19;
            this.altSingleNotationEditor.TextChanged += new System.EventHandler(this.AltSingleNotationEditor_TextChanged);
            // 
            // altBobNotationEditor
            // 
            this.altBobNotationEditor.Location = new System.Drawing.Point(39, 19);
            this.altBobNotationEditor.Name = "altBobNotationEditor";
            this.altBobNotationEditor.Size = new System.Drawing.Size(40, 20);
            this.altBobNotationEditor.TabIndex = 18;
            this.altBobNotationEditor.TextChanged += new System.EventHandler(this.AltBobNotationEditor_TextChanged);
            // 
            // altSingleLbl
            // 
            altSingleLbl.AutoSize = true;
            altSingleLbl.Location = new System.Drawing.Point(84, 22);
            altSingleLbl.Name = "altSingleLbl";
            altSingleLbl.Size = new System.Drawing.Size(39, 13);
            altSingleLbl.TabIndex = 12;
            altSingleLbl.Text = "Single:";
            // 
            // altBobLbl
            // 
            altBobLbl.AutoSize = true;
            altBobLbl.Location = new System.Drawing.Point(11, 22);
            altBobLbl.Name = "altBobLbl";
            altBobLbl.Size = new System.Drawing.Size(29, 13);
            altBobLbl.TabIndex = 10;
            altBobLbl.Text = "Bob:";
            // 
            // normalCallingGroup
            // 
            normalCallingGroup.Controls.Add(this.singleNotationEditor);
            normalCallingGroup.Controls.Add(this.bobNotationEditor);
            normalCallingGroup.Controls.Add(singleLbl);
            normalCallingGroup.Controls.Add(bobLbl);
            normalCallingGroup.Location = new System.Drawing.Point(3, 3);
            normalCallingGroup.Name = "normalCallingGroup";
            normalCallingGroup.Size = new System.Drawing.Size(186, 50);
            normalCallingGroup.TabIndex = 14;
            normalCallingGroup.TabStop = false;
            normalCallingGroup.Text = "Normal calling";
            // 
            // singleNotationEditor
            // 
            this.singleNotationEditor.Location = new System.Drawing.Point(124, 19);
            this.singleNotationEditor.Name = "singleNotationEditor";
            this.singleNotationEditor.Size = new System.Drawing.Size(40, 20);
            this.singleNotationEditor.TabIndex = 17;
            this.singleNotationEditor.TextChanged += new System.EventHandler(this.SinglePlaceNotationChanged);
            // 
            // bobNotationEditor
            // 
            this.bobNotationEditor.Location = new System.Drawing.Point(39, 19);
            this.bobNotationEditor.Name = "bobNotationEditor";
            this.bobNotationEditor.Size = new System.Drawing.Size(40, 20);
            this.bobNotationEditor.TabIndex = 16;
            this.bobNotationEditor.TextChanged += new System.EventHandler(this.BobPlaceNotationChanged);
            // 
            // singleLbl
            // 
            singleLbl.AutoSize = true;
            singleLbl.Location = new System.Drawing.Point(84, 22);
            singleLbl.Name = "singleLbl";
            singleLbl.Size = new System.Drawing.Size(39, 13);
            singleLbl.TabIndex = 12;
            singleLbl.Text = "Single:";
            // 
            // bobLbl
            // 
            bobLbl.AutoSize = true;
            bobLbl.Location = new System.Drawing.Point(11, 22);
            bobLbl.Name = "bobLbl";
            bobLbl.Size = new System.Drawing.Size(29, 13);
            bobLbl.TabIndex = 10;
            bobLbl.Text = "Bob:";
            // 
            // buttonPanel
            // 
            this.buttonPanel.AutoSize = true;
            this.buttonPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.buttonPanel.Controls.Add(this.saveBtn);
            this.buttonPanel.Controls.Add(this.closeBtn);
            this.buttonPanel.Controls.Add(this.startBtn);
            this.buttonPanel.Controls.Add(this.back10Btn);
            this.buttonPanel.Controls.Add(this.previousBtn);
            this.buttonPanel.Controls.Add(this.nextBtn);
            this.buttonPanel.Controls.Add(this.forward10Btn);
            this.buttonPanel.Controls.Add(this.endBtn);
            this.buttonPanel.Controls.Add(this.editBtn);
            this.buttonPanel.Controls.Add(this.cancelBtn);
            this.buttonPanel.Controls.Add(this.onlineBtn);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(0, 140);
            this.buttonPanel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(538, 28);
            this.buttonPanel.TabIndex = 1;
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.Location = new System.Drawing.Point(373, 3);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 14;
            this.saveBtn.Text = "&Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.Location = new System.Drawing.Point(454, 3);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(75, 23);
            this.closeBtn.TabIndex = 15;
            this.closeBtn.Text = "Cl&ose";
            this.closeBtn.UseVisualStyleBackColor = true;
            this.closeBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // startBtn
            // 
            this.startBtn.Location = new System.Drawing.Point(1, 3);
            this.startBtn.Name = "startBtn";
            this.startBtn.Size = new System.Drawing.Size(31, 23);
            this.startBtn.TabIndex = 5;
            this.startBtn.Text = "|<";
            this.startBtn.UseVisualStyleBackColor = true;
            this.startBtn.Click += new System.EventHandler(this.StartBtn_Click);
            // 
            // back10Btn
            // 
            this.back10Btn.Location = new System.Drawing.Point(32, 3);
            this.back10Btn.Name = "back10Btn";
            this.back10Btn.Size = new System.Drawing.Size(31, 23);
            this.back10Btn.TabIndex = 6;
            this.back10Btn.Text = "<<";
            this.back10Btn.UseVisualStyleBackColor = true;
            this.back10Btn.Click += new System.EventHandler(this.Back10Btn_Click);
            // 
            // previousBtn
            // 
            this.previousBtn.Location = new System.Drawing.Point(63, 3);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.Size = new System.Drawing.Size(31, 23);
            this.previousBtn.TabIndex = 6;
            this.previousBtn.Text = "<";
            this.previousBtn.UseVisualStyleBackColor = true;
            this.previousBtn.Click += new System.EventHandler(this.PreviousBtn_Click);
            // 
            // nextBtn
            // 
            this.nextBtn.Location = new System.Drawing.Point(106, 3);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.Size = new System.Drawing.Size(31, 23);
            this.nextBtn.TabIndex = 7;
            this.nextBtn.Text = ">";
            this.nextBtn.UseVisualStyleBackColor = true;
            this.nextBtn.Click += new System.EventHandler(this.NextBtn_Click);
            // 
            // forward10Btn
            // 
            this.forward10Btn.Location = new System.Drawing.Point(137, 3);
            this.forward10Btn.Name = "forward10Btn";
            this.forward10Btn.Size = new System.Drawing.Size(31, 23);
            this.forward10Btn.TabIndex = 8;
            this.forward10Btn.Text = ">>";
            this.forward10Btn.UseVisualStyleBackColor = true;
            this.forward10Btn.Click += new System.EventHandler(this.Forward10Btn_Click);
            // 
            // endBtn
            // 
            this.endBtn.Location = new System.Drawing.Point(168, 3);
            this.endBtn.Name = "endBtn";
            this.endBtn.Size = new System.Drawing.Size(31, 23);
            this.endBtn.TabIndex = 11;
            this.endBtn.Text = ">|";
            this.endBtn.UseVisualStyleBackColor = true;
            this.endBtn.Click += new System.EventHandler(this.EndBtn_Click);
            // 
            // editBtn
            // 
            this.editBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editBtn.Location = new System.Drawing.Point(373, 3);
            this.editBtn.Name = "editBtn";
            this.editBtn.Size = new System.Drawing.Size(75, 23);
            this.editBtn.TabIndex = 13;
            this.editBtn.Text = "&Edit";
            this.editBtn.UseVisualStyleBackColor = true;
            this.editBtn.Click += new System.EventHandler(this.EditBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelBtn.Location = new System.Drawing.Point(454, 3);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 12;
            this.cancelBtn.Text = "Can&cel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // onlineBtn
            // 
            this.onlineBtn.Location = new System.Drawing.Point(233, 3);
            this.onlineBtn.Name = "onlineBtn";
            this.onlineBtn.Size = new System.Drawing.Size(75, 23);
            this.onlineBtn.TabIndex = 21;
            this.onlineBtn.Text = "Online";
            this.onlineBtn.UseVisualStyleBackColor = true;
            this.onlineBtn.Visible = false;
            this.onlineBtn.Click += new System.EventHandler(this.OnlineBtn_Click);
            // 
            // methodPicture
            // 
            this.methodPicture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.methodPicture.ContextMenuStrip = this.pictureMenu;
            this.methodPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.methodPicture.ImageLocation = "";
            this.methodPicture.Location = new System.Drawing.Point(3, 171);
            this.methodPicture.Name = "methodPicture";
            this.methodPicture.Size = new System.Drawing.Size(532, 1);
            this.methodPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.methodPicture.TabIndex = 6;
            this.methodPicture.TabStop = false;
            // 
            // pictureMenu
            // 
            this.pictureMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToClipboardCmd});
            this.pictureMenu.Name = "pictureMenu";
            this.pictureMenu.Size = new System.Drawing.Size(103, 26);
            // 
            // copyToClipboardCmd
            // 
            this.copyToClipboardCmd.Name = "copyToClipboardCmd";
            this.copyToClipboardCmd.Size = new System.Drawing.Size(102, 22);
            this.copyToClipboardCmd.Text = "Copy";
            this.copyToClipboardCmd.Click += new System.EventHandler(this.CopyToClipboardCmd_Click);
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.isSplicedLbl,
            this.methodIdLabel});
            statusStrip1.Location = new System.Drawing.Point(0, 173);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(538, 22);
            statusStrip1.TabIndex = 23;
            statusStrip1.Text = "statusStrip1";
            // 
            // isSplicedLbl
            // 
            this.isSplicedLbl.Name = "isSplicedLbl";
            this.isSplicedLbl.Size = new System.Drawing.Size(0, 17);
            // 
            // methodIdLabel
            // 
            this.methodIdLabel.Name = "methodIdLabel";
            this.methodIdLabel.Size = new System.Drawing.Size(523, 17);
            this.methodIdLabel.Spring = true;
            this.methodIdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.methodIdLabel.Click += new System.EventHandler(this.MethodIdLabel_Click);
            // 
            // menuStrip1
            // 
            menuStrip1.AllowMerge = false;
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printCmd,
            this.statsCmd,
            this.compLibToolStripMenuItem});
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(538, 24);
            menuStrip1.TabIndex = 24;
            menuStrip1.Text = "menuStrip1";
            // 
            // printCmd
            // 
            this.printCmd.Enabled = false;
            this.printCmd.Name = "printCmd";
            this.printCmd.Size = new System.Drawing.Size(44, 20);
            this.printCmd.Text = "Print";
            this.printCmd.Click += new System.EventHandler(this.PrintCmd_Click);
            // 
            // statsCmd
            // 
            this.statsCmd.Name = "statsCmd";
            this.statsCmd.Size = new System.Drawing.Size(65, 20);
            this.statsCmd.Text = "Statistics";
            this.statsCmd.Click += new System.EventHandler(this.StatsCmd_Click);
            // 
            // lineGenerator
            // 
            this.lineGenerator.WorkerSupportsCancellation = true;
            // 
            // compLibToolStripMenuItem
            // 
            this.compLibToolStripMenuItem.Name = "compLibToolStripMenuItem";
            this.compLibToolStripMenuItem.Size = new System.Drawing.Size(71, 20);
            this.compLibToolStripMenuItem.Text = "Comp Lib";
            this.compLibToolStripMenuItem.Click += new System.EventHandler(this.compLibToolStripMenuItem_Click);
            // 
            // MethodUI
            // 
            this.AcceptButton = this.saveBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeBtn;
            this.ClientSize = new System.Drawing.Size(538, 195);
            this.Controls.Add(statusStrip1);
            this.Controls.Add(menuStrip1);
            this.Controls.Add(tableLayoutPanel1);
            this.MainMenuStrip = menuStrip1;
            this.MinimumSize = new System.Drawing.Size(554, 228);
            this.Name = "MethodUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Method";
            this.Load += new System.EventHandler(this.MethodUI_Load);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tabControl1.ResumeLayout(false);
            this.detailsPage.ResumeLayout(false);
            this.detailsPage.PerformLayout();
            this.methodDetailPanel.ResumeLayout(false);
            this.methodDetailPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.drawFrom)).EndInit();
            callingsPage.ResumeLayout(false);
            callingsPanel.ResumeLayout(false);
            altCallingGroup.ResumeLayout(false);
            altCallingGroup.PerformLayout();
            normalCallingGroup.ResumeLayout(false);
            normalCallingGroup.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.methodPicture)).EndInit();
            this.pictureMenu.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip pictureMenu;
        private ToolStripMenuItem copyToClipboardCmd;
        private Label drawFromLbl;
        private CheckBox dualOrder;
        private ComboBox typeEditor;
        private TextBox placeNotationEditor;
        private Label placeNotationLbl;
        private ComboBox orderEditor;
        private ComboBox nameEditor;
        private TextBox altSingleNotationEditor;
        private TextBox altBobNotationEditor;
        private TextBox singleNotationEditor;
        private TextBox bobNotationEditor;
        private Panel buttonPanel;
        private Button saveBtn;
        private Button closeBtn;
        private Button startBtn;
        private Button back10Btn;
        private Button previousBtn;
        private Button nextBtn;
        private Button forward10Btn;
        private Button endBtn;
        private Button editBtn;
        private Button cancelBtn;
        private Button onlineBtn;
        private PictureBox methodPicture;
        private ToolStripMenuItem printCmd;
        private ToolStripMenuItem statsCmd;
        private ToolStripStatusLabel isSplicedLbl;
        private ToolStripStatusLabel methodIdLabel;
        /// <summary>
        /// Supports cancellation; its DoWork and completion handlers are attached in MethodUI_Load.
        /// </summary>
        private BackgroundWorker lineGenerator;
        /// <summary>
        /// Starting bell for the drawing, 1 through 16; the worker draws nothing when it is above
        /// the method's stage.
        /// </summary>
        private NumericUpDown drawFrom;

        /// <summary>
        /// Created in MethodUI_Load from the window's device context; StartLineDrawing only checks
        /// that it exists before it will start a drawing.
        /// </summary>
        private System.Drawing.Imaging.Metafile methodDrawing;

        private Panel methodDetailPanel;
        private ToolStripMenuItem compLibToolStripMenuItem;
        private System.Windows.Forms.TabPage detailsPage;


    }
}
