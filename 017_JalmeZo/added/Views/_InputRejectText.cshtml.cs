// Not in the first commit: EDIController.CreateDialogReject returns this view and no file held it. The page of the reject dialog
// (_EDIDocumentIncomingControl's reject button): the reason, whose ".rejection-comment textarea" the button sends as rejectText to
// GetDocumentXMLAndKVTBody and as rejectionCommentText to RejectDocument.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.EDI.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_InputRejectText.cshtml")]
    public class _Views_Dialog__InputRejectText_cshtml : System.Web.Mvc.WebViewPage
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"RejectDocumentFormContainer\">\n\t<label style=\"font-weight: 200;font-size: 15pt;\">");
            Write(Resource.RejectDocumentText);
            WriteLiteral("</label>\n\t<p>");
            Write(Resource.RejectInfoText);
            WriteLiteral("</p>\n\t<div class=\"form-group rejection-comment\">\n\t\t<label>");
            Write(Resource.RejectionCommentText);
            WriteLiteral("</label>\n\t\t<textarea class=\"form-control\" rows=\"5\"></textarea>\n\t</div>\n</div>\n");
        }
    }
}
