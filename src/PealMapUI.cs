using CefSharp;
using CefSharp.WinForms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DucoUI
{
    public partial class PealMapUI : Form
    {

        private ChromiumWebBrowser chromeBrowser;
        DatabaseManager database;
        private ValueType startDate;
        private ValueType endDate;

        protected void PealMapUI_Load(object sender, EventArgs e)
        {
            DatabaseGenUtils.GetAlCountyOptions(countySelector, database);
            Icon = SystemDefaultIcon.DefaultSystemIcon();

            // When the config has a filter set and FilterSet(0) holds, only locations with more
            // than one performance start out shown.
            if (database.Config().FilterSet() &&
                database.Config().FilterSet(0))
            {
                zeroPerformances.Checked = false;
                onePerformance.Checked = false;
                moreThanOnePerformance.Checked = true;
            }
            else
            {
                // Locations with zero are shown by default only when there are fewer than 100
                // towers.
                zeroPerformances.Checked = (database.Database().TowersDatabase().NumberOfObjects() < 100);
                onePerformance.Checked = true;
                moreThanOnePerformance.Checked = true;
            }
            combineLinked.Visible = database.Settings().ShowLinked();
            GoToMap();
        }

        protected void InitializeCEFSharp()
        {            
            chromeBrowser = new ChromiumWebBrowser();
            // Row 2 is the 100% row, so the browser takes the space below the settings, spanning
            // all four columns.
            this.layoutPanel.Controls.Add(this.chromeBrowser, 0, 2);
            this.layoutPanel.SetColumnSpan(this.chromeBrowser, 4);
            this.layoutPanel.SetRowSpan(this.chromeBrowser, 1);
            this.chromeBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chromeBrowser.Location = new System.Drawing.Point(3, 50);
            this.chromeBrowser.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.chromeBrowser.Name = "chromeBrowser";
            this.chromeBrowser.TabIndex = 5;
        }

        protected void setting_CheckedChanged(object sender, EventArgs e)
        {
            // With useFelstead checked, the performance-count boxes are disabled.
            zeroPerformances.Enabled = !useFelstead.Checked;
            onePerformance.Enabled = !useFelstead.Checked;
            moreThanOnePerformance.Enabled = !useFelstead.Checked;
            GoToMap();
        }

        protected void resetDatesBtn_Click(object sender, EventArgs e)
        {
            // Both dates are filled in by the database through ref before the range check.
            database.GetDateRange(ref startDate, ref endDate);
            CheckDateRange();
        }
    }
}
