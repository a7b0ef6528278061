/* The view editor's preview (Views/ObjectContainer/View/_Show, ViewEditiorManager.js), which no file held: the view's fields
   (WebFieldSettings: Tag, Title, Width) as the columns of the preview's table (its colgroup and its header row). */
function buildViewColumns($table, fields) {
	var $colgroup = $table.find('colgroup').empty();
	var $row = $table.find('thead tr').empty();
	$.each(fields || [], function (index, field) {
		$('<col/>').css('width', (field.Width || 100) + 'px').appendTo($colgroup);
		$('<th/>').attr('data-tag', field.Tag).text(field.Title || field.Tag).appendTo($row);
	});
}
