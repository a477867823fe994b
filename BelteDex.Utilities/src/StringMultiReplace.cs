using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace BelteDex.Utilities
{
    public static class StringMultiReplace
    {
        /// <summary>
        /// Replaces every key by its value in one pass, so a replacement is never replaced again:
        /// with "a"→"b" and "b"→"c", "ab" gives "bc". Where keys overlap the longest wins.
        /// </summary>
        public static string Replace(string text, Dictionary<string, string> replacements)
        {
            if (replacements.Count == 0)
            {
                return text;
            }

            var pattern = string.Join("|", replacements.Keys.OrderByDescending(k => k.Length).Select(Regex.Escape));
            return Regex.Replace(text, pattern, m => replacements[m.Value]);
        }
    }
}
