using System;
using RemoveDuplicateLines.Properties;
using System.IO;
using RemoveDuplicateLines;

namespace Launcher
{
    class BatchArgumentProcessor
    {
        public static bool ProcessArguments(string[] args)
        {
            if (args.Length == 0)
                return true;
            SharedState.Arguments = args;
            try
            {
                // Only the first argument is checked for a response file, after trimming and
                // lowercasing.
                if (args[0].ToLower().Trim().StartsWith(StringTable.Get(1)))
                {
                    string responseFile = GetOptionValue(args[0]);
                    // The response file is read as UTF-16 (Encoding.Unicode).
                    using (StreamReader reader = new StreamReader(responseFile, System.Text.Encoding.Unicode))
                    {
                        string content = reader.ReadToEnd();
                        args = SplitCommandLine(content);
                        SharedState.Arguments = args;
                    }
                }
                SharedState.CommandLineMode = true;
                new frmBatch();
                frmBatch.Instance.SilentAdd = true;
                RemoveDuplicateLinesHelper.ForBatch = true;
                // Existing files and folders are tested before any option prefix, so an
                // argument naming a real path is always added as input. Options are matched by
                // lowercase prefix, so any text may follow the option name.
                for (int i = 0; i < SharedState.Arguments.Length; i++)
                {
                    if (File.Exists(SharedState.Arguments[i]))
                    {
                        frmBatch.Instance.AddFile(SharedState.Arguments[i]);
                    }
                    else if (Directory.Exists(SharedState.Arguments[i]))
                    {
                        frmBatch.Instance.AddFolder(SharedState.Arguments[i]);
                    }
                    else if (SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(22)) || SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(43)))
                    {
                        // A non-numeric value makes int.Parse throw, which is reported below
                        // and returns false.
                        Settings.Default.SortMode = int.Parse(GetOptionValue(SharedState.Arguments[i]));
                    }
                    else if (SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(64)) || SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(87)))
                    {
                        frmBatch.Instance.cmbOutputDirText = GetOptionValue(SharedState.Arguments[i]);
                    }
                    else if (SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(110)) || SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(139)))
                    {
                        Settings.Default.CaseSensitiveStringComparison = true;
                    }
                    else if (SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(168)) || SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(181)))
                    {
                        Settings.Default.FindWords = true;
                    }
                    else if (SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(194)) || SharedState.Arguments[i].ToLower().StartsWith(StringTable.Get(207)))
                    {
                        frmBatch.Instance.ImportList(GetOptionValue(SharedState.Arguments[i]));
                    }
                    else if (SharedState.Arguments[i].ToLower() == StringTable.Get(220) || SharedState.Arguments[i].ToLower() == StringTable.Get(225) || SharedState.Arguments[i].ToLower() == StringTable.Get(230) || SharedState.Arguments[i].ToLower() == StringTable.Get(235))
                    {
                        // The process exits inside this call, so the return is never reached.
                        ExitApplication();
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                SharedState.ReportError(StringTable.Get(240), ex.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the text after the first separator. If the separator is missing, IndexOf gives
        /// -1 and the whole argument is returned.
        /// </summary>
        static string GetOptionValue(string argument)
        {
            int separatorIndex = argument.IndexOf(StringTable.Get(307));
            if (separatorIndex == argument.Length - 1)
                return "";
            string value = argument.Substring(separatorIndex + 1);
            // && binds tighter than ||, so either delimiter counts only when it both opens and
            // closes the value.
            if (value.StartsWith(StringTable.Get(310)) && value.EndsWith(StringTable.Get(310)) || value.StartsWith(StringTable.Get(313)) && value.EndsWith(StringTable.Get(313)))
            {
                // A value of two characters or fewer becomes empty, including a single delimiter
                // that counts as both start and end. A wrapped 6-character value keeps its middle
                // 4.
                if (value.Length > 2)
                {
                    value = value.Substring(1, value.Length - 2);
                }
                else
                {
                    value = "";
                }
            }
            return value;
        }

        /// <summary>
        /// Spaces outside quotes, quote marks and existing newlines all become separators, and
        /// empty pieces are dropped. For example, a 'b c' "d" gives a, b c and d. An unclosed quote
        /// keeps the rest of the text as one token, and "" gives nothing.
        /// </summary>
        public static string[] SplitCommandLine(string commandLine)
        {
            char[] chars = commandLine.ToCharArray();
            bool inSingleQuotes = false;
            bool inDoubleQuotes = false;
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '"' && !inSingleQuotes)
                {
                    inDoubleQuotes = !inDoubleQuotes;
                    chars[i] = '\n';
                }
                if (chars[i] == '\'' && !inDoubleQuotes)
                {
                    inSingleQuotes = !inSingleQuotes;
                    chars[i] = '\n';
                }
                if (!inSingleQuotes && !inDoubleQuotes && chars[i] == ' ')
                    chars[i] = '\n';
            }
            return new string(chars).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public static void ExitApplication()
        {
            // Always exits with code 0 after the message.
            SharedState.ShowMessage(StringTable.Get(316));
            Environment.Exit(0);
        }

        public static bool IsBatchCommand
        {
            get
            {
                if (SharedState.IsBatchCommand)
                    return true;
                // Uses Contains, which is looser than the StartsWith check in ProcessArguments.
                // Only a true result is cached. Arguments must not be null here.
                if (SharedState.Arguments.Length > 0 && (SharedState.Arguments[0].ToLower().Trim().Contains(StringTable.Get(1)) || File.Exists(SharedState.Arguments[0]) || Directory.Exists(SharedState.Arguments[0])))
                {
                    SharedState.IsBatchCommand = true;
                    return true;
                }
                return false;
            }
        }

        public static bool HasArguments
        {
            get
            {
                if (SharedState.Arguments == null || SharedState.Arguments.Length == 0)
                    return false;
                // This getter also switches on command-line mode.
                SharedState.CommandLineMode = true;
                return true;
            }
        }

        public static void RunCommandLineBatch()
        {
            string result = "";
            bool succeeded = false;
            try
            {
                if (frmBatch.Instance.dt.Rows.Count == 0)
                {
                    result += StringTable.Get(1466);
                    SharedState.ShowMessage(StringTable.Get(1619) + result);
                    ExitApplication();
                    return;
                }
                try
                {
                    result += frmBatch.Instance.ExecuteCommandLine();
                    succeeded = true;
                }
                catch (Exception ex)
                {
                    result += ex.Message + StringTable.Get(1545);
                }
            }
            finally
            {
                if (result == "" && succeeded)
                {
                    SharedState.ShowMessage(StringTable.Get(1550));
                }
                else
                {
                    SharedState.ShowMessage(StringTable.Get(1619) + result);
                }
            }
            // The exit code is 0 whether or not the batch failed.
            Environment.Exit(0);
        }

    }

    class AssemblyInfoAttribute : Attribute
    {
        /// <summary>
        /// The string is discarded; the attribute carries no data.
        /// </summary>
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
