// Stands in for the billing back end's data: the seed file (seed.json, in the shapes the app reads)
// held in memory, per employee, with record numbers, deletions and change times for Sync.
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalbeliaServer;

public class Store
{
    public readonly JObject Seed;
    public readonly List<Emp> Emps;
    public readonly object Lock = new();
    int _nextRec;

    public Store(string seedPath)
    {
        Seed = (JObject)Parse(File.ReadAllText(seedPath));
        Resolve(Seed);
        Emps = Seed["employees"].Select(e => new Emp(this, (JObject)e)).ToList();
        _nextRec = Seed.Descendants().OfType<JProperty>().Where(p => p.Name == "RecNum" && p.Value.Type == JTokenType.Integer)
            .Select(p => (int)p.Value).DefaultIfEmpty(0).Max() + 1;
    }

    public int NewRec() => _nextRec++;
    public JArray Shared(string name) => (JArray)Seed[name];
    public Emp ByWebID(string webID) => Emps.FirstOrDefault(e => string.Equals((string)e.E["WebID"], webID, StringComparison.OrdinalIgnoreCase));
    public Emp ById(int id) => Emps.FirstOrDefault(e => e.Id == id);

    // JSON without date parsing: dates stay the strings the client sent or the seed holds.
    public static JToken Parse(string json)
    {
        using var r = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
        return JToken.ReadFrom(r);
    }

    public static string Now => DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffff");
    public static string Iso(DateTime d) => d.ToString("yyyy-MM-ddTHH:mm:ss");
    public static string Us(DateTime d) => d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

    // Reads the date forms that reach this server: ISO with or without offset (the wall clock
    // the client meant is kept), "\/Date(ms)\/", and short date strings of this machine's culture.
    public static DateTime D(JToken t)
    {
        var s = t?.Type == JTokenType.Date ? ((DateTime)t).ToString("o") : (string)t;
        if (string.IsNullOrWhiteSpace(s)) return DateTime.MinValue;
        var m = Regex.Match(s, @"Date\((-?\d+)");
        if (m.Success) return DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(m.Groups[1].Value)).LocalDateTime;
        if (Regex.IsMatch(s, @"^\d{4}-") && DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var o)) return o.DateTime;
        if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out var d)) return d;
        return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
    }

    // Seed dates relative to the start of the server: @today, @week (its Sunday) or @month (its 1st),
    // then terms like -3 (days) or +1m (months), an optional time (T08:30) and an optional
    // |format (invariant culture); the default format is ISO without offset.
    static readonly Regex Rel = new(@"^@(today|week|month)((?:[+-]\d+[dm]?)*)(?:T(\d\d:\d\d))?(?:\|(.+))?$");
    public static string RelDate(string s)
    {
        var m = Rel.Match(s);
        if (!m.Success) return null;
        var d = DateTime.Today;
        if (m.Groups[1].Value == "week") d = d.AddDays(-(int)d.DayOfWeek);
        if (m.Groups[1].Value == "month") d = new DateTime(d.Year, d.Month, 1);
        foreach (Match t in Regex.Matches(m.Groups[2].Value, @"([+-]\d+)([dm]?)"))
            d = t.Groups[2].Value == "m" ? d.AddMonths(int.Parse(t.Groups[1].Value)) : d.AddDays(int.Parse(t.Groups[1].Value));
        if (m.Groups[3].Success) d = d.Add(TimeSpan.Parse(m.Groups[3].Value));
        return m.Groups[4].Success ? d.ToString(m.Groups[4].Value, CultureInfo.InvariantCulture) : Iso(d);
    }

    static void Resolve(JToken t)
    {
        if (t is JObject o)
            foreach (var p in o.Properties().ToList())
            {
                Resolve(p.Value);
                var name = RelDate(p.Name);
                if (name != null) p.Replace(new JProperty(name, p.Value));
            }
        else if (t is JArray a) foreach (var c in a) Resolve(c);
        else if (t is JValue v && v.Type == JTokenType.String && RelDate((string)v) is string r) v.Value = r;
    }
}

public class Emp
{
    readonly Store _s;
    public readonly JObject E;
    public int Id => (int)E["EmpID"];
    public bool Support => (bool?)E["SupportLogin"] ?? false;
    // When each item of syncCheckResults last changed here, and which records were dropped.
    public readonly Dictionary<string, DateTime> Changed = new();
    public readonly List<(string list, int recNum, DateTime when)> Deleted = new();

    public Emp(Store s, JObject e) { _s = s; E = e; if (E["data"] == null) E["data"] = new JObject(); }

    public JArray L(string name) => (JArray)(E["data"][name] ??= new JArray());
    public JObject O(string name) => (JObject)(E["data"][name] ??= new JObject());
    public IEnumerable<JObject> Rows(string name) => L(name).OfType<JObject>();
    public JObject Find(string list, int recNum) => recNum > 0 ? Rows(list).FirstOrDefault(x => (int?)x["RecNum"] == recNum) : null;
    public void Touch(string item) => Changed[item] = DateTime.Now;

    // Stores a record from the client: a new one (RecNum <= 0, or unknown here) gets a new number,
    // a known one is replaced. The server's copy is synced and carries its change time.
    public int Save(string list, JObject rec)
    {
        var old = Find(list, (int?)rec["RecNum"] ?? -1);
        var rn = old != null ? (int)old["RecNum"] : _s.NewRec();
        rec = (JObject)rec.DeepClone();
        rec.Remove("ClientID");
        rec.Remove("Errors");
        rec["RecNum"] = rn;
        rec["Synced"] = true;
        rec["LastModified"] = Store.Now;
        if (old != null) old.Replace(rec); else L(list).Add(rec);
        return rn;
    }

    public bool Delete(string list, int recNum)
    {
        var old = Find(list, recNum);
        if (old == null) return false;
        old.Remove();
        Deleted.Add((list, recNum, DateTime.Now));
        return true;
    }

    public int NewRec() => _s.NewRec();
    public JObject Student(string stdID, string serviceType = null) =>
        Rows("Students").FirstOrDefault(x => (string)x["StdID"] == stdID && (serviceType == null || (string)x["ServiceType"] == serviceType));
    public JObject Site(string siteID) => Rows("Sites").FirstOrDefault(x => (string)x["id"] == siteID);
    public JObject SiteByN(int nSiteID) => Rows("Sites").FirstOrDefault(x => (int?)x["NSiteID"] == nSiteID);
}
