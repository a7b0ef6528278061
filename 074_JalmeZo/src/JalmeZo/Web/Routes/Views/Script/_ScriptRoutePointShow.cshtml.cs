namespace JalmeZo.Web.Routes.Views.Script
{
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Script/_ScriptRoutePointShow.cshtml")]
    public class _Page_Views_Script__ScriptRoutePointShow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Script__ScriptRoutePointShow_cshtml()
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


using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = this.Model.JalmeZoSession.OpenObject(this.Model.ObjectOID.ToOID()))
{
WriteLiteral("		<h3 style=\"margin-bottom: 20px;\">");

      Write(objectHolder.Category.DisplayName);

WriteLiteral("</h3>\r\n");

}
            
            #line 9 "..\..\Views\Script\_ScriptRoutePointShow.cshtml"
  
    JalmeZo.Web.DocumentCard.Helpers.DocumentCardHelper documentHelper = new JalmeZo.Web.DocumentCard.Helpers.DocumentCardHelper(this.Model.JalmeZoSession, this.Model);
    JalmeZo.Web.SimpleControls.Model.SimpleControlSettings result = documentHelper.CreateFieldRowControl(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.Content.Tag);
    result.IsDisabled = true;

            
            #line default
            #line hidden
WriteLiteral("\r\n");

Write(Resource.ResultOfApproval);

WriteLiteral("\r\n");

            
            #line 12 "..\..\Views\Script\_ScriptRoutePointShow.cshtml"
JalmeZo.Web.SimpleControls.Helpers.SimpleControlHelper.SimpleControl(Html, result);

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
