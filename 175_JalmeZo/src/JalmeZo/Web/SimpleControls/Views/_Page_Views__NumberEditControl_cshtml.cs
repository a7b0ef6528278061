namespace JalmeZo.Web.SimpleControls.Views
{
    #pragma warning disable 1591 // don't want to document these classes.

	using System;
    using System.Globalization;
    using System.Net.Mail;
	using System.Web;
	using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
	using System.Web.WebPages;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using JalmeZo.Web.SimpleControls.Model;
    using JalmeZo.Web.Extenders;
    using System.Web;

    [System.CodeDom.Compiler.GeneratedCode("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPath("~/Views/_NumberEditControl.cshtml")]
    public class _Page_Views__NumberEditControl_cshtml : System.Web.Mvc.WebViewPage<SimpleControlSettings>
	{
	    public HelperResult _CreateNumberControl(string value, string minValue, string maxValue, string className, string jalmeZoType, int numberOfDecimalPlaces)
	    {
	        return new HelperResult(__razor_helper_writer => {
#pragma warning disable 0108

CultureInfo invariantCulutre = CultureInfo.InvariantCulture;
var editorControlId = Model.EditorControlID;

var step = 1.0;
if (numberOfDecimalPlaces > 0)
{
    step = 1.0 / Math.Pow(10, numberOfDecimalPlaces);
}

WriteTo(__razor_helper_writer, Html.TextBox(Model.PropertyName,
		value,
		new {	@class = className + " form-control input-sm", id = editorControlId,
				type = "number",
				decimalSeparator = invariantCulutre.NumberFormat.NumberDecimalSeparator,
				numberOfDecimalDigits = numberOfDecimalPlaces,
				minValue = minValue, maxValue = maxValue, step = step
		}));
WriteLiteralTo(__razor_helper_writer, "\t<script type=\"text/javascript\">\r\n\t\t$(function () {\r\n\t\t\tvar $textBox = $(\"#");

WriteTo(__razor_helper_writer, editorControlId);

WriteLiteralTo(__razor_helper_writer, "\");\r\n\t\t\t$textBox.data(\'jalmeZoType\', \'");

WriteTo(__razor_helper_writer, jalmeZoType);

WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t\t$(\"#");

WriteTo(__razor_helper_writer, editorControlId);

WriteLiteralTo(__razor_helper_writer, "\").css(\"text-align\", \"left !important\").css(\"width\", \"100%\").css(\"margin-right\", \"0px !important\");" +
"\r\n\r\n\t\t\tdisableScrollOnNonFocusedInput($textBox);\r\n\r\n\t\t\treplaceNumericValue($textBox);\r\n\r\n\t\t\tneedToDisableControlAtStartUp(\'");

WriteTo(__razor_helper_writer, Model.EditorControlID);

WriteLiteralTo(__razor_helper_writer, "\', \'");

WriteTo(__razor_helper_writer, Model.IsDisabled);

WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t});\n\t</script>\n");


#pragma warning restore 0108
	        });
	    }
	    public _Page_Views__NumberEditControl_cshtml()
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
WriteLiteral("\n");

			CultureInfo culture = CultureInfo.InvariantCulture;

			AttributeDescription2 attributeDescription = Model.Hidden ? new AttributeDescription2() : Model.AttributeDescription2;
			int numberOfDecimalPlaces = 0;
			if (attributeDescription.NumberOfDecimalPlaces.HasValue && attributeDescription.NumberOfDecimalPlaces.Value != -1)
			{
				numberOfDecimalPlaces = attributeDescription.NumberOfDecimalPlaces.Value;
			}

WriteLiteral("\t");

WriteLiteral("<div class=\"NumberEditControl\" style=\"width: 100%; ");

				Write(Model.Hidden ? "display:none;" : string.Empty);

WriteLiteral("\">\n");

			switch (Model.AttributeDescription.Tag.Type)
			{
				case DataType.ptI2:
				{

				    Write(_CreateNumberControl(Model.Property is Int16 ? ((Int16)Model.Property).ToString(culture) : string.Empty,
						(attributeDescription.Minimum.HasValue ? attributeDescription.Minimum.Value : Int16.MinValue).ToString(culture),
						(attributeDescription.Maximum.HasValue ? attributeDescription.Maximum.Value : Int16.MaxValue).ToString(culture),
						"JalmeZoShort", "ptI2", numberOfDecimalPlaces));

					break;
				}
				case DataType.ptI8:
				{

				    Write(_CreateNumberControl(Model.Property is Int64 ? ((Int64)Model.Property).ToString(culture) : string.Empty,
						(attributeDescription.Minimum.HasValue ? attributeDescription.Minimum.Value : Int64.MinValue).ToString(culture),
						(attributeDescription.Maximum.HasValue ? attributeDescription.Maximum.Value : Int64.MaxValue).ToString(culture),
						"JalmeZoLong", "ptI8", numberOfDecimalPlaces));

					break;
				}
				case DataType.ptLong:
				{

				    Write(_CreateNumberControl(Model.Property is Int32 ? ((Int32)Model.Property).ToString(culture) : string.Empty,
						(attributeDescription.Minimum.HasValue ? attributeDescription.Minimum.Value : Int32.MinValue).ToString(culture),
						(attributeDescription.Maximum.HasValue ? attributeDescription.Maximum.Value : Int32.MaxValue).ToString(culture),
						"JalmeZoInt", "ptLong", numberOfDecimalPlaces));

					break;
				}
				case DataType.ptDouble:
				{

				    Write(_CreateNumberControl(Model.Property is double ? ((double)Model.Property).ToString(culture) : string.Empty,
						attributeDescription.Minimum.HasValue ? attributeDescription.Minimum.Value.ToString(culture) : decimal.MinValue.ToString(culture),
						attributeDescription.Maximum.HasValue ? attributeDescription.Maximum.Value.ToString(culture) : decimal.MaxValue.ToString(culture),
						"JalmeZoDouble", "ptDouble", numberOfDecimalPlaces));

					break;
				}
				case DataType.ptR4:
				{

				    Write(_CreateNumberControl(Model.Property is float ? ((float)Model.Property).ToString(culture) : string.Empty,
						attributeDescription.Minimum.HasValue ? attributeDescription.Minimum.Value.ToString(culture) : decimal.MinValue.ToString(culture),
						attributeDescription.Maximum.HasValue ? attributeDescription.Maximum.Value.ToString(culture) : decimal.MaxValue.ToString(culture),
						"JalmeZoFloat", "ptR4", numberOfDecimalPlaces));

					break;
				}
			}

WriteLiteral("\t</div>");

WriteLiteral("\n");

        }
    }
}

#pragma warning restore 1591
