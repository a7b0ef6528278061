// Not in the first commit: VchasnoController.DocumentOutgoingControl returns this view (DocumentOutgoingPartialFormInfo.URL names it)
// and no file held it. The panel of an outgoing Vchasno document's send records: the send button (_VchasnoSendDocumentButton)
// over the object container of the records, as 017's _EDIDocumentOutgoingControl for the EDI send records.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using JalmeZo.Web.Models;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_VchasnoDocumentOutgoingControl.cshtml")]
    public class _Views__VchasnoDocumentOutgoingControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
            if (Model.RenderMode == RenderMode.ToolbarOnly)
            {
                Html.RenderPartial("~/Views/_VchasnoSendDocumentButton.cshtml", Model);
                return;
            }
            if (Model.RenderMode != RenderMode.BodyOnly)
            {
                Html.RenderPartial("~/Views/_VchasnoSendDocumentButton.cshtml", Model);
                WriteLiteral("\t<div style=\"clear: both;\"></div>\n");
            }
            Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);
        }
    }
}
