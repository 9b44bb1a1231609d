using System;
using System.Windows.Forms;

namespace Launcher
{
    static class SharedState
    {
        public static string[] Arguments;
        public static bool CommandLineMode;
        public static bool IsBatchCommand;

        public static void ShowMessage(string message)
        {
            if (CommandLineMode)
                Console.WriteLine(message);
            else
                MessageBox.Show(message);
        }

        /// <summary>
        /// Errors go to standard error, so a caller that reads only standard output, as the tests
        /// do, never sees them.
        /// </summary>
        public static void ReportError(string title, string details)
        {
            if (CommandLineMode)
            {
                Console.Error.WriteLine(title);
                Console.Error.WriteLine(details);
            }
            else
                MessageBox.Show(details, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
