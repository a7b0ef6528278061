using System;
using System.IO;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Xunit;

namespace BrimeTro.Express.Plugin.Tests
{
    /// <summary>
    /// The exchange package of a document: the sending side packs the header and its files (XMLSaver, into the user's
    /// OBTELIX\Sent folder), the receiving side unpacks it (XMLLoader) into a document with its files and signatures.
    /// </summary>
    public class ExchangePackageTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "BrimeTro.Express.Plugin.Tests." + Guid.NewGuid().ToString("N"));
        private string _SentFolder;

        public ExchangePackageTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
            if (_SentFolder != null && Directory.Exists(_SentFolder))
                Directory.Delete(_SentFolder, true);
        }

        private string File(string name, string text)
        {
            string path = Path.Combine(_Folder, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>A document header as the outgoing form builds it, with one signed file.</summary>
        private static Header Header(string description, string signatureOf)
        {
            var header = new Header("11111111", "Sender bank", "00000000");
            new MOREQ_OBTELIX("1.0") { FromDepartment = "DEP-7" }.ApplyStandart(header);
            header.to_org_id = "22222222";
            new DocumentPreparer(header).PrepareDocument("1.0");
            header.Document.idnumber = "DOC-1";
            header.Document.annotation = "On the annual report";
            header.Document.RegNumber = new RegNumber { Value = "12/345", regdate = new DateTime(2024, 3, 5) };
            header.Document.DocTransfer = new[] { new DocTransfer { idnumber = "T1", description = description, file_name = "report.txt", type = ".txt" } };
            header.Expansion.StaticExpansion.DigitalSignatures = new[] { new SignInfoForFile { DocTransfer_idnumber = "T1", SignData = System.Text.Encoding.ASCII.GetBytes(signatureOf) } };
            return header;
        }

        private string Save(Header header, params string[] files)
        {
            string package = (string)Plugin.Call(Plugin.Create("BrimeTro.Express.Plugin.XMLSaver"), "SaveToFile", header, Plugin.Files(files));
            _SentFolder = Path.GetDirectoryName(package);
            return package;
        }

        private object Load(string package)
        {
            // The receiving side works on its own copy, as the client does in its Inbox cache.
            string copy = Path.Combine(_Folder, "in", Path.GetFileName(package));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            System.IO.File.Copy(package, copy);
            return Plugin.Call(Plugin.Create("BrimeTro.Express.Plugin.XMLLoader"), "LoadFromFile", copy, true, Plugin.NoCancel());
        }

        [Fact]
        public void ADocumentSentComesOutWithItsFilesAndSignature()
        {
            string report = File("report.txt", "annual report");
            Header header = Header("report.txt", "SIGNATURE");

            string package = Save(header, report);

            Assert.StartsWith(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "OBTELIX", "Sent"), package);
            Assert.False(System.IO.File.Exists(Path.Combine(_SentFolder, "document." + header.msg_id + ".xml")));

            object document = Load(package);

            Assert.Equal(MsgType.Document, Plugin.Get(document, "MessageType"));
            Assert.Equal(header.msg_id, Plugin.Get(document, "MsgID"));
            Assert.Equal("11111111", Plugin.Get(document, "FromOrgID"));
            Assert.Equal("Sender bank", Plugin.Get(document, "FromOrganization"));
            Assert.Equal("DEP-7", Plugin.Get(document, "FromDepartmentID"));
            Assert.Equal("DOC-1", Plugin.Get(document, "ID"));
            Assert.Equal("On the annual report", Plugin.Get(document, "Content"));
            Assert.Equal("12/345", Plugin.Get(document, "RegNumber"));
            Assert.Equal(new DateTime(2024, 3, 5), Plugin.Get(document, "RegDate"));

            var files = ((Array)Plugin.Get(document, "Files")).Cast<object>().Select(f => (string)Plugin.Get(f, "FullFileName")).ToArray();
            Assert.Equal(new[] { "report.txt", "report.txt.p7s" }, files.Select(Path.GetFileName).ToArray());
            Assert.Equal("annual report", System.IO.File.ReadAllText(files[0]));
            Assert.Equal("SIGNATURE", System.IO.File.ReadAllText(files[1]));
            Assert.Equal(Path.Combine(_Folder, "in", "Files"), Path.GetDirectoryName(files[0]));
        }

        [Fact]
        public void ACancelledUnpackingGivesNoDocument()
        {
            string package = Save(Header("report.txt", "SIGNATURE"), File("report.txt", "annual report"));
            string copy = Path.Combine(_Folder, "in", Path.GetFileName(package));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            System.IO.File.Copy(package, copy);
            // The download panel's callback after its Stop button: the controls it would update are gone.
            object progress = Plugin.Create("BrimeTro.Express.Plugin.ProgressCallbackForDocumentFound", null, null);
            Plugin.Set(progress, "CancelRequested", true);

            object document = Plugin.Call(Plugin.Create("BrimeTro.Express.Plugin.XMLLoader"), "LoadFromFile", copy, true, progress);

            Assert.Null(document);
            Assert.False(Directory.Exists(Path.Combine(_Folder, "in", "Files")));
        }

        [Fact]
        public void ADocumentReadWithoutExtractingNeedsNoFilesFolder()
        {
            string package = Save(Header("report.txt", "SIGNATURE"), File("report.txt", "annual report"));
            string copy = Path.Combine(_Folder, "in", Path.GetFileName(package));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            System.IO.File.Copy(package, copy);

            object document = Plugin.Call(Plugin.Create("BrimeTro.Express.Plugin.XMLLoader"), "LoadFromFile", copy, false, Plugin.NoCancel());

            Assert.Equal("On the annual report", Plugin.Get(document, "Content"));
            Assert.Null(Plugin.Get(document, "Files"));
            Assert.Equal(new[] { copy }, Directory.GetFiles(Path.GetDirectoryName(copy)));
        }

        [Fact]
        public void APackageNeedsFiles()
        {
            var error = Assert.Throws<ArgumentException>(() => Plugin.Call(Plugin.Create("BrimeTro.Express.Plugin.XMLSaver"), "SaveToFile", Header("report.txt", "S"), Plugin.Files()));
            Assert.Equal("files", error.ParamName);
        }
    }
}
