namespace ASP
{
    using System;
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
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Mail.Views.MessagingFolder;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    
    #line 2 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    using System.Windows.Forms;
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCode("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/MessagingFolder/Buttons/_CreateButton.cshtml")]
    public class _Views_MessagingFolder_Buttons__CreateButton_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        public _Views_MessagingFolder_Buttons__CreateButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 1 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
  
	string accessID = Model.ButtonNewID + "-Letter";
	string relationID = Model.ButtonNewID + "-Contact";

            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
  
	var windowLink = (ViewBag.WebClientSettings as WebClientSettings).ShowDocumentInNewWindow;

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"btn-group\"");

WriteAttribute("title", Tuple.Create(" title=\"", 565), Tuple.Create("\"", 589)
            
            #line 9 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
, Tuple.Create(Tuple.Create("", 573), Tuple.Create<System.Object, System.Int32>(@Resource.Create
            
            #line default
            #line hidden
, 573), false)
);

WriteLiteral(">\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 601), Tuple.Create("\"", 624)
            
            #line 10 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
, Tuple.Create(Tuple.Create("", 606), Tuple.Create<System.Object, System.Int32>(Model.ButtonNewID
            
            #line default
            #line hidden
, 606), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(">\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 659), Tuple.Create("\"", 744)
            
            #line 11 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                 , Tuple.Create(Tuple.Create("", 665), Tuple.Create<System.Object, System.Int32>(@Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.NewMail.png")
            
            #line default
            #line hidden
, 665), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 745), Tuple.Create("\"", 767)
            
            #line 11 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                                                                                                                        , Tuple.Create(Tuple.Create("", 751), Tuple.Create<System.Object, System.Int32>(@Resource.Create
            
            #line default
            #line hidden
, 751), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t");

            
            #line 12 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
       Write(Resource.Create);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t</button>\n\t\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default dropdown-toggle\"");

WriteLiteral(" data-toggle=\"dropdown\"");

WriteLiteral(">\r\n\t\t\t<span");

WriteLiteral(" class=\"caret\"");

WriteLiteral("></span>\r\n\t\t</button>\r\n\t\t<ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(" role=\"menu\"");

WriteLiteral(">\r\n\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1006), Tuple.Create("\"", 1026)
            
            #line 15 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                    , Tuple.Create(Tuple.Create("", 1011), Tuple.Create<System.Object, System.Int32>(accessID
            
            #line default
            #line hidden
, 1011), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1039), Tuple.Create("\"", 1124)
            
            #line 16 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                         , Tuple.Create(Tuple.Create("", 1045), Tuple.Create<System.Object, System.Int32>(@Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.NewMail.png")
            
            #line default
            #line hidden
, 1045), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1125), Tuple.Create("\"", 1147)
            
            #line 16 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                                                                                                                                , Tuple.Create(Tuple.Create("", 1131), Tuple.Create<System.Object, System.Int32>(@Resource.Letter
            
            #line default
            #line hidden
, 1131), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 17 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
               Write(Resource.Letter);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</a></li>\r\n\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1215), Tuple.Create("\"", 1236)
            
            #line 18 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                     , Tuple.Create(Tuple.Create("", 1220), Tuple.Create<System.Object, System.Int32>(relationID
            
            #line default
            #line hidden
, 1220), false)
);

WriteLiteral(" >\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1250), Tuple.Create("\"", 1341)
            
            #line 19 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                         , Tuple.Create(Tuple.Create("", 1256), Tuple.Create<System.Object, System.Int32>(@Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.CreateContact.png")
            
            #line default
            #line hidden
, 1256), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1342), Tuple.Create("\"", 1365)
            
            #line 19 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                                                                                                                                      , Tuple.Create(Tuple.Create("", 1348), Tuple.Create<System.Object, System.Int32>(@Resource.Contact
            
            #line default
            #line hidden
, 1348), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 20 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
               Write(Resource.Contact);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</a></li>\r\n\t\t</ul>\n\t</div>\r\n");

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\t\t$(function () {\r\n\r\n\t\t\t$(\"#");

            
            #line 24 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
      Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\").parent().tooltip({ placement: \'bottom\', container: \'#");

            
            #line 24 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                                                                                          Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t\t$(\"#");

            
            #line 25 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
      Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tCreateNewMail(");

            
            #line 27 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                        Write(windowLink.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $(this));\r\n\t\t\t});\r\n\r\n\t\t\t$(\"#");

            
            #line 30 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
      Write(accessID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tCreateNewMail(");

            
            #line 32 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                        Write(windowLink.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $(this));\r\n\t\t\t});\r\n\r\n\t\t\t$(\"#");

            
            #line 35 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
      Write(relationID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tCreateNewContact(");

            
            #line 37 "..\..\Views\MessagingFolder\Buttons\_CreateButton.cshtml"
                          Write(windowLink.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $(this));\r\n\t\t\t});\n\n\t\t});\n\n\t</script>\n");

WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
