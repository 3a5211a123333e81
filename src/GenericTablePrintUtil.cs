using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace DucoUI
{
    /// <summary>
    /// Prints the visible columns of a table under a title, with the header row on each page,
    /// over as many pages as its rows take. A column is as wide as its widest text and a gap, all
    /// narrowed alike where the table is wider than the page.
    /// </summary>
    public class GenericTablePrintUtil : PrintUtilBase
    {
        private string title;
        private DataGridView dataGridView;
        private List<DataGridViewColumn> columns;
        private float[] widths;
        private float gap;
        private short pageNo;

        public GenericTablePrintUtil(DatabaseManager theDatabase, PrintPageEventArgs printArgs, string newTitle)
            : base(theDatabase, 8f, printArgs, false)
        {
            title = newTitle;
        }

        /// <summary>Sets the table to print, and whether its header cells are turned to run up the page.</summary>
        public void SetObjects(DataGridView newDataGridView, bool newRotateHeaderCells)
        {
            dataGridView = newDataGridView;
            rotateHeaderCells = newRotateHeaderCells;
        }

        /// <summary>Sets the table to print, naming whom it is for after the title; the other values are the table's own layout.</summary>
        public void SetObjects(DataGridView newDataGridView, string objectName, Duco.TObjectType objectType, string subTitle, short fixedColumns, short noOfColumns)
        {
            title += objectName + subTitle;
            SetObjects(newDataGridView, false);
        }

        /// <summary>Prints the next page, and sets HasMorePages while rows remain.</summary>
        public override unsafe void printObject(PrintPageEventArgs args, PrinterSettings printSettings)
        {
            if (widths == null)
            {
                MeasureColumns(args);
            }
            StartPage(title, args, ++pageNo);
            PrintHeader(args);
            for (; printingResultNumber < dataGridView.Rows.Count && noOfLines > 0; ++printingResultNumber, --noOfLines)
            {
                DataGridViewRow row = dataGridView.Rows[printingResultNumber];
                float xPos = leftMargin;
                for (int i = 0; i < columns.Count; ++i)
                {
                    float start = xPos;
                    string text = Convert.ToString(row.Cells[columns[i].Index].Value);
                    if (columns[i].DefaultCellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
                        PrintStringRightJustified(text, normalFont, &xPos, widths[i] - gap, args);
                    else
                        PrintStringMaxLength(text, normalFont, &xPos, widths[i], args);
                    xPos = start + widths[i];
                }
                yPos += lineHeight;
            }
            args.HasMorePages = printingResultNumber < dataGridView.Rows.Count;
        }

        private void MeasureColumns(PrintPageEventArgs args)
        {
            columns = dataGridView.Columns.Cast<DataGridViewColumn>().Where(column => column.Visible).OrderBy(column => column.DisplayIndex).ToList();
            widths = new float[columns.Count];
            gap = args.Graphics.MeasureString("a", normalFont).Width;
            for (int i = 0; i < columns.Count; ++i)
            {
                widths[i] = ColumnHeaderSize(columns[i], args, rotateHeaderCells);
                for (int row = 0; row < dataGridView.Rows.Count; ++row)
                {
                    string text = Convert.ToString(dataGridView.Rows[row].Cells[columns[i].Index].Value);
                    widths[i] = Math.Max(widths[i], args.Graphics.MeasureString(text, normalFont).Width);
                }
                widths[i] += gap;
            }
            float scale = Math.Min(1f, args.MarginBounds.Width / Math.Max(1f, widths.Sum()));
            for (int i = 0; i < widths.Length; ++i)
            {
                widths[i] *= scale;
            }
        }

        /// <summary>Prints the column headers, turned where asked, and a line under them.</summary>
        private unsafe void PrintHeader(PrintPageEventArgs args)
        {
            float height = rotateHeaderCells ? maxHeaderRowHeight : largeFont.GetHeight(args.Graphics);
            float xPos = leftMargin;
            for (int i = 0; i < columns.Count; ++i)
            {
                float start = xPos;
                string text = columns[i].HeaderText;
                if (!rotateHeaderCells)
                {
                    PrintStringMaxLength(text, largeFont, &xPos, widths[i], args);
                }
                else if (printThisPage)
                {
                    GraphicsState state = args.Graphics.Save();
                    args.Graphics.TranslateTransform(xPos, yPos + height);
                    args.Graphics.RotateTransform(-90f);
                    args.Graphics.DrawString(text, largeFont, Brushes.Black, 0f, 0f);
                    args.Graphics.Restore(state);
                }
                xPos = start + widths[i];
            }
            yPos += height;
            noOfLines -= Math.Min(noOfLines, (uint)Math.Ceiling(height / lineHeight));
            PrintLine((int)leftMargin, (uint)xPos, (uint)yPos, args);
        }
    }
}
