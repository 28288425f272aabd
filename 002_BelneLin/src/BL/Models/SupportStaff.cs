/*
 * Carries a support staff member's name, contact details, picture, task, title and status, with no
 * behavior.
 */
namespace BelneLin.BL.Models
{
    public class SupportStaff
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string Pic { get; set; }
        public string PhoneNumber { get; set; }
        public string Extension { get; set; }
        public string Task { get; set; }
        public string Title { get; set; }
        public string Status { get; set; }
    }
}
