using JalmeZo.Web.Attachment.Helpers;
using Xunit;
using AttachmentSchema = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using PropertyTagConverter = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;

namespace JalmeZo.Web.Attachment.Tests
{
    public class AttachmentRestrictionHelperTests
    {
        [Fact]
        public void HiddenAttachmentRestriction_AsksForTheHiddenFlagToBeUnsetOrFalse()
        {
            DS.TableRestriction restriction = AttachmentRestrictionHelper.HiddenAttachmentIgnorRestriction;

            Assert.Equal(DS.resOR.ConstVal, restriction.RestrictionType);
            Assert.Equal(2, restriction.Restriction.Length);

            var existing = (DS.TableRestriction)restriction.Restriction[0];
            Assert.Equal(DS.resNOT.ConstVal, existing.RestrictionType);
            var exist = Assert.IsType<DS.ExistRestriction>(Assert.Single(existing.Restriction));
            Assert.True(PropertyTagConverter.Equals(AttachmentSchema.PR_ATTACH_HIDDEN, exist.PropertyTag));

            var notHidden = Assert.IsType<DS.PropertyRestriction>(restriction.Restriction[1]);
            Assert.Equal(DS.relopEQ.ConstVal, notHidden.relop);
            Assert.True(PropertyTagConverter.Equals(AttachmentSchema.PR_ATTACH_HIDDEN, notHidden.PropertyTag));
        }
    }
}
