// Not in the first commit: VchasnoController.CreateDialogReject returns this view and no file held it. The page of the reject
// dialog (_VchasnoDocumentIncomingControl's and _VchasnoSendingRecordControl's reject buttons): the reason, whose
// ".rejection-comment textarea" the buttons send as rejectionCommentText to RejectDocument / RejectFromRecord.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.Vchasno.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_VchasnoInputRejectText.cshtml")]
    public class _Views_Dialog__VchasnoInputRejectText_cshtml : System.Web.Mvc.WebViewPage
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
