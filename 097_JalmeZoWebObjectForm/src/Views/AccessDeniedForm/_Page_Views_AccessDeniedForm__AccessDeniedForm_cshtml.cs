namespace JalmeZo.Web.ObjectForm.Views.AccessDeniedForm {
    #line 2 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using JalmeZo.Web.ObjectForm;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using JalmeZo.Web.ObjectForm.Views;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
    using Dravodor.TemplateLibrary;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/AccessDeniedForm/_AccessDeniedForm.cshtml")]
    public class _Page_Views_AccessDeniedForm__AccessDeniedForm_cshtml : System.Web.Mvc.WebViewPage {
        public _Page_Views_AccessDeniedForm__AccessDeniedForm_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\r\n<h2 style=\"text-align: center\">");

            
            #line 5 "..\..\Views\AccessDeniedForm\_AccessDeniedForm.cshtml"
Write(Resource.AccessDeniedFormCaption);

            
            #line default
            #line hidden
WriteLiteral("</h2>");

        }
    }
}
#pragma warning restore 1591
