namespace JalmeZo.Web.EDMS.Views.DocumentRegistration
{
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.UI;
	using System.Web.WebPages;
	using JalmeZo.Web.Dictionaries;
	using JalmeZo.Web.DocumentCard;
	using JalmeZo.Web.DocumentCard.Helpers;
	using JalmeZo.Web.EDMS.Models.DocumentRegistration;
	using JalmeZo.Web.Extenders;
	using JalmeZo.Web.Helpers;
	using JalmeZo.Web.Models;
	using JalmeZo.Web.SimpleControls;
	using JalmeZo.Web.SimpleControls.Helpers;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentRegistration/_DocumentRegistrationControl.cshtml")]
	public class _Page_Views_DocumentRegistration__DocumentRegistrationControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
	{
		
		public _Page_Views_DocumentRegistration__DocumentRegistrationControl_cshtml()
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

			
			#line 16 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
  
	var helper = new DocumentRegistrationControlHelper(this.Model);

			
			#line default
			#line hidden


			#line 19 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"

SimpleControlHelper.SimpleControl(Html, helper.NewNumberFieldSettings);

			
			#line default
			#line hidden

			
			#line 21 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"

DocumentCardRowlHelper.DocumentCardRowControl(Html
					, helper.NumberFieldSettings, Resources.RegistrationNumber);

			
			#line default
			#line hidden

			
			#line 23 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"

DocumentCardRowlHelper.DocumentCardRowControl(Html
					, helper.RegistrationDateFieldSettings, Resources.RegistrationDate);

			
			#line default
			#line hidden

			
			#line 25 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"

DocumentCardRowlHelper.DocumentCardRowControl(Html
					, helper.RegistratorFieldSettings, Resources.Registrator);

			
			#line default
			#line hidden


			#line 27 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"

DocumentCardRowlHelper.DocumentCardRowControl(Html
					, helper.DeportamentFieldSettings, Resources.Department);

			
			#line default
			#line hidden
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\thideField(\'");

			
			#line 30 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
Write(helper.NewNumberFieldSettings.EditorControlID);

			
			#line default
			#line hidden
WriteLiteral("\');\r\n\r\n\t$.objectFormValueRequiredManager({\r\n\t\tControlsIDs : [ \r\n\t\t\t\"");

			
			#line 33 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
Write(helper.NumberFieldSettings.EditorControlID);

			
			#line default
			#line hidden
WriteLiteral("\",\r\n\t\t\t\"");

			
			#line 34 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
Write(helper.RegistrationDateFieldSettings.EditorControlID);

			
			#line default
			#line hidden
WriteLiteral("\"\r\n\t\t],\r\n\t\tCustomValidateFunction : function (){\r\n\t\t\tvar result = true;\r\n\r\n" +
"\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: getBaseURL() + \'EDMS/ValidateReg" +
"istrationNumber\',\r\n\t\t\t\tdata: $.postify({ registrationRecordOID: \'");

			
			#line 42 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
                                                               Write(((JalmeZo.Web.Models.ObjectModel)this.Model).ObjectOID);

			
			#line default
			#line hidden
WriteLiteral("\', regNumber: $(\'#");

			
			#line 42 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
                                                                                                              Write(helper.NumberFieldSettings.EditorControlID);

			
			#line default
			#line hidden
WriteLiteral("\').val(), regDate: $(\'#");

			
			#line 42 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
                                                                                                                                                                     Write(helper.RegistrationDateFieldSettings.EditorControlID);

			
			#line default
			#line hidden
WriteLiteral("\').val() }),\r\n\t\t\t\tasync: false,\r\n\t\t\t\t//dataType: \"json\",\r\n\t\t\t\tsuccess: fun" +
"ction (dataResult, textStatus) {\r\n\t\t\t\t\tresult = validateResult(dataResult);\r\n" +
"\t\t\t\t},\r\n\t\t\t\terror: function (xhr, ajaxOptions, thrownError) {\r\n\t\t\t\t\tresult" +
" = false;\r\n\t\t\t\t}\r\n\t\t\t});\r\n\r\n\t\t\treturn result;\r\n\t\t}\r\n\r\n\t});\r\n\r\n\tfunc" +
"tion validateResult(dataResult) {\r\n\t\tif (dataResult.result) {\r\n\t\t\tif (dataResul" +
"t.result.informationMessage) {\r\n\t\t\t\tShowException(\"");

			
			#line 77 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
             Write(Resources.RegisterDocument);

			
			#line default
			#line hidden
WriteLiteral("\", dataResult.result.informationMessage);\r\n\t\t\t\treturn false;\r\n\t\t\t}" +
"\r\n\r\n\t\t\tif (dataResult.result.questionMessage) {\r\n\t\t\t\tif (!confirm(dataResul" +
"t.result.questionMessage)) {\r\n\t\t\t\t\treturn false;\r\n\t\t\t\t}\r\n\t\t\t}\r\n\r\n\t\t\tre" +
"turn true;\r\n\t\t}\r\n\r\n\t\tShowException(\"");

			
			#line 89 "..\..\Views\DocumentRegistration\_DocumentRegistrationControl.cshtml"
           Write(Resources.RegisterDocument);

			
			#line default
			#line hidden
WriteLiteral("\", dataResult.errorMessage, dataResult.exception);\r\n\t\treturn false;\r\n\t}\r\n\r\n</" +
"script>\r\n");
		}
	}
}
namespace JalmeZo.Web.EDMS.Views.DocumentRegistration
{
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.UI;
	using System.Web.WebPages;
	using JalmeZo.Web.Extenders;
	using JalmeZo.Web.Models;
	using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
	using JalmeZo.Web.Helpers;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentRegistration/_DocumentRegistrationContainerControl.cshtml")]
	public class _Page_Views_DocumentRegistration__DocumentRegistrationContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDMS.Models.DocumentRegistration.DocumentRegistrationObjectContainerSettings>
	{
		
public System.Web.WebPages.HelperResult _RenderToolBar()

{

    return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

        
#line 18 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
  
	var userSettings	= this.ViewBag.WebClientSettings as WebClientSettings;

	var showDocumentInNewWindow = userSettings.ShowDocumentInNewWindow;
	var edntityOIDHashCode	= HashCodeHelper.GetStringHashCode(this.Model.ObjectContainerSettings.ObjectOID);

    
    #line default
    #line hidden
        
        #line 26 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
   
	if (this.Model.ObjectContainerSettings.ShowButtons)
	{

		if (this.Model.IsUserRegistrator)
		{
			var registrButtonID = edntityOIDHashCode + "-registrButton";
        
        #line default
        #line hidden
WriteLiteralTo(__razor_helper_writer, @"			<button type=""button"" class=""btn btn-default"" id=""");

WriteTo(__razor_helper_writer, registrButtonID);

WriteLiteralTo(__razor_helper_writer, "\" title=\"");

WriteTo(__razor_helper_writer, Resources.RegisterDocument);

WriteLiteralTo(__razor_helper_writer, @""">
				<img src=""");

WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentRegistration_add_16x16.png"));

WriteLiteralTo(__razor_helper_writer, "\" alt=\"");

WriteTo(__razor_helper_writer, Resources.RegisterDocument);

WriteLiteralTo(__razor_helper_writer, "\" /> <span>");

WriteTo(__razor_helper_writer, Resources.RegisterDocument);

WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t\t</button>\r\n");

#line 33 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"

WriteLiteralTo(__razor_helper_writer, "\t\t\t<script type=\"text/javascript\">\r\n\t\t\t\t$(function () {\r\n\t\t\t\t\t$(\"#");

#line 35 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
           WriteTo(__razor_helper_writer, registrButtonID);

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: \'bottom\', container: \'#");

#line 35 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                                                   WriteTo(__razor_helper_writer, registrButtonID);

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\' });\r\n\t\t\t\t\t$(\'#");

#line 36 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
       WriteTo(__razor_helper_writer, registrButtonID);

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\').click(function (event) {\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\t$.ajax({\r\n\t\t" +
"\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\t\turl: getBaseURL() + \'EDMS/CreateDocumentRegistration" +
"OID\',\r\n\t\t\t\t\t\t\tdata: $.postify({ documentOID: \'");

#line 40 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                                       WriteTo(__razor_helper_writer, this.Model.ObjectContainerSettings.ObjectOID);

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\' }),\r\n\t\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\t\tif (data" +
".result) {\r\n\t\t\t\t\t\t\t\t\tif (data.result.informationMessage) {\r\n\t\t\t\t\t\t\t\t\t\tShowMes" +
"sage(\"");

#line 44 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                          WriteTo(__razor_helper_writer, Resources.DocumentRegistration);

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\", data.result.informationMessage);\r\n\t\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t\tvar showDocu" +
"mentInNewWindow = ");

#line 48 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                           WriteTo(__razor_helper_writer, showDocumentInNewWindow.ToJSBoolean());

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, ";\r\n\t\t\t\t\t\t\t\t\tsimpleObjectFormShow($(\'#");

#line 49 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                                 WriteTo(__razor_helper_writer, registrButtonID);

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\'), data.result.registrationOID, showDocumentInNewWindow);\r\n\t\t\t\t\t\t\t\t\treturn;\r\n\t\t" +
"\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tif (data.errorMessage) {\r\n\t\t\t\t\t\t\t\t\tShowException(\'");

#line 54 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
                                              WriteTo(__razor_helper_writer, Resources.DocumentRegistration);

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t" +
"\t});\r\n\t\t\t\t\t});\r\n\t\t\t\t});\r\n\t\t\t</script>\r\n");

#line 61 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
		}
        
        #line default
        #line hidden
        
        #line 62 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"

Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", this.Model.ObjectContainerSettings);

        
        #line default
        #line hidden
        
        #line 63 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
     Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", this.Model.ObjectContainerSettings);

        
        #line default
        #line hidden
        
        #line 64 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
	}

        
        #line default
        #line hidden
}
);

}

		public _Page_Views_DocumentRegistration__DocumentRegistrationContainerControl_cshtml()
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

			
			#line 67 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
 if (this.Model.ObjectContainerSettings.RenderMode == RenderMode.Default)
{

			
			#line default
			#line hidden
			
			#line 69 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
Write(_RenderToolBar());

			
			#line default
			#line hidden
			
			#line 70 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
	return;
}

			
			#line default
			#line hidden
WriteLiteral("\n");

			
			#line 73 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
 if (this.Model.ObjectContainerSettings.RenderMode != RenderMode.RenderControlOnly)
{

			
			#line default
			#line hidden
			
			#line 75 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
Write(_RenderToolBar());

			
			#line default
			#line hidden
WriteLiteral("\t<div style=\"clear: both;\"></div>\r\n");

			
			#line 77 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
}

			
			#line default
			#line hidden
WriteLiteral("\n");

			
			#line 79 "..\..\Views\DocumentRegistration\_DocumentRegistrationContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", this.Model.ObjectContainerSettings);

			
			#line default
			#line hidden
		}
	}
}
#pragma warning restore 1591
