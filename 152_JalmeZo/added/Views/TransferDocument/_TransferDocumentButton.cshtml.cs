// Not in the first commit: TransferDocumentButtonFormInfo.URL names this view and no file held it. The card's transfer button:
// enabled as TransferDocumentButtonForm.BeforeLoad leaves it (a saved document of the user's own, not sent on a route); it asks for
// the employee to hand the document to (196's employee picker) and hands it over through EDMSController.TransferDocument, then
// shows the card again. Its texts are Views.Version.Resource's (TransferDocumentText, SelectDialogTitle).
namespace ASP
{
    using JalmeZo.Web.EDMS.Models.TransferDocument;
    using JalmeZo.Web.EDMS.Views.Version;
    using JalmeZo.Web.Extenders;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/TransferDocument/_TransferDocumentButton.cshtml")]
    public class _Views_TransferDocument__TransferDocumentButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            string id = Model.Prefix + "-ButtonTransferDocument";
            bool disabled = Model.GetPartialPropertyValue(TransferDocumentButtonFormInfo.FormUniqueName, TransferDocumentButtonFormInfo.TransferDocumentButtonDisabled) as bool? ?? true;

            WriteLiteral("\n<div class=\"btn-container\" id=\"");
            Write(id + "-group");
            WriteLiteral("\">\n\t<button id=\"");
            Write(id);
            WriteLiteral("\" class=\"btn btn-default button-transfer-document\" ");
            Write(disabled ? "disabled" : string.Empty);
            WriteLiteral(" title=\"");
            Write(Resource.TransferDocumentText);
            WriteLiteral("\">\n\t\t<img src=\"");
            Write(Url.Content("~/Content/Temp/JalmeZo.Web.EDMS.Content.Images.image_transfer.png"));
            WriteLiteral("\" alt=\"\" />\n\t</button>\n</div>\n\n<script type=\"text/javascript\">\n\t$(\"#");
            Write(id);
            WriteLiteral("\").tooltip({ placement: 'bottom', container: '#");
            Write(id + "-group");
            WriteLiteral("' });\n\t$(\"#");
            Write(id);
            WriteLiteral("\").click(function (event) {\n\t\tevent.preventDefault();\n\t\tvar $self = $(this);\n\t\temployeeSelectDialog({ Title: '");
            Write(Resource.SelectDialogTitle);
            WriteLiteral("', SingleSelect: true }, false, function (oids) {\n\t\t\tif (oids.length != 1)\n\t\t\t\treturn;\n\t\t\tsendSimplePostRequest(getBaseURL() + 'EDMS/TransferDocument', { documentOID: '");
            Write(Model.ObjectOID);
            WriteLiteral("', userOID: oids[0] }, '");
            Write(Resource.TransferDocumentText);
            WriteLiteral("', function (answer) {\n\t\t\t\tif (answer.result === false) {\n\t\t\t\t\tShowException('', answer.message, answer.internalError);\n\t\t\t\t\treturn;\n\t\t\t\t}\n\t\t\t\t$self.prop('disabled', true);\n\t\t\t\tshowPartialByOID('");
            Write(Model.ObjectOID);
            WriteLiteral("', false);\n\t\t\t});\n\t\t});\n\t});\n</script>\n");
        }
    }
}
