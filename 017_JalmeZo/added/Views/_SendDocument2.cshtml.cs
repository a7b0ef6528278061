// Not in the first commit: EDIController.CreateDialogSendDocument returns this view and no file held it. The page of the send
// dialog of an outgoing document (_SendDocumentButton): the authors who signed every file of the document, each a check box
// under "#ul-checkboxes" whose value is the author's ID, which the button sends as selectedOIDs to SendDocument.
namespace ASP
{
    using System.Web;
    using System.Web.Mvc;
    using JalmeZo.Web.EDI.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_SendDocument2.cshtml")]
    public class _Views_Dialog__SendDocument2_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.EDI.Models.SendDocumentModel>
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"SendDocumentFormContainer\">\n\t<label style=\"font-weight: 200;font-size: 15pt;\">");
            Write(Resource.SendDocumentViaEDIServiceText);
            WriteLiteral("</label>\n\t<p>");
            Write(Resource.SelectDigitSigns);
            WriteLiteral("</p>\n\t<ul id=\"ul-checkboxes\" class=\"list-unstyled\">\n");
            for (int i = 0; Model.UserIDs != null && i < Model.UserIDs.Length; i++)
                Write(Html.Raw("\t\t<li><label><input type=\"checkbox\" value=\"" + HttpUtility.HtmlAttributeEncode(Model.UserIDs[i]) + "\" /> "
                    + HttpUtility.HtmlEncode(Model.UserNames != null && i < Model.UserNames.Length ? Model.UserNames[i] : Model.UserIDs[i]) + "</label></li>\n"));
            WriteLiteral("\t</ul>\n</div>\n");
        }
    }
}
