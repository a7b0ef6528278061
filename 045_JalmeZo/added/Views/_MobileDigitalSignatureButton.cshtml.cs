// Not in the first commit: MobileDigitalSignatureButtonActionFormInfo.URL names this view and no file held it (an administrator's
// card of an object with digital signatures died rendering its toolbar). The Mobile ID sign button, as _DigitalSignatureButton
// for a saved object in edit mode: its dialog asks MobileIDController.CreateDialogInputPnoneNumber for the phone number page and
// sends the number and operator to MobileIDController.SignObjectWithMobileID; the answer's message is shown.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.DigitalSignature.Views.DigitalSignature;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Buttons/_MobileDigitalSignatureButton.cshtml")]
    public class _Views_DigitalSignature_Buttons__MobileDigitalSignatureButton_cshtml : System.Web.Mvc.WebViewPage<PartialFormModel>
    {
        public override void Execute()
        {
            if (Model.EditMode == EditMode.ViewOnly || Model.IsNew)
                return;

            string id = Model.Prefix + "-ButtonMobileDigitalSignature";
            WriteLiteral("\n<button id=\"");
            Write(id);
            WriteLiteral("\" class=\"btn btn-default\" title=\"");
            Write(Resource.MobileSignWithKey);
            WriteLiteral("\">");
            Write(Resource.ActionMobileIDSign);
            WriteLiteral("</button>\n<script type=\"text/javascript\">\n\n\t$(function () {\n\t\t$(\"#");
            Write(id);
            WriteLiteral("\").click(function (event) {\n\t\t\tevent.preventDefault();\n\t\t\t$.simpleAcceptDialog({\n\t\t\t\tTitle: \"");
            Write(Resource.MobileSignWithKey);
            WriteLiteral("\",\n\t\t\t\tShowPage: function ($wizzardDialog, compliteCallBack) {\n\t\t\t\t\t$.ajax({ type: \"post\", url: getBaseURL() + 'MobileID/CreateDialogInputPnoneNumber', data: $.postify({ documentOID: '");
            Write(Model.ObjectOID);
            WriteLiteral("' }),\n\t\t\t\t\t\tsuccess: function (data) { $wizzardDialog.setPageData(data); compliteCallBack(); } });\n\t\t\t\t},\n" +
                "\t\t\t\tSavePage: function ($wizzardDialog, cancelCallBack, compliteCallBack) {\n\t\t\t\t\t$.ajax({ type: \"POST\", url: getBaseURL() + 'MobileID/SignObjectWithMobileID', dataType: \"json\",\n" +
                "\t\t\t\t\t\tdata: $.postify({ documentOID: '");
            Write(Model.ObjectOID);
            WriteLiteral("', phoneNumber: $wizzardDialog.dialog.find('.mobile-id-phone').val(), mobileOperator: $wizzardDialog.dialog.find('.mobile-id-operator').val() }),\n" +
                "\t\t\t\t\t\tsuccess: function (data) {\n\t\t\t\t\t\t\tif (data.result === true) alert(\"");
            Write(Resource.CreationDigitalSignatureSuccessText);
            WriteLiteral("\");\n\t\t\t\t\t\t\telse ShowError(\"");
            Write(Resource.MobileSignWithKey);
            WriteLiteral("\", data.message);\n\t\t\t\t\t\t\tcompliteCallBack();\n\t\t\t\t\t\t} });\n\t\t\t\t}\n\t\t\t});\n\t\t});\n\t});\n\n</script>\n");
        }
    }
}
