namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages.Html;
    using System.ComponentModel.DataAnnotations;
    
    #line 1 "..\..\Views\_DocumentIncomingControl.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    
    #line 2 "..\..\Views\_DocumentIncomingControl.cshtml"
    using JalmeZo.Web.Models;
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_DocumentIncomingControl.cshtml")]
    public class _Views__DocumentIncomingControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views__DocumentIncomingControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\_DocumentIncomingControl.cshtml"
  
    JalmeZo.Web.Oblero.Models.DocumentIncomingHelper documentIncomingHelper = new JalmeZo.Web.Oblero.Models.DocumentIncomingHelper(Model);
    string OID_ApproveDocumentButton = "Oblero-ApproveDocument";
    string OID_RegistrationDeniedButton = "Oblero-RegistrationDenied";
    string OID_ServiceDeniedButton = "Oblero-ServiceDenied";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"DocumentIncomingFormContainer\"");

WriteLiteral(">\r\n");

            
            #line 12 "..\..\Views\_DocumentIncomingControl.cshtml"
	
	if (documentIncomingHelper.DocumentFromPortal)
	{
		if (documentIncomingHelper.TimeRegistrationDenied != DateTime.MinValue)
		{
			string registrationDeniedText = string.Format(JalmeZo.Web.Oblero.Views.Resource.RegistrationDeniedTextInfo, documentIncomingHelper.TimeRegistrationDenied.ToString());
			if (!string.IsNullOrEmpty(documentIncomingHelper.RejectText) && !string.IsNullOrEmpty(documentIncomingHelper.EmployeeWhoRejectedDocument))
			{
				registrationDeniedText = string.Format(JalmeZo.Web.Oblero.Views.Resource.RegistrationDeniedTextWithCauseAndUserInfo, documentIncomingHelper.TimeRegistrationDenied.ToString(), documentIncomingHelper.EmployeeWhoRejectedDocument, documentIncomingHelper.RejectText);
			}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"info-controls\"");

WriteLiteral(">\r\n\t\t\t\t<table>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 1840), Tuple.Create("\"", 1940)
, Tuple.Create(Tuple.Create("", 1846), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.Images.information.png")
, 1846), false)
);

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t\t\t<td>\r\n\t\t\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 5pt;margin-top: 5pt;\"");

WriteLiteral(">");

            
            #line 24 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(registrationDeniedText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</table>\r\n\t\t\t</div>\r\n");

            
            #line 29 "..\..\Views\_DocumentIncomingControl.cshtml"
		}
		else if (documentIncomingHelper.TimeServiceDenide != DateTime.MinValue)
		{
			string serviceDeniedText = string.Format(JalmeZo.Web.Oblero.Views.Resource.ServiceDeniedTextInfo, documentIncomingHelper.TimeServiceDenide.ToString());
			if (!string.IsNullOrEmpty(documentIncomingHelper.RejectText) && !string.IsNullOrEmpty(documentIncomingHelper.EmployeeWhoRejectedDocument))
			{
				serviceDeniedText = string.Format(JalmeZo.Web.Oblero.Views.Resource.ServiceDeniedTextWithCauseAndUserInfo, documentIncomingHelper.TimeServiceDenide.ToString(), documentIncomingHelper.EmployeeWhoRejectedDocument, documentIncomingHelper.RejectText);
			}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"info-controls\"");

WriteLiteral(">\r\n\t\t\t\t<table>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 2933), Tuple.Create("\"", 3033)
, Tuple.Create(Tuple.Create("", 2939), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.Images.information.png")
, 2939), false)
);

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t\t\t<td>\r\n\t\t\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 5pt;margin-top: 5pt;\"");

WriteLiteral(">");

            
            #line 41 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(serviceDeniedText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</table>\r\n\t\t\t</div>\r\n");

            
            #line 46 "..\..\Views\_DocumentIncomingControl.cshtml"
		}
		else if (documentIncomingHelper.TimeSendingDigitalSignature != DateTime.MinValue)
		{
			string approvedText = string.Format(JalmeZo.Web.Oblero.Views.Resource.ApprovedTextInfo, documentIncomingHelper.TimeSendingDigitalSignature.ToString());
			if (!string.IsNullOrEmpty(documentIncomingHelper.EmployeeWhoSentDigitalSignature))
			{
				approvedText = string.Format(JalmeZo.Web.Oblero.Views.Resource.ApprovedTextInfo, documentIncomingHelper.TimeSendingDigitalSignature.ToString(), documentIncomingHelper.EmployeeWhoSentDigitalSignature);
			}

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"info-controls\"");

WriteLiteral(">\r\n\t\t\t\t<table>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 3950), Tuple.Create("\"", 4050)
, Tuple.Create(Tuple.Create("", 3956), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.Images.information.png")
, 3956), false)
);

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t\t\t<td>\r\n\t\t\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 5pt;margin-top: 5pt;\"");

WriteLiteral(">");

            
            #line 58 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(approvedText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</table>\r\n\t\t\t</div>\r\n");

            
            #line 63 "..\..\Views\_DocumentIncomingControl.cshtml"
		}
		else if (documentIncomingHelper.TimeInWork != DateTime.MinValue)
		{

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4405), Tuple.Create("\"", 4447)
, Tuple.Create(Tuple.Create("", 4410), Tuple.Create<System.Object, System.Int32>(OID_ApproveDocumentButton + "-group"
, 4410), false)
);

WriteLiteral(">\r\n\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 4462), Tuple.Create("\"", 4491)
, Tuple.Create(Tuple.Create("", 4467), Tuple.Create<System.Object, System.Int32>(OID_ApproveDocumentButton
, 4467), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 4516), Tuple.Create("\"", 4588)
, Tuple.Create(Tuple.Create("", 4524), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument
, 4524), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 4601), Tuple.Create("\"", 4709)
, Tuple.Create(Tuple.Create("", 4607), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.document_check.png")
, 4607), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 4710), Tuple.Create("\"", 4780)
, Tuple.Create(Tuple.Create("", 4716), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument
, 4716), false)
);

WriteLiteral(" /><span>");

            
            #line 75 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 4920), Tuple.Create("\"", 4960)
, Tuple.Create(Tuple.Create("", 4925), Tuple.Create<System.Object, System.Int32>(OID_ServiceDeniedButton + "-group"
, 4925), false)
);

WriteLiteral(">\r\n\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 4975), Tuple.Create("\"", 5002)
, Tuple.Create(Tuple.Create("", 4980), Tuple.Create<System.Object, System.Int32>(OID_ServiceDeniedButton
, 4980), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 5027), Tuple.Create("\"", 5097)
, Tuple.Create(Tuple.Create("", 5035), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ServiceDenied
, 5035), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 5110), Tuple.Create("\"", 5217)
, Tuple.Create(Tuple.Create("", 5116), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.document_stop.png")
, 5116), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 5218), Tuple.Create("\"", 5286)
, Tuple.Create(Tuple.Create("", 5224), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ServiceDenied
, 5224), false)
);

WriteLiteral(" /><span>");

            
            #line 84 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.ServiceDenied);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

            
            #line 86 "..\..\Views\_DocumentIncomingControl.cshtml"

			string inWorkText = string.Format(JalmeZo.Web.Oblero.Views.Resource.InWorkTextInfo, documentIncomingHelper.TimeInWork.ToString());

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"info-controls\"");

WriteLiteral(">\r\n\t\t\t\t<table>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 5615), Tuple.Create("\"", 5715)
, Tuple.Create(Tuple.Create("", 5621), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.Images.information.png")
, 5621), false)
);

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t\t\t<td>\r\n\t\t\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 5pt;margin-top: 5pt;\"");

WriteLiteral(">");

            
            #line 96 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(inWorkText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</table>\r\n\t\t\t</div>\r\n");

            
            #line 101 "..\..\Views\_DocumentIncomingControl.cshtml"
		}
		else if (documentIncomingHelper.TimeRegistration != DateTime.MinValue)
		{

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 6055), Tuple.Create("\"", 6097)
, Tuple.Create(Tuple.Create("", 6060), Tuple.Create<System.Object, System.Int32>(OID_ApproveDocumentButton + "-group"
, 6060), false)
);

WriteLiteral(">\r\n\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 6112), Tuple.Create("\"", 6141)
, Tuple.Create(Tuple.Create("", 6117), Tuple.Create<System.Object, System.Int32>(OID_ApproveDocumentButton
, 6117), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6166), Tuple.Create("\"", 6238)
, Tuple.Create(Tuple.Create("", 6174), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument
, 6174), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 6251), Tuple.Create("\"", 6359)
, Tuple.Create(Tuple.Create("", 6257), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.document_check.png")
, 6257), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 6360), Tuple.Create("\"", 6430)
, Tuple.Create(Tuple.Create("", 6366), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument
, 6366), false)
);

WriteLiteral(" /><span>");

            
            #line 113 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 6570), Tuple.Create("\"", 6610)
, Tuple.Create(Tuple.Create("", 6575), Tuple.Create<System.Object, System.Int32>(OID_ServiceDeniedButton + "-group"
, 6575), false)
);

WriteLiteral(">\r\n\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 6625), Tuple.Create("\"", 6652)
, Tuple.Create(Tuple.Create("", 6630), Tuple.Create<System.Object, System.Int32>(OID_ServiceDeniedButton
, 6630), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 6677), Tuple.Create("\"", 6747)
, Tuple.Create(Tuple.Create("", 6685), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ServiceDenied
, 6685), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 6760), Tuple.Create("\"", 6867)
, Tuple.Create(Tuple.Create("", 6766), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.document_stop.png")
, 6766), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 6868), Tuple.Create("\"", 6936)
, Tuple.Create(Tuple.Create("", 6874), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ServiceDenied
, 6874), false)
);

WriteLiteral(" /><span>");

            
            #line 122 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.ServiceDenied);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

            
            #line 124 "..\..\Views\_DocumentIncomingControl.cshtml"

			string registeredText = string.Format(JalmeZo.Web.Oblero.Views.Resource.RegisteredTextInfo, documentIncomingHelper.TimeRegistration.ToString());

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"info-controls\"");

WriteLiteral(">\r\n\t\t\t\t<table>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 7281), Tuple.Create("\"", 7381)
, Tuple.Create(Tuple.Create("", 7287), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.Images.information.png")
, 7287), false)
);

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t\t\t<td>\r\n\t\t\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 5pt;margin-top: 5pt;\"");

WriteLiteral(">");

            
            #line 134 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(registeredText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</table>\r\n\t\t\t</div>\r\n");

            
            #line 139 "..\..\Views\_DocumentIncomingControl.cshtml"
		}
		else
		{

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 7666), Tuple.Create("\"", 7708)
, Tuple.Create(Tuple.Create("", 7671), Tuple.Create<System.Object, System.Int32>(OID_ApproveDocumentButton + "-group"
, 7671), false)
);

WriteLiteral(">\r\n\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 7723), Tuple.Create("\"", 7752)
, Tuple.Create(Tuple.Create("", 7728), Tuple.Create<System.Object, System.Int32>(OID_ApproveDocumentButton
, 7728), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 7777), Tuple.Create("\"", 7849)
, Tuple.Create(Tuple.Create("", 7785), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument
, 7785), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 7862), Tuple.Create("\"", 7970)
, Tuple.Create(Tuple.Create("", 7868), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.document_check.png")
, 7868), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 7971), Tuple.Create("\"", 8041)
, Tuple.Create(Tuple.Create("", 7977), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument
, 7977), false)
);

WriteLiteral(" /><span>");

            
            #line 151 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 8181), Tuple.Create("\"", 8226)
, Tuple.Create(Tuple.Create("", 8186), Tuple.Create<System.Object, System.Int32>(OID_RegistrationDeniedButton + "-group"
, 8186), false)
);

WriteLiteral(">\r\n\t\t\t\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 8241), Tuple.Create("\"", 8273)
, Tuple.Create(Tuple.Create("", 8246), Tuple.Create<System.Object, System.Int32>(OID_RegistrationDeniedButton
, 8246), false)
);

WriteLiteral(" class=\"btn btn-default\"");

WriteAttribute("title", Tuple.Create(" title=\"", 8298), Tuple.Create("\"", 8373)
, Tuple.Create(Tuple.Create("", 8306), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.RegistrationDenied
, 8306), false)
);

WriteLiteral(">\r\n\t\t\t\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 8386), Tuple.Create("\"", 8493)
, Tuple.Create(Tuple.Create("", 8392), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.images.document_stop.png")
, 8392), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 8494), Tuple.Create("\"", 8567)
, Tuple.Create(Tuple.Create("", 8500), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Oblero.Views.Resource.RegistrationDenied
, 8500), false)
);

WriteLiteral(" /><span>");

            
            #line 160 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.RegistrationDenied);

            
            #line default
            #line hidden
WriteLiteral("</span>\r\n\t\t\t\t</button>\r\n\t\t\t</div>\r\n");

            
            #line 162 "..\..\Views\_DocumentIncomingControl.cshtml"

			string newPortalDocumentText = string.Format(JalmeZo.Web.Oblero.Views.Resource.NewPortalDocumentTextInfo);

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<div");

WriteLiteral(" class=\"info-controls\"");

WriteLiteral(">\r\n\t\t\t\t<table>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td><img");

WriteAttribute("src", Tuple.Create(" src=\"", 8858), Tuple.Create("\"", 8958)
, Tuple.Create(Tuple.Create("", 8864), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Oblero.Content.Images.information.png")
, 8864), false)
);

WriteLiteral(" width=\"16px\"");

WriteLiteral(" height=\"16px\"");

WriteLiteral(" /></td>\r\n\t\t\t\t\t\t<td>\r\n\t\t\t\t\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;margin-left: 5pt;margin-top: 5pt;\"");

WriteLiteral(">");

            
            #line 172 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(newPortalDocumentText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</table>\r\n\t\t\t</div>\r\n");

            
            #line 177 "..\..\Views\_DocumentIncomingControl.cshtml"
		}
	}
	else
	{

            
            #line default
            #line hidden
WriteLiteral("\t\t\t<br />\r\n");

WriteLiteral("\t\t\t<label");

WriteLiteral(" style=\"font-weight: 200;text-align: center;display: block;\"");

WriteLiteral(">");

            
            #line 183 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(JalmeZo.Web.Oblero.Views.Resource.DocumentNotReceivedFromPortalText);

            
            #line default
            #line hidden
WriteLiteral("</label>\r\n");

            
            #line 184 "..\..\Views\_DocumentIncomingControl.cshtml"
		WriteLiteral("\r\n</div>\r\n");
		return;
	}

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">\r\n\t$(\"#");

            
            #line 188 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(OID_RegistrationDeniedButton);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 188 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                                                                               Write(OID_RegistrationDeniedButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t$(\"#");

            
            #line 189 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(OID_RegistrationDeniedButton);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\t\t$.simpleAcceptDialog({\r\n\t\t\tTitl" +
"e: \"");

            
            #line 192 "..\..\Views\_DocumentIncomingControl.cshtml"
             Write(JalmeZo.Web.Oblero.Views.Resource.RegistrationDeniedText);

            
            #line default
            #line hidden
WriteLiteral(@""",
			ShowPage: function ($wizzardDialog, compliteCallBack) {
				$.ajax({
					type: ""post"",
					url: getBaseURL() + 'Oblero/CreateDialogRegistrationDenied',
					data: $.postify({ documentOID: '");

            
            #line 196 "..\..\Views\_DocumentIncomingControl.cshtml"
                                            Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("' }),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n" +
"\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $checkBox = $w" +
"izzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t\t$checkBox.hide();\r\n\t\t\t\t$wizza" +
"rdDialog.showApplayToAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage: function ($wizzardDialog" +
", cancelCallBack, compliteCallBack) {\r\n\t\t\t\t$wizzardDialog.hideCloseButton(true" +
");\r\n\r\n\t\t\t\tvar $textareaCtrl = $wizzardDialog.dialog.find(\'.portal-rejection-c" +
"omment textarea\');\r\n\t\t\t\tvar rejectionCommentText = $textareaCtrl.val();\r\n\r\n" +
"\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: getBaseURL() + \'Oblero" +
"/RegistrationDenied\',\r\n\t\t\t\t\tdata: $.postify({\r\n\t\t\t\t\t\t\"documentId\":" +
" \'");

            
            #line 214 "..\..\Views\_DocumentIncomingControl.cshtml"
                     Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\"rejectText\": rejectionCommentText\r\n\t\t\t\t\t}),\r\n\t\t\t\t\tsu" +
"ccess: function (data) {\r\n\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\tshowAlertSuccess" +
"Message($(\"#");

            
            #line 217 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                                                                  Write(OID_RegistrationDeniedButton);

            
            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            
            #line 217 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                                                                                                                                                   Write(JalmeZo.Web.Oblero.Views.Resource.DocumentSuccessfullyRegistrationDenied);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t\t$(\'#");

            
            #line 218 "..\..\Views\_DocumentIncomingControl.cshtml"
                              Write(OID_ApproveDocumentButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\t\t\t\t\t\t\t$(\'#");

            
            #line 219 "..\..\Views\_DocumentIncomingControl.cshtml"
                              Write(OID_RegistrationDeniedButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t" +
"\t\t\t\t}\r\n\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t" +
"\t\t\t\tShowError(\"");

            
            #line 225 "..\..\Views\_DocumentIncomingControl.cshtml"
                                 Write(JalmeZo.Web.Oblero.Views.Resource.RegistrationDeniedText);

            
            #line default
            #line hidden
WriteLiteral(@""", data.errorMessage, data.exception);
							cancelCallBack();
							return;
						}
					}
				});
			}
		});
	});

	$(""#");

            
            #line 236 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(OID_ServiceDeniedButton);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 236 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                                                                           Write(OID_ServiceDeniedButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t$(\"#");

            
            #line 237 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(OID_ServiceDeniedButton);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.simpleAcceptDia" +
"log({\r\n\t\t\tTitle: \"");

            
            #line 240 "..\..\Views\_DocumentIncomingControl.cshtml"
             Write(JalmeZo.Web.Oblero.Views.Resource.ServiceDeniedText);

            
            #line default
            #line hidden
WriteLiteral(@""",
			ShowPage: function ($wizzardDialog, compliteCallBack) {
				$.ajax({
					type: ""post"",
					url: getBaseURL() + 'Oblero/CreateDialogServiceDenied',
					data: $.postify({ documentOID: '");

            
            #line 244 "..\..\Views\_DocumentIncomingControl.cshtml"
                                            Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("' }),\r\n\t\t\t\t\tsuccess: function (data) {\r\n\t\t\t\t\t\t$wizzardDialog.setPageData(data);\r\n" +
"\t\t\t\t\t\tcompliteCallBack();\r\n\t\t\t\t\t}\r\n\t\t\t\t});\r\n\r\n\t\t\t\tvar $checkBox = $w" +
"izzardDialog.ApplayToAll.find(\'input\');\r\n\t\t\t\t$checkBox.hide();\r\n\t\t\t\t$wizza" +
"rdDialog.showApplayToAll(true);\r\n\t\t\t},\r\n\t\t\tSavePage: function ($wizzardDialog" +
", cancelCallBack, compliteCallBack) {\r\n\t\t\t\t$wizzardDialog.hideCloseButton(true" +
");\r\n\r\n\t\t\t\tvar $textareaCtrl = $wizzardDialog.dialog.find(\'.portal-rejection-c" +
"omment textarea\');\r\n\t\t\t\tvar rejectionCommentText = $textareaCtrl.val();\r\n\r\n" +
"\t\t\t\t$.ajax({\r\n\t\t\t\t\ttype: \"POST\",\r\n\t\t\t\t\turl: getBaseURL() + \'Oblero" +
"/ServiceDenied\',\r\n\t\t\t\t\tdata: $.postify({\r\n\t\t\t\t\t\t\"documentId\": \'");

            
            #line 262 "..\..\Views\_DocumentIncomingControl.cshtml"
                     Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\"rejectText\": rejectionCommentText\r\n\t\t\t\t\t}),\r\n\t\t\t\t\tsucce" +
"ss: function (data) {\r\n\t\t\t\t\t\tif (data.result) {\r\n\t\t\t\t\t\t\tshowAlertSuccessMess" +
"age($(\"#");

            
            #line 265 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                                                                   Write(OID_ServiceDeniedButton);

            
            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            
            #line 265 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                                                                                                                                                   Write(JalmeZo.Web.Oblero.Views.Resource.DocumentSuccessfullyServiceDenied);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t\t\t$(\'#");

            
            #line 266 "..\..\Views\_DocumentIncomingControl.cshtml"
                              Write(OID_ApproveDocumentButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\t\t\t\t\t\t\t$(\'#");

            
            #line 267 "..\..\Views\_DocumentIncomingControl.cshtml"
                              Write(OID_ServiceDeniedButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\r\n\t\t\t\t\t\t\tcompliteCallBack();\r\n\t\t" +
"\t\t\t\t}\r\n\t\t\t\t\t\telse {\r\n\t\t\t\t\t\t\t$wizzardDialog.hideCloseButton(false);\r\n\t\t\t" +
"\t\t\t\tShowError(\"");

            
            #line 273 "..\..\Views\_DocumentIncomingControl.cshtml"
                                 Write(JalmeZo.Web.Oblero.Views.Resource.ServiceDeniedText);

            
            #line default
            #line hidden
WriteLiteral(@""", data.errorMessage, data.exception);
							cancelCallBack();
							return;
						}
					}
				});
			}
		});
	});

	$(""#");

            
            #line 284 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(OID_ApproveDocumentButton);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 284 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                                                                    Write(OID_ApproveDocumentButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t$(\"#");

            
            #line 285 "..\..\Views\_DocumentIncomingControl.cshtml"
Write(OID_ApproveDocumentButton);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\tevent.preventDefault();\r\n\r\n\t\t$.ajax({\r\n\t\t\ttype: \"PO" +
"ST\",\r\n\t\t\turl: getBaseURL() + \'Oblero/ApprovedDocument\',\r\n\t\t\tdata: $" +
".postify({\r\n\t\t\t\t\"documentId\": \'");

            
            #line 290 "..\..\Views\_DocumentIncomingControl.cshtml"
                         Write(Model.ObjectOID);

            
            #line default
            #line hidden
WriteLiteral(@"'
			}),
			success: function (data) {
				if (data.result) {
					showAlertSuccessMessage($(""#");

            
            #line 293 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                         Write(OID_ApproveDocumentButton);

            
            #line default
            #line hidden
WriteLiteral("\").parents(\'form:first\').find(\".informationMessage\"), \"");

            
            #line 293 "..\..\Views\_DocumentIncomingControl.cshtml"
                                                                                                                               Write(JalmeZo.Web.Oblero.Views.Resource.DocumentSuccessfullyApprovedText);

            
            #line default
            #line hidden
WriteLiteral("\", true);\r\n\t\t\t\t\t$(\'#");

            
            #line 294 "..\..\Views\_DocumentIncomingControl.cshtml"
                      Write(OID_ApproveDocumentButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\t\t\t\t\t$(\'#");

            
            #line 295 "..\..\Views\_DocumentIncomingControl.cshtml"
                      Write(OID_RegistrationDeniedButton + "-group");

            
            #line default
            #line hidden
WriteLiteral("\').attr(\"style\", \"display: none\");\r\n\t\t\t\t\t$(\'#");

            
            #line 296 "..\..\Views\_DocumentIncomingControl.cshtml"
                      Write(OID_ServiceDeniedButton + "-group");

            
            #line default
            #line hidden
WriteLiteral(@"').attr(""style"", ""display: none"");
				}
				else {
					ShowError(""");

            
            #line 300 "..\..\Views\_DocumentIncomingControl.cshtml"
                         Write(JalmeZo.Web.Oblero.Views.Resource.ApproveDocument);

            
            #line default
            #line hidden
WriteLiteral(@""", data.errorMessage, data.exception);
					return;
				}
			}
		});
	});
</script>");

        }
    }
}
#pragma warning restore 1591
