using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RemoveDuplicateLines.Properties;

namespace RemoveDuplicateLines
{
    public static class RemoveDuplicateLinesHelper
    {
        public static bool ForBatch;

        public static ReadListsResult RemoveDuplicates(string filepath, string outputFilepath)
        {
            ReadListsResult result = new ReadListsResult();
            try
            {
                // The same comparer drives both deduplication and sorting, so a case-insensitive
                // run also sorts ignoring case.
                StringComparer comparer = Settings.Default.CaseSensitiveStringComparison ? StringComparer.CurrentCulture : StringComparer.CurrentCultureIgnoreCase;
                // Word mode splits the whole file on spaces, tabs and line breaks and drops empty
                // pieces. For example, "x y\ty" and "z  x" give x, y, z.
                string[] items = Settings.Default.FindWords
                    ? File.ReadAllText(filepath).Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    : File.ReadAllLines(filepath);
                // The first occurrence wins. With case ignored, x, X, y, x gives x, y.
                IEnumerable<string> unique = items.Distinct(comparer);
                if (Settings.Default.SortMode == 1)
                    unique = unique.OrderBy(item => item, comparer);
                else if (Settings.Default.SortMode == 2)
                    unique = unique.OrderByDescending(item => item, comparer);
                File.WriteAllLines(outputFilepath, unique.ToArray());
            }
            catch (Exception ex)
            {
                result.Success = false;
                // Each entry ends with a newline so that the errors from a batch can be joined
                // together.
                result.err = filepath + Environment.NewLine + ex.Message + Environment.NewLine;
            }
            return result;
        }
    }
}
