/*
 * Adapts an IProgressCallback to a DS.IAsyncProgressCallback by passing each of its three calls,
 * with unchanged arguments, to the callback given at construction.
 */
using Dravodor.InternetMail;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.AutodetectSystem
{
    internal class ProgressCallbackRetranslartor : IProgressCallback
    {
        private DS.IAsyncProgressCallback _ProgressCallBack;
        /// <summary>
        /// The callback is stored without a null check, so a null argument fails only when the
        /// first call is forwarded.
        /// </summary>
        public ProgressCallbackRetranslartor(DS.IAsyncProgressCallback progressCallBack)
        {
            _ProgressCallBack = progressCallBack;
        }

        public void SetProgressItemsDescription(string[] positions)
        {
            _ProgressCallBack.SetProgressItemsDescription(positions);
        }

        public void SetProgressItemDescription(int index, string description)
        {
            _ProgressCallBack.SetProgressItemDescription(index, description);
        }

        public void SetPositionCompleteState(int index)
        {
            _ProgressCallBack.SetPositionCompleteState(index);
        }
    }
}
