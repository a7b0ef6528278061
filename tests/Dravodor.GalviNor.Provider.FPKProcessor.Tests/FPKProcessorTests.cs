using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Dravodor.GalviNor.Provider.FPKProcessor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.GalviNor.Provider.FPKProcessor.Tests
{
    public class FPKProcessorTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "fpkprocessor-tests-" + Guid.NewGuid().ToString("N"));

        public FPKProcessorTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(_Folder, true); } catch { }
        }

        [Fact]
        public void TheAbonentsIniIsReadBySectionAndKeyInWindows1251()
        {
            string iniPath = Path.Combine(_Folder, "abonents.ini");
            string text = "[ivanov]\r\n#FULLNAME=Иванов Иван\r\n#PHONE=123 ; office\r\n[petrov]\r\n#ABSADDRESS=C=UA/ADMD=X/PN=petrov\r\n#absaddress=again\r\n";
            File.WriteAllBytes(iniPath, Encoding.GetEncoding(1251).GetBytes(text));

            Dictionary<string, Dictionary<string, string>> accounts;
            ProcessorStarter.IniParserParse(iniPath, out accounts);

            Assert.Equal(2, accounts.Count);
            Assert.Equal("Иванов Иван", accounts["IVANOV"]["#FULLNAME"]);
            // A semicolon starts a comment; the space before it stays in the value.
            Assert.Equal("123 ", accounts["ivanov"]["#PHONE"]);
            // Keys of a section are one key whatever their case: the later line wins (the value after the first '=' up to the next).
            Assert.Single(accounts["petrov"]);
            Assert.Equal("again", accounts["petrov"]["#ABSADDRESS"]);
        }

        [Fact]
        public void AnAbonentsIniThatIsNotThereGivesNoAccounts()
        {
            Dictionary<string, Dictionary<string, string>> accounts;
            ProcessorStarter.IniParserParse(Path.Combine(_Folder, "missing.ini"), out accounts);

            Assert.Empty(accounts);
        }

        [Fact]
        public void APackageSavedByTheProcessorIsReadBackWithItsFieldsAndFiles()
        {
            string attachmentPath = Path.Combine(_Folder, "звіт.txt");
            File.WriteAllText(attachmentPath, "рядок 1\nрядок 2");
            Dravodor.GalviNor.Provider.Messaging.FPK fpk = new Dravodor.GalviNor.Provider.Messaging.FPK();
            fpk.Sender = "C=UA/ADMD=GALVINOR/PRMD=DRAVODOR/O=ORG/PN=ivanov";
            fpk.SenderName = "Іванов Іван";
            fpk.Subject = "Звіт за грудень";
            fpk.To.Add(new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress("C=UA/ADMD=GALVINOR/PRMD=DRAVODOR/O=ORG/PN=petrov", null, "Петров"));
            fpk.Body = "Добрий день";
            fpk.BodyType = Dravodor.GalviNor.Provider.Messaging.BodyTypes.Win1251;
            fpk.Priority = Dravodor.GalviNor.Provider.Messaging.FPKPriority.High;
            fpk.DeliveredReportRequested = true;
            fpk.AttachedFiles.Add(new Dravodor.GalviNor.Provider.Messaging.FPK.FPKAttachmentData { FullFileName = attachmentPath, FileName = "звіт.txt", MediaType = "text/plain" });

            string saved = fpk.SaveTo(_Folder);
            Dravodor.GalviNor.Provider.Messaging.FPK read = new Dravodor.GalviNor.Provider.Messaging.FPK(saved);

            Assert.Equal(fpk.Sender, read.Sender);
            Assert.Equal(fpk.SenderName, read.SenderName);
            Assert.Equal(fpk.Subject, read.Subject);
            Assert.Equal("C=UA/ADMD=GALVINOR/PRMD=DRAVODOR/O=ORG/PN=petrov", Assert.Single(read.To).Address);
            Assert.Equal("Добрий день", read.Body);
            Assert.Equal(fpk.Priority, read.Priority);
            Assert.True(read.DeliveredReportRequested);
            Assert.False(read.ReadReportRequested);
            Assert.Equal(fpk.ID, read.ID);
            Dravodor.GalviNor.Provider.Messaging.FPK.FPKAttachmentData file = Assert.Single(read.AttachedFiles);
            Assert.Equal("звіт.txt", file.FileName);
            Assert.Equal("text/plain", file.MediaType);
            Assert.Equal(File.ReadAllBytes(attachmentPath), File.ReadAllBytes(file.FullFileName));
        }

        [Fact]
        public void EveryValueOfAHeaderWithSeveralValuesIsSaved()
        {
            Dravodor.GalviNor.Provider.Messaging.FPK fpk = new Dravodor.GalviNor.Provider.Messaging.FPK();
            fpk.Sender = "C=UA/ADMD=GALVINOR/PRMD=DRAVODOR/O=ORG/PN=ivanov";
            fpk.To.Add(new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress("C=UA/ADMD=GALVINOR/PRMD=DRAVODOR/O=ORG/PN=petrov", null));
            fpk.Headers.Add(".X-NOTE", "one");
            fpk.Headers.Add(".X-NOTE", "two");

            Dravodor.GalviNor.Provider.Messaging.FPK read = new Dravodor.GalviNor.Provider.Messaging.FPK(fpk.SaveTo(_Folder));

            Assert.Equal(new[] { "one", "two" }, read.Headers.GetValues(".X-NOTE"));
        }

        [Fact]
        public void APackageOfNormalPriorityBecomesAMailOfNormalPriority()
        {
            Dravodor.GalviNor.Provider.Messaging.FPK fpk = new Dravodor.GalviNor.Provider.Messaging.FPK();
            fpk.Sender = "C=UA/ADMD=GALVINOR/PRMD=DRAVODOR/O=ORG/PN=ivanov";
            fpk.To.Add(new Dravodor.JalmeZo.Messaging.MailMessageAdapting.ExtendedMailAddress("C=UA/ADMD=GALVINOR/PRMD=DRAVODOR/O=ORG/PN=petrov", null));
            fpk.Body = "text";
            fpk.Priority = Dravodor.GalviNor.Provider.Messaging.FPKPriority.Normal;

            var mail = new Dravodor.GalviNor.Provider.Converters.FPKToMailMessageConvertor().Convert(fpk, false);

            Assert.Equal(Dravodor.InternetMail.Mail.MailPriority.Normal, mail.Priority);
        }

        [Fact]
        public void ARouterCallThatFailsComesBackWithTheProcessorsMessage()
        {
            // The processor writes the failed call's message where the result code would stand; the provider raises it.
            Dictionary<string, Dictionary<string, string>> abonent;
            COMException error = Assert.Throws<COMException>(() => ProcessorStarter.GetAbonentInfo("box1", "GetAbonentFields", out abonent));
            Assert.StartsWith("GetAbonentInfo: ", error.Message);
            Assert.True(error.Message.Length > "GetAbonentInfo: ".Length);
        }
    }
}
