using JalmeZo.Web.EDI.Models;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using Xunit;

namespace JalmeZo.Web.EDI.Tests
{
    public class DocumentIncomingHelperTests
    {
        [Fact]
        public void DocumentNotDeliveredEDI_IsTrueUntilTheControllerStoresFalse()
        {
            var model = new PartialFormModel();
            var helper = new DocumentIncomingHelper(model);
            Assert.True(helper.DocumentNotDeliveredEDI);

            model.SetPartialPropertyValue(DocumentIncomingPartialFormInfo.FormUniqueName, DocumentIncomingPartialFormInfo.DocumentNotDeliveredEDIProperyName, false);
            Assert.False(helper.DocumentNotDeliveredEDI);
        }
    }
}
