/*
 * Holds the fields of one employee search result, with EmpID as a number.
 */
namespace BelneLin.BL.Models
{
    public class EmpSearch
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public int EmpID { get; set; }
        public string WebID { get; set; }
        public string LastSSDigits { get; set; }
    }
}
