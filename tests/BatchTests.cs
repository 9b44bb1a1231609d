using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Launcher;
using RemoveDuplicateLines.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RemoveDuplicateLines.Tests
{
    public class BatchTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own fresh temp folder.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// Settings are static and outlive a test, so each test starts from file order, case
        /// ignored and line mode.
        /// </summary>
        public BatchTests()
        {
            Settings.Default.SortMode = 0;
            Settings.Default.CaseSensitiveStringComparison = false;
            Settings.Default.FindWords = false;
        }

        static string Get(int id)
        {
            return StringTable.Get(id);
        }

        static string Option(int id, string value)
        {
            // Joins the table string for id, table string 307 and the value into one argument.
            return Get(id) + Get(307) + value;
        }

        string Write(string name, params string[] lines)
        {
            string path = Path.Combine(folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Runs in-process and fails the test if the arguments are rejected or any file reports an
        /// error.
        /// </summary>
        static void Batch(params string[] args)
        {
            Assert.True(BatchArgumentProcessor.ProcessArguments(args));
            Assert.Equal("", frmBatch.Instance.ExecuteCommandLine());
        }

        // Runs the built program as its users start it and returns what it printed.
        static string Run(params string[] args)
        {
            // Each argument is wrapped in double quotes so that paths with spaces stay one
            // argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Join(" ", new[] { typeof(frmBatch).Assembly.Location }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            // Pins a UTF-8 locale so the program's output matches the UTF-8 decoding used to read
            // it.
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            using (Process process = Process.Start(info))
            {
                // Output is read before waiting, because waiting first can deadlock once the pipe
                // buffer fills.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Runs with failing files must still exit with code 0.
                Assert.Equal(0, process.ExitCode);
                return output;
            }
        }

        [Fact]
        public void StartRemovesRepeatedLinesFromEachFile()
        {
            string a = Write("a.txt", "x", "X", "y", "x");
            string b = Write("b.txt", "B", "b");
            // With default settings case is ignored, so the first spelling of each line is kept.
            Assert.Contains(Get(1550), Run(a, b));
            Assert.Equal(new[] { "x", "y" }, File.ReadAllLines(a));
            Assert.Equal(new[] { "B" }, File.ReadAllLines(b));
        }

        [Fact]
        public void IsBatchCommandWhenFirstArgumentIsAFile()
        {
            SharedState.IsBatchCommand = false;
            SharedState.Arguments = new[] { Get(110) };
            // An option alone is not a batch command; an existing file path as the first argument
            // is.
            Assert.False(BatchArgumentProcessor.IsBatchCommand);
            SharedState.Arguments = new[] { Write("a.txt", "x") };
            Assert.True(BatchArgumentProcessor.IsBatchCommand);
        }

        [Fact]
        public void FolderProcessesOnlyItsOwnFiles()
        {
            string a = Write("a.txt", "x", "x");
            string inner = Write("sub/b.txt", "x", "x");
            Batch(folder);
            Assert.Equal(new[] { "x" }, File.ReadAllLines(a));
            // The nested file keeps its repeats because folders are not searched recursively.
            Assert.Equal(new[] { "x", "x" }, File.ReadAllLines(inner));
        }

        [Fact]
        public void SortDescendingAndRejectNonNumber()
        {
            string a = Write("a.txt", "b", "a", "c", "a");
            Batch(a, Option(22, "2"));
            Assert.Equal(new[] { "c", "b", "a" }, File.ReadAllLines(a));
            // A non-numeric option value makes argument processing return false.
            Assert.False(BatchArgumentProcessor.ProcessArguments(new[] { a, Option(43, "x") }));
        }

        [Fact]
        public void OutputFolderLeavesInputUnchanged()
        {
            string a = Write("a.txt", "x", "x");
            string output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
            Batch(a, Option(64, Get(310) + output + Get(310)));
            Assert.Equal(new[] { "x", "x" }, File.ReadAllLines(a));
            Assert.Equal(new[] { "x" }, File.ReadAllLines(Path.Combine(output, "a.txt")));
        }

        [Fact]
        public void CaseSensitiveKeepsBothCases()
        {
            string a = Write("a.txt", "a", "A", "a");
            Batch(a, Get(110));
            Assert.Equal(new[] { "a", "A" }, File.ReadAllLines(a));
        }

        [Fact]
        public void FindWordsWritesUniqueWords()
        {
            string a = Write("a.txt", "x y\ty", "z  x");
            Batch(a, Get(168));
            Assert.Equal(new[] { "x", "y", "z" }, File.ReadAllLines(a));
        }

        [Fact]
        public void ImportListAddsFilesAndFolders()
        {
            string a = Write("a.txt", "x", "x");
            string inner = Write("sub/b.txt", "y", "y");
            // The nonexistent entry is skipped without an error.
            string list = Write("list.lst", a, Path.GetDirectoryName(inner), "missing");
            Batch(Option(194, list));
            Assert.Equal(new[] { "x" }, File.ReadAllLines(a));
            Assert.Equal(new[] { "y" }, File.ReadAllLines(inner));
        }

        [Fact]
        public void HelpPrintsUsage()
        {
            Assert.Contains(Get(316), Run(Get(220)));
        }

        [Fact]
        public void OptionsWithoutFilePrintUsage()
        {
            Assert.Contains(Get(316), Run(Get(110)));
        }

        [Fact]
        public void FailingFileIsReported()
        {
            string a = Write("a.txt", "x");
            // Writing into a missing output folder fails, and the report holds table string 1619
            // followed by the input path.
            Assert.Contains(Get(1619) + a, Run(a, Option(64, Path.Combine(folder, "missing"))));
        }

        [Fact]
        public void ResponseFileArgumentsAreProcessed()
        {
            string a = Write("with space/a.txt", "b", "a", "b");
            string responseFile = Path.Combine(folder, "args.rsp");
            // The file is UTF-16 and its path contains a space. Double quotes keep the path whole,
            // and single quotes keep the option whole.
            File.WriteAllText(responseFile, "\"" + a + "\" '" + Option(22, "1") + "'", Encoding.Unicode);
            Batch(Option(1, responseFile));
            Assert.Equal(new[] { "a", "b" }, File.ReadAllLines(a));
        }

        [Fact]
        public void SplitCommandLineRules()
        {
            // Single and double quotes both group words, and an apostrophe inside double quotes is
            // literal. An unclosed quote runs to the end, and an empty quoted pair yields no
            // argument.
            Assert.Equal(new[] { "a", "b c", "d" }, BatchArgumentProcessor.SplitCommandLine("a 'b c' \"d\""));
            Assert.Equal(new[] { "it's", "x" }, BatchArgumentProcessor.SplitCommandLine("\"it's\" x"));
            Assert.Equal(new[] { "a", "b c d" }, BatchArgumentProcessor.SplitCommandLine("a 'b c d"));
            Assert.Empty(BatchArgumentProcessor.SplitCommandLine("\"\""));
        }
    }
}
