namespace ASP {
    using System;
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
    using Dravodor.JalmeZo.ObjectModel.Data;
    using JalmeZo.Web;



    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ImageManager/GetObjectCatigoryImg.cshtml")]
    public class _Views_ImageManager_GetObjectCatigoryImg_cshtml : System.Web.Mvc.WebViewPage<string> {

public _Views_ImageManager_GetObjectCatigoryImg_cshtml() {
}

public override void Execute() {
WriteLiteral("<img");

WriteAttribute("src", Tuple.Create(" src=\"", 52), Tuple.Create("\"", 141)
, Tuple.Create(Tuple.Create("", 58), Tuple.Create<System.Object, System.Int32>(Url.Action("GetObjectCatigoryIcon16", "ImageManager", new {
categoryOID = Model
}
)
, 58), false)
);

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(" />\r\n");

WriteLiteral("\r\n");

}
}
}
#pragma warning restore 1591
