using System;
using System.IO;
using System.Text;
using BrimeTro.ExternalModule;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Xunit;

namespace BrimeTro.Plugin.Tests
{
    /// <summary>
    /// "Create XML file" of an outgoing document: the BrimeTro module prepares the exchange XML, and the plug-in writes it
    /// into the chosen folder and has the module clean its temporary folder up.
    /// </summary>
    public class XMLCreatorTests : IDisposable
    {
        private readonly string _Folder = Path.Combine(Path.GetTempPath(), "BrimeTro.Plugin.Tests." + Guid.NewGuid().ToString("N"));

        public XMLCreatorTests()
        {
            Directory.CreateDirectory(_Folder);
        }

        public void Dispose()
        {
            Directory.Delete(_Folder, true);
        }

        /// <summary>The module side as the plug-in calls it: one prepared XML per call.</summary>
        private class DocumentManager : IDocumentManager
        {
            public Stream XML;
            public string CleanedUp;
            public DS.OID Document;
            public string ToOrgID, ToDepartmentID;

            public MsgInfo CreateXMLDocument(DS.OID documentID, string toOrgID, string toDepartmentID)
            {
                Document = documentID;
                ToOrgID = toOrgID;
                ToDepartmentID = toDepartmentID;
                return new MsgInfo { XMLMsgID = "MSG-42", TempFolderOnServer = "/srv/tmp/42", XMLStream = XML == null ? null : new StreamExWrapper(XML) };
            }

            public void CleanupTemporaryData(string tempFolder) { CleanedUp = tempFolder; }
            public void SendDocument(DS.OID documentID, DS.OID[] contactIDs) { throw new NotSupportedException(); }
            public void RejectDocument(DS.OID documentID, string rejectComment) { throw new NotSupportedException(); }
            public DocumentValidationResult DocumentReadyForSend(DS.OID documentID) { throw new NotSupportedException(); }
            public DS.OID CreateSentRecord(DS.OID documentID, DS.OID sentMailID) { throw new NotSupportedException(); }
            public string GenerateAcknowledgementXML(DS.OID documentID, AcknowledgementTypes ackType, string rejectText) { throw new NotSupportedException(); }
            public void Dispose() { }
        }

        [Fact]
        public void WritesTheWholePreparedXmlUnderTheMessageIdAndCleansTheModuleFolder()
        {
            byte[] xml = Encoding.UTF8.GetBytes("<Header msg_id=\"MSG-42\"><Document/></Header>");
            var stream = new MemoryStream(xml);
            stream.Position = stream.Length; // the module may hand the stream over unrewound
            var manager = new DocumentManager { XML = stream };
            DS.OID document = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID();

            var fileName = (string)Plugin.Call(Plugin.Create("BrimeTro.Plugin.XML.XMLCreator"), "CreateXMLFile", _Folder, document, manager, "12345678", "DEP-1");

            Assert.Equal(_Folder, Path.GetDirectoryName(fileName));
            Assert.Matches(@"^obtelix\.document\.\d{4}\.\d{2}\.\d{2}_\d{2}_\d{2}_\d{2}\.MSG-42\.xml$", Path.GetFileName(fileName));
            Assert.Equal(xml, File.ReadAllBytes(fileName));
            Assert.True(DS.OIDExtensions.IsEquals(document, manager.Document));
            Assert.Equal("12345678", manager.ToOrgID);
            Assert.Equal("DEP-1", manager.ToDepartmentID);
            Assert.Equal("/srv/tmp/42", manager.CleanedUp);
        }

        [Fact]
        public void CleansTheModuleFolderAlsoWhenNoXmlCameBack()
        {
            var manager = new DocumentManager();

            // The stream wrapper refuses the missing stream before the copy starts.
            Assert.Throws<ArgumentNullException>(() => Plugin.Call(Plugin.Create("BrimeTro.Plugin.XML.XMLCreator"), "CreateXMLFile",
                _Folder, Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(), manager, "12345678", "DEP-1"));

            Assert.Equal("/srv/tmp/42", manager.CleanedUp);
            Assert.Empty(Directory.GetFiles(_Folder));
        }
    }
}
