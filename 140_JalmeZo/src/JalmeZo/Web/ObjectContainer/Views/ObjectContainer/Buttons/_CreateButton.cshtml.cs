#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons
{
    #line 1 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.ComponentModel;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 7 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 8 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 10 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    
    #line 11 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.Mvc.Ajax;
    
    #line default
    #line hidden
    
    #line 12 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    
    #line 13 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.Optimization;
    
    #line default
    #line hidden
    
    #line 14 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.Routing;
    
    #line default
    #line hidden
    
    #line 15 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 16 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.UI;
    
    #line default
    #line hidden
    
    #line 17 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Resources\Resource.Designer.cs"
    using JalmeZo.Web.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 18 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 19 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    
    #line 20 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    
    #line default
    #line hidden
    
    #line 21 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 22 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 23 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 24 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 25 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 26 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    
    #line 27 "..\..\Views\ObjectContainer\Buttons\_CreateButton.cshtml"
    
    #line default
    #line hidden
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    
    using JalmeZo.Web.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_CreateButton.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views_ObjectContainer_Buttons__CreateButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Page_Views_ObjectContainer_Buttons__CreateButton_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {

WriteLiteral("\n");

 var webClientSettings = ViewBag.WebClientSettings as WebClientSettings; 

WriteLiteral("\n<div class=\"btn-container\" id=\"");


Write(Model.ButtonNewID + "-group");

WriteLiteral("\">\r\n\t<button id=\"");


                Write(Model.ButtonNewID);

WriteLiteral("\" class=\"btn btn-default\" title=\"");


                                                     Write(Resource.Create);

WriteLiteral("\">\r\n\t\t<img src=\"");


            Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.newDocument.png"));

WriteLiteral("\" alt=\"");


                                                                                                      Write(Resource.Create);

WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t\t$(\"#");


       Write(Model.ButtonNewID);

WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");


                                                       Write(Model.ButtonNewID + "-group");

WriteLiteral("'});\r\n\t\t$(\"#");


       Write(Model.ButtonNewID);

WriteLiteral(@""").click(function (event) {
			event.preventDefault();

			var $self = $(this);

			var onlyNewTab = ");


                       Write(Model.OpenOnlyInNewTab.ToString().ToLower());

WriteLiteral(";\r\n\r\n\t\t\tvar showDocumentInNewWindow = ");


                             Write(webClientSettings.ShowDocumentInNewWindow.ToString().ToLower());

WriteLiteral(";\r\n\r\n\t\t\tvar parentObjectOID = \'");


                              Write(Model.ObjectOID);

WriteLiteral("\';\r\n\t\t\tvar tag = \'");


       Write(Model.Tag);

WriteLiteral(@"';

			sendSimplePostRequest(
				'/ObjectForm/AvailableCategoriesOIDs',
				{ parentObjectOID : parentObjectOID, tag:tag, includeAbstractCategories: false },
				""");


Write(Resource.Create);

WriteLiteral(@""",
				function (data){
					choiceCategory(data.result, function (categoryOID ){
						createNewObjectForm(onlyNewTab === true || showDocumentInNewWindow, parentObjectOID, tag, categoryOID, $self);
					});
				}
			);
		});

</script>
");

        }
    }
}
#pragma warning restore 1591
