#pragma warning disable 1591

namespace ASP
{
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.WebPages;
    using DS;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    using JalmeZo.Web.MailControls.Models.Signature;
    using System.Web.WebPages.Html;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SignatureSettings/_SignatureSettings.cshtml")]
    public class _Views_SignatureSettings__SignatureSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Views_SignatureSettings__SignatureSettings_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 2 "..\..\Views\SignatureSettings\_SignatureSettings.cshtml"
  
    Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession Session = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
    var signatureModel = new JalmeZo.Web.MailControls.Models.Signature.SignatureModel { OID = Session.UserPrivateRootOID.ToStringRepresentation(), SingleSelect = true };

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<legend>");

            
            #line 8 "..\..\Views\SignatureSettings\_SignatureSettings.cshtml"
 Write(Model.SettingsFormInfo.Name);

            
            #line default
            #line hidden
WriteLiteral("</legend>\r\n\r\n");

            
            #line 10 "..\..\Views\SignatureSettings\_SignatureSettings.cshtml"
Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Signature._SignaturesControl.cshtml", signatureModel);

            
            #line default
            #line hidden
WriteLiteral("\r\n");

        }
    }
}
#pragma warning restore 1591
