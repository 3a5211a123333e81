/*
 * Lets the user choose a range of performance ids, or all of them, then prints each chosen
 * performance on its own page through a PrintDocument. Two ObjectId values live in unmanaged
 * memory: the constructor allocates them, the print handler writes them, and Dispose frees them.
 * The load handler bounds both selectors by the first and last performance ids. The print handler
 * first collects the matching ids, then prints them one per page.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    public unsafe partial class PrintPealsUI : Form
    {
        private DatabaseManager database;
        /// <summary>
        /// Both pointers refer to unmanaged memory that this form owns; ReleaseIds frees each one
        /// once.
        /// </summary>
        private ObjectId* fromId;
        private ObjectId* toId;
        private bool printSummary;

        public PrintPealsUI(DatabaseManager theDatabase)
        {
            database = theDatabase;
            printSummary = false;
            InitializeComponent();
            fromId = CreateId();
            toId = CreateId();
        }

        private static ObjectId* CreateId()
        {
            // AllocHGlobal memory is neither zeroed nor tracked by the garbage collector, so the
            // next line writes a value before the pointer is used.
            ObjectId* id = (ObjectId*)Marshal.AllocHGlobal(sizeof(ObjectId));
            *id = new ObjectId(uint.MaxValue);
            return id;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // This runs whether or not disposing is true, because the memory is unmanaged;
                // nulling the pointers makes a second Dispose harmless.
                ReleaseIds();
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private void ReleaseIds()
        {
            if (fromId != null)
            {
                Marshal.FreeHGlobal((IntPtr)fromId);
                fromId = null;
            }
            if (toId != null)
            {
                Marshal.FreeHGlobal((IntPtr)toId);
                toId = null;
            }
        }

        protected void closeBtn_Click(Object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>The range offered runs from the first performance's id to the last's, all chosen.</summary>
        protected void PrintPealsUI_Load(Object sender, EventArgs e)
        {
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            ObjectId first = new ObjectId(), last = new ObjectId();
            if (database.FirstPeal(&first, false) && database.LastPeal(&last))
            {
                // Bounds are set before the values so that each value falls within them; if either
                // lookup fails, the selectors keep their designer settings.
                fromSelector.Minimum = toSelector.Minimum = first.objectId;
                fromSelector.Maximum = toSelector.Maximum = last.objectId;
                fromSelector.Value = first.objectId;
                toSelector.Value = last.objectId;
            }
        }

        /// <summary>
        /// Prints each performance of the range (or all), withdrawn ones only if asked, one to a
        /// page, previewed where the settings ask; the progress bar follows the pages.
        /// </summary>
        protected void printBtn_Click(Object sender, EventArgs e)
        {
            if (allCheckBox.Checked)
            {
                database.FirstPeal(fromId, false);
                database.LastPeal(toId);
            }
            else
            {
                *fromId = new ObjectId((uint)fromSelector.Value);
                *toId = new ObjectId((uint)toSelector.Value);
            }
            List<uint> pealIds = new List<uint>();
            ObjectId id = *fromId;
            Peal found = new Peal();
            // The walk starts at fromId if that performance exists, otherwise at the next one. It
            // stops when NextPeal fails or the id passes toId. For example, a range of 3 to 5 over
            // ids 3, 5 and 7 collects 3 and 5.
            for (bool more = database.FindPeal(&id, &found, false) || database.NextPeal(&id, true, false); more && id.objectId <= toId->objectId; more = database.NextPeal(&id, true, false))
            {
                // FindPeal reloads found for the current id so that its withdrawn flag can be
                // tested.
                if (database.FindPeal(&id, &found, false) && (includeWithdrawn.Checked || !found.Data.withdrawn))
                    pealIds.Add(id.objectId);
            }
            found.Destruct();
            if (pealIds.Count == 0)
            {
                SoundUtils.PlayErrorSound();
                return;
            }
            // next indexes pealIds; BeginPrint resets it, so each new print run starts again at
            // the first id.
            int next = 0;
            PrintDocument document = new PrintDocument();
            document.BeginPrint += (s, args) => next = 0;
            document.PrintPage += (s, args) =>
            {
                // Each page allocates its own Peal and Tower and releases them with Destruct and
                // Module1.delete once printing is done.
                Peal* peal = new Peal();
                Tower* tower = new Tower();
                ObjectId pealId = new ObjectId(pealIds[next]);
                database.FindPeal(&pealId, peal, false);
                ObjectId towerId = new ObjectId(peal->Data.towerId);
                database.FindTower(&towerId, tower, false);
                PrintPealUtil printUtil = new PrintPealUtil(database, args);
                printUtil.SetObjects(peal, tower);
                printUtil.printObject(args, ((PrintDocument)s).PrinterSettings);
                peal->Destruct();
                Module1.delete(peal, (ulong)sizeof(Peal));
                tower->Destruct();
                Module1.delete(tower, (ulong)sizeof(Tower));
                // With 3 ids, after the second page the bar shows 2 * 100 / 3 = 66.
                progressBar.Value = ++next * 100 / pealIds.Count;
                // Once the last id has been printed, HasMorePages becomes false and the job ends.
                args.HasMorePages = next < pealIds.Count;
            };
            DucoUIUtils.PrintOrPreview(database, document, this);
            progressBar.Value = 0;
        }

        protected void allCheckBox_CheckedChanged(Object sender, EventArgs e)
        {
            // The selectors are disabled while all is checked, because printing then takes its
            // range from the database instead.
            toSelector.Enabled = !allCheckBox.Checked;
            fromSelector.Enabled = !allCheckBox.Checked;
        }
    }
}
