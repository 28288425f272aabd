/*
 * Marks a log record as a call log and gives it a copy that keeps field values.
 */
using Newtonsoft.Json;

namespace BelneLin.BL.Models
{
    public class CallLog : LogRecord
    {
        public override char LogType => CallLogType;

        public override LogRecord Copy()
        {
            var newNote = JsonConvert.DeserializeObject<CallLog>(JsonConvert.SerializeObject(this));
            // ID is set after the JSON round trip, so the copy keeps this record's ID whatever the
            // JSON carried.
            newNote.ID = ID;
            return newNote;
        }
    }
}
