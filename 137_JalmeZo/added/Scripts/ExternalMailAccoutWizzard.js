/* The mail module's external account wizard (137, Scripts.ExternalMailAccoutWizzard.js), which no file held: the user's
   addresses (Views/Account/_Account) open it by ShowDialogExternalMailWizzard({ Title, UserOID, CurrentObject }, callback). The
   user gives a name, the address and its password; Mail/AutoDetectPop3SmtpSettings finds the POP3 and SMTP settings (first with the
   address as the login) and makes the account, whose form then opens to be checked and saved. Where the address does not serve as
   the login, the answer asks again (isFirstTry) and the dialog shows a login box. */
function ShowDialogExternalMailWizzard(settings, callback) {
	var $dialog = $('<div class="ExternalMailWizzard"><div class="ExternalMailWizzard-message"></div>'
		+ '<input type="text" class="ExternalMailWizzard-name form-control" />'
		+ '<input type="text" class="ExternalMailWizzard-email form-control" />'
		+ '<input type="text" class="ExternalMailWizzard-login form-control" style="display:none" />'
		+ '<input type="password" class="ExternalMailWizzard-password form-control" /></div>');
	$dialog.find('.ExternalMailWizzard-name').attr('placeholder', MailLocalizationText.Name);
	$dialog.find('.ExternalMailWizzard-email').attr('placeholder', MailLocalizationText.Email);
	$dialog.find('.ExternalMailWizzard-login').attr('placeholder', MailLocalizationText.Login);
	$dialog.find('.ExternalMailWizzard-password').attr('placeholder', MailLocalizationText.Password);
	var isFirstTry = true;

	function detect() {
		var $buttons = $dialog.parent().find('.ui-dialog-buttonpane button').prop('disabled', true);
		$.ajax({
			type: 'POST',
			url: getBaseURL() + 'Mail/AutoDetectPop3SmtpSettings',
			data: {
				name: $dialog.find('.ExternalMailWizzard-name').val(),
				email: $dialog.find('.ExternalMailWizzard-email').val(),
				password: $dialog.find('.ExternalMailWizzard-password').val(),
				login: $dialog.find('.ExternalMailWizzard-login').val(),
				isFirstTry: isFirstTry
			},
			dataType: 'json',
			success: function (answer) {
				var result = answer.result;
				if (result && result.OID && !/^F+$/i.test(result.OID)) {
					$dialog.dialog('close');
					if (typeof callback == 'function')
						callback(result.OID);
					_mailOpenMessage(result.OID, false);
					return;
				}
				if (result && result.isFirstTry) {
					isFirstTry = false;
					$dialog.find('.ExternalMailWizzard-login').show();
				}
				$dialog.find('.ExternalMailWizzard-message').text((result && result.message) || MailLocalizationText.AccountNotDetected);
			},
			error: function (request) { ShowException(settings.Title, request.statusText, request.responseText); },
			complete: function () { $buttons.prop('disabled', false); }
		});
	}

	$dialog.dialog({
		modal: true,
		width: 420,
		title: settings.Title,
		buttons: [
			{ text: MailLocalizationText.Next, click: detect },
			{ text: MailLocalizationText.Cancel, click: function () { $dialog.dialog('close'); } }
		],
		close: function () { $dialog.remove(); }
	});
}
