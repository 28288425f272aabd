// Stands in for the back end's record keeping: saving and deleting sessions, sign-in sheets,
// indirect services, other activities and logs, the case status updates and the offline Sync.
using Newtonsoft.Json.Linq;

namespace GalbeliaServer;

public partial class Api
{
    JObject Invoice(Emp e, DateTime month, string stdID, string serviceType) =>
        e.Rows("Invoices").FirstOrDefault(x => (string)x["Month"] == $"{month:yyyy-MM}" && (string)x["StdID"] == stdID && (string)x["ServiceType"] == serviceType);
    bool Finalized(Emp e, JObject rec) => (bool?)Invoice(e, Store.D(rec["DOS"]), (string)rec["StdID"], (string)rec["ServiceType"])?["Finalized"] == true;

    JObject SaveSession(Emp e, JObject s, bool confirm)
    {
        var std = e.Student((string)s["StdID"], (string)s["ServiceType"]);
        if (std == null) return Status("CritError", "This student is not on your caseload.", 0);
        var dos = Store.D(s["DOS"]).Date;
        if (dos > DateTime.Today) return Status("CritError", "Future sessions are not allowed.", 0);
        if (Finalized(e, s)) return Status("CritError", "This month has been finalized for this student.", 0);
        if (Y(s) && !confirm)
        {
            // Another session of this provider at the same time (group sessions may share it).
            var (start, end) = (Store.D(s["StartTime"]).TimeOfDay, Store.D(s["EndTime"]).TimeOfDay);
            var group = int.TryParse((string)s["GroupSize"], out var g) && g > 1;
            var clash = e.Rows("Sessions").FirstOrDefault(x => Live(x) && Y(x) && (int)x["RecNum"] != ((int?)s["RecNum"] ?? -1)
                && Store.D(x["DOS"]).Date == dos && Store.D(x["StartTime"]).TimeOfDay < end && start < Store.D(x["EndTime"]).TimeOfDay
                && !(group && int.TryParse((string)x["GroupSize"], out var xg) && xg > 1));
            if (clash != null) return Status("NonCritError", $"Session conflicts with {clash["StudentName"]} at {Store.D(clash["StartTime"]):h:mm tt}.", 0);
        }
        if (string.IsNullOrEmpty((string)s["EmpID"])) s["EmpID"] = e.Id.ToString();
        if (string.IsNullOrEmpty((string)s["TherapistName"])) s["TherapistName"] = e.E["Name"];
        var rn = e.Save("Sessions", s);
        var absence = e.Find("Sessions", (int?)s["AbsenceID"] ?? 0);
        if (absence != null) { absence["MakeupDate"] = Store.Us(dos); absence["LastModified"] = Store.Now; }
        return Status("Success", "", rn);
    }

    // Deleted:true on any of these saves removes the record.
    JObject SaveOrDelete(Emp e, string list, JObject rec, Func<string> check)
    {
        var rn = (int?)rec["RecNum"] ?? -1;
        if ((bool?)rec["Deleted"] == true)
            return e.Delete(list, rn) ? Status("Success", "", rn) : Status("Error", "The record was not found.", rn);
        var error = check();
        return error != null ? Status("Error", error, rn) : Status("Success", "", e.Save(list, rec));
    }

    JObject SaveSheet(Emp e, JObject sh) => SaveOrDelete(e, "SignSheets", sh, () =>
        e.Site((string)sh["SiteID"]) == null ? "This site is not one of your sites."
        : Store.D(sh["DOS"]).Date > DateTime.Today ? "Date of service cannot be in the future."
        : Store.D(sh["SignOut"]) > DateTime.MinValue && Store.D(sh["SignOut"]).TimeOfDay < Store.D(sh["SignIn"]).TimeOfDay ? "Sign out cannot be before sign in."
        : null);

    JObject SaveIndirect(Emp e, JObject s) => SaveOrDelete(e, "IndirectServices", s, () =>
        e.Rows("Students").Any(x => (string)x["IEPSCounter"] == (string)s["IEPSCounter"]) ? null : "This mandate is not on your caseload.");

    JObject SaveActivity(Emp e, JObject a) => SaveOrDelete(e, "OtherActivities", a, () =>
        e.Student((string)a["StdID"]) == null ? "This student is not on your caseload."
        : string.IsNullOrEmpty((string)a["ActivityID"]) ? "Please select the activity type." : null);

    // The asmx reply "status|note|error|recNum".
    string SaveLog(Emp e, string list, JObject rec)
    {
        var r = SaveOrDelete(e, list, rec, () =>
            string.IsNullOrWhiteSpace((string)rec["Description"]) ? "Description cannot be blank."
            : e.Student((string)rec["StdID"]) == null ? "This student is not on your caseload." : null);
        return $"{r["status"]}|{((bool?)rec["Deleted"] == true ? "Deleted" : "Saved")}|{r["msg"]}|{r["recNum"]}";
    }

    string UpdateIep(Emp e, Call c)
    {
        var a = e.Rows("AssignedStudents").FirstOrDefault(x => (string)x["IepID"] == c.S("iepID"));
        if (a == null) return "The case was not found.";
        var action = c.S("action");
        var reasonOk = _s.Shared("rejectReasons").Any(x => (string)x["ReasonID"] == c.S("reasonID"));
        string status;
        switch (action)
        {
            case "Accepted": status = "2"; break;
            case "Rejected" when reasonOk: status = "3"; break;
            case "Acknowledged" when reasonOk && Store.D(c.V("startDate")) > DateTime.MinValue: status = "5"; break;
            default: return "Please give a reason" + (action == "Acknowledged" ? " and a start date." : ".");
        }
        a["IEPStatus"] = status;
        foreach (var s in e.Rows("Students").Where(x => (string)x["IEPSCounter"] == c.S("iepID"))) { s["IepStatus"] = status; s["LastModified"] = Store.Now; }
        e.Touch("Students");
        return "Success";
    }

    static readonly string[] SyncItems = { "Holidays", "ProgressHelper", "Goals", "Sites", "Students", "OtherActivities", "IndirectServices",
        "OtherActivitiesBank", "Schedule", "ContactSites", "ContactStudents", "SignatureRequests", "MakeupsSchedule", "ServiceLocations" };

    // Takes the device's unsynced records (new, edited, deleted) and answers with their record
    // numbers and everything changed here since syncDate.
    JObject Sync(Emp e, Call c)
    {
        var since = Store.D(c.V("syncDate"));
        var reply = new JObject { ["syncCheckResults"] = new JArray(SyncItems.Select(k => new JObject
            { ["Key"] = k, ["Value"] = e.Changed.TryGetValue(k, out var t) && t >= since ? "Sync" : "NoChange" })) };
        void Up(string body, string list, string synced, string server, string deleted, Func<JObject, bool> isDeleted, Func<JObject, JObject> save)
        {
            var pairs = new JArray();
            var gone = new List<int>();
            var sent = new HashSet<int>();
            foreach (var r in (c.V(body) as JArray ?? new JArray()).OfType<JObject>())
            {
                var rn = (int?)r["RecNum"] ?? -1;
                if (!int.TryParse((string)r["ClientID"], out var clientID)) continue;
                if (isDeleted(r))
                {
                    if (rn <= 0 || !e.Delete(list, rn)) { rn = rn > 0 ? rn : e.NewRec(); gone.Add(rn); }
                }
                else
                {
                    var res = save(r);
                    if ((string)res["status"] != "Success") { Console.WriteLine($"Sync {list}: {res["msg"]}"); continue; }
                    rn = (int)res["recNum"];
                }
                sent.Add(rn);
                pairs.Add(new JObject { ["Key"] = clientID, ["Value"] = rn });
            }
            reply[synced] = pairs;
            reply[server] = Arr(e.Rows(list).Where(x => !sent.Contains((int)x["RecNum"]) && Store.D(x["LastModified"]) >= since));
            reply[deleted] = new JArray(e.Deleted.Where(d => d.list == list && d.when >= since).Select(d => d.recNum).Concat(gone).Distinct());
        }
        Up("sessions", "Sessions", "syncedSessions", "serverSessions", "deletedSessions", r => (string)r["ErrorCodes"] == "del", r => SaveSession(e, r, true));
        Up("signSheets", "SignSheets", "syncedSignSheet", "serverSignSheets", "deletedSignSheets", r => (bool?)r["Deleted"] == true, r => SaveSheet(e, r));
        Up("otherActivities", "OtherActivities", "syncedOtherActivities", "serverOtherActivities", "deletedOtherActivities", r => (bool?)r["Deleted"] == true, r => SaveActivity(e, r));
        Up("indirectServices", "IndirectServices", "syncedIndirectServices", "serverIndirectServices", "deletedIndirectServices", r => (bool?)r["Deleted"] == true, r => SaveIndirect(e, r));
        Up("callLogs", "CallLogs", "syncedAnecdotes", "serverAnecdotes", "deletedAnecdotes", r => (bool?)r["Deleted"] == true, r =>
        {
            var s = SaveLog(e, "CallLogs", r).Split('|');
            return Status(s[0], s[2], int.Parse(s[3]));
        });
        return reply;
    }
}
