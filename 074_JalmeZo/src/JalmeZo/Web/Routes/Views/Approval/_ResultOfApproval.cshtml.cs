namespace JalmeZo.Web.Routes.Views.Approval
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Web.Mvc;
  using System.Web.Mvc.Ajax;
  using System.Web.Mvc.Html;
  
  using Resource = JalmeZo.Web.Routes.PluginResource;
  using DS;
  using Dravodor.JalmeZo.ApplicationServer.Converters;
  using Dravodor.JalmeZo.ObjectModel.Data;
  using JalmeZo.Web.Helpers;
  using JalmeZo.Web.Routes.Models.Approval;
  using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
  
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
  [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Approval/_ResultOfApproval.cshtml")]
  public class _Page_Views_Approval__ResultOfApproval_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
  {
    protected System.Web.HttpApplication ApplicationInstance
    {
      get
      {
        return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
      }
    }

    public override void Execute() {

var session = ViewBag.JalmeZoSession as IJalmeZoSession;

    DS.OID linkedDocumentOID = OID.Unspecified;
    Dictionary<string, string> documentVersions;

    using (var resultOfApprovalFormHelper = new ResultOfApprovalFormHelper(session, this.Model))
    {
        linkedDocumentOID = resultOfApprovalFormHelper.LinkedDocument ?? OID.Unspecified;
        documentVersions = resultOfApprovalFormHelper.DocumentVersions;
    }

    if (linkedDocumentOID.IsEmptyOrUnspecified())
        return;


    // Идентификатор для контрола с версиями документа.
    var documentVersionsComboBoxId = this.Model.Prefix + "_versions";

    // Идентификатор для контрола с результатами согласования.
    var objectContainerId = this.Model.Prefix + "_resultoOfApproval";

    if (documentVersions != null && documentVersions.Count() != 0)
    {
    
			WriteLiteral("\t\t<div class=\"documentCard-row\">\r\n\t\t\t<div class=\"documentCard-cell-" +
"label\">\r\n\t\t\t\t");

       Write(Resource.Version);


			WriteLiteral("\r\n\t\t\t</div>\r\n\t\t\t<div class=\"documentCard-cell-edit\">\r\n\t\t\t\t<select id" +
"='");

         Write(documentVersionsComboBoxId);


			WriteLiteral("\' class=\"form-control\">\r\n");

bool firstItem = true;
        foreach (var documentVersion in documentVersions)
        {
            if (firstItem)
            {
                firstItem = false;

 Write(Html.Raw("<option value='" + Html.AttributeEncode(documentVersion.Key) + "' selected>" + Html.Encode(documentVersion.Value) + "</option>"));

            }
            else Write(Html.Raw("<option value='" + Html.AttributeEncode(documentVersion.Key) + "'>" + Html.Encode(documentVersion.Value) + "</option>"));
        }

			WriteLiteral("\t\t\t\t</select>\r\n\t\t\t</div>\r\n\t\t</div>\r\n");
    
			WriteLiteral("\t\t<script type=\"text/javascript\">\r\n\r\n\t\t\t$(\'#\' + \'");

                Write(documentVersionsComboBoxId);


			WriteLiteral("\').change(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tvar oid = $" +
"(this).val();\r\n\r\n\t\t\t\t$.get(\'/Routes/ResultOfApprovalContainer\', { documentOID: oid }" +
", function (data) {\r\n\t\t\t\t\tvar $objectContainer = $(\'#");

                                                       Write(objectContainerId);


			WriteLiteral("\');\r\n\t\t\t\t\tshowReloader2($objectContainer, false);\r\n\t\t\t\t\t$objectContainer.child" +
"ren().remove();\r\n\t\t\t\t\t$objectContainer.append($(data));\r\n\t\t\t\t});\r\n\t\t\t});\r\n\r\n\t\t</script>\r\n");

    }

			WriteLiteral("\r\n<div id=\"");

     Write(objectContainerId);


			WriteLiteral("\" class=\"ObjectContainer\" style=\"padding-top: 10px;\">\r\n");

    
 Html.RenderAction("ResultOfApprovalContainer", "Routes", new { documentOID = linkedDocumentOID.ToStringRepresentation() });

			WriteLiteral("</div>\n");
    
    }
  }
}

#pragma warning restore 1591
