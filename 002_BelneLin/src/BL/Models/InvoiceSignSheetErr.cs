/*
 * Holds one sign-in sheet problem for a site and date, with the date both as a DateTime and as
 * text.
 */
using System;

namespace BelneLin.BL.Models
{
    public class InvoiceSignSheetErr
    {
        public string Description { get; set; }
        public DateTime SDate { get; set; }
        public string StrDate { get; set; }
        public string SiteName { get; set; }
        public string SiteID { get; set; }
    }
}
