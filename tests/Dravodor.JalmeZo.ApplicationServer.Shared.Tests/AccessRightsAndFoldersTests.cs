using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Xunit;

namespace Dravodor.JalmeZo.ApplicationServer.Shared.Tests
{
    public class AccessRightsAndFoldersTests
    {
        [Fact]
        public void TheDeniedChildTagsOfAnAclReachTheCallersLists()
        {
            DS.TPropertyTag subject = Messaging.Schema.Message.PR_SUBJECT;
            ACL acl = new ACL
            {
                CreateChildren = PermissionState.Denied,
                DeniedPropertyTagsForChildCreation = new[] { subject },
                DeniedPropertyTagsForChildDeletion = new[] { subject }
            };
            var creation = new List<DS.TPropertyTag>();
            var deletion = new List<DS.TPropertyTag>();

            ACLs.FillAccessRights(acl, new List<DS.ACLAccessInfo>(), new List<DS.ACLAccessInfo>(), creation, deletion);

            Assert.Single(creation);
            Assert.True(PropertyTag.Equals(subject, creation[0]));
            Assert.Single(deletion);
            Assert.True(PropertyTag.Equals(subject, deletion[0]));
        }

        [Fact]
        public void AFolderPathWithAnEqualsSignSurvivesSavingAndLoading()
        {
            var saved = new AdditionalFoldersManager();
            saved.AddFolderPath("fab", @"\\server\share\a=b");

            var loaded = new AdditionalFoldersManager();
            loaded.LoadFromStringsArray(saved.AllData);

            Assert.Equal(@"\\server\share\a=b", loaded.GetFolderPath("fab"));
        }
    }
}
