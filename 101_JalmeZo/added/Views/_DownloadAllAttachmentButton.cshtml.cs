// Written for this build: the view "~/Views/Attachment/Buttons/_DownloadAllAttachmentButton.cshtml" that 101's DownloadAllAttachmentButtonActionFormInfo
// puts on the tool bar of every object with attached files; the part holds it as Razor source only (src/JalmeZo.Web.Attachment/Views/Attachment/Buttons),
// this is that source compiled as RazorGenerator does.
namespace ASP
{
    using System;
    using System.Web.Mvc;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/Buttons/_DownloadAllAttachmentButton.cshtml")]
    public class _Views_Attachment_Buttons__DownloadAllAttachmentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            string downloadAllId = Model.ObjectOID + "-button-download-all-attachments";
            WriteLiteral("<button id=\"");
            Write(downloadAllId);
            WriteLiteral("\" class=\"btn btn-default button-download-all-attachments\" style=\"display:none;\" title=\"");
            Write(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.DownloadAllAttachments);
            WriteLiteral("\">\r\n\t<img src=\"");
            Write(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.download.png"));
            WriteLiteral("\" alt=\"");
            Write(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.DownloadAllAttachments);
            WriteLiteral("\" />\r\n</button>\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");
            Write(downloadAllId);
            WriteLiteral("\").tooltip({ placement: 'right' });\r\n\r\n\t\t$(\"#");
            Write(downloadAllId);
            WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tdownloadAllAttachments('");
            Write(Model.ObjectOID);
            WriteLiteral("');\r\n\t\t});\r\n\t});\r\n\r\n</script>\r\n");
        }
    }
}
