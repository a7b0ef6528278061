#pragma warning disable 1591

namespace ASP
{
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__RefreshButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer_Buttons__RefreshButton_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 233), Tuple.Create("\"", 273)
            
            #line 5 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
, Tuple.Create(Tuple.Create("", 238), Tuple.Create<System.Object, System.Int32>(Model.ButtonRefreshID + "-group"
            
            #line default
            #line hidden
, 238), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 285), Tuple.Create("\"", 312)
            
            #line 6 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
, Tuple.Create(Tuple.Create("", 290), Tuple.Create<System.Object, System.Int32>(Model.ButtonRefreshID
            
            #line default
            #line hidden
, 290), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 337), Tuple.Create("\"", 362)
            
            #line 6 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
, Tuple.Create(Tuple.Create("", 345), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Refresh
            
            #line default
            #line hidden
, 345), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 372), Tuple.Create("\"", 468)
            
            #line 7 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
, Tuple.Create(Tuple.Create("", 378), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.Refresh.png")
            
            #line default
            #line hidden
, 378), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 469), Tuple.Create("\"", 492)
            
            #line 7 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
, Tuple.Create(Tuple.Create("", 475), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Refresh
            
            #line default
            #line hidden
, 475), false)
);

WriteLiteral(" />&nbsp;\r\n"
);

WriteLiteral("\t\t"
);

            
            #line 9 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
   Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Refresh);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

            
            #line 12 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
     Write(Model.ButtonRefreshID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 12 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                                 Write(Model.ButtonRefreshID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t$(\"#");

            
            #line 13 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
     Write(Model.ButtonRefreshID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\r\n\t\tevent.preventDefault();\r\n\r\n");

            
            #line 15 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
         var str = "z-" + Model.MainDivID + "-internalContainer";
        var functName = "autoUpdateContainer" + JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(str) + "(true)";

            
            #line default
            #line hidden
WriteLiteral("\t\t");

            
            #line 18 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
   Write(Html.Raw(functName + ";"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\t\t//ReloadGrid2(\'");

            
            #line 20 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                    Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 20 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                               Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 20 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                                     Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 20 "..\..\Views\ObjectContainer\Buttons\_RefreshButton.cshtml"
                                                                                       Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
