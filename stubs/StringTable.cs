// Stand-in for the program's hidden string table: the real strings stay hidden. Get(id) returns
// the single character U+4E00 + id, one of its own for each id. One character, because
// GetOptionValue takes the value one character past the separator Get(307); CJK ideographs,
// because Mono's culture-aware StartsWith and IndexOf treat private-use characters as equal.
namespace Launcher
{
    static class StringTable
    {
        public static string Get(int id)
        {
            return ((char)(0x4E00 + id)).ToString();
        }
    }
}
