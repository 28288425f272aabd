/*
 * Specializes LogRecord: Copy makes a separate object through a JSON round-trip and then sets ID,
 * and LogType reports SeitLogType.
 */
using Newtonsoft.Json;
using BelneLin.BL.Models;

namespace BelneLin.BL.Models
{
    public class SeitLog : LogRecord
    {

        public override LogRecord Copy()
        {
            var copy = JsonConvert.DeserializeObject<SeitLog>(JsonConvert.SerializeObject(this));
            copy.ID = this.ID;
            return copy;
        }

        public override char LogType => SeitLogType;
    }
}
