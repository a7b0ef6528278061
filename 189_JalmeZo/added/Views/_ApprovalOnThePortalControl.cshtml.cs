// Not in the first commit: PortalController.ApprovalOnThePortalControl returns this view (ApprovalOnThePortalPartialFormInfo names
// it) and no file held it. The tab "Approval on the portal" of a document: the send, send-signatures and reject buttons
// (_PortalSendDocumentButton, _PortalSendDigitalSignatureDocumentButton, _PortalRejectDocumentButton) over the object container of
// the document's send records, as 169's _VchasnoDocumentOutgoingControl.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using JalmeZo.Web.Models;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_ApprovalOnThePortalControl.cshtml")]
    public class _Views__ApprovalOnThePortalControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
            if (Model.RenderMode != RenderMode.BodyOnly)
            {
                Html.RenderPartial("~/Views/_PortalSendDocumentButton.cshtml", Model);
                Html.RenderPartial("~/Views/_PortalSendDigitalSignatureDocumentButton.cshtml", Model);
                Html.RenderPartial("~/Views/_PortalRejectDocumentButton.cshtml", Model);
                if (Model.RenderMode == RenderMode.ToolbarOnly)
                    return;
                WriteLiteral("\t<div style=\"clear: both;\"></div>\n");
            }
            Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);
        }
    }
}
