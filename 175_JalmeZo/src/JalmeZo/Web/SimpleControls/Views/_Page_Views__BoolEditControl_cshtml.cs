namespace JalmeZo.Web.SimpleControls.Views
{
    #pragma warning disable 1591 // don't want to document these classes.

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

    [System.Web.WebPages.PageVirtualPath("~/Views/_BoolEditControl.cshtml")]
    [System.CodeDom.Compiler.GeneratedCode("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views__BoolEditControl_cshtml : System.Web.Mvc.WebViewPage<SimpleControlSettings>
	{
	    public _Page_Views__BoolEditControl_cshtml()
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

			var value = false;
			if (Model.Property is bool)
			{
				value = (bool)Model.Property;
			}

WriteLiteral("\n");

WriteLiteral("<div class=\"BoolEditControl\" style=\"width: 100%; ");

	Write(Model.Hidden ? "display:none;" : string.Empty);

WriteLiteral("\">");

WriteLiteral("\n\t");

	    Write(Html.CheckBox(Model.PropertyName, value, new { id = Model.EditorControlID }));

WriteLiteral("\n</div>");

WriteLiteral("\n");

WriteLiteral("\n");

WriteLiteral("<script type=\"text/javascript\">");

WriteLiteral("\r\n\t$(function () {");

WriteLiteral("\r\n\t\tneedToDisableControlAtStartUp(\'");

	Write(Model.EditorControlID);

WriteLiteral("\', \'");

	Write(Model.IsDisabled);

WriteLiteral("\');");

WriteLiteral("\r\n\t});");

WriteLiteral("\n</script>");

        }
    }
}

#pragma warning restore 1591
