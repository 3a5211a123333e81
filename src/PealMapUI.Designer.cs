using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DucoUI
{
    partial class PealMapUI
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.statusLabel = new ToolStripStatusLabel();
            this.combineLinked = new CheckBox();
            this.europeOnly = new CheckBox();
            this.countySelector = new ComboBox();
            this.startDateLabel = new Label();
            this.endDateLabel = new Label();
            this.useFelstead = new CheckBox();
            this.zeroPerformances = new CheckBox();
            this.moreThanOnePerformance = new CheckBox();
            this.onePerformance = new CheckBox();
            this.toolTip1 = new ToolTip(this.components);
            this.urlBtn = new Button();
            this.layoutPanel = new TableLayoutPanel();
            StatusStrip statusStrip1 = new StatusStrip();
            GroupBox settingsBox = new GroupBox();
            GroupBox countyGroup = new GroupBox();
            GroupBox startGroupBox = new GroupBox();
            Button startDateUpBtn = new Button();
            Button startDateDownBtn = new Button();
            GroupBox endGroupBox = new GroupBox();
            Button endDateUpBtn = new Button();
            Button endDateDownBtn = new Button();
            Button resetDatesBtn = new Button();
            GroupBox performanceSettingsGroups = new GroupBox();
            statusStrip1.SuspendLayout();
            settingsBox.SuspendLayout();
            countyGroup.SuspendLayout();
            startGroupBox.SuspendLayout();
            endGroupBox.SuspendLayout();
            performanceSettingsGroups.SuspendLayout();
            this.layoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.statusLabel});
            statusStrip1.Location = new Point(0, 595);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(870, 22);
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(855, 17);
            this.statusLabel.Spring = true;
            this.statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // settingsBox
            // 
            settingsBox.AutoSize = true;
            settingsBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            settingsBox.Controls.Add(this.combineLinked);
            settingsBox.Controls.Add(this.europeOnly);
            settingsBox.Dock = DockStyle.Fill;
            settingsBox.Location = new Point(3, 3);
            settingsBox.Name = "settingsBox";
            settingsBox.Size = new Size(200, 71);
            settingsBox.TabIndex = 6;
            settingsBox.TabStop = false;
            settingsBox.Text = "Settings";
            // 
            // combineLinked
            // 
            this.combineLinked.AutoSize = true;
            this.combineLinked.Checked = true;
            this.combineLinked.CheckState = CheckState.Checked;
            this.combineLinked.Location = new Point(6, 38);
            this.combineLinked.Margin = new Padding(3, 3, 3, 0);
            this.combineLinked.Name = "combineLinked";
            this.combineLinked.Size = new Size(98, 17);
            this.combineLinked.TabIndex = 5;
            this.combineLinked.Text = "Combine linked";
            this.toolTip1.SetToolTip(this.combineLinked, "Combine linked towers, so long as they dont have explicit different locations");
            this.combineLinked.UseVisualStyleBackColor = true;
            this.combineLinked.CheckedChanged += new EventHandler(this.setting_CheckedChanged);
            // 
            // europeOnly
            // 
            this.europeOnly.AutoSize = true;
            this.europeOnly.Location = new Point(6, 18);
            this.europeOnly.Margin = new Padding(3, 3, 3, 0);
            this.europeOnly.Name = "europeOnly";
            this.europeOnly.Size = new Size(82, 17);
            this.europeOnly.TabIndex = 4;
            this.europeOnly.Text = "Europe only";
            this.europeOnly.UseVisualStyleBackColor = true;
            this.europeOnly.CheckedChanged += new EventHandler(this.setting_CheckedChanged);
            // 
            // countyGroup
            // 
            countyGroup.AutoSize = true;
            countyGroup.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.layoutPanel.SetColumnSpan(countyGroup, 2);
            countyGroup.Controls.Add(this.countySelector);
            countyGroup.Dock = DockStyle.Fill;
            countyGroup.Location = new Point(325, 3);
            countyGroup.Name = "countyGroup";
            countyGroup.Size = new Size(542, 71);
            countyGroup.TabIndex = 7;
            countyGroup.TabStop = false;
            countyGroup.Text = "County";
            // 
            // countySelector
            // 
            this.countySelector.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.countySelector.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.countySelector.Dock = DockStyle.Fill;
            this.countySelector.FormattingEnabled = true;
            this.countySelector.Location = new Point(3, 16);
            this.countySelector.Margin = new Padding(20, 10, 20, 0);
            this.countySelector.Name = "countySelector";
            this.countySelector.Size = new Size(536, 21);
            this.countySelector.TabIndex = 0;
            this.toolTip1.SetToolTip(this.countySelector, "Select a county to limit results to");
            this.countySelector.SelectedIndexChanged += new EventHandler(this.setting_CheckedChanged);
            this.countySelector.TextUpdate += new EventHandler(this.setting_CheckedChanged);
            // 
            // startGroupBox
            // 
            startGroupBox.AutoSize = true;
            startGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            startGroupBox.Controls.Add(this.startDateLabel);
            startGroupBox.Controls.Add(startDateUpBtn);
            startGroupBox.Controls.Add(startDateDownBtn);
            startGroupBox.Dock = DockStyle.Fill;
            startGroupBox.Location = new Point(209, 3);
            startGroupBox.Name = "startGroupBox";
            startGroupBox.Size = new Size(110, 71);
            startGroupBox.TabIndex = 6;
            startGroupBox.TabStop = false;
            startGroupBox.Text = "Start date";
            // 
            // startDateLabel
            // 
            this.startDateLabel.AutoSize = true;
            this.startDateLabel.Location = new Point(71, 19);
            this.startDateLabel.Name = "startDateLabel";
            this.startDateLabel.Size = new Size(33, 13);
            this.startDateLabel.TabIndex = 5;
            this.startDateLabel.Text = "Label";
            // 
            // startDateUpBtn
            // 
            startDateUpBtn.AutoSize = true;
            startDateUpBtn.Location = new Point(35, 15);
            startDateUpBtn.Margin = new Padding(10, 10, 10, 0);
            startDateUpBtn.Name = "startDateUpBtn";
            startDateUpBtn.Size = new Size(23, 23);
            startDateUpBtn.TabIndex = 4;
            startDateUpBtn.Text = ">";
            this.toolTip1.SetToolTip(startDateUpBtn, "Forward one year");
            startDateUpBtn.UseVisualStyleBackColor = true;
            startDateUpBtn.Click += new EventHandler(this.startDateForwardsButton_Click);
            // 
            // startDateDownBtn
            // 
            startDateDownBtn.AutoSize = true;
            startDateDownBtn.Location = new Point(6, 15);
            startDateDownBtn.Margin = new Padding(10, 10, 10, 0);
            startDateDownBtn.Name = "startDateDownBtn";
            startDateDownBtn.Size = new Size(23, 23);
            startDateDownBtn.TabIndex = 3;
            startDateDownBtn.Text = "<";
            this.toolTip1.SetToolTip(startDateDownBtn, "Back one year");
            startDateDownBtn.UseVisualStyleBackColor = true;
            startDateDownBtn.Click += new EventHandler(this.startDateBackButton_Click);
            // 
            // endGroupBox
            // 
            endGroupBox.AutoSize = true;
            endGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            endGroupBox.Controls.Add(this.endDateLabel);
            endGroupBox.Controls.Add(endDateUpBtn);
            endGroupBox.Controls.Add(endDateDownBtn);
            endGroupBox.Dock = DockStyle.Fill;
            endGroupBox.Location = new Point(209, 80);
            endGroupBox.Name = "endGroupBox";
            endGroupBox.Size = new Size(110, 100);
            endGroupBox.TabIndex = 6;
            endGroupBox.TabStop = false;
            endGroupBox.Text = "End date";
            // 
            // endDateLabel
            // 
            this.endDateLabel.AutoSize = true;
            this.endDateLabel.Location = new Point(71, 25);
            this.endDateLabel.Name = "endDateLabel";
            this.endDateLabel.Size = new Size(0, 13);
            this.endDateLabel.TabIndex = 5;
            // 
            // endDateUpBtn
            // 
            endDateUpBtn.AutoSize = true;
            endDateUpBtn.Location = new Point(35, 19);
            endDateUpBtn.Margin = new Padding(10, 10, 10, 0);
            endDateUpBtn.Name = "endDateUpBtn";
            endDateUpBtn.Size = new Size(23, 23);
            endDateUpBtn.TabIndex = 4;
            endDateUpBtn.Text = ">";
            this.toolTip1.SetToolTip(endDateUpBtn, "Forward one year");
            endDateUpBtn.UseVisualStyleBackColor = true;
            endDateUpBtn.Click += new EventHandler(this.endDateForwardsButton_Click);
            // 
            // endDateDownBtn
            // 
            endDateDownBtn.AutoSize = true;
            endDateDownBtn.Location = new Point(6, 19);
            endDateDownBtn.Margin = new Padding(10, 10, 10, 0);
            endDateDownBtn.Name = "endDateDownBtn";
            endDateDownBtn.Size = new Size(23, 23);
            endDateDownBtn.TabIndex = 3;
            endDateDownBtn.Text = "<";
            this.toolTip1.SetToolTip(endDateDownBtn, "Back one year");
            endDateDownBtn.UseVisualStyleBackColor = true;
            endDateDownBtn.Click += new EventHandler(this.endDateBackButton_Click);
            // 
            // resetDatesBtn
            // 
            resetDatesBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            resetDatesBtn.Location = new Point(325, 157);
            resetDatesBtn.Name = "resetDatesBtn";
            resetDatesBtn.Size = new Size(75, 23);
            resetDatesBtn.TabIndex = 9;
            resetDatesBtn.Text = "Reset dates";
            resetDatesBtn.UseVisualStyleBackColor = true;
            resetDatesBtn.Click += new EventHandler(this.resetDatesBtn_Click);
            // 
            // performanceSettingsGroups
            // 
            performanceSettingsGroups.Controls.Add(this.useFelstead);
            performanceSettingsGroups.Controls.Add(this.zeroPerformances);
            performanceSettingsGroups.Controls.Add(this.moreThanOnePerformance);
            performanceSettingsGroups.Controls.Add(this.onePerformance);
            performanceSettingsGroups.Location = new Point(3, 80);
            performanceSettingsGroups.Name = "performanceSettingsGroups";
            performanceSettingsGroups.Size = new Size(200, 100);
            performanceSettingsGroups.TabIndex = 10;
            performanceSettingsGroups.TabStop = false;
            performanceSettingsGroups.Text = "Number of performances";
            // 
            // useFelstead
            // 
            this.useFelstead.AutoSize = true;
            this.useFelstead.Location = new Point(0, 80);
            this.useFelstead.Margin = new Padding(3, 3, 3, 0);
            this.useFelstead.Name = "useFelstead";
            this.useFelstead.Size = new Size(124, 17);
            this.useFelstead.TabIndex = 4;
            this.useFelstead.Text = "Felstead peal counts";
            this.toolTip1.SetToolTip(this.useFelstead, "Use the number of peals on felstead to plot numbers");
            this.useFelstead.UseVisualStyleBackColor = true;
            this.useFelstead.CheckedChanged += new EventHandler(this.setting_CheckedChanged);
            // 
            // zeroPerformances
            // 
            this.zeroPerformances.AutoSize = true;
            this.zeroPerformances.Location = new Point(0, 19);
            this.zeroPerformances.Name = "zeroPerformances";
            this.zeroPerformances.Size = new Size(117, 17);
            this.zeroPerformances.TabIndex = 2;
            this.zeroPerformances.Text = "Locations with zero";
            this.zeroPerformances.UseVisualStyleBackColor = true;
            this.zeroPerformances.CheckedChanged += new EventHandler(this.setting_CheckedChanged);
            // 
            // moreThanOnePerformance
            // 
            this.moreThanOnePerformance.AutoSize = true;
            this.moreThanOnePerformance.Checked = true;
            this.moreThanOnePerformance.CheckState = CheckState.Checked;
            this.moreThanOnePerformance.Location = new Point(0, 61);
            this.moreThanOnePerformance.Margin = new Padding(3, 3, 3, 0);
            this.moreThanOnePerformance.Name = "moreThanOnePerformance";
            this.moreThanOnePerformance.Size = new Size(165, 17);
            this.moreThanOnePerformance.TabIndex = 1;
            this.moreThanOnePerformance.Text = "Locations with more than one";
            this.toolTip1.SetToolTip(this.moreThanOnePerformance, "Only show towers where more than one performance has been rung.");
            this.moreThanOnePerformance.UseVisualStyleBackColor = true;
            this.moreThanOnePerformance.CheckedChanged += new EventHandler(this.setting_CheckedChanged);
            // 
            // onePerformance
            // 
            this.onePerformance.AutoSize = true;
            this.onePerformance.Checked = true;
            this.onePerformance.CheckState = CheckState.Checked;
            this.onePerformance.Location = new Point(0, 40);
            this.onePerformance.Name = "onePerformance";
            this.onePerformance.Size = new Size(151, 17);
            this.onePerformance.TabIndex = 3;
            this.onePerformance.Text = "Locations with exactly one";
            this.toolTip1.SetToolTip(this.onePerformance, "Only show towers where one performance has been rung.");
            this.onePerformance.UseVisualStyleBackColor = true;
            this.onePerformance.CheckedChanged += new EventHandler(this.setting_CheckedChanged);
            // 
            // urlBtn
            // 
            this.urlBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.urlBtn.Location = new Point(792, 157);
            this.urlBtn.Name = "urlBtn";
            this.urlBtn.Size = new Size(75, 23);
            this.urlBtn.TabIndex = 8;
            this.urlBtn.Text = "Open";
            this.toolTip1.SetToolTip(this.urlBtn, "Open in browser");
            this.urlBtn.UseVisualStyleBackColor = true;
            this.urlBtn.Click += new EventHandler(this.urlBtn_Click);
            // 
            // layoutPanel
            // 
            this.layoutPanel.ColumnCount = 4;
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.layoutPanel.ColumnStyles.Add(new ColumnStyle());
            this.layoutPanel.Controls.Add(settingsBox, 0, 0);
            this.layoutPanel.Controls.Add(countyGroup, 2, 0);
            this.layoutPanel.Controls.Add(endGroupBox, 1, 1);
            this.layoutPanel.Controls.Add(startGroupBox, 1, 0);
            this.layoutPanel.Controls.Add(this.urlBtn, 3, 1);
            this.layoutPanel.Controls.Add(resetDatesBtn, 2, 1);
            this.layoutPanel.Controls.Add(performanceSettingsGroups, 0, 1);
            this.layoutPanel.Dock = DockStyle.Fill;
            this.layoutPanel.Location = new Point(0, 0);
            this.layoutPanel.Name = "layoutPanel";
            this.layoutPanel.RowCount = 3;
            this.layoutPanel.RowStyles.Add(new RowStyle());
            this.layoutPanel.RowStyles.Add(new RowStyle());
            this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.layoutPanel.Size = new Size(870, 595);
            this.layoutPanel.TabIndex = 7;
            // 
            // PealMapUI
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(870, 617);
            this.Controls.Add(this.layoutPanel);
            this.Controls.Add(statusStrip1);
            this.Name = "PealMapUI";
            this.Text = "Performance Map";
            this.Load += new EventHandler(this.PealMapUI_Load);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            settingsBox.ResumeLayout(false);
            settingsBox.PerformLayout();
            countyGroup.ResumeLayout(false);
            startGroupBox.ResumeLayout(false);
            startGroupBox.PerformLayout();
            endGroupBox.ResumeLayout(false);
            endGroupBox.PerformLayout();
            performanceSettingsGroups.ResumeLayout(false);
            performanceSettingsGroups.PerformLayout();
            this.layoutPanel.ResumeLayout(false);
            this.layoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private CheckBox zeroPerformances;
        private CheckBox onePerformance;
        private CheckBox moreThanOnePerformance;
        private ToolTip toolTip1;
        private TableLayoutPanel layoutPanel;
        private ComboBox countySelector;
        private Button urlBtn;
        private CheckBox europeOnly;
        private Label endDateLabel;
        private Label startDateLabel;
        private CheckBox combineLinked;
        private CheckBox useFelstead;
        private ToolStripStatusLabel statusLabel;
    }
}
