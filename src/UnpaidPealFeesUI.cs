/*
 * Lists the performances with a fee left unpaid, filtered by association, fee payer and an
 * optional year. Load fills the filter controls while `generating` holds Regenerate back, then
 * builds the table once. After that, each filter change calls Regenerate, which clears the grid
 * and queries the database again. Each row keeps its performance id in the id column: a
 * double-click opens that performance, and Copy puts the name, date and owing columns on the
 * clipboard. Clicking a column header sorts the rows and moves the sort arrow to that column.
 */
using Duco;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DucoUI
{
    public partial class UnpaidPealFeesUI : System.Windows.Forms.Form
    {
        protected ComboBox feePayers;
        protected Container components = null;
        protected DataGridView dataGridView1;
        protected ComboBox association;
        /// <summary>
        /// Built with the fee payers; Load fills the feePayers list from it, and Regenerate reads
        /// the chosen RingerItem back from that list.
        /// </summary>
        protected RingerDisplayCache ringerCache;
        /// <summary>
        /// True only while Load fills the controls; Regenerate returns at once while it is set.
        /// </summary>
        protected bool generating;
        /// <summary>
        /// Runs parallel to association.Items: entry i is the id of item i. Entry 0 is -1 for the
        /// blank "any association" item, which is why Regenerate treats index 0 apart.
        /// </summary>
        protected List<short> allAssociationIds;
        protected DatabaseManager database;

        public UnpaidPealFeesUI(DatabaseManager theDatabase)
        {
            generating = false;
            database = theDatabase;

            // If building the cache or the controls throws, the form is disposed before the
            // exception is rethrown, so the caller gets no half-built window.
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

        /// <summary>
        /// Disposes the designer container if one was made; when `components` is null there is
        /// nothing to free.
        /// </summary>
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
            // Each grid row becomes one line: name, date and owing separated by tabs, ended by CR
            // LF, so a spreadsheet pastes the text into columns. The payers and paid columns are
            // left out.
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

        /// <summary>Lists the associations (a blank first: any), the fee payers and the years, then the performances.</summary>
        protected unsafe void UnpaidPealFeesUI_Load(object sender, EventArgs e)
        {
            // Regenerate is blocked until every filter holds its value; the single call at the end
            // of this method then builds the table.
            generating = true;
            Icon = SystemDefaultIcon.DefaultSystemIcon();
            // The blank item and the -1 id are added together so that association.Items and
            // allAssociationIds stay aligned from index 0.
            association.Items.Add("");
            allAssociationIds.Add(-1);
            ObjectId id = new ObjectId();
            // FirstAssociation fills id with the first association and NextAssociation advances
            // it; the loop stops when either returns false. Each association found is handed, with
            // both lists, to AddAssociationOption.
            for (bool found = database.FirstAssociation(&id, false); found; found = database.NextAssociation(&id, true, false))
                DatabaseGenUtils.AddAssociationOption(&id, allAssociationIds, database, association);
            ringerCache.PopulateControl(feePayers, false);
            // Maximum and Minimum are set before Value because a NumericUpDown rejects a value
            // outside its range. With the default maximum still in place, today's year would not
            // fit.
            yearSelector.Maximum = DateTime.Today.Year;
            yearSelector.Minimum = 1600;
            yearSelector.Value = DateTime.Today.Year;
            generating = false;
            Regenerate();
        }

        protected void Association_SelectedIndexChanged(object sender, EventArgs e)
        {
            Regenerate();
        }

        protected unsafe void DataGridView1_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is the header row, which has no performance id.
            if (e.RowIndex >= 0)
            {
                ObjectId id = new ObjectId(Convert.ToUInt32(dataGridView1.Rows[e.RowIndex].Cells[idColumn.Index].Value));
                PealUI.ShowPeal(database, MdiParent, &id);
            }
        }

        /// <summary>
        /// Lists the performances of the association (blank: any) and year (if enabled) with a bell
        /// whose fee the payer (blank: anyone) has not paid: the payers who owe, what was paid,
        /// and what is owed at the fee the other bells paid.
        /// </summary>
        protected unsafe void Regenerate()
        {
            if (generating)
                return;
            dataGridView1.Rows.Clear();
            RingerItem payer = feePayers.SelectedItem as RingerItem;
            // With no payer chosen, InvalidId stands for every payer, both in the database query
            // and in the FindAll filter below.
            ObjectId feePayerId = new ObjectId(payer == null ? ObjectId.InvalidId : (uint)payer.Id());
            // A SelectedIndex of 0 (the blank item) becomes InvalidId. Otherwise the id comes from
            // the parallel list: SelectedIndex 2 gives allAssociationIds[2].
            ObjectId associationId = new ObjectId(association.SelectedIndex > 0 ? (uint)allAssociationIds[association.SelectedIndex] : ObjectId.InvalidId);
            // This method owns the list: it is created here and freed after the loop through the
            // same AssociationIdList type.
            PealIdList* pealIds = (PealIdList*)AssociationIdList.Create();
            // 0 is passed as the year when the year box is unchecked.
            database.FindPealsWithUnpaidFees(&feePayerId, &associationId, enableYear.Checked ? (uint)yearSelector.Value : 0, pealIds);
            // One Peal is refilled for each id and destructed only once, after the loop.
            Peal peal = new Peal();
            foreach (uint pealId in pealIds->Data)
            {
                ObjectId id = new ObjectId(pealId);
                database.FindPeal(&id, &peal, false);
                PealData data = peal.Data;
                ObjectId towerId = new ObjectId(data.towerId), methodId = new ObjectId(data.methodId);
                uint payerId = feePayerId.objectId;
                // Fees with nothing paid, kept only for the chosen payer unless payerId is
                // InvalidId.
                List<PealFee> unpaid = data.fees.FindAll(fee => fee.amountPaid == 0 && (payerId == ObjectId.InvalidId || fee.feePayerId == payerId));
                // Distinct lists a payer who owes for several bells only once.
                string payers = string.Join(", ", unpaid.ConvertAll(fee => { ObjectId ringerId = new ObjectId(fee.feePayerId); return database.RingerName(&ringerId, null); }).Distinct());
                // The owed rate is the largest amount any bell paid, in hundredths. For example,
                // fees paid of 250, 250, 0 and 0 give a rate of 2.50; with two bells unpaid the
                // owing column shows 5.00. A performance with no fee records gives a rate of 0.
                decimal feePerBell = data.fees.Count == 0 ? 0 : data.fees.Max(paid => paid.amountPaid) / 100m;
                // The cells go in column order: id, name, date, payers, paid, owing. Trim drops
                // the outer spaces left by blank parts of the name.
                dataGridView1.Rows.Add(pealId, (data.changes + " " + database.FullName(TObjectType.kMethod, &methodId) + ", " + database.FullName(TObjectType.kTower, &towerId)).Trim(),
                    data.date.ToDateTime().ToShortDateString(), payers, (PealArguments.TotalPaid(data) / 100m).ToString("0.00"), (feePerBell * unpaid.Count).ToString("0.00"));
            }
            peal.Destruct();
            AssociationIdList.Delete((AssociationIdList*)pealIds);
            // The columns are sized once, after every row is in, rather than once per row.
            dataGridView1.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }

        protected void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewColumnCollection columns = dataGridView1.Columns;
            int columnIndex = e.ColumnIndex;
            DataGridViewColumn item = columns[columnIndex];

            // Only columns whose sort mode is Programmatic are sorted here.
            if (item.SortMode == DataGridViewColumnSortMode.Programmatic)
            {
                // The other columns' arrows are cleared so that only the clicked column shows one.
                pealNameColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                FeePayerColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                paidColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                owingColumn.HeaderCell.SortGlyphDirection = SortOrder.None;

                SortOrder oldDir = item.HeaderCell.SortGlyphDirection;
                SortOrder newDir;
                bool ascending;
                // An unsorted or descending column becomes ascending and an ascending one becomes
                // descending, so the first click sorts ascending.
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

                // The sorter gets the direction and a sort object for the clicked column's index.
                // The arrow is set only after Sort returns.
                DucoTableSorter dt = new DucoTableSorter(ascending, TSortType.ST_Number);
                dt.AddSortObject(TSortType.ST_Date, newDir == SortOrder.Ascending, columnIndex);

                dataGridView1.Sort(dt);
                item.HeaderCell.SortGlyphDirection = newDir;
            }
            else
            {
                // A click on a column that is not sorted programmatically clears the date column's
                // arrow.
                dateColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
            }
        }
    }
}
