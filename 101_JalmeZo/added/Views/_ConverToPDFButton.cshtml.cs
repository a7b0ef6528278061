// Written for this build: the view "~/Views/Attachment/Buttons/_ConverToPDFButton.cshtml" that 101's attachment container (_AttachmentContainerControl)
// renders; the part holds it as Razor source only (src/JalmeZo.Web.Attachment/Views/Attachment/Buttons), this is that source compiled as RazorGenerator does.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.Models;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/Buttons/_ConverToPDFButton.cshtml")]
    public class _Views_Attachment_Buttons__ConverToPDFButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
            // The source asks for the other version's EditMode.Create (an object being created); this version shows such an object in EditOnly.
            if (Model.EditMode == EditMode.EditOnly) { return; }
            string downloadAllId = Model.ObjectOID + "-button-convert-to-PDF";
            WriteLiteral("\r\n<button id=\"");
            Write(downloadAllId);
            WriteLiteral("\" class=\"btn btn-default\" title=\"");
            Write(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.ConvertToPDF);
            WriteLiteral("\" >\r\n\t<img src=\"");
            Write(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.convert-to-pdf.png"));
            WriteLiteral("\" alt=\"");
            Write(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.ConvertToPDF);
            WriteLiteral("\" />\r\n</button>\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");
            Write(downloadAllId);
            WriteLiteral("\").tooltip({ placement: 'right' });\r\n\r\n\t\t$(\"#");
            Write(downloadAllId);
            WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: getBaseURL() + 'attachment/ConvertToPDF',\r\n\t\t\t\tdataType: \"json\",\r\n\t\t\t\tdata: $.postify({ objectOID: \"");
            Write(Model.ObjectOID);
            WriteLiteral("\", objectOIDs: ");
            Write(Model.SelectesOIDs);
            WriteLiteral(" }),\r\n\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\r\n\t\t\t\t\t}\r\n\t\t\t\t\telse {\r\n\t\t\t\t\t\tShowException(\"JalmeZo\", data.errorMessage, data.exception);\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\t});\r\n\r\n</script>\r\n");
        }
    }
}
