using System;
using System.Linq;
using System.Windows.Forms;
using Duco;

namespace DucoUI
{
    /// <summary>Shows the alphabets of the alphabet screens, and opens the performance behind a letter.</summary>
    internal static unsafe class AlphabetGrid
    {
        /// <summary>Fills the grid, a column a letter and a row an alphabet, then frees the alphabets; returns how many are complete.</summary>
        public static int Show(DataGridView grid, AlphabetData* alphabets)
        {
            for (char letter = 'A'; letter <= 'Z'; ++letter)
                grid.Columns[grid.Columns.Add(letter.ToString(), letter.ToString())].SortMode = DataGridViewColumnSortMode.Programmatic;
            AlphabetResult result = alphabets->Data;
            for (int number = 0; number < result.alphabets.Count; ++number)
            {
                DataGridViewRow row = DucoUIUtils.NewRow(Convert.ToString(number + 1), result.alphabets[number].Select(letter => (object)letter?.name).ToArray());
                for (int letter = 0; letter < 26; ++letter)
                    row.Cells[letter].Tag = result.alphabets[number][letter]?.pealId;
                grid.Rows.Add(row);
            }
            int complete = result.Complete();
            AlphabetData.Delete(alphabets);
            return complete;
        }

        /// <summary>Opens the performance that filled the letter.</summary>
        public static void OpenPerformance(DatabaseManager database, Form form, DataGridView grid, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag is uint pealId)
            {
                ObjectId id = new ObjectId(pealId);
                PealUI.ShowPeal(database, form.MdiParent, &id);
            }
        }
    }
}
