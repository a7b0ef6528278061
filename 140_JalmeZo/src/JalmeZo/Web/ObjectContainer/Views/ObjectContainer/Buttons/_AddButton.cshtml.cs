#pragma warning disable 1591

namespace JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons {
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
    using Microsoft.CSharp.RuntimeBinder;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.ComponentModel.DataAnnotations;
    using System.Resources;
    using DS;
    using JalmeZo.Web.Extenders;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using JalmeZo.Web.Helpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_AddButton.cshtml")]
    public class _Page_Views_ObjectContainer_Buttons__AddButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings> {
        public _Page_Views_ObjectContainer_Buttons__AddButton_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {
WriteLiteral("\n");

            
            #line 11 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
  
	var ses = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;

	var categoryOID = Model.CategoryOID.ToOID();
	if(categoryOID.IsEmptyOrUnspecified() || Model.Tag.ToPropertyTag().IsEmpty()) return;

	var ch = ses.CategoriesManager.GetCategories(new[]{categoryOID})[0] as Dravodor.JalmeZo.ObjectModel.Data.ICategoryDescriptionHolder;
	if(ch == null) return;

	var ah = ch[Model.Tag.ToPropertyTag()] as Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder;
	if(ah == null) return;

	var containerOID = ah.AttributeDescription.DictionaryOID.IsUnspecified() ? 
				     ses.RootObject.Id : ah.AttributeDescription.DictionaryOID;

	var uss = ViewBag.WebClientSettings as Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient.WebClientSettings;
	var showInNewWindow = uss.ShowDocumentInNewWindow;

            
            #line default
            #line hidden
WriteLiteral("<div class=\"btn-container\" id=\"");

Write(Model.ButtonAddID+"-group");

WriteLiteral("\">\r\n\t<button id=\"");

Write(Model.ButtonAddID);

WriteLiteral("\" class=\"btn btn-default\" title=\"");

Write(Resource.Add);

WriteLiteral("\">\r\n\t\t<img src=\"");

Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.addDocument.png"));

WriteLiteral("\" alt=\"");

Write(Resource.Add);

WriteLiteral("\" />\r\n\t</button>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\r\n\t$(\"#");

            
            #line 37 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
 Write(Model.ButtonAddID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 37 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                                                                             Write(Model.ButtonAddID+"-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t$(\"#");

            
            #line 38 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
 Write(Model.ButtonAddID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tshowSelectDialog({\r\n\t\t\tTitle: \"");

            
            #line 41 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                Write(Resource.ChooseObject);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tObjectOIDsText: ");

            
            #line 42 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                 Write(Html.Raw("['" + containerOID .ToStringRepresentation()+ "']"));

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tHierarchyTagText: \'");

            
            #line 43 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                         Write(Folders.Tag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tContainerURL: \'");

            
            #line 44 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                     Write(Url.Action("SelectContainer", "ObjectContainer"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tDisableContextMenuInTree: true,\r\n\t\t\tShowAllTabs : true,\r\n\t\t\tCon" +
"tainerTagText : \'");

            
            #line 47 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                        Write(Documents.Tag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tUserID : \"");

            
            #line 48 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
             Write(ses.GetUserHashCode());

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t},\r\n\t\t\t");

            
            #line 50 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
		   Write(showInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tfunction (result) {\r\n\t\t\t\taddReference(\'");

            
            #line 52 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                        Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 52 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                                        Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\', result, function (data){\r\n\t\t\t\t\tif(data && data.result) {\r\n\t\t\t\t\t\tReload" +
"Grid2(\'");

            
            #line 54 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                           Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 54 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                                                     Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 54 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                                                                     Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 54 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                                                                                     Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t\t} else {\r\n\t\t\t\t\t\tShowException(\'");

            
            #line 56 "..\..\ObjectContainer\Buttons\_AddButton.cshtml"
                                       Write(Resource.AddReferenceError);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t);\r\n\t" +
"});\r\n\r\n\r\n\tfunction addChildren(parentOID, tag, childrenOIDs)\r\n\t{\r\n\t\tif(childre" +
"nOIDs.length == 0)\r\n\t\t\treturn;\r\n\t}\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
