/* The EDI module's sign dialog (017, Scripts.EDIDigitalSignButton.js), which the EDI document buttons open (Views/_SendDocumentButton,
   _EDIDocumentIncomingControl): createDialog opens it, signFiles signs the document's XML body and its PDF (or receipt) with the
   signature vendor's browser library (Content.lib.eu.euscp.js, loaded on first use) and a key of the key media it finds; its
   Sign button (.SignCloseButton, whose click the views take) is enabled once both are signed (signedXML, signedPDF). With no key
   media the dialog says so and cannot sign; closing it calls the caller's cancel callback. */
var ediSignDialog = null;

var ediSignDialogManager = {
	ediSignDialog: null,
	signedXML: null,
	signedPDF: null,
	_library: null,

	createDialog: function (cancelCallBack) {
		var manager = this;
		manager.signedXML = manager.signedPDF = null;
		var $dialog = $('<div class="EDISignDialog"><div class="EDISignDialog-message"></div><select class="EDISignDialog-keyMedia form-control"></select>'
			+ '<input type="password" class="EDISignDialog-password form-control" /></div>');
		$('<button type="button" class="btn btn-primary SignCloseButton" disabled="disabled"/>').text(EDILocalizationText.Sign).appendTo($dialog);
		$dialog.find('.EDISignDialog-password').attr('placeholder', EDILocalizationText.Password);
		var signed = false;
		$dialog.find('.SignCloseButton').click(function () { signed = true; });
		$dialog.dialog({
			modal: true,
			width: 420,
			title: EDILocalizationText.SignTitle,
			close: function () {
				if (!signed && typeof cancelCallBack == 'function')
					cancelCallBack();
				$dialog.remove();
			}
		});
		ediSignDialog = $dialog;
		manager.ediSignDialog = $dialog[0];
	},

	_message: function (text, error) {
		$(this.ediSignDialog).find('.EDISignDialog-message').toggleClass('alert alert-danger', !!error).text(text);
	},

	_loadLibrary: function (callback) {
		var manager = this;
		if (manager._library) {
			callback(manager._library);
			return;
		}
		$.ajax({ url: getBaseURL() + 'Content/Temp/JalmeZo.Web.EDI.Content.lib.eu.euscp.js', dataType: 'script', cache: true,
			success: function () { callback(manager._library = EUSignCP); } });
	},

	signFiles: function (xmlBody, pdfBody) {
		var manager = this;
		var $dialog = $(manager.ediSignDialog);
		manager._message(EDILocalizationText.ReadingKeyMedia, false);
		manager._loadLibrary(function (library) {
			library.getKeyMedias(function (keyMedias) {
				if (keyMedias.length == 0) {
					manager._message(EDILocalizationText.NoKeyMedia, true);
					$dialog.find('.EDISignDialog-keyMedia, .EDISignDialog-password').hide();
					return;
				}
				var $media = $dialog.find('.EDISignDialog-keyMedia').empty();
				$.each(keyMedias, function (index, media) { $('<option/>').val(index).text(media).appendTo($media); });
				manager._message(EDILocalizationText.EnterPassword, false);
				$dialog.find('.EDISignDialog-password').keydown(function (event) {
					if (event.keyCode != 13)
						return;
					event.preventDefault();
					var media = keyMedias[parseInt($media.val())];
					var password = $(this).val();
					var failed = function (error) { manager._message(EDILocalizationText.SignFailed + ': ' + error, true); };
					library.signData(media, password, xmlBody, function (xml) {
						library.signData(media, password, pdfBody, function (pdf) {
							manager.signedXML = xml;
							manager.signedPDF = pdf;
							manager._message(EDILocalizationText.Signed, false);
							$dialog.find('.SignCloseButton').prop('disabled', false);
						}, failed);
					}, failed);
				});
			});
		});
	}
};
