/*
 * Read-only monitoring settings: log path, active flag, sender, recipients, SMTP server, port and
 * password, plus a validity flag.
 */
namespace Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring
{
    internal interface ISettings
    {
        string FilesLogPath { get; }
        bool Active { get; }
        string SenderAddress { get; }
        string RecipientAddresses { get; }
        string SMTPServer { get; }
        int Port { get; }
        string Password { get; }
        bool Valid { get; }
    }
}
