/* The simple editors' functions (SimpleControls module's RegisterScript), which no file held: the editors (Views/_*EditControl)
   start disabled where the form shows them read only, and the number and currency boxes keep their value, with the culture's
   decimal separator made a point, in their hidden field (the one posted). */
function needToDisableControlAtStartUp(editorControlID, isDisabled) {
	if (String(isDisabled).toLowerCase() == 'true')
		$('#' + editorControlID).prop('disabled', true);
}

function replaceNumericValue($textBox) {
	$textBox.val($textBox.val().replace('.', Number(1.5).toLocaleString().charAt(1)));
}

function fillHiddenVal($textBox) {
	$textBox.siblings('input[type=hidden]').first().val($textBox.val().replace(/\s/g, '').replace(',', '.'));
}

// The mouse wheel over a box that has not the focus scrolls the page, not the box's value.
function disableScrollOnNonFocusedInput($textBox) {
	$textBox.on('mousewheel DOMMouseScroll', function (event) {
		if (!$textBox.is(':focus'))
			event.preventDefault();
	});
}
