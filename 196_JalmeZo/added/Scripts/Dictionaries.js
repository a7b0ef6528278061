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
