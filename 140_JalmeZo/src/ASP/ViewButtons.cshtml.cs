#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Windows.Forms;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Tree;
    using JalmeZo.Web.Models;
    using System.Web.Http;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    #line 1 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.View;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
    
    #line default
    #line hidden

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/View/Buttons/_ViewButtons.cshtml")]
    public class _Views_ObjectContainer_View_Buttons__ViewButtons_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_ObjectContainer_View_Buttons__ViewButtons_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
  
	string btnClearId = Model.Prefix + "clearButton";
	string btnResetSettingsId = Model.Prefix + "resetSettingsButton";

            
            #line default
            #line hidden
WriteLiteral("\n\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 287), Tuple.Create("\"", 319)
            , Tuple.Create(Tuple.Create("", 292), Tuple.Create<System.Object, System.Int32>(btnClearId + "-group"
            , 292), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 331), Tuple.Create("\"", 350)
            , Tuple.Create(Tuple.Create("", 336), Tuple.Create<System.Object, System.Int32>(btnClearId
            , 336), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 375), Tuple.Create("\"", 398)
            , Tuple.Create(Tuple.Create("", 383), Tuple.Create<System.Object, System.Int32>(Resource.Clear
            , 383), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 408), Tuple.Create("\"", 502)
            , Tuple.Create(Tuple.Create("", 414), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.clear.png")
            , 414), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 503), Tuple.Create("\"", 524)
            , Tuple.Create(Tuple.Create("", 509), Tuple.Create<System.Object, System.Int32>(Resource.Clear
            , 509), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t");

            
            #line 11 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
		   Write(Resource.Clear);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 603), Tuple.Create("\"", 643)
            , Tuple.Create(Tuple.Create("", 608), Tuple.Create<System.Object, System.Int32>(btnResetSettingsId + "-group"
            , 608), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 655), Tuple.Create("\"", 682)
            , Tuple.Create(Tuple.Create("", 660), Tuple.Create<System.Object, System.Int32>(btnResetSettingsId
            , 660), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 707), Tuple.Create("\"", 740)
            , Tuple.Create(Tuple.Create("", 715), Tuple.Create<System.Object, System.Int32>(Resource.RestoreSettings
            , 715), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 750), Tuple.Create("\"", 846)
            , Tuple.Create(Tuple.Create("", 756), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.recycle.png")
            , 756), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 847), Tuple.Create("\"", 878)
            , Tuple.Create(Tuple.Create("", 853), Tuple.Create<System.Object, System.Int32>(Resource.RestoreSettings
            , 853), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t");

            
            #line 18 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
		   Write(Resource.RestoreSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

            
            #line 23 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
   Write(btnClearId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 23 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
                                                                 Write(btnClearId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t$(\"#");

            
            #line 24 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
   Write(btnResetSettingsId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 24 "..\..\Views\ObjectContainer\View\Buttons\_ViewButtons.cshtml"
                                                                            Write(btnResetSettingsId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
