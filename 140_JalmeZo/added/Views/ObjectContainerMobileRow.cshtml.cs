// Written for this build: the row view "~/Views/ObjectContainer/ObjectContainerMobileRow.cshtml" that ObjectContainerHelper.RowPartialUrl names for a container shown on a mobile device
// (ObjectList renders one per object) and no part holds; a row like 137's _TrackingObjectContainerRow: one cell per column.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using DS;
    using JalmeZo.Web.ObjectContainer.Extenders;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/ObjectContainerMobileRow.cshtml")]
    public class _Views_ObjectContainer_ObjectContainerMobileRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings>
    {
        public override void Execute()
        {
            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder oh = Model.ObjectHolder;
            JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnInfo[] columnInfos = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings);
            WriteLiteral("\n<tr data-oid=\"");
            Write(oh.Id.ToStringRepresentation());
            WriteLiteral("\" data-index=\"");
            Write(Model.Index);
            WriteLiteral("\" class=\"ObjectContainer-ObjectPreview ObjectContainer-MobileRow\">\n");
            foreach (JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnInfo columnInfo in columnInfos)
            {
                Write(Html.ObjectContainerCellControl(columnInfo, oh));
            }
            WriteLiteral("</tr>");
        }
    }
}
