// Not in the first commit: the signatures' container (DigitalSignatureController.DigitalSignatureContainerControl) names this row
// view and no file held it. A signature's row: its selection box (the extract button takes the selected signatures) and one cell
// per column, as 074's _ResultOfApprovalContainerRow.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using DS;
    using JalmeZo.Web.ObjectContainer.Extenders;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/_DigitalSignatureContainerRow.cshtml")]
    public class _Views_DigitalSignature__DigitalSignatureContainerRow_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerRowSettings>
    {
        public override void Execute()
        {
            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder objectHolder = Model.ObjectHolder;
            WriteLiteral("<tr data-oid=\"");
            Write(objectHolder.Id.ToStringRepresentation());
            WriteLiteral("\" data-index=\"");
            Write(Model.Index);
            WriteLiteral("\">\n");
            Write(Html.ObjectContainerSelectRowInput(Model.ObjectContainerSettings, objectHolder));
            foreach (ColumnInfo columnInfo in ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings))
                Write(Html.ObjectContainerCellControl(columnInfo, objectHolder));
            WriteLiteral("</tr>");
        }
    }
}
