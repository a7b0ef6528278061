namespace JalmeZo.Web.Routes.Views.Registration
{
  using System.Web.Mvc;
  using System.Web.Mvc.Ajax;
  using System.Web.Mvc.Html;
  
  using DS;
  using Dravodor.JalmeZo.ApplicationServer.Converters;
  using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
  using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
  using Dravodor.JalmeZo.ObjectModel.Data;
  using JalmeZo.Web.Helpers;
  using JalmeZo.Web.Routes.Models.Registration;
  using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
  [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Registration/_RegistrationRoutePointShow.cshtml")]
  public class _Page_Views_Registration__RegistrationRoutePointShow_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
  {
    protected System.Web.HttpApplication ApplicationInstance
    {
      get
      {
        return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
      }
    }

    public override void Execute() {

         
string objectHashCode = HashCodeHelper.GetStringHashCode(Model.ObjectOID);
string documentVersionsTextAreaId = objectHashCode + "-reportTextHiddenID";

            IJalmeZoSession session = this.ViewBag.JalmeZoSession as IJalmeZoSession;

            // Прикрепленный документ.
            DS.OID linkedDocumentOID = OID.Unspecified;

            using (var routePointObject = session.OpenObject(Model.ObjectOID))
            {
                // Получим прикрепленный документ.
                if (routePointObject[RoutePoint.Attributes.LinkedDocument.Tag].Exists)
                    linkedDocumentOID = routePointObject[RoutePoint.Attributes.LinkedDocument.Tag].OID;
            }

			Html.RenderPartial("~/Plugin/JalmeZo.Web.Routes.dll/JalmeZo.Web.Routes.Views.RoutePoint._Show.cshtml", 
			new RegistrationRoutePoint { Model = this.Model });

			WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\tdocument.addEventListener(\'beforeAg" +
"reeRoutePoint\', function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tshowCreateDocumen" +
"tRegistrationDialog(\r\n\t\t\t\'");

                        Write(linkedDocumentOID.ToStringRepresentation());


			WriteLiteral("\',\r\n\t\t\tfunction () { AgreeRoutePoint(\'");

                            Write(Model.ObjectOID);


			WriteLiteral("\', $(\'#\' + $(\'#");

                                       Write(documentVersionsTextAreaId);


			WriteLiteral("\').val()).val()); }\r\n\t\t);\r\n\t}, false);\r\n\r\n</script>\r\n");



    }
  }
}

#pragma warning restore 1591
