/*
 * Runs server-side scripts by OID, either directly or through a queue, and can stop execution.
 */
using System;


namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    internal interface IExecutionController : IDisposable
    {
        void Execute( DS.OID scriptOID, IScriptExecutionContext context);
        void QueueExecute( DS.OID scriptOID, IScriptExecutionContext context);
        void StopExecution();
    }
}
