using System.Linq;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.TypeSettingsControls;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldSettings;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class DocumentTypeFieldTests
    {
        static DocumentTypeFieldTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(FormsSupport).Assembly
                .GetType("Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormInfoManager", true).TypeHandle);
        }

        [Fact]
        public void ChoosingDateTimeTypeGivesItsFormatAndTimeTagType()
        {
            var helper = new TypeSettingsHelper { FieldType = FieldType.DateTime };
            Assert.Equal((int)AttributeFormat.DateTime, helper.Format);
            Assert.Equal(DS.ptTime.ConstVal, helper.TagType);
            Assert.NotNull(helper.Control);
        }

        [Fact]
        public void SingleReferenceIsDictionaryOnlyWhenItNamesADictionary()
        {
            var reference = new AttributeDescription { Format = (int)AttributeFormat.ObjectReference, DictionaryOID = ApplicationServer.Converters.OID.Unspecified };
            Assert.Equal(FieldType.LinkedDocument, TypeSettingsHelper.FormatToFieldType(null, reference));
            reference.DictionaryOID = ApplicationServer.Converters.OID.FromString("00000004ED4D577E0736497F920B8464A723CBDB");
            Assert.Equal(FieldType.Dictionary, TypeSettingsHelper.FormatToFieldType(null, reference));
        }

        [Fact]
        public void FormatsWithoutAnOfferedTypeAreSystemFields()
        {
            var binary = new AttributeDescription { Format = (int)AttributeFormat.Binary };
            Assert.Equal(FieldType.System, TypeSettingsHelper.FormatToFieldType(null, binary));
            Assert.Null(new TypeSettingsHelper { FieldType = FieldType.System }.Control);
        }

        [Fact]
        public void CategoriesOfferTheDocumentCardFieldSettings()
        {
            Assert.Contains(DocumentCardFieldSettingsInplaceForm.UniqueName,
                PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.System.Category" }, null).Select(i => i.UniqueName));
        }
    }
}
