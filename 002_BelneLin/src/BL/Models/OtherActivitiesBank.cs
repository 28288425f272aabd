/*
 * Caches the other-activity choices as one JSON file in the user's documents folder, as a
 * dictionary keyed by string. Each entry carries a name, its contact-type options and a keyed set
 * of sub-activity options. Save writes the whole dictionary at once and overwrites the file. Load
 * returns null when the file is absent, so callers must handle null or call Exists first. Every
 * file operation goes through FileLocation.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace BelneLin.BL.Models
{
    public class OtherActivitiesBank
    {
        public string ActID { get; set; }
        public string Name { get; set; }
        public PickerOption[] ContactType { get; set; }
        public Dictionary<string, PickerOption> SubActivities { get; set; }

        public static Dictionary<string, OtherActivitiesBank> Load()
        {
            
            if (File.Exists(FileLocation()))
            {
                using (var sr = new StreamReader(FileLocation()))
                {
                    return JsonConvert.DeserializeObject<Dictionary<string, OtherActivitiesBank>>(sr.ReadToEnd());
                }
            }
            else
            {
                return null;
            }

        }

        public static void Clear()
        {
            // File.Delete does nothing when the file is already gone.
            File.Delete(FileLocation());
        }
        public static void Save(Dictionary<string, OtherActivitiesBank> activityBank)
        {
            // Passing false replaces the earlier contents instead of appending to them.
            using (var sw = new StreamWriter(FileLocation(), false))
            {
                sw.WriteLine(JsonConvert.SerializeObject(activityBank));
            }
        }

        public static bool Exists()
        {
            return File.Exists(FileLocation());
        }
        private static string FileLocation()
        {

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "OtherActivitiesBank.json");
        }

    }
}
