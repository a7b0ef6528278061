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
    using JalmeZo.Web.Oblero.Views;
    using JalmeZo.Web.Oblero.Models;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.ObjectContainer;
    using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using JalmeZo.Web.Extenders;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_SendDocumentToPortalForSignButton.cshtml")]
    public class _Views__SendDocumentToPortalForSignButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
WriteLiteral("\r\n");

            
            #line 13 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
  
    string id = "Oblero-SendDocumentToPortalForSign";

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 394), Tuple.Create("\"", 433)
, Tuple.Create(Tuple.Create("", 399), Tuple.Create<System.Object, System.Int32>(id + "-group"
, 399), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 445), Tuple.Create("\"", 471)
, Tuple.Create(Tuple.Create("", 450), Tuple.Create<System.Object, System.Int32>(id
, 450), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 496), Tuple.Create("\"", 586)
, Tuple.Create(Tuple.Create("", 504), Tuple.Create<System.Object, System.Int32>(Resource.ActionSendDocumentToPortalForSign
, 504), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 596), Tuple.Create("\"", 710)
, Tuple.Create(Tuple.Create("", 602), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.earth_arrow_right_16.png")
, 602), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 711), Tuple.Create("\"", 799)
, Tuple.Create(Tuple.Create("", 717), Tuple.Create<System.Object, System.Int32>(Resource.ActionSendDocumentToPortalForSign
, 717), false)
);

WriteLiteral(" /><span>");

            
            #line 19 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
                                                                                                   Write(Resource.ActionSendDocumentToPortalForSign);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n    $(\"#");

            
            #line 24 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
      Write(id);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 24 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
                                                             Write(id + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t$(\"#");

            
            #line 25 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
      Write(id);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.simpleAcceptDialog({\r\n" +
"\t\t\tTitle: \"");

            
            #line 28 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
             Write(Resource.SelectingCorrespondentsAndFilesTitle);

            
            #line default
            #line hidden
WriteLiteral(@""",
			ShowPage: function ($wizzardDialog, compliteCallBack) {
				$.ajax({
					type: ""post"",
					url: getBaseURL() + 'Oblero/CreateDialogSendDocumentToPortal',
					data: { ""documentID"": '");

            
            #line 32 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
                                    Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral(@"' },
					success: function (data) {
						$wizzardDialog.setPageData(data);
						compliteCallBack();
					}
				});

				var $checkBox = $wizzardDialog.ApplayToAll.find('input');
				$checkBox.hide();
				$wizzardDialog.showApplayToAll(true);
			},
			SavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {
				var selectedCorrOIDs = $('#spn_corrs_id').val();

				if (selectedCorrOIDs == null || selectedCorrOIDs.length == 0) {
					alert('");

            
            #line 50 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
                     Write(Resource.CorrespondentsNotSelectedText);

            
            #line default
            #line hidden
WriteLiteral(@"');
					cancelCallBack();
					return;
				}

				var selectedOIDs = [];
				$('#ul-checkboxes input:checkbox').each(function () {
					if (this.checked)
						selectedOIDs.push($(this).val());
				});

				if (selectedOIDs.length == 0) {
					alert('");

            
            #line 63 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
                     Write(Resource.NoFilesSelectedText);

            
            #line default
            #line hidden
WriteLiteral(@"');
					cancelCallBack();
					return;
				}

				$wizzardDialog.hideCloseButton(true);

				$.ajax({
					type: ""POST"",
					url: getBaseURL() + 'Oblero/SendDocumentToPortal',
					data: { ""documentId"": '");

            
            #line 74 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
                                     Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral(@"', ""selectedOIDs"": selectedOIDs, ""selectedCorrOIDs"": selectedCorrOIDs },
					success: function (data, textStatus) {
						if (!data.result) {
							$wizzardDialog.hideCloseButton(false);
							ShowError(""");

            
            #line 77 "..\..\Views\_SendDocumentToPortalForSignButton.cshtml"
                                 Write(Resource.ErrorSendDocumentToPortal);

            
            #line default
            #line hidden
WriteLiteral(@""", data.errorMessage, data.exception);
							cancelCallBack();
							return;
						}

						compliteCallBack();
					}
				});
			}
		});
	});
</script>");

        }
    }
}
#pragma warning restore 1591
