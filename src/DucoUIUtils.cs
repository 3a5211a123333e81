using System.Windows.Forms;

namespace DucoUI
{
    /// <summary>Helpers for the screens' editors.</summary>
    public static class DucoUIUtils
    {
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
