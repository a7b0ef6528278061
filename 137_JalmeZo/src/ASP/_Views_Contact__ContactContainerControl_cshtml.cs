namespace ASP
{
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/_ContactContainerControl.cshtml")]
    public class _Views_Contact__ContactContainerControl_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                bool isGuest = ViewBag.IsCurrentUserGuest as bool? ?? false; 
                WebClientSettings webClientSettings = ViewBag.WebClientSettings as WebClientSettings;

                if (!isGuest && !webClientSettings.LiteMode)
                {
                    Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact.Buttons._CreateButton.cshtml", Model);
                    Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact.Buttons._ImportButton.cshtml", Model);
                    Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons._MoveButton.cshtml", Model);
                }

                if (!isGuest)
                {
                    Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons._DeleteButton.cshtml", Model);
                }

                if (!webClientSettings.LiteMode)
                {
                    Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons._RefreshButton.cshtml", Model);
                }

                Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons._FindButton.cshtml", Model);

                if (!isGuest && !webClientSettings.LiteMode)
                {
                    Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact.Buttons._SendOnContact.cshtml", Model);
                    if (!Model.IsMobile)
                    {
                        Html.RenderPartial("~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml", Model);
                    }
                }
            });
        }

        public override void Execute()
        {
            WriteLiteral("\n");

            if (Model.RenderMode == JalmeZo.Web.Models.RenderMode.ToolbarOnly)
            {
                Write(_RenderToolBar());
                return;
            }

            WriteLiteral("\n");

            if (Model.RenderMode != JalmeZo.Web.Models.RenderMode.BodyOnly)
            {
                WriteLiteral("\t<div");

                WriteLiteral(" id=\"toolbar\"");

                WriteLiteral(" class=\"toolbar\"");

                WriteLiteral(">\n");

                WriteLiteral("\t\t");

                Write(_RenderToolBar());

                WriteLiteral("\n\t</div>\n");

                WriteLiteral("\t<div");

                WriteLiteral(" style=\"clear: both;\"");

                WriteLiteral("></div>\r\n");
            }

            WriteLiteral("\n");

            Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);

            WriteLiteral("\n");
        }
    }
}
