/*
 * Holds a student's service assignment for an employee: mandate, site and location, service
 * period, and per-day schedule text and minutes from Sunday to Friday. Current works out from the
 * text dates ServiceBegin and ServiceEnd whether today falls in the service period, and it is kept
 * out of both JSON and the local table.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace BelneLin.BL.Models
{
    public class Student : Contracts.YMModelBase
    {
        public string StdID { get; set; }
        public string EmpID { get; set; }
        public string IEPSCounter { get; set; }
        public string ServiceType { get; set; }
        public string SName { get; set; }
        public string EName { get; set; }
        public string StudStatus { get; set; }
        public string DOB { get; set; }
        public string Phone { get; set; }
        public string Cell { get; set; }
        public string Email { get; set; }
        public string Mandate { get; set; }
        public int Group { get; set; }
        public string SiteName { get; set; }
        public string SiteID { get; set; }
        public int NSiteID { get; set; }
        public int ServiceMinutes { get; set; }
        public string ServiceLocation { get; set; }
        public string LocationCode { get; set; }
        public int ServiceLocationID { get; set; }
        public string ServiceBegin { get; set; }
        public string ServiceEnd { get; set; }
        public string ServiceSummer { get; set; }
        public string ServiceDistribution { get; set; }
        public string Address { get; set; }
        public string ServiceAddress { get; set; }
        public string IepStatus { get; set; }
        public bool ABA { get; set; }
        public bool BE { get; set; }
        public string Approval { get; set; }
        public string Sun { get; set; }
        public string Mon { get; set; }
        public string Tue { get; set; }
        public string Wed { get; set; }
        public string Thu { get; set; }
        public string Fri { get; set; }
        public int SunMin { get; set; }
        public int MonMin { get; set; }
        public int TueMin { get; set; }
        public int WedMin { get; set; }
        public int ThuMin { get; set; }
        public int FriMin { get; set; }

        [JsonIgnore, Ignore]
        public bool Current
        {
            get
            {
                // A date that fails to parse stays MinValue: an unreadable ServiceEnd makes the
                // student not current, and an unreadable ServiceBegin drops the start check.
                DateTime.TryParse(ServiceEnd, out var serviceEnd);
                DateTime.TryParse(ServiceBegin, out var serviceBegin);
                // The added day keeps a student current through the day after a date-only
                // ServiceEnd; for example, an end on a Monday stays current on Tuesday but not on
                // Wednesday.
                return DateTime.Today <= serviceEnd.AddDays(1) && DateTime.Today >= serviceBegin;
            }
        }
        
        
    }
}
