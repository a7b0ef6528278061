namespace JalmeZo.Web.Mail.Views.MessagingFolder.Buttons
{
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.Mvc.Html;
	using System.Web.Routing;
	using System.Web.Security;
	using System.Web.UI;
	
	using Dravodor.JalmeZo.ObjectModel;
	
	using JalmeZo.Web.ObjectContainer.Models;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_DeleteButton.cshtml")]
	public class _Page_Views_MessagingFolder_Buttons__DeleteButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
	{
	public _Page_Views_MessagingFolder_Buttons__DeleteButton_cshtml()
	{
	}
	protected System.Web.HttpApplication ApplicationInstance
	{
		get
		{
			return ((System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
		}
	}
	public override void Execute()
	{
		
	var webClientSettings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings;
	var guidID = string.IsNullOrEmpty(Model.PrefixID) ? Model.MainDivID : Model.PrefixID;
	var buttonDeleteID = guidID + "-buttonDelete";
	
		WriteLiteral("\t<div class=\"btn-container\" id=\"");
		
		
		Write(buttonDeleteID + "-group");
		
		WriteLiteral("\">\r\n\t\t<button id=\"");
		
		
		Write(buttonDeleteID);
		
		WriteLiteral("\" class=\"btn btn-default\" title=\"");
		
		
		Write(Resource.Delete);
		
		WriteLiteral("\">\r\n\t\t\t<img src=\"");
		
		
		Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png"));
		
		WriteLiteral("\" alt=\"");
		
		
		Write(Resource.Delete);
		
		WriteLiteral("\" />&nbsp;\r\n\t\t\t");
		
		
		Write(Resource.Delete);
		
		WriteLiteral("\r\n\t\t</button>\r\n\t</div>\r\n");
	
		WriteLiteral("\t<script type=\"text/javascript\">\n\t\t$(function () {\n\n\t\t\t$(\"#");
		
		
		Write(buttonDeleteID);
		
		WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");
		
		
		Write(buttonDeleteID + "-group");
		
		WriteLiteral("\'});\n\t\t\t$(\"#");
		
		
		Write(buttonDeleteID);
		
		WriteLiteral("\").click(function(event) {\n\t\t\t\tevent.preventDefault();\n\n\t\t\t\tif((");
		
		
		Write(Model.SelectesOIDs);
		
		WriteLiteral(").length == 0){\n\t\t\t\t\treturn;\n\t\t\t\t}\n\n\t\t\t\tvar selectedItemsArray = [];\n\n" +
		"\t\t\t\t$(\'.SelectedRowCheckBox\').each(function() {\n\t\t\t\t\tif ($(this).prop(\'" +
		"checked\')) {\n\t\t\t\t\t\tselectedItemsArray.push($(this).parent().parent().data(\'oid" +
		"\'));\n\t\t\t\t\t}\n\t\t\t\t});\n\n\t\t\t\tif (selectedItemsArray.length == 0) {\n\t\t\t\t\treturn" +
		";\n\t\t\t\t}\n\n\t\t\t\tvar objectContainerAccessor = $.objectContainerAccessor({ objectContai" +
		"ner: $(\"#");
		
		
		Write(Model.MainDivID);
		
		WriteLiteral("\") });\r\n\t\t\t\tvar modelInJS = objectContainerAccessor.getModelInJS();\n\n\t\t\t\tdelete" +
		"ObjectDialogAndSendReports(\'");
		
		
		Write(Model.ObjectOID);
		
		WriteLiteral("\', \'");
		
		
		Write(Model.Tag);
		
		WriteLiteral("\', modelInJS.SearchInSubObjects, selectedItemsArray, function (data) {\n\t\t\t\t\tif" +
		"(data && data.result) {\n\t\t\t\t\t\t(");
		
		
		Write(Model.SelectesOIDs);
		
		WriteLiteral(").length = 0; // обнуляем массив\n\n\t\t\t\t\t\tUncheckMainCheckBox(\'");
		
		
		Write(Model.ObjectOID);
		
		WriteLiteral("\', \'");
		
		
		Write(Model.Tag);
		
		WriteLiteral("\');\n\n\t\t\t\t\t\tReloadGrid2(\'");
		
		
		Write(Model.CurrentPageIndexID);
		
		WriteLiteral("\', ");
		
		
		Write(Model.ModelInJSID);
		
		WriteLiteral(", \'");
		
		
		Write(Model.ObjectListID);
		
		WriteLiteral("\', \'");
		
		
		Write(Model.NavigationID);
		
		WriteLiteral("\');\n\t\t\t\t\t} else {\n\t\t\t\t\t\tShowException(\'delete failed\', data.errorMessage, d" +
		"ata.exception);\n\t\t\t\t\t}\n\t\t\t\t},\n\t\t\t\tfunction (){\n\t\t\t\t\tShowGridReloader($(\'#");
		
		
		Write(Model.ObjectListID);
		
		WriteLiteral("\'));\n\t\t\t\t});\n\t\t\t});\n\n\t\t});\n\n\t</script>\n");
	}
	}
}
#pragma warning restore 1591
