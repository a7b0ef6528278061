/* The attachments' functions (AttachmentModule.RegisterScript), which no file held: an object's attach button (Views/Attachment/
   Buttons/_AttachmentButton, _AddAttachmentButton) opens its file input and uploads the files chosen to Attachment/Upload under
   the object's attachments tag; the object's attachment lists (140's containers on its form, its attachment list) are then loaded
   again. The buttons
   are usable while the object's form may be changed: at once, or once its editing has begun (beginEdit). */
function subscribeUploadButton(objectOID, tag, inputID, buttonID, hiddenContainerID, downloadText, addText) {
	var $input = $('#' + inputID);
	$('#' + buttonID).click(function (event) {
		event.preventDefault();
		$input.click();
	});
	$input.change(function () {
		if (this.files.length == 0)
			return;
		$input.filesUpload({
			url: getBaseURL() + 'Attachment/Upload',
			data: { ObjectOIDText: objectOID, TagText: tag },
			done: function (answer) {
				$input.val('');
				if (answer && answer.isError === true)
					ShowException(AttachmentLocalizationText.UploadFailed, answer.errorMessage, answer.exception);
				else {
					$('#' + buttonID).closest('form').find('.ObjectContainerInternal').each(function () {
						$.objectContainerAccessor({ objectContainer: $(this) }).reload();
					});
					if (window.reloadAttachmentsList)
						reloadAttachmentsList();
				}
			},
			fail: function (xhr) { ShowError(AttachmentLocalizationText.UploadFailed, xhr.statusText); }
		});
	});
}

function attchmentReadOnlyStateInternal(prefixID, objectOID) {
	var $form = $('form[objectoid="' + objectOID + '"]');
	var readOnly = $form.find('[id$="button-beginEdit"]:visible').length != 0;
	$('#' + objectOID + '-button-attachments, [id^="' + objectOID + '"][id$="-ButtonAttachment"]').prop('disabled', readOnly);
	$form.off('beginEdit.attachment').on('beginEdit.attachment', function () {
		attchmentReadOnlyStateInternal(prefixID, objectOID);
	});
}

// The object's attachment list (Views/Attachment/_AttachmentListControl, from Attachment/AttachmentList): an item links to its
// file's data and offers to replace it with another file (the list's file input, posted to Attachment/Replace).
function createAttachmentListItem(attachment, isGuest) {
	var $item = $('<div class="attachment-item"/>').attr('data-oid', attachment.oid);
	$('<input type="checkbox" class="attachment-check"/>').appendTo($item);
	$('<a target="_blank"/>').attr('href', getBaseURL() + 'Attachment/GetAttachmentData?attachmentOID=' + attachment.oid)
		.text(attachment.name).appendTo($item);
	$('<span class="attachment-size"/>').text(' (' + attachment.size + ') ').appendTo($item);
	if (!attachment.system)
		$('<a href="#" class="attachment-replace">&#8635;</a>').appendTo($item);
	return $('<div/>').append($item).html();
}

// The list, once filled, shows the object's download-all button (_DownloadAllAttachmentButton, drawn hidden) while it holds files.
function subscribeAttachmentsFunctions($list, objectOID, inputID, tag, isNew) {
	var $input = $('#' + inputID);
	$('#' + objectOID + '-button-download-all-attachments').toggle($list.find('.attachment-item').length > 0);
	$list.find('.attachment-replace').click(function (event) {
		event.preventDefault();
		$input.data('oid', $(this).closest('.attachment-item').data('oid')).click();
	});
	$input.off('change').change(function () {
		if (this.files.length == 0)
			return;
		$input.filesUpload({
			url: getBaseURL() + 'Attachment/Replace',
			data: { ObjectOIDText: $input.data('oid'), ContainerOIDText: objectOID, TagText: tag, IsNewDocument: isNew },
			done: function () { $input.val(''); reloadAttachmentsList(); },
			fail: function (xhr) { ShowError(AttachmentLocalizationText.UploadFailed, xhr.statusText); }
		});
	});
}

// A guest, who may not add attachments (isGuest), gets the list's check boxes disabled.
function disableAttachmentCheckBoxes(prefixID, objectOID, isGuest) {
	$('.attachment-item input.attachment-check').prop('disabled', isGuest);
}

/* The attachments' downloads (Views/Attachment/Buttons/_DownloadAllAttachmentButton, _DownloadAttachmentsButton): the server keeps the
   attachments' OIDs under a key in the session (Attachment/PrepareDownloadFromDocument for all of an object's, PrepareDownload for the
   chosen ones); the browser then fetches them from Attachment/Download as one zip file. */
function _downloadPreparedAttachments(action, data) {
	$.ajax({
		type: 'POST',
		url: getBaseURL() + 'Attachment/' + action,
		data: $.postify(data),
		dataType: 'json',
		success: function (id) { window.location.href = getBaseURL() + 'Attachment/Download?id=' + encodeURIComponent(id); },
		error: function (xhr) { ShowError(AttachmentLocalizationText.DownloadFailed, xhr.statusText); }
	});
}

function downloadAllAttachments(objectOID) {
	_downloadPreparedAttachments('PrepareDownloadFromDocument', { objectOID: objectOID });
}

function downloadAttachments(attachmentOIDs) {
	if (attachmentOIDs && attachmentOIDs.length > 0)
		_downloadPreparedAttachments('PrepareDownload', { attachmentOIDs: attachmentOIDs });
}

// The template chosen in the insert-template button's picker (_InsertTemplateButton) filled with the object's data and attached to it
// (Attachment/InsertTemplate); the answer goes to the callback as { result, errorMessage, exception }.
function insertTemplate(title, objectOID, templateOID, callback) {
	$.ajax({
		type: 'POST',
		url: getBaseURL() + 'Attachment/InsertTemplate',
		data: { objectOID: objectOID, templateOID: templateOID },
		dataType: 'json',
		success: function (answer) { callback({ result: answer.result, errorMessage: answer.message, exception: answer.internalError }); },
		error: function (xhr) { ShowError(title, xhr.statusText); }
	});
}
