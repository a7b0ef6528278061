/* The container's view button (ObjectContainerModule.RegisterScript, Views/ObjectContainer/Buttons/_ViewSettingsButton), which
   no file held: the views menu marks the view chosen (selectedImageUrl, the others notSelectedImageUrl). */
(function ($) {
	$.viewButtonManager = function (options) {
		var $menu = $('#' + options.mainViewSettingsButtonID);
		$menu.on('click', '[data-viewoid]', function () {
			$menu.find('[data-viewoid] img').attr('src', options.notSelectedImageUrl);
			$(this).find('img').attr('src', options.selectedImageUrl);
		});
	};
})(jQuery);
