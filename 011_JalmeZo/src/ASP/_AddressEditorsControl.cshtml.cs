#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Mvc.Routing;
    using JalmeZo.Web;
    using JalmeZo.Web.Models;
    using DS;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_AddressEditorsControl.cshtml")]
    public class _Views__AddressEditorsControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views__AddressEditorsControl_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\r\n");


            
            #line 3 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
 if (Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly)
{

            
            #line default
            #line hidden
WriteLiteral("\t<div>\r\n");


            
            #line 5 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
		Html.RenderPartial("~/Views/_AddressViewControl.cshtml", Model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</div>\r\n");


            
            #line 7 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
	return;
}

var containerId = JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(Model.ObjectOID);
var hashcodePref = containerId;
var containerFromToHide = hashcodePref + "-FromContainerToHide"; 			//DIV
var mainFromDivID = hashcodePref + "-FromAddressesDIV";
var mainToDivID = hashcodePref + "-ToAddressesDIV";
var mainCopyDivID = hashcodePref + "-CopyAddressesDIV";
var mainBCopyDivID = hashcodePref + "-BCopyAddressesDIV";

var buttonFromId = hashcodePref + "-button-from";
var buttonToId = hashcodePref + "-button-to";
var buttonCopyId = hashcodePref + "-button-copy";
var buttonBCopyId = hashcodePref + "-button-bCopy";
var buttonMailBCopyId = hashcodePref + "-button-mail-bcopy";
var savedBCAddressesId = hashcodePref + "-buttonBC";
var savedBCAddressesHiddenId = hashcodePref + "-buttonBCHidden";
var chooseFromAddressId = hashcodePref + "-buttonShowFrom";
var chooseAlternativeAddressEditorId = hashcodePref + "-chooseOtherAddressToUser";
var chooseFromAddressDivId = hashcodePref + "-buttonShowFromHidden";


var addresses = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyValue(Model, JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses")
                        as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3[];

if (addresses == null)
{
    addresses = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3[0];
}
var address = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyValue(Model, JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "DefaultAddress") as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3;
if (address == null) {
    address = new Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3();
}
var dictionaryList = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyValue(Model, JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "AddressDescriptionMenuList")
                    as Dictionary<string, string>;

var sender = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyValue(Model, JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "Sender") as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2;
var sentRepresenting = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyValue(Model, JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "SentRepresenting") as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription2;
if (sentRepresenting != null)
{
    address.Address = sentRepresenting.Address;
    address.Name = sentRepresenting.Name;
    address.Type = sentRepresenting.Type;
    address.ObjectOID = sentRepresenting.ObjectOID;
    address.UserOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
}
else if (sender != null)
{
    address.Address = sender.Address;
    address.Name = sender.Name;
    address.Type = sender.Type;
    address.ObjectOID = sender.ObjectOID;
    address.UserOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
}

var presaved_TO_addresses = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyStringValue(Model, JalmeZo.Web.MailControls.Models.AddressesPartialContainerObjectController.AddressPartialUniqueName, "ToAddressesSerialized");
var presaved_CC_addresses = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyStringValue(Model, JalmeZo.Web.MailControls.Models.AddressesPartialContainerObjectController.AddressPartialUniqueName, "CcAddressesSerialized");
var presaved_BC_addresses = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyStringValue(Model, JalmeZo.Web.MailControls.Models.AddressesPartialContainerObjectController.AddressPartialUniqueName, "BcAddressesSerialized");

var presavedFromAddress = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyValue(Model, JalmeZo.Web.MailControls.Models.AddressesPartialContainerObjectController.AddressPartialUniqueName, "FromAddressRepresenting_Saved")
                        as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3;
if (presavedFromAddress != null)
{
    address = presavedFromAddress;
}
var fromAddressSettings = new JalmeZo.Web.MailControls.Models.AddressEditorSettings
{
    Addresses = null,
    ModelFieldName = "FromAddressesHide",
    PrefixId = containerId,
    MainDivID = mainFromDivID,
    SelectOne = true,
    ModelFieldID = "FromAddressesHide"
};


string sendOnContacts = JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyStringValue(Model, JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "SendOnContacts");
if (sendOnContacts == null)
{
    sendOnContacts = string.Empty;
}

var jalmeZoSession = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
var showDocumentInNewWindow = (ViewBag.WebClientSettings as Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient.WebClientSettings).ShowDocumentInNewWindow;

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral(">\r\n\t</div>\r\n");

            
            #line 105 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(Html.Hidden("HiddenFieldObjectOID", Model.ObjectOID, new { id = "HiddenFieldObjectOID_ID" }));

            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" style=\"display: table; width: 100%;\"");

WriteLiteral(">\r\n");


            
            #line 107 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
  
    if (addresses != null && addresses.Length > 0)
    {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<script>\r\n\t\t\t\t\tvar ");

            
            #line 113 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
	 Write(Html.Raw("addressDescriptions"));

            
            #line default
            #line hidden
WriteLiteral(" = ");

            
            #line 113 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
	                                       Write(Html.Raw(JalmeZo.Web.MailControls.Models.AddressDescriptionHolder.FromAddressDescriptionToJSon(addresses).Replace("<", "\\u003c")));

            
            #line default
            #line hidden
WriteLiteral(";\r\n\r\n\t\t\t\t\t$(function () {\r\n\t\t\t\t\t\t$(\"#");

            
            #line 116 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(buttonFromId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event){\r\n\t\t\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\t});\r\n\t\t\t\t\t});\r\n\t\t\t</script>\r\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"recipientContainerRow\"");

WriteAttribute("id", Tuple.Create(" id=\"", 5031), Tuple.Create("\"", 5056)
            
            #line 119 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
, Tuple.Create(Tuple.Create("", 5036), Tuple.Create<System.Object, System.Int32>(containerFromToHide
            
            #line default
            #line hidden
, 5036), false)
);

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" class='recipientContainerButtonCell'");

WriteLiteral(">\r\n\t\t\t\t\t<div");

WriteLiteral(" class=\"splitButton\"");

WriteLiteral(">\r\n\t\t\t\t\t\t<div");

WriteLiteral(" class=\"btn-group\"");

WriteLiteral(">\r\n\t\t\t\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 5185), Tuple.Create("\"", 5203)
            
            #line 122 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
    , Tuple.Create(Tuple.Create("", 5190), Tuple.Create<System.Object, System.Int32>(buttonFromId
            
            #line default
            #line hidden
, 5190), false)
);

WriteLiteral(" style=\"width: 75px; text-align: left;\"");

WriteLiteral(" class=\"btn btn-default btn-sm\"");

WriteLiteral(" tabindex=\"-1\"");

WriteLiteral(">");

            
            #line 122 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
    
                                                                                                                                                                                                                        Write(JalmeZo.Web.MailControls.Views.Resource.FromOutound);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\t\t\t\t\t\t\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default btn-sm dropdown-toggle\"");

WriteLiteral(" data-toggle=\"dropdown\"");

WriteLiteral(">\r\n\t\t\t\t\t\t\t\t<span");

WriteLiteral(" class=\"caret\"");

WriteLiteral("></span>\r\n\t\t\t\t\t\t\t</button>\r\n\t\t\t\t\t\t\t<ul");

WriteLiteral(" id=\"addressesFromMenu\"");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(" role=\"menu\"");

WriteLiteral(">\r\n");


            
            #line 127 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
 if (dictionaryList != null)
{

            
            #line default
            #line hidden
            
            #line 129 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
     foreach (var d in dictionaryList)
    {
        if (d.Key.Contains("divider") && d.Value.Contains("divider"))
        {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t\t\t<li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");


            
            #line 134 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
        }
        else
        {

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t\t\t<li");

WriteLiteral(" class=\"addressFromMenuItem\"");

WriteLiteral(" data-func=\"");

            
            #line 136 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                           Write(d.Value);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral("><a");

WriteLiteral(" href=\"#\"");

WriteLiteral(">");

            
            #line 136 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                        Write(d.Key);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n");


            
            #line 137 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
        }
    }

            
            #line default
            #line hidden
            
            #line 138 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
            
}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t\t");

            
            #line 139 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
 if (dictionaryList != null && dictionaryList.Count > 0)
{

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t\t\t<li");

WriteLiteral(" class=\"divider\"");

WriteLiteral("></li>\r\n");


            
            #line 141 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 6039), Tuple.Create("\"", 6069)
            
            #line 142 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
, Tuple.Create(Tuple.Create("", 6044), Tuple.Create<System.Object, System.Int32>(chooseAlternativeAddressEditorId
            
            #line default
            #line hidden
, 6044), false)
);

WriteLiteral(">");

            
            #line 142 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                                                                                       Write(JalmeZo.Web.MailControls.Views.Resource.OtherMail);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n\t\t\t\t\t\t\t</ul>\r\n\t\t\t\t\t\t</div>\r\n\t\t\t\t\t</div>\r\n\t\t\t\t</div>\r\n\t\t\t\t<div");

WriteLiteral(" class=\"editor-field recipientContainerEditorCell\"");

WriteLiteral(" style=\"overflow:hidden;\"");

WriteLiteral(">\r\n\t\t\t\t\t<a");

WriteLiteral(" id=\'AddressDescription_From\'");

WriteAttribute("title", Tuple.Create(" title=\'", 6276), Tuple.Create("\'", 6307)
            
            #line 145 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
, Tuple.Create(Tuple.Create("", 6284), Tuple.Create<System.Object, System.Int32>(address.Address
            
            #line default
            #line hidden
, 6284), false)
);

WriteLiteral(" class=\'AddressDescriptionFrom\'");

WriteLiteral(" >\r\n\t\t\t\t\t\t<div>");

            
            #line 146 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
        Write(string.IsNullOrWhiteSpace(address.Name) ? address.Address : address.Name + " (" + address.Address + ")");

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\t\t\t\t\t</a>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\t\r\n");


            
            #line 150 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
            
            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div>\r\n");


            
            #line 152 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t");


            
            #line 152 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Name"), address.Name, new { id = "FromAddresses_Name" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 153 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t");


            
            #line 153 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Type"), address.Type, new { id = "FromAddresses_Type" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 154 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t");


            
            #line 154 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.Address"), address.Address, new { id = "FromAddresses_Address" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 155 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t");


            
            #line 155 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.AddressOIDText"), address.ObjectOID.ToStringRepresentation(), new { id="FromAddresses_AddressOIDText" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 156 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t");


            
            #line 156 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "FromAddresses.UserOIDText"), address.UserOID.ToStringRepresentation(), new { id = "FromAddresses_UserOIDText" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n");


            
            #line 157 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t");


            
            #line 157 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Write(Html.Hidden("FromAddresses.SerializedData"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n");


            
            #line 159 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
	}

            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" class=\'recipientContainerRow\'");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\'recipientContainerButtonCell\'");

WriteLiteral(">\r\n\t\t\t\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" style=\"width: 100px;\"");

WriteLiteral(" class=\"mailButton btn btn-sm btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 7847), Tuple.Create("\"", 7863)
            
            #line 163 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
    , Tuple.Create(Tuple.Create("", 7852), Tuple.Create<System.Object, System.Int32>(buttonToId
            
            #line default
            #line hidden
, 7852), false)
);

WriteLiteral(" tabindex=\"-1\"");

WriteLiteral(">");

            
            #line 163 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                                                                                            Write(JalmeZo.Web.MailControls.Views.Resource.ToOutbound);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\t\t\t</div>\r\n\t\t\t<div");

WriteLiteral(" class=\"editor-field recipientContainerEditorCell recipientContainerEditorCell-IE" +
"\"");

WriteLiteral(">\r\n");


            
            #line 167 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           var toSettings =
            new JalmeZo.Web.MailControls.Models.AddressEditorSettings
            {
                Addresses = presaved_TO_addresses,
                ModelFieldName = string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "ToAddresses"),
                ModelFieldID = "ToAddresses",
                PrefixId = containerId,
                MainDivID = mainToDivID
            };

            
            #line default
            #line hidden

            
            #line 173 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressEditorControl.cshtml", toSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<div");

WriteLiteral(" class=\'recipientContainerRow\'");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\'recipientContainerButtonCell\'");

WriteLiteral(">\r\n\t\t\t\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" style=\"width: 100px;\"");

WriteLiteral(" class=\"mailButton btn btn-sm btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 8715), Tuple.Create("\"", 8733)
            
            #line 177 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
    , Tuple.Create(Tuple.Create("", 8720), Tuple.Create<System.Object, System.Int32>(buttonCopyId
            
            #line default
            #line hidden
, 8720), false)
);

WriteLiteral(" tabindex=\"-1\"");

WriteLiteral(">");

            
            #line 177 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                                                                                              Write(JalmeZo.Web.MailControls.Views.Resource.CCOutbound);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\t\t\t</div>\r\n\t\t\t<div");

WriteLiteral(" class=\"editor-field recipientContainerEditorCell recipientContainerEditorCell-IE" +
"\"");

WriteLiteral(">\r\n");


            
            #line 181 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           var copyToSettings = new JalmeZo.Web.MailControls.Models.AddressEditorSettings
            {
                Addresses = presaved_CC_addresses,
                ModelFieldName = string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "CopyAddresses"),
                ModelFieldID = "CopyAddresses",
                PrefixId = containerId,
                MainDivID = mainCopyDivID
            };

            
            #line default
            #line hidden

            
            #line 187 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressEditorControl.cshtml", copyToSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<div");

WriteLiteral(" class=\'recipientContainerRow\'");

WriteAttribute("id", Tuple.Create(" id=\'", 9450), Tuple.Create("\'", 9473)
            
            #line 190 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
  , Tuple.Create(Tuple.Create("", 9455), Tuple.Create<System.Object, System.Int32>(buttonMailBCopyId
            
            #line default
            #line hidden
, 9455), false)
);

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" class=\'recipientContainerButtonCell\'");

WriteLiteral(">\r\n\t\t\t\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" style=\"width: 100px;\"");

WriteLiteral(" class=\"mailButton btn btn-sm btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 9613), Tuple.Create("\"", 9632)
            
            #line 192 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
    , Tuple.Create(Tuple.Create("", 9618), Tuple.Create<System.Object, System.Int32>(buttonBCopyId
            
            #line default
            #line hidden
, 9618), false)
);

WriteLiteral(" tabindex=\"-1\"");

WriteLiteral(">");

            
            #line 192 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                                                                                           Write(JalmeZo.Web.MailControls.Views.Resource.BccOutbound);

            
            #line default
            #line hidden
WriteLiteral("</button>\r\n\t\t\t</div>\r\n\t\t\t<div");

WriteLiteral(" class=\"editor-field recipientContainerEditorCell recipientContainerEditorCell-IE" +
"\"");

WriteLiteral(">\r\n");


            
            #line 196 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           var BccSettings = new JalmeZo.Web.MailControls.Models.AddressEditorSettings
            {
                Addresses = presaved_BC_addresses,
                ModelFieldName = string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "BCopyAddresses"),
                ModelFieldID = "BCopyAddresses",
                PrefixId = containerId,
                MainDivID = mainBCopyDivID
            };

            
            #line default
            #line hidden

            
            #line 202 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressEditorControl.cshtml", BccSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t\t<!--END OF MAIN DIV-->\r\n\t\t<div");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(" id=\"hiddenData\"");

WriteLiteral(">\r\n");


            
            #line 207 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._AddressEditorControl.cshtml", fromAddressSettings);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t</div>\r\n\t\t\r\n");


            
            #line 210 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
        
            
            #line default
            #line hidden
WriteLiteral("\t\t");


            
            #line 211 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
   Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.AddressEditorsPartialActionInfo.FormUniqueName, "NewAutocomplitionData"), ""
                , new { id = "NewAutocomplitionData" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</div>\r\n");

WriteLiteral("\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\t$(function () {\r\n\r\n\t\t$(\'#");

            
            #line 218 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\' + \'button-save\').prop(\'disabled\', true);\r\n\r\n\t\t$(\'.recipientContainerButtonCell\').parents(\".f" +
"orm-part-content:first\").find(\'.documentCard-cell-label\').css(\'min-width\',\'0px\');\r\n\r\n\t\t$(\'.for" +
"m-control\').keydown(function(event){\r\n\t\t\tif(event.keyCode == 13) {\r\n\t\t\t\tevent.preventDefa" +
"ult();\r\n\t\t\t\treturn false;\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\tinitializeBCopyButton(\'#");

            
            #line 226 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(savedBCAddressesId);

            
            #line default
            #line hidden
WriteLiteral("\', \'#");

            
            #line 226 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                      Write(buttonMailBCopyId);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 226 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                  Write(Html.Raw(HttpUtility.JavaScriptStringEncode(presaved_BC_addresses)));

            
            #line default
            #line hidden
WriteLiteral("\', \'#");

            
            #line 226 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                                                      Write(savedBCAddressesHiddenId);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\tinitializeShowFromButton(\'");

            
            #line 227 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(chooseFromAddressId);

            
            #line default
            #line hidden
WriteLiteral("\', ");

            
            #line 227 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                               Write(addresses.Length);

            
            #line default
            #line hidden
WriteLiteral(", \'#");

            
            #line 227 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                   Write(containerFromToHide);

            
            #line default
            #line hidden
WriteLiteral("\', \'#");

            
            #line 227 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                                             Write(chooseFromAddressDivId);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n\t\tif (\'");

            
            #line 229 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(Html.Raw(HttpUtility.JavaScriptStringEncode(sendOnContacts)));

            
            #line default
            #line hidden
WriteLiteral("\' !== \'\') {\r\n\t\t\tcreateAddresses(\'");

            
            #line 230 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(Html.Raw(HttpUtility.JavaScriptStringEncode(sendOnContacts)));

            
            #line default
            #line hidden
WriteLiteral("\', $(\'#");

            
            #line 230 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                   Write(mainToDivID);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n\t\t}\r\n\r\n\t\t$(document).on(\"click\", \"#modalAddressEditorsDialogOkButton\", function" +
" (event) {\r\n\t\t\t$(\'#modalAddressEditorsDialog\').modal(\'hide\');\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 235 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(chooseAlternativeAddressEditorId);

            
            #line default
            #line hidden
WriteLiteral("\').click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tchooseAlternativeA" +
"ddress();\r\n\t\t});\r\n\r\n\t\t$(\"#addressesFromMenu li.addressFromMenuItem\").click(function(even" +
"t) {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tvar func = $(this).data(\"func\");\r\n\t\t\t\r\n\t\t\tif (fu" +
"nc == null){\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\t\t\tsetFromAddresses(func.displayName, func.name, fun" +
"c.type, func.address, func.addressOIDText, func.userOIDText);\r\n\t\t});\r\n\t});\r\n\r\n\tfunction cr" +
"eateAddress(result, textBox) {\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\turl: \'");

            
            #line 251 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(Url.Action("GetAddresses", "MailControls"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tdata: $.postify({ \"addressStringOIDs\": result}),\r\n\t\t\tdataType :\"json\",\r\n\t" +
"\t\tsuccess: function (data) {\r\n\t\t\t\tif (data && data.errorMessage) {\r\n\t\t\t\t\tShowExceptio" +
"n(\"");

            
            #line 256 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
      Write(JalmeZo.Web.MailControls.Views.Resource.FailedToGetaddress);

            
            #line default
            #line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\tvar address" +
"es = data && data.result != \"\" ? jQuery.parseJSON(data.result) : {};\r\n\t\t\t\t\tclearAllData(te" +
"xtBox);\r\n\t\t\t\t\tif(addresses && addresses.length > 0 && addresses[0] && addresses[0].length" +
" > 0) {\r\n\t\t\t\t\t\tcreateEmailSpanAndAddAddress2(textBox, addresses[0][0], true);\r\n\t\t\t\t\t\t" +
"return addresses[0][0];\r\n\t\t\t\t\t}\r\n\t\t\t\t\treturn null;\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t}" +
"\r\n\r\n\tfunction createAddresses(result, textBox) {\r\n\t\t$.ajax({\r\n\t\t\ttype: \"POST\",\r\n\t\t\tur" +
"l: \'");

            
            #line 275 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(Url.Action("GetAddresses", "MailControls"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\tdata: $.postify({ \"addressStringOIDs\": result}),\r\n\t\t\tdataType :\"json\",\r\n\t" +
"\t\tsuccess: function (data) {\r\n\t\t\t\tif (data && data.errorMessage){\r\n\t\t\t\t\tShowExceptio" +
"n(\"");

            
            #line 280 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
      Write(JalmeZo.Web.MailControls.Views.Resource.FailedToGetaddress);

            
            #line default
            #line hidden
WriteLiteral("\", data.errorMessage, data.exception);\r\n\t\t\t\t\t}\r\n\t\t\t\telse{\r\n\t\t\t\t\tvar addre" +
"sses = data && data.result != \"\" ? jQuery.parseJSON(data.result) : {};\r\n\t\t\t\t\tvar multiVal" +
"ues = [];\r\n\t\t\t\t\tfor (var value in addresses) {\r\n\t\t\t\t\t\tif (addresses[value].length == 2" +
"){\r\n\t\t\t\t\t\t\tvar smtpAddress = null;\r\n\t\t\t\t\t\t\tvar jalmezoAddressfound = false;\r\n\t\t\t\t" +
"\t\t\tfor (var value2 in addresses[value]){\r\n\t\t\t\t\t\t\t\tif (addresses[value][value2].Type =" +
"= \'SMTP\') {\r\n\t\t\t\t\t\t\t\t\tsmtpAddress = addresses[value][value2];\r\n\t\t\t\t\t\t\t\t\tcontinue;\r\n" +
"\t\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\tif (addresses[value][value2].Type == \'JALMEZO\') {\r\n\t\t\t\t\t\t" +
"\t\t\tjalmezoAddressfound = true;\r\n\t\t\t\t\t\t\t\t\tcontinue;\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t" +
"\t\t\tif (jalmezoAddressfound && smtpAddress != null) {\r\n\t\t\t\t\t\t\t\tcreateEmailSpanAndAddAd" +
"dress2(textBox, smtpAddress, true);\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\taddresses[" +
"value][0].IsFirstAddressOfUser = true;\r\n\t\t\t\t\t\t\t\tmultiValues = multiValues.concat(address" +
"es[value])\r\n\t\t\t\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\tcontinue;\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\r\n\t\t\t\t\t\tif (address" +
"es[value].length > 1) {\r\n\t\t\t\t\t\t\t\taddresses[value][0].IsFirstAddressOfUser = true;\r\n\t\t\t\t" +
"\t\t\t\tmultiValues = multiValues.concat(addresses[value])\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\telse {" +
"\r\n\t\t\t\t\t\t\t\tcreateEmailSpanAndAddAddress2(textBox, addresses[value][0], true);\r\n\t\t\t\t\t\t" +
"\t}\r\n\t\t\t\t\t}\r\n\r\n\t\t\t\t\tif (multiValues.length > 0){\r\n\t\t\t\t\t\tselectAddressInContact(t" +
"extBox, multiValues);\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n\tfunction selectAddressFr" +
"omConacts(showInNewWindow, resultCallbackFunction, selectOne) {\r\n\t\tshowSelectDialog2(\r\n\t\t\t{\r" +
"\n\t\t\t\tTitle: \'");

            
            #line 336 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
  Write(JalmeZo.Web.MailControls.Views.Resource.SelectAddress);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\tSelectContianerControlUrl: \"Dictionaries/AddressBookSelectContianerControl" +
"\",\r\n\t\t\t\tSingleSelect: selectOne === true,\r\n\t\t\t\tShowButtons: true,\r\n\t\t\t\tSelectedObjectsOIDsText: \"" +
"\",\r\n\t\t\t\tFieldDisplayName: \"");

            
            #line 341 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
        Write(JalmeZo.Web.MailControls.Views.Resource.Recipients);

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t\tRestriction: \"\",\r\n\t\t\t\tHiddenOIDs: \"\",\r\n\t\t\t\tTag: \"\",\r\n\t\t\t\tUserID : \"");

            
            #line 344 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
           Write(JalmeZo.Web.Helpers.HashCodeHelper.GetUserHashCode(jalmeZoSession));

            
            #line default
            #line hidden
WriteLiteral("\",\r\n\t\t\t    Prefix: \'");

            
            #line 345 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
        Write(Html.Raw(HttpUtility.JavaScriptStringEncode(Convert.ToString(Model.Prefix))));

            
            #line default
            #line hidden
WriteLiteral("\'\r\n\t\t\t},\r\n\t\t\tshowInNewWindow,\r\n\t\t\tresultCallbackFunction,\r\n\t\t\tfunction(){}\r\n\t\t)" +
";\r\n\t}\r\n\r\n\tfunction selectAddressInContact(textBox, addresses)\t{\r\n\t\tselectAddressesFromMult" +
"iContacts(addresses, function(result){\r\n\t\t\t\t\t\t$(result).each(function(){\r\n\t\t\t\t\t\t\tcreate" +
"EmailSpanAndAddAddress2(textBox, $(this)[0]);});\r\n\t\t\t\t\t\t});\r\n\t}\r\n\r\n\tfunction selectAddres" +
"sDescription(textBox, addressDescriptionInfo, callBackFunction) {\r\n\r\n\t\tvar dialogView = \"<div>" +
"\";\r\n\r\n\t\tdialogView += \"<p> ");

            
            #line 365 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
          Write(JalmeZo.Web.MailControls.Views.Resource.SelectAddressFor);

            
            #line default
            #line hidden
WriteLiteral("  \\\"\" + $(\'<div>\').text(addressDescriptionInfo.Name).html() + \"\\\"</p>\";\r\n\r\n\t\tfor (var i in addressDescriptio" +
"nInfo.Address) {\r\n\t\t\tif (addressDescriptionInfo.Address[i].Address != null) {\r\n\t\t\t\tvar addr" +
"essDescriptionInString = addressDescriptionToString(addressDescriptionInfo.Address[i]);\r\n\r\n\t\t\t" +
"\tvar button = \"<label class=\'addressDescription\'><input name=\'address\' tag=\" + i + \" typ" +
"e=radio style=\'width:16px !important;\'>\" + $(\'<div>\').text(addressDescriptionInString).html() + \"</label>\";\r\n\r\n\t\t\t\td" +
"ialogView += button;\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\tdialogView += \"</div>\";\r\n\r\n\t\tvar win = $(\"<div " +
"id=\'dialog-modal\' title=\'");

            
            #line 376 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                             Write(JalmeZo.Web.MailControls.Views.Resource.SelectAddress);

            
            #line default
            #line hidden
WriteLiteral("\'><form><fieldset><div></div></fieldset></form></div>\");\r\n\t\twin.find(\"form fieldset" +
":first\").replaceWith(dialogView);\r\n\t\t$(\"#dialog:ui-dialog\").dialog(\"destroy\");\r\n\r\n\t\twin.on(" +
"\'keydown\', function(event){\r\n\t\t\tif(event.keyCode == KEY.ESCAPE){\r\n\t\t\t\taddNotResolverAddre" +
"ss(textBox.children(\'input:first\'), addressDescriptionInfo.Name);\r\n\t\t\t\tcallBackFunction(fal" +
"se);\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\twin.dialog({\r\n\t\t\twidth: is_mobile_device() ? Math.floor($(win" +
"dow).width()) : 350,\r\n\t\t\theight: is_mobile_device() ? Math.floor($(window).height()) : 300,\r\n" +
"\t\t\tmodal: true,\r\n\t\t\tbuttons: [\r\n\t\t\t\t\t\t{\t\'class\': \'btn btn-primary\',\r\n\t\t\t\t\t\t\t\'id\': \'sele" +
"ctButtonChoose\',\r\n\t\t\t\t\t\t\t\'text\': \'");

            
            #line 384 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
       Write(JalmeZo.Web.MailControls.Views.Resource.Choose);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\t\'click\': function () { var chec" +
"kBox = win.find(\'input:checked\');\r\n\r\n\t\t\t\t\t\t\t\tif (checkBox == null || !checkBox.prop(\'chec" +
"ked\'))\r\n\t\t\t\t\t\t\t\t\treturn;\r\n\r\n\t\t\t\t\t\t\t\tvar numberText = checkBox.attr(\"tag\");\r\n\t\t\t\t" +
"\t\t\t\tvar number = parseInt(numberText);\r\n\r\n\t\t\t\t\t\t\t\tcreateEmailSpanAndAddAddress2(textBo" +
"x, addressDescriptionInfo.Address[number]);\r\n\t\t\t\t\t\t\t\taddressDescriptionInfo.Address = [add" +
"ressDescriptionInfo.Address[number]];\r\n\t\t\t\t\t\t\t\taddressDescriptionInfo.Resolved = true;\r\n\t" +
"\t\t\t\t\t\t\tcallBackFunction(true);\r\n\t\t\t\t\t\t\t\t$(this).dialog(\'close\'); }\r\n\t\t\t\t\t\t},\r\n\t" +
"\t\t\t\t\t{\t\'class\': \'btn btn-default\',\r\n\t\t\t\t\t\t\t\'text\': DictionariesLocalizationText" +
".Close,\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\t\'click\': function () { addNotRe" +
"solverAddress(textBox.children(\'input:first\'), addressDescriptionInfo.Name);\r\n\t\t\t\t\t\t\t\tca" +
"llBackFunction(false);\r\n\t\t\t\t\t\t\t\t$(this).dialog(\"close\"); }\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t],\r\n\t\t\tcr" +
"eate: function(){\r\n\t\t\t\t\tfixModalDialog($(this), \'\', \'");

            
            #line 401 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                               Write(JalmeZo.Web.MailControls.Views.Resource.SelectAddress);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t},\r\n\t\t\tclose:  function(event, ui) {\r\n\t\t\t\twin.remove();\r\n\r\n\t\t\t\tif " +
"( event.originalEvent && $(event.originalEvent.target).closest(\".ui-dialog-titlebar-close\").le" +
"ngth ) {\r\n\t\t\t\t\taddNotResolverAddress(textBox.children(\'input:first\'), addressDescriptionInfo" +
".Name);\r\n\t\t\t\t\tcallBackFunction(false);\r\n\t\t\t\t}\r\n\t\t\t}\r\n\t\t});\r\n\t}\r\n\r\n\tfunction addressDescr" +
"iptionInfoToString(addressDescriptionInfo) {\r\n\t\treturn addressDescriptionToString(addressDescr" +
"iptionInfo.Address[0]);\r\n\t}\r\n\r\n\tfunction addressDescriptionToString(addressDescription) {\r\n" +
"\t\tif (addressDescription.Name == addressDescription.Address)\r\n\t\t\treturn addressDescription." +
"Address;\r\n\r\n\t\tif (isEmpty(addressDescription.Name))\r\n\t\t\treturn addressDescription.Address;" +
"\r\n\r\n\t\tif (isEmpty(addressDescription.Address))\r\n\t\t\treturn addressDescription.Name;\r\n\r\n\t\treturn " +
"addressDescription.Name + \"<\" + addressDescription.Address + \">\";\r\n\t}\r\n\r\n\t$(function () {\r\n\r\n" +
"\t\t$(\"#");

            
            #line 428 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(buttonToId);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n\t\t\t.click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tselectAddre" +
"ssFromConacts(\r\n");


WriteLiteral("\t\t\t\t\t");


            
            #line 433 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
          Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t\t\tfunction (result) {\r\n\t\t\t\t\t\tcreateAddresses(result, $(\'#");

            
            #line 435 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(mainToDivID);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n\t\t\t\t\t}\r\n\t\t\t\t);\r\n\t\t\t});\r\n\r\n\t\t$(\"#");

            
            #line 440 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(buttonCopyId);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n\t\t\t.click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\t\t\tselec" +
"tAddressFromConacts(\r\n");


WriteLiteral("\t\t\t\t\t\t\t\t\t");


            
            #line 444 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                              Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t\t\t\t\t\t\tfunction (result) {\r\n\t\t\t\t\t\t\t\t\t\tcreateAddresses(result" +
", $(\'#");

            
            #line 446 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                            Write(mainCopyDivID);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t);\r\n\t\t\t});\r\n\r\n\t\t$(\"#");

            
            #line 451 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(buttonBCopyId);

            
            #line default
            #line hidden
WriteLiteral("\")\r\n\t\t\t.click(function (event) {\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\t\t\t\t\tselec" +
"tAddressFromConacts(\r\n");


WriteLiteral("\t\t\t\t\t\t\t\t\t");


            
            #line 455 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                              Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t\t\t\t\t\t\tfunction (result) {\r\n\t\t\t\t\t\t\t\t\t\tcreateAddresses(result" +
", $(\'#");

            
            #line 457 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                            Write(mainBCopyDivID);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t);\r\n\t\t\t});\r\n\r\n\t\t$(\'#AddressDescription_From" +
"\').click(function () {\r\n\r\n\t\t\tshowAddressDesription(\r\n\t\t\t\t$(\'#FromAddresses_Name\').val()," +
"\r\n\t\t\t\t$(\'#FromAddresses_Address\').val(),\r\n\t\t\t\t$(\'#FromAddresses_Type\').val());\r\n\r\n\t\t}" +
");\r\n\t});\r\n\r\n\tfunction chooseAlternativeAddress(){\r\n\r\n\t\tvar dialogView = \"<div style=\'dis" +
"play: table; height:100%; width:100%; min-height: 60px;\'>\";\r\n\t\tdialogView += \"<div style=\'di" +
"splay: table-row; height:50px; width:100%;\'>\";\r\n\t\tdialogView += \"<div style=\'display: table-c" +
"ell; min-width: 10px; width:70px; vertical-align: middle;padding-left:10px;padding-right:10px;\'>" +
"\";\r\n\t\tdialogView += \"<button type=\'button\' id=\'chooseAddress\' class=\'btn btn-sm btn-default" +
"\'>");

            
            #line 475 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                                                                  Write(JalmeZo.Web.MailControls.Views.Resource.Choose);

            
            #line default
            #line hidden
WriteLiteral("</button>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += \"<div id=\'address\' style=\'" +
"display: table-cell; min-width: 100%;vertical-align: middle;padding-left:10px;padding-right:10px" +
";\'>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += \"</div>\";\r\n\t\tdialogView += \"</div>\";\r\n\r\n" +
"\t\tvar $win = dialogTemplate(\'");

            
            #line 480 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                               Write(JalmeZo.Web.MailControls.Views.Resource.SendFromOtherEmailAddress);

            
            #line default
            #line hidden
WriteLiteral("\', dialogView);\r\n\r\n\t\t$win.dialog({\r\n\t\t\twidth: is_mobile_device() ? Math.floor($(win" +
"dow).width()) : Math.floor($(window).width() * .90),\r\n\r\n\t\t\tmodal: true,\r\n\t\t\tresizable:false" +
",\r\n\t\t\tbuttons: [\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\t\'class\': \'btn btn-primary\',\r\n\t\t\t\t\t\t\t\'id\': \'selectBu" +
"ttonChoose\',\r\n\t\t\t\t\t\t\t\'text\': \'OK\',\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal\',\r\n\t\t\t\t\t\t\t\'c" +
"lick\': function () {\t\r\n\t\t\t\t\t\t\t\tvar $addressTextBox = $(\'#FromAddressesHide\');\r\n\t\t\t\t\t\t\t\t" +
"var data = $addressTextBox.val();\r\n\t\t\t\t\t\t\t\tvar address = data != \"\" ? jQuery.parseJSON(dat" +
"a) : null;\r\n\t\t\t\t\t\t\t\tif(address){\r\n\t\t\t\t\t\t\t\t\tvar addresName = \'\';\r\n\t\t\t\t\t\t\t\t\tif " +
"(address.Name == \'\') {\r\n\t\t\t\t\t\t\t\t\t\taddresName = address.Address;\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t" +
"\t\telse {\r\n\t\t\t\t\t\t\t\t\t\taddresName = address.Name + \" (\" + address.Address+ \")\";\r\n\t\t\t\t\t" +
"\t\t\t\t}\r\n\r\n\t\t\t\t\t\t\t\t\tsetFromAddresses(addresName, address.Name, address.Type, address" +
".Address, \'\', \'\', data);\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t\t\tvar textBoxPr" +
"ef = \'");

            
            #line 512 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                      Write(hashcodePref);

            
            #line default
            #line hidden
WriteLiteral("\' + \'FromAddressesHide\' + \'-editor\';\r\n\t\t\t\t\t\t\t\t\tvar textBox = $(\'#\' + textBoxPr" +
"ef);\r\n\t\t\t\t\t\t\t\t\tvar textBoxValue = textBox.val();\r\n\t\t\t\t\t\t\t\t\tif (textBoxValue){\r\n\t" +
"\t\t\t\t\t\t\t\t\tresolveNameInTextBox2(textBox,true,function (resolvedResult, data2){ \r\n\t\t\t" +
"\t\t\t\t\t\t\t\tif(!resolvedResult || resolvedResult.length == 0 || resolvedResult[0].Addre" +
"ss == null || resolvedResult[0].Address.length == 0)\r\n\t\t\t\t\t\t\t\t\t\t\t\treturn;\r\n\r\n\t\t\t\t" +
"\t\t\t\t\t\t\tvar address = resolvedResult[0].Address[0];\r\n\t\t\t\t\t\t\t\t\t\t\tvar addresName2 =" +
" address.Name ? (address.Name + \" (\" + address.Address + \")\") : address.Address;\r\n\t\t\t\t\t\t" +
"\t\t\t\t\tsetFromAddresses(addresName2, address.Name, address.Type, address.Address, \'\'," +
" \'\', data2);\r\n\t\t\t\t\t\t\t\t\t\t});\r\n\t\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t\t\t$(this).d" +
"ialog(\'close\');\r\n\t\t\t\t\t\t\t}\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\t{\r\n\t\t\t\t\t\t\tclass: \'btn btn-default\'" +
",\r\n\t\t\t\t\t\t\ttext: DictionariesLocalizationText.Close,\r\n\t\t\t\t\t\t\t\'data-dismiss\': \'modal" +
"\',\r\n\t\t\t\t\t\t\tclick: function () { $(this).dialog(\"close\"); }\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t],\r\n\t\t\t" +
"create: function () {\r\n\r\n\t\t\t\tfixModalDialog($(this), \'\', \'");

            
            #line 528 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                   Write(JalmeZo.Web.MailControls.Views.Resource.SendFromOtherEmailAddress);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\r\n\t\t\t\tvar $buttonChooseAddress = $(this).find(\'#chooseAddress\');\r\n\t\t\t\tvar $ad" +
"dressDiv = $(this).find(\'#address\');\r\n\t\t\t\t$addressDiv.append($(\'#\'+\'");

            
            #line 531 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                               Write(fromAddressSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n\t\t\t\tvar $addressTextBox = $(this).find(\'#\'+\'");

            
            #line 532 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                             Write(fromAddressSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\t$(\'ul.ui-autocomplete\').css(\'z-index\', \'1000\');\r\n\r\n\t\t\t\t$buttonChooseAdd" +
"ress.click(function (e) {\r\n\t\t\t\t\te.preventDefault();\r\n\t\t\t\t\tselectAddressFromConacts(\r\n");


WriteLiteral("\t\t\t\t\t\t");


            
            #line 536 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                          Write(showDocumentInNewWindow.ToString().ToLower());

            
            #line default
            #line hidden
WriteLiteral(",\r\n\t\t\t\t\t\tfunction(result) {\r\n\t\t\t\t\t\t\tcreateAddress(result, $addressTextBox);" +
"\r\n\t\t\t\t\t\t},\r\n\t\t\t\t\t\ttrue\r\n\t\t\t\t\t);\r\n\t\t\t\t});\r\n\t\t\t},\r\n\t\t\tclose: function () {\r\n\t\t\t\tv" +
"ar $addressTextBox = $(this).find(\'#\'+\'");

            
            #line 546 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                              Write(fromAddressSettings.MainDivID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t\tclearAllData($addressTextBox);\r\n\t\t\t\t$(\'ul.ui-autocomplete\').hide();\r\n\t\t" +
"\t\t$(\'#hiddenData\').append($addressTextBox);\r\n\t\t\t\t$win.remove();\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t}\r\n\r\n   " +
" function resolveAllNames(callbackFunction) {\r\n        resolveNameInTextBox($(\'#");

            
            #line 553 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                              Write(mainToDivID);

            
            #line default
            #line hidden
WriteLiteral("\'), true, function (resolvedResult) {\r\n            resolveNameInTextBox($(\'#");

            
            #line 554 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                               Write(mainCopyDivID);

            
            #line default
            #line hidden
WriteLiteral("\'), resolvedResult, function (resolvedResult) {\r\n                resolveNameInTextBox(" +
"$(\'#");

            
            #line 555 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
                                                      Write(mainBCopyDivID);

            
            #line default
            #line hidden
WriteLiteral("\'), resolvedResult, function (resolvedResult) {\r\n                    if (typeof (callb" +
"ackFunction) == \'function\') {\r\n                        callbackFunction(resolvedResult);\r\n      " +
"              }\r\n                });\r\n            });\r\n        });\r\n    }\r\n\r\n    function res" +
"olveNameInTextBox(textBox, resolvedResult, callbackFunction) {\r\n        var text = encodeURICom" +
"ponent(textBox.children(\'input:first\').val());\r\n        if (text == \'undefined\') {\r\n            " +
"text = textBox.val();\r\n        }\r\n        if(text) {\r\n        \t$.ajax(\r\n\t\t\t\t{\r\n\t\t\t\t\tty" +
"pe: \"POST\",\r\n\t\t\t\t\turl: \'");

            
            #line 573 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(Url.Action("ResolveNames", "MailControls"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\tdata: $.postify({ \"names\": text }),\r\n\t\t\t\t\tdataType: \'json\',\r\n\t\t\t\t" +
"\tsuccess: function (result) {\r\n\t\t\t\t\t\tif(!result || !result.result) {\r\n\t\t\t\t\t\t\tresolvedResult" +
" = false;\r\n\t\t\t\t\t\t\tcallbackFunction(resolvedResult);\r\n\t\t\t\t\t\t\treturn;\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t\tvar data = result.result;\r\n\t\t\t\t\t\tvalida" +
"teAddresess(textBox, data, function (resolved) {\r\n\t\t\t\t\t\t\tif (!resolved)\r\n\t\t\t\t\t\t\t\tresolved" +
"Result = false;\r\n\r\n\t\t\t\t\t\t\tcallbackFunction(resolvedResult);\r\n\t\t\t\t\t\t});\r\n\t\t\t\t\t},\r\n\t\t\t\t" +
"\terror: function (req, status, error) {\r\n\t\t\t\t\t\tcallbackFunction(false);\r\n\t\t\t\t\t\t//console.log(\'Error in resolveNameInTex" +
"tBox method\');;\r\n\t\t\t\t\t\t//\t\t\t\t\talert(status);\r\n\t\t\t\t\t\t//\t\t\t\t\talert(error);\r\n\t\t\t\t\t\t//" +
"\t\t\t\t\talert(\"Coudn\'t load partial view\");\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n        } else {\r\n        " +
"\tcallbackFunction(true);\r\n        }\r\n    }\r\n\r\n    function resolveNameInTextBox2(textBox, resol" +
"vedResult, callbackFunction) {\r\n        var text = encodeURIComponent(textBox.children(\'input:f" +
"irst\').val());\r\n        if (text == \'undefined\') {\r\n            text = textBox.val();\r\n        }" +
"\r\n        $.ajax(\r\n\t\t\t{\r\n\t\t\t    type: \"POST\",\r\n\t\t\t    url: \'");

            
            #line 612 "..\..\Plugin\BusinessLogic\MailControls\Views\_AddressEditorsControl.cshtml"
Write(Url.Action("ResolveNames", "MailControls"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t    data: $.postify({ \"names\": text }),\r\n\t\t\t    dataType: \'json\',\r\n\t\t\t  " +
"  success: function (result) {\r\n\t\t\t    \tif(!result || !result.result) {\r\n\t\t\t    \t\tresolvedRe" +
"sult = false;\r\n\t\t\t    \t\treturn;\r\n\t\t\t    \t}\r\n\t\t\t    \tvar data = result.result;\r\n\t\t\t    \tvali" +
"dateAddresess(textBox, data, function (resolved) {\r\n\t\t\t            if (!resolved)\r\n\t\t\t         " +
"       resolvedResult = false;\r\n\t\t\t            else {\r\n\t\t\t            \tcallbackFunction(da" +
"ta, text);\r\n\t\t\t            }\r\n\t\t\t        });\r\n\t\t\t    },\r\n\t\t\t    error: function (req, sta" +
"tus, error) {\r\n\t\t\t        //console.log(\'Error in resolveNameInTextBox method\');;\r\n\t\t\t     " +
"   //\t\t\t\t\talert(status);\r\n\t\t\t        //\t\t\t\t\talert(error);\r\n\t\t\t        //\t\t\t\t\talert" +
"(\"Coudn\'t load partial view\");\r\n\t\t\t    }\r\n\t\t\t});\r\n    }\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
