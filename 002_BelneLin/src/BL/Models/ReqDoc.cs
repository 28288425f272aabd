/*
 * Holds one required document's title, expiry text, missing flag and instructions.
 */
namespace BelneLin.BL.Models
{
    public class ReqDoc
    {
        public string Title { get; set; }
        public string Expires { get; set; }
        public bool Missing { get; set; }
        public string Instructions { get; set; }
    }
}
