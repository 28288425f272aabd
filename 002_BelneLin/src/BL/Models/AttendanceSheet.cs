/*
 * Fetches and signs attendance records through the billing API. Each static method sends an action
 * name and an anonymous payload to GalbeliaService.Instance.PostData, which returns the reply
 * deserialized into the requested type. A caller first lists AttendancePeriod entries, then passes
 * a period's PeriodID to fetch sheets or dates of service. To sign one sheet, it passes the
 * period, the student, the service type and a signature. Nothing is held between calls; the
 * classes only give the reply its shape.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using BelneLin.Data;
using BelneLin.Helpers;

namespace BelneLin.BL.Models
{
    public class AttendanceDOS
    {
        public string DOS { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Absentee { get; set; }
        public string AbsenceReason { get; set; }
        public string Signee { get; set; }
        public bool Visit { get; set; }
        /// <summary>
        /// Returns one entry per date of service for the given period, student and service type, in
        /// the order the server lists them.
        /// </summary>
        public static async Task<AttendanceDOS[]> GetAttendanceDates(string periodID, string std, string serviceType)
        {
            return await GalbeliaService.Instance.PostData<AttendanceDOS[]>("https://www.billing-portal.example/Billing/api/MobileSPED/", "AttendanceDates", new {
                PeriodID = periodID,
                Std = std,
                ServiceType = serviceType
            });
        }
    }
    public class AttendanceSheet
    {
        public string EmpID { get; set; }
        public string StdID { get; set; }
        public string SFirst { get; set; }
        public string SLast { get; set; }
        public string ServiceType { get; set; }
        public string PeriodID { get; set; }
        public string LastDOS { get; set; }
        public bool Submitted { get; set; }


        public static async Task<AttendancePeriod[]> GetAttendancePeriods()
        {
            return await GalbeliaService.Instance.PostData<AttendancePeriod[]>("https://www.billing-portal.example/Billing/api/MobileSPED/", "AttendancePeriods", new {});
        }


        public static async Task<AttendanceSheet[]> GetAttendanceSheets(string periodID)
        {
            return await GalbeliaService.Instance.PostData<AttendanceSheet[]>("https://www.billing-portal.example/Billing/api/MobileSPED/", "AttendanceRecords", new
            {
                PeriodID = periodID
            });
        }
        /// <summary>
        /// Item1 reports success. On failure, Item2 carries the server's msg text, or an empty
        /// string when no msg comes back.
        /// </summary>
        public static async Task<Tuple<bool, string>> SignAttendanceSheet(string period, string std,string serviceType, string sig)
        {
            var jsonObject = await GalbeliaService.Instance.PostData<JObject>("https://www.billing-portal.example/Billing/api/MobileSPED/", "SignAttendanceSheet", new {
                PeriodID = period,
                Std = std,
                ServiceType = serviceType,
                Sig = sig
            });

            // Success needs status to be exactly "Success", case-sensitive. Any other value, such
            // as "success" or "Error", takes the failure branch.
            bool success = jsonObject["status"].ToString() == "Success";

            return success ? new Tuple<bool, string>(true, "") : new Tuple<bool, string>(false, jsonObject?["msg"]?.ToString() ?? "");
        }
    }

    public class AttendancePeriod
    {
        public string PeriodID { get; set; }
        public string Title { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }
}
