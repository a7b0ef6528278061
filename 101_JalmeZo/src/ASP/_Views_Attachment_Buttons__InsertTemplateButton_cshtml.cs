#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using JalmeZo.Web;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZoWeb = JalmeZo.Web;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/Buttons/_InsertTemplateButton.cshtml")]
    public class _Views_Attachment_Buttons__InsertTemplateButton_cshtml : System.Web.Mvc.WebViewPage<ObjectContainerSettings>
    {
        public _Views_Attachment_Buttons__InsertTemplateButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 3 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"

                  if (this.Model.EditMode == EditMode.ViewOnly) {
                    return;
                  }
                  var attachmentButton = this.Model.ObjectOID + "-button-insert-Template";
                  var downloadFilesCheckboxID = this.Model.PrefixID + "_downloadFiles";
                  bool showInNewWindow = (this.ViewBag.WebClientSettings as WebClientSettings).ShowDocumentInNewWindow;

            #line default
            #line hidden
WriteLiteral("\r\n<button");

WriteAttribute("id", Tuple.Create(" id=\"", 767), Tuple.Create("\"", 795)
, Tuple.Create(Tuple.Create("", 772), Tuple.Create<System.Object, System.Int32>(attachmentButton
, 772), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 820), Tuple.Create("\"", 900)
, Tuple.Create(Tuple.Create("", 828), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.InsertTemplate
, 828), false)
);

WriteLiteral(">\r\n    <img");

WriteAttribute("src", Tuple.Create(" src=\"", 912), Tuple.Create("\"", 1022)
, Tuple.Create(Tuple.Create("", 918), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.DocumentTemplateAttachment.png")
, 918), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1023), Tuple.Create("\"", 1101)
, Tuple.Create(Tuple.Create("", 1029), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.InsertTemplate
, 1029), false)
);

WriteLiteral(" />\r\n</button>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n$(function () {\r\n\r\n\t$(\"#");

            #line 25 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
          Write(attachmentButton);

            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\r\n\t$(\"#");

            #line 27 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
       Write(attachmentButton);

            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\r\n\r\n        templateSimpl" +
"eSelectDialog({\r\n            ObjectOID : \"");

            #line 32 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
                    Write(Model.CategoryOID);

            #line default
            #line hidden
WriteLiteral("\",\r\n            Prefix: \'insertTemplate\',\r\n            Tag: \"");

            #line 34 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
             Write(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Reporting.Schema.ObjectWithReports.Attributes.Templates.Tag.ToStringRepresentation());

            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t},\r\n");

WriteLiteral("\t\t\t");

            #line 37 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
Write(showInNewWindow.ToString().ToLower());

            #line default
            #line hidden
WriteLiteral(",\r\n            function (result) {\r\n\t\t\t\tinsertTemplate(\r\n\t\t\t\t\t\"");

            #line 39 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
              Write(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.InsertTemplate);

            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\t\t\"");

            #line 40 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
              Write(Model.ObjectOID);

            #line default
            #line hidden
WriteLiteral("\",\r\n                    result[0],\r\n\t\t\t\t\tfunction (data) {\r\n\t\t\t\t\t\tif (data.result" +
") {\r\n\t\t\t\t\t\t\tshowAlertSuccessMessage($(\"#");

            #line 44 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
                                                                     Write(attachmentButton);

            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            #line 44 "..\..\Views\Attachment\Buttons\_InsertTemplateButton.cshtml"
                                                                                                                         Write(JalmeZo.Web.Attachment.Views.Attachment.Buttons.Resource.Saved);

            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\tShowException(\"JalmeZo\", data.e" +
"rrorMessage, data.exception);\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\t\t\t\t\t);\r\n\r\n\t\t\t\t});\r\n\t\t" +
"});\r\n\t});\r\n\r\n</script>");
        }
    }
}
#pragma warning restore 1591
