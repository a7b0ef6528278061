/* The container's simple search (ObjectContainerModule.RegisterScript, Views/ObjectContainer/SearchPanel), which no file held:
   the field chosen in the panel's menu (its "tag-format[-displayTag]" value, all fields by default) shows its editor (text,
   number, yes/no, a from-to range of dates or times); the search button or Enter puts the field and the value entered into the
   container's model (SimpleAttributeInformation, SimpleSearchValue: a range as "from@to"; SearchInSubObjects) and calls
   OnSearchClick, which loads the list again. */
(function ($) {
	$.simpleSearchManager = function (options) {
		var $type = $(options.TypeSelectControlID);
		var ranges = {
			Date: [options.DivDataID, options.CheckBoxDataEnableID, options.TextBoxDataFromID, options.TextBoxDataToID],
			DateTime: [options.DivDataTimeID, options.CheckBoxDataTimeEnableID, options.TextBoxDataTimeFromID, options.TextBoxDataTimeToID],
			Time: [options.DivTimeID, options.CheckBoxTimeEnableID, options.TextBoxTimeFromID, options.TextBoxTimeToID]
		};
		var editors = [options.TextBoxSearchValueID, options.TextBoxNumberSearchValueID, options.CheckBoxDivID, options.DivDataID,
			options.DivDataTimeID, options.DivTimeID];

		var format = function () {
			return (String($type.data('value') || '').split('-')[1]) || '';
		};
		var editorOf = function (name) {
			if (ranges[name])
				return ranges[name][0];
			if (name == 'Int32' || name == 'Double' || name == 'Currency')
				return options.TextBoxNumberSearchValueID;
			if (name == 'Boolean')
				return options.CheckBoxDivID;
			return options.TextBoxSearchValueID;
		};
		var value = function () {
			var name = format(), range = ranges[name];
			if (range)
				return $(range[1]).is(':checked') ? $(range[2]).val() + '@' + $(range[3]).val() : '';
			if (name == 'Boolean')
				return String($(options.CheckBoxDataID).is(':checked'));
			return $(editorOf(name)).val();
		};
		// A list that searches its own way (196's employee picker) takes the panel's "search" event, with the field and the
		// value in its searchManager, and prevents the panel's own search.
		var searchManager = {
			getAttributeInformation: function () { return $type.data('value') || ''; },
			getSearchValue: value
		};
		var search = function (event) {
			event.preventDefault();
			var searchEvent = $.Event('search', { searchManager: searchManager });
			$type.closest('.searchToolBar').trigger(searchEvent);
			if (searchEvent.isDefaultPrevented())
				return;
			options.ModelInJS.SimpleAttributeInformation = searchManager.getAttributeInformation();
			options.ModelInJS.SimpleSearchValue = value();
			options.ModelInJS.SearchInSubObjects = $(options.SearchInSubfolderCheckBoxID).is(':checked');
			options.OnSearchClick();
		};

		$(options.TypeSelectControlulID).on('click', 'a', function (event) {
			event.preventDefault();
			$type.data('value', $(this).data('value'));
			$.each(editors, function (i, id) { $(id).hide(); });
			$(editorOf(format())).show();
			$(options.CheckBoxDataID).toggle(format() == 'Boolean');
		});
		$.each(ranges, function (name, range) {
			$(range[2] + ',' + range[3])[name == 'Time' ? 'timepicker' : name == 'Date' ? 'datepicker' : 'datetimepicker']();
		});
		$(options.SearchButtonID).click(search);
		$(options.TextBoxSearchValueID + ',' + options.TextBoxNumberSearchValueID).keydown(function (event) {
			if (event.which == 13)
				search(event);
		});
	};
})(jQuery);
