// Not in the first commit: DocumentPropertiesActionFormInfo.URL names this view and no file held it (every card of a
// "JalmeZo.Business logic.Document" died rendering its toolbar). The "Properties" button of the card's toolbar: it asks
// PropertiesController.CreateDialogDocumentProperties for the document's properties and shows them in a dialog
// (jQuery UI dialog, as 011's _SignMessageButton does); its text is Views.Properties.Resource.ActionDocumentProperties.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.EDMS.Views.Properties;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Properties/_DocumentPropertiesButton.cshtml")]
    public class _Views_Properties__DocumentPropertiesButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            string btnID = Model.Prefix + "-ButtonDocumentProperties";

            WriteLiteral("\n<div class=\"btn-container\" id=\"");
            Write(btnID + "-group");
            WriteLiteral("\">\n\t<button id=\"");
            Write(btnID);
            WriteLiteral("\" class=\"btn btn-default\" title=\"");
            Write(Resource.ActionDocumentProperties);
            WriteLiteral("\">");
            Write(Resource.ActionDocumentProperties);
            WriteLiteral("</button>\n</div>\n\n<script type=\"text/javascript\">\n\n\t$(\"#");
            Write(btnID);
            WriteLiteral("\").click(function (event) {\n\t\tevent.preventDefault();\n\t\t$.get('");
            Write(Url.Action("CreateDialogDocumentProperties", "Properties"));
            WriteLiteral("', { documentOID: '");
            Write(Model.ObjectOID);
            WriteLiteral("' }, function (html) {\n\t\t\tvar $win = $('<div></div>').html(html);\n\t\t\t$win.dialog({ modal: true, title: '");
            Write(System.Web.HttpUtility.JavaScriptStringEncode(Resource.ActionDocumentProperties));
            WriteLiteral("', close: function () { $win.remove(); } });\n\t\t});\n\t});\n\n</script>\n");
        }
    }
}
