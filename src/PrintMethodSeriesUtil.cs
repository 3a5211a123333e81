using Duco;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace DucoUI
{
    /// <summary>
    /// Prints a method series: each of its methods with the date it was first rung and the number
    /// of performances of it, then the date the series was completed, over as many pages as it takes.
    /// </summary>
    public class PrintMethodSeriesUtil : PrintUtilBase
    {
        private string title;
        private readonly List<string> lines = new List<string>();
        private short pageNo;

        public PrintMethodSeriesUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs)
            : base(theDatabase, 10f, printArgs, false)
        {
        }

        /// <summary>Takes the lines to print from the series as it is now.</summary>
        public unsafe void SetObjects(MethodSeries series)
        {
            RingingDatabaseData data = database.Database()->Data;
            title = series.Data.name;
            List<PealData>[] rung = series.Data.PerformancesOfMethods(data, series.objectId.objectId, ObjectId.InvalidId);
            lines.Clear();
            for (int i = 0; i < rung.Length; ++i)
            {
                ObjectId methodId = new ObjectId(series.Data.methodIds[i]);
                string first = rung[i].Count > 0 ? rung[i][0].date.ToDateTime().ToShortDateString() : "";
                lines.Add(database.FullName(TObjectType.kMethod, &methodId) + "\t" + first + "\t" + rung[i].Count);
            }
            PerformanceDate completed = series.Data.CompletedDate(rung);
            lines.Add("");
            lines.Add(completed.Valid() ? "Completed " + completed.ToDateTime().ToShortDateString() : "Not completed");
        }

        /// <summary>Prints the next page, and sets HasMorePages while lines remain.</summary>
        public override void printObject(PrintPageEventArgs args, PrinterSettings printSettings)
        {
            StartPage(title, args, ++pageNo);
            StringFormat stringFormat = new StringFormat();
            float tab = args.MarginBounds.Width / 4f;
            stringFormat.SetTabStops(0, new float[] { tab * 2f, tab });
            for (; printingResultNumber < lines.Count && noOfLines > 0; ++printingResultNumber, --noOfLines)
            {
                if (printThisPage)
                {
                    args.Graphics.DrawString(lines[printingResultNumber], normalFont, Brushes.Black, leftMargin, yPos, stringFormat);
                }
                yPos += lineHeight;
            }
            args.HasMorePages = printingResultNumber < lines.Count;
        }
    }
}
