namespace JalmeZo.Web.Mail.Views.Contact {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Dravodor.JalmeZo.ApplicationServer.BusinessObjects;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.BussinessObjects;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Filter;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Key;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Objects;
    using Dravodor.JalmeZo.ApplicationServer.Services;
    using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces;
    using Dravodor.JalmeZo.MailTransport;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Interfaces;
    using Dravodor.JalmeZo.ObjectModel.Interfaces.Informations;
    using Dravodor.JalmeZo.Persist.StructurePersist.Impl;
    using JalmeZo.Web.DocumentCard.Interfaces.Models;
    using JalmeZo.Web.Interfaces.Models;
    using JalmeZo.Web.Interfaces.Models.DocumentCard;
    using JalmeZo.Web.Interfaces.Models.MainWindow;
    using JalmeZo.Web.Interfaces.Models.Tree;
    using JalmeZo.Web.Interfaces.Models.Display;
    using JalmeZo.Web.Interfaces.Models.Shared;
    using JalmeZo.Web.Interfaces.Models.Toolbar;
    using JalmeZo.Web.Mail.Models.Inbox;
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    using JalmeZo.Web.MailControls.Controls;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.SimpleControls.Interfaces.Models;
    using Dravodor.TemplateLibrary;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/_ContactContainerControl.cshtml")]
    public class _Page_Views_Contact__ContactContainerControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings> {
public System.Web.WebPages.HelperResult _RenderToolBar() {
    return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
if(ViewBag.IsCurrentUserGuest is bool && ViewBag.IsCurrentUserGuest) {
	
}
else {
 Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact.Buttons._" +
"CreateButton.cshtml", Model); 
 Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact.Buttons._" +
"ImportButton.cshtml", Model); 
 Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Vi" +
"ews.ObjectContainer.Buttons._MoveButton.cshtml", Model); 
 Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Vi" +
"ews.ObjectContainer.Buttons._DeleteButton.cshtml", Model); 
}
 Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Vi" +
"ews.ObjectContainer.Buttons._RefreshButton.cshtml", Model); 
 Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Vi" +
"ews.ObjectContainer.Buttons._FindButton.cshtml", Model); 

if(ViewBag.IsCurrentUserGuest is bool && ViewBag.IsCurrentUserGuest) {
	
}
else {
 Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact.Buttons._" +
"SendOnContact.cshtml", Model); 
 Html.RenderPartial("~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml", Model); 
}
	});
}

        #line hidden
        
        public _Page_Views_Contact__ContactContainerControl_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\n");

WriteLiteral("\n\n");


    
    #line 7 "..\..\Views\Contact\_ContactContainerControl.cshtml"
     if (Model.RenderMode == RenderMode.ToolBar) 
    {

        
        #line default
        #line hidden
        
        #line 9 "..\..\Views\Contact\_ContactContainerControl.cshtml"
             Write(_RenderToolBar());

        
        #line default
        #line hidden
        
        #line 10 "..\..\Views\Contact\_ContactContainerControl.cshtml"
                                   
        return;
    }

    
    #line default
    #line hidden
WriteLiteral("\n");

    
    #line 15 "..\..\Views\Contact\_ContactContainerControl.cshtml"
if (Model.RenderMode != RenderMode.PopupWindow)
{

    
    #line default
    #line hidden
WriteLiteral("\t<div id=\"toolbar\" class=\"toolbar\">\n\t\t");

    
    #line 17 "..\..\Views\Contact\_ContactContainerControl.cshtml"
    Write(_RenderToolBar());

    
    #line default
    #line hidden
WriteLiteral("\n\t</div>\n");

WriteLiteral("\t<div style=\"clear: both;\"></div>\r\n");

    
    #line 20 "..\..\Views\Contact\_ContactContainerControl.cshtml"
}

    
    #line default
    #line hidden
WriteLiteral("\n");

    
    #line 21 "..\..\Views\Contact\_ContactContainerControl.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);

    
    #line default
    #line hidden
}
}
}
namespace JalmeZo.Web.Mail.Views.InboundMessage.Buttons {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Dravodor.JalmeZo.ApplicationServer.BusinessObjects;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.BussinessObjects;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Filter;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Key;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Objects;
    using Dravodor.JalmeZo.ApplicationServer.Services;
    using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces;
    using Dravodor.JalmeZo.MailTransport;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Interfaces;
    using Dravodor.JalmeZo.ObjectModel.Interfaces.Informations;
    using Dravodor.JalmeZo.Persist.StructurePersist.Impl;
    using JalmeZo.Web.DocumentCard.Interfaces.Models;
    using JalmeZo.Web.Interfaces.Models;
    using JalmeZo.Web.Interfaces.Models.DocumentCard;
    using JalmeZo.Web.Interfaces.Models.MainWindow;
    using JalmeZo.Web.Interfaces.Models.Tree;
    using JalmeZo.Web.Interfaces.Models.Display;
    using JalmeZo.Web.Interfaces.Models.Shared;
    using JalmeZo.Web.Interfaces.Models.Toolbar;
    using JalmeZo.Web.Mail.Models.Inbox;
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    using JalmeZo.Web.MailControls.Controls;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.SimpleControls.Interfaces.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/InboundMessage/Buttons/_ReplayAllButton.cshtml")]
    public class _Page_Views_InboundMessage_Buttons__ReplayAllButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_InboundMessage_Buttons__ReplayAllButton_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\n");


    
    #line 7 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
 if (Model.EditMode != EditMode.View)
{
	return;
}

    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
   
	string buttonIdName = "replayAll-button";
	var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;

    
    #line default
    #line hidden
WriteLiteral("\n<button id=\"");

    
    #line 14 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
   Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\" class=\"btn btn-default\" type=\"button\" title=\"");

    
    #line 14 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                                                                                     Write(Resource.ReplyAll);

    
    #line default
    #line hidden
WriteLiteral("\">\r\n\t<img src=\"");

    
    #line 15 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
       Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailReplyToAll.png"));

    
    #line default
    #line hidden
WriteLiteral("\" alt=\"");

    
    #line 15 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                                                                                               Write(Resource.ReplyAll);

    
    #line default
    #line hidden
WriteLiteral("\" /> &nbsp; \n\t");

    
    #line 16 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
Write(Resource.ReplyAll);

    
    #line default
    #line hidden
WriteLiteral("\n</button>\n\t\n<script type=\"text/javascript\">\r\n\t$(function () {\r\n\t\t$(\"#");

    
    #line 20 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

    
    #line 20 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                                                                                       Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

    
    #line 21 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
          Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tmailReplayAll(\'");

    
    #line 23 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                       Write(Model.ObjectOID);

    
    #line default
    #line hidden
WriteLiteral("\', ");

    
    #line 23 "..\..\Views\InboundMessage\Buttons\_ReplayAllButton.cshtml"
                                          Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

    
    #line default
    #line hidden
WriteLiteral(", $(this));\r\n\t\t});\r\n\t});\n\n</script>");

        }
    }
}
namespace JalmeZo.Web.Mail.Views.InboundMessage.Buttons {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Dravodor.JalmeZo.ApplicationServer.BusinessObjects;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.BussinessObjects;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Filter;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Key;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Objects;
    using Dravodor.JalmeZo.ApplicationServer.Services;
    using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces;
    using Dravodor.JalmeZo.MailTransport;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Interfaces;
    using Dravodor.JalmeZo.ObjectModel.Interfaces.Informations;
    using Dravodor.JalmeZo.Persist.StructurePersist.Impl;
    using JalmeZo.Web.DocumentCard.Interfaces.Models;
    using JalmeZo.Web.Interfaces.Models;
    using JalmeZo.Web.Interfaces.Models.DocumentCard;
    using JalmeZo.Web.Interfaces.Models.MainWindow;
    using JalmeZo.Web.Interfaces.Models.Tree;
    using JalmeZo.Web.Interfaces.Models.Display;
    using JalmeZo.Web.Interfaces.Models.Shared;
    using JalmeZo.Web.Interfaces.Models.Toolbar;
    using JalmeZo.Web.Mail.Models.Inbox;
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    using JalmeZo.Web.MailControls.Controls;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.SimpleControls.Interfaces.Models;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/InboundMessage/Buttons/_ForwardButton.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_InboundMessage_Buttons__ForwardButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_InboundMessage_Buttons__ForwardButton_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {

    
    #line 7 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
 if (Model.EditMode != EditMode.View)
{
	return;
}

    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
   
	string buttonIdName = "forward-button";
	var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;

    
    #line default
    #line hidden
WriteLiteral("\n<button id=\"");

    
    #line 14 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
   Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\" class=\"btn btn-default\" type=\"button\" title=\"");

    
    #line 14 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                                                                                 Write(Resource.Forward);

    
    #line default
    #line hidden
WriteLiteral("\">\r\n\t<img src=\"");

    
    #line 15 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
       Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailForward.png"));

    
    #line default
    #line hidden
WriteLiteral("\" alt=\"");

    
    #line 15 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                                                                                           Write(Resource.Forward);

    
    #line default
    #line hidden
WriteLiteral("\" /> &nbsp; \n\t");

    
    #line 16 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
Write(Resource.Forward);

    
    #line default
    #line hidden
WriteLiteral("\n</button>\n\t\n<script type=\"text/javascript\">\r\n\t$(function () {\r\n\t\t$(\"#");

    
    #line 20 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

    
    #line 20 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                                                                                   Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

    
    #line 21 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
          Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tmailForward(\'");

    
    #line 23 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                      Write(Model.ObjectOID);

    
    #line default
    #line hidden
WriteLiteral("\', ");

    
    #line 23 "..\..\Views\InboundMessage\Buttons\_ForwardButton.cshtml"
                                         Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

    
    #line default
    #line hidden
WriteLiteral(", $(this));\r\n\t\t});\r\n\t});\n\n</script>");

        }
    }
}
namespace JalmeZo.Web.Mail.Views.InboundMessage.Buttons {
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using Dravodor.JalmeZo.ApplicationServer.BusinessObjects;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.BussinessObjects;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Filter;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Key;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Objects;
    using Dravodor.JalmeZo.ApplicationServer.Services;
    using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces;
    using Dravodor.JalmeZo.MailTransport;
    using Dravodor.JalmeZo.ObjectModel;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Interfaces;
    using Dravodor.JalmeZo.ObjectModel.Interfaces.Informations;
    using Dravodor.JalmeZo.Persist.StructurePersist.Impl;
    using JalmeZo.Web.DocumentCard.Interfaces.Models;
    using JalmeZo.Web.Interfaces.Models;
    using JalmeZo.Web.Interfaces.Models.DocumentCard;
    using JalmeZo.Web.Interfaces.Models.MainWindow;
    using JalmeZo.Web.Interfaces.Models.Tree;
    using JalmeZo.Web.Interfaces.Models.Display;
    using JalmeZo.Web.Interfaces.Models.Shared;
    using JalmeZo.Web.Interfaces.Models.Toolbar;
    using JalmeZo.Web.Mail.Models.Inbox;
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    using JalmeZo.Web.MailControls.Controls;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.SimpleControls.Interfaces.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/InboundMessage/Buttons/_ReplayButton.cshtml")]
    public class _Page_Views_InboundMessage_Buttons__ReplayButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Page_Views_InboundMessage_Buttons__ReplayButton_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {

    
    #line 7 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
 if (Model.EditMode != EditMode.View)
{
	return;
}

    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
   
	string buttonIdName = "replay-button";
	var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;

    
    #line default
    #line hidden
WriteLiteral("\n<button id=\"");

    
    #line 14 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
   Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\" class=\"btn btn-default\" type=\"button\" title=\"");

    
    #line 14 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                                                                                 Write(Resource.Reply);

    
    #line default
    #line hidden
WriteLiteral("\">\r\n\t<img src=\"");

    
    #line 15 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
       Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailReply.png"));

    
    #line default
    #line hidden
WriteLiteral("\" alt=\"");

    
    #line 15 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                                                                                           Write(Resource.Reply);

    
    #line default
    #line hidden
WriteLiteral("\" /> &nbsp; \n\t");

    
    #line 16 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
Write(Resource.Reply);

    
    #line default
    #line hidden
WriteLiteral("\n</button>\n\t\n<script type=\"text/javascript\">\r\n\t$(function () {\r\n\t\t$(\"#");

    
    #line 20 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

    
    #line 20 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                                                                                   Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

    
    #line 21 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
          Write(buttonIdName);

    
    #line default
    #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tmailReplay(\'");

    
    #line 23 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                    Write(Model.ObjectOID);

    
    #line default
    #line hidden
WriteLiteral("\', ");

    
    #line 23 "..\..\Views\InboundMessage\Buttons\_ReplayButton.cshtml"
                                      Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

    
    #line default
    #line hidden
WriteLiteral(", $(this));\r\n\t\t});\r\n\t});\n\n</script>");

        }
    }
}
