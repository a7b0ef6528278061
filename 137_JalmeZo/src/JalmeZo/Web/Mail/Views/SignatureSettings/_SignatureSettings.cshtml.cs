namespace JalmeZo.Web.Mail.Views.SignatureSettings
{
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using DS;
    using JalmeZo.Web.MailControls.Models.Signature;
    using JalmeZo.Web.Security;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/SignatureSettings/_SignatureSettings.cshtml")]
    public class _Page_Views_SignatureSettings__SignatureSettings_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.SettingsFormModel>
    {
        public _Page_Views_SignatureSettings__SignatureSettings_cshtml()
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
            

   
	var session = ViewBag.JalmeZoSession as Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession;
	
	var setSignature = new SignatureModel {
		OID = session.UserPrivateRootOID.ToStringRepresentation(),
		SingleSelect = true
	};


WriteLiteral("\r\n<legend>");

         Write(Model.SettingsFormInfo.Name);

WriteLiteral("</legend>\r\n\r\n");

            
Html.RenderPartial("~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.Signature._SignaturesControl.cshtml", setSignature);
                                                                                                              


        }
    }
}
