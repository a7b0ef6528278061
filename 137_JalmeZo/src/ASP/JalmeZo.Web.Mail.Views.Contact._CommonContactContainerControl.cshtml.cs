namespace ASP {
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using System.Web.WebPages.Scope;
    
    
    /// <summary>
    ///Класс _Views_Contact__CommonContactContainerControl_cshtml.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/_CommonContactContainerControl.cshtml")]
    public class _Views_Contact__CommonContactContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings> {
        
        #line hidden

        public System.Web.WebPages.HelperResult _RenderToolBar() {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                #line 21 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
 
					bool liteMode = (ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).LiteMode;
					
					
                 
                if (!liteMode)
				{
					
				
                #line 27 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
       Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons._MoveButton.cshtml", Model);

                
                #line default
                #line hidden
                
                
                #line 28 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
       Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons._RefreshButton.cshtml", Model);

                
                #line default
                #line hidden
                
                
                #line 29 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
				}

                
                #line default
                #line 30 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
       Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons._FindButton.cshtml", Model);

                
                #line default
                #line hidden
                
                #line 33 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
                if (!liteMode)
				{
				
                #line default
                #line 34 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
				Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons._MarkButton.cshtml", Model);
				
                #line default
                #line hidden
                
                #line 35 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
				Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact.Buttons._SendOnContact.cshtml", Model);
				}
				
                #line default
                #line hidden
                
            });
        }
        public _Views_Contact__CommonContactContainerControl_cshtml()
        {
        }
        
        public override void Execute()
        {
            WriteLiteral("\n");
            
            #line 10 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
 if (Model.RenderMode == JalmeZo.Web.Models.RenderMode.ToolbarOnly)
{

            
            #line default
            #line hidden
            #line 14 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
Write(_RenderToolBar());
	return;

            
            #line default
            #line hidden
            #line 16 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
                       
}

            
            #line default
            #line hidden
            WriteLiteral("\n");
            
            #line 17 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
 if (Model.RenderMode != JalmeZo.Web.Models.RenderMode.BodyOnly)
{

            
            #line default
            #line hidden
            WriteLiteral("\t<div");
            WriteLiteral(" id=\"toolbar\"");
            WriteLiteral(" class=\"ui-widget-header ui-corner-all toolbar\"");
            WriteLiteral(">\n");
            WriteLiteral("\t\t");
            
            #line 39 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
   Write(_RenderToolBar());

            
            #line default
            #line hidden
            WriteLiteral("\n\t\t<div");
            WriteLiteral(" style=\"clear: both;\"");
            WriteLiteral("></div>\r\n\t</div>\r\n");
            
            #line 42 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
        }

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
            
            #line 43 "..\..\Views\Contact\_CommonContactContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);

            
            #line default
            #line hidden
            WriteLiteral("\n");
        }
    }
}
#pragma warning restore 1591
