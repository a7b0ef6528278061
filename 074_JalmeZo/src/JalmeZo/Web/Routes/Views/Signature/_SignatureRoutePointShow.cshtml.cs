namespace JalmeZo.Web.Routes.Views.Signature
{
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Signature/_SignatureRoutePointShow.cshtml")]
    public class _Page_Views_Signature__SignatureRoutePointShow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Signature__SignatureRoutePointShow_cshtml()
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
            
            #line 2 "..\..\Views\Signature\_SignatureRoutePointShow.cshtml"
   Html.RenderPartial("~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.RoutePoint._Show.cshtml", new Models.Signature.SignatureRoutePoint {Model = this.Model});
    
            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
