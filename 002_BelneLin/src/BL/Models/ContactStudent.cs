/*
 * Builds sorted lists of people who may sign for a student, drawn from the signer contacts cached
 * in ItemStore. One overload filters for a single session by its date and, when the session has a
 * location, by the titles allowed there. The other overload filters for a whole service span and
 * adds an "Other" choice at the end.
 */
using System;
using System.Linq;
using BelneLin.BL.Managers;
using BelneLin.Data;
using BelneLin.Helpers;

namespace BelneLin.BL.Models
{
    public class ContactStudent : RSigContact
    {
        public string StdID { get; set; }
        public int PeriodID { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }

        public static ContactStudent[] Signees(StdSession session)
        {
            var validTitles = SessionsManager.SigneeTitles(session.Location);
            // A contact qualifies when its StdID matches and either its PeriodID is 0, which skips
            // the date check, or the session's DOS falls inclusively between PeriodStart and
            // PeriodEnd. A blank Location allows every title.
            var signers = ItemStore.Instance.GetSignerContacts()
                .Where(
                    x => x.StdID == session.StdID && 
                    (x.PeriodID == 0 || x.PeriodStart <= session.DOS && x.PeriodEnd >= session.DOS) 
                    && (String.IsNullOrWhiteSpace(session.Location) || x.Title.IsIn(validTitles))).Distinct()
                    ?? Array.Empty<ContactStudent>();
            if (!string.IsNullOrEmpty(session.SigneeTitle))
            {
                // SignerID must be empty or numeric text, since Convert.ToInt32 throws on anything
                // else. A value of 0 or below adds a placeholder that carries only the session's
                // SigneeTitle and ContactID "0".
                if ( string.IsNullOrEmpty(session.SignerID) || Convert.ToInt32(session.SignerID) <= 0)
                {
                    signers = signers.Prepend(new ContactStudent { Title = session.SigneeTitle, ContactID = "0" });
                }
            }
            // The placeholder has a null LastName, and the default string comparer sorts null
            // first, so it still leads the list unless other contacts also lack a last name.
            return signers.OrderBy(x=>x.LastName).ThenBy(x=>x.FirstName).ToArray();
           
        }
        public static ContactStudent[] Signees(Student student)
        {
            var start = DateTime.Parse(student.ServiceBegin);
            var end = DateTime.Parse(student.ServiceEnd);
            var signers = ItemStore.Instance.GetSignerContacts()
                .Where(x => x.StdID == student.StdID && (x.PeriodID == 0 || ( x.PeriodStart <= start && x.PeriodEnd >= end))).Distinct()
                ?? Array.Empty<ContactStudent>();
            // The "Other" entry with ContactID "-1" is appended after sorting, so it is always
            // last.
            return signers.OrderBy(x => x.LastName).ThenBy(x => x.FirstName).Concat(new[] { new ContactStudent { FirstName = "Other", ContactID = "-1" } }).ToArray();
        }
    }
}
