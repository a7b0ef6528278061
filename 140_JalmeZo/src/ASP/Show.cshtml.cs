#pragma warning disable 1591

namespace ASP
{
    #line hidden

    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Windows.Forms;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Tree;
    using JalmeZo.Web.Models;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 3 "..\..\Views\ObjectContainer\Show.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View;
    
    #line default
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Show.cshtml")]
    public class _Views_ObjectContainer_Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialContainerModel>
    {
        public _Views_ObjectContainer_Show_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("<h1>ObjectContainerControl</h1>\r\n<h2>ObjectOID: ");

            
            #line 6 "..\..\Views\ObjectContainer\Show.cshtml"
        Write(Model.ObjectModel.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral(" </h2>\r\n<h2>Tag: ");

            
            #line 7 "..\..\Views\ObjectContainer\Show.cshtml"
     Write(Model.ContainerTag);

            
            #line default
            #line hidden
WriteLiteral(" </h2>");

        }
    }
}
#pragma warning restore 1591
