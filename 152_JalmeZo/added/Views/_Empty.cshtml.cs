// Not in the first commit: BaseDocumentInfo (the registration form of every registrable document's card) names this view and no file
// held it. It draws nothing: the form only attaches the registration's controller to the card.
namespace ASP
{
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_Empty.cshtml")]
    public class _Views__Empty_cshtml : System.Web.Mvc.WebViewPage
    {
        public override void Execute()
        {
        }
    }
}
