/*
 * Saves, deletes, validates and queries sign-in sheets on top of the shared base manager. Each
 * change is posted to the billing service, and the manager falls back to a local unsynced copy
 * when the device is offline. SaveSignSheet and DeleteSignSheet post the whole sheet to the same
 * SaveSignSheet action; a delete is simply a sheet with Deleted set. Copies left with Synced false
 * are later sent by SyncManager through UnSyncedModels. Both write methods return a status
 * ("Success" or "Error") and a message, which is empty on success.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;

namespace BelneLin.BL.Managers
{
    public class SignInSheetManager : YMBaseModelManager<SignInSheet>
    {
        /// <summary>
        /// When true, writes never fall back to local storage: being offline or losing the
        /// connection yields an Error instead of an unsynced local copy.
        /// </summary>
        bool invoiceMode;
        public SignInSheetManager(bool saveToDisk, bool invoiceMode = false) : base(saveToDisk)
        {
            this.invoiceMode = invoiceMode;
        }

        // returns success/failure message
        public async Task<Tuple<string, string>> SaveSignSheet(SignInSheet signInSheet)
        {
            // Stamped before any branch, so every stored copy carries the edit time that
            // ModelsNeedingToSync compares with Settings.LastSync.
            signInSheet.LastModified = DateTime.Now;
            // The offline shortcut applies only to disk-backed, non-invoice managers; other
            // managers always try the server and fall back only in the catch below.
            if (!invoiceMode && SaveToDisk)
            {
                if (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected())
                {
                    signInSheet.Synced = false;
                    SaveModel(signInSheet);
                    return new Tuple<string, string>("Success", "");
                }
            }
            try
            {
                var ret = await GalbeliaService.Instance.PostData<JObject>("https://billing.example/Billing/api/MobileSPED/", "SaveSignSheet", new { signSheet = signInSheet }, true);
                // The reply must carry status, recNum and msg; recNum is the server key stored
                // into RecNum, so later saves and syncs match this sheet by it.
                var saveRes = (status: ret["status"].ToString(), recNum: ret["recNum"].ToObject<int>(), msg: ret["msg"].ToString());
                if (saveRes.status == "Success")
                {
                    signInSheet.Synced = true;
                    signInSheet.RecNum = saveRes.recNum;
                    SaveModel(signInSheet);
                    return new Tuple<string, string>("Success", "");
                }
                // A server-side rejection leaves the local copy untouched, neither saved nor
                // marked unsynced.
                return new Tuple<string, string>("Error", saveRes.msg);
            }
            catch (Exception e) {
                // Errors other than a lost connection are passed back as they are, with no local
                // save.
                if (!GalbeliaService.IsConnectionException(e)) {
                    return new Tuple<string, string>("Error", e.Message);
                }

                if (invoiceMode)
                {
                    return new Tuple<string, string>("Error", "You must be online to use this feature");
                }

                // If network error, save model locally and return success
                signInSheet.Synced = false;
                SaveModel(signInSheet);
                return new Tuple<string, string>("Success", "");
            }
        }

        public async Task<Tuple<string, string>> DeleteSignSheet(SignInSheet signInSheet) {
            signInSheet.LastModified = DateTime.Now;
            // Deleted is set first so every path below, including the local fallback, keeps the
            // sheet out of the GetSignInSheets queries.
            signInSheet.Deleted = true;
            
            // If this sign sheet was never sent to the Server, we are done
            if(signInSheet.RecNum <= 0)
            {
                signInSheet.Deleted = true;
                // DeleteModel clears the database row only for a positive ID, then drops the sheet
                // from Models.
                DeleteModel(signInSheet);
                return new Tuple<string, string>("Success", "");
            }
            
            if (!invoiceMode && SaveToDisk)
            {
                if (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected())
                {
                    signInSheet.Synced = false;
                    signInSheet.Deleted = true;
                    SaveModel(signInSheet);
                    return new Tuple<string, string>("Success", "");
                }
            }
            try
            {
                // The delete is posted to the same SaveSignSheet action as a save, carrying the
                // sheet with Deleted already set.
                var ret = await GalbeliaService.Instance.PostData<JObject>("https://billing.example/Billing/api/MobileSPED/", "SaveSignSheet", new { signSheet = signInSheet }, true);
                var saveRes = (status: ret["status"].ToString(), recNum: ret["recNum"].ToObject<int>(), msg: ret["msg"].ToString());
                if (saveRes.status == "Success")
                {
                    signInSheet.Synced = true;
                    signInSheet.RecNum = saveRes.recNum;
                    signInSheet.Deleted = true;
                    DeleteModel(signInSheet);
                    return new Tuple<string, string>("Success", "");
                }
                // On rejection Deleted is reset so the sheet shows again in the list queries;
                // nothing is written locally.
                signInSheet.Deleted = false;
                return new Tuple<string, string>("Error", saveRes.msg);
            }
            catch (Exception e) {
                if (!GalbeliaService.IsConnectionException(e))
                {
                    return new Tuple<string, string>("Error", e.Message);
                }

                if (invoiceMode)
                {
                    return new Tuple<string, string>("Error", "You must be online to use this feature");
                }

                // If network error, save model locally and return success
                signInSheet.Synced = false;
                signInSheet.Deleted = true;
                // Kept as an unsynced record with Deleted set, so the next sync uploads the delete
                // while the list queries already hide it.
                SaveModel(signInSheet);
                return new Tuple<string, string>("Success", "");
            }
        }

        /// <summary>
        /// Runs every check instead of stopping at the first failure. The set names the controls to
        /// flag (Site, DOS, TimeIn, TimeOut) and the string holds one line per failure; an empty
        /// set and an empty string mean the sheet is valid.
        /// </summary>
        public Tuple<HashSet<string>, string> ValidateSignSheet(SignInSheet signInSheet) {
            HashSet<string> invalidCtrls = new HashSet<string>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            
            if (string.IsNullOrEmpty(signInSheet.SiteID)) {
                invalidCtrls.Add("Site");
                sb.AppendLine("Site cannot be blank.");
            }
            
            // Date
            if (signInSheet.DOS == DateTime.MinValue || string.IsNullOrEmpty(signInSheet.StrDOS)) {                
                invalidCtrls.Add("DOS");
                sb.AppendLine("Date of service cannot be blank.");
            }
            else if (signInSheet.DOS > DateTime.Today) {
                invalidCtrls.Add("DOS");
                sb.AppendLine("Date of service cannot be in the future.");                
            }

            // Time in
            if (signInSheet.SignIn == DateTime.MinValue)
            {
                invalidCtrls.Add("TimeIn");
                sb.AppendLine("Time In cannot be blank.");
            }
            else {
                // Any hour below 6 is flagged, so 05:59 fails and 06:00 passes.
                if (signInSheet.SignIn.Hour < 6) {
                    invalidCtrls.Add("TimeIn");
                    sb.AppendLine("Sign in cannot be before 5 AM.");
                }

                // A blank SignOut is DateTime.MinValue, so any set SignIn is later than it, and
                // TimeIn is flagged here as well as TimeOut below.
                if (signInSheet.SignIn > signInSheet.SignOut) {
                    invalidCtrls.Add("TimeIn");
                    sb.AppendLine("Sign out cannot be before sign in.");
                }
            }

            // Time out
            if (signInSheet.SignOut == DateTime.MinValue)
            {
                invalidCtrls.Add("TimeOut");
                sb.AppendLine("Time out cannot be blank.");
            }
            else
            {
                // Hours above 22 are flagged: 22:59 passes and 23:00 fails.
                if (signInSheet.SignOut.Hour > 22)
                {
                    invalidCtrls.Add("TimeOut");
                    sb.AppendLine("Sign out cannot be after 11 PM.");
                }
            }

            return new Tuple<HashSet<string>, string>(invalidCtrls, sb.ToString());
        }

        /// <summary>
        /// Finds the latest sheet at the same site for another client that has a signer, is not
        /// this record and is dated on or before this one. Returns null when none match; on equal
        /// dates the earlier entry in Models wins, since OrderByDescending is stable.
        /// </summary>
        public SignInSheet GetLastSignSheet(SignInSheet signSheet)
        {
            return Models.Where(x => x.SiteID == signSheet.SiteID && x.ClientID != signSheet.ClientID 
            && !string.IsNullOrEmpty(x.SignerID) && x.RecNum != signSheet.RecNum && x.DOS <= signSheet.DOS)
                .OrderByDescending(x => x.DOS).FirstOrDefault();
        }

        /// <summary>
        /// Non-deleted sheets, newest date of service first; the query is lazy and reads Models at
        /// the moment it is enumerated.
        /// </summary>
        public IEnumerable<SignInSheet> GetSignInSheets()
        {
            return Models.Where(x => !x.Deleted).OrderByDescending(x => x.DOS);
        }

        public IEnumerable<SignInSheet> GetSignInSheets(Site site)
        {
            return Models.Where(x => x.SiteID == site.SiteID && !x.Deleted).OrderByDescending(x => x.DOS);
        }

        public IEnumerable<SignInSheet> GetUnSignedSignInSheets(Site site)
        {
            return Models.Where(x => x.SiteID == site.SiteID && string.IsNullOrEmpty(x.RepSig) && !x.Deleted).OrderByDescending(x => x.DOS);
        }
    }
}
