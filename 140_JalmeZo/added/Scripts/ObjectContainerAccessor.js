/* The object container's accessor (ObjectContainerModule.RegisterScript), which no file held: the buttons and the header
   (Views/ObjectContainer) reach a container, by its main div (objectContainer) or an element in its table (elementInTable),
   its model (the page's var modelInJS<MainDivID>), its checked rows (read, or set for a select dialog) and a reload of its list. */
(function ($) {
	$.objectContainerAccessor = function (options) {
		var $container = options.objectContainer ? options.objectContainer.find('.ObjectContainerInternal').andSelf().filter('.ObjectContainerInternal').first()
			: options.elementInTable.closest('.ObjectContainerInternal');
		if ($container.length == 0)
			$container = options.elementInTable.find('.ObjectContainerInternal').first();
		// The internal container's id is z-<MainDivID>-internalContainer (ObjectContainerSettings).
		var mainDivID = ($container.attr('id') || '').replace(/^z-/, '').replace(/-internalContainer$/, '');
		var $list = $('#' + mainDivID + '-ObjectList');
		var modelName = 'modelInJS' + mainDivID;

		return {
			getTable: function () { return $list.closest('table'); },
			getModelInJS: function () { return window[modelName]; },
			getSelectedOIDs: function () {
				return $list.find('tr[data-oid] input[type=checkbox]:checked').map(function () { return $(this).closest('tr').data('oid'); }).get();
			},
			// The container's chosen rows (its array named in .SelectesOIDsInfo, which its check boxes keep) are these OIDs.
			setSelectedOIDs: function (oids) {
				var selected = window[$container.find('.SelectesOIDsInfo').attr('data-selectesOIDs')];
				if (selected) {
					selected.length = 0;
					$.merge(selected, oids);
				}
			},
			reload: function () {
				ReloadGrid2(mainDivID + '-CurrentPageIndex', window[modelName], mainDivID + '-ObjectList', mainDivID + '-Navigation');
			}
		};
	};
})(jQuery);
