/*
 * Runs a two-way sync between the local managers and the billing service through a single shared
 * instance. StartSyncing sends every unsynced session, sign sheet, call log, indirect service and
 * other activity together with the start of the sync window. It then applies the reply in a fixed
 * order: server keys for records created offline, server copies of changed records, server
 * deletions, and finally reloads of the reference data the server marks as changed. Any exception
 * on the way becomes the result "Error". TestSync only simulates progress with timed delays and
 * touches no data.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;

namespace BelneLin.BL.Managers
{
    public class SyncManager
    {
        private const string InsertOfflineSessionsPath = "/insertOfflineSessions";
        private const string UpdateOfflineSessionsPath = "/saveSessionsSync";
        private const string InsertOfflineSignSheetsPath = "/insertOfflineSignSheets";
        private const string UpdateOfflineSignSheetsPath = "/saveSignSheetsSync";
        private const string InsertOfflineCallLogsPath = "/insertOfflineCallLogs";
        private const string UpdateOfflineCallLogsPath = "/saveCLSync";
        private const string InsertOfflineSeitLogsPath = "/insertOfflineSeitLogs";
        private const string UpdateOfflineSeitLogsPath = "/saveSLSync";
        private const string InsertOfflineIndirectServicesPath = "/insertOfflineIndirectServices";
        private const string UpdateOfflineIndirctServicesPath = "/SaveIndirectServicesSync";
        private static readonly string InsertOfflineOtherActivitiesPath = "/insertOfflineOtherActivities";
        private static readonly string UpdateOfflineOtherActivitiesPath = "/SaveOtherActivitiesSync";
        // Singleton
        private static readonly SyncManager instance = new SyncManager();
        /// <summary>
        /// Only the length is read: 19 entries give a progress step of 100 / 19, about 5.26
        /// percent.
        /// </summary>
        private static string[] syncItemList = {
                "initSync", "sessionsToUpdateOnClient", "sessionsToSendFromClient", "sessionsTUOCMinusSig ",
                "ssToUpdateOnClient", "ssToSendFromClient", "signSheetsToDelete", "callLogsToUpdateOnClient",
                "callLogsToSendFromClient", "callLogRecordsToDelete",
                "seitLogsToUpdateOnClient", "seitLogsToSendFromClient", "seitLogRecordsToDelete",
                "indirectServicesToUpdateOnClient", "indirectServicesToSendFromClient", "indirectServicesRecordsToDelete",
                "OtherActivitiesToUpdateOnClient", "OtherActivitiesToSendFromClient", "OtherActivityRecordsToDelete"
        };
        /// <summary>
        /// Recomputed by each TestSync and StartSyncing call; srcProgress holds the reporter handed
        /// to StartSyncing.
        /// </summary>
        private float progressInterval;
        private System.IProgress<float> srcProgress;

        public DateTime LastPromptToSync { get; set; }

        private SyncManager()
        {
        }

        public static SyncManager Instance
        {
            get => instance;
        }

        /// <summary>
        /// Simulates a sync by reporting the same step value (about 5.26) seven times, one second
        /// apart. It takes about seven seconds and always returns Success.
        /// </summary>
        public async Task<string> TestSync(System.IProgress<float> progress)
        {
            progressInterval = 100.00f / syncItemList.Length;
            progress.Report(progressInterval);
            await TaskDelay();
            progress.Report(progressInterval);
            await TaskDelay();
            progress.Report(progressInterval);
            await TaskDelay();
            progress.Report(progressInterval);
            await TaskDelay();
            progress.Report(progressInterval);
            await TaskDelay();
            progress.Report(progressInterval);
            await TaskDelay();
            progress.Report(progressInterval);
            await TaskDelay();
            return "Success";
        }

        private async Task TaskDelay()
        {
            await Task.Delay(1000);
        }

        /// <summary>
        /// True as soon as any of the five managers holds a model that is unsynced, edited at or
        /// after LastSync, or without a server key; the || chain stops at the first manager that
        /// answers true.
        /// </summary>
        public bool DataToSync()
        {
            return ItemStore.Instance.SessionsManager.ModelsNeedingToSync() ||
                ItemStore.Instance.SignInSheetManager.ModelsNeedingToSync() ||
                ItemStore.Instance.CallLogsManager.ModelsNeedingToSync() ||
                ItemStore.Instance.IndirectServicesManager.ModelsNeedingToSync() ||
                ItemStore.Instance.OtherActivitiesManager.ModelsNeedingToSync();
        }

        public async Task<string> StartSyncing(System.IProgress<float> progress)
        {
            try
            {
                progressInterval = 100.00f / syncItemList.Length;
                srcProgress = progress;

                // Upload offline models
                var sessionsToSendFromClient = ItemStore.Instance.SessionsManager.UnSyncedModels().ToArray();
                // Sessions are copied into an array here, while these four stay lazy queries over
                // their Models lists and are enumerated whenever SyncData reads the package.
                var signSheetsToSendFromClient = ItemStore.Instance.SignInSheetManager.UnSyncedModels();
                var callLogToSendFromClient = ItemStore.Instance.CallLogsManager.UnSyncedModels();
                var indirectServicesToSendFromClient = ItemStore.Instance.IndirectServicesManager.UnSyncedModels();
                var otherActivitiesToSendFromClient = ItemStore.Instance.OtherActivitiesManager.UnSyncedModels();

                // With no earlier sync (LastSync still MinValue), the window starts 40 days before
                // today's midnight; otherwise it starts at LastSync in local time.
                var syncDate = Settings.LastSync > DateTime.MinValue ? Settings.LastSync.ToLocalTime() : DateTime.Today.AddDays(-40);
                var syncDataPackage = new
                {
                    webID = Settings.WebID,
                    syncDate = syncDate,
                    sessions = sessionsToSendFromClient,
                    signSheets = signSheetsToSendFromClient,
                    otherActivities = otherActivitiesToSendFromClient,
                    indirectServices = indirectServicesToSendFromClient,
                    callLogs = callLogToSendFromClient,
                    appVersion = Settings.AppVersion
                };

                // Captured before the request, so edits made while it is in flight have a
                // LastModified at or after the next LastSync and still count as needing sync.
                var syncStarted = DateTime.Now;
                var responseJson = await GalbeliaService.Instance.SyncData(syncDataPackage);

                // Apply received data
                var modelsToPush = responseJson["syncCheckResults"].ToObject<IEnumerable<KeyValuePair<string, string>>>();
                // Each synced* list pairs a local ID (Key) with the server RecNum (Value), as
                // UpdateInsertedOfflineModels reads them; call logs come back under the anecdote
                // keys.
                var insertedOfflineSessions = responseJson["syncedSessions"].ToObject<IEnumerable<KeyValuePair<int, int>>>();
                var insertedOfflineSignSheets = responseJson["syncedSignSheet"].ToObject<IEnumerable<KeyValuePair<int, int>>>();
                var syncedOtherActivities = responseJson["syncedOtherActivities"].ToObject<IEnumerable<KeyValuePair<int, int>>>();
                var syncedIndirectServices = responseJson["syncedIndirectServices"].ToObject<IEnumerable<KeyValuePair<int, int>>>();
                var syncedAnecdotes = responseJson["syncedAnecdotes"].ToObject<IEnumerable<KeyValuePair<int, int>>>();

                var serverSessions = responseJson["serverSessions"].ToObject<IEnumerable<StdSession>>();
                var serverSignSheets = responseJson["serverSignSheets"].ToObject<IEnumerable<SignInSheet>>();
                var serverOtherActivities = responseJson["serverOtherActivities"].ToObject<IEnumerable<OtherActivity>>();
                var serverIndirctServices = responseJson["serverIndirectServices"].ToObject<IEnumerable<IndirectService>>();
                var serverAnecdotes = responseJson["serverAnecdotes"].ToObject<IEnumerable<CallLog>>();

                // The deleted* arrays hold server RecNums. Every reply field is read before any
                // local change, so a read that throws reaches the catch with local data untouched.
                var deletedSessions = responseJson["deletedSessions"].ToObject<int[]>();
                var deletedSignSheets = responseJson["deletedSignSheets"].ToObject<int[]>();
                var deletedIndirITS = responseJson["deletedIndirectServices"].ToObject<int[]>();
                var deletedOAS = responseJson["deletedOtherActivities"].ToObject<int[]>();
                var deletedAnecdotes = responseJson["deletedAnecdotes"].ToObject<int[]>();

                // Since we received the server keys, we can update the keys locally
                ItemStore.Instance.SessionsManager.UpdateInsertedOfflineModels(insertedOfflineSessions);
                ItemStore.Instance.SignInSheetManager.UpdateInsertedOfflineModels(insertedOfflineSignSheets);
                ItemStore.Instance.CallLogsManager.UpdateInsertedOfflineModels(syncedAnecdotes);
                ItemStore.Instance.IndirectServicesManager.UpdateInsertedOfflineModels(syncedIndirectServices);
                ItemStore.Instance.OtherActivitiesManager.UpdateInsertedOfflineModels(syncedOtherActivities);
                // Keys are applied before server copies: a record created offline first receives
                // its RecNum, so SaveSyncModels matches the server copy to it by RecNum and
                // replaces it rather than adding a second entry.
                ItemStore.Instance.SessionsManager.SaveSyncModels(serverSessions.ToArray());
                ItemStore.Instance.SignInSheetManager.SaveSyncModels(serverSignSheets.ToArray());
                ItemStore.Instance.CallLogsManager.SaveSyncModels(serverAnecdotes.ToArray());
                ItemStore.Instance.IndirectServicesManager.SaveSyncModels(serverIndirctServices.ToArray());
                ItemStore.Instance.OtherActivitiesManager.SaveSyncModels(serverOtherActivities.ToArray());
                // Deletions come after the upserts, so a record the server both returns and
                // deletes ends up removed; RecNums with no local model are ignored.
                ItemStore.Instance.SessionsManager.DeleteModelsByRecNum(deletedSessions);
                ItemStore.Instance.SignInSheetManager.DeleteModelsByRecNum(deletedSignSheets);
                ItemStore.Instance.CallLogsManager.DeleteModelsByRecNum(deletedAnecdotes);
                ItemStore.Instance.IndirectServicesManager.DeleteModelsByRecNum(deletedIndirITS);
                ItemStore.Instance.OtherActivitiesManager.DeleteModelsByRecNum(deletedOAS);

                // Reload tasks are collected here and awaited together after the loop, where a
                // fault in any of them is rethrown into the catch.
                var loadingObjects = new List<Task>();
                // Reload items from the server that were set as modified by the server
                foreach (var syncCode in modelsToPush.Where(syncCode => syncCode.Value == "Sync"))
                {
                    // Server names do not always match the enum: StudTeam loads StudentTeam,
                    // ContactSites loads SiteSignerContacts and ContactStudents loads
                    // SignerContacts. Names without a case, and values other than Sync, cause no
                    // reload.
                    switch (syncCode.Key)
                    {
                        case "Holidays":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.Holidays));
                            break;
                        case "ProgressHelper":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.ProgressHelper));
                            break;
                        case "Absences":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.Absences));
                            break;
                        case "Goals":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.Goals));
                            break;
                        case "Sites":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.Sites));
                            break;
                        case "Students":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.Students));
                            break;
                        case "OtherActivities":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.OtherActivities));
                            break;
                        case "IndirectServices":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.IndirectServices));
                            break;
                        case "StudTeam":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.StudentTeam));
                            break;
                        case "OtherActivitiesBank":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.OtherActivitiesBank));
                            break;
                        case "Schedule":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.Schedule));
                            break;
                        case "ContactSites":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.SiteSignerContacts));
                            break;
                        case "ContactStudents":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.SignerContacts));
                            break;
                        case "SignatureRequests":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.SignatureRequests));
                            break;
                        case "MakeupsSchedule":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.MakeupsSchedule));
                            break;
                        case "ServiceLocations":
                            loadingObjects.Add(ItemStore.Instance.ReloadItem(ItemStore.DataItems.ServiceLocations));
                            break;
                    }
                }

                // LastSync moves forward, to when the sync was asked, only once every reload has
                // finished; if a reload fails, the next sync covers the same period again.
                await Task.WhenAll(loadingObjects);

                Settings.LastSync = syncStarted;

                return "Success";
            }
            catch (Exception)
            {
                // Any failure, whether in the request, reading the reply, the local updates or a
                // reload, is reduced to Error without detail; steps already applied locally stay
                // applied.
                return "Error";
            }
        }
    }
}
