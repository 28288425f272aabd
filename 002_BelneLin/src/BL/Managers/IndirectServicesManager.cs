/*
 * Saves, deletes, validates and lists indirect service records, keeping a local store in step with
 * the billing server. Save and delete share one server call and one result shape: a tuple whose
 * first item is "Success" or "Error" and whose second holds the server's or the exception's
 * message, empty on success. Outside invoice mode, a record is kept locally and flagged unsynced
 * when the device is offline or the server can't be reached, so a later sync can send it; in
 * invoice mode a connection failure comes back as an error instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Newtonsoft.Json.Linq;
using BelneLin.BL.Contracts;

namespace BelneLin.BL.Managers
{
    public class IndirectServicesManager : YMBaseModelManager<IndirectService>
    {
        /// <summary>
        /// When true, the offline shortcut is skipped and connection failures are returned as
        /// errors rather than stored locally.
        /// </summary>
        private readonly bool invoiceMode;

        public PickerOption[] ServiceOptions => _serviceOptions.Value;
        /// <summary>
        /// Built on first read and kept per manager; OptionID "443" is the Absent entry that
        /// ValidateIndirectService exempts from the time checks.
        /// </summary>
        private readonly System.Lazy<PickerOption[]> _serviceOptions = new System.Lazy<PickerOption[]>(() => new []
        {
            new PickerOption {OptionID = "1", DisplayText = "T consultation/modification of environment", OutputText = "Teacher consultation was provided to adjust child's individual environmental learning needs to increase child's learning abilities."},
            new PickerOption {OptionID = "2", DisplayText = "T support/modification of teaching methods", OutputText = "Teacher support was given to modify instructional methods to enhance the child's individual learning abilities."},
            new PickerOption {OptionID = "443", DisplayText = "Absent", OutputText = "Absent"}
        });

        public IndirectServicesManager(bool saveToDisk, bool invoiceMode = false) : base(saveToDisk)
        {
            this.invoiceMode = invoiceMode;
        }

        public async Task<System.Tuple<string, string>> SaveIndirectService(IndirectService indirectService)
        {
            // Stamped first, so whichever branch runs, local or server, stores the new edit time.
            indirectService.LastModified = System.DateTime.Now;
            // The local shortcut applies only when records are kept on disk and not in invoice
            // mode; otherwise the server is tried directly.
            if (!invoiceMode && SaveToDisk)
            {
                if (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected())
                {
                    indirectService.Synced = false;
                    SaveModel(indirectService);
                    return System.Tuple.Create("Success", "");
                }
            }

            try
            {
                JObject result = await GalbeliaService.Instance.PostData<JObject>("https://portal.example/Billing/api/MobileSPED/", "SaveIndirectService", new { indirectService }, true);
                // The reply must carry status, recNum and msg; recNum is the server's number for
                // the record and replaces the local one on success.
                var (status, recNum, msg) = (result["status"].ToString(), result["recNum"].ToObject<int>(), result["msg"].ToString());
                if (status == "Success")
                {
                    indirectService.Synced = true;
                    indirectService.RecNum = recNum;
                    SaveModel(indirectService);
                    return System.Tuple.Create("Success", "");
                }
                else
                {
                    // A server rejection stores nothing locally; msg goes back to the caller.
                    return System.Tuple.Create("Error", msg);
                }
            }
            catch (System.Exception e)
            {
                // A negative RecNum is raised to 0 before any return, including the error returns.
                if (indirectService.RecNum < 0) indirectService.RecNum = 0;
                // Only connection failures fall back to local storage; any other exception returns
                // its message as an error.
                if (!GalbeliaService.IsConnectionException(e)) return System.Tuple.Create("Error", e.Message);
                if (invoiceMode) return System.Tuple.Create("Error", "You must be online to use this feature");

                indirectService.Synced = false;
                SaveModel(indirectService);
                return System.Tuple.Create("Success", "");
            }
        }

        /// <summary>
        /// A delete is sent as a save of the record with Deleted set; the local copy is removed on
        /// success or kept flagged while offline.
        /// </summary>
        public async Task<System.Tuple<string, string>> DeleteIndirectService(IndirectService indirectService)
        {
            indirectService.LastModified = System.DateTime.Now;
            indirectService.Deleted = true;

            // A record without a positive RecNum has no server copy, so it is removed locally with
            // no request, even in invoice mode.
            if (indirectService.RecNum <= 0)
            {
                indirectService.Deleted = true;
                DeleteModel(indirectService);
                return System.Tuple.Create("Success", "");
            }

            if (!invoiceMode && SaveToDisk)
            {
                // Offline, the record stays in the store flagged deleted and unsynced, which hides
                // it from GetIndirectServices until it is synced.
                if (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected())
                {
                    indirectService.Synced = false;
                    indirectService.Deleted = true;
                    SaveModel(indirectService);
                    return System.Tuple.Create("Success", "");
                }
            }

            try
            {
                JObject result = await GalbeliaService.Instance.PostData<JObject>("https://portal.example/Billing/api/MobileSPED/", "SaveIndirectService", new { indirectService }, true);
                var (status, recNum, msg) = (result["status"].ToString(), result["recNum"].ToObject<int>(), result["msg"].ToString());
                if (status == "Success")
                {
                    indirectService.Synced = true;
                    indirectService.RecNum = recNum;
                    indirectService.Deleted = true;
                    DeleteModel(indirectService);
                    return System.Tuple.Create("Success", "");
                }
                else
                {
                    // Clearing the flag puts the in-memory record back to undeleted when the
                    // server refuses.
                    indirectService.Deleted = false;
                    return System.Tuple.Create("Error", msg);
                }
            }
            catch (System.Exception e)
            {
                // Reset first so that the error returns leave the record undeleted; the connection
                // case below sets it again.
                indirectService.Deleted = false;
                if (!GalbeliaService.IsConnectionException(e)) return System.Tuple.Create("Error", e.Message);
                if (invoiceMode) return System.Tuple.Create("Error", "You must be online to use this feature");
                // On a connection failure the record is flagged and saved, so the sync sends the delete later.
                indirectService.Synced = false;
                indirectService.Deleted = true;
                SaveModel(indirectService);
                return System.Tuple.Create("Success", "");
            }
        }

        /// <summary>
        /// Checks a record before saving and returns the names of the invalid properties together
        /// with the messages to show.
        /// </summary>
        public System.Tuple<HashSet<string>, string> ValidateIndirectService(IndirectService indirectService)
        {
            var invalidSet = new HashSet<string>();
            var stringBuilder = new StringBuilder();
            
            // MinValue marks a date that was never set.
            if (indirectService.DOS == System.DateTime.MinValue)
            {
                invalidSet.Add(nameof(indirectService.DOS));
                stringBuilder.AppendLine("Date of service cannot be blank.");
            }
            else if (indirectService.DOS > System.DateTime.Today)
            {
                invalidSet.Add(nameof(indirectService.DOS));
                stringBuilder.AppendLine("Date of service cannot be in the future.");
            }

            // A null or empty code is not "443", so it still gets the time and duration checks as
            // well as the blank-service error.
            if (indirectService.ServiceCode != "443") // Special case: Teacher was absent
            {
                if (indirectService.StartTime == System.DateTime.MinValue)
                {
                    invalidSet.Add(nameof(indirectService.StartTime));
                    stringBuilder.AppendLine("Start Time cannot be blank.");
                }

                if (indirectService.Duration <= 0)
                {
                    invalidSet.Add(nameof(indirectService.Duration));
                    stringBuilder.Append("Duration cannot be blank");
                }
                else if (indirectService.Duration % 30 != 0)
                {
                    invalidSet.Add(nameof(indirectService.Duration));
                    stringBuilder.Append("Duration must be in 30 minute increments");
                }

            }

            if (string.IsNullOrEmpty(indirectService.ServiceCode))
            {
                invalidSet.Add(nameof(indirectService.ServiceCode));
                stringBuilder.Append("Service cannot be blank");
            }

            return System.Tuple.Create(invalidSet, stringBuilder.ToString());
        }

        /// <summary>
        /// Deleted records awaiting sync are hidden, and the newest date of service comes first.
        /// </summary>
        public IEnumerable<IndirectService> GetIndirectServices(Student student) => Models
            .Where(x => !x.Deleted && x.IEPSCounter == student.IEPSCounter)
            .OrderByDescending(x => x.DOS);
    }
}
