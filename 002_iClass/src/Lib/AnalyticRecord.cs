/*
 * Times how long each item stays open, stores each timing as an Analytics row in LIC.db, and
 * uploads the rows not sent yet. BeginLogging keeps one open LogRecord in a field and EndLogging
 * turns it into a row, so one instance times one item at a time; a second BeginLogging drops the
 * first record without a row. GetLogRecordsFromDb(false) reads the unsent rows with their ROWID.
 * SendToServerAsync posts them and marks those same ROWIDs sent only after a success status, so a
 * failed upload leaves them for the next call.
 */
using iClass.Data;
using iClass.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace iClass.Lib
{
    /// <summary>
    /// Logs how long each thing is used, one row of LIC.db's Analytics table for each
    /// BeginLogging that EndLogging closes, and uploads the rows not sent yet.
    /// </summary>
    public class AnalyticRecord
    {
        /// <summary>
        /// The record between BeginLogging and EndLogging. It is null when none is open, which
        /// makes a repeated EndLogging write nothing.
        /// </summary>
        private LogRecord current;

        /// <summary>
        /// True while SendToServerAsync uploads.
        /// </summary>
        public bool IsBusy { get; private set; }

        public void BeginLogging(RecordType recordType, int recordId, int subjectId, int chapterId)
        {
            current = new LogRecord
            {
                RecordType = recordType,
                RecordId = recordId,
                SubjectId = subjectId,
                ChapterId = chapterId,
                RecordAccessedStartTime = DateTime.Now
            };
        }

        /// <summary>
        /// Writes the record that BeginLogging opened; does nothing when none is open.
        /// </summary>
        public void EndLogging()
        {
            if (current == null)
            {
                return;
            }
            // The field is cleared before the insert, so a second EndLogging, or one after a
            // failed insert, adds no further row for this record.
            LogRecord record = current;
            current = null;
            record.RecordAccessedEndTime = DateTime.Now;
            // Whole seconds, truncated: a record open from 10:00:00.0 to 10:01:30.9 stores 90.
            record.RecordTimeUsedSeconds = (int)(record.RecordAccessedEndTime - record.RecordAccessedStartTime).TotalSeconds;
            // isSentToServer starts at 0, so GetLogRecordsFromDb(false) picks the row up for the
            // next upload.
            new SQLiteHelper().RunLICCmd(
                "Insert Into Analytics (RecordType, RecordId, RecordAccessedStartTime, RecordAccessedEndTime, RecordTimeUsedSeconds, isSentToServer, SubjectId, ChapterId) " +
                "Values (@RecordType, @RecordId, @Start, @End, @Seconds, 0, @SubjectId, @ChapterId)",
                new SQLiteParameter("@RecordType", (int)record.RecordType),
                new SQLiteParameter("@RecordId", record.RecordId),
                new SQLiteParameter("@Start", record.RecordAccessedStartTime),
                new SQLiteParameter("@End", record.RecordAccessedEndTime),
                new SQLiteParameter("@Seconds", record.RecordTimeUsedSeconds),
                new SQLiteParameter("@SubjectId", record.SubjectId),
                new SQLiteParameter("@ChapterId", record.ChapterId));
        }

        public List<LogRecord> GetLogRecordsFromDb(bool sent)
        {
            // ROWID is selected by name because SendToServerAsync marks rows sent by it.
            DataTable rows = new SQLiteHelper().GetLICData("Select ROWID, * From Analytics Where isSentToServer = @sent",
                new SQLiteParameter("@sent", sent ? 1 : 0));
            // Every column goes through Convert, so a NULL in any of these columns throws here
            // instead of giving a default.
            return rows.AsEnumerable().Select(row => new LogRecord
            {
                ROWID = Convert.ToInt32(row["ROWID"]),
                RecordType = (RecordType)Convert.ToInt32(row["RecordType"]),
                RecordId = Convert.ToInt32(row["RecordId"]),
                SubjectId = Convert.ToInt32(row["SubjectId"]),
                ChapterId = Convert.ToInt32(row["ChapterId"]),
                RecordAccessedStartTime = Convert.ToDateTime(row["RecordAccessedStartTime"]),
                RecordAccessedEndTime = Convert.ToDateTime(row["RecordAccessedEndTime"]),
                RecordTimeUsedSeconds = Convert.ToInt32(row["RecordTimeUsedSeconds"]),
                isSentToServer = Convert.ToInt32(row["isSentToServer"]) != 0
            }).ToList();
        }

        /// <summary>
        /// Posts the records as JSON to the licence server and marks them sent once it accepts
        /// them; otherwise they stay unsent for the next upload.
        /// </summary>
        public async Task SendToServerAsync(int instituteId, List<LogRecord> records)
        {
            IsBusy = true;
            try
            {
                string siteKey = iClass.Key.License.GetSystemKey();
                foreach (LogRecord record in records)
                {
                    // These are set on the caller's own LogRecord objects, so the records keep the
                    // values after the call.
                    record.InstituteId = instituteId;
                    record.SiteKey = siteKey;
                }
                using (var client = new HttpClient())
                {
                    var content = new StringContent(JsonConvert.SerializeObject(records), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await client.PostAsync(Properties.Settings.Default.URL + "web.ashx", content);
                    // Any status outside 200–299 leaves every record of the batch unsent.
                    if (response.IsSuccessStatusCode)
                    {
                        var helper = new SQLiteHelper();
                        foreach (LogRecord record in records)
                        {
                            // There is one UPDATE for each record. If one throws, the catch ends
                            // the loop and the later records stay unsent, to be posted again next
                            // time.
                            helper.RunLICCmd("Update Analytics Set isSentToServer = 1 Where ROWID = @rowid",
                                new SQLiteParameter("@rowid", record.ROWID));
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // This runs in finally, so IsBusy turns false even when the post or an update
                // throws.
                IsBusy = false;
            }
        }
    }
}
