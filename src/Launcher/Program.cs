using System;

namespace Launcher
{
    static class Program
    {
        /// <summary>
        /// Windows Forms dialogs used for messages expect a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (!BatchArgumentProcessor.ProcessArguments(args))
                return;
            if (BatchArgumentProcessor.HasArguments)
                BatchArgumentProcessor.RunCommandLineBatch();
            else
                BatchArgumentProcessor.ExitApplication();
        }
    }
}
