/*
 * Holds an invoice ID with its signature and signing date, both as text.
 */
namespace BelneLin.BL.Models
{
    public class Invoice
    {
        public string InvoiceID { get; set; }
        public string Signature { get; set; }
        public string SignDate { get; set; }
    }
}
