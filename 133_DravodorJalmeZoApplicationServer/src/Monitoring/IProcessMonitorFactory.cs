/*
 * Supplies the IProcessMonitor instance through a single property.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Monitoring
{
    internal interface IProcessMonitorFactory
    {
        IProcessMonitor ProcessMonitor { get; }
    }
}
