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
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Resource = JalmeZo.Web.Mail.Views.MessagingFolder.Resource;
    
    #line 1 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    using JalmeZo.Web.DocumentCard.Controllers;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    using JalmeZo.Web.Mail.Controllers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    using JalmeZo.Web.Mail.Models.MessagingFolder;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    
    #line 12 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.UserSettings;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_ReceiveMailButton.cshtml")]
    public class _Views_MessagingFolder_Buttons__ReceiveMailButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_MessagingFolder_Buttons__ReceiveMailButton_cshtml()
        {
        }
        #pragma warning disable 1998
        public override void Execute()
        {
            
            #line 14 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
  
    var webButtonId = (String.IsNullOrEmpty(Model.PrefixID) ? Model.MainDivID : Model.PrefixID) + "-button-mailReceive";

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 459), Tuple.Create("\"", 497)
, Tuple.Create(Tuple.Create("", 464), Tuple.Create<System.Object, System.Int32>(webButtonId + "-group"
, 464), false)
);

WriteLiteral(">\r\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 510), Tuple.Create("\"", 535)
, Tuple.Create(Tuple.Create("", 515), Tuple.Create<System.Object, System.Int32>(webButtonId
, 515), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 560), Tuple.Create("\"", 589)
, Tuple.Create(Tuple.Create("", 568), Tuple.Create<System.Object, System.Int32>(Resource.ReceiveMail
, 568), false)
);

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 600), Tuple.Create("\"", 689)
, Tuple.Create(Tuple.Create("", 606), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.MailReceive.png")
, 606), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 690), Tuple.Create("\"", 717)
, Tuple.Create(Tuple.Create("", 696), Tuple.Create<System.Object, System.Int32>(Resource.ReceiveMail
, 696), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t");

            
            #line 25 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
Write(Resource.ReceiveMail);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t</button>\r\n\t</div>\r\n");

            
            #line 28 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(function () {\r\n\r\n\t\t$(\"#");

            
            #line 32 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
      Write(webButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 32 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
                                                                     Write(webButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 33 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
      Write(webButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\"," +
"\r\n\t\t\t\turl: \"/Mail/ReceiveMail\",\r\n\t\t\t\tdataType: \'json\',\r\n\t\t\t\tsuccess: functi" +
"on (data) {\r\n\t\t\t\t\tif (data && !data.result) {\r\n\t\t\t\t\t\tif (data.errorMessage)\r\n\t\t\t" +
"\t\t\tShowException('");
Write(Resource.ReceiveMail);
WriteLiteral("', data.errorMessage, data.exception);\r\n\t\t\t\t\t}\r\n\t\t\t\t\tsetTimeo" +
"ut( function () {$(\'#");

            
            #line 44 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
                          Write(Model.ButtonRefreshID);

            
            #line default
            #line hidden
WriteLiteral("\').click();}, 1000);\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t});\r\n\r\n\t</script>\n");

            
            #line 51 "..\..\Views\MessagingFolder\Buttons\_ReceiveMailButton.cshtml"
WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
