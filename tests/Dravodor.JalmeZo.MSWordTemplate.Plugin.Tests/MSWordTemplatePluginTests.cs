using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin.Tests
{
    public class MSWordTemplatePluginTests
    {
        static MSWordTemplatePluginTests()
        {
            // The client scans its Plugins folder; here the test folder holds the plug-in's dll, which must not be
            // loaded before the scan (the scan skips assemblies already loaded), so it runs before any test.
            PluginManagment.PluginsPath = AppDomain.CurrentDomain.BaseDirectory;
            PluginManagment.GetFormInfo(FormContext.Inplace, null, null);
        }

        [Fact]
        public void WordReportTemplateCategoryOffersTheTemplateForm()
        {
            var names = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.Business logic.Reporting.Report.WinWord" }, null)
                .Select(info => info.UniqueName);
            Assert.Contains("Dravodor.JalmeZo.MSWordTemplate.Plugin.MSWordTemplateInplaceForm", names);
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
