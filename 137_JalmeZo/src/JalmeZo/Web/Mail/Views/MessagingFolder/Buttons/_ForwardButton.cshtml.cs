namespace JalmeZo.Web.Mail.Views.MessagingFolder.Buttons
{
	using System;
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
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_ForwardButton.cshtml")]
	public class _Page_Views_MessagingFolder_Buttons__ForwardButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
	{
	public _Page_Views_MessagingFolder_Buttons__ForwardButton_cshtml()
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
	var buttonForwardID = guidID + "-buttonForward";
	
		WriteLiteral("\t<button id=\"");
		
		
		Write(buttonForwardID);
		
		WriteLiteral("\" class=\"btn btn-default\" title=\"");
		
		
		Write(Resource.Forward);
		
		WriteLiteral("\">\r\n\t\t<img src=\"");
		
		
		Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailForward.png"));
		
		WriteLiteral("\" alt=\"");
		
		
		Write(Resource.Forward);
		
		WriteLiteral("\" />&nbsp;\r\n\t\t");
		
		
		Write(Resource.Forward);
		
		WriteLiteral("\r\n\t</button>\n");
	
		WriteLiteral("\t<script type=\"text/javascript\">\n\t\t$(function () {\n\n\t\t\t$(\"#");
		
		
		Write(buttonForwardID);
		
		WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");
		
		
		Write(buttonForwardID);
		
		WriteLiteral("\'});\n\t\t\t$(\"#");
		
		
		Write(buttonForwardID);
		
		WriteLiteral("\").click(function (event) {\n\t\t\t\tevent.preventDefault();\n\n\t\t\t\tif((");
		
		
		Write(Model.SelectesOIDs);
		
		WriteLiteral(").length != 1)\n\t\t\t\t{\n\t\t\t\t\tShowWarring(\"");
		
		
		Write(Resource.Forward);
		
		WriteLiteral("\", \"");
		
		
		Write(Resource.OnlyOneAllowedToForward);
		
		WriteLiteral("\");\n\t\t\t\t\treturn;\n\t\t\t\t}\n\t\t\t\tmailForward((");
		
		
		Write(Html.Raw(Model.SelectesOIDs));
		
		WriteLiteral(")[0], ");
		
		
		Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());
		
		WriteLiteral(", $(this));\n\t\t\t});\n\n\t\t});\n\n\t</script>\n");
	}
	}
}
#pragma warning restore 1591
