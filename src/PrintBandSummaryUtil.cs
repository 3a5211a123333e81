/*
 * Builds the whole printout as text lines up front, then prints it a page at a time. Each
 * constructor settles a tower and a band of ringer ids and hands them to GenerateLines. One takes
 * a performance's ringers and strappers in bell order; the other takes a chosen list.
 * GenerateLines writes a line per distinct ringer with their count and first and last dates in the
 * tower, then lists the performances in which every member rang. printObject is called once per
 * page, carries on from nextLine, and sets morePages.
 */
using Duco;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace DucoUI
{
    /// <summary>
    /// Prints a band's record in one tower: each ringer's count of performances there, then the
    /// performances there that they all rang in, over as many pages as it takes. The ids are
    /// copied, so the caller's pointers need only last through the constructor.
    /// </summary>
    public class PrintBandSummaryUtil : PrintUtilBase
    {
        /// <summary>
        /// The caller reads this after each printObject to decide whether to ask for another page.
        /// </summary>
        public bool morePages;

        protected string title;
        protected List<string> lines = new List<string>();
        /// <summary>
        /// The index of the first line not yet printed; it carries over from one page to the next.
        /// </summary>
        protected int nextLine;
        /// <summary>
        /// Incremented before each StartPage, so the first page is 1.
        /// </summary>
        protected short pageNo;

        /// <summary>The summary for the tower and band of a performance.</summary>
        public unsafe PrintBandSummaryUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs, ObjectId* pealId)
            : base(theDatabase, 10f, printArgs, false)
        {
            PealData peal = (PealData)database.Database()->peals.Data.FindObject(pealId->objectId);
            List<uint> band = new List<uint>();
            foreach (PealRinger ringer in peal.ringers.OrderBy(ringer => ringer.bell))
            {
                band.Add(ringer.ringerId);
                // Strappers join the band, so they get count lines and are also required for the
                // rung-together list.
                if (ringer.strapperId != ObjectId.InvalidId)
                {
                    band.Add(ringer.strapperId);
                }
            }
            GenerateLines(peal.towerId, band);
        }

        /// <summary>The summary for the tower and the chosen ringers.</summary>
        public unsafe PrintBandSummaryUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs, ObjectId* towerId, AssociationIdList* ringerIds)
            : base(theDatabase, 10f, printArgs, false)
        {
            GenerateLines(towerId->objectId, new List<uint>(ringerIds->Data));
        }

        private unsafe void GenerateLines(uint towerId, List<uint> ringerIds)
        {
            ObjectId tower = new ObjectId(towerId);
            title = database.FullName(TObjectType.kTower, &tower);
            RingingDatabaseData data = database.Database()->Data;
            List<PealData> peals = data.PerformancesIn(towerId);

            // Distinct gives a ringer listed twice, e.g. on two bells, a single line.
            foreach (uint ringerId in ringerIds.Distinct())
            {
                ObjectId id = new ObjectId(ringerId);
                List<PealData> rung = peals.Where(peal => peal.Rang(ringerId)).ToList();
                // The tab-separated fields line up with the tab stops set in printObject; only a
                // count of exactly 1 drops the "s", so 0 is plural.
                string line = database.RingerName(&id, null) + "\t" + rung.Count + " " + database.PerformanceString(false) + (rung.Count == 1 ? "" : "s");
                if (rung.Count > 0)
                {
                    // "First" and "last" follow the order PerformancesIn returns; nothing here
                    // sorts by date.
                    line += "\tfirst " + rung.First().date.ToDateTime().ToShortDateString() + "\tlast " + rung.Last().date.ToDateTime().ToShortDateString();
                }
                lines.Add(line);
            }

            // A performance counts only if each id rang in it; duplicate ids do not change All,
            // and an empty band would count every performance in the tower.
            List<PealData> together = peals.Where(peal => ringerIds.All(ringerId => peal.Rang(ringerId))).ToList();
            lines.Add("");
            lines.Add(database.PerformanceString(true) + "s rung together: " + together.Count);
            foreach (PealData peal in together)
            {
                ObjectId methodId = new ObjectId(peal.methodId);
                lines.Add(peal.date.ToDateTime().ToShortDateString() + "\t" + peal.changes + "\t" + database.FullName(TObjectType.kMethod, &methodId));
            }
        }

        /// <summary>Prints the next page, and sets morePages while lines remain.</summary>
        public override void printObject(PrintPageEventArgs args, PrinterSettings printSettings)
        {
            StartPage(title, args, ++pageNo);
            StringFormat stringFormat = new StringFormat();

            // Tab stops are offsets from the previous one, so the stops fall at 1.5, 2.5 and 3.5
            // quarters of the width; with a width of 600 they are at 225, 375 and 525, leaving the
            // widest gap for names.
            float tab = args.MarginBounds.Width / 4f;
            stringFormat.SetTabStops(0, new float[] { tab * 1.5f, tab, tab });
            // The loop stops when the lines run out or noOfLines reaches zero; yPos advances even
            // when printThisPage is false.
            for (; nextLine < lines.Count && noOfLines > 0; ++nextLine, --noOfLines)
            {
                if (printThisPage)
                {
                    args.Graphics.DrawString(lines[nextLine], normalFont, Brushes.Black, leftMargin, yPos, stringFormat);
                }
                yPos += lineHeight;
            }
            // Pages remain while any line is still unprinted.
            morePages = nextLine < lines.Count;
        }
    }
}
