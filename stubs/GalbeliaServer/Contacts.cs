// Stands in for the back end's signer contacts (the SigContacts API and the RSig asmx service):
// contacts, their links to students or sites for a period, and signature requests.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalbeliaServer;

public partial class Api
{
    static readonly string[] ContactKeys = { "ContactID", "FirstName", "LastName", "Email", "Phone", "Title", "TitleID", "Verified" };

    static JObject ContactOf(JObject contact, JObject extra = null)
    {
        var o = new JObject(ContactKeys.Select(k => new JProperty(k, contact[k])));
        if (extra != null) o.Merge(extra);
        return o;
    }
    JObject Contact(Emp e, string id) => e.Rows("Contacts").FirstOrDefault(x => (string)x["ContactID"] == id);

    // A semester "9/1/2026" runs to the end of June; "7/1/2026" is the summer, to the end of August.
    static (DateTime from, DateTime to) Semester(Call c)
    {
        var start = Store.D(c.V("Semester"));
        if (start == DateTime.MinValue) return (DateTime.MinValue, DateTime.MaxValue);
        return (start, start.Month == 7 ? start.AddMonths(2).AddDays(-1) : start.AddMonths(10).AddDays(-1));
    }
    static bool Active(JObject link, (DateTime from, DateTime to) sem) =>
        (int?)link["PeriodID"] == 0 || Store.D(link["PeriodStart"]) <= sem.to && Store.D(link["PeriodEnd"]) >= sem.from;

    IEnumerable<JObject> Links(Emp e, Func<JObject, bool> where) => e.Rows("ContactLinks").Where(l => Contact(e, (string)l["ContactID"]) != null && where(l));

    JArray StudentContacts(Emp e, Func<JObject, bool> where) => new(Links(e, l => !string.IsNullOrEmpty((string)l["StdID"]) && (where == null || where(l)))
        .Select(l => ContactOf(Contact(e, (string)l["ContactID"]), new JObject
            { ["RecNum"] = l["RecNum"], ["StdID"] = l["StdID"], ["PeriodID"] = l["PeriodID"], ["PeriodStart"] = l["PeriodStart"], ["PeriodEnd"] = l["PeriodEnd"], ["Synced"] = true })));

    JArray SiteContacts(Emp e, Func<JObject, bool> where) => new(Links(e, l => string.IsNullOrEmpty((string)l["StdID"]) && (where == null || where(l)))
        .Select(l => ContactOf(Contact(e, (string)l["ContactID"]), new JObject
            { ["RecNum"] = l["RecNum"], ["SiteID"] = l["SiteID"], ["SiteName"] = e.Site((string)l["SiteID"])?["SiteName"], ["NSiteID"] = e.Site((string)l["SiteID"])?["NSiteID"], ["Synced"] = true })));

    JObject Link(Emp e, string contactID, string stdID, string siteID, DateTime from, DateTime to)
    {
        var link = e.Rows("ContactLinks").FirstOrDefault(l => (string)l["ContactID"] == contactID && (string)l["StdID"] == (stdID ?? "") && (string)l["SiteID"] == siteID);
        if (link == null)
        {
            link = new JObject { ["RecNum"] = e.NewRec(), ["ContactID"] = contactID, ["StdID"] = stdID ?? "", ["SiteID"] = siteID, ["PeriodID"] = 0, ["PeriodStart"] = Store.Iso(DateTime.MinValue), ["PeriodEnd"] = Store.Iso(DateTime.MinValue) };
            e.L("ContactLinks").Add(link);
        }
        if (from > DateTime.MinValue && to < DateTime.MaxValue) { link["PeriodID"] = 1; link["PeriodStart"] = Store.Iso(from); link["PeriodEnd"] = Store.Iso(to); }
        e.Touch(string.IsNullOrEmpty(stdID) ? "ContactSites" : "ContactStudents");
        return link;
    }

    // New contact, or (unless confirmed) the contacts it may duplicate.
    (string status, string msg, JObject contact, JObject[] matches) NewContact(Emp e, string first, string last, string email, string phone, string title, int titleID, bool confirm)
    {
        if (string.IsNullOrWhiteSpace(first) || string.IsNullOrWhiteSpace(last) || string.IsNullOrWhiteSpace(email))
            return ("Error", "First name, last name and email are required.", null, null);
        var matches = e.Rows("Contacts").Where(x => string.Equals((string)x["Email"], email.Trim(), StringComparison.OrdinalIgnoreCase)
            || string.Equals((string)x["FirstName"], first.Trim(), StringComparison.OrdinalIgnoreCase) && string.Equals((string)x["LastName"], last.Trim(), StringComparison.OrdinalIgnoreCase)).ToArray();
        if (matches.Length > 0 && !confirm) return ("PotentialMatches", "This contact may already be on file.", null, matches);
        var c = new JObject { ["ContactID"] = e.NewRec().ToString(), ["FirstName"] = first.Trim(), ["LastName"] = last.Trim(), ["Email"] = email.Trim(), ["Phone"] = phone, ["Title"] = title, ["TitleID"] = titleID, ["Verified"] = false };
        e.L("Contacts").Add(c);
        return ("Success", "", c, null);
    }

    JObject StudentByClient(Emp e, int clientID) => e.Rows("Students").FirstOrDefault(x => (string)x["StdID"] == clientID.ToString());

    void AddContacts()
    {
        R(SigC + "GetSites", Who.Token, c => Reply.P(new JArray(c.E.Rows("Sites").Select(s => new JObject
            { ["SiteId"] = s["id"], ["Name"] = s["SiteName"], ["Location"] = s["Location"] ?? "School", ["RecNum"] = s["NSiteID"] }))));
        R(SigC + "GetContactTitles", Who.Token, c => Reply.P(_s.Shared("contactTitles")));
        R(SigC + "GetStudentsForSite", Who.Token, c => Reply.P(new JArray(c.E.Rows("Students")
            .Where(s => c.I("SiteID") == 0 || (int?)s["NSiteID"] == c.I("SiteID")).GroupBy(s => (string)s["StdID"]).Select(g => g.First()).Select(s =>
            {
                var name = ((string)s["SName"] ?? "").Split(',', 2);
                return new JObject { ["ClientID"] = int.Parse((string)s["StdID"]), ["StdID"] = s["StdID"], ["FirstName"] = name.Last().Trim(), ["LastName"] = name[0].Trim(),
                    ["Dept"] = (string)s["StudStatus"] == "EI" ? "EI" : "SPED" };
            }))));
        R(SigC + "GetLinkedSiteContacts", Who.Token, c =>
        {
            var sem = Semester(c);
            var std = StudentByClient(c.E, c.I("StdID"));
            var site = c.E.SiteByN(c.I("SiteID"));
            return Reply.P(std != null ? StudentContacts(c.E, l => (string)l["StdID"] == (string)std["StdID"] && Active(l, sem))
                : new JArray(SiteContacts(c.E, l => (string)l["SiteID"] == (string)site?["id"] && Active(l, sem)).Select(x => { x["StdID"] = ""; return x; })));
        });
        R(SigC + "GetUnlinkedSiteContacts", Who.Token, c =>
        {
            // Contacts known at the site (for it or for its students) that this student (with none, the site) lacks.
            var sem = Semester(c);
            var std = StudentByClient(c.E, c.I("StdID"));
            var siteID = (string)c.E.SiteByN(c.I("SiteID"))?["id"];
            var atSite = Links(c.E, l => Active(l, sem) && ((string)l["SiteID"] == siteID || c.E.Student((string)l["StdID"])?["SiteID"]?.ToString() == siteID))
                .Select(l => (string)l["ContactID"]).ToHashSet();
            var linked = Links(c.E, l => (std != null ? (string)l["StdID"] == (string)std["StdID"] : string.IsNullOrEmpty((string)l["StdID"]) && (string)l["SiteID"] == siteID) && Active(l, sem))
                .Select(l => (string)l["ContactID"]).ToHashSet();
            return Reply.P(new JArray(atSite.Except(linked).Select(id => ContactOf(Contact(c.E, id), new JObject { ["StdID"] = std?["StdID"] ?? "", ["PeriodID"] = 0 }))));
        });
        R(SigC + "SaveContact", Who.Token, c =>
        {
            var title = _s.Shared("contactTitles").FirstOrDefault(t => (int)t["TitleID"] == c.I("TitleID"));
            var (status, msg, contact, matches) = NewContact(c.E, c.S("FirstName"), c.S("LastName"), c.S("Email"), c.S("Phone"), (string)title?["Title"], c.I("TitleID"), (bool?)c.V("ConfirmEmail") ?? false);
            var sem = Semester(c);
            var std = StudentByClient(c.E, c.I("stdID"));
            if (contact != null) Link(c.E, (string)contact["ContactID"], (string)std?["StdID"], (string)(std?["SiteID"] ?? c.E.SiteByN(c.I("siteID"))?["id"]), sem.from, sem.to);
            var list = contact != null ? new[] { contact } : matches ?? Array.Empty<JObject>();
            return Reply.P(new JObject { ["status"] = status, ["msg"] = msg, ["contacts"] = new JArray(list.Select(x => ContactOf(x, new JObject { ["StdID"] = std?["StdID"] ?? "" }))) });
        });
        R(SigC + "LinkContact", Who.Token, c =>
        {
            if (Contact(c.E, c.S("ContactID")) == null) return Reply.P("The contact was not found.");
            var sem = Semester(c);
            var std = StudentByClient(c.E, c.I("stdID"));
            Link(c.E, c.S("ContactID"), (string)std?["StdID"], (string)(std?["SiteID"] ?? c.E.SiteByN(c.I("siteID"))?["id"]), sem.from, sem.to);
            return Reply.P("Success");
        });
        R(SigC + "UnlinkContact", Who.Token, c =>
        {
            var std = StudentByClient(c.E, c.I("StdID"));
            // No student (StdID 0): the contact's site links go; no site is sent.
            var links = c.E.Rows("ContactLinks").Where(l => (string)l["ContactID"] == c.S("ContactID") && (std != null ? (string)l["StdID"] == (string)std["StdID"] : string.IsNullOrEmpty((string)l["StdID"]))).ToList();
            links.ForEach(l => l.Remove());
            if (links.Count > 0) c.E.Touch(std == null ? "ContactSites" : "ContactStudents");
            return Reply.P(links.Count > 0 ? "Success" : "The contact is not linked.");
        });
        R(SigC + "SendRequest", Who.Token, c =>
        {
            var contact = Contact(c.E, c.S("ContactID"));
            if (contact == null || string.IsNullOrEmpty((string)contact["Email"])) return Reply.P(Status("Error", "This contact has no email on file."));
            var recType = c.S("recType");
            var rec = c.E.Find(recType == "2" ? "SignSheets" : "Sessions", c.I("recNum"));
            var date = rec == null ? null : Store.Us(Store.D(rec["DOS"]));
            return Reply.P(Request(c.E, contact, c.I("recNum"), c.S("stdID"), (string)rec?["SiteID"] ?? (string)c.E.Student(c.S("stdID"))?["SiteID"], recType, date, date));
        });

        // RSig asmx service
        R(RSig + "GetRContactsAndSites", Who.WebID, c =>
        {
            var std = c.E.Student(c.S("StdID"));
            return Reply.DStr(new JObject
            {
                ["Contacts"] = new JArray(StudentContacts(c.E, l => (string)l["StdID"] == c.S("StdID")).Select(x => ContactOf((JObject)x))),
                ["Sites"] = SiteContacts(c.E, l => (string)l["SiteID"] == (string)std?["SiteID"]),
            }.ToString(Formatting.None));
        });
        R(RSig + "GetRContactsForSite", Who.WebID, c => Reply.DStr(new JObject
            { ["Contacts"] = new JArray(SiteContacts(c.E, l => (string)l["SiteID"] == c.S("SiteID")).Select(x => ContactOf((JObject)x))) }.ToString(Formatting.None)));
        R(RSig + "GetUnlinkedContactsForSite", Who.WebID, c =>
        {
            var atSite = Links(c.E, l => (string)l["SiteID"] == c.S("SiteID") || (string)c.E.Student((string)l["StdID"])?["SiteID"] == c.S("SiteID")).Select(l => (string)l["ContactID"]);
            var linked = Links(c.E, l => !string.IsNullOrEmpty(c.S("StdID")) && (string)l["StdID"] == c.S("StdID")).Select(l => (string)l["ContactID"]);
            return Reply.DObj("Success", "", new JArray(atSite.Except(linked).Distinct().Select(id => ContactOf(Contact(c.E, id)))));
        });
        R(RSig + "LinkSigneeContact", Who.WebID, c =>
        {
            if (Contact(c.E, c.S("ContactID")) == null) return Reply.DObj("Error", "The contact was not found.", null);
            var start = Store.D(c.V("StartDate"));
            var link = Link(c.E, c.S("ContactID"), c.S("StdID"), c.S("SiteID"), start, start > DateTime.MinValue ? start.AddYears(1) : DateTime.MaxValue);
            var data = string.IsNullOrEmpty(c.S("StdID")) ? SiteContacts(c.E, l => l == link) : StudentContacts(c.E, l => l == link);
            return Reply.DObj("Success", "", data.First());
        });
        R(RSig + "SaveSigneeContact", Who.WebID, c =>
        {
            var title = _s.Shared("contactTitles").FirstOrDefault(t => (string)t["Title"] == c.S("Title"));
            var (status, msg, contact, matches) = NewContact(c.E, c.S("FirstName"), c.S("LastName"), c.S("Email"), null, c.S("Title"), (int?)title?["TitleID"] ?? 0, (bool?)c.V("confirm") ?? false);
            if (contact == null) return Reply.DObj(status, msg, new JArray((matches ?? Array.Empty<JObject>()).Select(x => ContactOf(x, new JObject { ["StdID"] = c.S("StdID") }))));
            var start = Store.D(c.V("EffectiveDate"));
            var link = Link(c.E, (string)contact["ContactID"], c.S("StdID"), c.S("SiteID"), start, start > DateTime.MinValue ? start.AddYears(1) : DateTime.MaxValue);
            return Reply.DObj("Success", "", new JArray(ContactOf(contact, new JObject { ["StdID"] = c.S("StdID"), ["PeriodID"] = link["PeriodID"], ["PeriodStart"] = link["PeriodStart"], ["PeriodEnd"] = link["PeriodEnd"] })));
        });
        R(RSig + "SendSignatureRequest", Who.WebID, c =>
        {
            var contact = Contact(c.E, c.S("ContactID"));
            if (contact == null || string.IsNullOrEmpty((string)contact["Email"])) return Reply.DStr("Error|This contact has no email on file.");
            var r = Request(c.E, contact, c.I("FileRecID"), c.S("StdID"), c.S("SiteID"), c.S("RecType"), c.S("StartDate"), c.S("EndDate"));
            return Reply.DStr((string)r["status"] == "Success" ? "Success" : "Error|" + r["msg"]);
        });
        R(RSig + "CreateRSignContact", Who.Nobody, c =>
        {
            // No WebID is sent: the provider is the one whose caseload or sites hold the student or site.
            var e = _s.Emps.FirstOrDefault(x => !string.IsNullOrEmpty(c.S("StdID")) && x.Student(c.S("StdID")) != null) ?? _s.Emps.FirstOrDefault(x => x.Site(c.S("SiteId")) != null);
            if (e == null) return Reply.Code(500, "Unknown student or site.");
            var title = _s.Shared("contactTitles").FirstOrDefault(t => (string)t["Title"] == c.S("Title"));
            var (status, msg, contact, _) = NewContact(e, c.S("FirstName"), c.S("LastName"), c.S("Email"), null, c.S("Title"), (int?)title?["TitleID"] ?? 0, true);
            if (contact == null) return Reply.Code(500, msg);
            Link(e, (string)contact["ContactID"], c.S("StdID"), c.S("SiteId"), DateTime.MinValue, DateTime.MaxValue);
            return Reply.DStr((string)contact["ContactID"]);
        });
    }

    JObject Request(Emp e, JObject contact, int recNum, string stdID, string siteID, string recType, string start, string end)
    {
        e.L("SignatureRequests").Add(new JObject
        {
            ["RecNum"] = recNum, ["ContactID"] = contact["ContactID"], ["StdID"] = stdID, ["SiteID"] = siteID, ["TitleOfSigner"] = contact["Title"], ["TitleID"] = contact["TitleID"],
            ["RecType"] = recType, ["DateAdded"] = Store.Now, ["StartDate"] = start, ["EndDate"] = end, ["LastModified"] = Store.Now, ["Synced"] = true,
        });
        e.Touch("SignatureRequests");
        Console.WriteLine($"Signature request mailed to {contact["Email"]} for record {recNum} (type {recType}).");
        return Status("Success");
    }
}
