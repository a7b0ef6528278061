namespace JalmeZo.Web.ObjectForm.Views.ObjectForm
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.ObjectForm;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectForm/_RedirectOpenForm.cshtml")]
    public class _Page_Views_ObjectForm__RedirectOpenForm_cshtml : System.Web.Mvc.WebViewPage<string>
    {

public _Page_Views_ObjectForm__RedirectOpenForm_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\ObjectForm\_RedirectOpenForm.cshtml"
  
	string OID = Model; 

            
            #line default
            #line hidden
WriteLiteral("<script type=\"text/javascript\" language=\"javascript\">\r\n\tdocument.location = \'");


            
            #line 5 "..\..\Views\ObjectForm\_RedirectOpenForm.cshtml"
           Write(Url.Action("Show", "ObjectForm", new { id = OID }));

            
            #line default
            #line hidden
WriteLiteral("\';</script>\r\n");


        }
    }
}
#pragma warning restore 1591
