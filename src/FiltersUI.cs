/*
 * Edits a set of statistic filters in a modal dialog. The constructor points the form at a filters
 * block, Populate fills each list from the database and sets every control from the stored values,
 * and the Save handler writes all controls back into that same block. Towers, methods and
 * associations each keep an id list parallel to their combo box, whose entry 0 is a blank item
 * meaning no choice; stages keep a parallel list of stage numbers instead. A populating flag stops
 * the selection handlers, which tick a filter's checkbox whenever a non-blank choice is made, from
 * acting while lists are refilled. When a conductor is required, the closing handler keeps the
 * dialog open until one is chosen, and Dispose releases the block the by-value constructor
 * allocated.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Duco;
using System;

namespace DucoUI
{

    public unsafe partial class FiltersUI : Form
    {
        /// <summary>
        /// The block every control is read from and Save writes into; Clear also resets it
        /// directly, ahead of any Save.
        /// </summary>
        protected StatisticFilters* filters = null;
        private DatabaseManager database;
        /// <summary>
        /// Set only by RequireConductor; while false, ConductorMissing is always false and Save
        /// never checks the conductor.
        /// </summary>
        private bool requireConductor;
        /// <summary>
        /// The ringer and conductor selectors each get their own cache, built by the same call, so
        /// each selector is filled and searched through a separate cache.
        /// </summary>
        protected RingerDisplayCache ringerCache;
        protected RingerDisplayCache conductorCache;
        /// <summary>
        /// Each id list runs parallel to its combo box: the item at index i has id ids[i], and
        /// index 0 holds -1 for the blank entry. StartList clears both together, so they keep the
        /// same length.
        /// </summary>
        protected List<Int16> allTowerIds;
        protected List<Int16> allMethodIds;
        protected List<Int16> allAssocaitionIds;
        protected CheckBox includeWithdrawn;
        protected CheckBox associationCheckbox;
        protected ComboBox associationEditor;
        protected CheckBox ringerCheckbox;
        protected ComboBox ringerSelector;
        protected CheckBox conductorCheckbox;
        protected ComboBox conductorSelector;
        protected ComboBox stageSelector;
        protected CheckBox stageCheckbox;
        protected ComboBox methodSelector;
        protected CheckBox methodCheckbox;
        protected ComboBox typeSelector;
        protected CheckBox typeCheckbox;
        protected CheckBox includeLinked;
        protected ComboBox towerSelector;
        protected CheckBox towerCheckbox;
        protected CheckBox towerBells;
        protected CheckBox handBells;
        protected CheckBox excludeValid;
        protected Button closeBtn;
        private Button lastYearBtn;
        private CheckBox endCheckBox;
        private CheckBox startCheckBox;
        private DateTimePicker endDate;
        private DateTimePicker startDate;
        private CheckBox excludeInvalidTimeOrChanges;
        private Button thisYearBtn;
        /// <summary>
        /// True only inside Populate, while the selection and date handlers must leave the
        /// checkboxes alone.
        /// </summary>
        private bool populating;
        protected CheckBox linkedRingers;
        protected Container components;

        /// <summary>The stage of each stage list entry; 0 for the blank first one.</summary>
        private List<uint> allStages;
        /// <summary>A block holding filters given by value, which share their body with the caller's.</summary>
        private StatisticFilters* heldFilters;

        /// <summary>Edits the filters in place: Save writes the controls back into them.</summary>
        public FiltersUI(StatisticFilters* theFilters, DatabaseManager theDatabase)
        {
            filters = theFilters;
            database = theDatabase;
            allTowerIds = new List<Int16>();
            allMethodIds = new List<Int16>();
            allAssocaitionIds = new List<Int16>();
            allStages = new List<uint>();
            ringerCache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, false, true);
            conductorCache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, false, true);
            InitializeComponent();
            FormClosing += FiltersUI_FormClosing;
            // InitializeComponent must run first, because Populate fills and sets the controls it
            // creates.
            Populate();
        }

        /// <summary>
        /// Allocates a block sized for one StatisticFilters from the parameter's address and edits
        /// that block instead; the form owns it, and Dispose releases it.
        /// </summary>
        public FiltersUI(StatisticFilters theFilters, DatabaseManager theDatabase)
            : this((StatisticFilters*)RingingRecord.Allocate(&theFilters, (ulong)sizeof(StatisticFilters)), theDatabase)
        {
            // Set after the chained constructor has already populated the controls from the new
            // block, which filters also points at.
            heldFilters = filters;
        }

        /// <summary>Fills the lists, each with a blank first entry for no filter, and sets every control from the filters.</summary>
        protected void Populate()
        {
            // Set first so that refilling lists and setting dates does not fire the
            // checkbox-ticking handlers; each enabled flag is then set explicitly from the stored
            // data.
            populating = true;
            StatisticFiltersData data = filters->Data;
            SetDate(startCheckBox, startDate, data.startDateEnabled, data.startDate);
            SetDate(endCheckBox, endDate, data.endDateEnabled, data.endDate);
            ObjectId id = new ObjectId();
            StartList(associationEditor, allAssocaitionIds);
            // The same id is the cursor of each database walk: the First call starts it and the
            // Next call advances it until one returns false.
            for (bool found = database.FirstAssociation(&id, false); found; found = database.NextAssociation(&id, true, false))
                DatabaseGenUtils.AddAssociationOption(&id, allAssocaitionIds, database, associationEditor);
            Select(associationEditor, associationCheckbox, allAssocaitionIds, data.associationId, data.associationEnabled);
            StartList(towerSelector, allTowerIds);
            for (bool found = database.FirstTower(&id, false); found; found = database.NextTower(&id, true, false))
                DatabaseGenUtils.AddTowerOption(towerSelector, &id, allTowerIds, database);
            Select(towerSelector, towerCheckbox, allTowerIds, data.towerId, data.towerEnabled);
            StartList(methodSelector, allMethodIds);
            for (bool found = database.FirstMethod(&id, false); found; found = database.NextMethod(&id, true, false))
                DatabaseGenUtils.AddMethodOption(&id, allMethodIds, UInt32.MaxValue, database, methodSelector);
            Select(methodSelector, methodCheckbox, allMethodIds, data.methodId, data.methodEnabled);
            // Types and stages have no parallel id lists; both are derived from every stored
            // method's body.
            RingingDatabaseData engine = database.Database()->Data;
            typeSelector.Items.Clear();
            // Each non-empty type appears once, sorted; the text is then set straight from the
            // stored type, so a type that no method has still shows.
            typeSelector.Items.AddRange(engine.Methods.Bodies<MethodData>().Select(method => method.type).Where(type => type.Length > 0).Distinct().OrderBy(type => type).ToArray());
            typeSelector.Text = data.type;
            typeCheckbox.Checked = data.typeEnabled;
            allStages = new List<uint> { 0 };
            // Example: method orders 8, 6, 8 and 10 give allStages 0, 6, 8, 10, with 0 standing
            // for the blank first entry; orders of 0 are dropped so that 0 stays unique.
            allStages.AddRange(engine.Methods.Bodies<MethodData>().Select(method => method.order).Where(order => order > 0).Distinct().OrderBy(order => order));
            stageSelector.Items.Clear();
            // Each stage number, the leading 0 included, becomes its display name through the
            // settings, so items and allStages match index for index.
            stageSelector.Items.AddRange(allStages.Select(engine.Settings.OrderName).ToArray());
            // In that example a stored stage of 8 selects index 2; a stage not in the list gives
            // IndexOf -1, which falls back to the blank entry.
            stageSelector.SelectedIndex = Math.Max(0, allStages.IndexOf(data.stage));
            stageCheckbox.Checked = data.stageEnabled;
            SelectRinger(ringerCache, ringerSelector, ringerCheckbox, data.ringerId, data.ringerEnabled);
            SelectRinger(conductorCache, conductorSelector, conductorCheckbox, data.conductorId, data.conductorEnabled);
            includeLinked.Checked = data.includeLinkedTowers;
            towerBells.Checked = data.towerBells;
            handBells.Checked = data.handBells;
            includeWithdrawn.Checked = data.includeWithdrawn;
            excludeValid.Checked = data.excludeValid;
            excludeInvalidTimeOrChanges.Checked = data.excludeInvalidTimeOrChanges;
            linkedRingers.Checked = data.includeLinkedRingers;
            populating = false;
        }

        private static void SetDate(CheckBox enabled, DateTimePicker picker, bool on, PerformanceDate date)
        {
            // An invalid stored date leaves the picker at whatever value it already holds, but the
            // checkbox is still set from the flag.
            if (date.Valid())
                picker.Value = date.ToDateTime();
            enabled.Checked = on;
        }

        private static void StartList(ComboBox control, List<Int16> ids)
        {
            // The blank item and its -1 id go in first, so index 0 means no choice in both the
            // control and the list.
            control.Items.Clear();
            ids.Clear();
            control.Items.Add("");
            ids.Add(-1);
        }

        private static void Select(ComboBox control, CheckBox enabled, List<Int16> ids, uint selected, bool on)
        {
            ObjectId id = new ObjectId(selected);
            // A negative result from FindIndex falls back to index 0, so an id that is no longer
            // listed shows as no choice.
            control.SelectedIndex = Math.Max(0, DatabaseGenUtils.FindIndex(ids, &id));
            enabled.Checked = on;
        }

        private static void SelectRinger(RingerDisplayCache cache, ComboBox control, CheckBox enabled, uint selected, bool on)
        {
            cache.PopulateControl(control, false);
            ObjectId id = new ObjectId(selected);
            // An invalid id selects index 0 without a lookup; a valid one goes to FindIndexOrAdd,
            // and a negative result from it also becomes 0.
            control.SelectedIndex = id.isValid() ? Math.Max(0, cache.FindIndexOrAdd(&id)) : 0;
            enabled.Checked = on;
        }

        /// <summary>
        /// A name typed that matches no entry exactly: the entry of that name in another case, or
        /// else no ringer, with the error sound.
        /// </summary>
        protected void RingerChangedToUnknown(string text)
        {
            // The text is trimmed before matching; no match gives -1, which both plays the error
            // sound and becomes index 0.
            int index = ringerSelector.FindStringExact(text.Trim());
            if (index < 0)
                SoundUtils.PlayErrorSound();
            ringerSelector.SelectedIndex = Math.Max(0, index);
        }

        /// <summary>Where a conductor is required and none is chosen, Save leaves the dialog open and the filters as they were.</summary>
        private bool ConductorMissing() => requireConductor && (!conductorCheckbox.Checked || SelectedRinger(conductorSelector) == ObjectId.InvalidId);

        private void FiltersUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The Save button's OK result would close the dialog even though closeBtn_Click
            // returned without saving, so cancelling here keeps it open. Cancel closes with a
            // Cancel result and is never blocked.
            if (DialogResult == DialogResult.OK && ConductorMissing())
            {
                SoundUtils.PlayErrorSound();
                e.Cancel = true;
            }
        }

        /// <summary>Save: writes every control back into the filters; the button's result closes the dialog.</summary>
        protected void closeBtn_Click(object sender, EventArgs e)
        {
            // Checked again here so that nothing is written when the close is about to be
            // cancelled.
            if (ConductorMissing())
                return;
            StatisticFiltersData data = filters->Data;
            data.startDateEnabled = startCheckBox.Checked;
            data.startDate = new PerformanceDate(startDate.Value);
            data.endDateEnabled = endCheckBox.Checked;
            data.endDate = new PerformanceDate(endDate.Value);
            data.associationEnabled = associationCheckbox.Checked;
            data.associationId = SelectedId(allAssocaitionIds, associationEditor);
            data.towerEnabled = towerCheckbox.Checked;
            data.towerId = SelectedId(allTowerIds, towerSelector);
            data.includeLinkedTowers = includeLinked.Checked;
            data.towerBells = towerBells.Checked;
            data.handBells = handBells.Checked;
            data.methodEnabled = methodCheckbox.Checked;
            data.methodId = SelectedId(allMethodIds, methodSelector);
            data.typeEnabled = typeCheckbox.Checked;
            // The type is trimmed free text, so a type typed by hand is kept even if no method has
            // it.
            data.type = typeSelector.Text.Trim();
            data.stageEnabled = stageCheckbox.Checked;
            // Typed text that matches no stage leaves SelectedIndex at -1, which Math.Max turns
            // into allStages[0], stage 0.
            data.stage = allStages[Math.Max(0, stageSelector.SelectedIndex)];
            data.ringerEnabled = ringerCheckbox.Checked;
            data.ringerId = SelectedRinger(ringerSelector);
            data.conductorEnabled = conductorCheckbox.Checked;
            data.conductorId = SelectedRinger(conductorSelector);
            data.includeLinkedRingers = linkedRingers.Checked;
            data.includeWithdrawn = includeWithdrawn.Checked;
            data.excludeValid = excludeValid.Checked;
            data.excludeInvalidTimeOrChanges = excludeInvalidTimeOrChanges.Checked;
        }

        /// <summary>
        /// Index 0 (the blank entry) and -1 (typed text matching nothing) both give InvalidId.
        /// Other indexes return the stored Int16 through ushort, so an id of 300 comes back as 300.
        /// </summary>
        private static uint SelectedId(List<Int16> ids, ComboBox control) => control.SelectedIndex > 0 ? (uint)(ushort)ids[control.SelectedIndex] : ObjectId.InvalidId;

        /// <summary>
        /// No selection, or a selected item that is not a RingerItem, gives InvalidId.
        /// </summary>
        private static uint SelectedRinger(ComboBox control) => (uint)((control.SelectedItem as RingerItem)?.Id() ?? ObjectId.InvalidId);

        /// <summary>
        /// The dialog then closes with its filters only once a conductor is chosen.
        /// </summary>
        public void RequireConductor()
        {
            requireConductor = true;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                // Only the by-value constructor sets heldFilters. Clearing it after delete means a
                // second Dispose does not release the block again.
                if (heldFilters != null)
                {
                    Module1.delete(heldFilters, (ulong)sizeof(StatisticFilters));
                    heldFilters = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        protected void cancelBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected void clearBtn_Click(object sender, EventArgs e)
        {
            // The reset goes straight into the filters block, and Populate then refreshes every
            // control from it.
            DucoUtils.initDefaultFilters(filters);
            Populate();
        }

        protected void associationEditor_SelectionChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                // A non-blank entry ticks the filter. Because TextUpdate also calls this, the
                // blank entry or typed text with no match unticks it.
                associationCheckbox.Checked = associationEditor.SelectedIndex > 0;
            }
        }

        protected void ringerSelector_SelectionChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                // Same rule for the ringer: any real entry enables the ringer filter.
                ringerCheckbox.Checked = ringerSelector.SelectedIndex > 0;
            }
        }

        protected void conductorSelector_SelectionChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                // A chosen conductor enables the conductor filter; clearing it disables the
                // filter, which ConductorMissing then treats as missing.
                conductorCheckbox.Checked = conductorSelector.SelectedIndex > 0;
            }
        }

        protected void towerSelector_SelectionChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                // The tower filter follows whether a real tower is selected.
                towerCheckbox.Checked = towerSelector.SelectedIndex > 0;
            }
        }

        protected void methodSelector_SelectionChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                // The method filter follows whether a real method is selected.
                methodCheckbox.Checked = methodSelector.SelectedIndex > 0;
            }
        }

        protected void typeSelector_SelectionChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                // Decided by the text, not the index, since a typed type that no method has is
                // still a usable filter.
                typeCheckbox.Checked = typeSelector.Text.Trim().Length > 0;
            }
        }

        protected void stageSelector_SelectionChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                // The stage filter follows whether a real stage is selected.
                stageCheckbox.Checked = stageSelector.SelectedIndex > 0;
            }
        }

        protected void startDate_ValueChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                // Choosing a start date turns the start bound on; Populate's own date setting is
                // skipped through the flag.
                startCheckBox.Checked = true;
            }
        }

        protected void endDate_ValueChanged(object sender, EventArgs e)
        {
            if (!populating)
            {
                endCheckBox.Checked = true;
            }
        }

        protected void ringerSelector_Validated(object sender, EventArgs e)
        {
            // Runs when focus leaves with text that selected no item; an empty or blank box is
            // left alone.
            if (ringerSelector.SelectedIndex == -1 && ringerSelector.Text.Trim().Length > 0)
            {
                RingerChangedToUnknown(ringerSelector.Text);
            }
        }

        protected void thisYearButton_Click(object sender, EventArgs e)
        {
            // Uses local time. The pickers' ValueChanged handlers already tick the boxes; the
            // explicit ticks still set them when a picker already held that value and no event
            // fires.
            DateTime now = DateTime.Now;
            int year = now.Year;
            DateTime start = new DateTime(year, 1, 1);
            DateTime end = new DateTime(year, 12, 31);
            startDate.Value = start;
            endDate.Value = end;
            startCheckBox.Checked = true;
            endCheckBox.Checked = true;
        }

        protected void lastYearButton_Click(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            // AddYears(-1).Year is one less than the current year, so the range runs from 1
            // January to 31 December of the previous year.
            int year = now.AddYears(-1).Year;
            DateTime start = new DateTime(year, 1, 1);
            DateTime end = new DateTime(year, 12, 31);
            startDate.Value = start;
            endDate.Value = end;
            startCheckBox.Checked = true;
            endCheckBox.Checked = true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        protected void InitializeComponent()
        {
            includeLinked = new System.Windows.Forms.CheckBox();
            towerSelector = new System.Windows.Forms.ComboBox();
            towerCheckbox = new System.Windows.Forms.CheckBox();
            towerBells = new System.Windows.Forms.CheckBox();
            handBells = new System.Windows.Forms.CheckBox();
            stageSelector = new System.Windows.Forms.ComboBox();
            typeSelector = new System.Windows.Forms.ComboBox();
            methodSelector = new System.Windows.Forms.ComboBox();
            typeCheckbox = new System.Windows.Forms.CheckBox();
            stageCheckbox = new System.Windows.Forms.CheckBox();
            methodCheckbox = new System.Windows.Forms.CheckBox();
            conductorCheckbox = new System.Windows.Forms.CheckBox();
            conductorSelector = new System.Windows.Forms.ComboBox();
            ringerSelector = new System.Windows.Forms.ComboBox();
            ringerCheckbox = new System.Windows.Forms.CheckBox();
            closeBtn = new System.Windows.Forms.Button();
            associationEditor = new System.Windows.Forms.ComboBox();
            associationCheckbox = new System.Windows.Forms.CheckBox();
            linkedRingers = new System.Windows.Forms.CheckBox();
            excludeInvalidTimeOrChanges = new System.Windows.Forms.CheckBox();
            excludeValid = new System.Windows.Forms.CheckBox();
            includeWithdrawn = new System.Windows.Forms.CheckBox();
            thisYearBtn = new System.Windows.Forms.Button();
            lastYearBtn = new System.Windows.Forms.Button();
            endCheckBox = new System.Windows.Forms.CheckBox();
            startCheckBox = new System.Windows.Forms.CheckBox();
            endDate = new System.Windows.Forms.DateTimePicker();
            startDate = new System.Windows.Forms.DateTimePicker();
            TableLayoutPanel tableLayoutPanel1;
            GroupBox associationGroupBox;
            GroupBox methodGroupBox;
            GroupBox peopleGroupBox;
            GroupBox towerGroupBox;
            Button cancelBtn;
            Button clearBtn;
            GroupBox dateGroup;
            GroupBox otherGroup;
            tableLayoutPanel1 = new TableLayoutPanel();
            towerGroupBox = new GroupBox();
            methodGroupBox = new GroupBox();
            peopleGroupBox = new GroupBox();
            cancelBtn = new Button();
            clearBtn = new Button();
            associationGroupBox = new GroupBox();
            dateGroup = new GroupBox();
            otherGroup = new GroupBox();
            tableLayoutPanel1.SuspendLayout();
            towerGroupBox.SuspendLayout();
            methodGroupBox.SuspendLayout();
            peopleGroupBox.SuspendLayout();
            associationGroupBox.SuspendLayout();
            otherGroup.SuspendLayout();
            dateGroup.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(towerGroupBox, 1, 2);
            tableLayoutPanel1.Controls.Add(methodGroupBox, 0, 3);
            tableLayoutPanel1.Controls.Add(peopleGroupBox, 0, 4);
            tableLayoutPanel1.Controls.Add(clearBtn, 0, 6);
            tableLayoutPanel1.Controls.Add(cancelBtn, 2, 6);
            tableLayoutPanel1.Controls.Add(closeBtn, 1, 6);
            tableLayoutPanel1.Controls.Add(associationGroupBox, 0, 1);
            tableLayoutPanel1.Controls.Add(otherGroup, 0, 5);
            tableLayoutPanel1.Controls.Add(dateGroup, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(394, 560);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // towerGroupBox
            // 
            towerGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.SetColumnSpan(towerGroupBox, 3);
            towerGroupBox.Controls.Add(includeLinked);
            towerGroupBox.Controls.Add(towerSelector);
            towerGroupBox.Controls.Add(towerCheckbox);
            towerGroupBox.Controls.Add(towerBells);
            towerGroupBox.Controls.Add(handBells);
            towerGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            towerGroupBox.Location = new System.Drawing.Point(3, 149);
            towerGroupBox.Name = "towerGroupBox";
            towerGroupBox.Size = new System.Drawing.Size(388, 100);
            towerGroupBox.TabIndex = 2;
            towerGroupBox.TabStop = false;
            towerGroupBox.Text = "Tower";
            // 
            // includeLinked
            // 
            includeLinked.AutoSize = true;
            includeLinked.Location = new System.Drawing.Point(6, 46);
            includeLinked.Name = "includeLinked";
            includeLinked.Padding = new Padding(0, 4, 0, 0);
            includeLinked.Size = new System.Drawing.Size(126, 21);
            includeLinked.TabIndex = 3;
            includeLinked.Text = "Include linked towers";
            includeLinked.UseVisualStyleBackColor = true;
            // 
            // towerSelector
            // 
            towerSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            towerSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            towerSelector.FormattingEnabled = true;
            towerSelector.Location = new System.Drawing.Point(6, 19);
            towerSelector.Name = "towerSelector";
            towerSelector.Size = new System.Drawing.Size(296, 21);
            towerSelector.TabIndex = 1;
            towerSelector.SelectedIndexChanged += towerSelector_SelectionChanged;
            towerSelector.TextUpdate += towerSelector_SelectionChanged;
            // 
            // towerCheckbox
            // 
            towerCheckbox.AutoSize = true;
            towerCheckbox.Location = new System.Drawing.Point(308, 19);
            towerCheckbox.Name = "towerCheckbox";
            towerCheckbox.Padding = new Padding(0, 4, 0, 0);
            towerCheckbox.Size = new System.Drawing.Size(59, 21);
            towerCheckbox.TabIndex = 2;
            towerCheckbox.Text = "Enable";
            towerCheckbox.UseVisualStyleBackColor = true;
            // 
            // towerBells
            // 
            towerBells.AutoSize = true;
            towerBells.Location = new System.Drawing.Point(6, 73);
            towerBells.Name = "towerBells";
            towerBells.Padding = new Padding(0, 4, 0, 0);
            towerBells.Size = new System.Drawing.Size(80, 21);
            towerBells.TabIndex = 4;
            towerBells.Text = "Tower bells";
            towerBells.UseVisualStyleBackColor = true;
            // 
            // handBells
            // 
            handBells.AutoSize = true;
            handBells.Location = new System.Drawing.Point(92, 73);
            handBells.Name = "handBells";
            handBells.Padding = new Padding(0, 4, 0, 0);
            handBells.Size = new System.Drawing.Size(76, 21);
            handBells.TabIndex = 5;
            handBells.Text = "Hand bells";
            handBells.UseVisualStyleBackColor = true;
            // 
            // methodGroupBox
            // 
            methodGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.SetColumnSpan(methodGroupBox, 3);
            methodGroupBox.Controls.Add(stageSelector);
            methodGroupBox.Controls.Add(typeSelector);
            methodGroupBox.Controls.Add(methodSelector);
            methodGroupBox.Controls.Add(typeCheckbox);
            methodGroupBox.Controls.Add(stageCheckbox);
            methodGroupBox.Controls.Add(methodCheckbox);
            methodGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            methodGroupBox.Location = new System.Drawing.Point(3, 255);
            methodGroupBox.Name = "methodGroupBox";
            methodGroupBox.Size = new System.Drawing.Size(388, 109);
            methodGroupBox.TabIndex = 3;
            methodGroupBox.TabStop = false;
            methodGroupBox.Text = "Method";
            // 
            // stageSelector
            // 
            stageSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            stageSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            stageSelector.FormattingEnabled = true;
            stageSelector.Location = new System.Drawing.Point(6, 73);
            stageSelector.Name = "stageSelector";
            stageSelector.Size = new System.Drawing.Size(296, 21);
            stageSelector.TabIndex = 5;
            stageSelector.SelectedIndexChanged += stageSelector_SelectionChanged;
            stageSelector.TextUpdate += stageSelector_SelectionChanged;
            // 
            // typeSelector
            // 
            typeSelector.AutoCompleteMode = AutoCompleteMode.Suggest;
            typeSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            typeSelector.FormattingEnabled = true;
            typeSelector.ItemHeight = 13;
            typeSelector.Location = new System.Drawing.Point(6, 46);
            typeSelector.Name = "typeSelector";
            typeSelector.Size = new System.Drawing.Size(296, 21);
            typeSelector.TabIndex = 3;
            typeSelector.SelectedIndexChanged += typeSelector_SelectionChanged;
            typeSelector.TextUpdate += typeSelector_SelectionChanged;
            // 
            // methodSelector
            // 
            methodSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            methodSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            methodSelector.FormattingEnabled = true;
            methodSelector.Location = new System.Drawing.Point(6, 19);
            methodSelector.Name = "methodSelector";
            methodSelector.Size = new System.Drawing.Size(296, 21);
            methodSelector.TabIndex = 1;
            methodSelector.SelectedIndexChanged += methodSelector_SelectionChanged;
            methodSelector.TextUpdate += methodSelector_SelectionChanged;
            // 
            // typeCheckbox
            // 
            typeCheckbox.AutoSize = true;
            typeCheckbox.Location = new System.Drawing.Point(308, 46);
            typeCheckbox.Name = "typeCheckbox";
            typeCheckbox.Padding = new Padding(0, 4, 0, 0);
            typeCheckbox.Size = new System.Drawing.Size(50, 21);
            typeCheckbox.TabIndex = 4;
            typeCheckbox.Text = "Type";
            typeCheckbox.UseVisualStyleBackColor = true;
            // 
            // stageCheckbox
            // 
            stageCheckbox.AutoSize = true;
            stageCheckbox.Location = new System.Drawing.Point(308, 73);
            stageCheckbox.Name = "stageCheckbox";
            stageCheckbox.Padding = new Padding(0, 4, 0, 0);
            stageCheckbox.Size = new System.Drawing.Size(54, 21);
            stageCheckbox.TabIndex = 6;
            stageCheckbox.Text = "Stage";
            stageCheckbox.UseVisualStyleBackColor = true;
            // 
            // methodCheckbox
            // 
            methodCheckbox.AutoSize = true;
            methodCheckbox.Location = new System.Drawing.Point(308, 19);
            methodCheckbox.Name = "methodCheckbox";
            methodCheckbox.Padding = new Padding(0, 4, 0, 0);
            methodCheckbox.Size = new System.Drawing.Size(62, 21);
            methodCheckbox.TabIndex = 2;
            methodCheckbox.Text = "Method";
            methodCheckbox.UseVisualStyleBackColor = true;
            // 
            // peopleGroupBox
            // 
            peopleGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.SetColumnSpan(peopleGroupBox, 3);
            peopleGroupBox.Controls.Add(conductorCheckbox);
            peopleGroupBox.Controls.Add(conductorSelector);
            peopleGroupBox.Controls.Add(ringerSelector);
            peopleGroupBox.Controls.Add(ringerCheckbox);
            peopleGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            peopleGroupBox.Location = new System.Drawing.Point(3, 370);
            peopleGroupBox.Name = "peopleGroupBox";
            peopleGroupBox.Size = new System.Drawing.Size(388, 81);
            peopleGroupBox.TabIndex = 4;
            peopleGroupBox.TabStop = false;
            peopleGroupBox.Text = "People";
            // 
            // conductorCheckbox
            // 
            conductorCheckbox.AutoSize = true;
            conductorCheckbox.Location = new System.Drawing.Point(308, 46);
            conductorCheckbox.Name = "conductorCheckbox";
            conductorCheckbox.Padding = new Padding(0, 4, 0, 0);
            conductorCheckbox.Size = new System.Drawing.Size(75, 21);
            conductorCheckbox.TabIndex = 4;
            conductorCheckbox.Text = "Conductor";
            conductorCheckbox.UseVisualStyleBackColor = true;
            // 
            // conductorSelector
            // 
            conductorSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            conductorSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            conductorSelector.FormattingEnabled = true;
            conductorSelector.Location = new System.Drawing.Point(6, 46);
            conductorSelector.Name = "conductorSelector";
            conductorSelector.Size = new System.Drawing.Size(296, 21);
            conductorSelector.TabIndex = 3;
            conductorSelector.SelectedIndexChanged += conductorSelector_SelectionChanged;
            conductorSelector.TextUpdate += conductorSelector_SelectionChanged;
            // 
            // ringerSelector
            // 
            ringerSelector.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            ringerSelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            ringerSelector.FormattingEnabled = true;
            ringerSelector.Location = new System.Drawing.Point(6, 19);
            ringerSelector.Name = "ringerSelector";
            ringerSelector.Size = new System.Drawing.Size(296, 21);
            ringerSelector.TabIndex = 1;
            ringerSelector.SelectedIndexChanged += ringerSelector_SelectionChanged;
            ringerSelector.TextUpdate += ringerSelector_SelectionChanged;
            ringerSelector.Validated += ringerSelector_Validated;
            // 
            // ringerCheckbox
            // 
            ringerCheckbox.AutoSize = true;
            ringerCheckbox.Location = new System.Drawing.Point(308, 19);
            ringerCheckbox.Name = "ringerCheckbox";
            ringerCheckbox.Padding = new Padding(0, 4, 0, 0);
            ringerCheckbox.Size = new System.Drawing.Size(57, 21);
            ringerCheckbox.TabIndex = 2;
            ringerCheckbox.Text = "Ringer";
            ringerCheckbox.UseVisualStyleBackColor = true;
            // 
            // clearBtn
            // 
            clearBtn.Location = new System.Drawing.Point(3, 533);
            clearBtn.Name = "clearBtn";
            clearBtn.Size = new System.Drawing.Size(75, 21);
            clearBtn.TabIndex = 7;
            clearBtn.Text = "Clear";
            clearBtn.UseVisualStyleBackColor = true;
            clearBtn.Click += clearBtn_Click;
            // 
            // cancelBtn
            // 
            cancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new System.Drawing.Point(316, 533);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new System.Drawing.Size(75, 21);
            cancelBtn.TabIndex = 8;
            cancelBtn.Text = "Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += cancelBtn_Click;
            // 
            // closeBtn
            // 
            closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            closeBtn.DialogResult = DialogResult.OK;
            closeBtn.Location = new System.Drawing.Point(235, 533);
            closeBtn.Name = "closeBtn";
            closeBtn.Size = new System.Drawing.Size(75, 22);
            closeBtn.TabIndex = 9;
            closeBtn.Text = "Save";
            closeBtn.UseVisualStyleBackColor = true;
            closeBtn.Click += closeBtn_Click;
            // 
            // associationGroupBox
            // 
            tableLayoutPanel1.SetColumnSpan(associationGroupBox, 3);
            associationGroupBox.Controls.Add(associationEditor);
            associationGroupBox.Controls.Add(associationCheckbox);
            associationGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            associationGroupBox.Location = new System.Drawing.Point(3, 89);
            associationGroupBox.Name = "associationGroupBox";
            associationGroupBox.Size = new System.Drawing.Size(388, 54);
            associationGroupBox.TabIndex = 1;
            associationGroupBox.TabStop = false;
            associationGroupBox.Text = "Association";
            // 
            // associationEditor
            // 
            associationEditor.AutoCompleteMode = AutoCompleteMode.Suggest;
            associationEditor.AutoCompleteSource = AutoCompleteSource.ListItems;
            associationEditor.FormattingEnabled = true;
            associationEditor.Location = new System.Drawing.Point(6, 19);
            associationEditor.Margin = new Padding(10, 3, 3, 3);
            associationEditor.Name = "associationEditor";
            associationEditor.Size = new System.Drawing.Size(296, 21);
            associationEditor.TabIndex = 1;
            associationEditor.SelectedIndexChanged += associationEditor_SelectionChanged;
            associationEditor.TextUpdate += associationEditor_SelectionChanged;
            // 
            // associationCheckbox
            // 
            associationCheckbox.AutoSize = true;
            associationCheckbox.Location = new System.Drawing.Point(308, 19);
            associationCheckbox.Name = "associationCheckbox";
            associationCheckbox.Padding = new Padding(0, 4, 0, 0);
            associationCheckbox.Size = new System.Drawing.Size(59, 21);
            associationCheckbox.TabIndex = 2;
            associationCheckbox.Text = "Enable";
            associationCheckbox.UseVisualStyleBackColor = true;
            // 
            // otherGroup
            // 
            otherGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            otherGroup.CausesValidation = false;
            tableLayoutPanel1.SetColumnSpan(otherGroup, 3);
            otherGroup.Controls.Add(linkedRingers);
            otherGroup.Controls.Add(excludeInvalidTimeOrChanges);
            otherGroup.Controls.Add(excludeValid);
            otherGroup.Controls.Add(includeWithdrawn);
            otherGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            otherGroup.Location = new System.Drawing.Point(3, 457);
            otherGroup.Name = "otherGroup";
            otherGroup.Size = new System.Drawing.Size(388, 70);
            otherGroup.TabIndex = 10;
            otherGroup.TabStop = false;
            otherGroup.Text = "Other";
            // 
            // linkedRingers
            // 
            linkedRingers.AutoSize = true;
            linkedRingers.Location = new System.Drawing.Point(203, 43);
            linkedRingers.Name = "linkedRingers";
            linkedRingers.Padding = new Padding(4);
            linkedRingers.Size = new System.Drawing.Size(134, 25);
            linkedRingers.TabIndex = 8;
            linkedRingers.Text = "Include linked ringers";
            linkedRingers.UseVisualStyleBackColor = true;
            // 
            // excludeInvalidTimeOrChanges
            // 
            excludeInvalidTimeOrChanges.AutoSize = true;
            excludeInvalidTimeOrChanges.Location = new System.Drawing.Point(6, 47);
            excludeInvalidTimeOrChanges.Name = "excludeInvalidTimeOrChanges";
            excludeInvalidTimeOrChanges.Size = new System.Drawing.Size(175, 17);
            excludeInvalidTimeOrChanges.TabIndex = 7;
            excludeInvalidTimeOrChanges.Text = "Exclude invalid time or changes";
            excludeInvalidTimeOrChanges.UseVisualStyleBackColor = true;
            // 
            // excludeValid
            // 
            excludeValid.AutoSize = true;
            excludeValid.Location = new System.Drawing.Point(203, 16);
            excludeValid.Name = "excludeValid";
            excludeValid.Padding = new Padding(4);
            excludeValid.Size = new System.Drawing.Size(164, 25);
            excludeValid.TabIndex = 6;
            excludeValid.Text = "Exclude valid performances";
            excludeValid.UseVisualStyleBackColor = true;
            // 
            // includeWithdrawn
            // 
            includeWithdrawn.AutoSize = true;
            includeWithdrawn.Location = new System.Drawing.Point(3, 16);
            includeWithdrawn.Name = "includeWithdrawn";
            includeWithdrawn.Padding = new Padding(4);
            includeWithdrawn.Size = new System.Drawing.Size(187, 25);
            includeWithdrawn.TabIndex = 5;
            includeWithdrawn.Text = "Include withdrawn performances";
            includeWithdrawn.UseVisualStyleBackColor = true;
            // 
            // dateGroup
            // 
            dateGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.SetColumnSpan(dateGroup, 3);
            dateGroup.Controls.Add(thisYearBtn);
            dateGroup.Controls.Add(lastYearBtn);
            dateGroup.Controls.Add(endCheckBox);
            dateGroup.Controls.Add(startCheckBox);
            dateGroup.Controls.Add(endDate);
            dateGroup.Controls.Add(startDate);
            dateGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            dateGroup.Location = new System.Drawing.Point(3, 3);
            dateGroup.Name = "dateGroup";
            dateGroup.Size = new System.Drawing.Size(388, 80);
            dateGroup.TabIndex = 11;
            dateGroup.TabStop = false;
            dateGroup.Text = "Date";
            // 
            // thisYearBtn
            // 
            thisYearBtn.Location = new System.Drawing.Point(304, 15);
            thisYearBtn.Name = "thisYearBtn";
            thisYearBtn.Size = new System.Drawing.Size(75, 23);
            thisYearBtn.TabIndex = 5;
            thisYearBtn.Text = "This year";
            thisYearBtn.UseVisualStyleBackColor = true;
            thisYearBtn.Click += thisYearButton_Click;
            // 
            // lastYearBtn
            // 
            lastYearBtn.Location = new System.Drawing.Point(304, 44);
            lastYearBtn.Name = "lastYearBtn";
            lastYearBtn.Size = new System.Drawing.Size(75, 23);
            lastYearBtn.TabIndex = 4;
            lastYearBtn.Text = "Last year";
            lastYearBtn.UseVisualStyleBackColor = true;
            lastYearBtn.Click += lastYearButton_Click;
            // 
            // endCheckBox
            // 
            endCheckBox.AutoSize = true;
            endCheckBox.Location = new System.Drawing.Point(139, 50);
            endCheckBox.Name = "endCheckBox";
            endCheckBox.Size = new System.Drawing.Size(39, 17);
            endCheckBox.TabIndex = 3;
            endCheckBox.Text = "To";
            endCheckBox.UseVisualStyleBackColor = true;
            // 
            // startCheckBox
            // 
            startCheckBox.AutoSize = true;
            startCheckBox.Location = new System.Drawing.Point(139, 23);
            startCheckBox.Name = "startCheckBox";
            startCheckBox.Size = new System.Drawing.Size(49, 17);
            startCheckBox.TabIndex = 2;
            startCheckBox.Text = "From";
            startCheckBox.UseVisualStyleBackColor = true;
            // 
            // endDate
            // 
            endDate.Location = new System.Drawing.Point(6, 47);
            endDate.Name = "endDate";
            endDate.Size = new System.Drawing.Size(122, 20);
            endDate.TabIndex = 1;
            endDate.ValueChanged += endDate_ValueChanged;
            // 
            // startDate
            // 
            startDate.Location = new System.Drawing.Point(6, 20);
            startDate.Name = "startDate";
            startDate.Size = new System.Drawing.Size(122, 20);
            startDate.TabIndex = 0;
            startDate.ValueChanged += startDate_ValueChanged;
            // 
            // FiltersUI
            // 
            AcceptButton = closeBtn;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            CancelButton = cancelBtn;
            ClientSize = new System.Drawing.Size(394, 560);
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "FiltersUI";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Filters";
            tableLayoutPanel1.ResumeLayout(false);
            towerGroupBox.ResumeLayout(false);
            towerGroupBox.PerformLayout();
            methodGroupBox.ResumeLayout(false);
            methodGroupBox.PerformLayout();
            peopleGroupBox.ResumeLayout(false);
            peopleGroupBox.PerformLayout();
            associationGroupBox.ResumeLayout(false);
            associationGroupBox.PerformLayout();
            otherGroup.ResumeLayout(false);
            otherGroup.PerformLayout();
            dateGroup.ResumeLayout(false);
            dateGroup.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

    }
}
