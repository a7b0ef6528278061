#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using JalmeZo.Web;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZoWeb = JalmeZo.Web;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/Buttons/_DownloadAttachmentsButton.cshtml")]
    public class _Views_Attachment_Buttons__DownloadAttachmentsButton_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        public _Views_Attachment_Buttons__DownloadAttachmentsButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\Attachment\Buttons\_DownloadAttachmentsButton.cshtml"

                  if (this.Model.EditMode == EditMode.ViewOnly) {
                    return;
                  }

            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 6 "..\..\Views\Attachment\Buttons\_DownloadAttachmentsButton.cshtml"
  
            var attachmentButton = this.Model.ObjectOID + "-button-download-attachments";
          var downloadFilesCheckboxID = this.Model.PrefixID + "_downloadFiles";
          var jalmeZoSession = this.ViewBag.JalmeZoSession;

            #line default
            #line hidden
WriteLiteral("\n\n<button");

WriteAttribute("id", Tuple.Create(" id=\"", 463), Tuple.Create("\"", 495)
, Tuple.Create(Tuple.Create("", 468), Tuple.Create<System.Object, System.Int32>(attachmentButton
, 468), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 520), Tuple.Create("\"", 605)
, Tuple.Create(Tuple.Create("", 528), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.DownloadAttachments
, 528), false)
);

WriteLiteral(">\n\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 613), Tuple.Create("\"", 705)
, Tuple.Create(Tuple.Create("", 619), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.download.png")
, 619), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 706), Tuple.Create("\"", 789)
, Tuple.Create(Tuple.Create("", 712), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.DownloadAttachments
, 712), false)
);

WriteLiteral(" />\n</button>\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");

            #line 23 "..\..\Views\Attachment\Buttons\_DownloadAttachmentsButton.cshtml"
      Write(attachmentButton);

            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\r\n\t\t$(\"#");

            #line 25 "..\..\Views\Attachment\Buttons\_DownloadAttachmentsButton.cshtml"
Write(attachmentButton);

            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tdownloadAttachmen" +
"ts(");

            #line 28 "..\..\Views\Attachment\Buttons\_DownloadAttachmentsButton.cshtml"
              Write(Model.SelectesOIDs);

            #line default
            #line hidden
WriteLiteral(");\r\n\t\t});\r\n\t});\r\n\r\n</script>");
        }
    }
}
#pragma warning restore 1591
