namespace ASP {
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;

	using JalmeZo.Web.Extenders;
	using JalmeZo.Web.Helpers;
	using JalmeZo.Web.Models;

	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Mailing/_MailingContainerControl.cshtml")]
	public class _Views_Mailing__MailingContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDMS.Models.Mailing.MailingObjectContainerSettings> {
public System.Web.WebPages.HelperResult _RenderToolBar() {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
var showDocumentInNewWindow = (ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).ShowDocumentInNewWindow;

string documentOID = HashCodeHelper.GetStringHashCode(Model.ObjectContainerSettings.ObjectOID);
var newMailWithAttachID = documentOID + "-newMailWithAttach";
var newMailWithoutAttachID = documentOID + "-newMailWithoutAttach";
var newMailWithSignedFilesID = documentOID + "-newMailWithSignedFiles";

if (Model.ObjectContainerSettings.ShowButtons){
WriteLiteralTo(__razor_helper_writer, "\t\t<button");
WriteLiteralTo(__razor_helper_writer, " type=\"button\"");
WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default\"");
WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 905), Tuple.Create("\"", 936), Tuple.Create(Tuple.Create("", 910), Tuple.Create<System.Object, System.Int32>(newMailWithAttachID, 910), false));
WriteAttributeTo(__razor_helper_writer, "title", Tuple.Create(" title=\"", 937), Tuple.Create("\"", 976), Tuple.Create(Tuple.Create("", 945), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithAttach, 945), false));
WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t<img");
WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 987), Tuple.Create("\"", 1084), Tuple.Create(Tuple.Create("", 993), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.ImageMailWithAttach.png"), 993), false));
WriteAttributeTo(__razor_helper_writer, "alt", Tuple.Create(" alt=\"", 1085), Tuple.Create("\"", 1122), Tuple.Create(Tuple.Create("", 1091), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithAttach, 1091), false));
WriteLiteralTo(__razor_helper_writer, " /> <span>");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithAttach);
WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t</button>\r\n");
WriteLiteralTo(__razor_helper_writer, "\t\t<button");
WriteLiteralTo(__razor_helper_writer, " type=\"button\"");
WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default\"");
WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 1235), Tuple.Create("\"", 1269), Tuple.Create(Tuple.Create("", 1240), Tuple.Create<System.Object, System.Int32>(newMailWithoutAttachID, 1240), false));
WriteAttributeTo(__razor_helper_writer, "title", Tuple.Create(" title=\"", 1270), Tuple.Create("\"", 1312), Tuple.Create(Tuple.Create("", 1278), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithoutAttach, 1278), false));
WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t<img");
WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 1323), Tuple.Create("\"", 1408), Tuple.Create(Tuple.Create("", 1329), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.MailNew.png"), 1329), false));
WriteAttributeTo(__razor_helper_writer, "alt", Tuple.Create(" alt=\"", 1409), Tuple.Create("\"", 1449), Tuple.Create(Tuple.Create("", 1415), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithoutAttach, 1415), false));
WriteLiteralTo(__razor_helper_writer, " /> <span>");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithoutAttach);
WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t</button>\r\n");
WriteLiteralTo(__razor_helper_writer, "\t\t<button");
WriteLiteralTo(__razor_helper_writer, " type=\"button\"");
WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default\"");
WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 1565), Tuple.Create("\"", 1601), Tuple.Create(Tuple.Create("", 1570), Tuple.Create<System.Object, System.Int32>(newMailWithSignedFilesID, 1570), false));
WriteAttributeTo(__razor_helper_writer, "title", Tuple.Create(" title=\"", 1602), Tuple.Create("\"", 1648), Tuple.Create(Tuple.Create("", 1610), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDMS.Views.Mailing.Resource.CreateMessageWithSignedFiles, 1610), false));
WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t<img");
WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 1659), Tuple.Create("\"", 1746), Tuple.Create(Tuple.Create("", 1665), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.mail_lock.png"), 1665), false));
WriteAttributeTo(__razor_helper_writer, "alt", Tuple.Create(" alt=\"", 1747), Tuple.Create("\"", 1791), Tuple.Create(Tuple.Create("", 1753), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.EDMS.Views.Mailing.Resource.CreateMessageWithSignedFiles, 1753), false));
WriteLiteralTo(__razor_helper_writer, " /> <span>");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.CreateMessageWithSignedFiles);
WriteLiteralTo(__razor_helper_writer, "</span>\r\n\t\t</button>\r\n");
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model.ObjectContainerSettings);
Html.RenderPartial("~/Views/ObjectContainer/Buttons/_AddButton.cshtml", Model.ObjectContainerSettings);
Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReplyButton.cshtml", Model.ObjectContainerSettings);
Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReplyAllButton.cshtml", Model.ObjectContainerSettings);
WriteLiteralTo(__razor_helper_writer, "\t\t<script");
WriteLiteralTo(__razor_helper_writer, " type=\"text/javascript\"");
WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t$(function () {\r\n\r\n\t\t\t\t$(\"#");
WriteTo(__razor_helper_writer, newMailWithAttachID);
WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: 'bottom', container: '#");
WriteTo(__razor_helper_writer, newMailWithAttachID);
WriteLiteralTo(__razor_helper_writer, "' });\r\n\t\t\t\t$('#");
WriteTo(__razor_helper_writer, newMailWithAttachID);
WriteLiteralTo(__razor_helper_writer, "').click(function (event) {\r\n\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\turl: getBaseURL() + 'EDMS/NewMailWithAttach',\r\n\t\t\t\t\t\tdata: $.postify({ documentID: '");
WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);
WriteLiteralTo(__razor_helper_writer, "' }),\r\n\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\tif (data.result) {\r\n\r\n\t\t\t\t\t\t\t\tif (data.result.informationMessage) {\r\n\t\t\t\t\t\t\t\t\tShowMessage(\"");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithAttach);
WriteLiteralTo(__razor_helper_writer, "\", data.result.informationMessage);\r\n\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tvar showDocumentInNewWindow = ");
WriteTo(__razor_helper_writer, showDocumentInNewWindow.ToJSBoolean());
WriteLiteralTo(__razor_helper_writer, ";\r\n\t\t\t\t\t\t\t\tsimpleObjectFormShow2($('#");
WriteTo(__razor_helper_writer, newMailWithAttachID);
WriteLiteralTo(__razor_helper_writer, "'), data.result.newMailOID, true, showDocumentInNewWindow);\r\n\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\tif (data.errorMessage) {\r\n\t\t\t\t\t\t\t\tShowError(\"");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithAttach);
WriteLiteralTo(__razor_helper_writer, "\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\t\t\t\t});\r\n\r\n\t\t\t\t$(\"#");
WriteTo(__razor_helper_writer, newMailWithoutAttachID);
WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: 'bottom', container: '#");
WriteTo(__razor_helper_writer, newMailWithoutAttachID);
WriteLiteralTo(__razor_helper_writer, "' });\r\n\t\t\t\t$('#");
WriteTo(__razor_helper_writer, newMailWithoutAttachID);
WriteLiteralTo(__razor_helper_writer, "').click(function (event) {\r\n\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\turl: getBaseURL() + 'EDMS/NewMailWithoutAttach',\r\n\t\t\t\t\t\tdata: $.postify({ documentID: '");
WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);
WriteLiteralTo(__razor_helper_writer, "' }),\r\n\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\tif (data.result) {\r\n\r\n\t\t\t\t\t\t\t\tif (data.result.informationMessage) {\r\n\t\t\t\t\t\t\t\t\tShowMessage(\"");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithoutAttach);
WriteLiteralTo(__razor_helper_writer, "\", data.result.informationMessage);\r\n\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tvar showDocumentInNewWindow = ");
WriteTo(__razor_helper_writer, showDocumentInNewWindow.ToJSBoolean());
WriteLiteralTo(__razor_helper_writer, ";\r\n\t\t\t\t\t\t\t\tsimpleObjectFormShow2($('#");
WriteTo(__razor_helper_writer, newMailWithoutAttachID);
WriteLiteralTo(__razor_helper_writer, "'), data.result.newMailOID, true, showDocumentInNewWindow);\r\n\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\tif (data.errorMessage) {\r\n\t\t\t\t\t\t\t\tShowError(\"");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.MailNewTextWithoutAttach);
WriteLiteralTo(__razor_helper_writer, "\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\t\t\t\t});\r\n\r\n\t\t\t\t$(\"#");
WriteTo(__razor_helper_writer, newMailWithSignedFilesID);
WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: 'bottom', container: '#");
WriteTo(__razor_helper_writer, newMailWithSignedFilesID);
WriteLiteralTo(__razor_helper_writer, "' });\r\n\t\t\t\t$('#");
WriteTo(__razor_helper_writer, newMailWithSignedFilesID);
WriteLiteralTo(__razor_helper_writer, "').click(function (event) {\r\n\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t$.ajax({\r\n\t\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\t\turl: getBaseURL() + 'EDMS/NewMailWithSignedFiles',\r\n\t\t\t\t\t\tdata: $.postify({ documentID: '");
WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);
WriteLiteralTo(__razor_helper_writer, "' }),\r\n\t\t\t\t\t\t//dataType: \"json\",\r\n\t\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t\tif (data.result) {\r\n\r\n\t\t\t\t\t\t\t\tif (data.result.informationMessage) {\r\n\t\t\t\t\t\t\t\t\tShowMessage(\"");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.CreateMessageWithSignedFiles);
WriteLiteralTo(__razor_helper_writer, "\", data.result.informationMessage);\r\n\t\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tvar showDocumentInNewWindow = ");
WriteTo(__razor_helper_writer, showDocumentInNewWindow.ToJSBoolean());
WriteLiteralTo(__razor_helper_writer, ";\r\n\t\t\t\t\t\t\t\tsimpleObjectFormShow2($('#");
WriteTo(__razor_helper_writer, newMailWithSignedFilesID);
WriteLiteralTo(__razor_helper_writer, "'), data.result.newMailOID, true, showDocumentInNewWindow);\r\n\t\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\tif (data.errorMessage) {\r\n\t\t\t\t\t\t\t\tShowError(\"");
WriteTo(__razor_helper_writer, JalmeZo.Web.EDMS.Views.Mailing.Resource.CreateMessageWithSignedFiles);
WriteLiteralTo(__razor_helper_writer, "\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});\r\n\t\t\t\t});\r\n\r\n\t\t\t});\r\n\r\n\t\t\tchangeButtonImage('");
WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonAddID);
WriteLiteralTo(__razor_helper_writer, "', '");
WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.ImageMail.png"));
WriteLiteralTo(__razor_helper_writer, "');\r\n\t\t\tchangeButtonImage('");
WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonDeleteID);
WriteLiteralTo(__razor_helper_writer, "', '");
WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.MailDelete.png"));
WriteLiteralTo(__razor_helper_writer, "');\r\n\t\t</script>\r\n");
}});
        }
public override void Execute() {
WriteLiteral("\r\n\r\n");
 if (Model.ObjectContainerSettings.RenderMode == RenderMode.ToolbarOnly)
{
Write(_RenderToolBar());
}
else
{
WriteLiteral("\r\n");

 if (Model.ObjectContainerSettings.RenderMode != RenderMode.BodyOnly)
{
Write(_RenderToolBar());
WriteLiteral("\t<div");
WriteLiteral(" style=\"clear: both;\"");
WriteLiteral("></div>\r\n");
}
WriteLiteral("\r\n");
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model.ObjectContainerSettings);
WriteLiteral("\r\n\r\n");
}
        }
    }
}
#pragma warning restore 1591
