/*
 * Holds one student's row in an invoice summary: counts, hours, error totals, payable amounts and
 * status.
 */
using Newtonsoft.Json;
using SQLite;

namespace BelneLin.BL.Models
{
    public class InvoiceStudent
    {
        public string ID { get; set; }
        public string ServiceType { get; set; }
        public string SName { get; set; }
        public int Visits { get; set; }
        public int Absences { get; set; }
        public double HoursDone { get; set; }
        public int SessErrors { get; set; }
        public int PWErrors { get; set; }
        public decimal Payable { get; set; }
        public decimal SeitPayable { get; set; }

        public string StudStatus { get; set; }
        public bool Finalized { get; set; }
        public string DateReceived { get; set; }
        public bool Invoiced { get; set; }
        /// <summary>
        /// Expanded is left out of both JSON and SQLite, so it is never saved and reads false after
        /// a reload.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public bool Expanded { get; set; }
    }
}
