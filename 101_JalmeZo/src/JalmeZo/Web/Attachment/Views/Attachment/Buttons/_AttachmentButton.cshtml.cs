namespace JalmeZo.Web.Attachment.Views.Attachment.Buttons {
    using System;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LimitedSizeAttachedFile;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/Buttons/_AttachmentButton.cshtml")]
    public class _Page_Views_Attachment_Buttons__AttachmentButton_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings> {
        public _Page_Views_Attachment_Buttons__AttachmentButton_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        
        public override void Execute() {
WriteLiteral("\n");

            
            #line 9 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
 if(Model.EditMode == Models.EditMode.Read) { return; }

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 11 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
      
		String tempButtonAttachmentID = "Files-" + Model.ButtonAttachmentID;

		var jalmeZoSession = (ViewBag.JalmeZoSession as IJalmeZoSession);
		
		var extensionProvider = new LimitedSizeAttachedFileHelper(jalmeZoSession);
		extensionProvider.ReloadSettings();
		
		String fileExtensions = extensionProvider.Extensions == null ? String.Empty : "." + String.Join(",.", extensionProvider.Extensions);

		String attachmentHiddenInputID = Model.ObjectOID + "_" + Model.Tag + "_hiddenContainerID";
		String attachmentButtonSelector = Model.ObjectOID + "-button-attachments";

	
            
            #line default
            #line hidden
WriteLiteral("\n<input id=\"");

            
            #line 28 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
       Write(tempButtonAttachmentID);

            
            #line default
            #line hidden
WriteLiteral("\" multiple=\"\" name=\"Files\" class=\"attachmentListInput\" type=\"file\" value=\"\" accept" +
"=\"");

            
            #line 28 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                                                                                                                                                         Write(fileExtensions);

            
            #line default
            #line hidden
WriteLiteral("\" />\n<button id=\"");

            
            #line 29 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
        Write(Model.ButtonAttachmentID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"originalAttachmentButton btn btn-default\" name=\"Submit\" title=\"");

            
            #line 29 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                                                                                            Write(Resource.AddAttachments);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t<img src=\"");

            
            #line 30 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
         Write(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.addAttachment.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 30 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                                                              Write(Resource.AddAttachments);

            
            #line default
            #line hidden
WriteLiteral("\" />\n</button>\n<input type=\"hidden\" id=\"");

            
            #line 32 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
    Write(attachmentHiddenInputID);

            
            #line default
            #line hidden
WriteLiteral("\" value=\"");

            
            #line 32 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                                    Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\" />\n\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\tvar $attac" +
"hmentButton = $(\'#");

            
            #line 37 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                   Write(attachmentButtonSelector);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\tif ($attachmentButton.length == 0) {\r\n\t\t\tsubscribeUploadButton(\r\n\t\t\t\t\"" +
"");

            
            #line 39 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 40 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                  Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 41 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                  Write(tempButtonAttachmentID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 42 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                  Write(Model.ButtonAttachmentID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 43 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                  Write(attachmentHiddenInputID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 44 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                  Write(Resource.DownloadFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 45 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
                      Write(Resource.AddAttach);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t);\r\n\t\t} else {\r\n\t\t\t$(\"#");

            
            #line 47 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
           Write(Model.ButtonAttachmentID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\t$attachmentButto" +
"n.click();\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\t$(\"#");

            
            #line 52 "..\..\Views\Attachment\Buttons\_AttachmentButton.cshtml"
       Write(Model.ButtonAttachmentID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: 'right' });\r\n\r\n\t});\n\n</script>");
        }
    }
}
#pragma warning restore 1591
