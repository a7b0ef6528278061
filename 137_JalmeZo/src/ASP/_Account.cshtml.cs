#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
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
    #line 1 "..\..\Views\Account\_Account.cshtml"
    using JalmeZo.Web.Mail;
#line default
#line hidden
    using JalmeZo.Web.Mail.Views.Account;
    using JalmeZo.Web.Extenders;
    
    #line 3 "..\..\Views\Account\_Account.cshtml"
    using JalmeZo.Web.Models;
#line default
#line hidden
    
    #line 4 "..\..\Views\Account\_Account.cshtml"
    using JalmeZo.Web.Helpers;
#line default
#line hidden
    
    #line 5 "..\..\Views\Account\_Account.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
#line default
#line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Account/_Account.cshtml")]
    public class _Views_Account__Account_cshtml : System.Web.Mvc.WebViewPage<SettingsFormModel>
    {
        public _Views_Account__Account_cshtml()
        {
        }
        public override void Execute()
        {
WriteLiteral("\n");

            
            #line 6 "..\..\Views\Account\_Account.cshtml"
  
    string settingsFormOIDText = Model.GetPropertyStringValue("UserOIDText");
    
    var addressHierarchy = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag;
    
    var isModuleNotStartedText = Model.GetPropertyBoolValue("IsModuleNotStartedText");
    
    var isUserAdmin = Model.GetPropertyBoolValue("IsUserAdmin").Value;
    
    var fromAddresses = Model.GetPropertyValue("FromAddresses") as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3[];
    
    var defaultAddress = Model.GetPropertyValue("DefaultAddresses") as Dravodor.JalmeZo.ApplicationServer.Messaging.AddressDescription3;
    
    
    string prefixID = "Account";
    
    string prefixIDWithHashOfObjectOID = HashCodeHelper.GetStringHashCode(settingsFormOIDText) + "_" + prefixID;

    string buttonNewIDInternal = prefixIDWithHashOfObjectOID + "-buttonNewIDInternal";
    string buttonNewIDInternalMenu = prefixIDWithHashOfObjectOID + "-buttonNewIDInternalMenu";
    string buttonNewIDExternal = prefixIDWithHashOfObjectOID + "-buttonNewIDExternal";
    string buttonDeleteID = prefixIDWithHashOfObjectOID + "-buttonDeleteID";
    string defaultComboboxID = prefixIDWithHashOfObjectOID + "-defaultComboboxID";
    string newButtonsDivOfInternalAddressesID = prefixIDWithHashOfObjectOID + "-newButtons";

    var model = new ObjectContainerSettings
    {
        CategoryOID = "0000000486D0DDFD0309444F85EAC6BE67AC6373",
        ObjectOID = settingsFormOIDText,
        Tag = addressHierarchy.ToStringRepresentation(),
        PriorityTag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority.ToStringRepresentation(),
        PrefixID = prefixID,
        ShowCheckbox = true,
        SingleSelect = true,
        OpenOnlyInNewTab = true,
        DisableSorting = true,
        ColumnSettings = new ObjectContainerColumnSettings[]
        {
            new ObjectContainerColumnSettings
            {
                Columns = new ColumnSettings[]
                {
                    new ColumnSettings { Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID.ToStringRepresentation(), Width = "24" },
                    new ColumnSettings { Tag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName.ToStringRepresentation(), Width = "500", Title = Resource.Name },
                    new ColumnSettings { Tag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE.ToStringRepresentation(), Width = "150", Title = Resource.AddressType },
                    new ColumnSettings { Tag = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.Priority.ToStringRepresentation(), Width = "0", Title = string.Empty, SortIndex = 1, SortOrder = 1 }
                },
                ShowCheckbox = true
            }
        }
    };

    if (isModuleNotStartedText != null && isModuleNotStartedText.Value == true)
        model.DontOpenObjects = true;

    string buttonUpID = model.PrefixID + "-buttonUpID";
    string buttonDownID = model.PrefixID + "-buttonDownID";
    
    #line default
    #line hidden
WriteLiteral("\n\n<legend>");

            
            #line 35 "..\..\Views\Account\_Account.cshtml"
       Write(Resource.Account);

            
            #line default
            #line hidden
WriteLiteral("</legend>\n\r\n<div");

WriteLiteral(" id=\"toolbar\"");

WriteLiteral(">\r\n");

            
            #line 51 "..\..\Views\Account\_Account.cshtml"
             if (isUserAdmin)
            {

            
            #line default
            #line hidden
WriteLiteral("\t\t<div");

WriteLiteral(" class=\"btn-group\"");

WriteAttribute("id", Tuple.Create(" id=\"", 3513), Tuple.Create("\"", 3536)
, Tuple.Create(Tuple.Create("", 3518), Tuple.Create<System.Object, System.Int32>(newButtonsDivOfInternalAddressesID
, 3518), false)
);

WriteLiteral(">\n\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 3549), Tuple.Create("\"", 3574)
, Tuple.Create(Tuple.Create("", 3554), Tuple.Create<System.Object, System.Int32>(buttonNewIDInternal
, 3554), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 3599), Tuple.Create("\"", 3632)
, Tuple.Create(Tuple.Create("", 3607), Tuple.Create<System.Object, System.Int32>(Resource.InternalAccount
, 3607), false)
);

WriteLiteral(">\r\n\t\t\t\t<img");

WriteAttribute("alt", Tuple.Create(" alt=\"", 3644), Tuple.Create("\"", 3675)
, Tuple.Create(Tuple.Create("", 3650), Tuple.Create<System.Object, System.Int32>(Resource.InternalAccount
, 3650), false)
);

WriteAttribute("src", Tuple.Create(" src=\"", 3676), Tuple.Create("\"", 3774)
, Tuple.Create(Tuple.Create("", 3682), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.Images.ImageInternalAccount.png")
, 3682), false)
);

WriteLiteral(" />&nbsp;\r\n\t\t\t\t");

            
            #line 58 "..\..\Views\Account\_Account.cshtml"
                   Write(Resource.InternalAccount);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t</button>\n\t\t\t<button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-default dropdown-toggle\"");

WriteLiteral(" data-toggle=\"dropdown\"");

WriteLiteral(">\r\n\t\t\t\t<span");

WriteLiteral(" class=\"caret\"");

WriteLiteral("></span>\r\n\t\t\t</button>\r\n\t\t\t<ul");

WriteLiteral(" class=\"dropdown-menu\"");

WriteLiteral(">\n\t\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4016), Tuple.Create("\"", 4045)
, Tuple.Create(Tuple.Create("", 4021), Tuple.Create<System.Object, System.Int32>(buttonNewIDInternalMenu
, 4021), false)
);

WriteLiteral("><img");

WriteAttribute("alt", Tuple.Create(" alt=\"", 4051), Tuple.Create("\"", 4082)
, Tuple.Create(Tuple.Create("", 4057), Tuple.Create<System.Object, System.Int32>(Resource.InternalAccount
, 4057), false)
);

WriteAttribute("src", Tuple.Create(" src=\"", 4083), Tuple.Create("\"", 4181)
, Tuple.Create(Tuple.Create("", 4089), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.Images.ImageInternalAccount.png")
, 4089), false)
);

WriteLiteral(" />&nbsp;");

            
            #line 63 "..\..\Views\Account\_Account.cshtml"
                                                                                                                                                                                                                      Write(Resource.InternalAccount);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\n\t\t\t\t<li><a");

WriteLiteral(" href=\"#\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4245), Tuple.Create("\"", 4270)
, Tuple.Create(Tuple.Create("", 4250), Tuple.Create<System.Object, System.Int32>(buttonNewIDExternal
, 4250), false)
);

WriteLiteral("><img");

WriteAttribute("alt", Tuple.Create(" alt=\"", 4276), Tuple.Create("\"", 4307)
, Tuple.Create(Tuple.Create("", 4282), Tuple.Create<System.Object, System.Int32>(Resource.ExternalAccount
, 4282), false)
);

WriteAttribute("src", Tuple.Create(" src=\"", 4308), Tuple.Create("\"", 4406)
, Tuple.Create(Tuple.Create("", 4314), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.Images.ImageExternalAccount.png")
, 4314), false)
);

WriteLiteral(" />&nbsp;");

            
            #line 64 "..\..\Views\Account\_Account.cshtml"
                                                                                                                                                                                                                             Write(Resource.ExternalAccount);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\n\t\t\t</ul>\n\t\t</div>\n");

            
            #line 67 "..\..\Views\Account\_Account.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 4493), Tuple.Create("\"", 4518)
, Tuple.Create(Tuple.Create("", 4498), Tuple.Create<System.Object, System.Int32>(buttonNewIDExternal
, 4498), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 4519), Tuple.Create("\"", 4550)
, Tuple.Create(Tuple.Create("", 4525), Tuple.Create<System.Object, System.Int32>(Resource.ExternalAccount
, 4525), false)
);

WriteLiteral(" class=\"btn btn-default dropdown-toggle\"");

WriteLiteral(" type=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4605), Tuple.Create("\"", 4638)
, Tuple.Create(Tuple.Create("", 4613), Tuple.Create<System.Object, System.Int32>(Resource.ExternalAccount
, 4613), false)
);

WriteLiteral(">\r\n\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 4649), Tuple.Create("\"", 4747)
, Tuple.Create(Tuple.Create("", 4655), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.Images.ImageExternalAccount.png")
, 4655), false)
);

WriteLiteral(" />&nbsp;\r\n\t\t\t");

            
            #line 71 "..\..\Views\Account\_Account.cshtml"
               Write(Resource.ExternalAccount);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t</button>\r\n");

            
            #line 73 "..\..\Views\Account\_Account.cshtml"
            }
            
            #line default
            #line hidden
WriteLiteral("\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 4816), Tuple.Create("\"", 4836)
, Tuple.Create(Tuple.Create("", 4821), Tuple.Create<System.Object, System.Int32>(buttonDeleteID
, 4821), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4861), Tuple.Create("\"", 4943)
, Tuple.Create(Tuple.Create("", 4869), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Delete
, 4869), false)
);

WriteLiteral(">\r\n\t\t\t<img");

WriteAttribute("alt", Tuple.Create(" alt=\"", 4954), Tuple.Create("\"", 5034)
, Tuple.Create(Tuple.Create("", 4960), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.ObjectContainer.Views.ObjectContainer.Buttons.Resource.Delete
, 4960), false)
);

WriteAttribute("src", Tuple.Create(" src=\"", 5035), Tuple.Create("\"", 5130)
, Tuple.Create(Tuple.Create("", 5041), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.ObjectContainer.Content.images.delete.png")
, 5041), false)
);

WriteLiteral(" />\r\n\t</button>\r\n");

            
            #line 76 "..\..\Views\Account\_Account.cshtml"
        
    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_RefreshButton.cshtml", model);

    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_PriorityUpButton.cshtml", model);

    Html.RenderPartial("~/Views/ObjectContainer/Buttons/_PriorityDownButton.cshtml", model);
            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n");

            
            #line 86 "..\..\Views\Account\_Account.cshtml"
Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", model);

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" style=\"clear: both;\"");

WriteLiteral("></div>\r\n\r\n<div");

WriteLiteral(" style=\"padding-top: 30px;\"");

WriteLiteral(">\r\n</div>\r\n\r\n<div");

WriteLiteral(" class=\"defaultAddress-field-row\"");

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"defaultAddress-field-row-cell-label\"");

WriteLiteral(">\r\n\t\t<span>");

            
            #line 95 "..\..\Views\Account\_Account.cshtml"
         Write(Resource.DefaultAddress);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t</div>\r\n\t<div");

WriteLiteral(" class=\"defaultAddress-field-row-cell-editor\"");

WriteLiteral(">\r\n\t\t<select");

WriteAttribute("id", Tuple.Create(" id=\"", 5893), Tuple.Create("\"", 5923)
, Tuple.Create(Tuple.Create("", 5898), Tuple.Create<System.Object, System.Int32>(defaultComboboxID
, 5898), false)
);

WriteLiteral(" class=\"form-control defaultAddress-field-row-cell-editor-combobox\"");

WriteLiteral(">\r\n");

            
            #line 98 "..\..\Views\Account\_Account.cshtml"
              
			    bool fContain = false;

                if (fromAddresses != null)
                {
                foreach (var fAddress in fromAddresses)
                {
                    if (defaultAddress != null && fAddress.ObjectOID.IsEquals(defaultAddress.ObjectOID))
				    {
                        fContain = true;

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t<option");

WriteAttribute("value", Tuple.Create(" value=\"", 6261), Tuple.Create("\"", 6323)
, Tuple.Create(Tuple.Create("", 6269), Tuple.Create<System.Object, System.Int32>(fAddress.ObjectOID.ToStringRepresentation()
, 6269), false)
);

WriteLiteral(" selected>");

            
            #line 106 "..\..\Views\Account\_Account.cshtml"
                                                                   Write(fAddress);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 107 "..\..\Views\Account\_Account.cshtml"
                    }
				    else
				    {
			

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t\t\t<option");

WriteAttribute("value", Tuple.Create(" value=\"", 6419), Tuple.Create("\"", 6481)
, Tuple.Create(Tuple.Create("", 6427), Tuple.Create<System.Object, System.Int32>(fAddress.ObjectOID.ToStringRepresentation()
, 6427), false)
);

WriteLiteral(">");

            
            #line 110 "..\..\Views\Account\_Account.cshtml"
                                                                   Write(fAddress);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n");

            
            #line 111 "..\..\Views\Account\_Account.cshtml"
                    }
                }
                }
				

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("\t\t</select>\r\n\t</div>\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(function () {\r\n\t\t$(\"#");

            
            #line 122 "..\..\Views\Account\_Account.cshtml"
         Write(buttonNewIDInternal);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 122 "..\..\Views\Account\_Account.cshtml"
                                                                           Write(buttonNewIDInternal);

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t\t$(\'#");

            
            #line 123 "..\..\Views\Account\_Account.cshtml"
      Write(buttonNewIDInternal);

            
            #line default
            #line hidden
WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault(); \r\n\t\t\tCreateNewInternalAddress(true, $(this), '");

            
            #line 125 "..\..\Views\Account\_Account.cshtml"
                                                Write(settingsFormOIDText);

            
            #line default
            #line hidden
WriteLiteral("');\r\n\t\t});\r\n\r\n\t\t$('#");

            
            #line 128 "..\..\Views\Account\_Account.cshtml"
      Write(buttonNewIDInternalMenu);

            
            #line default
            #line hidden
WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault(); \r\n\t\t\tCreateNewInternalAddress(true, $(this), '");

            
            #line 130 "..\..\Views\Account\_Account.cshtml"
                                                Write(settingsFormOIDText);

            
            #line default
            #line hidden
WriteLiteral("');\r\n\t\t});\r\n\r\n\t\t$(\"#");

            
            #line 133 "..\..\Views\Account\_Account.cshtml"
         Write(buttonNewIDExternal);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 133 "..\..\Views\Account\_Account.cshtml"
                                                                           Write(buttonNewIDExternal);

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t\t$(\'#");

            
            #line 134 "..\..\Views\Account\_Account.cshtml"
      Write(buttonNewIDExternal);

            
            #line default
            #line hidden
WriteLiteral("').click(function (event) {\r\n\t\t\tevent.preventDefault();\n\t\t\t//CreateNewExternalAddress(true, $(this),'");

            
            #line 136 "..\..\Views\Account\_Account.cshtml"
                                              Write(settingsFormOIDText);

            
            #line default
            #line hidden
WriteLiteral("');\r\n\r\n\t\t\tShowDialogExternalMailWizzard(\r\n\t\t\t{\r\n\t\t\t\tTitle: '");

            
            #line 140 "..\..\Views\Account\_Account.cshtml"
                   Write(Resource.AutoDetectSettings);

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\tUserOID: \'");

            
            #line 141 "..\..\Views\Account\_Account.cshtml"
                   Write(settingsFormOIDText);

            
            #line default
            #line hidden
WriteLiteral("',\r\n\t\t\t\tCurrentObject: $(this)\r\n\t\t\t}, function(){});\r\n\t\t});\r\n\r\n");

            
            #line 147 "..\..\Views\Account\_Account.cshtml"
             if (isModuleNotStartedText != null && isModuleNotStartedText.Value == true)
            {

            
            #line default
            #line hidden
            
            #line 149 "..\..\Views\Account\_Account.cshtml"
           Write(Html.Raw(string.Format("$('#{0}').parent().hide(); ", newButtonsDivOfInternalAddressesID)));

            
            #line default
            #line hidden
            
            #line 150 "..\..\Views\Account\_Account.cshtml"
           Write(Html.Raw(string.Format("$('#{0}').hide(); ", model.ButtonDeleteID)));

            
            #line default
            #line hidden
            
            #line 151 "..\..\Views\Account\_Account.cshtml"
                 model.DontOpenObjects = true;

            
            #line default
            #line hidden
            
            #line 152 "..\..\Views\Account\_Account.cshtml"
            }
            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t$(\'#");

            
            #line 154 "..\..\Views\Account\_Account.cshtml"
      Write(defaultComboboxID);

            
            #line default
            #line hidden
WriteLiteral("\').change(function () {\r\n\t\t\tsetDefaultAddress();\r\n\t\t});\r\n\r\n\t\tvar defaultAddressExis" +
"t = ");

            
            #line 158 "..\..\Views\Account\_Account.cshtml"
                             Write(fContain.ToJSBoolean());

            
            #line default
            #line hidden
WriteLiteral(";\r\n\r\n\t\tif(!defaultAddressExist)\r\n\t\t{\r\n\t\t\t$(\"#");

            
            #line 161 "..\..\Views\Account\_Account.cshtml"
         Write(buttonUpID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tif(defaultAddressExist)\r\n\t\t\t\t\treturn;\r\n\r\n\t\t\t\tsetDefaultAddress();\r\n\t\t\t});\r\n\r\n\t\t\t$(\"#");

            
            #line 167 "..\..\Views\Account\_Account.cshtml"
         Write(buttonDownID);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\tif(defaultAddressExist)\r\n\t\t\t\t\treturn;\r\n\r\n\t\t\t\tsetDefaultAddress();\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\tfunction setDefaultAddress() {\r\n\t\t\tvar addressOID = $('#");

            
            #line 175 "..\..\Views\Account\_Account.cshtml"
                       Write(defaultComboboxID);

            
            #line default
            #line hidden
WriteLiteral("').val();\r\n\r\n\t\t\t$.ajax({\r\n\t\t\t\ttype: \"POST\",\r\n\t\t\t\turl: \"/Mail/SetCurrentUserDefaultAddress\", \r\n\t\t\t\tdata: { \"addressOID\": addressOID },\r\n\t\t\t\tdataType: 'json',\r\n\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\tif (!data || !data.result) {\r\n\t\t\t\t\t\tif (data && data.errorMessage)\r\n\t\t\t\t\t\t\tShowException('");
Write(Resource.DefaultAddress);
WriteLiteral("', data.errorMessage, data.exception);\r\n\t\t\t\t\t}\r\n\t\t\t\t\telse {\r\n\t\t\t\t\t\tdefaultAddressExist = true;\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t}\r\n\r\n\t\t$(\"#");

            
            #line 194 "..\..\Views\Account\_Account.cshtml"
         Write(buttonDeleteID);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 194 "..\..\Views\Account\_Account.cshtml"
                                                                       Write(buttonDeleteID);

            
            #line default
            #line hidden
WriteLiteral("\'});\r\n\t\t$(\'#");

            
            #line 195 "..\..\Views\Account\_Account.cshtml"
      Write(buttonDeleteID);

            
            #line default
            #line hidden
WriteLiteral("').click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar $this = $(this);\r\n\r\n\t\t\tvar $tab = $this.parent().parent();\r\n\r\n\t\t\tvar $objectList = $tab.find('#");

            
            #line 202 "..\..\Views\Account\_Account.cshtml"
                                    Write(model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("');\r\n\t\t\tvar $radioButton = $objectList.find('input[type=\"radio\"]:checked');\r\n\r\n\t\t\tif (!$radioButton.length)\r\n\t\t\t\treturn;\r\n\r\n\t\t\tvar $row = $radioButton.closest('tr');\r\n\r\n\t\t\tif (!$row.length)\r\n\t\t\t\treturn;\r\n\r\n\t\t\tvar checkedOID = $row.data('oid');\r\n\r\n\t\t\tdeleteInternetMailAccountDialog('");

            
            #line 214 "..\..\Views\Account\_Account.cshtml"
                                          Write(model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 214 "..\..\Views\Account\_Account.cshtml"
                                                          Write(model.Tag);

            
            #line default
            #line hidden
WriteLiteral("', checkedOID, function (data) {\r\n\t\t\tif(data && data.result) {\r\n\t\t\t\t(");

            
            #line 216 "..\..\Views\Account\_Account.cshtml"
            Write(model.SelectesOIDs);

            
            #line default
            #line hidden
WriteLiteral(").length = 0; // обнуляем массив\r\n\r\n\t\t\t\tReloadGrid2('");

            
            #line 218 "..\..\Views\Account\_Account.cshtml"
                        Write(model.CurrentPageIndexID);

            
            #line default
            #line hidden
WriteLiteral("', ");

            
            #line 218 "..\..\Views\Account\_Account.cshtml"
                                                    Write(model.ModelInJSID);

            
            #line default
            #line hidden
WriteLiteral(", \'");

            
            #line 218 "..\..\Views\Account\_Account.cshtml"
                                                                            Write(model.ObjectListID);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 218 "..\..\Views\Account\_Account.cshtml"
                                                                                                       Write(model.NavigationID);

            
            #line default
            #line hidden
WriteLiteral("\');\r\n\t\t\t} else {\r\n\t\t\t\tShowException(\'");

            
            #line 220 "..\..\Views\Account\_Account.cshtml"
                         Write(Resource.DeleteFailed);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage, data.exception);\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t\t\r\n\t\t});\r\n\t});\r\n\r" +
"\n\tfunction deleteInternetMailAccountDialog(containerOID, containerTag, selectes" +
"OIDs, resultCallbackFunction) {\r\n\t\tShowQuestionTwoButtons(\'");

            
            #line 225 "..\..\Views\Account\_Account.cshtml"
                        Write(Resource.Removing);

            
            #line default
            #line hidden
WriteLiteral("\', \'");

            
            #line 225 "..\..\Views\Account\_Account.cshtml"
                                             Write(Resource.RemoveSelectedAccountQuestion);

            
            #line default
            #line hidden
WriteLiteral("\', \"OK\", localizationText.Cancel, \r\n\t\t\tfunction () {\r\n\t\t\t\t$.ajax({\r\n\t\t\t\t\tt" +
"ype: \"POST\",\r\n\t\t\t\t\turl: getBaseURL() + \'Mail/DeleteInternetMailAddress\',\r\n\t" +
"\t\t\t\tdata: $.postify({ containerOID: containerOID, containerTag: contain" +
"erTag, objectsOID: selectesOIDs }),\r\n\t\t\t\t\tsuccess: function (data, textS" +
"tatus) {\r\n\t\t\t\t\t\tselectesOIDs.length = 0;\r\n\t\t\t\t\t\tresultCallbackFunctio" +
"n(data);\r\n\t\t\t\t\t}\r\n\t\t\t\t})\r\n\t\t\t}, \r\n\t\t\tfunction(){});\r\n\t}\r\n</script>");

        }
    }
}
#pragma warning restore 1591
