using Duco;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace DucoUI
{
    /// <summary>
    /// Base class for PrintPealUtil and other print classes
    /// </summary>
    public abstract class PrintUtilBase
    {
        protected DatabaseManager database;
        protected bool rotateHeaderCells;

        // (re)set when all tasks have been printed
        protected bool printThisPage;

        // Various fonts for use when printing
        protected Font smallFont;
        protected Font normalFont;
        protected Font largeFont;
        protected Font boldFont;

        // Line height for various fonts
        protected float lineHeight, smallLineHeight;
        // Top left of the page
        protected float leftMargin;
        // Vertical position on page at which to print
        protected float yPos;

        protected float maxHeaderRowHeight;

        // remaining no of structs to be printed on the page
        protected uint noOfLines;

        // the next row of the ringing result display to be printed
        protected short printingResultNumber;

        /// <summary>
        /// Called once per printed page; subclasses set HasMorePages when rows remain.
        /// </summary>
        public abstract void printObject(PrintPageEventArgs newArgs, PrinterSettings printSettings);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theDatabase">Database</param>
        /// <param name="fontSize">Font size required</param>
        /// <param name="newArgs">PrintPageEventArgs of object</param>
        /// <param name="newRotateHeaderCells">Whether the header cell means should be rotated</param>
        public PrintUtilBase(DatabaseManager theDatabase, float fontSize, PrintPageEventArgs newArgs, bool newRotateHeaderCells)
        {
            database = theDatabase;

            rotateHeaderCells = newRotateHeaderCells;

            // printThisPage gates drawing, so a false value lets a pass move the layout without
            // putting ink on the page.
            printThisPage = true;
            maxHeaderRowHeight = 0;
            printingResultNumber = 0;

            // SetFont must run before ResetPosition, because the lines per page depend on
            // lineHeight.
            SetFont("Tahoma", fontSize, newArgs);

            leftMargin = newArgs.MarginBounds.Left;

            ResetPosition(newArgs);
        }

        /// <summary>
        /// Set the font to be used
        /// </summary>
        /// <param name="fontName">Name of the font to use</param>
        /// <param name="fontSize">Size of font</param>
        /// <param name="newArgs">PrintPageEventArgs of object</param>
        protected void SetFont(String fontName, float fontSize, PrintPageEventArgs newArgs)
        {
            // The small and large fonts are 2 points either side of the base size, so a 6pt base
            // gives 4pt and 8pt.
            smallFont = new System.Drawing.Font(fontName, fontSize - 2);
            Font newFont = new System.Drawing.Font(fontName, fontSize);
            normalFont = newFont;
            largeFont = new System.Drawing.Font(normalFont.FontFamily, fontSize + 2, FontStyle.Bold);
            // The bold size is rounded up, so a 6.5pt base gives a 7pt bold font.
            Font latestFont = new System.Drawing.Font(fontName, (float)Math.Ceiling(fontSize), System.Drawing.FontStyle.Bold);
            boldFont = latestFont;
            // The row height comes from the bold font, so lines of normal text are spaced slightly
            // generously.
            lineHeight = latestFont.GetHeight(newArgs.Graphics);
            Font font = smallFont;
            Graphics graphics = newArgs.Graphics;
            smallLineHeight = font.GetHeight(graphics);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reset the print position
        /// </summary>
        /// <param name="newArgs">PrintPageEventArgs of object</param>
        protected void ResetPosition(PrintPageEventArgs newArgs)
        {
            // calc lines per page by dividing height by line spacing
            noOfLines = (uint)((float)newArgs.MarginBounds.Height / lineHeight);

            // The vertical position restarts at the top margin for each new page.
            yPos = newArgs.MarginBounds.Top;
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Starts a page: the footer with the page number, then the title centred at the top,
        /// with a line's space below it.
        /// </summary>
        protected void StartPage(string title, PrintPageEventArgs newArgs, short pageNo)
        {
            ResetPosition(newArgs);
            addDucoFooter(smallFont, new StringFormat(), newArgs, pageNo);
            PrintStringCentrally(title, largeFont, newArgs);
            yPos += lineHeight * 2;
            noOfLines -= Math.Min(noOfLines, 2);
        }

        /// <summary>Who rang the bell, and any strapper, as named on the date, the conductor marked (C).</summary>
        protected unsafe string BandString(PealRinger ringer, PerformanceDate* date)
        {
            string band = RingerString(ringer.ringerId, ringer.conductor, date);
            if (ringer.strapperId != ObjectId.InvalidId)
            {
                band += " and " + RingerString(ringer.strapperId, ringer.strapperConductor, date);
            }
            return band;
        }

        private unsafe string RingerString(uint ringerId, bool conductor, PerformanceDate* date)
        {
            ObjectId id = new ObjectId(ringerId);
            return database.RingerName(&id, date, database.Settings()->Data.Get("PrintSurnameFirst", "False") == "True") + (conductor ? " (C)" : "");
        }

        /// <summary>
        /// Print a line
        /// </summary>
        /// <param name="left">Start of line</param>
        /// <param name="right">End of line</param>
        /// <param name="yPos">Vertical position of top of line</param>
        /// <param name="printArgs">PrintPageEventArgs of object</param>
        protected void PrintLine(int left, uint right, uint yPos, PrintPageEventArgs printArgs)
        {
            if (this.printThisPage)
            {
                // The line is drawn only when printThisPage is set, but the method returns the
                // same way in both cases.
                Pen pen = new Pen(Brushes.LightGray);
                Point leftPoint = new Point(left, (int)yPos);
                Point rightPoint = new Point((int)right, (int)yPos);

                printArgs.Graphics.DrawLine(pen, leftPoint, rightPoint);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Prints long string to the page at maximum width, and splitting over multiple lines. Also sets the vertical position correctly.
        /// </summary>
        /// <param name="stringToPrint">String to print</param>
        /// <param name="stringFormat">Format of string, to express the wrapping</param>
        /// <param name="font">Font for print</param>
        /// <param name="leftPosition">Left position to print from</param>
        /// <param name="maxWidth">Maximum string width of string</param>
        /// <param name="printArgs">PrintPageEventArgs of object</param>
        protected void PrintLongString(
            string stringToPrint,
            StringFormat stringFormat,
            Font font,
            float leftPosition,
            float maxWidth,
            PrintPageEventArgs printArgs
            )
        {
            // define formats
            RectangleF measureRect = new RectangleF(leftPosition, yPos, maxWidth, 1000f);
            // print string
            int charTotal = 0;
            // The measuring rectangle is 1000 units tall, so text beyond that height is not
            // counted.
            int lineTotal = 0;

            if (printThisPage)
            {
                printArgs.Graphics.DrawString(stringToPrint, font, Brushes.Black, measureRect, stringFormat);
            }

            // work out how many lines we have printed
            float height = printArgs.Graphics.MeasureString(stringToPrint, font, measureRect.Size, stringFormat, out charTotal, out lineTotal).Height;

            // Moves down by the wrapped height and takes the wrapped lines off the remaining
            // count, even when nothing was drawn.
            yPos += height;
            // The count is unsigned, so removing more lines than remain wraps round to a very
            // large value.
            noOfLines -= (uint)lineTotal;
        }

        /// <summary>
        /// Prints long string within the space between the margins, from a given start point.
        /// </summary>
        /// <param name="stringToPrint">String to print</param>
        /// <param name="font">Font for print</param>
        /// <param name="leftPosition">Left position to print from</param>
        /// <param name="newArgs">PrintPageEventArgs of object</param>
        protected void PrintLongString(
            string stringToPrint,
            Font font,
            float leftPosition,
            PrintPageEventArgs newArgs
            )
        {
            // define formats
            RectangleF measureRect = new RectangleF(leftPosition, yPos, newArgs.MarginBounds.Width, 300f);
            // print string
            int lineTotal = 0;
            // This overload measures at most 300 units tall across the full margin width.
            int charTotal = 0;

            if (printThisPage)
            {
                newArgs.Graphics.DrawString(stringToPrint, font, Brushes.Black, measureRect, new StringFormat());
            }

            float height = newArgs.Graphics.MeasureString(stringToPrint, font, measureRect.Size, new StringFormat(), out charTotal, out lineTotal).Height;

            yPos += height;
            // The same unsigned wrap applies here as in the other overloads.
            noOfLines -= (uint)lineTotal;
        }

        /// <summary>
        /// As above, but between the left and right margins
        /// </summary>
        /// <param name="stringToPrint"></param>
        /// <param name="font"></param>
        /// <param name="newArgs"></param>
        protected void PrintLongString(
            string stringToPrint,
            Font font,
            PrintPageEventArgs newArgs
            )
        {
            PrintLongString(stringToPrint, font, (float)newArgs.MarginBounds.Left, newArgs);

            GC.KeepAlive(this);
        }

        protected unsafe void PrintLongString(
            NativeString* stringToPrint,
            Font font,
            PrintPageEventArgs newArgs
            )
        {
            // The native string is converted to a managed string before it is printed.
            string local = DucoUtils.ConvertString(stringToPrint);
            PrintLongString(local, font, (float)newArgs.MarginBounds.Left, newArgs);

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Prints the string centrally at the height yPos on the page in the newArgs
        /// </summary>
        /// <param name="stringToPrint">String to print</param>
        /// <param name="font">Font to print</param>
        /// <param name="newArgs">PrintPageEventArgs of object</param>
        protected void PrintStringCentrally(string stringToPrint, Font font, PrintPageEventArgs newArgs)
        {
            StringFormat stringFormat = new StringFormat();
            // The text is centred on the full page width rather than within the margins, and yPos
            // does not move.
            SizeF stringSize = newArgs.Graphics.MeasureString(stringToPrint, font, (int)newArgs.PageBounds.Width);
            float xPos = (float)(newArgs.PageBounds.Width - stringSize.Width) * 0.5f;
            if (printThisPage)
            {
                newArgs.Graphics.DrawString(stringToPrint, font, Brushes.Black, xPos, yPos, stringFormat);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Prints the string at an explicit position yPos on the page, and prints no more than maxLength lenngth of string
        /// </summary>
        /// <param name="stringToPrint">String to print</param>
        /// <param name="font">Font to print</param>
        /// <param name="xPosition">Left point of the print should start</param>
        /// <param name="maxLength">Maximum length of string to print</param>
        /// <param name="newArgs">PrintPageEventArgs of object</param>
        protected unsafe void PrintStringMaxLength(string stringToPrint, Font font, float* xPosition, float maxLength, PrintPageEventArgs newArgs)
        {
            if (maxLength > 0)
            {
                string printString = stringToPrint;
                // trim string to maxLength
                SizeF stringMeasure = newArgs.Graphics.MeasureString(stringToPrint, font, newArgs.PageBounds.Width);

                if (stringMeasure.Width > maxLength)
                {
                    // Removes one character at a time until the text fits, which can leave an
                    // empty string.
                    while (printString.Length > 0)
                    {
                        printString = printString.Substring(0, printString.Length - 1);
                        stringMeasure = newArgs.Graphics.MeasureString(printString, font, newArgs.PageBounds.Width);

                        if (stringMeasure.Width <= maxLength)
                        {
                            break;
                        }
                    }
                }

                StringFormat stringFormat = new StringFormat();

                if (printThisPage)
                {
                    newArgs.Graphics.DrawString(printString, font, Brushes.Black, xPosition[0], yPos, stringFormat);
                }

                // inc the xPosition
                xPosition[0] += (float)maxLength;
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Prints the string right-justified in the given space
        /// </summary>
        /// <param name="stringToPrint">String to print</param>
        /// <param name="font">Font to print</param>
        /// <param name="xPosition">Left point of the print should start</param>
        /// <param name="maxLength">Maximum length of string to print</param>
        /// <param name="printArgs">PrintPageEventArgs of object</param>
        protected unsafe void PrintStringRightJustified(string stringToPrint, Font font, float* xPosition, float maxLength, PrintPageEventArgs printArgs)
        {
            // Does nothing when the width is zero or negative, and the position is left unchanged.
            if (maxLength > 0)
            {
                string printString = stringToPrint;
                // trim string to maxLength
                SizeF stringMeasure = printArgs.Graphics.MeasureString(stringToPrint, font, printArgs.PageBounds.Width);

                if (stringMeasure.Width > maxLength)
                {
                    while (printString.Length > 0)
                    {
                        printString = printString.Substring(0, printString.Length - 1);
                        stringMeasure = printArgs.Graphics.MeasureString(printString, font, printArgs.PageBounds.Width);

                        if (stringMeasure.Width <= maxLength)
                        {
                            break;
                        }
                    }
                }

                // right justify the text in the xPosition
                float leftPos = xPosition[0] + (float)(maxLength - stringMeasure.Width);
                xPosition[0] = (float)(leftPos);

                StringFormat stringFormat = new StringFormat();

                if (printThisPage)
                {
                    printArgs.Graphics.DrawString(printString, font, Brushes.Black, xPosition[0], yPos, stringFormat);
                }

                // inc the xPosition
                xPosition[0] = (float)(stringMeasure.Width + xPosition[0]);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Add the boilerplate footer on the bottom left of the next available line of the page
        /// </summary>
        /// <param name="printFont"></param>
        /// <param name="ringerStringFormat"></param>
        /// <param name="newArgs"></param>
        /// <param name="pageNo"></param>
        protected void addDucoFooter(Font printFont, StringFormat ringerStringFormat, PrintPageEventArgs newArgs, short pageNo)
        {
            // Draws the centred credit line first, which also takes two lines off the page count.
            this.addDucoFooter(printFont, ringerStringFormat, newArgs);

            float stringHeight = printFont.GetHeight(newArgs.Graphics);

            // construct a nice string of the page number
            string footerPageNo = "Page " + pageNo;

            // draw in the right hand side
            SizeF measure = newArgs.Graphics.MeasureString(footerPageNo, printFont);

            // find the bottom margin
            float dist = (float)(newArgs.PageBounds.Height - ((float)newArgs.MarginBounds.Top + (float)newArgs.MarginBounds.Height));

            // new X position justified correctly.
            float xPos = (float)((float)newArgs.MarginBounds.Width - (float)measure.Width);
            xPos = (float)((float)newArgs.MarginBounds.Left + (float)xPos);

            float yPos;

            // If the margin holds 1.5 line heights, the page number goes inside it; otherwise it
            // sits just above the margin.
            if (dist >= (float)(stringHeight * 1.5f))
            {
                yPos = (float)((float)newArgs.MarginBounds.Bottom + (float)(stringHeight * 0.5f));
                if (dist > (stringHeight * 0.5f))
                {
                    // Centres the number in the margin space below half a line.
                    yPos = (float)(((float)(dist - (stringHeight * 0.5f)) * 0.5f) + (float)yPos);
                }
            }
            else
            {
                yPos = (float)((float)(newArgs.MarginBounds.Top + newArgs.MarginBounds.Height) - stringHeight);
            }

            if (printThisPage)
            {
                newArgs.Graphics.DrawString(footerPageNo, printFont, Brushes.LightGray, (float)xPos, yPos, ringerStringFormat);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Add the main boilerplater in the central bottom for footers
        /// </summary>
        /// <param name="printFont"></param>
        /// <param name="ringerStringFormat"></param>
        /// <param name="newArgs"></param>
        protected void addDucoFooter(Font printFont, StringFormat ringerStringFormat, PrintPageEventArgs newArgs)
        {
            String boilerplateString = "Produced by Duco - download from www.ringing-software.example";

            SizeF measure = newArgs.Graphics.MeasureString(boilerplateString, printFont);
            float ringerXpos = (float)((float)((newArgs.MarginBounds.Width) - measure.Width) * 0.5f);
            ringerXpos = (float)((float)newArgs.MarginBounds.Left + (float)ringerXpos);
            // Two lines are reserved for the credit line even on pages where it is not drawn.
            noOfLines -= 2;

            if (printThisPage)
            {
                // Drawn from the bottom of the margin box, so it lies in the bottom margin.
                newArgs.Graphics.DrawString(boilerplateString, printFont, Brushes.LightGray, ringerXpos, (float)newArgs.MarginBounds.Bottom, ringerStringFormat);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Get the height of a column header
        /// </summary>
        /// <param name="theColumn">Column to measure header of</param>
        /// <param name="printArgs">PrintPageEventArgs of object</param>
        /// <param name="rotate">Whether the column header should be rotated or not</param>
        /// <returns></returns>
        protected float ColumnHeaderSize(DataGridViewColumn theColumn, PrintPageEventArgs printArgs, bool rotate)
        {
            // Headers are measured in the large font, and a null header value throws.
            SizeF headerSize = printArgs.Graphics.MeasureString(theColumn.HeaderCell.Value.ToString(), largeFont);
            if (rotate)
            {
                // When rotated, the text width becomes the row height, so the tallest header is
                // kept.
                this.maxHeaderRowHeight = Math.Max(this.maxHeaderRowHeight, headerSize.Width);
                return headerSize.Height;
            }

            return headerSize.Width;
        }

        /// <summary>
        /// Measure the height of the long string when printed
        /// </summary>
        /// <param name="stringToPrint"></param> 
        /// <param name="stringFormat"></param>
        /// <param name="font"></param>
        /// <param name="maxWidth"></param>
        /// <param name="printArgs"></param>
        /// <returns></returns>
        protected uint MeasureLongStringHeight(
            string stringToPrint,
            StringFormat stringFormat,
            Font font,
            float maxWidth,
            PrintPageEventArgs printArgs
            )
        {
            // define formats
            RectangleF measureRect = new RectangleF(0, 0, maxWidth, 1000f);

            // simply do the math as below

            int charactersFitted = 0;
            // Only measures the text; nothing is drawn and the position is not changed.
            int linesFilled = 0;

            printArgs.Graphics.MeasureString(stringToPrint, font, measureRect.Size, stringFormat, out charactersFitted, out linesFilled);

            GC.KeepAlive(this);
            return (uint)linesFilled;
        }

        /// <summary>
        /// Trim the string to maximumLength + append the charToAppend if present
        /// </summary>
        /// <param name="stringToPrint"></param>
        /// <param name="font"></param>
        /// <param name="maxLength"></param>
        /// <param name="printArgs"></param>
        /// <param name="charToAppend"></param>
        /// <returns></returns>
        protected string TrimString(String stringToPrint, StringFormat stringFormat, Font font, float maxLength, PrintPageEventArgs printArgs, string charToAppend, ref bool trimmed)
        {
            trimmed = false;

            // A maxLength of -1 means no limit and skips the reserved space.
            if (maxLength != -1)
            {
                // subtract width of letter a plus 5 pixels from the maxLength
                maxLength -= (TextRenderer.MeasureText("a", font).Width + 5);
            }

            string localStringToPrint = stringToPrint.Trim();
            int length = localStringToPrint.Length;
            // measure length of string - trim to the maximum length - cut off the end if too long
            SizeF stringMeasure = printArgs.Graphics.MeasureString(localStringToPrint, font, printArgs.PageBounds.Width, stringFormat);

            if (stringMeasure.Width > maxLength)
            {
                // Stops when the text fits, or when no characters remain for a limit too small
                // for any text.
                while (maxLength != -1.0f && length > 0)
                {
                    --length;
                    String stringAttempt = localStringToPrint.Substring(0, length);
                    stringMeasure = printArgs.Graphics.MeasureString(stringAttempt, font, printArgs.PageBounds.Width, stringFormat);

                    if (!trimmed)
                    {
                        trimmed = true;
                    }

                    if (stringMeasure.Width <= maxLength)
                    {
                        break;
                    }
                }
            }

            // The suffix is added after trimming, so the result can be wider than maxLength.
            string returnString = localStringToPrint.Substring(0, length) + charToAppend;

            GC.KeepAlive(this);
            return returnString;
        }

        /// <summary>
        /// Trim the string to maxLength + appends the substring from the DataGridViewCell
        /// </summary>
        /// <param name="nextCell"></param>
        /// <param name="font"></param>
        /// <param name="maxLength"></param>
        /// <param name="args"></param>
        /// <param name="charToAppend"></param>
        /// <returns></returns>
        protected string TrimString(
            DataGridViewCell nextCell,
            StringFormat stringFormat,
            Font font,
            float maxLength,
            PrintPageEventArgs newArgs,
            string charToAppend,
            ref bool trimmed)
        {
            // A null cell gives just the suffix, so the tab columns stay aligned.
            if (nextCell.Value != null)
            {
                string cellString = nextCell.Value.ToString().Trim();

                GC.KeepAlive(this);

                return this.TrimString(cellString, stringFormat, font, maxLength, newArgs, charToAppend, ref trimmed);
            }

            // An empty cell still returns the tab so that later fields keep their columns.
            return charToAppend;
        }
    }
}
