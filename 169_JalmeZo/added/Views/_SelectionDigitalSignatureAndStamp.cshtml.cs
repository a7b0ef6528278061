// Not in the first commit: VchasnoController.CreateDialogSelectionDigitalSignatureAndStamp and
// CreateDialogSelectionDigitalSignatureAndStampForSend return this view and no file held it. The page of the signature dialogs
// (approve and add-signature buttons of _VchasnoDocumentIncomingControl, _VchasnoSendingRecordControl, _SendVchasnoDocument):
// the employee's signature (".signs-controls select", none chosen first: the callers refuse an empty one) and the optional
// company stamp (".stamp-controls select", empty first: an empty stamp is sent as none), each listing the file's signatures.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.Vchasno.Views;
    using FileDigitalSignatureModel = JalmeZo.Web.Vchasno.Controllers.FileDigitalSignatureModel;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_SelectionDigitalSignatureAndStamp.cshtml")]
    public class _Views_Dialog__SelectionDigitalSignatureAndStamp_cshtml : System.Web.Mvc.WebViewPage<FileDigitalSignatureModel[]>
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"SelectionDigitalSignatureFormContainer\">\n\t<label style=\"font-weight: 200;font-size: 15pt;\">");
            Write(Resource.ChoiceDigitalSignaturesCaption);
            WriteLiteral("</label>\n\t<div class=\"form-group signs-controls\">\n\t\t<label>");
            Write(Resource.EmployeeSignatureText);
            WriteLiteral("</label>\n\t\t<select class=\"form-control\">\n\t\t\t<option value=\"\" selected>");
            Write(Resource.SelectDigitalSignatureText);
            WriteLiteral("</option>\n");
            _Options();
            WriteLiteral("\t\t</select>\n\t</div>\n\t<div class=\"form-group stamp-controls\">\n\t\t<label>");
            Write(Resource.CompanyStampText);
            WriteLiteral("</label>\n\t\t<select class=\"form-control\">\n\t\t\t<option value=\"\" selected></option>\n");
            _Options();
            WriteLiteral("\t\t</select>\n\t</div>\n</div>\n");
        }

        void _Options()
        {
            foreach (FileDigitalSignatureModel signature in Model ?? new FileDigitalSignatureModel[0])
            {
                WriteLiteral("\t\t\t<option value=\"");
                Write(signature.ID);
                WriteLiteral("\">");
                Write(signature.Name);
                WriteLiteral("</option>\n");
            }
        }
    }
}
