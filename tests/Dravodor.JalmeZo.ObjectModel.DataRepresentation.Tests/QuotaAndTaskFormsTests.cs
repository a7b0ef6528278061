using System.Linq;
using System.Runtime.CompilerServices;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Quotas;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.TaskManager;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class QuotaAndTaskFormsTests
    {
        static QuotaAndTaskFormsTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(FormsSupport).Assembly
                .GetType("Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormInfoManager", true).TypeHandle);
        }

        [Fact]
        public void QuotaStorageOffersTheGlobalQuotaFormWithTheRecalculationAction()
        {
            CustomFormInfo info = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.Messaging.Quotas.Quota storage" }, null)
                .OfType<CustomFormInfo>().Single(i => i.UniqueName == GlobalQuotaForm.UniqueName);
            Assert.Contains(info.CustomFormInfoActionInfos, action => action.Name == GlobalQuotaForm.ActionRecalcSizeName);
        }

        [Fact]
        public void TaskDictionaryAndUsersGetTheirForms()
        {
            Assert.Contains(TaskManagerInplaseForm.UniqueName, PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.System.Task dictionary" }, null).Select(i => i.UniqueName));
            Assert.Contains(UserQuoteForm.UniqueName, PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.System.User" }, null).Select(i => i.UniqueName));
        }
    }
}
