#pragma warning disable 1591

namespace JalmeZo.Web.Settings.Views.Error
{
    #line hidden
    using System;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Error/_ErrorSettings.cshtml")]
    public class _Page_Views_Error__ErrorSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Page_Views_Error__ErrorSettings_cshtml()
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
            
            #line 2 "..\..\Views\Error\_ErrorSettings.cshtml"
  
	var exception = Model.GetPropertyValue("exception") as Exception;
	if (exception == null)
	{
		return;
	}

            
            #line default
            #line hidden
WriteLiteral("\r\n<style type=\"text/css\">\r\n\t.exception-full-data\r\n\t{\r\n\t\tdisplay: none;\r\n\t}\r\n\t\r\n\t.show" +
"-full-data-link\r\n\t{\r\n\t\tcursor:pointer;\r\n\t\ttext-decoration: underline;\r\n\t" +
"}\r\n</style>\r\n\r\n<h1>");

            
            #line 21 "..\..\Views\Error\_ErrorSettings.cshtml"
Write(exception.Message);

            
            #line default
            #line hidden
WriteLiteral("</h1>\r\n\r\n<div id=\"showFullData\" class=\"show-full-data-link\">");

            
            #line 23 "..\..\Views\Error\_ErrorSettings.cshtml"
                                      Write(Resource.Additionally);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n<div class=\"exception-full-data\">\r\n\t<p>");

            
            #line 26 "..\..\Views\Error\_ErrorSettings.cshtml"
Write(exception.ToString());

            
            #line default
            #line hidden
WriteLiteral("</p>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\twindow.history.replaceState(\'\', \'\', " +
"\'/Settings/Error\');\r\n\r\n\t$(\'#showFullData\').click(function () {\r\n\t\t$(\'.exceptio" +
"n-full-data\').show();\r\n\t\t$(this).hide();\r\n\t});\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
