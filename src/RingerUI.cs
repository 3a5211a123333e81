/*
 * Shows and edits one ringer held in native memory at currentRinger, together with a copy of its
 * linked ringer ids. The window is in view, edit or new state. While Editing(), change handlers
 * write the editors straight into currentRinger->Data and set dataChanged, and Save stores the
 * ringer through UpdateRinger or AddRinger before reloading it. The navigation buttons move a copy
 * of the id and reload through PopulateViewWithId. The first name lives on the ringer and later
 * names in its names list; activeName picks the one the editors show, and changingName holds back
 * write-backs while they are filled.
 */
using System;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public partial class RingerUI
    {
        /// <summary>The name shown in the editors: 1 is the first name, 2 on the later names.</summary>
        private uint activeName = 1;

        /// <summary>A window on the ringer with this id; with no id, a window for a new ringer.</summary>
        unsafe public RingerUI(DatabaseManager theDatabase, Duco.ObjectId* ringerId)
        {
            database = theDatabase;
            InitializeComponent();
            currentRinger = new Duco.Ringer();
            // The id is copied into the new ringer; an invalid id makes the window start in new
            // state.
            currentRinger->objectId = *ringerId;
            // Holds the linked ids as loaded; DeleteNativeObjects frees it.
            currentRingerLinkedIds = Duco.ObjectIdVector.Create();
            // Mono raises no TextChanged when a date picker's value changes.
            akaChangedDate.ValueChanged += RingerDataChanged;
            windowState = ringerId->isValid() ? DucoWindowState.kStateView : DucoWindowState.kStateNew;
        }

        unsafe protected void RingerUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            Closing += ClosingEvent;
            database.AddObserver(this);
            // A new ringer has nothing to load; an existing one is read from the database by its
            // id.
            if (windowState == DucoWindowState.kStateNew)
            {
                SetNewState();
            }
            else
            {
                SetViewState();
                PopulateViewWithId(&currentRinger->objectId);
            }
        }

        private bool Editing()
        {
            // Only edit and new states let changes through to the ringer.
            return windowState == DucoWindowState.kStateEdit || windowState == DucoWindowState.kStateNew;
        }

        /// <summary>Shows the ringer as stored in every control, from its first name; nothing is then changed.</summary>
        unsafe protected void PopulateView()
        {
            // The ringer is read again from the database into currentRinger, replacing any changes
            // held in memory.
            database.FindRinger(&currentRinger->objectId, currentRinger, false);
            RingerData ringer = currentRinger->Data;
            // changingName stops RingerDataChanged from writing the name editors and date back
            // while they are being filled.
            changingName = true;
            // Value is set to 1 before Maximum changes, so a smaller Maximum never conflicts with
            // the old value. With two later names, the range is 1 to 3.
            ringerNameChanges.Minimum = 1;
            ringerNameChanges.Value = 1;
            ringerNameChanges.Maximum = (int)currentRinger->NumNames() + 1;
            SetActiveName(1);
            changingName = false;
            // The spinner is shown only when the ringer has later names.
            bool akas = currentRinger->NumNames() > 0;
            ringerNameChanges.Visible = akas;
            ringerNameChanges.Enabled = akas;
            male.Checked = ringer.gender == TGender.Male;
            female.Checked = ringer.gender == TGender.Female;
            nonHuman.Checked = ringer.nonHuman;
            akaEditor.Text = ringer.alsoKnownAs;
            pealbaseRefEditor.Text = ringer.pealbaseReference;
            notesEditor.Text = ringer.notes;
            deceased.Checked = ringer.deceased;
            deceasedDate.Visible = ringer.deceased;
            // With no valid date stored, the picker shows today.
            deceasedDate.Value = ringer.deceasedDate.Valid() ? ringer.deceasedDate.ToDateTime() : DateTime.Today;
            linkedRingers.Items.Clear();
            // The ids are copied in list order, so item i of linkedRingers is id i; SaveBtn_Click
            // relies on this to map checked items back to ids.
            currentRingerLinkedIds->Data.Clear();
            currentRingerLinkedIds->Data.AddRange(ringer.linkedRingerIds);
            foreach (uint linkedId in ringer.linkedRingerIds)
            {
                ObjectId id = new ObjectId(linkedId);
                linkedRingers.Items.Add(database.RingerName(&id, null));
            }
            // Cleared after every control is filled, so the window starts unchanged.
            dataChanged = false;
            UpdateIdLabel();
        }

        unsafe protected void UpdateIdLabel()
        {
            if (currentRinger->objectId.isValid())
                ringerIdLabel.Text = "Id: " + currentRinger->objectId.objectId + " (" + database.NumberOfObjects(TObjectType.kRinger) + " ringers)";
            else
                ringerIdLabel.Text = "New ringer";
        }

        unsafe protected void DeleteNativeObjects()
        {
            // The ringer is destructed before its block is freed, and the pointer is nulled, so a
            // second call leaves it alone.
            if (currentRinger != null)
            {
                currentRinger->Destruct();
                Module1.delete(currentRinger, (ulong)sizeof(Duco.Ringer));
                currentRinger = null;
            }
            Duco.ObjectIdVector.Delete(currentRingerLinkedIds);
            currentRingerLinkedIds = null;
        }

        /// <summary>Shows name nameNumber (1: the first name, 2 on: the later names) and the date it was taken.</summary>
        unsafe protected void SetActiveName(uint nameNumber)
        {
            RingerData ringer = currentRinger->Data;
            // Numbers out of range fall back to the first name. With two later names, 3 shows
            // names[1], while 4 gives 4 - 2 = 2, which is not below 2, so the first name. The
            // nameNumber > 1 test comes first because nameNumber - 2 on a uint would wrap for 0
            // and 1.
            activeName = nameNumber > 1 && nameNumber - 2 < ringer.names.Count ? nameNumber : 1;
            RingerName later = activeName > 1 ? ringer.names[(int)activeName - 2] : null;
            forenameEditor.Text = later == null ? ringer.forename : later.forename;
            surnameEditor.Text = later == null ? ringer.surname : later.surname;
            // Only a later name has a date; for the first name, the picker and its label are
            // hidden.
            if (later != null)
                akaChangedDate.Value = later.fromDate.Valid() ? later.fromDate.ToDateTime() : DateTime.Today;
            akaChangedDate.Visible = later != null;
            fromDateLbl.Visible = later != null;
        }

        /// <summary>The mirror of SetEditState: the editors are read-only and navigation is shown.</summary>
        unsafe protected void SetViewState()
        {
            windowState = DucoWindowState.kStateView;
            forenameEditor.ReadOnly = true;
            surnameEditor.ReadOnly = true;
            male.Enabled = false;
            female.Enabled = false;
            nonHuman.Enabled = false;
            notesEditor.Enabled = false;
            akaEditor.Enabled = false;
            pealbaseRefEditor.Enabled = false;
            bellsBtn.Enabled = true;
            statsBtn.Enabled = true;
            akaChangedDate.Enabled = false;
            deleteAkaBtn.Visible = false;
            addAkaBtn.Visible = false;
            editBtn.Visible = true;
            closeBtn.Visible = true;
            saveBtn.Visible = false;
            cancelBtn.Visible = false;
            forward10Btn.Visible = true;
            back10Btn.Visible = true;
            nextBtn.Visible = true;
            startBtn.Visible = true;
            endBtn.Visible = true;
            previousBtn.Visible = true;
            pealbaseBtn.Visible = true;
            linkedRingers.Enabled = false;
            deceased.Enabled = false;
            deceasedDate.Enabled = false;
        }

        // Navigation: each moves a copy of the current id, and shows the ringer it reaches.
        unsafe private void ShowRingerAt(Func<IntPtr, bool> move)
        {
            // The lambda gets the copy's address as an IntPtr because a pointer type can't be a
            // type argument of Func. A false return leaves the window on its current ringer.
            ObjectId id = currentRinger->objectId;
            if (move((IntPtr)(&id)))
                PopulateViewWithId(&id);
            else
                SoundUtils.PlayErrorSound();
        }

        /// <summary>
        /// The six buttons differ only in the database call and the flags they pass.
        /// </summary>
        unsafe protected void StartBtn_Click(object sender, EventArgs e) => ShowRingerAt(id => database.FirstRinger((ObjectId*)id, true));

        unsafe protected void Back10Btn_Click(object sender, EventArgs e) => ShowRingerAt(id => database.ForwardMultipleRingers((ObjectId*)id, false));

        unsafe protected void PreviousBtn_Click(object sender, EventArgs e) => ShowRingerAt(id => database.NextRinger((ObjectId*)id, false, true));

        unsafe protected void NextBtn_Click(object sender, EventArgs e) => ShowRingerAt(id => database.NextRinger((ObjectId*)id, true, true));

        unsafe protected void Forward10Btn_Click(object sender, EventArgs e) => ShowRingerAt(id => database.ForwardMultipleRingers((ObjectId*)id, true));

        unsafe protected void EndBtn_Click(object sender, EventArgs e) => ShowRingerAt(id => database.LastRinger((ObjectId*)id));

        /// <summary>
        /// Keeps the later names in date order, drops the links ticked for removal, stores the
        /// ringer and shows it again.
        /// </summary>
        unsafe protected void SaveBtn_Click(object sender, EventArgs e)
        {
            RingerData ringer = currentRinger->Data;
            // Later names are ordered by their from dates, so after reloading the spinner steps
            // through them oldest first.
            ringer.names.Sort((first, second) => first.fromDate.ToDateTime().CompareTo(second.fromDate.ToDateTime()));
            // CheckedIndices index the list as it was loaded, so the copied ids give the ringer
            // each ticked item stands for; each one is removed from the ringer's links by value.
            foreach (int index in linkedRingers.CheckedIndices)
            {
                ringer.linkedRingerIds.Remove(currentRingerLinkedIds->Data[index]);
            }
            if (windowState == DucoWindowState.kStateEdit)
            {
                // After the update, the edit is closed with CancelEdit, the same call that
                // CancelBtn_Click makes.
                database.UpdateRinger(currentRinger, true);
                database.CancelEdit(TObjectType.kRinger, &currentRinger->objectId);
            }
            else
            {
                database.AddRinger(currentRinger);
            }
            dataChanged = false;
            SetViewState();
            // Reloading shows what was stored, with the later names in their sorted order.
            PopulateViewWithId(&currentRinger->objectId);
        }

        /// <summary>A new ringer has nothing to return to, so cancelling closes the window; an existing one is shown again as stored.</summary>
        unsafe protected void CancelBtn_Click(object sender, EventArgs e)
        {
            if (windowState == DucoWindowState.kStateNew)
            {
                Close();
                return;
            }
            if (dataChanged)
            {
                // A true answer from ConfirmLooseChanges keeps the window in editing, with its
                // changes.
                if (DucoUtils.ConfirmLooseChanges("ringer", this))
                {
                    return;
                }
                dataChanged = false;
            }
            // PopulateView reads the ringer from the database again, so the changes held in memory
            // are dropped.
            database.CancelEdit(TObjectType.kRinger, &currentRinger->objectId);
            SetViewState();
            PopulateViewWithId(&currentRinger->objectId);
        }

        protected void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>Stores the names and date in the editors into the name shown.</summary>
        unsafe protected void RingerDataChanged(object sender, EventArgs e)
        {
            // Ignored while viewing and while changingName is set, so filling the editors never
            // counts as a change.
            if (!Editing() || changingName)
            {
                return;
            }
            RingerData ringer = currentRinger->Data;
            // activeName 1 is the ringer's own name; from 2 on, names are indexed from 0, so
            // activeName 3 is names[1], which carries its date as well.
            if (activeName > 1)
            {
                RingerName later = ringer.names[(int)activeName - 2];
                later.forename = forenameEditor.Text.Trim();
                later.surname = surnameEditor.Text.Trim();
                later.fromDate = new PerformanceDate(akaChangedDate.Value);
            }
            else
            {
                ringer.forename = forenameEditor.Text.Trim();
                ringer.surname = surnameEditor.Text.Trim();
            }
            dataChanged = true;
        }

        /// <summary>Adds a later name, at first the latest one from today, and shows it.</summary>
        unsafe protected void AddAkaBtn_Click(object sender, EventArgs e)
        {
            RingerData ringer = currentRinger->Data;
            // The new name starts as a copy of the latest later name, or of the first name if
            // there are none, and is dated today.
            RingerName latest = ringer.names.Count > 0 ? ringer.names[ringer.names.Count - 1] : null;
            ringer.names.Add(new RingerName { forename = latest == null ? ringer.forename : latest.forename, surname = latest == null ? ringer.surname : latest.surname, fromDate = new PerformanceDate(DateTime.Today) });
            dataChanged = true;
            // The spinner's range grows by one and it moves to the new name: with one later name,
            // the maximum goes from 2 to 3 and the value to 3.
            ringerNameChanges.Maximum = (int)currentRinger->NumNames() + 1;
            ringerNameChanges.Value = ringerNameChanges.Maximum;
            ActiveNameChanged(sender, e);
            ringerNameChanges.Visible = true;
            ringerNameChanges.Enabled = true;
            // The picker is enabled so the new name's date can be set; SaveBtn_Click orders the
            // names by it.
            akaChangedDate.Enabled = true;
        }

        unsafe private void ValueChanged(Action change)
        {
            // Change events that arrive outside editing are ignored, so filling the controls for
            // viewing neither changes the ringer nor sets dataChanged.
            if (Editing())
            {
                change();
                dataChanged = true;
            }
        }

        unsafe protected void AkaEditor_TextChanged(object sender, EventArgs e) => ValueChanged(() => currentRinger->Data.alsoKnownAs = akaEditor.Text.Trim());

        unsafe protected void PealbaseRefEditor_TextChanged(object sender, EventArgs e) => ValueChanged(() => currentRinger->Data.pealbaseReference = pealbaseRefEditor.Text.Trim());

        /// <summary>
        /// Notes are stored as typed, without the trimming that the other text fields get.
        /// </summary>
        unsafe protected void NotesEditor_TextChanged(object sender, EventArgs e) => ValueChanged(() => currentRinger->Data.notes = notesEditor.Text);

        unsafe protected void deceasedDate_ValueChanged(object sender, EventArgs e) => ValueChanged(() => currentRinger->Data.deceasedDate = new PerformanceDate(deceasedDate.Value));

        /// <summary>Opens the ringer's page on the web site the database settings name.</summary>
        unsafe protected void PealbaseBtn_Click(object sender, EventArgs e)
        {
            string reference = currentRinger->Data.pealbaseReference;
            // Without a reference there is no page to open, so the click only beeps.
            if (reference.Length == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            try
            {
                // The base address comes from the PealbaseRingerURL setting, with a built-in
                // default. The reference is escaped before it is appended, so a space becomes %20.
                System.Diagnostics.Process.Start(database.Settings()->Data.Get("PealbaseRingerURL", "https://www.pealbase.co.uk/pealbase/ringer.php?id=") + Uri.EscapeDataString(reference));
            }
            catch (Exception ex)
            {
                // A failure to start the address is logged and beeped rather than thrown.
                DucoUILog.PrintError(ex.Message);
                SoundUtils.PlayErrorSound();
            }
        }

        /// <summary>Tells how many performances the ringer rang in, and the first and the last.</summary>
        unsafe protected void StatsBtn_Click(object sender, EventArgs e)
        {
            PerformanceDate first, last;
            // The count comes back with the dates of the first and last performances.
            ulong count = database.RingerPerformances(&currentRinger->objectId, out first, out last);
            // The plural s is added for every count but 1, including 0.
            string text = database.RingerName(&currentRinger->objectId, null) + ": " + count + " " + database.PerformanceString(false) + (count == 1 ? "" : "s");
            // The dates are shown only when there is at least one performance.
            if (count > 0)
                text += ", from " + first.ToDateTime().ToShortDateString() + " to " + last.ToDateTime().ToShortDateString();
            MessageBox.Show(this, text, "Ringer statistics", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Copies the ringer's id.</summary>
        unsafe protected void RingerIdLabel_Click(object sender, EventArgs e)
        {
            // A new ringer has no valid id yet, so nothing is copied.
            if (currentRinger->objectId.isValid())
                Clipboard.SetText(currentRinger->objectId.objectId.ToString());
        }
    }
}
