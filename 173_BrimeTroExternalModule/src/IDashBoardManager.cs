/*
 * Reads download and upload queue snapshots and removes entries: incoming ones by message ID,
 * outgoing ones by record OID.
 */
using System;
using DS;
using BrimeTro.ExternalModule.Internal;

namespace BrimeTro.ExternalModule
{
    public interface IDashBoardManager : IDisposable
    {
        DownloadQueueStatus GetDownloadStatus();
        void RemoveFromIncomingQueue(string[] msgIds);
        void RemoveFromOutgoingQueue(OID[] recordIDs);
        UploadQueueStatus GetUploadStatus();
    }
}
