/* The settings module's script (095, Scripts.Settings.js): the functions its settings page calls. */

// The settings page's menu: on a narrow window it folds under its show/hide button, on a wide one it stands open.
function adviseOnResizeEventForToggle() {
	var toggle = function () {
		var wide = $(window).width() >= 768;
		$('.expandable-button-div').toggle(!wide);
		if (wide)
			$('.expandable-settings-list').show();
	};
	$(window).resize(toggle);
	toggle();
}
