/* The mail module's script (137, Scripts.Mail.js): the functions its folder toolbar and message cards call to write a new
   message, reply, reply to all and forward. Each asks the Mail controller to make the message in the user's drafts and opens
   its card: in a window of its own (the user's setting "show documents in a new window") or in the object browser. */

function _mailOpenMessage(objectOID, showInNewWindow) {
	if (showInNewWindow)
		window.open(getBaseURL() + 'ObjectForm/Show/' + objectOID);
	else if (typeof showPartialByOID == 'function' && $('#objectContainer').length) {
		webClientPushState(objectOID);
		showPartialByOID(objectOID, showInNewWindow);
	}
	else
		window.location = getBaseURL() + 'ObjectForm/Show/' + objectOID;
}

function _mailCreate(action, data, showInNewWindow, $button) {
	$button.prop('disabled', true);
	$.ajax({
		type: 'POST',
		url: getBaseURL() + 'Mail/' + action,
		data: data,
		dataType: 'json',
		success: function (answer) {
			if (answer.result === false)
				ShowException(MailLocalizationText.CreateMessageFailed, answer.message, answer.internalError);
			else
				_mailOpenMessage(answer.result, showInNewWindow);
		},
		error: function (request) { ShowException(MailLocalizationText.CreateMessageFailed, request.statusText, request.responseText); },
		complete: function () { $button.prop('disabled', false); }
	});
}

function CreateNewMail(showInNewWindow, $button) {
	_mailCreate('CreateMailOID', {}, showInNewWindow, $button);
}

function mailReplay(messageOID, showInNewWindow, $button) {
	_mailCreate('CreateReplyMessage', { messageOID: messageOID }, showInNewWindow, $button);
}

function mailReplayAll(messageOID, showInNewWindow, $button) {
	_mailCreate('CreateReplyAllMessage', { messageOID: messageOID }, showInNewWindow, $button);
}

function mailForward(messageOID, showInNewWindow, $button) {
	_mailCreate('CreateForwardMessage', { messageOID: messageOID }, showInNewWindow, $button);
}

// A warning the mail buttons give (a reply to several messages, ...).
function ShowWarring(title, message) {
	return _showMessageDialog(title, $('<div class="alert alert-warning"/>').text(message || ''), [{ text: 'OK' }]);
}
