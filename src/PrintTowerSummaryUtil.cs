/*
 * Prints a one-page summary of one tower from the database. The constructor copies the caller's
 * tower id into an 8-byte block that this object owns. printObject uses that copy to find the
 * tower and its performances, builds label and value pairs, and draws each pair whose value is not
 * blank. Dispose frees the block and sets the pointer to null, so a later printObject call prints
 * nothing.
 */
using Duco;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DucoUI
{
    public class PrintTowerSummaryUtil : PrintUtilBase, IDisposable
    {
        /// <summary>
        /// Bold font used for the labels in the left column.
        /// </summary>
        protected Font smallBoldFont;

        /// <summary>
        /// Owned copy of the tower id. It is null if the allocation returned null, and null again
        /// after ReleaseTowerId.
        /// </summary>
        protected unsafe ObjectId* towerId;


        public unsafe PrintTowerSummaryUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs, ObjectId* newTowerId) : base(theDatabase, 10f, printArgs, false)
        {
            smallBoldFont = new Font("Tahoma", 8f, FontStyle.Bold);
            // The 8-byte block matches the single 64-bit value copied into it below.
            ObjectId* block = (ObjectId*)Module1.@new(8uL);
            bool copied = false;
            // This local shadows the field and is stored into the field only after the try block
            // finishes.
            ObjectId* towerId;
            try
            {
                if (block != null)
                {
                    *(long*)block = *(long*)newTowerId;
                    towerId = block;
                    copied = true;
                }
                else
                {
                    towerId = null;
                    copied = true;
                }
            }
            finally
            {
                // The copied flag is set on both branches, so the block is freed here only if an
                // exception escapes before the copy is stored.
                if (!copied)
                {
                    Module1.delete(block, 8uL);
                }
            }
            this.towerId = towerId;
        }

        /// <summary>
        /// Prints the summary on one page: the tower's details, each ring with its bells' names
        /// and its tenor, and the performances rung there. A tower not found prints nothing.
        /// </summary>
        public override unsafe void printObject(PrintPageEventArgs newArgs, PrinterSettings printSettings)
        {
            // The summary always fits the single page started below.
            newArgs.HasMorePages = false;
            // A null id, an id that is not found, or an object that is not TowerData ends printing
            // with an empty page.
            TowerData tower = towerId == null ? null : database.Database()->towers.Data.FindObject(towerId->objectId) as TowerData;
            if (tower == null)
            {
                return;
            }
            StartPage(tower.FullName(), newArgs, 1);
            ObjectId linkedTower = new ObjectId(tower.linkedTowerId);
            List<PealData> performances = database.Database()->Data.PerformancesIn(towerId->objectId);
            List<KeyValuePair<string, string>> lines = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Also known as", tower.alsoKnownAs),
                new KeyValuePair<string, string>("Bells", tower.noOfBells + (tower.handbell ? " hand bells" : "") + (tower.antiClockwise ? ", anti clockwise" : "")),
                new KeyValuePair<string, string>("Dove reference", tower.doveReference),
                new KeyValuePair<string, string>("Towerbase reference", tower.towerbaseId),
                new KeyValuePair<string, string>("Position", tower.HasPosition() ? tower.latitude.ToString("0.0000") + ", " + tower.longitude.ToString("0.0000") : ""),
                new KeyValuePair<string, string>("Linked tower", database.FullName(TObjectType.kTower, &linkedTower)),
                new KeyValuePair<string, string>("Removed", tower.removed ? "Yes" : "")
            };
            foreach (Ring ring in tower.rings)
            {
                lines.Add(new KeyValuePair<string, string>("Ring " + ring.name, ring.noOfBells + " bells: " + string.Join(" ", ring.bells.Select(tower.BellName)) + "; tenor " + ring.tenorWeight + " " + ring.tenorKey));
            }
            string count = performances.Count.ToString();
            if (performances.Count > 0)
            {
                // The dates come from the first and last entries of the returned list, in the
                // order the list holds them.
                count += ", first " + performances.First().date.ToDateTime().ToShortDateString() + ", last " + performances.Last().date.ToDateTime().ToShortDateString();
            }
            lines.Add(new KeyValuePair<string, string>(database.PerformanceString(true) + "s", count));
            lines.Add(new KeyValuePair<string, string>("Notes", tower.notes));
            // Values start a quarter of the printable width to the right of the left margin. For
            // example, a left margin of 50 and a width of 600 give 50 + 150 = 200.
            float valueLeft = leftMargin + newArgs.MarginBounds.Width / 4f;
            // Lines with blank values are skipped, such as "Removed" for a tower that has not been
            // removed.
            foreach (KeyValuePair<string, string> line in lines.Where(line => line.Value.Trim().Length > 0))
            {
                // The label is drawn only when printThisPage is set. The value goes to
                // PrintLongString either way.
                if (printThisPage)
                {
                    newArgs.Graphics.DrawString(line.Key, smallBoldFont, Brushes.Black, leftMargin, yPos);
                }
                PrintLongString(line.Value, new StringFormat(), normalFont, valueLeft, newArgs.MarginBounds.Right - valueLeft, newArgs);
            }
            // Keeps this object alive until drawing ends, because the code above reads through the
            // raw towerId pointer.
            GC.KeepAlive(this);
        }

        private unsafe void ReleaseTowerId()
        {
            // The id is overwritten before the block is freed. Setting the field to null makes any
            // repeat call do nothing.
            ObjectId* id = towerId;
            if (id != null)
            {
                *(long*)id = 4294967295L;
                Module1.delete(id, 8uL);
                towerId = null;
            }
            GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // When disposing is false, nothing is freed here.
                ReleaseTowerId();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            // Resources have already been released, so finalization is suppressed.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }

}
