using JalmeZo.Web.EDI.Models;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using Xunit;

namespace JalmeZo.Web.EDI.Tests
{
    /// <summary>
    /// The incoming EDI panel shows the stored template code as a locked single-line text field.
    /// </summary>
    public class DocumentIncomingFieldSettingsTests
    {
        [Fact]
        public void TemplateCode_IsShownAsLockedTextField_WithTheStoredValue()
        {
            var model = new PartialFormModel();
            model.SetPartialPropertyValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.TemplateCodeProperyName, "T-17");

            var settings = new DocumentIncomingHelper(model).TemplateCodeFieldSettings;

            Assert.Equal(DS.ptString8.ConstVal, settings.Type);
            Assert.True(settings.IsDisabled);
            Assert.Equal("T-17", settings.Property);
            Assert.Equal(string.Format("PartialProperties[{0}][TemplateCode]", DocumentIncomingPartialFormInfo.FormUniqueName), settings.PropertyName);
        }

        [Fact]
        public void MissingTemplateCode_IsShownEmpty()
        {
            var settings = new DocumentIncomingHelper(new PartialFormModel()).TemplateCodeFieldSettings;

            Assert.Equal(string.Empty, settings.Property);
        }
    }
}
