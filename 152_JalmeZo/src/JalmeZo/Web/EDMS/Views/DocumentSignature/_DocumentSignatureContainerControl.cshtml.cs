namespace JalmeZo.Web.EDMS.Views.DocumentSignature
{
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.UI;

	#line 2 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
	
#line 4 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
			
			using System.Web;
			using System.Xml.XPath;
			using System.Web.Mvc.Ajax;
			using System.Web.Optimization;
			using System.Web.WebPages;
			using System.Web.Security;
			using Dravodor.JalmeZo.ObjectModel.Data;
			using JalmeZo.Web.Models;
			using JalmeZo.Web.Helpers;
			using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
			using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
			using Dravodor.JalmeZo.ObjectModel;
			using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
			
			using JalmeZo.Web.EDMS.Models.DocumentSignature;
			using JalmeZo.Web.EDMS.Models.DocumentSignature;
	
	#line default
	#line hidden
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentSignature/_DocumentSignatureContainerControl.cshtml")]
	public class _Page_Views_DocumentSignature__DocumentSignatureContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDMS.Models.DocumentSignature.DocumentSignatureObjectContainerSettings>
    {
        public _Page_Views_DocumentSignature__DocumentSignatureContainerControl_cshtml()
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

  
	#line 52 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
 if (Model.ObjectContainerSettings.RenderMode == RenderMode.ToolbarOnly)
{

	
#line default
#line hidden
	
	#line 54 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
Write(_RenderToolBar());

	
#line default
#line hidden
	
	#line 54 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                        
	return;
}

	
#line default
#line hidden
WriteLiteral("\n");

	
	#line 56 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
 if (Model.ObjectContainerSettings.RenderMode != RenderMode.BodyOnly)
{

	
#line default
#line hidden
	
	#line 58 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
Write(_RenderToolBar());

	
#line default
#line hidden
	
	#line 58 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                       
WriteLiteral("\t<div style=\"clear: both;\"></div>\r\n");

	
	#line 59 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
}

	
#line default
#line hidden
WriteLiteral("\t\n");
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model.ObjectContainerSettings);

        }
public System.Web.WebPages.HelperResult _RenderToolBar()
{
	return new System.Web.WebPages.HelperResult(__razor_helper_writer=>{
string collapseID = HashCodeHelper.GetStringHashCode(Model.ObjectContainerSettings.ObjectOID);

	
	#line 146 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
    
	
	#line 147 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
  if (Model.ObjectContainerSettings.ShowButtons)
    {
		
	#line default
	#line hidden
	
	#line 149 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
         if (Model.IsUserHaveAuthorityDocumentsSign)
        {
            string buttonSignID = collapseID + "-signButton";


	
	#line default
	#line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t\t<button type=\"button\" class=\"btn btn-default\" id=\"");

	
	#line 153 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
WriteTo(__razor_helper_writer, buttonSignID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\" title=\"");

	
	#line 153 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                         WriteTo(__razor_helper_writer, Resources.Sign);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\">\r\n\t\t\t\t<img src=\"");

	
	#line 154 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
        WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentSignature_16x16.png"));

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\" alt=\"");

	
	#line 154 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                       WriteTo(__razor_helper_writer, Resources.Sign);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\" /> <span>");

	
	#line 154 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                                              WriteTo(__razor_helper_writer, Resources.Sign);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t\t</button>\r\n");

WriteLiteralTo(__razor_helper_writer, "\t\t\t<script type=\"text/javascript\">\r\n\t\t\t\t$(function () {\r\n\t\t\t\t\t$(\"#");

	
	#line 157 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
 WriteTo(__razor_helper_writer, buttonSignID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: \'bottom\', container: \'#");

	
	#line 157 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                            WriteTo(__razor_helper_writer, buttonSignID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\' });\r\n\t\t\t\t\t$(\'#");

	
	#line 158 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
 WriteTo(__razor_helper_writer, buttonSignID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\').click(function (event) {\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\t$.ajax" +
"({\r\n\t\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\t\turl: getBaseURL() + \'EDMS/SignDocumen" +
"t\',\r\n\t\t\t\t\t\t\tdata: $.postify({ documentOID: \'");

	
	#line 164 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                    WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\'}),\r\n\t\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t" +
"\t\t\tif (data.result.Message) {\r\n\t\t\t\t\t\t\t\t\t\tShowMessage(\"");

	
	#line 168 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                         WriteTo(__razor_helper_writer, Resources.DocumentSignature);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\", data.result.Message);\r\n\t\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t\tReloadG" +
"rid2(\'");

	
	#line 172 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                              WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.CurrentPageIndexID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', ");

	
	#line 172 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                        WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ModelInJSID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, ", \'");

	
	#line 172 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                                     WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectListID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', \'");

	
	#line 172 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                                                               WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.NavigationID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tif(data.errorMessage){" +
"\r\n\t\t\t\t\t\t\t\t\tShowException(\'");

	
	#line 176 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                               WriteTo(__razor_helper_writer, Resources.DocumentSignature);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t});" +
"\r\n\t\t\t\t\t});\r\n\t\t\t\t});\r\n\t\t\t</script>\r\n");

	
	#line 180 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
        }

        
	#line default
	#line hidden
	
	#line 181 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
         if (Model.IsUserDocumentsSignatureOperators)
        {
            string buttonAddSignersID = collapseID + "-addSignersButton";


	
	#line default
	#line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t\t<button type=\"button\" class=\"btn btn-default\" id=\"");

	
	#line 185 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
WriteTo(__razor_helper_writer, buttonAddSignersID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\" title=\"");

	
	#line 185 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                               WriteTo(__razor_helper_writer, Resources.AddSigners);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\">\r\n\t\t\t\t<img src=\"");

	
	#line 186 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
        WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentSignature_add_16x16.png"));

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\" alt=\"");

	
	#line 186 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                       WriteTo(__razor_helper_writer, Resources.AddSigners);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\" /> <span>");

	
	#line 186 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                                              WriteTo(__razor_helper_writer, Resources.AddSigners);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t\t</button>\r\n");

	
	#line 187 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
            Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\t\t\t<script type=\"text/javascript\">\r\n\t\t\t\t$(function () {\r\n\t\t\t\t\t$(\"#");

	
	#line 189 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
 WriteTo(__razor_helper_writer, buttonAddSignersID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: \'bottom\', container: \'#");

	
	#line 189 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                  WriteTo(__razor_helper_writer, buttonAddSignersID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\' });\r\n\t\t\t\t\t$(\'#");

	
	#line 190 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
 WriteTo(__razor_helper_writer, buttonAddSignersID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\').click(function (event) {\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\t\t$.aj" +
"ax({\r\n\t\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\t\turl: getBaseURL() + \'EDMS/GetEmployeesOID" +
"sWhoSignedDocument\',\r\n\t\t\t\t\t\t\tdata: $.postify({ documentOID: \'");

	
	#line 195 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                    WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\'}),\r\n\t\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\t\tsuccess: function (data)" +
" {\r\n\t\t\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\t\t\tShowDialogDocumentSignatureWizza" +
"rd(\r\n\t\t\t\t\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\t\t\t\tTitle: \"");

	
	#line 202 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                   WriteTo(__razor_helper_writer, Resources.DocumentSignature);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\",\r\n\t\t\t\t\t\t\t\t\t\t\tDocumentOID: \'");

	
	#line 203 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                     WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\',\r\n\t\t\t\t\t\t\t\t\t\t\tHiddenEmployeesOIDs : data.result.EmployeesOIDsWhoSignedD" +
"ocument\r\n\t\t\t\t\t\t\t\t\t\t},\r\n\t\t\t\t\t\t\t\t\t\tfunction() { ReloadGrid2(\'");

	
	#line 206 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                           WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.CurrentPageIndexID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', ");

	
	#line 206 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                                        WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ModelInJSID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, ", \'");

	
	#line 206 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                                                               WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectListID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', \'");

	
	#line 206 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                                                                                                                 WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.NavigationID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\'); }\r\n\t\t\t\t\t\t\t\t\t);\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tif(data.errorMessage){" +
"\r\n\t\t\t\t\t\t\t\t\tShowException(\'");

	
	#line 210 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                               WriteTo(__razor_helper_writer, Resources.DocumentSignature);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t});" +
"\r\n\t\t\t\t\t});\r\n\r\n\t\t\t\t\tchangeButtonText(\'");

	
	#line 213 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                            WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonDeleteID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', \'");

	
	#line 213 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                         WriteTo(__razor_helper_writer, Resources.RemoveSigners);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t\tchangeButtonImage(\'");

	
	#line 214 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                              WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonDeleteID);

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\', \'");

	
	#line 214 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
                                                                                 WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentSignature_delete_16x16.png"));

	
#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t});\r\n\t\t\t</script>\r\n");

	
	#line 216 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
        }

        
	#line default
	#line hidden
	
	#line 217 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
	
	#line 218 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", Model.ObjectContainerSettings);

	
#line default
#line hidden
	
	#line 219 "..\..\Views\DocumentSignature\_DocumentSignatureContainerControl.cshtml"
    }

	
#line default
#line hidden
});

}

    }
}
#pragma warning restore 1591
