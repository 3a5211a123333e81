using System;
using System.Windows.Forms;

namespace DucoUI
{
    /// <summary>Orders table rows by the date in a cell, as the screens show dates; a blank is earliest.</summary>
    public class TableSorterByDate : TableSorterByCount
    {
        public TableSorterByDate(bool newAscending, int newColumnId) : base(newAscending, newColumnId)
        {
        }

        protected override double Key(DataGridViewRow row)
        {
            DateTime date;
            return DateTime.TryParse(Text(row, columnId), out date) ? date.Ticks : 0;
        }
    }
}
