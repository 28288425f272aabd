/*
 * Ties a signing contact to a site, and treats two such pairs as equal when both ContactID and
 * SiteID match.
 */
using Newtonsoft.Json;
using System;
using BelneLin.BL.Contracts;

namespace BelneLin.BL.Models
{
    public class RSigSite:RSigContact
    {
        public string SiteID { get; set; }
        public string SiteName { get; set; }
        public int NSiteID { get; set; }
        public RSigSite()
        {

        }
        /// <summary>
        /// Copies only ContactID from the given contact, so names, email and title stay unset.
        /// </summary>
        public RSigSite(RSigContact contact)
        {
            ContactID = contact.ContactID;
        }

        public override bool Equals(object obj)
        {
            if (obj is RSigSite site)
            {
                return site.ContactID == ContactID && site.SiteID == SiteID;
            }
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            // Anonymous types hash by their values, so two sites that are equal under Equals get
            // the same hash.
            return new { ContactID, SiteID }.GetHashCode();
        }
    }
}
