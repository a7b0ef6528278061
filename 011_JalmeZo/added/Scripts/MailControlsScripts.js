/* The mail controls' script (011, Scripts.MailControlsScripts.js): the functions the address editors of a mail's card call
   (Views/_AddressEditorControl, _AddressEditorsControl, Buttons/_ResolveButton). Each address of an editor stands as a span
   before its text box; the editor's value box (its posted field) holds the addresses as JSON objects joined by commas, which
   MessageHelper reads back within brackets. */

function _mailControlsAddresses($mainDiv) {
	var value = $mainDiv.children('.value-box').val();
	return value ? JSON.parse('[' + value + ']') : [];
}

function _mailControlsStore($mainDiv, addresses) {
	$mainDiv.children('.value-box').val($.map(addresses, function (address) { return JSON.stringify(address); }).join(','));
}

// Shows an address of the editor's value as a span before its text box; the span's cross takes it out of the value.
function createEmailSpan($editor, address) {
	var $mainDiv = $editor.parent();
	var $span = $('<span class="email-span"/>').attr('title', address.Address).text(address.Name || address.Address);
	$('<a href="#" class="email-span-delete">&times;</a>').appendTo($span).click(function (event) {
		event.preventDefault();
		var addresses = _mailControlsAddresses($mainDiv);
		addresses.splice($mainDiv.children('.email-span').index($span), 1);
		_mailControlsStore($mainDiv, addresses);
		$span.remove();
	});
	$span.insertBefore($editor);
}

// Adds an address to the editor (its main div): to its value and as a span.
function createEmailSpanAndAddAddress2($mainDiv, address) {
	var addresses = _mailControlsAddresses($mainDiv);
	addresses.push({ Name: address.Name, Address: address.Address, Type: address.Type });
	_mailControlsStore($mainDiv, addresses);
	createEmailSpan($mainDiv.children('.input-editor'), address);
}

function clearAllData($mainDiv) {
	$mainDiv.children('.email-span').remove();
	$mainDiv.children('.value-box').val('');
	$mainDiv.children('.input-editor').val('').removeClass('not-resolved');
}

// A name the address book did not resolve stays in the editor's text box, marked.
function addNotResolverAddress($editor, name) {
	var text = $.trim($editor.val());
	$editor.val(text ? text + '; ' + name : name).addClass('not-resolved');
}

// The address book's answer to the names typed in an editor (MailControls/ResolveNames: each name with its addresses): a
// resolved name becomes an address of the editor, one with several addresses is chosen from (the view's
// selectAddressDescription), the others stay typed. callback(true) when every name was resolved.
function validateAddresess($mainDiv, data, callback) {
	if (data && data.result !== undefined)
		data = data.result;
	if (typeof data == 'string')
		data = data ? $.parseJSON(data) : [];
	if (!$.isArray(data)) {
		callback(false);
		return;
	}
	var $editor = $mainDiv.children('.input-editor');
	$editor.val('').removeClass('not-resolved');
	var resolved = true;
	var next = function (index) {
		if (index == data.length) {
			callback(resolved);
			return;
		}
		var info = data[index];
		if (info.Resolved)
			createEmailSpanAndAddAddress2($mainDiv, info.Address[0]);
		else if (info.Address && info.Address.length > 1 && typeof selectAddressDescription == 'function') {
			selectAddressDescription($mainDiv, info, function (chosen) {
				resolved = resolved && chosen;
				next(index + 1);
			});
			return;
		}
		else {
			addNotResolverAddress($editor, info.Name);
			resolved = false;
		}
		next(index + 1);
	};
	next(0);
}

// The editor's text box offers the user's suggested contacts (items { label, ad }); a chosen one becomes an address. A
// backspace at the start of the empty text box takes the last address out.
function AdviceToAutoCompletion(source, valueSelector, editorSelector, mainDivSelector) {
	var $editor = $(editorSelector);
	var $mainDiv = $(mainDivSelector);
	$editor.autocomplete({
		source: $.map(source, function (item) { return { label: item.label, value: item.label, ad: item.ad }; }),
		select: function (event, ui) {
			createEmailSpanAndAddAddress2($mainDiv, ui.item.ad);
			$editor.val('');
			return false;
		}
	});
	$editor.keydown(function (event) {
		if (event.keyCode == 8 && $editor.val() == '' && $editor.caret('pos') == 0)
			$mainDiv.children('.email-span:last').find('.email-span-delete').click();
	});
	$mainDiv.click(function (event) {
		if (event.target == this)
			$editor.focus();
	});
}

// The toolbar's Bcc button shows or hides the Bcc row; its hidden field keeps the state for the form's next opening.
function initializeBCopyButton(buttonSelector, rowButtonSelector, savedAddresses, hiddenSelector) {
	var $row = $(rowButtonSelector).closest('.recipientContainerRow');
	var show = function (visible) {
		$row.toggle(visible);
		$(hiddenSelector).val(visible ? 'true' : 'false');
	};
	show($(hiddenSelector).val() == 'true' || savedAddresses != '');
	$(buttonSelector).click(function (event) {
		event.preventDefault();
		show(!$row.is(':visible'));
	});
}

// The toolbar's From button shows or hides the sender's row (shown at once when the user has several addresses).
function initializeShowFromButton(buttonId, addressCount, containerSelector, hiddenSelector) {
	var show = function (visible) {
		$(containerSelector).toggle(visible);
		$(hiddenSelector).val(visible ? 'true' : 'false');
	};
	show($(hiddenSelector).val() == 'true' || addressCount > 1);
	$('#' + buttonId).click(function (event) {
		event.preventDefault();
		show(!$(containerSelector).is(':visible'));
	});
}

// The sender chosen from the From menu: its fields go with the form.
function setFromAddresses(displayName, name, type, address, addressOIDText, userOIDText, serializedData) {
	$('#AddressDescription_From div').text(displayName);
	$('#FromAddresses_Name').val(name);
	$('#FromAddresses_Type').val(type);
	$('#FromAddresses_Address').val(address);
	$('#FromAddresses_AddressOIDText').val(addressOIDText);
	$('#FromAddresses_UserOIDText').val(userOIDText);
	$('input[name="FromAddresses.SerializedData"]').val(serializedData || '');
}

function showAddressDesription(name, address, type) {
	ShowError(name, address + ' (' + type + ')');
}

// The user chooses among the addresses of the contacts picked (several each); callback gets the chosen ones. The distribution
// list's Add calls it whatever it picked: without such addresses there is nothing to choose.
function selectAddressesFromMultiContacts(addresses, callback) {
	if (!addresses || !addresses.length)
		return;
	var $list = $('<div/>');
	$.each(addresses, function (index, address) {
		$('<label class="addressDescription"/>').append($('<input type="checkbox"/>').attr('tag', index).prop('checked', !!address.IsFirstAddressOfUser))
			.append(document.createTextNode(' ' + (address.Name ? address.Name + ' <' + address.Address + '>' : address.Address))).appendTo($list);
	});
	$list.dialog({
		modal: true,
		title: MailControlsLocalizationText.SelectAddresses,
		close: function () { $list.remove(); },
		buttons: [{ 'class': 'btn btn-primary', text: 'OK', click: function () {
			callback($.map($list.find('input:checked'), function (input) { return addresses[parseInt($(input).attr('tag'))]; }));
			$list.dialog('close');
		} }]
	});
}

// An address of a received message's From/To line (Helpers/AddressViewerControl): a click on it shows its name, address and type.
function subscribeButtonShowAddressInfo(selector, name, address, type) {
	$(selector).click(function (event) {
		event.preventDefault();
		var $info = $('<div class="addressInfo"/>');
		$.each([name, address, type], function (index, text) { $('<div/>').text(text || '').appendTo($info); });
		$info.dialog({ modal: true, title: MailControlsLocalizationText.Address, close: function () { $info.remove(); } });
	});
}

// The contact's name selects (Views/Contact/_ContactControl: the display name's choices, the name dialog's prefix): emptied,
// given a choice, set to a value.
function comboBoxClear($select) {
	$select.empty();
}

function comboBoxAdd($select, value) {
	$('<option/>').val(value).text(value).appendTo($select);
}

function comboBoxSelectValue($select, value) {
	$select.val(value);
}

// The HTML editors (the editor template tinymce_jquery_full: a message's body, a signature's text): TinyMCE 4 (the npm registry's
// tinymce, served with its theme and skin from the module's resources under Scripts/Temp) loaded once a page shows an editor. The text box
// takes the editor's text back as it changes, as the form's editing ends (endEdit) and as it is posted.
function initHtmlEditor(textAreaID) {
	var base = getBaseURL() + 'Scripts/Temp/JalmeZo.Web.MailControls.Scripts.';
	var init = function () {
		// Loaded after the page: its document is ready already (else the editor waits for the document's load).
		tinymce.dom.Event.domLoaded = true;
		tinymce.init({ selector: '#' + textAreaID, theme_url: base + 'tinymce.theme.min.js', skin_url: base + 'tinymce.skin', menubar: false, statusbar: false, branding: false, height: 300,
			setup: function (editor) { editor.on('change keyup SetContent', function () { editor.save(); }); } });
		$('#' + textAreaID).closest('form').on('endEdit submit', function () { tinymce.triggerSave(); });
	};
	if (window.tinymce)
		init();
	else
		$.ajax({ url: base + 'tinymce.min.js', dataType: 'script', cache: true, success: init });
}
