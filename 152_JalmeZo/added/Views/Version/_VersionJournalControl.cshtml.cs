// Not in the first commit: EDMSController.VersionJournalControl returns this view and no file held it. The document's version
// journal (VersionJournalContainerPartialContainerInfo): its toolbar, the container's Refresh, and the journal's list, as the
// module's other containers draw them.
namespace ASP
{
    using System.Web.Mvc.Html;
    using JalmeZo.Web.Models;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Version/_VersionJournalControl.cshtml")]
    public class _Views_Version__VersionJournalControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
            if (Model.RenderMode != RenderMode.BodyOnly)
            {
                if (Model.ShowButtons)
                    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", Model);
                if (Model.RenderMode == RenderMode.ToolbarOnly)
                    return;
                WriteLiteral("\t<div style=\"clear: both;\"></div>\n");
            }
            Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);
        }
    }
}
