namespace JalmeZo.Web.Mail.Views.Account
{
    using System;
    using System.Collections.Generic;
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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Account/_InternetMailAddressControl.cshtml")]
    public class _Page_Views_Account__InternetMailAddressControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
    public _Page_Views_Account__InternetMailAddressControl_cshtml()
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
WriteLiteral("\r\n");

            
            #line 2 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
  
	bool isUserAdmin = Model.GetPartialPropertyBoolValue(Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, 
		"IsUserAdmin").Value;

	bool IsNew = Model.GetPartialPropertyBoolValue(Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, 
		"IsNew").Value;

	var channels = Model.GetPartialPropertyValue(
		Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, 
		"SMTPOutBoundChannels") as Dictionary<string, string>;

	string userName = Model.GetPartialPropertyStringValue(
		Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, 
		"UserName");

	string userAddressDomain = Model.GetPartialPropertyStringValue(
		Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, 
		"UserAddressDomain");

	string userOidDomain = Model.GetPartialPropertyStringValue(
		Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, 
		"UserOIDDomain");

	int? deleteMessegeSettingsComboBoxValue = Model.GetPartialPropertyIntValue(
		Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName,
		"DeleteMessegeSettingsComboBox");

	string hashCode = Web.Helpers.HashCodeHelper.GetStringHashCode(Model.ObjectOID);
	string nameTextboxID = hashCode + "-boxName";
	string pop3SettingsDropdownListID = hashCode + "-pop3SettingsID";
	string channelsDropdownListID = hashCode + "-channelsID";
	string saveButtonID = Model.ObjectOID + "button-save";
	string domainNameHiddenTextboxID = hashCode + "-domainNameHiddenID";
	string domainOIDHiddenTextboxID = hashCode + "-domainOIDHiddenID";
	string infoControlID = hashCode + "-errorID";
	string deleteMessageOptionID = hashCode + "-deleteMessageOptionID";



#line default
#line hidden
WriteLiteral("\r\n\t<div style=\"clear: both;\">\r\n\t</div>\r\n\t\r\n\t");

            
            #line 40 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
Write(Html.Hidden(
		String.Format("PartialProperties[{0}][{1}]", Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, "UserAddressDomain"), 
		userAddressDomain,
		new { id = domainNameHiddenTextboxID }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t");

            
            #line 44 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
Write(Html.Hidden(
		String.Format("PartialProperties[{0}][{1}]", Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, "UserOIDDomain"), 
		userOidDomain,
		new { id = domainOIDHiddenTextboxID }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t");

            
            #line 48 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
Write(Html.Hidden(
		String.Format("PartialProperties[{0}][{1}]", Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, "DeleteMessegeSettingsComboBox"),
		deleteMessegeSettingsComboBoxValue,
		new { id = deleteMessageOptionID }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\t<div id=\"");

            
            #line 52 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
     Write(infoControlID);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"alert alert-danger\" style=\"display: none;\"></div>\r\n\t<div class=\"panel panel-default\">\n\t\t<div class=\"panel-heading\"><h3 class=\"panel-title\">");

            
            #line 53 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                                     Write(Resource.Address);

            
            #line default
            #line hidden
WriteLiteral("</h3></div>\n\t\t<div class=\"panel-body\">\r\n\t\t\t<div style=\"display: table-row;\">\r\n\t\t\t\t<div style=\"display: table-cell; min-width: 200px; padding: 0px 5px 6px 0px; vertical-align: middle;\">\r\n\t\t\t\t\t" +
"");

            
            #line 56 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
Write(Html.TextBox(
		String.Format("PartialProperties[{0}][{1}]", Web.Mail.Models.Account.InternetMailAddressFormInfo.FormUniqueName, "UserName"), 
		userName,
		new { id = nameTextboxID, @class = "form-control" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t\t<div style=\"display: table-cell; min-width: 5px; padding: 0px 5px 6px 2px; vertical-" +
"align: middle;\">\r\n\t\t\t\t\t");

            
            #line 61 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
Write(Html.Raw("@"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t\t</div>\r\n\t\t\t\t<div style=\"display: table-cell; width: 100%; padding: 0px 0px 6" +
"px 2px;vertical-align: middle;\">\r\n\t\t\t\t\t<select id=\'");

            
            #line 63 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
           Write(channelsDropdownListID);

            
            #line default
            #line hidden
WriteLiteral("\' class=\"form-control\">\r\n");

            
            #line 64 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
 if (channels != null)
 { 
	foreach (KeyValuePair<string, string> item in channels)
	{
		if (String.Compare(item.Value, userAddressDomain, StringComparison.OrdinalIgnoreCase) == 0)
		{
			
            
            #line default
            #line hidden
            
            #line 69 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
    Write(Html.Raw("<option value='" + item.Key + "' " + "selected" +">" + item.Value + "</option>"));

            
            #line default
            #line hidden
            
            #line 69 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                                                                                                 
		}
		else
		{
			
            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
    Write(Html.Raw("<option value='" + item.Key + "'" + ">" + item.Value + "</option>"));

            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                                                                       
		}
	}
 
 }

            
            #line default
            #line hidden
WriteLiteral("\t\t\t\t\t</select>\r\n\t\t\t\t</div>\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n\t<div class=\"panel panel" +
"-default\">\n\t\t<div class=\"panel-heading\"><h3 class=\"panel-title\">");

            
            #line 80 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                                     Write(Resource.Pop3Settings);

            
            #line default
            #line hidden
WriteLiteral("</h3></div>\n\t\t<div class=\"panel-body\">\r\n\t\t\t<select id=\'");

            
            #line 82 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
           Write(pop3SettingsDropdownListID);

            
            #line default
            #line hidden
WriteLiteral("\' class=\"form-control\">\r\n\t\t\t\t<option value=\'0\'>");

            
            #line 83 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                          Write(Resource.UseServerSettings);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t\t\t<option value=\'1\'>");

            
            #line 84 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                      Write(Resource.RemoveFromServer);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t\t\t<option value=\'2\'>");

            
            #line 85 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                      Write(Resource.LeaveCopyOnServer);

            
            #line default
            #line hidden
WriteLiteral("</option>\r\n\t\t\t</select>\r\n\t\t</div>\r\n\t</div>\r\n\r\n\t<script type=\"text/javascript\">\r" +
"\n\t\t$(function () {\r\n");

            
            #line 91 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
			 if (!isUserAdmin)
			 {
				 Write(Html.Raw("changeControlEnabledState('" + nameTextboxID + "', false);"));
				 Write(Html.Raw("changeControlEnabledState('" + channelsDropdownListID + "', false);"));
				 Write(Html.Raw("changeControlEnabledState('" + pop3SettingsDropdownListID + "', false);"));
				 Write(Html.Raw("$('#" + saveButtonID + "').hide();"));
			 }
			 else if (channels != null && channels.Count == 1)
			 {
				 Write(Html.Raw("changeControlEnabledState('" + channelsDropdownListID + "', false);"));
			 }

            
            #line default
            #line hidden
WriteLiteral("\r\n\t\t\t$(\'#\' + \'");

            
            #line 104 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
           Write(channelsDropdownListID);

            
            #line default
            #line hidden
WriteLiteral("\').change(function(event){\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\t$(\'#\' + \'");

            
            #line 106 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
         Write(domainOIDHiddenTextboxID);

            
            #line default
            #line hidden
WriteLiteral("\').val($(this).val());\r\n\t\t\t\t$(\'#\' + \'");

            
            #line 107 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
         Write(domainNameHiddenTextboxID);

            
            #line default
            #line hidden
WriteLiteral("\').val($(this).find(\'option:selected\').text().trim());\r\n\t\t\t});\r\n\r\n\t\t\t$(\'#\' + \'");

            
            #line 110 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
         Write(domainNameHiddenTextboxID);

            
            #line default
            #line hidden
WriteLiteral("\').val($(\'#\' + \'");

            
            #line 110 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                         Write(channelsDropdownListID);

            
            #line default
            #line hidden
WriteLiteral("\').find(\'option:selected\').text().trim());\r\n\t\t\t$(\'#\' + \'");

            
            #line 111 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
         Write(domainOIDHiddenTextboxID);

            
            #line default
            #line hidden
WriteLiteral("\').val($(\'#\' + \'");

            
            #line 111 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                          Write(channelsDropdownListID);

            
            #line default
            #line hidden
WriteLiteral("\').val());\r\n\r\n\t\t\t$(\'#\' + \'");

            
            #line 113 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
           Write(pop3SettingsDropdownListID);

            
            #line default
            #line hidden
WriteLiteral("\').change(function (event){\r\n\t\t\t\tevent.preventDefault();\r\n\t\t\t\t$(\'#\' + \'");

            
            #line 115 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
         Write(deleteMessageOptionID);

            
            #line default
            #line hidden
WriteLiteral("\').val($(this).val());\r\n\t\t\t});\r\n\r\n\t\t\t$(\'#\' + \'");

            
            #line 118 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
           Write(pop3SettingsDropdownListID);

            
            #line default
            #line hidden
WriteLiteral("\').val($(\'#\' + \'");

            
            #line 118 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                               Write(deleteMessageOptionID);

            
            #line default
            #line hidden
WriteLiteral("\').val());\r\n\t\t});\r\n\r\n\t\tsubscribeFormEvent(\r\n\t\t\t$(\'#");

            
            #line 121 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
           Write(infoControlID);

            
            #line default
            #line hidden
WriteLiteral("\'),\r\n\t\t\t\'endEdit\',\r\n\t\t\tfunction (e, eventInfo) {\r\n\t\t\t\tvar boxName = $(\'#\' " +
"+ \'");

            
            #line 124 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                               Write(nameTextboxID);

            
            #line default
            #line hidden
WriteLiteral("\').val();\r\n\t\t\t\tvar server = $(\'#\' + \'");

            
            #line 125 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                        Write(channelsDropdownListID);

            
            #line default
            #line hidden
WriteLiteral("\').val();\r\n\r\n\t\t\t\tif (isEmpty(boxName) || isEmpty(server)){\r\n\t\t\t\t\treturn false;\r" +
"\n\t\t\t\t}\r\n\r\n\t\t\t\t");

            
            #line 130 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
           Write(Html.Raw("changeMessageInInformationMessageControl('" + infoControlID + "', '');"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n\t\t\t\t$.ajax(\r\n\t\t\t\t{\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: \'");

            
            #line 134 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
               Write(Url.Action("ValidateBoxName", "Mail"));

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\tdata: { \"boxName\": boxName, \"serverOID\" : server },\r\n\t\t\t\t\tdataType: \'json\'" +
",\r\n\t\t\t\t\tasync: false,\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\tif(data && data.result) {" +
"\r\n\t\t\t\t\t\t\tcallbackfunction($(\'#\' + \'");

            
            #line 140 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                      Write(nameTextboxID);

            
            #line default
            #line hidden
WriteLiteral("\'));\r\n\t\t\t\t\t\t} else {\r\n\t\t\t\t\t\t\tchangeMessageInInformationMessageControl(\'");

            
            #line 142 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                        Write(infoControlID);

            
            #line default
            #line hidden
WriteLiteral("\', data.errorMessage);\r\n\t\t\t\t\t\t\te.preventDefault();\r\n\t\t\t\t\t\t}\r\n\t\t\t\t\t},\r\n\t\t" +
"\t\t\terror: function (req, status, error) {\r\n\t\t\t\t\t\tchangeMessageInInformationMes" +
"sageControl(\'");

            
            #line 146 "..\..\Views\Account\_InternetMailAddressControl.cshtml"
                                    Write(infoControlID);

            
            #line default
            #line hidden
WriteLiteral("\', error);\r\n\t\t\t\t\t\te.preventDefault();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\n\t\t\t});\r\n\r\n\t\tfunction" +
" changeControlEnabledState(controlID, enabled) {\r\n\t\t\tvar $control = $(\'#\' + contro" +
"lID);\r\n\r\n\t\t\tif (enabled) {\r\n\t\t\t\t$control.attr(\'disabled\', \'\');\r\n\t\t\t} else {\r\n\t\t" +
"\t\t$control.attr(\'disabled\', \'true\');\r\n\t\t\t}\r\n\t\t}\r\n\r\n\t\tfunction changeMessageInIn" +
"formationMessageControl(controlID, message) {\r\n\t\t\tvar $messageControl = $(\'#\' + c" +
"ontrolID);\r\n\r\n\t\t\tif (isEmpty(message)) {\r\n\t\t\t\t$messageControl.hide();\r\n\t\t\t} else {" +
"\r\n\t\t\t\t$messageControl.show();\r\n\t\t\t\t$messageControl.text(message);\r\n\t\t\t}\r\n\t\t}" +
"\r\n\r\n\t</script>\r\n");

        }
    }
}
