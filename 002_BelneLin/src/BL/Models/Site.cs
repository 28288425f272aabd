/*
 * Holds a service site's name, contact details and coordinates, with the coordinates kept as text.
 */
using Newtonsoft.Json;

namespace BelneLin.BL.Models
{
    public class Site : Contracts.YMModelBase
    {
        /// <summary>
        /// Read and written in JSON under the name "id".
        /// </summary>
        [JsonProperty("id")]
        public string SiteID { get; set; }
        public int NSiteID { get; set; }
        public string SiteName { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Title { get; set; }
        public string Contact { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
    }
}
