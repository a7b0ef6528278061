#pragma warning disable 1591

namespace JalmeZo.Web.Mail.Views.Account
{
    using System.Dynamic;
    using System.Runtime.CompilerServices;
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
    using JalmeZo.Web.Models;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using System.Dynamic;
    using JalmeZo.Web.SimpleControls;
    using Dravodor.InternetMail;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Account/_Account.cshtml")]
    public class _Page_Views_Account__Account_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Page_Views_Account__Account_cshtml()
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
WriteLiteral("\n");
var webClientSettings = ViewBag.WebClientSettings;


#line 8 "..\..\Views\Account\_Account.cshtml"
 

#line default
#line hidden
#line 9 "..\..\Views\Account\_Account.cshtml"
  
    var userOIDText = SettingsFormModelExtender.GetPropertyStringValue(Model, "UserOIDText");

    var tag = ObjectWithAddresses.AddressHierarchyTag;

    var isAdmin = SettingsFormModelExtender.GetPropertyBoolValue(Model, "IsModuleNotStartedText");
    bool currentUserIsUserAdmin = SettingsFormModelExtender.GetPropertyBoolValue(Model, "IsUserAdmin").Value;

    var fromAddresses = SettingsFormModelExtender.GetPropertyValue(Model, "FromAddresses") as AddressDescription3[];
    var defaultAddress = SettingsFormModelExtender.GetPropertyValue(Model, "DefaultAddresses") as AddressDescription3;

    var prefixID = "Account";
    string attachPartID = JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(userOIDText) + "_" + prefixID;

    var buttonNewInternalID      = attachPartID + "-buttonNewIDInternal";
    var buttonNewInternalMenuID  = attachPartID + "-buttonNewIDInternalMenu";
    var buttonNewExternalID      = attachPartID + "-buttonNewIDExternal";
    var buttonDeleteID           = attachPartID + "-buttonDeleteID";
    var defaultComboboxID        = attachPartID + "-defaultComboboxID";
    var newButtonsID             = attachPartID + "-newButtons";


    ObjectContainerSettings containerSettings = new ObjectContainerSettings
    {
        CategoryOID = "0000000486D0DDFD0309444F85EAC6BE67AC6373",
        ObjectOID = userOIDText,
        Tag = tag.ToStringRepresentation(),
        PriorityTag = Address.Priority.ToStringRepresentation(),
        PrefixID = prefixID,

        ShowCheckbox = true,
        SingleSelect = true,
        OpenOnlyInNewTab = true,

        DisableSorting = true,


        ColumnSettings = new ObjectContainerColumnSettings[] {
            new ObjectContainerColumnSettings
            {
                Columns = new ColumnSettings[]{
                    new ColumnSettings { Tag = PropertyTags.                   ObjectCategoryOID.              ToStringRepresentation(), Width = "24" },
                    new ColumnSettings { Tag = PropertyTags.                   DisplayName.                    ToStringRepresentation(), Width = "500", Title = Resource.Name },
                    new ColumnSettings { Tag = Address.  PR_ADDR_TYPE.         ToStringRepresentation(),       Width = "150", Title = Resource.AddressType },
                    new ColumnSettings { Tag = Address.  Priority.             ToStringRepresentation(),       Width = "0",                 Title = string.Empty, SortIndex = 1, SortOrder = 1},
                }, ShowCheckbox = true
            }
        }
    };

    var commands = new System.Web.Script.Serialization.JavaScriptSerializer();
    var serializedActorsCategoryOID = commands.Serialize(OIDExtensions.ToStringRepresentation(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID));

    

    
        var buttonUpID               = containerSettings.PrefixID + "-buttonUpID";
        var buttonDownID             = containerSettings.PrefixID + "-buttonDownID";


        bool defaultAddressExist = false;
        
        
        #line default
#line hidden
WriteLiteral("\n<legend>");

        #line 87 "..\..\Views\Account\_Account.cshtml"
       Write(Resource.Account);

        
        #line default
#line hidden
        WriteLiteral("</legend>\n\r\n<div id=\"toolbar\">\r\n");

        
        #line 90 "..\..\Views\Account\_Account.cshtml"
         if(currentUserIsUserAdmin)
        {

        
        #line default
#line hidden
WriteLiteral("\t\t<div class=\"btn-group\" id=\"");

#line 92 "..\..\Views\Account\_Account.cshtml"
                  Write(newButtonsID);

#line default
#line hidden
WriteLiteral("\">\n\t\t\t<button id=\"");

#line 93 "..\..\Views\Account\_Account.cshtml"
                   Write(buttonNewInternalID);

#line default
#line hidden
WriteLiteral("\" class=\"btn btn-default\" title=\"");

#line 93 "..\..\Views\Account\_Account.cshtml"
                                                                               Write(Resource.InternalAccount);

#line default
#line hidden
WriteLiteral("\">\r\n\t\t\t\t<img alt=\"");

#line 94 "..\..\Views\Account\_Account.cshtml"
                     Write(Resource.InternalAccount);

#line default
#line hidden
WriteLiteral("\" src=\"");

#line 94 "..\..\Views\Account\_Account.cshtml"
                                                    Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.Images.ImageInternalAccount.png"));

#line default
#line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t\t\t");

#line 95 "..\..\Views\Account\_Account.cshtml"
            Write(Resource.InternalAccount);

#line default
#line hidden
WriteLiteral("\r\n\t\t\t</button>\n\t\t\t<button type=\"button\" class=\"btn btn-default dropdown-toggle\" data-toggle=\"dropdown\">\r\n\t\t\t\t<span class=\"caret\"></span>\r\n\t\t\t</button>\r\n\t\t\t<ul class=\"dropdown-menu\">\n\t\t\t\t<li><a href=\"#\" id=\"");

#line 100 "..\..\Views\Account\_Account.cshtml"
                            Write(buttonNewInternalMenuID);

#line default
#line hidden
WriteLiteral("\"><img alt=\"");

#line 100 "..\..\Views\Account\_Account.cshtml"
                                                                                          Write(Resource.InternalAccount);

#line default
#line hidden
WriteLiteral("\" src=\"");

#line 100 "..\..\Views\Account\_Account.cshtml"
                                                                                                                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.Images.ImageInternalAccount.png"));

#line default
#line hidden
WriteLiteral("\" />&nbsp;");

#line 100 "..\..\Views\Account\_Account.cshtml"
                                                                                                                                                      Write(Resource.InternalAccount);

#line default
#line hidden
WriteLiteral("</a></li>\n\t\t\t\t<li><a href=\"#\" id=\"");

#line 101 "..\..\Views\Account\_Account.cshtml"
                            Write(buttonNewExternalID);

#line default
#line hidden
WriteLiteral("\"><img alt=\"");

#line 101 "..\..\Views\Account\_Account.cshtml"
                                                                                          Write(Resource.ExternalAccount);

#line default
#line hidden
WriteLiteral("\" src=\"");

#line 101 "..\..\Views\Account\_Account.cshtml"
                                                                                                                 Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.Images.ImageExternalAccount.png"));

#line default
#line hidden
WriteLiteral("\" />&nbsp;");

#line 101 "..\..\Views\Account\_Account.cshtml"
                                                                                                                                                      Write(Resource.ExternalAccount);

#line default
#line hidden
WriteLiteral("</a></li>\n\t\t\t</ul>\n\t\t</div>\n");

        
        #line 103 "..\..\Views\Account\_Account.cshtml"
        }
        else
        {

        
        #line default
#line hidden
WriteLiteral("\t\t<button id=\"");

#line 105 "..\..\Views\Account\_Account.cshtml"
                 Write(buttonNewExternalID);

#line default
#line hidden
WriteLiteral("\" alt=\"");

#line 105 "..\..\Views\Account\_Account.cshtml"
                                                                          Write(Resource.ExternalAccount);

#line default
#line hidden
WriteLiteral("\" class=\"btn btn-default dropdown-toggle\" type=\"button\" title=\"");

#line 105 "..\..\Views\Account\_Account.cshtml"
                                                                                                                           Write(Resource.ExternalAccount);

#line default
#line hidden
WriteLiteral("\">\r\n\t\t\t<img src=\"");

#line 106 "..\..\Views\Account\_Account.cshtml"
          Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.Images.ImageExternalAccount.png"));

#line default
#line hidden
WriteLiteral("\" />&nbsp;\r\n\t\t\t");

#line 107 "..\..\Views\Account\_Account.cshtml"
       Write(Resource.ExternalAccount);

#line default
#line hidden
WriteLiteral("\r\n\t\t</button>\r\n");

        
        #line 109 "..\..\Views\Account\_Account.cshtml"
        }

        
        #line default
#line hidden
WriteLiteral("\r\n\t<button id=\"");

#line 111 "..\..\Views\Account\_Account.cshtml"
         Write(buttonDeleteID);

#line default
#line hidden
WriteLiteral("\" class=\"btn btn-default\" title=\"");

#line 111 "..\..\Views\Account\_Account.cshtml"
                                                              Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Delete);

#line default
#line hidden
WriteLiteral("\">\r\n\t\t\t<img alt=\"");

#line 112 "..\..\Views\Account\_Account.cshtml"
             Write(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Delete);

#line default
#line hidden
WriteLiteral("\" src=\"");

#line 112 "..\..\Views\Account\_Account.cshtml"
                                                                                Write(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png"));

#line default
#line hidden
WriteLiteral("\" />\r\n\t</button>\r\n");

        
        #line 114 "..\..\Views\Account\_Account.cshtml"
    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", containerSettings);
    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_PriorityUpButton.cshtml", containerSettings);
    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_PriorityDownButton.cshtml", containerSettings);
        
        #line default
#line hidden
WriteLiteral("</div>\r\n\r\n");

        
        #line 118 "..\..\Views\Account\_Account.cshtml"
if (isAdmin.HasValue && isAdmin.Value)
    containerSettings.DontOpenObjects = true;
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", containerSettings);

        
        #line default
#line hidden
WriteLiteral("\r\n<div style=\"clear: both;\"></div>\r\n\r\n<div style=\"padding-top: 30px;\">\r\n</div>\r\n\r\n<div class=\"defaultAddress-field-row\">\r\n\t<div class=\"defaultAddress-field-row-cell-label\">\r\n\t\t<span>");

#line 127 "..\..\Views\Account\_Account.cshtml"
         Write(Resource.DefaultAddress);

#line default
#line hidden
WriteLiteral("</span>\r\n\t</div>\r\n\t<div class=\"defaultAddress-field-row-cell-editor\">\r\n\t\t<select id=\"");

#line 130 "..\..\Views\Account\_Account.cshtml"
             Write(defaultComboboxID);

#line default
#line hidden
WriteLiteral("\" class=\"form-control defaultAddress-field-row-cell-editor-combobox\">\r\n");

        
        #line 131 "..\..\Views\Account\_Account.cshtml"
             if (fromAddresses != null)
            {
                foreach (var toAddress in fromAddresses)
                {
                    if (defaultAddress != null && toAddress.ObjectOID.IsEquals(defaultAddress.ObjectOID))
                    {
                        defaultAddressExist = true;
        
        #line default
#line hidden
WriteLiteral("\t\t\t\t\t\t\t<option value=\"");

#line 137 "..\..\Views\Account\_Account.cshtml"
                        Write(toAddress.ObjectOID.ToStringRepresentation());

#line default
#line hidden
WriteLiteral("\" selected>");

#line 137 "..\..\Views\Account\_Account.cshtml"
                                                                       Write(toAddress.ToString());

#line default
#line hidden
WriteLiteral("</option>\r\n");

        
        #line 138 "..\..\Views\Account\_Account.cshtml"
                    }
                    else
                    {
        
        #line default
#line hidden
WriteLiteral("\t\t\t\t\t\t\t<option value=\"");

#line 141 "..\..\Views\Account\_Account.cshtml"
                        Write(toAddress.ObjectOID.ToStringRepresentation());

#line default
#line hidden
WriteLiteral("\">");

#line 141 "..\..\Views\Account\_Account.cshtml"
                                                                Write(toAddress.ToString());

#line default
#line hidden
WriteLiteral("</option>\r\n");

        
        #line 142 "..\..\Views\Account\_Account.cshtml"
                    }
                }
            }
        
        #line default
#line hidden
WriteLiteral("\t\t</select>\r\n\t</div>\r\n</div>\r\n\r\n<script type=\"text/javascript\">\r\n\t$(function () {\r\n\t\t$(\"#");

#line 149 "..\..\Views\Account\_Account.cshtml"
         Write(buttonNewInternalID);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

#line 149 "..\..\Views\Account\_Account.cshtml"
                                                                              Write(buttonNewInternalID);

#line default
#line hidden
WriteLiteral("\'});\r\n\t\t$(\'#");

#line 150 "..\..\Views\Account\_Account.cshtml"
         Write(buttonNewInternalID);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault(); \r\n\t\t\tCreateNewInternalAddress(true, $(this), \'");

#line 152 "..\..\Views\Account\_Account.cshtml"
                                               Write(userOIDText);

#line default
#line hidden
WriteLiteral("\');\r\n\t\t});\r\n\r\n\t\t$(\'#");

#line 155 "..\..\Views\Account\_Account.cshtml"
         Write(buttonNewInternalMenuID);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault(); \r\n\t\t\tCreateNewInternalAddress(true, $(this), \'");

#line 157 "..\..\Views\Account\_Account.cshtml"
                                               Write(userOIDText);

#line default
#line hidden
WriteLiteral("\');\r\n\t\t});\r\n\r\n\t\t$(\"#");

#line 160 "..\..\Views\Account\_Account.cshtml"
         Write(buttonNewExternalID);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

#line 160 "..\..\Views\Account\_Account.cshtml"
                                                                           Write(buttonNewExternalID);

#line default
#line hidden
WriteLiteral("\'});\r\n\t\t$(\'#");

#line 161 "..\..\Views\Account\_Account.cshtml"
         Write(buttonNewExternalID);

#line default
#line hidden
WriteLiteral("\').click(function (event) {\r\n\t\t\tevent.preventDefault();\n\t\t\t//CreateNewExternalAddress(" +
"true, $(this),\'");

#line 163 "..\..\Views\Account\_Account.cshtml"
                                        Write(userOIDText);

#line default
#line hidden
WriteLiteral("\');\r\n\r\n\t\t\tShowDialogExternalMailWizzard(\r\n\t\t\t{\r\n\t\t\t\tTitle: \'");

#line 167 "..\..\Views\Account\_Account.cshtml"
                    Write(Resource.AutoDetectSettings);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\t\tUserOID: \'");

#line 168 "..\..\Views\Account\_Account.cshtml"
                     Write(userOIDText);

#line default
#line hidden
WriteLiteral("\',\r\n\t\t\t\tCurrentObject: $(this)\r\n\t\t\t}, function(){});\r\n\t\t});\r\n\r\n");

        
        #line 172 "..\..\Views\Account\_Account.cshtml"
         if (isAdmin.HasValue && isAdmin.Value)
        {
            
        
        #line default
#line hidden
        
        #line 174 "..\..\Views\Account\_Account.cshtml"
         Write(Html.Raw(string.Format("$('#{0}').parent().hide(); ", newButtonsID)));

        
        #line default
#line hidden
        
        #line 175 "..\..\Views\Account\_Account.cshtml"
         Write(Html.Raw(string.Format("$('#{0}').hide(); ", containerSettings.ButtonDeleteID)));

        
        #line default
#line hidden
        
        #line 176 "..\..\Views\Account\_Account.cshtml"

            containerSettings.DontOpenObjects = true;
        }

        
        #line default
#line hidden
WriteLiteral("\r\n\t\t$(\'#");

#line 183 "..\..\Views\Account\_Account.cshtml"
         Write(defaultComboboxID);

#line default
#line hidden
WriteLiteral("\').change(function () {\r\n\t\t\tsetDefaultAddress();\r\n\t\t});\r\n\r\n\t\tvar defaultAddressExist = ");

#line 187 "..\..\Views\Account\_Account.cshtml"
                            Write(defaultAddressExist.ToJSBoolean());

#line default
#line hidden
WriteLiteral(";\r\n\r\n\t\tif(!defaultAddressExist)\r\n\t\t{\r\n\t\t\t$(\"#");

#line 190 "..\..\Views\Account\_Account.cshtml"
             Write(buttonUpID);

#line default
#line hidden
WriteLiteral("\").click(function (event) {\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tif(defaultAddressExist)\r\n\t" +
"\t\t\t\treturn;\r\n\r\n\t\t\t\tsetDefaultAddress();\r\n\t\t\t});\r\n\r\n\t\t\t$(\"#");

#line 197 "..\..\Views\Account\_Account.cshtml"
             Write(buttonDownID);

#line default
#line hidden
WriteLiteral("\").click(function (event) {\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tif(defaultAddressExist)\r\n\t" +
"\t\t\t\treturn;\r\n\r\n\t\t\t\tsetDefaultAddress();\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\tfunction setDefaultAddr" +
"ess() {\r\n\t\t\tvar addressOID = $(\'#");

#line 205 "..\..\Views\Account\_Account.cshtml"
                        Write(defaultComboboxID);

#line default
#line hidden
WriteLiteral("\').val();\r\n\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \"/Mail/SetCurrentUser" +
"DefaultAddress\", \r\n\t\t\t\tdata: { \"addressOID\": addressOID },\r\n\t\t\t\tdataType: \'json" +
"\',\r\n\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\tif (!data || !data.result) {\r\n\t\t\t\t\t\t" +
"if (data && data.errorMessage)\r\n\t\t\t\t\t\t\tShowException(\'" + HttpUtility.JavaScriptStringEncode(Resource.DefaultAddress) + "\', data.errorMessage, data.exce" +
"ption);\r\n\t\t\t\t\t}\r\n\t\t\t\t\telse {\r\n\t\t\t\t\t\tdefaultAddressExist = true;\r\n\t\t\t\t\t}\r\n" +
"\t\t\t\t}\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\t$(\"#");

#line 223 "..\..\Views\Account\_Account.cshtml"
         Write(buttonDeleteID);

#line default
#line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

#line 223 "..\..\Views\Account\_Account.cshtml"
                                                                         Write(buttonDeleteID);

#line default
#line hidden
WriteLiteral("\'});\r\n\t\t$(\'#");

#line 224 "..\..\Views\Account\_Account.cshtml"
         Write(buttonDeleteID);

#line default
#line hidden
WriteLiteral("\').click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar $this = $(this);\r" +
"\n\r\n\t\t\tvar $tab = $this.parent().parent();\r\n\r\n\t\t\tvar $objectList = $tab.find(\'#");

#line 229 "..\..\Views\Account\_Account.cshtml"
                         Write(containerSettings.ObjectListID);

#line default
#line hidden
WriteLiteral("\');\r\n\t\t\tvar $radioButton = $objectList.find(\'input[type=\"radio\"]:checked\');\r\n\r\n\t\t\t" +
"if (!$radioButton.length)\r\n\t\t\t\treturn;\r\n\r\n\t\t\tvar $row = $radioButton.closest(\'tr\');" +
"\r\n\r\n\t\t\tif (!$row.length)\r\n\t\t\t\treturn;\r\n\r\n\t\t\tvar checkedOID = $row.data(\'oid\');\r\n\r" +
"\n\t\t\tdeleteInternetMailAccountDialog(\'");

#line 240 "..\..\Views\Account\_Account.cshtml"
                                       Write(containerSettings.ObjectOID);

#line default
#line hidden
WriteLiteral("\', \'");

#line 240 "..\..\Views\Account\_Account.cshtml"
                                                                    Write(containerSettings.Tag);

#line default
#line hidden
WriteLiteral("\', checkedOID, function (data) {\r\n\t\t\tif(data && data.result) {\r\n\t\t\t\t(");

#line 242 "..\..\Views\Account\_Account.cshtml"
        Write(containerSettings.SelectesOIDs);

#line default
#line hidden
WriteLiteral(").length = 0; // обнуляем массив\r\n\r\n\t\t\t\tReloadGrid2(\'");

#line 244 "..\..\Views\Account\_Account.cshtml"
                        Write(containerSettings.CurrentPageIndexID);

#line default
#line hidden
WriteLiteral("\', ");

#line 244 "..\..\Views\Account\_Account.cshtml"
                                                       Write(containerSettings.ModelInJSID);

#line default
#line hidden
WriteLiteral(", \'");

#line 244 "..\..\Views\Account\_Account.cshtml"
                                                                                              Write(containerSettings.ObjectListID);

#line default
#line hidden
WriteLiteral("\', \'");

#line 244 "..\..\Views\Account\_Account.cshtml"
                                                                                                                                    Write(containerSettings.NavigationID);

#line default
#line hidden
WriteLiteral("\');\r\n\t\t\t} else {\r\n\t\t\t\tShowException(\'");

#line 246 "..\..\Views\Account\_Account.cshtml"
              Write(Resource.DeleteFailed);

#line default
#line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t\t\r\n\t\t});\r\n\t});\r\n\r\n" +
"\tfunction deleteInternetMailAccountDialog(containerOID, containerTag, selectesOIDs, resultCallbackFunction) {\r\n" +
"\t\tShowQuestionTwoButtons(\'");

#line 255 "..\..\Views\Account\_Account.cshtml"
                        Write(Resource.Removing);

#line default
#line hidden
WriteLiteral("\', \'");

#line 255 "..\..\Views\Account\_Account.cshtml"
                                                 Write(Resource.RemoveSelectedAccountQuestion);

#line default
#line hidden
WriteLiteral("\', \"OK\", localizationText.Cancel, \r\n\t\t\tfunction () {\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\",\r\n" +
"\t\t\t\t\turl: getBaseURL() + \'Mail/DeleteInternetMailAddress\',\r\n" +
"\t\t\t\t\tdata: $.postify({ containerOID: containerOID, containerTag: containerTag, objectsOID: selectesOIDs }),\r\n" +
"\t\t\t\t\tsuccess: function (data, textStatus) {\r\n\t\t\t\t\t\tselectesOIDs.length = 0;\r\n\t\t\t\t\t\tresultCallbackFunction(data);\r\n" +
"\t\t\t\t\t}\r\n\t\t\t\t})\r\n\t\t\t}, \r\n\t\t\tfunction(){});\r\n\t}\r\n</script>");

        }
    }
}
#pragma warning restore 1591
