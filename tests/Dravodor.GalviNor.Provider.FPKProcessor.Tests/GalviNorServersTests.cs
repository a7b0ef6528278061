using System;
using System.IO;
using Dravodor.GalviNor.Provider.Messaging;
using Xunit;

namespace Dravodor.GalviNor.Provider.FPKProcessor.Tests
{
    /// <summary>
    /// The account manager (170) and the messaging manager through the processor (232) on GalviNor's Router and QueueManager
    /// stand-ins, with GalviNor installed in a folder of its own.
    /// </summary>
    public class GalviNorServersTests : IDisposable
    {
        private readonly GalviNorInstallation _GalviNor = new GalviNorInstallation();

        public void Dispose()
        {
            _GalviNor.Dispose();
        }

        [Fact]
        public void ABoxIsCreatedListedLockedAndDeleted()
        {
            AccountManager manager = new AccountManager();
            manager.CreateAccount(new AccountInformation { Name = "box1", DisplayName = "Іванов І." }, AccountInformation.Fields.Name | AccountInformation.Fields.DisplayName);

            Assert.Equal(new[] { "BOX1" }, manager.AccountNames);
            AccountInformation info = Assert.Single(manager.GetAccountInformation(new[] { "BOX1" }, AccountInformation.Fields.All));
            Assert.Equal("Іванов І.", info.DisplayName);
            Assert.Equal(GalviNorInstallation.HostAddress.Replace("_$$HOST", "BOX1"), info.Address);
            Assert.Equal(GalviNorInstallation.HostAddress, manager.HostAddress);

            manager.SetAccountLock("BOX1", true);
            Assert.True(manager.IsAccountLocked("BOX1"));
            manager.SetAccountLock("BOX1", false);
            Assert.False(manager.IsAccountLocked("BOX1"));

            InvalidOperationException twice = Assert.Throws<InvalidOperationException>(() => manager.CreateAccount(new AccountInformation { Name = "BOX1" }, AccountInformation.Fields.Name));
            Assert.Equal("account already exists", twice.Message.Trim());

            Assert.Equal(0, manager.DeleteAccount("BOX1"));
            Assert.Empty(manager.AccountNames);
        }

        [Fact]
        public void ARouteItemIsListedAtItsLevel()
        {
            AccountManager manager = new AccountManager();
            manager.AddRouteItem("BRANCH", RouteLevel.OU);

            Assert.Equal(new[] { "BRANCH" }, manager.GetRoutList(RouteLevel.OU, false));
            Assert.Empty(manager.GetRoutList(RouteLevel.ORG, false));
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
