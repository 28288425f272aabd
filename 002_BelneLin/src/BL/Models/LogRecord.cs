/*
 * Serves as the base record for student log entries, which store their date as text and read it
 * back as a DateTime. Subclasses supply the type letter and a copy that keeps field values. The
 * base Copy returns a fresh record with constructor defaults.
 */
using Newtonsoft.Json;
using System;
using BelneLin.BL.Contracts;

namespace BelneLin.BL.Models
{
    public class LogRecord : YMModelBase
    {
        public const char SeitLogType = 'S';
        public const char CallLogType = 'C';
        public string StdID { get; set; }
        public virtual char LogType { get; }
        public string ContactType { get; set; }
        public string Description { get; set; }
        public string strDate { get; set; }
        [SQLite.Ignore]
        public DateTime DOS => Convert.ToDateTime(strDate);
        public bool Deleted { get; set; }
        public string AddBy { get; set; }
        public virtual LogRecord Copy()
        {
            return new LogRecord();
        }
        public LogRecord()
        {
            RecNum = -1;
            // strDate uses the current culture's short date format, and DOS parses it back with
            // that same culture.
            strDate = DateTime.Today.ToShortDateString();
        }
    }
}
