// Not in the first commit: MultisideRecordPartialFormInfo.URL names this view (the card of a multiside document's record,
// in place of the document card) and no file held it. The record's fields of MultisideRecordControlHelper: the correspondent
// (posted as the record's "Correspondent", which MultisideRecordPartialObjectController.BeforeSave reads), the parallel
// signing flag (disabled once the mailing has other records), the order the controller proposes or keeps (read-only) and the
// hidden IsParallelDisabled value; rows as _VchasnoSendingRecordControl draws them.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.DocumentCard.Helpers;
    using JalmeZo.Web.SimpleControls.Helpers;
    using JalmeZo.Web.Vchasno.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_VchasnoMultisideRecordControl.cshtml")]
    public class _Views__VchasnoMultisideRecordControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            var multisideRecordControlHelper = new JalmeZo.Web.Vchasno.Models.MultisideRecordControlHelper(Model);
            WriteLiteral("\n<div class=\"MultisideRecordFormContainer\">\n");
            DocumentCardRowlHelper.DocumentCardRowControl(Html, multisideRecordControlHelper.CorrespondentFieldSettings, Resource.CorrespondentText);
            DocumentCardRowlHelper.DocumentCardRowControl(Html, multisideRecordControlHelper.IsParallelSettings, Resource.ParallelSignatureText);
            DocumentCardRowlHelper.DocumentCardRowControl(Html, multisideRecordControlHelper.OrderSettings, Resource.OrderText);
            Html.SimpleControl(multisideRecordControlHelper.IsParallelHiddenSettings);
            WriteLiteral("</div>\n");
        }
    }
}
