/*
 * Keeps a per-student map of IEP PDF references and dates in a JSON file under the user's
 * documents folder, loaded once into a static dictionary and written back whole by SaveData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace BelneLin.BL.Models
{
    public class StudentIEP
    {
        private static Dictionary<string, StudentIEP> iepDataDictionary;

        public string StdID { get; set; }
        public string IepPdf { get; set; }
        public DateTime IepDate { get; set; }

        /// <summary>
        /// Later calls return the same cached dictionary without reading the file again; a missing
        /// file, or JSON that yields null, gives an empty one.
        /// </summary>
        public static Dictionary<string, StudentIEP> GetIEPDataDictionary()
        {
            if (iepDataDictionary != null) return iepDataDictionary;
            if (File.Exists(IEPDataFileLocation()))
            {
                using (StreamReader sr = new StreamReader(IEPDataFileLocation()))
                {
                    iepDataDictionary =
                        JsonConvert.DeserializeObject<Dictionary<string, StudentIEP>>(sr.ReadToEnd());
                    if (iepDataDictionary != null) return iepDataDictionary;
                    iepDataDictionary = new Dictionary<string, StudentIEP>();
                    return iepDataDictionary;
                }
            }
            else
            {
                iepDataDictionary = new Dictionary<string, StudentIEP>();
                return iepDataDictionary;
            }
        }

        /// <summary>
        /// Overwrites the file with the cached dictionary, so load it through GetIEPDataDictionary
        /// first; before that the field is null and the file would get "null".
        /// </summary>
        public static void SaveData()
        {
            using (StreamWriter sw = new StreamWriter(IEPDataFileLocation(), false))
            {
                sw.WriteLine(JsonConvert.SerializeObject(iepDataDictionary));
            }
        }

        private static string IEPDataFileLocation()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "iepData.json");
        }
    }
}
