#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Show.cshtml")]
    public class _Page_Views_ObjectContainer_Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialContainerModel>
    {
        public _Page_Views_ObjectContainer_Show_cshtml()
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
WriteLiteral("\r\n<h1>ObjectContainerControl</h1>\r\n<h2>ObjectOID: ");

            
            #line 2 "..\..\Views\ObjectContainer\Show.cshtml"
              Write(Model.ObjectModel.ObjectOID);

            
            #line default
            #line hidden
            
            #line 2 "..\..\Views\ObjectContainer\Show.cshtml"
                                               ;

            
            #line default
            #line hidden
WriteLiteral(" </h2>\r\n<h2>Tag: ");

            
            #line 3 "..\..\Views\ObjectContainer\Show.cshtml"
        Write(Model.ContainerTag);

            
            #line default
            #line hidden
            
            #line 3 "..\..\Views\ObjectContainer\Show.cshtml"
                            ;

            
            #line default
            #line hidden
WriteLiteral(" </h2>");

        }
    }
}
#pragma warning restore 1591
