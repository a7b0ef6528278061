namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using global::JalmeZo.Web.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/TasksPanel/_TasksPanelContainerControl.cshtml")]
    public class _Views_TasksPanel__TasksPanelContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer=>
            {
            
            });

        }

public _Views_TasksPanel__TasksPanelContainerControl_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

 if (Model.RenderMode == RenderMode.ToolbarOnly)
{
Write(_RenderToolBar());
    return;
}

 if (Model.RenderMode != RenderMode.BodyOnly)
{
Write(_RenderToolBar());
WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");
}

WriteLiteral("\r\n");

 Html.RenderPartial(@"~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);

        }
    }
}
