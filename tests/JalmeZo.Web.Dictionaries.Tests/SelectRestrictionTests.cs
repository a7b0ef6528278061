using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web.Mvc;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using JalmeZo.Web.Dictionaries.Controllers;
using JalmeZo.Web.Dictionaries.Models.EmployeeSelectContianerControl;
using JalmeZo.Web.Extenders;
using Xunit;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using ODMPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using TextSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.TypicalText.Schema.Text;

namespace JalmeZo.Web.Dictionaries.Tests
{
    /// <summary>
    /// The restrictions the selection dialogs send to the object container: the employee picker's
    /// (only employees, joined with the caller's restriction) and the typical-text search.
    /// </summary>
    public class SelectRestrictionTests
    {
        private static readonly DS.OID Group = OID.FromString("00000004985E881EA13E414A89F163B99E9DEE9C");

        /// <summary>
        /// The text the page carries: a RestrictionContent around the table restriction, binary
        /// serialized and in base 64. Read back here with a plain formatter; the site's own reading
        /// (113's ToRestriction and its binder) is what the next test's caller restriction goes through.
        /// </summary>
        private static DS.TableRestriction Decode(string sent)
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(sent)))
                return (DS.TableRestriction)((RestrictionContent)new BinaryFormatter().Deserialize(stream)).Body;
        }

        [Fact]
        public void EmployeePicker_LimitsTheListToEmployees()
        {
            var info = new EmployeeSelectContianerControlInfo { Tag = "true" };

            DS.TableRestriction full = Decode(info.FullRestriction);

            Assert.Equal(DS.resAND.ConstVal, full.RestrictionType);
            var employeesOnly = (DS.PropertyRestriction)Assert.Single(full.Restriction);
            Assert.True(PropertyTag.Equals(ODMPropertyTags.ObjectCategoryOID, employeesOnly.PropertyTag));
            Assert.Equal(DS.relopEQ.ConstVal, employeesOnly.relop);
            Assert.True(OID.Equals(Employee.Category.OID, employeesOnly.PropertyValue.Value.GetoidVal()));
        }

        [Fact]
        public void EmployeePicker_LimitsTheListToEmployees_AndKeepsTheCallersRestriction()
        {
            string callers = new TableRestrictionHelper(DS.resAND.ConstVal,
                new PropertyRestrictionHelper(ODMPropertyTags.DisplayName, "Ivanov", DS.relopEQ.ConstVal)).GetTableRestriction().ToJSString();
            var info = new EmployeeSelectContianerControlInfo { Tag = "true", Restriction = callers };

            DS.TableRestriction full = Decode(info.FullRestriction);

            Assert.Equal(DS.resAND.ConstVal, full.RestrictionType);
            var parts = full.Restriction;
            Assert.Equal(2, parts.Length);
            var employeesOnly = (DS.PropertyRestriction)((DS.TableRestriction)parts[0]).Restriction[0];
            Assert.True(PropertyTag.Equals(ODMPropertyTags.ObjectCategoryOID, employeesOnly.PropertyTag));
            Assert.Equal(DS.relopEQ.ConstVal, employeesOnly.relop);
            Assert.True(OID.Equals(Employee.Category.OID, employeesOnly.PropertyValue.Value.GetoidVal()));
            var kept = (DS.PropertyRestriction)((DS.TableRestriction)parts[1]).Restriction[0];
            Assert.Equal("Ivanov", kept.PropertyValue.Value.GetstrVal());
        }

        [Fact]
        public void EmployeePicker_WithoutABooleanTag_SendsTheCallersRestrictionUnchanged()
        {
            Assert.Equal("abc", new EmployeeSelectContianerControlInfo { Tag = null, Restriction = "abc" }.FullRestriction);
            Assert.Equal("abc", new EmployeeSelectContianerControlInfo { Tag = "yes", Restriction = "abc" }.FullRestriction);
        }

        [Fact]
        public void TypicalTextSearch_MatchesTextOrShortcutIgnoringCase_AndTheGroupExactly()
        {
            var result = (JsonResult)new DictionariesController().CreateTypicalTextSelectContianerRestriction("dear", OID.ToString(Group));

            string sent = (string)result.Data.GetType().GetProperty("result").GetValue(result.Data);
            DS.TableRestriction restriction = Decode(sent);

            Assert.Equal(DS.resAND.ConstVal, restriction.RestrictionType);
            var parts = restriction.Restriction;
            var textOrShortcut = (DS.TableRestriction)parts[0];
            Assert.Equal(DS.resOR.ConstVal, textOrShortcut.RestrictionType);
            var onText = (DS.ContentRestriction)textOrShortcut.Restriction[0];
            var onShortcut = (DS.ContentRestriction)textOrShortcut.Restriction[1];
            Assert.True(PropertyTag.Equals(TextSchema.Attributes.Text.Tag, onText.PropertyTag));
            Assert.True(PropertyTag.Equals(TextSchema.Attributes.ReplaceShortcut.Tag, onShortcut.PropertyTag));
            Assert.Equal(DS.flSubString.ConstVal | DS.flIgnoreCase.ConstVal, onText.FuzzyLevel);
            Assert.Equal("dear", onShortcut.PropertyValue.Value.GetstrVal());
            var inGroup = (DS.PropertyRestriction)parts[1];
            Assert.True(PropertyTag.Equals(TextSchema.Attributes.Group.Tag, inGroup.PropertyTag));
            Assert.Equal(DS.relopEQ.ConstVal, inGroup.relop);
            Assert.True(OID.Equals(Group, inGroup.PropertyValue.Value.GetoidVal()));
        }

        [Fact]
        public void TypicalTextSearch_WithNeitherTextNorGroup_SendsAnEmptyRestriction()
        {
            var result = (JsonResult)new DictionariesController().CreateTypicalTextSelectContianerRestriction(" ", null);

            string sent = (string)result.Data.GetType().GetProperty("result").GetValue(result.Data);
            Assert.Null(Decode(sent).Restriction);
        }

        [Fact]
        public void TemplatePicker_OpenedForSeveralTemplates_LetsSeveralBeTicked()
        {
            var several = (RedirectToRouteResult)new DictionariesController().SimpleSelectTemplateContianerPartialControl(OID.ToString(Group), true, "tag");
            var one = (RedirectToRouteResult)new DictionariesController().SimpleSelectTemplateContianerPartialControl(OID.ToString(Group), false, "tag");

            Assert.Equal(false, several.RouteValues["SingleSelect"]);
            Assert.Equal(true, one.RouteValues["SingleSelect"]);
        }
    }
}
