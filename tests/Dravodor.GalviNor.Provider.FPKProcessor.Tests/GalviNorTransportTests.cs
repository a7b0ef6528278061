using System;
using System.IO;
using Dravodor.GalviNor.Provider.Messaging;
using Xunit;

namespace Dravodor.GalviNor.Provider.FPKProcessor.Tests
{
    /// <summary>
    /// 170's messaging manager through the processor (232) on GalviNor's Router and QueueManager stand-ins, with GalviNor
    /// installed in a folder of its own (the account manager's jobs run through the module program, VelveLinTests).
    /// </summary>
    public class GalviNorTransportTests : IDisposable
    {
        private readonly GalviNorInstallation _GalviNor = new GalviNorInstallation();

        public void Dispose()
        {
            _GalviNor.Dispose();
        }

        [Fact]
        public void AMessageSentToAnotherBoxIsQueuedForItAndReadOutWithItsAttachment()
        {
            AccountManager manager = new AccountManager();
            manager.CreateAccount(new AccountInformation { Name = "SENDER" }, AccountInformation.Fields.Name);
            manager.CreateAccount(new AccountInformation { Name = "RECIPIENT" }, AccountInformation.Fields.Name);
            string recipient = GalviNorInstallation.HostAddress.Replace("_$$HOST", "RECIPIENT");
            string attachment = Path.Combine(_GalviNor.Folder, "act.txt");
            File.WriteAllText(attachment, "акт");

            Messaging.FPK fpk = new Messaging.FPK();
            fpk.Sender = GalviNorInstallation.HostAddress.Replace("_$$HOST", "SENDER");
            fpk.Subject = "Акт";
            fpk.To.Add(new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress(recipient, null));
            fpk.AttachedFiles.Add(new Messaging.FPK.FPKAttachmentData { FullFileName = attachment, FileName = "act.txt" });
            Manager.Send("APF", "SENDER", fpk, string.Empty, Manager.GetQueueFolder());

            string[] names;
            Assert.Equal(1, ProcessorStarter.GetMessageForSend("RECIPIENT", "APF", out names));
            Assert.Equal(0, ProcessorStarter.GetMessageForSend("SENDER", "APF", out names));
            ProcessorStarter.GetMessageForSend("RECIPIENT", "APF", out names);
            using (Messaging.FPK read = new Messaging.FPK(Path.Combine(Path.Combine(ProcessorStarter.BoxFolderPath, "RECIPIENT"), names[0])))
            {
                Assert.Equal("Акт", read.Subject);
                Assert.Equal("акт", File.ReadAllText(Assert.Single(read.AttachedFiles).FullFileName));
            }
            ProcessorStarter.ReportSend("RECIPIENT", "APF", names[0], "TCPAPF_OK");
            Assert.Equal(0, ProcessorStarter.GetMessageForSend("RECIPIENT", "APF", out names));
        }
    }
}
