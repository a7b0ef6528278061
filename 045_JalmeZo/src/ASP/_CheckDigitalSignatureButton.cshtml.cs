#pragma warning disable 1591

namespace ASP
{
    #line hidden
    
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 1 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureButton.cshtml"
    using DS;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureButton.cshtml"
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureButton.cshtml"
    using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
    
    #line default
    #line hidden
    using JalmeZo.Web.Models;
    using System.Web.UI;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Buttons/_CheckDigitalSignatureButton.cshtml")]
    public class _Views_DigitalSignature_Buttons__CheckDigitalSignatureButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Views_DigitalSignature_Buttons__CheckDigitalSignatureButton_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 5 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureButton.cshtml"
  
    if (Model.EditMode == EditMode.ViewOnly || Model.IsNew)
        return;

    var id = (Model.ObjectOID + ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag.ToStringRepresentation()).GetHashCode().ToString("X");

    ObjectContainerSettings objectContainerSettings = new ObjectContainerSettings()
    {
        ObjectOID = default(OID).ToStringRepresentation(),
        Tag = default(TPropertyTag).ToStringRepresentation(),
        PrefixID = id
    };

            
            #line default
            #line hidden
            WriteLiteral("\n\n");
            
            #line 20 "..\..\Views\DigitalSignature\Buttons\_CheckDigitalSignatureButton.cshtml"
     Html.RenderPartial("~/Views/DigitalSignature/Buttons/_CheckDigitalSignatureContainerButton.cshtml", objectContainerSettings);

            
            #line default
            #line hidden
            WriteLiteral("\r\n");
        }
    }
}
#pragma warning restore 1591
