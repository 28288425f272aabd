/*
 * Saves, deletes, validates and lists a student's other activities, keeping a local store and the
 * server in step. Save and delete stamp LastModified and skip the server when local saving is
 * allowed and the device is offline. Otherwise they post the activity to the SaveOtherActivity
 * action and read status, recNum and msg from a JSON reply. Outside invoice mode, connection
 * failures leave the activity stored locally as unsynced and still report Success; other failures
 * return Error with a message. Validation checks fields against the activity definitions held by
 * ItemStore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.DL;
using BelneLin.Helpers;
using Newtonsoft.Json.Linq;
using System.Text;

namespace BelneLin.BL.Managers
{
    public class OtherActivitiesManager: YMBaseModelManager<OtherActivity>
    {
        private const string MobileServicesUrl = "https://www.billing.example/Billing/api/MobileSPED/";

        /// <summary>
        /// With invoiceMode set, no path stores an unsynced copy: offline checks are skipped and
        /// connection failures return an error.
        /// </summary>
        public OtherActivitiesManager(bool saveToDisk, bool invoiceMode = false)
            : base(saveToDisk)
        {
            this.invoiceMode = invoiceMode;
        }

        private readonly bool invoiceMode;

        public async Task<Tuple<string, string>> SaveOtherActivity(OtherActivity otherActivity)
        {
            // Stamped before any branch, so local-only saves carry the time as well.
            otherActivity.LastModified = DateTime.Now;

            if (!invoiceMode && SaveToDisk && (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected()))
            {
                otherActivity.Synced = false;
                SaveModel(otherActivity);
                return Tuple.Create("Success", "");
            }

            try
            {
                var args = new
                {
                    otherActivity
                };

                // The anonymous member name otherActivity becomes the JSON key the server
                // receives.
                JObject response = await GalbeliaService.Instance.PostData<JObject>(MobileServicesUrl, "SaveOtherActivity", args, true);

                (string, int, string) result = (response["status"].ToString(),
                                                response["recNum"].ToObject<int>(),
                                                response["msg"].ToString());

                // On Success the returned recNum becomes the activity's server number, and the
                // local copy is saved as synced.
                if (result.Item1 == "Success")
                {
                    otherActivity.Synced = true;
                    otherActivity.RecNum = result.Item2;
                    SaveModel(otherActivity);
                    return Tuple.Create("Success", "");
                }
                else
                {
                    return Tuple.Create("Error", result.Item3);
                }
            }
            catch (Exception ex)
            {
                // A negative RecNum is raised to 0 before any local save.
                if (otherActivity.RecNum < 0)
                {
                    otherActivity.RecNum = 0;
                }

                // GalbeliaService.IsConnectionException decides whether the failure is one the
                // offline fallback covers.
                if (!GalbeliaService.IsConnectionException(ex))
                {
                    return Tuple.Create("Error", ex.Message);
                }

                if (invoiceMode)
                {
                    return Tuple.Create("Error", "You must be online to use this feature");
                }
                otherActivity.Synced = false;
                SaveModel(otherActivity);
                return Tuple.Create("Success", "");
            }
        }

        public async Task<Tuple<string, string>> DeleteOtherActivity(OtherActivity otherActivity)
        {
            otherActivity.LastModified = DateTime.Now;
            otherActivity.Deleted = true;

            // An activity with RecNum zero or below is deleted locally only, and the server is
            // never called.
            if (otherActivity.RecNum <= 0)
            {
                otherActivity.Deleted = true;
                DeleteModel(otherActivity);
                return Tuple.Create("Success", "");
            }

            // When offline, the activity is kept with Deleted set and Synced false instead of
            // being removed, so GetOtherActivities hides it while the pending delete stays stored.
            if (!invoiceMode && SaveToDisk)
            {
                if (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected())
                {
                    otherActivity.Synced = false;
                    otherActivity.Deleted = true;
                    SaveModel(otherActivity);
                    return Tuple.Create("Success", "");
                }
            }

            try
            {
                var args = new
                {
                    otherActivity
                };
                // Deletion is sent through the same save action, and the Deleted flag set above
                // travels with the activity.
                JObject response = await GalbeliaService.Instance.PostData<JObject>(MobileServicesUrl, "SaveOtherActivity", args, true);

                (string, int, string) result = (response["status"].ToString(),
                                                response["recNum"].ToObject<int>(),
                                                response["msg"].ToString());

                if (result.Item1 == "Success")
                {
                    otherActivity.Synced = true;
                    otherActivity.RecNum = result.Item2;
                    otherActivity.Deleted = true;
                    DeleteModel(otherActivity);
                    return Tuple.Create("Success", "");
                }
                else
                {
                    // A rejected delete clears the flag, so the activity is listed again.
                    otherActivity.Deleted = false;
                    return Tuple.Create("Error", result.Item3);
                }
            }
            catch (Exception ex)
            {
                // Cleared first so that both error returns below leave the activity undeleted;
                // only the connection fallback sets it again before saving.
                otherActivity.Deleted = false;
                if (!GalbeliaService.IsConnectionException(ex))
                {
                    return Tuple.Create("Error", ex.Message);
                }

                if (invoiceMode)
                {
                    return Tuple.Create("Error", "You must be online to use this feature");
                }
                otherActivity.Synced = false;
                otherActivity.Deleted = true;
                SaveModel(otherActivity);
                return Tuple.Create("Success", "");
            }
        }

        public Tuple<HashSet<string>, string> ValidateOtherActivity(OtherActivity otherActivity)
        {
            var focusFields = new HashSet<string>();

            StringBuilder sb = new StringBuilder();
            // DateTime.MinValue is the default for an unset date, so it counts as blank; any date
            // after today is rejected.
            if (otherActivity.DOS == DateTime.MinValue)
            {
                focusFields.Add("DOS");
                sb.AppendLine("Date of service cannot be blank.");
            }
            else if (otherActivity.DOS > DateTime.Today)
            {
                focusFields.Add("DOS");
                sb.AppendLine("Date of service cannot be in the future.");
            }

            // Text that is not a whole number reads as blank.
            if (string.IsNullOrEmpty(otherActivity.Duration) || !int.TryParse(otherActivity.Duration, out var duration) || duration <= 0)
            {
                // For example, 0, -5, 1.5 and abc all fail here, while 30 passes.
                focusFields.Add("Duration");
                sb.Append("Duration cannot be blank");
            }

            // The activity type is checked before its details, so at most one of these two
            // messages appears; the definition checks run only once both IDs are set.
            if (string.IsNullOrEmpty(otherActivity.ActivityID))
            {
                focusFields.Add("ActivityID");
                sb.Append("Please select the activity type.");
            } 
            else if (string.IsNullOrEmpty(otherActivity.SubActID))
            {
                focusFields.Add("SubActID");
                sb.Append("Please select the details of the activity.");
            } 
            else
            {
                // Looks up the chosen activity's definition by its ID in the shared ItemStore
                // bank.
                var selectedActivity = ItemStore.Instance.OtherActivityBank[otherActivity.ActivityID];

                // A definition that lists contact types requires one to be chosen; an empty list
                // makes the contact type optional.
                if (selectedActivity.ContactType.Length != 0 && string.IsNullOrEmpty(otherActivity.ContactTypeID))
                {
                    focusFields.Add("ContactTypeID");
                    sb.Append("Please select the contact type.");
                }

                // A null CommentRequired on the chosen sub-activity is treated as false.
                if ((selectedActivity.SubActivities[otherActivity.SubActID].CommentRequired ?? false)
                    && string.IsNullOrEmpty(otherActivity.Comments))
                {
                    focusFields.Add("Comments");
                    sb.Append("Please enter a comment.");
                }
            }
            

            return Tuple.Create(focusFields, sb.ToString());
        }

        public IEnumerable<OtherActivity> GetOtherActivities(Student student)
        {
            // This is a deferred LINQ query that runs on enumeration, so it reflects Models at
            // that time; results come newest date of service first.
            return Models.Where(x => x.Deleted == false && x.StdID == student.StdID).OrderByDescending(x => x.DOS);
        }
    }
}
