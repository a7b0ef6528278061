// Not in the first commit: DigitalSignatureDialogFormInfo.URL names this view and no file held it (an administrator's card of an
// object with digital signatures died rendering its toolbar). The card's script of the signatures: recheckDigitalSignatureTimer,
// which the check buttons call (DigitalSignatureController.ReCheckingDigitalSignature, then CheckingDigitalSignatureComplite until
// the check has completed, then the signatures' container reloads), and signDialogManager, whose signObject the Sign button
// (_DigitalSignatureBaseButton) and its other callers (074's route point toolbar, 152's document signatures) call. Written as
// 017's ediSignDialogManager is: its dialog looks for key media with the signature vendor's browser library (euscp.js,
// registered by the module as Content.lib.eu.euscp.js; a stand-in, stubs/euscp, finds none) and says so when there is none;
// with a key and its password it signs the data of DigitalSignature/GetSignData and writes it with SaveSignData.
namespace ASP
{
    using System;
    using System.Web.Mvc;

    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/DigitalSignature/Dialog/_DigitalSignatureDialogForm.cshtml")]
    public class _Views_DigitalSignature_Dialog__DigitalSignatureDialogForm_cshtml : System.Web.Mvc.WebViewPage<JalmeZo.Web.Models.PartialFormModel>
    {
        public override void Execute()
        {
            WriteLiteral(@"
<script type=""text/javascript"">

	var signDialogManager = window.signDialogManager || {
		_library: null,

		_loadLibrary: function (callback) {
			var manager = this;
			if (manager._library) {
				callback(manager._library);
				return;
			}
			$.ajax({ url: getBaseURL() + 'Content/Temp/JalmeZo.Web.DigitalSignature.Content.lib.eu.euscp.js', dataType: 'script', cache: true,
				success: function () { callback(manager._library = EUSignCP); } });
		},

		signObject: function (objectOID) {
			var $dialog = $('<div class=""DigitalSignatureDialog""><div class=""DigitalSignatureDialog-message""></div><select class=""DigitalSignatureDialog-keyMedia form-control""></select>'
				+ '<input type=""password"" class=""DigitalSignatureDialog-password form-control"" /></div>');
			var message = function (text, error) { $dialog.find('.DigitalSignatureDialog-message').toggleClass('alert alert-danger', !!error).text(text); };
			$dialog.find('.DigitalSignatureDialog-keyMedia, .DigitalSignatureDialog-password').hide();
			$dialog.find('.DigitalSignatureDialog-password').attr('placeholder', '");
            WriteLiteral(System.Web.HttpUtility.JavaScriptStringEncode(JalmeZo.Web.DigitalSignature.Views.DigitalSignature.Dialog.Resource.PrivateKeyPassword));
            WriteLiteral(@"');
			$dialog.dialog({ modal: true, width: 420, title: '");
            WriteLiteral(System.Web.HttpUtility.JavaScriptStringEncode(JalmeZo.Web.DigitalSignature.Views.DigitalSignature.Dialog.Resource.Sign));
            WriteLiteral(@"', close: function () { $dialog.remove(); } });
			this._loadLibrary(function (library) {
				library.getKeyMedias(function (keyMedias) {
					if (keyMedias.length == 0) {
						message('");
            WriteLiteral(System.Web.HttpUtility.JavaScriptStringEncode(JalmeZo.Web.DigitalSignature.Views.DigitalSignature.Dialog.Resource.NoKeyMedia));
            WriteLiteral(@"', true);
						return;
					}
					var $media = $dialog.find('.DigitalSignatureDialog-keyMedia').empty().show();
					$.each(keyMedias, function (index, media) { $('<option/>').val(index).text(media).appendTo($media); });
					$dialog.find('.DigitalSignatureDialog-password').show().keydown(function (event) {
						if (event.keyCode != 13)
							return;
						event.preventDefault();
						var media = keyMedias[parseInt($media.val())], password = $(this).val();
						var failed = function (error) { message(error, true); };
						$.ajax({ type: 'POST', url: getBaseURL() + 'DigitalSignature/GetSignData', dataType: 'json', data: $.postify({ objectOID: objectOID }),
							success: function (data) {
								if (data.message || !$.isArray(data.result)) { failed(data.message); return; }
								var items = data.result, signed = [];
								var next = function () {
									if (signed.length < items.length) {
										library.signData(media, password, items[signed.length].Data, function (sign) {
											signed.push({ OID: items[signed.length].OID, Sign: $.makeArray(sign) });
											next();
										}, failed);
										return;
									}
									$.ajax({ type: 'POST', url: getBaseURL() + 'DigitalSignature/SaveSignData', dataType: 'json', data: $.postify({ objectOID: objectOID, signData: signed }),
										success: function (saved) {
											if (saved.message) failed(saved.message);
											else message('");
            WriteLiteral(System.Web.HttpUtility.JavaScriptStringEncode(JalmeZo.Web.DigitalSignature.Views.DigitalSignature.Resource.CreationDigitalSignatureSuccessText));
            WriteLiteral(@"', false);
										} });
								};
								next();
							} });
					});
				});
			});
		}
	};
	var digitalSignatureContainers = window.digitalSignatureContainers || {};

	function recheckDigitalSignatureTimer(documentOID, objectContainerSelector) {
		$.ajax({ type: 'POST', url: getBaseURL() + 'DigitalSignature/ReCheckingDigitalSignature', dataType: 'json', data: $.postify({ documentOID: documentOID }),
			success: function (data) {
				if ($.isArray(data.result)) waitDigitalSignatureCheck(data.result, objectContainerSelector);
				else if (data.message) ShowError('', data.message);
			} });
	}

	function waitDigitalSignatureCheck(signatureOIDs, objectContainerSelector) {
		$.ajax({ type: 'POST', url: getBaseURL() + 'DigitalSignature/CheckingDigitalSignatureComplite', dataType: 'json', data: $.postify({ signatureOIDs: signatureOIDs }),
			success: function (data) {
				if (data.message) ShowError('', data.message);
				else if (data.result !== true) setTimeout(function () { waitDigitalSignatureCheck(signatureOIDs, objectContainerSelector); }, 1000);
				else if (digitalSignatureContainers[objectContainerSelector]) digitalSignatureContainers[objectContainerSelector]();
			} });
	}

</script>
");
        }
    }
}
