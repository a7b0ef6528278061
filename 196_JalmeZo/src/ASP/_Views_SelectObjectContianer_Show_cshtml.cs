namespace ASP
{
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SelectObjectContianer/Show.cshtml")]
    public class _Views_SelectObjectContianer_Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Dictionaries.Models.SelectObjectContianer.SelectObjectContianerInfo>
    {
        public _Views_SelectObjectContianer_Show_cshtml()
        {
        }
        public override void Execute()
        {
        }
    }
}
#pragma warning restore 1591
