// Stand-in for the app's back-end data: loads stubs/Server/data/*.json, moves its dates so that
// the data's "today" (2026-12-13) is the real today, and offers the small helpers the routes use.
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace SelriTra.Server;

public sealed class Db
{
    public DateTime Today;
    public int Season;
    public JsonObject Settings, Version, Rankings, Media;
    public List<JsonObject> Players, Editions, Matches;
    public Dictionary<string, JsonObject> PlayerById;
}

public sealed class Store
{
    static readonly DateTime Anchor = new DateTime(2026, 12, 13);
    readonly string dir;
    readonly object gate = new object();
    Db db;
    DateTime stamp;

    public Store(string dir) => this.dir = dir;

    /// The data as of today; files are read again when one changes or the day turns.
    public Db Get()
    {
        var newest = Directory.GetFiles(dir, "*.json").Max(File.GetLastWriteTimeUtc);
        lock (gate)
        {
            if (db == null || db.Today != DateTime.Today || newest != stamp)
            {
                db = Load(DateTime.Today);
                stamp = newest;
            }
            return db;
        }
    }

    Db Load(DateTime today)
    {
        int days = (today - Anchor).Days, years = today.Year - Anchor.Year;
        JsonNode Read(string name) => Shift(JsonNode.Parse(File.ReadAllText(Path.Combine(dir, name))), null, days, years);
        var players = Read("players.json").AsArray().Select(p => p.AsObject()).ToList();
        return new Db
        {
            Today = today,
            Season = today.Year,
            Settings = Read("settings.json").AsObject(),
            Version = Read("appversion.json").AsObject(),
            Rankings = Read("rankings.json").AsObject(),
            Media = Read("media.json").AsObject(),
            Players = players,
            PlayerById = players.ToDictionary(p => p.S("PlayerId")),
            Editions = Read("tournaments.json").AsArray().Select(p => p.AsObject()).ToList(),
            Matches = Read("matches.json").AsArray().Select(p => p.AsObject()).ToList(),
        };
    }

    static readonly Regex DateText = new Regex(@"^\d{4}-\d{2}-\d{2}(T\d{2}:\d{2}:\d{2})?$");

    /// Dates move by whole days, event years by whole years (in place).
    static JsonNode Shift(JsonNode node, string key, int days, int years)
    {
        if (node is JsonObject o)
            foreach (var p in o.ToList()) { var n = Shift(p.Value, p.Key, days, years); if (n != p.Value) o[p.Key] = n; }
        else if (node is JsonArray a)
            for (int i = 0; i < a.Count; i++) { var n = Shift(a[i], key, days, years); if (n != a[i]) a[i] = n; }
        else if (node is JsonValue v && v.TryGetValue<string>(out var s) && DateText.IsMatch(s))
            return DateTime.Parse(s, CultureInfo.InvariantCulture).AddDays(days).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        else if (node is JsonValue y && key != null && key.EndsWith("EventYear", StringComparison.OrdinalIgnoreCase) && y.TryGetValue<int>(out var year))
            return year + years;
        return node;
    }
}

public static class J
{
    public static string S(this JsonNode n, string k) =>
        n?[k] is JsonValue v ? (v.TryGetValue<string>(out var s) ? s : v.ToJsonString()) : null;
    public static int I(this JsonNode n, string k) => int.TryParse(n.S(k), out var i) ? i : 0;
    public static DateTime D(this JsonNode n, string k) => DateTime.Parse(n.S(k), CultureInfo.InvariantCulture);
    public static JsonObject O(this JsonNode n, string k) => n?[k] as JsonObject;
    public static JsonArray A(this JsonNode n, string k) => n?[k] as JsonArray ?? new JsonArray();
    public static T Copy<T>(this T n) where T : JsonNode => (T)n?.DeepClone();
    public static bool Is(this string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    public static JsonArray Arr(this IEnumerable<JsonNode> items) => new JsonArray(items.ToArray());

    /// Copy of an object without the given keys.
    public static JsonObject Without(this JsonObject o, params string[] keys)
    {
        var c = o.Copy();
        foreach (var k in keys) c.Remove(k);
        return c;
    }

    /// Last pass on every answer: {"en":..,"es":..} picks the asked language (else English) and
    /// "{server}" becomes this server's own address.
    public static JsonNode Finish(JsonNode node, string lang, string server)
    {
        switch (node)
        {
            case JsonObject o when o.Count > 0 && o.All(p => p.Key == "en" || p.Key == "es"):
                return Finish((o[lang] ?? o["en"]).Copy(), lang, server);
            case JsonObject o:
                foreach (var p in o.ToList()) { var n = Finish(p.Value, lang, server); if (n != p.Value) o[p.Key] = n; }
                return o;
            case JsonArray a:
                for (int i = 0; i < a.Count; i++) { var n = Finish(a[i], lang, server); if (n != a[i]) a[i] = n; }
                return a;
            case JsonValue v when v.TryGetValue<string>(out var s) && s.Contains("{server}"):
                return s.Replace("{server}", server);
            default:
                return node;
        }
    }
}
