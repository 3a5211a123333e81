/*
 * Prints performances page by page, down a fixed number of columns. FindPeals fills a native id
 * list with the year's performances and the extra ones, in date order. Printing finds nothing to
 * print until FindPeals has been called. For each performance, printObject first makes a pass that
 * draws nothing to measure its height. It then prints the performance where it fits, or moves on
 * to the next column. nextPeal and lastPrintedYear carry the position from one page to the next,
 * and Dispose frees the native list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;
using System.Runtime.ExceptionServices;

using Duco;

namespace DucoUI
{
    public class PrintAssociationReportUtil : PrintUtilBase, IDisposable
    {
        /// <summary>
        /// Created by the first FindPeals call and freed by ReleaseNativeResources.
        /// </summary>
        private unsafe AssociationIdList* pealIds;
        private unsafe ObjectId* lastPealId;
        private unsafe ObjectId* indexId;
        /// <summary>
        /// Performances of this year get numbers; it stays uint.MaxValue until FindPeals runs.
        /// </summary>
        private uint pealYear;
        /// <summary>
        /// The year of the last heading printed; it starts at uint.MaxValue, so the first
        /// performance printed gets its year heading.
        /// </summary>
        private uint lastPrintedYear;
        private float columnSeperation;
        private float maxWidth;
        private uint noOfColumns;
        private uint startNumber;
        /// <summary>
        /// Index into the id list of the next performance to print; it persists across pages.
        /// </summary>
        private int nextPeal;
        private short pageNo;
        public unsafe PrintAssociationReportUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs, float fontSize, int noOfColumns, float columnSeperation, string fontname)
            : base(theDatabase, fontSize, printArgs, false)
        {
            this.noOfColumns = (uint)noOfColumns;
            // Integer division of the margin width: for example, 651 over 2 columns gives 325, and
            // 10 of separation then leaves 315 per column. A column count of zero throws
            // DivideByZeroException.
            maxWidth = (float)((uint)printArgs.MarginBounds.Width / this.noOfColumns);
            pealYear = uint.MaxValue;
            pealIds = null;
            lastPrintedYear = uint.MaxValue;
            SetFont(fontname, fontSize, printArgs);
            this.columnSeperation = columnSeperation;
            maxWidth -= columnSeperation;
        }
        /// <summary>The performances of the year and the extra ones, once each, in date order.</summary>
        public static List<uint> PealIds(RingingDatabaseData data, uint year, List<uint> extraPealIds)
        {
            Func<uint, PealData> peal = id => (PealData)data.Peals.FindObject(id);
            // Each id comes once from Peals.Ids, so an extra id that also falls in the year, or is
            // listed twice, appears only once.
            return data.Peals.Ids.Where(id => peal(id).date.year == year || extraPealIds.Contains(id)).OrderBy(id => peal(id).date.ToDateTime()).ToList();
        }

        /// <summary>
        /// Chooses the performances to print: the year's, numbered from startNumber
        /// (uint.MaxValue: by their ids), and the extra ones, unnumbered unless of that year.
        /// </summary>
        public unsafe void FindPeals(uint year, AssociationIdList extraPealIds, uint startNumber)
        {
            if (pealIds == null)
            {
                pealIds = AssociationIdList.Create();
            }
            // Cleared so that a repeated call replaces the list rather than appending to it.
            pealIds->Data.Clear();
            pealIds->Data.AddRange(PealIds(database.Database()->Data, year, extraPealIds.Data));
            pealYear = year;
            this.startNumber = startNumber;
        }

        /// <summary>
        /// Prints the next page: the performances down each column in turn, each whole, with the
        /// year above the first of each year; sets HasMorePages while some remain.
        /// </summary>
        public override unsafe void printObject(PrintPageEventArgs newArgs, PrinterSettings printSettings)
        {
            // pageNo is incremented first, so the first page's footer shows 1.
            addDucoFooter(smallFont, new StringFormat(), newArgs, ++pageNo);
            // Without FindPeals the list is empty, so the loop is skipped and HasMorePages ends up
            // false.
            List<uint> ids = pealIds == null ? new List<uint>() : pealIds->Data;
            uint column = 0;
            yPos = newArgs.MarginBounds.Top;
            while (nextPeal < ids.Count && column < noOfColumns)
            {
                // For example, with leftMargin 50, maxWidth 315 and separation 10, column 1 starts
                // at 50 + 325 = 375.
                float left = leftMargin + column * (maxWidth + columnSeperation);
                float top = yPos;
                // Saved because the measuring pass may set lastPrintedYear when it meets a new
                // year's heading.
                uint year = lastPrintedYear;
                // A pass that draws nothing measures the performance first.
                printThisPage = false;
                PrintPeal(ids, left, newArgs);
                // A performance that starts at the top of a column is accepted even if it
                // overruns; it would fit no column, and nextPeal would never advance.
                bool fits = yPos <= newArgs.MarginBounds.Bottom || top == newArgs.MarginBounds.Top;
                printThisPage = true;
                // Rewinds to the measured start so that the real pass draws in the same place.
                yPos = top;
                lastPrintedYear = year;
                if (fits)
                {
                    PrintPeal(ids, left, newArgs);
                    ++nextPeal;
                }
                else
                {
                    // The same performance is retried at the top of the next column; once every
                    // column is used, the loop ends and the next page resumes from it.
                    ++column;
                    yPos = newArgs.MarginBounds.Top;
                }
            }
            newArgs.HasMorePages = nextPeal < ids.Count;
        }

        private unsafe void PrintPeal(List<uint> ids, float left, PrintPageEventArgs args)
        {
            // Relies on nextPeal being a valid index, which the caller's loop condition ensures.
            PealData peal = (PealData)database.Database()->peals.Data.FindObject(ids[nextPeal]);
            StringFormat format = new StringFormat();
            if ((uint)peal.date.year != lastPrintedYear)
            {
                lastPrintedYear = (uint)peal.date.year;
                PrintLongString(peal.date.year.ToString(), format, largeFont, left, maxWidth, args);
            }
            string number = "";
            if ((uint)peal.date.year == pealYear)
            {
                // With uint.MaxValue the id itself is the number. Otherwise the number is
                // startNumber plus the count of earlier listed performances of the year. For
                // example, with years [2019, 2020, 2020], startNumber 1 and nextPeal 2, the number
                // is 1 + 1 = 2.
                number = (startNumber == uint.MaxValue ? ids[nextPeal] : startNumber + (uint)ids.Take(nextPeal).Count(id => ((PealData)database.Database()->peals.Data.FindObject(id)).date.year == pealYear)) + " ";
            }
            Tower* tower = (Tower*)database.Database()->towers.Data.Find(peal.towerId);
            string location = tower == null ? "" : GetTextForLocationLineOne(tower) + " ";
            PrintLongString(number + location + (peal.date.Valid() ? peal.date.ToDateTime().ToLongDateString() : ""), format, boldFont, left, maxWidth, args);
            ObjectId methodId = new ObjectId(peal.methodId);
            // Trim leaves the line blank when both the change count and the method name are empty;
            // the time is added only when it is above zero.
            PrintLongString((peal.changes + " " + database.FullName(TObjectType.kMethod, &methodId)).Trim() + (peal.time > 0 ? " in " + PrintPealUtil.TimeString(peal.time) : ""), format, normalFont, left, maxWidth, args);
            if (peal.composer.Length > 0)
            {
                PrintLongString("Composed by: " + peal.composer, format, normalFont, left, maxWidth, args);
            }
            StringFormat ringerFormat = GetStringFormatForRingerLines(peal.handbell, args);
            PerformanceDate date = peal.date;
            foreach (PealRinger ringer in peal.ringers.OrderBy(ringer => ringer.bell))
            {
                // On handbells, bell n is shown as the pair 2n-1 to 2n, so bell 3 prints "5-6".
                string bell = peal.handbell ? (ringer.bell * 2 - 1) + "-" + (ringer.bell * 2) : ringer.bell.ToString();
                string band = BandString(ringer, &date);
                PrintLongString(bell + "\t" + band, ringerFormat, normalFont, left, maxWidth, args);
            }
            if (peal.footnotes.Length > 0)
            {
                PrintLongString(peal.footnotes, format, normalFont, left, maxWidth, args);
            }
            // Half a line of space separates one performance from the next.
            yPos += lineHeight / 2;
        }

        private unsafe void ReleaseNativeResources()
        {
            AssociationIdList* idsToFree = pealIds;
            AssociationIdList* thisAddress;
            if (idsToFree != null)
            {
                thisAddress = idsToFree;

                NativeMethods.DestroyNativeIdList((NativeIdList*)thisAddress);

                NativeMethods.Delete((void*)thisAddress, 16uL);
                // Set to null so that a second call does nothing.
                pealIds = null;
            }
        }
        private void ReleaseAllResources()
        {
            ReleaseNativeResources();
        }
        //
        // Summary:
        //     Gets the formatted string for the first line of location (containing the
        //     tower name and place).
        //
        // Parameters:
        //   currentTower:
        //     Pointer to the current tower
        //
        // Returns:
        //     The formatted string
        protected unsafe string GetTextForLocationLineOne(Tower* currentTower)
        {
            string locationChangeString = ",";

            string areaText = DucoUtils.ConvertString(NativeMethods.TowerFullName(currentTower)) + locationChangeString;

            GC.KeepAlive(this);
            return areaText;
        }
        //
        // Summary:
        //     Gets the string format for the ringer lines.
        //
        // Parameters:
        //   handbell:
        //     Whether the report is for handbells or tower bells.
        //
        //   printArgs:
        //     The argument for this print job.
        //
        // Returns:
        //     The string format object
        protected StringFormat GetStringFormatForRingerLines(bool handbell,PrintPageEventArgs printArgs)
        {
            RectangleF boundingRectangle = new RectangleF(0f, 0f, 100f, 100f);
            int charactersFitted = default(int);
            int linesFilled = default(int);

            SizeF boundingSize = boundingRectangle.Size;
            // The width of a sample tower-bell label sets the tab stop; handbell reports measure
            // the wider pair label instead.
            SizeF size = printArgs.Graphics.MeasureString("99 ", normalFont, boundingSize, new StringFormat(), out charactersFitted, out linesFilled);

            if (handbell)
            {
                boundingSize = boundingRectangle.Size;
                size = printArgs.Graphics.MeasureString("13-14 ", normalFont, boundingSize, new StringFormat(), out charactersFitted, out linesFilled);
            }

            // A single tab stop at the measured width lines up the band text after labels up to
            // the width of the sample.
            float[] positions = new float[1]
            {
                    size.Width
            };

            StringFormat sf = new StringFormat();
            sf.SetTabStops(0f, positions);

            GC.KeepAlive(this);
            return sf;
        }   
        /// <summary>
        /// Both modes free the native id list.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                ReleaseAllResources();
            else
            {
                ReleaseNativeResources();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
