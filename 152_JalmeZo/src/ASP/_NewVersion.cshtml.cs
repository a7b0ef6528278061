namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Version/_NewVersion.cshtml")]
    public class _Views_Version__NewVersion_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDMS.Models.Version.NewVersionModel>
    {
        public _Views_Version__NewVersion_cshtml()
        {
        }
        public override void Execute()
        {
            WriteLiteral("\r\n\r\n<style>\r\n    .VersionInfo, .ProjectFilesTable, .UsersFilesTable, .RoutePointPre" +
"viewContainerTable{\r\n        width:100%;\r\n        table-layout: fixed;\r\n        " +
"border:2px solid #D8D7DB;\r\n\t    margin:10px;\r\n\t    padding:10px;\r\n    }\r\n    .Attachm" +
"entsContainers {\r\n        width:40%;\r\n        float:left;\r\n        padding-right:" +
" 10px;\r\n    }\r\n\r\n    .RoutePointPreviewContainer {\r\n        width:60%;\r\n        float:r" +
"ight;\r\n    }\r\n\r\n    .ProjectFiles, .UsersFiles {\r\n        width:100%;\r\n    }\r\n</style>\r\n" +
"\r\n<div");

            WriteLiteral(" class=\"ObjectFormsContainer\"");

            WriteLiteral(">\r\n    <span>");

            
            #line 37 "..\..\Views\Version\_NewVersion.cshtml"
     Write(JalmeZo.Web.EDMS.Views.Version.Resource.VersionText);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n    <table");

            WriteLiteral(" class=\"VersionInfo\"");

            WriteLiteral(">\r\n        <tbody>\r\n            <tr>\r\n                <td");

            WriteLiteral(" class=\"version-group\"");

            WriteLiteral(">\r\n                    <br />\r\n                    <div");

            WriteLiteral(" class=\"version-number\"");

            WriteLiteral(" style=\"width:100%;\"");

            WriteLiteral(">\r\n                        <span");

            WriteLiteral(" style=\"display: inline-block;\"");

            WriteLiteral("></span>\r\n                        <label");

            WriteLiteral(" for=\"number\"");

            WriteLiteral(" style=\"width:12%; font-weight: 400;\"");

            WriteLiteral(">");

            
            #line 43 "..\..\Views\Version\_NewVersion.cshtml"
                                                             Write(JalmeZo.Web.EDMS.Views.Version.Resource.VersionNumberText);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n                        <input");

            WriteLiteral(" type=\"text\"");

            WriteAttribute("value", Tuple.Create(" value=\"", 1334), Tuple.Create("\"", 1360)
            
            #line 44 "..\..\Views\Version\_NewVersion.cshtml"
, Tuple.Create(Tuple.Create("", 1342), Tuple.Create<System.Object, System.Int32>(Model.VersionText
            
            #line default
            #line hidden
            , 1342), false)
);

            WriteLiteral(" style=\"width:85%\"");

            WriteLiteral(" disabled>\r\n                    </div><br>\r\n                    <div");

            WriteLiteral(" class=\"version-comment\"");

            WriteLiteral(" style=\"width:100%;\"");

            WriteLiteral(">\r\n                        <span");

            WriteLiteral(" style=\"display: inline-block;\"");

            WriteLiteral("></span>\r\n                        <label");

            WriteLiteral(" for=\"number\"");

            WriteLiteral(" style=\"width:12%; font-weight: 400;\"");

            WriteLiteral(">");

            
            #line 47 "..\..\Views\Version\_NewVersion.cshtml"
                                                             Write(JalmeZo.Web.EDMS.Views.Version.Resource.DescriptionText);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n                        <textarea");

            WriteLiteral(" rows=\"1\"");

            WriteLiteral(" style=\"width:85%; resize: none\"");

            WriteLiteral("></textarea>\r\n                    </div>\r\n                    <br />\r\n   " +
"             </td>\r\n            </tr>\r\n        </tbody>\r\n    </table>\r\n    <div");

            WriteLiteral(" class=\"AttachmentsContainers\"");

            WriteLiteral(">\r\n        <div");

            WriteLiteral(" class=\"ProjectFiles\"");

            WriteLiteral(">\r\n            <span>");

            
            #line 56 "..\..\Views\Version\_NewVersion.cshtml"
             Write(JalmeZo.Web.EDMS.Views.Version.Resource.NewVersionProjectGroupBox);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n            <table");

            WriteLiteral(" class=\"ProjectFilesTable\"");

            WriteLiteral(">\r\n                <tbody>\r\n                    <tr>\r\n                    " +
"    <td>\r\n");

            
            #line 61 "..\..\Views\Version\_NewVersion.cshtml"
                              Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml",
                                                    Model.ProjectAttachmentsObjectContainerSettings);

            
            #line default
            #line hidden
            WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                </t" +
"body>\r\n            </table>\r\n        </div>\r\n        <div");

            WriteLiteral(" class=\"UsersFiles\"");

            WriteLiteral(">\r\n            <span>");

            
            #line 71 "..\..\Views\Version\_NewVersion.cshtml"
             Write(JalmeZo.Web.EDMS.Views.Version.Resource.NewVersionUsersGroupBox);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n            <table");

            WriteLiteral(" class=\"UsersFilesTable\"");

            WriteLiteral(">\r\n                <tbody>\r\n                    <tr>\r\n                    " +
"    <td>\r\n");

            
            #line 76 "..\..\Views\Version\_NewVersion.cshtml"
                              Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml",
                                                    Model.UsersAttachmentsObjectContainerSettings);

            
            #line default
            #line hidden
            WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                </t" +
"body>\r\n            </table>\r\n        </div>\r\n    </div>\r\n    <div");

            WriteLiteral(" class=\"RoutePointPreviewContainer\"");

            WriteLiteral(">\r\n        <span>");

            
            #line 84 "..\..\Views\Version\_NewVersion.cshtml"
         Write(JalmeZo.Web.EDMS.Views.Version.Resource.NewVersionPreviewGroupBox);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n        <table");

            WriteLiteral(" class=\"RoutePointPreviewContainerTable\"");

            WriteLiteral(">\r\n            <tbody>\r\n                <tr>\r\n                    <td>\r\n   " +
"                     <div");

            WriteLiteral(" class=\"RoutePointPreview\"");

            WriteLiteral(">\r\n                            <div");

            WriteLiteral(" class=\"PreviewInformation\"");

            WriteLiteral(">\r\n                                <table>\r\n                                   " +
" <tbody>\r\n                                        <tr>\r\n                                 " +
"           <td>\r\n                                                <img");

            WriteAttribute("src", Tuple.Create(" src=\"", 3684), Tuple.Create("\"", 3776)
            
            #line 101 "..\..\Views\Version\_NewVersion.cshtml"
, Tuple.Create(Tuple.Create("", 3690), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.Information_48.png")
            
            #line default
            #line hidden
            , 3690), false)
);

            WriteLiteral(" />\r\n                                            </td>\r\n                          " +
"                  <td>\r\n                                                <span>");

            
            #line 105 "..\..\Views\Version\_NewVersion.cshtml"
                                                 Write(JalmeZo.Web.EDMS.Views.Version.Resource.SelectFileToPreview);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n                                            </td>\r\n                " +
"                        </tr>\r\n                                    </tbody>\r\n       " +
"                         </table>\r\n                            </div>\r\n              " +
"          </div>\r\n                    </td>\r\n                </tr>\r\n           " +
" </tbody>\r\n        </table>\r\n    </div>\r\n</div>\r\n\r\n<script");

            WriteLiteral(" type=\"text/javascript\"");

            WriteLiteral(">\r\n\r\n    $(function() {\r\n        var firstRow = $(\"#");

            
            #line 122 "..\..\Views\Version\_NewVersion.cshtml"
                     Write(Model.UsersAttachmentsObjectContainerSettings.MainDivID);

            
            #line default
            #line hidden
            WriteLiteral("\").find(\'tbody tr:first\');\r\n        if (firstRow && firstRow.length != 0) {\r\n " +
"           firstRow.click();\r\n        }\r\n    });\r\n\r\n    function showRoutePointByAtt" +
"ach(attachmnetOID) {\r\n        $.ajax({\r\n            type: \"POST\",\r\n            ur" +
"l: getBaseURL() + \'Version/GetRoutePointByAttach\',\r\n            dataType: \"json\",\r\n" +
"            data: $.postify({ attachmnetOID: attachmnetOID }),\r\n            succe" +
"ss: function (data, textStatus) {\r\n\r\n                var objectOID = data.result");
            WriteLiteral(";\r\n\r\n                var stateUrl = getBaseURL() + \'ObjectForm/ShowPartial\';\r\n\r\n" +
"                var $container = $(\'.RoutePointPreview\');\r\n\r\n" +
"                $(\'.PreviewInformation\').hide();\r\n\r\n" +
"                showReloader2($container, false);\r\n\r\n" +
"                $.ajax({\r\n" +
"                    type: \"get\",\r\n" +
"                    url: stateUrl,\r\n" +
"                    data: { id: objectOID, is_mobile: is_mobile_device(), showLinkedDocument : false },\r\n" +
"                    success: function (getData) {\r\n" +
"                        showPartial(getData, $container, false);\r\n" +
"                    },\r\n" +
"                    error: function (xhr, ajaxOptions, thrownError) {\r\n" +
"                        showErrorData($container, xhr.responseText, \"\");\r\n" +
"                    }\r\n" +
"                });\r\n" +
"            }\r\n" +
"        });\r\n" +
"    }\r\n" +
"</script>\r\n\r\n\r\n");

            Model.Dispose();
        }
    }
}
#pragma warning restore 1591
