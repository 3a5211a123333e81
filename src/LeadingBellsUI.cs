/*
 * Counts, per bell, the performances a ringer rang: the constructor keeps the database and the
 * ringer's number, and Load walks each of that ringer's performances, counts each of its bells
 * once, and fills the grid in bell order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>The bells a ringer has rung, as ringer or strapper, and in how many performances each.</summary>
    public class LeadingBellsUI : Form
    {
        private readonly DatabaseManager database;
        private readonly uint ringerId;
        private DataGridView bellsData;

        unsafe public LeadingBellsUI(DatabaseManager theDatabase, ObjectId* newRingerId)
        {
            database = theDatabase;
            // Only the number is kept, so the caller's id need not outlive the constructor.
            ringerId = newRingerId->objectId;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            bellsData = new DataGridView();
            bellsData.Name = "bellsData";
            bellsData.Dock = DockStyle.Fill;
            bellsData.ReadOnly = true;
            bellsData.AllowUserToAddRows = false;
            bellsData.AllowUserToDeleteRows = false;
            bellsData.RowHeadersVisible = false;
            bellsData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            bellsData.Columns.Add("bell", "Bell");
            bellsData.Columns.Add("count", database.PerformanceString(true) + "s");
            Controls.Add(bellsData);
            ClientSize = new System.Drawing.Size(240, 260);
            Name = "LeadingBellsUI";
            Load += LeadingBellsUI_Load;
        }

        unsafe private void LeadingBellsUI_Load(object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            ObjectId id = new ObjectId(ringerId);
            Text = "Leading bells - " + database.RingerName(&id, null);
            SortedDictionary<uint, int> counts = new SortedDictionary<uint, int>();
            foreach (PealData peal in database.Database()->Data.PerformancesOf(ringerId))
            {
                // The set keeps a bell counted once per performance even when several entries
                // there match the ringer.
                foreach (uint bell in new SortedSet<uint>(peal.ringers.FindAll(ringer => ringer.Rang(ringerId)).ConvertAll(ringer => ringer.bell)))
                {
                    int count;
                    // TryGetValue leaves count at 0 for a new bell, so its first performance
                    // stores 1.
                    counts.TryGetValue(bell, out count);
                    counts[bell] = count + 1;
                }
            }
            foreach (KeyValuePair<uint, int> bell in counts)
            {
                bellsData.Rows.Add(bell.Key, bell.Value);
            }
        }
    }
}
