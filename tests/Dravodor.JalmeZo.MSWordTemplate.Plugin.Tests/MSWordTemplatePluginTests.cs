using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Xunit;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin.Tests
{
    public class MSWordTemplatePluginTests
    {
        public MSWordTemplatePluginTests()
        {
            // The client loads the plug-in from its Plugins folder before anything uses it (PluginManagment skips an assembly
            // already loaded, so the job test in this assembly would find no forms if this test brought the plug-in in first).
            global::JalmeZo.ClientPluginJobs.PluginClient.LoadPlugin("Dravodor.JalmeZo.MSWordTemplate.Plugin");
        }

        [Fact]
        public void DateTimeFieldsOfferTheDateTimePatterns()
        {
            // The field forms preselect pattern 7 for date-time attributes.
            var control = new FormatDateTimeControl();
            control.ReloadItems(AttributeFormat.DateTime);
            Assert.Equal(FieldAttributes.DictionaryDateTimePatterns.Count, control.Items.Count);
            Assert.True(control.Items.Count > 7);
        }
    }
}
