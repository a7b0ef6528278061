using System;
using System.Web;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Helpers;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using Microsoft.CSharp.RuntimeBinder;
using System.Web.Script.Serialization;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Interfaces;
using Dravodor.JalmeZo.ApplicationServer.Interfaces.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Folders;
using Dravodor.JalmeZo.ApplicationServer.Converters;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings;
using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;

using JalmeZo.Web.Models;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models.Grid;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models.Folders;
using JalmeZo.Web.Models.Common;
using JalmeZo.Web.Mail.Models.Mail;
using JalmeZo.Web.Mail.Models.Contact;

using JalmeZo.Web.Mail.Models;
using JalmeZo.Web.SimpleControls.Helpers;
using JalmeZo.Web.SimpleControls.Model;
using JalmeZo.Web.ObjectContainer.Models.EasyContainer;

namespace JalmeZo.Web.Mail.Views.Contact
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
[System.Web.WebPages.PageVirtualPathAttribute("~/Views/Contact/_DistributionListControl.cshtml")]
public class _Page_Views_Contact__DistributionListControl_cshtml : System.Web.Mvc.WebViewPage<PartialFormModel>    {
        public _Page_Views_Contact__DistributionListControl_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 20 "..\..\Views\Contact\_DistributionListControl.cshtml"
  
	bool isCurrentUserGuest = ViewBag.IsCurrentUserGuest is bool ? (bool)ViewBag.IsCurrentUserGuest : false;
	string addContacts_Button = ((ObjectModel)Model).ObjectOID + "-importContactsButtonID";
	string removeContacts_Button = ((ObjectModel)Model).ObjectOID + "-hiddenContactsOIDsID";
	
	string beforeSaveDivID = string.Empty;
	var session = ViewBag.JalmeZoSession as IJalmeZoSession;
	
	var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;
	bool isDocumentOpenInNewWindow = webClientSettings.ShowDocumentInNewWindow;
	string saveButtonID = ((ObjectModel)Model).ObjectOID + "button-save";
	beforeSaveDivID = ((ObjectModel)Model).ObjectOID + "-beforeSaveDiv";
	
	string nameControlID = string.Empty;

            
            #line default
            #line hidden
WriteLiteral("\t<div id=\"");


            
            #line 37 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(beforeSaveDivID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"alert\" style=\"display:none; margin-top: 5px;\">\n\t</div>\n");



WriteLiteral("\t<div class=\"distributionList-field-table\">\n\t\t<div class=\"distributionList-field-row\">\n\t\t\t<div class=\"distributionList-field-row-cell-label\">\n\t\t\t\t<span>");


            
            #line 49 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(Resource.Name);

            
            #line default
            #line hidden
WriteLiteral("</span>\n\t\t\t</div>\n\t\t\t<div class=\"distributionList-field-row-cell-editor\">\n");



            
            #line 52 "..\..\Views\Contact\_DistributionListControl.cshtml"
 
	var settings = SimpleControlSettingsBuilder.Create(Model, DistributionListPartialFormInfo.FormUniqueName, PropertyTags.DisplayName);
	var propertyName = settings.PropertyName;
	nameControlID = settings.EditorControlID;
	SimpleControlHelper.SimpleControl(Html, settings);

            
            #line default
            #line hidden
WriteLiteral("\t\t\t</div>\n\t\t</div>\n\t</div>\n");


            
            #line 58 "..\..\Views\Contact\_DistributionListControl.cshtml"
if (!isCurrentUserGuest) {
            
            #line default
            #line hidden
WriteLiteral(" \t\t<div id=\"toolbar\" class=\"toolbar\">\n\t\t\t<button id=\"");


            
            #line 60 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(addContacts_Button);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default importContactButton\" name=\"Submit\" title=\"");


            
            #line 60 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                         Write(Resource.Add);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t\t<img src=\"");


            
            #line 61 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.ImportContacts.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");


            
            #line 61 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                                                        Write(Resource.Add);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t\t\t");


            
            #line 62 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(Resource.Add);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</button>\n\t\t\t<button id=\"");


            
            #line 64 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(removeContacts_Button);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default contactDeleteButton\" name=\"Submit\" title=\"");


            
            #line 64 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                                     Write(Resource.Delete);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t\t\t<img src=\"");


            
            #line 65 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.Contact_user_delete.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");


            
            #line 65 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                                                          Write(Resource.Delete);

            
            #line default
            #line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t\t\t");


            
            #line 66 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(Resource.Delete);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</button>\n\t\t</div>\n");


            
            #line 68 "..\..\Views\Contact\_DistributionListControl.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\t<div style=\"clear: both;\"></div>\n");


            
            #line 70 "..\..\Views\Contact\_DistributionListControl.cshtml"
 
	var containerSettings = new EasyContainerSettings();

	containerSettings.Columns = new EasyColumnSettings[] {
		new EasyColumnSettings { 
			Type = EasyColumnSettingsType.Image,
			Title = "Ic",
			Image = AdditionalContentHelper.GetAdditionalContentURL("JalmeZo.Web.ObjectContainer.Content.images.ImageCategoryIcon.png"),
			Width = 24
		},
		new EasyColumnSettings { 
			Type = EasyColumnSettingsType.Text, 
			Width = 450, 
			Title = Resource.Column_Name
		},
		new EasyColumnSettings { 
			Type = EasyColumnSettingsType.Text, 
			Width = 550, 
			Title = Resource.Column_Address
		}
	};

	containerSettings.ShowCheckbox = true;
	containerSettings.MainDivID = "DistriburionList";
	containerSettings.RowView = "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Contact._DistributionListRow.cshtml";
	containerSettings.RowsData = Model.GetPartialPropertyValue(DistributionListPartialFormInfo.FormUniqueName, "Address") as AddressDescription2[];

    Html.RenderPartial("~/Plugin/JalmeZo.Web.ObjectContainer.dll/JalmeZo.Web.ObjectContainer.Views.EasyContainer._EasyContainerControl.cshtml", containerSettings);

#region addContactsDialogSettings

				List<DS.OID> oIDs = new List<DS.OID>();
				
				using (var container = Model.JalmeZoSession.OpenObject(AddressBookContainer.OID))
				{
					if (container[AddressBookContainer.Attributes.AddressBooks.Tag].Exists)
					{
						oIDs.AddRange(container[AddressBookContainer.Attributes.AddressBooks.Tag].OIDs);
					}
				}

				DS.OID globalAddressBookOID = Model.JalmeZoSession.Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.GlobalAddressBookFolder);

				if (!globalAddressBookOID.IsEmptyOrUnspecified())
				{
					oIDs.Add(globalAddressBookOID);
				}

				var serializer = new JavaScriptSerializer();
				var oidStrings = serializer.Serialize(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(oIDs.ToArray()));

#endregion


            
            #line default
            #line hidden
WriteLiteral("\t<script type=\"text/javascript\">\n\n\t\tvar gridSettings = ");


            
            #line 122 "..\..\Views\Contact\_DistributionListControl.cshtml"
                      Write(Html.Raw(containerSettings.ToJson()));

            
            #line default
            #line hidden
WriteLiteral(";\n\n\t\tsubscribeFormEvent(\r\n\t\t\t$('#");


            
            #line 124 "..\..\Views\Contact\_DistributionListControl.cshtml"
            Write(nameControlID);

            
            #line default
            #line hidden
WriteLiteral("'),\r\n\t\t\t'endEdit',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tif ($.trim($('#");


            
            #line 127 "..\..\Views\Contact\_DistributionListControl.cshtml"
             Write(nameControlID);

            
            #line default
            #line hidden
WriteLiteral("').val()) == '') {\r\n\t\t\t\t\te.preventDefault();\r\n\r\n\t\t\t\t\tshowTestResultDIV($(\"#");


            
            #line 130 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                  Write(beforeSaveDivID);

            
            #line default
            #line hidden
WriteLiteral("\"), htmlDecode('");


            
            #line 130 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                            Write(Resource.NameIsEmpty);

            
            #line default
            #line hidden
WriteLiteral("'), \"alert-danger\");\r\n\r\n\t\t\t\t\t$('#");


            
            #line 132 "..\..\Views\Contact\_DistributionListControl.cshtml"
                 Write(saveButtonID);

            
            #line default
            #line hidden
WriteLiteral("').attr(\"disabled\", false);\r\n\t\t\t\t}\n\t\t\t});\n\n\t\t$(\"#");


            
            #line 136 "..\..\Views\Contact\_DistributionListControl.cshtml"
            Write(removeContacts_Button);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");


            
            #line 136 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                                 Write(removeContacts_Button);

            
            #line default
            #line hidden
WriteLiteral("'});\n\t\t$(\"#");


            
            #line 137 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(removeContacts_Button);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\n\t\t\tevent.preventDefault();\n\n\t\t\tvar addressToRemove  = getSelectedRowsDataTags('#");


            
            #line 140 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                               Write(containerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("');\n\t\t\tif(addressToRemove.length == 0)\n\t\t\t\treturn;\n\n\t\t\t$.showMessageBox({\n\t\t\t\ttitle: \"");


            
            #line 144 "..\..\Views\Contact\_DistributionListControl.cshtml"
                   Write(Resource.DeleteContacts);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\t\t\tcontent: \"");


            
            #line 145 "..\..\Views\Contact\_DistributionListControl.cshtml"
                     Write(Resource.RemoveSelectedContacts);

            
            #line default
            #line hidden
WriteLiteral("\",\n\t\t\t\ttype: 'question',\n\t\t\t\tCloseButtonText: ObjectContainerLocalizationText.Cancel,\n\t\t\t\tOkButtonDoneFunction: deleteSelectedContacts\n\t\t\t});\n\t\t});\n\n\t\tfunction deleteSelectedContacts(){\n\t\t\tvar addressToRemove  = getSelectedRowsDataTags('#");


            
            #line 152 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                               Write(containerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("');\n\t\t\tif(addressToRemove.length == 0)\n\t\t\t\treturn;\n\n\t\t\t$.ajax({\n\t\t\t\ttype: \"POST\",\n\t\t\t\turl: getBaseURL() + 'Mail/RemoveFromDistributionGroup',\n\t\t\t\tdata: $.postify({ distributionGroupOID: \"");


            
            #line 158 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                    Write(((ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\", addressDescriptionHolders: addressToRemove }),\n\t\t\t\tdataType: \"json\",\n\t\t\t\tsuccess: function (data, textStatus) {\n\t\t\t\t\tif(data &&  data.errorMessage) {\n\t\t\t\t\t\tShowException('");


            
            #line 161 "..\..\Views\Contact\_DistributionListControl.cshtml"
                        Write(Resource.DeleteContacts);

            
            #line default
            #line hidden
WriteLiteral("', data.errorMessage, data.exception);\n\t\t\t\t\t} else {\n\t\t\t\t\t\tgridSettings.RowsData = null;\n\t\t\t\t\t\tReloadDistributionListGrid('#");


            
            #line 163 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                               Write(containerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("', data.result);\n\t\t\t\t\t}\n\t\t\t\t}\n\t\t\t});\n\t\t}\n\n\t\tfunction ReloadDistributionListGrid(easyContainerID, rowsData) {\n\t\t\t\n\t\t\t$.ajax({\n\t\t\t\ttype: \"POST\",\n\t\t\t\turl: getBaseURL() + 'Mail/DistributionListObjectList',\n\t\t\t\tdata: $.postify({Settings: gridSettings, Address: rowsData}),\n\t\t\t\t//dataType: \"json\",\n\t\t\t\tsuccess: function (data, textStatus) {\n\t\t\t\t\t$(easyContainerID).replaceWith( data );\n\t\t\t\t}\n\t\t\t});\n\t\t}\n\n\t\t$(\"#");


            
            #line 175 "..\..\Views\Contact\_DistributionListControl.cshtml"
            Write(addContacts_Button);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");


            
            #line 175 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                                                              Write(addContacts_Button);

            
            #line default
            #line hidden
WriteLiteral("'});\n\t\t$(\"#");


            
            #line 176 "..\..\Views\Contact\_DistributionListControl.cshtml"
Write(addContacts_Button);

            
            #line default
            #line hidden
WriteLiteral("\").click(function(event) {\n\t\t\tevent.preventDefault();\n\n\t\t\tshowSelectDialog({\n\t\t\t\tTitle: '");


            
            #line 179 "..\..\Views\Contact\_DistributionListControl.cshtml"
                   Write(Resource.SelectAddress);

            
            #line default
            #line hidden
WriteLiteral("',\n\t\t\t\tObjectOIDsText: ");


            
            #line 180 "..\..\Views\Contact\_DistributionListControl.cshtml"
                           Write(Html.Raw(oidStrings));

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\t\tHierarchyTagText: '");


            
            #line 181 "..\..\Views\Contact\_DistributionListControl.cshtml"
                              Write(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookContainer.Attributes.AddressBooks.Tag.ToStringRepresentation());

            
            #line default
            #line hidden
WriteLiteral("',\n\t\t\t\tContainerURL: '");


            
            #line 182 "..\..\Views\Contact\_DistributionListControl.cshtml"
                          Write(Url.Action("SelectContainer", "ObjectContainer"));

            
            #line default
            #line hidden
WriteLiteral("',\n\t\t\t\tDisableContextMenuInTree: true,\n\t\t\t\tUserID : \"");


            
            #line 184 "..\..\Views\Contact\_DistributionListControl.cshtml"
                      Write(HashCodeHelper.GetUserHashCode(session));

            
            #line default
            #line hidden
WriteLiteral("\"\n\t\t\t},\n\t\t\t");


            
            #line 186 "..\..\Views\Contact\_DistributionListControl.cshtml"
   Write(isDocumentOpenInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\n\t\t\tfunction (result) {\n\t\t\t\t\n\t\t\t\t$.ajax({\n\t\t\t\t\ttype: \"POST\",\n\t\t\t\t\turl: '");


            
            #line 190 "..\..\Views\Contact\_DistributionListControl.cshtml"
                       Write(Url.Action("GetAddressesDictionary", "MailControls"));

            
            #line default
            #line hidden
WriteLiteral("',\n\t\t\t\t\tdata: $.postify({ \"addressStringOIDs\": result}),\n\t\t\t\t\tdataType :\"json\",\n\t\t\t\t\tsuccess: function (data) {\n\t\t\t\t\t\t\tif (data && data.errorMessage){\n\t\t\t\t\t\t\t\tShowException(\"");


            
            #line 194 "..\..\Views\Contact\_DistributionListControl.cshtml"
                          Write(Resource.ErrorGettingAddress);

            
            #line default
            #line hidden
WriteLiteral("\", data.errorMessage, data.exception);\n\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\telse{\n\t\t\t\t\t\t\t\tvar dictionary = data.result;\n\t\t\t\t\t\t\t\tvar contactsOIDs = [];\r\n\t\t\t\t\t\t\t\tvar multiContacts = [];\r\n\r\n\t\t\t\t\t\t\t\tfor (var i in dictionary) {\r\n\t\t\t\t\t\t\t\t\tif (dictionary[i] != null) {\n\t\t\t\t\t\t\t\t\t\tif (dictionary[i].length == 1) {\n\t\t\t\t\t\t\t\t\t\t\tcontactsOIDs.push(dictionary[i][0]);\n\t\t\t\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\t\t\t\telse if (dictionary[i].length > 1) {\n\t\t\t\t\t\t\t\t\t\t\tmultiContacts = multiContacts.concat(dictionary[i]);\n\t\t\t\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\t\t}\n\t\t\t\t\t\t\t\tselectAddressesFromMultiContacts(multiContacts, addContacts);\n\t\t\t\t\t\t\t\taddContacts(contactsOIDs);\n\t\t\t\t\t\t\t}\n\t\t\t\t\t\t}\n\t\t\t\t\t});\n\t\t\t\t});\n\t\t\t});\n\n\t\tfunction addContacts(contactsOIDs)\n\t\t{\n\t\t\tif(contactsOIDs.length == 0)\n\t\t\t\treturn;\n\n\t\t\t$.ajax({\n\t\t\t\ttype: \"POST\",\n\t\t\t\turl: getBaseURL() + 'Mail/AddToDistributionGroup',\n\t\t\t\tdata: $.postify({ distributionGroupOID: \"");


            
            #line 220 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                                    Write(((ObjectModel)Model).ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\", addressDescriptionHolders: contactsOIDs }),\n\t\t\t\tdataType: \"json\",\n\t\t\t\tsuccess: function (data2, textStatus) {\n\t\t\t\t\tif(data2 &&  data2.errorMessage) {\n\t\t\t\t\t\tShowException('");


            
            #line 223 "..\..\Views\Contact\_DistributionListControl.cshtml"
                        Write(Resource.Adding);

            
            #line default
            #line hidden
WriteLiteral("', data2.errorMessage, data2.exception);\n\t\t\t\t\t} else {\n\t\t\t\t\t\tgridSettings.RowsData = null;\n\t\t\t\t\t\tReloadDistributionListGrid('#");


            
            #line 225 "..\..\Views\Contact\_DistributionListControl.cshtml"
                                               Write(containerSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("', data2.result);\n\t\t\t\t\t}\n\t\t\t\t}\n\t\t\t});\n\t\t}\n\n\t</script>\n");


        }
    }
}
