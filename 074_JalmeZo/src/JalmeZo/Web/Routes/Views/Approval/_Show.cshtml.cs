namespace JalmeZo.Web.Routes.Views.Approval
{
  using System.Web.Mvc;
  using System.Web.Mvc.Ajax;
  using System.Web.Mvc.Html;
  
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
  using JalmeZo.Web.Routes.Models.Approval;
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
  [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Approval/_Show.cshtml")]
  public class _Page_Views_Approval__Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
  {
    protected System.Web.HttpApplication ApplicationInstance
    {
      get
      {
        return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
      }
    }

    public override void Execute() {
Html.RenderPartial("~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.RoutePoint._Show.cshtml", 
			new ApprovalRoutePoint { Model = this.Model });

    }
  }
}

#pragma warning restore 1591
