/*
 * Download progress model: DownloadState marks each message's stage, DownloadStateFormatter turns
 * a stage into a Ukrainian display label, and DownloadQueueStatus holds arrays of queued and
 * recently processed MessageInfo entries.
 */
using System;

namespace BrimeTro.ExternalModule
{
    public enum DownloadState : byte
    {
        Unspecified = 0,
        Started,
        Finished,
        Failed
    }

    public class DownloadStateFormatter
    {
        public static string ToString(DownloadState state)
        {
            switch (state)
            {
                case DownloadState.Unspecified:
                    return String.Empty;
                case DownloadState.Started:
                    return "Розпочато";
                case DownloadState.Finished:
                    return "Завершено";
                case DownloadState.Failed:
                    return "Помилка";
                // A byte value with no named member, e.g. (DownloadState)9, falls back to its
                // numeric text "9".
                default:
                    return state.ToString();
            }
        }
    }

    [Serializable]
    public class DownloadQueueStatus
    {
        public MessageInfo[] MessagesInQueue { get; set; }
        public MessageInfo[] LastProcessedMessages { get; set; }
    }
}
