#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.MailControls.Models;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Async;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

    #line 1 "..\..\Views\Contact\_DistributionListControlInternal.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Contact\_DistributionListControlInternal.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Contact\_DistributionListControlInternal.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Contact\_DistributionListControlInternal.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Contact\_DistributionListControlInternal.cshtml"
    using JalmeZo.Web.Mail.Views.Contact;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/_DistributionListControlInternal.cshtml")]
    public class _Views_Contact__DistributionListControlInternal_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.EasyContainer.EasyContainerSettings>
    {
        public _Views_Contact__DistributionListControlInternal_cshtml()
        {
        }
        public override void Execute()
        {






            
            #line 8 "..\..\Views\Contact\_DistributionListControlInternal.cshtml"
  
    

            
            #line default
            #line hidden

            
            #line 14 "..\..\Views\Contact\_DistributionListControlInternal.cshtml"
   Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.EasyContainer._EasyContainerControl.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n");


        }
    }
}
#pragma warning restore 1591
