/*
 * Holds one student assignment as plain text fields, including its dates. It also carries fixed
 * text labels and string status codes for the answer to that assignment.
 */
namespace BelneLin.BL.Models
{
    public class AssignedStudent
    {
        /// <summary>
        /// These three are text labels, kept separate from the status codes below.
        /// </summary>
        public const string KAccept = "Accepted";
        public const string KReject = "Rejected";
        public const string KAcknowledge = "Acknowledged";
        /// <summary>
        /// Status codes are strings rather than numbers, so matching them is an exact text
        /// comparison: "02" does not equal "2".
        /// </summary>
        public const string KStatusAssigned = "1";
        public const string KStatusAccepted = "2";
        public const string KStatusRejected = "3";
        public const string KStatusAcknowledged = "5";
        public string IepID { get; set; }
        public string Start { get; set; }
        public string End { get; set; }
        public string SName { get; set; }
        public string Mandate { get; set; }
        public string Phone { get; set; }
        public string Cell { get; set; }
        public string Email { get; set; }
        public string SiteName { get; set; }
        public string SiteAddress { get; set; }
        public string IEPStatus { get; set; }
        public string StdID { get; set; }
        public string DOB { get; set; }
        public string ServiceType { get; set; }
        public string AcceptMessage { get; set; }

    }
}
