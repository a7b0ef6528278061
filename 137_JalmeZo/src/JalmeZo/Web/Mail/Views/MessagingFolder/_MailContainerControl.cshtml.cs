namespace JalmeZo.Web.Mail.Views.MessagingFolder
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Mail.Controllers;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Controllers;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Security;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/_MailContainerControl.cshtml")]
    public class _Page_Views_MessagingFolder__MailContainerControl_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        
        public System.Web.WebPages.HelperResult _RenderToolBar() {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                Boolean isCurrentUserGuest = ViewBag.IsCurrentUserGuest is Boolean ? (Boolean)ViewBag.IsCurrentUserGuest : false;
                Boolean showSendButton = ViewBag.ShowSendButton is Boolean ? (Boolean)ViewBag.ShowSendButton : false;

                if(!isCurrentUserGuest) {
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_CreateButton.cshtml", Model);

                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_DeleteButton.cshtml", Model);
                }

                Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model);

                if (!isCurrentUserGuest)
                {
                    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_MoveButton.cshtml", Model);
                }

                Html.RenderPartial("~/Views/ObjectContainer/Buttons/_FindButton.cshtml", Model);

                if(!isCurrentUserGuest)
                {
                    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_MarkButton.cshtml", Model);
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReplyButton.cshtml", Model);
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReplyAllButton.cshtml", Model);
                    Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ForwardButton.cshtml", Model);
                    if(showSendButton) {
                        Html.RenderPartial("~/Views/MessagingFolder/Buttons/_ReceiveMailButton.cshtml", Model);
                    }

                    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_ViewSettingsButton.cshtml", Model);
                }
                
        
                } );
        }
        public _Page_Views_MessagingFolder__MailContainerControl_cshtml()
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

WriteLiteral("\n\n");

 if(Model.RenderMode == RenderMode.ToolBar) {

Write(_RenderToolBar());


} else {

WriteLiteral("\n");

 if(Model.RenderMode != RenderMode.List) {

Write(_RenderToolBar());


WriteLiteral("\t<div style=\"clear: both;\"></div>\r\n");


}

WriteLiteral("\n");

                     

Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);
                                                                   


}

        }
    }
}
