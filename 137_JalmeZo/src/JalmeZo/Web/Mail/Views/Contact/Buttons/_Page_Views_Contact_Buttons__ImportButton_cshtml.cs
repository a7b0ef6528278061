namespace JalmeZo.Web.Mail.Views.Contact.Buttons
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.Extenders;

    using System.Runtime.CompilerServices;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/Buttons/_ImportButton.cshtml")]
    public class _Page_Views_Contact_Buttons__ImportButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
    public _Page_Views_Contact_Buttons__ImportButton_cshtml()
    {
    }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
string buttonId = Model.MainDivID + "-importContactsButtonID";

            
            #line default
            #line hidden
            
            #line 3 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
var webSettings = ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings;

            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
bool showInformationMesageInNewWindow = webSettings.ShowDocumentInNewWindow;

            
            #line default
            #line hidden
            
            #line 5 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
var dravodorSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;

            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
List<DS.OID> publicContactFolders = new List<DS.OID>();

            
            #line default
            #line hidden
            
            #line 7 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
using (Dravodor.JalmeZo.ObjectModel.Data.IObjectHolder addressBookContainer = dravodorSession.OpenObject(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.OID))
{
	if (addressBookContainer[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.Attributes.AddressBooks.Tag].Exists)
	{
		publicContactFolders.AddRange(addressBookContainer[Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.Attributes.AddressBooks.Tag].OIDs);
	}
}

            
            #line default
            #line hidden
            
            #line 13 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
bool isPublicContacts = dravodorSession.CategoriesManager.IsObjectBelongToCategory(Model.ObjectOID.ToOID(), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.PublicContactsFolder.Category.OID);

            
            #line default
            #line hidden
            
            #line 15 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();

            
            #line default
            #line hidden
            
            #line 16 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
var filtrObjectOIDsText = js.Serialize(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(publicContactFolders.ToArray()));

            
            #line default
            #line hidden
WriteLiteral("\t<button id=\"");

            
            #line 17 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
      Write(buttonId);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\" type=\"button\" title=\"");

            
            #line 17 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                                                        Write(Resource.Import);

            
            #line default
            #line hidden
WriteLiteral("\">\n\t\t<img src=\"");

            
            #line 18 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
      Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.ImportContacts.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");

            
            #line 18 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                                                                                             Write(Resource.Import);

            
            #line default
            #line hidden
WriteLiteral("\" /> &nbsp; \n\t\t");

            
            #line 19 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
   Write(Resource.Import);

            
            #line default
            #line hidden
WriteLiteral("\n\t</button>\r\n");

            
            #line 21 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
WriteLiteral("\t<script type=\"text/javascript\">\n\t\n\t\tvar isPublicContacts = ");

            
            #line 23 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                            Write(Html.Raw(isPublicContacts.ToString().ToLower()));

            
            #line default
            #line hidden
WriteLiteral(";\n\t\n\t\t$(function () {\n\t\t\t\n\t\t\t$(\"#");

            
            #line 26 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
   Write(buttonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 26 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                                                         Write(buttonId);

            
            #line default
            #line hidden
WriteLiteral("\'});\n\t\t\t$(\"#");

            
            #line 27 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
   Write(buttonId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\n\t\t\t\tevent.preventDefault();\n\t\t\t\tshowSelectDialog({\n\t\t" +
"\t\t\t\tTitle: \'");

            
            #line 30 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
              Write(Resource.ImportContacts);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\t\tObjectOIDsText: ");

            
            #line 31 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                   Write(Html.Raw(filtrObjectOIDsText));

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\t\t\tHierarchyTagText: \'");

            
            #line 32 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                      Write(DS.TPropertyTagExtensions.ToStringRepresentation(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.Attributes.AddressBooks.Tag));

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\t\tContainerURL: \'");

            
            #line 33 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                  Write(Url.Action("SelectContainer", "ObjectContainer"));

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\t\tDisableContextMenuInTree: true,\n\t\t\t\t\t\tUserID : \"");

            
            #line 35 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
            Write(Web.Helpers.HashCodeHelper.GetUserHashCode(dravodorSession));

            
            #line default
            #line hidden
WriteLiteral("\"\n\t\t\t\t\t},\n\t\t\t\t\t");

            
            #line 37 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
Write(showInformationMesageInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\t\tfunction (result) {\n\t\t\t\t\t\tif(isPublicContacts) {\n\t\t\t\t\t\t\tShowQuest" +
"ion(\n\t\t\t\t\t\t\t\t\'");

            
            #line 40 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                  Write(Resource.ImportContacts);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\t\t\t\t\'");

            
            #line 41 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                  Write(Resource.DoYouWontCopyOrAddReference);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\t\t\t\t\'");

            
            #line 42 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                  Write(Resource.CopyСontacts);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\t\t\t\t\'");

            
            #line 43 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                  Write(Resource.CreateLinkContacts);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\t\t\t\tfunction() { importContacts(result, true); },\n\t\t\t\t\t\t\t\tfunction() { "+
"importContacts(result, false); }\n\t\t\t\t\t\t\t);\n\t\t\t\t\t\t} else {\n\t\t\t\t\t\t\timportConta" +
"cts(result, false);\n\t\t\t\t\t\t}\n\t\t\t\t\t}\n\t\t\t\t);\n\t\t\t});\n\t\t\t\n\t\t\t\n\t\t});\n\n\t\tfunction imp" +
"ortContacts(contactsOIDs, copyContacts) {\n\t\t\t$.ajax({\n\t\t\t\ttype: \"post\",\n\t\t\t\turl: \'/Mai" +
"l/ImportContacts\',\n\t\t\t\tdata: $.postify({ contactFolderOID: \'");

            
            #line 61 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                                  Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', contactsOIDs: contactsOIDs, copyContacts :copyContacts }),\n\t\t\t\tsuccess: function" +
" (data) {\n\t\t\t\t\tif(data && data.result) {\n\t\t\t\t\t\tReloadGrid2(\'");

            
            #line 64 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                         Write(Model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 64 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                                             Write(Model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 64 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                                                                  Write(Model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 64 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                                                                                          Write(Model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\t\t\t\t} else {\n\t\t\t\t\t\tShowException(\'");

            
            #line 66 "..\..\Views\Contact\Buttons\_ImportButton.cshtml"
                            Write(Resource.ContactsImportError);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\n\t\t\t\t\t}\n\t\t\t\t}\n\t\t\t});\n\t\t}\n\n\t</script" +
">\n");

        }
    }
}
