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

// The contacts' Create button (Views/Contact/Buttons/_CreateButton; the folder toolbar's menu without a folder: the user's
// Contacts), the user's addresses' New internal address (Views/Account/_Account): the Mail controller makes the object and its
// card opens.
function CreateNewContact(showInNewWindow, $button, folderOID) {
	_mailCreate('CreateContactOID', { parentObjectOID: folderOID || '' }, showInNewWindow, $button);
}

function CreateNewDistributionGroup(showInNewWindow, $button, folderOID) {
	_mailCreate('CreateDistributionGroupOID', { parentObjectOID: folderOID || '' }, showInNewWindow, $button);
}

function CreateNewInternalAddress(showInNewWindow, $button, containerOID) {
	_mailCreate('CreateInternalAddressOID', {}, showInNewWindow, $button);
}

// A contact's Send mail (Views/Contact/Buttons/_SendOnContact): a new message addressed to the contact.
function mailOnContact(contactOID, showInNewWindow, $button) {
	_mailCreate('CreateMailOnContact', { contactOID: contactOID }, showInNewWindow, $button);
}

// The signatures' Create button (Views/Signature/Buttons/_CreateButton): the address makes the object and answers with its form.
function createNewObject(showInNewWindow, url, data, $button) {
	if (showInNewWindow)
		window.open(url + (data ? '?' + data : ''));
	else
		window.location = url + (data ? '?' + data : '');
}

// The mail folder's Delete button (Views/MessagingFolder/Buttons/_DeleteButton): once the user agrees, the read reports asked
// for by the received messages chosen are sent and the messages deleted (Mail/DeleteObjectsWithReports); the callback reads
// the answer as { result, errorMessage, exception }.
function deleteObjectDialogAndSendReports(objectOID, tag, searchInSubObjects, objectsOIDs, callback, beforeDelete) {
	ShowQuestionTwoButtons(MailLocalizationText.RemoveSelectedItemsQuestion, MailLocalizationText.Delete, 'OK', MailLocalizationText.Cancel,
		function () {
			if (beforeDelete)
				beforeDelete();
			$.ajax({
				type: 'POST',
				url: getBaseURL() + 'Mail/DeleteObjectsWithReports',
				data: $.postify({ containerOID: objectOID, containerTag: tag, deleteInSubobjects: !!searchInSubObjects, objectsOIDs: objectsOIDs }),
				dataType: 'json'
			}).done(function (answer) { callback({ result: answer.result, errorMessage: answer.message, exception: answer.internalError }); })
				.fail(function (xhr) { callback({ result: false, errorMessage: xhr.statusText, exception: xhr.responseText }); });
		}, function () { });
}

// The contacts' import (Views/Contact/Buttons/_ImportButton): a question under its title with two answers.
function ShowQuestion(title, question, firstText, secondText, firstAction, secondAction) {
	return ShowQuestionTwoButtons(question, title, firstText, secondText, firstAction, secondAction);
}

// The distribution list's Remove (Views/Contact/_DistributionListControl): a question (options.title, options.content) whose OK
// calls options.OkButtonDoneFunction; its other button (options.CloseButtonText) closes it.
$.showMessageBox = function (options) {
	return _showMessageDialog(options.title, $('<p/>').text(options.content || ''),
		[{ text: 'OK', click: options.OkButtonDoneFunction }, { text: options.CloseButtonText }]);
};

// The external account's Test settings (Views/Account/_ExternalInternetMailAddressToolBar): the account's form is saved (its
// fields posted to ObjectForm/Save), then the saved account, a new one under the OID the server gave it, is tested; the result is
// shown in the account's test box.
function saveObjectFormData($form, success, failure) {
	var endEdit = $.Event('endEdit');
	$form.trigger(endEdit, [{}]);
	if (endEdit.isDefaultPrevented()) {
		if (failure)
			failure();
		return;
	}
	$.ajax({ type: 'POST', url: getBaseURL() + 'ObjectForm/Save', data: $form.serialize() })
		.done(function (answer) {
			if (answer.result === false) {
				ShowException(answer.message, answer.message, answer.internalError);
				if (failure)
					failure();
				return;
			}
			success(answer.result);
		})
		.fail(function (xhr) {
			ShowError(xhr.statusText, xhr.responseText);
			if (failure)
				failure();
		});
}

function showProgress() {
	$('body').css('cursor', 'progress');
}

function hideProgress() {
	$('body').css('cursor', '');
}

function showTestResultDIV($div, text, cssClass) {
	$div.empty().append($('<div class="alert"/>').addClass(cssClass).text(text || '')).show();
}

// The internal address card's box name (Views/Account/_InternetMailAddressControl), once Mail/ValidateBoxName found it free on the
// chosen domain: the field loses the error mark a rejected name gave it.
function callbackfunction($control) {
	$control.closest('div').removeClass('has-error');
}
