// Not in the first commit: MultisideRecordsPartialFormInfo.URL names this view and no file held it. The section of a multiside
// document's mailing records: the choice of the correspondents (its title and description) over the records' object container,
// with the settings that VchasnoController.MultisideRecordsForm makes for them (the record's correspondent, parallel flag and
// order columns, with check boxes). A container form's panel is drawn by its action (MultisideRecordsForm, which answers with
// 152's tasks panel container), so the card itself does not ask for this URL; VchasnoModule does not register the form.
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Vchasno.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_VchasnoMultisideRecordsPartialForm.cshtml")]
    public class _Views__VchasnoMultisideRecordsPartialForm_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.ObjectContainer.Models.ObjectContainer.ObjectContainerSettings>
    {
        public override void Execute()
        {
            if (Model.RenderMode != RenderMode.BodyOnly)
            {
                WriteLiteral("\n<div class=\"MultisideRecordsFormContainer\">\n\t<table>\n\t\t<tr>\n\t\t\t<td><img src=\"");
                Write(Url.Content("~/Content/Temp/JalmeZo.Web.Vchasno.Content.Images.document_exchange.png"));
                WriteLiteral("\" /></td>\n\t\t\t<td>\n\t\t\t\t<label style=\"font-weight: 200;font-size: 15pt;margin-left: 10pt;\">");
                Write(Resource.ChoiceCorrespondentForMultilateralText);
                WriteLiteral("</label>\n\t\t\t\t<br />\n\t\t\t\t<label style=\"font-weight: 200;margin-left: 10pt;\">");
                Write(Resource.ChoiceCorrespondentForMultilateralDescText);
                WriteLiteral("</label>\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n</div>\n<div style=\"clear: both;\"></div>\n");
            }
            if (Model.RenderMode != RenderMode.ToolbarOnly)
                Html.RenderPartial("~/Views/ObjectContainer/_ObjectContainerInternalControl.cshtml", Model);
        }
    }
}
