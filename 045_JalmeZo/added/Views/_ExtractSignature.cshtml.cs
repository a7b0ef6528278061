// Not in the first commit: DigitalSignatureController.CreateDialogExtractSignature returns this view and no file held it.
// The page of the extract dialog (_ExtractSignatureContainerButton): its ".checkbox-controls input" asks for one package.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.DigitalSignature.Views.DigitalSignature.Dialog;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Dialog/_ExtractSignature.cshtml")]
    public class _Views_DigitalSignature_Dialog__ExtractSignature_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.DigitalSignature.Models.DigitalSignature.ExtractSignatureModel>
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"checkbox checkbox-controls\">\n\t<label><input type=\"checkbox\"");
            if (Model.SinglePackage)
                WriteLiteral(" checked=\"checked\"");
            WriteLiteral(" /> ");
            Write(Resource.SinglePackageText);
            WriteLiteral("</label>\n</div>\n");
        }
    }
}
