// Stand-in for Xamarin.Essentials.SecureStorage (on a phone the values are encrypted with a key kept in the Android
// Keystore): here they are kept apart from the preferences, in securestorage.json in the device's data folder.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        const string File = "securestorage.json";

        public static Task<string> GetAsync(string key) => Task.FromResult(Preferences.Read(key, File));

        public static Task SetAsync(string key, string value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            Preferences.Write(key, value, File);
            return Task.CompletedTask;
        }
    }
}
