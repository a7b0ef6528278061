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
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_ReceiveMailButton.cshtml")]
	public class _Page_Views_MessagingFolder_Buttons__ReceiveMailButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
	{
	public _Page_Views_MessagingFolder_Buttons__ReceiveMailButton_cshtml()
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
		
	var guidID = string.IsNullOrEmpty(Model.PrefixID) ? Model.MainDivID : Model.PrefixID;
	var buttonID = guidID + "-button-mailReceive";
	
		WriteLiteral("\t<div class=\"btn-container\" id=\"");
		
		
		Write(buttonID + "-group");
		
		WriteLiteral("\">\r\n\t\t<button id=\"");
		
		
		Write(buttonID);
		
		WriteLiteral("\" class=\"btn btn-default\" title=\"");
		
		
		Write(Resource.ReceiveMail);
		
		WriteLiteral("\">\r\n\t\t\t<img src=\"");
		
		
		Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailReceive.png"));
		
		WriteLiteral("\" alt=\"");
		
		
		Write(Resource.ReceiveMail);
		
		WriteLiteral("\" />&nbsp;\r\n\t\t\t");
		
		
		Write(Resource.ReceiveMail);
		
		WriteLiteral("\r\n\t\t</button>\r\n\t</div>\r\n");
	
		WriteLiteral("\t<script type=\"text/javascript\">\r\n\t$(function () {\r\n\r\n\t\t$(\"#");
		
		
		Write(buttonID);
		
		WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");
		
		
		Write(buttonID + "-group");
		
		WriteLiteral("\' });\r\n\t\t$(\"#");
		
		
		Write(buttonID);
		
		WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\t$.ajax({\r\n\t" +
		"\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \"/Mail/ReceiveMail\",\r\n\t\t\t\tdataType: \'json\',\r\n\t\t\t" +
		"\tsuccess: function (data) {\r\n\t\t\t\t\tif (!data || !data.result) {\r\n\t\t\t\t\t\tif (data" +
		" && data.errorMessage)\r\n\t\t\t\t\t\t\tShowException(");
		WriteLiteral(HttpUtility.JavaScriptStringEncode(Resource.ReceiveMail, true));
		WriteLiteral(", data.errorMessage, data.exception);\r\n" +
		"\t\t\t\t\t}\r\n\t\t\t\t\tsetTimeout( function () {$(\'#");
		
		
		Write(Model.ButtonRefreshID);
		
		WriteLiteral("\').click();}, 1000);\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t});\r\n\r\n\t</script>\n");
	}
	}
}
#pragma warning restore 1591
