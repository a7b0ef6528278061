// Written for this build: the view "~/Views/ObjectContainer/Buttons/_NotificationButton.cshtml" that 140's ObjectContainerControl renders and no part holds
// (the module's buttons of this kind are a button with its tooltip; what a click does stands in the module's scripts, Scripts.ObjectContainer.js).
namespace ASP
{
    using System;
    using System.Web.Mvc;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_NotificationButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__NotificationButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
            string id = Model.MainDivID + "-ButtonNotification";
            WriteLiteral("<div class=\"btn-container\" id=\"");
            Write(id + "-group");
            WriteLiteral("\">\r\n\t<button id=\"");
            Write(id);
            WriteLiteral("\" class=\"btn btn-default\" title=\"");
            Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Notification);
            WriteLiteral("\">");
            Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Notification);
            WriteLiteral("</button>\r\n</div>\r\n<script type=\"text/javascript\">\r\n\t$(\"#");
            Write(id);
            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");
            Write(id + "-group");
            WriteLiteral("'});\r\n</script>\r\n");
        }
    }
}
