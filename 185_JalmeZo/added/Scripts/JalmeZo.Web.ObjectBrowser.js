/* The object browser's functions (ObjectBrowserModule.RegisterScript), which no file held: the page (Views/ObjectBrowser/Show)
   shows an object's form in its container (ObjectForm/ShowPartial), keeps the opened object in the browser's history and
   switches between the tree and the container on a mobile device. */
var objectBrowser_currentOID = '';
var objectBrowser_userOID;

function getCurrentObjectOID() {
	return objectBrowser_currentOID;
}

function showReloader(itemID, showDocumentInNewWindow) {
	$('#' + itemID).html('<div class="reloader">...</div>');
}

function webClientPushStateInternal(title, url, objectOID) {
	if (window.history.pushState)
		window.history.pushState({ oid: objectOID }, title, url);
}

function webClientPushState(objectOID) {
	webClientPushStateInternal('', getBaseURL() + 'ObjectBrowser/Show/' + objectOID, objectOID);
}

// A page opened by another user than the one signed in now (signed out or in again elsewhere) is loaded again.
function checkStateAndReloadCurrentPage(userOID) {
	if (objectBrowser_userOID === undefined)
		objectBrowser_userOID = userOID;
	else if (objectBrowser_userOID != userOID)
		location.reload();
}

function showPartialByOID(objectOID, showDocumentInNewWindow) {
	objectBrowser_currentOID = objectOID;
	$.get(getBaseURL() + 'ObjectForm/ShowPartial/' + objectOID, { is_mobile: is_mobile_device() }, function (html) {
		if (objectBrowser_currentOID == objectOID)
			$('#objectContainer').html(html);
	}).error(function (xhr) { ShowError(xhr.statusText); });
}

function hideDataTimeControls() {
	$('#ui-datepicker-div').hide();
}

function objectBrowser_isShowTree($splitter) {
	return $splitter.find('#mainTree').is(':visible');
}

function objectBrowser_switchMode($splitter, showTree) {
	$splitter.find('#mainTree').toggle(showTree);
	$splitter.find('#mainContaner').toggle(!showTree);
}

function initializeMobileCSS(pluginNames) {
	$('body').addClass('mobile');
}

function saveLayoutCookie(layout) {
	SetCookie4weeks(layout.options.name, layout.state.west.size);
}

// A list's row opened (140's container) or the rows checked and marked (140's Mark button): the objects are marked read (or
// unread) for the user, then the callback runs.
function setReadingFlags(oids, isReaded, callback) {
	sendSimplePostRequest(getBaseURL() + 'ObjectBrowser/SetReadingFlags', { oids: $.isArray(oids) ? oids : [oids], isReaded: isReaded }, '', callback);
}

// showReloader's wait mark in an element given as such (the modules' dialogs and containers).
function showReloader2($element, showDocumentInNewWindow) {
	$element.html('<div class="reloader">...</div>');
}

// The user leaves an object he edits (the page's question answered OK): it is unlocked (ObjectForm/UnlockObject), then the callback
// opens what he clicked.
function _UnlockObject(errorTitle, objectOID, callback) {
	$.post(getBaseURL() + 'ObjectForm/UnlockObject/' + objectOID, function (answer) {
		if (answer && answer.result === false)
			ShowException(errorTitle, answer.message, answer.internalError);
		else
			callback();
	});
}
