namespace DucoUI
{
    /// <summary>Orders table rows by the decimal number in a cell, such as changes per minute.</summary>
    public class TableSorterByFloat : TableSorterByCount
    {
        public TableSorterByFloat(bool newAscending, int newColumnId) : base(newAscending, newColumnId)
        {
        }
    }
}
