/*
 * Records one indirect service entry, with Duration as a whole number and a Deleted flag.
 */
using Newtonsoft.Json;
using System;
using BelneLin.BL.Contracts;

namespace BelneLin.BL.Models
{
    public class IndirectService : YMModelBase
    {
        public string IEPSCounter { get; set; }
        public DateTime DOS { get; set; }
        public DateTime StartTime { get; set; }
        public int Duration { get; set; }
        public string ServiceCode { get; set; }
        public string SFirst { get; set; }
        public string SLast { get; set; }
        public string SName { get; set; }
        public bool Deleted { get; set; }
        public IndirectService()
        {
            // New entries default to today's date at midnight, since DateTime.Today has no time
            // part.
            DOS = DateTime.Today;
        }

        public IndirectService Copy()
        {
            // The JSON round trip gives an independent copy for editing. ID is then set again, so
            // the copy matches this record whatever the JSON carried.
            var newIndirect = JsonConvert.DeserializeObject<IndirectService>(JsonConvert.SerializeObject(this));
            newIndirect.ID = ID;
            return newIndirect;
        }
    }
}
