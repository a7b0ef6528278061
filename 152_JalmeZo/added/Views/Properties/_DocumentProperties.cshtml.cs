// Not in the first commit: PropertiesController.CreateDialogDocumentProperties returns this view and no file held it.
// The dialog of the "Properties" button: the document's OID and ID (DocumentPropertiesModel), each with a Copy button,
// texts from Views.Properties.Resource.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.EDMS.Views.Properties;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Properties/_DocumentProperties.cshtml")]
    public class _Views_Properties__DocumentProperties_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDMS.Models.Properties.DocumentPropertiesModel>
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"document-properties\">\n");
            _Row(Resource.OIDText, "OID", Model.DocumentOID);
            _Row(Resource.IDText, "ID", Model.DocumentID);
            WriteLiteral("</div>\n");
        }

        void _Row(string title, string name, string value)
        {
            string id = "DocumentProperties" + name + "_" + Model.DocumentOID;
            WriteLiteral("\t<div class=\"form-group\">\n\t\t<label for=\"");
            Write(id);
            WriteLiteral("\">");
            Write(title);
            WriteLiteral("</label>\n\t\t<div class=\"input-group\">\n\t\t\t<input type=\"text\" class=\"form-control\" readonly=\"readonly\" id=\"");
            Write(id);
            WriteLiteral("\" value=\"");
            Write(value);
            WriteLiteral("\" />\n\t\t\t<span class=\"input-group-btn\"><button class=\"btn btn-default\" type=\"button\" onclick=\"$('#");
            Write(id);
            WriteLiteral("').select(); document.execCommand('copy');\">");
            Write(Resource.CopyText);
            WriteLiteral("</button></span>\n\t\t</div>\n\t</div>\n");
        }
    }
}
