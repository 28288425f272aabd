/*
 * Defines a student goal that is stored locally and sent as JSON, plus a small pair that carries a
 * goal's accuracy.
 */
using Newtonsoft.Json;
using SQLite;
using BelneLin.BL.Contracts;

namespace BelneLin.BL.Models
{
    public class Goal : YMModelBase
    {
        public string StdID { get; set; }
        public string ServiceType { get; set; }
        public string Description { get; set; }
        public int GoalFreq { get; set; }
        /// <summary>
        /// Accuracy and Expanded are skipped by both JSON and SQLite, so they are never saved and
        /// read 0 and false after a reload.
        /// </summary>
        [JsonIgnore]
        [Ignore]
        public int Accuracy { get; set; }
        [JsonIgnore]
        [Ignore]
        public bool Expanded { get; set; }
    }
    public class GoalAccuracy
    {
        /// <summary>
        /// Lower-case JSON names give the serialized form "goalID" and "accuracy".
        /// </summary>
        [JsonProperty(PropertyName = "goalID")]
        public int GoalID { get; set; }
        [JsonProperty(PropertyName = "accuracy")]
        public int Accuracy { get; set; }
    }
}
