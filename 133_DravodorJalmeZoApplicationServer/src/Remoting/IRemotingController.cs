/*
 * Remoting manager that is also disposable and an object-container notifier, initialized with a
 * session factory.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;



namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
    internal interface IRemotingController : IRemotingManager, IDisposable, IObjectContainerNotifierEx
    {
        void Initialize( Dravodor.JalmeZo.ApplicationServer.ISessionFactory sessionFactory );
    }
}
