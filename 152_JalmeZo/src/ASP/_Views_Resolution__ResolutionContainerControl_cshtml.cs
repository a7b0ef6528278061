namespace ASP
{
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.EDMS.Views.Resolution;
    using Microsoft.CSharp.RuntimeBinder;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using global::JalmeZo.Web.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_ResolutionContainerControl.cshtml")]
    public class _Views_Resolution__ResolutionContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDMS.Models.Resolution.ResolutionObjectContainerSettings>
    {
        public System.Web.WebPages.HelperResult _RenderToolBar()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer=>
            {
	WebClientSettings wcs = ViewBag.WebClientSettings as WebClientSettings;

     if (Model.ObjectContainerSettings.ShowButtons)
    {
                __razor_helper_writer.Write("\t\t\t<div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-container\"");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 492), Tuple.Create("\"", 552)
, Tuple.Create(Tuple.Create("", 497), Tuple.Create<System.Object, System.Int32>((Model.ObjectContainerSettings.ButtonNewID + "-group"), 497), false)
);

WriteLiteralTo(__razor_helper_writer, ">\r\n");

WriteLiteralTo(__razor_helper_writer, "\t\t\t\t<button");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default\"");

WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 605), Tuple.Create("\"", 652)
, Tuple.Create(Tuple.Create("", 610), Tuple.Create<System.Object, System.Int32>(Model.ObjectContainerSettings.ButtonNewID, 610), false)
);

WriteAttributeTo(__razor_helper_writer, "title", Tuple.Create(" title=\"", 653), Tuple.Create("\"", 688)
, Tuple.Create(Tuple.Create("", 661), Tuple.Create<System.Object, System.Int32>(Resources.CreateResolution, 661), false)
);

WriteLiteralTo(__razor_helper_writer, ">\r\n");

WriteLiteralTo(__razor_helper_writer, "\t\t\t\t\t<img");

WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 701), Tuple.Create("\"", 801)
, Tuple.Create(Tuple.Create("", 707), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.CreateResolution_16x16.png"), 707), false)
);

WriteAttributeTo(__razor_helper_writer, "alt", Tuple.Create(" alt=\"", 802), Tuple.Create("\"", 835)
, Tuple.Create(Tuple.Create("", 808), Tuple.Create<System.Object, System.Int32>(Resources.CreateResolution, 808), false)
);

WriteLiteralTo(__razor_helper_writer, " /> <span>");

                WriteTo(__razor_helper_writer, Resources.CreateResolution);

                WriteLiteralTo(__razor_helper_writer, "</span>\r\n");

WriteLiteralTo(__razor_helper_writer, "\t\t\t\t</button>\r\n");

WriteLiteralTo(__razor_helper_writer, "\t\t\t</div>\r\n");

          Html.RenderPartial(@"~/Views/ObjectContainer/Buttons/_DeleteButton.cshtml", Model.ObjectContainerSettings); 
         Html.RenderPartial(@"~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model.ObjectContainerSettings); 
         Html.RenderPartial(@"~/Views/ObjectContainer/Buttons/_FindButton.cshtml", Model.ObjectContainerSettings); 
         Html.RenderPartial(@"~/Views/ObjectContainer/Buttons/_MarkButton.cshtml", Model.ObjectContainerSettings); 

          if (!Model.ObjectContainerSettings.IsMobile)
         {
             Html.RenderPartial(@"~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml", Model.ObjectContainerSettings);
         }

                __razor_helper_writer.Write("\t\t\t<script");

WriteLiteralTo(__razor_helper_writer, " type=\"text/javascript\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t\t\t$(function () {\r\n\t\t\t\t\t$(\"#");

                     WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonNewID);

                WriteLiteralTo(__razor_helper_writer, "\").tooltip({ placement: 'bottom', container: '#");

                WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonNewID + "-group");

                WriteLiteralTo(__razor_helper_writer, "' });\r\n\t\t\t\t\t$(\"#");

                     WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonNewID);

                WriteLiteralTo(__razor_helper_writer, "\").click(function (event) {\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\r\n\t\t\t\t\t\tshowSendToResolutionDial" +
"og('");

                WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ObjectOID);

                WriteLiteralTo(__razor_helper_writer, "\'");

WriteLiteralTo(__razor_helper_writer, ", { LiteMode: ");

                WriteTo(__razor_helper_writer, wcs.LiteMode.ToString().ToLower());

                WriteLiteralTo(__razor_helper_writer, " }, function () {\r\n\t\t\t\t\t\t\tvar objectContainerAccessor = $.objectContainerAccessor({ o" +
"bjectContainer: $(\"#");

                WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.MainDivID);

                WriteLiteralTo(__razor_helper_writer, "\") });\r\n\t\t\t\t\t\t\tReloadGrid3(objectContainerAccessor);\r\n\t\t\t\t\t\t});\r\n\t\t\t\t\t});\r\n" +
"\r\n\t\t\t\t\tchangeButtonImage(\'");

                WriteTo(__razor_helper_writer, Model.ObjectContainerSettings.ButtonDeleteID);

                WriteLiteralTo(__razor_helper_writer, "\', \'");

                WriteTo(__razor_helper_writer, Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.ResolutionDelete_16x16.png"));

                WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t\t});\r\n\t\t\t</script>\r\n");

    }
            });

        }

public _Views_Resolution__ResolutionContainerControl_cshtml()
        {
        }

        public override void Execute()
        {
WriteLiteral("\n");

 if (Model.ObjectContainerSettings.RenderMode == RenderMode.ToolbarOnly)
{
Write(_RenderToolBar());
    return;
}

WriteLiteral("\n");

 if (Model.ObjectContainerSettings.RenderMode != RenderMode.BodyOnly)
{
Write(_RenderToolBar());
WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n");
}

WriteLiteral("\n");

 Html.RenderPartial(@"~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model.ObjectContainerSettings);

WriteLiteral("\n");

        }
    }
}
