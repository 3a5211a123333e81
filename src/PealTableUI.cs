/*
 * Lists every performance, in the order data.Peals.Ids gives, one row each with its id, date,
 * association, changes, method, tower, ring, time, conductors and composer. The constructor builds
 * the grid and Populate fills it on Load, looking up names through the database manager.
 * ShowAllPeals opens the window inside the main window when that is an MDI container. A double
 * click on a row opens that performance, taking its id from the first cell.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>
    /// The list of every performance, in id order, with the columns the other performance lists
    /// show; a double click opens the performance.
    /// </summary>
    public unsafe class PealTableUI : Form
    {
        private readonly DatabaseManager database;
        private readonly DataGridView grid;

        public PealTableUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            grid = new DataGridView { Name = "pealsGrid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells };
            foreach (string column in new[] { "Id", "Date", "Association", "Changes", "Method", "Tower", "Ring", "Time", "Conductor", "Composer" })
                grid.Columns.Add(column.ToLower() + "Column", column);
            grid.CellDoubleClick += grid_CellDoubleClick;
            Controls.Add(grid);
            ClientSize = new System.Drawing.Size(800, 450);
            Text = "All " + database.PerformanceString(false) + "s";
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            // Filling waits for Load, when the window first shows.
            Load += (sender, e) => Populate();
        }

        /// <summary>Opens the list of every performance inside the main window.</summary>
        public static void ShowAllPeals(DatabaseManager theDatabase, Form mainForm)
        {
            PealTableUI table = new PealTableUI(theDatabase);
            // Without an MDI container the window opens on its own.
            if (mainForm != null && mainForm.IsMdiContainer)
                table.MdiParent = mainForm;
            table.Show();
        }

        private void Populate()
        {
            RingingDatabaseData data = database.Database()->Data;
            // Clearing first stops a repeated call from doubling the rows.
            grid.Rows.Clear();
            foreach (uint id in data.Peals.Ids)
            {
                PealData peal = (PealData)data.Peals.FindObject(id);
                PerformanceDate date = peal.date;
                // A missing tower gives null, so the tower and ring cells are left empty instead
                // of failing.
                TowerData tower = data.Towers.FindObject(peal.towerId) as TowerData;
                ObjectId methodId = new ObjectId(peal.methodId), associationId = new ObjectId(peal.associationId);
                string conductors = "";
                // Every ringer marked as conductor is listed, separated by ", "; with none, the
                // cell is empty.
                foreach (PealRinger ringer in peal.ringers.Where(ringer => ringer.conductor))
                {
                    ObjectId ringerId = new ObjectId(ringer.ringerId);
                    conductors += (conductors.Length > 0 ? ", " : "") + database.RingerName(&ringerId, &date);
                }
                // The time is minutes shown as h:mm, e.g. 185 gives "3:05", and 0 leaves the cell
                // blank; an invalid date or association also leaves its cell blank.
                grid.Rows.Add(id, date.Valid() ? date.ToDateTime().ToShortDateString() : "", associationId.isValid() ? database.FindAssociationName(&associationId) : "",
                    peal.changes, database.FullName(TObjectType.kMethod, &methodId), tower?.FullName() ?? "", tower?.FindRing(peal.ringId)?.name ?? "",
                    peal.time == 0 ? "" : (peal.time / 60) + ":" + (peal.time % 60).ToString("00"), conductors, peal.composer);
            }
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on the header gives a RowIndex of -1 and is ignored.
            if (e.RowIndex >= 0)
            {
                // Cell 0 holds the uint id that Populate added, so the unboxing cast matches.
                ObjectId id = new ObjectId((uint)grid.Rows[e.RowIndex].Cells[0].Value);
                PealUI.ShowPeal(database, MdiParent, &id);
            }
        }
    }
}
