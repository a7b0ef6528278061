#pragma warning disable 1591

namespace JalmeZo.Web.ImageManager.Views.ImageManager
{
    #line 1 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 2 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using JalmeZo.Web.Interfaces;
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
    using DS;
    
    #line default
    #line hidden
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ImageManager/GetObjectCatigoryImg.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_ImageManager_GetObjectCatigoryImg_cshtml : System.Web.Mvc.WebViewPage<System.String>
    {
        public _Page_Views_ImageManager_GetObjectCatigoryImg_cshtml()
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
WriteLiteral("\n<img src=\"");


            
            #line 11 "..\..\Views\ImageManager\GetObjectCatigoryImg.cshtml"
Write(Url.Action("GetObjectCatigoryIcon16", "ImageManager", new {catigoryId = Model}));

            
            #line default
            #line hidden
WriteLiteral("\" width=\"16px\" height=\"16px\" />\n");


WriteLiteral("\n");


        }
    }
}
#pragma warning restore 1591
