/*
 * Records one other-activity entry for a student, keeping both the chosen IDs and their display
 * texts, with Duration as text.
 */
using Newtonsoft.Json;
using System;
using BelneLin.BL.Contracts;

namespace BelneLin.BL.Models
{
    public class OtherActivity:YMModelBase
    {
        public string EmpID { get; set; }
        public string StdID { get; set; }
        public string SName { get; set; }
        public string ActivityID { get; set; }
        public string Activity { get; set; }
        public string SubActID { get; set; }
        public string SubActivity { get; set; }
        public DateTime DOS { get; set; }
        public string Duration { get; set; }
        public string ContactTypeID { get; set; }
        public string ContactType { get; set; }
        public string Comments { get; set; }
        public bool Deleted { get; set; }

        public OtherActivity()
        {
            // New entries default to today's date with no time part.
            DOS = DateTime.Today;
        }

        public OtherActivity Copy()
        {
            // ID is assigned after the JSON round trip, so the editable copy keeps this record's
            // ID.
            var newActivity = JsonConvert.DeserializeObject<OtherActivity>(JsonConvert.SerializeObject(this));
            newActivity.ID = ID;
            return newActivity;
        }

    }
}
