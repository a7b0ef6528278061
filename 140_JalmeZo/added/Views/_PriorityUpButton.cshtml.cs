// Written for this build: the view "~/Views/ObjectContainer/Buttons/_PriorityUpButton.cshtml" that 137's signature and account views render and no part holds
// (the module's buttons of this kind are a button with its tooltip; what a click does stands in the module's scripts, Scripts.ObjectContainer.js).
namespace ASP
{
    using System;
    using System.Web.Mvc;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_PriorityUpButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__PriorityUpButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
            if (Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly)
            {
                return;
            }

            string id = Model.MainDivID + "-ButtonPriorityUp";
            WriteLiteral("<div class=\"btn-container\" id=\"");
            Write(id + "-group");
            WriteLiteral("\">\r\n\t<button id=\"");
            Write(id);
            WriteLiteral("\" class=\"btn btn-default\" title=\"");
            Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Up);
            WriteLiteral("\">");
            Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Up);
            WriteLiteral("</button>\r\n</div>\r\n<script type=\"text/javascript\">\r\n\t$(\"#");
            Write(id);
            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");
            Write(id + "-group");
            WriteLiteral("'});\r\n</script>\r\n");
        }
    }
}
