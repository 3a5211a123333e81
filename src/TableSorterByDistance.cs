using System.Windows.Forms;

namespace DucoUI
{
    /// <summary>Orders table rows by a distance in a cell: the number before its unit ("12.5 miles").</summary>
    public class TableSorterByDistance : TableSorterByCount
    {
        public TableSorterByDistance(bool newAscending, int newColumnId) : base(newAscending, newColumnId)
        {
        }

        protected override double Key(DataGridViewRow row) => Number(Text(row, columnId).Trim().Split(' ')[0]);
    }
}
