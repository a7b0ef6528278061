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
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
    using JalmeZo.Web.Extenders;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
    using JalmeZo.Web.Helpers;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
    using JalmeZo.Web.Mail.Models.Account;
    
    #line default
    #line hidden
    using JalmeZo.Web.Mail.Models.Account;
    using JalmeZo.Web.Mail.Views.Account;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Account/_ExternalInternetMailAddressControl.cshtml")]
    public class _Views_Account__ExternalInternetMailAddressControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_Account__ExternalInternetMailAddressControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 7 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
  
    string address = Model.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.Address);
    string displayName = Model.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.DisplayName);
    string pop3Server = Model.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.POP3Server);
    string smtpServer = Model.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SMTPServer);
    string login = Model.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.Login);
    string password = Model.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.Password);
    bool authSameAsPOP3 = Model.GetPartialPropertyBoolValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.AuthSameAsPOP3).Value;
    string smtpLogin = Model.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SmtpLogin);
    string smtpPassword = Model.GetPartialPropertyStringValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SmtpPassword);
    int? smtpAuthType = Model.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SmtpAuthType);
    bool needAuth = Model.GetPartialPropertyBoolValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.NeedSMTPAuth).Value;
    int? pop3ChannelType = Model.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.Pop3ChannelType);
    int? pop3Port = Model.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.POP3Port);
    int? smtpChannelType = Model.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SmtpChannelType);
    int? smtpPort = Model.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SMTPPort);
    bool allowDeleteMessage = Model.GetPartialPropertyBoolValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.AllowDeleteMessage).Value;
    int? maxMessagesToDownload = Model.GetPartialPropertyIntValue(ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.MaxMessagesToDownload);

    string baseHashString = HashCodeHelper.GetStringHashCode(Model.ObjectOID);
    string needToTestSettingsHiddenIDID = baseHashString + "-needToTestSettingsHiddenID"; 
    string mainDIVControlID = baseHashString + "-mainDIV";
    string outboundserverDIVControlID = baseHashString + "-outboundserverDIV";
    string additionalDIVControlID = baseHashString + "-additionalDIV";
    string boxNameControlID = baseHashString + "-boxName";
    string pop3SettingsIDControlID = baseHashString + "-pop3SettingsID"; 
    string channelsIDControlID = baseHashString + "-channelsID";
    string buttonSaveControlID = Model.ObjectOID + "button-save"; 
    string domainNameHiddenIDControlID = baseHashString + "-domainNameHiddenID";
    string domainOIDHiddenIDControlID = baseHashString + "-domainOIDHiddenID";
    string errorIDControlID = baseHashString + "-errorID"; 
    string deleteMessageOptionIDControlID = baseHashString + "-deleteMessageOptionID";
    string displayNameIDControlID = baseHashString + "-displayNameID"; 
    string addressIDControlID = baseHashString + "-addressID"; 
    string pop3ServerIDControlID = baseHashString + "-pop3ServerID";
    string smtpServerIDControlID = baseHashString + "-smtpServerID";
    string loginIDControlID = baseHashString + "-loginID";
    string passwordIDControlID = baseHashString + "-passwordID";
    string smtpNeedAuthIDControlID = baseHashString + "-smtpNeedAuthID";
    string smtpNeedAuthIDHiddenControlID = smtpNeedAuthIDControlID + "-Hidden"; 
    string authSameAsPOP3IDControlID = baseHashString + "-authSameAsPOP3ID";
    string authSameAsPOP3IDHiddenControlID = authSameAsPOP3IDControlID + "-hidden"; 
    string authSmtpUseNextCredIDControlID = baseHashString + "-authSmtpUseNextCredID";
    string smtpLoginIDControlID = baseHashString + "-smtpLoginID"; 
    string smtpPasswordIDControlID = baseHashString + "-smtpPasswordID"; 
    string smtpAuthTypeIDControlID = baseHashString + "-smtpAuthTypeID"; 
    string smtpAuthTypeIDHiddenControlID = smtpAuthTypeIDControlID + "-hidden";
    string pop3ChannelTypeIDControlID = baseHashString + "-pop3ChannelTypeID"; 
    string pop3ChannelTypeIDHiddenControlID = pop3ChannelTypeIDControlID + "-hidden"; 
    string pop3PortIDControlID = baseHashString + "-pop3PortID"; 
    string smtpChannelTypeIDControlID = baseHashString + "-smtpChannelTypeID"; 
    string smtpChannelTypeIDHiddenControlHiddenID = smtpChannelTypeIDControlID + "-hidden";
    string smtpPortIDControlID = baseHashString + "-smtpPortID"; 
    string allowDeleteMessageIDControlID = baseHashString + "-allowDeleteMessageID"; 
    string maxMessagesToDownloadIDControlID = baseHashString + "-maxMessagesToDownloadID"; 
    string allowDeleteMessageHiddenIDControlID = allowDeleteMessageIDControlID + "-hidden"; 
    string defaultButtonIDControlID = baseHashString + "-defaultButtonID"; 
    string testInformationDIVidControlID = baseHashString + "-testInformationDIVid"; 
    string displayNameEmptyDividControlID = baseHashString + "-displayNameEmptyDivid";

    string pop3PasswordChangedIDControlID = baseHashString + "-pop3PasswordChangedID";
    string smtpPasswordChangedIDControlID = baseHashString + "-smtpPasswordChangedID";

#line default
#line hidden
WriteLiteral("\r\n<div");

WriteAttribute("id", Tuple.Create(" id=\"", 5154), Tuple.Create("\"", 5180)
, Tuple.Create(Tuple.Create("", 5159), Tuple.Create<System.Object, System.Int32>(testInformationDIVidControlID
, 5159), false)
);

WriteLiteral(" class=\"alert\"");

WriteLiteral(" style=\"display:none; margin-top: 5px;\"");

WriteLiteral(">\r\n</div>\r\n<div");

WriteLiteral(" class=\"panel panel-default \"");

WriteAttribute("id", Tuple.Create(" id=\"", 5278), Tuple.Create("\"", 5293)
, Tuple.Create(Tuple.Create("", 5283), Tuple.Create<System.Object, System.Int32>(mainDIVControlID
, 5283), false)
);

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"panel-heading\"");

WriteLiteral(">\r\n\t\t<h3");

WriteLiteral(" class=\"panel-title\"");

WriteLiteral(">");

            
            #line 48 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                      Write(Resource.Main);

#line default
#line hidden

WriteLiteral("</h3>\r\n\t</div>\r\n\t<ul");

WriteLiteral(" class=\"list-group\"");

WriteLiteral(">\r\n\t\t<li");

WriteLiteral(" class=\"list-group-item\"");

WriteLiteral(">\r\n\t\t\t<h4>");

            
            #line 51 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.UserInfo);

#line default
#line hidden

WriteLiteral(":</h4>\r\n\t\t\t<div>");

            
            #line 52 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Resource.DisplayName);

#line default
#line hidden

WriteLiteral(": ");

            
            #line 52 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                  Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.DisplayName), displayName, new { id = displayNameIDControlID, @class = "form-control input-sm" }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t<div>\r\n\t\t\t\tEmail: ");

            
            #line 55 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.Address), address, new { id = addressIDControlID, @class = "form-control input-sm" }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t<br />\r\n\t\t</li>\r\n\t\t<li");

WriteLiteral(" class=\"list-group-item\"");

WriteLiteral(">\r\n\t\t\t<h4>");

            
            #line 59 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.ServerInfo);

#line default
#line hidden

WriteLiteral(":</h4>\r\n\t\t\t<div>");

            
            #line 60 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Resource.InboundServer);

#line default
#line hidden

WriteLiteral(": ");

            
            #line 60 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                    Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.POP3Server), pop3Server, new { id = pop3ServerIDControlID, @class = "form-control input-sm" }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t<div>");

            
            #line 61 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Resource.OutboundServer);

#line default
#line hidden

WriteLiteral(": ");

            
            #line 61 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                     Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SMTPServer), smtpServer, new { id = smtpServerIDControlID, @class = "form-control input-sm" }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t<br />\r\n\t\t</li>\r\n\t\t<li");

WriteLiteral(" class=\"list-group-item\"");

WriteLiteral(">\r\n\t\t\t<h4>");

            
            #line 64 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.LoginInformation);

#line default
#line hidden

WriteLiteral(":</h4>\r\n\t\t\t<div>");

            
            #line 65 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Resource.UserLogin);

#line default
#line hidden

WriteLiteral(": ");

            
            #line 65 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                            Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.Login), login, new { id = loginIDControlID, @class = "form-control input-sm" }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t<div>");

            
            #line 66 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Resource.Password);

#line default
#line hidden

WriteLiteral(": ");

            
            #line 66 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                        Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.Password), "", new { placeholder = password, id = passwordIDControlID, @class = "form-control input-sm", @type = "password" }));

#line default
#line hidden

WriteLiteral("</div>\r\n");

WriteLiteral("\t\t\t");

            
            #line 67 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
         Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.NeedChangePop3Password), false, new { id = pop3PasswordChangedIDControlID }));

#line default
#line hidden

WriteLiteral("\r\n\t\t\t<br />\r\n\t\t</li>\r\n\t</ul>\r\n</div>\r\n<div");

WriteLiteral(" class=\"panel panel-default \"");

WriteAttribute("id", Tuple.Create(" id=\"", 7460), Tuple.Create("\"", 7485)
, Tuple.Create(Tuple.Create("", 7465), Tuple.Create<System.Object, System.Int32>(outboundserverDIVControlID
, 7465), false)
);

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"panel-heading\"");

WriteLiteral(">\r\n\t\t<h3");

WriteLiteral(" class=\"panel-title\"");

WriteLiteral(">");

            
            #line 70 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                      Write(Resource.OutboundServer);

#line default
#line hidden

WriteLiteral("</h3>\r\n\t</div>\r\n\t<div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n\t\t<h4>");

            
            #line 72 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
             Write(Resource.Authentication);

#line default
#line hidden

WriteLiteral("</h4>\r\n");

WriteLiteral("\t\t");

            
            #line 73 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
   Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.NeedSMTPAuth), needAuth, new { id = smtpNeedAuthIDHiddenControlID }));

#line default
#line hidden

WriteLiteral("\r\n\t\t<div>\r\n\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" type=\"checkbox\"");

WriteAttribute("id", Tuple.Create(" id=\"", 7920), Tuple.Create("\"", 7940)
, Tuple.Create(Tuple.Create("", 7925), Tuple.Create<System.Object, System.Int32>(smtpNeedAuthIDControlID
, 7925), false)
);

WriteLiteral("/>\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 76 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.SmtpNeedAuth);

#line default
#line hidden

WriteLiteral("</label></div>\r\n");

WriteLiteral("\t\t");

            
            #line 78 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
   Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.AuthSameAsPOP3), authSameAsPOP3, new { id = authSameAsPOP3IDHiddenControlID }));

#line default
#line hidden

WriteLiteral("\r\n\t\t<div>\r\n\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" name=\"auth\"");

WriteAttribute("id", Tuple.Create(" id=\"", 8260), Tuple.Create("\"", 8282)
, Tuple.Create(Tuple.Create("", 8265), Tuple.Create<System.Object, System.Int32>(authSameAsPOP3IDControlID
, 8265), false)
);

WriteLiteral(" type=\"radio\"");

WriteLiteral(" />\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 81 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.AsPop3);

#line default
#line hidden

WriteLiteral("</label></div>\r\n\t\t<div>\r\n\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;\"");

WriteLiteral(">\r\n\t\t\t\t<input");

WriteLiteral(" name=\"auth\"");

WriteAttribute("id", Tuple.Create(" id=\"", 8406), Tuple.Create("\"", 8433)
, Tuple.Create(Tuple.Create("", 8411), Tuple.Create<System.Object, System.Int32>(authSmtpUseNextCredIDControlID
, 8411), false)
);

WriteLiteral(" type=\"radio\"");

WriteLiteral(" />\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 84 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.LoginWith);

#line default
#line hidden

WriteLiteral("</label></div>\r\n\t\t<div");

WriteLiteral(" style=\"display: table; width: 100%;\"");

WriteLiteral(">\r\n\t\t\t<div");

WriteLiteral(" style=\"display: table-cell; min-width: 5px;\"");

WriteLiteral(">\r\n\t\t\t</div>\r\n\t\t\t<div");

WriteLiteral(" style=\"display: table-cell;\"");

WriteLiteral(">\r\n\t\t\t\t<div>");

            
            #line 88 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                   Write(Resource.UserLogin);

#line default
#line hidden

WriteLiteral(": ");

            
            #line 88 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                 Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SmtpLogin), smtpLogin, new { id = smtpLoginIDControlID, @class = "form-control input-sm" }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t\t<div>");

            
            #line 89 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                   Write(Resource.Password);

#line default
#line hidden

WriteLiteral(": ");

            
            #line 89 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                            Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SmtpPassword), "", new { placeholder = smtpPassword, id = smtpPasswordIDControlID, @class = "form-control input-sm", @type = "password" }));

#line default
#line hidden

WriteLiteral("</div>\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 90 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.NeedChangeSmtpPassword), false, new { id = smtpPasswordChangedIDControlID }));

#line default
#line hidden

WriteLiteral("\r\n\t\t\t\t<div");

WriteLiteral(" style=\"margin-top:5px;\"");

WriteLiteral(">\r\n\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;\"");

WriteLiteral(">\r\n");

WriteLiteral("\t\t\t\t\t\t");

            
            #line 93 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                   Write(Resource.AuthType);

#line default
#line hidden

WriteLiteral("\r\n\t\t\t\t\t</label>\r\n\t\t\t\t\t<select");

WriteAttribute("id", Tuple.Create(" id=\"", 9519), Tuple.Create("\"", 9539)
, Tuple.Create(Tuple.Create("", 9524), Tuple.Create<System.Object, System.Int32>(smtpAuthTypeIDControlID
, 9524), false)
);

WriteLiteral(">\r\n\t\t\t\t\t\t<option");

WriteLiteral(" value=\"0\"");

WriteLiteral(">Auto</option>\r\n\t\t\t\t\t\t<option");

WriteLiteral(" value=\"1\"");

WriteLiteral(">Cram-MD5</option>\r\n\t\t\t\t\t\t<option");

WriteLiteral(" value=\"2\"");

WriteLiteral(">LOGIN</option>\r\n\t\t\t\t\t\t<option");

WriteLiteral(" value=\"3\"");

WriteLiteral(">PLAIN</option>\r\n\t\t\t\t\t\t<option");

WriteLiteral(" value=\"4\"");

WriteLiteral(">NTLM</option>\r\n\t\t\t\t\t</select>\r\n\t\t\t\t</div>\r\n");

WriteLiteral("\t\t\t\t");

            
            #line 98 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SmtpAuthType), smtpAuthType, new { id = smtpAuthTypeIDHiddenControlID }));

#line default
#line hidden

WriteLiteral("\r\n\t\t\t</div>\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n<div");

WriteLiteral(" class=\"panel panel-default \"");

WriteAttribute("id", Tuple.Create(" id=\"", 10043), Tuple.Create("\"", 10064)
, Tuple.Create(Tuple.Create("", 10048), Tuple.Create<System.Object, System.Int32>(additionalDIVControlID
, 10048), false)
);

WriteLiteral(">\r\n\t<div");

WriteLiteral(" class=\"panel-heading\"");

WriteLiteral(">\r\n\t\t<h3");

WriteLiteral(" class=\"panel-title\"");

WriteLiteral(">");

            
            #line 103 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                      Write(Resource.Additional);

#line default
#line hidden

WriteLiteral("</h3>\r\n\t</div>\r\n\t<ul");

WriteLiteral(" class=\"list-group\"");

WriteLiteral(">\r\n\t\t<li");

WriteLiteral(" class=\"list-group-item\"");

WriteLiteral(">\r\n\t\t\t<h4>");

            
            #line 106 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.PortNumbers);

#line default
#line hidden

WriteLiteral("</h4>\r\n");

WriteLiteral("\t\t\t");

            
            #line 107 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Resource.InboundServer);

#line default
#line hidden

WriteLiteral("\r\n\t\t\t<div");

WriteLiteral(" style=\"display: table; width: 100%;\"");

WriteLiteral(">\r\n\t\t\t\t<div");

WriteLiteral(" style=\"display: table-cell; vertical-align: middle;\"");

WriteLiteral(">");

            
            #line 109 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                                                                Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.POP3Port), pop3Port, new { @class = "form-control input-sm", id = pop3PortIDControlID, style = "text-align:left;", type = "number", min = 1, max = 65535 }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t\t<div");

WriteLiteral(" style=\"display: table-cell; vertical-align: middle; width: 85px;\"");

WriteLiteral(">\r\n\t\t\t\t\t<button");

WriteLiteral(" class=\"pull-right btn btn-default\"");

WriteAttribute("id", Tuple.Create(" id=\"", 10804), Tuple.Create("\"", 10825)
, Tuple.Create(Tuple.Create("", 10809), Tuple.Create<System.Object, System.Int32>(defaultButtonIDControlID
, 10809), false)
);

WriteLiteral(">");

            
            #line 110 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                                                                                                                                                                                                                   Write(Resource.Default);

#line default
#line hidden

WriteLiteral("</button></div>\r\n\t\t\t</div>\r\n\t\t\t<div>\r\n\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;\"");

WriteLiteral(">\r\n\t\t\t\t\t<input");

WriteAttribute("id", Tuple.Create(" id=\"", 10932), Tuple.Create("\"", 10955)
, Tuple.Create(Tuple.Create("", 10937), Tuple.Create<System.Object, System.Int32>(pop3ChannelTypeIDControlID
, 10937), false)
);

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" />\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 114 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                   Write(Resource.UseSSL);

#line default
#line hidden

WriteLiteral("</label></div>\r\n");

WriteLiteral("\t\t\t");

            
            #line 115 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.Pop3ChannelType), pop3ChannelType, new { id = pop3ChannelTypeIDHiddenControlID }));

#line default
#line hidden

WriteLiteral("\r\n\t\t\t<div>");

            
            #line 116 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Resource.OutboundServer);

#line default
#line hidden

            
            #line 116 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                         Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SMTPPort), smtpPort, new { @class = "form-control input-sm", id = smtpPortIDControlID, style = "text-align:left;", type = "number", min = 1, max = 65535 }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t<div");

WriteLiteral(" style=\"padding-top: 5px;\"");

WriteLiteral(">");

            
            #line 117 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                               Write(Resource.UseNextEncrType);

#line default
#line hidden

WriteLiteral(": ");

            
            #line 117 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                        Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.SmtpChannelType), smtpChannelType, new { id = smtpChannelTypeIDHiddenControlHiddenID }));

#line default
#line hidden

WriteLiteral("\r\n\t\t\t\t<select");

WriteAttribute("id", Tuple.Create(" id=\"", 11821), Tuple.Create("\"", 11844)
, Tuple.Create(Tuple.Create("", 11826), Tuple.Create<System.Object, System.Int32>(smtpChannelTypeIDControlID
, 11826), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<option");

WriteLiteral(" value=\"1\"");

WriteLiteral(">Open</option>\r\n\t\t\t\t\t<option");

WriteLiteral(" value=\"2\"");

WriteLiteral(">SSL</option>\r\n\t\t\t\t\t<option");

WriteLiteral(" value=\"4\"");

WriteLiteral(">TLS</option>\r\n\t\t\t\t\t<option");

WriteLiteral(" value=\"5\"");

WriteLiteral(">OpenAndTLS</option>\r\n\t\t\t\t</select>\r\n\t\t\t</div>\r\n\t\t</li>\r\n\t\t<li");

WriteLiteral(" class=\"list-group-item\"");

WriteLiteral(">\r\n\t\t\t<h4>");

            
            #line 123 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                 Write(Resource.AdditionalPOP3Settings);

#line default
#line hidden

WriteLiteral("</h4>\r\n\t\t\t<div>\r\n\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;\"");

WriteLiteral(">\r\n\t\t\t\t\t<input");

WriteLiteral(" type=\"checkbox\"");

WriteAttribute("id", Tuple.Create(" id=\"", 12193), Tuple.Create("\"", 12219)
, Tuple.Create(Tuple.Create("", 12198), Tuple.Create<System.Object, System.Int32>(allowDeleteMessageIDControlID
, 12198), false)
);

WriteLiteral(" />\r\n");

WriteLiteral("\t\t\t\t\t");

            
            #line 126 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                   Write(Resource.AllowDeletionViaPOP3);

#line default
#line hidden

WriteLiteral("</label></div>\r\n");

WriteLiteral("\t\t\t");

            
            #line 127 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
           Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.AllowDeleteMessage), allowDeleteMessage, new { id = allowDeleteMessageHiddenIDControlID }));

#line default
#line hidden

WriteLiteral("\r\n\t\t\t<div>");

            
            #line 128 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Resource.MaxDownloadedMessages);

#line default
#line hidden

WriteLiteral(" ");

            
            #line 128 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                          Write(Html.TextBox(string.Format("PartialProperties[{0}][{1}]", ExternalMailAddressFormInfo.FormUniqueName, ExternalMailAddressFormInfo.MaxMessagesToDownload), maxMessagesToDownload, new { @class = "form-control input-sm", id = maxMessagesToDownloadIDControlID, style = "text-align:left;", type = "number", placeholder = "0" }));

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t\t<div>");

            
            #line 129 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                  Write(Resource.SetMaxDownLoadMessages);

#line default
#line hidden

WriteLiteral("</div>\r\n\t\t</li>\r\n\t</ul>\r\n</div>\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\r\n\r\n\tsubscribeFormEvent(\r\n\t\t$(\"#");

            
            #line 136 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
          Write(testInformationDIVidControlID);

#line default
#line hidden

WriteLiteral("\"),\r\n\t\t\'endEdit\',\r\n\t\tfunction (e, eventInfo) {\r\n\t\t\tif (!isEmptyField(\'input[name=\"PartialProperties[JalmeZo.Web.Mail.Models.Account.ExternalMailAddressFor" +
"mInfo][DisplayName]\"]\', \'");

            
            #line 139 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                 Write(Resource.DisplayNameEmptyError);

#line default
#line hidden

WriteLiteral("\', e))\r\n\t\t\t\treturn false;\r\n\r\n\t\t\t");

WriteLiteral("\r\n\t\t});\r\n\r\n\tfunction isEmptyField(controlSelector, errorText, event)\r\n\t{\r\n\t\tif ($(con" +
"trolSelector).val() == \'\') {\r\n\t\t\tevent.preventDefault();\r\n\t\t\tevent.stopPropagation();" +
"\r\n\t\t\terrorText = errorText.replace(\"&#39;\", \"\'\");\r\n\t\t\tshowTestResultDIV($(\"#");

            
            #line 154 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                             Write(testInformationDIVidControlID);

#line default
#line hidden

WriteLiteral("\"), errorText, \"alert-danger\");\r\n\t\t\treturn false;\r\n\t\t}\r\n\r\n\t\treturn true;\r\n\t}\r" +
"\n\r\n\tfunction scrollToAnchor(anchorID) {\r\n\t\tvar fullTag = $(\'div#\' + anchorID);\r\n\t\t" +
"$(\'html, body\').animate({ scrollTop: fullTag.offset().top - 50 }, \'slow\');\r\n\t}\r\n\r\n\t$(functi" +
"on () {\r\n\t\tvar menu = $(\'.bs-sidebar-documentcard-navigation ul\');\r\n\t\tmenu.append(\'<li><a h" +
"ref=\"\' + window.location.pathname + \'#");

            
            #line 165 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                        Write(mainDIVControlID);

#line default
#line hidden

WriteLiteral("\" data-containerID=\"");

            
            #line 165 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                        Write(mainDIVControlID);

#line default
#line hidden

WriteLiteral("\">\' + \'");

            
            #line 165 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                                                    Write(Resource.Main);

#line default
#line hidden

WriteLiteral("\' + \'</a></li>\');\r\n\t\tmenu.append(\'<li><a href=\"\' + window.location.pathname + \'#");

            
            #line 166 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                   Write(outboundserverDIVControlID);

#line default
#line hidden

WriteLiteral("\" data-containerID=\"");

            
            #line 166 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                                                 Write(outboundserverDIVControlID);

#line default
#line hidden

WriteLiteral("\">\' + \'");

            
            #line 166 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                                                                             Write(Resource.OutboundServer);

#line default
#line hidden

WriteLiteral("\' + \'</a></li>\');\r\n\t\tmenu.append(\'<li><a href=\"\' + window.location.pathname + \'#");

            
            #line 167 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                   Write(additionalDIVControlID);

#line default
#line hidden

WriteLiteral("\" data-containerID=\"");

            
            #line 167 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                                                Write(additionalDIVControlID);

#line default
#line hidden

WriteLiteral("\">\' + \'");

            
            #line 167 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                                                                                          Write(Resource.Additional);

#line default
#line hidden

WriteLiteral("\' + \'</a></li>\');\r\n\r\n\t\tmenu.parent().show();\r\n\r\n\t\t$(\'.bs-sidebar-documentcard-n" +
"avigation ul li a\').click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\t\t\tvar containerI" +
"D = $(this).attr(\'data-containerID\');\r\n\r\n\t\t\tscrollToAnchor(containerID);\r\n\t\t});\r\n\r\n\t\tvar " +
"needAuth = false;\r\n\r\n\t\tvar $checkBoxNeedAuthSmtp = $(\'#");

            
            #line 176 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                            Write(smtpNeedAuthIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $checkBoxNeedAuthSmtpHidden = $(\'#");

            
            #line 177 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                  Write(smtpNeedAuthIDHiddenControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\r\n\t\tvar $authSameAsPOP3IDControl = $(\'#");

            
            #line 179 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                           Write(authSameAsPOP3IDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $authSameAsPOP3IDControl = $(\'#");

            
            #line 180 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                           Write(authSameAsPOP3IDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $authSameAsPOP3IDHiddenControl = $(\'#");

            
            #line 181 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                 Write(authSameAsPOP3IDHiddenControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $authSmtpUseNextCredIDControl = $(\'#");

            
            #line 182 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                    Write(authSmtpUseNextCredIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $smtpLoginIDControl = \t$(\'#");

            
            #line 183 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                           Write(smtpLoginIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $smtpPasswordIDControl = $(\'#");

            
            #line 184 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                             Write(smtpPasswordIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $smtpAuthTypeIDControl = $(\'#");

            
            #line 185 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                            Write(smtpAuthTypeIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $smtpAuthTypeIDHiddenControl = $(\'#");

            
            #line 186 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                  Write(smtpAuthTypeIDHiddenControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\r\n\t\tvar $smtpChannelTypeIDHiddenControl = $(\'#");

            
            #line 188 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                               Write(smtpChannelTypeIDHiddenControlHiddenID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $smtpChannelTypeIDControl = $(\'#");

            
            #line 189 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                             Write(smtpChannelTypeIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $pop3ChannelTypeIDControl = $(\'#");

            
            #line 190 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                             Write(pop3ChannelTypeIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $pop3ChannelTypeIDControlHidden = $(\'#");

            
            #line 191 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                   Write(pop3ChannelTypeIDHiddenControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\r\n\t\tvar $allowDeleteMessageIDControl = $(\'#");

            
            #line 193 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                               Write(allowDeleteMessageIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\t\tvar $allowDeleteMessageIDHiddenControl = $(\'#");

            
            #line 194 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                     Write(allowDeleteMessageHiddenIDControlID);

#line default
#line hidden

WriteLiteral("\');\r\n\r\n\t\t$(\"#");

            
            #line 196 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
          Write(passwordIDControlID);

#line default
#line hidden

WriteLiteral("\").keydown(function() {\r\n\t\t\t$(\"#");

            
            #line 197 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
          Write(pop3PasswordChangedIDControlID);

#line default
#line hidden

WriteLiteral("\").val(true);\r\n\t\t});\r\n\r\n\t\t$smtpPasswordIDControl.keydown(function() {\r\n\t\t\t$(\"#");

            
            #line 200 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
          Write(smtpPasswordChangedIDControlID);

#line default
#line hidden

WriteLiteral("\").val(true);\r\n\t\t});\r\n\r\n");

WriteLiteral("\t\t");

            
            #line 203 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
 Write(Html.Raw("needAuth = " + (needAuth ? "true;" : "false;")));

#line default
#line hidden

WriteLiteral(";\r\n\r\n\t\t$checkBoxNeedAuthSmtp.prop(\'checked\', needAuth);\r\n\t\t$smtpChannelTypeIDCon" +
"trol.val($smtpChannelTypeIDHiddenControl.val());\r\n\r\n\t\tif (");

            
            #line 208 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
Write(pop3ChannelType ?? 0);

#line default
#line hidden

WriteLiteral(@" == 2){
			$pop3ChannelTypeIDControl.prop('checked', true);
		}

		$smtpAuthTypeIDControl.prop('disabled', !needAuth);

		if (needAuth){
			if ('");

            
            #line 214 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
Write(authSameAsPOP3);

#line default
#line hidden

WriteLiteral(@"'.toLowerCase() == ""true""){
				$authSameAsPOP3IDControl.prop('checked', true);
				smtpAuthControlsDisableState(true, $smtpLoginIDControl, $smtpPasswordIDControl);
			}
			else{
				$authSmtpUseNextCredIDControl.prop('checked', true);
			}

			var hiddenVal = $smtpAuthTypeIDHiddenControl.val();
			$(""#");

            
            #line 223 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
Write(smtpAuthTypeIDControlID);

#line default
#line hidden

WriteLiteral(@" option"").filter(function() {
				return $(this).val() == hiddenVal; 
			}).prop('selected', true);
		}
		else{
			smtpAuthControlsDisableState(true, $smtpLoginIDControl, $smtpPasswordIDControl);
			$authSameAsPOP3IDControl.prop('disabled', true);
			$authSmtpUseNextCredIDControl.prop('disabled', true);
		}

		if ('");

            
            #line 232 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
Write(allowDeleteMessage);

#line default
#line hidden

WriteLiteral(@"'.toLowerCase() == ""true""){
			$allowDeleteMessageIDControl.prop('checked', true);
		}

		$smtpAuthTypeIDControl.change(function(event){
			$smtpAuthTypeIDHiddenControl.val($(this).val());
		});

		$allowDeleteMessageIDControl.click(function(event){
			var isChecked = $(this).prop('checked');
			if (isChecked){
				$allowDeleteMessageIDHiddenControl.val(""True"");
			}
			else{
				$allowDeleteMessageIDHiddenControl.val(""False"");
			}
		});

		$smtpChannelTypeIDControl.change(function(event){
			$smtpChannelTypeIDHiddenControl.val($(this).val());
			setDefaultSMTPPort($('#");

            
            #line 251 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                              Write(smtpPortIDControlID);

#line default
#line hidden

WriteLiteral("\'), $smtpChannelTypeIDControl);\r\n\t\t});\r\n\r\n\t\t$pop3ChannelTypeIDControl.click(function" +
"(event){\r\n\t\t\tvar isChecked = $(this).prop(\'checked\');\r\n\t\t\tif (isChecked){\r\n\t\t\t\t$pop3C" +
"hannelTypeIDControlHidden.val(2);\r\n\t\t\t}\r\n\t\t\telse{\r\n\t\t\t\t$pop3ChannelTypeIDControlHidden" +
".val(0);\r\n\t\t\t}\r\n\r\n\t\t\tsetDefaultPOP3Port($(\'#");

            
            #line 263 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                            Write(pop3PortIDControlID);

#line default
#line hidden

WriteLiteral("\'), $pop3ChannelTypeIDControl);\r\n\t\t});\r\n\r\n\t\t$checkBoxNeedAuthSmtp.click(function(ev" +
"ent){\r\n\t\t\tvar isChecked = $(this).prop(\'checked\');\r\n\r\n\t\t\t$checkBoxNeedAuthSmtpHidden.va" +
"l(isChecked);\r\n\r\n\t\t\t$smtpAuthTypeIDControl.prop(\'disabled\', !isChecked);\r\n\r\n\t\t\t$" +
"authSameAsPOP3IDControl.prop(\'disabled\', !isChecked);\r\n\t\t\t$authSmtpUseNextCredIDControl.prop(" +
"\'disabled\', !isChecked);\r\n\r\n\t\t\tif ($authSameAsPOP3IDControl.prop(\'checked\')){\r\n\t\t\t\tsmtpAu" +
"thControlsDisableState(true, $smtpLoginIDControl, $smtpPasswordIDControl);\r\n\t\t\t\t$authSameAsPO" +
"P3IDHiddenControl.val(true);\r\n\t\t\t}\r\n\t\t\telse {\r\n\t\t\t\tsmtpAuthControlsDisableState(!isChecked, $smt" +
"pLoginIDControl, $smtpPasswordIDControl);\r\n\t\t\t\t$authSameAsPOP3IDHiddenControl.val(false);\r\n\t\t\t}\r\n" +
"\t\t});\r\n\r\n\t\t$authSameAsPOP3IDControl.click(function(event){\r\n\t\t\tsmtpAuthControlsDisableState" +
"(true, $smtpLoginIDControl, $smtpPasswordIDControl);\r\n\t\t\t$authSameAsPOP3IDHiddenControl.val(true);\r" +
"\n\t\t});\r\n\r\n\t\t$authSmtpUseNextCredIDControl.click(function(event){\r\n\t\t\tsmtpAuthControlsDisab" +
"leState(false, $smtpLoginIDControl, $smtpPasswordIDControl);\r\n\t\t\t$authSameAsPOP3IDHiddenControl" +
".val(false);\r\n\t\t});\r\n\r\n\t\t$(\'#");

            
            #line 308 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
        Write(defaultButtonIDControlID);

#line default
#line hidden

WriteLiteral("\').click(function(event){\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tsetDefaultPOP3Port($(\'#");

            
            #line 311 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                           Write(pop3PortIDControlID);

#line default
#line hidden

WriteLiteral("\'), $pop3ChannelTypeIDControl);\r\n\t\t\tsetDefaultSMTPPort($(\'#");

            
            #line 312 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                               Write(smtpPortIDControlID);

#line default
#line hidden

WriteLiteral("\'), $smtpChannelTypeIDControl);\r\n\t\t});\r\n\r\n\t});\r\n\r\n\tfunction setDefaultPOP3Port(portCon" +
"trolID, sslCheckboxID) {\r\n\t\tif (sslCheckboxID.is(\':checked\')) {\r\n\t\t\tportControlID.val(\'99" +
"5\');\r\n\t\t} else {\r\n\t\t\tportControlID.val(\'110\');\r\n\t\t}\r\n\t}\r\n\r\n\tfunction setDefaultSMTPPor" +
"t(portControlID, typeDropDownID) {\r\n\t\tvar type = typeDropDownID.val();\r\n\t\tif (type == 2) {\r" +
"\n\t\t\tportControlID.val(\'465\');\r\n\t\t} else if (type == 4) {\r\n\t\t\tportControlID.val(\'587\');\r\n" +
"\t\t} else {\r\n\t\t\tportControlID.val(\'25\');\r\n\t\t}\r\n\t}\r\n\r\n\tfunction smtpAuthControlsDisableStat" +
"e(disabled, smtpLoginIDControl, smtpPasswordIDControl) {\r\n\t\tsmtpLoginIDControl.prop(\'disabled\'" +
", disabled);\r\n\t\tsmtpPasswordIDControl.prop(\'disabled\', disabled);\r\n\r\n\t\tif (disabled){\r\n\t\t\tsmt" +
"pLoginIDControl.val(\'\');\r\n\t\t\tsmtpPasswordIDControl.attr(\'placeholder\', \'\');\r\n\t\t}\r\n\t\telse " +
"{\r\n\t\t\tsmtpPasswordIDControl.attr(\'placeholder\', \'");

            
            #line 335 "..\..\Views\Account\_ExternalInternetMailAddressControl.cshtml"
                                                 Write(Html.Raw(HttpUtility.JavaScriptStringEncode(smtpPassword)));

#line default
#line hidden

WriteLiteral("\');\r\n\t\t}\r\n\t}\r\n</script>\r\n");

        }
    }
}
#pragma warning restore 1591
