using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.ExceptionServices;

using Duco;

namespace DucoUI
{
    public class PrintAssociationReportUtil : PrintUtilBase, IDisposable
    {
        private unsafe AssociationIdList* pealIds;
        private unsafe ObjectId* lastPealId;
        private unsafe ObjectId* indexId;
        private uint pealYear;
        private uint lastPrintedYear;
        private float columnSeperation;
        private float maxWidth;
        private uint noOfColumns;
        public unsafe PrintAssociationReportUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs, float fontSize, int noOfColumns, float columnSeperation, string fontname)
            : base(theDatabase, fontSize, printArgs, false)
        {
            this.noOfColumns = (uint)noOfColumns;
            // Page width split evenly into columns, then reduced by the gap; e.g. width 600, 3
            // columns, separation 10 gives 190 per column. Zero columns would divide by zero.
            maxWidth = (float)((uint)printArgs.MarginBounds.Width / this.noOfColumns);
            // uint.MaxValue marks that no year has been seen or printed yet.
            pealYear = uint.MaxValue;
            pealIds = null;
            lastPrintedYear = uint.MaxValue;
            SetFont(fontname, fontSize, printArgs);
            this.columnSeperation = columnSeperation;
            maxWidth -= columnSeperation;
        }
        private unsafe void ReleaseNativeResources()
        {
            AssociationIdList* ptr = pealIds;
            AssociationIdList* thisAddress;
            if (ptr != null)
            {
                thisAddress = ptr;

                NativeMethods.DestroyNativeIdList((NativeIdList*)thisAddress);

                // 16 bytes must match the size the id list was allocated with; the pointer is
                // nulled so a second dispose does nothing.
                NativeMethods.Delete((void*)thisAddress, 16uL);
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
            // The trailing comma joins the tower name to the following place text on the same
            // line.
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
            // The tab stop is the width of a two-digit bell number plus a space, so names line up
            // after it; handbell pairs such as 13-14 need the wider stop.
            SizeF size = printArgs.Graphics.MeasureString("99 ", normalFont, boundingSize, new StringFormat(), out charactersFitted, out linesFilled);

            if (handbell)
            {
                boundingSize = boundingRectangle.Size;
                size = printArgs.Graphics.MeasureString("13-14 ", normalFont, boundingSize, new StringFormat(), out charactersFitted, out linesFilled);
            }

            float[] positions = new float[1]
            {
                    size.Width
            };

            StringFormat sf = new StringFormat();
            sf.SetTabStops(0f, positions);

            GC.KeepAlive(this);
            return sf;
        }   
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
