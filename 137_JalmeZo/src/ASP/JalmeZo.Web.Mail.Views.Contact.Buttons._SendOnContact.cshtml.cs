namespace ASP {
    using System;
    
    
    /// <summary>
    ///Класс _Views_Contact_Buttons__SendOnContact_cshtml.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/Buttons/_SendOnContact.cshtml")]
    public class _Views_Contact_Buttons__SendOnContact_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings> {
        
        public _Views_Contact_Buttons__SendOnContact_cshtml()
        {
        }
        
        public override void Execute()
        {
            if (base.Model.EditMode == JalmeZo.Web.Models.EditMode.SelectMode)
            {
                return;
            }
            bool showDocumentInNewWindow = (base.ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).ShowDocumentInNewWindow;
            string objectOne = JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(base.Model.ObjectOID) + "-buttonSendOnContact";
            base.WriteLiteral("\r\n\r\n<div");
            base.WriteLiteral(" class=\"btn-container\"");
            base.WriteAttribute("id", 
            Tuple.Create(" id=\"", 612), 
            Tuple.Create("\"", 652)
            
            #line 14 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            , Tuple.Create(Tuple.Create("", 617), Tuple.Create<System.Object, System.Int32>(objectOne + "-group", 617), false)
            );
            base.WriteLiteral(">\r\n\t<button");
            base.WriteAttribute("id", 
            Tuple.Create(" id=\"", 664), 
            Tuple.Create("\"", 691)
            
            #line 15 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            , Tuple.Create(Tuple.Create("", 669), Tuple.Create<System.Object, System.Int32>(objectOne, 669), false)
            );
            base.WriteLiteral(" class=\"btn btn-default\"");
            base.WriteLiteral(" type=\"button\"");
            base.WriteAttribute("title", 
            Tuple.Create(" title=\"", 730), 
            Tuple.Create("\"", 790)
            
            #line 15 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            , Tuple.Create(Tuple.Create("", 738), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.Contact.Resource.EmailToUser, 738), false)
            );
            base.WriteLiteral(">\r\n\t\t<img");
            base.WriteAttribute("src", 
            Tuple.Create(" src=\"", 800), 
            Tuple.Create("\"", 889)
            
            #line 16 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            , Tuple.Create(Tuple.Create("", 806), Tuple.Create<System.Object, System.Int32>(
            
            #line default
            #line hidden
            #line 16 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.EmailToUser.png")
            
            #line default
            #line hidden
            #line 16 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            , 806), false)
            );
            base.WriteAttribute("alt", 
            Tuple.Create(" alt=\"", 890), 
            Tuple.Create("\"", 948)
            
            #line 16 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            , Tuple.Create(Tuple.Create("", 896), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.Contact.Resource.EmailToUser, 896), false)
            );
            base.WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n<script");
            base.WriteLiteral(" type=\"text/javascript\"");
            base.WriteLiteral(">\r\n\r\n\t$(\"#");
            
            #line 22 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            base.Write(objectOne);
            
            #line default
            #line hidden
            base.WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");
            
            #line 22 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            base.Write(objectOne + "-group");
            
            #line default
            #line hidden
            base.WriteLiteral("\'});\r\n\t$(\"#");
            
            #line 23 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            base.Write(objectOne);
            
            #line default
            #line hidden
            base.WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\t\tif((");
            
            #line 25 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            base.Write(base.Model.SelectesOIDs);
            
            #line default
            #line hidden
            base.WriteLiteral(")");
            base.WriteLiteral(".length != 1) {\r\n\t\t\tShowWarring(\"");
            
            #line 26 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            base.Write(JalmeZo.Web.Mail.Views.Contact.Resource.SendOnContactHead);
            
            #line default
            #line hidden
            base.WriteLiteral("\", \"");
            
            #line 26 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            base.Write(JalmeZo.Web.Mail.Views.Contact.Resource.SendOnContact);
            
            #line default
            #line hidden
            base.WriteLiteral("\");\r\n\t\t\treturn;\r\n\t\t}\r\n\r\n\t\tmailOnContact((");
            
            #line 29 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            base.Write(base.Model.SelectesOIDs);
            
            #line default
            #line hidden
            base.WriteLiteral(")[0], ");
            
            #line 29 "..\..\Plugin\JalmeZo.Web.Mail.Content.Views.Contact.Buttons._SendOnContact.cshtml"
            base.Write(showDocumentInNewWindow.ToString().ToLower());
            
            #line default
            #line hidden
            base.WriteLiteral(", $(this));\r\n\t});\r\n</script>\r\n");
        }
    }
}
#pragma warning restore 1591
