using System.Drawing;

namespace DucoUI
{
    /// <summary>
    /// The icon every window shows: the system's application icon, as the program has no art.
    /// </summary>
    public static class SystemDefaultIcon
    {
        public static Icon DefaultSystemIcon()
        {
            return SystemIcons.Application;
        }

        public static Icon DefaultSystemIcon(WindowsSettings settings) => DefaultSystemIcon();
    }
}
