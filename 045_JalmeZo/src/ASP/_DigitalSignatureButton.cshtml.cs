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
    
    #line 1 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureButton.cshtml"
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.DigitalSignature.Sign;
    using JalmeZo.Web.DigitalSignature.Models.DigitalSignature;
    using JalmeZo.Web.Models;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Buttons/_DigitalSignatureButton.cshtml")]
    public class _Views_DigitalSignature_Buttons__DigitalSignatureButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_DigitalSignature_Buttons__DigitalSignatureButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureButton.cshtml"
  
    var jalmeZoSession = ViewBag.JalmeZoSession as IJalmeZoSession;
    if (Model.EditMode == EditMode.ViewOnly)
        return;

    if (!Model.IsNew)
    {
        bool isLicensedUser = false;
        string exMessage = string.Empty;
        var signatureLicense = new SignatureLicense(jalmeZoSession);
        try
        {
            isLicensedUser = signatureLicense.IsLicensedEDSCurrentUser;
        }
        catch (Exception ex)
        {
            isLicensedUser = true;
            exMessage = ex.Message;
        }

        DigitalSignatureButtonSettings digitalSignatureButtonSettings = new DigitalSignatureButtonSettings()
        {
            ObjectOID = Model.ObjectOID,
            Prefix = "Button",
            IsLicensedUser = isLicensedUser,
            ExMessage = exMessage
        };


            
            #line default
            #line hidden
            
            #line 35 "..\..\Views\DigitalSignature\Buttons\_DigitalSignatureButton.cshtml"
    Html.RenderPartial("~/Views/DigitalSignature/Buttons/_DigitalSignatureBaseButton.cshtml", digitalSignatureButtonSettings);
    }

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
    }
}
#pragma warning restore 1591
