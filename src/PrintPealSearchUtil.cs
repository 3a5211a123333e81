using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace DucoUI
{
    /// <summary>
    /// This class is designed to create print output for a peal or quarter peal search
    /// </summary>
    public unsafe class PrintPealSearchUtil : PrintUtilBase
    {
        protected DataGridView dataGridView;
        protected List<float> tabStops;

        public PrintPealSearchUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs) : base(theDatabase, 6f, printArgs, false)
        {
            tabStops = null;
        }

        public void SetObjects(
            DataGridView theDataGridView
            )
        {
            dataGridView = theDataGridView;
            printingResultNumber = 0;
        }

        // ----------------------------------------------------------------------------
        // The main print routine
        //
        //
        // ----------------------------------------------------------------------------
        public override void printObject(
            PrintPageEventArgs args,
            PrinterSettings printSettings
            )
        {
            StringFormat stringFormat = new StringFormat();

            // The credit line is drawn before the rows, which reserves its two lines first.
            addDucoFooter(normalFont, stringFormat, args);

            // set the column widths
            ValueType[] displayColumnList = new ValueType[8] {
                (uint)DucoEngineUtils.DisplayResultsOptions.ColId,
                (uint)DucoEngineUtils.DisplayResultsOptions.ColAssociation,
                (uint)DucoEngineUtils.DisplayResultsOptions.ColDate,
                (uint)DucoEngineUtils.DisplayResultsOptions.ColChanges,
                (uint)DucoEngineUtils.DisplayResultsOptions.ColMethod,
                (uint)DucoEngineUtils.DisplayResultsOptions.ColTower,
                (uint)DucoEngineUtils.DisplayResultsOptions.ColConductor,
                (uint)DucoEngineUtils.DisplayResultsOptions.ColDuration
            };

            bool trimmed = false;

            // Tab stops are measured over every row once, on the first page, and reused on later
            // pages.
            if (tabStops == null)
            {
                // work out a long string in each column width, and save this as a tab stop in a vector
                tabStops = new List<float>();

                // printingResultNumber is used here as the scan counter and is reset to 0 once the
                // scan ends.
                while (printingResultNumber < dataGridView.Rows.Count)
                {
                    DataGridViewRow dataRow = dataGridView.Rows[printingResultNumber];
                    for (uint i = 0; i < displayColumnList.Length; ++i)
                    {
                        ValueType column = displayColumnList[i];
                        uint columnIndex = (uint)column;
                        // measure the target line length required for the (padded) fields in this row
                        string s = dataRow.Cells[(int)columnIndex].Value.ToString();
                        float padding = 20f; //extra padding value to add to the tab stop calculation.

                        // Each column is as wide as its widest cell plus 20 units.
                        float width = args.Graphics.MeasureString(s, normalFont).Width + padding;
                        if (i >= tabStops.Count)
                        {
                            // no current size - just add it
                            tabStops.Add((float)width);
                        }
                        else
                        {
                            // already exists - check whether we need to change it
                            if (width > tabStops[(int)i])
                            {
                                // size of this grid bigger than maximum found.
                                tabStops.RemoveAt((int)i);
                                // Replaces the stored width with the larger one, so each stop
                                // holds the maximum found so far.
                                tabStops.Insert((int)i, (float)width);
                            }
                        }
                    }
                    // next row please!
                    ++printingResultNumber;
                }

                printingResultNumber = 0;
            }

            // write headers
            // construct string
            string headerString = "Id\tAssociation\tDate\tChanges\tMethod\tTower\tConductor\tTime";

            // set tabs
            stringFormat.SetTabStops(0, tabStops.ToArray());
            args.Graphics.DrawString(headerString, this.boldFont, Brushes.Black, this.leftMargin, this.yPos, stringFormat);

            // now to print the search itself.....
            if (this.noOfLines > 0)
            {
                while (printingResultNumber < dataGridView.Rows.Count)
                {
                    // The position moves down before each row, so the first row sits one line
                    // below the header.
                    this.yPos = (float)this.lineHeight + (float)this.yPos;
                    String printString = "";

                    DataGridViewRow dataRow = dataGridView.Rows[this.printingResultNumber];

                    for (int i = 0; i < displayColumnList.Length; ++i)
                    {
                        ValueType column = displayColumnList[i];
                        uint columnIndex = (uint)column;

                        // Each cell is trimmed to its own column width and followed by a tab.
                        printString = String.Concat(printString, TrimString(dataRow.Cells[(int)columnIndex], stringFormat, normalFont, (float)tabStops[i], args, "\t", ref trimmed));
                    }

                    args.Graphics.DrawString(printString, normalFont, Brushes.Black, this.leftMargin, this.yPos, stringFormat);

                    uint remainingLines = (uint)this.noOfLines - 1;
                    this.noOfLines = remainingLines;
                    ++printingResultNumber;

                    // A full page stops the loop, and the row counter carries the position to the
                    // next page.
                    if (remainingLines == 0)
                    {
                        break;
                    }
                }
            }

            // last line of the page printed
            if (this.printingResultNumber < dataGridView.Rows.Count && dataGridView.Rows.Count > 0)
            {
                // Resets the position for the next page while keeping the row counter.
                this.ResetPosition(args);

                args.HasMorePages = true;
            }
            else
            {
                // Resets the counter once all rows are done, so printing again starts from the
                // first row.
                this.printingResultNumber = 0;
            }
        }
    }
}
