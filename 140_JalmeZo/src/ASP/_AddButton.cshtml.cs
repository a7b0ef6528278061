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
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.TemplateLibrary;
    using System.Windows.Forms;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons;
    using ObjectWithMailing = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithMailing;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/ObjectContainer/Buttons/_AddButton.cshtml")]
    public class _Views_ObjectContainer_Buttons__AddButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public _Views_ObjectContainer_Buttons__AddButton_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 20 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"

var session = ViewBag.JalmeZoSession as IJalmeZoSession;
var categoryOID = ((string)Model.CategoryOID).ToOID();
if (categoryOID.IsEmptyOrUnspecified() || ((string)Model.Tag).ToPropertyTag().IsEmpty())
	return;
var ecategory = session.CategoriesManager.GetCategories(new[] {categoryOID})[0];
if (ecategory == null)
	return;
var attribute = ecategory[((string)Model.Tag).ToPropertyTag()];
if (attribute == null)
	return;
DS.OID defaultFor = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified; 
if (attribute.Tag.IsEquals(ObjectWithMailing.Attributes.Mailing.Tag))
{
	defaultFor = session.UserPrivateRootOID;
}
else
{
	defaultFor = attribute.AttributeDescription.DictionaryOID.IsUnspecified() ? session.RootObject.Id : attribute.AttributeDescription.DictionaryOID;
}

bool documentInNewWindow = (ViewBag.WebClientSettings as WebClientSettings).ShowDocumentInNewWindow;
bool showSearchPanel = Model.ShowSearchPanel;

            
            #line default
            #line hidden
WriteLiteral("\n<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 1486), Tuple.Create("\"", 1522)
            
            #line 45 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
, Tuple.Create(Tuple.Create("", 1491), Tuple.Create<System.Object, System.Int32>(Model.ButtonAddID + "-group"
            
            #line default
            #line hidden
, 1491), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 1534), Tuple.Create("\"", 1557)
            
            #line 46 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
, Tuple.Create(Tuple.Create("", 1539), Tuple.Create<System.Object, System.Int32>(Model.ButtonAddID
            
            #line default
            #line hidden
, 1539), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 1582), Tuple.Create("\"", 1661)
            
            #line 46 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
, Tuple.Create(Tuple.Create("", 1590), Tuple.Create<System.Object, System.Int32>(Resource.Add
            
            #line default
            #line hidden
, 1590), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 1671), Tuple.Create("\"", 1771)
, Tuple.Create(Tuple.Create("", 1677), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.addDocument.png")
, 1677), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1772), Tuple.Create("\"", 1849)
            
            #line 47 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
, Tuple.Create(Tuple.Create("", 1778), Tuple.Create<System.Object, System.Int32>(Resource.Add
            
            #line default
            #line hidden
, 1778), false)
);

WriteLiteral(" />\r\n\t</button>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(\"#");

            
            #line 52 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
Write(Model.ButtonAddID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 52 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
Write(Model.ButtonAddID + "-group");

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t$(\"#");

            
            #line 53 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
Write(Model.ButtonAddID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\tshowSelectDialog({\r\n\t\t" +
"\tTitle: \"");

            
            #line 56 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
      Write(Resource.ChooseObject);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\tObjectOIDsText: ");

            
            #line 57 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
            Write(Html.Raw("['" + defaultFor.ToStringRepresentation() + "']"));

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tHierarchyTagText: \'");

            
            #line 58 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
          Write(Folder.Attributes.Folders.Tag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tContainerURL: \'");

            
            #line 59 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
           Write(Url.Action("SelectContainer", "ObjectContainer"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tDisableContextMenuInTree: true,\r\n\t\t\tShowAllTabs: true,\r\n\t\t\tShowSearchPan" +
"el: ");

            
            #line 62 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
            Write(showSearchPanel.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tContainerTagText: \'");

            
            #line 63 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
          Write(Folder.Attributes.Documents.Tag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tUserID : \"");

            
            #line 64 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
    Write(HashCodeHelper.GetUserHashCode(session));

            
            #line default
            #line hidden
WriteLiteral("\"\r\n\t\t},\r\n");

WriteLiteral("\t\t\t");

            
            #line 66 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
   Write(documentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\tfunction (result) {\r\n\t\t\t\taddReference(\'");

            
            #line 68 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
       Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 68 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
                 Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("\', result, function (data){\r\n\t\t\t\t\tif(data && data.result) {\r\n\t\t\t\t\t\tReloadGrid2(\'");

            
            #line 70 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
                     Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 70 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
                                                             Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 70 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
                                                                                      Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 70 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
                                                                                                                Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t\t} else {\r\n\t\t\t\t\t\tShowException(\'");

            
            #line 72 "..\..\Views\ObjectContainer\Buttons\_AddButton.cshtml"
                      Write(Resource.AddReferenceError);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\t\t\t}\r\n\t\t);\r\n\t}" +
");\r\n\r\n\r\n\tfunction addChildren(parentOID, tag, childrenOIDs)\r\n\t{\r\n\t\tif(childre" +
"nOIDs.length == 0)\r\n\t\t\treturn;\r\n\t}\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
