/*
 * Holds one reason option: an ID with its text.
 */
using BelneLin.BL.Contracts;

namespace BelneLin.BL.Models
{
    public class RejectReason : YMModelBase
    {
        public string ReasonID { get; set; }
        public string Reason { get; set; }
    }
}
