// Not in the first commit: PortalController.CreateDialogReject returns this view and no file held it. The page of the reject dialog
// (_PortalRejectDocumentButton): the reason, whose ".portal-rejection-comment textarea" the button sends as rejectText to
// RejectDocument, as 169's _VchasnoInputRejectText.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.Portal.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_PortalInputRejectText.cshtml")]
    public class _Views_Dialog__PortalInputRejectText_cshtml : System.Web.Mvc.WebViewPage
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"RejectDocumentFormContainer\">\n\t<label style=\"font-weight: 200;font-size: 15pt;\">");
            Write(Resource.RejectDocumentText);
            WriteLiteral("</label>\n\t<p>");
            Write(Resource.RejectInfoText);
            WriteLiteral("</p>\n\t<div class=\"form-group portal-rejection-comment\">\n\t\t<label>");
            Write(Resource.RejectionCommentText);
            WriteLiteral("</label>\n\t\t<textarea class=\"form-control\" rows=\"5\"></textarea>\n\t</div>\n</div>\n");
        }
    }
}
