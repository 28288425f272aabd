/*
 * Holds one shared invoicing session for a billing month and calls the billing web API on its
 * behalf. Each Fetch or Get method posts to a named action through GalbeliaService and stores the
 * reply in a field, which screens then read through the matching property, so a fetch must finish
 * before its property is read. The month set by ProcessStudents(DateTime) is sent as
 * _invoicingMonth by most later calls. GetInvoiceData records the student that SignInvoice then
 * signs for. Session lists are loaded into two lazily built managers instead of being kept here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using BelneLin.Data;
using BelneLin.Helpers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace BelneLin.BL.Managers
{
    public class InvoiceManager
    {
        private const string MobileServicesUrl = "https://www.billing.example/Billing/api/MobileSPED/";
        private const string IEPStatusUrl = "https://www.billing.example/Billing/api/IEPStatus/";

        /// <summary>
        /// The constructor is private, so this static instance is the only one and every page
        /// shares its state.
        /// </summary>
        private static readonly InvoiceManager instance = new InvoiceManager();
        public static InvoiceManager Instance => instance;

        public int IndexOfStudentToRefresh { get; set; }

        private string month;
        private string year;

        private InvoiceStudent _curStudent;
        private InvoiceStudent[] _invoiceStudents;
        private string[] _studentsWithNotServicingReasons;
        private InvoicePWErr[][] _PWErrs;
        private InvoiceSignSheetErr[] _signSheetErrs;
        private PickerOption[] _nonMakeupJustifications;

        /// <summary>
        /// Stays null until GetBillingDateForMonth runs, so reading BillingDate before that throws
        /// a NullReferenceException.
        /// </summary>
        private Lazy<BillingDate> BillingDateInfo;

        private DateTime _invoicingMonth;

        /// <summary>
        /// Neither manager is built until its property is first read; FetchSessions fills their
        /// Models lists.
        /// </summary>
        private readonly Lazy<SessionsManager> _sessionsManager = new Lazy<SessionsManager>(() => new SessionsManager(false, true));
        private readonly Lazy<IndirectServicesManager> _indirectSessionsManager = new Lazy<IndirectServicesManager>(() => new IndirectServicesManager(false, true));

        private InvoiceManager()
        {
        }

        /*
         Attributes
         */

        public InvoiceStudent[] InvoiceStudents
        {
            get => _invoiceStudents;
            set => _invoiceStudents = value;
        }

        public DateTime InvoicingMonth => _invoicingMonth;

        public BillingDate BillingDate => BillingDateInfo.Value;
        public string[] StudentsWithNotServingReasons => _studentsWithNotServicingReasons;
        public SessionsManager SessionsManager => _sessionsManager.Value;
        public IndirectServicesManager IndirectSessionsManager => _indirectSessionsManager.Value;
        public InvoicePWErr[][] PWErrs
        {
            get => _PWErrs;
            set => _PWErrs = value;
        }
        public Invoice Invoice { get; set; }
        public string InvoiceMsg { get; set; }
        public InvoiceSession[] InvoiceSessions { get; set; }
        public InvoiceSignSheetErr[] SignSheetErrs
        {
            get => _signSheetErrs;
            set => _signSheetErrs = value;
        }
        public bool RefreshStudentRow { get; set; }
        public bool RefreshPWRow { get; set; }
        public bool RefreshSignSheetRows { get; set; }
        public bool Reprocess { get; set; }
        public int RowToRefresh { get; set; }
        public int SignSheetRowToRefresh { get; set; }
        public Tuple<int, int> PWErrorToRefresh { get; set; }
        public int UnitsDone { get; set;  }

        /*
         Methods
         */
        public async Task<bool> ProcessStudents()
        {
            // Processes the month already stored again. The inner result is discarded, so this
            // overload returns true whenever the call completes without throwing.
            await ProcessStudents(InvoicingMonth);
            return true;
        }

        public async Task<bool> ProcessStudents(DateTime billingMonth)
        {
            // Stored before the request, so later calls use this month even if processing reports
            // failure.
            _invoicingMonth = billingMonth;
            JObject response = await GalbeliaService.Instance.PostData<JObject>(MobileServicesUrl, "ProcessInvoicesStudents", new { billingMonth, udid = "" }, true);
            (string, string) result = (response["status"].ToString(), response["msg"].ToString());
            // True only for an exact, case-sensitive status of Success.
            return result.Item1 == "Success";
        }

        public async Task<bool> GetBillingDateForMonth()
        {
            // The anonymous object's member is named InvoicingMonth, so that is the key the server
            // receives; renaming the property changes the request.
            var result = await GalbeliaService.Instance.PostData<BillingDate>(MobileServicesUrl, "BillingDateForMonth", new { InvoicingMonth }, true);
            // The reply has already been fetched, so the Lazy only hands back that stored value;
            // each call replaces the wrapper with the newest reply.
            BillingDateInfo = new Lazy<BillingDate>(() => result);
            return true;
        }

        public async Task<PickerOption[]> GetNonMakeupJustifcations()
        {
            // Cached after the first fetch for the life of the singleton; a null reply leaves the
            // cache empty, so the next call asks the server again.
            if (_nonMakeupJustifications != null)
            {
                return _nonMakeupJustifications;
            }

            _nonMakeupJustifications = await GalbeliaService.Instance.PostData<PickerOption[]>(MobileServicesUrl, "GetNonMakeupJustifications", new { }, true);

            return _nonMakeupJustifications;
        }

        public async Task<bool> SaveNonMakeupJustification(string sessionID, string justification, bool makeupIntended, bool makeupEligible)
        {
            var status = await GalbeliaService.Instance.PostData<string>(MobileServicesUrl, "SaveNonMakeupJustification", new { sessionID, justification, makeupIntended, makeupEligible }, true);
            return status == "Success";
        }

        public async Task<bool> FetchStudents()
        {
            // The payload key is the field name _invoicingMonth, and WebID comes from Settings;
            // the returned array replaces the previous list wholesale.
            _invoiceStudents = await GalbeliaService.Instance.PostData<InvoiceStudent[]>(MobileServicesUrl, "InvoiceStudents", new { _invoicingMonth, Settings.WebID, month = "", year = "" }, true);
            return true;
        }

        public async Task<bool> FetchStudentsWithNotNotServicingReasons()
        {
            DateTime date = InvoicingMonth;
            // Builds the last day of the invoicing month with DaysInMonth, so a 30-day month gives
            // day 30 and a leap-year February gives day 29; ToShortDateString formats it in the
            // current culture.
            string dateString = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month)).ToShortDateString();
            _studentsWithNotServicingReasons = await GalbeliaService.Instance.PostData<string[]>(IEPStatusUrl, "StudentsWithNotServicedReason", new { date, dateString }, true);
            return true;
        }

        public async Task<bool> FetchSessions(string stdID, string serviceType)
        {
            var args = new { _invoicingMonth, stdID, serviceType };
            // Any serviceType containing the ordinal, case-sensitive substring RC is treated as
            // indirect and loads IndirectService records; all others load StdSession records.
            if (serviceType.Contains("RC"))
            {
                IndirectService[] results = await GalbeliaService.Instance.PostData<IndirectService[]>(MobileServicesUrl, "InvoiceIndirectSessions", args, true);
                // Clearing first means the manager holds only this student's sessions, and an
                // empty reply leaves it empty instead of showing the previous student's list.
                IndirectSessionsManager.Models.Clear();
                if (results.Length > 0)
                {
                    IndirectSessionsManager.Models.AddRange(results);
                }
            }
            else
            {
                StdSession[] results = await GalbeliaService.Instance.PostData<StdSession[]>(MobileServicesUrl, "InvoiceSessions", args, true);
                SessionsManager.Models.Clear();
                if (results.Length > 0)
                {
                    SessionsManager.Models.AddRange(results);
                }
            }

            return true;
        }

        public async Task<bool> FetchPWErrors(string stdID, string serviceType)
        {
            var args = new { _invoicingMonth, stdID, serviceType };
            // Replaces the whole jagged array of errors with the server's reply for this student
            // and service type.
            PWErrs = await GalbeliaService.Instance.PostData<InvoicePWErr[][]>(MobileServicesUrl, "InvoicePWErrors", args, true);
            return true;
        }

        public async Task<bool> FetchSignSheetErrors()
        {
            SignSheetErrs = await GalbeliaService.Instance.PostData<InvoiceSignSheetErr[]>(MobileServicesUrl, "InvoiceSignSheetErrors", new { _invoicingMonth }, true);
            return true;
        }

        public async Task<string> FinalizeStudent(string stdID, string serviceType, string sName)
        {
            // Sends the date as a short date string in the current culture, with Settings.WebID as
            // udid and the month and year fields.
            var args = new { month, year, datex = InvoicingMonth.ToShortDateString(), stdID, serviceType, sname = sName, udid = Settings.WebID };
            return await GalbeliaService.Instance.PostData<string>(MobileServicesUrl, "FinalizeStudent", args, true);
        }

        public async Task<bool> GetInvoiceData(InvoiceStudent student)
        {
            // SignInvoice reads this student's ID and service type, so GetInvoiceData must run
            // before it.
            _curStudent = student; //need to save current student
            var args = new { _invoicingMonth, stdID = student.ID, serviceType = student.ServiceType };
            
            JObject res = await GalbeliaService.Instance.PostData<JObject>(MobileServicesUrl, "GetInvoiceData", args, true);

            // Each of the Invoice, InvoiceMsg and Sessions keys in the reply is converted into its
            // own property, replacing the previous student's data.
            Invoice = res["Invoice"].ToObject<Invoice>();
            InvoiceMsg = res["InvoiceMsg"].ToObject<string>();
            InvoiceSessions = res["Sessions"].ToObject<InvoiceSession[]>();

            return true;
        }

        public async Task<Tuple<bool, string>> SignInvoice(string sig)
        {
            // The signature is sent with the month and the student saved by GetInvoiceData, not
            // with a student passed in.
            var args = new { _invoicingMonth, ID = _curStudent.ID, serviceType = _curStudent.ServiceType, sig };

            JObject res = await GalbeliaService.Instance.PostData<JObject>(MobileServicesUrl, "SignInvoice", args, true);
            // On failure the second item carries the server's msg text; on success it is an empty
            // string.
            if (res["status"].ToString() == "Success")
            {
                return Tuple.Create(true, "");
            } 
            else
            {
                return Tuple.Create(false, res["msg"].ToString());
            }
        }
    }
}
