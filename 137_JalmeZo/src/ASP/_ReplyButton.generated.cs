namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using Resource = JalmeZo.Web.Mail.Views.MessagingFolder.Resource;

    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_ReplyButton.cshtml")]
    public class _Views_MessagingFolder_Buttons__ReplyButton_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        public _Views_MessagingFolder_Buttons__ReplyButton_cshtml()
        {
        }

        public override void Execute()
        {
            var js = (ViewBag.WebClientSettings as WebClientSettings);
            string mainButton = (String.IsNullOrEmpty(Model.PrefixID) ? Model.MainDivID : Model.PrefixID) + "-buttonReply";

            WriteLiteral("\t<div");
            WriteLiteral(" class=\"btn-container\"");
            WriteAttribute("id", Tuple.Create(" id=\"", 519), Tuple.Create("\"", 551),
                Tuple.Create(Tuple.Create("", 524), Tuple.Create<System.Object, System.Int32>(mainButton + "-group", 524), false));
            WriteLiteral(">\r\n\t\t<button");
            WriteAttribute("id", Tuple.Create(" id=\"", 564), Tuple.Create("\"", 583),
                Tuple.Create(Tuple.Create("", 569), Tuple.Create<System.Object, System.Int32>(mainButton, 569), false));
            WriteLiteral(" class=\"btn btn-default\"");
            WriteAttribute("title", Tuple.Create(" title=\"", 608), Tuple.Create("\"", 631),
                Tuple.Create(Tuple.Create("", 616), Tuple.Create<System.Object, System.Int32>(Resource.Reply, 616), false));
            WriteLiteral(">\r\n\t\t\t<img");
            WriteAttribute("src", Tuple.Create(" src=\"", 642), Tuple.Create("\"", 729),
                Tuple.Create(Tuple.Create("", 648), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailReply.png"), 648), false));
            WriteAttribute("alt", Tuple.Create(" alt=\"", 730), Tuple.Create("\"", 751),
                Tuple.Create(Tuple.Create("", 736), Tuple.Create<System.Object, System.Int32>(Resource.Reply, 736), false));
            WriteLiteral(" />&nbsp;\r\n");
            WriteLiteral("\t\t\t");
            Write(Resource.Reply);
            WriteLiteral("\r\n\t\t</button>\n\t</div>\n");

            WriteLiteral("\t<script type=\"text/javascript\">\n\t\t$(function () {\n\n\t\t\t$(\"#");
            Write(mainButton);
            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");
            Write(mainButton + "-group");
            WriteLiteral("'});\n\t\t\t$(\"#");
            Write(mainButton);
            WriteLiteral("\").click(function (event) {\n\t\t\t\tevent.preventDefault();\n\n\t\t\t\tif((");
            Write(Model.SelectesOIDs);
            WriteLiteral(").length != 1)\n\t\t\t\t{\n\t\t\t\t\tShowWarring(\"");
            Write(Resource.Reply);
            WriteLiteral("\", \"");
            Write(Resource.OnlyOneAllowedToReply);
            WriteLiteral("\");\n\t\t\t\t\treturn;\n\t\t\t\t}\n\t\t\t\tmailReplay(");
            Write(Html.Raw(Model.SelectesOIDs));
            WriteLiteral("[0], ");
            Write(js.ShowDocumentInNewWindow.ToString().ToLower());
            WriteLiteral(", $(this));\n\t\t\t});\n\n\t\t});\n\n\t</script>\n");
            WriteLiteral("\n");
        }
    }
}
