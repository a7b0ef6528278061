// The web client's site-wide functions, which the modules' views call (the layout loads this script after jQuery and jQuery UI).

// The site's root URL, to which the views add a controller's path ('Tree/GetChildren', ...).
function getBaseURL() {
	return location.protocol + '//' + location.host + '/';
}

function isEmpty(value) {
	return value === undefined || value === null || $.trim(String(value)) === '';
}

function htmlDecode(value) {
	return $('<div/>').html(value).text();
}

function is_mobile_device() {
	return /Android|iPhone|iPad|iPod|IEMobile|Opera Mini|Mobile/i.test(navigator.userAgent);
}

function IsCookieEnabled() {
	return navigator.cookieEnabled;
}

function GetCookie(name) {
	var parts = document.cookie.split(';');
	for (var i = 0; i < parts.length; i++) {
		var pair = $.trim(parts[i]);
		if (pair.indexOf(name + '=') == 0)
			return decodeURIComponent(pair.substring(name.length + 1));
	}
	return null;
}

function SetCookie4weeks(name, value) {
	var expires = new Date();
	expires.setDate(expires.getDate() + 28);
	document.cookie = name + '=' + encodeURIComponent(value) + '; expires=' + expires.toUTCString() + '; path=/';
}

// Flattens an object into the form fields MVC's model binder reads: a.b for members, a[0] for array items.
$.postify = function (value) {
	var result = {};
	var add = function (prefix, item) {
		if (item === null || item === undefined)
			return;
		if ($.isArray(item)) {
			for (var i = 0; i < item.length; i++)
				add(prefix + '[' + i + ']', item[i]);
		}
		else if (typeof item == 'object' && !(item instanceof Date)) {
			for (var name in item)
				add(prefix ? prefix + '.' + name : name, item[name]);
		}
		else
			result[prefix] = item;
	};
	add('', value);
	return result;
};

// A modal jQuery UI dialog with the given text and buttons ([{ text, click }]); each button closes it.
function _showMessageDialog(title, html, buttons) {
	var $dialog = $('<div class="message-dialog"/>').html(html);
	$dialog.dialog({
		title: title,
		modal: true,
		width: 420,
		close: function () { $dialog.remove(); },
		buttons: $.map(buttons, function (button) {
			return {
				'class': 'btn btn-default',
				text: button.text,
				click: function () {
					$dialog.dialog('close');
					if (button.click)
						button.click();
				}
			};
		})
	});
	return $dialog;
}

function ShowError(title, message) {
	return _showMessageDialog(title, $('<div class="alert alert-danger"/>').text(message || ''), [{ text: 'OK' }]);
}

function ShowException(title, message, exception) {
	var $content = $('<div class="alert alert-danger"/>').text(message || '');
	if (exception)
		$content = $content.add($('<pre class="exception-details"/>').text(exception));
	return _showMessageDialog(title, $content, [{ text: 'OK' }]);
}

function ShowQuestionTwoButtons(question, title, firstText, secondText, firstAction, secondAction) {
	return _showMessageDialog(title, $('<p/>').text(question || ''), [
		{ text: firstText, click: firstAction },
		{ text: secondText, click: secondAction }]);
}

// A wizard of one page in a dialog with OK and Cancel, as the modules' views drive it: options.ShowPage($wizzardDialog, complete)
// fills the page (setPageData); OK calls options.SavePage($wizzardDialog, cancel, complete), whose complete closes the dialog and
// whose cancel gives its buttons back (else OK closes it and calls options.Accept). $wizzardDialog.dialog is the page, ApplayToAll
// the "apply to all" check box beside the buttons (showApplayToAll shows it), hideCloseButton(true) takes the buttons away meanwhile.
$.simpleAcceptDialog = function (options) {
	var $dialog = _showMessageDialog(options.Title, '', [
		{ text: options.AcceptText || 'OK', click: function () { if (options.Accept) options.Accept($dialog); } },
		{ text: options.CancelText || 'Cancel', click: options.Cancel }]);
	var $buttons = $dialog.closest('.ui-dialog').find('.ui-dialog-titlebar-close, .ui-dialog-buttonpane button');
	var wizzard = {
		dialog: $dialog,
		ApplayToAll: $('<label class="checkbox-inline"><input type="checkbox" /> <span></span></label>').hide()
			.prependTo($dialog.closest('.ui-dialog').find('.ui-dialog-buttonpane')),
		setPageData: function (html) { $dialog.html(html); },
		showApplayToAll: function (show) { wizzard.ApplayToAll.toggle(!!show); },
		hideCloseButton: function (hide) { $buttons.toggle(!hide); }
	};
	if (options.SavePage)
		$buttons.filter('button').first().unbind('click').click(function () {
			options.SavePage(wizzard, function () { wizzard.hideCloseButton(false); }, function () { $dialog.dialog('close'); });
		});
	$dialog.setPageData = wizzard.setPageData;
	if (options.ShowPage)
		options.ShowPage(options.SavePage ? wizzard : $dialog, function () { });
	return $dialog;
};

// Makes a jQuery UI dialog look as the site's Bootstrap dialogs: the given class on it and its title.
function fixModalDialog($dialog, cssClass, title) {
	var $widget = $dialog.closest('.ui-dialog');
	if (cssClass)
		$widget.addClass(cssClass);
	if (title)
		$dialog.dialog('option', 'title', title);
}

function showAlertSuccessMessage($element, message, autoHide) {
	var $alert = $('<div class="alert alert-success"/>').text(message);
	$element.empty().append($alert).show();
	if (autoHide)
		setTimeout(function () { $alert.fadeOut(); }, 3000);
}

// Posts data (flattened by $.postify) to url; a failure is shown under errorTitle, success goes to the callback with the answer.
function sendSimplePostRequest(url, data, errorTitle, success) {
	$.ajax({
		type: 'POST',
		url: url,
		data: $.postify(data),
		success: function (answer) {
			if (answer && answer.isError === true)
				ShowException(errorTitle, answer.errorMessage, answer.exception);
			else if (success)
				success(answer);
		},
		error: function (request) { ShowException(errorTitle, request.statusText, request.responseText); }
	});
}

// A page part answered by a controller (a partial view) put in place of an element's content (its wait mark), its scripts run.
function replaceData($element, html, showDocumentInNewWindow) {
	$element.html(html);
}

// A dialog's content (the modules' views make it a jQuery UI dialog): the html under the title.
function dialogTemplate(title, html) {
	return $('<div/>').attr('title', title).html(html);
}
