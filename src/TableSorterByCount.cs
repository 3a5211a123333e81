using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace DucoUI
{
    /// <summary>
    /// Orders table rows by the number in a cell (-1: the row header): a count, a decimal, or a
    /// time written as hours and minutes ("3:05"), which counts in minutes. A blank is 0.
    /// </summary>
    public class TableSorterByCount : IComparer
    {
        protected bool ascending;
        protected int columnId;

        public TableSorterByCount(bool newAscending, int newColumnId)
        {
            ascending = newAscending;
            columnId = newColumnId;
        }

        public int Compare(object first, object second)
        {
            int result = Key((DataGridViewRow)first).CompareTo(Key((DataGridViewRow)second));
            return ascending ? result : -result;
        }

        protected virtual double Key(DataGridViewRow row) => Number(Text(row, columnId));

        public static string Text(DataGridViewRow row, int cellNumber) => Convert.ToString(cellNumber == -1 ? row.HeaderCell.Value : row.Cells[cellNumber].Value);

        public static double Number(string text)
        {
            double number, minutes;
            if (double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                return number;
            string[] parts = text.Split(':');
            return parts.Length == 2 && double.TryParse(parts[0], out number) && double.TryParse(parts[1], out minutes) ? number * 60 + minutes : 0;
        }
    }
}
