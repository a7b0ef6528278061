namespace JalmeZo.Web.ObjectForm.Views.ObjectForm {
    #line 1 "..\..\Views\ObjectForm\_Error.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Data.Common;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web;
    using JalmeZo.Web.ObjectForm.Controllers;
    using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectForm/_Error.cshtml")]
    public class _Page_Views_ObjectForm__Error_cshtml : System.Web.Mvc.WebViewPage<string> {
        public _Page_Views_ObjectForm__Error_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\n");

            
            #line 2 "..\..\Views\ObjectForm\_Error.cshtml"
   
	string formId = Model;
	var jalmeZoSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;

            
            #line default
            #line hidden
WriteLiteral("\n<div id=\"informationMessage\" style=\"display: none;\"></div>\r\n\r\n");

            
            #line 8 "..\..\Views\ObjectForm\_Error.cshtml"
 if (ViewBag.ResultSaveForm != null && ViewBag.ResultSaveForm)
{
	
            
            #line default
            #line hidden
WriteLiteral("\t<script type=\"text/javascript\">\r\n\t\tshowAlertSuccessMessage($(\'#");


            
            #line 10 "..\..\Views\ObjectForm\_Error.cshtml"
                                              Write(formId);

            
            #line default
            #line hidden
WriteLiteral("\').find(\"#informationMessage\"), \"");


            
            #line 10 "..\..\Views\ObjectForm\_Error.cshtml"
                                                                               Write(Resource.Saved);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t</script>\r\n");


            
            #line 12 "..\..\Views\ObjectForm\_Error.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 14 "..\..\Views\ObjectForm\_Error.cshtml"
 if (ViewBag.ErrorResultSaveForm != null)
{
	string message = String.Empty;

	if (ViewBag.ErrorResultSaveForm is Exception)
	{
		message = ExceptionHelper2.GetExceptionMessage(ViewBag.ErrorResultSaveForm as Exception, jalmeZoSession);

		
            
            #line default
            #line hidden
WriteLiteral("\t\t<pre style=\"display: none;\">");


            
            #line 20 "..\..\Views\ObjectForm\_Error.cshtml"
                        Write(ViewBag.ErrorResultSaveForm as Exception);

            
            #line default
            #line hidden
WriteLiteral("</pre>\r\n");


            
            #line 21 "..\..\Views\ObjectForm\_Error.cshtml"
		
            
            #line default
            #line hidden
WriteLiteral("\t\t<script type=\"text/javascript\">\r\n\t\t\t$(\'#");


            
            #line 22 "..\..\Views\ObjectForm\_Error.cshtml"
         Write(formId);

            
            #line default
            #line hidden
WriteLiteral("\').find(\"#informationMessage\").css(\'cursor\', \'pointer\');\r\n\t\t\t$(\'#");


            
            #line 23 "..\..\Views\ObjectForm\_Error.cshtml"
         Write(formId);

            
            #line default
            #line hidden
WriteLiteral(@"').find(""#informationMessage"").click(function () {
				if ($(this).next().is("":visible""))
					$(this).next().hide();
				else
					$(this).next().show();
			});
		</script>
");


            
            #line 29 "..\..\Views\ObjectForm\_Error.cshtml"
	}

	if (ViewBag.ErrorResultSaveForm is string)
		message = ViewBag.ErrorResultSaveForm as string;

            
            #line default
            #line hidden
WriteLiteral("\t<script type=\"text/javascript\">\r\n\t\tshowAlertErrorMessage($(\'#");


            
            #line 33 "..\..\Views\ObjectForm\_Error.cshtml"
                                              Write(formId);

            
            #line default
            #line hidden
WriteLiteral("\').find(\"#informationMessage\"), \"");


            
            #line 33 "..\..\Views\ObjectForm\_Error.cshtml"
                                                                               Write(HttpUtility.JavaScriptStringEncode(message));

            
            #line default
            #line hidden
WriteLiteral("\");\r\n\t</script>\r\n");


            
            #line 35 "..\..\Views\ObjectForm\_Error.cshtml"
}

            
            #line default
            #line hidden
        }
    }
}
namespace JalmeZo.Web.ObjectForm.Views.ObjectForm {
    
    #line 1 "..\..\Views\ObjectForm\_ShowError.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Data.Common;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web;
    using JalmeZo.Web.ObjectForm.Controllers;
    using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectForm/_ShowError.cshtml")]
    public class _Page_Views_ObjectForm__ShowError_cshtml : System.Web.Mvc.WebViewPage {
        public _Page_Views_ObjectForm__ShowError_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\ObjectForm\_ShowError.cshtml"
   
	var formId = "ErrorForm";

            
            #line default
            #line hidden
WriteLiteral("\r\n<form id=\"");


            
            #line 5 "..\..\Views\ObjectForm\_ShowError.cshtml"
   Write(formId);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\n");


            
            #line 7 "..\..\Views\ObjectForm\_ShowError.cshtml"
Html.RenderPartial("_Error", formId);

            
            #line default
            #line hidden
WriteLiteral("\r\n</form>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\'#");


            
            #line 12 "..\..\Views\ObjectForm\_ShowError.cshtml"
  Write(formId);

            
            #line default
            #line hidden
WriteLiteral("\').parent().css(\"padding-top\", \"\");\r\n\r\n</script>\r\n");


            
            #line 15 "..\..\Views\ObjectForm\_ShowError.cshtml"
      
        }
    }
}
namespace JalmeZo.Web.ObjectForm.Views.ObjectForm {
    
    #line 1 "..\..\Views\ObjectForm\ShowControl.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Data.Common;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectForm.Controllers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectForm/ShowControl.cshtml")]
    public class _Page_Views_ObjectForm_ShowControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_ObjectForm_ShowControl_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
            
            #line 9 "..\..\Views\ObjectForm\ShowControl.cshtml"
  
	Layout = "~/Views/Shared/_SimpleLayout.cshtml";

            
            #line default
            #line hidden
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\tvar dontResize = true;\r\n</script>\r\n\r\n");


            
            #line 15 "..\..\Views\ObjectForm\ShowControl.cshtml"
Html.RenderPartial("_Show", Model);

            
            #line default
            #line hidden
        }
    }
}
namespace JalmeZo.Web.ObjectForm.Views.ObjectForm {
    
    #line 1 "..\..\Views\ObjectForm\Show.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Data.Common;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.ObjectForm.Controllers;
    using JalmeZo.Web.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectForm/Show.cshtml")]
    public class _Page_Views_ObjectForm_Show_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_ObjectForm_Show_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\tvar dontResize = true;\r\n\r\n</script>\r\n\r\n");


            
            #line 15 "..\..\Views\ObjectForm\Show.cshtml"
Html.RenderPartial("_Show", Model);

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
