/*
 * Describes a signature request for a student and contact, which counts as expired after three
 * days.
 */
using System;
using Newtonsoft.Json.Converters;

namespace BelneLin.BL.Models
{
    public class SignatureRequest : Contracts.YMModelBase
    {
        public string ContactID { get; set; }
        public string StdID { get; set; }
        public string SiteID { get; set; }
        public string TitleOfSigner { get; set; }
        public int TitleID { get; set; }
        public string RecType { get; set; }
        public DateTime DateAdded { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        /// <summary>
        /// MinValue never expires; the cutoff is midnight three days back, so a request added three
        /// days ago is live and one added four days ago is expired.
        /// </summary>
        public bool Expired => DateAdded != DateTime.MinValue && DateAdded < DateTime.Today.AddDays(-3);
    }
}
