// Stand-in for the dreamlo.com leaderboard, not that service, written from the game's calls:
// /lb/{code}/add/{name}/{score} keeps each name's highest score; /lb/{code}/json/{from}/{to} lists
// the entries from..to-1, highest first. One board, whatever the code.
using System.Net;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Servers
{
    public sealed class Leaderboard
    {
        static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        /// <summary>The answer to a path under /lb/, or null where the path means nothing.</summary>
        public string Answer(string path)
        {
            string[] parts = path.Split('/');
            if (parts.Length != 6 || !int.TryParse(parts[5], out int last)) return null;
            lock (scores)
            {
                if (parts[3] == "add")
                {
                    string name = WebUtility.UrlDecode(parts[4]);
                    scores[name] = scores.TryGetValue(name, out int old) ? Math.Max(old, last) : last;
                    return "OK";
                }
                if (parts[3] != "json" || !int.TryParse(parts[4], out int first)) return null;
                var entries = scores.OrderByDescending(s => s.Value).Skip(first).Take(last - first)
                    .Select(s => new { name = s.Key, score = s.Value.ToString() }).ToList();
                // dreamlo's shape: an array of entries, one object for a single entry, null for none.
                object board = entries.Count == 0 ? null : new { entry = entries.Count == 1 ? entries[0] : (object)entries };
                return JsonSerializer.Serialize(new { dreamlo = new { leaderboard = board } }, plain);
            }
        }
    }
}
