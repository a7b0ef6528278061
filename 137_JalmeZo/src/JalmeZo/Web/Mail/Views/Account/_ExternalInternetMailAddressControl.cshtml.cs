namespace JalmeZo.Web.Mail.Views.Account
{
    using System;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Account/_ExternalInternetMailAddressControl.cshtml")]
    public class _Page_Views_Account__ExternalInternetMailAddressControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_Account__ExternalInternetMailAddressControl_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
            }
        }
        private static string MaskPassword(string value)
        {
            return String.IsNullOrEmpty(value) ? String.Empty : new String('*', 8);
        }
        public override void Execute()
        {

var mailAddress = Model.GetPartialPropertyStringValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "Address");
var displayName = Model.GetPartialPropertyStringValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "DisplayName");
var pop3Server = Model.GetPartialPropertyStringValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "POP3Server");
var smtpServer = Model.GetPartialPropertyStringValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SMTPServer");
var login = Model.GetPartialPropertyStringValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "Login");
var password = MaskPassword(Model.GetPartialPropertyStringValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "Password"));
var authSameAsPOP3 = Model.GetPartialPropertyBoolValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "AuthSameAsPOP3").Value;
var smtpLogin = Model.GetPartialPropertyStringValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SmtpLogin");
var smtpPassword = MaskPassword(Model.GetPartialPropertyStringValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SmtpPassword"));
var smtpAuthType = Model.GetPartialPropertyIntValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SmtpAuthType");
var needSMTPAuth = Model.GetPartialPropertyBoolValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "NeedSMTPAuth").Value;
var pop3ChannelType = Model.GetPartialPropertyIntValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "Pop3ChannelType");
var pop3Port = Model.GetPartialPropertyIntValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "POP3Port");
var smtpChannelType = Model.GetPartialPropertyIntValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SmtpChannelType");
var smtpPort = Model.GetPartialPropertyIntValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SMTPPort");
var allowDeleteMessage = Model.GetPartialPropertyBoolValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "AllowDeleteMessage").Value;
var maxMessagesToDownload = Model.GetPartialPropertyIntValue(JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "MaxMessagesToDownload");
var hash = Model.ObjectOID.GetStringHashCode();

var mainDivID = hash + "-mainDIV";
var outboundserverDivID = hash + "-outboundserverDIV";
var additionalDIV = hash + "-additionalDIV";
var displayNameID = hash + "-displayNameID";
var addressID = hash + "-addressID";
var pop3ServerID = hash + "-pop3ServerID";
var smtpServerID = hash + "-smtpServerID";
var loginID = hash + "-loginID";
var passwordID = hash + "-passwordID";
var smtpNeedAuthID = hash + "-smtpNeedAuthID";
var smtpNeedAuthIDHidden = smtpNeedAuthID + "-Hidden";
var authSameAsPOP3ID = hash + "-authSameAsPOP3ID";
var authSameAsPOP3IDHidden = authSameAsPOP3ID + "-hidden";
var authSmtpUseNextCredID = hash + "-authSmtpUseNextCredID";
var smtpLoginID = hash + "-smtpLoginID";
var smtpPasswordID = hash + "-smtpPasswordID";
var smtpAuthTypeID = hash + "-smtpAuthTypeID";
var smtpAuthTypeIDHidden = smtpAuthTypeID + "-hidden";
var pop3ChannelTypeID = hash + "-pop3ChannelTypeID";
var pop3ChannelTypeIDHidden = pop3ChannelTypeID + "-hidden";
var pop3PortID = hash + "-pop3PortID";
var smtpChannelTypeID = hash + "-smtpChannelTypeID";
var smtpChannelTypeIDHidden = smtpChannelTypeID + "-hidden";
var smtpPortID = hash + "-smtpPortID";
var allowDeleteMessageID = hash + "-allowDeleteMessageID";
var maxMessagesToDownloadID = hash + "-maxMessagesToDownloadID";
var allowDeleteMessageIDHidden = allowDeleteMessageID + "-hidden";
var defaultButtonID = hash + "-defaultButtonID";
var testInformationDIVid = hash + "-testInformationDIVid";
var pop3PasswordChangedID = hash + "-pop3PasswordChangedID";
var smtpPasswordChangedID = hash + "-smtpPasswordChangedID";


            WriteLiteral("<div id=\"");


            
            #line 85 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
       Write(testInformationDIVid);

            
            #line default
            #line hidden
            WriteLiteral("\" class=\"alert\" style=\"display:none; margin-top: 5px;\">\r\n</div>\r\n<div class=\"panel" +
" panel-default \" id=\"");


            
            #line 88 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(mainDivID);

            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t<div class=\"panel-heading\">\r\n\t\t<h3 class=\"panel-title\">");


            
            #line 90 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                           Write(Resource.Main);

            
            #line default
            #line hidden
            WriteLiteral("</h3>\r\n\t</div>\r\n\t<ul class=\"list-group\">\r\n\t\t<li class=\"list-group-item\">\r\n\t\t\t<" +
"h4>");


            
            #line 93 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.UserInfo);

            
            #line default
            #line hidden
            WriteLiteral(":</h4>\r\n\t\t\t<div>");


            
            #line 94 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.DisplayName);

            
            #line default
            #line hidden
            WriteLiteral(": ");


            
            #line 94 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                              Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "DisplayName"), 
                                              										displayName, new { id = displayNameID, @class = "form-control input-sm"}));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t<div>\r\n\t\t\t\tEmail: ");


            
            #line 97 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "Address"), 
                                          										mailAddress, new { id = addressID, @class = "form-control input-sm"}));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t<br />\r\n\t\t</li>\r\n\t\t<li class=\"list-group-item\">\r\n\t\t\t<h4>");


            
            #line 101 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.ServerInfo);

            
            #line default
            #line hidden
            WriteLiteral(":</h4>\r\n\t\t\t<div>");


            
            #line 102 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.InboundServer);

            
            #line default
            #line hidden
            WriteLiteral(": ");


            
            #line 102 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                          Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "POP3Server"), 
                                          										pop3Server, new { id = pop3ServerID, @class = "form-control input-sm"}));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t<div>");


            
            #line 104 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.OutboundServer);

            
            #line default
            #line hidden
            WriteLiteral(": ");


            
            #line 104 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                           Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SMTPServer"), 
                                          										smtpServer, new { id = smtpServerID, @class = "form-control input-sm"}));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t<br />\r\n\t\t</li>\r\n\t\t<li class=\"list-group-item\">\r\n\t\t\t<h4>");


            
            #line 108 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.LoginInformation);

            
            #line default
            #line hidden
            WriteLiteral(":</h4>\r\n\t\t\t<div>");


            
            #line 109 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.UserLogin);

            
            #line default
            #line hidden
            WriteLiteral(": ");


            
            #line 109 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                          Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "Login"), 
                                          										login, new { id = loginID, @class = "form-control input-sm"}));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t<div>");


            
            #line 111 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.Password);

            
            #line default
            #line hidden
            WriteLiteral(": ");


            
            #line 111 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "Password"), 
                                          										"", new { placeholder = password, id = passwordID, @class = "form-control input-sm", type="password" }));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t");


            
            #line 113 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
       Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "NeedChangePop3Password"), 
							false, new { id = pop3PasswordChangedID }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t<br />\r\n\t\t</li>\r\n\t</ul>\r\n</div>\r\n<div class=\"panel panel-default \" id=\"");


            
            #line 119 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(outboundserverDivID);

            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t<div class=\"panel-heading\">\r\n\t\t<h3 class=\"panel-title\">");


            
            #line 121 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                           Write(Resource.OutboundServer);

            
            #line default
            #line hidden
            WriteLiteral("</h3>\r\n\t</div>\r\n\t<div class=\"panel-body\">\r\n\t\t<h4>");


            
            #line 124 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.Authentication);

            
            #line default
            #line hidden
            WriteLiteral("</h4>\r\n\t\t");


            
            #line 125 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
   Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "NeedSMTPAuth"), 
							needSMTPAuth, new { id = smtpNeedAuthIDHidden }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t<div>\r\n\t\t\t<label style=\"font-weight: 200;\">\r\n\t\t\t\t<input type=\"checkbox\" " +
"id=\"");


            
            #line 128 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(smtpNeedAuthID);

            
            #line default
            #line hidden
            WriteLiteral("\"/>\r\n\t\t\t\t");


            
            #line 129 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.SmtpNeedAuth);

            
            #line default
            #line hidden
            WriteLiteral("</label></div>\r\n\t\t");


            
            #line 130 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
   Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "AuthSameAsPOP3"), 
							authSameAsPOP3, new { id = authSameAsPOP3IDHidden }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t<div>\r\n\t\t\t<label style=\"font-weight: 200;\">\r\n\t\t\t\t<input name=\"auth\" id=" +
"\"");


            
            #line 133 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                          Write(authSameAsPOP3ID);

            
            #line default
            #line hidden
            WriteLiteral("\" type=\"radio\" />\r\n\t\t\t\t");


            
            #line 134 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.AsPop3);

            
            #line default
            #line hidden
            WriteLiteral("</label></div>\r\n\t\t<div>\r\n\t\t\t<label style=\"font-weight: 200;\">\r\n\t\t\t\t<input n" +
"ame=\"auth\" id=\"");


            
            #line 137 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                          Write(authSmtpUseNextCredID);

            
            #line default
            #line hidden
            WriteLiteral("\" type=\"radio\" />\r\n\t\t\t\t");


            
            #line 138 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.LoginWith);

            
            #line default
            #line hidden
            WriteLiteral("</label></div>\r\n\t\t<div style=\"display: table; width: 100%;\">\r\n\t\t\t<div style=\"d" +
"isplay: table-cell; min-width: 5px;\">\r\n\t\t\t</div>\r\n\t\t\t<div style=\"displ" +
"ay: table-cell;\">\r\n\t\t\t\t<div>");


            
            #line 142 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                     Write(Resource.UserLogin);

            
            #line default
            #line hidden
            WriteLiteral(": ");


            
            #line 142 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                              Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SmtpLogin"), 
									smtpLogin, new { id = smtpLoginID, @class = "form-control input-sm"}));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t\t<div>");


            
            #line 144 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                     Write(Resource.Password);

            
            #line default
            #line hidden
            WriteLiteral(": ");


            
            #line 144 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                    Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SmtpPassword"), 
									"", new { placeholder = smtpPassword, id = smtpPasswordID, @class = "form-control input-sm", type="password" }));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t\t");


            
            #line 146 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "NeedChangeSmtpPassword"), 
									false, new { id = smtpPasswordChangedID }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t<div style=\"margin-top:5px;\">\r\n\t\t\t\t\t<label style=\"font-weight: 200;\">\r" +
"\n\t\t\t\t\t\t");


            
            #line 149 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                   Write(Resource.AuthType);

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t\t</label>\r\n\t\t\t\t\t<select id=\"");


            
            #line 151 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                            Write(smtpAuthTypeID);

            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t\t\t\t\t\t<option value=\"0\">Auto</option>\r\n\t\t\t\t\t\t<option value=\"1\">Cram-MD" +
"5</option>\r\n\t\t\t\t\t\t<option value=\"2\">LOGIN</option>\r\n\t\t\t\t\t\t<option value=" +
"\"3\">PLAIN</option>\r\n\t\t\t\t\t\t<option value=\"4\">NTLM</option>\r\n\t\t\t\t\t</sele" +
"ct>\r\n\t\t\t\t</div>\r\n\t\t\t\t");


            
            #line 158 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SmtpAuthType"), 
										smtpAuthType, new { id = smtpAuthTypeIDHidden }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n<div class=\"panel panel-default \" id=\"");


            
            #line 164 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(additionalDIV);

            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t<div class=\"panel-heading\">\r\n\t\t<h3 class=\"panel-title\">");


            
            #line 166 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                           Write(Resource.Additional);

            
            #line default
            #line hidden
            WriteLiteral("</h3>\r\n\t</div>\r\n\t<ul class=\"list-group\">\r\n\t\t<li class=\"list-group-item\">\r\n\t\t\t<" +
"h4>");


            
            #line 169 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.PortNumbers);

            
            #line default
            #line hidden
            WriteLiteral("</h4>\r\n\t\t\t");


            
            #line 170 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
       Write(Resource.InboundServer);

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t<div style=\"display: table; width: 100%;\">\r\n\t\t\t\t<div style=\"display: tab" +
"le-cell; vertical-align: middle;\">");


            
            #line 172 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "POP3Port"), 
							pop3Port, new { @class = "form-control input-sm", id = pop3PortID, style="text-align:left;", type = "number", min = 1, max = 65535 }));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t\t<div style=\"display: table-cell; vertical-align: middle; width: 8" +
"5px;\">\r\n\t\t\t\t\t<button class=\"pull-right btn btn-default\" id=\"");


            
            #line 174 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                     Write(defaultButtonID);

            
            #line default
            #line hidden
            WriteLiteral("\">");


            
            #line 174 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                                       Write(Resource.Default);

            
            #line default
            #line hidden
            WriteLiteral("</button></div>\r\n\t\t\t</div>\r\n\t\t\t<div>\r\n\t\t\t\t<label style=\"font-weight: 200;" +
"\">\r\n\t\t\t\t\t<input id=\"");


            
            #line 177 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
            Write(pop3ChannelTypeID);

            
            #line default
            #line hidden
            WriteLiteral("\" type=\"checkbox\" />\r\n\t\t\t\t\t");


            
            #line 178 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.UseSSL);

            
            #line default
            #line hidden
            WriteLiteral("</label></div>\r\n\t\t\t");


            
            #line 179 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
       Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "Pop3ChannelType"), 
							pop3ChannelType, new { id = pop3ChannelTypeIDHidden }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t<div>");


            
            #line 181 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.OutboundServer);

            
            #line default
            #line hidden

            
            #line 181 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                            Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SMTPPort"), 
							smtpPort, new { @class = "form-control input-sm", id = smtpPortID, style="text-align:left;", type="number", min=1, max=65535 }));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t<div style=\"padding-top: 5px;\">");


            
            #line 183 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                        Write(Resource.UseNextEncrType);

            
            #line default
            #line hidden
            WriteLiteral(": ");


            
            #line 183 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                        Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "SmtpChannelType"), 
							smtpChannelType, new { id = smtpChannelTypeIDHidden }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t\t<select id=\"");


            
            #line 185 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                Write(smtpChannelTypeID);

            
            #line default
            #line hidden
            WriteLiteral("\">\r\n\t\t\t\t\t<option value=\"1\">Open</option>\r\n\t\t\t\t\t<option value=\"2\">SSL</option" +
">\r\n\t\t\t\t\t<option value=\"4\">TLS</option>\r\n\t\t\t\t\t<option value=\"5\">OpenAndTL" +
"S</option>\r\n\t\t\t\t</select>\r\n\t\t\t</div>\r\n\t\t</li>\r\n\t\t<li class=\"list-g" +
"roup-item\">\r\n\t\t\t<h4>");


            
            #line 193 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.AdditionalPOP3Settings);

            
            #line default
            #line hidden
            WriteLiteral("</h4>\r\n\t\t\t<div>\r\n\t\t\t\t<label style=\"font-weight: 200;\">\r\n\t\t\t\t\t<input typ" +
"e=\"checkbox\" id=\"");


            
            #line 195 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                          Write(allowDeleteMessageID);

            
            #line default
            #line hidden
            WriteLiteral("\" />\r\n\t\t\t\t\t");


            
            #line 196 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.AllowDeletionViaPOP3);

            
            #line default
            #line hidden
            WriteLiteral("</label></div>\r\n\t\t\t");


            
            #line 197 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
       Write(Html.Hidden(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "AllowDeleteMessage"), 
							allowDeleteMessage, new { id = allowDeleteMessageIDHidden }));

            
            #line default
            #line hidden
            WriteLiteral("\r\n\t\t\t<div>");


            
            #line 199 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.MaxDownloadedMessages);

            
            #line default
            #line hidden
            WriteLiteral(" ");


            
            #line 199 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                               Write(Html.TextBox(String.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFormInfo.FormUniqueName, "MaxMessagesToDownload"), 
							maxMessagesToDownload, new { @class = "form-control input-sm", id = maxMessagesToDownloadID, style="text-align:left;", type = "number", min = "0"}));

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t\t<div>");


            
            #line 200 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.SetMaxDownLoadMessages);

            
            #line default
            #line hidden
            WriteLiteral("</div>\r\n\t\t</li>\r\n\t</ul>\r\n</div>\r\n<script type=\"text/javascript\">\r\n\r\n\r\n\ts" +
"ubscribeFormEvent(\r\n\t\t$(\"#");


            
            #line 207 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
      Write(testInformationDIVid);

            
            #line default
            #line hidden
            WriteLiteral("\"),\r\n\t\t\'endEdit\',\r\n\t\tfunction (e, eventInfo) {\r\n\t\t\tif (!isEmptyField(\'input" +
"[name=\"PartialProperties[JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFo" +
"rmInfo][DisplayName]\"]\', \'");


            
            #line 209 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                     Write(Resource.DisplayNameEmptyError);

            
            #line default
            #line hidden
            WriteLiteral("\', e))\r\n\t\t\t\treturn false;\r\n\r\n\t\t\t");


            WriteLiteral("\r\n\t\t});\r\n\r\n\tfunction isEmptyField(controlSelector, errorText, event)\r\n\t{\r" +
"\n\t\tif ($(controlSelector).val() == \'\') {\r\n\t\t\tevent.preventDefault();\r\n\t" +
"\t\tevent.stopPropagation();\r\n\t\t\tshowTestResultDIV($(\"#");


            
            #line 223 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                         Write(testInformationDIVid);

            
            #line default
            #line hidden
            WriteLiteral("\"), errorText, \"alert-danger\");\r\n\t\t\treturn false;\r\n\t\t}\r\n\r\n\t\treturn true;\r" +
"\n\t}\r\n\r\n\tfunction scrollToAnchor(anchorID) {\r\n\t\tvar fullTag = $(\'div#\' + anch" +
"orID);\r\n\t\t$(\'html, body\').animate({ scrollTop: fullTag.offset().top - 50 }, \'" +
"slow\');\r\n\t}\r\n\r\n\t$(function () {\r\n\t\tvar menu = $(\'.bs-sidebar-documentcard" +
"-navigation ul\');\r\n\t\tmenu.append(\'<li><a href=\"\' + window.location.pathname" +
" + \'#");


            
            #line 238 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                            Write(mainDivID);

            
            #line default
            #line hidden
            WriteLiteral("\" data-containerID=\"");


            
            #line 238 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                     								  Write(mainDivID);

            
            #line default
            #line hidden
            WriteLiteral("\">\' + \'");


            
            #line 238 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                      								                   Write(Resource.Main);

            
            #line default
            #line hidden
            WriteLiteral("\' + \'</a></li>\');\r\n\t\tmenu.append(\'<li><a href=\"\' + window.location.pathname +" +
" \'#");


            
            #line 239 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                            Write(outboundserverDivID);

            
            #line default
            #line hidden
            WriteLiteral("\" data-containerID=\"");


            
            #line 239 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                  							              Write(outboundserverDivID);

            
            #line default
            #line hidden
            WriteLiteral("\">\' + \'");


            
            #line 239 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                      							                            Write(Resource.OutboundServer);

            
            #line default
            #line hidden
            WriteLiteral("\' + \'</a></li>\');\r\n\t\tmenu.append(\'<li><a href=\"\' + window.location.pathname " +
"+ \'#");


            
            #line 240 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                            Write(additionalDIV);

            
            #line default
            #line hidden
            WriteLiteral("\" data-containerID=\"");


            
            #line 240 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                      						   Write(additionalDIV);

            
            #line default
            #line hidden
            WriteLiteral("\">\' + \'");


            
            #line 240 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                      						                                Write(Resource.Additional);

            
            #line default
            #line hidden
            WriteLiteral("\' + \'</a></li>\');\r\n\r\n\t\tmenu.parent().show();\r\n\r\n\t\t$(\'.bs-sidebar-documentcard-" +
"navigation ul li a\').click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\t\t\tv" +
"ar containerID = $(this).attr(\'data-containerID\');\r\n\r\n\t\t\tscrollToAnchor(cont" +
"ainerID);\r\n\t\t});\r\n\r\n\t\tvar needAuth = false;\r\n\r\n\t\tvar $checkBoxNeedAuthSmt" +
"p = $(\'#");


            
            #line 259 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
   Write(smtpNeedAuthID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $checkBoxNeedAuthSmtpHidden = $(\'#");


            
            #line 260 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(smtpNeedAuthIDHidden);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\r\n\t\tvar $authSameAsPOP3IDControl = $(\'#");


            
            #line 262 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(authSameAsPOP3ID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $authSameAsPOP3IDControl = $(\'#");


            
            #line 263 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(authSameAsPOP3ID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $authSameAsPOP3IDHiddenControl = $(\'#");


            
            #line 264 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(authSameAsPOP3IDHidden);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $authSmtpUseNextCredIDControl = $(\'#");


            
            #line 265 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
              Write(authSmtpUseNextCredID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $smtpLoginIDControl = \t$(\'#");


            
            #line 266 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(smtpLoginID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $smtpPasswordIDControl = $(\'#");


            
            #line 267 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
              Write(smtpPasswordID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $smtpAuthTypeIDControl = $(\'#");


            
            #line 268 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(smtpAuthTypeID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $smtpAuthTypeIDHiddenControl = $(\'#");


            
            #line 269 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                Write(smtpAuthTypeIDHidden);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\r\n\t\tvar $smtpChannelTypeIDHiddenControl = $(\'#");


            
            #line 271 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(smtpChannelTypeIDHidden);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $smtpChannelTypeIDControl = $(\'#");


            
            #line 272 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                Write(smtpChannelTypeID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $pop3ChannelTypeIDControl = $(\'#");


            
            #line 273 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
              Write(pop3ChannelTypeID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $pop3ChannelTypeIDControlHidden = $(\'#");


            
            #line 274 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                     Write(pop3ChannelTypeIDHidden);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\r\n\t\tvar $allowDeleteMessageIDControl = $(\'#");


            
            #line 276 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
              Write(allowDeleteMessageID);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\tvar $allowDeleteMessageIDHiddenControl = $(\'#");


            
            #line 277 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                   Write(allowDeleteMessageIDHidden);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\r\n\t\t$(\"#");


            
            #line 279 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
      Write(passwordID);

            
            #line default
            #line hidden
            WriteLiteral("\").keydown(function() {\r\n\t\t\t$(\"#");


            
            #line 280 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
          Write(pop3PasswordChangedID);

            
            #line default
            #line hidden
            WriteLiteral("\").val(true);\r\n\t\t});\r\n\r\n\t\t$smtpPasswordIDControl.keydown(function() {\r\n\t\t\t$" +
"(\"#");


            
            #line 283 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
          Write(smtpPasswordChangedID);

            
            #line default
            #line hidden
            WriteLiteral("\").val(true);\r\n\t\t});\r\n\r\n\t\t");


            
            #line 285 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
   Write(Html.Raw("needAuth = " + (needSMTPAuth  ? "true;" : "false;")));

            
            #line default
            #line hidden
            WriteLiteral(";\r\n\r\n\t\t$checkBoxNeedAuthSmtp.attr(\'checked\', needAuth);\r\n\t\t$smtpChannelType" +
"IDControl.val($smtpChannelTypeIDHiddenControl.val());\r\n\r\n\t\tif (");


            
            #line 289 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
      Write(pop3ChannelType ?? 0);

            
            #line default
            #line hidden
            WriteLiteral(" == 2){\r\n\t\t\t$pop3ChannelTypeIDControl.attr(\'checked\', true);\r\n\t\t}\r\n\r\n\t\t$sm" +
"tpAuthTypeIDControl.attr(\'disabled\', !needAuth);\r\n\r\n\t\tif (needAuth){\r\n\t\t\tif " +
"(\'");


            
            #line 294 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
Write(authSameAsPOP3);

            
            #line default
            #line hidden
            WriteLiteral("\'.toLowerCase() == \"true\"){\r\n\t\t\t\t$authSameAsPOP3IDControl.attr(\'checked\', t" +
"rue);\r\n\t\t\t\tsmtpAuthControlsDisableState(true, $smtpLoginIDControl, $smtpPa" +
"sswordIDControl);\r\n\t\t\t}\r\n\t\t\telse{\r\n\t\t\t\t$authSmtpUseNextCredIDControl.att" +
"r(\'checked\', true);\r\n\t\t\t}\r\n\r\n\t\t\tvar hiddenVal = $smtpAuthTypeIDHiddenContro" +
"l.val();\r\n\t\t\t$(\"#");


            
            #line 303 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
          Write(smtpAuthTypeID);

            
            #line default
            #line hidden
            WriteLiteral(" option\").filter(function() {\r\n\t\t\t\treturn $(this).val() == hiddenVal; \r\n\t\t\t}" +
").prop(\'selected\', true);\r\n\t\t}\r\n\t\telse{\r\n\t\t\tsmtpAuthControlsDisableState(tru" +
"e, $smtpLoginIDControl, $smtpPasswordIDControl);\r\n\t\t\t$authSameAsPOP3IDControl" +
".attr(\'disabled\', true);\r\n\t\t\t$authSmtpUseNextCredIDControl.attr(\'disabled\', " +
"true);\r\n\t\t}\r\n\r\n\t\tif (\'");


            
            #line 312 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
Write(allowDeleteMessage);

            
            #line default
            #line hidden
            WriteLiteral("\'.toLowerCase() == \"true\"){\r\n\t\t\t$allowDeleteMessageIDControl.attr(\'checked\', t" +
"rue);\r\n\t\t}\r\n\r\n\t\t$smtpAuthTypeIDControl.change(function(event){\r\n\t\t\t$smtpAuthT" +
"ypeIDHiddenControl.val($(this).val());\r\n\t\t});\r\n\r\n\t\t$allowDeleteMessageIDCont" +
"rol.click(function(event){\r\n\t\t\tvar isChecked = $(this).attr(\'checked\') == \'che" +
"cked\';\r\n\t\t\tif (isChecked){\r\n\t\t\t\t$allowDeleteMessageIDHiddenControl.val(\"Tr" +
"ue\");\r\n\t\t\t}\r\n\t\t\telse{\r\n\t\t\t\t$allowDeleteMessageIDHiddenControl.val(\"False" +
"\");\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t$smtpChannelTypeIDControl.change(function(event){\r\n" +
"\t\t\t$smtpChannelTypeIDHiddenControl.val($(this).val());\r\n\t\t\tsetDefaultSMTPPort" +
"($(\'#");


            
            #line 331 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                              Write(smtpPortID);

            
            #line default
            #line hidden
            WriteLiteral("\'), $smtpChannelTypeIDControl);\r\n\t\t});\r\n\r\n\t\t$pop3ChannelTypeIDControl.clic" +
"k(function(event){\r\n\t\t\tvar isChecked = $(this).attr(\'checked\') == \'checked\';\r\n" +
"\t\t\tif (isChecked){\r\n\t\t\t\t$pop3ChannelTypeIDControlHidden.val(2);\r\n\t\t\t}\r\n\t\t" +
"\telse{\r\n\t\t\t\t$pop3ChannelTypeIDControlHidden.val(0);\r\n\t\t\t}\r\n\r\n\t\t\tsetDefau" +
"ltPOP3Port($(\'#");


            
            #line 342 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                              Write(pop3PortID);

            
            #line default
            #line hidden
            WriteLiteral("\'), $pop3ChannelTypeIDControl);\r\n\t\t});\r\n\r\n\t\t$checkBoxNeedAuthSmtp.click(fu" +
"nction(event){\r\n\t\t\tvar isChecked = $(this).attr(\'checked\') == \'checked\';\r\n\r\n\t" +
"\t\t$checkBoxNeedAuthSmtpHidden.val(isChecked);\r\n\r\n\t\t\t$smtpAuthTypeIDControl.a" +
"ttr(\'disabled\', !isChecked);\r\n\r\n\t\t\t$authSameAsPOP3IDControl.attr(\'disabled\', " +
"!isChecked);\r\n\t\t\t$authSmtpUseNextCredIDControl.attr(\'disabled\', !isChecked);\r" +
"\n\r\n\t\t\tif ($authSameAsPOP3IDControl.attr(\'checked\')){\r\n\t\t\t\tsmtpAuthContro" +
"lsDisableState(true, $smtpLoginIDControl, $smtpPasswordIDControl);\r\n\t\t\t\t$aut" +
"hSameAsPOP3IDHiddenControl.val(true);\r\n\t\t\t}\r\n\t\t\telse {\r\n\t\t\t\tsmtpAuthCont" +
"rolsDisableState(!isChecked, $smtpLoginIDControl, $smtpPasswordIDControl);\r\n\t" +
"\t\t\t$authSameAsPOP3IDHiddenControl.val(false);\r\n\t\t\t}\r\n\t\t});\r\n\r\n\t\t$authS" +
"ameAsPOP3IDControl.click(function(event){\r\n\t\t\tsmtpAuthControlsDisableState(tr" +
"ue, $smtpLoginIDControl, $smtpPasswordIDControl);\r\n\t\t\t$authSameAsPOP3IDHidden" +
"Control.val(true);\r\n\t\t});\r\n\r\n\t\t$authSmtpUseNextCredIDControl.click(function(e" +
"vent){\r\n\t\t\tsmtpAuthControlsDisableState(false, $smtpLoginIDControl, $smtpPas" +
"swordIDControl);\r\n\t\t\t$authSameAsPOP3IDHiddenControl.val(false);\r\n\t\t});\r\n\r\n\t" +
"\t$(\'#");


            
            #line 381 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
    Write(defaultButtonID);

            
            #line default
            #line hidden
            WriteLiteral("\').click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tsetDefaultPOP3Po" +
"rt($(\'#");


            
            #line 384 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                              Write(pop3PortID);

            
            #line default
            #line hidden
            WriteLiteral("\'), $pop3ChannelTypeIDControl);\r\n\t\t\tsetDefaultSMTPPort($(\'#");


            
            #line 385 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                  Write(smtpPortID);

            
            #line default
            #line hidden
            WriteLiteral("\'), $smtpChannelTypeIDControl);\r\n\t\t});\r\n\r\n\t});\r\n\r\n\tfunction setDefaultPOP" +
"3Port(portControlID, sslCheckboxID) {\r\n\t\tif (sslCheckboxID.is(\':checked\')) {\r\n" +
"\t\t\tportControlID.val(\'995\');\r\n\t\t} else {\r\n\t\t\tportControlID.val(\'110\');\r\n\t" +
"\t}\r\n\t}\r\n\r\n\tfunction setDefaultSMTPPort(portControlID, typeDropDownID) {\r\n\t\t" +
"var type = typeDropDownID.val();\r\n\t\tif (type == 2) {\r\n\t\t\tportControlID.val(\'" +
"465\');\r\n\t\t} else if (type == 4) {\r\n\t\t\tportControlID.val(\'587\');\r\n\t\t} el" +
"se {\r\n\t\t\tportControlID.val(\'25\');\r\n\t\t}\r\n\t}\r\n\r\n\tfunction smtpAuthControls" +
"DisableState(disabled, smtpLoginIDControl, smtpPasswordIDControl) {\r\n\t\tsmtpLog" +
"inIDControl.attr(\'disabled\', disabled);\r\n\t\tsmtpPasswordIDControl.attr(\'disabl" +
"ed\', disabled);\r\n\r\n\t\tif (disabled){\r\n\t\t\tsmtpLoginIDControl.val(\'\');\r\n\t\t\t" +
"smtpPasswordIDControl.attr(\'placeholder\', \'\');\r\n\t\t}\r\n\t\telse {\r\n\t\t\tsmtpPa" +
"sswordIDControl.attr(\'placeholder\', \'");


            
            #line 408 "..\..\Mail\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                   Write(smtpPassword);

            
            #line default
            #line hidden
            WriteLiteral("\');\r\n\t\t}\r\n\t}\r\n</script>\r\n");


        }
    }
}
#pragma warning restore 1591
