using System;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing
{
    /// <summary>
    /// The mailing controller ServerSession creates, registers with its event manager and disposes.
    /// No part held it, and nothing in the code says which events it handled, so it is written with
    /// only what its caller uses: it is a subscriber of the event manager (one that takes no
    /// container notifications) that holds the module session until it is disposed.
    /// </summary>
    internal class Controller : IObjectContainerNotifierBase, IDisposable
    {
        private ISession _Session;

        public Controller(ISession session)
        {
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        public void Dispose()
        {
            _Session = null;
        }
    }
}
