/*
 * Describes one timed access to a record inside a subject and chapter, with its start and end
 * times, the seconds used, whether it was sent to the server, a row id, the institute and a site
 * key.
 */
using System;

namespace iClass.Models
{
   public class LogRecord
    {
       
        public RecordType RecordType { get; set; }
        public int SubjectId { get; set; }
        public int ChapterId { get; set; }
        public int RecordId { get; set; }
        public DateTime RecordAccessedStartTime { get; set; }
        public DateTime RecordAccessedEndTime { get; set; }
        /// <summary>
        /// This value is kept apart from the two timestamps, and nothing here keeps it equal to
        /// their difference.
        /// </summary>
        public int RecordTimeUsedSeconds { get; set; }
        public bool isSentToServer { get; set; }
        public int ROWID { get; set; }
        public int InstituteId { get; set; }
        public string SiteKey { get; set; }
    }
}
