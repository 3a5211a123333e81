using System;
using System.Collections;
using System.Windows.Forms;

namespace DucoUI {
    public partial class TableSorterByTime : IComparer, IDisposable {
        protected bool ascending;
        protected int columnId;

        public TableSorterByTime(bool newAscending, int newColumnId) {
            ascending = newAscending;
            columnId = newColumnId;
        }

        /// <summary>
        /// Rows are cast to DataGridViewRow without a check, so this sorter only suits grids whose
        /// rows are DataGridViewRow. Both branches pass the rows to an overload that takes rows.
        /// </summary>
        public virtual int Compare(object x, object y) {
            DataGridViewRow firstRow = (DataGridViewRow) x;
            DataGridViewRow secondRow = (DataGridViewRow) y;
            return (ascending ? Compare(firstRow, secondRow) : Compare(secondRow, firstRow));
        }

        /// <summary>Orders the rows by the time in the column, "3:05", the shorter first.</summary>
        public int Compare(DataGridViewRow first, DataGridViewRow second) {
            return TableSorterByCount.Number(TableSorterByCount.Text(first, columnId)).CompareTo(TableSorterByCount.Number(TableSorterByCount.Text(second, columnId)));
        }


        protected virtual void Dispose(bool disposing) {
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class TableSorterByString : IComparer, IDisposable {
        private bool ascending;
        private int columnId;

        public TableSorterByString(bool newAscending, int newColumnId) {
            ascending = newAscending;
            columnId = newColumnId;
        }

        public virtual int Compare(object x, object y) {
            // Same reference means equal rows; this skips the cell reads.
            if (x == y) {
                return 0;
            }

            string s = ConvertValueToString((DataGridViewRow) x, columnId);
            string e = ConvertValueToString((DataGridViewRow) y, columnId);
            int t;
            // Descending order swaps the arguments rather than negating the result, which would
            // misbehave if a comparison ever returned int.MinValue.
            if (ascending) {
                t = string.Compare(s, e);
                GC.KeepAlive(this);
                return t;
            } else {
                int @as = string.Compare(e, s);
                GC.KeepAlive(this);
                return @as;
            }
        }

        /// <summary>
        /// A cellNumber of -1 means the row header value. A null value or any failure reading the
        /// cell gives "", so empty and unreadable cells sort together at the ascending front.
        /// </summary>
        protected String ConvertValueToString(DataGridViewRow row, int cellNumber) {
            string s = "";
            try {
                object e = null;
                if (cellNumber != -1)
                    e = row.Cells[cellNumber].Value;
                else
                    e = row.HeaderCell.Value;
                if (e != null)
                    s = Convert.ToString(e);
            } catch (Exception) {
                s = "";
            }

            return s;
        }

        protected virtual void Dispose(bool disposing) {
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public class TableSorterByHeaderCell : IComparer, IDisposable {
        private bool ascending;

        public TableSorterByHeaderCell(bool newAscending) {
            ascending = newAscending;
        }

        public virtual int Compare(object x, object y) {
            string s = Convert.ToString(((DataGridViewRow) x).HeaderCell.Value);
            string e = Convert.ToString(((DataGridViewRow) y).HeaderCell.Value);
            // Shorter header text sorts before longer text when ascending, after it when
            // descending. For example "9" against "10" returns 1 - 2 = -1 when ascending, so
            // "9" comes first.
            if (s.Length != e.Length) {
                int t = ascending ? s.Length - e.Length : e.Length - s.Length;
                GC.KeepAlive(this);
                return t;
            }

            // Only texts of equal length reach this, so for digit-only headers it ranks them by
            // value in the sort direction.
            int @as = ascending ? string.Compare(s, e) : string.Compare(e, s);
            GC.KeepAlive(this);
            return @as;
        }

        protected virtual void Dispose(bool disposing) {
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
