/* The dictionaries module's script (196, Scripts.Dictionaries.js): the functions its select dialogs call (Views/EmployeeSelectContianer,
   SelectObjectContianer): the employee picker's favourites, the row's object, the chosen objects and their names. */

function getObjectOIDInRow(target) {
	return $(target).closest('tr[data-oid]').attr('data-oid');
}

function _dictionariesFavorites(action, employeeOID) {
	$.ajax({
		type: 'POST',
		url: getBaseURL() + 'Dictionaries/' + action,
		data: { employeeOID: employeeOID },
		dataType: 'json',
		success: function (answer) {
			if (answer.result === false)
				ShowException(DictionariesLocalizationText.Favorites, answer.message, answer.internalError);
		}
	});
}

function addToFavorites(employeeOID) {
	_dictionariesFavorites('AddToFavorites', employeeOID);
}

function deleteFromFavorites(employeeOID) {
	_dictionariesFavorites('DeleteFromFavorites', employeeOID);
}

function AddToArray(array, item) {
	if ($.inArray(item, array) < 0)
		array.push(item);
}

function RemoveFromArray(array, item) {
	var index = $.inArray(item, array);
	if (index >= 0)
		array.splice(index, 1);
}

// The chosen objects' names (SimpleControls/GetDisplayNames), in their order.
function getDisplayNamesFromOIDs(objectOIDs, callback) {
	if (!objectOIDs || objectOIDs.length == 0) {
		callback([]);
		return;
	}
	$.ajax({
		type: 'POST',
		url: getBaseURL() + 'SimpleControls/GetDisplayNames',
		data: $.postify({ objectOIDs: objectOIDs }),
		dataType: 'json',
		success: function (answer) { callback(answer.result || []); }
	});
}

// On a mobile device the select dialog shows either its folder tree or the folder's list.
function selectObjectContianer_switchMode($splitter, showTree) {
	$splitter.find('.ui-layout-west').toggle(showTree);
	$splitter.find('.ui-layout-center').toggle(!showTree);
}

/* The pickers (the reference editors' select button, 011's address book, 074's collaborators, 095's delegation, 101's templates):
   the dictionary's picker view (Dictionaries/<action>: SelectObjectContianer/_Show, EmployeeSelectContianer/_Show) in a dialog,
   whose OK hands the chosen objects' OIDs (the view's array, named by its .SelectObjectDisplayNames) to the callback. */
function _dictionariesList(value) {
	return $.isArray(value) ? value : (value ? [value] : []);
}

function _dictionariesSelectDialog(action, options, showInNewWindow, callback, cancel) {
	var $dialog = $('<div class="dictionariesSelectDialog"/>').appendTo('body');
	var chosen = function () {
		var selected = window[$dialog.find('.SelectObjectDisplayNames').attr('data-selectesoids')];
		return selected ? selected.slice(0) : [];
	};
	$dialog.dialog({
		title: options.Title || options.FieldDisplayName, modal: true,
		width: Math.floor($(window).width() * .8), height: Math.floor($(window).height() * .8),
		close: function () { $dialog.remove(); },
		buttons: [{ text: 'OK', 'class': 'btn btn-primary', click: function () {
			var oids = chosen();
			$dialog.dialog('close');
			callback(oids);
		} }, { text: DictionariesLocalizationText.Close, 'class': 'btn btn-default', click: function () {
			$dialog.dialog('close');
			if (cancel)
				cancel();
		} }]
	});
	showReloader2($dialog, showInNewWindow);
	$.post(getBaseURL() + action, $.postify({
		FieldDisplayName: options.FieldDisplayName, MultiSelect: !options.SingleSelect, Prefix: options.Prefix || options.PrefixID || '',
		Restriction: options.Restriction, Tag: options.Tag, ObjectOIDText: options.ObjectOID, HierarchyTagText: options.HierarchyTag,
		ContainerTagText: options.ContainerTag || options.Tag, SelectedObjectsOIDsText: _dictionariesList(options.SelectedObjectsOIDsText),
		HiddenOIDsText: _dictionariesList(options.HiddenOIDs)
	}), function (html) { replaceData($dialog, html, showInNewWindow); })
		.fail(function (xhr) { ShowError(xhr.statusText, xhr.responseText); });
}

// A reference editor's or the address editors' select button: the picker its options name (SelectContianerControlUrl).
function showSelectDialog2(options, showInNewWindow, callback, cancel) {
	_dictionariesSelectDialog(options.SelectContianerControlUrl, options, showInNewWindow, callback, cancel);
}

// A reference to a department: the employee picker, whose tree is the departments.
function showDepartmentSelectDialog(options, showInNewWindow, callback, cancel) {
	_dictionariesSelectDialog('Dictionaries/EmployeeSelectContianerControl', options, showInNewWindow, callback, cancel);
}

function employeeSelectDialog(options, showInNewWindow, callback, cancel) {
	_dictionariesSelectDialog('Dictionaries/EmployeeSelectContianerControl', options, showInNewWindow, callback, cancel);
}

function usersSelectDialog(options, showInNewWindow, callback, cancel) {
	_dictionariesSelectDialog('Dictionaries/UsersSelectContianerControl', options, showInNewWindow, callback, cancel);
}

function templateSimpleSelectDialog(options, showInNewWindow, callback, cancel) {
	_dictionariesSelectDialog('Dictionaries/TemplateSelectObjectContianer', $.extend({ SingleSelect: true, ContainerTag: options.Tag }, options),
		showInNewWindow, callback, cancel);
}

/* The jQuery UI context-menu plug-in's call that the employee picker makes ($(element).contextmenu({ delegate, menu: [{ title, cmd,
   uiIcon, action(event, ui) }], beforeOpen(event, ui) })): a right click on an element under the delegate selector opens the menu
   at the mouse, unless beforeOpen answers false; ui.target is the element clicked, ui.menu the menu. npm's ui-contextmenu is built
   on jQuery UI's menu widget (1.9 on), which the site's jQuery UI 1.8.20 lacks, so the call is written here in its plainest form. */
(function ($) {
	$.fn.contextmenu = function (options) {
		return this.each(function () {
			$(this).delegate(options.delegate, 'contextmenu', function (event) {
				$('ul.ui-contextmenu').remove();
				var $menu = $('<ul class="ui-contextmenu dropdown-menu" style="display:block;position:absolute;"/>');
				var ui = { menu: $menu, target: $(event.target) };
				$.each(options.menu, function (i, item) {
					$('<li/>').append($('<a href="#"/>').attr('data-command', item.cmd).text(item.title).click(function (click) {
						click.preventDefault();
						$menu.remove();
						item.action(click, ui);
					})).appendTo($menu);
				});
				if (options.beforeOpen && options.beforeOpen(event, ui) === false)
					return;
				event.preventDefault();
				$menu.css({ left: event.pageX, top: event.pageY }).appendTo('body');
				$(document).one('click', function () { $menu.remove(); });
			});
		});
	};
})(jQuery);
