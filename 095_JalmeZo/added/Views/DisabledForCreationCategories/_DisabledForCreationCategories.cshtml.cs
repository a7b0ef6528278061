// Written for this build: the view "~/Views/DisabledForCreationCategories/_DisabledForCreationCategories.cshtml" that 095's
// DisabledForCreationCategoriesInfo (a page of the settings menu) shows; the part holds it as Razor source only
// (src/JalmeZo.Web/Views/DisabledForCreationCategories), this is that source compiled as RazorGenerator does, its calls in this
// build's form (HashCodeHelper.GetStringHashCode, as 140's helper mapped them).
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DisabledForCreationCategories/_DisabledForCreationCategories.cshtml")]
    public class _Views_DisabledForCreationCategories__DisabledForCreationCategories_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public override void Execute()
        {
            WriteLiteral("<legend>");
            Write(Model.SettingsFormInfo.Name);
            WriteLiteral("</legend>\r\n");

            var disabledCategoriesID = HashCodeHelper.GetStringHashCode(Model.FormUniqueName) + "-disabledCategories";

            var disabledCategoriesOIDs = Model.GetPropertyOIDsValue("DisabledCategories");
            var disabledForCreationCategories = disabledCategoriesOIDs != null && disabledCategoriesOIDs.Length != 0
                ? Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(disabledCategoriesOIDs)
                : null;

            WriteLiteral("\r\n");
            Write(Html.Hidden(string.Format("Properties[{0}]", "DisabledCategories"), null, new { id = disabledCategoriesID }));
            WriteLiteral("\r\n\r\n");

            var booleanPropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x000B000B);
            var typePropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x51040003);

            var documentContentTypeProperty = new PropertyRestrictionHelper(booleanPropertyTag, true, 5);
            var documentContentTypeRestriction = new TableRestrictionHelper(4, new IRestrictionHelper[] { documentContentTypeProperty });

            var casheContentTypeProperty = new PropertyRestrictionHelper(typePropertyTag, 1000, 4);
            var casheContentTypeRestrictionRHS = new TableRestrictionHelper(4, new IRestrictionHelper[] { casheContentTypeProperty });

            var restriction = new TableRestrictionHelper(0, new IRestrictionHelper[] { documentContentTypeRestriction, casheContentTypeRestrictionRHS });

            var showingModel = new JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.SelectObjectContianerInfo()
            {
                ObjectSelectDisplayName = string.Empty,

                Roots = new JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.RootInfo[]
                {
                    new JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.RootInfo()
                    {
                        ObjectOID = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentTypeDictionary.Object.OID,
                        ContainerPartialUrl = "Settings/CategorySelectContianerPartialControl",
                        ContainerTag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag,
                        Selected = true,
                        HideSearch = true
                    }
                },
                Restriction = restriction.GetTableRestriction().ToJSString(),
                MultiSelect = true,
                SelectedObjectsOIDsText = disabledForCreationCategories,
                HideTree = true,
                DisableTreeContextMenu = true,
                Prefix = string.Empty
            };

            WriteLiteral("\r\n");
            Html.RenderPartial("~/Views/SelectObjectContianer/_Show.cshtml", showingModel);
            WriteLiteral("\r\n\r\n\r\n<script type=\"text/javascript\">\r\n    $(function () {\r\n        $(\".SelectObjectHeader\").hide();\r\n    });\r\n\r\n    function validateSettingsForm() {\r\n        ");
            var selectedOIDsCollectionName = "selectObjectContianerSelectedOIDs" + HashCodeHelper.GetStringHashCode(showingModel.ObjectSelectDisplayName);
            WriteLiteral("\r\n        $('#");
            Write(disabledCategoriesID);
            WriteLiteral("').val(");
            Write(Html.Raw(selectedOIDsCollectionName));
            WriteLiteral(");\r\n        return true;\r\n    }\r\n</script>\r\n");
        }
    }
}
