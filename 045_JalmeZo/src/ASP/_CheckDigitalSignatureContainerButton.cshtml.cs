#pragma warning disable 1591

namespace ASP
{
    #line hidden
    
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
    using JalmeZo.Web.DigitalSignature.Views.DigitalSignature;
    
    #line default
    #line hidden
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line 2 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Buttons/_CheckDigitalSignatureContainerButton.cshtml")]
    public class _Views_DigitalSignature_Buttons__CheckDigitalSignatureContainerButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_DigitalSignature_Buttons__CheckDigitalSignatureContainerButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
  
    string id = Model.ObjectOID + "-button-check-digital-signature";

            
            #line default
            #line hidden
            WriteLiteral("\n\n<button");
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
WriteAttribute("id", Tuple.Create(" id=\"", 287), Tuple.Create("\"", 310)
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
, Tuple.Create(Tuple.Create("", 292), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 292), false)
);
            WriteLiteral(" class=\"btn btn-default\"");
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
                                           WriteAttribute("title", Tuple.Create(" title=\"", 335), Tuple.Create("\"", 422)
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
, Tuple.Create(Tuple.Create("", 343), Tuple.Create<System.Object, System.Int32>(Resource.VerifySignWithKey
            
            #line default
            #line hidden
, 343), false)
);
            WriteLiteral(">\n\t<img");
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
WriteAttribute("src", Tuple.Create(" src=\"", 430), Tuple.Create("\"", 541)
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
  , Tuple.Create(Tuple.Create("", 436), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.DigitalSignature.Content.Images.CheckDigitalSignature.png")
            
            #line default
            #line hidden
, 436), false)
);
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
                                                                                                                                                           WriteAttribute("alt", Tuple.Create(" alt=\"", 542), Tuple.Create("\"", 627)
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
                 , Tuple.Create(Tuple.Create("", 548), Tuple.Create<System.Object, System.Int32>(Resource.VerifySignWithKey
            
            #line default
            #line hidden
, 548), false)
);
            WriteLiteral(" />\n</button>\n\n<script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");
            
            #line 17 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
Write(id);
            
            #line default
            #line hidden
            WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\r\n\t\t$(\"#");
            
            #line 19 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
Write(id);
            
            #line default
            #line hidden
            WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar documentOID = \'");
            
            #line 22 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
                          Write(Model.ObjectOID);
            
            #line default
            #line hidden
            WriteLiteral("\';\r\n\t\t\tvar objectContainerSelector = \'#");
            
            #line 23 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureContainerButton.cshtml"
                                          Write(Model.MainDivID);
            
            #line default
            #line hidden
            WriteLiteral("\'\r\n\r\n\t\t\trecheckDigitalSignatureTimer(documentOID, objectContainerSelector)\r\n" +
"\t\t});\r\n\t});\r\n\r\n</script>\n");
        }
    }
}
#pragma warning restore 1591
