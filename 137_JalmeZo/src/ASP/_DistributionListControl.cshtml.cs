#pragma warning disable 1591
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.Security;
    using System.Web.UI;
    using DS;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Mail.Models.Contact;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.EasyContainer;
    using JalmeZo.Web.SimpleControls.Helpers;
    using JalmeZo.Web.SimpleControls.Model;
    using JalmeZo.Web.Mail.Views.Contact;
    using Resource = JalmeZo.Web.Mail.Views.Contact.Resource;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    
    #line 1 "..\..\Views\Contact\_DistributionListControl.cshtml"
    using JalmeZo.Web.Mail.Views.Contact;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/_DistributionListControl.cshtml")]
    public class _Views_Contact__DistributionListControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Contact__DistributionListControl_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 19 "..\..\Views\Contact\_DistributionListControl.cshtml"
  
	bool isGuest = ViewBag.IsCurrentUserGuest is bool && (bool)ViewBag.IsCurrentUserGuest;
	string importContactsButtonID = Model.ObjectOID + "-importContactsButtonID";
	string deleteContactsButtonID = Model.ObjectOID + "-hiddenContactsOIDsID";
	String browserName = String.Empty;
	IJalmeZoSession jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
	
	bool showDocumentInNewWindow = (ViewBag.WebClientSettings as WebClientSettings).ShowDocumentInNewWindow;

	string saveButtonID = Model.ObjectOID + "button-save";
	string beforeSaveDivID = Model.ObjectOID + "-beforeSaveDiv";

	string simpleControlEditor= String.Empty;

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteAttribute("id", Tuple.Create(" id=\"", 1139), Tuple.Create("\"", 1158)
            
            #line 31 "..\..\Views\Contact\_DistributionListControl.cshtml"
, Tuple.Create(Tuple.Create("", 1144), Tuple.Create<System.Object, System.Int32>(beforeSaveDivID
            
            #line default
            #line hidden
, 1144), false)
);

WriteLiteral(" class=\"alert\"");

WriteLiteral(" style=\"display:none; margin-top: 5px;\"");

WriteLiteral(">\n\t</div>\n");

WriteLiteral("\t<div");

WriteLiteral(" class=\"distributionList-field-table\"");

WriteLiteral(">\n\t\t<div");

WriteLiteral(" class=\"distributionList-field-row\"");

WriteLiteral(">\n\t\t\t<div");

WriteLiteral(" class=\"distributionList-field-row-cell-label\"");

WriteLiteral(">\n\t\t\t\t<span>");

            
            #line 39 "..\..\Views\Contact\_DistributionListControl.cshtml"
                  Write(Resource.Name);

            
            #line default
            #line hidden
WriteLiteral("</span>\n\t\t\t</div>\n\t\t\t<div");

WriteLiteral(" class=\"distributionList-field-row-cell-editor\"");

WriteLiteral(">\n");

            
            #line 41 "..\..\Views\Contact\_DistributionListControl.cshtml"
		SimpleControlSettings simpleControlSettings = SimpleControlSettingsBuilder.Create(Model, DistributionListPartialFormInfo.FormUniqueName, PropertyTags.DisplayName);
	
		 object distributionName = simpleControlSettings.PropertyName;
		simpleControlEditor = simpleControlSettings.EditorControlID;;

            
            #line default
            #line hidden
            
            #line 44 "..\..\Views\Contact\_DistributionListControl.cshtml"
			SimpleControlHelper.SimpleControl(Html, simpleControlSettings);

            
            #line default
            #line hidden
WriteLiteral("\n");

WriteLiteral("\t\t\t</div>\n\t\t</div>\n\t</div>\n");

            
            #line 48 "..\..\Views\Contact\_DistributionListControl.cshtml"
 if (!isGuest) {

            
            #line default
            #line hidden
WriteLiteral(" \t\t<div");

WriteLiteral(" id=\"toolbar\"");

WriteLiteral(" class=\"toolbar\"");

WriteLiteral(">\n\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 1948), Tuple.Create("\"", 1976)
            
            #line 51 "..\..\Views\Contact\_DistributionListControl.cshtml"
, Tuple.Create(Tuple.Create("", 1953), Tuple.Create<System.Object, System.Int32>(importContactsButtonID
            
            #line default
            #line hidden
, 1953), false)
);

WriteLiteral(" class=\"btn btn-default importContactButton\"");

WriteLiteral(" name=\"Submit\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2035), Tuple.Create("\"", 2087)
            
            #line 51 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                                       , Tuple.Create(Tuple.Create("", 2043), Tuple.Create<System.Object, System.Int32>(Resource.Add
            
            #line default
            #line hidden
, 2043), false)
);

WriteLiteral(">\r\n\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2099), Tuple.Create("\"", 2191)
            
            #line 52 "..\..\Views\Contact\_DistributionListControl.cshtml"
, Tuple.Create(Tuple.Create("", 2105), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.ImportContacts.png")
            
            #line default
            #line hidden
, 2105), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2192), Tuple.Create("\"", 2242)
            
            #line 52 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                     , Tuple.Create(Tuple.Create("", 2198), Tuple.Create<System.Object, System.Int32>(Resource.Add
            
            #line default
            #line hidden
, 2198), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 53 "..\..\Views\Contact\_DistributionListControl.cshtml"
		  Write(Resource.Add);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</button>\n\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 2327), Tuple.Create("\"", 2347)
            
            #line 55 "..\..\Views\Contact\_DistributionListControl.cshtml"
, Tuple.Create(Tuple.Create("", 2332), Tuple.Create<System.Object, System.Int32>(deleteContactsButtonID
            
            #line default
            #line hidden
, 2332), false)
);

WriteLiteral(" class=\"btn btn-default contactDeleteButton\"");

WriteLiteral(" name=\"Submit\"");

WriteAttribute("title", Tuple.Create(" title=\"", 2406), Tuple.Create("\"", 2461)
            
            #line 55 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                                               , Tuple.Create(Tuple.Create("", 2414), Tuple.Create<System.Object, System.Int32>(Resource.Delete
            
            #line default
            #line hidden
, 2414), false)
);

WriteLiteral(">\r\n\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 2473), Tuple.Create("\"", 2570)
            
            #line 56 "..\..\Views\Contact\_DistributionListControl.cshtml"
, Tuple.Create(Tuple.Create("", 2479), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.Contact_user_delete.png")
            
            #line default
            #line hidden
, 2479), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 2571), Tuple.Create("\"", 2624)
            
            #line 56 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                                    , Tuple.Create(Tuple.Create("", 2577), Tuple.Create<System.Object, System.Int32>(Resource.Delete
            
            #line default
            #line hidden
, 2577), false)
);

WriteLiteral(" />&nbsp;\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 57 "..\..\Views\Contact\_DistributionListControl.cshtml"
		  Write(Resource.Delete);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</button>\n\t\t</div>\n");

            
            #line 60 "..\..\Views\Contact\_DistributionListControl.cshtml"
 }

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\n");

            
            #line 61 "..\..\Views\Contact\_DistributionListControl.cshtml"
 
	EasyContainerSettings easyContainerSettings = new EasyContainerSettings
	{
		Columns = new [] {
			new EasyColumnSettings{
				Type = EasyColumnSettingsType.Image,
				Title = "Ic",
				Image = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.ImageCategoryIcon.png"),
				Width = 24},
			new EasyColumnSettings {
				Type = EasyColumnSettingsType.Text,
				Width = 450,
				Title = Resource.Column_Name},
			new EasyColumnSettings {
				Type = EasyColumnSettingsType.Text,
				Width = 550,
				Title = Resource.Column_Address}
		},
		ShowCheckbox = true,
		MainDivID = "DistriburionList",
		RowView = "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact._DistributionListRow.cshtml",
		RowsData = Model.GetPartialPropertyValue(DistributionListPartialFormInfo.FormUniqueName, "Address") as AddressDescription2[]
	};

            
            #line default
            #line hidden
            
            #line 78 "..\..\Views\Contact\_DistributionListControl.cshtml"
 Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.EasyContainer._EasyContainerControl.cshtml", easyContainerSettings);

            
            #line default
            #line hidden
            
            #line 79 "..\..\Views\Contact\_DistributionListControl.cshtml"
   
	List<OID> oids = new List<OID>();
	using(IObjectHolder addressBookContainer = Model.JalmeZoSession.OpenObject(AddressBookContainer.OID))
	{
		if(addressBookContainer[AddressBookContainer.Attributes.AddressBooks.Tag].Exists)
		{
			oids.AddRange(addressBookContainer[AddressBookContainer.Attributes.AddressBooks.Tag].OIDs);
		}
	}
	OID messagingFolderOID = Model.JalmeZoSession.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Contacts);
	if(!messagingFolderOID.IsEmptyOrUnspecified())
	{
		oids.Add(messagingFolderOID);
	}
    JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
	string objectOIDsText = javaScriptSerializer.Serialize(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(oids.ToArray()));

            
            #line default
            #line hidden
WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\n\n\t\tvar gridSettings = ");

            
            #line 103 "..\..\Views\Contact\_DistributionListControl.cshtml"
                    Write(Html.Raw(easyContainerSettings.ToJson()));

            
            #line default
            #line hidden
WriteLiteral(";\n\n\t\tsubscribeFormEvent(\r\n\t\t\t$(\'#");

            
            #line 105 "..\..\Views\Contact\_DistributionListControl.cshtml"
                   Write(simpleControlEditor);

            
            #line default
            #line hidden
WriteLiteral("\'),\r\n\t\t\t\'endEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tif ($.trim($(\'#");

            
            #line 108 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                Write(simpleControlEditor);

            
            #line default
            #line hidden
WriteLiteral("\').val()) == \'\') {\r\n\t\t\t\t\te.preventDefault();\r\n\r\n\t\t\t\t\tshowTestResultDIV($(\"#");

            
            #line 111 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                     Write(beforeSaveDivID);

            
            #line default
            #line hidden
WriteLiteral("\"), htmlDecode(\'");

            
            #line 111 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                           Write(Resource.NameIsEmpty);

            
            #line default
            #line hidden
WriteLiteral("\'), \"alert-danger\");\r\n\r\n\t\t\t\t\t$(\'#");

            
            #line 113 "..\..\Views\Contact\_DistributionListControl.cshtml"
                      Write(saveButtonID);

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"disabled\", false);\r\n\t\t\t\t}\n\t\t\t});\n\n\t\t$(\"#");

            
            #line 117 "..\..\Views\Contact\_DistributionListControl.cshtml"
         Write(deleteContactsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 117 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                      Write(deleteContactsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\'});\n\t\t$(\"#");

            
            #line 118 "..\..\Views\Contact\_DistributionListControl.cshtml"
         Write(deleteContactsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\n\t\t\tevent.preventDefault();\n\n\t\t\tvar addressToRemove  = getSel" +
"ectedRowsDataTags(\'#");

            
            #line 121 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                          Write(easyContainerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\t\tif(addressToRemove.length == 0)\n\t\t\t\treturn;\n\n\t\t\t$.showMessageBox({\n\t" +
"\t\t\ttitle: \"");

            
            #line 125 "..\..\Views\Contact\_DistributionListControl.cshtml"
                    Write(Resource.DeleteContacts);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\t\t\tcontent: \"");

            
            #line 126 "..\..\Views\Contact\_DistributionListControl.cshtml"
                     Write(Resource.RemoveSelectedContacts);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\t\t\ttype: \'question\',\n\t\t\t\tCloseButtonText: ObjectContainerLocalizationText.Can" +
"cel,\n\t\t\t\tOkButtonDoneFunction: deleteSelectedContacts\n\t\t\t});\n\t\t});\n\n\t\tfunction d" +
"eleteSelectedContacts(){\n\t\t\tvar addressToRemove  = getSelectedRowsDataTags(\'#");

            
            #line 132 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                Write(easyContainerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\');\n\t\t\tif(addressToRemove.length == 0)\n\t\t\t\treturn;\n\n\t\t\t$.ajax({\n\t\t\t\ttype: " +
"\"POST\",\n\t\t\t\turl: getBaseURL() + \'Mail/RemoveFromDistributionGroup\',\n\t\t\t\tdata: " +
"$.postify({ distributionGroupOID: \"");

            
            #line 137 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                         Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\", addressDescriptionHolders: addressToRemove }),\n\t\t\t\tdataType: \"json\",\n\t\t\t\t" +
"success: function (data, textStatus) {\n\t\t\t\t\tif(data &&  data.errorMessage) {\n\t" +
"\t\t\t\t\t\tShowException(\'");

            
            #line 140 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                      Write(Resource.DeleteContacts);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\n\t\t\t\t\t} else {\n\t\t\t\t\t\tgridSettings.Ro" +
"wsData = null;\n\t\t\t\t\t\tReloadDistributionListGrid(\'#");

            
            #line 142 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                  Write(easyContainerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\', data.result);\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\tfunction ReloadD" +
"istributionListGrid(easyContainerID, rowsData) {\r\n\t\t\t\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: " +
"\"POST\",\r\n\t\t\t\turl: getBaseURL() + \'Mail/DistributionListObjectList\',\r\n\t\t\t\tdata:" +
" $.postify({Settings: gridSettings, Address: rowsData}),\r\n\t\t\t\t//dataType: \"json" +
"\",\r\n\t\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\t\t$(easyContainerID).r" +
"eplaceWith( data );\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\t$(\"#");

            
            #line 150 "..\..\Views\Contact\_DistributionListControl.cshtml"
         Write(importContactsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 150 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                     Write(importContactsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\'});\n\t\t$(\"#");

            
            #line 151 "..\..\Views\Contact\_DistributionListControl.cshtml"
         Write(importContactsButtonID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\n\t\t\tevent.preventDefault();\n\n\t\t\tshowSelectDialog({\n\t\t" +
"\t\tTitle: \'");

            
            #line 154 "..\..\Views\Contact\_DistributionListControl.cshtml"
                  Write(Resource.SelectAddress);

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tObjectOIDsText: ");

            
            #line 155 "..\..\Views\Contact\_DistributionListControl.cshtml"
                           Write(Html.Raw(objectOIDsText));

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\tHierarchyTagText: \'");

            
            #line 156 "..\..\Views\Contact\_DistributionListControl.cshtml"
                              Write(AddressBookContainer.Attributes.AddressBooks.Tag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tContainerURL: \'");

            
            #line 157 "..\..\Views\Contact\_DistributionListControl.cshtml"
                          Write(Url.Action("SelectContainer", "ObjectContainer"));

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\tDisableContextMenuInTree: true,\n\t\t\t\tUserID : \"");

            
            #line 159 "..\..\Views\Contact\_DistributionListControl.cshtml"
                    Write(HashCodeHelper.GetUserHashCode(jalmeZoSession));

            
            #line default
            #line hidden
WriteLiteral("\"\n\t\t\t},\n");

WriteLiteral("\t\t\t");

            
            #line 161 "..\..\Views\Contact\_DistributionListControl.cshtml"
   Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\tfunction (result) {\n\t\t\t\t\n\t\t\t\t$.ajax({\n\t\t\t\t\ttype: \"POST\",\n\t\t\t\t\turl: \'");

            
            #line 166 "..\..\Views\Contact\_DistributionListControl.cshtml"
                     Write(Url.Action("GetAddressesDictionary", "MailControls"));

            
            #line default
            #line hidden
WriteLiteral("\',\n\t\t\t\t\tdata: $.postify({ \"addressStringOIDs\": result}),\n\t\t\t\t\tdataType :" +
"\"json\",\n\t\t\t\t\tsuccess: function (data) {\n\t\t\t\t\t\t\tif (data && data.errorMessage){" +
"\n\t\t\t\t\t\t\t\tShowException(\"");

            
            #line 169 "..\..\Views\Contact\_DistributionListControl.cshtml"
                       Write(Resource.ErrorGettingAddress);

            
            #line default
            #line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse{\r\n\t\t\t\t\t\t\t" +
"\tvar dictionary = data.result;\r\n\t\t\t\t\t\t\t\tvar contactsOIDs = [];\r\n\t\t\t\t\t\t\t\tv" +
"ar multiContacts = [];\r\n\r\n\t\t\t\t\t\t\t\tfor (var i in dictionary) {\r\n\t\t\t\t\t\t\t\t\t" +
"if (dictionary[i] != null) {\r\n\t\t\t\t\t\t\t\t\t\tif (dictionary[i].length == 1) {\r\n\t" +
"\t\t\t\t\t\t\t\t\t\tcontactsOIDs.push(dictionary[i][0]);\r\n\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t" +
"\t\t\t\t\telse if (dictionary[i].length > 1) {\r\n\t\t\t\t\t\t\t\t\t\t\tmultiContacts = m" +
"ultiContacts.concat(dictionary[i]);\r\n\t\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t" +
"\t}\r\n\t\t\t\t\t\t\t\tselectAddressesFromMultiContacts(multiContacts, addContacts);" +
"\r\n\t\t\t\t\t\t\t\taddContacts(contactsOIDs);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t});" +
"\r\n\t\t\t\t});\r\n\t\t\t});\r\n\r\n\t\tfunction addContacts(contactsOIDs)\r\n\t\t{\r\n\t\t\tif" +
"(contactsOIDs.length == 0)\r\n\t\t\t\treturn;\r\n\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\"" +
",\r\n\t\t\t\turl: getBaseURL() + \'Mail/AddToDistributionGroup\',\r\n\t\t\t\tdata: $.postify" +
"({ distributionGroupOID: \"");

            
            #line 211 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                         Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\", addressDescriptionHolders: contactsOIDs }),\n\t\t\t\tdataType: \"json\",\n\t\t\t\tsu" +
"ccess: function (data2, textStatus) {\n\t\t\t\t\tif(data2 &&  data2.errorMessage) {\n\t\t\t" +
"\t\t\tShowException(\'");

            
            #line 214 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                  Write(Resource.Adding);

            
            #line default
            #line hidden
WriteLiteral("\', data2.errorMessage, data2.exception);\n\t\t\t\t\t} else {\n\t\t\t\t\t\tgridSettings.Row" +
"sData = null;\n\t\t\t\t\t\tReloadDistributionListGrid(\'#");

            
            #line 216 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                  Write(easyContainerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\', data2.result);\n\t\t\t\t\t}\n\t\t\t\t}\n\t\t\t});\n\t\t}\n\n\t</script>\n");

WriteLiteral("\n");

        }
    }
}
#pragma warning restore 1591
