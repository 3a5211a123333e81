using System;
using System.Windows.Forms;

namespace DucoUI
{
    static class Program
    {
        /// <summary>Runs the main window; a database file named on the command line is opened at start.</summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args.Length > 0 ? args[0] : null));
        }
    }
}
