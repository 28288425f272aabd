/*
 * Records one student therapy session, with its times, absence details, goals with accuracy and
 * signature, in a form that both SQLite and JSON can store. Properties marked Ignore stay out of
 * the local table, so the goal accuracies reach it only as the JSON text in
 * GoalsWithAccuracyBlobbed. RequiresSig works out from the rendered flag, location, student status
 * and service type whether a signature is required.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace BelneLin.BL.Models
{
    public class StdSession : Contracts.YMModelBase
    {
        /// <summary>
        /// Location values that RequiresSig checks; a match in either list counts.
        /// </summary>
        private readonly static string[] Locations = { "Home", "Private Practice", "Summer Location", "Remote", "Telephone", "Offsite Consultation", "Telephone Consultation" };
        private readonly static string[] RemoteLocations = { "Remote", "Telephone", "Remote Consultation", "Telephone Consultation", "Temp Childcare Arrangement" };

        public const string KSuccess = "Success";
        public const string KCritError = "CritError";
        public const string KNonCritError = "NonCritError";


        public DateTime DateAdded { get; set; } = DateTime.Now;

        /// <summary>
        /// A new session starts with RecNum -1, unsynced and dated today, with an empty goal list
        /// whose JSON form "[]" matches it.
        /// </summary>
        public StdSession()
        {
            RecNum = -1;
            strEndTime = "";
            strStartTime = "";
            GoalsWithAccuracy = new GoalAccuracy[0];
            GoalsWithAccuracyBlobbed = "[]";
            GroupSize = "1";
            BinaryDate = DateTime.Now;
            LastModified = BinaryDate;
            DOS = DateTime.Today;
            strDOS = DateTime.Today.ToShortDateString();
            Synced = false;
        }

        public string EmpID { get; set; }
        public string StdID { get; set; }
        public string SiteID { get; set; }
        public int NSiteID { get; set; }
        public string StudentName { get; set; }
        public string TherapistName { get; set; }
        public string ServiceType { get; set; }
        public string strDOS { get; set; }
        public string GroupSize { get; set; }
        public string ServiceRendered { get; set; }
        public string strStartTime { get; set; }
        public string strEndTime { get; set; }
        public int Duration { get; set; }
        public string GoalID { get; set; }
        public string Goals { get; set; }
        public int AbsenceID { get; set; }
        public string MakeupDate { get; set; }
        public bool OfferedForSub { get; set; }
        public string SignerID { get; set; }

        [Ignore]
        public GoalAccuracy[] GoalsWithAccuracy { get; set; }
        /// <summary>
        /// The getter serializes GoalsWithAccuracy on each read and the setter replaces the array,
        /// so the two properties stay in step.
        /// </summary>
        public string GoalsWithAccuracyBlobbed { get => JsonConvert.SerializeObject(GoalsWithAccuracy); set => GoalsWithAccuracy = JsonConvert.DeserializeObject<GoalAccuracy[]>(value); }

        public string WhoWasAbsent { get; set; }
        public string AbsenceReason { get; set; }
        public string MissedTime { get; set; }
        public string Progress { get; set; }
        public string SigneeTitle { get; set; }
        public string StudStatus { get; set; }
        public string Location { get; set; }
        public string ErrorCodes { get; set; }
        public DateTime DOS { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Signature { get; set; }

        [Ignore]
        public Tuple<int, string>[] Errors { get; set; }
        public DateTime BinaryDate { get; set; }

        [Ignore]
        public string AddBy => "A";
        public int ServMinutues { get; set; }

        [JsonIgnore, Ignore]
        public bool RequiresSig =>
            ServiceRendered == "Y" && (Array.IndexOf(RemoteLocations, Location) > -1 || StudStatus == "CPSE" || ServiceType == "SA" || Array.IndexOf(Locations, Location) > -1);

        /// <summary>
        /// ID is set again after the JSON round-trip that makes the separate copy.
        /// </summary>
        public StdSession Copy()
        {
            var copy = JsonConvert.DeserializeObject<StdSession>(JsonConvert.SerializeObject(this));
            copy.ID = this.ID;
            return copy;
        }
    }
}
