using System.Drawing.Printing;
using System.Windows.Forms;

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
