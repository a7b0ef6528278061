// Not in the first commit: DigitalSignatureController.DigitalSignatureContainerControl returns this view and no file held it.
// The signatures panel of an object's card: the check and extract buttons over the object container of the object's signatures
// (DigitalSignatureContainerModel.ObjectContainerSettings); the container registers its reload for recheckDigitalSignatureTimer
// (_DigitalSignatureDialogForm), which runs once now when the signatures' check has not completed yet.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/_DigitalSignatureContainer.cshtml")]
    public class _Views_DigitalSignature__DigitalSignatureContainer_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.DigitalSignature.Models.DigitalSignature.DigitalSignatureContainerModel>
    {
        public override void Execute()
        {
            var settings = Model.ObjectContainerSettings;
            WriteLiteral("\n<div class=\"toolbar\">\n");
            Html.RenderPartial("~/Views/DigitalSignature/Buttons/_CheckDigitalSignatureContainerButton.cshtml", settings);
            Html.RenderPartial("~/Views/DigitalSignature/Buttons/_ExtractSignatureContainerButton.cshtml", settings);
            WriteLiteral("</div>\n<div style=\"clear: both;\"></div>\n\n");
            Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", settings);
            // The container's reload, as 140's refresh button calls it.
            string reload = "autoUpdateContainer" + JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode("z-" + settings.MainDivID + "-internalContainer") + "(true)";
            WriteLiteral("\n<script type=\"text/javascript\">\n\n\t$(function () {\n\t\tdigitalSignatureContainers['#");
            Write(settings.MainDivID);
            WriteLiteral("'] = function () { ");
            Write(Html.Raw(reload));
            WriteLiteral("; };\n");
            if (!Model.CheckingDigitalSignatureComplite)
            {
                WriteLiteral("\t\twaitDigitalSignatureCheck(");
                Write(Html.Raw(settings.DetachedOIDs == null ? "[]" : Newtonsoft.Json.JsonConvert.SerializeObject(settings.DetachedOIDs.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))));
                WriteLiteral(", '#");
                Write(settings.MainDivID);
                WriteLiteral("');\n");
            }
            WriteLiteral("\t});\n\n</script>\n");
        }
    }
}
