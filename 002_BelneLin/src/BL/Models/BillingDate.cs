/*
 * Holds one billing month's key dates, each kept as text rather than DateTime.
 */
namespace BelneLin.BL.Models
{
    public class BillingDate
    {
        public string BillingMonth { get; set; }
        public string DueDate { get; set; }
        public string FinalizeDate { get; set; }
        public string CertifyDate { get; set; }
        public string PaymentDate { get; set; }
    }
}
