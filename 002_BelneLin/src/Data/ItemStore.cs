/*
 * Caches the app's working data in three places: a local database table per model type, lazily
 * built manager objects that hold in-memory copies of some of those tables, and a few lookup
 * dictionaries and templates kept as JSON files in the documents folder. LoadData runs after
 * start-up and starts all loads at once; its table loads fetch from the service only when a table
 * has no rows. ReloadItem refetches one chosen item, replaces its table or file and resets the
 * matching manager's list. ClearData empties the per-user tables and drops the managers, so the
 * next manager read rebuilds from the emptied tables. A static constructor creates the one shared
 * instance.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.BL.Contracts;
using BelneLin.BL.Managers;
using BelneLin.BL.Models;
using BelneLin.DL;
using BelneLin.Helpers;

namespace BelneLin.Data
{
    public class ItemStore
    {
        #region Singelton & Construction

        /// <summary>
        /// Assigned once by the static constructor; the runtime runs a static constructor once,
        /// before the type is first used.
        /// </summary>
        private static readonly ItemStore instance;
        /// <summary>
        /// The table is read on the first RejectReasons access and the array is kept from then on,
        /// so it reflects the table as it stood at that first read, not after later loads.
        /// </summary>
        private readonly Lazy<RejectReason[]> _rejectReasons = new Lazy<RejectReason[]>(() => YMDatabase.GetItems<RejectReason>().ToArray());
        /// <summary>
        /// The manager fields stay null until their property first builds them, and ClearData sets
        /// them back to null.
        /// </summary>
        private SessionsManager _sessionsManager;
        private SignInSheetManager _signInSheetManager;
        private LogsManager _calLogsManager, _seitLogsManager;
        private IndirectServicesManager _indirectServicesManager;
        private OtherActivitiesManager _otherActivitiesManager;
        /// <summary>
        /// Location lists keyed by an int, held in memory and mirrored to serviceLocations.json;
        /// null until a load has assigned them.
        /// </summary>
        private Dictionary<int, string[]> _serviceLocations;
        private GoalsManager _goalsManager;
        private ProgressHelper _progressHelper;
        /// <summary>
        /// Keyed by string; filled from the saved bank or from the service, and replaced on a
        /// reload.
        /// </summary>
        private Dictionary<string, OtherActivitiesBank> _otherAcivitiesBank;
        /// <summary>
        /// Null means no schedule has been loaded yet; LoadData and the MakeupsSchedule property
        /// both test for null before loading.
        /// </summary>
        private Dictionary<string, int> _makeupSchedule;

        /// <summary>
        /// Bare file names; PathToDisk puts them in the documents folder before any read or write.
        /// </summary>
        private const string makeupsScheduleFileName = "makeupsSchedule.json";
        private const string serviceLocationsFileName = "serviceLocations.json";
        /// <summary>
        /// Built once in the constructor and handed out as the same instance by GetAbsenceReasons,
        /// so a change made by a caller is seen by every later caller.
        /// </summary>
        private readonly Dictionary<string, string[]> _absentReasons;

        static ItemStore() => instance = new ItemStore();

        private ItemStore()
        {
            // Three categories, each mapped to a fixed list of reason strings that the constructor
            // sets and no other method in this class changes.
            _absentReasons = new Dictionary<string, string[]>();
            _absentReasons["No School"] = new[] { "Holiday FENTAVIK Calendar", "School Calendar", "Weather", "Training", "School/Partial School Early Closure", "Partial School Closure" };
            _absentReasons["Provider"] = new[] { "Non Available", "Sick", "Training Provider", "IEP Meeting", "Maternity" };
            _absentReasons["Student"] = new[] { "Sick/ Not Available", "Late to School", "Refused Therapy", "Death In Family", "School Activity", "Vacation Student", "Doctor/ Dentist", "Requested to reduce", "Parent had baby", "Class Trip", "Transportation N/A", "Not Home", "Weather Student", "Left School Early" };
        }

        public static ItemStore Instance => instance;

        #endregion

        /// <summary>
        /// Chooses what ReloadItem refreshes. StudentTeam, SupportTeam, EmpProfile, Absences and
        /// IndirectServiceOptions have no case there, so reloading them does nothing.
        /// </summary>
        public enum DataItems
        {
            Sessions,
            SignSheets,
            CallLogs,
            SeitLogs,
            Goals,
            ProgressHelper,
            StudentTeam,
            SupportTeam,
            EmpProfile,
            Students,
            Holidays,
            Absences,
            Sites,
            IndirectServices,
            IndirectServiceOptions,
            OtherActivities,
            OtherActivitiesBank,
            Schedule,
            SignerContacts,
            SiteSignerContacts,
            SignatureRequests,
            MakeupsSchedule,
            ServiceLocations,
        }

        /// <summary>
        /// Initial data loading.
        /// This method is called once the app has started.
        /// </summary>
        /// <returns></returns>
        public async Task LoadData()
        {
            // Every task is started before any is awaited, so the loads run at the same time.
            // WhenAll rethrows if LoadOtherActivitiesBank or LoadEmpProfile fails, since only
            // those two have no catch of their own.
            var tasks = new List<Task>();
            tasks.Add(LoadDataItem<Holiday>(GalbeliaService.Instance.GetHoldiays));

            tasks.Add(LoadProgressHelper());
            tasks.Add(LoadOtherActivitiesBank());

            // Per-user tables and the employee profile are loaded only for a signed-in user;
            // holidays, templates, the activities bank, reject reasons and locations load either
            // way.
            if (Settings.LoggedIn)
            {
                tasks.Add(LoadDataItem<Student>(GalbeliaService.Instance.GetStudents));
                tasks.Add(LoadDataItem<StdSession>(GalbeliaService.Instance.GetSessions));
                tasks.Add(LoadDataItem<Goal>(GalbeliaService.Instance.GetGoals));
                tasks.Add(LoadDataItem<Site>(GalbeliaService.Instance.GetSites));
                tasks.Add(LoadDataItem<SignInSheet>(GalbeliaService.Instance.GetSignInSheets));
                tasks.Add(LoadDataItem<CallLog>(GalbeliaService.Instance.GetCallLogs));
                tasks.Add(LoadDataItem<SeitLog>(GalbeliaService.Instance.GetSeitLogs));
                tasks.Add(LoadDataItem<IndirectService>(GalbeliaService.Instance.GetIndirectServices));
                tasks.Add(LoadDataItem<OtherActivity>(GalbeliaService.Instance.GetOtherActivities));
                tasks.Add(LoadDataItem<Schedule>(GalbeliaService.Instance.GetSchedule));
                tasks.Add(LoadDataItem<ContactStudent>(GalbeliaService.Instance.GetSignerContacts));
                tasks.Add(LoadDataItem<RSigSite>(GalbeliaService.Instance.GetSiteSignerContacts));
                tasks.Add(LoadDataItem<SignatureRequest>(GalbeliaService.Instance.GetSignatureRequests));
                tasks.Add(LoadEmpProfile());
            }

            tasks.Add(LoadDataItem<RejectReason>(GalbeliaService.Instance.RejectReasons));
            tasks.Add(LoadServiceLocations());

            await Task.WhenAll(tasks);

            // This runs after WhenAll, so the student table read here already holds any freshly
            // loaded rows. The schedule is loaded only when some student has service type "SE",
            // and LoadMakeupsSchedule runs on this thread, waiting on the server call if the file
            // is missing.
            if (_makeupSchedule == null)
            {
                if (this.GetStudents().Any(x => x.ServiceType == "SE"))
                {
                    LoadMakeupsSchedule();
                }
            }
        }
        /// <summary>
        /// Starts the service calls at the same time and awaits them, but keeps none of their
        /// results in this class. Only LoadProgressHelper and LoadEmpProfile store anything here.
        /// </summary>
        public async Task LoadServices()
        {
            var tasks = new List<Task>();
            tasks.Add(GalbeliaService.Instance.GetHoldiays());

            tasks.Add(LoadProgressHelper());

            if (Settings.LoggedIn)
            {
                tasks.Add(GalbeliaService.Instance.GetStudents());
                tasks.Add(GalbeliaService.Instance.GetSessions());
                tasks.Add(GalbeliaService.Instance.GetGoals());
                tasks.Add(GalbeliaService.Instance.GetSites());
                tasks.Add(GalbeliaService.Instance.GetSignInSheets());
                tasks.Add(GalbeliaService.Instance.GetCallLogs());
                tasks.Add(GalbeliaService.Instance.GetSeitLogs());
                tasks.Add(GalbeliaService.Instance.GetSchedule());
                tasks.Add(LoadEmpProfile());
            }

            await Task.WhenAll(tasks);
        }

        /// <summary>
        /// Runs almost the same calls as LoadServices but in order, each awaited before the next
        /// starts, and without the schedule. Any exception stops the remaining calls and reaches
        /// the caller.
        /// </summary>
        public async Task LoadServicesOneAtATime()
        {
            await GalbeliaService.Instance.GetHoldiays();

            await LoadProgressHelper();

            if (Settings.LoggedIn)
            {
                await GalbeliaService.Instance.GetStudents();
                await GalbeliaService.Instance.GetSessions();
                await GalbeliaService.Instance.GetGoals();
                await GalbeliaService.Instance.GetSites();
                await GalbeliaService.Instance.GetSignInSheets();
                await GalbeliaService.Instance.GetCallLogs();
                await GalbeliaService.Instance.GetSeitLogs();
                await LoadEmpProfile();
            }
        }

        /**************************************** Clean and Sort data *************************************/
        public async Task ReloadItem(ItemStore.DataItems itemToReload)
        {
            switch (itemToReload)
            {
                case DataItems.Sessions:
                    // Passing the manager makes ReloadDataItem replace the manager's in-memory
                    // list as well as the table.
                    await ReloadDataItem<StdSession>(GalbeliaService.Instance.GetSessions, SessionsManager);
                    break;
                case DataItems.Students:
                    await ReloadDataItem<Student>(GalbeliaService.Instance.GetStudents);
                    break;
                case DataItems.Schedule:
                    await ReloadDataItem<Schedule>(GalbeliaService.Instance.GetSchedule);
                    break;
                case DataItems.Goals:
                    await ReloadDataItem<Goal>(GalbeliaService.Instance.GetGoals, GoalsManager);
                    break;
                case DataItems.SignSheets:
                    await ReloadDataItem<SignInSheet>(GalbeliaService.Instance.GetSignInSheets, SignInSheetManager);
                    break;
                case DataItems.CallLogs:
                    // Reading CallLogsManager builds it first if needed. The manager is emptied
                    // here and refilled from the table after the reload. If the fetch fails,
                    // ReloadDataItem keeps the old rows, so the manager ends up with the old rows
                    // again.
                    CallLogsManager.Models.Clear();
                    await ReloadDataItem<CallLog>(GalbeliaService.Instance.GetCallLogs);
                    CallLogsManager.Models.AddRange(YMDatabase.GetItems<CallLog>());
                    break;
                case DataItems.SeitLogs:
                    // Same pattern as call logs, with the Seit log table and manager.
                    SeitLogsManager.Models.Clear();
                    await ReloadDataItem<SeitLog>(GalbeliaService.Instance.GetSeitLogs);
                    SeitLogsManager.Models.AddRange(YMDatabase.GetItems<SeitLog>());
                    break;
                case DataItems.IndirectServices:
                    await ReloadDataItem<IndirectService>(GalbeliaService.Instance.GetIndirectServices, IndirectServicesManager);
                    break;
                case DataItems.OtherActivities:
                    await ReloadDataItem<OtherActivity>(GalbeliaService.Instance.GetOtherActivities, OtherActivitiesManager);
                    break;
                case DataItems.OtherActivitiesBank:
                    // The field takes whatever the service returns, and the same value is passed
                    // to OtherActivitiesBank.Save.
                    _otherAcivitiesBank = await GalbeliaService.Instance.GetOtherActivitiesBank();
                    OtherActivitiesBank.Save(_otherAcivitiesBank);
                    break;
                case DataItems.Sites:
                    await ReloadDataItem<Site>(GalbeliaService.Instance.GetSites);
                    break;
                case DataItems.ProgressHelper:
                    var progressHelper = await GalbeliaService.Instance.GetProgressTemplates();
                    // A null answer keeps the templates in memory and on disk.
                    if (progressHelper.ProgressTemplates != null)
                    {
                        _progressHelper = progressHelper;
                        _progressHelper.Save();
                    }
                    break;
                case DataItems.Holidays:
                    // LoadDataItem fetches only into an empty table, so clearing first is what
                    // forces a new fetch. If the fetch fails, the table stays empty. The three
                    // cases below work the same way.
                    YMDatabase.ClearTable<Holiday>();
                    await this.LoadDataItem<Holiday>(GalbeliaService.Instance.GetHoldiays);
                    break;
                case DataItems.SignerContacts:
                    YMDatabase.ClearTable<ContactStudent>();
                    await this.LoadDataItem<ContactStudent>(GalbeliaService.Instance.GetSignerContacts);
                    break;
                case DataItems.SiteSignerContacts:
                    YMDatabase.ClearTable<RSigSite>();
                    await this.LoadDataItem<RSigSite>(GalbeliaService.Instance.GetSiteSignerContacts);
                    break;
                case DataItems.SignatureRequests:
                    YMDatabase.ClearTable<SignatureRequest>();
                    await this.LoadDataItem<SignatureRequest>(GalbeliaService.Instance.GetSignatureRequests);
                    break;
                case DataItems.MakeupsSchedule:
                    // The field is overwritten even when the service returns null. The file is
                    // written only for a non-null result, so the last saved schedule stays on disk
                    // for LoadMakeupsSchedule to find.
                    _makeupSchedule = await GalbeliaService.Instance.GetMakeupDatesAllowed();
                    if (_makeupSchedule != null)
                    {
                        SaveItemToDisk(PathToDisk(makeupsScheduleFileName), _makeupSchedule);
                    }
                    break;
                case DataItems.ServiceLocations:
                    // Same as the makeup case: a null result clears the field but leaves the saved
                    // file alone.
                    _serviceLocations = await GalbeliaService.Instance.GetServiceLocations();
                    if (_serviceLocations != null)
                    {
                        SaveItemToDisk(PathToDisk(serviceLocationsFileName), _serviceLocations);
                    }
                    break;
            }
        }

        /**************************************** Data Processing *************************************/
        public void ClearData()
        {
            // Holiday and RejectReason tables are not cleared, and the JSON files and the cached
            // template, bank, location and makeup fields are kept.
            YMDatabase.ClearTable<Student>();
            YMDatabase.ClearTable<StdSession>();
            YMDatabase.ClearTable<Goal>();
            YMDatabase.ClearTable<Site>();
            YMDatabase.ClearTable<SignInSheet>();
            YMDatabase.ClearTable<CallLog>();
            YMDatabase.ClearTable<SeitLog>();
            YMDatabase.ClearTable<IndirectService>();
            YMDatabase.ClearTable<OtherActivity>();
            YMDatabase.ClearTable<Schedule>();
            YMDatabase.ClearTable<ContactStudent>();
            YMDatabase.ClearTable<RSigSite>();
            YMDatabase.ClearTable<SignatureRequest>();

            // With the fields null, the next read of each manager property builds a new manager
            // from the tables just emptied.
            _sessionsManager = null;
            _goalsManager = null;
            _signInSheetManager = null;
            _calLogsManager = null;
            _seitLogsManager = null;
            _indirectServicesManager = null;
            _otherActivitiesManager = null;

            // The employee profile and IEP status are cleared as well, so the next user does not
            // see them.
            EmployeeProfile.Clear();
            IEPStatusManager.Instance.Clear();
        }

        public Dictionary<string, string[]> GetAbsenceReasons() => this._absentReasons;
        
        /// <summary>
        /// Each of these getters reads the whole table again and returns a new array on every call.
        /// </summary>
        public Holiday[] GetHolidays() => YMDatabase.GetItems<Holiday>().ToArray();
        public ContactStudent[] GetSignerContacts() => YMDatabase.GetItems<ContactStudent>().ToArray();
        public RSigSite[] GetSiteSignerContacts() => YMDatabase.GetItems<RSigSite>().ToArray();
        public SignatureRequest[] GetSignatureRequests() => YMDatabase.GetItems<SignatureRequest>().ToArray();
        public Student[] GetStudents() => YMDatabase.GetItems<Student>().ToArray();
        /// <summary>
        /// Writes the given student back to the local table.
        /// </summary>
        public void UpdateStudent(Student stud) => YMDatabase.SaveItem(stud);
        /// <summary>
        /// Checks the date of the latest IEP on the server before fetching the full record, so a
        /// current local copy costs only the date call. If the server date is the same as or
        /// earlier than the local IepDate, the local record is returned.
        /// </summary>
        public async Task<StudentIEP> GetStudentIEP(string stdID)
        {
            // New records are written into this dictionary before StudentIEP.SaveData is called.
            var iepData = StudentIEP.GetIEPDataDictionary();
            if (iepData.ContainsKey(stdID))
            {
                StudentIEP iepStudData = iepData[stdID];
                // This call has no catch here, so a failure to get the date reaches the caller.
                DateTime lastIEPOnServer = await GalbeliaService.Instance.GetIEPDate(stdID);
                //returns local IEP if local item is up to date
                if (lastIEPOnServer <= iepStudData.IepDate)
                    return iepStudData;
                //updates local iep with the item from server and return it. If getting the item from server failed then return the data we have.
                StudentIEP studentIEPFromServer = await GalbeliaService.Instance.GetStudentIEP(stdID);
                if (studentIEPFromServer == null) return iepStudData;
                iepData[stdID] = studentIEPFromServer;
                StudentIEP.SaveData();
                return studentIEPFromServer;
            }
            else
            {
                // With no local entry, the server record is stored and saved, or null is returned
                // when the server has none.
                StudentIEP studentIEPFromServer = await GalbeliaService.Instance.GetStudentIEP(stdID);
                //if no local value but value from server is null then there is no IEP
                if (studentIEPFromServer == null) return null;
                iepData[stdID] = studentIEPFromServer;
                StudentIEP.SaveData();
                return studentIEPFromServer;
            }
        }
        
        //sites for the user
        public Site[] Sites => YMDatabase.GetItems<Site>().ToArray();
        /// <summary>
        /// Read from the table on every access, like the getters above.
        /// </summary>
        public Schedule[] Schedules => YMDatabase.GetItems<Schedule>().ToArray();
        /// <summary>
        /// Backed by the Lazy field, so only the first access reads the table.
        /// </summary>
        public RejectReason[] RejectReasons => this._rejectReasons.Value;
        #region Dictionaries for faster usage
        /// <summary>
        /// Built on first read and filled with every stored session; later reads return the same
        /// manager until ClearData or a reload changes it.
        /// </summary>
        public SessionsManager SessionsManager
        {
            get
            {
                if (this._sessionsManager != null) return this._sessionsManager;
                this._sessionsManager = new SessionsManager(true, false);
                this._sessionsManager.Models.AddRange(YMDatabase.GetItems<StdSession>());
                return this._sessionsManager;
            }
        }
        public SignInSheetManager SignInSheetManager
        {
            get
            {
                if (this._signInSheetManager != null) return this._signInSheetManager;
                // Same build-once pattern as SessionsManager, for sign-in sheets.
                this._signInSheetManager = new SignInSheetManager(true, false);
                this._signInSheetManager.Models.AddRange(YMDatabase.GetItems<SignInSheet>());
                return this._signInSheetManager;
            }
        }
        public LogsManager CallLogsManager
        {
            get
            {
                if (this._calLogsManager != null) return this._calLogsManager;
                // Call logs and Seit logs share the LogsManager class and are told apart by the
                // log type constant passed in.
                this._calLogsManager = new LogsManager(true, LogRecord.CallLogType, false);
                this._calLogsManager.Models.AddRange(YMDatabase.GetItems<CallLog>());
                return this._calLogsManager;
            }
        }
        public LogsManager SeitLogsManager
        {
            get
            {
                if (this._seitLogsManager != null) return this._seitLogsManager;
                // The Seit log counterpart of CallLogsManager, built from the Seit log table.
                this._seitLogsManager = new LogsManager(true, LogRecord.SeitLogType, false);
                this._seitLogsManager.Models.AddRange(YMDatabase.GetItems<SeitLog>());
                return this._seitLogsManager;
            }
        }
        public IndirectServicesManager IndirectServicesManager
        {
            get
            {
                if (this._indirectServicesManager != null) return this._indirectServicesManager;
                // Same build-once pattern, for indirect services.
                this._indirectServicesManager = new IndirectServicesManager(true, false);
                this._indirectServicesManager.Models.AddRange(YMDatabase.GetItems<IndirectService>());
                return this._indirectServicesManager;
            }
        }
        public OtherActivitiesManager OtherActivitiesManager
        {
            get
            {
                if (this._otherActivitiesManager != null) return this._otherActivitiesManager;
                // Same build-once pattern, for other activities.
                this._otherActivitiesManager = new OtherActivitiesManager(true, false);
                this._otherActivitiesManager.Models.AddRange(YMDatabase.GetItems<OtherActivity>());
                return this._otherActivitiesManager;
            }
        }
        public GoalsManager GoalsManager
        {
            get
            {
                if (this._goalsManager != null) return this._goalsManager;
                // GoalsManager is built with saveToDisk: true only, while the other managers take
                // two flags.
                this._goalsManager = new GoalsManager(saveToDisk: true);
                this._goalsManager.Models.AddRange(YMDatabase.GetItems<Goal>());
                return this._goalsManager;
            }
        }
        
        public ProgressHelper ProgressHelper
        {
            // The first read may block the calling thread on the server call, which runs off the caller's
            // context so a read on the UI thread does not wait on itself.
            get
            {
                // Tries the field, then the saved templates, then the server, and saves a server
                // result so the next start finds it on disk.
                if (this._progressHelper != null) return this._progressHelper;
                this._progressHelper = ProgressHelper.Load();
                if (this._progressHelper != null) return this._progressHelper;
                this._progressHelper = Task.Run(GalbeliaService.Instance.GetProgressTemplates).Result;  // this should happen only once every login
                this._progressHelper.Save();
                return this._progressHelper;
            }
        }
        /// <summary>
        /// Same memory, then disk, then server order as ProgressHelper, but here .Result is called
        /// on the caller's own thread rather than inside Task.Run.
        /// </summary>
        public Dictionary<string, OtherActivitiesBank> OtherActivityBank
        {
            get
            {
                if (this._otherAcivitiesBank != null) return this._otherAcivitiesBank;
                this._otherAcivitiesBank = OtherActivitiesBank.Load();
                if (this._otherAcivitiesBank != null) return this._otherAcivitiesBank;
                // A server result is saved right away, so later reads after a restart take the
                // disk branch.
                this._otherAcivitiesBank = GalbeliaService.Instance.GetOtherActivitiesBank().Result;    // this should happen only once every login
                OtherActivitiesBank.Save(this._otherAcivitiesBank);
                return this._otherAcivitiesBank;
            }
        }

        /// <summary>
        /// Returns the field as it is right now. When it is null, a background load starts and this
        /// read still returns null; a later read sees the value once that load has assigned it.
        /// </summary>
        public Dictionary<int, string[]> ServiceLocations
        {
            get
            {
                if (this._serviceLocations == null)
                {
                    Task.Run(async () => await LoadServiceLocations());
                }
                return this._serviceLocations;
            }
        }

        /// <summary>
        /// Same pattern as ServiceLocations: the first read may return null while the background
        /// load runs.
        /// </summary>
        public Dictionary<string, int> MakeupsSchedule
        {
            get
            {
                if (this._makeupSchedule == null)
                {
                    Task.Run(() => LoadMakeupsSchedule());
                }
                return this._makeupSchedule;
            }
        }
        #endregion
        /// <summary>
        /// Reads the saved file first and calls the server only when the file is missing or holds
        /// null, waiting on the call synchronously. Any non-null result is written back to the
        /// file, even one just read from it.
        /// </summary>
        private void LoadMakeupsSchedule()
        {
            try
            {
                var path = PathToDisk(makeupsScheduleFileName);
                _makeupSchedule = LoadItemFromDisk<Dictionary<string, int>>(path);
                if (_makeupSchedule == null)
                {
                    _makeupSchedule = GalbeliaService.Instance.GetMakeupDatesAllowed().Result;
                }
                if (_makeupSchedule != null)
                {
                    SaveItemToDisk(path, _makeupSchedule);
                }
            }
            catch(AggregateException exc)
            {
                //no internet connection and no records found.
            }
            catch (Exception exc)
            {
                //generic error, just ignore it
            }
        }

        /// <summary>
        /// Same disk-then-server steps as LoadMakeupsSchedule, but the server call is awaited
        /// instead of blocked on.
        /// </summary>
        private async Task LoadServiceLocations()
        {
            try
            {
                var path = PathToDisk(serviceLocationsFileName);
                _serviceLocations = LoadItemFromDisk<Dictionary<int, string[]>>(path);
                if (_serviceLocations == null)
                {
                    _serviceLocations = await GalbeliaService.Instance.GetServiceLocations();
                }
                if (_serviceLocations != null)
                {
                    SaveItemToDisk(path, _serviceLocations);
                }
            }
            catch (AggregateException exc)
            {
                //no internet connection and no records found.
            }
            catch (Exception exc)
            {
                //generic error, just ignore it
            }
        }

        /// <summary>
        /// Reads the saved profile on every access and keeps nothing in a field. If the server
        /// returns null, emp.Save throws, the catch handles it, and the getter returns null.
        /// </summary>
        public EmployeeProfile EmpProFile
        {
            get
            {
                EmployeeProfile emp = EmployeeProfile.Load();
                if (emp != null)
                    return emp;

                try
                {
                    // Blocks the calling thread until the service answers.
                    emp = GalbeliaService.Instance.GetEmployeeProfile().Result;
                    emp.Save();
                    return emp;
                }
                catch (Exception exe)
                {
                    //we have an error getting data from database
                    return null;
                }
            }
        }

        #region GetSessions

        /// <summary>
        /// Like the other table getters, returns a fresh array of all stored sessions.
        /// </summary>
        public StdSession[] GetSessions() => YMDatabase.GetItems<StdSession>().ToArray();

        #endregion


        /// <summary>
        /// Fetches only when no profile is stored, and saves only a non-null result, so a later
        /// call retries after an empty answer.
        /// </summary>
        private async Task LoadEmpProfile()
        {
            if (!BelneLin.BL.Models.EmployeeProfile.Exists())
            {
                var data = await GalbeliaService.Instance.GetEmployeeProfile();
                if (data != null)
                    data.Save();
            }
        }
        /// <summary>
        /// Same exists-then-fetch rule as LoadEmpProfile, for the activities bank.
        /// </summary>
        private async Task LoadOtherActivitiesBank()
        {
            if (!OtherActivitiesBank.Exists())
            {
                var data = await GalbeliaService.Instance.GetOtherActivitiesBank();
                if (data != null)
                    OtherActivitiesBank.Save(data);
            }
        }

        /// <summary>
        /// Does any work only when both the field is null and ProgressHelper.Exists is false;
        /// otherwise it leaves the field untouched. Errors are written to the console and not
        /// rethrown, so LoadData's WhenAll does not fail because of them.
        /// </summary>
        private async Task LoadProgressHelper()
        {
            try
            {
                if (this._progressHelper == null && !ProgressHelper.Exists())
                {
                    _progressHelper = ProgressHelper.Load();

                    if (this._progressHelper != null) return;

                    _progressHelper = await GalbeliaService.Instance.GetProgressTemplates();
                    _progressHelper.Save();
                }
            }
            catch(Exception exe)
            {
                Console.WriteLine(exe.Message);
            }
        }

        /// <summary>
        /// The service is not called when the table already has any rows, and an empty result is
        /// not saved. Errors are reported with the employee id, the action and the type name, then
        /// swallowed, so one failing type does not stop the other loads in LoadData.
        /// </summary>
        private async Task LoadDataItem<T>(Func<Task<YMModelBase[]>> serviceMethodFunc) where T : YMModelBase, new()
        {
            try
            {
                if (!YMDatabase.HasData<T>())
                {
                    var items = await serviceMethodFunc();
                    if (items.Length > 0)
                    {
                        YMDatabase.SaveItems(items);
                    }
                }
            }
            catch (Exception exc)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exc,
                    new Dictionary<string, string>()
                    {
                        { "UserID", Settings.EmpID.ToString() },
                        { "Action", "Loading item" },
                        { "Item", typeof(T).Name }
                    });
                return;
            }
        }

        /// <summary>
        /// The fetch runs before the table is cleared, so a failed fetch leaves the old rows in
        /// place.
        /// </summary>
        private async Task ReloadDataItem<T>(Func<Task<YMModelBase[]>> serviceMethodFunc, YMBaseModelManager<T> manager = null) where T : YMModelBase, new()
        {
            try
            {
                var items = await serviceMethodFunc();

                YMDatabase.ClearTable<T>();
                YMDatabase.SaveItems(items);

                if (manager != null)
                {
                    manager.Models.Clear();
                    // Array covariance makes this cast work when the service built a T[], for
                    // example a StdSession[] returned as YMModelBase[]. If the array's runtime
                    // type is YMModelBase[], the cast gives null and the manager stays empty after
                    // the Clear above.
                    var typedItems = items as IEnumerable<T>;
                    if (typedItems != null)
                    {
                        manager.Models.AddRange(typedItems);
                    }
                }
            }
            catch (Exception exc)
            {
                // Reported the same way as a failed first load, but tagged as a re-load.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exc,
                    new Dictionary<string, string>()
                    {
                        { "UserID", Settings.EmpID.ToString() },
                        { "Action", "Re-loading item" },
                        { "Item", typeof(T).Name }
                    });
            }
        }

        /// <summary>
        /// For example, "makeupsSchedule.json" becomes that file name inside the user's documents
        /// folder.
        /// </summary>
        private string PathToDisk(string fileName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), fileName);
        }

        /// <summary>
        /// Returns default(T), which is null for the dictionary types used here, when the file is
        /// missing; a file holding JSON null also gives null. A parse error is thrown to the
        /// caller, whose catch handles it.
        /// </summary>
        private T LoadItemFromDisk<T>(string path) where T : new()
        {
            if (File.Exists(path))
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    var data = reader.ReadToEnd();
                    return JsonConvert.DeserializeObject<T>(data);
                }
            }

            return default(T);
        }

        /// <summary>
        /// Opening with append false replaces the whole file. WriteLine adds a trailing newline,
        /// which the JSON reader ignores on the next load.
        /// </summary>
        private void SaveItemToDisk<T>(string path, T item)
        {
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                writer.WriteLine(JsonConvert.SerializeObject(item));
            }
        }
    }
}
