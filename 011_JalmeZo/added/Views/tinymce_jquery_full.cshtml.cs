// Written for this build: the editor template "tinymce_jquery_full" that the HTML editors name (011 Views/_MailBodyEditorControl, the
// message's body; 137 Views/Signature/_SignatureControl, the signature's text) and no part held: the field's text box, which the
// module's script (initHtmlEditor) makes a TinyMCE editor; its text is the field's value, posted under the field's name.
namespace ASP
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/EditorTemplates/tinymce_jquery_full.cshtml")]
    public class _Views_Shared_EditorTemplates_tinymce_jquery_full_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        public override void Execute()
        {
            Write(Html.TextArea("", System.Convert.ToString(ViewData.TemplateInfo.FormattedModelValue), new { @class = "form-control html-editor" }));
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\t$(function () { initHtmlEditor('");
            Write(ViewData.TemplateInfo.GetFullHtmlFieldId(""));
            WriteLiteral("'); });\r\n</script>\r\n");
        }
    }
}
