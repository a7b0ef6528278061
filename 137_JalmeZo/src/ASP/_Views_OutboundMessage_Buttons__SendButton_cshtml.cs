namespace ASP {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Mvc.Async;

    using JalmeZo.Web.Extenders;
    using JalmeZo.Web.Helpers;
    using JalmeZo.Web.Mail.Models;
    using JalmeZo.Web.Mail.Views.OutboundMessage.Buttons;
    using JalmeZo.Web.Models;
    using JalmeZo.Web.Mail.Models.OutboundMessage;


    [GeneratedCode("RazorGenerator", "2.0.0.0")]
    [PageVirtualPathAttribute("~/Views/OutboundMessage/Buttons/_SendButton.cshtml")]
    public class _Views_OutboundMessage_Buttons__SendButton_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel> {
        public _Views_OutboundMessage_Buttons__SendButton_cshtml() {
        }
        public override void Execute() {
            if (((JalmeZo.Web.Models.PartialFormModel)(this.Model)).EditMode == JalmeZo.Web.Models.EditMode.ViewOnly) {
                return;
            }

            string objectOIDStringHasCode = HashCodeHelper.GetStringHashCode(((JalmeZo.Web.Models.ObjectModel)(this.Model)).ObjectOID);

            string addressid = objectOIDStringHasCode + "ToAddresses-editor";
            string cAddressid = objectOIDStringHasCode + "CopyAddresses-editor";
            string bcAddressid = objectOIDStringHasCode + "BCopyAddresses-editor";

            string sendButtonId = "send-button";
            string sendAfterSaveHXId = "sendAfterSave-hidden";

WriteLiteral("\n\n<div class=\"alert alert-danger error_address_div\">\n\t<strong>");

Write(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.AddressEmptyError);

WriteLiteral("</strong>\n</div>\n\n<div class=\"btn-container\"");

WriteAttribute("id", Tuple.Create(" id=\"", 779), Tuple.Create("\"", 814)
            
            #line 24 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
, Tuple.Create(Tuple.Create("", 784), Tuple.Create<System.Object, System.Int32>(sendButtonId + "-group"
            
            #line default
            #line hidden
, 784), false)
);

WriteLiteral(">\r\n\t<button");

WriteAttribute("id", Tuple.Create(" id=\"", 826), Tuple.Create("\"", 848)
            
            #line 25 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
, Tuple.Create(Tuple.Create("", 831), Tuple.Create<System.Object, System.Int32>(sendButtonId
            
            #line default
            #line hidden
, 831), false)
);

WriteLiteral(" class=\"btn btn-default\" type=\"button\"");

WriteAttribute("title", Tuple.Create(" title=\"", 887), Tuple.Create("\"", 956)
            
            #line 25 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
, Tuple.Create(Tuple.Create("", 895), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.Send
            
            #line default
            #line hidden
, 895), false)
);

WriteLiteral(">\r\n\t\t<img");

WriteAttribute("src", Tuple.Create(" src=\"", 966), Tuple.Create("\"", 1056)
, Tuple.Create(Tuple.Create("", 972), Tuple.Create<System.Object, System.Int32>(Url.Content("~/Content/Temp/JalmeZo.Web.Mail.Content.images.SubmitedMail.png")
, 972), false)
);

WriteAttribute("alt", Tuple.Create(" alt=\"", 1057), Tuple.Create("\"", 1124)
            
            #line 26 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
, Tuple.Create(Tuple.Create("", 1063), Tuple.Create<System.Object, System.Int32>(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.Send
            
            #line default
            #line hidden
, 1063), false)
);

WriteLiteral(@" /> &nbsp;
		");

Write(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.Send);

WriteLiteral("\r\n\t</button>\r\n</div>\r\n\r\n");

            
            #line 29 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(Html.Hidden(string.Format("PartialProperties[{0}][{1}]", JalmeZo.Web.Mail.Models.OutboundMessage.OutboundMessageDocumentCardPartialFormInfo.FormUniqueName, "SendAfterSave")
    , JalmeZo.Web.Extenders.PartialFormModelExtender.GetPartialPropertyBoolValue(Model, JalmeZo.Web.Mail.Models.OutboundMessage.OutboundMessageDocumentCardPartialFormInfo.FormUniqueName, "SendAfterSave").GetValueOrDefault().ToString(CultureInfo.InvariantCulture).ToLower(),new {id = sendAfterSaveHXId}));

            
            #line default
            #line hidden
WriteLiteral(@"
<script type=""text/javascript"">

	if ($('#");

            
            #line 34 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(sendAfterSaveHXId);

            
            #line default
            #line hidden
WriteLiteral(@"').val() === 'true') {
		window.close();
	}

	function _hideAddressError() {
		$('.error_address_div').hide();
	}

	$(function () {

		_hideAddressError();

		$(""#");

            
            #line 45 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(sendButtonId);

            
            #line default
            #line hidden
WriteLiteral("\").tooltip({ placement: \'bottom\', container: \'#");

            
            #line 45 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                              Write(sendButtonId + "-group");

            
            #line default
            #line hidden
WriteLiteral("\' });\r\n\t\t$(\"#");

            
            #line 46 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(sendButtonId);

            
            #line default
            #line hidden
WriteLiteral(@""").click(function (event) {
			event.preventDefault();

			var resultString = '';
			$('.recipientContainerEditorCell input.input-editor').each(function () {
				resultString = resultString + $(this).val();
			});

			if ($('#ToAddresses').val() == '' && $('#CopyAddresses').val() == '' && $('#BCopyAddresses').val() == '' && $.trim(resultString) == '') {
				$('.error_address_div').insertBefore('.toolbar-top');
				$('.error_address_div').show();

				adviseOnKeyEventsForHideError();
				return;
			}

			resolveAllNames(function (resolveResult) {
				if (resolveResult) {
					saveAndSend();
				}
				else {
					if ($('#ToAddresses').val() == '' && $('#CopyAddresses').val() == '' && $('#BCopyAddresses').val() == '') {
						$('.error_address_div').insertBefore('.toolbar-top');
						$('.error_address_div').show();

						adviseOnKeyEventsForHideError();
						return;
					}
				}
			});
		});

	});

	function adviseOnKeyEventsForHideError() {
		$('#");

            
            #line 79 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(addressid);

            
            #line default
            #line hidden
WriteLiteral(@"').change(function () {
			_hideAddressError();
		});

		$('#");

            
            #line 83 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(addressid);

            
            #line default
            #line hidden
WriteLiteral(@"').keydown(function () {
			_hideAddressError();
		});

		$('#");

            
            #line 87 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(cAddressid);

            
            #line default
            #line hidden
WriteLiteral(@"').change(function () {
			_hideAddressError();
		});

		$('#");

            
            #line 91 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(cAddressid);

            
            #line default
            #line hidden
WriteLiteral(@"').keydown(function () {
			_hideAddressError();
		});

		$('#");

            
            #line 95 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(bcAddressid);

            
            #line default
            #line hidden
WriteLiteral(@"').change(function () {
			_hideAddressError();
		});

		$('#");

            
            #line 99 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(bcAddressid);

            
            #line default
            #line hidden
WriteLiteral(@"').keydown(function () {
			_hideAddressError();
		});
	}

	function saveAndSend() {
		saveAndSend(false);
	}

	function saveAndSend(sendAnyWay) {
		if (sendAnyWay || $(""input[name='Properties[PR_SUBJECT]']"").val() != '') {
			processSend();
		}
		else {
			ShowQuestionTwoButtons('");

            
            #line 113 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                              Write(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.SubjectEmptyCaption);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\t\'");

            
            #line 114 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                             Write(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.SubjectEmptyMessage);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\t\'");

            
            #line 115 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                             Write(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.Yes);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\t\'");

            
            #line 116 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
                             Write(JalmeZo.Web.Mail.Views.OutboundMessage.Buttons.Resource.No);

            
            #line default
            #line hidden
WriteLiteral("\',\r\n\t\t\t\t\t\t\t\t\tfunction () { saveAndSend(true) }, function () { });\r\n\t\t}\r\n\t}\r\n\r\n\tfunct" +
"ion processSend() {\r\n\t\t$(\'#");

            
            #line 120 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(sendAfterSaveHXId);

            
            #line default
            #line hidden
WriteLiteral("\').val(\'true\');\r\n\t\t$(\'#");

            
            #line 121 "..\..\Views\OutboundMessage\Buttons\_SendButton.cshtml"
Write(sendButtonId);

            
            #line default
            #line hidden
WriteLiteral("\').parents(\'.toolbar-top\').find(\'.saveButton\').trigger(\'click\');\r\n\t}\r\n\r\n</script>\r\n" +
"<style type=\"text/css\">\r\n\t.error_address_div {\r\n\t\tdisplay: none;\r\n\t}\r\n</style>\r\n");

        }
    }
}
#pragma warning restore 1591
