/*
 * Shows a static map of tower locations in an embedded Chromium browser, with each marker coloured
 * by how many performances fall in a chosen date range. The constructor reads the date range from
 * the database, then CheckDateRange clamps it, updates the date labels and draws the map. Load
 * fills the county list and sets the performance boxes. Every box, county change and date button
 * leads back to GoToMap, which rebuilds the whole map URL each time. startDate and endDate must
 * hold boxed DateTime values, since every use casts them.
 */
using CefSharp;
using CefSharp.WinForms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Duco;
using System.Windows.Forms;

namespace DucoUI
{
    public partial class PealMapUI : Form
    {

        private ChromiumWebBrowser chromeBrowser;
        DatabaseManager database;
        private ValueType startDate;
        private ValueType endDate;

        public PealMapUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            InitializeComponent();
            // The browser has to exist before CheckDateRange runs, because GoToMap loads its URL
            // into chromeBrowser.
            InitializeCEFSharp();
            database.GetDateRange(ref startDate, ref endDate);
            CheckDateRange();
        }

        protected unsafe void PealMapUI_Load(object sender, EventArgs e)
        {
            DatabaseGenUtils.GetAlCountyOptions(countySelector, database);
            Icon = SystemDefaultIcon.DefaultSystemIcon();

            // If the configuration reports both filter conditions, only towers with more than one
            // performance start checked. Otherwise zero-count towers start checked only when the
            // towers database holds fewer than 100 objects. Each assignment that changes a box
            // raises CheckedChanged, which reloads the map before the final call.
            if (database.Config()->FilterSet() &&
                database.Config()->FilterSet(0))
            {
                zeroPerformances.Checked = false;
                onePerformance.Checked = false;
                moreThanOnePerformance.Checked = true;
            }
            else
            {
                zeroPerformances.Checked = (database.Database()->TowersDatabase()->NumberOfObjects() < 100);
                onePerformance.Checked = true;
                moreThanOnePerformance.Checked = true;
            }
            // GoToMap merges linked towers only when this box is both visible and checked, so
            // hiding it turns merging off.
            combineLinked.Visible = database.Settings()->ShowLinked();
            GoToMap();
        }

        /// <summary>
        /// Row 2 is the layout's percent-sized row, so the browser spans all four columns and takes
        /// the remaining height.
        /// </summary>
        protected void InitializeCEFSharp()
        {            
            chromeBrowser = new ChromiumWebBrowser();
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
            // While useFelstead is checked, GoToMap shows every location whatever its count, so
            // the three count filters would have no effect.
            zeroPerformances.Enabled = !useFelstead.Checked;
            onePerformance.Enabled = !useFelstead.Checked;
            moreThanOnePerformance.Enabled = !useFelstead.Checked;
            GoToMap();
        }

        /// <summary>
        /// Loads a map of the located towers that the settings and the county keep, each marked
        /// by its number of performances between the dates: grey none, blue one, red more. A
        /// linked tower with no other position counts with its tower.
        /// </summary>
        protected unsafe void GoToMap()
        {
            RingingDatabaseData data = database.Database()->Data;
            DateTime start = (DateTime)startDate, end = (DateTime)endDate;
            Dictionary<uint, int> counts = new Dictionary<uint, int>();
            foreach (PealData peal in data.Peals.Bodies<PealData>())
            {
                // The range is inclusive and compared against the bounds' dates, so a peal on the
                // end date still counts.
                if (peal.date.Valid() && peal.date.ToDateTime() >= start.Date && peal.date.ToDateTime() <= end.Date)
                    counts[peal.towerId] = (counts.ContainsKey(peal.towerId) ? counts[peal.towerId] : 0) + 1;
            }
            Dictionary<uint, TowerData> plotted = new Dictionary<uint, TowerData>();
            foreach (IntPtr record in data.Towers.Records)
                plotted[((RingingRecord*)record)->objectId.objectId] = (TowerData)((RingingRecord*)record)->Body;
            if (combineLinked.Visible && combineLinked.Checked)
            {
                // This loops over a copy because entries are removed from plotted inside it. For
                // example, tower 7 links to 3 and has no latitude, with 2 peals to tower 3's 5;
                // tower 3 then counts 7 and tower 7 is dropped.
                foreach (KeyValuePair<uint, TowerData> tower in new List<KeyValuePair<uint, TowerData>>(plotted))
                {
                    TowerData linked;
                    if (plotted.TryGetValue(tower.Value.linkedTowerId, out linked) && tower.Key != tower.Value.linkedTowerId &&
                        (double.IsNaN(tower.Value.latitude) || (tower.Value.latitude == linked.latitude && tower.Value.longitude == linked.longitude)))
                    {
                        counts[tower.Value.linkedTowerId] = (counts.ContainsKey(tower.Value.linkedTowerId) ? counts[tower.Value.linkedTowerId] : 0) + (counts.ContainsKey(tower.Key) ? counts[tower.Key] : 0);
                        plotted.Remove(tower.Key);
                    }
                }
            }
            List<string> markers = new List<string>();
            foreach (KeyValuePair<uint, TowerData> tower in plotted)
            {
                int count = counts.ContainsKey(tower.Key) ? counts[tower.Key] : 0;
                TowerData position = tower.Value;
                // The count picks a box: 0 uses zero, 1 uses one, and anything more uses
                // more-than-one.
                bool shown = useFelstead.Checked || (count == 0 ? zeroPerformances.Checked : count == 1 ? onePerformance.Checked : moreThanOnePerformance.Checked);
                if (shown && !double.IsNaN(position.latitude) && !double.IsNaN(position.longitude) &&
                    (countySelector.Text.Trim().Length == 0 || string.Equals(position.county.Trim(), countySelector.Text.Trim(), StringComparison.CurrentCultureIgnoreCase)) &&
                    (!europeOnly.Checked || (position.latitude >= 34 && position.latitude <= 72 && position.longitude >= -25 && position.longitude <= 45)))
                {
                    // Invariant culture keeps the decimal point, and longitude comes first. A
                    // count of 2 at latitude 51.5 and longitude -0.12 gives
                    // "pin-s+dd2222(-0.12,51.5)".
                    markers.Add(string.Format(CultureInfo.InvariantCulture, "pin-s+{0}({1:0.#####},{2:0.#####})", count == 0 ? "999999" : count == 1 ? "3388ff" : "dd2222", position.longitude, position.latitude));
                }
            }
            string address = database.Settings()->Data.Get("MapBoxURL", "https://api.mapbox.com/styles/v1/mapbox/streets-v12/static/");
            // With markers, "/auto" fits the view to them; with none, a fixed centre and zoom is
            // used instead. The access token is URL-escaped.
            chromeBrowser.Load(address + (markers.Count > 0 ? string.Join(",", markers) + "/auto" : "-2,54,4") + "/800x600?access_token=" + Uri.EscapeDataString(database.Config()->Data.Get("MapBoxKey", "")));
            statusLabel.Text = markers.Count + " locations";
        }

        /// <summary>Keeps the start no later than the end, shows both and loads the map for them.</summary>
        protected void CheckDateRange()
        {
            // When the start passes the end, the end is set equal to the start. A start moved past
            // the end pulls the end with it, and an end moved before the start snaps back to the
            // start.
            if ((DateTime)startDate > (DateTime)endDate)
                endDate = startDate;
            startDateLabel.Text = ((DateTime)startDate).ToShortDateString();
            endDateLabel.Text = ((DateTime)endDate).ToShortDateString();
            GoToMap();
        }

        protected void startDateForwardsButton_Click(object sender, EventArgs e) => MoveDate(ref startDate, 1);

        protected void startDateBackButton_Click(object sender, EventArgs e) => MoveDate(ref startDate, -1);

        protected void endDateForwardsButton_Click(object sender, EventArgs e) => MoveDate(ref endDate, 1);

        protected void endDateBackButton_Click(object sender, EventArgs e) => MoveDate(ref endDate, -1);

        private void MoveDate(ref ValueType date, int years)
        {
            // AddYears turns 29 February into 28 February in a year that is not a leap year.
            date = ((DateTime)date).AddYears(years);
            CheckDateRange();
        }

        protected void urlBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // This hands the current map URL, access token included, to the system's default
                // handler. A failure is logged and signalled with a sound rather than thrown.
                System.Diagnostics.Process.Start(chromeBrowser.Address);
            }
            catch (Exception ex)
            {
                DucoUILog.PrintError(ex.Message);
                SoundUtils.PlayErrorSound();
            }
        }

        protected void resetDatesBtn_Click(object sender, EventArgs e)
        {
            database.GetDateRange(ref startDate, ref endDate);
            CheckDateRange();
        }
    }
}
