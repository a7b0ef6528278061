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

// The create-project button (Views/Documents/_CreateProjectButton): a document of the category chosen made in the user's projects
// folder on the base of this one (EDMSController.CreateOnBaseDocument, which copies the base document's fields to it and shows its
// form), opened in a new window or in this one as the user's settings say.
function CreateOnBaseDocument(showDocumentInNewWindow, projectFolder, documentsTag, categoryOID, baseDocumentOID, $button) {
	var url = getBaseURL() + 'EDMS/CreateOnBaseDocument?' + $.param({
		parentObjectOID: projectFolder,
		tag: documentsTag,
		categoryOID: categoryOID,
		baseDocumentOID: baseDocumentOID
	});
	$button.prop('disabled', true);
	if (showDocumentInNewWindow) {
		window.open(url);
		$button.prop('disabled', false);
	}
	else
		window.location.href = url;
}

// The resolutions container's Send (Views/Resolution/_ResolutionContainerControl): a resolution route of the document with its
// resolution point (Routes/CreateResolutionRoute), whose form opens in a dialog for its executor and text; Send sends the route
// on, started, the point among the document's resolutions (Routes/LinkResolutionRouteAndStart); done is called after.
function showSendToResolutionDialog(documentOID, options, done) {
	sendSimplePostRequest(getBaseURL() + 'Routes/CreateResolutionRoute', { DocumentOID: documentOID }, '', function (answer) {
		if (answer.result === false) {
			ShowException('', answer.message, answer.internalError);
			return;
		}
		var info = { DocumentOID: documentOID, RouteOID: answer.result.routeOID, CurentRoutePointOID: answer.result.curentRoutePointOID,
			PointsOIDs: [answer.result.curentRoutePointOID], StartRoute: true };
		var $dialog = $('<div class="edms-object-dialog SendToResolutionDialog"/>');
		$dialog.dialog({
			modal: true,
			width: 900,
			close: function () { $dialog.remove(); },
			buttons: [{ 'class': 'btn btn-primary SendToResolutionButton', text: 'OK', click: function () {
				sendSimplePostRequest(getBaseURL() + 'Routes/LinkResolutionRouteAndStart', info, '', function (started) {
					if (started.result === false) {
						ShowException('', started.message, started.internalError);
						return;
					}
					$dialog.dialog('close');
					if (typeof done == 'function')
						done();
				});
			} }]
		});
		$.get(getBaseURL() + 'ObjectForm/ShowPartial/' + info.CurentRoutePointOID, { is_mobile: is_mobile_device() }, function (html) {
			$dialog.html(html);
		});
	});
}
