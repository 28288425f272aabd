/*
 * Keeps the employee's profile as a JSON file in the user's documents folder and sends the
 * signature agreement to the profile API. Every file operation goes through FileLocation, so all
 * of them act on the same file. Load gives null when no file exists, so callers should check for
 * null or call Exists first.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BelneLin.BL.Contracts;
using System.IO;
using BelneLin.Data;
using System.Threading.Tasks;


namespace BelneLin.BL.Models
{
    public class EmployeeProfile
    {
        public int EmpID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string HomeNumber { get; set; }
        public string CellNumber { get; set; }
        public string Address { get; set; }
        public string Email { get; set; }
        public string ThumbName { get; set; }
        public string Thumbnail { get; set; }
        public string Signature { get; set; }

        public static EmployeeProfile Load()
        {
            EmployeeProfile profile;
            if (File.Exists(FileLocation()))
            {
                using (var sr = new StreamReader(FileLocation()))
                {
                    profile = JsonConvert.DeserializeObject<EmployeeProfile>(sr.ReadToEnd());
                }
            }
            else
            {
                return null;
            }

            return profile;
        }
        public static void Clear()
        {
            // File.Delete does not throw when the file is already gone, so calling Clear twice is
            // harmless.
            File.Delete(FileLocation());
        }
        public void Save()
        {
            // Passing false overwrites any earlier profile instead of appending to it.
            using (var sw = new StreamWriter(FileLocation(), false))
            {
                sw.WriteLine(JsonConvert.SerializeObject(this));
            }
        }

        /// <summary>
        /// Posts the Signature string itself as the payload and returns the server's status text.
        /// Any exception, including one from a reply with no status field, turns into "Error".
        /// </summary>
        public async Task<string> SaveSignatureAgreement()
        {
            try
            {
                var response = await GalbeliaService.Instance.PostData<JObject>("https://www.billing-portal.example/billing/api/Profile/", "SignAgreement", Signature);

                return response["status"].ToString();
            }
            catch (System.Net.WebException)
            {
                return "Error";
            }
            catch (Exception)
            {
                return "Error";
            }
        }

        public static bool Exists()
        {
            return File.Exists(FileLocation());
        }
        private static string FileLocation()
        {

            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "EmpProfile.json");
        }
    }
}
