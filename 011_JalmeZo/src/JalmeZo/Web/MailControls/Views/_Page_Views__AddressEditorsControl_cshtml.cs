#pragma warning disable 1591

namespace JalmeZo.Web.MailControls.Views {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Transactions;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using DS;
    using Dravodor.JalmeZo.ObjectModel.Data.UserSettings.WebClient;
    using JalmeZo.Web;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.MailControls.Models;
    using JalmeZo.Web.Models;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_AddressEditorsControl.cshtml")]
    public class _Page_Views__AddressEditorsControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {


        public _Page_Views__AddressEditorsControl_cshtml() {
        }
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        public override void Execute() {

WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\_AddressEditorsControl.cshtml"
  
	if (Model.EditMode == JalmeZo.Web.Models.EditMode.View)
	{

            
            #line default
            #line hidden
WriteLiteral("\t<div>\r\n");

            
            #line 7 "..\..\Views\_AddressEditorsControl.cshtml"
		  Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressViewControl.cshtml", Model);
	
            
            #line default
            #line hidden
WriteLiteral("\t</div>\r\n");

            
            #line 9 "..\..\Views\_AddressEditorsControl.cshtml"
		return;
	}

	var idPrefix = Model.ObjectOID.GetStringHashCode();
	var fromAddressesContainerToHide = idPrefix + "-FromContainerToHide";

	var fromAddressesDIV = idPrefix + "-FromAddressesDIV";
	var toAddressesDIV = idPrefix + "-ToAddressesDIV";
	var copyAddressesDIV = idPrefix +	 "-CopyAddressesDIV";
	var bCopyAddressesDIV = idPrefix + "-BCopyAddressesDIV";

	var buttonFromID = idPrefix + "-button-from";
	var buttonToID = idPrefix + "-button-to";
	var buttonCopyID = idPrefix + "-button-copy";
	var buttonBCopyID = idPrefix + "-button-bCopy";

	var buttonMailBcopy = idPrefix + "-button-mail-bcopy";

	var buttonBC = idPrefix + "-buttonBC";
	var buttonBCHidden = idPrefix + "-buttonBCHidden";
	var buttonShowFromString = idPrefix + "-buttonShowFrom";
	var chooseOtherAddressToUserString = idPrefix + "-chooseOtherAddressToUser";
	var buttonShowFromHidden = idPrefix + "-buttonShowFromHidden";

	var addressDescriptions =
		Model.GetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses") as
			Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3[];
	if (addressDescriptions == null)
		addressDescriptions = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3[]{};

	var defaultAddressDescription =
		Model.GetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "DefaultAddress") as
			Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3;
	if (defaultAddressDescription == null)
		defaultAddressDescription = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3();

	var fromMenuList =
		Model.GetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "AddressDescriptionMenuList") as Dictionary<string,string>;

	var sender =
		Model.GetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "Sender") as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2;
	var senderOnBehalfOf =
		Model.GetPartialPropertyValue(AddressEditorsPartialActionInfo.FormUniqueName, "SentRepresenting") as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2;

	if (senderOnBehalfOf != null)
	{
		 defaultAddressDescription.Address = senderOnBehalfOf.Address;
		 defaultAddressDescription.Name = senderOnBehalfOf.Name;
		 defaultAddressDescription.Type = senderOnBehalfOf.Type;
		 defaultAddressDescription.ObjectOID = senderOnBehalfOf.ObjectOID;
		 defaultAddressDescription.UserOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
	}
	else if (sender != null)
	{
		 defaultAddressDescription.Address = sender.Address;
		 defaultAddressDescription.Name = sender.Name;
		 defaultAddressDescription.Type = sender.Type;
		 defaultAddressDescription.ObjectOID = sender.ObjectOID;
		 defaultAddressDescription.UserOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
	}

	var targetToInitialValues =
		Model.GetPartialPropertyStringValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "ToAddressesSerialized");

	var targetCcInitialValues =
		Model.GetPartialPropertyStringValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "CcAddressesSerialized");

	var targetBccInitialValues =
		Model.GetPartialPropertyStringValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "BcAddressesSerialized");

	var fromOnPartialPostBackReceived =
		Model.GetPartialPropertyValue(AddressesPartialContainerObjectController.AddressPartialUniqueName, "FromAddressRepresenting_Saved") as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3;

	if (fromOnPartialPostBackReceived != null)
	{
		defaultAddressDescription = fromOnPartialPostBackReceived;
	}

	var settingsHidden = new AddressEditorSettings()
	{
		Addresses = string.Empty,
		ModelFieldName = "FromAddressesHide",
		PrefixId = idPrefix,
		MainDivID = fromAddressesDIV,
		SelectOne=true,
		ModelFieldID = "FromAddressesHide"
	};

    var sendOnContractsAddresses = Model.GetPartialPropertyStringValue(AddressEditorsPartialActionInfo.FormUniqueName, "SendOnContacts");

	if (sendOnContractsAddresses == null)
	{
		sendOnContractsAddresses = string.Empty;
	}

    var dsSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
	var webClientSettings = ViewBag.WebClientSettings as WebClientSettings;
	var showInNewWindow = webClientSettings.ShowDocumentInNewWindow;

#line default
#line hidden
WriteLiteral("\t<div style=\"clear: both;\">\r\n\t</div>\r\n");

Write(Html.Hidden("HiddenFieldObjectOID", Model.ObjectOID, new { id = "HiddenFieldObjectOID_ID" }));

WriteLiteral("\t<div style=\"display: table; width: 100%;\">\r\n");

if (addressDescriptions != null && addressDescriptions.Length != 0)
{
WriteLiteral("\t\t\t<script>\r\n\t\t\t\t\tvar ");

Write(Html.Raw("addressDescriptions"));

WriteLiteral(" = ");

Write(Html.Raw(AddressDescriptionHolder.FromAddressDescriptionToJSon(addressDescriptions)));

WriteLiteral(";\r\n\r\n\t\t\t\t\t$(function () {\r\n\t\t\t\t\t\t$(\"#");

Write(buttonFromID);

WriteLiteral("\").click(function (event){\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\t});\r\n\t\t\t\t\t});\r\n\t\t\t</script>\r\n");

WriteLiteral("\t\t\t<div class=\"recipientContainerRow\" id=\"");

Write(fromAddressesContainerToHide);

WriteLiteral("\">\r\n\t\t\t\t<div class='recipientContainerButtonCell'>\r\n\t\t\t\t\t<div class=\"splitButton\">\r\n\t\t\t\t\t\t<div class=\"btn-group\">\r\n\t\t\t\t\t\t\t<button id=\"");

Write(buttonFromID);

WriteLiteral("\" style=\"width: 75px; text-align: left;\" class=\"btn btn-default btn-sm\" tabindex=\"-1\">");

             Write(Resource.FromOutound);

WriteLiteral("</button>\r\n\t\t\t\t\t\t\t<button type=\"button\" class=\"btn btn-default btn-sm dropdown-toggle\" d" +
"ata-toggle=\"dropdown\">\r\n\t\t\t\t\t\t\t\t<span class=\"caret\"></span>\r\n\t\t\t\t\t\t\t</button>\r\n" +
"\t\t\t\t\t\t\t<ul id=\"addressesFromMenu\" class=\"dropdown-menu\" role=\"menu\">\r\n");

if (fromMenuList != null)
{
						foreach (var separator in fromMenuList)
						{
							if (separator.Key.Contains("divider") && separator.Value.Contains("divider")) { 
WriteLiteral("\t\t\t\t\t\t\t\t\t<li class=\"divider\"></li>\r\n");

							}
							else {
WriteLiteral("\t\t\t\t\t\t\t\t\t<li class=\"addressFromMenuItem\" data-func=\"");

                                          Write(separator.Value);

WriteLiteral("\"><a href=\"#\">");

                                                                     Write(separator.Key);

WriteLiteral("</a></li>\r\n");

							}
						
					}
				}

if (fromMenuList != null && fromMenuList.Count > 0) { 
WriteLiteral("\t\t\t\t\t\t\t\t\t<li class=\"divider\"></li>\r\n");

				} 
WriteLiteral("\t\t\t\t\t\t\t\t<li><a href=\"#\" id=\"");

                             Write(chooseOtherAddressToUserString);

WriteLiteral("\">");

                                           Write(Resource.OtherMail);

WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t</ul>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t</d" +
"iv>\r\n\t\t\t\t<div class=\"editor-field recipientContainerEditorCell\">\r\n\t\t\t\t\t<a id=\'AddressD" +
"escription_From\' title=\'");

               Write(defaultAddressDescription.Address);

WriteLiteral("\' style=\'cursor:pointer;color:Blue;text-decoration:underline;\' >");

                                                                           Write(string.IsNullOrWhiteSpace(defaultAddressDescription.Name) ? defaultAddressDescription.Address : (defaultAddressDescription.Name + " (" + defaultAddressDescription.Address + ")"));

WriteLiteral("</a>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\t\r\n");

WriteLiteral("\t\t\t<div>\r\n\t\t\t\t");

Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Name"), defaultAddressDescription.Name, new { id = "FromAddresses_Name" }));

WriteLiteral("\r\n\t\t\t\t");

Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Type"), defaultAddressDescription.Type, new { id = "FromAddresses_Type" }));

WriteLiteral("\r\n\t\t\t\t");

Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Address"), defaultAddressDescription.Address, new { id = "FromAddresses_Address" }));

WriteLiteral("\r\n\t\t\t\t");

Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.AddressOIDText"), defaultAddressDescription.ObjectOID.ToStringRepresentation(), new { id = "FromAddresses_AddressOIDText" }));

WriteLiteral("\r\n\t\t\t\t");

Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.UserOIDText"), defaultAddressDescription.UserOID.ToStringRepresentation(), new { id = "FromAddresses_UserOIDText" }));

WriteLiteral("\r\n\t\t\t\t");

Write(Html.Hidden("FromAddresses.SerializedData"));

WriteLiteral("\r\n\t\t\t</div>\r\n");

}

WriteLiteral("\t\t<div class='recipientContainerRow'>\r\n\t\t\t<div class='recipientContainerButtonCell'" +
">\r\n\t\t\t\t<button type=\"button\" style=\"width: 100px;\" class=\"mailButton btn btn-sm btn-defa" +
"ult\" id=\"");

Write(buttonToID);

WriteLiteral("\" tabindex=\"-1\">");

                                                                                                  Write(Resource.ToOutbound);

WriteLiteral("</button>\r\n\t\t\t</div>\r\n\t\t\t<div class=\"editor-field recipientContainerEditorCell r" +
"ecipientContainerEditorCell-IE\">\r\n");

{
    var settings = new AddressEditorSettings()
        {
			Addresses = targetToInitialValues,
            ModelFieldName = string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "ToAddresses" ),
            ModelFieldID = "ToAddresses",
            PrefixId = idPrefix,
            MainDivID = toAddressesDIV
        };

    Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressEditorControl.cshtml", settings);

WriteLiteral("\t\t\t</div>\r\n\t\t</div>\r\n");

WriteLiteral("\t\t<div class='recipientContainerRow'>\r\n\t\t\t<div class='recipientContainerButtonCe" +
"ll'>\r\n\t\t\t\t<button type=\"button\" style=\"width: 100px;\" class=\"mailButton btn btn-sm btn-de" +
"fault\" id=\"");

Write(buttonCopyID);

WriteLiteral("\" tabindex=\"-1\">");

                                                                                                  Write(Resource.CCOutbound);

WriteLiteral("</button>\r\n\t\t\t</div>\r\n\t\t\t<div class=\"editor-field recipientContainerEditorCell r" +
"ecipientContainerEditorCell-IE\">\r\n");

    settings = new AddressEditorSettings()
    {
        Addresses = targetCcInitialValues,
        ModelFieldName = string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "CopyAddresses"),
        ModelFieldID = "CopyAddresses",
        PrefixId = idPrefix,
        MainDivID = copyAddressesDIV
    };

    Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressEditorControl.cshtml", settings);

WriteLiteral("\t\t\t</div>\r\n\t\t</div>\r\n");

WriteLiteral("\t\t<div class='recipientContainerRow' id='");

Write(buttonMailBcopy);

WriteLiteral("'>\r\n\t\t\t<div class='recipientContainerButtonCell'>\r\n\t\t\t\t<button type=\"button\" s" +
"tyle=\"width: 100px;\" class=\"mailButton btn btn-sm btn-default\" id=\"");

Write(buttonBCopyID);

WriteLiteral("\" tabindex=\"-1\">");

                                                                                                   Write(Resource.BccOutbound);

WriteLiteral("</button>\r\n\t\t\t</div>\r\n\t\t\t<div class=\"editor-field recipientContainerEditorCell r" +
"ecipientContainerEditorCell-IE\">\r\n");

    settings = new AddressEditorSettings()
    {
        Addresses = targetBccInitialValues,
        ModelFieldName = string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "BCopyAddresses"),
        ModelFieldID = "BCopyAddresses",
        PrefixId = idPrefix,
        MainDivID = bCopyAddressesDIV
    };

    Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressEditorControl.cshtml", settings);

WriteLiteral("\t\t\t</div>\r\n\t\t</div>\r\n\t\t<!--END OF MAIN DIV-->\r\n\t\t<div style=\"display: none;\" id=" +
"\"hiddenData\">\r\n");

        Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressEditorControl.cshtml", settingsHidden);

WriteLiteral("\t\t</div>\r\n\t\t\r\n\t\t");

Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", AddressEditorsPartialActionInfo.FormUniqueName, "NewAutocomplitionData"), "", new { id = "NewAutocomplitionData" }));

WriteLiteral("\r\n\t</div>\r\n");

WriteLiteral("<script type=\"text/javascript\">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\'#");

Write(Model.ObjectOID);

WriteLiteral("\' + \'button-save\').attr(\'disabled\', true);\r\n\r\n\t\t$(\'.form-control\').keydown(function" +
"(event){\r\n\t\t\tif(event.keyCode == 13) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\treturn " +
"false;\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\tinitializeBCopyButton(\'#");

Write(buttonBC);

WriteLiteral("\', \'#");

Write(buttonMailBcopy);

WriteLiteral("\', \'");

Write(targetBccInitialValues);

WriteLiteral("\', \'#");

Write(buttonBCHidden);

WriteLiteral("\');\r\n\t\tinitializeShowFromButton(\'");

Write(buttonShowFromString);

WriteLiteral("\', ");

Write(addressDescriptions.Length);

WriteLiteral(", \'#");

Write(fromAddressesContainerToHide);

WriteLiteral("\', \'#");

Write(buttonShowFromHidden);

WriteLiteral("\');\r\n\r\n\t\tif (\'");

Write(sendOnContractsAddresses);

WriteLiteral("\' !== \'\') {\r\n\t\t\tcreateAddresses(\'");

Write(sendOnContractsAddresses);

WriteLiteral("\', $(\'#");

Write(toAddressesDIV);

WriteLiteral("\'));\r\n\t\t}\r\n\r\n\t\t$(document).on(\"click\", \"#modalAddressEditorsDialogOkButton\"," +
" function (event) {\r\n\t\t\t$(\'#modalAddressEditorsDialog\').modal(\'hide\');\r\n\t\t});\r\n\r\n\t\t$(\'#");

Write(chooseOtherAddressToUserString);

WriteLiteral("\').click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tchooseAlternativeAd" +
"dress();\r\n\t\t});\r\n\r\n\t\t$(\"#addressesFromMenu li.addressFromMenuItem\").click(function(event)" +
" {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tvar func = $(this).data(\"func\");\r\n\t\t\t\r\n\t\t\tif " +
"(func == null){\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t\tsetFromAddresses(func.displayName, func.name, " +
"func.type, func.address, func.addressOIDText, func.userOIDText);\r\n\t\t});\r\n\t});\r\n\r\n\tfunction" +
" createAddress(result, textBox) {\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: \'");

            Write(Url.Action("GetAddresses", "MailControls"));

WriteLiteral("\',\r\n\t\t\tdata: $.postify({ \"addressStringOIDs\": result}),\r\n\t\t\tdataType :\"json\"," +
"\r\n\t\t\tsuccess: function (data) {\r\n\t\t\t\tif (data && data.errorMessage) {\r\n\t\t\t\t\tShow" +
"Exception(\"");

               Write(Resource.FailedToGetaddress);

WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\tvar addre" +
"sses = $.parseJSON(data.result);\r\n\t\t\t\t\tclearAllData(textBox);\r\n\t\t\t\t\tif(addresses && addr" +
"esses.length > 0 && addresses[0] && addresses[0].length > 0) {\r\n\t\t\t\t\t\tcreateEmailSpanAndAdd" +
"Address2(textBox, addresses[0][0], true);\r\n\t\t\t\t\t\treturn addresses[0][0];\r\n\t\t\t\t\t" +
"}\r\n\t\t\t\t\treturn null;\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n\tfunction createAddresses(res" +
"ult, textBox) {\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: \'");

            Write(Url.Action("GetAddresses", "MailControls"));

WriteLiteral("\',\r\n\t\t\tdata: $.postify({ \"addressStringOIDs\": result}),\r\n\t\t\tdataType :\"json\"," +
"\r\n\t\t\tsuccess: function (data) {\r\n\t\t\t\tif (data && data.errorMessage){\r\n\t\t\t\t\tShow" +
"Exception(\"");

               Write(Resource.FailedToGetaddress);

WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t}\r\n\t\t\t\telse{\r\n\t\t\t\t\tvar addr" +
"esses = $.parseJSON(data.result);\r\n\t\t\t\t\tvar multiValues = [];\r\n\t\t\t\t\tfor (var value in add" +
"resses) {\r\n\t\t\t\t\t\tif (addresses[value].length == 2){\r\n\t\t\t\t\t\t\tvar smtpAddress = null;\r" +
"\n\t\t\t\t\t\t\tvar jalmezoAddressfound = false;\r\n\t\t\t\t\t\t\tfor (var value2 in addresses[value])" +
"{\r\n\t\t\t\t\t\t\t\tif (addresses[value][value2].Type == \'SMTP\') {\r\n\t\t\t\t\t\t\t\t\tsmtpAddress =" +
" addresses[value][value2];\r\n\t\t\t\t\t\t\t\t\tcontinue;\r\n\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tif (" +
"addresses[value][value2].Type == \'JALMEZO\') {\r\n\t\t\t\t\t\t\t\t\tjalmezoAddressfound = true;\r\n\t\t\t" +
"\t\t\t\t\t\tcontinue;\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\tif (jalmezoAddressfound &&" +
" smtpAddress != null) {\r\n\t\t\t\t\t\t\t\tcreateEmailSpanAndAddAddress2(textBox, smtpAddress, true);" +
"\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\taddresses[value][0].IsFirstAddressOfUser " +
"= true;\r\n\t\t\t\t\t\t\t\tmultiValues = multiValues.concat(addresses[value])\r\n\t\t\t\t\t\t\t}\r\n\r\n\t" +
"\t\t\t\t\t\tcontinue;\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\r\n\t\t\t\t\t\tif (addresses[value].length > 1) {" +
"\r\n\t\t\t\t\t\t\t\taddresses[value][0].IsFirstAddressOfUser = true;\r\n\t\t\t\t\t\t\t\tmultiValues = mu" +
"ltiValues.concat(addresses[value])\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\tcreateEmailSp" +
"anAndAddAddress2(textBox, addresses[value][0], true);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tif " +
"(multiValues.length > 0){\r\n\t\t\t\t\t\tselectAddressInContact(textBox, multiValues);\r\n\t\t\t\t\t}\r\n\t" +
"\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n\tfunction selectAddressFromConacts(showInNewWindow, resul" +
"tCallbackFunction, selectOne) {\r\n\t\tshowSelectDialog2(\r\n\t\t\t{\r\n\t\t\t\tTitle: \'");

Write(Resource.SelectAddress);

WriteLiteral("\',\r\n\t\t\t\tSelectContianerControlUrl: \"Dictionaries/AddressBookSelectContianerControl" +
"\",\r\n\t\t\t\tSingleSelect: selectOne === true,\r\n\t\t\t\tShowButtons: true,\r\n\t\t\t\tSelectedObjectsOIDsText: \"" +
"\",\r\n\t\t\t\tFieldDisplayName: \"");

Write(Resource.Recipients);

WriteLiteral("\",\r\n\t\t\t\tRestriction: \"\",\r\n\t\t\t\tHiddenOIDs: \"\",\r\n\t\t\t\tTag: \"\",\r\n\t\t\t\tUserID : \"");

                       Write(dsSession.GetUserHashCode());

WriteLiteral("\"\r\n\t\t\t},\r\n\t\t\tshowInNewWindow,\r\n\t\t\tresultCallbackFunction,\r\n\t\t\tfunction(){}\r\n\t\t);\r\n" +
"\t}\r\n\r\n\tfunction selectAddressInContact(textBox, addresses)\t{\r\n\t\tselectAddressesFromMultiConta" +
"cts(addresses, function(result){\r\n\t\t\t\t\t\t$(result).each(function(){\r\n\t\t\t\t\t\t\tcreateEmailSpanA" +
"ndAddAddress2(textBox, $(this)[0]);});\r\n\t\t\t\t\t\t});\r\n\t}\r\n\r\n\tfunction selectAddressDescripti" +
"on(textBox, addressDescriptionInfo, callBackFunction) {\r\n\r\n\t\tvar dialogView = \"<div>\";\r\n\r\n\t\tdi" +
"alogView += \"<p> ");

Write(Resource.SelectAddressFor);

WriteLiteral("  \\\"\" + escapeHtmlText(addressDescriptionInfo.Name) + \"\\\"</p>\";\r\n\r\n\t\tfunction escapeHtmlText(text) {\r\n\t\t\treturn $(\'<div/>\').text(" +
"text == null ? \'\' : text).html();\r\n\t\t}\r\n\r\n\t\tfor (var i in addressDescripti" +
"onInfo.Address) {\r\n\t\t\tif (addressDescriptionInfo.Address[i].Address != null) {\r\n\t\t\t\tvar addr" +
"essDescriptionInString = escapeHtmlText(addressDescriptionToString(addressDescriptionInfo.Address[i]));\r\n\r\n\t\t\t\tv" +
"ar button = \"<input name=\'address\' tag=\" + i + \" type=radio style=\'width:16px !important;\'>\" +" +
" addressDescriptionInString + \"<br/>\";\r\n\r\n\t\t\t\tdialogView += button;\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\tdialog" +
"View += \"</div>\";\r\n\r\n\t\tvar win = $(\"<div id=\'dialog-modal\' title=\'");

Write(Resource.SelectAddress);

WriteLiteral("\'><form><fieldset><div></div></fieldset></form></div>\");\r\n\t\twin.find(\"form fieldset:first" +
"\").replaceWith(dialogView);\r\n\t\t$(\"#dialog:ui-dialog\").dialog(\"destroy\");\r\n\r\n\t\twin.on(\'keyd" +
"own\', function(event){\r\n\t\t\tif(event.keyCode == KEY.ESCAPE){\r\n\t\t\t\taddNotResolverAddress(textB" +
"ox.children(\'input:first\'), addressDescriptionInfo.Name);\r\n\t\t\t\tcallBackFunction(false);\r\n\t\t\t}" +
"\r\n\t\t});\r\n\r\n\t\twin.dialog({\r\n\t\t\theight: 300,\r\n\t\t\twidth: 350,\r\n\t\t\tmodal: true,\r\n\t\t\tbuttons" +
": [\r\n\t\t\t\t\t\t{\tclass: \'btn btn-primary\',\r\n\t\t\t\t\t\t\tid: \'selectButtonChoose\',\r\n\t\t\t\t\t\t" +
"\ttext: \'");

Write(Resource.Choose);

WriteLiteral("\',\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\tclick: function () { var check" +
"Box = win.find(\'input:checked\');\r\n\r\n\t\t\t\t\t\t\t\tif (checkBox == null || !checkBox.attr(\'checked" +
"\'))\r\n\t\t\t\t\t\t\t\t\treturn;\r\n\r\n\t\t\t\t\t\t\t\tvar numberText = checkBox.attr(\"tag\");\r\n\t\t\t\t\t\t\t\tv" +
"ar number = parseInt(numberText);\r\n\r\n\t\t\t\t\t\t\t\tcreateEmailSpanAndAddAddress2(textBox, addres" +
"sDescriptionInfo.Address[number]);\r\n\t\t\t\t\t\t\t\tcallBackFunction(true);\r\n\t\t\t\t\t\t\t\t$(this)." +
"dialog(\'close\'); }\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\t{\tclass: \'btn btn-default\',\r\n\t\t\t\t\t\t\ttext: Dictio" +
"nariesLocalizationText.Close,\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\tclick: function ()" +
" { addNotResolverAddress(textBox.children(\'input:first\'), addressDescriptionInfo.Name);\r\n\t\t\t\t\t" +
"\t\t\tcallBackFunction(false);\r\n\t\t\t\t\t\t\t\t$(this).dialog(\"close\"); }\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t" +
"],\r\n\t\t\tcreate: function(){\r\n\t\t\t\t\tfixModalDialog($(this), \'\', \'");

Write(Resource.SelectAddress);

WriteLiteral("\');\r\n\t\t\t},\r\n\t\t\tclose:  function(event, ui) {\r\n\t\t\t\twin.remove();\r\n\r\n\t\t\t\tif ( eve" +
"nt.originalEvent && $(event.originalEvent.target).closest(\".ui-dialog-titlebar-close\").length ) {" +
"\r\n\t\t\t\t\taddNotResolverAddress(textBox.children(\'input:first\'), addressDescriptionInfo.Name);\r" +
"\n\t\t\t\t\tcallBackFunction(false);\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n\tfunction addressDescriptionI" +
"nfoToString(addressDescriptionInfo) {\r\n\t\treturn addressDescriptionToString(addressDescriptionInfo" +
".Address[0]);\r\n\t}\r\n\r\n\tfunction addressDescriptionToString(addressDescription) {\r\n\t\tif (address" +
"Description.Name == addressDescription.Address)\r\n\t\t\treturn addressDescription.Address;\r\n\r\n" +
"\t\tif (isEmpty(addressDescription.Name))\r\n\t\t\treturn addressDescription.Address;\r\n\r\n\t\tif (isEmpt" +
"y(addressDescription.Address))\r\n\t\t\treturn addressDescription.Name;\r\n\r\n\t\treturn addressDescrip" +
"tion.Name + \"<\" + addressDescription.Address + \">\";\r\n\t}\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\"#");

Write(buttonToID);

WriteLiteral("\")\r\n\t\t\t.click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tselectAddressFro" +
"mConacts(\r\n\t\t\t\t\t");

         Write(showInNewWindow.ToString().ToLower());

WriteLiteral(",\r\n\t\t\t\t\tfunction (result) {\r\n\t\t\t\t\t\tcreateAddresses(result, $(\'#");

                             Write(toAddressesDIV);

WriteLiteral("\'));\r\n\t\t\t\t\t}\r\n\t\t\t\t);\r\n\t\t\t});\r\n\r\n\t\t$(\"#");

Write(buttonCopyID);

WriteLiteral("\")\r\n\t\t\t.click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\t\t\tselectAddres" +
"sFromConacts(\r\n\t\t\t\t\t\t\t\t\t");

         Write(showInNewWindow.ToString().ToLower());

WriteLiteral(",\r\n\t\t\t\t\t\t\t\t\tfunction (result) {\r\n\t\t\t\t\t\t\t\t\t\tcreateAddresses(result" +
", $(\'#");

                                          Write(copyAddressesDIV);

WriteLiteral("\'));\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t);\r\n\t\t\t});\r\n\r\n\t\t$(\"#");

Write(buttonBCopyID);

WriteLiteral("\")\r\n\t\t\t.click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\t\t\tselectAd" +
"dressFromConacts(\r\n\t\t\t\t\t\t\t\t\t");

         Write(showInNewWindow.ToString().ToLower());

WriteLiteral(",\r\n\t\t\t\t\t\t\t\t\tfunction (result) {\r\n\t\t\t\t\t\t\t\t\t\tcreateAddresses(result" +
", $(\'#");

                                          Write(bCopyAddressesDIV);

WriteLiteral("\'));\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t);\r\n\t\t\t});\r\n\r\n\t\t$(\'#AddressDescription_From\'" +
").click(function () {\r\n\r\n\t\t\tshowAddressDesription(\r\n\t\t\t\t$(\'#FromAddresses_Name\').val(),\r\n\t\t\t" +
"\t$(\'#FromAddresses_Address\').val(),\r\n\t\t\t\t$(\'#FromAddresses_Type\').val());\r\n\r\n\t\t});\r\n\t});\r" +
"\n\r\n\tfunction chooseAlternativeAddress(){\r\n\r\n\t\tvar dialogView = \"<div style=\'display: table;" +
" height:100%; width:100%; min-height: 60px;\'>\";\r\n\t\tdialogView += \"<div style=\'display: table-row;" +
" height:50px; width:100%;\'>\";\r\n\t\tdialogView += \"<div style=\'display: table-cell; min-width: 10px" +
"; width:70px; vertical-align: middle;padding-left:10px;padding-right:10px;\'>\";\r\n\t\tdialogView += \"<" +
"button type=\'button\' id=\'chooseAddress\' class=\'btn btn-sm btn-default\'>");

Write(Resource.Choose);

WriteLiteral("</button>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += \"<div id=\'address\' style=\'dis" +
"play: table-cell; min-width: 100%;vertical-align: middle;padding-left:10px;padding-right:10px;\'>\";\r\n" +
"\t\tdialogView += \"</div>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += \"</div>\";\r\n\r\n\t\tvar $win = " +
"dialogTemplate(\'");

Write(Resource.SendFromOtherEmailAddress);

WriteLiteral("\', dialogView);\r\n\r\n\t\t$win.dialog({\r\n\t\t\twidth: 600,\r\n\r\n\t\t\tmodal: true,\r\n\t\t\tresizable:false,\r" +
"\n\t\t\tbuttons: [\r\n\t\t\t\t\t\t{\tclass: \'btn btn-primary\',\r\n\t\t\t\t\t\t\tid: \'selectButtonChoose\',\r\n\t\t\t" +
"\t\t\t\ttext: \'OK\',\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\tclick: function () {\t\r\n\t\t\t\t\t" +
"\t\t\tvar $addressTextBox = $(\'#FromAddressesHide\');\r\n\t\t\t\t\t\t\t\tvar data = $addressTextBox.v" +
"al();\r\n\t\t\t\t\t\t\t\tvar address = jQuery.parseJSON(data);\r\n\t\t\t\t\t\t\t\tif(address){\r\n\t\t\t\t\t\t" +
"\t\t\tvar addresName = \'\';\r\n\t\t\t\t\t\t\t\t\tif (address.Name == \'\') {\r\n\t\t\t\t\t\t\t\t\t\taddresName" +
" = address.Address;\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\t\t\taddresName = address" +
".Name + \" (\" + address.Address+ \")\";\r\n\t\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t\tsetFromAddresses(addre" +
"sName, address.Name, address.Type, address.Address, \'\', \'\', data);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t" +
"else {\r\n\t\t\t\t\t\t\t\t\tvar textBoxPref = \'");

Write(idPrefix);

WriteLiteral("\' + \'FromAddressesHide\' + \'-editor\';\r\n\t\t\t\t\t\t\t\t\tvar textBox = $(\'#\' + textBoxPre" +
"f);\r\n\t\t\t\t\t\t\t\t\tvar textBoxValue = textBox.val();\r\n\t\t\t\t\t\t\t\t\tif (textBoxValue){\r\n\t\t" +
"\t\t\t\t\t\t\t\tresolveNameInTextBox2(textBox,true,function (resolvedResult, data2){ \r\n\t\t\t\t\t" +
"\t\t\t\t\t\tvar addresName2 = resolvedResult[0].Address[0].Name + \" (\" + resolvedResult[0]" +
".Address[0].Address + \")\";\r\n\t\t\t\t\t\t\t\t\t\t\tsetFromAddresses(addresName2, resolvedResult[0].A" +
"ddress[0].Name, resolvedResult[0].Address[0].Type, resolvedResult[0].Address[0].Address, \'\', \'\', " +
"data2);\r\n\t\t\t\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t$(this).dialog(\'cl" +
"ose\');\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\t{\tclass: \'btn btn-default\',\r\n\t\t\t\t\t\t\ttext: Dictionar" +
"iesLocalizationText.Close,\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\tclick: function () { $(" +
"this).dialog(\"close\"); }\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t],\r\n\t\t\tcreate: function () {\r\n\r\n\t\t\t\tfixMod" +
"alDialog($(this), \'\', \'");

Write(Resource.SendFromOtherEmailAddress);

WriteLiteral("\');\r\n\r\n\t\t\t\tvar $buttonChooseAddress = $(this).find(\'#chooseAddress\');\r\n\t\t\t\tvar $ad" +
"dressDiv = $(this).find(\'#address\');\r\n\t\t\t\t$addressDiv.append($(\'#\'+\'");

                                             Write(settingsHidden.MainDivID);

WriteLiteral("\'));\r\n\t\t\t\tvar $addressTextBox = $(this).find(\'#\'+\'");

                                   Write(settingsHidden.MainDivID);

WriteLiteral("\');\r\n\t\t\t\t$(\'ul.ui-autocomplete\').css(\'z-index\', \'1000\');\r\n\r\n\t\t\t\t$buttonChooseAddress.c" +
"lick(function (e) {\r\n\t\t\t\t\te.preventDefault();\r\n\t\t\t\t\tselectAddressFromConacts(\r\n\t\t\t\t\t\t");

         Write(showInNewWindow.ToString().ToLower());

WriteLiteral(",\r\n\t\t\t\t\t\tfunction(result) {\r\n\t\t\t\t\t\t\tcreateAddress(result, $addressTextBox);\r\n\t\t" +
"\t\t\t\t},\r\n\t\t\t\t\t\ttrue\r\n\t\t\t\t\t);\r\n\t\t\t\t});\r\n\t\t\t},\r\n\t\t\tclose: function () {\r\n\t\t\t\tv" +
"ar $addressTextBox = $(this).find(\'#\'+\'");

                                   Write(settingsHidden.MainDivID);

WriteLiteral("\');\r\n\t\t\t\tclearAllData($addressTextBox);\r\n\t\t\t\t$(\'ul.ui-autocomplete\').hide();\r\n\t\t\t\t$(" +
"\'#hiddenData\').append($addressTextBox);\r\n\t\t\t\t$win.remove();\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t}\r\n</script>\r\n");

}
        }
    }
}
#pragma warning restore 1591
