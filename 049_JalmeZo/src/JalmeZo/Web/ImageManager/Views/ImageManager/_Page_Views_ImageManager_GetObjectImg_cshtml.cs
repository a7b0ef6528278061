#pragma warning disable 1591

namespace JalmeZo.Web.ImageManager.Views.ImageManager
{
    #line 1 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 2 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using JalmeZo.Web.Interfaces;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\ImageManager\GetObjectImg.cshtml"
    using DS;
    
    #line default
    #line hidden
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ImageManager/GetObjectImg.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_ImageManager_GetObjectImg_cshtml : System.Web.Mvc.WebViewPage<System.String>
    {
        public _Page_Views_ImageManager_GetObjectImg_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 10 "..\..\Views\ImageManager\GetObjectImg.cshtml"
 
                IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
                var oid = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromFormattedString(Model);
                var objHolder = jalmeZoSession.CategoriesManager.GetObjectsCategories(new DS.OID[] {oid})[0];
            
            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\ImageManager\GetObjectImg.cshtml"
Html.RenderPartial("~/Plugin/JalmeZo.Web.ImageManager.dll/JalmeZo.Web.ImageManager.Views.ImageManager.GetObjectCatigoryImg.cshtml",  objHolder.Id.ToStringRepresentation());

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
