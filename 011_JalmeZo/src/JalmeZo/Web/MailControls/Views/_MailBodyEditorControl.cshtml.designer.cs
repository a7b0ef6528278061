#pragma warning disable 1591

using JalmeZo.Web.Extenders;
using System.Web.Mvc.Html;

namespace JalmeZo.Web.MailControls.Views
{
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_MailBodyEditorControl.cshtml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    public class _Page_Views__MailBodyEditorControl_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views__MailBodyEditorControl_cshtml()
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
            
            #line 1 "..\..\MailControls\Views\_MailBodyEditorControl.cshtml"
  
	if(Model.EditMode == JalmeZo.Web.Models.EditMode.ViewOnly)
	{
		Html.RenderPartial("~/Plugin/JalmeZo.Web.MailControls.dll/JalmeZo.Web.MailControls.Views._MailBodyViewerControl.cshtml", Model);

		return;
	}

	bool isPlainText = false;
    bool? existedData = Model.GetPartialPropertyBoolValue(JalmeZo.Web.MailControls.Models.MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "IsPlainText");
	if (existedData != null && existedData.Value)
	{
		isPlainText = true;
	}

	ViewBag.CurrentObjectOID = Model.ObjectOID;

#line default
#line hidden
WriteLiteral("\n");

            
            #line 24 "..\..\MailControls\Views\_MailBodyEditorControl.cshtml"
Write(Html.Hidden(
            string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "IsPlainText"),
            isPlainText,
            new { @class = "IsPlainText" }
            ));

#line default
#line hidden
WriteLiteral("\n\n<div class=\"mail-content\">\n\t<div class=\"ObjectOIDText\" data-oid = \'");

            
            #line 29 "..\..\MailControls\Views\_MailBodyEditorControl.cshtml"
Write(Model.ObjectOID);

            
            #line default
#line hidden
WriteLiteral("\'></div>\n\n\t");

            
            #line 31 "..\..\MailControls\Views\_MailBodyEditorControl.cshtml"
Write(Html.Editor("ContentHTML", "tinymce_jquery_full",
        string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.MailControls.Models.MailBodyViewerPartialDocumentCardInfo.FormUniqueName, "Content")));

#line default
#line hidden
WriteLiteral("\n</div>");

        }
    }
}
#pragma warning restore 1591
