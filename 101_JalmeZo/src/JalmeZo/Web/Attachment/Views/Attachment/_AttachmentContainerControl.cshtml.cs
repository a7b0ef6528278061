namespace JalmeZo.Web.Attachment.Views.Attachment {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Attachment.Helpers;
    using JalmeZo.Web.Attachment.Views.Attachment.Buttons;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/_AttachmentContainerControl.cshtml")]
    public class _Page_Views_Attachment__AttachmentContainerControl_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings> {
        public _Page_Views_Attachment__AttachmentContainerControl_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        
        public override void Execute() {
            
            #line 15 "..\..\Views\Attachment\_AttachmentContainerControl.cshtml"
 Model.Restriction = AttachmentRestrictionHelper.HiddenAttachmentIgnorRestriction.ToJSString();

            
            #line default
            #line hidden
            
            #line 16 "..\..\Views\Attachment\_AttachmentContainerControl.cshtml"
       
		var isCurrentUserGuest = ViewBag.IsCurrentUserGuest is bool && ViewBag.IsCurrentUserGuest;
	
            
            #line default
            #line hidden
WriteLiteral("\n<div id=\"toolbar\" class=\"toolbar\">\n");

            
            #line 21 "..\..\Views\Attachment\_AttachmentContainerControl.cshtml"
	 if (!isCurrentUserGuest)
	{
		Html.RenderPartial("~/Views/Attachment/Buttons/_AttachmentButton.cshtml", Model);
		Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model);
	}

            
            #line default
            #line hidden
            
            #line 26 "..\..\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("</div>\n<div style=\"clear: both;\"></div>\n\n");

            
            #line 29 "..\..\Views\Attachment\_AttachmentContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("\n\n<script type=\"text/javascript\">\n\n\t$(function () {\n\t\tattchmentReadOnlyStateIn" +
"ternal(\'");

            
            #line 34 "..\..\Views\Attachment\_AttachmentContainerControl.cshtml"
           Write(Model.PrefixID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 34 "..\..\Views\Attachment\_AttachmentContainerControl.cshtml"
                            Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t});\n\n</script>\n");
        }
    }
}
#pragma warning restore 1591
