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
	using System.Web.Mvc.Html;
	using Dravodor.JalmeZo.ObjectModel.Data;
	using JalmeZo.Web.SimpleControls.Model;
    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using System.Web;

    [System.CodeDom.Compiler.GeneratedCode("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPath("~/Views/_DateTimeEditControl.cshtml")]
    public class _Page_Views__DateTimeEditControl_cshtml : System.Web.Mvc.WebViewPage<SimpleControlSettings>
	{
	    private const int FormatNotSet = -1;
	    private const int FormatDate = 1001;
	    private const int FormatTime = 1003;
	    private const int FormatDateTime = 1004;
	    private const int FormatExtendedDate = 1011;
	    private const int FormatExtendedTime = 1013;
	    private const int FormatExtendedDateTime = 1014;

	    public _Page_Views__DateTimeEditControl_cshtml()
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
			
			var culture = Session["Culture"] as CultureInfo;
			var is24Hours = culture.Is24HourTime();

WriteLiteral("\t");

			int format = Model.Format;
		
WriteLiteral("<div class=\"DateTimeEditControl\" style=\"width: 100%;\">\n");

			switch (format)
			{
				case FormatNotSet:
				case FormatDateTime:
				case FormatExtendedDateTime:
				{

				    Write(Html.TextBox(Model.PropertyName,
							Model.Property,
							new { @class = "JalmeZoDateTime form-control input-sm",  id = Model.EditorControlID, style="width: 100%;" }));

WriteLiteral("\t\t\t\t\t\t<script type=\"text/javascript\">");

WriteLiteral("\n\t\t\t\t\t\t\t$(function () {");

WriteLiteral("\r\n\t\t\t\t\t\t\t\t$(\'.JalmeZoDateTime\').datetimepicker({");

WriteLiteral("\r\n\t\t\t\t\t\t\t\t\tdateFormat: \'");

				Write(Html.ConvertDateFormat(culture.DateTimeFormat.ShortDatePattern));

WriteLiteral("\',\n\t\t\t\t\t\t\t\t\tduration: \'\',\n\t\t\t\t\t\t\t\t\tshowTime: true,\n\t\t\t\t\t\t\t\t\tconstrainInput: false,\n\t\t\t\t" +
"\t\t\t\t\tstepMinutes: 1,\r\n\t\t\t\t\t\t\t\t\tstepHours: 1,");

WriteLiteral("\r\n\t\t\t\t\t\t\t\t\ttimeFormat: \'");

				Write(culture.DateTimeFormat.LongTimePattern);

WriteLiteral("\',\n\t\t\t\t\t\t\t\t\t//timeFormat: \'");

				Write(Html.ConvertDateFormat(culture.DateTimeFormat.LongTimePattern));

WriteLiteral("\',\n\t\t\t\t\t\t\t\t\taltTimeField: \'\',\n\t\t\t\t\t\t\t\t\tshowSecond: true\n\t\t\t\t\t\t\t\t" +
"\t//,ampm: ");

				Write(( !is24Hours).ToString().ToLower());

WriteLiteral("\n\t\t\t\t\t\t\t\t});\n\n\t\t\t\t\t\t\t\tneedToDisableControlAtStartUp(\'");

				Write(Model.EditorControlID);

WriteLiteral("\', \'");

				Write(Model.IsDisabled);

WriteLiteral("\');\r\n\t\t\t\t\t\t\t});");

WriteLiteral("\n\t\t\t\t\t\t</script> \n");


					break;
				}
				case FormatDate:
				case FormatExtendedDate:
				{
					var value = string.Empty;
					if (Model.Property is DateTime)
					{
						var dateTime = (DateTime)Model.Property;
						value = dateTime.ToShortDateString();
					}

				    Write(Html.TextBox(Model.PropertyName,
						value,
						new { @class="JalmeZoDate form-control input-sm",  id = Model.EditorControlID, style="width: 100%;" }));

WriteLiteral("\t\t\t\t\t\t<script type=\"text/javascript\">");

WriteLiteral("\n\t\t\t\t\t\t\t$(function () {");

WriteLiteral("\r\n\t\t\t\t\t\t\t\t$(\'.JalmeZoDate\').datepicker({");

WriteLiteral("\r\n\t\t\t\t\t\t\t\t\tdateFormat: \'");

				Write(Html.ConvertDateFormat(culture.DateTimeFormat.ShortDatePattern));

WriteLiteral("\',\n\t\t\t\t\t\t\t\t\tduration: \'\',\n\t\t\t\t\t\t\t\t\tshowTime: false,\n\t\t\t\t\t\t\t\t\tcon" +
"strainInput: false\n\t\t\t\t\t\t\t\t});");

WriteLiteral("\r\n\r\n\t\t\t\t\t\t\t\tneedToDisableControlAtStartUp(\'");

				Write(Model.EditorControlID);

WriteLiteral("\', \'");

				Write(Model.IsDisabled);

WriteLiteral("\');");

WriteLiteral("\n\t\t\t\t\t\t\t});");

WriteLiteral("\n\t\t\t\t\t\t</script>");

WriteLiteral("\n");


					break;
				}
				case FormatTime:
				case FormatExtendedTime:
				{
					var value = string.Empty;
					if (Model.Property is DateTime)
					{
						value = ((DateTime)Model.Property).ToLongTimeString();
					}

				    Write(Html.TextBox(Model.PropertyName,
						value,
						new { @class="JalmeZoTime form-control input-sm", id = Model.EditorControlID, style="width: 100%;" }));

WriteLiteral("\t\t\t\t\t\t<script type=\"text/javascript\">");

WriteLiteral("\n\t\t\t\t\t\t\t$(function () {\n\t\t\t\t\t\t\t\t$(\'.JalmeZoTime\').timepicker({\n\t\t\t\t\t" +
"\t\t\t\tshowDate:false,\n\t\t\t\t\t\t\t\t\tduration: \'\',\n\t\t\t\t\t\t\t\t\tshowTime: true" +
",\n\t\t\t\t\t\t\t\t\tconstrainInput: false,\n\t\t\t\t\t\t\t\t\tstepMinutes: 1,\n\t\t\t\t\t\t" +
"\t\t\t\tstepHours: 1,\n\t\t\t\t\t\t\t\t\ttimeFormat: \'");

				Write(culture.DateTimeFormat.LongTimePattern);

WriteLiteral("\',\n\t\t\t\t\t\t\t\t\t//timeFormat: \'");

				Write(Html.ConvertDateFormat(culture.DateTimeFormat.LongTimePattern));

WriteLiteral("\',\n\t\t\t\t\t\t\t\t\taltTimeField: \'\',\n\t\t\t\t\t\t\t\t\tshowSecond: true,\n\t\t\t\t\t\t\t\t\t//ampm: ");

				Write(( !is24Hours).ToString().ToLower());

WriteLiteral("\n\t\t\t\t\t\t\t\t});\n\t\t\t\t\t\t\t\t\n\t\t\t\t\t\t\t\tneedToDisableControlAtStartUp(\'");

				Write(Model.EditorControlID);

WriteLiteral("\', \'");

				Write(Model.IsDisabled);

WriteLiteral("\');\n\t\t\t\t\t\t\t});");

WriteLiteral("\n\t\t\t\t\t\t</script> ");

WriteLiteral("\n");


					break;
				}
			}

WriteLiteral("\t</div>\n");

        }
    }
}

#pragma warning restore 1591
