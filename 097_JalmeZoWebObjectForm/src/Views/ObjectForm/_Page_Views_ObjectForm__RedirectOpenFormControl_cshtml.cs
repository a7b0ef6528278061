namespace JalmeZo.Web.ObjectForm.Views.ObjectForm {
    #line 3 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using JalmeZo.Web.ObjectForm;
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using JalmeZo.Web.ObjectForm.Views;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
    using Dravodor.TemplateLibrary;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectForm/_RedirectOpenFormControl.cshtml")]
    public class _Page_Views_ObjectForm__RedirectOpenFormControl_cshtml : System.Web.Mvc.WebViewPage<string> {
        public _Page_Views_ObjectForm__RedirectOpenFormControl_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
            
            #line 24 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
 var siteRoot = Model;

            
            #line default
            #line hidden
WriteLiteral("<script type=\"text/javascript\" language=\"javascript\">\r\n\tdocument.location = \'");

            
            #line 26 "..\..\Views\ObjectForm\_RedirectOpenFormControl.cshtml"
                   Write(Url.Action("ShowControl", "ObjectForm", new { data = siteRoot }));

            
            #line default
            #line hidden
WriteLiteral("\';</script>\r\n");

        }
    }
}
#pragma warning restore 1591
