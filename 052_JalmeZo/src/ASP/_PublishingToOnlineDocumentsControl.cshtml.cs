namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.Oblero.Models;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
    using JalmeZo.Web.Extenders;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_PublishingToOnlineDocumentsControl.cshtml")]
    public class _Views__PublishingToOnlineDocumentsControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 4 "..\..\Views\_PublishingToOnlineDocumentsControl.cshtml"
  
    JalmeZo.Web.Models.RenderMode renderMode = Model.RenderMode;
    if (renderMode == JalmeZo.Web.Models.RenderMode.ToolbarOnly)
    {
        Write(_RenderToolBar());

        return;
    }
    else if (renderMode != JalmeZo.Web.Models.RenderMode.BodyOnly)
    {
        Write(_RenderToolBar());
        WriteLiteral("\t<div");
        WriteLiteral(" style=\"clear: both;\"");
        WriteLiteral("></div>\r\n");

    }

            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\_PublishingToOnlineDocumentsControl.cshtml"
   Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);

            
            #line default
            #line hidden
        }
        
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

	Html.RenderPartial("~/Views/_SendDocumentToPortalForSignButton.cshtml", Model);

            }
            );

        }
        
    }
}
#pragma warning restore 1591
