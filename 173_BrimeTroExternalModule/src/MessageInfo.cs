using System;
using DS;

namespace BrimeTro.ExternalModule
{
    [Serializable]
    public class MessageInfo
    {
        public string MsgID { get; set; } // idX_X для нових документів, ack.XXX для підтверджень

        /// <summary>
        /// Goes empty or unspecified when the download failed, so code that reads it must check
        /// IsEmptyOrUnspecified before use.
        /// </summary>
        public DS.OID RecordID { get; set; } // Nulls тоді, коли Downloader не вдалось завантажити документ

        /// <summary>
        /// A stable key for either case: the record id once the record is stored, otherwise the
        /// message id, so failed downloads still get a key.
        /// </summary>
        public string UniqueID
        {
            get { return RecordID.IsEmptyOrUnspecified() ? MsgID : RecordID.ToStringRepresentation(); }
        }

        public DateTime StartTime { get; set; }
        public DateTime FinishTime { get; set; }
        /// <summary>
        /// Pair with TotalBytes to show progress, for example 512 of 2048 bytes is 25%; TotalBytes
        /// may be zero, so guard the division.
        /// </summary>
        public long ProcessedBytes { get; set; }

        public DownloadState State { get; set; }
        public string ErrorMessage { get; set; }
        public string Content { get; set; }
        public bool Acknowledgement { get; set; }
        public string OrganizationName { get; set; } // Заповнюється для підтверджень про прийом та відстеження звірки журналів
        public long TotalBytes { get; set; }
    }
}
