// Not in the first commit: MobileIDController.CreateDialogInputPnoneNumber returns this view and no file held it.
// The page of the Mobile ID sign dialog (_MobileDigitalSignatureButton): the phone number and the operator, whose values are
// SignObjectWithMobileID's mobileOperator (0 found from the number, 1, 2, 3 the operator's code).
namespace ASP
{
    using System;
    using System.Web.Mvc;
    using JalmeZo.Web.DigitalSignature.Views.DigitalSignature.Dialog;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Dialog/_InputPhoneNumber.cshtml")]
    public class _Views_DigitalSignature_Dialog__InputPhoneNumber_cshtml : System.Web.Mvc.WebViewPage
    {
        public override void Execute()
        {
            WriteLiteral("\n<div class=\"form-group\">\n\t<label>");
            Write(Resource.NumberText);
            WriteLiteral("</label>\n\t<input type=\"text\" class=\"form-control mobile-id-phone\" />\n</div>\n<div class=\"form-group\">\n\t<label>");
            Write(Resource.OperatorText);
            WriteLiteral("</label>\n\t<select class=\"form-control mobile-id-operator\">\n");
            string[] operators = { Resource.Automatically, Resource.Kyivstar, Resource.Vodafone, Resource.Lifecell };
            for (int code = 0; code < operators.Length; code++)
            {
                WriteLiteral("\t\t<option value=\"");
                Write(code);
                WriteLiteral("\">");
                Write(operators[code]);
                WriteLiteral("</option>\n");
            }
            WriteLiteral("\t</select>\n</div>\n");
        }
    }
}
