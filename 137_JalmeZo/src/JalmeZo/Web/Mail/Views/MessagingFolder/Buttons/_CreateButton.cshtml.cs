namespace JalmeZo.Web.Mail.Views.MessagingFolder.Buttons
{
	using System;
	using System.IO;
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
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_CreateButton.cshtml")]
	public class _Page_Views_MessagingFolder_Buttons__CreateButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
	{
	public _Page_Views_MessagingFolder_Buttons__CreateButton_cshtml()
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
	bool showInNewWindow = webClientSettings.ShowDocumentInNewWindow;
	
	string buttonNewLetterID = Model.ButtonNewID + "-Letter";
	string buttonNewContactID = Model.ButtonNewID + "-Contact";
	
		WriteLiteral("\t<div class=\"btn-group\" title=\"");
		
		
		Write(Resource.Create);
		
		WriteLiteral("\">\n\t\t<button id=\"");
		
		
		Write(Model.ButtonNewID);
		
		WriteLiteral("\" class=\"btn btn-default\">\r\n\t\t\t<img src=\"");
		
		
		Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.NewMail.png"));
		
		WriteLiteral("\" alt=\"");
		
		
		Write(Resource.Create);
		
		WriteLiteral("\" />&nbsp;\r\n\t\t\t");
		
		
		Write(Resource.Create);
		
		WriteLiteral("\r\n\t\t</button>\n");
		
		WriteLiteral("\t\t<button type=\"button\" class=\"btn btn-default dropdown-toggle\" data-toggle=\"dro" +
		"pdown\">\r\n\t\t\t<span class=\"caret\"></span>\r\n\t\t</button>\r\n\t\t<ul class=\"dropdown-" +
		"menu\" role=\"menu\">\r\n\t\t\t<li><a href=\"#\" id=\"");
		
		
		Write(buttonNewLetterID);
		
		WriteLiteral("\">\r\n\t\t\t\t\t<img src=\"");
		
		
		Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.NewMail.png"));
		
		WriteLiteral("\" alt=\"");
		
		
		Write(Resource.Letter);
		
		WriteLiteral("\" />&nbsp;\r\n\t\t\t\t\t");
		
		
		Write(Resource.Letter);
		
		WriteLiteral("\r\n\t\t\t\t</a></li>\r\n\t\t\t<li><a href=\"#\" id=\"");
		
		
		Write(buttonNewContactID);
		
		WriteLiteral("\" >\r\n\t\t\t\t\t<img src=\"");
		
		
		Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.CreateContact.png"));
		
		WriteLiteral("\" alt=\"");
		
		
		Write(Resource.Contact);
		
		WriteLiteral("\" />&nbsp;\r\n\t\t\t\t\t");
		
		
		Write(Resource.Contact);
		
		WriteLiteral("\r\n\t\t\t\t</a></li>\r\n\t\t</ul>\n");
		
		WriteLiteral("\t</div>\r\n");
	
		WriteLiteral("\t<script type=\"text/javascript\">\n\t\t$(function () {\r\n\r\n\t\t\t$(\"#");
		
		
		Write(Model.ButtonNewID);
		
		WriteLiteral("\").parent().tooltip({ placement: \'bottom\', container: \'#");
		
		
		Write(Model.ButtonNewID);
		
		WriteLiteral("\' });\r\n\t\t\t$(\"#");
		
		
		Write(Model.ButtonNewID);
		
		WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tCreateNewMail(");
		
		
		Write(showInNewWindow.ToString().ToLower());
		
		WriteLiteral(", $(this));\r\n\t\t\t});\r\n\r\n\t\t\t$(\"#");
		
		
		Write(buttonNewLetterID);
		
		WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tCreateNewMail(");
		
		
		Write(showInNewWindow.ToString().ToLower());
		
		WriteLiteral(", $(this));\r\n\t\t\t});\r\n\r\n\t\t\t$(\"#");
		
		
		Write(buttonNewContactID);
		
		WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tCreateNewContact(");
		
		
		Write(showInNewWindow.ToString().ToLower());
		
		WriteLiteral(", $(this));\r\n\t\t\t});\n\n\t\t});\n\n\t</script>\n");
	}
	}
}
#pragma warning restore 1591
