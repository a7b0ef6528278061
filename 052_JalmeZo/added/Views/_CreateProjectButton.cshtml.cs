// Not in the first commit: CreateProjectButtonActionFormInfo (the create-project button of the Oblero incoming document's card) names
// this view and no file held it. As 152's button of that name: shown where the licence value EDMS_Projects is true, disabled on a new
// document; it makes a document of the user's projects folder on the base of this one through the module's own CreateOnBaseDocumentCybevik
// (Oblero.js: ObleroController.CreateOnBaseDocument).
using DS;

namespace ASP
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Oblero.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_CreateProjectButton.cshtml")]
    public class _Views__CreateProjectButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            string id = Model.Prefix + "-ButtonCreateProject";
            bool disabled = false;
            bool isProjectsFeatureEnabled = false;
            var jalmeZoSession = this.ViewBag.JalmeZoSession as IJalmeZoSession;
            var webClientSettings = this.ViewBag.WebClientSettings as WebClientSettings;
            bool canUse;
            if (bool.TryParse(jalmeZoSession.GetLicenseValue("EDMS_Projects"), out canUse) && canUse)
                isProjectsFeatureEnabled = true;

            using (IObjectHolder objectHolder = jalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
                if (objectHolder.IsNew)
                    disabled = true;

            DS.OID projects = OID.Unspecified;
            using (IObjectHolder me = jalmeZoSession.OpenObject(jalmeZoSession.ActAsUserOID))
            {
                var property = me["Projects"];
                if (property != null && property.Exists)
                    projects = property.OID;
            }

            WriteLiteral("\n<div class=\"btn-container\" id=\"");
            Write(id + "-group");
            WriteLiteral("\">\n\t<button id=\"");
            Write(id);
            WriteLiteral("\" class=\"btn btn-default button-create-project\" ");
            Write(disabled ? "disabled" : string.Empty);
            WriteLiteral(" title=\"");
            Write(Resource.ActionCreateProject);
            WriteLiteral("\">\n\t\t<img src=\"");
            Write(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.CreateProjectByThisDocument_16.png"));
            WriteLiteral("\" alt=\"");
            Write(Resource.ActionCreateProject);
            WriteLiteral("\" />\n\t</button>\n</div>\n\n<script type=\"text/javascript\">\n\n\tif (('");
            Write(isProjectsFeatureEnabled);
            WriteLiteral("').toLowerCase() == 'true') {\n\t\t$('.button-create-project').show();\n\t} else {\n\t\t$('.button-create-project').hide();\n\t}\n\n\t$(\"#");
            Write(id);
            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");
            Write(id + "-group");
            WriteLiteral("' });\n\t$(\"#");
            Write(id);
            WriteLiteral("\").click(function (event) {\n\t\tevent.preventDefault();\n");
            if (projects.IsEmptyOrUnspecified())
                WriteLiteral("\t\treturn;\n");
            WriteLiteral("\n\t\tvar $self = $(this);\n\t\tvar showDocumentInNewWindow = ");
            Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());
            WriteLiteral(";\n\t\tvar projectFolderString = '");
            Write(projects.ToStringRepresentation());
            WriteLiteral("';\n\t\tvar documentsTag = '");
            Write(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag.ToStringRepresentation());
            WriteLiteral("';\n\n\t\tsendSimplePostRequest(\n\t\t\t'/ObjectForm/AvailableCategoriesOIDs',\n\t\t\t{ parentObjectOID: projectFolderString, tag: documentsTag, includeAbstractCategories: false },\n\t\t\t\"");
            Write(Resource.Create);
            WriteLiteral("\",\n\t\t\tfunction (data) {\n\t\t\t\tif (data.result.length == 0) {\n\t\t\t\t\tShowError(\"JalmeZo Web\", \"");
            Write(Resource.NoCategoriesAvalibleToCreate);
            WriteLiteral("\");\n\t\t\t\t\treturn;\n\t\t\t\t}\n\t\t\t\telse if (data.result.length == 1) {\n\t\t\t\t\tCreateOnBaseDocumentCybevik(showDocumentInNewWindow, projectFolderString, documentsTag, data.result[0], '");
            Write(Model.ObjectOID);
            WriteLiteral("', $self);\n\t\t\t\t}\n\t\t\t\telse {\n\t\t\t\t\tchoiceCategory(data.result, function (categoryOID) {\n\t\t\t\t\t\tCreateOnBaseDocumentCybevik(showDocumentInNewWindow, projectFolderString, documentsTag, categoryOID, '");
            Write(Model.ObjectOID);
            WriteLiteral("', $self);\n\t\t\t\t\t});\n\t\t\t\t}\n\t\t\t}\n\t\t);\n\t});\n\n</script>\n");
        }
    }
}
