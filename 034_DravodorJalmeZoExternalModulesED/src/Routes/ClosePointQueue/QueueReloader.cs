/*
 * Supplies nothing to reload: ReloadRequired is always false and Load returns null, so this
 * reloader never provides queue items.
 */
using Dravodor.TemplateLibrary.Queue;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.Routes.ClosePointQueue
{
    public class QueueReloader : IQueueReloader
    {
        public QueueReloader()
        {
        }

        #region IQueueReloader
        public bool ReloadRequired
        {
            get { return false; }
        }

        public IQueueObject[] Load()
        {
            return null;// При запуске очереди ничего не загружаем.
        }
        #endregion IQueueReloader
    }
}
