/*
 * Stores one site sign-in sheet with employee and representative signatures, sign-in and sign-out
 * times and a status, and can copy itself.
 */
using System;
using Newtonsoft.Json;

namespace BelneLin.BL.Models
{
    public class SignInSheet : Contracts.YMModelBase
    {
        public string SiteID { get; set; }
        public int NSiteID { get; set; }
        public string SiteName { get; set; }
        public DateTime DOS { get; set; }
        public string StrDOS { get; set; }
        public DateTime SignIn { get; set; }
        public DateTime SignOut { get; set; }
        public string EmpSig { get; set; }
        public string RepSig { get; set; }
        public int SStatus { get; set; }
        public bool Deleted { get; set; }
        public string SignerID { get; set; }
        public DateTime DateAdded { get; set; } = DateTime.Now;

        /// <summary>
        /// A new sheet is dated today, with its text date in the current culture's short form;
        /// MinValue in sign-in and sign-out marks times not yet recorded.
        /// </summary>
        public SignInSheet()
        {
            DOS = DateTime.Today;
            StrDOS = DateTime.Today.ToShortDateString();
            SignIn = DateTime.MinValue;
            SignOut = DateTime.MinValue;
        }

        /// <summary>
        /// The JSON round-trip gives a separate object, and ID is set again by hand afterward.
        /// </summary>
        public SignInSheet Copy()
        {
            var copy = JsonConvert.DeserializeObject<SignInSheet>(JsonConvert.SerializeObject(this));
            copy.ID = this.ID;
            return copy;
        }

    }
}
