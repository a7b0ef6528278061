/* The document card's functions (DocumentCardModule.RegisterScript), which no file held: the card (Views/DocumentCard/_Show)
   hides a field's row, makes its editors read only but while editing, and marks the label (the editor's labelID attribute) of
   a required field that is empty; the card is not saved while one is. */
function hideField(rowID) {
	$('#' + rowID).hide();
}

// Text boxes become read only (still posted), the other editors and buttons disabled.
function changeControlReadOnlyState(controlID, readOnly) {
	var $control = $('#' + controlID);
	if ($control.is('input[type=text], input:not([type]), textarea'))
		$control.prop('readonly', readOnly);
	else
		$control.prop('disabled', readOnly);
}

// A required field's value: empty, or the unspecified OID of an empty reference.
function documentCardFieldIsValueEmpty(controlID) {
	var value = $('#' + controlID).val();
	return value == null || $.trim(value) == '' || /^0+$/.test(value);
}

function updateValueRequiredState(controlID) {
	var $control = $('#' + controlID);
	$('#' + $control.attr('labelID')).toggleClass('text-danger', documentCardFieldIsValueEmpty(controlID));
}

function subscribeValueChange(controlID) {
	$('#' + controlID).on('change keyup', function () { updateValueRequiredState(controlID); });
}
