/*
 * Client update contracts: IApplicationUpdater reports an UpdateState for a client and streams the
 * update, while IClientPluginsUpdater runs a plugin update asynchronously.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater
{
    public interface IApplicationUpdater
    {
        UpdateState CheckUpdates(ClientInformation clientInformation);
        IO.StreamEx GetUpdates(ClientInformation clientInformation);
    }

    public interface IClientPluginsUpdater
    {
        /// <summary>
        /// Follows the Begin/End async pattern: the IAsyncResult returned here is passed to
        /// EndUpdate to obtain the bool result.
        /// </summary>
        IAsyncResult BeginUpdate(ISession session, DS.IProgressCallbackEx progressCallback, AsyncCallback callback, object state);
        bool EndUpdate(IAsyncResult ar);
        bool IsUpdateCanceled { get; set; }
        bool IsUpdating { get; }
        string PluginsPath { get; }
    }

    public enum UpdateState
    {
        UpdateNotNeed = 0,
        NeedUpdate = 1,
        ClientVersionNotSupported = 2,
        UpdateNotReady = 3,
        UpdateNotPresent = 4
    }
}
