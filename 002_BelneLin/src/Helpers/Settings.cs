/*
 * Static typed accessors over Xamarin.Essentials Preferences, with tokens kept in SecureStorage,
 * plus a string helper that joins words into an English list. Each property reads or writes the
 * platform store on every access, with no caching, and returns its stated default when the key is
 * absent. The token properties block on the async secure-storage calls, so callers wait for the
 * platform to finish before they continue.
 */
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BelneLin.Helpers
{
    public static class Settings
    {
        /// <summary>
        /// Default used by GeneralSettings and RefreshToken.
        /// </summary>
        private static readonly string SettingsDefault = string.Empty;

        /// <summary>
        /// These strings are the stored key names; changing one leaves any value saved under the
        /// old name unread.
        /// </summary>
        private const string SettingsKey = "settings_key";
        private const string UserNameKey = "username";
        private const string EmpIDKey = "empID_key";
        private const string AppVersionKey = "appVersion_key";
        private const string AppNameKey = "apName_key";
        private const string AppBuildNumberKey = "buildNumber_key";
        private const string DeviceSDKNumberKey= "sdk_key";
        private const string WebIDKey = "webID";
        private const string LoggedInKey = "loggedIn_key";
        private const string OfflineModeKey = "offlineModeKey";
        private const string InvoiceModeKey = "invoiceModeKey";

        private const string LastSyncKey = "LastSyncKey";

        private const string SignSheetsMinuteIntervalKey = "signSheetsMinuteInterval_key";
        /// <summary>
        /// Used when no interval has been stored.
        /// </summary>
        private const int SignSheetsMinuteIntervalDefault = 15;

        private const string SessionsMinuteIntervalKey = "sessionsMinuteInterval_key";
        private const int SessionsMinuteIntervalDefault = 15;
        private const string DarkThemeKey = "darkTheme";

        private const string AccessTokenKey = "accessToken";
        private const string RefreshTokenKey = "refreshToken";
        private const string TwoFactorTrustTokenKey = "tofactorTrustTokens_key";

        private const string LastCovidSurveyPromptKey = "lastCovidSurveyPrompt";
        private const string CovidSurveyPromptActiveKey = "covidSurveyPromptActiveKey";

        public static string AppVersion
        {
            get => Preferences.Get(AppVersionKey, "");
            set => Preferences.Set(AppVersionKey, value);
        }

        public static int BuildNumber
        {
            // Reads 0 until a build number has been stored.
            get => Preferences.Get(AppBuildNumberKey, 0);
            set => Preferences.Set(AppBuildNumberKey, value);
        }

        public static string SDKVersion
        {
            get => Preferences.Get(DeviceSDKNumberKey, "");
            set => Preferences.Set(DeviceSDKNumberKey, value);
        }

        public static string AppName
        {
            get => Preferences.Get(AppNameKey, "");
            set => Preferences.Set(AppNameKey, value);
        }


        public static string UserName
        {
            get => Preferences.Get(UserNameKey, "");
            set => Preferences.Set(UserNameKey, value);
        }

        public static int EmpID
        {
            get => Preferences.Get(EmpIDKey, 0);
            set => Preferences.Set(EmpIDKey, value);
        }

        public static string WebID
        {
            // Unset, this returns the string form of new Guid(), which is Guid.Empty and not a
            // freshly generated Guid.
            get => Preferences.Get(WebIDKey, new Guid().ToString());
            set => Preferences.Set(WebIDKey, value);
        }

        public static bool LoggedIn
        {
            get => Preferences.Get(LoggedInKey, false);
            set => Preferences.Set(LoggedInKey, value);
        }

        public static bool OfflineMode
        {
            get => Preferences.Get(OfflineModeKey, false);
            set => Preferences.Set(OfflineModeKey, value);
        }

        public static bool InvoiceMode
        {
            get => Preferences.Get(InvoiceModeKey, false);
            set => Preferences.Set(InvoiceModeKey, value);
        }

        public static DateTime LastSync
        {
            get
            {
                // Any exception from the read returns DateTime.MinValue, the same value as an
                // unset key.
                try
                {
                    return Preferences.Get(LastSyncKey, DateTime.MinValue);
                }
                catch (Exception) 
                { 
                    return DateTime.MinValue; 
                }
            }
            set => Preferences.Set(LastSyncKey, value);
        }

        public static string GeneralSettings
        {
            get => Preferences.Get(SettingsKey, SettingsDefault);
            set => Preferences.Set(SettingsKey, value);
        }

   
        public static int SignSheetsMinuteInterval
        {
            get => Preferences.Get(SignSheetsMinuteIntervalKey, SignSheetsMinuteIntervalDefault);
            set => Preferences.Set(SignSheetsMinuteIntervalKey, value);
        }

        public static int SessionsMinuteInterval
        {
            get => Preferences.Get(SessionsMinuteIntervalKey, SessionsMinuteIntervalDefault);
            set => Preferences.Set(SessionsMinuteIntervalKey, value);
        }

        public static bool DarkTheme
        {
            // Dark theme is on until the user turns it off.
            get => Preferences.Get(DarkThemeKey, true);
            set => Preferences.Set(DarkThemeKey, value);
        }

        /// <summary>
        /// Tokens are kept in secure storage, apart from the other settings.
        /// </summary>
        public static string AccessToken
        {
            // Result blocks the calling thread until secure storage answers; a missing key gives
            // null, which becomes an empty string. A failure surfaces as an AggregateException.
            get => SecureStorage.GetAsync(AccessTokenKey).Result ?? "";
            // Wait blocks until the value is written, so a read right after sees it.
            set => SecureStorage.SetAsync(AccessTokenKey, value).Wait();
        }

        public static string RefreshToken
        {
            // Same as AccessToken, with SettingsDefault as the fallback.
            get => SecureStorage.GetAsync(RefreshTokenKey).Result ?? SettingsDefault;
            set => SecureStorage.SetAsync(RefreshTokenKey, value).Wait();
        }

        public static string TwoFactorTrustToken
        {
            get => SecureStorage.GetAsync(TwoFactorTrustTokenKey).Result ?? "";
            set => SecureStorage.SetAsync(TwoFactorTrustTokenKey, value).Wait();
        }

        // Covid Prompt Settings
        public static DateTime LastCovidSurveyPrompt 
        { 
            // DateTime.MinValue means no prompt has been shown yet.
            get => Preferences.Get(LastCovidSurveyPromptKey, DateTime.MinValue); 
            set => Preferences.Set(LastCovidSurveyPromptKey, value); 
        }

        public static bool CovidSurveyPromptActive
        {
            // The survey prompt stays active until this is set to false.
            get => Preferences.Get(CovidSurveyPromptActiveKey, true);
            set => Preferences.Set(CovidSurveyPromptActiveKey, value);
        }
    }

    /// <summary>
    /// Joins words as an English list: ["a","b","c"] gives "a, b and c", ["a","b"] gives "a and b",
    /// one item is returned as is and an empty array gives "". A null array throws when Length is
    /// read.
    /// </summary>
    public static class StringSentenceExtensions
    {
        public static string SentenceJoin(this string[] strings)
        {
            if (strings.Length > 1)
            {
                if (strings.Length == 2)
                    return string.Join(" and ", strings);
                else
                {
                    // Takes all items except the last, which follows " and ".
                    IEnumerable<string> firstSubSet = System.Linq.Enumerable.Take(strings, strings.Length - 1);
                    return string.Join(", ", firstSubSet) + " and " + strings[strings.Length - 1];
                }
            }
            else if (strings.Length == 1)
            {
                return strings[0];
            }
            else
            {
                return "";
            }
        }
    }

}
