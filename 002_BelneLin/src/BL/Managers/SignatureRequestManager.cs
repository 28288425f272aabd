/*
 * Lets a caller look up signers, add or link contacts and send signature requests for a session
 * record, a sign-in sheet, a student or a site, using calls on GalbeliaService.Instance. The
 * caller first sets the context members Site, Session, SignInSheet, Student and RecType, and each
 * instance method takes its site, student and date values from them in a fixed order of
 * preference. GetContactsAndSites or LoadUnlinkedContacts fills Contacts. LinkContact, SaveContact
 * and CreateContact add signers, and SendSignatureRequest posts a request and stores a
 * SignatureRequest record when it succeeds. The static SignatureRequestForRecord overloads check a
 * shared cache of stored requests, and that cache is reloaded after a sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.DL;

namespace BelneLin.BL.Managers
{
    public class SignatureRequestManager
    {
        /// <summary>
        /// These are the RecType codes sent with a request and saved on its record. The cache
        /// checks at the end of the class match only "1" for sessions and "2" for sign sheets.
        /// </summary>
        public const string SessionRecType = "1";
        public const string SignSheetRecType = "2";
        public const string SessionSigner = "3";
        public const string SignSheetSigner = "4";

        private static readonly string[] TitleOfContactsStrings = new string[] { "Teacher", "Parent or Guardian", "Secretary", "School Rep.", "Principal", "Self", "Other" };

        /// <summary>
        /// Types "1" and "3" ask SessionsManager.SigneeTitles for titles only when the session or
        /// the student has a location, and the session's location wins over the student's
        /// ServiceLocation. Type "4" gets four fixed titles. Every other value, including "2", gets
        /// the seven-entry default list.
        /// </summary>
        public string[] TitleOfContacts =>
            (RecType == SessionRecType || RecType == SessionSigner) && (!String.IsNullOrEmpty(Session?.Location) || !String.IsNullOrEmpty(Student?.ServiceLocation))
            ? SessionsManager.SigneeTitles(!String.IsNullOrEmpty(Session?.Location) ? Session.Location : Student?.ServiceLocation) 
            : RecType == SignSheetSigner ? new string[] { "Teacher", "Secretary", "School Rep.", "Principal" }
            : TitleOfContactsStrings;

        public Site Site;
        public StdSession Session { get; set; }
        public SignInSheet SignInSheet { get; set; }
        public Student Student { get; set; }
        public string RecType { get; set; }
        public RSigContact[] Contacts { get; set; }
        public RSigSite[] RSigSites { get; set; }
        /// <summary>
        ///  Gets the available contacts and sites for the student or the site.
        /// </summary>
        public async Task<Tuple<string, string>> GetContactsAndSites()
        {
            try
            {
                // A Student takes precedence. Without one, the else branch reads Site, so Site
                // must be set, or the exception is caught and "Error" is returned.
                if (Student != null)
                {
                    var res = await GalbeliaService.Instance.GetRSigContactsAndSites(new
                    {
                        WebID = Helpers.Settings.WebID,
                        Student.StdID,
                        Student.ServiceBegin,
                        Student.ServiceEnd
                    });
                    // The "-1" / "New Contact" placeholder is appended only when the service
                    // returned at least one contact. An empty result leaves Contacts empty, with
                    // no placeholder.
                    if (res.Item1.Length > 0)
                    {
                        Contacts = RSigContactsWithNewContact(res.Item1);
                    }
                    else
                    {
                        Contacts = new RSigContact[0];
                    }
                    RSigSites = res.Item2;
                }
                else
                {
                    // The site path adds no placeholder, and it offers the current site as the
                    // only site.
                    Contacts = await GalbeliaService.Instance.GetRSigContactsForSite(new
                    {
                        WebID = Helpers.Settings.WebID,
                        Site.SiteID
                    });
                    RSigSites = new RSigSite[] { new RSigSite { SiteID = Site.SiteID, SiteName = Site.SiteName } };
                }
                return new Tuple<string, string>("Success", "");
            }
            catch (Exception)
            {
                // Every exception collapses into ("Error", ""), so the caller gets no detail about
                // what failed.
                return new Tuple<string, string>("Error", "");
            }
        }

        public async Task<RSigContact[]> LoadUnlinkedContacts()
        {
            // The date comes from Session.DOS, then SignInSheet.DOS, then Student.ServiceBegin,
            // and falls back to "". The DOS values are formatted with the current culture's short
            // date pattern.
            var dateString = Session?.DOS.ToShortDateString() ?? SignInSheet?.DOS.ToShortDateString() ?? Student?.ServiceBegin ?? "";
            // The SiteID order here is Session, Student, SignInSheet, then Site. StdID comes only
            // from Session or Student.
            var contacts = await GalbeliaService.Instance.GetUnlinkedContactsForSite(new
            {
                SiteID = Session?.SiteID ?? Student?.SiteID ?? SignInSheet?.SiteID ?? Site?.SiteID ?? "",
                StartDate = dateString,
                StdID = Session?.StdID ?? Student?.StdID ?? "",
                WebID = Helpers.Settings.WebID
            });
            // A null result gives an empty array. Otherwise a "-1" entry named "Other" is
            // appended, and the result replaces Contacts.
            Contacts = contacts != null ? contacts.Concat(new ContactStudent[] { new ContactStudent { ContactID = "-1", FirstName = "Other" } }).ToArray() : new RSigContact[0];
            return Contacts;
        }

        public async Task<RSigContact> LinkContact(string contactId)
        {
            var dateString = Session?.DOS.ToShortDateString() ?? SignInSheet?.DOS.ToShortDateString() ?? Student?.ServiceBegin ?? "";
            var param = new
            {
                ContactID = contactId,
                SiteID = Session?.SiteID ?? Student?.SiteID ?? SignInSheet?.SiteID ?? Site?.SiteID ?? "",
                StdID = Session?.StdID ?? Student?.StdID ?? "",
                StartDate = dateString,
                WebId = Helpers.Settings.WebID
            };
            // An empty StdID means no student context was found, so the contact is linked to the
            // site instead of to a student.
            if (string.IsNullOrEmpty(param.StdID))
            {
                return await GalbeliaService.Instance.LinkSiteContact(param);
            }
            return await GalbeliaService.Instance.LinkStudentContact(param);
        }

        public async Task<Tuple<string, string, ContactStudent[]>> SaveContact(RSigContact contact, bool confirm = false)
        {
            // This uses the same date and ID rules as LoadUnlinkedContacts. The confirm flag and
            // the service's result tuple pass through unchanged.
            var dateString = Session?.DOS.ToShortDateString() ?? SignInSheet?.DOS.ToShortDateString() ?? Student?.ServiceBegin ?? "";
            return await GalbeliaService.Instance.SaveSigneeContact(new
            {
                Helpers.Settings.WebID,
                contact.FirstName,
                contact.LastName,
                contact.Email,
                contact.Title,
                EffectiveDate = dateString,
                SiteID = Session?.SiteID ?? Student?.SiteID ?? SignInSheet?.SiteID ?? Site?.SiteID ?? "",
                StdID = Session?.StdID ?? Student?.StdID ?? "",
                confirm
            });
        }

        /// <summary>
        /// ContactID "-1" marks the entry as a placeholder, not a stored contact.
        /// </summary>
        private RSigContact[] RSigContactsWithNewContact(RSigContact[] existingContacts)
        {
            var contactToAdd = new RSigContact { ContactID = "-1", FirstName = "New Contact" };
            return existingContacts.Concat(new RSigContact[] { contactToAdd }).ToArray();
        }

        /// <summary>
        /// Only four fields are checked, and only for null or empty, so whitespace passes. For
        /// example, a contact with only FirstName set returns {LastName, Title, Email} and a
        /// three-line message. An empty set and "" mean the contact is valid.
        /// </summary>
        public static Tuple<HashSet<string>, string> ValidateContact(RSigContact contact)
        {
            var invalidProperties = new HashSet<string>();
            var messageBuilder = new StringBuilder();
            if (string.IsNullOrEmpty(contact.FirstName))
            {
                invalidProperties.Add("FirstName");
                messageBuilder.AppendLine("First Name cannot be blank");
            }
            if (string.IsNullOrEmpty(contact.LastName))
            {
                invalidProperties.Add("LastName");
                messageBuilder.AppendLine("Last Name cannot be blank");
            }
            if (string.IsNullOrEmpty(contact.Title))
            {
                invalidProperties.Add("Title");
                messageBuilder.AppendLine("Title cannot be blank");
            }
            if (string.IsNullOrEmpty(contact.Email))
            {
                invalidProperties.Add("Email");
                messageBuilder.AppendLine("Email cannot be blank");
            }
            return new Tuple<HashSet<string>, string>(invalidProperties, messageBuilder.ToString());
        }


        public async Task<int> CreateContact(RSigContact contact, string siteID)
        {
            // Unlike LoadUnlinkedContacts, Student is preferred over Session for StdID here. The
            // site comes from the caller.
            var stdID = "";
            if (Student != null)
            {
                stdID = Student.StdID;
            }
            else if (Session != null)
            {
                stdID = Session.StdID;
            }
            return await GalbeliaService.Instance.CreateRSignContact(new
            {
                contact.Email,
                contact.FirstName,
                contact.LastName,
                SiteId = siteID,
                contact.Title,
                StdID = stdID
            });
        }

        public async Task<Tuple<string, string>> SendSignatureRequest(int contactID)
        {
            // Student's site is preferred first here, and the chain ends in "", so a missing
            // context reaches the overload below as an empty site.
            string siteID = Student?.SiteID ?? Session?.SiteID ?? SignInSheet?.SiteID ?? Site?.SiteID ?? "";
            if (siteID is null) { return new Tuple<string, string>("Error", "Unable to determine site"); }
            return await SendSignatureRequest(contactID, siteID);
        }

        public async Task<Tuple<string, string>> SendSignatureRequest(int contactID, string siteID)
        {
            var stdID = "";
            int recNum = 0;
            // StdID comes from Student before Session. RecNum comes from Session before
            // SignInSheet and stays 0 when neither is set.
            if (Student != null)
            {
                stdID = Student.StdID;
            }
            else if (Session != null)
            {
                stdID = Session.StdID;
            }

            if (Session != null)
            {
                recNum = Session.RecNum;
            }
            else if (SignInSheet != null)
            {
                recNum = SignInSheet.RecNum;
            }
            string start = "";
            string end = "";
            // A session or sign sheet sends a single-day range. A student alone sends its service
            // range. For example, with only Student set, FileRecID is 0, StartDate is ServiceBegin
            // and EndDate is ServiceEnd.
            if(Session != null)
            {
                start = end = Session.DOS.ToShortDateString();
            }
            else if (SignInSheet != null)
            {
                start = end = SignInSheet.StrDOS;
            }
            else if (Student != null)
            {
                start = Student.ServiceBegin;
                end = Student.ServiceEnd;
            }


            var res = await GalbeliaService.Instance.SendSignatureRequest(new
            {
                WebID = Helpers.Settings.WebID,
                ContactID = contactID,
                FileRecID = recNum,
                StdID = stdID,
                SiteID = siteID,
                RecType,
                StartDate = start,
                EndDate = end,
            });
            // Only the exact string "Success" counts as success.
            if (res == "Success")
            {
                var record = new SignatureRequest
                {
                    RecNum = recNum,
                    RecType = RecType,
                    StdID = stdID,
                    SiteID = siteID,
                    StartDate = start,
                    EndDate = end,
                    DateAdded = DateTime.Now,
                    ContactID = contactID.ToString()
                };
                // The record is saved locally and appended to the shared cache, so
                // SignatureRequestForRecord sees it before the next reload. If the cache was never
                // loaded, it stays null and is loaded on the next read.
                YMDatabase.SaveItem(record);
                _signatureRequestCache = _signatureRequestCache?.Concat(new SignatureRequest[] { record }).ToArray();
                return new Tuple<string, string>("Success", "");
            }
            else
            {
                // Any other response is read as "prefix|message", and the segment after the first
                // '|' is returned as the error text.
                return new Tuple<string, string>("Error", res.Split('|')[1]);
            }
        }

        /// <summary>
        /// This cache is static, so every instance and both SignatureRequestForRecord overloads
        /// share it.
        /// </summary>
        private static SignatureRequest[] _signatureRequestCache = null;
        private static DateTime _lastCacheReset = DateTime.MinValue;
        private static SignatureRequest[] SignatureRequests
        {
            get
            {
                // The cache reloads when it is empty or when Helpers.Settings.LastSync is later
                // than the last reload. The reload time is stamped with DateTime.Now.
                if(_signatureRequestCache == null || _lastCacheReset < Helpers.Settings.LastSync)
                {
                    _signatureRequestCache = ItemStore.Instance.GetSignatureRequests();
                    _lastCacheReset = DateTime.Now;
                }
                return _signatureRequestCache;
            }
        }
        public static bool SignatureRequestForRecord(StdSession session)
        {
            // A record with no positive RecNum never counts as having a request.
            if (session.RecNum <= 0) { return false; }
            // An unexpired session-type request matches by the same RecNum, by SignerID equal to
            // its ContactID, or by the same StdID when the request was added at or after the
            // session's DateAdded (or the session has none). For example, a request for the same
            // student added an hour after the session matches, while one added an hour before,
            // with a different RecNum and contact, does not.
            return SignatureRequests.Any(x => !x.Expired && x.RecType == SessionRecType && (session.RecNum == x.RecNum || session.SignerID == x.ContactID || (x.StdID == session.StdID && (session.DateAdded == DateTime.MinValue || x.DateAdded >= session.DateAdded))));
        }
        public static bool SignatureRequestForRecord(SignInSheet signSheet)
        {
            if (signSheet.RecNum <= 0) { return false; }
            // For sign sheets, the StdID test is replaced by the same SiteID with DOS inside the
            // request's StartDate to EndDate range, both ends inclusive, parsed with
            // DateTime.Parse. The DateAdded rule is the same as for sessions.
            return SignatureRequests.Any(x => !x.Expired && x.RecType == SignSheetRecType && (signSheet.RecNum == x.RecNum || signSheet.SignerID == x.ContactID || (x.SiteID == signSheet.SiteID && signSheet.DOS >= DateTime.Parse(x.StartDate) && signSheet.DOS <= DateTime.Parse(x.EndDate) && (signSheet.DateAdded == DateTime.MinValue || x.DateAdded >= signSheet.DateAdded))));
        }
    }
}
