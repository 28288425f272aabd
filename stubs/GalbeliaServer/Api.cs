// Stands in for the back end's calls (MobileSPED, IEPStatus, the asmx services, RSig, SigContacts,
// Profile, CovidScreening, substituteOffer): one handler per path, reading and changing the store
// for the employee the call names (its bearer token, or the WebID in its body).
using System.Globalization;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalbeliaServer;

public class Call
{
    public Emp E;
    public Auth.Grant G;
    public JToken B;
    public IQueryCollection Q;
    public IHeaderDictionary H;
    // A body value by its key, also inside a "data" wrapper; keys are matched without case.
    public JToken V(string key) =>
        (B as JObject)?.GetValue(key, StringComparison.OrdinalIgnoreCase) ?? (B?["data"] as JObject)?.GetValue(key, StringComparison.OrdinalIgnoreCase);
    public string S(string key) => V(key)?.Type == JTokenType.Null ? null : (string)V(key);
    public int I(string key) => int.TryParse(S(key), out var i) ? i : 0;
}

public partial class Api
{
    enum Who { Token, CodePending, WebID, Nobody }

    readonly Store _s;
    readonly Auth _auth;
    readonly Dictionary<string, (Who who, Func<Call, Reply> run)> _routes = new();

    const string Sped = "/billing/api/mobilesped/", Iep = "/billing/api/iepstatus/", Asmx = "/billing/mobile/imobiletest.asmx/",
        RSig = "/billing/mobile/rsig/rsignsrvc.asmx/", SigC = "/billing/api/sigcontacts/";

    void R(string path, Who who, Func<Call, Reply> run) => _routes[path.ToLowerInvariant()] = (who, run);

    public Reply Handle(string path, HttpRequest req, IFormCollection form, string text, string token)
    {
        lock (_s.Lock)
        {
            if (path == "/auth/token") return _auth.Token(_s, form);
            if (!_routes.TryGetValue(path, out var route)) return Reply.Code(404, "No such call: " + path);
            var c = new Call { Q = req.Query, H = req.Headers };
            try { c.B = string.IsNullOrWhiteSpace(text) ? null : Store.Parse(text); }
            catch (JsonException) { return Reply.Code(400, "The body is not JSON."); }
            switch (route.who)
            {
                case Who.Token:
                case Who.CodePending:
                    c.G = _auth.Find(token);
                    if (c.G == null || c.G.Pending && route.who == Who.Token) return Reply.Code(401);
                    c.E = c.G.Acting;
                    break;
                case Who.WebID:
                    var web = c.S("WebID") ?? c.S("udid");
                    c.E = _s.ByWebID(web);
                    if (c.E == null) return Reply.Code(500, "Unknown WebID " + web);
                    break;
            }
            try { return route.run(c); }
            catch (Exception ex) when (ex is FormatException or InvalidCastException or NullReferenceException or ArgumentException)
            {
                Console.WriteLine($"{path}: {ex.Message}");
                return Reply.Code(500, ex.Message);
            }
        }
    }

    static JArray Arr(IEnumerable<JToken> items) => new(items.Select(x => x.DeepClone()));
    static JObject Status(string status, string msg = "", int? recNum = null)
    {
        var o = new JObject { ["status"] = status, ["msg"] = msg };
        if (recNum != null) o["recNum"] = recNum;
        return o;
    }
    static DateTime Month(DateTime d) => new(d.Year, d.Month, 1);
    static bool InMonth(JToken date, DateTime month) => Month(Store.D(date)) == Month(month);
    static bool Y(JObject session) => (string)session["ServiceRendered"] == "Y";
    static bool Live(JObject session) => (string)session["ErrorCodes"] != "del";

    public Api(Store s, Auth auth)
    {
        _s = s;
        _auth = auth;

        // Sign-in service
        R("/auth/api/mobile/getmfaoptions", Who.CodePending, c => _auth.MfaOptions(c.G));
        R("/auth/api/mobile/sendcode", Who.CodePending, c => _auth.SendCode(c.G, c.Q["codeType"]));
        R(Sped + "GetInitData", Who.Token, c => Reply.P(new JObject
        {
            ["EmpID"] = c.E.Id, ["WebID"] = c.E.E["WebID"], ["Name"] = c.E.E["Name"], ["SupportLogin"] = c.E.Support,
        }));
        R(Sped + "QALogin", Who.Token, c => Reply.P(new JObject
        {
            ["employees"] = new JArray(c.E.Support ? _s.Emps.Where(e => !e.Support).Select(e => new JObject
            {
                ["FirstName"] = e.E["FirstName"], ["LastName"] = e.E["LastName"], ["EmpID"] = e.Id, ["WebID"] = e.E["WebID"], ["LastSSDigits"] = e.E["LastSSDigits"],
            }) : Enumerable.Empty<JObject>()),
        }));
        R(Sped + "CheckAuth", Who.Token, c => Reply.P("Success"));
        // Asked at start, before anyone is signed in.
        R(Sped + "CheckForUpdate", Who.Nobody, c =>
        {
            // The build the app reports in its BuildNumber header against the oldest one still
            // allowed and the latest one released.
            var latest = _s.Seed["app"];
            int.TryParse(c.H["BuildNumber"], out var build);
            return Reply.P(build < (int)latest["MinimumBuild"] ? Status("ForceUpdate", (string)latest["UpdateMessage"])
                : build < (int)latest["LatestBuild"] ? Status("Update", (string)latest["UpdateMessage"]) : Status("Success", "You have the latest version."));
        });

        // Lists read by ItemStore.LoadData and the screens
        R(Sped + "Holidays", Who.Token, c => Reply.P(_s.Shared("holidays")));
        R(Iep + "RejectReasons", Who.Token, c => Reply.P(_s.Shared("rejectReasons")));
        R(Sped + "GetProgressTemplates", Who.Token, c => Reply.P(_s.Seed["progressTemplates"]));
        R(Sped + "GetOtherActivitiesBank", Who.Token, c => Reply.P(_s.Seed["otherActivitiesBank"]));
        R(Sped + "GetServiceLocations", Who.Token, c => Reply.P(_s.Seed["serviceLocations"]));
        R(Sped + "IndirectServiceOptions", Who.Token, c => Reply.P(_s.Shared("indirectServiceOptions")));
        R(Sped + "GetNonMakeupJustifications", Who.Token, c => Reply.P(_s.Shared("nonMakeupJustifications")));
        foreach (var (action, list) in new[] { ("Students", "Students"), ("Sessions", "Sessions"), ("Goals", "Goals"), ("Sites", "Sites"),
            ("SignSheets", "SignSheets"), ("IndirectServices", "IndirectServices"), ("GetOtherActivities", "OtherActivities"), ("GetSchedule", "Schedule"),
            ("OpenSignatureRequests", "SignatureRequests") })
            R(Sped + action, Who.Token, c => Reply.P(c.E.L(list)));
        // The HR lists of the profile: an employee with none on file gets no list (null).
        foreach (var list in new[] { "Certifications", "Alerts", "ReqDocs", "SupportStaff" })
            R(Sped + list, Who.Token, c => Reply.P(c.E.L(list).Count == 0 ? null : c.E.L(list)));
        R(Sped + "EmpProfileWithSignature", Who.Token, c => Reply.P(c.E.O("Profile")));
        R(Sped + "MakeupDatesAllowed", Who.Token, c => Reply.P(c.E.O("MakeupDatesAllowed")));
        R(Sped + "SignerContacts", Who.Token, c => Reply.P(StudentContacts(c.E, null)));
        R(Sped + "SiteSignerContacts", Who.Token, c => Reply.P(SiteContacts(c.E, null)));
        R(Asmx + "getCallLogs", Who.WebID, c => Reply.DStr(c.E.L("CallLogs").ToString(Formatting.None)));
        R(Asmx + "getSeitLogs", Who.WebID, c => Reply.DStr(c.E.L("SeitLogs").ToString(Formatting.None)));

        R(Sped + "GetStudentSchedule", Who.Token, c =>
        {
            // The student's mandates with every provider (team cases) and their weekly slots.
            var cases = _s.Emps.SelectMany(e => e.Rows("Students").Where(x => (string)x["StdID"] == c.S("stdID"))).ToList();
            var counters = cases.Select(x => (string)x["IEPSCounter"]).ToHashSet();
            var sched = _s.Emps.SelectMany(e => e.Rows("Schedule").Where(x => counters.Contains((string)x["IEPSCounter"])));
            return Reply.P(new JObject { ["schedule"] = Arr(sched), ["teamCases"] = Arr(cases) });
        });
        R(Sped + "GetStudentIEPDate", Who.Token, c =>
        {
            var iep = c.E.Rows("IEPs").FirstOrDefault(x => (string)x["StdID"] == c.S("stdID"));
            return Reply.P(iep == null ? Status("NotFound", "No IEP on file") : new JObject { ["status"] = "Success", ["iepDate"] = iep["IepDate"] });
        });
        R(Sped + "GetStudentIEP", Who.Token, c =>
        {
            var iep = c.E.Rows("IEPs").FirstOrDefault(x => (string)x["StdID"] == c.S("stdID"));
            var std = c.E.Student(c.S("stdID"));
            return Reply.P(iep == null ? null : new JObject
            {
                ["StdID"] = iep["StdID"], ["IepDate"] = iep["IepDate"],
                // An IEP whose document was never scanned in has no PDF.
                ["IepPdf"] = (bool?)iep["Scanned"] == false ? null : Convert.ToBase64String(Pdf.Make($"IEP for {std?["SName"]}", $"Student {iep["StdID"]}", $"IEP date {Store.D(iep["IepDate"]):MM/dd/yyyy}", $"Mandate: {std?["Mandate"]}")),
            });
        });

        // Records saved from the device
        R(Sped + "SaveSession", Who.Token, c => Reply.P(SaveSession(c.E, (JObject)c.V("session"), (bool?)c.V("confirm") ?? false)));
        R(Sped + "DeleteSession", Who.Token, c =>
        {
            var rec = c.E.Find("Sessions", c.I("RecNum"));
            if (rec == null) return Reply.P(Status("Error", "The session was not found."));
            if (Finalized(c.E, rec)) return Reply.P(Status("Error", "This month has been finalized for this student."));
            foreach (var a in c.E.Rows("Sessions").Where(x => (int?)x["RecNum"] == (int?)rec["AbsenceID"])) a["MakeupDate"] = null;
            c.E.Delete("Sessions", c.I("RecNum"));
            return Reply.P(Status("Success"));
        });
        R(Sped + "SaveSignSheet", Who.Token, c => Reply.P(SaveSheet(c.E, (JObject)c.V("signSheet"))));
        R(Sped + "SaveIndirectService", Who.Token, c => Reply.P(SaveIndirect(c.E, (JObject)c.V("indirectService"))));
        R(Sped + "SaveOtherActivity", Who.Token, c => Reply.P(SaveActivity(c.E, (JObject)c.V("otherActivity"))));
        R(Asmx + "saveCLogRecord", Who.WebID, c => Reply.DStr(SaveLog(c.E, "CallLogs", (JObject)c.V("callLog"))));
        R(Asmx + "saveSLogRecord", Who.WebID, c => Reply.DStr(SaveLog(c.E, "SeitLogs", (JObject)c.V("record"))));
        R(Sped + "Sync", Who.Token, c => Reply.P(Sync(c.E, c)));
        R("/sessionSubstitution/api/substituteOffer", Who.Nobody, c =>
        {
            var (emp, absence) = _s.Emps.SelectMany(e => e.Rows("Sessions").Select(x => (e, x)))
                .FirstOrDefault(p => (int?)p.x["RecNum"] == c.I("SessionID") && !Y(p.x) && Live(p.x));
            if (absence == null) return Reply.P(null);
            absence["OfferedForSub"] = true;
            absence["LastModified"] = Store.Now;
            return Reply.P(absence);
        });
        R(Asmx + "GetSignature", Who.WebID, c =>
        {
            var kind = c.S("sigtype");
            var key = $"{kind}:{c.S("signatureId")}";
            var sig = (string)c.E.O("Signatures")[key];
            var rec = c.E.Find(kind == "Session" ? "Sessions" : "SignSheets", c.I("signatureId"));
            sig ??= (string)rec?[kind == "Session" ? "Signature" : kind == "RepSite" ? "RepSig" : "EmpSig"];
            return string.IsNullOrEmpty(sig) || sig == "Placeholder" ? Reply.DObj("Error", "No signature on file", null) : Reply.DObj("Success", "", sig);
        });
        R(Asmx + "SaveDeviceData", Who.WebID, c =>
        {
            c.E.L("DeviceData").Add(new JObject { ["Received"] = Store.Now, ["Data"] = c.B["data"] });
            return Reply.DObj("Success", "", null);
        });
        R(Asmx + "LogIn3", Who.Nobody, c =>
        {
            var e = _s.Emps.FirstOrDefault(x => string.Equals((string)x.E["UserName"], c.S("user"), StringComparison.OrdinalIgnoreCase) && (string)x.E["Password"] == c.S("pass"));
            return Reply.P(new JObject { ["d"] = e == null ? new JObject { ["Status"] = "Error", ["Msg"] = "Invalid username or password" }
                : new JObject { ["Status"] = "Success", ["EmpID"] = e.Id, ["WebID"] = e.E["WebID"], ["Name"] = e.E["Name"] } });
        });

        // Profile, cases, screening
        R("/billing/api/Profile/SignAgreement", Who.Token, c =>
        {
            var sig = c.B?.Type == JTokenType.String ? (string)c.B : null;
            if (string.IsNullOrEmpty(sig)) return Reply.P(Status("Error", "The signature is empty."));
            c.E.O("Profile")["Signature"] = sig;
            return Reply.P(Status("Success"));
        });
        R(Iep + "AssignedStudents", Who.Token, c => Reply.P(c.E.L("AssignedStudents")));
        R(Iep + "UpdateIEP", Who.Token, c => Reply.P(UpdateIep(c.E, c)));
        R("/CovidScreening/api/CS/DisplayScreeningQuestions", Who.Token, c =>
        {
            // "Display" until the employee has answered today's screening.
            var done = Store.D(c.E.E["ScreeningAnswered"]);
            return Reply.P(new JObject { ["result"] = (bool?)c.E.E["ScreeningExempt"] == true ? "Disable" : done.Date == DateTime.Today ? "Done" : "Display" });
        });

        AddContacts();
        AddInvoicing();
    }
}
