#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using JalmeZo.Web.SimpleControls.Model;
    
    #line 1 "..\..\Views\_NumberEditControl.cshtml"
    using System.Globalization;
    
    #line default
    #line hidden
    using Dravodor.JalmeZo.ObjectModel.Data;
    
    #line 2 "..\..\Views\_NumberEditControl.cshtml"
    
    #line default
    #line hidden
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_NumberEditControl.cshtml")]
    public class _Views__NumberEditControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.SimpleControls.Model.SimpleControlSettings>
    {
        public System.Web.WebPages.HelperResult _CreateNumberControl(string value, string minValue, string maxValue, string className, string jalmeZoType, int numberOfDecimalPlaces)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                            var CultureInfo = System.Globalization.CultureInfo.InvariantCulture;
							
							var editorControlID = Model.EditorControlID;

							var singleStepValue = 1.0;
							if (numberOfDecimalPlaces > 0)
							{
								singleStepValue = 1.0 / Math.Pow(10.0, numberOfDecimalPlaces);									
							}

							var description = new
							{
								cssClass = className + " form-control input-sm",
								id = editorControlID,
								type = "number",
								decimalSeparator = CultureInfo.NumberFormat.NumberDecimalSeparator,
								numberOfDecimalPlaces = numberOfDecimalPlaces,
								minimalValue = minValue,
								maxValue = maxValue,
								singleStepValue = singleStepValue
							};

							WriteTo(__razor_helper_writer, Html.TextBox(Model.PropertyName, value, description));
WriteLiteralTo(__razor_helper_writer, "\t<script");

WriteLiteralTo(__razor_helper_writer, " type=\"text/javascript\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n\t\t$(function () {\r\n\t\t\tvar $textBox = $(\"#");

WriteTo(__razor_helper_writer, editorControlID);

WriteLiteralTo(__razor_helper_writer, "\");\r\n\t\t\t$textBox.data('jalmeZoType', '");

WriteTo(__razor_helper_writer, jalmeZoType);

WriteLiteralTo(__razor_helper_writer, "');\r\n\t\t\t$(\"#");

WriteTo(__razor_helper_writer, editorControlID);

WriteLiteralTo(__razor_helper_writer, "\").css(\"width\", \"100%\").each(function () { this.style.setProperty(\"text-align\", \"left\", \"important\"); this.style.setProperty(\"margin-right\", \"0" +
"px\", \"important\"); });\r\n\r\n\t\t\tdisableScrollOnNonFocusedInput($textBox);\r\n\r\n\t\t\trepla" +
"ceNumericValue($textBox);\r\n\r\n\t\t\tneedToDisableControlAtStartUp(\'");

WriteTo(__razor_helper_writer, Model.EditorControlID);

WriteLiteralTo(__razor_helper_writer, "\', \'");

WriteTo(__razor_helper_writer, Model.IsDisabled);

WriteLiteralTo(__razor_helper_writer, "\');\r\n\t\t});\n\t</script>\n");
            });

        }
        
        public _Views__NumberEditControl_cshtml()
        {
        }
        public override void Execute()
        {
            
            #line 4 "..\..\Views\_NumberEditControl.cshtml"
  
				if (Model.AttributeDescription == null)
				{
					return;
				}

            
            #line default
            #line hidden
WriteLiteral("\n");

            
            #line 13 "..\..\Views\_NumberEditControl.cshtml"
   
		var CultureInfo = System.Globalization.CultureInfo.InvariantCulture;

		var attributeDescription2 = Model.Hidden ? new AttributeDescription2() : Model.AttributeDescription2;
		
		int numberOfDecimalPlaces = 0;		
		if (attributeDescription2.NumberOfDecimalPlaces.HasValue && attributeDescription2.NumberOfDecimalPlaces.Value != -1)
		{
			numberOfDecimalPlaces = attributeDescription2.NumberOfDecimalPlaces.Value;
		}
		
            
            #line default
            #line hidden
WriteLiteral("\t<div");

WriteLiteral(" class=\"NumberEditControl\"");

WriteAttribute("style", Tuple.Create(" style=\"", 1859), Tuple.Create("\"", 1928)
            
            #line 25 "..\..\Views\_NumberEditControl.cshtml"
                                             , Tuple.Create(Tuple.Create("", 1867), Tuple.Create<System.Object, System.Int32>("width:", 1867), true)
, Tuple.Create(Tuple.Create(" ", 1873), Tuple.Create<System.Object, System.Int32>("100%;", 1874), true)
            
            #line 25 "..\..\Views\_NumberEditControl.cshtml"
  , Tuple.Create(Tuple.Create(" ", 1879), Tuple.Create(
#line 25 "..\..\Views\_NumberEditControl.cshtml"
               Model.Hidden ? "display:none;" : string.Empty

#line default
#line hidden
            , 1880), false)
);

WriteLiteral(">\n");

            
            #line 26 "..\..\Views\_NumberEditControl.cshtml"
   
		switch (Model.AttributeDescription.Tag.Type)
		{
			case DS.ptI2.ConstVal:				
		
            
            #line default
            #line hidden
            
            #line 38 "..\..\Views\_NumberEditControl.cshtml"
           Write(_CreateNumberControl(
							Model.Property is short ? ((short)Model.Property).ToString(CultureInfo) : string.Empty,
							attributeDescription2.Minimum == null ? Int16.MinValue.ToString(CultureInfo) : attributeDescription2.Minimum.Value.ToString(CultureInfo),
							attributeDescription2.Maximum == null ? Int16.MaxValue.ToString(CultureInfo) : attributeDescription2.Maximum.Value.ToString(CultureInfo),
							"JalmeZoShort",
							"ptI2",
							numberOfDecimalPlaces
						));

            
            #line default
            #line hidden
            
            #line 48 "..\..\Views\_NumberEditControl.cshtml"
				break;
			case DS.ptI8.ConstVal:			
		
            
            #line default
            #line hidden
            
            #line 50 "..\..\Views\_NumberEditControl.cshtml"
           Write(_CreateNumberControl(
						Model.Property is long ? ((long)Model.Property).ToString(CultureInfo) : string.Empty,
						(attributeDescription2.Minimum ?? Int64.MinValue).ToString(CultureInfo),
						(attributeDescription2.Maximum ?? Int64.MaxValue).ToString(CultureInfo),
						"JalmeZoLong",
						"ptI8",
						numberOfDecimalPlaces
						));

            
            #line default
            #line hidden
            
            #line 59 "..\..\Views\_NumberEditControl.cshtml"
				break;
			case DS.ptLong.ConstVal:				
		
            
            #line default
            #line hidden
            
            #line 61 "..\..\Views\_NumberEditControl.cshtml"
           Write(_CreateNumberControl(						
							Model.Property is int ? ((int)Model.Property).ToString(CultureInfo) : string.Empty,
							attributeDescription2.Minimum == null ? Int32.MinValue.ToString(CultureInfo) : attributeDescription2.Minimum.Value.ToString(CultureInfo),
							attributeDescription2.Maximum == null ? Int32.MaxValue.ToString(CultureInfo) : attributeDescription2.Maximum.Value.ToString(CultureInfo),
							"JalmeZoInt",
							"ptLong",
							numberOfDecimalPlaces
							));

            
            #line default
            #line hidden
            
            #line 70 "..\..\Views\_NumberEditControl.cshtml"
				break;
			case DS.ptDouble.ConstVal:				
		
            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\_NumberEditControl.cshtml"
           Write(_CreateNumberControl(
							Model.Property is double ? ((double)Model.Property).ToString(CultureInfo) : string.Empty,
						attributeDescription2.Minimum == null ? "-79228162514264337593543950335" : attributeDescription2.Minimum.Value.ToString(CultureInfo),
						attributeDescription2.Maximum == null ? "79228162514264337593543950335" : attributeDescription2.Maximum.Value.ToString(CultureInfo),
						"JalmeZoDouble",
						"ptDouble",
						numberOfDecimalPlaces
						));

            
            #line default
            #line hidden
            
            #line 80 "..\..\Views\_NumberEditControl.cshtml"
				break;
				case DS.ptR4.ConstVal:				
		
            
            #line default
            #line hidden
            
            #line 82 "..\..\Views\_NumberEditControl.cshtml"
           Write(_CreateNumberControl(
							Model.Property is float ? ((float)Model.Property).ToString(CultureInfo) : string.Empty,
						attributeDescription2.Minimum == null ? "-79228162514264337593543950335" : attributeDescription2.Minimum.Value.ToString(CultureInfo),
						attributeDescription2.Maximum == null ? "79228162514264337593543950335" : attributeDescription2.Maximum.Value.ToString(CultureInfo),
						"JalmeZoFloat",
						"ptR4",
						numberOfDecimalPlaces
						));

            
            #line default
            #line hidden
            
            #line 90 "..\..\Views\_NumberEditControl.cshtml"
				break;
		}
	

            
            #line default
            #line hidden
WriteLiteral("\n\t</div>\n");

        }
    }
}
#pragma warning restore 1591
