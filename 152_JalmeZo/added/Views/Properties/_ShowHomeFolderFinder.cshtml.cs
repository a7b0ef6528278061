// Not in the first commit: HomeFolderFinderFormInfo.URL names this view and no file held it. The card of a home folder
// ("JalmeZo.Business logic.Home.Folder", in place of the folder's card): a document's identifier (its ID or OID) typed and opened;
// EDMSController.GetOIDByValue answers the document's OID, which is shown as the object browser shows an object, or the message
// why it is not (not found, no access, no document), shown to the user. Texts from Views.Properties.Resource.
namespace ASP
{
    using JalmeZo.Web.EDMS.Views.Properties;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Properties/_ShowHomeFolderFinder.cshtml")]
    public class _Views_Properties__ShowHomeFolderFinder_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            string id = Model.Prefix + "-HomeFolderFinder";
            var settings = this.ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;

            WriteLiteral("\n<div class=\"home-folder-finder\" id=\"");
            Write(id);
            WriteLiteral("\">\n\t<label for=\"");
            Write(id + "-value");
            WriteLiteral("\">");
            Write(Resource.IdentifierText);
            WriteLiteral("</label>\n\t<div class=\"input-group\">\n\t\t<input type=\"text\" class=\"form-control\" id=\"");
            Write(id + "-value");
            WriteLiteral("\" />\n\t\t<span class=\"input-group-btn\"><button type=\"button\" class=\"btn btn-default\" id=\"");
            Write(id + "-open");
            WriteLiteral("\">");
            Write(Resource.OpenText);
            WriteLiteral("</button></span>\n\t</div>\n</div>\n\n<script type=\"text/javascript\">\n\t$('#");
            Write(id + "-value");
            WriteLiteral("').keydown(function (event) {\n\t\tif (event.keyCode == 13) {\n\t\t\tevent.preventDefault();\n\t\t\t$('#");
            Write(id + "-open");
            WriteLiteral("').click();\n\t\t}\n\t});\n\t$('#");
            Write(id + "-open");
            WriteLiteral("').click(function (event) {\n\t\tevent.preventDefault();\n\t\tsendSimplePostRequest(getBaseURL() + 'EDMS/GetOIDByValue', { documentID: $.trim($('#");
            Write(id + "-value");
            WriteLiteral("').val()) }, '");
            Write(Resource.SearchByIdentifierName);
            WriteLiteral("', function (answer) {\n\t\t\tif (answer.result === false)\n\t\t\t\tShowException('");
            Write(Resource.SearchByIdentifierName);
            WriteLiteral("', answer.message, answer.internalError);\n\t\t\telse if (answer.result.documentOID)\n\t\t\t\tshowPartialByOID(answer.result.documentOID, ");
            Write(settings != null && settings.ShowDocumentInNewWindow ? "true" : "false");
            WriteLiteral(");\n\t\t\telse\n\t\t\t\tShowMessage('");
            Write(Resource.SearchByIdentifierName);
            WriteLiteral("', answer.result.message);\n\t\t});\n\t});\n</script>\n");
        }
    }
}
