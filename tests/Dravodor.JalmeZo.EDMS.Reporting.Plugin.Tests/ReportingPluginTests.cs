using System.Linq;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.Tests
{
    public class ReportingPluginTests
    {
        static ReportingPluginTests()
        {
            // The client looks for *plugin.dll under its Plugins folder; here the plug-in stands beside the tests.
            PluginManagment.PluginsPath = System.AppDomain.CurrentDomain.BaseDirectory;
            // The first query loads the plug-ins, as the client does; it has to come before the other tests
            // bring the plug-in assembly in through their references, or the loader would skip it as loaded.
            PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.EDMS.Reporting.Task" }, null);
        }

        [Fact]
        public void TaskReportObjectsOfferTheReportOnControlForm()
        {
            string[] forms = PluginManagment.GetFormInfo(FormContext.Inplace, new[] { "JalmeZo.EDMS.Reporting.Task" }, null)
                .Select(info => info.UniqueName).ToArray();
            Assert.Contains("Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportOnControl.ReportOnControl", forms);
        }

        [Fact]
        public void StoredObjectConditionBecomesAnEqualityRestriction()
        {
            var restriction = new PropertyRestriction
            {
                Tag = new DS.TPropertyTag(DS.ptOID.ConstVal, 0x0001),
                DSRelop = DS.relopEQ.ConstVal,
            };
            restriction.ValueAsString = "00000004F087D1EAE683428680228E286018776B";

            DS.TableRestriction table = restriction.GetTableRestriction();

            Assert.Equal(DS.resProperty.ConstVal, table.RestrictionType);
            var property = Assert.IsType<DS.PropertyRestriction>(Assert.Single(table.Restriction));
            Assert.Equal(DS.relopEQ.ConstVal, property.relop);
            Assert.Equal(restriction.ValueAsString,
                Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(property.PropertyValue.Value.GetoidVal()));
            Assert.Equal(Relop.RelopEQ, restriction.Relop);
        }

        [Fact]
        public void ConditionWithAnotherOperatorHasNoStoredRelop()
        {
            var restriction = new PropertyRestriction { DSRelop = DS.relopLT.ConstVal };
            Assert.Equal(Relop.Unspecified, restriction.Relop);
        }
    }
}
