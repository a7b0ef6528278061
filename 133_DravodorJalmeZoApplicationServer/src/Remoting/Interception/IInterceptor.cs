/*
 * Remoting message interceptor shaped like a .NET Remoting message sink. The synchronous call
 * receives the next sink and returns a message. The asynchronous call also receives a reply sink
 * and returns a message control.
 */
using EXC = Dravodor.JalmeZo.ApplicationServer.ExternalModules;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting.Interception
{
    internal interface IInterceptor
    {
        System.Runtime.Remoting.Messaging.IMessage SyncProcessMessage( System.Runtime.Remoting.Messaging.IMessage message, System.Runtime.Remoting.Messaging.IMessageSink nextSink );
        System.Runtime.Remoting.Messaging.IMessageCtrl AsyncProcessMessage( System.Runtime.Remoting.Messaging.IMessage message, System.Runtime.Remoting.Messaging.IMessageSink replySink, System.Runtime.Remoting.Messaging.IMessageSink nextSink );
    }

}
