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
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LimitedSizeAttachedFile;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/Buttons/_AddAttachmentButton.cshtml")]
    public class _Page_Views_Attachment_Buttons__AddAttachmentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_Attachment_Buttons__AddAttachmentButton_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        
        public override void Execute() {
WriteLiteral("\n");

            
            #line 11 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
 if(Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly) { return; }

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 13 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
      
		String uploadButtonID = Model.ObjectOID + "-button-attachments";
		String uploadFileInputID = Model.Prefix + "_uploadFiles";

		var jalmeZoSession = (ViewBag.JalmeZoSession as IJalmeZoSession);
		var extensionProvider = new LimitedSizeAttachedFileHelper(jalmeZoSession);
		string[] extensions;
		using (var objectHolder = jalmeZoSession.OpenObject(JalmeZo.Web.Extenders.StringExtender.ToOID(Model.ObjectOID)))
			extensions = extensionProvider.GetAllowedFileExtensions(objectHolder.CategoryId);
		
		String fileExtensions = extensions == null ? String.Empty : "." + String.Join(",.", extensions);

		String attachmentHiddenInputIDPrefix = Model.ObjectOID + "_" + ObjectWithAttachedFile.Attributes.AttachedFiles.Tag.ToStringRepresentation()+ "_hiddenContainerID";

	
            
            #line default
            #line hidden
WriteLiteral("\n<input id=\"");

            
            #line 28 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
       Write(uploadFileInputID);

            
            #line default
            #line hidden
WriteLiteral("\" multiple=\"\" name=\"Files\" class=\"attachmentListInput\" type=\"file\" value=\"\" accept=\"");

            
            #line 28 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                                                                                                                                                         Write(fileExtensions);

            
            #line default
            #line hidden
WriteLiteral("\" />\n\n<button id=\"");

            
            #line 30 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
        Write(uploadButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\" title=\"");

            
            #line 30 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                                                      Write(Resource.AddAttachments);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t<img src=\"");

            
            #line 31 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
         Write(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.addAttachment.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 31 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                                                              Write(Resource.AddAttachments);

            
            #line default
            #line hidden
WriteLiteral("\" />\n</button>\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");

            
            #line 36 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
       Write(uploadButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: 'right' });\r\n\r\n\t\tvar attachmentButton = $(\'.originalAt" +
"tachmentButton\');\r\n\r\n\t\tif (attachmentButton.length != 0) {\r\n\r\n\t\t\t$(\"#");

            
            #line 41 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
           Write(uploadButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tattachmentButton.c" +
"lick();\r\n\t\t\t});\r\n\r\n\t\t} else {\r\n\r\n\t\t\tsubscribeUploadButton(\r\n\t\t\t\t\"");

            
            #line 49 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 50 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                  Write(ObjectWithAttachedFile.Attributes.AttachedFiles.Tag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 51 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                  Write(uploadFileInputID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 52 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                  Write(uploadButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 53 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                  Write(attachmentHiddenInputIDPrefix);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 54 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                  Write(Resource.DownloadFile);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\"");

            
            #line 55 "..\..\Views\Attachment\Buttons\_AddAttachmentButton.cshtml"
                      Write(Resource.AddAttach);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t);\r\n\t\t}\r\n\t});\n\n</script>");
        }
    }
}
#pragma warning restore 1591
