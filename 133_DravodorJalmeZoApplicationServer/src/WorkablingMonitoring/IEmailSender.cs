/*
 * Sends an event email for one monitoring file using the given settings.
 */
namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal interface IEmailSender
    {
        void SendEventEmail( ISettings settings, MonitoringFile monitoringFile );
    }
}
