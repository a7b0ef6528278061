namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.TemplateLibrary;
    using System.Windows.Forms;
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Helpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_AutoLinksButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__AutoLinksButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer_Buttons__AutoLinksButton_cshtml()
        {
        }
        public override void Execute()
        {

            
            #line 20 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"

	string btnID = Model.MainDivID + "-ButtonAutoLinks";

            
            #line default
            #line hidden
WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 300), Tuple.Create("\"", 336)
            
            #line 23 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
, Tuple.Create(Tuple.Create("", 305), Tuple.Create<System.Object, System.Int32>(btnID + "-group"
            
            #line default
            #line hidden
, 305), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 348), Tuple.Create("\"", 371)
            
            #line 24 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
, Tuple.Create(Tuple.Create("", 353), Tuple.Create<System.Object, System.Int32>(btnID
            
            #line default
            #line hidden
, 353), false)
);

WriteLiteral(" class=\"btn btn-default active\"");

WriteLiteral("  data-toggle=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 425), Tuple.Create("\"", 457)
            
            #line 24 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
                                                                          , Tuple.Create(Tuple.Create("", 433), Tuple.Create<System.Object, System.Int32>(Resource.AutoLinksTitle
            
            #line default
            #line hidden
, 433), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 467), Tuple.Create("\"", 560)
, Tuple.Create(Tuple.Create("", 473), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.link.png")
, 473), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 561), Tuple.Create("\"", 586)
            
            #line 25 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
, Tuple.Create(Tuple.Create("", 567), Tuple.Create<System.Object, System.Int32>(Resource.AutoLinks
            
            #line default
            #line hidden
, 567), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t");

            
            #line 26 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
   Write(Resource.AutoLinks);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

            
            #line 30 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
Write(btnID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 30 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
Write(btnID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t$(\"#");

            
            #line 31 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
Write(btnID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tvar objectContainerAcces" +
"sor = $.objectContainerAccessor({ objectContainer: $(\"#");

            
            #line 34 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
                                                                                     Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\") });\r\n\t\tvar modelInJS = objectContainerAccessor.getModelInJS();\r\n\r\n\t\tmodelInJS.D" +
"ontShowAutoLinks = $(this).hasClass(\'active\');\r\n\t\tshowAutoLinksStateChanged(\'");

            
            #line 37 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
                                 Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\', !modelInJS.DontShowAutoLinks);\r\n\r\n\t\tReloadGrid3(objectContainerAccessor);\r\n\t" +
"});\r\n\r\n\t$(function () {\r\n\t\tshowAutoLinksStateChanged(\'");

            
            #line 42 "..\..\Views\ObjectContainer\Buttons\_AutoLinksButton.cshtml"
                             Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\', true);\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
