using System;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using Xunit;

namespace JalmeZo.Web.ObjectContainer.Tests
{
    /// <summary>
    /// The restriction the object container queries its rows with: the quick search typed in the
    /// container's search panel ("tag-format" and the value), joined by AND with the hidden rows.
    /// </summary>
    public class ObjectContainerSettingsTests
    {
        private static readonly DS.TPropertyTag DateTag = new DS.TPropertyTag(DS.ptTime.ConstVal, 0x1001);

        [Fact]
        public void FullRestriction_DateSearchCoversTheWholeLastDay_AndLeavesOutHiddenRows()
        {
            var hidden = OID.FromString("00000004985E881EA13E414A89F163B99E9DEE9C");
            var settings = new ObjectContainerSettings
            {
                SimpleAttributeInformation = PropertyTag.ToString(DateTag) + "-" + "Date",
                SimpleSearchValue = "2020-01-05@2020-01-07",
                HiddenOIDs = new[] { hidden },
            };

            DS.TableRestriction full = settings.FullRestriction;

            Assert.Equal(DS.resAND.ConstVal, full.RestrictionType);
            var parts = full.Restriction;
            Assert.Equal(2, parts.Length);

            var range = ((DS.TableRestriction)parts[0]).Restriction;
            var from = (DS.PropertyRestriction)range[0];
            var to = (DS.PropertyRestriction)range[1];
            Assert.True(PropertyTag.Equals(DateTag, from.PropertyTag));
            Assert.Equal(new DateTime(2020, 1, 5).ToFileTime(), from.PropertyValue.Value.GettVal());
            Assert.Equal(new DateTime(2020, 1, 7, 23, 59, 59, 999).ToFileTime(), to.PropertyValue.Value.GettVal());

            var notHidden = (DS.PropertyRestriction)((DS.TableRestriction)parts[1]).Restriction[0];
            Assert.Equal(DS.relopNE.ConstVal, notHidden.relop);
            Assert.True(OID.Equals(hidden, notHidden.PropertyValue.Value.GetoidVal()));
        }

        [Fact]
        public void FullRestriction_NoConditionForAFormatQuickSearchCannotSearch()
        {
            var settings = new ObjectContainerSettings
            {
                SimpleAttributeInformation = PropertyTag.ToString(new DS.TPropertyTag(DS.ptBinary.ConstVal, 0x1002)) + "-" + "Binary",
                SimpleSearchValue = "abc",
            };

            var parts = settings.FullRestriction.Restriction;

            var only = Assert.Single(parts);
            Assert.Null(((DS.TableRestriction)only).Restriction);
        }

        [Fact]
        public void ViewsData_ViewNameWithBackslashStaysInsideTheQuotedLiteral()
        {
            var settings = new ObjectContainerSettings
            {
                ColumnSettings = new[] { new ObjectContainerColumnSettings { DisplayName = @"Reports\", ViewObjectOID = "V1", UserView = true } },
            };

            Assert.Equal(@"[{ name:'Reports\\', id:'V1', userView: true }]", settings.ViewsData);
        }
    }
}
