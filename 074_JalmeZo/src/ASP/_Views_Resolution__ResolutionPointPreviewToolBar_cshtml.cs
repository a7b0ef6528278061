#pragma warning disable 1591

namespace ASP
{
    using System;
    using JalmeZo.Web.Extenders;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_ResolutionPointPreviewToolBar.cshtml")]
    public class _Views_Resolution__ResolutionPointPreviewToolBar_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Resolution__ResolutionPointPreviewToolBar_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
  
	 // не выводим элемент управления, если пользователь-гость 
	if ((ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest) || !JalmeZo.Web.Routes.Models.Route.WebRouteHelper.IsResolutionPoint(ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession, Model.OpeningOID.ToOID()))
	 	return;		 

	var resolutionRoutePoint = new JalmeZo.Web.Routes.Models.Resolution.ResolutionRoutePoint()
	{
		Model = Model
	};
	
	string agreeButtonCustomImage = string.Empty;
	if (!string.IsNullOrWhiteSpace(resolutionRoutePoint.AgreeButtonCustomImage))
	{
		agreeButtonCustomImage = Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.") + resolutionRoutePoint.AgreeButtonCustomImage;
	}

	string elementIdPrefix = Model.Prefix + "-resolution";

	string agreeButtonId = elementIdPrefix + "-agreeButton";
	string rejectButtonId = elementIdPrefix + "-notAgreeButton";
	string beginEditButtonId = elementIdPrefix + "button-beginEdit";
	string endEditButtonId = elementIdPrefix + "button-endEdit";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1306), Tuple.Create("\"", 1338)
, Tuple.Create(Tuple.Create("", 1311), Tuple.Create<System.Object, System.Int32>(agreeButtonId + "-group"
, 1311), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1388), Tuple.Create("\"", 1407)
, Tuple.Create(Tuple.Create("", 1393), Tuple.Create<System.Object, System.Int32>(agreeButtonId
, 1393), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1408), Tuple.Create("\"", 1467)
, Tuple.Create(Tuple.Create("", 1416), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree
, 1416), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1499), Tuple.Create("\"", 1599)
, Tuple.Create(Tuple.Create("", 1505), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_Agree_16x16.png")
, 1505), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1600), Tuple.Create("\"", 1657)
, Tuple.Create(Tuple.Create("", 1606), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree
, 1606), false)
);

WriteLiteral(" class=\"RoutePointsButtonImage\"");

WriteLiteral(" /> <span>");

            
            #line 23 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                      Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1807), Tuple.Create("\"", 1842)
, Tuple.Create(Tuple.Create("", 1812), Tuple.Create<System.Object, System.Int32>(rejectButtonId + "-group"
, 1812), false)
);

WriteLiteral(">\r\n\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1892), Tuple.Create("\"", 1914)
, Tuple.Create(Tuple.Create("", 1897), Tuple.Create<System.Object, System.Int32>(rejectButtonId
, 1897), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1915), Tuple.Create("\"", 1977)
, Tuple.Create(Tuple.Create("", 1923), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree
, 1923), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2009), Tuple.Create("\"", 2112)
, Tuple.Create(Tuple.Create("", 2015), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_NotAgree_16x16.png")
, 2015), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2113), Tuple.Create("\"", 2173)
, Tuple.Create(Tuple.Create("", 2119), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree
, 2119), false)
);

WriteLiteral(" class=\"RoutePointsButtonImage\"");

WriteLiteral(" /> <span>");

            
            #line 36 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                      Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<button");

WriteAttribute("id", Tuple.Create(" id=\"", 2307), Tuple.Create("\"", 2330)
, Tuple.Create(Tuple.Create("", 2312), Tuple.Create<System.Object, System.Int32>(beginEditButtonId
, 2312), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2355), Tuple.Create("\"", 2377)
, Tuple.Create(Tuple.Create("", 2363), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Resolution.Resource.Edit
, 2363), false)
);

WriteLiteral(">\r\n\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2386), Tuple.Create("\"", 2489)
, Tuple.Create(Tuple.Create("", 2392), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectForm.Content.Images.document_Edit_16x16.png")
, 2392), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2490), Tuple.Create("\"", 2510)
, Tuple.Create(Tuple.Create("", 2496), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Resolution.Resource.Edit
, 2496), false)
);

WriteLiteral(" /> <span>");

            
            #line 49 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                Write(JalmeZo.Web.Routes.Views.Resolution.Resource.Edit);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n</button>\r\n\r\n<button");

WriteAttribute("id", Tuple.Create(" id=\"", 2564), Tuple.Create("\"", 2585)
, Tuple.Create(Tuple.Create("", 2569), Tuple.Create<System.Object, System.Int32>(endEditButtonId
, 2569), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" style=\"margin-left:-4px;margin-right: 4px; display: none;\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2669), Tuple.Create("\"", 2699)
, Tuple.Create(Tuple.Create("", 2677), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Resolution.Resource.ApplyChanges
, 2677), false)
);

WriteLiteral(">\r\n\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2708), Tuple.Create("\"", 2818)
, Tuple.Create(Tuple.Create("", 2714), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectForm.Content.Images.document_preferences_small.png")
, 2714), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2819), Tuple.Create("\"", 2847)
, Tuple.Create(Tuple.Create("", 2825), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Resolution.Resource.ApplyChanges
, 2825), false)
);

WriteLiteral(" /> <span>");

            
            #line 55 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                            Write(JalmeZo.Web.Routes.Views.Resolution.Resource.ApplyChanges);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n</button>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\t\t$(\"#");

            
            #line 61 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
		      Write(agreeButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 61 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                                                           Write(agreeButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 62 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
		      Write(rejectButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 62 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                                                           Write(rejectButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 63 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
		      Write(beginEditButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 63 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                                                               Write(beginEditButtonId);

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 64 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
		      Write(endEditButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 64 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                                                             Write(endEditButtonId);

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\r\n\t\t$(\'#");

            
            #line 66 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
		     Write(agreeButtonId);

            
            #line default
            #line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tif (raiseEvent2($(\'#");

            
            #line 69 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
			              Write(agreeButtonId);

            
            #line default
            #line hidden
WriteLiteral("\'), \'beforeAgreeRoutePoint\')) {\r\n\t\t\t\tAgreeRoutePoint(\'");

            
            #line 70 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
			          Write(Model.OpeningOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"\", function (){\r\n\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t});\r\n\t\t\t\treturn;\r\n\t\t\t" +
"}\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 77 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
		      Write(rejectButtonId);

            
            #line default
            #line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tif (raiseEvent2($(\'#");

            
            #line 80 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
                                      Write(rejectButtonId);

            
            #line default
            #line hidden
WriteLiteral("\'), \'beforeNotAgreeRoutePoint\')) {\r\n\t\t\t\tNotAgreeRoutePoint(\'");

            
            #line 81 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
			             Write(Model.OpeningOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"\", function (){\r\n\t\t\t\t\t\thideAllButtonsAndDisableEdit();\r\n\t\t\t\t});\r\n\t\t\t\treturn;\r\n" +
"\t\t\t}\r\n\t\t});\r\n\r\n\t\tupdateButtonsState([\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 88 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
					      Write(agreeButtonId);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 89 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
					    Write(resolutionRoutePoint.IsAgreeButtonVisible.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t\tCustomText : \"");

            
            #line 90 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
					        Write(resolutionRoutePoint.AgreeButtonCustomText);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tCustomImageUrl : \"");

            
            #line 91 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
					        Write(agreeButtonCustomImage);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 94 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
					      Write(rejectButtonId);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 95 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
					    Write(resolutionRoutePoint.IsNotAgreeButtonVisible.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 98 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
					      Write(beginEditButtonId);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 99 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
					    Write(resolutionRoutePoint.IsNotAgreeButtonVisible.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t}\r\n\t\t]);\r\n\r\n\t\tif(!");

            
            #line 102 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
           Write(resolutionRoutePoint.IsNotAgreeButtonVisible.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(")\r\n\t\t\t$(\'#");

            
            #line 103 "..\..\..\FossDoc.Web.Routes\Views\Resolution\_ResolutionPointPreviewToolBar.cshtml"
		     Write(endEditButtonId);

            
            #line default
            #line hidden
WriteLiteral("\').parent().hide();\r\n\t});\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
