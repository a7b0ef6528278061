/* The easy containers (Views/EasyContainer: 074's routes, 137's distribution lists, 121's discussion), which no file held:
   the header's check box checks or clears every row's (EasyContainerSelectRowInput), and the rows checked give their data-tag
   values. */
function subscribeColumnCheckBoxClickEasyConatiner(tableSelector, headerCheckBoxID) {
	$('#' + headerCheckBoxID).click(function () {
		$(tableSelector).find('tbody input.SelectedRowCheckBox').prop('checked', this.checked);
	});
}

function getSelectedRowsDataTags(tableSelector) {
	return $(tableSelector).find('tbody input.SelectedRowCheckBox:checked').closest('tr').map(function () {
		return $(this).data('tag');
	}).get();
}
