/*
 * Saves, deletes, validates and lists contact log records for students, keeping a local store and
 * the server in step. When local saving is allowed, save and delete first check for offline mode.
 * Otherwise they post the record to one of two endpoints, chosen by its log type, and read a
 * pipe-delimited reply. Outside invoice mode, a connection failure falls back to storing the
 * record locally as unsynced and still reports Success; other failures return Error with a
 * message. GetLogRecords filters the in-memory Models list inherited from the base manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelneLin.BL.Models;
using Xamarin.Essentials;
using BelneLin.Data;
using BelneLin.DL;
using BelneLin.Helpers;
using System.Text;
using System.Net.Sockets;
using System.Net;

namespace BelneLin.BL.Managers
{
    public class LogsManager: YMBaseModelManager<LogRecord>
    {
        private char _logType;
        private readonly bool invoiceMode;
        public  string[] ContactTypes => _contactTypes.Value;

        /// <summary>
        /// Static, so every LogsManager shares one array, built on the first read of ContactTypes.
        /// </summary>
        private static readonly Lazy<string[]> _contactTypes = new Lazy<string[]>(() => new string[] {
                       "Phone Call",
                       "Direct Contact",
                       "Note Book",
                       "Anecdote"
                   });

        /// <summary>
        /// invoiceMode turns off the offline fallbacks: in that mode a record is not stored as
        /// unsynced when the server cannot be reached.
        /// </summary>
        public LogsManager(bool saveToDisk, char logType, bool invoiceMode = false)
            : base(saveToDisk)
        {
            _logType = logType;
            this.invoiceMode = invoiceMode;
        }

        public async Task<Tuple<string, string>> SaveLogRecord(LogRecord record)
        {
            // Only a manager that saves to disk and is not in invoice mode may skip the server; it
            // does so when offline mode is set or no connection is detected.
            if (!invoiceMode && SaveToDisk)
            {
                if (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected())
                {
                    
                    record.Synced = false;
                    SaveModel(record);
                    return Tuple.Create("Success", "");
                }
            }

            object data = null;
            string uri = null;
            // Seit logs go under the key record and other logs under callLog, each to its own
            // endpoint; the anonymous member names become the JSON keys, so renaming them changes
            // the request.
            if (record.LogType == LogRecord.SeitLogType)
            {
                data = new { record, udid = Settings.WebID };
                uri = "/saveSLogRecord";
            } 
            else
            {
                data = new { callLog = record, udid = Settings.WebID };
                uri = "/saveCLogRecord";
            }

            try
            {
                string res = await GalbeliaService.Instance.SaveItem(data, uri);
                // Field 0 of the split reply holds the status, field 2 the error text and field 3
                // the server record number; for example, a reply whose fields are Success, two
                // others and 57 stores RecNum 57.
                var resValues = res.Split('|');
                if (resValues[0] == "Success")
                {
                    record.Synced = true;
                    record.RecNum = Convert.ToInt32(resValues[3]);
                    SaveModel(record);
                    return Tuple.Create("Success", "");
                }
                else
                {
                    return Tuple.Create("Error", resValues[2]);
                }
            }
            catch (Exception e)
            {
                // A negative RecNum is raised to 0 before the record can be stored locally.
                if (record.RecNum < 0)
                {
                    record.RecNum = 0;
                }

                var isConnectionException = false;
                // Only an unreachable network, a failed connect, a timeout or a failed name lookup
                // count as connection failures; any other exception is returned as an error with
                // its message.
                switch (e)
                {
                    case SocketException ex: isConnectionException = (ex.SocketErrorCode == SocketError.NetworkUnreachable); break;
                    case WebException ex: isConnectionException = (ex.Status == WebExceptionStatus.ConnectFailure || ex.Status == WebExceptionStatus.Timeout || ex.Status == WebExceptionStatus.NameResolutionFailure); break;
                }
                if (!isConnectionException)
                {
                    return Tuple.Create("Error", e.Message);
                }

                if (invoiceMode)
                {
                    return Tuple.Create("Error", "You must be online to use this feature");
                }

                record.Synced = false;
                SaveModel(record);
                return Tuple.Create("Success", "");
            }
        }

        public async Task<Tuple<string, string>> DeleteLogRecord(LogRecord record)
        {
            // The Deleted flag is what carries the delete, since the record is posted to the same
            // save endpoint that SaveLogRecord uses.
            record.Deleted = true;

            // A record with RecNum zero or below is removed from the local store here, and the
            // method still goes on to the offline and server steps below.
            if (record.RecNum <= 0)
            {
                DeleteLogRecordFromDisk(record);
            }

            if (!invoiceMode && SaveToDisk)
            {
                if (Settings.OfflineMode || !GalbeliaService.Instance.IsConnected())
                {
                    record.Synced = false;
                    SaveModel(record);
                    return Tuple.Create("Success", "");
                }
            }

            object data = null;
            string uri = null;
            if (record.LogType == LogRecord.SeitLogType)
            {
                data = new { record, udid = Settings.WebID };
                uri = "/saveSLogRecord";
            }
            else
            {
                data = new { callLog = record, udid = Settings.WebID };
                uri = "/saveCLogRecord";
            }

            try
            {
                string res = await GalbeliaService.Instance.SaveItem(data, uri);
                var resValues = res.Split('|');
                if (resValues[0] == "Success")
                {
                    record.Synced = true;
                    record.RecNum = Convert.ToInt32(resValues[3]);
                    // After the server accepts the delete, the record is dropped from disk and
                    // from Models.
                    DeleteLogRecordFromDisk(record);
                    return Tuple.Create("Success", "");
                }
                else
                {
                    // A rejected delete clears the flag, so the record shows in GetLogRecords
                    // again.
                    record.Deleted = false;
                    return Tuple.Create("Error", resValues[2]);
                }
            }
            catch (Exception e)
            {
                var isConnectionException = false;
                switch (e)
                {
                    case SocketException ex: isConnectionException = (ex.SocketErrorCode == SocketError.NetworkUnreachable); break;
                    case WebException ex: isConnectionException = (ex.Status == WebExceptionStatus.ConnectFailure || ex.Status == WebExceptionStatus.Timeout || ex.Status == WebExceptionStatus.NameResolutionFailure); break;
                }

                if (!isConnectionException)
                {
                    return Tuple.Create("Error", e.Message);
                }

                if (invoiceMode)
                {
                    return Tuple.Create("Error", "You must be online to use this feature");
                }
                record.Synced = false;
                // Keeps Deleted set, so the stored copy holds the pending delete while
                // GetLogRecords hides it.
                record.Deleted = true;
                SaveModel(record);
                return Tuple.Create("Success", "");
            }
        }

        private void DeleteLogRecordFromDisk(LogRecord record)
        {
            // Records without a positive local ID, or in a manager that does not save to disk, are
            // left untouched, including in Models.
            if (SaveToDisk && record.ID > 0)
            {
                // The log type decides which database delete runs, through a cast to CallLog or
                // SeitLog.
                if (record.LogType == LogRecord.CallLogType)
                {
                    YMDatabase.DeleteItem(record as CallLog);
                }
                else
                {
                    YMDatabase.DeleteItem(record as SeitLog);
                }

                Models.Remove(record);
            }
        }

        public Tuple<HashSet<string>, string> ValidateLogRecord(LogRecord record)
        {
            // Each failed check adds a field key for the screen to focus and one line of text; an
            // empty set and an empty string mean the record is valid.
            var focusFields = new HashSet<string>();

            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(record.strDate))
            {
                focusFields.Add("DOS");
                sb.AppendLine("Date of contact cannot be blank.");
            }

            if (string.IsNullOrEmpty(record.ContactType))
            {
                focusFields.Add("Contact");
                sb.AppendLine("Contact type cannot be blank.");
            }

            if (string.IsNullOrEmpty(record.Description))
            {
                focusFields.Add("Description");
                sb.AppendLine("Description cannot be blank.");
            }

            return Tuple.Create(focusFields, sb.ToString());
        }

        public List<LogRecord> GetLogRecords(Student student)
        {
            // Returns a new list of one student's records not marked deleted, newest date of
            // service first.
            return Models.Where(x => x.StdID == student.StdID && x.Deleted == false).OrderByDescending(x=> x.DOS).ToList();
        }
    }
}
