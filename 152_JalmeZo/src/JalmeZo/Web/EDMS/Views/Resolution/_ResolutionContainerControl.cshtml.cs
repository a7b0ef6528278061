namespace JalmeZo.Web.EDMS.Views.Resolution
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.EDMS.Models.Resolution;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    
    #line 3 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
    using Resources = JalmeZo.Web.EDMS.Resources;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_ResolutionContainerControl.cshtml")]
    public class _Page_Views_Resolution__ResolutionContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDMS.Models.Resolution.ResolutionObjectContainerSettings>
    {
        #line hidden
        
        #line 104 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
        
        public System.Web.WebPages.HelperResult _RenderToolBar() {
            return new System.Web.WebPages.HelperResult((__razor_helper_writer) => {
            
            #line default
            #line hidden
            
            #line 104 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"

 if (Model.ObjectContainerSettings.ShowButtons) 
{ 

            
            #line default
            #line hidden

WriteLiteralTo(__razor_helper_writer, "\t\t\t<div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-container\"");

WriteLiteralTo(__razor_helper_writer, " id=\"");

WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonNewID + "-group");

WriteLiteralTo(__razor_helper_writer, "\">\r\n\t\t\t\t<button");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default\"");

WriteLiteralTo(__razor_helper_writer, " id=\"");

WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonNewID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " title=\"");

WriteTo(__razor_helper_writer, Resources.CreateResolution);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t\t\t<img");

WriteLiteralTo(__razor_helper_writer, " src=\"");

           WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.CreateResolution_16x16.png"));

            
            #line default
            #line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " alt=\"");

                                                                        WriteTo(__razor_helper_writer, Resources.CreateResolution);

            
            #line default
            #line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " />");

WriteLiteralTo(__razor_helper_writer, " <span>");

                                                                                                     WriteTo(__razor_helper_writer, Resources.CreateResolution);

            
            #line default
            #line hidden

WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

            
            #line 114 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
   Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden

            
            #line 115 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
   Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden

            
            #line 116 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
   Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden

            
            #line 117 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
   Html.RenderPartial("~/Views/ObjectContainer/Buttons/_MarkButton.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden

            
            #line 118 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
   Html.RenderPartial("~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden

WriteLiteralTo(__razor_helper_writer, "\t\t\t<script");

WriteLiteralTo(__razor_helper_writer, " type=\"text/javascript\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t\t$(function () {\r\n\t\t\t\t\t$(\"#");

WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonNewID);

WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: \'bottom\', container: \'#");

WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonNewID + "-group");

WriteLiteralTo(__razor_helper_writer, "\' });\r\n\t\t\t\t\t$(\"#");

WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonNewID);

WriteLiteralTo(__razor_helper_writer, "\").click(function (event) {\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\tshowSendToReso" +
"lutionDialog(\'");

WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);

WriteLiteralTo(__razor_helper_writer, "\', function () {\r\n\t\t\t\t\t\t\tvar objectContainerAccessor = $.objectContainerAcc" +
"essor({ objectContainer: $(\"#");

WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.MainDivID);

WriteLiteralTo(__razor_helper_writer, "\") });\r\n\t\t\t\t\t\t\tReloadGrid3(objectContainerAccessor);\r\n\t\t\t\t\t\t});\r\n\t\t\t\t\t});" +
"\r\n\r\n\t\t\t\t\tchangeButtonImage(\'");

WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonDeleteID);

WriteLiteralTo(__razor_helper_writer, "\', \'");

WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.ResolutionDelete_16x16.png"));

WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t});\r\n\t\t\t</script>\r\n");

            
            #line 129 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
}

            
            #line default
            #line hidden
});
        }
        
        #line default
        #line hidden
        
        #line 132 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
        
        public _Page_Views_Resolution__ResolutionContainerControl_cshtml()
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
WriteLiteral("\n");

WriteLiteral("\n\n");

            
            #line 8 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
 if (Model.ObjectContainerSettings.RenderMode == RenderMode.MinimalAsRenderable) 
{
    
            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
Write(_RenderToolBar());

            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
                      
    return;
}

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 13 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
 if (Model.ObjectContainerSettings.RenderMode != RenderMode.Full) 
{
    
            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
Write(_RenderToolBar());

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");

            
            #line 17 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 19 "..\..\Views\Resolution\_ResolutionContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model.ObjectContainerSettings);

            
            #line default
            #line hidden

        }
    }
}
#pragma warning restore 1591
