/*
 * Exposes script execution as a remotable object. It derives from DisposableMarshalByRefObject and
 * forwards Execute, QueueExecute and StopExecution unchanged to the IExecutionController given at
 * construction.
 */
using System;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting;
using DS;
using Dravodor.DualServiceModel;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    class Manager : DisposableMarshalByRefObject, IManager
    {
        private readonly IExecutionController _ExecutionController;

        public Manager(IExecutionController executionController)
        {
            // A null controller is rejected here, so none of the forwarding methods can reach a
            // null reference.
            if (executionController == null)
                throw new ArgumentNullException("executionController");

            _ExecutionController = executionController;
        }

        #region IScriptManager Members
        public void Execute(OID scriptOID, IScriptExecutionContext context)
        {
            _ExecutionController.Execute(scriptOID, context);
        }

        public void QueueExecute(OID scriptOID, IScriptExecutionContext context)
        {
            _ExecutionController.QueueExecute(scriptOID, context);
        }

        public void StopExecution()
        {
            _ExecutionController.StopExecution();
        }
        #endregion
    }
}
