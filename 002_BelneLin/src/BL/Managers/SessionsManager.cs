/*
 * Manages stored StdSession records: it saves and deletes them through GalbeliaService, checks
 * them before saving, and answers queries over the in-memory Models list inherited from the base
 * manager. Save and delete first try the remote service and then record the outcome locally with
 * SaveModel or DeleteModel. When the app is offline, or the call fails with a connection error,
 * the session is kept on disk with Synced set to false. A session marked for deletion keeps
 * ErrorCodes "del" until ClearOKAndDeletedSessions prunes it, and the listing and conflict queries
 * skip it until then. ValidateSession gathers every problem it finds and does not stop at the
 * first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BelneLin.BL.Managers
{
    /// <summary>
    /// Every query and check below reads the inherited Models list, so results reflect only
    /// sessions already loaded or saved through this manager.
    /// </summary>
    public class SessionsManager : YMBaseModelManager<StdSession> 
    {
        /// <summary>
        /// saveToDisk goes to the base manager; invoiceMode changes how save and delete react when
        /// the network is unavailable.
        /// </summary>
        public SessionsManager(bool saveToDisk, bool invoiceMode = false) : base(saveToDisk)
        {
            this.invoiceMode = invoiceMode;
        }

        /// <summary>
        /// When true, save and delete never fall back to local storage: the offline shortcut is
        /// skipped and connection failures come back as an "Error" tuple instead of "Success".
        /// </summary>
        private readonly bool invoiceMode;

        private readonly Lazy<string[]> _signeeTitles = new Lazy<string[]>(() =>
        {
            return new[]
            {
            "Teacher",
            "Parent or Guardian",
            "Secretary",
            "School Rep.",
            "Principal",
            "Self",
            "Other",
        };

        });

        /// <summary>
        /// Built once per manager instance on first access and then reused.
        /// </summary>
        public string[] Locations => _locations.Value; 

        readonly Lazy<string[]> _locations = new Lazy<string[]>(() =>
        {
            return new[]
        {
            "Center FENTAVIK",
            "Home",
            "Private Practice",
            "School",
            "Summer Location"
        };
        });

        /// <summary>
        /// Locations treated as remote by the SEIT start and end time rules in ValidateSession.
        /// </summary>
        readonly Lazy<string[]> _remoteLocations = new Lazy<string[]>(() =>
        {
            return new[]
        {
            "Remote Consultation",
            "Telephone Consultation",
            "Remote",
            "Telephone",
            "Temp Childcare Arrangement"
        };
        });


        /// <summary>
        /// Maps a location to the signer titles allowed for it. Several remote and home locations
        /// share one parent-only list, and any value without its own case, including null, gets the
        /// full list of seven titles.
        /// </summary>
        public static string[] SigneeTitles(string location)
        {
            switch (location)
            {
                case "School":
                    return new[]
                    {
                        "Teacher",
                        "Secretary",
                        "School Rep.",
                        "Principal"
                    };
                case "Summer Location":
                    return new[]
                    {
                        "Teacher",
                        "Parent or Guardian",
                        "Secretary",
                        "School Rep.",
                        "Principal",
                    };
                case "Home":
                case "Remote":
                case "Telephone":
                case "Remote Consultation":
                case "Telephone Consultation":
                case "Temp Childcare Arrangement":
                    return new[]
                    {
                        "Parent or Guardian"
                    };
                case "Center":
                    return new[]
                    {
                        "Parent or Guardian",
                        "Secretary",
                        "School Rep.",
                        "Principal"
                    };
                case "Private Practice":
                    return new[]
                    {
                        "Parent or Guardian",
                        "Other"
                    };
                default:
                    return new[]
                    {
                        "Teacher",
                        "Parent or Guardian",
                        "Secretary",
                        "School Rep.",
                        "Principal",
                        "Self",
                        "Other",
                    };
            }
            
        }

        readonly Lazy<string[]> _makeupReasons= new Lazy<string[]>(() =>
            {
                return new[]
                {
                    "Student unavailable due to conflict of schedules as per school",
                    "Student unavailable due to conflict of schedules as per teacher",
                    "Student unavailable due to conflict of schedules as per parent",
                    "Provider unavailable due to conflict of schedules with school",
                    "Provider unavailable due to conflict of schedules with teacher",
                    "Provider unavailable due to conflict of schedules with parent",
                };

            }); 

        /// <summary>
        /// The texts a user can pick as a makeup reason; ValidateSession only checks that
        /// AbsenceReason is non-empty, not that it is one of these.
        /// </summary>
        public string[] MakeupReasons => _makeupReasons.Value;

        /// <summary>
        /// Returns a status and a message. "Success" can mean saved remotely or only queued
        /// locally; "NonCritError" and "CritError" pass the service message through without saving
        /// locally.
        /// </summary>
        public async Task<Tuple<string, string>> SaveSession(StdSession session, bool confirm = false, bool process = true)
        {
            // Stamped before any branch, so the offline, remote and fallback paths all persist the
            // same modification time.
            session.LastModified = DateTime.Now;

            // Offline shortcut: no network call is made, and the session is stored unsynced so a
            // later sync can send it.
            if (!invoiceMode && SaveToDisk && (Helpers.Settings.OfflineMode || !GalbeliaService.Instance.IsConnected()))
            {
                session.Synced = false;
                SaveModel(session);
                return new Tuple<string, string>("Success", "");
            }
            try
            {
                var (status, recNum, errorMessage) = await GalbeliaService.Instance.SaveSession(session, confirm, process);
                if (status == "Success")
                {
                    session.Synced = true;
                    // The service's record number replaces the local one; DeleteSession later uses
                    // RecNum > 0 to know the session exists remotely.
                    session.RecNum = recNum;
                    SaveModel(session);
                    return new Tuple<string, string>("Success", "");
                }

                if (status == "NonCritError")
                {
                    return new Tuple<string, string>("NonCritError", errorMessage);
                }

                return new Tuple<string, string>("CritError", errorMessage);

            }
            catch (Exception ex)
            {
                // A negative RecNum is reset to 0 before any fallback save, so the stored copy
                // still reads as never uploaded, since DeleteSession treats any RecNum <= 0 that
                // way.
                if (session.RecNum < 0) session.RecNum = 0;
                // Only these network failures count as connectivity problems: an unreachable
                // network, or a failed connect, timeout or name lookup. Any other exception is
                // returned as an error without saving.
                var isConnectionException =
                    (ex is SocketException sockex && sockex.SocketErrorCode == SocketError.NetworkUnreachable) ||
                    (ex is WebException webex && (webex.Status == WebExceptionStatus.ConnectFailure ||
                                                  webex.Status == WebExceptionStatus.Timeout ||
                                                  webex.Status == WebExceptionStatus.NameResolutionFailure));

                if (!isConnectionException)
                    return new Tuple<string, string>("Error", ex.Message);
                if (invoiceMode)
                    return new Tuple<string, string>("Error", "You must be online to use this feature");
                // Connection failure outside invoice mode is treated like offline mode, so the
                // caller sees "Success" even though nothing reached the server.
                session.Synced = false;
                SaveModel(session);
                return new Tuple<string, string>("Success", "");


            }

        }

        /// <summary>
        /// Same result shape as SaveSession: "Success", or "Error" with a message.
        /// </summary>
        public async Task<Tuple<string, string>> DeleteSession(StdSession session, bool process = true)
        {
            session.LastModified = DateTime.Now;
            // A session with no positive RecNum was never stored remotely, so it is removed
            // locally with no network call and no connectivity check.
            if (session.RecNum <= 0)
            {
                session.ErrorCodes = "del";
                DeleteModel(session);
                return new Tuple<string, string>("Success", "");
            }
            // Offline, the session is kept with ErrorCodes "del" and Synced false instead of being
            // removed, so the pending deletion stays on disk while GetSessions and the conflict
            // check already ignore it.
            if (!invoiceMode && SaveToDisk && (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected()))
            {
                session.Synced = false;
                session.ErrorCodes = "del";
                SaveModel(session);
                return new Tuple<string, string>("Success", "");
            }
            try
            {

                
                // The remote delete is keyed only by RecNum; the process flag is passed through
                // unchanged.
                var result = await GalbeliaService.Instance.PostData<JObject>("https://billing.example/Billing/api/MobileSPED/", "DeleteSession", new {RecNum = session.RecNum, process=process}, true);

                // A missing "status" or "msg" key would throw here, and that exception is handled
                // by the catch block below like any other error.
                if (result["status"].ToString() == "Success")
                {
                    session.Synced = true;
                    session.ErrorCodes = "del";
                    DeleteModel(session);
                    return new Tuple<string, string>("Success", "");
                }
                else
                    return new Tuple<string, string>("Error", result["msg"].ToString());
            }
            catch (Exception ex)
            {
                // The connection test is delegated to GalbeliaService.IsConnectionException rather
                // than the inline check used in SaveSession; the fallback after it mirrors the
                // offline branch above.
                if (!GalbeliaService.IsConnectionException(ex))
                    return new Tuple<string, string>("Error", ex.Message);
                if (invoiceMode)
                    return new Tuple<string, string>("Error", "You must be online to use this feature");
                session.Synced = false;
                session.ErrorCodes = "del";
                SaveModel(session);
                return new Tuple<string, string>("Success", "");
            }

            

        }

        /// <summary>
        /// Stores incoming sessions while keeping the local ID and Signature of any stored session
        /// with the same RecNum, so an update never overwrites a captured signature.
        /// </summary>
        public void UpdateSessionsMinusSig(StdSession[] sessionsToUpdate)
        {
            foreach(var model in sessionsToUpdate)
            {
                // SingleOrDefault throws if two stored sessions share this RecNum, and incoming
                // sessions with no local match are saved with their own ID and signature.
                var local = Models.SingleOrDefault(x => x.RecNum == model.RecNum);
                if (local != null)
                {
                    model.ID = local.ID;
                    model.Signature = local.Signature; 
                }
                SaveModel(model);
            }
            
        }

        /// <summary>
        /// Returns the set of field keys to highlight and a newline-separated message text. Both
        /// are empty when the session passes.
        /// </summary>
        public Tuple<HashSet<string>, string> ValidateSession(StdSession session)
        {
            var errorFields = new HashSet<string>();
            var sb = new StringBuilder();
            Student student = null;
            if (String.IsNullOrEmpty(session.StdID))
            {
                errorFields.Add("StdID");
                sb.AppendLine("No Student Selected");
            }
            else
            {
                // The student is matched on both StdID and ServiceType; if none is found, student
                // stays null and the mandate and makeup checks below are skipped.
                student = ItemStore.Instance.GetStudents().FirstOrDefault(x => x.StdID == session.StdID && x.ServiceType == session.ServiceType);
            }

            // DateTime.MaxValue acts as the unset date, and an empty strDOS fails too. The
            // future-date rule applies only to rendered sessions.
            if (session.DOS == DateTime.MaxValue || string.IsNullOrEmpty(session.strDOS))
            {
                errorFields.Add("DOS");
                sb.AppendLine("Date of service cannot be blank");
            }
            else if (session.ServiceRendered == "Y" && session.DOS > DateTime.Now)
            {
                errorFields.Add("DOS");
                sb.AppendLine("Future sessions are not allowed");
            }
            if (session.ServiceRendered == "Y")
            {
                if (session.Duration <= 0)
                {
                    errorFields.Add("Duration");
                    sb.AppendLine("Session duration cannot be blank.");
                }
                else if (student != null)
                {
                    // Duration must be at least 30, and also a multiple of 15 unless it equals the
                    // student's mandated ServiceMinutes. For example 45 passes; 40 fails unless
                    // ServiceMinutes is 40; 20 fails even with a 20-minute mandate, because the
                    // 30-minute floor comes first.
                    if (session.Duration < 30 || (session.Duration % 15 != 0 && session.Duration != student.ServiceMinutes))
                    {
                        errorFields.Add("Duration");
                        sb.AppendLine("Services must match mandate or be in increments of 15 and at least 30 minutes.");
                    }
                }

                if (session.StartTime == DateTime.MinValue)
                {
                    errorFields.Add("StartTime");
                    sb.AppendLine("Start Time cannot be blank.");
                }
                else
                {
                    // Both start rules can fire together: an SE session at 6:30 in a non-remote
                    // location gets the 8:00 and the 7:00 messages.
                    if (session.ServiceType == "SE") // Validation doesn't apply to BTs
                    {
                        if (session.StartTime.Hour < 8 && !session.Location.IsIn(_remoteLocations.Value))
                        {
                            errorFields.Add("StartTime");
                            sb.AppendLine("SEIT sessions cannot start before 8:00 AM.");
                        }
                    }

                    if (session.StartTime.Hour < 7)
                    {
                        errorFields.Add("StartTime");
                        sb.AppendLine("Sessions cannot start before 7:00 AM.");
                    }

                    if (session.ServiceType == "SE" && session.Location.IsIn(_remoteLocations.Value))
                    {
                        // Remote SE sessions may end at exactly 20:00, while 20:01 fails. Like the
                        // other end-time errors, this one is keyed under "StartTime".
                        if (session.EndTime.Hour > 20 || (session.EndTime.Hour == 20 && session.EndTime.Minute > 0))
                        {
                            errorFields.Add("StartTime");
                            sb.AppendLine("SEIT services cannot end after 8:00 PM.");
                            // Each goto jumps past the remaining end-time rules, including the
                            // general 9 PM one, straight to the overlap check, so one end-time
                            // message is reported at most.
                            goto OutOfThere;
                        }
                    }

                    // Non-remote SE sessions must end by 18:00; remote ones reaching here already
                    // passed the 20:00 rule above.
                    if (session.ServiceType == "SE" && (session.EndTime.Hour > 18 || (session.EndTime.Hour == 18 && session.EndTime.Minute > 0) ) )
                    {
                        if (!session.Location.IsIn(_remoteLocations.Value))
                        {
                            errorFields.Add("StartTime");
                            sb.AppendLine("SEIT services cannot end after 6:00 PM.");
                            goto OutOfThere;
                        }
                    }
                    if (session.EndTime.Hour > 21 || (session.EndTime.Hour == 21 && session.EndTime.Minute > 0))
                    {
                        errorFields.Add("StartTime");
                        sb.AppendLine("Sessions cannot end after 9:00 PM.");
                    }

                   // Overlap is checked only against one-to-one sessions (GroupSize "1") that are
                   // not deleted. The session itself is excluded by ID, and by RecNum once it has one. Intervals
                   // that merely touch, where one ends as the next starts, do not count as
                   // overlapping.
                   OutOfThere:
                    var conflictingSessions = Models
                        .Where(x => x.StartTime < session.EndTime &&
                        x.EndTime > session.StartTime && 
                        x.ID != session.ID &&                         
                        (x.RecNum != session.RecNum || session.RecNum <= 0) &&
                        x.GroupSize == "1" && x.ErrorCodes != "del")
                        .ToArray();
                    // Each overlapping session adds its own line, naming the student and its start
                    // time.
                    if (conflictingSessions.Length> 0)
                    {

                        errorFields.Add("StartTime");
                        foreach (var cs in conflictingSessions)
                            sb.AppendLine($"Session conflicts with {cs.StudentName} at {cs.StartTime.ToShortTimeString()}.");
                    }
                }

                // A non-numeric or empty GroupSize parses to 0 and so fails the check.
                int.TryParse(session.GroupSize, out var gs);
                if (gs <= 0)
                {
                    errorFields.Add("GroupSize");
                    sb.AppendLine("Group size must be greater than 0.");
                }

               

                // A note passes only if it is 16 to 5000 characters long and has no "___" left
                // over from the note helper; the checks run in that order and report only the
                // first failure.
                if (String.IsNullOrWhiteSpace(session.Progress) || session.Progress.Length < 16)
                {
                    errorFields.Add("Progress");
                    sb.AppendLine("Insufficient text entered for progress note.");
                }
                else if (session.Progress.Contains("___"))
                {
                    errorFields.Add("Progress");
                    sb.AppendLine("Insufficient text entered for progress note, you need to fill in the blanks from the note helper.");
                }
                else if (session.Progress.Length > 5000)
                {
                    errorFields.Add("Progress");
                    sb.AppendLine("Progress note must be under 5000 characters.");
                }

                if (String.IsNullOrEmpty(session.Location))
                {
                    errorFields.Add("Location");
                    sb.AppendLine("Location cannot be blank.");
                }

                if (session.GoalsWithAccuracy == null || session.GoalsWithAccuracy.Length == 0)
                {
                    errorFields.Add("Goals");
                    sb.AppendLine("Goals cannot be blank.");
                }

                if (student != null)
                {
                    // A provider other than the student's assigned employee must link an absence
                    // being made up. The assigned employee linking an absence must also give a
                    // reason.
                    if (session.EmpID != student.EmpID && session.AbsenceID <= 0)
                    {
                        errorFields.Add("Makeup");
                        sb.AppendLine("Please select which session you are makingup/substituting for");
                    }
                    else if (session.EmpID == student.EmpID && session.AbsenceID > 0 && string.IsNullOrEmpty(session.AbsenceReason))
                    {

                        sb.AppendLine("Please select the reason for the makeup");
                        errorFields.Add("MakeupReason");
                    }
                }

              
                                
            }
            else
            {
                // Non-rendered sessions are absences: who was absent, the reason and the missed
                // time are required, and none of the time-of-day or overlap rules apply.
                if (String.IsNullOrEmpty(session.WhoWasAbsent))
                {
                    errorFields.Add("WhoWasAbsent");
                    sb.AppendLine("Absentee cannot be blank.");
                }

                if (string.IsNullOrEmpty(session.AbsenceReason))
                {
                    errorFields.Add("AbsenceReason");
                    sb.AppendLine("Absence reason cannot be blank.");
                }

              
                
                
                int.TryParse(session.MissedTime, out var mt);
                if (mt <= 0)
                {
                    errorFields.Add("MissedTime");
                    sb.AppendLine("Missed time cannot be blank.");
                } else if (student != null)
                {
                    // Unlike Duration, missed time has no 30-minute floor. For example 15 passes,
                    // while 40 fails unless the mandate is 40.
                    if (mt % 15 != 0 && mt != student.ServiceMinutes)
                    {
                        errorFields.Add("MissedTime");
                        sb.AppendLine("Missed time must match mandate or be in increments of 15.");
                    }
                }
                
            }
            
            return new Tuple<HashSet<string>, string>(errorFields, sb.ToString());
        }

        /// <summary>
        /// Dates are compared by their short-date text, so the time of day is ignored, and only
        /// sessions at the site with StudStatus "CSE" count. The latest value is the end of the
        /// session that starts last, not the greatest end time overall. Two MinValue times mean no
        /// matching session was found.
        /// </summary>
        public Tuple<DateTime, DateTime> EarliestAndLatestTimesForDate(DateTime dos, string siteID)
        {
            var sessions = Models.Where(x =>
                x.DOS.ToShortDateString() == dos.ToShortDateString() &&
                x.SiteID == siteID && x.StudStatus == "CSE").OrderBy(x=>x.StartTime).ToArray();
            if (sessions.Length > 0)
            {
                var earliest = sessions.First().StartTime;
                var latest = sessions.Last().EndTime;
                return new Tuple<DateTime, DateTime>(earliest, latest);
            }

            return new Tuple<DateTime, DateTime>(DateTime.MinValue, DateTime.MinValue);
        }

        /// <summary>
        /// Finds the newest session with a SignerID for the same student, location and site on or
        /// before this session's date. The session itself is excluded by RecNum, and any session
        /// with the same ClientID is excluded too. Returns null when none match.
        /// </summary>
        public StdSession GetLastSession(StdSession session)
        {
            return Models.Where(
                    x =>
                        x.StdID == session.StdID && x.Location == session.Location && x.SiteID == session.SiteID &&
                        !String.IsNullOrEmpty(x.SignerID) &&

                        x.RecNum != session.RecNum && x.ClientID != session.ClientID && x.DOS <= session.DOS)
                .OrderByDescending(x => x.DOS)
                .FirstOrDefault();
        }

        public IEnumerable<StdSession> GetSessions()
        {
            // Deferred query: it is evaluated each time it is enumerated, so it reflects Models at
            // that moment.
            return Models.Where(x => x.ErrorCodes != "del").OrderByDescending(x => x.DOS);
        }

        public IEnumerable<StdSession> GetSessions(Student student)
        {
            return Models.Where(x => x.StdID == student.StdID && x.ServiceType == student.ServiceType && x.ErrorCodes != "del").OrderByDescending(x => x.DOS);
        }

        public IEnumerable<StdSession> GetUnsignedSessions(Site site)
        {
            // Lists sessions that need a signature and have none, newest first.
            return Models.Where(x => x.SiteID == site.SiteID && x.ErrorCodes != "del" && string.IsNullOrEmpty(x.Signature) && x.RequiresSig)
                .OrderByDescending(x=>x.DOS);

        }

        /// <summary>
        /// Lists absences that this session may be recorded as making up.
        /// </summary>
        public IEnumerable<StdSession> GetAbsencesForMakeup(StdSession sess)
        {
            // Only holidays with SEIT "NO" block an absence from being offered; the dates are
            // compared to each absence's DOS by exact DateTime equality.
            var holidays = ItemStore.Instance.GetHolidays().Where(x => x.SEIT == "NO").Select(x => x.Date);


            DateTime semesterStart;

            // September to December start at September 1 of the same year, and July or August at
            // July 1. January to June fall back to September 1 of the previous year; a March
            // session, for example, uses the prior September.
            if (sess.DOS.Month >= 9)
                semesterStart = new DateTime(sess.DOS.Year, 9, 1);
            else if (sess.DOS.Month <= 8 && sess.DOS.Month >= 7)
                semesterStart = new DateTime(sess.DOS.Year, 7, 1);
            else
                semesterStart = new DateTime(sess.DOS.Year - 1, 9, 1);

            // The look-back window defaults to 40 days. A MakeupsSchedule entry keyed by the
            // session date in "MM/dd/yy" form overrides it, and a null store or schedule makes the
            // comparison with true fail, leaving 40.
            var distributionRule = 40;
            if (BelneLin.Data.ItemStore.Instance?.MakeupsSchedule?.TryGetValue(sess.DOS.ToString("MM/dd/yy"), out var scheduledRule) == true) distributionRule = scheduledRule;

            // With the default 40, a session on day N accepts absences from day N-40 through day
            // N, further limited by the semester start below.
            var minMakeup = sess.DOS.AddDays(-distributionRule);

            // Absences must be synced and not deleted, and either not yet made up or already
            // linked as this session's AbsenceID. Those the same employee offered for substitution
            // are excluded.
            return Models.Where(x => x.ServiceRendered == "N" && x.StdID == sess.StdID 
                                                              && x.ServiceType == sess.ServiceType 
                                                              && x.Synced
                                                              && (String.IsNullOrEmpty(x.MakeupDate) || x.RecNum == sess.AbsenceID )
                                                                && x.ErrorCodes != "del"
                                                              && !(x.OfferedForSub && x.EmpID == sess.EmpID)
                                                                && x.DOS >= minMakeup
                                                                && x.DOS <= sess.DOS
                                                              && !holidays.Contains(x.DOS)
                                                              && x.DOS >= semesterStart);



        }

        /// <summary>
        /// Only the in-memory list is pruned: entries marked "del" or "OK" are dropped, and no
        /// SaveModel or DeleteModel call is made.
        /// </summary>
        public void ClearOKAndDeletedSessions()
        {
            Models.RemoveAll(x => x.ErrorCodes == "del" || x.ErrorCodes == "OK");
        }
    }
}
