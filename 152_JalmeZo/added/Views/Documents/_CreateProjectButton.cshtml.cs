// Not in the first commit: CreateProjectButtonActionFormInfo.URL names this view and only an uncompiled copy of it stood
// (src/C_/JalmeZo.Web.EDMS/Views/Documents/_CreateProjectButton.cshtml), compiled here as it reads: the card's create-project
// button, shown where the licence value EDMS_Projects is true, disabled on a new document; it makes a document of the user's
// projects folder (ObjectForm/AvailableCategoriesOIDs, 140's choiceCategory where there are several) on the base of this one
// through CreateOnBaseDocument (Scripts.EDMS.js: EDMSController.CreateOnBaseDocument). Texts from Views.Documents.Resource.
using DS;

namespace ASP
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.EDMS.Views.Documents;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Documents/_CreateProjectButton.cshtml")]
    public class _Views_Documents__CreateProjectButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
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
            Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.CreateProjectByThisDocument_16.png"));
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
            WriteLiteral("\");\n\t\t\t\t\treturn;\n\t\t\t\t}\n\t\t\t\telse if (data.result.length == 1) {\n\t\t\t\t\tCreateOnBaseDocument(showDocumentInNewWindow, projectFolderString, documentsTag, data.result[0], '");
            Write(Model.ObjectOID);
            WriteLiteral("', $self);\n\t\t\t\t}\n\t\t\t\telse {\n\t\t\t\t\tchoiceCategory(data.result, function (categoryOID) {\n\t\t\t\t\t\tCreateOnBaseDocument(showDocumentInNewWindow, projectFolderString, documentsTag, categoryOID, '");
            Write(Model.ObjectOID);
            WriteLiteral("', $self);\n\t\t\t\t\t});\n\t\t\t\t}\n\t\t\t}\n\t\t);\n\t});\n\n</script>\n");
        }
    }
}
