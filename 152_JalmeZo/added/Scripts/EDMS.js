/* The EDMS module's functions (152, EDMSModule.RegisterScript: Scripts.EDMS.js), which no file held, in their plainest form: those
   its views call (the registration list's Register button and the registration record's form, the signatures' and resolutions'
   toolbars, the new version's dialog, the task folders' button). */

// A message to the user (an informational answer of the module's controller).
function ShowMessage(title, message) {
	return _showMessageDialog(title, $('<div class="alert alert-info"/>').text(message || ''), [{ text: 'OK' }]);
}

// Opens an object's form (a new registration record made by the Register button): in a new window, else in a dialog over the
// card whose list ($element's) is loaded again as the dialog closes.
function simpleObjectFormShow2($element, objectOID, showInDialog, showDocumentInNewWindow) {
	if (showDocumentInNewWindow) {
		showObjectBrowserFrom(objectOID);
		return;
	}
	if (!showInDialog) {
		showPartialByOID(objectOID, false);
		return;
	}
	$.get(getBaseURL() + 'ObjectForm/ShowPartial/' + objectOID, { is_mobile: is_mobile_device() }, function (html) {
		$('<div class="edms-object-dialog"/>').html(html).dialog({
			modal: true,
			width: 900,
			close: function () {
				$(this).remove();
				$.objectContainerAccessor({ objectContainer: $element.closest('.form-part-content') }).reload();
			}
		});
	}).error(function (xhr) { ShowException('', xhr.statusText, xhr.responseText); });
}

// An object in the object browser of a new window.
function showObjectBrowserFrom(objectOID) {
	window.open(getBaseURL() + 'ObjectBrowser/Show/' + objectOID);
}

// A form's page (html) in the element, in place of its loading sign.
function showPartial(html, $container, showDocumentInNewWindow) {
	$container.html(html);
}

function showErrorData($container, responseText, title) {
	$container.empty().append($('<div class="alert alert-danger"/>').text(title || '')).append($('<pre/>').text(responseText || ''));
}

function htmlEncode(value) {
	return $('<div/>').text(value || '').html();
}

// A toolbar button's text and image (a container's Delete button that the module names otherwise).
function changeButtonText(buttonID, text) {
	$('#' + buttonID).attr('title', text).find('span').text(text);
}

function changeButtonImage(buttonID, url) {
	$('#' + buttonID).find('img').attr('src', url);
}

// An editor's required state: marked while it must and has no value; true when it must and has none.
function updateValueRequiredState2(controlID, required) {
	var $control = $('#' + controlID);
	var empty = required && $.trim($control.val() || '') == '';
	$control.closest('.documentCard-row, .documentCard-cell-edit').toggleClass('has-error', empty);
	return empty;
}

// The task folders' button: the folder's "move closed documents to the finished folder" state.
function changesMoveCloseDocumentToFinishFolderState(folderOID, active) {
	sendSimplePostRequest(getBaseURL() + 'EDMS/ChangesMoveCloseDocumentToFinishFolderState', { folderOID: folderOID, active: active });
}
