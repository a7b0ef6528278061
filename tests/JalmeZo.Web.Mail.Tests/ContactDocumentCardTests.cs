using JalmeZo.Web.Mail.Models.Contact;
using JalmeZo.Web.Models;
using Xunit;

namespace JalmeZo.Web.Mail.Tests
{
    public class ContactDocumentCardTests
    {
        [Fact]
        public void TheContactCardsControllerKeepsItsValuesUnderTheContactCardsName()
        {
            var formInfo = new ContactDocumentCardPartialFormInfo();
            var model = new PartialFormModel();

            Assert.Equal(formInfo.UniqueName, formInfo.CreateObjectController(null, model).UniqueName);
            Assert.True(model.PartialProperties.ContainsKey(formInfo.UniqueName));
        }
    }
}
