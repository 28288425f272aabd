/*
 * Keeps a second, file-based settings object: a singleton built on first use from settings.json in
 * the user's documents folder and written back as JSON. Load reads the whole file when it exists
 * and otherwise starts from defaults. Nothing reaches disk until Save or Reset is called.
 */
using System;
using BelneLin.DL;

namespace MitaVex.Data
{
    internal class Settings
    {
        public string UserName { get; set; }
        public int EmpID { get; set; }
        public Guid WebID { get; set; } = Guid.Empty;
        public bool LoggedIn { get; set; }
        public string AppVersion { get; set; }
        public string BuildNumber { get; set; }

        private DateTime _lastSync;
        public DateTime LastSync
        {
            // A never-set or MinValue sync time reads as two years before today, so the first sync
            // starts from that point.
            get => _lastSync > DateTime.MinValue? _lastSync : DateTime.Today.AddYears(-2);
            set => _lastSync = value;
        }

        public bool OfflineMode { get; set; } = false;

        private Guid _deviceGuid = Guid.Empty;
        public Guid DeviceToken { 
            get => _deviceGuid != Guid.Empty ? _deviceGuid : new Guid(); 
            set => _deviceGuid = value; 
        }


        #region Singleton Implementation
        static Settings()
        {
            // Runs once, on first use of the class, so Instance always returns the one loaded
            // object.
            instance = Load();
        }

        Settings()
        {
        }

        static readonly Settings instance;

        public static Settings Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        #region Load / Save
        static Settings Load()
        {
            Settings settings;
            if(System.IO.File.Exists(SettingsFileLocation()))
            {
                using (var sr = new System.IO.StreamReader(SettingsFileLocation()))
                {
                    // The whole file is read and deserialized at once; properties absent from the
                    // JSON keep their defaults.
                    settings = Newtonsoft.Json.JsonConvert.DeserializeObject<Settings>(sr.ReadToEnd());
                }
            }
            else
            {
                return new Settings();
            }

            return settings;
        }

        public void Save()
        {
            // false overwrites the file rather than appending, so each Save replaces the previous
            // contents.
            using (var sw = new System.IO.StreamWriter(SettingsFileLocation(), false))
            {
                sw.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(this));
            }
        }
        #endregion

        public void Reset()
        {
            // Clears login state and saves at once; UserName, version fields and LastSync are
            // kept.
            EmpID = 0;
            LoggedIn = false;
            OfflineMode = false;
            WebID = Guid.Empty;
            Save();
        }
        
        static string SettingsFileLocation()
        {
            return System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "settings.json");
        }
    }
}
