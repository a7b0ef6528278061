/* The object reference editor (SimpleControls module's RegisterScript, Views/_ObjectReferenceEditControl), which no file held:
   its select (options.editorControlID, a Chosen list) holds the referenced object's OID; the select button (options.selectButtonID)
   opens the dictionary's picker (196's function that options.showSelectDialogFunctionName names) and takes the object chosen, the
   delete button clears it, the open button opens the object in the object browser; the list loads the dictionary's objects as it
   first opens (reloadObjectReferenceEditorValues). */
// An empty reference as the editors post it when their form ends editing (Converters.OID.Unspecified, which the form's save reads as no value).
var unspecifiedOID = 'FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF';

function initializeObjectReferenceEditor(options) {
	var $select = function () { return $('#' + options.editorControlID); };
	$select().chosen({ no_results_text: options.noResultFoundText, width: '100%' });
	_followEditState($select());
	$(document).on('click', '#' + options.selectButtonID, function (event) {
		event.preventDefault();
		window[options.showSelectDialogFunctionName]({
			Title: options.title, SelectContianerControlUrl: options.selectContianerControlUrl, FieldDisplayName: options.fieldDisplayName,
			SingleSelect: true, ShowButtons: false, ObjectOID: options.dictioanryOID, HierarchyTag: options.hierarchyTag,
			ContainerTag: options.containerTag, Tag: options.containerTag, Restriction: options.restriction, HiddenOIDs: options.hiddenOIDs,
			SelectedObjectsOIDsText: $select().val() || [], UserID: options.UserID, Prefix: options.prefix
		}, options.showInNewWindow, function (oids) {
			if (oids.length != 0)
				setControlReferenceValue($select(), oids[0]);
		});
	});
	$(document).on('click', '#' + options.deleteButtonID, function (event) {
		event.preventDefault();
		$select().val('').find('option:selected').remove();
		$('#' + options.hiddenControlID).val('');
		$('#' + options.textID).val('');
		$select().trigger('chosen:updated').change();
	});
	$(document).on('click', '#' + options.openButtonID, function (event) {
		event.preventDefault();
		var oid = $select().val();
		if (oid)
			showPartialByOID(oid, options.showInNewWindow);
	});
}

/* The editor of several references (Views/_MultiObjectReferenceEditControl): its select (options.editorControlID) as a Chosen
   list, whose dictionary objects the view loads as the list first opens. */
function initializeMultiObjectReferenceEditor(options) {
	$('#' + options.editorControlID).chosen({ no_results_text: options.noResultFoundText, width: '100%' });
	_followEditState($('#' + options.editorControlID));
}

// The card enables its editors as the form's editing begins and disables them as it ends (178's changeControlReadOnlyState on
// the select): the Chosen list drawn for the select follows, once the card's handlers have run.
function _followEditState($select) {
	$select.closest('form').on('beginEdit endEdit', function () {
		setTimeout(function () { $select.trigger('chosen:updated'); }, 0);
	});
}

// The dictionary's objects (SimpleControls/GetContinaerObjects) as the list's options, but those it holds and those hidden; the
// list is marked loaded (its _hiddenFlag) and done runs.
function reloadObjectReferenceEditorValues($select, dictionaryOID, tag, restriction, hiddenOIDs, text, done) {
	$.ajax({ type: 'POST', url: getBaseURL() + 'SimpleControls/GetContinaerObjects', dataType: 'json',
		data: { id: dictionaryOID, tag: tag, restriction: restriction } })
		.done(function (answer) {
			var values = $select.find('option').map(function () { return this.value; }).get();
			$.each(answer.result || [], function (i, item) {
				if ($.inArray(item.Value, values) == -1 && $.inArray(item.Value, hiddenOIDs || []) == -1)
					$('<option/>').attr('value', item.Value).text(item.Text).appendTo($select);
			});
			$('#' + $select.attr('id') + '_hiddenFlag').val('true');
			done();
		})
		.fail(function (xhr) { ShowError(xhr.statusText, xhr.responseText); });
}

// The reference editor's value set to the object (052's contract, the select button's pick): its option, named by
// SimpleControls/GetDisplayNames where the list lacks it, chosen.
function setControlReferenceValue($select, oid) {
	var choose = function () {
		$select.val([oid]).trigger('chosen:updated').change();
	};
	if ($select.find('option[value="' + oid + '"]').length != 0)
		return choose();
	$.ajax({ type: 'POST', url: getBaseURL() + 'SimpleControls/GetDisplayNames', data: $.postify({ objectOIDs: [oid] }), dataType: 'json' })
		.done(function (answer) {
			$('<option/>').attr('value', oid).text((answer.result || [])[0] || oid).appendTo($select);
			choose();
		});
}
