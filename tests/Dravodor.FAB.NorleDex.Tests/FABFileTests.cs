using System.IO;
using Dravodor.FAB.Management;
using Xunit;
using Record = Dravodor.FAB.Management.Record;

namespace Dravodor.FAB.NorleDex.Tests
{
    public class FABFileTests
    {
        [Fact]
        public void SavedAddressBookLoadsBackWithHeadersAndRecords()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".fab");
            try
            {
                var file = new FABFile(path);
                file.SetHeaderValue(FABRecords.FABKeyDSC, "Server users");
                file.SetHeaderValue(FABRecords.FABKeyHSA, "mail.example");
                file.AddRecord(new Record
                {
                    DisplayName = "Ivan Petrov",
                    AddressTypes = new[] { "FMAIL", "SMTP" },
                    Addresses = new[] { "ivan@mail.example", "ivan@example.org" },
                    UserIdentifier = "u-1",
                    DepartmentLocationString = "Corp/Sales"
                });
                Assert.True(file.Save());

                var loaded = new FABFile(path);
                Assert.True(loaded.IsInitialized);
                Assert.Equal("mail.example", loaded.ServerLocation);
                var record = loaded.FindRecordByIndetificator("u-1");
                Assert.Same(record, loaded.FindRecord("ivan@mail.example"));
                Assert.Equal(new[] { "ivan@mail.example", "ivan@example.org" }, record.Addresses);
                Assert.Equal("Corp/Sales", record.DepartmentLocationString);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void HeaderValueAndRecordValuesWithSeparatorsLoadBackUnchanged()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".fab");
            try
            {
                var file = new FABFile(path);
                file.SetHeaderValue(FABRecords.FABKeyDSC, "Server users");
                file.SetHeaderValue(FABRecords.FABKeyHSA, "mail.example?port=25");
                file.AddRecord(new Record
                {
                    DisplayName = "Ivan Petrov",
                    Comment = "Sales; north",
                    AddressTypes = new[] { "FMAIL" },
                    Addresses = new[] { "ivan@mail.example" },
                    UserIdentifier = "u-1"
                });
                Assert.True(file.Save());

                var loaded = new FABFile(path);
                Assert.Equal("mail.example?port=25", loaded.ServerLocation);
                var record = loaded.FindRecord("ivan@mail.example");
                Assert.Equal("Sales; north", record.Comment);
                Assert.Equal("u-1", record.UserIdentifier);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void EncryptionListsAreReadFromLineWithTwentyOneFields()
        {
            var line = "Ivan;;;ivan@mail.example" + new string(';', 16) + "p1,p2;c1";
            var record = Record.FromString(line, Record.AddressTypeFMAIL);
            Assert.Equal(new[] { "p1", "p2" }, record.EncryptProviderIDs);
            Assert.Equal(new[] { "c1" }, record.EncryptCertificatesIDs);
        }

        [Fact]
        public void ExtraAddressesWithUnmatchedTypesAreDropped()
        {
            var line = "Ivan;;;ivan@mail.example" + new string(';', 20) + "SMTP,FMAIL;a@x;";
            var record = Record.FromString(line, Record.AddressTypeFMAIL);
            Assert.Equal(new[] { "FMAIL" }, record.AddressTypes);
            Assert.Equal(new[] { "ivan@mail.example" }, record.Addresses);
        }
    }
}
