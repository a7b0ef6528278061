/* The object reference editor (SimpleControls module's RegisterScript, Views/_ObjectReferenceEditControl), which no file held:
   its select (options.editorControlID) holds the referenced object's OID; the delete button clears it, the open button
   opens the object in the object browser. */
// An empty reference as the editors post it when their form ends editing (Converters.OID.Unspecified, which the form's save reads as no value).
var unspecifiedOID = 'FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF';

function initializeObjectReferenceEditor(options) {
	var $select = function () { return $('#' + options.editorControlID); };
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
}
