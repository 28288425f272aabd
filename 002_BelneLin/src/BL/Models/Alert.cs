/*
 * Holds two alert texts, one general and one for mobile display.
 */
namespace BelneLin.BL.Models
{
    public class Alert
    {
        public string MsgTxt { get; set; }
        public string MobileMsg { get; set; }
    }
}
