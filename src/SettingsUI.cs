/*
 * Shows and edits two groups of settings in a tabbed form: flags stored as name/value strings in
 * the database's settings, and a few options kept in the Windows settings object. The constructor
 * builds the ringer list and controls. Load fills every control while populatingData is true.
 * After that, each control event calls SetDataChanged, which marks the database group, the Windows
 * group or both as changed and enables Save. SaveSettings writes back only the groups marked
 * changed and then clears both marks. Closing with unsaved marks asks whether to save first.
 */
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DucoUI
{
    public partial class SettingsUI : Form
    {
        /// <summary>
        /// Set by SetDataChanged once loading is done; SaveSettings writes the Windows options only
        /// when this is set, and closing asks to save while either mark is set.
        /// </summary>
        private bool windowsSettingsChanged;
        private bool databaseSettingsChanged;

        private bool dataChangedCallObservers = false;
        /// <summary>
        /// Starts true, so CheckedChanged and TextChanged events raised while InitializeComponent
        /// and PopulateSettings set control values neither mark data as changed nor apply the
        /// line-type rules.
        /// </summary>
        private bool populatingData = true;


        public SettingsUI(DatabaseManager theDatabase)
        {
            database = theDatabase;

            // Stays false if any step below throws; the finally block then disposes the half-built
            // form before the exception leaves the constructor.
            bool createdOK = false;
            try
            {
                // The cache must exist before the selector is filled, and PopulateSettingsFrom
                // uses it again to find or add the stored default ringer.
                ringerCache = RingerDisplayCache.CreateDisplayCacheWithRingers(database, true, true);
                InitializeComponent();
                ringerCache.PopulateControl(this.defaultRingerSelector, true);
                GC.KeepAlive(this);
                createdOK = true;
            }
            finally
            {
                if (!createdOK)
                    base.Dispose(true);
            }
        }

        protected void SettingsUI_Load(object sender, EventArgs e)
        {
            this.Icon = SystemDefaultIcon.DefaultSystemIcon();
            // The handler is attached at Load rather than in InitializeComponent, so only a form
            // that has loaded asks to save on close.
            this.Closing += new CancelEventHandler(ClosingEvent);
            PopulateSettings();
            // Loading is over, so from here control events count as user edits.
            populatingData = false;

            windowsSettingsChanged = false;
            databaseSettingsChanged = false;
        }


        /// <summary>
        /// The prompt appears for Save, Cancel and the window close box alike. It does not appear
        /// after Save, because SaveSettings clears both marks before Close runs.
        /// </summary>
        protected void ClosingEvent(object sender, CancelEventArgs e)
        {
            if (windowsSettingsChanged || databaseSettingsChanged)
            {
                if (System.Windows.Forms.MessageBox.Show(this, "Do you want to save changes?",
                    "Unsaved settings changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    SaveSettings();
                }
            }
        }

        protected void defaultRingerSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDataChanged(false, true);
        }


        protected void allBells_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged(false, true);
            if (!populatingData)
            {
                // Choosing all bells turns the background lines off.
                if (allBells.Checked)
                    showGrid.Checked = false;
            }
            GC.KeepAlive(this);
        }

        protected void longLine_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged(false, true);
            if (!populatingData)
            {
                // A long line can't be shown with the method grid or the background lines, so both
                // are cleared.
                if (longLine.Checked)
                {
                    methodGrid.Checked = false;
                    showGrid.Checked = false;
                }
            }
            GC.KeepAlive(this);
        }

        protected void methodGrid_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged(false, true);
            if (!populatingData)
            {
                // Turning the grid on while a long line is chosen switches to the normal line.
                // That also unchecks longLine, since the three line-type buttons share one group.
                if (methodGrid.Checked && longLine.Checked)
                    normalLine.Checked = true;
            }
            GC.KeepAlive(this);
        }

        protected void showGrid_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged(false, true);
            if (!populatingData)
            {
                // The background lines need the normal line, so turning them on with long line or
                // all bells selected moves the choice back to normal.
                if (showGrid.Checked && !normalLine.Checked)
                    normalLine.Checked = true;
            }
            GC.KeepAlive(this);
        }

        protected void googleMapsKey_TextChanged(object sender, EventArgs e)
        {
            SetDataChanged(true, false);
        }

        protected void mapBoxKey_TextChanged(object sender, EventArgs e)
        {
            SetDataChanged(true, false);
        }

        protected void googleMapsBtn_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged(false, true);
        }

        protected void mapBoxBtn_CheckedChanged(object sender, EventArgs e)
        {
            SetDataChanged(false, true);
        }


        protected void ChangedDatabaseSetting(object sender, EventArgs e)
        {
            SetDataChanged(false, true);
        }


        protected void ChangedWindowsSetting(object sender, EventArgs e)
        {
            SetDataChanged(true, false);
        }

        protected void websitesBtn_Click(object sender, EventArgs e)
        {
            // Opened without a modal wait, as a child of this form's own MDI parent.
            WebsiteLinksUI theLinksUI = new WebsiteLinksUI(database);
            theLinksUI.MdiParent = this.MdiParent;
            theLinksUI.Show();
            GC.KeepAlive(this);
        }


        protected void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected void saveBtn_Click(object sender, EventArgs e)
        {
            SaveSettings();
            this.Close();
        }

        protected unsafe void PopulateSettings()
        {
            WindowsSettings winSettings = database.WindowsSettings();
            Duco.DatabaseSettings* dbSettings = database.Settings();

            PopulateSettingsFrom(dbSettings, winSettings);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The database parameter hides the field of the same name, so inside this method it means
        /// the flag passed in. Calls made while populatingData is true are ignored entirely.
        /// </summary>
        protected void SetDataChanged(bool windows, bool database)
        {
            if (!populatingData)
            {
                if (windows)
                    windowsSettingsChanged = true;
                if (database)
                    databaseSettingsChanged = true;
                if (windows || database)
                {
                    saveBtn.Enabled = true;
                }
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Shown in the Dove box when the database has no DoveURL value stored.
        /// </summary>
        private const string DefaultDoveURL = "https://dove.cccbr.org.uk/tower/";

        /// <summary>Each check box of the database settings, with the setting it shows and its default.</summary>
        private Tuple<CheckBox, string, bool>[] DatabaseFlags()
        {
            // A new array is built on each call. Load and save both walk this same list, so each
            // flag is read from and written to the same setting name; adding a check box here
            // covers both directions.
            return new[]
            {
                Tuple.Create(surnamesFirst, "SurnameFirst", false), Tuple.Create(showTreble, "ShowTreble", true),
                Tuple.Create(showGrid, "ShowGridLines", false), Tuple.Create(methodGrid, "ShowMethodGrid", false),
                Tuple.Create(showCallings, "ShowCallings", true), Tuple.Create(printPreview, "PrintPreview", true),
                Tuple.Create(printSurnameFirst, "PrintSurnameFirst", false), Tuple.Create(allowErrors, "AllowErrors", false),
                Tuple.Create(keepTowersWithDate, "KeepTowersWithFirstRungDate", false), Tuple.Create(missingAssociationsWarning, "WarnMissingAssociations", true),
                Tuple.Create(seriesMissingWarning, "WarnMissingSeries", true), Tuple.Create(missingCallingNotation, "WarnMissingCallingNotation", true),
                Tuple.Create(ignoreMissingTime, "IgnoreMissingTime", false),
            };
        }

        /// <summary>Checks the button, or (for false) the other button of its pair.</summary>
        private static void SetChoice(RadioButton button, bool on)
        {
            // For true, checking the button is enough: the other button in its group box unchecks
            // automatically. For false, the loop below checks the other button instead.
            button.Checked = on;
            foreach (Control other in button.Parent.Controls)
            {
                // The groups that pass through here each hold exactly two radio buttons, so this
                // checks the single partner. Check boxes in the same box are skipped by the type
                // test.
                if (!on && other is RadioButton && other != button)
                    ((RadioButton)other).Checked = true;
            }
        }

        /// <summary>Shows the options: the database settings through stored(name, default), the window settings as given.</summary>
        private void ShowSettings(Func<string, string, string> stored, bool importMissingMethods, bool exportIds, bool slowComputer)
        {
            // bool.ToString gives "True" or "False", so a flag counts as on only when the stored
            // text is exactly "True". For example, ShowTreble with nothing stored falls back to
            // true.ToString(), which is "True", so the box is checked.
            foreach (Tuple<CheckBox, string, bool> flag in DatabaseFlags())
                flag.Item1.Checked = stored(flag.Item2, flag.Item3.ToString()) == "True";
            doveURLEditor.Text = stored("DoveURL", DefaultDoveURL);
            SetChoice(alphabeticRenumber, stored("RenumberAlphabetically", "False") == "True");
            SetChoice(visMethSelector, stored("VisualMethodArchive", "False") == "True");
            // Any value other than "Long" or "AllBells", including an unknown one, selects the
            // normal line.
            string lineType = stored("MethodLineType", "Normal");
            (lineType == "Long" ? longLine : lineType == "AllBells" ? allBells : normalLine).Checked = true;
            SetChoice(rwFormat, stored("PrintFormat", "RingingWorld") == "RingingWorld");
            SetChoice(quarterPeals, stored("DatabaseType", "FullPeals") == "QuarterPeals");
            SetChoice(importNewMethod, importMissingMethods);
            exportToXmlIncludesIds.Checked = exportIds;
            disablePerformance.Checked = slowComputer;
        }

        protected unsafe void PopulateSettingsFrom(Duco.DatabaseSettings* dbSettings, WindowsSettings winSettings)
        {
            Duco.DatabaseSettingsData settings = dbSettings->Data;
            uint ringerId;
            // A missing or non-numeric value fails TryParse and becomes InvalidId. For example,
            // "42" becomes ObjectId(42).
            Duco.ObjectId defaultRinger = new Duco.ObjectId(uint.TryParse(settings.Get("DefaultRinger", ""), out ringerId) ? ringerId : Duco.ObjectId.InvalidId);
            // An invalid id leaves no ringer selected (index -1). A valid one is looked up in the
            // cache and added to it if it isn't there.
            defaultRingerSelector.SelectedIndex = defaultRinger.isValid() ? ringerCache.FindIndexOrAdd(&defaultRinger) : -1;
            // settings.Get is passed as the lookup, so each setting is read with its own default.
            // The reset button passes a lookup that returns only the defaults.
            ShowSettings(settings.Get, winSettings.ImportMissingMethods, winSettings.ExportXmlIncludesIds, winSettings.DisablePerformanceFeatures);
            mapBoxKey.Text = winSettings.MapBoxKey;
        }

        /// <summary>Writes back whichever group of settings was changed; the database ones are saved with the database.</summary>
        protected unsafe void SaveSettings()
        {
            if (databaseSettingsChanged)
            {
                Duco.DatabaseSettingsData settings = database.Settings()->Data;
                RingerItem ringer = defaultRingerSelector.SelectedItem as RingerItem;
                // With no ringer selected, InvalidId is stored; on the next load it parses back to
                // InvalidId and leaves the selection empty.
                settings.Set("DefaultRinger", (ringer == null ? Duco.ObjectId.InvalidId : (uint)ringer.Id()).ToString());
                foreach (Tuple<CheckBox, string, bool> flag in DatabaseFlags())
                    settings.Set(flag.Item2, flag.Item1.Checked.ToString());
                settings.Set("DoveURL", doveURLEditor.Text);
                settings.Set("RenumberAlphabetically", alphabeticRenumber.Checked.ToString());
                settings.Set("VisualMethodArchive", visMethSelector.Checked.ToString());
                settings.Set("MethodLineType", longLine.Checked ? "Long" : allBells.Checked ? "AllBells" : "Normal");
                // Load reads rwFormat and save writes from pealBoardFormat. This agrees because
                // they are the only two buttons in their group, so exactly one is checked.
                settings.Set("PrintFormat", pealBoardFormat.Checked ? "PealBoard" : "RingingWorld");
                settings.Set("DatabaseType", quarterPeals.Checked ? "QuarterPeals" : "FullPeals");
            }
            if (windowsSettingsChanged)
            {
                WindowsSettings winSettings = database.WindowsSettings();
                winSettings.ImportMissingMethods = importNewMethod.Checked;
                winSettings.ExportXmlIncludesIds = exportToXmlIncludesIds.Checked;
                winSettings.DisablePerformanceFeatures = disablePerformance.Checked;
                winSettings.MapBoxKey = mapBoxKey.Text;
            }
            // Clearing both marks and disabling Save makes a following Close skip the
            // unsaved-changes prompt.
            windowsSettingsChanged = false;
            databaseSettingsChanged = false;
            saveBtn.Enabled = false;
        }

        /// <summary>Puts every option back to its default (the default ringer and map key stay); Save keeps them.</summary>
        protected void resetBtn_Click(object sender, EventArgs e)
        {
            // This runs with populatingData false, so the line-type rules apply as the defaults
            // are set, and each control event marks data changed.
            ShowSettings((name, defaultValue) => defaultValue, false, false, false);
            // Both groups are marked, so Save writes every option even if the reset changed no
            // control's value.
            SetDataChanged(true, true);
        }

        private void DisposeComponents()
        {
            components?.Dispose();
            ringerCache?.Dispose();
            // Set to null so a second dispose skips the cache through the null-conditional call.
            ringerCache = null;
        }

#region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox surnamesFirst;
        private System.Windows.Forms.ComboBox defaultRingerSelector;
        private DatabaseManager database;
        private RingerDisplayCache ringerCache;
        private RadioButton alphabeticRenumber;
        private CheckBox showTreble;
        private CheckBox showGrid;
        private RadioButton visMethSelector;
        private Button saveBtn;
        private Button resetBtn;
        private CheckBox printPreview;
        private CheckBox disablePerformance;
        private CheckBox methodGrid;
        private CheckBox showCallings;
        private RadioButton longLine;
        private RadioButton allBells;
        private RadioButton normalLine;
        private CheckBox allowErrors;
        private RadioButton pealBoardFormat;
        private RadioButton rwFormat;
        private CheckBox printSurnameFirst;
        private RadioButton fullPeals;
        private RadioButton quarterPeals;
        private TextBox doveURLEditor;
        private CheckBox keepTowersWithDate;
        private ToolTip toolTip;
        private RadioButton createNewMethod;
        private RadioButton importNewMethod;
        private Label doveTowerLbl;
        private Label pealsCoUkTowerLbl;
        private CheckBox exportToXmlIncludesIds;
        private TextBox mapBoxKey;
        private Button websitesBtn;
        private CheckBox missingCallingNotation;
        private CheckBox seriesMissingWarning;
        private CheckBox missingAssociationsWarning;
        private TextBox warningsDescriptionLbl;
        private CheckBox ignoreMissingTime;
        /// <summary>
        /// Control events are wired here to either ChangedDatabaseSetting or ChangedWindowsSetting,
        /// which decides which group a control belongs to. quarterPeals has no handler, but
        /// switching between the two database types still reaches fullPeals's handler, because one
        /// of them unchecks. Save starts disabled, and Enter and Escape map to Save and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.defaultRingerSelector = new System.Windows.Forms.ComboBox();
            this.surnamesFirst = new System.Windows.Forms.CheckBox();
            this.doveTowerLbl = new System.Windows.Forms.Label();
            this.doveURLEditor = new System.Windows.Forms.TextBox();
            this.alphabeticRenumber = new System.Windows.Forms.RadioButton();
            this.showGrid = new System.Windows.Forms.CheckBox();
            this.visMethSelector = new System.Windows.Forms.RadioButton();
            this.methodGrid = new System.Windows.Forms.CheckBox();
            this.showCallings = new System.Windows.Forms.CheckBox();
            this.showTreble = new System.Windows.Forms.CheckBox();
            this.importNewMethod = new System.Windows.Forms.RadioButton();
            this.createNewMethod = new System.Windows.Forms.RadioButton();
            this.printPreview = new System.Windows.Forms.CheckBox();
            this.printSurnameFirst = new System.Windows.Forms.CheckBox();
            this.pealBoardFormat = new System.Windows.Forms.RadioButton();
            this.rwFormat = new System.Windows.Forms.RadioButton();
            this.quarterPeals = new System.Windows.Forms.RadioButton();
            this.fullPeals = new System.Windows.Forms.RadioButton();
            this.longLine = new System.Windows.Forms.RadioButton();
            this.normalLine = new System.Windows.Forms.RadioButton();
            this.allBells = new System.Windows.Forms.RadioButton();
            this.allowErrors = new System.Windows.Forms.CheckBox();
            this.websitesBtn = new System.Windows.Forms.Button();
            this.exportToXmlIncludesIds = new System.Windows.Forms.CheckBox();
            this.disablePerformance = new System.Windows.Forms.CheckBox();
            this.keepTowersWithDate = new System.Windows.Forms.CheckBox();
            this.mapBoxKey = new System.Windows.Forms.TextBox();
            this.ignoreMissingTime = new System.Windows.Forms.CheckBox();
            this.missingCallingNotation = new System.Windows.Forms.CheckBox();
            this.seriesMissingWarning = new System.Windows.Forms.CheckBox();
            this.missingAssociationsWarning = new System.Windows.Forms.CheckBox();
            this.warningsDescriptionLbl = new System.Windows.Forms.TextBox();
            this.saveBtn = new System.Windows.Forms.Button();
            this.resetBtn = new System.Windows.Forms.Button();
            this.pealsCoUkTowerLbl = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            System.Windows.Forms.TableLayoutPanel masterLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.TabControl settingsTabCtrl = new System.Windows.Forms.TabControl();
            System.Windows.Forms.TabPage generalPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage pealsPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage towersPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage ringersPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage methodsPage = new System.Windows.Forms.TabPage();
            System.Windows.Forms.GroupBox ringersSettingsGrp = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Label defaultRingerlbl = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox doveTowerSettingsGrp = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox reorderGrp = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.RadioButton sortPealCount = new System.Windows.Forms.RadioButton();
            System.Windows.Forms.GroupBox methodOptionsBox = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.RadioButton bluelineSelector = new System.Windows.Forms.RadioButton();
            System.Windows.Forms.GroupBox methodPealUIGrp = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox printPreviewGrp = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox printFormatGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox databaseTypeGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox methodLineTypeGroup = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox databaseGrp = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.Button cancelBtn;
            System.Windows.Forms.TabPage mapPage;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.TabPage warningsPage;

            cancelBtn = new Button();
            mapPage = new TabPage();
            label2 = new Label();
            warningsPage = new TabPage();
            ringersSettingsGrp.SuspendLayout();
            doveTowerSettingsGrp.SuspendLayout();
            reorderGrp.SuspendLayout();
            methodOptionsBox.SuspendLayout();
            methodPealUIGrp.SuspendLayout();
            printPreviewGrp.SuspendLayout();
            printFormatGroup.SuspendLayout();
            databaseTypeGroup.SuspendLayout();
            methodLineTypeGroup.SuspendLayout();
            databaseGrp.SuspendLayout();
            settingsTabCtrl.SuspendLayout();
            generalPage.SuspendLayout();
            pealsPage.SuspendLayout();
            towersPage.SuspendLayout();
            ringersPage.SuspendLayout();
            methodsPage.SuspendLayout();
            mapPage.SuspendLayout();
            warningsPage.SuspendLayout();
            masterLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            defaultRingerlbl.AutoSize = true;
            defaultRingerlbl.Location = new System.Drawing.Point(6, 22);
            defaultRingerlbl.Name = "defaultRingerlbl";
            defaultRingerlbl.Size = new System.Drawing.Size(41, 13);
            defaultRingerlbl.TabIndex = 0;
            defaultRingerlbl.Text = "Default";
            ringersSettingsGrp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            ringersSettingsGrp.Controls.Add(this.defaultRingerSelector);
            ringersSettingsGrp.Controls.Add(defaultRingerlbl);
            ringersSettingsGrp.Controls.Add(this.surnamesFirst);
            ringersSettingsGrp.Location = new System.Drawing.Point(6, 6);
            ringersSettingsGrp.Name = "ringersSettingsGrp";
            ringersSettingsGrp.Size = new System.Drawing.Size(280, 71);
            ringersSettingsGrp.TabIndex = 0;
            ringersSettingsGrp.TabStop = false;
            ringersSettingsGrp.Text = "Ringers";
            this.defaultRingerSelector.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.defaultRingerSelector.FormattingEnabled = true;
            this.defaultRingerSelector.Location = new System.Drawing.Point(53, 19);
            this.defaultRingerSelector.Name = "defaultRingerSelector";
            this.defaultRingerSelector.Size = new System.Drawing.Size(221, 21);
            this.defaultRingerSelector.TabIndex = 1;
            this.toolTip.SetToolTip(this.defaultRingerSelector, "Specifies the default ringer, who must be in all peals.");
            this.defaultRingerSelector.SelectedIndexChanged += new System.EventHandler(this.defaultRingerSelector_SelectedIndexChanged);
            this.surnamesFirst.AutoSize = true;
            this.surnamesFirst.Location = new System.Drawing.Point(53, 46);
            this.surnamesFirst.Name = "surnamesFirst";
            this.surnamesFirst.Size = new System.Drawing.Size(87, 17);
            this.surnamesFirst.TabIndex = 2;
            this.surnamesFirst.Text = "Surname first";
            this.surnamesFirst.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip.SetToolTip(this.surnamesFirst, "If checked, ringers are shown surname first, else forenames first.");
            this.surnamesFirst.UseVisualStyleBackColor = true;
            this.surnamesFirst.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            doveTowerSettingsGrp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            doveTowerSettingsGrp.Controls.Add(this.doveTowerLbl);
            doveTowerSettingsGrp.Controls.Add(this.doveURLEditor);
            doveTowerSettingsGrp.Location = new System.Drawing.Point(6, 6);
            doveTowerSettingsGrp.Name = "doveTowerSettingsGrp";
            doveTowerSettingsGrp.Size = new System.Drawing.Size(280, 45);
            doveTowerSettingsGrp.TabIndex = 0;
            doveTowerSettingsGrp.TabStop = false;
            doveTowerSettingsGrp.Text = "Dove";
            this.doveTowerLbl.AutoSize = true;
            this.doveTowerLbl.Location = new System.Drawing.Point(3, 20);
            this.doveTowerLbl.Name = "doveTowerLbl";
            this.doveTowerLbl.Size = new System.Drawing.Size(29, 13);
            this.doveTowerLbl.TabIndex = 0;
            this.doveTowerLbl.Text = "URL";
            this.doveURLEditor.Location = new System.Drawing.Point(37, 17);
            this.doveURLEditor.Name = "doveURLEditor";
            this.doveURLEditor.Size = new System.Drawing.Size(230, 20);
            this.doveURLEditor.TabIndex = 1;
            this.doveURLEditor.TextChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            reorderGrp.Controls.Add(sortPealCount);
            reorderGrp.Controls.Add(this.alphabeticRenumber);
            reorderGrp.Location = new System.Drawing.Point(6, 6);
            reorderGrp.Name = "reorderGrp";
            reorderGrp.Size = new System.Drawing.Size(280, 43);
            reorderGrp.TabIndex = 1;
            reorderGrp.TabStop = false;
            reorderGrp.Text = "Reordering";
            sortPealCount.AutoSize = true;
            sortPealCount.Checked = true;
            sortPealCount.Location = new System.Drawing.Point(143, 19);
            sortPealCount.Name = "sortPealCount";
            sortPealCount.Size = new System.Drawing.Size(115, 17);
            sortPealCount.TabIndex = 2;
            sortPealCount.TabStop = true;
            sortPealCount.Text = "Performance count";
            this.toolTip.SetToolTip(sortPealCount, "When rebuilding the database, reorder objects by peal count.");
            sortPealCount.UseVisualStyleBackColor = true;
            sortPealCount.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.alphabeticRenumber.AutoSize = true;
            this.alphabeticRenumber.Location = new System.Drawing.Point(7, 19);
            this.alphabeticRenumber.Name = "alphabeticRenumber";
            this.alphabeticRenumber.Size = new System.Drawing.Size(83, 17);
            this.alphabeticRenumber.TabIndex = 1;
            this.alphabeticRenumber.Text = "Alphabetical";
            this.toolTip.SetToolTip(this.alphabeticRenumber, "When rebuilding the database, sort all objects alphabetically.");
            this.alphabeticRenumber.UseVisualStyleBackColor = true;
            this.alphabeticRenumber.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            methodOptionsBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            methodOptionsBox.Controls.Add(bluelineSelector);
            methodOptionsBox.Controls.Add(this.showGrid);
            methodOptionsBox.Controls.Add(this.visMethSelector);
            methodOptionsBox.Controls.Add(this.methodGrid);
            methodOptionsBox.Controls.Add(this.showCallings);
            methodOptionsBox.Controls.Add(this.showTreble);
            methodOptionsBox.Location = new System.Drawing.Point(6, 100);
            methodOptionsBox.Name = "methodOptionsBox";
            methodOptionsBox.Size = new System.Drawing.Size(280, 90);
            methodOptionsBox.TabIndex = 1;
            methodOptionsBox.TabStop = false;
            methodOptionsBox.Text = "Options";
            bluelineSelector.AutoSize = true;
            bluelineSelector.Checked = true;
            bluelineSelector.Location = new System.Drawing.Point(140, 66);
            bluelineSelector.Name = "bluelineSelector";
            bluelineSelector.Size = new System.Drawing.Size(66, 17);
            bluelineSelector.TabIndex = 5;
            bluelineSelector.TabStop = true;
            bluelineSelector.Text = "BlueLine";
            this.toolTip.SetToolTip(bluelineSelector, "Use Sam Porter\\'s website to show BlueLines");
            bluelineSelector.UseVisualStyleBackColor = true;
            bluelineSelector.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.showGrid.AutoSize = true;
            this.showGrid.Location = new System.Drawing.Point(140, 20);
            this.showGrid.Name = "showGrid";
            this.showGrid.Size = new System.Drawing.Size(137, 17);
            this.showGrid.TabIndex = 1;
            this.showGrid.Text = "Show background lines";
            this.toolTip.SetToolTip(this.showGrid, "Displays a background grid to make method lines easier to read");
            this.showGrid.UseVisualStyleBackColor = true;
            this.showGrid.CheckedChanged += new System.EventHandler(this.showGrid_CheckedChanged);
            this.visMethSelector.AutoSize = true;
            this.visMethSelector.Location = new System.Drawing.Point(7, 66);
            this.visMethSelector.Name = "visMethSelector";
            this.visMethSelector.Size = new System.Drawing.Size(130, 17);
            this.visMethSelector.TabIndex = 4;
            this.visMethSelector.Text = "Visual Method archive";
            this.toolTip.SetToolTip(this.visMethSelector, "Use Robin K Hale website to show method lines");
            this.visMethSelector.UseVisualStyleBackColor = true;
            this.visMethSelector.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.methodGrid.AutoSize = true;
            this.methodGrid.Location = new System.Drawing.Point(7, 43);
            this.methodGrid.Name = "methodGrid";
            this.methodGrid.Size = new System.Drawing.Size(111, 17);
            this.methodGrid.TabIndex = 2;
            this.methodGrid.Text = "Show method grid";
            this.toolTip.SetToolTip(this.methodGrid, "Displays all leads together in a single grid");
            this.methodGrid.UseVisualStyleBackColor = true;
            this.methodGrid.CheckedChanged += new System.EventHandler(this.methodGrid_CheckedChanged);
            this.showCallings.AutoSize = true;
            this.showCallings.Location = new System.Drawing.Point(140, 43);
            this.showCallings.Name = "showCallings";
            this.showCallings.Size = new System.Drawing.Size(91, 17);
            this.showCallings.TabIndex = 3;
            this.showCallings.Text = "Show callings";
            this.toolTip.SetToolTip(this.showCallings, "Displays the bobs and singles in the method drawing");
            this.showCallings.UseVisualStyleBackColor = true;
            this.showCallings.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.showTreble.AutoSize = true;
            this.showTreble.Location = new System.Drawing.Point(7, 20);
            this.showTreble.Name = "showTreble";
            this.showTreble.Size = new System.Drawing.Size(82, 17);
            this.showTreble.TabIndex = 0;
            this.showTreble.Text = "Show treble";
            this.toolTip.SetToolTip(this.showTreble, "Shows the treble when drawing method lines");
            this.showTreble.UseVisualStyleBackColor = true;
            this.showTreble.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            methodPealUIGrp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            methodPealUIGrp.Controls.Add(this.importNewMethod);
            methodPealUIGrp.Controls.Add(this.createNewMethod);
            methodPealUIGrp.Location = new System.Drawing.Point(6, 195);
            methodPealUIGrp.Name = "methodPealUIGrp";
            methodPealUIGrp.Size = new System.Drawing.Size(280, 45);
            methodPealUIGrp.TabIndex = 2;
            methodPealUIGrp.TabStop = false;
            methodPealUIGrp.Text = "Missing methods in peals";
            this.importNewMethod.AutoSize = true;
            this.importNewMethod.Location = new System.Drawing.Point(140, 20);
            this.importNewMethod.Name = "importNewMethod";
            this.importNewMethod.Size = new System.Drawing.Size(129, 17);
            this.importNewMethod.TabIndex = 1;
            this.importNewMethod.Text = "Import missing method";
            this.toolTip.SetToolTip(this.importNewMethod, "When creating a new peal, if the method doesn\'t exist, Import one from the Centr" +
        "al Council collection.");
            this.importNewMethod.UseVisualStyleBackColor = true;
            this.importNewMethod.CheckedChanged += new System.EventHandler(this.ChangedWindowsSetting);
            this.createNewMethod.AutoSize = true;
            this.createNewMethod.Location = new System.Drawing.Point(7, 20);
            this.createNewMethod.Name = "createNewMethod";
            this.createNewMethod.Size = new System.Drawing.Size(117, 17);
            this.createNewMethod.TabIndex = 0;
            this.createNewMethod.Text = "Create new method";
            this.toolTip.SetToolTip(this.createNewMethod, "When creating a new peal, if the method doesn\'t exist, Automatically create a new" +
        " one.");
            this.createNewMethod.UseVisualStyleBackColor = true;
            this.createNewMethod.CheckedChanged += new System.EventHandler(this.ChangedWindowsSetting);
            printPreviewGrp.Controls.Add(this.printPreview);
            printPreviewGrp.Location = new System.Drawing.Point(6, 55);
            printPreviewGrp.Name = "printPreviewGrp";
            printPreviewGrp.Size = new System.Drawing.Size(280, 48);
            printPreviewGrp.TabIndex = 2;
            printPreviewGrp.TabStop = false;
            printPreviewGrp.Text = "Printing";
            this.printPreview.AutoSize = true;
            this.printPreview.Location = new System.Drawing.Point(7, 20);
            this.printPreview.Name = "printPreview";
            this.printPreview.Size = new System.Drawing.Size(109, 17);
            this.printPreview.TabIndex = 1;
            this.printPreview.Text = "Use Print preview";
            this.toolTip.SetToolTip(this.printPreview, "Before printing display the print preview dialog.");
            this.printPreview.UseVisualStyleBackColor = true;
            this.printPreview.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            printFormatGroup.Controls.Add(this.printSurnameFirst);
            printFormatGroup.Controls.Add(this.pealBoardFormat);
            printFormatGroup.Controls.Add(this.rwFormat);
            printFormatGroup.Location = new System.Drawing.Point(6, 55);
            printFormatGroup.Name = "printFormatGroup";
            printFormatGroup.Size = new System.Drawing.Size(279, 68);
            printFormatGroup.TabIndex = 4;
            printFormatGroup.TabStop = false;
            printFormatGroup.Text = "Print format";
            this.printSurnameFirst.AutoSize = true;
            this.printSurnameFirst.Location = new System.Drawing.Point(6, 43);
            this.printSurnameFirst.Name = "printSurnameFirst";
            this.printSurnameFirst.Size = new System.Drawing.Size(143, 17);
            this.printSurnameFirst.TabIndex = 2;
            this.printSurnameFirst.Text = "Print ringers surname first";
            this.toolTip.SetToolTip(this.printSurnameFirst, "Print ringers names, surname first.");
            this.printSurnameFirst.UseVisualStyleBackColor = true;
            this.printSurnameFirst.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.pealBoardFormat.AutoSize = true;
            this.pealBoardFormat.Location = new System.Drawing.Point(139, 19);
            this.pealBoardFormat.Name = "pealBoardFormat";
            this.pealBoardFormat.Size = new System.Drawing.Size(76, 17);
            this.pealBoardFormat.TabIndex = 1;
            this.pealBoardFormat.TabStop = true;
            this.pealBoardFormat.Text = "Peal board";
            this.pealBoardFormat.UseVisualStyleBackColor = true;
            this.pealBoardFormat.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.rwFormat.AutoSize = true;
            this.rwFormat.Location = new System.Drawing.Point(6, 19);
            this.rwFormat.Name = "rwFormat";
            this.rwFormat.Size = new System.Drawing.Size(89, 17);
            this.rwFormat.TabIndex = 0;
            this.rwFormat.TabStop = true;
            this.rwFormat.Text = "Ringing world";
            this.rwFormat.UseVisualStyleBackColor = true;
            this.rwFormat.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            databaseTypeGroup.Controls.Add(this.quarterPeals);
            databaseTypeGroup.Controls.Add(this.fullPeals);
            databaseTypeGroup.Location = new System.Drawing.Point(6, 110);
            databaseTypeGroup.Name = "databaseTypeGroup";
            databaseTypeGroup.Size = new System.Drawing.Size(280, 49);
            databaseTypeGroup.TabIndex = 3;
            databaseTypeGroup.TabStop = false;
            databaseTypeGroup.Text = "Database type";
            this.quarterPeals.AutoSize = true;
            this.quarterPeals.Location = new System.Drawing.Point(143, 20);
            this.quarterPeals.Name = "quarterPeals";
            this.quarterPeals.Size = new System.Drawing.Size(88, 17);
            this.quarterPeals.TabIndex = 2;
            this.quarterPeals.TabStop = true;
            this.quarterPeals.Text = "Quarter peals";
            this.quarterPeals.UseVisualStyleBackColor = true;
            this.fullPeals.AutoSize = true;
            this.fullPeals.Location = new System.Drawing.Point(7, 20);
            this.fullPeals.Name = "fullPeals";
            this.fullPeals.Size = new System.Drawing.Size(69, 17);
            this.fullPeals.TabIndex = 1;
            this.fullPeals.TabStop = true;
            this.fullPeals.Text = "Full peals";
            this.fullPeals.UseVisualStyleBackColor = true;
            this.fullPeals.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            methodLineTypeGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            methodLineTypeGroup.Controls.Add(this.longLine);
            methodLineTypeGroup.Controls.Add(this.normalLine);
            methodLineTypeGroup.Controls.Add(this.allBells);
            methodLineTypeGroup.Location = new System.Drawing.Point(6, 6);
            methodLineTypeGroup.Name = "methodLineTypeGroup";
            methodLineTypeGroup.Size = new System.Drawing.Size(280, 91);
            methodLineTypeGroup.TabIndex = 0;
            methodLineTypeGroup.TabStop = false;
            methodLineTypeGroup.Text = "Method line type";
            this.longLine.AutoSize = true;
            this.longLine.Location = new System.Drawing.Point(7, 43);
            this.longLine.Name = "longLine";
            this.longLine.Size = new System.Drawing.Size(87, 17);
            this.longLine.TabIndex = 1;
            this.longLine.Text = "One long line";
            this.toolTip.SetToolTip(this.longLine, "Shows the method line as one long continious line, not seperated into leads.");
            this.longLine.UseVisualStyleBackColor = true;
            this.longLine.CheckedChanged += new System.EventHandler(this.longLine_CheckedChanged);
            this.normalLine.AutoSize = true;
            this.normalLine.Checked = true;
            this.normalLine.Location = new System.Drawing.Point(7, 20);
            this.normalLine.Name = "normalLine";
            this.normalLine.Size = new System.Drawing.Size(77, 17);
            this.normalLine.TabIndex = 0;
            this.normalLine.TabStop = true;
            this.normalLine.Text = "Normal line";
            this.toolTip.SetToolTip(this.normalLine, "Shows the method as a series of blue lines, one per lead.");
            this.normalLine.UseVisualStyleBackColor = true;
            this.normalLine.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.allBells.AutoSize = true;
            this.allBells.Location = new System.Drawing.Point(7, 66);
            this.allBells.Name = "allBells";
            this.allBells.Size = new System.Drawing.Size(89, 17);
            this.allBells.TabIndex = 2;
            this.allBells.Text = "Show all bells";
            this.toolTip.SetToolTip(this.allBells, "Shows the full method grid seperated into leads.");
            this.allBells.UseVisualStyleBackColor = true;
            this.allBells.CheckedChanged += new System.EventHandler(this.allBells_CheckedChanged);
            databaseGrp.Controls.Add(this.allowErrors);
            databaseGrp.Location = new System.Drawing.Point(6, 6);
            databaseGrp.Name = "databaseGrp";
            databaseGrp.Size = new System.Drawing.Size(279, 43);
            databaseGrp.TabIndex = 3;
            databaseGrp.TabStop = false;
            databaseGrp.Text = "Database";
            this.allowErrors.AutoSize = true;
            this.allowErrors.Location = new System.Drawing.Point(6, 19);
            this.allowErrors.Name = "allowErrors";
            this.allowErrors.Size = new System.Drawing.Size(228, 17);
            this.allowErrors.TabIndex = 0;
            this.allowErrors.Text = "Allow performances with errors to be saved";
            this.toolTip.SetToolTip(this.allowErrors, "When saving peals is errors are detected, warn but don\\'t prevent save.");
            this.allowErrors.UseVisualStyleBackColor = true;
            this.allowErrors.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelBtn.Location = new System.Drawing.Point(228, 298);
            cancelBtn.Name = "cancelBtn";
            cancelBtn.Size = new System.Drawing.Size(75, 23);
            cancelBtn.TabIndex = 3;
            cancelBtn.Text = "&Cancel";
            cancelBtn.UseVisualStyleBackColor = true;
            cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            masterLayoutPanel.SetColumnSpan(settingsTabCtrl, 3);
            settingsTabCtrl.Controls.Add(generalPage);
            settingsTabCtrl.Controls.Add(pealsPage);
            settingsTabCtrl.Controls.Add(towersPage);
            settingsTabCtrl.Controls.Add(ringersPage);
            settingsTabCtrl.Controls.Add(methodsPage);
            settingsTabCtrl.Controls.Add(mapPage);
            settingsTabCtrl.Controls.Add(warningsPage);
            settingsTabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            settingsTabCtrl.Location = new System.Drawing.Point(3, 3);
            settingsTabCtrl.Multiline = true;
            settingsTabCtrl.Name = "settingsTabCtrl";
            settingsTabCtrl.SelectedIndex = 0;
            settingsTabCtrl.Size = new System.Drawing.Size(300, 289);
            settingsTabCtrl.TabIndex = 0;
            generalPage.Controls.Add(this.websitesBtn);
            generalPage.Controls.Add(this.exportToXmlIncludesIds);
            generalPage.Controls.Add(databaseTypeGroup);
            generalPage.Controls.Add(reorderGrp);
            generalPage.Controls.Add(printPreviewGrp);
            generalPage.Controls.Add(this.disablePerformance);
            generalPage.Location = new System.Drawing.Point(4, 40);
            generalPage.Name = "generalPage";
            generalPage.Padding = new System.Windows.Forms.Padding(3);
            generalPage.Size = new System.Drawing.Size(292, 245);
            generalPage.TabIndex = 0;
            generalPage.Text = "General";
            generalPage.UseVisualStyleBackColor = true;
            this.websitesBtn.AutoSize = true;
            this.websitesBtn.Location = new System.Drawing.Point(200, 217);
            this.websitesBtn.Margin = new System.Windows.Forms.Padding(12, 3, 12, 12);
            this.websitesBtn.Name = "websitesBtn";
            this.websitesBtn.Size = new System.Drawing.Size(80, 23);
            this.websitesBtn.TabIndex = 6;
            this.websitesBtn.Text = "&Website links";
            this.websitesBtn.UseVisualStyleBackColor = true;
            this.websitesBtn.Click += new System.EventHandler(this.websitesBtn_Click);
            this.exportToXmlIncludesIds.AutoSize = true;
            this.exportToXmlIncludesIds.Location = new System.Drawing.Point(7, 187);
            this.exportToXmlIncludesIds.Name = "exportToXmlIncludesIds";
            this.exportToXmlIncludesIds.Size = new System.Drawing.Size(184, 17);
            this.exportToXmlIncludesIds.TabIndex = 5;
            this.exportToXmlIncludesIds.Text = "On export to xml include Duco ids";
            this.toolTip.SetToolTip(this.exportToXmlIncludesIds, "When saving a database as an XML, include all duco ids and objects. It can be help" +
        "ful to disable all this extra info, for example: when generating exports for com" +
        "parisions.");
            this.exportToXmlIncludesIds.UseVisualStyleBackColor = true;
            this.exportToXmlIncludesIds.CheckedChanged += new System.EventHandler(this.ChangedWindowsSetting);
            this.disablePerformance.AutoSize = true;
            this.disablePerformance.Location = new System.Drawing.Point(7, 164);
            this.disablePerformance.Name = "disablePerformance";
            this.disablePerformance.Size = new System.Drawing.Size(190, 17);
            this.disablePerformance.TabIndex = 4;
            this.disablePerformance.Text = "Slow computer or Large databases";
            this.toolTip.SetToolTip(this.disablePerformance, "Disable some features which require faster computers. Enable this if Duco is slow" +
        " at some operations.");
            this.disablePerformance.UseVisualStyleBackColor = true;
            this.disablePerformance.CheckedChanged += new System.EventHandler(this.ChangedWindowsSetting);
            pealsPage.Controls.Add(printFormatGroup);
            pealsPage.Controls.Add(databaseGrp);
            pealsPage.Location = new System.Drawing.Point(4, 40);
            pealsPage.Name = "pealsPage";
            pealsPage.Padding = new System.Windows.Forms.Padding(3);
            pealsPage.Size = new System.Drawing.Size(292, 245);
            pealsPage.TabIndex = 1;
            pealsPage.Text = "Performances";
            pealsPage.UseVisualStyleBackColor = true;
            towersPage.Controls.Add(doveTowerSettingsGrp);
            towersPage.Controls.Add(this.keepTowersWithDate);
            towersPage.Location = new System.Drawing.Point(4, 40);
            towersPage.Name = "towersPage";
            towersPage.Padding = new System.Windows.Forms.Padding(3);
            towersPage.Size = new System.Drawing.Size(292, 245);
            towersPage.TabIndex = 2;
            towersPage.Text = "Towers";
            towersPage.UseVisualStyleBackColor = true;
            this.keepTowersWithDate.AutoSize = true;
            this.keepTowersWithDate.Location = new System.Drawing.Point(6, 57);
            this.keepTowersWithDate.Name = "keepTowersWithDate";
            this.keepTowersWithDate.Size = new System.Drawing.Size(174, 17);
            this.keepTowersWithDate.TabIndex = 2;
            this.keepTowersWithDate.Text = "Save towers with first rung date";
            this.toolTip.SetToolTip(this.keepTowersWithDate, "Delete unused dialog should not delete towers which haven\'t been pealed, but have" +
        " a first rung date set.");
            this.keepTowersWithDate.UseVisualStyleBackColor = true;
            this.keepTowersWithDate.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            ringersPage.Controls.Add(ringersSettingsGrp);
            ringersPage.Location = new System.Drawing.Point(4, 40);
            ringersPage.Name = "ringersPage";
            ringersPage.Padding = new System.Windows.Forms.Padding(3);
            ringersPage.Size = new System.Drawing.Size(292, 245);
            ringersPage.TabIndex = 3;
            ringersPage.Text = "Ringers";
            ringersPage.UseVisualStyleBackColor = true;
            methodsPage.Controls.Add(methodLineTypeGroup);
            methodsPage.Controls.Add(methodOptionsBox);
            methodsPage.Controls.Add(methodPealUIGrp);
            methodsPage.Location = new System.Drawing.Point(4, 40);
            methodsPage.Name = "methodsPage";
            methodsPage.Padding = new System.Windows.Forms.Padding(3);
            methodsPage.Size = new System.Drawing.Size(292, 245);
            methodsPage.TabIndex = 4;
            methodsPage.Text = "Methods";
            methodsPage.UseVisualStyleBackColor = true;
            mapPage.Controls.Add(this.mapBoxKey);
            mapPage.Controls.Add(label2);
            mapPage.Location = new System.Drawing.Point(4, 40);
            mapPage.Name = "mapPage";
            mapPage.Padding = new System.Windows.Forms.Padding(3);
            mapPage.Size = new System.Drawing.Size(292, 245);
            mapPage.TabIndex = 5;
            mapPage.Text = "Maps";
            mapPage.UseVisualStyleBackColor = true;
            this.mapBoxKey.Location = new System.Drawing.Point(5, 27);
            this.mapBoxKey.Multiline = true;
            this.mapBoxKey.Name = "mapBoxKey";
            this.mapBoxKey.Size = new System.Drawing.Size(276, 55);
            this.mapBoxKey.TabIndex = 4;
            this.mapBoxKey.TextChanged += new System.EventHandler(this.mapBoxKey_TextChanged);
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 11);
            label2.Name = "mapBoxLabel";
            label2.Size = new System.Drawing.Size(68, 13);
            label2.TabIndex = 3;
            label2.Text = "Map box key";
            warningsPage.Controls.Add(this.ignoreMissingTime);
            warningsPage.Controls.Add(this.missingCallingNotation);
            warningsPage.Controls.Add(this.seriesMissingWarning);
            warningsPage.Controls.Add(this.missingAssociationsWarning);
            warningsPage.Controls.Add(this.warningsDescriptionLbl);
            warningsPage.Location = new System.Drawing.Point(4, 40);
            warningsPage.Name = "warningsPage";
            warningsPage.Padding = new System.Windows.Forms.Padding(3);
            warningsPage.Size = new System.Drawing.Size(292, 245);
            warningsPage.TabIndex = 6;
            warningsPage.Text = "Warnings";
            warningsPage.UseVisualStyleBackColor = true;
            this.ignoreMissingTime.AutoSize = true;
            this.ignoreMissingTime.Location = new System.Drawing.Point(7, 115);
            this.ignoreMissingTime.Name = "ignoreMissingTime";
            this.ignoreMissingTime.Size = new System.Drawing.Size(115, 17);
            this.ignoreMissingTime.TabIndex = 4;
            this.ignoreMissingTime.Text = "Ignore missing time";
            this.ignoreMissingTime.UseVisualStyleBackColor = true;
            this.ignoreMissingTime.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.missingCallingNotation.AutoSize = true;
            this.missingCallingNotation.Location = new System.Drawing.Point(7, 92);
            this.missingCallingNotation.Name = "missingCallingNotation";
            this.missingCallingNotation.Size = new System.Drawing.Size(164, 17);
            this.missingCallingNotation.TabIndex = 3;
            this.missingCallingNotation.Text = "Missing calling place notation";
            this.missingCallingNotation.UseVisualStyleBackColor = true;
            this.missingCallingNotation.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.seriesMissingWarning.AutoSize = true;
            this.seriesMissingWarning.Location = new System.Drawing.Point(7, 68);
            this.seriesMissingWarning.Name = "seriesMissingWarning";
            this.seriesMissingWarning.Size = new System.Drawing.Size(113, 17);
            this.seriesMissingWarning.TabIndex = 2;
            this.seriesMissingWarning.Text = "Add method series";
            this.seriesMissingWarning.UseVisualStyleBackColor = true;
            this.seriesMissingWarning.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.missingAssociationsWarning.AutoSize = true;
            this.missingAssociationsWarning.Location = new System.Drawing.Point(7, 44);
            this.missingAssociationsWarning.Name = "missingAssociationsWarning";
            this.missingAssociationsWarning.Size = new System.Drawing.Size(122, 17);
            this.missingAssociationsWarning.TabIndex = 1;
            this.missingAssociationsWarning.Text = "Missing associations";
            this.missingAssociationsWarning.UseVisualStyleBackColor = true;
            this.missingAssociationsWarning.CheckedChanged += new System.EventHandler(this.ChangedDatabaseSetting);
            this.warningsDescriptionLbl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.warningsDescriptionLbl.Location = new System.Drawing.Point(6, 6);
            this.warningsDescriptionLbl.Multiline = true;
            this.warningsDescriptionLbl.Name = "warningsDescriptionLbl";
            this.warningsDescriptionLbl.Size = new System.Drawing.Size(281, 31);
            this.warningsDescriptionLbl.TabIndex = 0;
            this.warningsDescriptionLbl.Text = "If any of the validation warnings annoy you, turn them off here. Let me know whic" +
        "h you\'d like to be able to disable.";
            masterLayoutPanel.ColumnCount = 3;
            masterLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            masterLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            masterLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            masterLayoutPanel.Controls.Add(cancelBtn, 2, 1);
            masterLayoutPanel.Controls.Add(settingsTabCtrl, 0, 0);
            masterLayoutPanel.Controls.Add(this.saveBtn, 1, 1);
            masterLayoutPanel.Controls.Add(this.resetBtn, 0, 1);
            masterLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            masterLayoutPanel.Location = new System.Drawing.Point(0, 0);
            masterLayoutPanel.Name = "masterLayoutPanel";
            masterLayoutPanel.RowCount = 2;
            masterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            masterLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            masterLayoutPanel.Size = new System.Drawing.Size(306, 324);
            masterLayoutPanel.TabIndex = 4;
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.Enabled = false;
            this.saveBtn.Location = new System.Drawing.Point(147, 298);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.TabIndex = 2;
            this.saveBtn.Text = "&Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            this.resetBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.resetBtn.Location = new System.Drawing.Point(66, 298);
            this.resetBtn.Name = "resetBtn";
            this.resetBtn.Size = new System.Drawing.Size(75, 23);
            this.resetBtn.TabIndex = 1;
            this.resetBtn.Text = "&Reset";
            this.resetBtn.UseVisualStyleBackColor = true;
            this.resetBtn.Click += new System.EventHandler(this.resetBtn_Click);
            this.pealsCoUkTowerLbl.Location = new System.Drawing.Point(0, 0);
            this.pealsCoUkTowerLbl.Name = "pealsCoUkTowerLbl";
            this.pealsCoUkTowerLbl.Size = new System.Drawing.Size(100, 23);
            this.pealsCoUkTowerLbl.TabIndex = 0;
            this.AcceptButton = this.saveBtn;
            System.Drawing.SizeF scaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleDimensions = scaleDimensions;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = cancelBtn;
            System.Drawing.Size size = new System.Drawing.Size(306, 324);
            this.ClientSize = size;
            this.Controls.Add(masterLayoutPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsUI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Database Preferences";
            this.Load += new System.EventHandler(this.SettingsUI_Load);
            ringersSettingsGrp.ResumeLayout(false);
            ringersSettingsGrp.PerformLayout();
            doveTowerSettingsGrp.ResumeLayout(false);
            doveTowerSettingsGrp.PerformLayout();
            reorderGrp.ResumeLayout(false);
            reorderGrp.PerformLayout();
            methodOptionsBox.ResumeLayout(false);
            methodOptionsBox.PerformLayout();
            methodPealUIGrp.ResumeLayout(false);
            methodPealUIGrp.PerformLayout();
            printPreviewGrp.ResumeLayout(false);
            printPreviewGrp.PerformLayout();
            printFormatGroup.ResumeLayout(false);
            printFormatGroup.PerformLayout();
            databaseTypeGroup.ResumeLayout(false);
            databaseTypeGroup.PerformLayout();
            methodLineTypeGroup.ResumeLayout(false);
            methodLineTypeGroup.PerformLayout();
            databaseGrp.ResumeLayout(false);
            databaseGrp.PerformLayout();
            settingsTabCtrl.ResumeLayout(false);
            generalPage.ResumeLayout(false);
            generalPage.PerformLayout();
            pealsPage.ResumeLayout(false);
            towersPage.ResumeLayout(false);
            towersPage.PerformLayout();
            ringersPage.ResumeLayout(false);
            methodsPage.ResumeLayout(false);
            mapPage.ResumeLayout(false);
            mapPage.PerformLayout();
            warningsPage.ResumeLayout(false);
            warningsPage.PerformLayout();
            masterLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // The base dispose sits in finally so the form itself is released even when
                // disposing the components or ringer cache throws.
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // When disposing is false, the components and ringer cache are left untouched and
                // only the base form runs its own dispose.
                base.Dispose(false);
            }
        }
#endregion
    }
}
