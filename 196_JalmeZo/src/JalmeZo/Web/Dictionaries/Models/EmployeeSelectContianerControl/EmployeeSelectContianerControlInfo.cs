/*
 * Extends the object-select control so that employee pickers can narrow their restriction to the
 * Employee category. When Tag parses as a boolean, a category condition is ANDed with any base
 * Restriction and the result is returned as a JavaScript string.
 */
namespace JalmeZo.Web.Dictionaries.Models.EmployeeSelectContianerControl
{
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using JalmeZo.Web.Dictionaries.Models.SelectObjectContianer;
    using JalmeZo.Web.Extenders;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    public class EmployeeSelectContianerControlInfo : ObjectSelectContainerControl
    {
        public override string FullRestriction
        {
            get
            {
                // A blank Tag returns the base Restriction untouched, which may itself be null or
                // empty.
                if (string.IsNullOrWhiteSpace(this.Tag))
                {
                    return this.Restriction;
                }

                bool needObjectCategory;
                // Text that does not parse as a boolean, such as "yes" or "1", also falls back to
                // the base Restriction.
                if (!bool.TryParse(this.Tag, out needObjectCategory))
                {
                    return this.Restriction;
                }

                // Builds a one-condition table restriction, ObjectCategoryOID equal to the
                // Employee category OID, wrapped in an AND node.
                var restriction = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
                {
                    new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, Employee.Category.OID, DS.relopEQ.ConstVal)
                }).GetTableRestriction();

                // With no base restriction only the category condition is returned; otherwise the
                // base text is parsed back with ToRestriction and ANDed after the category
                // condition.
                if (string.IsNullOrWhiteSpace(this.Restriction))
                {
                    return restriction.ToJSString();
                }
                else
                {
                    return new TableRestriction(DS.resAND.ConstVal, new object[] { restriction, this.Restriction.ToRestriction() }).ToJSString();
                }
            }
        }
    }
}
