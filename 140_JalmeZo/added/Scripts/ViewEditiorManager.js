/* The view editor (Views/ObjectContainer/View/_Show: a view's form), which no file held: reloadData loads the categories the view
   may show (ViewsManager/ViewAvalibleCategoriesList, by the kind chosen in the filter's menu) and the attributes of the view's
   categories (ViewsManager/ViewAvalibleAttributesList) and shows the view's columns in the preview; the form's Save (endEdit)
   posts the view with its name, its default flag and its checked categories (ViewsManager/SaveViewSettings). */
(function ($) {
	$.viewEditiorManager = function (options) {
		var data = options.viewEditorData;
		var $filter = $('#' + options.categoryFilterButtonID);
		var post = function (action, values, done) {
			$.ajax({ type: 'POST', url: getBaseURL() + 'ViewsManager/' + action, data: $.postify(values) })
				.done(done)
				.fail(function (xhr) { ShowError(xhr.statusText, xhr.responseText); });
		};
		var manager = {
			reloadData: function () {
				buildViewColumns($('#' + options.columnEditorControlID + ' table'), data.Fields);
				post('ViewAvalibleCategoriesList', { viewPartialFormSettings: data, categoryesViewContentType: $filter.attr('tag') },
					function (html) { $('#' + options.viewAvalibleCategoriesID).html(html); });
				post('ViewAvalibleAttributesList', { viewPartialFormSettings: data },
					function (html) { $('#' + options.viewAvalibleAttributesID).html(html); });
			}
		};

		$filter.next('.dropdown-menu').on('click', 'a', function (event) {
			event.preventDefault();
			$filter.attr('tag', $(this).attr('tag')).find('span').first().text($(this).text());
			manager.reloadData();
		});
		$('#' + options.showHiddenAttributesID).change(function () {
			data.ShowHiddenAttribute = this.checked;
			manager.reloadData();
		});
		subscribeFormEvent($('#' + options.nameID), 'endEdit', function () {
			data.Name = $('#' + options.nameID).val();
			data.DefaultView = $('#' + options.defaultViewCheckBoxID).is(':checked');
			var $checked = $('#' + options.viewAvalibleCategoriesID).find('tbody tr[data-oid] input[type=checkbox]:checked');
			if ($checked.length != 0)
				data.CategoriesOIDs = $checked.closest('tr').map(function () { return $(this).data('oid'); }).get();
			post('SaveViewSettings', { viewPartialFormSettings: data }, function (answer) {
				if (answer && answer.errorMessage)
					ShowException('', answer.errorMessage, answer.exception);
				else
					showAlertSuccessMessage($('#informationMessage'), options.saveCompliteMessage, true);
			});
		});
		return manager;
	};
})(jQuery);
