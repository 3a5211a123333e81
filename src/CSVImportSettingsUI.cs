/*
 * A dialog for choosing which column of a CSV import holds each piece of data, plus parsing
 * options and the text that marks a handbell entry. The form owns a native settings block created
 * in the constructor. It shows the block's values in the controls, looking up each value by the
 * control's Name. The block is written back only when the user saves. Edits go through
 * SetDataChanged, which turns on Save; the Closing handler asks before throwing those edits away.
 * The preset buttons change the native block directly and then refresh the view. Disposal frees
 * the block.
 */
namespace DucoUI
{
    using Duco;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class CSVImportSettingsUI : Form
    {
        /// <summary>
        /// True when the shown values differ from what was last saved; it turns on Save and makes
        /// closing ask for confirmation.
        /// </summary>
        private bool dataChanged;

        /// <summary>
        /// Set while PopulateView fills the controls, so the change events this causes are not
        /// counted as user edits.
        /// </summary>
        private bool populatingData;

        private NumericUpDown countyField;

        private NumericUpDown cityField;

        private NumericUpDown nameField;

        private NumericUpDown lbs;

        private NumericUpDown quarters;

        private NumericUpDown cwt;

        private NumericUpDown year;

        private NumericUpDown month;

        private NumericUpDown day;

        private RadioButton conductorBellNo;

        /// <summary>
        /// The only radio button stored; conductorBellNo is always shown as its opposite.
        /// </summary>
        private RadioButton conductorName;

        private NumericUpDown conductor;

        private NumericUpDown lastRinger;

        private NumericUpDown firstRinger;

        private NumericUpDown minutes;

        private NumericUpDown hours;

        private NumericUpDown association;

        private NumericUpDown changes;

        private CheckBox handbellAlternate;

        private TextBox handbellStr;

        private NumericUpDown handbellField;

        private HelpProvider helpProvider1;

        private ToolTip toolTip1;

        private NumericUpDown footnotes;

        private NumericUpDown tenorKey;

        private NumericUpDown composer;

        private NumericUpDown splicedMethods;

        private TableLayoutPanel tableLayoutPanel1;

        private CheckBox singleDateField;

        private Label dayLbl;

        private CheckBox singleMethodField;

        private NumericUpDown methodStage;

        private NumericUpDown methodType;

        private NumericUpDown methodName;

        private CheckBox singleTimeField;

        private Label hoursLbl;

        private CheckBox removeBellNoFromRingers;

        private CheckBox ignoreFirstLine;

        private CheckBox enforceQuotes;

        private CheckBox decodeCheckBox;

        private NumericUpDown ringingWorldReference;

        private NumericUpDown bellBoardReference;

        /// <summary>
        /// Native block of 64 bytes owned by this form. It is null once ReleaseSettings has run.
        /// </summary>
        private unsafe SettingsFile* settings;

        private IContainer components;

        private Button saveBtn;

        /// <summary>Reads the saved settings (the defaults where none are saved) into a native block this form owns.</summary>
        public unsafe CSVImportSettingsUI()
        {
            InitializeComponent();
            // The size here must match the size passed to delete in ReleaseSettings.
            settings = (SettingsFile*)Module1.@new(64ul);
            settings->Construct(SettingsFileData.DefaultFileName());
        }

        /// <summary>Every control of the form; each setting's control is named after its setting.</summary>
        private static IEnumerable<Control> AllControls(Control parent)
        {
            // Controls are nested in group boxes, tab pages and the table layout, so the walk
            // recurses. Each control is yielded before its children.
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in AllControls(control))
                    yield return child;
            }
        }

        /// <summary>Shows the settings: the column numbers, the options and the handbell text.</summary>
        private unsafe void PopulateView()
        {
            // Suppresses SetDataChanged for every event that the assignments below raise.
            populatingData = true;
            foreach (Control control in AllControls(this))
            {
                // Out-of-range stored values are clamped to the control's range. With the minimum
                // of -1 set in InitializeComponent and the default maximum of 100, a stored 250
                // shows as 100 and -5 shows as -1.
                if (control is NumericUpDown field)
                    field.Value = Math.Max(field.Minimum, Math.Min(field.Maximum, settings->Number(field.Name)));
                else if (control is CheckBox option)
                    option.Checked = settings->Flag(option.Name);
            }
            // Radio buttons are not CheckBoxes, so the loop skips them and they are set by hand
            // here.
            conductorName.Checked = settings->Flag(conductorName.Name);
            conductorBellNo.Checked = !conductorName.Checked;
            handbellStr.Text = settings->Text(handbellStr.Name);
            populatingData = false;
        }

        /// <summary>Stores what is shown and writes the settings file.</summary>
        private unsafe void SaveSettings()
        {
            // One native string is reused for every field name and freed once after the loop.
            NativeString settingId = new NativeString();
            foreach (Control control in AllControls(this))
            {
                if (control is NumericUpDown field)
                {
                    DucoUtils.ConvertString(field.Name, &settingId);
                    // Disabled controls, such as month and year when a single date field is used,
                    // are still saved.
                    SaveSetting(field, &settingId, settings);
                }
                else if (control is CheckBox option)
                    settings->Set(option.Name, option.Checked);
            }
            settingId.Destruct();
            settings->Set(conductorName.Name, conductorName.Checked);
            settings->Set(handbellStr.Name, handbellStr.Text);
            // Nothing reaches the file until this call; presets and edits only change the block in
            // memory.
            settings->Save();
            // Cleared before the caller closes the form, so ClosingEvent does not ask about losing
            // changes.
            dataChanged = false;
            saveBtn.Enabled = false;
        }

        private unsafe void ReleaseSettings()
        {
            SettingsFile* settingsToFree = settings;
            if (settingsToFree != null)
            {
                // Destroyed before the memory is freed, in the reverse order of the constructor.
                NativeMethods.DestroySettingsFile(settingsToFree);
                NativeMethods.delete((void*)settingsToFree, 64ul);
                // Set to null so a second call does nothing.
                settings = null;
            }
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The return still runs the finally, so base disposal happens on every path.
                    ReleaseAll();
                    return;
                }
                finally
                {
                    base.Dispose(disposing: true);
                }
            }

            // When not disposing, only the native block is freed; managed components are left
            // alone.
            try
            {
                ReleaseSettings();
            }
            finally
            {
                base.Dispose(disposing: false);
            }
        }

        private void ReleaseAll()
        {
            ReleaseSettings();
            IContainer container = components;
            if (container != null)
            {
                container.Dispose();
            }
            GC.KeepAlive(this);
        }

        private unsafe void cancelBtn_Click(object sender, EventArgs e)
        {
            *(sbyte*)settings = 0;
            // Closing raises ClosingEvent, which asks before discarding unsaved edits.
            Close();
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            SaveSettings();
            Close();
        }

        private unsafe void pealBookSettingsBtn_Click(object sender, EventArgs e)
        {
            // The preset changes the native block. PopulateView then reloads the controls with
            // change tracking off, so SetDataChanged marks the form as changed afterwards; nothing
            // is saved until Save is pressed.
            NativeMethods.SetPealBookSettings(settings);
            PopulateView();
            SetDataChanged();
        }

        private unsafe void resetSettingsBtn_Click(object sender, EventArgs e)
        {
            NativeMethods.ClearSettings(settings);
            PopulateView();
            SetDataChanged();
        }

        private unsafe void defaultsBtn_Click(object sender, EventArgs e)
        {
            NativeMethods.SetDefaultSettings(settings);
            PopulateView();
            SetDataChanged();
        }

        private void ValueChanged(object sender, EventArgs e)
        {
            SetDataChanged();
        }

        private void CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged();
        }

        private void TextChanged(object sender, EventArgs e)
        {
            SetDataChanged();
        }

        private void singleDateField_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged();
            // When one column holds the whole date, the day field takes it, and month and year no
            // longer apply. PopulateView also triggers this handler, so the layout matches the
            // loaded flag.
            dayLbl.Text = (singleDateField.Checked ? "Date" : "Day");
            month.Enabled = !singleDateField.Checked;
            year.Enabled = !singleDateField.Checked;
            GC.KeepAlive(this);
        }

        private void singleMethodField_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged();
            // A single method column is read from methodName; type and stage are disabled.
            methodType.Enabled = !singleMethodField.Checked;
            methodStage.Enabled = !singleMethodField.Checked;
            GC.KeepAlive(this);
        }

        private void singleTimeField_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged();
            // The hours field takes the whole time when the flag is set.
            hoursLbl.Text = (singleTimeField.Checked ? "Time" : "Hours");
            minutes.Enabled = !singleTimeField.Checked;
            GC.KeepAlive(this);
        }

        private void ClosingEvent(object @object, CancelEventArgs e)
        {
            // The close is cancelled only when there are unsaved edits and the confirmation call
            // returns true.
            if (dataChanged && DucoUtils.ConfirmLooseChanges("settings", this))
            {
                e.Cancel = true;
            }
            GC.KeepAlive(this);
        }

        private void CSVImportSettingsUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            // Subscribed here rather than in InitializeComponent, together with the first
            // PopulateView.
            base.Closing += new CancelEventHandler(ClosingEvent);
            PopulateView();
        }

        private void SetDataChanged()
        {
            // Changes made by PopulateView are ignored so that loading does not count as an edit.
            if (!populatingData)
            {
                dataChanged = true;
                saveBtn.Enabled = true;
            }
            GC.KeepAlive(this);
        }

        private unsafe static void SaveSetting(NumericUpDown field, NativeString* settingId, SettingsFile* settings)
        {
            // Values are whole numbers because the controls show no decimal places, so the cast
            // loses nothing; -1 is stored as -1.
            int column = (int)field.Value;
            NativeMethods.SetSetting(settings, settingId, column);
        }

        /// <summary>
        /// Creates the controls. The Name given to each NumericUpDown and CheckBox is the key that
        /// PopulateView and SaveSettings use, so renaming one changes which setting it reads and
        /// writes. Labels and group boxes are other control types, so the loops skip them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.countyField = new NumericUpDown();
            this.cityField = new NumericUpDown();
            this.nameField = new NumericUpDown();
            this.lbs = new NumericUpDown();
            this.quarters = new NumericUpDown();
            this.cwt = new NumericUpDown();
            this.singleDateField = new CheckBox();
            this.year = new NumericUpDown();
            this.month = new NumericUpDown();
            this.day = new NumericUpDown();
            this.dayLbl = new Label();
            this.removeBellNoFromRingers = new CheckBox();
            this.composer = new NumericUpDown();
            this.conductorBellNo = new RadioButton();
            this.conductorName = new RadioButton();
            this.conductor = new NumericUpDown();
            this.lastRinger = new NumericUpDown();
            this.firstRinger = new NumericUpDown();
            this.singleTimeField = new CheckBox();
            this.minutes = new NumericUpDown();
            this.hours = new NumericUpDown();
            this.hoursLbl = new Label();
            this.splicedMethods = new NumericUpDown();
            this.tenorKey = new NumericUpDown();
            this.footnotes = new NumericUpDown();
            this.association = new NumericUpDown();
            this.changes = new NumericUpDown();
            this.handbellAlternate = new CheckBox();
            this.handbellStr = new TextBox();
            this.handbellField = new NumericUpDown();
            this.decodeCheckBox = new CheckBox();
            this.enforceQuotes = new CheckBox();
            this.ignoreFirstLine = new CheckBox();
            this.singleMethodField = new CheckBox();
            this.methodStage = new NumericUpDown();
            this.methodType = new NumericUpDown();
            this.methodName = new NumericUpDown();
            this.saveBtn = new Button();
            this.helpProvider1 = new HelpProvider();
            this.toolTip1 = new ToolTip(this.components);
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.bellBoardReference = new NumericUpDown();
            this.ringingWorldReference = new NumericUpDown();
            Button cancelBtn = new Button();
            GroupBox towerGroup = new GroupBox();
            Label label2 = new Label();  // countyLbl
            Label label3 = new Label();  // townLbl
            Label label4 = new Label();  // towerNameLbl
            GroupBox tenorGroup = new GroupBox();
            Label label5 = new Label();  // lbsLbl
            Label label6 = new Label();  // quartersLbl
            Label label7 = new Label();  // cwtLbl
            GroupBox dateGroup = new GroupBox();
            Label label8 = new Label();  // yearLbl
            Label label9 = new Label();  // monthLbl
            GroupBox ringersGroup = new GroupBox();
            Label label10 = new Label();  // composerLbl
            Label label19 = new Label();  // ConductorLbl
            Label label20 = new Label();  // lastRingerLbl
            Label label21 = new Label();  // firstRingerLbl
            GroupBox timeGroup = new GroupBox();
            Label label22 = new Label();  // minutesLbl
            GroupBox generalGroup = new GroupBox();
            Label label23 = new Label();  // splicedMethodsLbl
            Label label25 = new Label();  // tenorKeyLbl
            Label label26 = new Label();  // footnotesLbl
            Label label27 = new Label();  // associationLbl
            Label label11 = new Label();  // changesLbl
            GroupBox handbellGroup = new GroupBox();
            Label label28 = new Label();  // handbellStringLbl
            Label label29 = new Label();  // handbellFieldLbl
            TabControl tabControl1 = new TabControl();
            TabPage detailsPage = new TabPage();
            TabPage methodPage = new TabPage();
            GroupBox methodGroup = new GroupBox();
            Label label12 = new Label();  // stageLbl
            Label label13 = new Label();  // typeLbl
            Label label14 = new Label();  // methodNameLbl
            TabPage dateAndTimePage = new TabPage();
            TabPage ringersPage = new TabPage();
            TabPage towerPage = new TabPage();
            TabPage defaultsPage = new TabPage();
            Button resetSettingsBtn = new Button();
            Button defaultsBtn = new Button();
            Button pealBookSettingsBtn = new Button();
            GroupBox referencesGroup = new GroupBox();
            Label label30 = new Label();  // bellboardLabel
            Label label1 = new Label();  // ringingWorldLabel
            GroupBox otherGroup = new GroupBox();
            towerGroup.SuspendLayout();
            this.countyField.BeginInit();
            this.cityField.BeginInit();
            this.nameField.BeginInit();
            tenorGroup.SuspendLayout();
            this.lbs.BeginInit();
            this.quarters.BeginInit();
            this.cwt.BeginInit();
            dateGroup.SuspendLayout();
            this.year.BeginInit();
            this.month.BeginInit();
            this.day.BeginInit();
            ringersGroup.SuspendLayout();
            this.composer.BeginInit();
            this.conductor.BeginInit();
            this.lastRinger.BeginInit();
            this.firstRinger.BeginInit();
            timeGroup.SuspendLayout();
            this.minutes.BeginInit();
            this.hours.BeginInit();
            generalGroup.SuspendLayout();
            this.splicedMethods.BeginInit();
            this.tenorKey.BeginInit();
            this.footnotes.BeginInit();
            this.association.BeginInit();
            this.changes.BeginInit();
            handbellGroup.SuspendLayout();
            this.handbellField.BeginInit();
            tabControl1.SuspendLayout();
            detailsPage.SuspendLayout();
            methodPage.SuspendLayout();
            methodGroup.SuspendLayout();
            this.methodStage.BeginInit();
            this.methodType.BeginInit();
            this.methodName.BeginInit();
            dateAndTimePage.SuspendLayout();
            ringersPage.SuspendLayout();
            towerPage.SuspendLayout();
            defaultsPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            referencesGroup.SuspendLayout();
            this.bellBoardReference.BeginInit();
            this.ringingWorldReference.BeginInit();
            otherGroup.SuspendLayout();
            this.SuspendLayout();
            cancelBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.Location = new Point(310, 272);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new Size(74, 23);
            cancelBtn.TabIndex = 36;
            cancelBtn.Text = "Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += new EventHandler(cancelBtn_Click);
            towerGroup.Controls.Add(this.countyField);
            towerGroup.Controls.Add(this.cityField);
            towerGroup.Controls.Add(label2);
            towerGroup.Controls.Add(label3);
            towerGroup.Controls.Add(label4);
            towerGroup.Controls.Add(this.nameField);
            towerGroup.Location = new Point(3, 3);
            towerGroup.Name = "towerGroup";
            towerGroup.Size = new Size(162, 98);
            towerGroup.TabIndex = 5;
            towerGroup.TabStop = false;
            towerGroup.Text = "Tower";
            this.countyField.Location = new Point(113, 69);
            this.countyField.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.countyField.Name = "countyField";
            this.countyField.Size = new Size(38, 20);
            this.countyField.TabIndex = 8;
            this.countyField.ValueChanged += new EventHandler(ValueChanged);
            this.cityField.Location = new Point(113, 43);
            this.cityField.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.cityField.Name = "cityField";
            this.cityField.Size = new Size(38, 20);
            this.cityField.TabIndex = 7;
            this.cityField.ValueChanged += new EventHandler(ValueChanged);
            label2.AutoSize = true;
            label2.Location = new Point(64, 71);
            label2.Name = "countyLbl";
            label2.Size = new Size(43, 13);
            label2.TabIndex = 999;
            label2.Text = "County:";
            label3.AutoSize = true;
            label3.Location = new Point(42, 45);
            label3.Name = "townLbl";
            label3.Size = new Size(65, 13);
            label3.TabIndex = 999;
            label3.Text = "Town / City:";
            label4.AutoSize = true;
            label4.Location = new Point(7, 19);
            label4.Name = "towerNameLbl";
            label4.Size = new Size(100, 13);
            label4.TabIndex = 999;
            label4.Text = "Name / Dedication:";
            this.nameField.Location = new Point(113, 17);
            this.nameField.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.nameField.Name = "nameField";
            this.nameField.Size = new Size(38, 20);
            this.nameField.TabIndex = 6;
            this.nameField.ValueChanged += new EventHandler(ValueChanged);
            tenorGroup.Controls.Add(this.lbs);
            tenorGroup.Controls.Add(this.quarters);
            tenorGroup.Controls.Add(this.cwt);
            tenorGroup.Controls.Add(label5);
            tenorGroup.Controls.Add(label6);
            tenorGroup.Controls.Add(label7);
            tenorGroup.Location = new Point(171, 3);
            tenorGroup.Name = "tenorGroup";
            tenorGroup.Size = new Size(95, 98);
            tenorGroup.TabIndex = 9;
            tenorGroup.TabStop = false;
            tenorGroup.Text = "Tenor";
            this.lbs.Location = new Point(44, 69);
            this.lbs.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.lbs.Name = "lbs";
            this.lbs.Size = new Size(38, 20);
            this.lbs.TabIndex = 12;
            this.lbs.ValueChanged += new EventHandler(ValueChanged);
            this.quarters.Location = new Point(44, 43);
            this.quarters.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.quarters.Name = "quarters";
            this.quarters.Size = new Size(38, 20);
            this.quarters.TabIndex = 11;
            this.quarters.ValueChanged += new EventHandler(ValueChanged);
            this.cwt.Location = new Point(44, 17);
            this.cwt.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.cwt.Name = "cwt";
            this.cwt.Size = new Size(38, 20);
            this.cwt.TabIndex = 10;
            this.cwt.ValueChanged += new EventHandler(ValueChanged);
            label5.AutoSize = true;
            label5.Location = new Point(14, 71);
            label5.Name = "lbsLbl";
            label5.Size = new Size(24, 13);
            label5.TabIndex = 999;
            label5.Text = "Lbs";
            label6.AutoSize = true;
            label6.Location = new Point(9, 45);
            label6.Name = "quartersLbl";
            label6.Size = new Size(29, 13);
            label6.TabIndex = 999;
            label6.Text = "Qrtrs";
            label7.AutoSize = true;
            label7.Location = new Point(13, 19);
            label7.Name = "cwtLbl";
            label7.Size = new Size(25, 13);
            label7.TabIndex = 999;
            label7.Text = "Cwt";
            dateGroup.Controls.Add(this.singleDateField);
            dateGroup.Controls.Add(this.year);
            dateGroup.Controls.Add(this.month);
            dateGroup.Controls.Add(this.day);
            dateGroup.Controls.Add(label8);
            dateGroup.Controls.Add(label9);
            dateGroup.Controls.Add(this.dayLbl);
            dateGroup.Location = new Point(6, 6);
            dateGroup.Name = "dateGroup";
            dateGroup.Size = new Size(123, 121);
            dateGroup.TabIndex = 1;
            dateGroup.TabStop = false;
            dateGroup.Text = "Date";
            this.singleDateField.AutoSize = true;
            this.singleDateField.Location = new Point(12, 97);
            this.singleDateField.Name = "singleDateField";
            this.singleDateField.Size = new Size(101, 17);
            this.singleDateField.TabIndex = 1000;
            this.singleDateField.Text = "Single date field";
            this.toolTip1.SetToolTip(this.singleDateField, "Use a single field for date, rather than one for day, one for month and one for year");
            this.singleDateField.UseVisualStyleBackColor = true;
            this.singleDateField.CheckedChanged += new EventHandler(singleDateField_CheckedChanged);
            this.year.Location = new Point(52, 69);
            this.year.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.year.Name = "year";
            this.year.Size = new Size(38, 20);
            this.year.TabIndex = 4;
            this.year.ValueChanged += new EventHandler(ValueChanged);
            this.month.Location = new Point(52, 43);
            this.month.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.month.Name = "month";
            this.month.Size = new Size(38, 20);
            this.month.TabIndex = 3;
            this.month.ValueChanged += new EventHandler(ValueChanged);
            this.day.Location = new Point(52, 17);
            this.day.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.day.Name = "day";
            this.day.Size = new Size(38, 20);
            this.day.TabIndex = 2;
            this.day.ValueChanged += new EventHandler(ValueChanged);
            label8.AutoSize = true;
            label8.Location = new Point(17, 71);
            label8.Name = "yearLbl";
            label8.Size = new Size(29, 13);
            label8.TabIndex = 999;
            label8.Text = "Year";
            label9.AutoSize = true;
            label9.Location = new Point(9, 45);
            label9.Name = "monthLbl";
            label9.Size = new Size(37, 13);
            label9.TabIndex = 999;
            label9.Text = "Month";
            this.dayLbl.AutoSize = true;
            this.dayLbl.Location = new Point(20, 19);
            this.dayLbl.Name = "dayLbl";
            this.dayLbl.Size = new Size(26, 13);
            this.dayLbl.TabIndex = 999;
            this.dayLbl.Text = "Day";
            ringersGroup.Controls.Add(this.removeBellNoFromRingers);
            ringersGroup.Controls.Add(this.composer);
            ringersGroup.Controls.Add(label10);
            ringersGroup.Controls.Add(this.conductorBellNo);
            ringersGroup.Controls.Add(this.conductorName);
            ringersGroup.Controls.Add(this.conductor);
            ringersGroup.Controls.Add(this.lastRinger);
            ringersGroup.Controls.Add(this.firstRinger);
            ringersGroup.Controls.Add(label19);
            ringersGroup.Controls.Add(label20);
            ringersGroup.Controls.Add(label21);
            ringersGroup.Location = new Point(4, 3);
            ringersGroup.Name = "ringersGroup";
            ringersGroup.Size = new Size(252, 123);
            ringersGroup.TabIndex = 17;
            ringersGroup.TabStop = false;
            ringersGroup.Text = "Ringers";
            this.removeBellNoFromRingers.AutoSize = true;
            this.removeBellNoFromRingers.Location = new Point(12, 93);
            this.removeBellNoFromRingers.Name = "removeBellNoFromRingers";
            this.removeBellNoFromRingers.Size = new Size(180, 17);
            this.removeBellNoFromRingers.TabIndex = 1002;
            this.removeBellNoFromRingers.Text = "Remove bell number from ringers";
            this.toolTip1.SetToolTip(this.removeBellNoFromRingers, "Remove the bell number from the start of the ringers name, for example on pealbook csv files.");
            this.removeBellNoFromRingers.UseVisualStyleBackColor = true;
            this.removeBellNoFromRingers.CheckedChanged += new EventHandler(CheckedChanged);
            this.composer.Location = new Point(176, 43);
            this.composer.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.composer.Name = "composer";
            this.composer.Size = new Size(38, 20);
            this.composer.TabIndex = 1000;
            this.composer.ValueChanged += new EventHandler(ValueChanged);
            label10.AutoSize = true;
            label10.Location = new Point(116, 45);
            label10.Name = "composerLbl";
            label10.Size = new Size(54, 13);
            label10.TabIndex = 1001;
            label10.Text = "Composer";
            this.conductorBellNo.AutoSize = true;
            this.conductorBellNo.Location = new Point(135, 69);
            this.conductorBellNo.Name = "conductorBellNo";
            this.conductorBellNo.Size = new Size(93, 17);
            this.conductorBellNo.TabIndex = 22;
            this.conductorBellNo.TabStop = true;
            this.conductorBellNo.Text = "by bell number";
            this.conductorBellNo.UseVisualStyleBackColor = true;
            this.conductorBellNo.CheckedChanged += new EventHandler(CheckedChanged);
            this.conductorName.AutoSize = true;
            this.conductorName.Location = new Point(12, 69);
            this.conductorName.Name = "conductorName";
            this.conductorName.Size = new Size(117, 17);
            this.conductorName.TabIndex = 21;
            this.conductorName.TabStop = true;
            this.conductorName.Text = "Conductor by name";
            this.conductorName.UseVisualStyleBackColor = true;
            this.conductorName.CheckedChanged += new EventHandler(CheckedChanged);
            this.conductor.Location = new Point(71, 43);
            this.conductor.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.conductor.Name = "conductor";
            this.conductor.Size = new Size(38, 20);
            this.conductor.TabIndex = 20;
            this.conductor.ValueChanged += new EventHandler(ValueChanged);
            this.lastRinger.Location = new Point(176, 17);
            this.lastRinger.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.lastRinger.Name = "lastRinger";
            this.lastRinger.Size = new Size(38, 20);
            this.lastRinger.TabIndex = 19;
            this.lastRinger.ValueChanged += new EventHandler(ValueChanged);
            this.firstRinger.Location = new Point(71, 17);
            this.firstRinger.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.firstRinger.Name = "firstRinger";
            this.firstRinger.Size = new Size(38, 20);
            this.firstRinger.TabIndex = 18;
            this.firstRinger.ValueChanged += new EventHandler(ValueChanged);
            label19.AutoSize = true;
            label19.Location = new Point(9, 45);
            label19.Name = "ConductorLbl";
            label19.Size = new Size(56, 13);
            label19.TabIndex = 999;
            label19.Text = "Conductor";
            label20.AutoSize = true;
            label20.Location = new Point(143, 19);
            label20.Name = "lastRingerLbl";
            label20.Size = new Size(27, 13);
            label20.TabIndex = 999;
            label20.Text = "Last";
            label21.AutoSize = true;
            label21.Location = new Point(39, 19);
            label21.Name = "firstRingerLbl";
            label21.Size = new Size(26, 13);
            label21.TabIndex = 999;
            label21.Text = "First";
            timeGroup.Controls.Add(this.singleTimeField);
            timeGroup.Controls.Add(this.minutes);
            timeGroup.Controls.Add(this.hours);
            timeGroup.Controls.Add(label22);
            timeGroup.Controls.Add(this.hoursLbl);
            timeGroup.Location = new Point(135, 6);
            timeGroup.Name = "timeGroup";
            timeGroup.Size = new Size(123, 96);
            timeGroup.TabIndex = 28;
            timeGroup.TabStop = false;
            timeGroup.Text = "Time";
            this.singleTimeField.AutoSize = true;
            this.singleTimeField.Location = new Point(13, 70);
            this.singleTimeField.Name = "singleTimeField";
            this.singleTimeField.Size = new Size(99, 17);
            this.singleTimeField.TabIndex = 1001;
            this.singleTimeField.Text = "Single time field";
            this.toolTip1.SetToolTip(this.singleTimeField, "Use a single field for date, rather than one for day, one for month and one for year");
            this.singleTimeField.UseVisualStyleBackColor = true;
            this.singleTimeField.CheckedChanged += new EventHandler(singleTimeField_CheckedChanged);
            this.minutes.Location = new Point(76, 43);
            this.minutes.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.minutes.Name = "minutes";
            this.minutes.Size = new Size(38, 20);
            this.minutes.TabIndex = 30;
            this.minutes.ValueChanged += new EventHandler(ValueChanged);
            this.hours.Location = new Point(76, 17);
            this.hours.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.hours.Name = "hours";
            this.hours.Size = new Size(38, 20);
            this.hours.TabIndex = 29;
            this.hours.ValueChanged += new EventHandler(ValueChanged);
            label22.AutoSize = true;
            label22.Location = new Point(26, 45);
            label22.Name = "minutesLbl";
            label22.Size = new Size(44, 13);
            label22.TabIndex = 999;
            label22.Text = "Minutes";
            this.hoursLbl.AutoSize = true;
            this.hoursLbl.Location = new Point(35, 19);
            this.hoursLbl.Name = "hoursLbl";
            this.hoursLbl.Size = new Size(35, 13);
            this.hoursLbl.TabIndex = 999;
            this.hoursLbl.Text = "Hours";
            generalGroup.Controls.Add(this.splicedMethods);
            generalGroup.Controls.Add(label23);
            generalGroup.Controls.Add(this.tenorKey);
            generalGroup.Controls.Add(label25);
            generalGroup.Controls.Add(this.footnotes);
            generalGroup.Controls.Add(label26);
            generalGroup.Controls.Add(this.association);
            generalGroup.Controls.Add(this.changes);
            generalGroup.Controls.Add(label27);
            generalGroup.Controls.Add(label11);
            generalGroup.Location = new Point(8, 6);
            generalGroup.Name = "generalGroup";
            generalGroup.Size = new Size(147, 148);
            generalGroup.TabIndex = 23;
            generalGroup.TabStop = false;
            generalGroup.Text = "General";
            this.splicedMethods.Location = new Point(103, 121);
            this.splicedMethods.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.splicedMethods.Name = "splicedMethods";
            this.splicedMethods.Size = new Size(38, 20);
            this.splicedMethods.TabIndex = 1000;
            this.splicedMethods.ValueChanged += new EventHandler(ValueChanged);
            label23.AutoSize = true;
            label23.Location = new Point(11, 123);
            label23.Name = "splicedMethodsLbl";
            label23.Size = new Size(86, 13);
            label23.TabIndex = 1001;
            label23.Text = "Spliced Methods";
            this.tenorKey.Location = new Point(103, 95);
            this.tenorKey.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.tenorKey.Name = "tenorKey";
            this.tenorKey.Size = new Size(38, 20);
            this.tenorKey.TabIndex = 27;
            this.tenorKey.ValueChanged += new EventHandler(ValueChanged);
            label25.AutoSize = true;
            label25.Location = new Point(42, 97);
            label25.Name = "tenorKeyLbl";
            label25.Size = new Size(55, 13);
            label25.TabIndex = 999;
            label25.Text = "Tenor key";
            this.footnotes.Location = new Point(103, 69);
            this.footnotes.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.footnotes.Name = "footnotes";
            this.footnotes.Size = new Size(38, 20);
            this.footnotes.TabIndex = 26;
            this.footnotes.ValueChanged += new EventHandler(ValueChanged);
            label26.AutoSize = true;
            label26.Location = new Point(43, 71);
            label26.Name = "footnotesLbl";
            label26.Size = new Size(54, 13);
            label26.TabIndex = 999;
            label26.Text = "Footnotes";
            this.association.Location = new Point(103, 43);
            this.association.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.association.Name = "association";
            this.association.Size = new Size(38, 20);
            this.association.TabIndex = 25;
            this.association.ValueChanged += new EventHandler(ValueChanged);
            this.changes.Location = new Point(103, 17);
            this.changes.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.changes.Name = "changes";
            this.changes.Size = new Size(38, 20);
            this.changes.TabIndex = 24;
            this.changes.ValueChanged += new EventHandler(ValueChanged);
            label27.AutoSize = true;
            label27.Location = new Point(36, 45);
            label27.Name = "associationLbl";
            label27.Size = new Size(61, 13);
            label27.TabIndex = 999;
            label27.Text = "Association";
            label11.AutoSize = true;
            label11.Location = new Point(48, 19);
            label11.Name = "changesLbl";
            label11.Size = new Size(49, 13);
            label11.TabIndex = 999;
            label11.Text = "Changes";
            handbellGroup.Controls.Add(this.handbellAlternate);
            handbellGroup.Controls.Add(this.handbellStr);
            handbellGroup.Controls.Add(this.handbellField);
            handbellGroup.Controls.Add(label28);
            handbellGroup.Controls.Add(label29);
            handbellGroup.Location = new Point(163, 6);
            handbellGroup.Margin = new Padding(3, 3, 3, 12);
            handbellGroup.Name = "handbellGroup";
            handbellGroup.Size = new Size(189, 98);
            handbellGroup.TabIndex = 31;
            handbellGroup.TabStop = false;
            handbellGroup.Text = "Handbell";
            this.handbellAlternate.AutoSize = true;
            this.helpProvider1.SetHelpString(this.handbellAlternate, "When checked use everyother bell from input for ringers.");
            this.handbellAlternate.Location = new Point(72, 72);
            this.handbellAlternate.Name = "handbellAlternate";
            this.helpProvider1.SetShowHelp(this.handbellAlternate, true);
            this.handbellAlternate.Size = new Size(92, 17);
            this.handbellAlternate.TabIndex = 33;
            this.handbellAlternate.Text = "Alternate bells";
            this.toolTip1.SetToolTip(this.handbellAlternate, "When checked use everyother bell from input for ringers.");
            this.handbellAlternate.UseVisualStyleBackColor = true;
            this.handbellAlternate.CheckedChanged += new EventHandler(CheckedChanged);
            this.helpProvider1.SetHelpString(this.handbellStr, "The string this field will contain, when this is a handbell peal");
            this.handbellStr.Location = new Point(72, 43);
            this.handbellStr.Name = "handbellStr";
            this.helpProvider1.SetShowHelp(this.handbellStr, true);
            this.handbellStr.Size = new Size(107, 20);
            this.handbellStr.TabIndex = 34;
            this.toolTip1.SetToolTip(this.handbellStr, "The string this field will contain, when this is a handbell peal");
            this.handbellStr.TextChanged += new EventHandler(TextChanged);
            this.handbellField.Location = new Point(72, 17);
            this.handbellField.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.handbellField.Name = "handbellField";
            this.handbellField.Size = new Size(38, 20);
            this.handbellField.TabIndex = 32;
            this.handbellField.ValueChanged += new EventHandler(ValueChanged);
            label28.AutoSize = true;
            label28.Location = new Point(30, 46);
            label28.Name = "handbellStringLbl";
            label28.Size = new Size(34, 13);
            label28.TabIndex = 999;
            label28.Text = "String";
            label29.AutoSize = true;
            label29.Location = new Point(22, 19);
            label29.Name = "handbellFieldLbl";
            label29.Size = new Size(44, 13);
            label29.TabIndex = 999;
            label29.Text = "Field no";
            this.tableLayoutPanel1.SetColumnSpan(tabControl1, 2);
            tabControl1.Controls.Add(detailsPage);
            tabControl1.Controls.Add(methodPage);
            tabControl1.Controls.Add(dateAndTimePage);
            tabControl1.Controls.Add(ringersPage);
            tabControl1.Controls.Add(towerPage);
            tabControl1.Controls.Add(defaultsPage);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(3, 3);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(381, 263);
            tabControl1.TabIndex = 37;
            detailsPage.Controls.Add(otherGroup);
            detailsPage.Controls.Add(referencesGroup);
            detailsPage.Controls.Add(generalGroup);
            detailsPage.Controls.Add(handbellGroup);
            detailsPage.Location = new Point(4, 22);
            detailsPage.Name = "detailsPage";
            detailsPage.Padding = new Padding(3);
            detailsPage.Size = new Size(373, 237);
            detailsPage.TabIndex = 0;
            detailsPage.Text = "General details";
            detailsPage.UseVisualStyleBackColor = true;
            this.decodeCheckBox.AutoSize = true;
            this.decodeCheckBox.Location = new Point(6, 65);
            this.decodeCheckBox.Name = "decodeCheckBox";
            this.decodeCheckBox.Size = new Size(130, 17);
            this.decodeCheckBox.TabIndex = 34;
            this.decodeCheckBox.Text = "Convert from multibyte";
            this.toolTip1.SetToolTip(this.decodeCheckBox, "Anything containing a space must have quotes around it. This means you can use commas in fields. However all fields must have quotes, or spaces will be ignored");
            this.decodeCheckBox.UseVisualStyleBackColor = true;
            this.decodeCheckBox.CheckedChanged += new EventHandler(CheckedChanged);
            this.enforceQuotes.AutoSize = true;
            this.enforceQuotes.Location = new Point(6, 42);
            this.enforceQuotes.Name = "enforceQuotes";
            this.enforceQuotes.Size = new Size(98, 17);
            this.enforceQuotes.TabIndex = 33;
            this.enforceQuotes.Text = "Enforce quotes";
            this.toolTip1.SetToolTip(this.enforceQuotes, "Anything containing a space must have quotes around it. This means you can use commas in fields. However all fields must have quotes, or spaces will be ignored");
            this.enforceQuotes.UseVisualStyleBackColor = true;
            this.enforceQuotes.CheckedChanged += new EventHandler(singleDateField_CheckedChanged);
            this.ignoreFirstLine.AutoSize = true;
            this.ignoreFirstLine.Location = new Point(6, 19);
            this.ignoreFirstLine.Name = "ignoreFirstLine";
            this.ignoreFirstLine.Size = new Size(94, 17);
            this.ignoreFirstLine.TabIndex = 32;
            this.ignoreFirstLine.Text = "Ignore first line";
            this.toolTip1.SetToolTip(this.ignoreFirstLine, "Ignore the first line of the input file. The first line is often used for column headers");
            this.ignoreFirstLine.UseVisualStyleBackColor = true;
            this.ignoreFirstLine.CheckedChanged += new EventHandler(CheckedChanged);
            methodPage.Controls.Add(methodGroup);
            methodPage.Location = new Point(4, 22);
            methodPage.Name = "methodPage";
            methodPage.Size = new Size(373, 181);
            methodPage.TabIndex = 4;
            methodPage.Text = "Method";
            methodPage.UseVisualStyleBackColor = true;
            methodGroup.Controls.Add(this.singleMethodField);
            methodGroup.Controls.Add(this.methodStage);
            methodGroup.Controls.Add(this.methodType);
            methodGroup.Controls.Add(this.methodName);
            methodGroup.Controls.Add(label12);
            methodGroup.Controls.Add(label13);
            methodGroup.Controls.Add(label14);
            methodGroup.Location = new Point(5, 3);
            methodGroup.Margin = new Padding(3, 3, 12, 3);
            methodGroup.Name = "methodGroup";
            methodGroup.Size = new Size(137, 125);
            methodGroup.TabIndex = 14;
            methodGroup.TabStop = false;
            methodGroup.Text = "Method";
            this.singleMethodField.AutoSize = true;
            this.singleMethodField.Location = new Point(9, 102);
            this.singleMethodField.Name = "singleMethodField";
            this.singleMethodField.Size = new Size(115, 17);
            this.singleMethodField.TabIndex = 1000;
            this.singleMethodField.Text = "Single method field";
            this.singleMethodField.UseVisualStyleBackColor = true;
            this.singleMethodField.CheckedChanged += new EventHandler(singleMethodField_CheckedChanged);
            this.methodStage.Location = new Point(86, 72);
            this.methodStage.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.methodStage.Name = "methodStage";
            this.methodStage.Size = new Size(38, 20);
            this.methodStage.TabIndex = 16;
            this.methodStage.ValueChanged += new EventHandler(ValueChanged);
            this.methodType.Location = new Point(86, 46);
            this.methodType.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.methodType.Name = "methodType";
            this.methodType.Size = new Size(38, 20);
            this.methodType.TabIndex = 15;
            this.methodType.ValueChanged += new EventHandler(ValueChanged);
            this.methodName.Location = new Point(86, 20);
            this.methodName.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.methodName.Name = "methodName";
            this.methodName.Size = new Size(38, 20);
            this.methodName.TabIndex = 14;
            this.methodName.ValueChanged += new EventHandler(ValueChanged);
            label12.AutoSize = true;
            label12.Location = new Point(45, 74);
            label12.Name = "stageLbl";
            label12.Size = new Size(35, 13);
            label12.TabIndex = 999;
            label12.Text = "Stage";
            label13.AutoSize = true;
            label13.Location = new Point(49, 48);
            label13.Name = "typeLbl";
            label13.Size = new Size(31, 13);
            label13.TabIndex = 999;
            label13.Text = "Type";
            label14.AutoSize = true;
            label14.Location = new Point(45, 22);
            label14.Name = "methodNameLbl";
            label14.Size = new Size(35, 13);
            label14.TabIndex = 999;
            label14.Text = "Name";
            dateAndTimePage.Controls.Add(dateGroup);
            dateAndTimePage.Controls.Add(timeGroup);
            dateAndTimePage.Location = new Point(4, 22);
            dateAndTimePage.Name = "dateAndTimePage";
            dateAndTimePage.Padding = new Padding(3);
            dateAndTimePage.Size = new Size(373, 181);
            dateAndTimePage.TabIndex = 1;
            dateAndTimePage.Text = "Date and time";
            dateAndTimePage.UseVisualStyleBackColor = true;
            ringersPage.Controls.Add(ringersGroup);
            ringersPage.Location = new Point(4, 22);
            ringersPage.Name = "ringersPage";
            ringersPage.Size = new Size(373, 181);
            ringersPage.TabIndex = 2;
            ringersPage.Text = "Ringers";
            ringersPage.UseVisualStyleBackColor = true;
            towerPage.Controls.Add(towerGroup);
            towerPage.Controls.Add(tenorGroup);
            towerPage.Location = new Point(4, 22);
            towerPage.Name = "towerPage";
            towerPage.Size = new Size(373, 181);
            towerPage.TabIndex = 3;
            towerPage.Text = "Tower details";
            towerPage.UseVisualStyleBackColor = true;
            defaultsPage.Controls.Add(resetSettingsBtn);
            defaultsPage.Controls.Add(defaultsBtn);
            defaultsPage.Controls.Add(pealBookSettingsBtn);
            defaultsPage.Location = new Point(4, 22);
            defaultsPage.Name = "defaultsPage";
            defaultsPage.Padding = new Padding(3);
            defaultsPage.Size = new Size(373, 181);
            defaultsPage.TabIndex = 5;
            defaultsPage.Text = "Presets";
            defaultsPage.UseVisualStyleBackColor = true;
            resetSettingsBtn.Location = new Point(7, 67);
            resetSettingsBtn.Name = "resetSettingsBtn";
            resetSettingsBtn.Size = new Size(196, 23);
            resetSettingsBtn.TabIndex = 2;
            resetSettingsBtn.Text = "Disable all settings";
            this.toolTip1.SetToolTip(resetSettingsBtn, "Disable all settings, useful to start again if you're trying to work out a format.");
            resetSettingsBtn.UseVisualStyleBackColor = true;
            resetSettingsBtn.Click += new EventHandler(resetSettingsBtn_Click);
            defaultsBtn.Location = new Point(7, 37);
            defaultsBtn.Name = "defaultsBtn";
            defaultsBtn.Size = new Size(196, 23);
            defaultsBtn.TabIndex = 1;
            defaultsBtn.Text = "Default settings";
            this.toolTip1.SetToolTip(defaultsBtn, "Use duco default settings");
            defaultsBtn.UseVisualStyleBackColor = true;
            defaultsBtn.Click += new EventHandler(defaultsBtn_Click);
            pealBookSettingsBtn.Location = new Point(7, 7);
            pealBookSettingsBtn.Name = "pealBookSettingsBtn";
            pealBookSettingsBtn.Size = new Size(196, 23);
            pealBookSettingsBtn.TabIndex = 0;
            pealBookSettingsBtn.Text = "Pealbook settings";
            this.toolTip1.SetToolTip(pealBookSettingsBtn, "Configure to known pealbase settings");
            pealBookSettingsBtn.UseVisualStyleBackColor = true;
            pealBookSettingsBtn.Click += new EventHandler(pealBookSettingsBtn_Click);
            this.saveBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.saveBtn.Enabled = false;
            this.saveBtn.Location = new Point(229, 272);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new Size(75, 23);
            this.saveBtn.TabIndex = 35;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new EventHandler(saveBtn_Click);
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(cancelBtn, 1, 1);
            this.tableLayoutPanel1.Controls.Add(tabControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.saveBtn, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(387, 299);
            this.tableLayoutPanel1.TabIndex = 38;
            referencesGroup.Controls.Add(this.ringingWorldReference);
            referencesGroup.Controls.Add(this.bellBoardReference);
            referencesGroup.Controls.Add(label1);
            referencesGroup.Controls.Add(label30);
            referencesGroup.Location = new Point(8, 161);
            referencesGroup.Name = "referencesGroup";
            referencesGroup.Size = new Size(147, 70);
            referencesGroup.TabIndex = 35;
            referencesGroup.TabStop = false;
            referencesGroup.Text = "References";
            label30.AutoSize = true;
            label30.Location = new Point(42, 16);
            label30.Name = "bellboardLabel";
            label30.Size = new Size(55, 13);
            label30.TabIndex = 0;
            label30.Text = "Bell Board";
            label1.AutoSize = true;
            label1.Location = new Point(23, 41);
            label1.Name = "ringingWorldLabel";
            label1.Size = new Size(74, 13);
            label1.TabIndex = 1;
            label1.Text = "Ringing World";
            this.bellBoardReference.Location = new Point(103, 13);
            this.bellBoardReference.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.bellBoardReference.Name = "bellBoardReference";
            this.bellBoardReference.Size = new Size(38, 20);
            this.bellBoardReference.TabIndex = 25;
            this.bellBoardReference.ValueChanged += new EventHandler(ValueChanged);
            this.ringingWorldReference.Location = new Point(103, 39);
            this.ringingWorldReference.Minimum = new decimal(new int[] { 1, 0, 0, int.MinValue });
            this.ringingWorldReference.Name = "ringingWorldReference";
            this.ringingWorldReference.Size = new Size(38, 20);
            this.ringingWorldReference.TabIndex = 26;
            this.ringingWorldReference.ValueChanged += new EventHandler(ValueChanged);
            otherGroup.Controls.Add(this.ignoreFirstLine);
            otherGroup.Controls.Add(this.enforceQuotes);
            otherGroup.Controls.Add(this.decodeCheckBox);
            otherGroup.Location = new Point(163, 115);
            otherGroup.Name = "otherGroup";
            otherGroup.Size = new Size(189, 87);
            otherGroup.TabIndex = 36;
            otherGroup.TabStop = false;
            otherGroup.Text = "Other";
            base.AcceptButton = this.saveBtn;
            base.AutoScaleDimensions = new SizeF(6F, 13F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            base.CancelButton = cancelBtn;
            base.ClientSize = new Size(387, 299);
            base.Controls.Add(this.tableLayoutPanel1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "CSVImportSettingsUI";
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.StartPosition = FormStartPosition.CenterParent;
            Text = "CSV Import settings - field numbers";
            base.TopMost = true;
            base.Load += CSVImportSettingsUI_Load;
            towerGroup.ResumeLayout(false);
            towerGroup.PerformLayout();
            countyField.EndInit();
            cityField.EndInit();
            nameField.EndInit();
            tenorGroup.ResumeLayout(false);
            tenorGroup.PerformLayout();
            lbs.EndInit();
            quarters.EndInit();
            cwt.EndInit();
            dateGroup.ResumeLayout(false);
            dateGroup.PerformLayout();
            year.EndInit();
            month.EndInit();
            day.EndInit();
            ringersGroup.ResumeLayout(false);
            ringersGroup.PerformLayout();
            composer.EndInit();
            conductor.EndInit();
            lastRinger.EndInit();
            firstRinger.EndInit();
            timeGroup.ResumeLayout(false);
            timeGroup.PerformLayout();
            minutes.EndInit();
            hours.EndInit();
            generalGroup.ResumeLayout(false);
            generalGroup.PerformLayout();
            splicedMethods.EndInit();
            tenorKey.EndInit();
            footnotes.EndInit();
            association.EndInit();
            changes.EndInit();
            handbellGroup.ResumeLayout(false);
            handbellGroup.PerformLayout();
            handbellField.EndInit();
            tabControl1.ResumeLayout(false);
            detailsPage.ResumeLayout(false);
            methodPage.ResumeLayout(false);
            methodGroup.ResumeLayout(false);
            methodGroup.PerformLayout();
            methodStage.EndInit();
            methodType.EndInit();
            methodName.EndInit();
            dateAndTimePage.ResumeLayout(false);
            ringersPage.ResumeLayout(false);
            towerPage.ResumeLayout(false);
            defaultsPage.ResumeLayout(false);
            tableLayoutPanel1.ResumeLayout(false);
            referencesGroup.ResumeLayout(false);
            referencesGroup.PerformLayout();
            bellBoardReference.EndInit();
            ringingWorldReference.EndInit();
            otherGroup.ResumeLayout(false);
            otherGroup.PerformLayout();
            ResumeLayout(false);
        }
    }
}
