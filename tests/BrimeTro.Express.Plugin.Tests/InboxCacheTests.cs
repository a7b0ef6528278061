using System;
using System.IO;
using Dravodor.JalmeZo.ExternalModules.EDMS.SEV;
using Xunit;

namespace BrimeTro.Express.Plugin.Tests
{
    /// <summary>
    /// A received document is unpacked once into the user's OBTELIX\Inbox cache, one folder per attachment
    /// ("&lt;date&gt;_Document_&lt;attachment id&gt;" with a Files folder); the message form shows it from there afterwards.
    /// </summary>
    public class InboxCacheTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "BrimeTro.Express.Plugin.Tests." + Guid.NewGuid().ToString("N"));
        private string _SentFolder, _CacheFolder;

        public InboxCacheTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            foreach (string folder in new[] { _Folder, _SentFolder, _CacheFolder })
                if (folder != null && Directory.Exists(folder))
                    Directory.Delete(folder, true);
        }

        private static object Attach(DS.OID id, DateTime created)
        {
            object attach = Plugin.Create("BrimeTro.Express.Plugin.Attach");
            Plugin.Set(attach, "ID", id);
            Plugin.Set(attach, "FileName", "document.xml");
            Plugin.Set(attach, "CreationTime", created);
            Plugin.Set(attach, "Size", 1000L);
            return attach;
        }

        [Fact]
        public void TheCacheFolderIsMadeOnceAndServesTheUnpackedDocumentUntilCleared()
        {
            DS.OID id = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID();
            object cache = Plugin.Create("BrimeTro.Express.Plugin.DocumentCacheFolderIncoming", Plugin.Create("BrimeTro.Express.Plugin.XMLLoader"));

            object info = Plugin.Call(cache, "GetCachedDocumentInfo", Attach(id, new DateTime(2024, 1, 2)));
            _CacheFolder = (string)Plugin.Get(info, "Folder");

            string inbox = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "OBTELIX", "Inbox");
            Assert.Equal(Path.Combine(inbox, "2024.01.02_Document_" + DS.OIDExtensions.ToStringRepresentation(id)), _CacheFolder);
            Assert.True(Directory.Exists(Path.Combine(_CacheFolder, "Files")));
            Assert.Equal(DS.OIDExtensions.ToStringRepresentation(id) + ".xml", Plugin.Get(info, "FileName"));
            Assert.False((bool)Plugin.Get(info, "XMLFileFound"));
            Assert.Null(Plugin.Get(info, "Document"));

            // The package arrives (downloaded and unpacked into the cache) ...
            string report = Path.Combine(_Folder, "report.txt");
            File.WriteAllText(report, "annual report");
            var header = new Header("11111111", "Sender bank", "00000000");
            new DocumentPreparer(header).PrepareDocument("1.0");
            header.Document.annotation = "On the annual report";
            header.Document.DocTransfer = new[] { new DocTransfer { idnumber = "T1", description = "report.txt", file_name = "report.txt" } };
            string package = (string)Plugin.Call(Plugin.Create("BrimeTro.Express.Plugin.XMLSaver"), "SaveToFile", header, Plugin.Files(report));
            _SentFolder = Path.GetDirectoryName(package);
            File.Copy(package, (string)Plugin.Get(info, "FileNameFull"));
            File.Copy(report, Path.Combine(_CacheFolder, "Files", "report.txt"));

            // ... and the next look-up, whatever date the attachment now shows, finds it in the same folder.
            info = Plugin.Call(cache, "GetCachedDocumentInfo", Attach(id, new DateTime(2025, 6, 7)));

            Assert.Equal(_CacheFolder, Plugin.Get(info, "Folder"));
            Assert.True((bool)Plugin.Get(info, "XMLFileFound"));
            object document = Plugin.Get(info, "Document");
            Assert.Equal(header.msg_id, Plugin.Get(document, "MsgID"));
            Assert.Equal("On the annual report", Plugin.Get(document, "Content"));
            Assert.Single((Array)Plugin.Get(document, "Files"));

            Plugin.Call(cache, "ClearCachedDocument", Attach(id, new DateTime(2025, 6, 7)));

            Assert.False(Directory.Exists(_CacheFolder));
        }
    }
}
