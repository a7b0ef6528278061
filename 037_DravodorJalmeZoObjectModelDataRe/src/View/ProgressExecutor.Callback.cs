using System;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    public partial class ProgressExecutor
    {
        private ProgressCallback _ProgressCallbackEx;

        /// <summary>
        /// A progress callback to hand to a server call made in the work method: the position (in
        /// percent) goes to Progress, the description to StatusMessage, and once the user has pressed
        /// the stop button the next report throws StopAction back to the server.
        /// </summary>
        public DS.IProgressCallbackEx ProgressCallbackEx
        {
            get { return _ProgressCallbackEx ?? (_ProgressCallbackEx = new ProgressCallback(this)); }
        }

        /// <summary>
        /// Derives from MarshalByRefObject so the server calls back into this instance by reference.
        /// </summary>
        private class ProgressCallback : MarshalByRefObject, DS.IProgressCallbackEx
        {
            private readonly ProgressExecutor _Executor;

            public ProgressCallback(ProgressExecutor executor)
            {
                _Executor = executor;
            }

            public void SetPosition(float Position)
            {
                _StopIfRequested();
                _Executor.Progress = (int)Position;
            }

            public void SetDescription(string description)
            {
                _StopIfRequested();
                _Executor.StatusMessage = description;
            }

            public void SetPositionAndDescription(float Position, string description)
            {
                SetPosition(Position);
                SetDescription(description);
            }

            private void _StopIfRequested()
            {
                if (_Executor.StopProgress)
                    throw new DS.StopAction();
            }
        }
    }
}
