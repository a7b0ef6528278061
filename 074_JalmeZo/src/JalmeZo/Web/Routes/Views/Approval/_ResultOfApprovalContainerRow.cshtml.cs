namespace JalmeZo.Web.Routes.Views.Approval
{
  using System;
  using System.Linq;
  using System.Web.Mvc;
  using System.Web.Mvc.Ajax;
  
  using DS;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
  using Dravodor.JalmeZo.ObjectModel.Data;
  using JalmeZo.Web.ObjectContainer.Extenders;
  using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
  using ObjectContainerHelper = JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerHelper;
  
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
  [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Approval/_ResultOfApprovalContainerRow.cshtml")]
  public class _Page_Views_Approval__ResultOfApprovalContainerRow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerRowSettings>
  {
    protected System.Web.HttpApplication ApplicationInstance
    {
      get
      {
        return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
      }
    }

    public override void Execute() {

var objectHolder = this.Model.ObjectHolder as IObjectHolder;
var objectContainerSetting = this.Model.ObjectContainerSettings;

var columnInfos = ObjectContainerHelper.GetColumnInfos(this.Model.ObjectContainerColumnSettings); 

			WriteLiteral("<tr data-oid=\"");

                   Write(objectHolder.Id.ToStringRepresentation());


			WriteLiteral("\" data-index=\"");

             Write(this.Model.Index);


			WriteLiteral("\">\r\n\t\r\n\t");

     Write(Html.ObjectContainerSelectRowInput(objectContainerSetting, objectHolder));


			WriteLiteral("\r\n\r\n");

  foreach (var columnInfo in columnInfos)
{
    if (columnInfo.Tag.IsEquals(PropertyTags.ObjectCategoryOID))
    {
        // Изменим для этой ячейки значок и выделим её, чтобы всплывающие сообщения отображали точку маршрута.
        string imageFileName = Routes.Models.Approval.ResultOfApprovalFormHelper.RoutePointImageFileName(objectHolder);
        var imageUrl = Web.Helpers.AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.Routes.Content.images." + imageFileName);
        
        Write(Html.ObjectContainerIconCellControl(imageUrl, true));
    }
    else
        Write(Html.ObjectContainerCellControl(columnInfo, objectHolder));
}

			WriteLiteral("\r\n</tr>");



    }
  }
}

#pragma warning restore 1591
