namespace JalmeZo.Web.EDMS.Views.DocumentSignature
{
	using System.Web;
	using System.Web.Helpers;
	using System.Web.Mvc;
	using System.Web.Mvc.Ajax;
	using System.Web.UI;
	using System.Web.WebPages;
	using JalmeZo.Web.DocumentCard;
	using JalmeZo.Web.DocumentCard.Helpers;
	using JalmeZo.Web.EDMS.Models.DocumentSignature;
	using JalmeZo.Web.Extenders;
	using JalmeZo.Web.Helpers;
	using JalmeZo.Web.Models;
	using JalmeZo.Web.SimpleControls;
	using JalmeZo.Web.SimpleControls.Helpers;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
	[System.Web.WebPages.PageVirtualPathAttribute("~/Views/DocumentSignature/_DocumentSignatureControl.cshtml")]
	public class _Page_Views_DocumentSignature__DocumentSignatureControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
	{
		
		public _Page_Views_DocumentSignature__DocumentSignatureControl_cshtml()
		{
		}
		protected System.Web.HttpApplication ApplicationInstance
		{
			get
			{
				return ((System.Web.WebPages.WebPageExecutingBase)(this)).Context.ApplicationInstance;
			}
		}
		public override void Execute()
		{

			
			#line 17 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
  
	var helper = new DocumentSignatureControlHelper(this.Model);

	var prefix = this.Model.Prefix;
	var buttonSaveIdName	= prefix + "button-save";

			
			#line default
			#line hidden
WriteLiteral("<div class=\"DocumentSignatureCard-table\">\n\t<div class=\"DocumentSignatureCard" +
"-row\">\r\n\t\t<div class=\"col-xs-12 col-sm-6 DocumentSignatureCard-InnerCell\">\n\t\t\t" +
"<div class=\"DocumentSignatureCard-cell-label\">\n\t\t\t\t<div class=\"DocumentSigna" +
"tureCard-cell-label2\">");

			
			#line 26 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
                                                       Write(Resources.AuthorText);

			
			#line default
			#line hidden
WriteLiteral("</div>\n\t\t\t</div>\n\t\t\t<div class=\"DocumentSignatureCard-cell-edit\">\n");

			
			#line 28 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
SimpleControlHelper.SimpleControl(Html, helper.AuthorFieldSettings);

			
			#line default
			#line hidden
WriteLiteral("\t\t\t</div>\n\t\t</div>\n\t\t<div class=\"col-xs-12 col-sm-6 DocumentSignatureCard-I" +
"nnerCell\">\n\t\t\t<div class=\"DocumentSignatureCard-cell-label\">\n\t\t\t\t<div class" +
"=\"DocumentSignatureCard-cell-label2\">");

			
			#line 33 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
                                                       Write(Resources.DataText);

			
			#line default
			#line hidden
WriteLiteral("</div>\n\t\t\t</div>\n\t\t\t<div class=\"DocumentSignatureCard-cell-edit\">\n");

			
			#line 35 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
SimpleControlHelper.SimpleControl(Html, helper.DataFieldSettings);

			
			#line default
			#line hidden
WriteLiteral("\t\t\t</div>\n\t\t</div>\n\t</div>\n</div>\n\n");

			
			#line 39 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
	if (!helper.UserIsInGroupSignatureOperators)
	{

			
			#line default
			#line hidden
WriteLiteral("\t<script type=\"text/javascript\">\r\n\t\t$(function () {\r\n\t\t\t$(\'#");

			
			#line 42 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
       Write(buttonSaveIdName);

			
			#line default
			#line hidden
WriteLiteral("\').hide();\r\n\t\t});\r\n\t</script>\r\n");

			
			#line 44 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
	}

			
			#line default
			#line hidden
WriteLiteral(@"
<script type=""text/javascript"">

	$.objectFormValueRequiredManager({
		ControlsIDs : [ 
			""");

			
			#line 50 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
Write(helper.AuthorFieldSettings.EditorControlID);

			
			#line default
			#line hidden
WriteLiteral("\",\r\n\t\t\t\"");

			
			#line 51 "..\..\Views\DocumentSignature\_DocumentSignatureControl.cshtml"
Write(helper.DataFieldSettings.EditorControlID);

			
			#line default
			#line hidden
WriteLiteral("\"\r\n\t\t]\r\n\t});\r\n\r\n</script>\r\n");
		}
	}
}
