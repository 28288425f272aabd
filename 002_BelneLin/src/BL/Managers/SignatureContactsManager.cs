/*
 * Fetches and holds the sites, contact titles, students and linked and unlinked contacts for
 * signature requests from a remote service, and keeps the local lists in step after save, link and
 * unlink calls. Each call opens an Autofac lifetime scope, resolves GalbeliaService and posts to
 * the base URI plus an endpoint suffix, usually with a semester string derived from DOS or today.
 * LoadData runs first: it checks auth, fills Sites and Titles, and seeds the student cache for
 * site 0. LoadStudents and LoadContacts then follow the user's selection, and link and unlink move
 * contacts between the two lists. Failures are caught and come back as false or an error tuple
 * instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.DL;
using BelneLin.Helpers;
using BelneLin.Infrustructure;
using Autofac;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BelneLin.BL.Managers
{
    public class SignatureContactsManager
    {
        /// <summary>
        /// Base address for every call here; each suffix below is appended to it by PostData as the
        /// endpoint name.
        /// </summary>
        private const string SignatureRequestURI = "https://www.carenet-services.example/billing/api/SigContacts";
        private const string GetSitesURL = "/GetSites";
        private const string GetContactTitleUrl = "/GetContactTitles";
        private const string GetStudentsForSiteUrl = "/GetStudentsForSite";
        private const string GetUnlinkedSiteContactsUrl = "/GetUnlinkedSiteContacts";
        private const string GetLinkedSiteContactsUrl = "/GetLinkedSiteContacts";
        private const string SaveContactUrl = "/SaveContact";
        private const string LinkContactUrl = "/LinkContact";
        private const string UnlinkContactUrl = "/UnlinkContact";
        private const string SendRequestUrl = "/SendRequest";

        public ContactTitle[] Titles { get; set; }
        public SignerSite[] Sites { get; private set; }
        public SignerStudent[] SignerStudents { get; private set; }
        public List<ContactStudent> UnlinkedContacts { get; set; } = new List<ContactStudent>();
        public List<ContactStudent> LinkedContacts { get; set; } = new List<ContactStudent>();

        /// <summary>
        /// Date of service; when set it picks the semester sent with each request, otherwise
        /// today's date is used.
        /// </summary>
        public DateTime? DOS { get; set; }
        /// <summary>
        /// Student lists keyed by site ID, each already holding the placeholder entry. Entries are
        /// never removed or replaced, so a site's students are fetched from the service at most
        /// once per manager instance.
        /// </summary>
        private Dictionary<int, SignerStudent[]> _siteStudentCache = new Dictionary<int, SignerStudent[]>();
        /// <summary>
        /// Returns false without changing any state when auth fails. Otherwise it loads sites,
        /// titles and all students (SiteID 0) in one pass.
        /// </summary>
        public async Task<bool> LoadData ()
        {
            try
            {
                using (var scope = IoCContainer.Current.BeginLifetimeScope())
                {
                    var galbeliaConnect = scope.Resolve<GalbeliaService>();
                    if(!await galbeliaConnect.CheckAuth())
                    {
                        return false;
                    }
                    // The three posts start without awaiting, so they run concurrently;
                    // Task.WhenAll below waits for all of them and faults if any one fails, which
                    // sends control to the catch.
                    var sitesTask = galbeliaConnect.PostData<SignerSite[]>(SignatureRequestURI, GetSitesURL, new { Semester = GetSemester() });
                    var titlesTask = galbeliaConnect.PostData<ContactTitle[]>(SignatureRequestURI, GetContactTitleUrl, new { });
                    var signerStudentsTask = galbeliaConnect.PostData<SignerStudent[]>(SignatureRequestURI, GetStudentsForSiteUrl, new { Semester = GetSemester(), SiteID = 0 });

                    await Task.WhenAll(sitesTask, titlesTask, signerStudentsTask);
                    Titles = await titlesTask;
                    var sites = await sitesTask;
                    // Sites whose Location is exactly "Home" sort to the top, and each group is
                    // then ordered by Name.
                    Sites = sites.OrderBy(x => x.Location == "Home" ? 0 : 1)
                        .ThenBy(x => x.Name)
                        .ToArray();

                    var signerStudents = await signerStudentsTask;
                    // Index 0 becomes a "Select Student" placeholder with ClientID 0, so a picker
                    // bound to this array starts on a non-student entry.
                    SignerStudents = signerStudents.Prepend(new SignerStudent() { ClientID = 0, FirstName = "Select Student" }).ToArray();
                    // The guard stops Dictionary.Add from throwing when LoadData is called a
                    // second time, but it also means the first site-0 list stays in the cache.
                    if(!_siteStudentCache.ContainsKey(0))
                    {
                        _siteStudentCache.Add(0, SignerStudents);
                    }
                    
                    return true;
                }      
            }
            catch(Exception ex)
            {
                // Only LoadData reports its failures to App Center with the employee ID; the other
                // methods swallow exceptions silently.
                Crashes.TrackError(ex, new Dictionary<string, string> { { "UserID", Settings.EmpID.ToString() }, { "Msg", "Error loading signature contacts" } });
                return false;
            }
        }

        /// <summary>
        /// Swaps SignerStudents to the given site's list, using the cache when it can. Unlike
        /// LoadData it does not call CheckAuth first.
        /// </summary>
        public async Task<bool> LoadStudents(int siteID)
        {
            try
            {
                using (var scope = IoCContainer.Current.BeginLifetimeScope())
                {
                    var galbeliaConnect = scope.Resolve<GalbeliaService>();
                    if(_siteStudentCache.ContainsKey(siteID))
                    {
                        SignerStudents = _siteStudentCache[siteID];
                    }
                    else
                    {
                        // Fetched lists get the same placeholder as LoadData before caching, so
                        // cached and fresh arrays have the same shape.
                        var signerStudents = await galbeliaConnect.PostData<SignerStudent[]>(SignatureRequestURI, GetStudentsForSiteUrl, new { Semester = GetSemester(), SiteID = siteID });
                        SignerStudents = signerStudents.Prepend(new SignerStudent() { ClientID = 0, FirstName = "Select Student" }).ToArray();
                        _siteStudentCache.Add(siteID, SignerStudents);
                    }                    
                    return true;
                }
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces both contact lists for the chosen student and site. In normal mode a stdID of
        /// 0, meaning the placeholder is selected, just empties both lists without any network
        /// call. signsheetsMode lets stdID 0 still reach the service.
        /// </summary>
        public async Task<bool> LoadContacts(int stdID, int siteID, bool signsheetsMode = false)
        {
            try
            {
                if (stdID == 0 && signsheetsMode == false)
                {
                    UnlinkedContacts = new List<ContactStudent>();
                    LinkedContacts = new List<ContactStudent>();
                    return true;
                }
                using (var scope = IoCContainer.Current.BeginLifetimeScope())
                {
                    var galbeliaConnect = scope.Resolve<GalbeliaService>();
                    // Unlinked contacts are only fetched for a concrete site; with siteID 0 or
                    // below the list is left empty, and UnlinkContact follows the same rule.
                    if(siteID > 0)
                    {
                        UnlinkedContacts = await galbeliaConnect.PostData<List<ContactStudent>>(SignatureRequestURI, GetUnlinkedSiteContactsUrl, new { Semester = GetSemester(), StdID = stdID, SiteID = siteID });
                    }
                    else
                    {
                        UnlinkedContacts = new List<ContactStudent>();
                    }
                    LinkedContacts = await galbeliaConnect.PostData<List<ContactStudent>>(SignatureRequestURI, GetLinkedSiteContactsUrl, new { Semester = GetSemester(), StdID = stdID, SiteID = siteID });

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the server's status, message and contacts as a tuple; any exception becomes
        /// ("Error", "Something went wrong", null).
        /// </summary>
        public async Task<(string status, string msg, ContactStudent[] contacts)> SaveContact(ContactStudent contact, int siteID, int stdID, bool confirm)
        {
            try
            {
                using (var scope = IoCContainer.Current.BeginLifetimeScope())
                {
                    var galbeliaConnect = scope.Resolve<GalbeliaService>();
                    var res = await galbeliaConnect.PostData<JObject>(SignatureRequestURI, SaveContactUrl, 
                        new { Semester = GetSemester(), contact.FirstName, contact.LastName, contact.Email, contact.Phone, contact.TitleID, ConfirmEmail = confirm, siteID, stdID });

                    // On "Success" the returned contacts are appended to LinkedContacts, so the
                    // screen shows them without reloading. Other statuses leave the lists
                    // unchanged and pass the message back to the caller.
                    if (res["status"].ToString() == "Success")
                    {
                        LinkedContacts.AddRange(res?["contacts"].ToObject<ContactStudent[]>());
                    }
                    return (res["status"].ToString(), res["msg"].ToString(), res?["contacts"].ToObject<ContactStudent[]>());
                }
            }
            catch (Exception)
            {
                return ("Error", "Something went wrong", null);
            }
        }

        /// <summary>
        /// When the server answers "Success", the contact moves from UnlinkedContacts to
        /// LinkedContacts, matched by ContactID. The return value only says whether an exception
        /// occurred, not what the server answered.
        /// </summary>
        public async Task<bool> LinkContact(ContactStudent contact, int siteID, int stdID)
        {
            try
            {
                using (var scope = IoCContainer.Current.BeginLifetimeScope())
                {
                    var galbeliaConnect = scope.Resolve<GalbeliaService>();
                    var res = await galbeliaConnect.PostData<string>(SignatureRequestURI, LinkContactUrl,
                        new { Semester = GetSemester(), contact.ContactID, contact.TitleID, siteID, stdID });

                    if (res == "Success")
                    {
                        LinkedContacts.Add(contact);
                        var contactIndex = UnlinkedContacts.FindIndex(x => x.ContactID == contact.ContactID);
                        if(contactIndex >= 0)
                        {
                            UnlinkedContacts.RemoveAt(contactIndex);
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Parameters come in the order stdID, siteID, the reverse of LinkContact. The request
        /// sends only the contact and student, without the site.
        /// </summary>
        public async Task<bool> UnlinkContact(ContactStudent contact, int stdID, int siteID)
        {
            try
            {
                using (var scope = IoCContainer.Current.BeginLifetimeScope())
                {
                    var galbeliaConnect = scope.Resolve<GalbeliaService>();
                    var res = await galbeliaConnect.PostData<string>(SignatureRequestURI, UnlinkContactUrl,
                        new { Semester = GetSemester(), contact.ContactID, StdID = stdID });

                    if (res == "Success")
                    {
                        // A contact goes back to the unlinked list only when a site is selected,
                        // matching LoadContacts, which shows unlinked contacts only for a site.
                        if(siteID > 0)
                        {
                            UnlinkedContacts.Add(contact);
                        }                        
                        var contactIndex = LinkedContacts.FindIndex(x => x.ContactID == contact.ContactID);
                        if (contactIndex >= 0)
                        {
                            LinkedContacts.RemoveAt(contactIndex);
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Static, so it does not use DOS or any instance list, and no semester is sent. The result
        /// of CheckAuth is awaited but not checked before posting.
        /// </summary>
        public static async Task<(bool valid, string errMsg)> SendRequest(ContactStudent contact, string recNum, string stdID, int recType, ItemStore itemStore)
        {
            try
            {
                using (var scope = IoCContainer.Current.BeginLifetimeScope())
                {
                    var galbeliaConnect = scope.Resolve<GalbeliaService>();
                    await galbeliaConnect.CheckAuth();
                    var response = await galbeliaConnect.PostData<JObject>(SignatureRequestURI, SendRequestUrl, new { contact.ContactID, recNum, stdID, recType });
                    if (response["status"].ToString() == "Success")
                    {
                        // Convert.ToInt32 throws on a non-numeric recNum. That exception reaches
                        // the catch and comes back as its message, even though the server has
                        // already accepted the request.
                        YMDatabase.SaveItem<SignatureRequest>(new SignatureRequest() { StdID = stdID, DateAdded = DateTime.Now, RecNum = Convert.ToInt32(recNum), TitleID = contact.TitleID, TitleOfSigner = contact.Title });
                        return (true, null);
                    }
                    else
                    {
                        // Falls back to a generic message when the response has no "msg" value.
                        return (false, response?["msg"]?.ToString() ?? "Sorry something went wrong" );
                    }
                }
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }

        private string GetSemester()
        {
            return SemesterFromDate(DOS.HasValue ? DOS.Value : DateTime.Today);
        }

        /// <summary>
        /// Maps a date to the start of its semester: July and August give 7/1 of the same year,
        /// September to December give 9/1 of the same year, and January to June give 9/1 of the
        /// previous year. For example, a March date in year Y yields "9/1/(Y-1)".
        /// </summary>
        private string SemesterFromDate(DateTime date)
        {
            if (date.Month >= 7 && date.Month <= 8)
            {
                return $"7/1/{date.Year}";
            }
            else
            {
                if (date.Month > 8)
                {
                    return $"9/1/{date.Year}";
                }
                else
                {
                    return $"9/1/{date.Year - 1}";
                }
            }
        }
    }

    /// <summary>
    /// Contact title record received from the service and used as the title choice for a contact.
    /// </summary>
    public class ContactTitle
    {
        public int TitleID { get; set; }
        public string Title { get; set; }
        public bool SPED { get; set; }
        public bool EI { get; set; }
    }

    /// <summary>
    /// Student entry for the picker; ClientID 0 marks the "Select Student" placeholder added by
    /// this manager.
    /// </summary>
    public class SignerStudent
    {
        public int ClientID { get; set; }
        public string StdID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Dept { get; set; }
    }

    /// <summary>
    /// Site entry received from the service; LoadData puts sites whose Location is "Home" first.
    /// </summary>
    public class SignerSite
    {
        public string SiteId { get; set; }
        public string Name { get; set; }
        public string Location { get; set; }
        public int RecNum { get; set; }
    }
}
