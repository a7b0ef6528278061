// Not in the first commit: ObleroController.CreateDialogSelectContract returns this view and no file held it.
// The page of the select-contract dialog (_SelectContractButton): the correspondent's contracts as the list #selContractID, whose
// chosen value the button's script puts in the document's contract field.
namespace ASP
{
    using JalmeZo.Web.Oblero.Views;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Dialog/_SelectContract.cshtml")]
    public class _Views_Dialog__SelectContract_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Oblero.Models.SelectContractModel>
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"form-group\">\n\t<label>");
            Write(Resource.ChooseContractText);
            WriteLiteral("</label>\n\t<select id=\"selContractID\" class=\"form-control\">\n\t\t<option value=\"\">");
            Write(Resource.SelectСontractDesc);
            WriteLiteral("</option>\n");
            foreach (var contract in Model.Contracts)
            {
                WriteLiteral("\t\t<option value=\"");
                Write(contract.Key);
                WriteLiteral("\">");
                Write(contract.Value);
                WriteLiteral("</option>\n");
            }
            WriteLiteral("\t</select>\n</div>\n");
        }
    }
}
