// Written for this build: the row view "~/Views/ObjectContainer/ObjectContainerRow.cshtml" that ObjectContainerHelper.RowPartialUrl names for a container without a row of its own
// (ObjectList renders one per object) and no part holds; a row like 137's _TrackingObjectContainerRow: its box where the container shows
// them (ObjectContainerSettings.ShowCheckbox), one cell per column.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using DS;
    using JalmeZo.Web.ObjectContainer.Extenders;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/ObjectContainerRow.cshtml")]
    public class _Views_ObjectContainer_ObjectContainerRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings>
    {
        public override void Execute()
        {
            Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder oh = Model.ObjectHolder;
            JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnInfo[] columnInfos = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper.GetColumnInfos(Model.ObjectContainerColumnSettings);
            WriteLiteral("\n<tr data-oid=\"");
            Write(oh.Id.ToStringRepresentation());
            WriteLiteral("\" data-index=\"");
            Write(Model.Index);
            WriteLiteral("\" class=\"ObjectContainer-ObjectPreview\">\n");
            Write(Html.ObjectContainerSelectRowInput(Model.ObjectContainerSettings, oh));
            foreach (JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ColumnInfo columnInfo in columnInfos)
            {
                Write(Html.ObjectContainerCellControl(columnInfo, oh));
            }
            WriteLiteral("</tr>");
        }
    }
}
