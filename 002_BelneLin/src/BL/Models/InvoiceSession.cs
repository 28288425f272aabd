/*
 * Holds one session line on an invoice, with its times as text and Duration as a number.
 */
namespace BelneLin.BL.Models
{
    public class InvoiceSession
    {
        public string SName { get; set; }
        public string DOS { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string SessionType { get; set; }
        public int Duration { get; set; }
        public string Location { get; set; }
    }
}
