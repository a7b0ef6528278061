namespace JalmeZo.Web.ObjectForm.Views.ObjectNotFound
{
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.ObjectForm;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectNotFound/_ObjectNotFound.cshtml")]
    public class _Page_Views_ObjectNotFound__ObjectNotFound_cshtml : System.Web.Mvc.WebViewPage
    {

public _Page_Views_ObjectNotFound__ObjectNotFound_cshtml()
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
WriteLiteral("\r\n<h2 style=\"text-align: center\">");


            
            #line 3 "..\..\Views\ObjectNotFound\_ObjectNotFound.cshtml"
                         Write(Resource.ObjectNotFound);

            
            #line default
            #line hidden
WriteLiteral("\r\n</h2>");


        }
    }
}
#pragma warning restore 1591
