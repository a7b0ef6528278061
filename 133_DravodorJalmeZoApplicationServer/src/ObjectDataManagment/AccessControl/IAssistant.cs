/*
 * Disposable bundle exposing the object ACL cache and the actors assistant.
 */
using System;



namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl
{
    internal interface IAssistant : IDisposable
    {
        IObjectACLCache ACLCache { get; }
        IActorsAssistant ActorsAssistant { get; }
    }
}
