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
    
    #line 1 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
    using JalmeZo.Web.DigitalSignature.Views.DigitalSignature;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Buttons/_DigitalSignatureBaseButton.cshtml")]
    public class _Views_DigitalSignature_Buttons__DigitalSignatureBaseButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.DigitalSignature.Models.DigitalSignature.DigitalSignatureButtonSettings>
    {
        public _Views_DigitalSignature_Buttons__DigitalSignatureBaseButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
  
    string id = Model.Prefix + "-" + Model.ObjectOID + "-button-sign";

            
            #line default
            #line hidden
            WriteLiteral("\t<button");
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
WriteAttribute("id", Tuple.Create(" id=\"", 321), Tuple.Create("\"", 339)
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
, Tuple.Create(Tuple.Create("", 326), Tuple.Create<System.Object, System.Int32>(id
            
            #line default
            #line hidden
, 326), false)
);
            WriteLiteral(" class=\"btn btn-default\"");
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                          WriteAttribute("title", Tuple.Create(" title=\"", 364), Tuple.Create("\"", 445)
            
            #line 9 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
, Tuple.Create(Tuple.Create("", 372), Tuple.Create<System.Object, System.Int32>(Resource.SignWithKey
            
            #line default
            #line hidden
, 372), false)
);
            WriteLiteral(">\n\t\t<img");
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
WriteAttribute("src", Tuple.Create(" src=\"", 454), Tuple.Create("\"", 555)
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
  , Tuple.Create(Tuple.Create("", 460), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.DigitalSignature.Content.Images.DigitalSign.png")
            
            #line default
            #line hidden
, 460), false)
);
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                                                                                                                                                 WriteAttribute("alt", Tuple.Create(" alt=\"", 556), Tuple.Create("\"", 635)
            
            #line 10 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                 , Tuple.Create(Tuple.Create("", 562), Tuple.Create<System.Object, System.Int32>(Resource.SignWithKey
            
            #line default
            #line hidden
, 562), false)
);
            WriteLiteral(" />\n\t</button>\n");
            WriteLiteral("\t<script");
            WriteLiteral(" type=\"text/javascript\"");
            WriteLiteral(">\r\n\r\n\t\t$(function () {\r\n\t\t\t$(\"#");
            
            #line 15 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
Write(id);
            
            #line default
            #line hidden
            WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\r\n\t\t\t$(\"#");
            
            #line 17 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
Write(id);
            
            #line default
            #line hidden
            WriteLiteral("\").click(function (event) {\r\n                event.preventDefault();\r\n" +
"                if (\"");
            
            #line 19 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
Write(Model.ExMessage);
            
            #line default
            #line hidden
            WriteLiteral("\" != \"\") {\r\n\r\n                    ShowError(\"");
            
            #line 21 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                          Write(Resource.Sign);
            
            #line default
            #line hidden
            WriteLiteral("\", \"");
            
            #line 21 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                                      Write(Model.ExMessage);
            
            #line default
            #line hidden
            WriteLiteral("\");\r\n                    return;\r\n                }\r\n\r\n\r\n                if (");
            
            #line 25 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                Write(JalmeZo.Web.Extenders.StringExtender.ToJSBoolean(Model.IsLicensedUser));
            
            #line default
            #line hidden
            WriteLiteral(") {\r\n                        signDialogManager.signObject(\'");
            
            #line 26 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                                                  Write(Model.ObjectOID);
            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\t\t\t} else {\r\n\t\t\t\t\tShowError(\"");
            
            #line 28 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                          Write(Resource.Sign);
            
            #line default
            #line hidden
            WriteLiteral("\", \"");
            
            #line 28 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureBaseButton.cshtml"
                                      Write(Resource.YouAreNotInLicensedEDSUsers);
            
            #line default
            #line hidden
            WriteLiteral("\");\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t</script>\r\n");
            WriteLiteral("\r\n");
        }
    }
}
#pragma warning restore 1591
