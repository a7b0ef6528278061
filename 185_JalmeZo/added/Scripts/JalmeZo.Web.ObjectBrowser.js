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

// A list's row opened (140's container): the object is marked read (or unread) for the user.
function setReadingFlags(oid, isReaded) {
	sendSimplePostRequest(getBaseURL() + 'ObjectBrowser/SetReadingFlags', { oids: [oid], isReaded: isReaded });
}
