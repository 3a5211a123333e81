using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>Helpers for the screens' editors and printing.</summary>
    public static unsafe class DucoUIUtils
    {
        /// <summary>Prints the document, previewed first where the database settings ask for a preview.</summary>
        public static void PrintOrPreview(DatabaseManager database, PrintDocument document, IWin32Window owner)
        {
            if (database.Settings()->Data.Get("PrintPreview", "True") == "True")
            {
                using (PrintPreviewDialog preview = new PrintPreviewDialog { Document = document })
                {
                    preview.ShowDialog(owner);
                }
            }
            else
            {
                using (PrintDialog dialog = new PrintDialog { Document = document })
                {
                    if (dialog.ShowDialog(owner) == DialogResult.OK)
                        document.Print();
                }
            }
        }

        /// <summary>A table row with this header (null: none) and these cell values.</summary>
        public static DataGridViewRow NewRow(object header, params object[] values)
        {
            DataGridViewRow row = new DataGridViewRow();
            row.HeaderCell.Value = header;
            foreach (object value in values)
                row.Cells.Add(new DataGridViewTextBoxCell { Value = value });
            return row;
        }

        /// <summary>A row for what was counted under one name, in its header: performances, changes and time.</summary>
        public static DataGridViewRow TallyRow(string name, PerformanceTally tally) => NewRow(name, tally.count, tally.changes, DucoUtils.TimeString(tally.time));

        /// <summary>A row for what was counted for a method: its id, full name, performances, changes and time.</summary>
        public static DataGridViewRow MethodRow(RingingDatabaseData database, uint methodId, PerformanceTally tally)
        {
            return NewRow(null, methodId, (database.Methods.FindObject(methodId) as MethodData)?.FullName(database.Settings) ?? "", tally.count, tally.changes, DucoUtils.TimeString(tally.time));
        }

        /// <summary>A row for what was circled: its id and name, times circled, performances, date first circled, then each bell's count up to the columns given.</summary>
        public static DataGridViewRow CircleRow(uint id, string name, BellCircle circle, int noOfColumns)
        {
            string date = circle.circledDate.Valid() ? circle.circledDate.ToDateTime().ToShortDateString() : "";
            return NewRow(null, new object[] { id, name, circle.TimesCircled(), circle.performances, date }.Concat(circle.BellCounts(noOfColumns)).ToArray());
        }

        /// <summary>
        /// Closing while the worker runs waits for it: the close is put off, the work cancelled, and
        /// the screen closes once the worker has finished, so that nothing it reads is freed under it.
        /// </summary>
        public static void CloseWhenWorkerDone(Form form, BackgroundWorker worker, FormClosingEventArgs e)
        {
            if (!worker.IsBusy)
                return;
            e.Cancel = true;
            worker.CancelAsync();
            RunWorkerCompletedEventHandler close = null;
            close = (sender, done) =>
            {
                worker.RunWorkerCompleted -= close;
                form.Close();
            };
            worker.RunWorkerCompleted += close;
        }

        /// <summary>
        /// Hands each row built on the worker's thread to its progress report, which adds it to a
        /// table on the screen's thread; stops, marking the work cancelled, once a cancel is asked for.
        /// </summary>
        public static void ReportRows(BackgroundWorker worker, DoWorkEventArgs e, ICollection<DataGridViewRow> rows)
        {
            int done = 0;
            foreach (DataGridViewRow row in rows)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                worker.ReportProgress(++done * 100 / rows.Count, row);
            }
        }

        /// <summary>True for a digit typed without Shift, and for the keys that edit or move in a box.</summary>
        public static bool NumericKey(ref KeyEventArgs e, Keys modifierKeys)
        {
            bool digit = (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && modifierKeys != Keys.Shift) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9);
            switch (e.KeyCode)
            {
                case Keys.Back:
                case Keys.Delete:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Tab:
                case Keys.Enter:
                    return true;
                default:
                    return digit;
            }
        }
    }
}
