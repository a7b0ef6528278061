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
        public void APackageThatCannotBeOpenedComesBackAsTheProcessorsError()
        {
            // Opening an FPK package is the work of GalviNor's native fservdll.dll, not present here: the processor
            // writes the failure to its error file and the provider raises it.
            string fpkPath = Path.Combine(_Folder, "message.fpk");
            File.WriteAllBytes(fpkPath, new byte[] { 1, 2, 3 });

            ApplicationException error = Assert.Throws<ApplicationException>(() => new Dravodor.GalviNor.Provider.Messaging.FPK(fpkPath));
            Assert.Contains("fservdll", error.Message);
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
