#pragma warning disable 1591

using JalmeZo.Web.Extenders;

namespace JalmeZo.Web.MailControls.Views
{
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_MailBodyViewerControl.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views__MailBodyViewerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views__MailBodyViewerControl_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
WriteLiteral("<div class=\"mail-content\">\r\n\t");

            
            #line 2 "..\..\MailControls\Views\_MailBodyViewerControl.cshtml"
Write(Html.Raw(Model.GetPartialPropertyStringValue(JalmeZo.Web.MailControls.Models.MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "Content")));

            
            #line default
#line hidden
WriteLiteral("\r\n</div>\n");


        }
    }
}
#pragma warning restore 1591
