/*
 * Wraps the app's calls to one remote billing backend, on one shared instance, using two
 * transports. The WebClient helpers post JSON with app headers and read a wrapper object whose d
 * member holds the payload, which is often JSON text parsed a second time. PostData and
 * PostFormData go through HttpClient and add a bearer token from Settings. On a 401, PostData
 * refreshes the token once and repeats the call, and raises UnauthorizedResponse if it still
 * fails. Authenticate stores the tokens and GetInitData stores the WebID that token-flagged
 * WebClient calls send, so those two run before the rest; every URL passes through ServerUri,
 * which can move it to another host.
 */
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BelneLin.BL.Contracts;
using BelneLin.BL.Models;
using BelneLin.Helpers;

namespace BelneLin.Data
{
    /// <summary>
    /// Holds no per-request state: each call builds its own WebClient or HttpClient and reads
    /// credentials and identifiers from Settings at call time, so changes made by Authenticate,
    /// RefreshToken or GetInitData reach the next request.
    /// </summary>
    public class GalbeliaService
    {
        /// <summary>
        /// Root for the WebClient helpers; callers append a path that starts with a slash, such as
        /// "/getCallLogs".
        /// </summary>
        private const string ServiceURL = "https://www.service-host.example/Billing/Mobile/iMobileTest.asmx";
        private const string RSigServiceURL = "https://www.service-host.example/Billing/Mobile/RSig/RSignSrvc.asmx";
        private const string SubOfferURL = "https://www.service-host.example/sessionSubstitution/api/substituteOffer";
        private const string AuthPath = "https://www.service-host.example/Auth/";
        public const string IEPStatusURL = "https://www.service-host.example/Billing/api/IEPStatus/";
        /// <summary>
        /// Root for PostData calls; it ends with a slash, so bare fragments like "Sessions" are
        /// appended straight after it.
        /// </summary>
        public const string SPEDServiceURL = "https://www.service-host.example/Billing/api/MobileSPED/";
        public const string SignerContactsPath = "https://www.service-host.example/billing/api/SigContacts";


        public const string ProfileURL = "https://www.service-host.example/billing/api/Profile/";

        // This API uses a hard-coded client secret.  We are thinking of alternatives, but this is a low security API
        // exposed to the public.  The idea is for our API to only be hittable by mobile apps that we have written.
        // It is essentially a passphrase.
        private const string ClientSecret = "YOUR_CLIENT_SECRET";
        /// <summary>
        /// Sent alongside ClientSecret in both the password grant in Authenticate and the refresh
        /// grant in RefreshToken.
        /// </summary>
        private const string ClientID = "2";

        /// <summary>
        /// Built once by the static constructor and handed out through Instance.
        /// </summary>
        private static readonly GalbeliaService instance;

        private int _appBuildNumber;
        /// <summary>
        /// Raised by PostData only when a 401 is final: either the retry after a token refresh also
        /// got 401, or the caller passed retry as false.
        /// </summary>
        public event Action UnauthorizedResponse;

        /// <summary>
        /// Stays null until SetConnectionManager is called; IsConnected then reports true.
        /// </summary>
        private IConnectionManager _connectionManager;

        /// <summary>
        /// A static constructor runs before the first use of the type, so Instance is ready at its
        /// first read.
        /// </summary>
        static GalbeliaService()
        {
            instance = new GalbeliaService();
        }

        private string _appVersion = "";
        private string _appUserAgentString = "";
        /// <summary>
        /// Builds the service and sets process-wide Json.NET defaults.
        /// </summary>
        public GalbeliaService()
        {
            // JsonConvert.DefaultSettings is global: every later JsonConvert call without explicit
            // settings, in this class or elsewhere, converts parsed DateTimes to local time. Each
            // new instance sets it again.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local };
        }

        public static GalbeliaService Instance => instance;

        public void SetConnectionManager(IConnectionManager connectionManager)
        {
            _connectionManager = connectionManager;
        }
        public void SetAppVerionString(string version)
        {
            _appVersion = version;
        }
        /// <summary>
        /// This string goes into the UserAgent header of WebClient calls and into the UserAgent and
        /// AppUserAgent headers of HttpClient calls.
        /// </summary>
        public void SetAppUserAgentString(string userString)
        {
            _appUserAgentString = userString;
        }
        public void SetAppBuildNumber(int buildNumber)
        {
            _appBuildNumber = buildNumber;
        }

        /// <summary>
        /// Passing null as the body makes PostData send an empty string. Any failure becomes
        /// ("Error", message), including a null response after a final 401, whose indexing throws
        /// inside the try.
        /// </summary>
        public async Task<(string status, string msg)> CheckForUpdate(bool manual = false)
        {
            try
            {
                // The response must be a JSON object with status and msg fields; a missing field
                // throws and is turned into the Error tuple.
                var response = await PostData<JObject>(SPEDServiceURL, "CheckForUpdate", null, true);

                return (response["status"].ToString(), response["msg"].ToString());
            }
            catch (Exception ex)
            {
                return ("Error", ex.Message);
            }
        }

        public async Task<YMModelBase[]> GetHoldiays()
        {
            // The Holiday[] result is returned as YMModelBase[] through array covariance; most
            // getters here do the same with their own model type.
            return await PostData<Holiday[]>(SPEDServiceURL, "Holidays", new { }, true);
        }

        public async Task<Dictionary<string, int>> GetMakeupDatesAllowed()
        {
            return await PostData<Dictionary<string, int>>(SPEDServiceURL, "MakeupDatesAllowed", new { }, true);
        }

        public async Task<YMModelBase[]> GetSessions()
        {
            return await PostData<StdSession[]>(SPEDServiceURL, "Sessions", new { }, true);
        }
        public async Task<YMModelBase[]> GetSignerContacts()
        {
            return await PostData<ContactStudent[]>(SPEDServiceURL, "SignerContacts", new { }, true);
        }
        public async Task<YMModelBase[]> GetSiteSignerContacts()
        {
            return await PostData<RSigSite[]>(SPEDServiceURL, "SiteSignerContacts", new { }, true);
        }

        public async Task<YMModelBase[]> GetSignatureRequests()
        {
            return await PostData<SignatureRequest[]>(SPEDServiceURL, "OpenSignatureRequests", new { }, true);
        }
        public async Task<YMModelBase[]> GetSignInSheets()
        {
            return await PostData<SignInSheet[]>(SPEDServiceURL, "SignSheets", new { }, true);
        }

        public async Task<YMModelBase[]> GetCallLogs()
        {
            return await GetItem<CallLog[]>(ServiceURL + "/getCallLogs", true);
        }

        public async Task<YMModelBase[]> GetSeitLogs()
        {
            return await GetItem<SeitLog[]>(ServiceURL + "/getSeitLogs", true);
        }
        public async Task<YMModelBase[]> GetStudents()
        {
            // Passing retry as false means a 401 skips the token refresh: UnauthorizedResponse
            // fires at once and the result is null.
            return await PostData<Student[]>(SPEDServiceURL, "Students", new { }, false);
        }

        public async Task<Certification[]> Certifications()
        {
            return await PostData<Certification[]>(SPEDServiceURL, "Certifications", new { }, false);
        }

        public async Task<Alert[]> GetAlerts()
        {
            return await PostData<Alert[]>(SPEDServiceURL, "Alerts", new { }, false);
        }

        public async Task<ReqDoc[]> ReqDocs()
        {
            return await PostData<ReqDoc[]>(SPEDServiceURL, "ReqDocs", new { }, false);
        }

        public async Task<SupportStaff[]> SupportStaff()
        {
            return await PostData<SupportStaff[]>(SPEDServiceURL, "SupportStaff", new { }, false);
        }

        public async Task<YMModelBase[]> GetGoals()
        {
            return await PostData<Goal[]>(SPEDServiceURL, "Goals", new { }, true);
        }
        public async Task<YMModelBase[]> GetSites()
        {
            return await PostData<Site[]>(SPEDServiceURL, "Sites", new { }, true);
        }
        public async Task<YMModelBase[]> GetSchedule()
        {
            return await PostData<Schedule[]>(SPEDServiceURL, "GetSchedule", new { }, true);
        }
        /// <summary>
        /// Returns null only when PostData returned null, which happens on an unrecovered 401 or a
        /// literal JSON null body. Otherwise both arrays come from one response object.
        /// </summary>
        public async Task<(Schedule[], Student[])?> GetStudentSchedule(string stdID)
        {
            var response = await PostData<JObject>(SPEDServiceURL, "GetStudentSchedule", new { stdID = stdID }, false);

            if (response != null)
            {
                // A missing schedule or teamCases key throws here, since indexing a JObject with
                // an absent name yields null.
                var sched = response["schedule"].ToObject<Schedule[]>();
                var cases = response["teamCases"].ToObject<Student[]>();

                return (sched, cases);
            }

            return null;
        }

        public async Task<YMModelBase[]> GetIndirectServices()
        {
            return await PostData<IndirectService[]>(SPEDServiceURL, "IndirectServices", new { }, true);
        }

        public async Task<PickerOption[]> GetIndirectServiceOptions()
        {
            return await PostData<PickerOption[]>(SPEDServiceURL, "IndirectServiceOptions", new { }, true);
        }

        public async Task<YMModelBase[]> GetOtherActivities()
        {
            return await PostData<OtherActivity[]>(SPEDServiceURL, "GetOtherActivities", new { }, true);
        }
        public async Task<Dictionary<string, OtherActivitiesBank>> GetOtherActivitiesBank()
        {
            return await PostData<Dictionary<string, OtherActivitiesBank>>(SPEDServiceURL, "GetOtherActivitiesBank", new { }, true);
        }
        public async Task<Dictionary<int, string[]>> GetServiceLocations()
        {
            return await PostData<Dictionary<int, string[]>>(SPEDServiceURL, "GetServiceLocations", new { }, true);
        }
        /// <summary>
        /// Wraps the templates, keyed by string, in a ProgressHelper; a null dictionary after a
        /// failed 401 is passed on as it is.
        /// </summary>
        public async Task<ProgressHelper> GetProgressTemplates()
        {
            var progTmps = await PostData<Dictionary<string, ProgressTemplate[]>>(SPEDServiceURL, "GetProgressTemplates", new { }, true);

            return new ProgressHelper(progTmps);
        }

        public async Task<EmployeeProfile> GetEmployeeProfile()
        {
            return await PostData<EmployeeProfile>(SPEDServiceURL, "EmpProfileWithSignature", new { }, true);
        }
        /// <summary>
        /// Returns DateTime.MinValue as the no-date value whenever status is not "Success". For
        /// example, a status of "NotFound" gives MinValue, and "Success" with an iepDate gives that
        /// date converted to local time.
        /// </summary>
        public async Task<DateTime> GetIEPDate(string stdID)
        {
            var iepDate = await PostData<JObject>(SPEDServiceURL, "GetStudentIEPDate", new { stdID }, true);

            if (iepDate["status"].ToString() == "Success")
            {
                return iepDate["iepDate"].ToObject<DateTime>();
            }

            return DateTime.MinValue;
        }
        public async Task<StudentIEP> GetStudentIEP(string stdID)
        {
            return await PostData<StudentIEP>(SPEDServiceURL, "GetStudentIEP", new { stdID }, true);
        }
        /// <summary>
        /// Uses the untyped GetItem, which yields a Dictionary&lt;string, object&gt; whose values
        /// are Json.NET tokens. Each token is turned back into JSON text and parsed into the typed
        /// arrays. A missing Contacts or Sites key throws KeyNotFoundException.
        /// </summary>
        public async Task<Tuple<RSigContact[], RSigSite[]>> GetRSigContactsAndSites(object data)
        {
            var response = await GetItem(data, RSigServiceURL + "/GetRContactsAndSites");

            var conts = JsonConvert.DeserializeObject<RSigContact[]>(response["Contacts"].ToString());
            var sites = JsonConvert.DeserializeObject<RSigSite[]>(response["Sites"].ToString());

            return new Tuple<RSigContact[], RSigSite[]>(conts, sites);
        }
        public async Task<RSigContact[]> GetRSigContactsForSite(object data)
        {
            var response = await GetItem(data, RSigServiceURL + "/GetRContactsForSite");

            return JsonConvert.DeserializeObject<RSigContact[]>(response["Contacts"].ToString());
        }
        /// <summary>
        /// The payload is sent as { data = ... }, so the server receives a JSON object with a
        /// single data property. Any status other than "Success" returns null.
        /// </summary>
        public async Task<RSigContact[]> GetUnlinkedContactsForSite(object data)
        {
            var response = await GetWrappedItem(RSigServiceURL + "/GetUnlinkedContactsForSite", new { data });

            if (response.Status == "Success")
            {
                return JsonConvert.DeserializeObject<RSigContact[]>(response.Data.ToString());
            }

            return null;
        }
        /// <summary>
        /// Shares LinkContact with LinkSiteContact; only the type the returned JSON is parsed into
        /// differs. A null or empty reply gives null.
        /// </summary>
        public async Task<ContactStudent> LinkStudentContact(object data)
        {
            var conts = await LinkContact(data);

            if (string.IsNullOrEmpty(conts)) return null;

            return JsonConvert.DeserializeObject<ContactStudent>(conts);
        }
        public async Task<RSigSite> LinkSiteContact(object data)
        {
            var conts = await LinkContact(data);

            if (string.IsNullOrEmpty(conts)) return null;

            return JsonConvert.DeserializeObject<RSigSite>(conts);
        }
        /// <summary>
        /// Returns the Data JSON text on "Success" and null otherwise, so both link methods can
        /// test with string.IsNullOrEmpty.
        /// </summary>
        private async Task<string> LinkContact(object data)
        {
            var response = await GetWrappedItem(RSigServiceURL + "/LinkSigneeContact", new { data });

            if (response.Status == "Success")
            {
                return response.Data.ToString();
            }

            return null;
        }
        /// <summary>
        /// Always returns status and message. Data is parsed only when IsIn matches the status
        /// against "PotentialMatches" or "Success"; any other status yields an empty array rather
        /// than null.
        /// </summary>
        public async Task<Tuple<string, string, ContactStudent[]>> SaveSigneeContact(object data)
        {
            var response = await GetWrappedItem(RSigServiceURL + "/SaveSigneeContact", new { data });

            return new Tuple<string, string, ContactStudent[]>(response.Status, response.Msg, response.Status.IsIn(new[] { "PotentialMatches", "Success" }) ? JsonConvert.DeserializeObject<ContactStudent[]>(response.Data.ToString()) : new ContactStudent[] { });
        }

        /// <summary>
        /// The caller's object is serialized as the whole body, with no data wrapper, and the d
        /// string of the reply is returned as it stands.
        /// </summary>
        public async Task<string> SendSignatureRequest(object d)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                var json = JsonConvert.SerializeObject(d);

                var result = await wc.UploadStringTaskAsync(ServerUri(RSigServiceURL + "/SendSignatureRequest"), json);

                return JsonConvert.DeserializeObject<JsonWrapper>(result).d;
            }
        }
        /// <summary>
        /// Reports success as "the reply parsed to a non-null StdSession". A JSON null or empty
        /// reply gives false, and transport errors propagate.
        /// </summary>
        public async Task<bool> SendSubstituteOffer(object d)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                var json = JsonConvert.SerializeObject(d);

                var result = await wc.UploadStringTaskAsync(ServerUri(SubOfferURL), json);

                var res = JsonConvert.DeserializeObject<StdSession>(result);

                return res != null;
            }
        }

        /// <summary>
        /// The d string is converted with Convert.ToInt32: "42" becomes 42, a null d becomes 0, and
        /// non-numeric text throws FormatException.
        /// </summary>
        public async Task<int> CreateRSignContact(object d)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                var json = JsonConvert.SerializeObject(d);

                var result = await wc.UploadStringTaskAsync(ServerUri(RSigServiceURL + "/CreateRSignContact"), json);

                return Convert.ToInt32(JsonConvert.DeserializeObject<JsonWrapper>(result).d);
            }
        }

        /// <summary>
        /// Without useToken the body is an empty string; with it the body is {"WebID": ...} from
        /// Settings, which GetInitData fills. The reply is parsed twice: first the wrapper, then
        /// its d string as JSON for T, with local DateTime handling.
        /// </summary>
        private async Task<T> GetItem<T>(string url, bool useToken)
        {
            using (WebClient wc = new WebClient())
            {
                string json = "";
                try
                {
                    SetDefaultWebClientHeaders(wc);

                    if (useToken)
                    {
                        json = JsonConvert.SerializeObject(new { WebID = Settings.WebID });
                    }


                    var result = await wc.UploadStringTaskAsync(ServerUri(url), json);

                    return JsonConvert.DeserializeObject<T>(JsonConvert.DeserializeObject<JsonWrapper>(result).d, new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local });
                }
                catch (WebException webEx)
                {
                    Console.WriteLine(webEx.Message);
                    Console.WriteLine(webEx.InnerException);
                    Crashes.TrackError(webEx, new Dictionary<string, string>{
                                { "UserID", Settings.EmpID.ToString() },
                                {"Url", url }});
                    throw webEx;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.InnerException);
                    Crashes.TrackError(ex, new Dictionary<string, string>{
                                { "UserID", Settings.EmpID.ToString() },
                                {"Url", url }});
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Sent through PostData to the auth root with retry off, so a 401 fires
        /// UnauthorizedResponse and the null result then throws on indexing.
        /// </summary>
        public async Task<(string email, string phone)> GetMFAOptions()
        {
            var resp = await PostData<JObject>(AuthPath, "/api/Mobile/GetMFAOptions", new { }, false);

            return (resp["email"].ToObject<string>(), resp["phone"].ToObject<string>());
        }

        /// <summary>
        /// The codeType value is appended to the query string as given, and the reply's success
        /// flag is returned.
        /// </summary>
        public async Task<bool> SendCode(string codeType)
        {
            var resp = await PostData<JObject>(AuthPath, "/api/Mobile/SendCode?codeType=" + codeType, new { }, false);

            return resp["success"].ToObject<bool>();
        }
        public async Task<EmpSearch[]> GetEmployees()
        {
            var resp = await PostData<JObject>(SPEDServiceURL, "QALogin", new { }, false);

            return resp["employees"].ToObject<EmpSearch[]>();
        }
        /// <summary>
        /// Sends a password grant as form fields. The stored refresh token and the stored
        /// trust-token JSON go along with it, so a device trusted earlier can skip the second
        /// factor. success is true whenever the token endpoint returned no error field;
        /// twoFactorRequired tells the caller a code is still needed.
        /// </summary>
        public async Task<(bool success, bool twoFactorRequired, string msg)> Authenticate(string username, string password, string authCode = "", bool rememberDevice = false, string iEmpID = "")
        {
            var data = new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("refresh_token",Settings.RefreshToken),
                new KeyValuePair<string, string>("username", username),
                new KeyValuePair<string, string>("password", password),
                new KeyValuePair<string, string>("client_secret", ClientSecret),
                new KeyValuePair<string, string>("client_id", ClientID),
                new KeyValuePair<string, string>("auth_code", authCode),
                new KeyValuePair<string, string>("trust_token", Settings.TwoFactorTrustToken),
                new KeyValuePair<string, string>("trust_device", rememberDevice.ToString()),
                new KeyValuePair<string, string>("i_empID", iEmpID),

            };
            // PostFormData does not check the status code, so an error reply is still parsed and
            // reaches the error branch below.
            var result = await PostFormData<JObject>(AuthPath, "/token", data);

            if (result != null)
            {
                if (result.ContainsKey("error"))
                {
                    return (false, false, result["error_description"].ToObject<string>());
                }

                // The tokens are saved before the two-factor flag is read. Later PostData calls
                // send this access token even while twoFactorRequired is true.
                Settings.AccessToken = result["access_token"].ToObject<string>();
                Settings.RefreshToken = result["refresh_token"].ToObject<string>();
                var tfRequired = result["as:two_factor_required"].ToObject<bool>();
                string trustTokens = result["as:trust_token"].ToObject<string>();

                // Trust tokens are kept as a JSON dictionary keyed by user id. For example, stored
                // {"7":"a"} and a reply for user 9 with "b" becomes {"7":"a","9":"b"}. A repeat
                // for user 7 overwrites its entry.
                if (!string.IsNullOrEmpty(trustTokens))
                {
                    var tt = string.IsNullOrEmpty(Settings.TwoFactorTrustToken) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(Settings.TwoFactorTrustToken);
                    tt[result["as:user_id"].ToString()] = trustTokens;

                    Settings.TwoFactorTrustToken = JsonConvert.SerializeObject(tt);
                }

                return (true, tfRequired, "");

            }
            return (false, false, "Something went wrong");
        }

        /// <summary>
        /// Populates the session identity in Settings. WebID is what token-flagged WebClient calls
        /// send, so this must follow a successful Authenticate. A null reply, from an unrecovered
        /// 401 or a JSON null, leaves Settings unchanged.
        /// </summary>
        public async Task<(bool success, bool supportLogin)> GetInitData()
        {
            var result = await PostData<JObject>(SPEDServiceURL, "GetInitData", new { }, false);

            if (result != null)
            {
                Settings.EmpID = result["EmpID"].ToObject<int>();
                Settings.WebID = result["WebID"].ToObject<string>();
                Settings.UserName = result["Name"].ToObject<string>();
                Settings.LoggedIn = true;
                // LastSync is set to the current local time at login, not after a data sync.
                Settings.LastSync = DateTime.Now;
                var supportLogin = result["SupportLogin"].ToObject<bool>();

                return (true, supportLogin);
            }
            else
            {
                return (false, false);
            }

        }

        /// <summary>
        /// Posts user and pass as JSON on the WebClient path, with no bearer token. The reply's d
        /// must be a JSON object, which is returned as a plain dictionary. Failures are reported
        /// with an "Logging in" action tag and thrown again.
        /// </summary>
        public async Task<Dictionary<string, object>> Login(string username, string password)
        {
            using (WebClient wc = new WebClient())
            {
                string json = "";
                try
                {
                    SetDefaultWebClientHeaders(wc);

                    json = JsonConvert.SerializeObject(new { user = username, pass = password });

                    var result = await wc.UploadStringTaskAsync(ServerUri(ServiceURL + "/LogIn3"), json);

                    var resultObject = JsonConvert.DeserializeObject<Dictionary<string, JObject>>(result);

                    var dString = resultObject["d"];

                    return JsonConvert.DeserializeObject<Dictionary<string, object>>(dString.ToString());
                }
                catch (Exception e)
                {
                    Crashes.TrackError(e, new Dictionary<string, string>{
                                { "UserID", Settings.EmpID.ToString() },
                                { "Action", "Logging in" }});
                    throw;
                }
            }
        }

        /// <summary>
        /// Gathers the current in-memory models from ItemStore, plus WebID and app version, and
        /// posts them through PostWrappedItem. The result is only the Status of the wrapped reply;
        /// errors propagate.
        /// </summary>
        public async Task<string> SendDiagnosticData()
        {
            var d = new
            {
                WebId = Settings.WebID,
                Sessions = ItemStore.Instance.SessionsManager.Models,
                SignInSheets = ItemStore.Instance.SignInSheetManager.Models,
                CallLogs = ItemStore.Instance.CallLogsManager.Models,
                SeitLogs = ItemStore.Instance.SeitLogsManager.Models,
                OtherActivities = ItemStore.Instance.OtherActivitiesManager.Models,
                IndirectServices = ItemStore.Instance.IndirectServicesManager.Models,
                Caseload = ItemStore.Instance.GetStudents(),
                AppVersion = Settings.AppVersion
            };
            return (await PostWrappedItem("/SaveDeviceData", d)).Status;
        }

        /// <summary>
        /// Here the second argument is a full URL, unlike the generic GetItem, which takes the URL
        /// first. The d string is parsed into a dictionary whose nested values stay Json.NET
        /// tokens.
        /// </summary>
        private async Task<Dictionary<string, object>> GetItem(object data, string path)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                var json = JsonConvert.SerializeObject(data);

                var result = await wc.UploadStringTaskAsync(ServerUri(path), json);

                var dString = JsonConvert.DeserializeObject<JsonWrapper>(result).d;

                return JsonConvert.DeserializeObject<Dictionary<string, object>>(dString);
            }
        }

        /// <summary>
        /// The caller's object is serialized as the whole body. The reply is read as
        /// JsonWrapperWithObj, and its d member, a JsonResponseWrapperObj, carries Status, Msg and
        /// Data.
        /// </summary>
        public async Task<JsonResponseWrapperObj> GetWrappedItem(string url, object d)
        {
            using (WebClient wc = new WebClient())
            {
                string data = "";
                try
                {
                    SetDefaultWebClientHeaders(wc);


                    data = JsonConvert.SerializeObject(d);

                    var result = await wc.UploadStringTaskAsync(ServerUri(url), data);


                    return JsonConvert.DeserializeObject<JsonWrapperWithObj>(result).d;
                }
                catch (WebException webEx)
                {
                    Crashes.TrackError(webEx, new Dictionary<string, string>{
                                { "UserID", Settings.EmpID.ToString() },
                                { "Url", url },
                                { "Data", data }});
                    throw webEx;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        /// <summary>
        /// An argument of type bool picks this overload over the public object one. It sends either
        /// {"WebID": ...} or an empty JSON object.
        /// </summary>
        private async Task<JsonResponseWrapperObj> GetWrappedItem(string url, bool useToken)
        {
            object d;

            if (useToken)
            {
                d = new { WebID = Settings.WebID };
            }
            else
            {
                d = new { };
            }

            return await GetWrappedItem(url, d);
        }

        /// <summary>
        /// Throws if the reply lacks status, recNum or msg, or if PostData returned null; recNum
        /// must convert to an int.
        /// </summary>
        public async Task<(string status, int recNum, string msg)> SaveSession(StdSession session, bool confirm, bool process)
        {
            var result = await PostData<JObject>(SPEDServiceURL, "SaveSession", new { session, confirm, process }, true);

            return (result["status"].ToString(), result["recNum"].ToObject<int>(), result["msg"].ToString());
        }

        /// <summary>
        /// Appends path to ServiceURL and returns the raw d string of the reply; any exception
        /// propagates.
        /// </summary>
        public async Task<string> SaveItem(object d, string path)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                var json = JsonConvert.SerializeObject(d);

                var result = await wc.UploadStringTaskAsync(ServerUri(ServiceURL + path), json);

                return JsonConvert.DeserializeObject<JsonWrapper>(result).d;
            }
        }

        /// <summary>
        /// Unlike SaveItem, the caller chooses both the service root and the path.
        /// </summary>
        private async Task<string> PostItem(object d, string service, string path)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                var json = JsonConvert.SerializeObject(d);

                var result = await wc.UploadStringTaskAsync(ServerUri(service + path), json);

                return JsonConvert.DeserializeObject<JsonWrapper>(result).d;
            }
        }

        /// <summary>
        /// Reads d as an object-typed member and returns its ToString. For a Json.NET token that is
        /// the JSON text of the nested array or object.
        /// </summary>
        private async Task<string> GetItemArray(object d, string service, string path)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                var json = JsonConvert.SerializeObject(d);

                var result = await wc.UploadStringTaskAsync(ServerUri(service + path), json);

                return JsonConvert.DeserializeObject<JsonWrapperObj>(result).d.ToString();
            }
        }

        /// <summary>
        /// Wraps the payload as { data = d } before sending to ServiceURL plus url; PostItem below
        /// sends d unwrapped.
        /// </summary>
        public Task<JsonResponseWrapperObj> PostWrappedItem(string url, object d)
        {
            return GetWrappedItem(ServiceURL + url, new { data = d });
        }
        public Task<JsonResponseWrapperObj> PostItem(string url, object d)
        {
            return GetWrappedItem(ServiceURL + url, d);
        }
        /// <summary>
        /// Shortcut that uses ServiceURL as the root; here retry has no default and must be given.
        /// </summary>
        public Task<T> PostData<T>(string urlFrag, object d, bool retry) where T : class
        {
            return PostData<T>(ServiceURL, urlFrag, d, retry);
        }
        /// <summary>
        /// A null body object becomes an empty string body. Any status other than 401, including
        /// server errors, is not checked: the body text is parsed as T whatever it holds. With T as
        /// string, a JSON body of "Success" in quotes gives Success.
        /// </summary>
        public async Task<T> PostData<T>(string urlRoot, string urlFrag, object d, bool retry = true) where T : class
        {
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    SetDefaultWebClientHeaders(client);

                    string data = "";

                    if (d != null)
                    {
                        data = JsonConvert.SerializeObject(d);
                    }
                    var url = urlRoot + urlFrag;

                    using (var response = await client.PostAsync(ServerUri(url), new StringContent(data, Encoding.UTF8, "application/json")))
                    {
                        var text = await response.Content.ReadAsStringAsync();

                        // On the first 401 the token is refreshed and the call repeated once with
                        // retry false. The new HttpClient in that call reads the updated
                        // Settings.AccessToken, and a second 401 ends in the event and null below.
                        if (response.StatusCode == HttpStatusCode.Unauthorized)
                        {
                            if (retry)
                            {
                                await RefreshToken();

                                return await PostData<T>(urlRoot, urlFrag, d, false);
                            }

                            UnauthorizedResponse?.Invoke();

                            return null;
                        }

                        return JsonConvert.DeserializeObject<T>(text);
                    }
                }
                catch (AggregateException aEx)
                {
                    string msgs = "";
                    foreach (var ex in aEx.InnerExceptions)
                    {
                        msgs += ex.Message;
                    }

                    throw;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        /// <summary>
        /// Sends the pairs as application/x-www-form-urlencoded with the default headers and bearer
        /// token. It has no 401 handling, so the caller gets whatever the body parses to.
        /// </summary>
        public async Task<T> PostFormData<T>(string urlRoot, string urlFrag, KeyValuePair<string, string>[] data)
        {
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    SetDefaultWebClientHeaders(client);

                    var encodedContent = new FormUrlEncodedContent(data);

                    using (var response = await client.PostAsync(ServerUri(urlRoot + urlFrag), encodedContent))
                    {
                        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                    }
                }
                catch (Exception ex)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Only updates the stored tokens when the reply is not 401 and holds access_token.
        /// Otherwise the old tokens stay and PostData's single retry uses them. The reply is parsed
        /// as string pairs, so a missing refresh_token next to access_token throws
        /// KeyNotFoundException.
        /// </summary>
        private async Task RefreshToken()
        {
            using (HttpClient client = new HttpClient())
            {
                try
                {
                    SetDefaultWebClientHeaders(client);

                    var data = new[]{
                        new KeyValuePair<string, string>("grant_type", "refresh_token"),
                        new KeyValuePair<string, string>("refresh_token",Settings.RefreshToken),
                        new KeyValuePair<string, string>("client_secret", ClientSecret),
                        new KeyValuePair<string, string>("client_id", ClientID)
                    };

                    var encodedContent = new FormUrlEncodedContent(data);

                    using (var response = await client.PostAsync(ServerUri(AuthPath + "/token"), encodedContent))
                    {
                        var resultText = await response.Content.ReadAsStringAsync();

                        var result = JsonConvert.DeserializeObject<Dictionary<string, string>>(resultText);

                        if (response.StatusCode != HttpStatusCode.Unauthorized && result.ContainsKey("access_token"))
                        {
                            var accessToken = result["access_token"];
                            var refreshToken = result["refresh_token"];

                            Settings.AccessToken = accessToken;
                            Settings.RefreshToken = refreshToken;
                        }
                    }
                }
                catch (Exception e)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The sync payload is serialized as the whole body, with one refresh-and-retry on 401; the
        /// reply comes back as a JObject or null.
        /// </summary>
        public Task<JObject> SyncData(object d)
        {
            return PostData<JObject>(SPEDServiceURL, "Sync", d, true);
        }

        /// <summary>
        /// Never throws past the upload: failures come back as "Error|" followed by the exception
        /// message, so callers tell them from a normal d string by that prefix.
        /// </summary>
        public async Task<string> StartSync(object d)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                var json = JsonConvert.SerializeObject(d);
                try
                {

                    var result = await wc.UploadStringTaskAsync(ServerUri(ServiceURL + "/startSync"), json);

                    return JsonConvert.DeserializeObject<JsonWrapper>(result).d;
                }
                catch (Exception ex)
                {
                    return "Error|" + ex.Message;
                }
            }
        }


        /// <summary>
        /// With wrapped true the body is {"data": ...}, otherwise the object itself. Failures
        /// return the bare exception message, which has no marker to set it apart from a d string
        /// returned by the server.
        /// </summary>
        public async Task<string> InsertOfflineRecords(object d, string urlFrag, bool wrapped = false)
        {
            using (WebClient wc = new WebClient())
            {
                SetDefaultWebClientHeaders(wc);

                string json;
                if (wrapped)
                {
                    json = JsonConvert.SerializeObject(new { data = d });
                }
                else
                {
                    json = JsonConvert.SerializeObject(d);
                }

                try
                {
                    var result = await wc.UploadStringTaskAsync(ServerUri(ServiceURL + urlFrag), json);

                    return JsonConvert.DeserializeObject<JsonWrapper>(result).d;
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }

        }
        /// <summary>
        /// Uses the IEP status root rather than the SPED one; the fragment is appended straight
        /// after its trailing slash.
        /// </summary>
        public async Task<YMModelBase[]> RejectReasons()
        {
            return await PostData<RejectReason[]>(IEPStatusURL, "RejectReasons", new { }, true);
        }
        /// <summary>
        /// WebClient requests get app identity headers but no Authorization header, so only the
        /// HttpClient path sends the bearer token.
        /// </summary>
        private void SetDefaultWebClientHeaders(WebClient wc)
        {
            wc.Headers[HttpRequestHeader.ContentType] = "application/json";
            wc.Headers[HttpRequestHeader.UserAgent] = _appUserAgentString;
            wc.Headers["AppName"] = "GalbeliaDroid";
            wc.Headers["SDKVersion"] = Settings.SDKVersion;
            wc.Headers["BuildNumber"] = Settings.BuildNumber.ToString();

            // ServicePointManager.Expect100Continue is process-wide: it stops requests from
            // sending Expect: 100-continue, so bodies go out without waiting for the server's
            // interim reply.
            ServicePointManager.Expect100Continue = false;
        }
        /// <summary>
        /// Sets DefaultRequestHeaders on a client made for a single request, so these values apply
        /// only to that call.
        /// </summary>
        private void SetDefaultWebClientHeaders(HttpClient wc)
        {
            wc.DefaultRequestHeaders.Add("AppName", "GalbeliaDroid");
            // This adds a custom header named UserAgent, distinct from the standard User-Agent
            // header, and AppUserAgent below carries the same value.
            wc.DefaultRequestHeaders.Add("UserAgent", _appUserAgentString);
            wc.DefaultRequestHeaders.Add("AppUserAgent", _appUserAgentString);
            wc.DefaultRequestHeaders.Add("SDKVersion", Settings.SDKVersion);
            wc.DefaultRequestHeaders.Add("BuildNumber", Settings.BuildNumber.ToString());
            wc.DefaultRequestHeaders.Add("AppVersion", Settings.AppVersion);
            // HttpRequestHeader.Authorization.ToString() yields "Authorization". With no stored
            // token the value is just "Bearer " followed by nothing.
            wc.DefaultRequestHeaders.Add(HttpRequestHeader.Authorization.ToString(), $"Bearer {Settings.AccessToken}");

            ServicePointManager.Expect100Continue = false;
        }

        /// <summary>
        /// True only for the exact string "Success". A final 401 gives null and so false, and any
        /// exception is reported to App Center and also gives false.
        /// </summary>
        public async Task<bool> CheckAuth()
        {
            try
            {
                var response = await PostData<string>(SPEDServiceURL, "CheckAuth", new { }, true);

                return response == "Success";
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex, new Dictionary<string, string>{
                                { "UserID", Settings.EmpID.ToString() },
                                { "Msg", "Error checking for auth" }});

                return false;
            }
        }

        /// <summary>
        /// With the environment variable GALBELIA_SERVER set (e.g. http://127.0.0.1:5080), every
        /// request goes to that server instead, keeping its path and query; unset, the URL goes
        /// as written.
        /// </summary>
        private static Uri ServerUri(string url)
        {
            // A malformed url throws UriFormatException here, before the environment variable is
            // read.
            var uri = new Uri(url);
            // The variable is read on every call, so setting or clearing it takes effect on the
            // next request without rebuilding the service.
            var server = Environment.GetEnvironmentVariable("GALBELIA_SERVER");

            if (string.IsNullOrEmpty(server))
            {
                return uri;
            }

            // Only the scheme, host and port of the override are used; any path in it is ignored.
            // For example, an https URL on port 443 with an http override on port 5080 becomes
            // http on port 5080 with the original path and query.
            var to = new Uri(server);

            return new UriBuilder(uri) { Scheme = to.Scheme, Host = to.Host, Port = to.Port }.Uri;
        }

        /// <summary>
        /// A missing connection manager counts as connected, so callers never block on a check that
        /// was not set up.
        /// </summary>
        public bool IsConnected()
        {
            return _connectionManager == null || _connectionManager.IsConnected();
        }

        /// <summary>
        /// Inspects only the exception passed in, not its InnerException. A SocketException counts
        /// only for NetworkUnreachable, and a WebException counts for ConnectFailure, Timeout or
        /// NameResolutionFailure. Every other type, such as an HttpRequestException from the
        /// HttpClient path, returns false.
        /// </summary>
        public static bool IsConnectionException(Exception exception)
        {
            if (exception is SocketException socketException)
                return socketException.SocketErrorCode == SocketError.NetworkUnreachable;

            var webException = exception as WebException;
            return webException != null && (webException.Status == WebExceptionStatus.ConnectFailure
                                            || webException.Status == WebExceptionStatus.Timeout
                                            || webException.Status == WebExceptionStatus.NameResolutionFailure);
        }
    }
}
