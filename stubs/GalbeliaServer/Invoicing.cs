// Stands in for the back end's monthly invoicing (processing a month, its paperwork and sign-in
// sheet errors, finalizing, signing) and attendance sheets, worked out from the stored records.
using Newtonsoft.Json.Linq;

namespace GalbeliaServer;

public partial class Api
{
    int ErrorID(string kind) => (int)_s.Seed["errorIds"][kind];
    static bool Rc(JObject student) => ((string)student["ServiceType"] ?? "").Contains("RC");
    static string Time(JToken t) => Store.D(t).ToString("h:mm tt", System.Globalization.CultureInfo.InvariantCulture);

    IEnumerable<JObject> Sessions(Emp e, string stdID, string serviceType, Func<DateTime, bool> when) =>
        e.Rows("Sessions").Where(x => Live(x) && (string)x["StdID"] == stdID && (serviceType == null || (string)x["ServiceType"] == serviceType) && when(Store.D(x["DOS"]).Date))
            .OrderBy(x => Store.D(x["DOS"])).ThenBy(x => Store.D(x["StartTime"]).TimeOfDay);
    IEnumerable<JObject> Indirect(Emp e, JObject std, DateTime month) =>
        e.Rows("IndirectServices").Where(x => (string)x["IEPSCounter"] == (string)std["IEPSCounter"] && InMonth(x["DOS"], month));
    IEnumerable<JObject> Caseload(Emp e, DateTime from, DateTime to) => e.Rows("Students")
        .Where(s => (string)s["IepStatus"] == "2" && Store.D(s["ServiceBegin"]) <= to && Store.D(s["ServiceEnd"]) >= from)
        .GroupBy(s => ((string)s["StdID"], (string)s["ServiceType"])).Select(g => g.First());

    static JArray SessionErrors(JObject s)
    {
        var errors = new JArray();
        if (Y(s) && string.IsNullOrEmpty((string)s["Signature"])) errors.Add(new JObject { ["Item1"] = 1, ["Item2"] = "Missing signature" });
        if (Y(s) && string.IsNullOrWhiteSpace((string)s["Progress"])) errors.Add(new JObject { ["Item1"] = 2, ["Item2"] = "Missing progress note" });
        return errors;
    }

    List<JObject> PWErrors(Emp e, JObject std, DateTime month)
    {
        var list = new List<JObject>();
        string stdID = (string)std["StdID"], st = (string)std["ServiceType"];
        void Add(string kind, string prob, string text, int needed = 0, int done = 0, int? recNum = null) => list.Add(new JObject
        {
            ["StdID"] = stdID, ["ServiceType"] = st, ["SName"] = std["SName"], ["ProbType"] = prob, ["Description"] = text, ["ErrorID"] = ErrorID(kind),
            ["UnitsNeeded"] = needed.ToString(), ["UnitsDone"] = done.ToString(), ["UnitsMissing"] = Math.Max(0, needed - done).ToString(), ["SRecNum"] = recNum?.ToString(),
        });
        var month_ = Sessions(e, stdID, st, d => Month(d) == month).ToList();
        if (Rc(std))
        {
            if (!Indirect(e, std, month).Any()) Add("IndirectServices", "Missing session or note", "No indirect service or note was recorded this month.", 1);
            return list;
        }
        if (!e.Rows("Schedule").Any(x => (string)x["IEPSCounter"] == (string)std["IEPSCounter"]))
            Add("Schedule", "Schedule", "No weekly schedule is on file for this mandate.");
        foreach (var s in month_.Where(Y))
            if (month_.Any(o => o != s && Y(o) && (int)o["RecNum"] < (int)s["RecNum"] && Store.D(o["DOS"]).Date == Store.D(s["DOS"]).Date
                && Store.D(o["StartTime"]).TimeOfDay < Store.D(s["EndTime"]).TimeOfDay && Store.D(s["StartTime"]).TimeOfDay < Store.D(o["EndTime"]).TimeOfDay))
                Add("DuplicateEntry", "Duplicate entry", $"Sessions overlap on {Store.D(s["DOS"]):MM/dd/yyyy} at {Time(s["StartTime"])}.", Math.Max(1, ((int?)s["Duration"] ?? 0) / 60), recNum: (int)s["RecNum"]);
        if (st != "SE")
        {
            if (!e.Rows("OtherActivities").Any(x => (string)x["StdID"] == stdID && (string)x["ActivityID"] == "2" && (bool?)x["Deleted"] != true && InMonth(x["DOS"], month)))
                Add("TeamActivities", "Team activities", "No team activity was recorded this month.", 1);
            return list;
        }
        foreach (var a in month_.Where(x => !Y(x)))
            if (!e.Rows("Sessions").Any(m => Live(m) && (int?)m["AbsenceID"] == (int)a["RecNum"]) && (bool?)a["OfferedForSub"] != true
                && !e.Rows("Justifications").Any(j => (string)j["sessionID"] == a["RecNum"].ToString()))
                Add("AbsenceNotMadeUp", "Absence not made up", $"The absence on {Store.D(a["DOS"]):MM/dd/yyyy} has not been made up or justified.", recNum: (int)a["RecNum"]);
        var notes = e.Rows("SeitLogs").Concat(e.Rows("CallLogs").Where(x => (string)x["ContactType"] == "Anecdote"))
            .Count(x => (string)x["StdID"] == stdID && (bool?)x["Deleted"] != true && InMonth(x["strDate"], month));
        if (notes == 0) Add("SEITAnecdotals", "SEIT anecdotals", "No anecdotal note was written this month.", 1, 0);
        var minutes = e.Rows("OtherActivities").Where(x => (string)x["StdID"] == stdID && (bool?)x["Deleted"] != true && InMonth(x["DOS"], month))
            .Sum(x => int.TryParse((string)x["Duration"], out var m) ? m : 0);
        var need = (int)_s.Seed["otherActivityMinutes"];
        if (minutes < need) Add("OtherActivities", "Other activities", $"{need} minutes of team or coordination activities are required this month.", need, minutes);
        return list;
    }

    JObject InvoiceRow(Emp e, JObject std, DateTime month)
    {
        string stdID = (string)std["StdID"], st = (string)std["ServiceType"];
        var ss = Sessions(e, stdID, st, d => Month(d) == month).ToList();
        var ind = Rc(std) ? Indirect(e, std, month).ToList() : new List<JObject>();
        int visits = Rc(std) ? ind.Count(x => (string)x["ServiceCode"] != "443") : ss.Count(Y);
        int absences = Rc(std) ? ind.Count(x => (string)x["ServiceCode"] == "443") : ss.Count(x => !Y(x));
        var hours = (Rc(std) ? ind.Where(x => (string)x["ServiceCode"] != "443") : ss.Where(Y)).Sum(x => (int?)x["Duration"] ?? 0) / 60.0;
        var pay = Math.Round((decimal)hours * ((decimal?)e.E["HourlyRate"] ?? 0), 2);
        var inv = Invoice(e, month, stdID, st);
        return new JObject
        {
            ["ID"] = stdID, ["ServiceType"] = st, ["SName"] = std["SName"], ["Visits"] = visits, ["Absences"] = absences, ["HoursDone"] = hours,
            ["SessErrors"] = ss.Count(x => SessionErrors(x).Count > 0), ["PWErrors"] = PWErrors(e, std, month).Count, ["Payable"] = pay, ["SeitPayable"] = st == "SE" ? pay : 0m,
            ["StudStatus"] = std["StudStatus"], ["Finalized"] = (bool?)inv?["Finalized"] == true, ["Invoiced"] = !string.IsNullOrEmpty((string)inv?["Signature"]),
            ["DateReceived"] = inv?["DateReceived"],
        };
    }

    JObject InvoiceState(Emp e, DateTime month, string stdID, string st)
    {
        var inv = Invoice(e, month, stdID, st);
        if (inv == null) e.L("Invoices").Add(inv = new JObject { ["Month"] = $"{month:yyyy-MM}", ["StdID"] = stdID, ["ServiceType"] = st, ["Finalized"] = false });
        return inv;
    }

    void AddInvoicing()
    {
        R(Sped + "ProcessInvoicesStudents", Who.Token, c =>
        {
            var month = Month(Store.D(c.V("billingMonth")));
            if (month > Month(DateTime.Today)) return Reply.P(Status("Error", "A future month cannot be invoiced."));
            var rows = new JArray(Caseload(c.E, month, month.AddMonths(1).AddDays(-1)).Select(s => InvoiceRow(c.E, s, month)));
            c.E.O("InvoiceRuns")[$"{month:yyyy-MM}"] = rows;
            return Reply.P(Status("Success", $"{rows.Count} students processed for {month:MMMM yyyy}."));
        });
        R(Sped + "InvoiceStudents", Who.Token, c =>
        {
            var month = Month(Store.D(c.V("_invoicingMonth")));
            var rows = c.E.O("InvoiceRuns")[$"{month:yyyy-MM}"] as JArray ?? new JArray();
            foreach (var r in rows)
            {
                var inv = Invoice(c.E, month, (string)r["ID"], (string)r["ServiceType"]);
                r["Finalized"] = (bool?)inv?["Finalized"] == true;
                r["Invoiced"] = !string.IsNullOrEmpty((string)inv?["Signature"]);
                r["DateReceived"] = inv?["DateReceived"];
            }
            return Reply.P(rows);
        });
        R(Sped + "BillingDateForMonth", Who.Token, c =>
        {
            var month = Month(Store.D(c.V("InvoicingMonth")));
            var days = _s.Seed["billingDays"];
            string Day(string k) => Store.Us(month.AddMonths(1).AddDays((int)days[k] - 1));
            return Reply.P(new JObject { ["BillingMonth"] = month.ToString("MMMM yyyy"), ["DueDate"] = Day("Due"), ["FinalizeDate"] = Day("Finalize"), ["CertifyDate"] = Day("Certify"), ["PaymentDate"] = Day("Payment") });
        });
        R(Sped + "SaveNonMakeupJustification", Who.Token, c =>
        {
            var absence = c.E.Find("Sessions", c.I("sessionID"));
            if (absence == null || Y(absence)) return Reply.P("The absence was not found.");
            var intended = (bool?)c.V("makeupIntended") == true;
            if (!intended && !_s.Shared("nonMakeupJustifications").Any(o => (string)o["OptionID"] == c.S("justification"))) return Reply.P("Please choose a reason.");
            c.E.Rows("Justifications").Where(j => (string)j["sessionID"] == c.S("sessionID")).ToList().ForEach(j => j.Remove());
            c.E.L("Justifications").Add(new JObject { ["sessionID"] = c.S("sessionID"), ["justification"] = c.S("justification"), ["makeupIntended"] = intended,
                ["makeupEligible"] = c.V("makeupEligible"), ["StdID"] = absence["StdID"], ["DOS"] = absence["DOS"] });
            return Reply.P("Success");
        });
        R(Iep + "StudentsWithNotServicedReason", Who.Token, c =>
        {
            var month = Month(Store.D(c.V("date")));
            return Reply.P(c.E.Rows("Justifications").Where(j => InMonth(j["DOS"], month)).Select(j => (string)j["StdID"]).Distinct().ToArray());
        });
        R(Sped + "InvoiceSessions", Who.Token, c =>
        {
            var month = Month(Store.D(c.V("_invoicingMonth")));
            return Reply.P(new JArray(Sessions(c.E, c.S("stdID"), c.S("serviceType"), d => Month(d) == month).Select(s =>
            {
                var o = (JObject)s.DeepClone();
                o["Errors"] = SessionErrors(s);
                return o;
            })));
        });
        R(Sped + "InvoiceIndirectSessions", Who.Token, c =>
        {
            var std = c.E.Student(c.S("stdID"), c.S("serviceType"));
            return Reply.P(std == null ? new JArray() : Arr(Indirect(c.E, std, Month(Store.D(c.V("_invoicingMonth"))))));
        });
        R(Sped + "InvoicePWErrors", Who.Token, c =>
        {
            var std = c.E.Student(c.S("stdID"), c.S("serviceType"));
            var errors = std == null ? new List<JObject>() : PWErrors(c.E, std, Month(Store.D(c.V("_invoicingMonth"))));
            return Reply.P(new JArray(errors.GroupBy(x => (string)x["ProbType"]).Select(g => new JArray(g))));
        });
        R(Sped + "InvoiceSignSheetErrors", Who.Token, c =>
        {
            // School dates with serviced sessions but no sign-in sheet, and sheets missing a signature.
            var month = Month(Store.D(c.V("_invoicingMonth")));
            var errors = new JArray();
            var sheets = c.E.Rows("SignSheets").Where(x => (bool?)x["Deleted"] != true && InMonth(x["DOS"], month)).ToList();
            JObject Err(string text, DateTime day, JObject site) => new() { ["Description"] = text, ["SDate"] = Store.Iso(day), ["StrDate"] = Store.Us(day), ["SiteName"] = site?["SiteName"], ["SiteID"] = site?["id"] };
            var visits = c.E.Rows("Sessions").Where(x => Live(x) && Y(x) && InMonth(x["DOS"], month))
                .Select(x => (day: Store.D(x["DOS"]).Date, site: c.E.Site((string)c.E.Student((string)x["StdID"])?["SiteID"])))
                .Where(v => v.site != null && (string)v.site["Location"] != "Home").Distinct().OrderBy(v => v.day);
            foreach (var v in visits)
                if (!sheets.Any(s => (string)s["SiteID"] == (string)v.site["id"] && Store.D(s["DOS"]).Date == v.day)) errors.Add(Err("No sign in sheet for this date.", v.day, v.site));
            foreach (var s in sheets.Where(s => string.IsNullOrEmpty((string)s["EmpSig"]) || string.IsNullOrEmpty((string)s["RepSig"])))
                errors.Add(Err("The sign in sheet is not signed.", Store.D(s["DOS"]).Date, c.E.Site((string)s["SiteID"])));
            return Reply.P(errors);
        });
        R(Sped + "FinalizeStudent", Who.Token, c =>
        {
            var month = Month(Store.D(c.V("datex")));
            var std = c.E.Student(c.S("stdID"), c.S("serviceType"));
            if (std == null || month == DateTime.MinValue) return Reply.P("The student or month was not found.");
            var row = InvoiceRow(c.E, std, month);
            if ((int)row["PWErrors"] + (int)row["SessErrors"] > 0) return Reply.P($"{std["SName"]} has errors to fix before finalizing.");
            var inv = InvoiceState(c.E, month, c.S("stdID"), c.S("serviceType"));
            if ((bool)inv["Finalized"]) return Reply.P("This student is already finalized for the month.");
            inv["Finalized"] = true;
            inv["InvoiceID"] = c.E.NewRec().ToString();
            inv["DateReceived"] = Store.Us(DateTime.Today);
            return Reply.P("");
        });
        R(Sped + "GetInvoiceData", Who.Token, c =>
        {
            var month = Month(Store.D(c.V("_invoicingMonth")));
            var inv = InvoiceState(c.E, month, c.S("stdID"), c.S("serviceType"));
            var ss = Sessions(c.E, c.S("stdID"), c.S("serviceType"), d => Month(d) == month).ToList();
            // RC students are invoiced from their indirect services (443 counts as an absence, as in InvoiceRow).
            var std = c.E.Student(c.S("stdID"), c.S("serviceType"));
            var ind = std != null && Rc(std) ? Indirect(c.E, std, month).OrderBy(x => Store.D(x["StartTime"])).ToList() : null;
            var rows = ind?.Select(x => new JObject
            {
                ["SName"] = x["SName"], ["DOS"] = Store.Us(Store.D(x["DOS"])), ["StartTime"] = (string)x["ServiceCode"] == "443" ? "" : Time(x["StartTime"]),
                ["EndTime"] = (string)x["ServiceCode"] == "443" ? "" : Time(Store.D(x["StartTime"]).AddMinutes((int?)x["Duration"] ?? 0)),
                ["SessionType"] = (string)x["ServiceCode"] == "443" ? "Absence" : "Visit", ["Duration"] = x["Duration"], ["Location"] = "",
            }) ?? ss.Select(s => new JObject
            {
                ["SName"] = s["StudentName"], ["DOS"] = Store.Us(Store.D(s["DOS"])), ["StartTime"] = Y(s) ? Time(s["StartTime"]) : "", ["EndTime"] = Y(s) ? Time(s["EndTime"]) : "",
                ["SessionType"] = !Y(s) ? "Absence" : (int?)s["AbsenceID"] > 0 ? "Makeup" : "Visit", ["Duration"] = Y(s) ? s["Duration"] : s["MissedTime"], ["Location"] = s["Location"],
            });
            var served = ind?.Any(x => (string)x["ServiceCode"] != "443") ?? ss.Any(Y);
            return Reply.P(new JObject
            {
                ["Invoice"] = new JObject { ["InvoiceID"] = inv["InvoiceID"], ["Signature"] = inv["Signature"], ["SignDate"] = inv["SignDate"] },
                ["InvoiceMsg"] = (bool)inv["Finalized"] ? served ? "" : "No services were given this month." : "This student has not been finalized for the month.",
                ["Sessions"] = new JArray(rows),
            });
        });
        R(Sped + "SignInvoice", Who.Token, c =>
        {
            var month = Month(Store.D(c.V("_invoicingMonth")));
            var inv = InvoiceState(c.E, month, c.S("ID"), c.S("serviceType"));
            if (!(bool)inv["Finalized"]) return Reply.P(Status("Error", "Finalize this student before signing the invoice."));
            if (string.IsNullOrEmpty(c.S("sig"))) return Reply.P(Status("Error", "The signature is empty."));
            if (!string.IsNullOrEmpty((string)inv["Signature"])) return Reply.P(Status("Error", "This invoice is already signed."));
            inv["Signature"] = c.S("sig");
            inv["SignDate"] = Store.Us(DateTime.Today);
            return Reply.P(Status("Success"));
        });

        // Attendance sheets: one per student and period, from the sessions in it.
        JObject Period(Call c) => _s.Shared("attendancePeriods").OfType<JObject>().FirstOrDefault(p => (string)p["PeriodID"] == c.S("PeriodID"));
        bool InPeriod(JObject p, DateTime d) => d >= Store.D(p["PeriodStart"]).Date && d <= Store.D(p["PeriodEnd"]).Date;
        JObject Signed(Emp e, string period, string std, string st) => e.Rows("AttendanceSigned").FirstOrDefault(x => (string)x["PeriodID"] == period && (string)x["StdID"] == std && (string)x["ServiceType"] == st);
        R(Sped + "AttendancePeriods", Who.Token, c => Reply.P(_s.Shared("attendancePeriods")));
        R(Sped + "AttendanceRecords", Who.Token, c =>
        {
            var p = Period(c);
            if (p == null) return Reply.P(new JArray());
            return Reply.P(new JArray(Caseload(c.E, Store.D(p["PeriodStart"]), Store.D(p["PeriodEnd"])).Where(s => !Rc(s)).Select(s =>
            {
                var name = ((string)s["SName"] ?? "").Split(',', 2);
                var last = Sessions(c.E, (string)s["StdID"], (string)s["ServiceType"], d => InPeriod(p, d)).LastOrDefault();
                return new JObject
                {
                    ["EmpID"] = c.E.Id.ToString(), ["StdID"] = s["StdID"], ["SFirst"] = name.Last().Trim(), ["SLast"] = name[0].Trim(), ["ServiceType"] = s["ServiceType"],
                    ["PeriodID"] = p["PeriodID"], ["LastDOS"] = last == null ? "" : Store.Us(Store.D(last["DOS"])), ["Submitted"] = Signed(c.E, (string)p["PeriodID"], (string)s["StdID"], (string)s["ServiceType"]) != null,
                };
            })));
        });
        R(Sped + "AttendanceDates", Who.Token, c =>
        {
            var p = Period(c);
            return Reply.P(new JArray(p == null ? Enumerable.Empty<JObject>() : Sessions(c.E, c.S("Std"), c.S("ServiceType"), d => InPeriod(p, d)).Select(s => new JObject
            {
                ["DOS"] = Store.Us(Store.D(s["DOS"])), ["StartTime"] = Y(s) ? Time(s["StartTime"]) : "", ["EndTime"] = Y(s) ? Time(s["EndTime"]) : "",
                ["Absentee"] = s["WhoWasAbsent"], ["AbsenceReason"] = s["AbsenceReason"], ["Signee"] = s["SigneeTitle"], ["Visit"] = Y(s),
            })));
        });
        R(Sped + "SignAttendanceSheet", Who.Token, c =>
        {
            var p = Period(c);
            if (p == null || c.E.Student(c.S("Std"), c.S("ServiceType")) == null) return Reply.P(Status("Error", "The attendance sheet was not found."));
            if (string.IsNullOrEmpty(c.S("Sig"))) return Reply.P(Status("Error", "The signature is empty."));
            if (Signed(c.E, c.S("PeriodID"), c.S("Std"), c.S("ServiceType")) != null) return Reply.P(Status("Error", "This attendance sheet was already submitted."));
            c.E.L("AttendanceSigned").Add(new JObject { ["PeriodID"] = c.S("PeriodID"), ["StdID"] = c.S("Std"), ["ServiceType"] = c.S("ServiceType"), ["Sig"] = c.S("Sig"), ["Date"] = Store.Now });
            return Reply.P(Status("Success"));
        });
    }
}
