using DatabaseLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DucoUI
{
    public partial class UnpaidPealFeesUI : System.Windows.Forms.Form
    {
        protected ComboBox feePayers;
        protected Container components = null;
        protected DataGridView dataGridView1;
        protected ComboBox association;
        protected RingerDisplayCache ringerCache;
        protected bool generating;
        protected List<short> allAssociationIds;
        protected DatabaseManager database;

        public UnpaidPealFeesUI(DatabaseManager theDatabase)
        {
            generating = false;
            database = theDatabase;

            try
            {
                ringerCache = RingerDisplayCache.CreateDisplayCacheWithFeePayers(database, true);

                allAssociationIds = new List<short>();
                InitializeComponent();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        private void DisposeComponents()
        {
            if (components == null)
            {
                return;
            }
            components.Dispose();
        }

        protected void CloseBtn_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        protected void CopyBtn_Click(object sender, System.EventArgs e)
        {
            string text = "";
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                text += row.Cells[pealNameColumn.Index].Value;
                text += "\t";
                text += row.Cells[dateColumn.Index].Value;
                text += "\t";
                text += row.Cells[owingColumn.Index].Value;
                text += "\r\n";
            }

            Clipboard.SetDataObject(text);
        }

        protected void ItemChanged(object sender, EventArgs e)
        {
            Regenerate();
        }

        protected void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumnCollection columns = dataGridView1.Columns;
            int columnIndex = e.ColumnIndex;
            DataGridViewColumn item = columns[columnIndex];

            if (item.SortMode == DataGridViewColumnSortMode.Programmatic)
            {
                pealNameColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                FeePayerColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                paidColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                owingColumn.HeaderCell.SortGlyphDirection = SortOrder.None;

                SortOrder oldDir = item.HeaderCell.SortGlyphDirection;
                SortOrder newDir;
                bool ascending;
                switch (oldDir)
                {
                    case SortOrder.None:
                    case SortOrder.Descending:
                        newDir = SortOrder.Ascending;
                        ascending = true;
                        break;
                    default:
                        newDir = SortOrder.Descending;
                        ascending = false;
                        break;
                }

                DucoTableSorter dt = new DucoTableSorter(ascending, TSortType.ST_Number);
                dt.AddSortObject(TSortType.ST_Date, newDir == SortOrder.Ascending, idColumn.Index);

                dataGridView1.Sort(dt);
                item.HeaderCell.SortGlyphDirection = newDir;
            }
            else
            {
                dateColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
        }
    }
}
