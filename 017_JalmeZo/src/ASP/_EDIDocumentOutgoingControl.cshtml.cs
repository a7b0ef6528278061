#pragma warning disable 1591

namespace ASP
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
    
    #line 2 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
    using JalmeZo.Web.EDI.Views;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
    using JalmeZo.Web.EDI.Models;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer;
    
    #line default
    #line hidden
    using System.Web.Security.AntiXss;
    using AntiXssEncoder = System.Web.Security.AntiXss.AntiXssEncoder;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_EDIDocumentOutgoingControl.cshtml")]
    public class _Views__EDIDocumentOutgoingControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        #line hidden

public System.Web.WebPages.HelperResult _RenderToolBar() {
return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

  
    
    #line 7 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
Html.RenderPartial("~/Views/_SendDocumentButton.cshtml", Model);

    
    #line default
    #line hidden

});

}
        
        #line hidden

        public _Views__EDIDocumentOutgoingControl_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 3 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
 if (Model.RenderMode == RenderMode.ToolbarOnly)
{
    
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
Write(_RenderToolBar());

    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
    return;
}
else if (Model.RenderMode != RenderMode.BodyOnly)
{
    
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
Write(_RenderToolBar());

    
    #line default
    #line hidden
WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");

            
            #line 10 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
                                                 
}

            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\_EDIDocumentOutgoingControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
