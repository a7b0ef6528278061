#pragma warning disable 1591

namespace JalmeZo.Web.Dictionaries.Views.SelectObjectContianer
{
    #line 1 "../../Views/SelectObjectContianer/Show.cshtml"
    
    #line default
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using DS;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.Dictionaries;
    using JalmeZo.Web.Dictionaries.Controllers;
    using JalmeZo.Web.Dictionaries.Models;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Controllers;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Tree.Controllers;
    using JalmeZo.Web.Tree.Models;
    using Resources = JalmeZo.Web.Tree.Resources.JavaScript;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SelectObjectContianer/Show.cshtml")]
    public class _Page_Views_SelectObjectContianer_Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.SelectObjectContianerInfo>
    {
        public _Page_Views_SelectObjectContianer_Show_cshtml()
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

    
            WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
