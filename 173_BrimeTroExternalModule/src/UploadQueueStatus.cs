/*
 * Upload queue snapshot: queued and recently processed messages, shaped like DownloadQueueStatus.
 */
using System;

namespace BrimeTro.ExternalModule
{
    [Serializable]
    public class UploadQueueStatus
    {
        public MessageInfo[] MessagesInQueue { get; set; }
        public MessageInfo[] LastProcessedMessages { get; set; }
    }
}
