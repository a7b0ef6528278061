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
