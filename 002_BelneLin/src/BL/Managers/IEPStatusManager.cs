/*
 * Keeps one shared instance that posts case decisions for an IEP to the billing service and
 * fetches, then caches, the assigned students. Accept, reject and acknowledge each send an
 * anonymous object whose action field names the decision through one private posting helper, and
 * the cache lasts until Clear drops it.
 */
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;

namespace BelneLin.BL.Managers
{
    public class IEPStatusManager
    {
        private static readonly IEPStatusManager instance = new IEPStatusManager();
        private IEPStatusManager() { }
        public static IEPStatusManager Instance => instance;

        private AssignedStudent[] _assignedStuds;

        public Task<string> AcceptCase(string iepID) => UpdateIEP(new { iepID, action = "Accepted" });

        public Task<string> RejectCase(string iepID, string reasonID, string comment) => UpdateIEP(new { iepID, reasonID, comment, action = "Rejected" });

        public Task<string> AcknowledgeCase(string iepID, string reasonID, string comment, string startDate) => UpdateIEP(new { iepID, reasonID, comment, startDate, action = "Acknowledged"  });

        public async Task<AssignedStudent[]> AssignedStudents()
        {
            // Once a non-empty list is cached, later calls make no request.
            if (_assignedStuds != null) return _assignedStuds;
            var stuList = await GalbeliaService.Instance.PostData<AssignedStudent[]>("https://portal.example/Billing/api/IEPStatus/", "AssignedStudents", new {}, true);
            // A null or empty reply leaves the cache as it was, so the first call can return null
            // and the next call asks again.
            if (stuList != null && stuList.Length != 0) _assignedStuds = stuList;
            return _assignedStuds;
        }

        /// <summary>
        /// Drops the cached cases on sign-out, so the next employee's are fetched.
        /// </summary>
        public void Clear() => _assignedStuds = null;

        private Task<string> UpdateIEP(object data) => GalbeliaService.Instance.PostData<string>("https://portal.example/Billing/api/IEPStatus/", "UpdateIEP", data, true);
    }
}
