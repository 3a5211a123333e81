/*
 * Lays out one peal on a printed page using the position and font state of PrintUtilBase.
 * SetObjects must be called before printObject, because printObject dereferences both stored
 * pointers. This class never frees them. Each printed line moves yPos down by lineHeight and
 * reduces noOfLines. TimeString formats the peal's length in minutes.
 */
using Duco;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

namespace DucoUI
{
    public class PrintPealUtil : PrintUtilBase
    {
        unsafe protected Peal* currentPeal;
        unsafe protected Tower* currentTower;
        public PrintPealUtil(DatabaseManager theDatabase, 
                    System.Drawing.Printing.PrintPageEventArgs args) : base(theDatabase, 12.0F, args, false)
        {
        }

        unsafe public void SetObjects(Peal* thePeal, Tower* theTower)
        {
            currentPeal = thePeal;
            currentTower = theTower;
        }

        /// <summary>
        /// Prints the peal on one page: the heading lines centred, then the band, the composer and
        /// the footnotes.
        /// </summary>
        public override unsafe void printObject(PrintPageEventArgs args, PrinterSettings printSettings)
        {
            PealData peal = currentPeal->Data;
            PerformanceDate date = peal.date;
            StringFormat stringFormat = new StringFormat();
            addDucoFooter(smallFont, stringFormat, args);

            ObjectId associationId = new ObjectId(peal.associationId);
            if (associationId.isValid())
            {
                // The association line is only printed when the peal's association id is valid.
                PrintCentredLine(database.FindAssociationName(&associationId), largeFont, args);
            }
            PrintCentredLine(currentTower->Data.FullName(), boldFont, args);
            if (date.Valid())
            {
                PrintCentredLine(date.ToDateTime().ToLongDateString(), normalFont, args);
            }
            ObjectId methodId = new ObjectId(peal.methodId);
            // Trim drops the leading or trailing space left when either part is empty.
            PrintCentredLine((peal.changes + " " + database.FullName(TObjectType.kMethod, &methodId)).Trim(), boldFont, args);
            if (peal.time > 0)
            {
                PrintCentredLine("in " + TimeString(peal.time), normalFont, args);
            }
            if (peal.composer.Length > 0)
            {
                PrintCentredLine("Composed by: " + peal.composer, normalFont, args);
            }
            // Leaves a blank line between the heading lines and the band.
            yPos += lineHeight;

            // The bell number, then the ringer and any strapper, each as named on the peal's date.
            stringFormat.SetTabStops(0, new float[] { args.Graphics.MeasureString("00 ", boldFont).Width });
            foreach (PealRinger ringer in peal.ringers.OrderBy(ringer => ringer.bell))
            {
                string band = BandString(ringer, &date);
                if (printThisPage)
                {
                    // yPos and noOfLines advance even when nothing is drawn, so the line counts
                    // come out the same on every page.
                    args.Graphics.DrawString(ringer.bell + "\t" + band, normalFont, Brushes.Black, leftMargin, yPos, stringFormat);
                }
                yPos += lineHeight;
                --noOfLines;
            }

            if (peal.footnotes.Length > 0)
            {
                // Leaves a blank line before the footnotes.
                yPos += lineHeight;
                PrintLongString(peal.footnotes, normalFont, args);
            }
        }

        private void PrintCentredLine(string text, Font font, PrintPageEventArgs args)
        {
            PrintStringCentrally(text, font, args);
            yPos += lineHeight;
            --noOfLines;
        }

        /// <summary>The time in minutes as "3 hrs 2 mins".</summary>
        internal static string TimeString(uint minutes)
        {
            // For 182 minutes: hours is "3 hrs" and rest is "2 mins", giving "3 hrs 2 mins". For
            // 60, rest is empty and Trim leaves "1 hr". For 45, only "45 mins" remains. For 0, the
            // result is empty.
            string hours = minutes >= 60 ? (minutes / 60) + (minutes >= 120 ? " hrs" : " hr") : "";
            string rest = minutes % 60 > 0 ? (minutes % 60) + (minutes % 60 == 1 ? " min" : " mins") : "";
            return (hours + " " + rest).Trim();
        }
    }
}
