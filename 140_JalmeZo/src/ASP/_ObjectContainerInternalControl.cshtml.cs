namespace ASP
{
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Net;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Routing;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Microsoft.CSharp.RuntimeBinder;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml")]
    public class _Views_ObjectContainer__ObjectContainerInternalControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer__ObjectContainerInternalControl_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 2 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
  
    var webClientSettings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("\n");

            
            #line 10 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
  
    if (!Model.HideMainConatianer)
    {
        if (Model.ContainerWidth != 0)
        {
            var divWidth = Model.ContainerWidth + "px";
            
            #line default
            #line hidden
            
            #line 14 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
      Write(Html.Raw("<div id='" + @Model.MainDivID + "' class='ObjectContainer' style='width:" + @divWidth + ";'>"));
            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
        }
        else
        {
            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
      Write(Html.Raw("<div id='" + @Model.MainDivID + "' class='ObjectContainer'>"));
            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
        }
    }

            
            #line default
            #line hidden
WriteLiteral("<script type=\"text/javascript\">\n\n\tvar ");

            
            #line 24 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
     Write(Html.Raw(Model.ModelInJSID));

            
            #line default
            #line hidden
WriteLiteral(" = ");

            
            #line 24 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                  Write(Html.Raw(Model.ToJson()));

            
            #line default
            #line hidden
WriteLiteral(";\n\n\tvar ");

            
            #line 26 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
     Write(Html.Raw(Model.SelectesOIDs));

            
            #line default
            #line hidden
WriteLiteral(" = ");

            
            #line 26 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                   Write(Html.Raw(string.IsNullOrWhiteSpace(Model.CheckedOIDs) ? "new Array();" : Model.CheckedOIDs.FromSplitStringToOIDs().ToJSArrayString()));

            
            #line default
            #line hidden
WriteLiteral(";\n\n</script>\n\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 992), Tuple.Create("\"", 1030)
, Tuple.Create(Tuple.Create("", 997), Tuple.Create<System.Object, System.Int32>(Model.MainDivInternalContainerID, 997), false)
);

WriteLiteral(" class=\"ObjectContainerInternal notify-container-item notify-item\"");

WriteLiteral(" data-notify-oid=\"");

            
            #line 29 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                                                  Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-notify-tag=\"");

            
            #line 29 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                                                                                    Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n\t\n\t");

            
            #line 30 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
Write(Html.Hidden(Model.MainDivID + "ModelInJSName", Model.ModelInJSID, new { @class = "ModelInJSName" }));

            
            #line default
            #line hidden
WriteLiteral("\n\n\t<div");

WriteLiteral(" class=\"SelectesOIDsInfo\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" data-selectesOIDs=\"");

            
            #line 33 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                                            Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("></div>\n\n");

            
            #line 35 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    
    if (Model.ShowSearchPanel)
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1410), Tuple.Create("\"", 1446)
, Tuple.Create(Tuple.Create("", 1415), Tuple.Create<System.Object, System.Int32>(Model.MainDivID, 1415), false)
, Tuple.Create(Tuple.Create("", 1433), Tuple.Create("-search-panel", 1433), true)
);

WriteLiteral(">\n");

            
            #line 38 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
       Html.RenderPartial("~/Views/ObjectContainer/SearchPanel.cshtml", Model); 
            
            #line default
            #line hidden
WriteLiteral("\n\t\t\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\n\t\t</div>\r\n");

            
            #line 41 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    }
    else
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1596), Tuple.Create("\"", 1632)
, Tuple.Create(Tuple.Create("", 1601), Tuple.Create<System.Object, System.Int32>(Model.MainDivID, 1601), false)
, Tuple.Create(Tuple.Create("", 1619), Tuple.Create("-search-panel", 1619), true)
);

WriteLiteral("></div>\r\n");

            
            #line 45 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 47 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
var defaultColumnSettings = Model.DefaultColumnSettings;

            
            #line default
            #line hidden
WriteLiteral("\n\t\n");

            
            #line 49 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
if (Model.ShowHeader)
{

            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1745), Tuple.Create("\"", 1765)
, Tuple.Create(Tuple.Create("", 1750), Tuple.Create<System.Object, System.Int32>(Model.HeaderID, 1750), false)
);

WriteLiteral(" class=\"ObjectContainer-Header\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"ObjectContainer-Header-Title\"");

WriteLiteral(">\r\n");

            
            #line 54 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
           
                    if (defaultColumnSettings != null)
                    {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t<div");

WriteAttribute("title", Tuple.Create(" title=\"", 1903), Tuple.Create("\"", 1945)
, Tuple.Create(Tuple.Create("", 1911), Tuple.Create<System.Object, System.Int32>(defaultColumnSettings.DisplayName, 1911), false)
);

WriteLiteral(">");

            
            #line 56 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                       Write(defaultColumnSettings.DisplayName);

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            #line 57 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                    }
                
            
            #line default
            #line hidden
WriteLiteral("\t\t\t</div>\n\t\t</div>\r\n");

            
            #line 60 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 62 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
var columnsWidth = 0;

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 63 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
if (defaultColumnSettings != null)
{
    columnsWidth = defaultColumnSettings.ColumnsWidth;
}

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 66 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
if (Model.IsMobile)
{
    columnsWidth = 0;
}

            
            #line default
            #line hidden
WriteLiteral("\r\n\t<table");

WriteAttribute("style", Tuple.Create(" style=\"", 2198), Tuple.Create("\"", 2250)
, Tuple.Create(Tuple.Create("", 2206), Tuple.Create("width:", 2206), true)
, Tuple.Create(Tuple.Create("", 2212), Tuple.Create<System.Object, System.Int32>(columnsWidth == 0 ? "100%" : columnsWidth + "px", 2212), false)
, Tuple.Create(Tuple.Create("", 2249), Tuple.Create(";", 2249), true)
);

WriteLiteral(">\r\n\n");

            
            #line 71 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
       if (defaultColumnSettings != null && !Model.IsMobile)
       { 
       
            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
  Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerHeader.cshtml", new JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHeaderSettings {
      ObjectContainerSettings = Model,
      ObjectContainerColumnSettings = defaultColumnSettings
  }); 
            
            #line default
            #line hidden
            
            #line 76 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"

       }
			
            
            #line default
            #line hidden
WriteLiteral("\n\t\t<tbody");

WriteAttribute("id", Tuple.Create(" id=\"", 2538), Tuple.Create("\"", 2562)
, Tuple.Create(Tuple.Create("", 2543), Tuple.Create<System.Object, System.Int32>(@Model.ObjectListID, 2543), false)
);

WriteLiteral(" class=\"ObjectContainer-ObjectList\"");

WriteLiteral(">\n");

            
            #line 79 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/ObjectList.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("\n\t\t</tbody>\n\n\t</table>\n\n\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 2716), Tuple.Create("\"", 2736)
, Tuple.Create(Tuple.Create("", 2721), Tuple.Create<System.Object, System.Int32>(@Model.FooterID, 2721), false)
);

WriteLiteral(" class=\"ObjectContainer-Footer\"");

WriteLiteral(" style=\"position:relative; width:100%;\"");

WriteLiteral("><ul");

WriteAttribute("id", Tuple.Create(" id=\"", 2811), Tuple.Create("\"", 2835)
, Tuple.Create(Tuple.Create("", 2816), Tuple.Create<System.Object, System.Int32>(@Model.NavigationID, 2816), false)
);

WriteLiteral(" class=\"ObjectContainer-Navigation\"");

WriteLiteral("></ul></div>\r\n\n");

            
            #line 87 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    if (!Model.DontOpenObjects)
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t<style");

WriteLiteral(" type=\"text/css\"");

WriteLiteral(">\n\n\t\t\t[id='");

            
            #line 91 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
            Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("'] tbody tr:hover\n\t\t\t{\n\t\t\t\tcolor: rgb(242, 109, 0);\r\n\t\t\t\tcursor:pointer;\r\n\t\t\t" +
"}\n\n\t\t</style>\n");

WriteLiteral("\t\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\r\n\t\t\t//var stateUrl = \'");

            
            #line 106 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                    Write(Url.Action("ShowPartial", "ObjectForm"));

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\t\t\t//var containerID = \'#objectContainer\';\r\n\t\t\t//var itemID = \"objectContaine" +
"r\";\n\n\t\t\t//history.replaceState({ oid: \'");

            
            #line 109 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                     Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', url:stateUrl, containerID:containerID, itemID:itemID }, \'\');\n\n\t\t\t$(\'#");

            
            #line 111 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
          Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("').on('click', 'tbody tr', function (event) {\n" +
"\t\t\t\t//event.stopPropagation();\n\n" +
"\t\t\t\tvar $row = $(this);\n\n" +
"\t\t\t\tif($row.hasClass('DontOpen') || $row.find('span .DontOpen').length == 1)\n" +
"\t\t\t\t\treturn;\n\n" +
"\t\t\t\tvar oid = $row.data(\"oid\");\n" +
"\t\t\t\tvar dontShowLinkedDocument = $row.data(\"dontshowlinkeddocument\");\n" +
"\t\t\t\tvar showLinkedDocument = true;\n" +
"\t\t\t\tif(dontShowLinkedDocument)\n" +
"\t\t\t\t\tshowLinkedDocument = false;\n\n" +
"\t\t\t\tvar readed = $row.data(\"readed\");\n" +
"\t\t\t\tvar openfunction = $row.data(\"openfunction\");\n" +
"\t\t\t\tvar showDocumentInNewWindow = ");

            
            #line 126 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                        Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\n\n\t\t\t\tvar currentPageIndex = $(\'#");

            
            #line 128 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                    Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral(" .CurrentPageIndexItem\').data();\n\n\t\t\t\tvar $objectContainer = $row.parents(\'.O" +
"bjectFormsContainer:first\');\n\n\t\t\t\tshowDocumentInNewWindow = !(!showDocumentInNewWind" +
"ow && $objectContainer.length != 0 && !");

            
            #line 133 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                   Write(Model.OpenOnlyInNewTab.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(");\n\n\t\t\t\tvar objectFormEditManager = $.objectFormViewerHelper({\r\n" +
"\t\t\t\t\t$Control: $row,\r\n" +
"\t\t\t\t\tshowDocumentInNewWindow: showDocumentInNewWindow,\r\n" +
"\t\t\t\t\tshowInObjectForm: showDocumentInNewWindow,\r\n" +
"\t\t\t\t\tsavePushState: !");

            
            #line 138 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                               Write(Model.DontPushState.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n" +
"\t\t\t\t\tcontainerID: '#objectContainer',\r\n" +
"\t\t\t\t\titemID: \"objectContainer\",\r\n" +
"\t\t\t\t\topenFunction: openfunction,\r\n" +
"\t\t\t\t\tobjectOID: oid,\r\n" +
"\t\t\t\t\tshowInDialog: $objectContainer.length == 0,\r\n" +
"\t\t\t\t\tshowLinkedDocument: showLinkedDocument,\r\n" +
"\t\t\t\t\tprefix: '");

            
            #line 144 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                      Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n\t\t\t\t});\n\n\t\t\t\tobjectFormEditManager.showObject();\n\n\t\t\t\tif (!readed) {\n\t" +
"\t\t\t\tsetReadingFlags(oid, true);\r\n\t\t\t\t}\n\t\t\t});\n\t\t</script>\r\n");

            
            #line 152 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\n\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n");

            
            #line 155 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
var autoUpdateContainerName = "autoUpdateContainer" + HashCodeHelper.GetStringHashCode(@Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 156 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
var clearTimersCall = "clearTimers" + HashCodeHelper.GetStringHashCode(@Model.MainDivInternalContainerID) + "()";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\t\t$(function () {\r\n\t\t\t/*for (var existTimer in timers) {\r\n\t\t\t\tclearTimeout(tim" +
"ers[existTimer]);\r\n\t\t\t}*/\r\n\r\n");

WriteLiteral("\t\t\t");

            
            #line 162 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
   Write(Html.Raw(clearTimersCall + ";"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\t\t\t//timers = [];\r\n");

            
            #line 164 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
 if(!Model.DisableAutoUpdateGrid)
 {
   Write(Html.Raw("objectContianerSubscribe('" + @Model.ObjectOID + "', '" + Model.Tag + "');")); 
 }

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\tvar $table = $(\'#");

            
            #line 167 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
             Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\').find(\'table\');\r\n\r\n\t\t\t$table.on(\"afterUpdateObjectContainer\", function () {\r\n\t\t\t" +
"\t_RefreshCheckBoxByOID($table, ");

            
            #line 169 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                      Write(Html.Raw(Model.SelectesOIDs));

            
            #line default
            #line hidden
WriteLiteral(");\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t\tfunction ");

            
            #line 172 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
               Write(Html.Raw(clearTimersCall));

            
            #line default
            #line hidden
WriteLiteral(" {\r\n\t\t\tif(timers == null)\r\n\t\t\t\treturn;\r\n\r\n\t\t\tvar timer = timers[\'");

            
            #line 175 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                    Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("'];\r\n\t\t                                        \tif(timer!= null)\r\n\t\t                                        \t\tclearTimeout(timer);\r\n\t\t                                        }\r\n\r\n\t\tfunction ");

            
            #line 180 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
     Write(Html.Raw(autoUpdateContainerName + "(needReload)"));

            
            #line default
            #line hidden
WriteLiteral(" {\r\n\t\t\tif($(\'#");

            
            #line 181 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
              Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\').length == 0)\r\n\t\t\t\treturn ;\r\n\t\t\tif(needReload)\r\n\t\t\t\tReloadGrid2(\'");

            
            #line 183 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                        Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 183 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                              Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 183 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                       Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 183 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                                                                                                  Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("');\r\n\r\n\t\t                                                \tif(");

            
            #line 185 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
            Write(webClientSettings.GridReloadTimeout);

            
            #line default
            #line hidden
WriteLiteral(" > 0)\r\n\t\t\t{\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 187 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
   Write(Html.Raw(clearTimersCall + ";"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\t\t\t\tvar timer = setTimeout(function () {\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 190 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
   Write(Html.Raw(autoUpdateContainerName + "(true);"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t}\r\n\t\t\t\t, 1000 * ");

            
            #line 192 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                     Write(webClientSettings.GridReloadTimeout);

            
            #line default
            #line hidden
WriteLiteral("/*milliseconds*/);\r\n\r\n\t\t\t\ttimers[\'");

            
            #line 194 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                   Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\'] = timer;\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\tsubscribeContainerEvent(\'#");

            
            #line 197 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
                         Write(Model.MainDivInternalContainerID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n\t</script>\r\n</div>\r\n\r\n");

            
            #line 201 "..\..\Views\ObjectContainer\_ObjectContainerInternalControl.cshtml"
if (!Model.HideMainConatianer)
{
  Write(Html.Raw("</div>")); 
}

            
            #line default
            #line hidden
        }
    }
}
