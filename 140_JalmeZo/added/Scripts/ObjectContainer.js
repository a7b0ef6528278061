/* The object container's functions (ObjectContainerModule.RegisterScript), which no file held: the container
   (Views/ObjectContainer/_ObjectContainerInternalControl, _ObjectContainerHeader and its buttons) reloads its rows from
   ObjectContainer/ObjectList with its model, keeps the checked rows' OIDs, sorts by a column's header and subscribes to its
   folder's changes. */
var timers = {};

// Posts the container's model (its page at the page index kept in #currentPageIndexID) and puts the rows answered in its list.
function ReloadGrid2(currentPageIndexID, modelInJS, objectListID, navigationID) {
	var $list = $('#' + objectListID);
	var pageIndex = $('#' + currentPageIndexID).data('pageindex');
	if (pageIndex !== undefined)
		modelInJS.CurrentPageIndex = pageIndex;
	ShowGridReloader($list);
	$.ajax({ type: 'POST', url: getBaseURL() + 'ObjectContainer/ObjectList', contentType: 'application/json',
		data: JSON.stringify(modelInJS) })
		.done(function (html) {
			// The answer's scripts (its page links', its rows') find their elements once these are in the page: run after them.
			var scripts = [];
			html = html.replace(/<script[^>]*>([\s\S]*?)<\/script>/gi, function (script, code) { scripts.push(code); return ''; });
			// The answer holds the rows, the page index and the footer (page count, navigation) beside them: parsed in a table,
			// the rows go into the list, the footer in place of the one shown (a list's innerHTML would drop the rows after them).
			var $answer = $('<div/>').html('<table><tbody>' + html + '</tbody></table>');
			$list.empty().append($answer.find('tbody').children('tr')).css('opacity', '');
			var $footer = $answer.children('.ObjectContainer-Footer');
			if ($footer.length != 0)
				$('#' + navigationID).closest('.ObjectContainer-Footer').html($footer.html());
			$.each(scripts, function (i, code) { $.globalEval(code); });
			$list.closest('table').trigger('afterUpdateObjectContainer');
		})
		.fail(function (xhr) { ShowError(xhr.statusText, xhr.responseText); });
}

// A page link of the container's footer (_PagedListItem) loads that page of its rows.
function subscribeButtonReloadGrid(selector, pageIndex, modelInJS, objectListID, navigationID) {
	$(selector).click(function (event) {
		event.preventDefault();
		modelInJS.CurrentPageIndex = pageIndex;
		ReloadGrid2(null, modelInJS, objectListID, navigationID);
	});
}

function ShowGridReloader($list) {
	$list.css('opacity', 0.5);
}

function _RowCheckBoxes($table) {
	return $table.find('tbody tr[data-oid] input.SelectedRowCheckBox');
}

// The rows whose OIDs are in selectedOIDs are checked (after the list was loaded again).
function _RefreshCheckBoxByOID($table, selectedOIDs) {
	_RowCheckBoxes($table).each(function () {
		this.checked = $.inArray($(this).closest('tr').data('oid'), selectedOIDs) >= 0;
	});
}

// The header's check box checks or clears every row (multiSelect), a row's check box adds its OID to selectedOIDs or takes it out.
function subscribeColumnCheckBoxClick(multiSelect, checkBoxID, selectedOIDs, objectOID, tag) {
	var $table = $('#' + checkBoxID).closest('table');
	$('#' + checkBoxID).click(function (event) {
		event.stopPropagation();
		var checked = multiSelect && this.checked;
		selectedOIDs.length = 0;
		_RowCheckBoxes($table).each(function () {
			this.checked = checked;
			if (checked)
				selectedOIDs.push($(this).closest('tr').data('oid'));
		});
	});
	// A row's box is a radio button where one row only is chosen (ObjectContainerExtender.ObjectContainerSelectRowInput).
	$table.on('click', 'tbody tr[data-oid] input.SelectedRowCheckBox', function (event) {
		event.stopPropagation();
		var oid = $(this).closest('tr').data('oid');
		if (!multiSelect) {
			selectedOIDs.length = 0;
			_RowCheckBoxes($table).not(this).prop('checked', false);
		}
		var index = $.inArray(oid, selectedOIDs);
		if (this.checked && index < 0)
			selectedOIDs.push(oid);
		else if (!this.checked && index >= 0)
			selectedOIDs.splice(index, 1);
		// A select dialog (196) keeps its own choice across the folders it shows.
		$table.trigger('rowCheckStateChanged', [{ checkedOIDs: this.checked ? [oid] : [], uncheckedOIDs: this.checked ? [] : [oid] }]);
	});
}

// A row whose box is checked is shown selected (the container's change of a row's box).
function setRowSelection($checkBox) {
	var $table = $checkBox.closest('table');
	_RowCheckBoxes($table).each(function () {
		$(this).closest('tr').toggleClass('active', this.checked);
	});
}

// The list loaded again checks the rows chosen before (ObjectList).
function _RefreshCheckBoxes($table, selectedOIDs, objectOID, tag) {
	_RefreshCheckBoxByOID($table, selectedOIDs);
}

function UncheckMainCheckBox(objectOID, tag) {
	$('.ObjectContainerInternal[data-notify-oid="' + objectOID + '"] thead input[type=checkbox]').prop('checked', false);
}

// A click on a column's header (its data-column) sorts the list by it, a second click the other way.
function subscribeObjectContainerColumnsEvents(accessor, isGuest) {
	accessor.getTable().find('thead th[data-column]').click(function () {
		var model = accessor.getModelInJS();
		var column = $(this).data('column');
		model.SortDescending = model.SortColumn == column && !model.SortDescending;
		model.SortColumn = column;
		accessor.reload();
	});
}

// The container is told of its folder's changes (157's notifications), and reloads its rows on one.
function objectContianerSubscribe(objectOID, tag) {
	notifyItemManager.delaySubscribeNotifyEvents({ ObjectOID: objectOID, Tag: tag });
}

function subscribeContainerEvent(selector) {
	$(selector).closest('.notify-item').on('notifyItemChanged', function () {
		$.objectContainerAccessor({ elementInTable: $(selector) }).reload();
	});
}

// A container's Create button (_CreateButton) with several categories to make: ObjectContainer/ChoiceCategoryContainer lists
// them (posted: their OIDs are too many for a query string) in a dialog, whose OK gives the checked row's category to the callback.
function choiceCategory(categoriesOIDs, callback) {
	$.post(getBaseURL() + 'ObjectContainer/ChoiceCategoryContainer', $.postify({ categoriesOIDs: categoriesOIDs }), function (html) {
		// In the page before its scripts run, as they find the list's elements by their ids.
		$('<div class="choiceCategory"/>').appendTo('body').html(html).dialog({ modal: true, width: 700, close: function () { $(this).remove(); },
			buttons: [{ text: 'OK', click: function () {
				var oid = $(this).find('tbody tr[data-oid] input:checked').closest('tr').data('oid');
				if (oid) {
					$(this).dialog('close');
					callback(oid);
				}
			} }, { text: ObjectContainerLocalizationText.Cancel, click: function () { $(this).dialog('close'); } }]
		});
	}).fail(function (xhr) { ShowError(xhr.statusText, xhr.responseText); });
}

// A button that changed the container's model (140's auto links, 074's and 152's resolutions, 196's pickers) loads its list again.
function ReloadGrid3(objectContainerAccessor) {
	objectContainerAccessor.reload();
}

// Posts to an ObjectContainer action and hands its JSON answer (JsonResult, JsonError) to the callback as the buttons read it:
// result, errorMessage, exception.
function _postObjectContainerAction(action, data, callback) {
	$.ajax({ type: 'POST', url: getBaseURL() + 'ObjectContainer/' + action, data: $.postify(data), dataType: 'json' })
		.done(function (answer) { callback({ result: answer.result, errorMessage: answer.message, exception: answer.internalError }); })
		.fail(function (xhr) { callback({ result: false, errorMessage: xhr.statusText, exception: xhr.responseText }); });
}

// The Add button (_AddButton, 152's linked documents): the objects chosen are linked into the container (ObjectContainer/AddLinkToObjects).
function addReference(objectOID, tag, objectsOIDs, callback) {
	_postObjectContainerAction('AddLinkToObjects', { containerOID: objectOID, containerTag: tag, objectsOIDs: objectsOIDs }, callback);
}

// The Delete button (_DeleteButton): once the user agrees, the checked objects leave the container for the waste basket
// (ObjectContainer/DeleteObjects; DeleteInSubObjects where the list searched the sub-folders too).
function deleteObjectDialog2(objectOID, tag, searchInSubObjects, objectsOIDs, callback, beforeDelete) {
	ShowQuestionTwoButtons(ObjectContainerLocalizationText.RemoveSelectedItemsQuestion, ObjectContainerLocalizationText.Delete, 'OK',
		ObjectContainerLocalizationText.Cancel, function () {
			if (beforeDelete)
				beforeDelete();
			_postObjectContainerAction(searchInSubObjects ? 'DeleteInSubObjects' : 'DeleteObjects',
				{ containerOID: objectOID, containerTag: tag, objectsOIDs: objectsOIDs }, callback);
		}, function () { });
}

// A click on a row's flag (ObjectList's .flag) steps it as the client's list does: no flag to the question mark (8), the next
// value up to 8, then completed (0); the message's flag is set (Mail/SetFlags) and the list loaded again.
function changeFlag($flag) {
	var flag = parseInt($flag.attr('data-flag'), 10);
	flag = flag < 0 || isNaN(flag) ? 8 : flag < 8 ? flag + 1 : 0;
	var oid = $flag.closest('tr[data-oid]').data('oid');
	$.ajax({ type: 'POST', url: getBaseURL() + 'Mail/SetFlags', data: $.postify({ oids: [oid], flag: flag }) })
		.done(function () {
			$flag.attr('data-flag', flag);
			$.objectContainerAccessor({ elementInTable: $flag }).reload();
		})
		.fail(function (xhr) { ShowError(xhr.statusText, xhr.responseText); });
}

// The Mark button (_MarkButton): the tree's node of the folder shows its unread count again (030's reloadTreeNodeAdditionalData),
// a second on, as the list is loaded again: the server sets the reading flags in the background.
function refreshReadChildrenState(objectOID) {
	setTimeout(function () {
		$('li[id="' + objectOID + '"]').each(function () {
			reloadTreeNodeAdditionalData($(this));
		});
	}, 1000);
}

// The auto links button (_AutoLinksButton) shown pressed while the container lists the objects' automatic links.
function showAutoLinksStateChanged(mainDivID, showAutoLinks) {
	$('#' + mainDivID).find('.ObjectContainerInternal').first().toggleClass('showAutoLinks', showAutoLinks);
}

// The Add button's picker (_AddButton, 152's linked documents, 074's collaborators, 137's lists): the folder tree of
// options.ObjectOIDsText (Tree/TreeControl, options.HierarchyTagText) beside the list of the folder clicked (options.ContainerURL,
// options.ContainerTagText), in a dialog whose OK gives the checked objects' OIDs to the callback.
function showSelectDialog(options, documentInNewWindow, callback) {
	var prefix = 'selectDialog' + new Date().getTime();
	var $dialog = $('<div class="selectDialog"><div class="selectDialog-tree" style="float:left;width:30%;height:100%;overflow:auto;"></div>'
		+ '<div class="selectDialog-list ObjectFormsContainer" style="margin-left:31%;height:100%;overflow:auto;"></div></div>').appendTo('body');
	var shownRequest = 0;
	var showFolder = function (folderOID) {
		var request = ++shownRequest;
		showReloader2($dialog.find('.selectDialog-list'), documentInNewWindow);
		$.post(options.ContainerURL, $.postify({ ObjectOID: folderOID, Tag: options.ContainerTagText, ShowSearchPanel: options.ShowSearchPanel }),
			function (html) { if (request == shownRequest) replaceData($dialog.find('.selectDialog-list'), html, documentInNewWindow); })
			.fail(function (xhr) { ShowError(xhr.statusText, xhr.responseText); });
	};
	$dialog.dialog({
		title: options.Title, modal: true, width: Math.floor($(window).width() * .8), height: Math.floor($(window).height() * .8),
		close: function () { $dialog.remove(); },
		buttons: [{ text: 'OK', 'class': 'btn btn-primary', click: function () {
			var $list = $dialog.find('.selectDialog-list .ObjectContainerInternal');
			var oids = $list.length ? $.objectContainerAccessor({ elementInTable: $list }).getSelectedOIDs() : [];
			$dialog.dialog('close');
			if (oids.length)
				callback(oids);
		} }, { text: ObjectContainerLocalizationText.Cancel, 'class': 'btn btn-default', click: function () { $dialog.dialog('close'); } }]
	});
	$.post(getBaseURL() + 'Tree/TreeControl', $.postify({ ObjectOIDsText: options.ObjectOIDsText, HierarchyTagText: options.HierarchyTagText,
		PrefixID: prefix, DisableMenu: options.DisableContextMenuInTree }), function (html) {
		$dialog.find('.selectDialog-tree').html(html).delegate('a', 'click', function (event) {
			event.preventDefault();
			$dialog.find('.selectDialog-tree a').removeClass('jstree-clicked');
			showFolder(treeConstructorManager.getOIDFromNode($(this).addClass('jstree-clicked').parent()));
		});
	});
	showFolder(options.ObjectOIDsText[0]);
}
