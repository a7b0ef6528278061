#pragma warning disable 1591

namespace JalmeZo.Web.Mail.Views.OutboundMessage.Buttons
{
    using System.Web.Mvc.Html;
    using JalmeZo.Web.Extenders;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("MvcRazorClassGenerator", "1.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/OutboundMessage/Buttons/_SendButton.cshtml")]
    public class _Page_Views_OutboundMessage_Buttons__SendButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public _Page_Views_OutboundMessage_Buttons__SendButton_cshtml()
        {
        }
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return ((System.Web.WebPages.WebPageExecutingBase)this).Context.ApplicationInstance;
            }
        }
        public override void Execute()
        {



            #line 1 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
 
    if (Model.EditMode == JalmeZo.Web.Models.EditMode.Read)
    {
        return;
    }
    
    string hashCode = JalmeZo.Web.Helpers.HashCodeHelper.GetStringHashCode(Model.ObjectOID);

    string toRecipientsEditorId = hashCode + "ToAddresses-editor";
    string ccRecipientsEditorId = hashCode + "CopyAddresses-editor";
    string bccRecipientsEditorId = hashCode + "BCopyAddresses-editor";

    string sendButtonId = "send-button";
    string sendAfterSaveID = "sendAfterSave-hidden";

            
            #line default
            #line hidden
WriteLiteral("\n<div class=\"alert alert-danger error_address_div\">\n\t<strong>");


            
            #line 16 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
      Write(Resource.AddressEmptyError);

            
            #line default
            #line hidden
WriteLiteral("</strong>\n</div>\n\n<div class=\"btn-container\" id=\"");


            
            #line 19 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                 Write(sendButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t<button id=\"");


            
            #line 20 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
         Write(sendButtonId);

            
            #line default
            #line hidden
WriteLiteral("\" class=\"btn btn-default\" type=\"button\" title=\"");


            
            #line 20 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                                                     Write(Resource.Send);

            
            #line default
            #line hidden
WriteLiteral("\">\r\n\t\t<img src=\"");


            
            #line 21 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
          Write(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.SubmitedMail.png"));

            
            #line default
            #line hidden
WriteLiteral("\" alt=\"");


            
            #line 21 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                                                                                                Write(Resource.Send);

            
            #line default
            #line hidden
WriteLiteral("\" /> &nbsp;\r\n\t\t");


            
            #line 22 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
   Write(Resource.Send);

            
            #line default
            #line hidden
WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n");


            
            #line 24 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.OutboundMessage.OutboundMessageDocumentCardPartialFormInfo.FormUniqueName, "SendAfterSave"), System.Convert.ToBoolean(Model.GetPartialPropertyBoolValue(JalmeZo.Web.Mail.Models.OutboundMessage.OutboundMessageDocumentCardPartialFormInfo.FormUniqueName, "SendAfterSave")).ToString(System.Globalization.CultureInfo.InvariantCulture).ToLower(), new { id = sendAfterSaveID }));

            
            #line default
            #line hidden
WriteLiteral("\r\n<script type=\"text/javascript\">\r\n\r\n\tif ($(\'#");


            
            #line 29 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
      Write(sendAfterSaveID);

            
            #line default
            #line hidden
WriteLiteral("\').val() === \'true\') {\r\n\t\twindow.close();\r\n\t}\r\n\r\n\tfunction _hideAddressError() {\r\n\t\t$(\'.error_address_div\').hide();\r\n\t}\r\n\r\n\t$(function () {\r\n\r\n\t\t_hideAddressError();\r\n\r\n\t\t$(\"#");


            
            #line 40 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
         Write(sendButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");


            
            #line 40 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                                                                                          Write(sendButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");


            
            #line 41 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
         Write(sendButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").click(function (event) {\r\n\t\t\tevent.preventDefault();\r\n\r\n\t\t\tvar resultString = \'\';\r\n\t\t\t$(\'.recipientContainerEditorCell input.input-editor\').each(function () {\r\n\t\t\t\tresultString = resultString + $(this).val();\r\n\t\t\t});\r\n\r\n\t\t\tif ($(\'#ToAddresses\').val() == \'\' && $(\'#CopyAddresses\').val() == \'\' && $(\'#BCopyAddresses\').val() == \'\' && $.trim(resultString) == \'\') {\r\n\t\t\t\t$(\'.error_address_div\').insertBefore(\'.toolbar-top\');\r\n\t\t\t\t$(\'.error_address_div\').show();\r\n\r\n\t\t\t\tadviseOnKeyEventsForHideError();\r\n\t\t\t\treturn;\r\n\t\t\t}\r\n\r\n\t\t\tresolveAllNames(function (resolveResult) {\r\n\t\t\t\tif (resolveResult) {\r\n\t\t\t\t\tsaveAndSend();\r\n\t\t\t\t}\r\n\t\t\t\telse {\r\n\t\t\t\t\tif ($(\'#ToAddresses\').val() == \'\' && $(\'#CopyAddresses\').val() == \'\' && $(\'#BCopyAddresses\').val() == \'\') {\r\n\t\t\t\t\t\t$(\'.error_address_div\').insertBefore(\'.toolbar-top\');\r\n\t\t\t\t\t\t$(\'.error_address_div\').show();\r\n\r\n\t\t\t\t\t\tadviseOnKeyEventsForHideError();\r\n\t\t\t\t\t\treturn;\r\n\t\t\t\t\t}\r\n\t\t\t\t}\r\n\t\t\t});\r\n\t\t});\r\n\r\n\t});\r\n\r\n\tfunction adviseOnKeyEventsForHideError() {\r\n\t\t$(\'#");


            
            #line 81 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
   Write(toRecipientsEditorId);

            
            #line default
            #line hidden
WriteLiteral("\').change(function () {\r\n\t\t\t_hideAddressError();\r\n\t\t});\r\n\r\n\t\t$(\'#");


            
            #line 85 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
   Write(toRecipientsEditorId);

            
            #line default
            #line hidden
WriteLiteral("\').keydown(function () {\r\n\t\t\t_hideAddressError();\r\n\t\t});\r\n\r\n\t\t$(\'#");


            
            #line 89 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
   Write(ccRecipientsEditorId);

            
            #line default
            #line hidden
WriteLiteral("\').change(function () {\r\n\t\t\t_hideAddressError();\r\n\t\t});\r\n\r\n\t\t$(\'#");


            
            #line 93 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
   Write(ccRecipientsEditorId);

            
            #line default
            #line hidden
WriteLiteral("\').keydown(function () {\r\n\t\t\t_hideAddressError();\r\n\t\t});\r\n\r\n\t\t$(\'#");


            
            #line 97 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
   Write(bccRecipientsEditorId);

            
            #line default
            #line hidden
WriteLiteral("\').change(function () {\r\n\t\t\t_hideAddressError();\r\n\t\t});\r\n\r\n\t\t$(\'#");


            
            #line 101 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
   Write(bccRecipientsEditorId);

            
            #line default
            #line hidden
WriteLiteral("\').keydown(function () {\r\n\t\t\t_hideAddressError();\r\n\t\t});\r\n\t}\r\n\r\n\tfunction saveAndSend() {\r\n\t\tsaveAndSend(false);\r\n\t}\r\n\r\n\tfunction saveAndSend(sendAnyWay) {\r\n\t\tif (sendAnyWay || $(\"input[name=\'Properties[PR_SUBJECT]\']\").val() != \'\') {\r\n\t\t\tprocessSend();\r\n\t\t}\r\n\t\telse {\r\n\t\t\tShowQuestionTwoButtons(\'");


            
            #line 113 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
               Write(Resource.SubjectEmptyCaption);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\t\'");


            
            #line 114 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
               Write(Resource.SubjectEmptyMessage);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\t\'");


            
            #line 115 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
               Write(Resource.Yes);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\t\'");


            
            #line 116 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
               Write(Resource.No);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\tfunction () { saveAndSend(true) }, function () { });\r\n\t\t}\r\n\t}\r\n\r\n\tfunction processSend() {\r\n\t\t$(\'#");


            
            #line 121 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
      Write(sendAfterSaveID);

            
            #line default
            #line hidden
WriteLiteral("\').val(\'true\');\r\n\t\t$(\'#");


            
            #line 122 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
      Write(sendButtonId);

            
            #line default
            #line hidden
WriteLiteral("\').parents(\'.toolbar-top\').find(\'.saveButton\').trigger(\'click\');\r\n\t}\r\n\r\n</script>\r\n<style type=\"text/css\">\r\n\t.error_address_div {\r\n\t\tdisplay: none;\r\n\t}\r\n</style>\r\n");


        }
    }
}
#pragma warning restore 1591
