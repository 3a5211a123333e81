using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Runtime.ExceptionServices;

using Duco;

namespace DucoUI
{
    public abstract partial class MethodLineDrawer : IDisposable
    {
        protected unsafe Music* music;
        protected unsafe Method* currentMethod;
        protected DatabaseManager database;
        protected Font leadStartFont;
        protected BackgroundWorker worker;
        protected unsafe Lead* singleLead;
        protected unsafe PlaceNotation* notation;
        protected System.Drawing.Graphics lineDrawer;
        protected SolidBrush linesDrawingBrush;
        protected Pen gridDrawingPen;
        protected SolidBrush leadStartBrush;
        protected Pen lineDrawingPen;
        protected Pen trebleDrawingPen;
        protected Pen gridTrebleDrawingPen;
        protected Font callingTitleFont;
        protected Font allBellsFont;
        protected SolidBrush allBellsBrush;
        protected uint drawingBell;
        protected uint leadNumber;
        protected float perLeadXOffsetValue;
        protected float xPosWrapOffset;
        protected float maxXPosition;
        protected float maxYPosition;
        protected bool printCallings;
        protected Metafile methodDrawing;
        protected List<PointF> leadLine;
        protected GraphicsPath treblePath;

        protected abstract void DrawGridLines();
        protected abstract bool DrawLine();
        protected abstract void DrawLead(ref Pen penToUse);
        protected abstract void MoveTrebleLineAndDraw(ref Pen penToUse);

        public void ShiftLineRight(float additionalXPosWrapOffset)
        {
            xPosWrapOffset += additionalXPosWrapOffset;
        }
        public void SetPrintCallings(bool printCalls)
        {
            printCallings = printCalls;
        }
        /// <summary>
        /// Takes ownership of no native pointers: theMethod is borrowed, music and singleLead start
        /// null. Graphics and worker also stay owned by the caller.
        /// </summary>
        protected unsafe MethodLineDrawer(System.Drawing.Graphics lineDrwr, Method* theMethod, DatabaseManager theDatabase, BackgroundWorker bgWorker)
        {
            music = null;
            currentMethod = theMethod;
            database = theDatabase;
            worker = bgWorker;
            singleLead = null;
            lineDrawer = lineDrwr;
            leadNumber = 0;
            xPosWrapOffset = 0.0f;
            maxXPosition = 0.0f;
            maxYPosition = 0.0f;
            printCallings = true;
            lineDrawingPen = new Pen(Color.Blue, 0.75f);
            trebleDrawingPen = new Pen(Color.Red, 0.3f);
            leadStartBrush = new SolidBrush(Color.Blue);
            gridTrebleDrawingPen = new Pen(Color.Red, 0.525f);
            treblePath = new GraphicsPath();
        }
        private void ReleaseAllResources()
        {
            ReleaseNativeResources();
        }
        /// <summary>
        /// Creation is guarded on the brush alone, so the pen and brush are always created together
        /// and only once.
        /// </summary>
        protected void CreateGridPens()
        {
            if (linesDrawingBrush == null)
            {
                linesDrawingBrush = new SolidBrush(Color.Gainsboro);
                gridDrawingPen = new Pen(Color.Blue, 0.525f);
            }
            GC.KeepAlive(this);
        }
        protected virtual bool ShowMusic()
        {
            return false;
        }
        /// <summary>
        /// Asks the native method and settings each time, so a settings change shows on the next
        /// lead drawn.
        /// </summary>
        protected unsafe bool ShowTreble()
        {
            bool showTreble = NativeMethods.MethodShowTreble(currentMethod, database.Settings());
            GC.KeepAlive(this);
            return showTreble;
        }
        /// <summary>
        /// Tracks the furthest point reached so the caller can size the drawing; coordinates are
        /// only ever raised, never reset here.
        /// </summary>
        protected void CheckHighestPosition(PointF nextPosition)
        {
            if (maxXPosition < nextPosition.X)
            {
                maxXPosition = nextPosition.X;
            }
            if (maxYPosition < nextPosition.Y)
            {
                maxYPosition = nextPosition.Y;
            }
            GC.KeepAlive(this);
        }
        private void AddPointToLine(ref List<PointF> line, uint position, uint bellNumber, uint changeNumber, float yOffset)
        {
            // Each place is 6 units wide with a 7.5 margin and each change 3 units tall; e.g.
            // position 2, change 4, yOffset 10 gives (offset + 19.5, 22).
            PointF nextPoint = new PointF((float)(xPosWrapOffset + (position * 6.0 + 7.5)), (float)(changeNumber * 3.0 + yOffset));
            line.Add(nextPoint);
            GC.KeepAlive(this);
        }
        /// <summary>Space above each lead for the number of the place its line starts in.</summary>
        protected const float TopMargin = 10.0f;

        /// <summary>The width of one lead's column: 6 a place, with the margins AddPointToLine leaves.</summary>
        public static float LeadWidth(uint order) => order * 6.0f + 9.0f;

        /// <summary>The size, before any scaling, of the plain course that DrawLine draws.</summary>
        public static SizeF DrawingSize(PlaceNotationData notation) => new SizeF(notation.NumberOfLeads() * LeadWidth(notation.Order) + 7.5f, notation.LeadLength * 3.0f + 2 * TopMargin);

        /// <summary>
        /// Draws the plain course from this bell: true when it was drawn; false for a notation that
        /// is not valid, a bell the method does not have, or a cancelled worker.
        /// </summary>
        public bool Draw(uint startingFromBell)
        {
            drawingBell = startingFromBell;
            return DrawLine();
        }

        /// <summary>The points of the bell's line through the rows of singleLead.</summary>
        protected unsafe List<PointF> LinePoints(uint bell)
        {
            List<PointF> line = new List<PointF>();
            List<uint[]> rows = singleLead->Data;
            for (int change = 0; change < rows.Count; ++change)
                AddPointToLine(ref line, (uint)Array.IndexOf(rows[change], bell), bell, (uint)change, TopMargin);
            return line;
        }

        /// <summary>Frees the notation and lead this drawer made; it makes no music.</summary>
        private unsafe void ReleaseNativeResources()
        {
            PlaceNotation.Delete(notation);
            notation = null;
            Lead.Delete(singleLead);
            singleLead = null;
            music = null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseAllResources();
            }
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
    public partial class NormalMethodLineDrawer : MethodLineDrawer
    {
        public unsafe NormalMethodLineDrawer(System.Drawing.Graphics lineDrwr, Method* theMethod, DatabaseManager theDatabase, BackgroundWorker bgWorker)
            : base(lineDrwr, theMethod, theDatabase, bgWorker)
        {

        }
        /// <summary>
        /// The treble path is shifted by one lead width in place before each draw after the first,
        /// so repeated calls step it right cumulatively. leadNumber advances even when the treble
        /// is hidden.
        /// </summary>
        protected override void MoveTrebleLineAndDraw(ref Pen penToUse)
        {
            if (this.ShowTreble())
            {
                if (leadNumber > 0)
                {
                    Matrix transformMatrix = new Matrix();
                    transformMatrix.Translate(perLeadXOffsetValue, 0.0f);
                    treblePath.Transform(transformMatrix);
                }
                lineDrawer.DrawPath(penToUse, treblePath);
            }

            leadNumber++;
        }
        /// <summary>
        /// Draws each lead of the plain course in a column of its own, left to right: the grid,
        /// the bell's line with the place it starts the lead in, then the treble's path.
        /// </summary>
        protected override unsafe bool DrawLine()
        {
            MethodData method = currentMethod->Data;
            notation = PlaceNotation.Create(method.placeNotation, method.order);
            PlaceNotationData places = notation->Data;
            if (!places.Valid || drawingBell < 1 || drawingBell > places.Order)
                return false;
            singleLead = Lead.Create();
            perLeadXOffsetValue = LeadWidth(places.Order);
            leadStartFont = leadStartFont ?? new Font("Tahoma", 4.5f);
            Pen linePen = lineDrawingPen;
            Pen treblePen = linesDrawingBrush == null ? trebleDrawingPen : gridTrebleDrawingPen;
            uint[] leadHead = places.Rounds();
            for (uint lead = places.NumberOfLeads(); lead > 0; --lead)
            {
                if (worker != null && worker.CancellationPending)
                    return false;
                places.GenerateLead(leadHead, singleLead->Data);
                if (leadNumber == 0)
                    treblePath.AddLines(LinePoints(1).ToArray());
                DrawGridLines();
                leadLine = LinePoints(drawingBell);
                DrawLead(ref linePen);
                MoveTrebleLineAndDraw(ref treblePen);
                leadHead = singleLead->Data[singleLead->Data.Count - 1];
                ShiftLineRight(perLeadXOffsetValue);
            }
            return true;
        }

        /// <summary>A line down each place and one under the lead end, where the grid pens were made.</summary>
        protected override unsafe void DrawGridLines()
        {
            if (linesDrawingBrush == null)
                return;
            uint order = notation->Data.Order;
            float bottom = TopMargin + notation->Data.LeadLength * 3.0f;
            using (Pen placePen = new Pen(linesDrawingBrush, 0.3f))
            {
                for (uint place = 0; place < order; ++place)
                    lineDrawer.DrawLine(placePen, xPosWrapOffset + place * 6.0f + 7.5f, TopMargin, xPosWrapOffset + place * 6.0f + 7.5f, bottom);
            }
            lineDrawer.DrawLine(gridDrawingPen, xPosWrapOffset + 7.5f, bottom, xPosWrapOffset + (order - 1) * 6.0f + 7.5f, bottom);
        }

        protected override unsafe void DrawLead(ref Pen penToUse)
        {
            int place = Array.IndexOf(singleLead->Data[0], drawingBell);
            lineDrawer.DrawString(PlaceNotationData.BellSymbols[place].ToString(), leadStartFont, leadStartBrush, leadLine[0].X - 2.0f, 1.0f);
            lineDrawer.DrawLines(penToUse, leadLine.ToArray());
            foreach (PointF point in leadLine)
                CheckHighestPosition(point);
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }
    public class AnnotatedMethodLineDrawer : NormalMethodLineDrawer
    {
        // Summary:
        //     A Constructor that takes a graphics object as the print canvas, the method
        //     to print, the database and a BackgroundWorker that can be used to cancel
        //     this operation.
        //
        // Parameters:
        //   lineDrwr:
        //     The print canvas.
        //
        //   theMethod:
        //     The method data.
        //
        //   theDatabase:
        //     The database data.
        //
        //   bgWorker:
        //     A BackgroundWorker in which this call is running (used for cancellation
        //     and progress).
        public unsafe AnnotatedMethodLineDrawer(System.Drawing.Graphics lineDrwr, Method* theMethod, DatabaseManager theDatabase, BackgroundWorker bgWorker)
            : base(lineDrwr, theMethod, theDatabase, bgWorker)
        {
            try
            {
                CreateGridPens();
            }
            catch
            {
                // Releases base resources if pen creation fails so a half-built drawer leaves
                // nothing behind.
                base.Dispose(true);
                throw;
            }
        }
        //
        // Summary:
        //     Whether to show the music or not
        //
        // Returns:
        //     True to draw music
        protected override bool ShowMusic()
        {
            return true;
        }
    }
}
