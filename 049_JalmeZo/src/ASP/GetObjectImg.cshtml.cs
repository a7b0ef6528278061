namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web;
    using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;



    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ImageManager/GetObjectImg.cshtml")]
    public class _Views_ImageManager_GetObjectImg_cshtml : System.Web.Mvc.WebViewPage<string> {

public _Views_ImageManager_GetObjectImg_cshtml() {
}

public override void Execute() {

#line 20 "..\..\Views\ImageManager\GetObjectImg.cshtml"
 
    var JalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;

    var objectOID        = OID.FromFormattedString(Model);
    var objectCategory = JalmeZoSession.CategoriesManager.GetObjectsCategories(new[] { objectOID })[0];

    Html.RenderPartial("~/Plugin/JalmeZo.Web.ImageManager.dll/JalmeZo.Web.ImageManager.Views.ImageManager.GetObjectCatigoryImg.cshtml", objectCategory.Id.ToStringRepresentation());

#line default
#line hidden
}
}
}
#pragma warning restore 1591
