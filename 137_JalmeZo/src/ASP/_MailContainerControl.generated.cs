namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using Resource = JalmeZo.Web.Mail.Views.MessagingFolder.Resource;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/_MailContainerControl.cshtml")]
    public class _Views_MessagingFolder__MailContainerControl_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer =>
            {
                bool isCurrentUserGuest = ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest;
                bool showSendButton = ViewBag.ShowSendButton is bool && (bool)ViewBag.ShowSendButton;
                var js = (ViewBag.WebClientSettings as WebClientSettings);

                if (!isCurrentUserGuest)
                {
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_CreateButton.cshtml", Model);
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_DeleteButton.cshtml", Model);
                }
                if (!js.LiteMode)
                {
                    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model);
                    if (!isCurrentUserGuest)
                    {
                        Html.RenderPartial("~/Views/ObjectContainer/Buttons/_MoveButton.cshtml", Model);
                    }
                }
                Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", Model);
                if (!isCurrentUserGuest && !js.LiteMode)
                {
                    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_MarkButton.cshtml", Model);
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReplyButton.cshtml", Model);
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReplyAllButton.cshtml", Model);
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ForwardButton.cshtml", Model);
                    if (showSendButton)
                    {
                        Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReceiveMailButton.cshtml", Model);
                    }
                    if (!Model.IsMobile)
                    {
                        Html.RenderPartial("~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml", Model);
                    }
                }
            });
        }

        public _Views_MessagingFolder__MailContainerControl_cshtml()
        {
        }

        public override void Execute()
        {
            WriteLiteral("\n");
            if (Model.RenderMode == RenderMode.ToolbarOnly)
            {
                Write(_RenderToolBar());
                return;
            }
            WriteLiteral("\n");
            if (Model.RenderMode != RenderMode.BodyOnly)
            {
                Write(_RenderToolBar());
                WriteLiteral("\t<div style=\"clear: both;\"></div>\r\n");
            }
            WriteLiteral("\n");
            Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);
            WriteLiteral("\n");
        }
    }
}
