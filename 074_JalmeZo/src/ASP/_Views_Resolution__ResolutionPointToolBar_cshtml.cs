namespace ASP
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Runtime.CompilerServices;
    
    #line 1 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Web.Security;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Data.Common;
    using System.Data.Linq;
    
    #line 2 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    
    #line default
    #line hidden
    using System.ServiceModel;
    using System.Net.Mail;
    
    #line 3 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using System.Web.Http;
    
    #line 4 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using Microsoft.CSharp.RuntimeBinder;
    using JalmeZo.Web.Extenders;
    using DS;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Resolution/_ResolutionPointToolBar.cshtml")]
    public class _Views_Resolution__ResolutionPointToolBar_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Resolution__ResolutionPointToolBar_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 9 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
   
    if(ViewBag.IsCurrentUserGuest is bool && ((bool)ViewBag.IsCurrentUserGuest))
        return;            

    if(Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly || Model.IsNew || Model.SaveToMemory)
        return;

    using(var routePointObject = Model.JalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
    {
        if(routePointObject.Parent.IsNew)
            return;
    }

    var resolution = new JalmeZo.Web.Routes.Models.Resolution.ResolutionRoutePoint
    {
        Model = Model
    };

    var addExecutorsButtonID = resolution.AddExecutorsButtonID;
    var deleteExecutorsButtonID = resolution.DeleteExecutorsButtonID;

    var nextPotinsObjectContainerSettings = resolution.NextPointsObjectContainerSettings;

    var prefix = Model.Prefix;

    var agreeButtonID = prefix + "-agreeButton";
    var notAgreeButtonID = prefix + "-notAgreeButton";
    var startRouteButtonID = prefix + "-startRouteButton";

    var saveButtonID = Model.Prefix + "button-save";

    var btnImageSrc = string.Empty;
    if(!string.IsNullOrWhiteSpace(resolution.AgreeButtonCustomImage))
        btnImageSrc = Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.") + resolution.AgreeButtonCustomImage;

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1674), Tuple.Create("\"", 1711)
, Tuple.Create(Tuple.Create("", 1679), Tuple.Create<System.Object, System.Int32>(startRouteButtonID + "-group"
, 1679), false)
);

WriteLiteral(">\r\n    <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1764), Tuple.Create("\"", 1788)
, Tuple.Create(Tuple.Create("", 1769), Tuple.Create<System.Object, System.Int32>(startRouteButtonID
, 1769), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 1789), Tuple.Create("\"", 1849)
            
            #line 49 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 1797), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute
, 1797), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <img");

WriteAttribute("src", Tuple.Create(" src=\"", 1887), Tuple.Create("\"", 1977)
            
            #line 50 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 1893), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.RouteStart.png")
, 1893), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1978), Tuple.Create("\"", 2036)
            
            #line 50 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 1984), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute
, 1984), false)
);

WriteLiteral(" /> <span>");

            
            #line 50 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                                                                                            Write(JalmeZo.Web.Routes.Views.Route.Resources.StartRoute);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2159), Tuple.Create("\"", 2191)
, Tuple.Create(Tuple.Create("", 2164), Tuple.Create<System.Object, System.Int32>(agreeButtonID + "-group"
, 2164), false)
);

WriteLiteral(">\r\n    <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2244), Tuple.Create("\"", 2263)
, Tuple.Create(Tuple.Create("", 2249), Tuple.Create<System.Object, System.Int32>(agreeButtonID
, 2249), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 2264), Tuple.Create("\"", 2323)
            
            #line 60 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 2272), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree
, 2272), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <img");

WriteAttribute("src", Tuple.Create(" src=\"", 2361), Tuple.Create("\"", 2461)
            
            #line 61 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 2367), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_Agree_16x16.png")
, 2367), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2462), Tuple.Create("\"", 2519)
            
            #line 61 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 2468), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree
, 2468), false)
);

WriteLiteral(" class=\"RoutePointsButtonImage\"");

WriteLiteral(" /> <span>");

            
            #line 61 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                                                                                               Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.Agree);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2672), Tuple.Create("\"", 2707)
, Tuple.Create(Tuple.Create("", 2677), Tuple.Create<System.Object, System.Int32>(notAgreeButtonID + "-group"
, 2677), false)
);

WriteLiteral(">\r\n    <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 2760), Tuple.Create("\"", 2782)
, Tuple.Create(Tuple.Create("", 2765), Tuple.Create<System.Object, System.Int32>(notAgreeButtonID
, 2765), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 2783), Tuple.Create("\"", 2845)
            
            #line 71 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 2791), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree
, 2791), false)
);

WriteLiteral(" style=\"display:none;\"");

WriteLiteral(">\r\n        <img");

WriteAttribute("src", Tuple.Create(" src=\"", 2883), Tuple.Create("\"", 2986)
            
            #line 72 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 2889), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.document_NotAgree_16x16.png")
, 2889), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2987), Tuple.Create("\"", 3047)
            
            #line 72 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 2993), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree
, 2993), false)
);

WriteLiteral(" class=\"RoutePointsButtonImage\"");

WriteLiteral(" /> <span>");

            
            #line 72 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                                                                                                  Write(JalmeZo.Web.Routes.Views.RoutePoint.Resource.NotAgree);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3203), Tuple.Create("\"", 3242)
, Tuple.Create(Tuple.Create("", 3208), Tuple.Create<System.Object, System.Int32>(addExecutorsButtonID + "-group"
, 3208), false)
);

WriteLiteral(">\r\n    <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3295), Tuple.Create("\"", 3321)
, Tuple.Create(Tuple.Create("", 3300), Tuple.Create<System.Object, System.Int32>(addExecutorsButtonID
, 3300), false)
);

WriteAttribute("title", Tuple.Create(" title=\"", 3322), Tuple.Create("\"", 3352)
            
            #line 83 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 3330), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Resolution.Resource.AddExecutors
, 3330), false)
);

WriteLiteral(">\r\n        <img");

WriteAttribute("src", Tuple.Create(" src=\"", 3368), Tuple.Create("\"", 3463)
            
            #line 84 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 3374), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.businessman_add.png")
, 3374), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3464), Tuple.Create("\"", 3492)
            
            #line 84 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 3470), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Resolution.Resource.AddExecutors
, 3470), false)
);

WriteLiteral(" class=\"RoutePointsButtonImage\"");

WriteLiteral(" /> <span>");

            
            #line 84 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                                                                                                               Write(JalmeZo.Web.Routes.Views.Resolution.Resource.AddExecutors);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n    </button>\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3616), Tuple.Create("\"", 3658)
, Tuple.Create(Tuple.Create("", 3621), Tuple.Create<System.Object, System.Int32>(deleteExecutorsButtonID + "-group"
, 3621), false)
);

WriteLiteral(">\r\n    <button");

WriteAttribute("id", Tuple.Create(" id=\"", 3673), Tuple.Create("\"", 3702)
, Tuple.Create(Tuple.Create("", 3678), Tuple.Create<System.Object, System.Int32>(deleteExecutorsButtonID
, 3678), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3727), Tuple.Create("\"", 3760)
            
            #line 94 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 3735), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Resolution.Resource.DeleteExecutors
, 3735), false)
);

WriteLiteral(">\r\n        <img");

WriteAttribute("src", Tuple.Create(" src=\"", 3776), Tuple.Create("\"", 3874)
            
            #line 95 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 3782), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Routes.Content.Images.businessman_delete.png")
, 3782), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 3875), Tuple.Create("\"", 3906)
            
            #line 95 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
, Tuple.Create(Tuple.Create("", 3881), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Routes.Views.Resolution.Resource.DeleteExecutors
, 3881), false)
);

WriteLiteral(" />\r\n    </button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\t\t$(\"#");

            
            #line 102 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(startRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 102 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                             Write(startRouteButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 103 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(addExecutorsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 103 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                Write(addExecutorsButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 104 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(deleteExecutorsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 104 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                   Write(deleteExecutorsButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 105 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(agreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 105 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                          Write(agreeButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 106 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(notAgreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 106 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                             Write(notAgreeButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\r\n\t\tvar objectContainerAccessor = $.objectContainerAccessor({ objectContainer" +
": $(\"#");

            
            #line 108 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                               Write(nextPotinsObjectContainerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\") });\r\n\r\n\t\t$(\'#");

            
            #line 110 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(startRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral(@"').click(function (event) {
			event.preventDefault();

			$('#");

            
            #line 113 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
          Write(resolution.StartRouteHiddenControlID);

            
            #line default
            #line hidden
WriteLiteral("').val(true);\r\n\t\t\t$(\'#");

            
            #line 114 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
          Write(saveButtonID);

            
            #line default
            #line hidden
WriteLiteral("\').click();\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 117 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(agreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tif (raiseEvent(\'b" +
"eforeAgreeRoutePoint\')) {\r\n\t\t\t\tAgreeRoutePoint(\'");

            
            #line 120 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                 Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"\");\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 124 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(notAgreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tNotAgreeRoutePoin" +
"t(\'");

            
            #line 127 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                    Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \"\");\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 130 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(addExecutorsButtonID);

            
            #line default
            #line hidden
WriteLiteral(@"').click(function (event) {
			event.preventDefault();
			ShowDialogAddExecutonRoutePonit(
			{
				Title: '");

            
            #line 133 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                   Write(JalmeZo.Web.Routes.Views.Resolution.Resource.AddExecutors);

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\tDocumentOID: \'");

            
            #line 134 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                         Write(resolution.LinkedDocumentOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tRouteOID: \'");

            
            #line 135 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                      Write(resolution.RouteOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tRoutePointCategoryOID: \'");

            
            #line 136 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                   Write(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_Task.CategoryId.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tCurentRoutePointOID: \'");

            
            #line 137 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                 Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral(@"'
			},
                function () {
                if (typeof (parent.reloadRouteConstructor) === 'function')
                        parent.reloadRouteConstructor();

                    objectContainerAccessor.getTable().bind('afterUpdateObjectContainer', UpdateAgreeButton);

                    ReloadGrid3(objectContainerAccessor);
			});
         
		});

		$('#");

            
            #line 154 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
           Write(deleteExecutorsButtonID);

            
            #line default
            #line hidden
WriteLiteral(@"').click(function (event) {
			event.preventDefault();

			if((");

            
            #line 157 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
         Write(nextPotinsObjectContainerSettings.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(@").length == 0)
				return;

			ShowQuestionTwoButtons(
				'");

            
            #line 161 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
               Write(JalmeZo.Web.Routes.Views.Resolution.Resource.DeleteExecutors);

            
            #line default
            #line hidden
WriteLiteral(@"',
				ObjectContainerLocalizationText.RemoveSelectedItemsQuestion,
				""OK"",
				ObjectContainerLocalizationText.Cancel,
				function () {

				sendSimplePostRequest(
					getBaseURL() + 'Routes/RemoveRoutePoints',
					{
						routeOID: '");

            
            #line 168 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                             Write(resolution.RouteOID.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\t\t\tcurrentRoutePointOID: \'");

            
            #line 169 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                          Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\tpointsOIDToRemove: ");

            
            #line 170 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                       Write(nextPotinsObjectContainerSettings.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t\t},\r\n\t\t\t\t\t\"");

            
            #line 172 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
             Write(JalmeZo.Web.Routes.Views.Resolution.Resource.DeleteExecutors);

            
            #line default
            #line hidden
WriteLiteral(@""",
                    function (result) {
                        if (result) {
                            (");

            
            #line 175 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                          Write(nextPotinsObjectContainerSettings.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(").length = 0; // обнуляем массив\r\n                            UncheckMainCheckBox(\'" +
"");

            
            #line 176 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                         Write(nextPotinsObjectContainerSettings.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 176 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                                                                Write(nextPotinsObjectContainerSettings.Tag);

            
            #line default
            #line hidden
WriteLiteral(@"');
                        }

                        if (typeof (parent.reloadRouteConstructor) === 'function')
                            parent.reloadRouteConstructor();

                        objectContainerAccessor.getTable().bind('afterUpdateObjectContainer', UpdateAgreeButton);

                        ReloadGrid3(objectContainerAccessor);
                        });
                });
		});

                            var UpdateAgreeButton = function () {
                                    objectContainerAccessor.getTable().unbind('afterUpdateObjectContainer', UpdateAgreeButton);



                        updateButtonsState([{
                            ButtonID: """);

            
            #line 192 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                  Write(agreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                            Disable: ($(\'#");

            
            #line 193 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                                   Write(nextPotinsObjectContainerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral(" tr\').length == 1)\r\n                            }]);\r\n                        }\r\n\r\n\r\n" +
"\t\tvar $table = objectContainerAccessor.getTable();\r\n\t\t$table.on(\"afterUpdateObje" +
"ctContainer\", function () {\r\n\t\t\tupdateButtonsState([\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 200 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(startRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 201 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(JalmeZo.Web.Extenders.StringExtender.ToJSBoolean(resolution.IsStartRouteButtonVisible));

            
            #line default
            #line hidden
WriteLiteral(" && objectContainerAccessor.getTable().find(\'tr\').length-1 !=0\r\n\t\t\t}\r\n\t\t\t]);\r" +
"\n\t\t});\r\n\r\n\t\tupdateButtonsState([\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 208 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(agreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n                Visible: ");

            
            #line 209 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                    Write(JalmeZo.Web.Extenders.StringExtender.ToJSBoolean(resolution.IsAgreeButtonVisible));

            
            #line default
            #line hidden
WriteLiteral(",\r\n                Disable: ");

            
            #line 210 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                    Write(JalmeZo.Web.Extenders.StringExtender.ToJSBoolean(resolution.IsAgreeButtonDisabled));

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t\tCustomText : \"");

            
            #line 211 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                         Write(resolution.AgreeButtonCustomText);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tCustomImageUrl : \"");

            
            #line 212 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                            Write(btnImageSrc);

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 215 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(notAgreeButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 216 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(JalmeZo.Web.Extenders.StringExtender.ToJSBoolean(resolution.IsNotAgreeButtonVisible));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 219 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(addExecutorsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 220 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(JalmeZo.Web.Extenders.StringExtender.ToJSBoolean(resolution.IsAddExecutorsButtonVisible));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 223 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(deleteExecutorsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 224 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(JalmeZo.Web.Extenders.StringExtender.ToJSBoolean(resolution.IsAddExecutorsButtonVisible));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t},\r\n\t\t\t{\r\n\t\t\t\tButtonID : \"");

            
            #line 227 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(startRouteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tVisible : ");

            
            #line 228 "..\..\Views\Resolution\_ResolutionPointToolBar.cshtml"
                     Write(JalmeZo.Web.Extenders.StringExtender.ToJSBoolean(resolution.IsStartRouteButtonVisible));

            
            #line default
            #line hidden
WriteLiteral(" && objectContainerAccessor.getTable().find(\'tr\').length-1 !=0\r\n\t\t\t}\r\n\t\t]);\r" +
"\n\t});\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
