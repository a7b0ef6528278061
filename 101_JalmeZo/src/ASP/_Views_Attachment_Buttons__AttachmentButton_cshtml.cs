#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    
    #line 2 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LimitedSizeAttachedFile;
    
    #line default
    #line hidden
    using JalmeZo.Web;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZoWeb = JalmeZo.Web;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/Buttons/_AttachmentButton.cshtml")]
    public class _Views_Attachment_Buttons__AttachmentButton_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        public _Views_Attachment_Buttons__AttachmentButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"

            		if (this.Model.EditMode == EditMode.ViewOnly) {
            			return;
            		}

            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 7 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
  
            		var attachmentButtonID = "Files-" + this.Model.ButtonAttachmentID;
            		var jalmeZoSession = this.ViewBag.JalmeZoSession as IJalmeZoSession;
            		string[] allowedFileExtensions = null;
            		using (var helper = new LimitedSizeAttachedFileHelper(jalmeZoSession))
            		using (var objectHolder = jalmeZoSession.OpenObject(this.Model.ObjectOID))
            			allowedFileExtensions = helper.GetAllowedFileExtensions(objectHolder.CategoryId);
            		var acceptAttribute = allowedFileExtensions == null ? string.Empty : "." + string.Join(",.", allowedFileExtensions);

            		var htmlFormElementID = this.Model.ObjectOID + "_" + this.Model.Tag + "_hiddenContainerID";
            		var attachmentButton = this.Model.ObjectOID + "-button-attachments";

            #line default
            #line hidden
WriteLiteral("\n\n<input");

WriteAttribute("id", Tuple.Create(" id=\"", 1071), Tuple.Create("\"", 1084)
            , Tuple.Create(Tuple.Create("", 1076), Tuple.Create<System.Object, System.Int32>(attachmentButtonID
            , 1076), false)
);

WriteLiteral(" multiple=\"\"");

WriteLiteral(" name=\"Files\"");

WriteLiteral(" class=\"attachmentListInput\"");

WriteLiteral(" type=\"file\"");

WriteLiteral(" value=\"\"");

WriteAttribute("accept", Tuple.Create(" accept=\"", 1159), Tuple.Create("\"", 1180)
            , Tuple.Create(Tuple.Create("", 1168), Tuple.Create<System.Object, System.Int32>(acceptAttribute
            , 1168), false)
);

WriteLiteral(" />\n<button");

WriteAttribute("id", Tuple.Create(" id=\"", 1192), Tuple.Create("\"", 1222)
            , Tuple.Create(Tuple.Create("", 1197), Tuple.Create<System.Object, System.Int32>(Model.ButtonAttachmentID
            , 1197), false)
);

WriteLiteral(" class=\"originalAttachmentButton btn btn-default\"");

WriteLiteral(" name=\"Submit\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1286), Tuple.Create("\"", 1358)
            , Tuple.Create(Tuple.Create("", 1294), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Attachment.Views.Attachment.Resource.AddAttachments
            , 1294), false)
);

WriteLiteral(">\n\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1366), Tuple.Create("\"", 1463)
            , Tuple.Create(Tuple.Create("", 1372), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.addAttachment.png")
            , 1372), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1464), Tuple.Create("\"", 1534)
            , Tuple.Create(Tuple.Create("", 1470), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Attachment.Views.Attachment.Resource.AddAttachments
            , 1470), false)
);

WriteLiteral(" />\n</button>\n<input");

WriteLiteral(" type=\"hidden\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1569), Tuple.Create("\"", 1597)
            , Tuple.Create(Tuple.Create("", 1574), Tuple.Create<System.Object, System.Int32>(htmlFormElementID
            , 1574), false)
);

WriteAttribute("value", Tuple.Create(" value=\"", 1598), Tuple.Create("\"", 1639)
            , Tuple.Create(Tuple.Create("", 1606), Tuple.Create<System.Object, System.Int32>(Model.MainDivInternalContainerID
            , 1606), false)
);

WriteLiteral(" />\n\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\tvar $attachmentButton = $(\'#");

            #line 38 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                                             Write(attachmentButton);

            #line default
            #line hidden
// The form's own attach button (_AddAttachmentButton) hands its clicks to this one, which is on the page, so this one uploads
// (handing them back to it made a loop).
WriteLiteral("\');\r\n\t\tif ($attachmentButton.length == 0 || $(\'.originalAttachmentButton\').length != 0) {\r\n\t\t\tsubscribeUploadButton(\r\n\t\t\t\t" +
"\"");

            #line 41 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
              Write(Model.ObjectOID);

            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            #line 42 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
              Write(Model.Tag);

            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            #line 43 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
              Write(attachmentButtonID);

            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            #line 44 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
              Write(Model.ButtonAttachmentID);

            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            #line 45 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
              Write(htmlFormElementID);

            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            #line 46 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
              Write(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.DownloadFile);

            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            #line 47 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
              Write(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.AddAttach);

            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t);\r\n\t\t} else {\r\n\t\t\t$(\"#");

            #line 50 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
             Write(Model.ButtonAttachmentID);

            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\t$attachmentButton.click();\r\n\t\t\t" +
"});\r\n\t\t}\r\n\r\n\t\t$(\"#");

            #line 54 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
       Write(Model.ButtonAttachmentID);

            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\r\n\t});\n\n</script>");
        }
    }
}
#pragma warning restore 1591
