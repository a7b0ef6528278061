namespace JalmeZo.Web.ObjectForm.Views.FormNotFound {
    #line 2 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using JalmeZo.Web.ObjectForm;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using JalmeZo.Web.ObjectForm.Views;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
    using Dravodor.TemplateLibrary;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/FormNotFound/_FormNotFound.cshtml")]
    public class _Page_Views_FormNotFound__FormNotFound_cshtml : System.Web.Mvc.WebViewPage {
        public _Page_Views_FormNotFound__FormNotFound_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\r\n<h2 style=\"text-align: center\">");

            
            #line 5 "..\..\Views\FormNotFound\_FormNotFound.cshtml"
Write(Resource.FormNotFoundDescription);

            
            #line default
            #line hidden
WriteLiteral("</h2>");

        }
    }
}
#pragma warning restore 1591
