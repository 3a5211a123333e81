/*
 * Shows one association from the database at a time, lets the user step through them, and edits an
 * existing association or creates a new one. The constructor allocates an unmanaged Association,
 * and every method reads and writes it through the association pointer. A lookup or navigation
 * step fills that record, PopulateView copies its fields into the controls, and saveBtn_Click
 * copies the controls back before storing it. Editing starts with the database's StartEdit and
 * ends with CancelEdit, from cancel, save or closing. Dispose calls ReleaseResources, which
 * deletes the record and stops observing the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    //
    // UI for editing association data
    //
    public partial class AssociationsUI : Form, RingingDatabaseObserver
    {
        protected ToolStripStatusLabel numberOfObjectsLbl;
        protected DatabaseManager database;
        /// <summary>
        /// Created in the constructor and deleted in ReleaseResources. Lookups, navigation and
        /// saves overwrite this record in place rather than allocating another, so every view of
        /// the form shares it.
        /// </summary>
        protected unsafe Association* association;
        /// <summary>
        /// TNewWindow makes Load open empty in edit mode. SetEditMode turns TNormalWindow into
        /// TNewFromContextEdit, SetViewMode sets TNormalWindow again, and closeBtn only closes in
        /// TNormalWindow.
        /// </summary>
        protected DucoWindowState windowState;
        /// <summary>
        /// Set by text typed while a box is editable and by ticks in the linked list, and cleared
        /// by PopulateView and save. ClosingEvent reads it to decide whether to ask before
        /// discarding changes.
        /// </summary>
        protected bool dataChanged;
        private Button editBtn;
        private TextBox nameEditor;
        private Button endBtn;
        private Button startBtn;
        private Button back10Btn;
        private Button backBtn;
        private Button forwardBtn;
        private Button forward10Btn;
        private TextBox pealbaseEditor;
        private Button saveBtn;
        private Button cancelBtn;
        private Button closeBtn;
        private ToolStripMenuItem statisticsToolStripMenuItem;
        private Button openBtn;
        private CheckedListBox linkedAssociations;

        /// <summary>
        /// linkedAssociations_ItemCheck reads this at the ticked item's index, so its entries must
        /// line up one for one with the items of linkedAssociations.
        /// </summary>
        private List<Int16> allAssociationIds;
        private RichTextBox notesEditor;

        //
        // Constructor
        //
        public unsafe AssociationsUI(DatabaseManager theDatabase, DucoWindowState newState)
        {
            database = theDatabase;
            windowState = newState;

            try
            {
                InitializeComponent();
                association = AssociationAllocator.Create();
                allAssociationIds = new List<Int16>();
            }
            catch
            {
                // If building the controls or allocating the record throws, the base form is
                // disposed and the exception is rethrown to the caller.
                base.Dispose(true);
                throw;
            }
        }

        //
        // Open the association with the specified ID.
        //
        public static unsafe void ShowAssociation(DatabaseManager theDatabase, 
                                                  Form parent, 
                                                  ObjectId* associationId)
        {
            // An invalid id opens nothing, and the form is only shown when FindAssociation fills
            // its record.
            if (associationId->is_valid())
            {
                AssociationsUI associationsUi = new AssociationsUI(theDatabase, DucoWindowState.TNormalWindow);

                if (theDatabase.FindAssociation(associationId, associationsUi.association, true))
                {
                    associationsUi.MdiParent = parent;
                    associationsUi.Show();
                }
            }
        }

        //
        // Event handler for database events
        //
        public virtual unsafe void DatabaseChanged(TEventType eventId, TObjectType type, ObjectId* id, ObjectId* id2)
        {
        }

        //
        // Event handler for when the form is loaded
        //
        private unsafe void AssociationsUI_Load(object sender, EventArgs e)
        {
            // A new window starts blank in edit mode with dataChanged already true, so closing it
            // asks even before anything is typed. Other windows show their record if its id is
            // valid and otherwise jump to the first association.
            switch (windowState)
            {
                case DucoWindowState.TNewWindow:
                    ClearView();
                    SetEditMode();
                    UpdateIdLabel();
                    dataChanged = true;
                    break;
                default:
                    if (association->id()->is_valid())
                    {
                        PopulateView();
                    }
                    else
                    {
                        startBtn_Click(sender, e);
                    }
                    break;
            }

            // Registered only after the view is filled. ClosingEvent or ReleaseResources removes
            // it again.
            database.AddObserver(this);
        }

        //
        // Event handler for closing the form
        //
        private unsafe void ClosingEvent(object @object, CancelEventArgs e)
        {
            // A true answer from ConfirmLooseChanges cancels the close and keeps the form open.
            if (dataChanged &&
                DucoUtils.ConfirmLooseChanges("association", this))
            {
                e.Cancel = true;
            }
            
            // Runs only when the close goes ahead: it ends any edit on this association and stops
            // observing the database.
            if (!e.Cancel)
            {
                database.CancelEdit(TObjectType.TAssociation, association->id());
                database.RemoveObserver(this);
            }
        }

        //
        // Update the user-interface from the data
        //
        private unsafe void PopulateView()
        {
            nameEditor.Text = DucoUtils.ConvertString(association->name());
            notesEditor.Text = DucoUtils.ConvertString(association->notes());
            pealbaseEditor.Text = DucoUtils.ConvertString(association->pealbaseID());
            linkedAssociations.Items.Clear();
            // The final argument is false for new and context-edit windows and true otherwise.
            // Items are cleared first so that repeated calls do not stack options.
            DatabaseGenUtils.GenerateAssociationOptions(linkedAssociations,
                                                        allAssociationIds,
                                                        database,
                                                        association,
                                                        windowState != DucoWindowState.TNewFromContextEdit &&
                                                        windowState != DucoWindowState.TNewWindow);
            UpdateIdLabel();
            // Cleared last because setting editable text boxes above raises their TextChanged
            // handlers, which would otherwise mark a freshly loaded record as changed.
            dataChanged = false;
        }

        //
        // Populate the user-interface with the specified association
        //
        private unsafe void PopulateViewWithId(ObjectId* composerId)
        {
            if (database.FindAssociation(composerId, association, false))
            {
                PopulateView();
            }
            else
            {
                // On a failed lookup only the three text boxes are blanked; the linked list and
                // the status label keep what they showed before.
                ClearView();
                SoundUtils.PlayErrorSound();
            }
            GC.KeepAlive(this);
        }

        //
        // Update the row number display in the status bar
        //
        private unsafe void UpdateIdLabel()
        {
            if (association->id()->is_valid())
            {
                // Shows the record's id value over the total count. For example, id 5 with 42
                // associations displays "5/42".
                numberOfObjectsLbl.Text = string.Format("{0:D}/{1:D}",
                                                        association->id()->get().get_value(),
                                                        database.NumberOfObjects(TObjectType.TAssociation));
            }
            else
            {
                numberOfObjectsLbl.Text = "New Association";
            }
            GC.KeepAlive(this);
        }

        //
        // Event handler for close button.
        //
        private void closeBtn_Click(object sender, EventArgs e)
        {
            if (windowState == DucoWindowState.TNormalWindow)
            {
                Close();
            }
        }

        private unsafe void editBtn_Click(object sender, EventArgs e)
        {
            // Edit mode is entered only if the database accepts StartEdit. From view mode,
            // SetEditMode changes TNormalWindow to TNewFromContextEdit, so the PopulateView that
            // follows passes false when it builds the linked options.
            if (database.StartEdit(TObjectType.TAssociation, association->id()))
            {
                SetEditMode();
                PopulateView();
            }
            else
            {
                SoundUtils.PlayErrorSound();
            }
            GC.KeepAlive(this);
        }

        private unsafe void cancelBtn_Click(object sender, EventArgs e)
        {
            // Typed changes are discarded by reloading the record by id. An unsaved new
            // association has no valid id, so the form falls back to the first association.
            database.CancelEdit(TObjectType.TAssociation, association->id());
            if (association->id()->is_valid())
            {
                SetViewMode();
                PopulateViewWithId(association->id());
            }
            else
            {
                SetViewMode();
                startBtn_Click(sender, e);
            }
        }

        //
        // Switch to view mode
        //
        private void SetViewMode()
        {
            statisticsToolStripMenuItem.Enabled = true;
            linkedAssociations.Enabled = false;

            editBtn.Visible = true;
            closeBtn.Visible = true;

            cancelBtn.Visible = false;
            saveBtn.Visible = false;

            nameEditor.ReadOnly = true;
            notesEditor.ReadOnly = true;
            pealbaseEditor.ReadOnly = true;
            openBtn.Visible = true;

            startBtn.Visible = true;
            back10Btn.Visible = true;
            backBtn.Visible = true;
            forwardBtn.Visible = true;
            forward10Btn.Visible = true;
            endBtn.Visible = true;

            windowState = DucoWindowState.TNormalWindow;
        }

        //
        // Switch to edit mode
        //
        private void SetEditMode()
        {
            statisticsToolStripMenuItem.Enabled = false;
            linkedAssociations.Enabled = true;

            editBtn.Visible = false;
            closeBtn.Visible = false;

            cancelBtn.Visible = true;
            saveBtn.Visible = true;

            nameEditor.ReadOnly = false;
            notesEditor.ReadOnly = false;
            openBtn.Visible = false;
            pealbaseEditor.ReadOnly = false;

            startBtn.Visible = false;
            back10Btn.Visible = false;
            backBtn.Visible = false;
            forwardBtn.Visible = false;
            forward10Btn.Visible = false;
            endBtn.Visible = false;

            // Only TNormalWindow is changed, so a TNewWindow keeps its state while it is being
            // edited.
            if (windowState == DucoWindowState.TNormalWindow)
            {
                windowState = DucoWindowState.TNewFromContextEdit;
            }
        }

        private void ClearView()
        {
            nameEditor.Text = "";
            notesEditor.Text = "";
            pealbaseEditor.Text = "";
            GC.KeepAlive(this);
        }

        // Navigation: each moves a copy of the current id, and shows the association it reaches.
        private unsafe void ShowAssociationAt(Func<IntPtr, bool> move)
        {
            // Works on a copy so that a failed move leaves the shown record's id untouched. The
            // address goes through IntPtr because a pointer type cannot be a generic type
            // argument.
            ObjectId id = *association->id();
            if (move((IntPtr)(&id)))
            {
                PopulateViewWithId(&id);
            }
            else
            {
                SoundUtils.PlayErrorSound();
            }
        }

        private unsafe void startBtn_Click(object sender, EventArgs e) => ShowAssociationAt(id => database.FirstAssociation((ObjectId*)id, true));

        /// <summary>
        /// The second argument is false for the backward buttons and true for the forward ones;
        /// back and forward share NextAssociation in the same way.
        /// </summary>
        private unsafe void back10Btn_Click(object sender, EventArgs e) => ShowAssociationAt(id => database.ForwardMultipleAssociation((ObjectId*)id, false));

        private unsafe void backBtn_Click(object sender, EventArgs e) => ShowAssociationAt(id => database.NextAssociation((ObjectId*)id, false, true));

        private unsafe void forwardBtn_Click(object sender, EventArgs e) => ShowAssociationAt(id => database.NextAssociation((ObjectId*)id, true, true));

        private unsafe void forward10Btn_Click(object sender, EventArgs e) => ShowAssociationAt(id => database.ForwardMultipleAssociation((ObjectId*)id, true));

        private unsafe void endBtn_Click(object sender, EventArgs e) => ShowAssociationAt(id => database.LastAssociation((ObjectId*)id));

        //
        // Stores the association as edited (a new one gets its id) and shows it again
        //
        private unsafe void saveBtn_Click(object sender, EventArgs e)
        {
            AssociationData data = association->Data;
            // Name and reference are trimmed, while notes are stored exactly as typed.
            data.name = nameEditor.Text.Trim();
            data.notes = notesEditor.Text;
            data.pealbaseId = pealbaseEditor.Text.Trim();
            // An existing record is updated and its edit ended. A new one is added, and the id
            // read again below is the one AddAssociation leaves in the record, which drives the
            // reload.
            if (association->id()->is_valid())
            {
                database.UpdateAssociation(association, true);
                database.CancelEdit(TObjectType.TAssociation, association->id());
            }
            else
            {
                database.AddAssociation(association);
            }
            dataChanged = false;
            SetViewMode();
            PopulateViewWithId(association->id());
        }

        private void nameEditor_TextChanged(object sender, EventArgs e)
        {
            // The or-assignment keeps the flag set once it is set. Text filled in while the box is
            // read-only, as in view mode, never counts as a change.
            dataChanged |= !nameEditor.ReadOnly;
        }

        private void pealbaseEditor_TextChanged(object sender, EventArgs e)
        {
            dataChanged |= !pealbaseEditor.ReadOnly;
        }

        //
        // Ticking an association links this one to it; clearing the tick drops the link
        //
        private unsafe void linkedAssociations_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Maps the list index to an id; for example, item 3 uses allAssociationIds[3], widened
            // from Int16 through ushort to uint.
            uint linkedId = (ushort)allAssociationIds[e.Index];
            List<uint> links = association->Data.linkedAssociationIds;
            // The id is removed first and added back only on a tick, so it appears at most once
            // whatever state it had before. ItemCheck fires before the tick changes, which is why
            // NewValue is read instead of the current state.
            links.Remove(linkedId);
            if (e.NewValue == CheckState.Checked)
            {
                links.Add(linkedId);
            }
            dataChanged = true;
        }

        //
        // Opens the association's page on the web site the database settings name
        //
        private unsafe void openBtn_Click(object sender, EventArgs e)
        {
            string reference = pealbaseEditor.Text.Trim();
            // A blank reference only beeps, and nothing is launched.
            if (reference.Length == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            try
            {
                // The base address comes from the PealbaseAssociationURL setting, or the default
                // when that is unset, and the reference is escaped before it is appended. A
                // failure to launch is logged and beeps instead of propagating.
                System.Diagnostics.Process.Start(database.Settings()->Data.Get("PealbaseAssociationURL", "https://www.pealbase.co.uk/pealbase/association.php?id=") + Uri.EscapeDataString(reference));
            }
            catch (Exception ex)
            {
                DucoUILog.PrintError(ex.Message);
                SoundUtils.PlayErrorSound();
            }
        }

        //
        // Opens the association statistics
        //
        private void statisticsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Every click opens a new statistics window under the same MDI parent as this form.
            AssociationStatsUI stats = new AssociationStatsUI(database);
            stats.MdiParent = MdiParent;
            stats.Show();
        }

        //
        // Frees the association this window owns, once
        //
        private unsafe void ReleaseResources()
        {
            AssociationAllocator.Delete(association);
            // Nulled so that nothing goes on using the deleted record. components may be null,
            // hence the conditional call.
            association = null;
            components?.Dispose();
            database.RemoveObserver(this);
        }
    }
}
