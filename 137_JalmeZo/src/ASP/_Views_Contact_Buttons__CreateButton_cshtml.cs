#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Razor;
    using System.Web.Routing;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    
    #line 4 "Views/Contact/Buttons/_CreateButton.cshtml"
    using JalmeZo.Web.Mail.Views.Contact;
    
    #line default
    #line hidden
    
    #line 3 "Views/Contact/Buttons/_CreateButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 2 "Views/Contact/Buttons/_CreateButton.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 1 "Views/Contact/Buttons/_CreateButton.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/Buttons/_CreateButton.cshtml")]
    public class _Views_Contact_Buttons__CreateButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_Contact_Buttons__CreateButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 6 "Views/Contact/Buttons/_CreateButton.cshtml"
  
    var newWindow = (ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).ShowDocumentInNewWindow;
      var createContactButtonId = Model.ButtonNewID + "createContact";
      var createDistributionGroupButtonId = Model.ButtonNewID + "createDistributionGroup";

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"btn-group\"");

WriteAttribute("title", Tuple.Create(" title=\"", 532), Tuple.Create("\"", 587)
, Tuple.Create(Tuple.Create("", 540), Tuple.Create<System.Object, System.Int32>(Resource.Create
, 540), false)
);

WriteLiteral(">\n\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 599), Tuple.Create("\"", 622)
, Tuple.Create(Tuple.Create("", 604), Tuple.Create<System.Object, System.Int32>(Model.ButtonNewID
, 604), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(">\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 657), Tuple.Create("\"", 748)
, Tuple.Create(Tuple.Create("", 663), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.CreateContact.png")
, 663), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 749), Tuple.Create("\"", 802)
, Tuple.Create(Tuple.Create("", 755), Tuple.Create<System.Object, System.Int32>(Resource.Create
, 755), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t");

            
            #line 13 "Views/Contact/Buttons/_CreateButton.cshtml"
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

WriteAttribute("id", Tuple.Create(" id=\"", 1072), Tuple.Create("\"", 1097)
, Tuple.Create(Tuple.Create("", 1077), Tuple.Create<System.Object, System.Int32>(createContactButtonId
, 1077), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1110), Tuple.Create("\"", 1201)
, Tuple.Create(Tuple.Create("", 1116), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.CreateContact.png")
, 1116), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1202), Tuple.Create("\"", 1256)
, Tuple.Create(Tuple.Create("", 1208), Tuple.Create<System.Object, System.Int32>(Resource.Contact
, 1208), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 22 "Views/Contact/Buttons/_CreateButton.cshtml"
               Write(Resource.Contact);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</a></li>\r\n\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1356), Tuple.Create("\"", 1391)
, Tuple.Create(Tuple.Create("", 1361), Tuple.Create<System.Object, System.Int32>(createDistributionGroupButtonId
, 1361), false)
);

WriteLiteral(" >\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1405), Tuple.Create("\"", 1506)
, Tuple.Create(Tuple.Create("", 1411), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.CreateDistributionGroup.png")
, 1411), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1507), Tuple.Create("\"", 1570)
, Tuple.Create(Tuple.Create("", 1513), Tuple.Create<System.Object, System.Int32>(Resource.DistributionList
, 1513), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 29 "Views/Contact/Buttons/_CreateButton.cshtml"
               Write(Resource.DistributionList);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</a></li>\r\n\t\t</ul>\n\t</div>\r\n");

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\t\n\t\t$(function () {\n\n\t\t\t$(\"#");

            
            #line 36 "Views/Contact/Buttons/_CreateButton.cshtml"
Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\").parent().tooltip({ placement: \'bottom\', container: \'#");

            
            #line 36 "Views/Contact/Buttons/_CreateButton.cshtml"
                                                                  Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\'});\n\t\t\t$(\"#");

            
            #line 37 "Views/Contact/Buttons/_CreateButton.cshtml"
Write(Model.ButtonNewID);

            
            #line default
            #line hidden
WriteLiteral("\").click( function(event) {\n\t\t\t\tevent.preventDefault();\n\t\t\t\t_CreateNewContact($(" +
"this));\n\t\t\t});\n\t\t\t\n\t\t\t$(\"#");

            
            #line 41 "Views/Contact/Buttons/_CreateButton.cshtml"
Write(createContactButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").click( function(event) {\n\t\t\t\tevent.preventDefault();\n\t\t\t\t_CreateNewContact($(" +
"this));\n\t\t\t});\n\n\t\t\t$(\"#");

            
            #line 45 "Views/Contact/Buttons/_CreateButton.cshtml"
Write(createDistributionGroupButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").click( function(event) {\n\t\t\t\tevent.preventDefault();\n\t\t\t\t_CreateNewDistributionG" +
"roup($(this));\n\t\t\t});\n\t\t});\n\n\t\tfunction _CreateNewContact($currentObject)\n\t\t{\n\t\t\tC" +
"reateNewContact(");

            
            #line 50 "Views/Contact/Buttons/_CreateButton.cshtml"
               Write(newWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $currentObject, \'");

            
            #line 50 "Views/Contact/Buttons/_CreateButton.cshtml"
                                                                               Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\t}\n\n\t\tfunction _CreateNewDistributionGroup($currentObject)\n\t\t{\n\t\t\tC" +
"reateNewDistributionGroup(");

            
            #line 54 "Views/Contact/Buttons/_CreateButton.cshtml"
                        Write(newWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(", $currentObject, \'");

            
            #line 54 "Views/Contact/Buttons/_CreateButton.cshtml"
                                                                        Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\t}\n\n\t</script>\n");

WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
