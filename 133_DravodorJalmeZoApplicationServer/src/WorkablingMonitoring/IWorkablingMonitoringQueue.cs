/*
 * Contract for a queue of XML file names that can be reloaded and started.
 */
namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal interface IWorkablingMonitoringQueue
    {
        bool Add(string xmlFileNameQueueObject);
        void ReloadQueue();
        void Start();
    }
}
