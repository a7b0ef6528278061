using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.Data.Tests
{
    /// <summary>
    /// Column settings of a document list: a column copied in from another list, and a list that
    /// also holds a column without an attribute.
    /// </summary>
    public class DocumentFieldSettingsCollectionTests
    {
        private static IAttributeDescriptionHolder _Attribute(string name, short id)
        {
            return new AttributeDescriptionHolderSimple(name, new DS.TPropertyTag(0x1E, id));
        }

        [Fact]
        public void ACopiedColumnIsEditedInTheList()
        {
            IFieldSettings source = new DocumentFieldSettingsCollection(null).Add(_Attribute("Title", 0x100));
            var columns = new DocumentFieldSettingsCollection(null);

            IFieldSettings added = columns.Add(source);
            added.Visible = false;

            Assert.False(columns[0].Visible);
        }

        [Fact]
        public void AColumnIsFoundBehindAColumnWithoutAttribute()
        {
            var columns = new DocumentFieldSettingsCollection(null);
            columns.Add((IAttributeDescriptionHolder)null);
            IFieldSettings title = columns.Add(_Attribute("Title", 0x100));

            Assert.Equal(1, columns.IndexOf(title));
            Assert.True(columns.Remove(title));
            Assert.Equal(1, columns.Count);
        }

        [Fact]
        public void ABooleanColumnShowsNoValueAsAnUncheckedBox()
        {
            var done = new AttributeDescriptionHolderSimple("Done", new DS.TPropertyTag(0x000B, 0x100));
            IFieldSettings column = new FieldAttributes(done, "Document", null);

            Assert.Equal(false, column.Style.NullValue);
        }
    }
}
