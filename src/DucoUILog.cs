using System;

namespace DucoUI
{
    /// <summary>
    /// The program's log: errors go to the standard error stream.
    /// </summary>
    public static class DucoUILog
    {
        public static void PrintError(string message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void PrintDebug(string message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }
    }
}
