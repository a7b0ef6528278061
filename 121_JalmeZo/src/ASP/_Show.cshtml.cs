#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Linq;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.WebPages;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using JalmeZo.Web.SimpleControls.Helpers;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPath("~/Views/DocumentDiscussion/_Show.cshtml")]
    public class _Views_DocumentDiscussion__Show_cshtml : WebViewPage<string>
    {
        public _Views_DocumentDiscussion__Show_cshtml()
        {
        }

        public override void Execute()
        {
            var jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
            var documentDiscussionViewHelper = new DocumentDiscussionViewHelper(jalmeZoSession, Model);
            string sendControlID = documentDiscussionViewHelper.SendControlID;
            string licenseValue = jalmeZoSession.GetLicenseValue("DocumentDiscussion");
            bool isDisabled = true;
            bool hasJalmeZoLicense;
            if (bool.TryParse(licenseValue, out hasJalmeZoLicense) && hasJalmeZoLicense)
            {
                isDisabled = false;
            }

WriteLiteral("\r\n\r\n");

            if (!documentDiscussionViewHelper.IsNewDocument && !isDisabled)
            {
WriteLiteral("\t<table");

WriteAttribute("id", Tuple.Create(" id=\"", 928), Tuple.Create("\"", 947),
    Tuple.Create(Tuple.Create("", 933), Tuple.Create<Object, Int32>(sendControlID, 933), false));

WriteLiteral(" style=\"width: 100%;\"");

WriteLiteral(">\r\n\t\t<tbody>\r\n\t\t\t<tr>\r\n\t\t\t\t<td");

WriteLiteral(" style=\"width: 50px;\"");

WriteLiteral(" class=\"hasmenu\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t\t\t");

Write(documentDiscussionViewHelper.TitleTo);

WriteLiteral("\r\n\t\t\t\t</td>\r\n\t\t\t\t<td");

WriteLiteral(" style=\"width: 100%;\"");

WriteLiteral(">\r\n");

                Html.SimpleControl(documentDiscussionViewHelper.EmployeeChoiceControlSettings);

WriteLiteral("\r\n\t\t\t\t</td>\r\n\t\t\t\t<td");

WriteLiteral(" rowspan='2'");

WriteLiteral(" style=\"min-width: 100px; position: relative;\"");

WriteLiteral(">\r\n\t\t\t\t\t<button");

WriteLiteral(" class=\"SendDiscussionMessageButton btn btn-default\"");

WriteLiteral(">");

Write(documentDiscussionViewHelper.Send);

WriteLiteral("</button>\r\n\t\t\t\t</td>\r\n\t\t\t</tr>\r\n\t\t\t<tr>\r\n\t\t\t\t<td");

WriteLiteral(" colspan='2'");

WriteLiteral(">\r\n");

                Html.SimpleControl(SimpleControlSettingsBuilder.CreateMultiStringEditorSettings(Model));

WriteLiteral("\r\n\t\t\t\t</td>\r\n\t\t\t\t<td></td>\r\n\t\t\t</tr>\r\n\t\t</tbody>\r\n\t</table>\r\n");
            }

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"DocumentDiscussionChat\"");

WriteLiteral(">\r\n");

            EasyContainerSettings easyContainerSettings = documentDiscussionViewHelper.ChatEasyContainerSettings;
            Html.RenderPartial(
                "~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.EasyContainer._EasyContainerControl.cshtml", easyContainerSettings);

WriteLiteral("\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\t\tnew $.documentDiscussionChatManager({\r\n\t\t\tTableID: '");

Write(easyContainerSettings.MainDivID);

WriteLiteral("',\r\n\t\t\tDocumentOID: '");

Write(Model);

WriteLiteral("',\r\n\t\t\tSendControlID: '");

Write(sendControlID);

WriteLiteral("',\r\n\t\t\tMenu: ");

Write(Html.ToJson(documentDiscussionViewHelper.EmployeesMenuItems.Select(item => new {Title = item.DisplayName, Id = item.OID.ToStringRepresentation()}).ToArray()));

WriteLiteral("\r\n\t\t});\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
