using JalmeZo.Web.Vchasno.Models;
using Xunit;

namespace JalmeZo.Web.Vchasno.Tests
{
    public class SendDocumentModelTests
    {
        [Fact]
        public void PairsIdsWithNames_LaterIdWins()
        {
            var model = new SendDocumentModel(new[] { "a1", "a2", "a1" }, new[] { "contract.pdf", "act.pdf", "contract-v2.pdf" },
                                              new[] { "c1" }, new[] { "Contract" }, "c1");

            Assert.Equal(2, model.Attachments.Count);
            Assert.Equal("contract-v2.pdf", model.Attachments["a1"]);
            Assert.Equal("Contract", model.Categories[model.SelectedCategory]);
        }
    }
}
