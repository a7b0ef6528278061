namespace JalmeZo.Web.SimpleControls.Views
{
    #pragma warning disable 1591 // don't want to document these classes.

    using System.Globalization;
    using System.Net.Mail;
	using System.Web;
	using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
	using System.Web.WebPages;
	using System.Web.Mvc.Html;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using JalmeZo.Web.SimpleControls.Model;
    using JalmeZo.Web.Extenders;
    using System.Web;

    [System.Web.WebPages.PageVirtualPath("~/Views/_CurrencyEditControl.cshtml")]
    [System.CodeDom.Compiler.GeneratedCode("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views__CurrencyEditControl_cshtml : System.Web.Mvc.WebViewPage<SimpleControlSettings>
	{
	    public _Page_Views__CurrencyEditControl_cshtml()
	    {
        }
        protected System.Web.HttpApplication ApplicationInstance
	    {
	        get
	        {
	            return this.Context.ApplicationInstance;
	        }
	    }
        public override void Execute()
        {
			
			if (Model.AttributeDescription == null)
			{
				return;
			}

			var culture = Session["Culture"] as CultureInfo;

			AttributeDescription2 attributeDescription = Model.Hidden ? new AttributeDescription2() : Model.AttributeDescription2;
			string currencySymbol = culture.NumberFormat.CurrencySymbol;
			if (!string.IsNullOrEmpty(attributeDescription.CurrencySymbol))
			{
				currencySymbol = attributeDescription.CurrencySymbol;
			}

WriteLiteral("\t");

WriteLiteral("<div class=\"CurrencyEditControl\" style=\"width: 100%;\">\n");

			var maxValue = attributeDescription.Maximum.HasValue ? attributeDescription.Maximum.Value.ToString(CultureInfo.InvariantCulture.NumberFormat) : decimal.MaxValue.ToString(CultureInfo.InvariantCulture.NumberFormat);
			var minValue = attributeDescription.Minimum.HasValue ? attributeDescription.Minimum.Value.ToString(CultureInfo.InvariantCulture.NumberFormat) : decimal.MinValue.ToString(CultureInfo.InvariantCulture.NumberFormat);

			var editorControl = Model.EditorControlID;
			var hiddenControl = editorControl + "_Hidden";
			var hiddenName = editorControl + "_HiddenName";
			var value = Model.Property is decimal ? ((decimal)Model.Property).ToString(CultureInfo.InvariantCulture.NumberFormat) : string.Empty;

		    Write(Html.Hidden(Model.PropertyName, value, new {id = hiddenControl}));

WriteLiteral("\t\t\t");

WriteLiteral("<div class=\"input-group\">");

WriteLiteral("\n\t\t\t\t");

WriteLiteral("<span class=\"input-group-addon\">");

				Write(currencySymbol);

WriteLiteral("</span>");

WriteLiteral("\n\t\t\t\t");

			    Write(Html.TextBox(hiddenName, value,
					new
					{
						@class = "JalmeZoCurrency form-control input-sm", id = editorControl,
						type = "number",
						decimalSeparator = CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator,
						numberOfDecimalDigits = culture.NumberFormat.CurrencyDecimalDigits,
						hiddenControlID = hiddenControl,
						minValue = minValue,
						maxValue = maxValue
					}));

WriteLiteral("\n\t\t\t</div>");

WriteLiteral("\r\n");


WriteLiteral("\t\t\t");

WriteLiteral("<script type=\"text/javascript\">");

WriteLiteral("\r\n\t\t\t\t$(function () {");

WriteLiteral("\r\n\t\t\t\t\tvar value = $(\'#");

Write(hiddenControl);

WriteLiteral("\').val();\r\n\r\n\t\t\t\t\tvar $textBox = $(\"#");

Write(editorControl);

WriteLiteral("\");");

WriteLiteral("\r\n\t\t\t\t\t$textBox.val(value);");

WriteLiteral("\r\n\t\t\t\t\t$textBox.data(\'jalmeZoType\', \'ptCurrency\');");

WriteLiteral("\r\n\t\t\t\t\t$textBox.css(\"width\", \"100%\").each(function () { this.style.setProperty(\"text-align\", \"left\", \"important\"); this.style.setProperty(\"" +
"margin-right\", \"0px\", \"important\"); });");

WriteLiteral("\r\n");

WriteLiteral("\r\n\t\t\t\t\t$(\"#");

Write(editorControl);

WriteLiteral("\").keyup(function (event) {");

WriteLiteral("\r\n\t\t\t\t\t\tfillHiddenVal($textBox);");

WriteLiteral("\r\n\t\t\t\t\t});");

WriteLiteral("\r\n");

WriteLiteral("\r\n\t\t\t\t\tdisableScrollOnNonFocusedInput($textBox);");

WriteLiteral("\r\n");

WriteLiteral("\r\n\t\t\t\t\treplaceNumericValue($textBox);");

WriteLiteral("\r\n\r\n\t\t\t\t\tneedToDisableControlAtStartUp(\'");

Write(Model.EditorControlID);

WriteLiteral("\', \'");

Write(Model.IsDisabled);

WriteLiteral("\');");

WriteLiteral("\r\n\t\t\t\t});");

WriteLiteral("\n\t\t\t</script>");

WriteLiteral("\n");


WriteLiteral("\t</div>");

WriteLiteral("\n");


WriteLiteral("\t");

WriteLiteral("<style type=\"text/css\">");

WriteLiteral("\n\t\tdiv.popover.fade.right.in\n\t\t{\n\t\t\ttop: 0 !important;\n\t\t\tleft: 120px!important;" +
"\n\t\t}\n\t");

WriteLiteral("</style>");

WriteLiteral("\n");

        }
    }
}

#pragma warning restore 1591
