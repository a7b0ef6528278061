namespace JalmeZo.Web.Mail.Views.Account
{
	using System;
    using System.Web;
    using System.Web.Helpers;
						#line 4 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
using JalmeZo.Web.Models;
					
    #line default
    #line hidden
						#line 3 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
using JalmeZo.Web.Helpers;
						#line 2 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
					
    #line default
    #line hidden
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
    using JalmeZo.Web.Controllers;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
    
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
    
    #line default
    #line hidden
					
    #line 4 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
					
    #line default
    #line hidden
					
	#line 5 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"

	
    #line default
    #line hidden
					
	#line 6 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Account/_ExternalInternetMailAddressToolBar.cshtml")]
    public class _Page_Views_Account__ExternalInternetMailAddressToolBar_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
public _Page_Views_Account__ExternalInternetMailAddressToolBar_cshtml()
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
			
			#line 17 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
  
    string HashCode = HashCodeHelper.GetStringHashCode(Model.ObjectOID);
    string testInformationDIV_ID = HashCode + "-testInformationDIVid";
    string testSettingsButtonId = HashCode + "-testSettingsButtonID";

			
			#line default
			#line hidden
WriteLiteral("\r\n<button type=\"button\" class=\"btn btn-default\" id=\"");


			#line 26 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
Write(testSettingsButtonId);

			#line default
			#line hidden
WriteLiteral("\" title=\"");


			#line 26 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
                             Write(Resource.TestSettingsButton);

			#line default
			#line hidden
WriteLiteral("\">\r\n\t");


			#line 27 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
Write(Resource.TestSettingsButton);

			#line default
			#line hidden
WriteLiteral("\r\n</button>\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\'#");


			#line 34 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
      Write(testSettingsButtonId);

			#line default
			#line hidden
WriteLiteral("\').tooltip({ placement: \'bottom\', container: \'#");


			#line 34 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
                                                                                               Write(testSettingsButtonId);

			#line default
			#line hidden
WriteLiteral("\' });\r\n\t\t$(\'#");


			#line 35 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
      Write(testSettingsButtonId);

			#line default
			#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar $form = $(this).parents(\'form\');\r\n\t\t\tsaveObjectFormData($form, testSettings, hideProgress);\r\n\t\t});\r\n\t});\r\n\r\n\tfunction testSettings(accountOID) {\r\n\t\r\n\t\t$testResultDIV = $(\"#");


			#line 44 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
                      Write(testInformationDIV_ID);

			#line default
			#line hidden
WriteLiteral("\");\r\n\t\tshowProgress();\r\n\r\n\t\tsetTimeout(function () {\r\n\t\t\tvar ErrorMessage = \'");


			#line 48 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
                           Write(Resource.UnknownError);

			#line default
			#line hidden
WriteLiteral("\';\r\n\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \'");


			#line 51 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
                 Write(Url.Action("TestExternalInternetMailAccountSettings", "Mail"));

			#line default
			#line hidden
WriteLiteral("\',\r\n\t\t\t\tdata: { accountOID: accountOID },\r\n\t\t\t\tdataType: \"json\",\r\n\t\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\t\tif (data && data.result) {\r\n\t\t\t\t\t\tif (data.result.ErrorMessage != \'\') {\r\n\t\t\t\t\t\t\tshowTestResultDIV($testResultDIV, data.result.ErrorMessage, \"alert-warning\");\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\tshowTestResultDIV($testResultDIV, \'");


			#line 59 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"
                                                       Write(Resource.AllTestsCompletedSuccesfully);

			#line default
			#line hidden
WriteLiteral("\', \"alert-success\");\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t} else {\r\n\t\t\t\t\t\tshowTestResultDIV($testResultDIV, ErrorMessage, \"alert-danger\");\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\thideProgress();\r\n\t\t\t\t},\r\n\t\t\t\terror: function () {\r\n\t\t\t\t\tshowTestResultDIV($testResultDIV, ErrorMessage, \"alert-danger\");\r\n\t\t\t\t\thideProgress();\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t}, 1000 * 1);\r\n\t}\r\n\r\n</script>\r\n");


			#line 72 "..\..\Views\Account\_ExternalInternetMailAddressToolBar.cshtml"

			#line default
			#line hidden
        }
    }
}
#pragma warning restore 1591
