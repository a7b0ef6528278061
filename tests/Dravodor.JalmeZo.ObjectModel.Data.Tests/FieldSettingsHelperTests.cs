using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.Data.Tests
{
    /// <summary>
    /// The display-name order in which a document type's fields get their card columns.
    /// </summary>
    public class FieldSettingsHelperTests
    {
        [Fact]
        public void FieldsSharingADisplayNameAreAllKeptInNameOrder()
        {
            var firstDate = new AttributeDescriptionHolderSimple("Date", new DS.TPropertyTag());
            var secondDate = new AttributeDescriptionHolderSimple("Date", new DS.TPropertyTag());
            var author = new AttributeDescriptionHolderSimple("Author", new DS.TPropertyTag());

            IAttributeDescriptionHolder[] sorted = FieldSettingsHelper.SortAttribyteByDisplayName(new IAttributeDescriptionHolder[] { firstDate, author, secondDate });

            Assert.Equal(new IAttributeDescriptionHolder[] { author, firstDate, secondDate }, sorted);
        }
    }
}
