// Not in the first commit: ObjectForm's ShowControl view (a form alone in its page) takes this layout and no file held it. The
// page with the site's libraries and the modules' scripts and styles (the site's layout) and the view in it, nothing around it.
namespace ASP
{
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/_SimpleLayout.cshtml")]
    public class _Views_Shared__SimpleLayout_cshtml : System.Web.Mvc.WebViewPage
    {
        public override void Execute()
        {
            Layout = "~/Views/Shared/_Layout.cshtml";
            Write(RenderBody());
        }
    }
}
