/*
 * Compares two objects through a chain of comparers: those added by AddSortObject are tried in the
 * order they were added, and the first non-zero result wins. A header-cell comparer built in the
 * constructor breaks any tie that remains. CreateSortObject maps each TSortType to a comparer
 * class, and any type without a case of its own gets a string comparer.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Duco;

namespace DucoUI
{
    // custom table sorter for a ListView
    public class DucoTableSorter : IComparer, IDisposable
    {
        /// <summary>
        /// Comparers in the order they were added, so an earlier one takes precedence over a later
        /// one.
        /// </summary>
        private ArrayList sorters;
        private IComparer headerCellSort;
        public DucoTableSorter(bool headerCellAscending, TSortType newHeaderCellSortType)
        {
            sorters = new ArrayList();
            headerCellSort = CreateSortObject(newHeaderCellSortType, headerCellAscending, -1);
        }
        public IComparer AddSortObject(TSortType objectType, bool ascending, int cellNumber)
        {
            IComparer sortObject;

            sortObject = CreateSortObject(objectType, ascending, cellNumber);
            // The comparer is both stored and returned, so the order of AddSortObject calls sets
            // the priority of the keys.
            sorters.Add(sortObject);

            GC.KeepAlive(this);
            return sortObject;
        }
        public virtual int Compare(object lhr, object rhs)
        {
            int result = 0;

            IEnumerator sorterEnum = sorters.GetEnumerator();

            while (sorterEnum.MoveNext() != false)
            {
                IComparer sorter = (IComparer)sorterEnum.Current;
                result = sorter.Compare(lhr, rhs);

                // For example, if the first comparer returns 0 for equal strings and the second
                // returns -1, the result is -1 and no later comparer is asked.
                if (result != 0)
                {
                    break;
                }
            }
            // This covers a full tie and also an empty chain, where the header-cell comparer alone
            // decides.
            if (result == 0)
            {
                result = headerCellSort.Compare(lhr, rhs);
            }

            GC.KeepAlive(this);
            return result;
        }
        protected IComparer CreateSortObject(TSortType sortType, bool ascending, int cellNumber)
        {
            IComparer sortObject;
            switch (sortType)
            {
                case TSortType.HEADER_CELL_SORT:
                    sortObject = new TableSorterByHeaderCell(ascending);
                    break;
                case TSortType.TIME_SORT:
                    sortObject = new TableSorterByTime(ascending, cellNumber);
                    break;
                case TSortType.COUNT_SORT:
                    sortObject = new TableSorterByCount(ascending, cellNumber);
                    break;
                case TSortType.DATE_SORT:
                    sortObject = new TableSorterByDate(ascending, cellNumber);
                    break;
                case TSortType.FLOAT_SORT:
                    sortObject = new TableSorterByFloat(ascending, cellNumber);
                    break;
                case TSortType.DISTANCE_SORT:
                    sortObject = new TableSorterByDistance(ascending, cellNumber);
                    break;
                // STRING_SORT has no case of its own, so it and any other unmatched type land
                // here.
                default:
                    sortObject = new TableSorterByString(ascending, cellNumber);
                    break;
            }
            return sortObject;
        }
        /// <summary>
        /// No resources are held, so there is nothing to release in either mode.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
