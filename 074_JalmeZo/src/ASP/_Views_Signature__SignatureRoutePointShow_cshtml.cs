#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Routes.Models.Signature;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Signature/_SignatureRoutePointShow.cshtml")]
    public class _Views_Signature__SignatureRoutePointShow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Signature__SignatureRoutePointShow_cshtml()
        {
        }
        public override void Execute()
        {
            Html.RenderPartial("~/Views/RoutePoint/_Show.cshtml", new SignatureRoutePoint() { Model = Model });
        }
    }
}
#pragma warning restore 1591
