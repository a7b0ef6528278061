// Not in the first commit: VchasnoController.CreateDialogMultisideSendDocument returns this view and no file held it. The page
// of the send dialog of a multiside document (_VchasnoSendDocumentButton): the file to send ("#selFileID", of the document's
// attachments) and the Vchasno category ("#selCategoryID", of the Vchasno categories' dictionary, the document's own chosen),
// which the button sends to SendMultilateralDocument; as _SendVchasnoDocument without its signatures, which the multiside
// records' correspondents add.
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using JalmeZo.Web.Vchasno.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_SendMultisideDocument.cshtml")]
    public class _Views_Dialog__SendMultisideDocument_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Vchasno.Models.SendDocumentModel>
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"SendDocumentFormContainer\">\n\t<div>\n\t\t<table>\n\t\t\t<tr>\n\t\t\t\t<td><img src=\"");
            Write(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.vchasno_settings.png"));
            WriteLiteral("\" width=\"48px\" height=\"48px\" /></td>\n\t\t\t\t<td>\n\t\t\t\t\t<label style=\"font-weight: 200;font-size: 15pt;margin-left: 10pt;\">");
            Write(Resource.SendDocumentViaVchasnoServiceText);
            WriteLiteral("</label>\n\t\t\t\t\t<br />\n\t\t\t\t\t<label style=\"font-weight: 200;margin-left: 10pt;\">");
            Write(Resource.SelectFileToSendMultilateralCorrespondents);
            WriteLiteral("</label>\n\t\t\t\t</td>\n\t\t\t</tr>\n\t\t</table>\n\t</div>\n\t<div class=\"documentCard-row\">\n\t\t<div class=\"documentCard-cell-label\"> ");
            Write(Resource.FileText);
            WriteLiteral("</div>\n\t\t<div class=\"documentCard-cell-edit\">\n\t\t\t<select id=\"selFileID\" class=\"form-control\">\n");
            Write(Html.Raw("<option selected disabled hidden>" + Resource.ChooseFileText + "</option>"));
            foreach (KeyValuePair<string, string> attachment in Model.Attachments)
                Write(Html.Raw("<option value='" + HttpUtility.HtmlAttributeEncode(attachment.Key) + "'>" + HttpUtility.HtmlEncode(attachment.Value) + "</option>"));
            WriteLiteral("\n\t\t\t</select>\n\t\t</div>\n\t</div>\n\t<div class=\"documentCard-row\">\n\t\t<div class=\"documentCard-cell-label\"> ");
            Write(Resource.CategoryText);
            WriteLiteral("</div>\n\t\t<div class=\"documentCard-cell-edit\">\n\t\t\t<select id=\"selCategoryID\" class=\"form-control\">\n");
            Write(Html.Raw("<option selected disabled hidden>" + Resource.ChooseCategoryText + "</option>"));
            foreach (KeyValuePair<string, string> category in Model.Categories)
                Write(Html.Raw("<option value='" + HttpUtility.HtmlAttributeEncode(category.Key) + "'" + (category.Key.CompareTo(Model.SelectedCategory) == 0 ? " selected" : "") + ">" + HttpUtility.HtmlEncode(category.Value) + "</option>"));
            WriteLiteral("\n\t\t\t</select>\n\t\t</div>\n\t</div>\n</div>\n");
        }
    }
}
