namespace ASP {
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
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.Attachment.Views.Attachment.Buttons;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Attachment/Buttons/_SetMainAttachmentButton.cshtml")]
    public class _Views_Attachment_Buttons__SetMainAttachmentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings> {
        public _Views_Attachment_Buttons__SetMainAttachmentButton_cshtml() {
        }
        public override void Execute() {
            
            #line 2 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"

if(Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly) return;

            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 4 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"
  
	string buttonID = @Model.ObjectOID+                        "-button-set-main-attachment";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<button");

WriteAttribute("id", Tuple.Create(" id=\"", 473), Tuple.Create("\"", 504)
, Tuple.Create(Tuple.Create("", 478), Tuple.Create<System.Object, System.Int32>(buttonID
, 478), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 529), Tuple.Create("\"", 612)
            
            #line 12 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"
, Tuple.Create(Tuple.Create("", 537), Tuple.Create<System.Object, System.Int32>(Resource.SetMainAttachment
, 537), false)
);

WriteLiteral(">\r\n\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 621), Tuple.Create("\"", 717)
            
            #line 13 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"
, Tuple.Create(Tuple.Create("", 627), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Attachment.Content.Images.MainAttach16.png")
, 627), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 718), Tuple.Create("\"", 799)
            
            #line 13 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"
, Tuple.Create(Tuple.Create("", 724), Tuple.Create<System.Object, System.Int32>(Resource.SetMainAttachment
, 724), false)
);

WriteLiteral(" />\r\n</button>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");

            
            #line 20 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"
  Write(buttonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'right\' });\r\n\r\n\t\t$(\"#");

            
            #line 22 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"
  Write(buttonID);

            
            #line default
            #line hidden
WriteLiteral(@""").click(function (event) {
			event.preventDefault();

			$.ajax({
				type: ""POST"",
				url: getBaseURL() + 'attachment/SetMainAttachment',
				dataType: ""json"",
				data: $.postify({ objectOID: """);

            
            #line 29 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"
                             Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\", objectOIDs: ");

            
            #line 29 "..\..\Resources\Views\Attachment\Buttons\_SetMainAttachmentButton.cshtml"
                                                           Write(Model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(@" }),
				success: function (data) {
					if (data.result) {

					}
					else {
						ShowException(""JalmeZo"", data.errorMessage, data.exception);
					}
				}
			});
		});
	});

</script>");
        }
    }
}
