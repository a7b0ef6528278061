#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons
{
    #line hidden
    using System.Net;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml")]
    public class _Page_Views_ObjectContainer_Buttons__ViewSettingsButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_ObjectContainer_Buttons__ViewSettingsButton_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 5 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
  
	var session = ViewBag.JalmeZoSession;
	Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings settings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings;

	bool showDocumentInNewWindow = settings.ShowDocumentInNewWindow;
	string friendlyNameButton = Model.MainDivID + "viewSettingsButton";
	string mainButtonID = friendlyNameButton + "viewSettingsButton";
	string createButtonID = friendlyNameButton + "-Create";
    string deleteButtonID = friendlyNameButton + "-Delete";

            
            #line default
            #line hidden
WriteLiteral("\n<div id=\"");

            
            #line 13 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
   Write(mainButtonID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\"  class=\"btn-group\" title=\"");

            
            #line 13 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                                                                      Write(Resource.ViewSettingsButton);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t<button id=\"");

            
            #line 14 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
   Write(mainButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\">\r\n\t\t<img src=\"");

            
            #line 15 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
        Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.viewEdit_16x16.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 15 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                                                                                                                    Write(Resource.ViewSettingsButton);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;\r\n\t</button>\n\t<button type=\"button\" class=\"btn btn-default dropdown-toggle\" data-toggle=\"dropdown\">\r\n\t\t<span class=\"caret\"></span>\r\n\t</button>\r\n\t<ul class=\"dropdown-menu\" role=\"menu\">\r\n\t\t<li class=\"divider\"></li>\r\n\t\t<li><a href=\"#\" id=\"");

            
            #line 22 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                       Write(friendlyNameButton);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t\t<img src=\"");

            
            #line 23 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.viewEdit_16x16.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 23 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                                                                                                                        Write(Resource.ViewSettingsButton);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t\t\t");

            
            #line 24 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
               Write(Resource.ViewSettingsButton);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</a></li>\r\n\t\t<li><a href=\"#\" id=\"");

            
            #line 26 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                       Write(createButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" >\r\n\t\t\t\t<img src=\"");

            
            #line 27 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.createView_16x16.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 27 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                                                                                                                   Write(Resource.CreateNewViewText);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t\t\t");

            
            #line 28 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
               Write(Resource.CreateNewViewText);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</a></li>\r\n\t\t<li><a href=\"#\" id=\"");

            
            #line 30 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                       Write(deleteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\" >\r\n\t\t\t\t<img src=\"");

            
            #line 31 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 31 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                                                                                                               Write(Resource.DeleteActiveViewText);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t\t\t");

            
            #line 32 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
               Write(Resource.DeleteActiveViewText);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</a></li>\r\n\t</ul>\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\t$.viewButtonManager({\r\n\t\t\tshowDocumentInNewWindow: ");

            
            #line 42 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                                Write(showDocumentInNewWindow.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tmainViewSettingsButtonID: \'");

            
            #line 43 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                                 Write(mainButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tviewSettingsButtonID: \'");

            
            #line 44 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                              Write(friendlyNameButton);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tcreateViewButtonID: \'");

            
            #line 45 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                              Write(createButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tdeleteViewButtonID:\'");

            
            #line 46 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                             Write(deleteButtonID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tviewsData: ");

            
            #line 47 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
          Write(Html.Raw(Model.ViewsData));

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tnotSelectedImageUrl: \'");

            
            #line 48 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
              Write(Url.Content("~/Content/images/empty.png"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tselectedImageUrl: \'");

            
            #line 49 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
            Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.button_ok.png"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tobjectContainerID : \'");

            
            #line 50 "..\..\Views\ObjectContainer\Buttons\_ViewSettingsButton.cshtml"
                          Write(Model.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\'\r\n\t\t});\r\n\r\n\t});\r\n\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
