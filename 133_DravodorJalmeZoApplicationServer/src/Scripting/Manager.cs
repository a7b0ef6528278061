/*
 * Wraps a server-side scripting manager that is built from the given execution controller and
 * exposes it through ServerSide. Disposing with disposing set to true releases that inner manager
 * before base disposal runs.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Scripting
{
    using System;

    internal class Manager : TemplateLibrary.DisposableMarshalByRefObject, IScriptingManagerInternal
    {
        #region Constructors

        public Manager(ServerSide.IExecutionController executionController)
        {
            // A null controller is rejected before the inner manager is built, so the manager is
            // never created without one.
            if (executionController == null)
            {
                throw new ArgumentNullException("executionController");
            }

            _ServerSideManager = new ServerSide.Manager(executionController);
        }

        #endregion

        #region IScriptingManagerInternal Members

        public ServerSide.IManager ServerSide
        {
            get
            {
                return _ServerSideManager;
            }
        }

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The field is passed by reference so the helper can clear it as well as dispose
                // it.
                TemplateLibrary.Disposable.TryDisposeAndClear(ref _ServerSideManager);
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Data

        private ServerSide.Manager _ServerSideManager;

        #endregion
    }
}
