using DS;

namespace ASP
{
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
    using JalmeZo.Web.Oblero;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
    using JalmeZo.Web.Oblero.Models;
    using JalmeZo.Web.Oblero.Views;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_ReplyButton.cshtml")]
    public class _Views__ReplyButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            string id = Model.Prefix + "-ButtonReplyCybevik";
        
            #line 13 "..\..\Views\_ReplyButton.cshtml"
    bool disabled = false;

            
            #line default
            #line hidden
            
            #line 16 "..\..\Views\_ReplyButton.cshtml"
    var jalmeZoSession = this.ViewBag.JalmeZoSession as IJalmeZoSession;
            
            #line default
            #line hidden
            
            #line 17 "..\..\Views\_ReplyButton.cshtml"
    var webClientSettings = this.ViewBag.WebClientSettings as WebClientSettings;

            
            #line default
            #line hidden
            
            #line 22 "..\..\Views\_ReplyButton.cshtml"
    DS.OID OIDCA_OutgoingLetter = OID.Unspecified;
    var categorysManager = jalmeZoSession.CategoriesManager;
    ICategoryDescriptionHolder[] descriptionHoldersOutgoingLetter = categorysManager.GetCategories(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_OutgoingLetter.CategoryId });
    if (descriptionHoldersOutgoingLetter != null &&
        descriptionHoldersOutgoingLetter.Length > 0 &&
        descriptionHoldersOutgoingLetter[0] != null)
    {
        OIDCA_OutgoingLetter = descriptionHoldersOutgoingLetter[0].Id;
    }

    using (IObjectHolder object_holder = jalmeZoSession.OpenObject(Model.ObjectOID.ToOID()))
        if (object_holder.IsNew)
        {
            disabled = true;
        }

    DS.OID outboxFolder = OID.Unspecified;
    using (InterfaceHolder<IDepartment> departmentHolder = new InterfaceHolder<IDepartment>(jalmeZoSession, "EDMS", typeof(IDepartment).ToString()))
    {
        outboxFolder = departmentHolder.Interface.OutboxFolder;
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1593), Tuple.Create("\"", 1625)
, Tuple.Create(Tuple.Create("", 1598), Tuple.Create<System.Object, System.Int32>(id + "-group"
, 1598), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 1637), Tuple.Create("\"", 1656)
, Tuple.Create(Tuple.Create("", 1642), Tuple.Create<System.Object, System.Int32>(id
, 1642), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteLiteral(" ");

            
            #line 51 "..\..\Views\_ReplyButton.cshtml"
Write(disabled ? "disabled" : string.Empty);

            
            #line default
            #line hidden
WriteLiteral(" title=\"");

            
            #line 51 "..\..\Views\_ReplyButton.cshtml"
                                                                      Write(Resource.ActionReply);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1810), Tuple.Create("\"", 1916)
, Tuple.Create(Tuple.Create("", 1816), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.send_Mail_16.png")
, 1816), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1917), Tuple.Create("\"", 1983)
, Tuple.Create(Tuple.Create("", 1923), Tuple.Create<System.Object, System.Int32>(Resource.ActionReply
, 1923), false)
);

WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

            
            #line 60 "..\..\Views\_ReplyButton.cshtml"
      Write(id);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 60 "..\..\Views\_ReplyButton.cshtml"
                                                             Write(id + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t$(\"#");

            
            #line 61 "..\..\Views\_ReplyButton.cshtml"
      Write(id);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n");

            
            #line 64 "..\..\Views\_ReplyButton.cshtml"
        if (OIDCA_OutgoingLetter.IsEmptyOrUnspecified())
        {
            WriteLiteral("\t\treturn;\r\n");
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 70 "..\..\Views\_ReplyButton.cshtml"
        if (outboxFolder.IsEmptyOrUnspecified())
        {
            WriteLiteral("\t\treturn;\r\n");
        }

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\tvar $self = $(this);\r\n\r\n\t\tvar showDocumentInNewWindow = ");

            
            #line 76 "..\..\Views\_ReplyButton.cshtml"
                                              Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(";\r\n\r\n\t\tvar outboxFolderString = \'");

            
            #line 78 "..\..\Views\_ReplyButton.cshtml"
                             Write(outboxFolder.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\t\tvar outgoingLetterCategoryString = \'");

            
            #line 79 "..\..\Views\_ReplyButton.cshtml"
                                      Write(OIDCA_OutgoingLetter.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\t\tvar documentsTag = \'");

            
            #line 80 "..\..\Views\_ReplyButton.cshtml"
                        Write(Folder.Attributes.Documents.Tag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\';\r\n\r\n\t\tCreateOnBaseDocumentCybevik(showDocumentInNewWindow, outboxFolderString, documen" +
"tsTag, outgoingLetterCategoryString, \'");

            
            #line 82 "..\..\Views\_ReplyButton.cshtml"
                                                                                              Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', $self);\r\n\t});\r\n\r\n</script>");

        }
    }
}
#pragma warning restore 1591
