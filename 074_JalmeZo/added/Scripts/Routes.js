/* The routes module's script (074, Scripts.Routes.js): a route point's result (the point's toolbar, Views/RoutePoint/_RoutePointToolBar
   and the resolutions'), after the page's own handlers of the cancellable document event before it (raiseEvent: a handler that
   prevents it stops the result, as the registration point's dialog does). The point's form is shown again after the result. */

// Raises a cancellable event on the document (raiseEvent2: on an element, bubbling up); false when a handler prevented it.
function raiseEvent(name) {
	return raiseEvent2($(document), name);
}

function raiseEvent2($element, name) {
	var event = document.createEvent('Event');
	event.initEvent(name, true, true);
	return $element[0].dispatchEvent(event);
}

function _routePointResult(action, pointOID, statusText, done) {
	$.ajax({
		type: 'POST',
		url: getBaseURL() + 'Routes/' + action,
		data: { pointOID: pointOID, statusText: statusText || '' },
		dataType: 'json',
		success: function (answer) {
			if (answer.result === false) {
				ShowException(RoutesLocalizationText.RoutePoint, answer.message, answer.internalError);
				return;
			}
			if (typeof done == 'function')
				done();
			else if (typeof showPartialByOID == 'function' && $('#objectContainer').length)
				showPartialByOID(getCurrentObjectOID() || pointOID, false);
			else
				location.reload();
		}
	});
}

function AgreeRoutePoint(pointOID, statusText, done) {
	_routePointResult('AgreePoint', pointOID, statusText, done);
}

function NotAgreeRoutePoint(pointOID, statusText, done) {
	_routePointResult('NotAgreePoint', pointOID, statusText, done);
}

function CloseRoutePoint(pointOID) {
	_routePointResult('ClosePoint', pointOID);
}

function AcceptRoutePointToExecution(pointOID) {
	_routePointResult('AcceptRoutePointToExecution', pointOID);
}

// Shows or hides a point's toolbar buttons, enables or disables them, and sets their text and image (the point's form and the
// resolutions' after they load): [{ ButtonID, Visible, Disable, CustomText, CustomImageUrl }], each key optional but ButtonID.
function updateButtonsState(buttons) {
	$.each(buttons, function (i, button) {
		var $button = $('#' + button.ButtonID);
		if (button.Visible !== undefined)
			$button.toggle(button.Visible);
		if (button.Disable !== undefined)
			$button.prop('disabled', button.Disable);
		if (button.CustomText)
			$button.attr('title', button.CustomText).find('span').text(button.CustomText);
		if (button.CustomImageUrl)
			$button.find('img').attr('src', button.CustomImageUrl);
	});
}

// A handler of a point's cancellable event raised on its control (raiseEvent2: the resolution's Agree and Not agree buttons, whose
// preview control takes the event to save its changes first and prevents the button's own result).
function subscribeControlEvent($element, name, handler) {
	$element.each(function () {
		this.addEventListener(name, handler, false);
	});
}

// A point's form shown again (its toolbar's result buttons and the alternative point's view): in the object browser's container, or
// the page loaded again.
function reloadPoint(pointOID) {
	if (typeof showPartialByOID == 'function' && $('#objectContainer').length)
		showPartialByOID(pointOID, false);
	else
		location.reload();
}

// A point's card (Views/RoutePoint/_Show) keeps the point's attachments read-only: the attachment buttons of the object (101's
// attachment list and container) disabled, or enabled again.
function setAttchmentReadOnlyState(prefixID, objectOID, readOnly) {
	$('#' + objectOID + '-button-attachments, [id^="' + objectOID + '"][id$="-ButtonAttachment"]').prop('disabled', !!readOnly);
}

// The routes buttons' send of a new document (Views/Route/_RoutesButtons): the document's form saved (its editors end editing and it
// is posted to ObjectForm/Create), with the name and arguments of a function of the page that the saved document's form runs as it
// is shown again (FunctionJSOnLoadPage, FunctionJSArguments).
function subitCurrentPageAndExecuteCommand(prefix, functionName, functionArguments) {
	var $form = $('form[ClientId="refresh' + prefix + '"]');
	$form.find('input[name="FunctionJSOnLoadPage"]').val(functionName);
	$form.find('input[name="FunctionJSArguments"]').val(functionArguments);
	var endEdit = $.Event('endEdit');
	$form.trigger(endEdit, [{}]);
	if (!endEdit.isDefaultPrevented())
		$form.submit();
}

// The send dialog of the routes buttons (their view defines it again in its page); here too for the saved document's form, which runs
// it before its toolbar's script.
function showDialogSendToRoute(documentOID, documentCategoryOID, routePointCategoryOID, showInNewWindow) {
	showSendToRouteDialog(showInNewWindow, { DocumentOID: documentOID, DocumentCategoryOID: documentCategoryOID, RoutePointCategoryOID: routePointCategoryOID },
		function () { reloadRouteGrid(); });
}

// The registration point's Agree (Views/Registration/_RegistrationRoutePointShow): the point's document registered first, in a new
// registration record of it (EDMS/CreateDocumentRegistrationOID) whose form a dialog shows; once the record's form is saved the dialog
// closes and done gives the point its result.
function showCreateDocumentRegistrationDialog(documentOID, done) {
	sendSimplePostRequest(getBaseURL() + 'EDMS/CreateDocumentRegistrationOID', { documentOID: documentOID }, RoutesLocalizationText.RoutePoint, function (answer) {
		if (answer.result === false) {
			ShowException(RoutesLocalizationText.RoutePoint, answer.message, answer.internalError);
			return;
		}
		if (answer.result.message) {
			ShowError(RoutesLocalizationText.RoutePoint, answer.result.message);
			return;
		}
		var saved = false, $dialog = $('<div class="DocumentRegistrationDialog"/>');
		var onSaved = function (event, request, settings) {
			if (settings.type == 'POST' && /ObjectForm\/(Create|Show)/.test(settings.url) && $dialog.find('form').length) {
				saved = true;
				$dialog.dialog('close');
			}
		};
		$(document).ajaxSuccess(onSaved);
		$.get(getBaseURL() + 'ObjectForm/ShowPartial/' + answer.result.registrationOID, { is_mobile: is_mobile_device() }, function (html) {
			$dialog.html(html).dialog({
				modal: true,
				width: is_mobile_device() ? $(window).width() : 900,
				close: function () {
					$(document).unbind('ajaxSuccess', onSaved);
					$dialog.remove();
					if (saved && typeof done == 'function')
						done();
				}
			});
		});
	});
}
